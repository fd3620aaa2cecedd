using System.Globalization;
using System.Threading;

namespace RaltaLia.Localization
{
    public static class LVLanguage
    {
        /// <summary>
        /// Makes cultureName ("" for the invariant culture) the UI culture of the calling thread and
        /// the default UI culture of threads created from now on.
        /// </summary>
        public static void SetLanguage(string cultureName)
        {
            CultureInfo culture = CultureInfo.GetCultureInfo(cultureName);
            Thread.CurrentThread.CurrentUICulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
        }
    }
}

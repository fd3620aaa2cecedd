using System.Globalization;
using RaltaLia.App;
using RaltaLia.Settings;

namespace RaltaLia.DalriVik
{
    /// <summary>
    /// Per-user settings saved as XML. The language is not stored in a field but read from and
    /// written to the application culture.
    /// </summary>
    public class VirtualInstrumentSettings : Setting
    {
        #region construction
        
        public VirtualInstrumentSettings()
        {
            Device          = DeviceType.Device1250_10;
            CurrentLanguage = App.App.CurrentCulture.TwoLetterISOLanguageName;
        }

        #endregion

        #region proprety
        /// <summary>
        /// The getter always reports the live culture, so the stored value takes effect only once
        /// the setter runs during loading.
        /// </summary>
        public string CurrentLanguage
        {
            get
            {
                return App.App.CurrentCulture.TwoLetterISOLanguageName;
            }
            set
            {
                // The same language keeps the live culture and its region.
                if (value == App.App.CurrentCulture.TwoLetterISOLanguageName) return;
                // A value that is not a valid culture name makes CreateSpecificCulture throw; "iv" is
                // the invariant culture's own two-letter name (Mono under the C locale).
                App.App.CurrentCulture = CultureInfo.CreateSpecificCulture(value == CultureInfo.InvariantCulture.TwoLetterISOLanguageName ? "" : value);
            }
        }

        public DeviceType Device { get; set; }

        #endregion
    }

    public enum DeviceType
    {
        Device1250_10,
        Device1250_20
    }
}

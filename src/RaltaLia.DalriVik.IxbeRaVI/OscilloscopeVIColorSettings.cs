using RaltaLia.Instrument.IxbeRa;

namespace RaltaLia.DalriVik.IxbeRaVI
{
    // Defines the color default values of new created settings
    internal class OscilloscopeVIColorSettings : OscilloscopeColorSettings
    {
        /// <summary>
        /// Adds no defaults of its own, so new settings take every color default from
        /// OscilloscopeColorSettings.
        /// </summary>
        public OscilloscopeVIColorSettings()
        {
        }
    }
}

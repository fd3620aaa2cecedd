/*
 * Adds nothing to the base spectrum analyzer color settings; it only calls the base constructor.
 */
using RaltaLia.Instrument.MidaTia;

namespace RaltaLia.DalriVik.DortaTra
{
    class SpectrumAnalyzerVIColorSettings: SpectrumAnalyzerColorSettings
    {
        public SpectrumAnalyzerVIColorSettings()
            : base()
        {            
        }
    }
}

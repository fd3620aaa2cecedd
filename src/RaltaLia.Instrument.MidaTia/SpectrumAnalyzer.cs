using RaltaLia;
using System;

namespace RaltaLia.Instrument.MidaTia
{
    /// <summary>
    /// Instrument shell for the spectrum analyzer. All behaviour comes from the Instrument base
    /// class, and the constructor passes every argument through unchanged. isStandAlone is a
    /// string, not a bool.
    /// </summary>
    public class SpectrumAnalyzer: RaltaLia.Instrument.Instrument
    {
        #region Constructor and protected variables
    
        /// <summary>
        /// Spectrum Analyzer Constructor
        /// </summary>
        /// <param name="form">Instrument form instance</param>
        /// <param name="comAddress">Communication address</param>
        /// <param name="factoryAddress">Factory Address for streamed data source</param>
        /// <param name="lang">Working language</param>
        /// <param name="winHandle">Parent window handle string</param>
        /// <param name="isStandAlone">Boolean, true if stand alone</param>
        public SpectrumAnalyzer(InstrumentForm form, string comAddress, string factoryAddress, string lang, 
                                               string winHandle, string isStandAlone)
            : base(form, comAddress, factoryAddress, lang, winHandle, isStandAlone)
        {
           
        }
        #endregion



    }
}

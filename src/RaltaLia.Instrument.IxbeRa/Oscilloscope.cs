using RaltaLia.Instrument;

namespace RaltaLia.Instrument.IxbeRa
{
    /// <summary>
    /// Instrument that hooks the oscilloscope into the host; all construction arguments are passed
    /// unchanged to the base class, which holds the host wiring.
    /// </summary>
    public class Oscilloscope : Instrument
    {                
        /// <param name="form">The interface form</param>
        /// <param name="comAddress">The virtual address</param>
        /// <param name="lang">The language tag</param>
        /// <param name="winHandle">The handle for the instrument control</param>
        /// <param name="isStandAlone">The stand alone state of the instrument</param>
        public Oscilloscope(InstrumentForm form, string comAddress, string factoryAddress,
                string lang, string winHandle, string isStandAlone)
            : base(form, comAddress, factoryAddress, lang, winHandle, isStandAlone)
        {            
        }
    }
}

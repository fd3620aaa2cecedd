using RaltaLia.Acq;
using System;

namespace Zallevia.Generic._1250
{
    /// <summary>
    /// Interface for a generic 1250
    /// </summary>
    public interface IGenericGenerationController : I1250GenericController
    {
        /// <summary>
        /// True if a signal must be generated
        /// </summary>
        Boolean Enable { get; set; }

        /// <summary>
        /// Sets the signal type 
        /// </summary>
        Function Function { get; set; }

        /// <summary>
        /// Sets the frequency
        /// </summary>
        double Frequency { get; set; }

        /// <summary>
        /// Sets the DC offset
        /// </summary>
        double DcOffset { get; set; }

        /// <summary>
        /// Sets the symmetry 
        /// </summary>
        double Symmetry { get; set; }

        /// <summary>
        /// Sets the amplitude
        /// </summary>
        double Amplitude { get; set; }

        /// <summary>
        /// Coupling for ch1 (can be DC_Volt or AC_Volt)
        /// </summary>
        Coupling Ch1Coupling { get; set; }

        /// <summary>
        /// Activates (or not) ch1 generation
        /// </summary>
        Boolean Ch1Enable { get; set; }

        /// <summary>
        /// Maximum amplitude for ch1
        /// </summary>
        MaxAmplitude Ch1MaxAmpl { get; set; }

        

        /// <summary>
        /// Coupling for ch2 (can be DC_Volt or AC_Volt)
        /// </summary>
        Coupling Ch2Coupling { get; set; }

        /// <summary>
        /// Activates (or not) ch2 generation
        /// </summary>
        Boolean Ch2Enable { get; set; }

        /// <summary>
        /// Maximum amplitude for ch2
        /// </summary>
        MaxAmplitude Ch2MaxAmpl { get; set; }

        /// <summary>
        /// Maximum amplitude for ch3
        /// </summary>
        MaxAmplitude Ch3MaxAmpl { get; set; }

        /// <summary>
        /// The trigger level (mV) 
        /// </summary>
        double TrigLevel { get; set; }

        /// <summary>
        /// The trigger source
        /// </summary>
        Source TrigSource { get; set; }

        /// <summary>
        /// Trigger slope
        /// </summary>
        Slope TrigSlope { get; set; }

        /// <summary>
        /// Datapoints count per cycle
        /// </summary>
        Int32 NbPoints { get; set; }

        /// <summary>
        /// Sets the number of points to be ignored after Trigger
        /// </summary>
        Int32 NbPostPoints { get; set; }

        /// <summary>
        /// SampleFrequency
        /// </summary>
        double SampleFrequency { get; set; }

        /// <summary>
        /// Trigger timeout (seconds). "-1" means never timout.
        /// </summary>
        double TrigTimeOut { get; set; }

        /// <summary>
        /// Coupling for ch3 (can be DC_Volt or AC_Volt)
        /// </summary>
        Coupling Ch3Coupling { get; set; }
    }
}

using System;
using System.Collections.Concurrent;
using RaltaLia.Acq;

namespace Zallevia.Generic._1250
{
    /// <summary>
    /// Generic Controller for 1250 with acquisition
    /// </summary>
    public interface IGenericAcquisitionController : I1250GenericController
    {
        /// <summary>
        /// Returns if channel 1 is enabled
        /// </summary>
        Boolean Ch1Enable { get; set; }

        /// <summary>
        /// Channel 1 max amplitude
        /// </summary>
        MaxAmplitude Ch1MaxAmpl { get; set; }

        /// <summary>
        /// Channel 1 coupling
        /// </summary>
        Coupling Ch1Coupling { get; set; }

        /// <summary>
        /// Channel 2 coupling
        /// </summary>
        Coupling Ch2Coupling { get; set; }

        /// <summary>
        /// Returns if channel 2 is enabled
        /// </summary>
        Boolean Ch2Enable { get; set; }

        /// <summary>
        /// Channel 2 max amplitude
        /// </summary>
        MaxAmplitude Ch2MaxAmpl { get; set; }

        /// <summary>
        /// Channel 3 coupling
        /// </summary>
        Coupling Ch3Coupling { get; set; }

        /// <summary>
        /// Returns if channel 3 is enabled
        /// </summary>
        Boolean Ch3Enable { get; set; }

        /// <summary>
        /// Channel 3 max amplitude
        /// </summary>
        MaxAmplitude Ch3MaxAmpl { get; set; }

        /// <summary>
        /// Trigger level (mV)
        /// </summary>
        double TrigLevel { get; set; }

        /// <summary>
        /// Trigger source
        /// </summary>
        Source TrigSource { get; set; }

        /// <summary>
        /// Trigger Slope
        /// </summary>
        Slope TrigSlope { get; set; }

        /// <summary>
        /// Trigger timeout (seconds). "-1" means never timout.
        /// </summary>
        double TrigTimeOut { get; set; }

        /// <summary>
        /// Sample Frequency
        /// </summary>
        double SampleFrequency { get; set; }

        /// <summary>
        /// NbPoints per cycle
        /// </summary>
        Int32 NbPoints { get; set; }

        /// <summary>
        /// Nb points returned after Trigger, 0 is the max
        /// </summary>
        Int32 NbPostPoints { get; set; }

        /// <summary>
        /// Data type returned
        /// </summary>
        LVAcqDataType AcqDataType { get; set; }

        /// <summary>
        /// Aborts the currently running acquisition
        /// </summary>
        void AbortAcquisition();

        /// <summary>
        /// Single acquisition setup refresh
        /// </summary>
        void SingleRefresh();

        /// <summary>
        /// Starts a continuous acquisition setup refresh (endless loop). 
        /// Use StopContinuousRefresh to stop it.
        /// </summary>
        void ContinuousRefresh();

        /// <summary>
        /// Starts a continuous acquisition setup refresh (endless loop). 
        /// Use StopContinuousRefresh to stop it.
        /// </summary>
        void ContinuousRefresh(int sleepDuration);

        /// <summary>
        /// Stops the continuous acquisition setup refresh
        /// </summary>
        void StopContinuousRefresh();

        /// <summary>
        /// True, if an acquisition is running
        /// </summary>
        Boolean AcqRunning { get; }

    }
}

using RaltaLia.Acq;
using System;

namespace Zallevia.Generic._1250
{
    /// <summary>
    /// Interface for a generic 1250 Virtual Controller
    /// </summary>
    public interface I1250GenericVirtualController : I1250GenericController, IController
    {
        /// <summary>
        /// True if a signal must be generated
        /// </summary>
        Boolean Enable { get; set; }

        /// <summary>
        /// The number of points to acquire
        /// </summary>
        Int32 NbPoints { get; set; }

        /// <summary>
        /// The number of points to transfer when triggering
        /// </summary>
        Int32 NbPostPoints { get; set; }

        /// <summary>
        /// AcqDataType
        /// </summary>
        LVAcqDataType AcqDataType { get; set; }

        /// <summary>
        /// True if the last acquisition succesfully triggered
        /// </summary>
        Boolean LastAcqTriggered { get; set; }

        /// <summary>
        /// AcqState
        /// </summary>
        AcqState AcqState { get; set; }

        /// <summary>
        /// Sample frequency 
        /// </summary>
        Int32 SampleFrequency { get; set; }

        /// <summary>
        /// True if CH1 is enabled
        /// </summary>
        Boolean Ch1Enable { get; set; }

        /// <summary>
        /// True if CH2 is enabled
        /// </summary>
        Boolean Ch2Enable { get; set; }

        /// <summary>
        /// True if CH3 is enabled
        /// </summary>
        Boolean Ch3Enable { get; set; }

        /// <summary>
        /// Trigger level
        /// </summary>
        Int32 TrigLevel { get; set; }

        /// <summary>
        /// Trigger slope
        /// </summary>
        Slope TrigSlope { get; set; }

        /// <summary>
        /// Tirgger source
        /// </summary>
        Source TrigSource { get; set; }

        /// <summary>
        /// Trigger timeout
        /// </summary>
        double TrigTimeOut { get; set; }


    }
}

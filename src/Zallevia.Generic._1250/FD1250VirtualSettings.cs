using System;

namespace Zallevia.Generic._1250
{
    /// <summary>
    /// Defaults for a virtual 1250 device: 1000 points at 1000 Hz, one post-trigger point, each
    /// channel on the 200 mV range and a trigger timeout of 0.01. Enum members left unset take
    /// their zero value, so acquisition starts Stopped, channels are disabled with AC_Volt
    /// coupling, and the trigger is CH1 on a Rising slope at level 0. NbPoints over SampleFrequency
    /// gives the record length, here 1000 / 1000 = one second.
    /// </summary>
    public class FD1250VirtualSettings
    {
        /// <summary>
        /// Virtual Access Name
        /// </summary>
        public string VirtualAccessName { get; set; } = "";

        /// <summary>
        /// NbPoints
        /// </summary>
        public int NbPoints { get; set; } = 1000;

        /// <summary>
        /// NbPostPoints
        /// </summary>
        public int NbPostPoints { get; set; } = 1;

        /// <summary>
        /// SampleFrequency
        /// </summary>
        public double SampleFrequency { get; set; } = 1000;

        /// <summary>
        /// AcqState
        /// </summary>
        public AcqState AcqState { get; set; }

        /// <summary>
        /// Ch1Enable
        /// </summary>
        public Boolean Ch1Enable { get; set; }

        /// <summary>
        /// Ch1MaxAmpl
        /// </summary>
        public MaxAmplitude Ch1MaxAmpl { get; set; } = MaxAmplitude._200mV;

        /// <summary>
        /// Ch1Coupling
        /// </summary>
        public Coupling Ch1Coupling { get; set; }

        /// <summary>
        /// Ch2Enable
        /// </summary>
        public Boolean Ch2Enable { get; set; }

        /// <summary>
        /// Ch2MaxAmpl
        /// </summary>
        public MaxAmplitude Ch2MaxAmpl { get; set; } = MaxAmplitude._200mV;

        /// <summary>
        /// Ch2Coupling
        /// </summary>
        public Coupling Ch2Coupling { get; set; }

        /// <summary>
        /// Ch3Enable
        /// </summary>
        public Boolean Ch3Enable { get; set; }

        /// <summary>
        /// Ch3MaxAmpl
        /// </summary>
        public MaxAmplitude Ch3MaxAmpl { get; set; } = MaxAmplitude._200mV;

        /// <summary>
        /// Ch3Coupling
        /// </summary>
        public Coupling Ch3Coupling { get; set; }

        /// <summary>
        /// TrigSource
        /// </summary>
        public Source TrigSource { get; set; }

        /// <summary>
        /// TrigSlope
        /// </summary>
        public Slope TrigSlope { get; set; }

        /// <summary>
        /// TrigLevel
        /// </summary>
        public double TrigLevel { get; set; }

        /// <summary>
        /// TrigTimeout
        /// </summary>
        public double TrigTimeout { get; set; } = 0.01;

    }
}

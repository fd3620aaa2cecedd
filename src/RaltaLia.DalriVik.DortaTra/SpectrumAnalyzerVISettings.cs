using System.ComponentModel;
using RaltaLia.DalriVik.DortaTra.Properties;
using RaltaLia.Settings;
using RaltaLia.DalriVik.DortaTra.Resources.Translation;
using Zallevia.Generic._1250;
using RaltaLia.Instrument;
using RaltaLia.Instrument.MidaTia;

namespace RaltaLia.DalriVik.DortaTra
{
	/// <summary>
	/// Settings representing the data storage for the spectrum analyzer virtual instrument.
	/// </summary>
	public class SpectrumAnalyzerVISettings : SpectrumAnalyzerSettings
	{
		/// <summary>
		/// Starts as true, which matches the DefaultValue(true) on ShowFreqSpanOutOfBoundsMsg.
		/// </summary>
		private bool showFreqSpanOutOfBoundsMsg = true;

		/// <summary>
		/// Starts as true, which matches the DefaultValue(true) on
		/// ShowCentralFreqWithSpanOutOfBoundsMsg.
		/// </summary>
		private bool showCentralFreqWithSpanOutOfBoundsMsg = true;
        private InputChannel input;

		/// <summary>
		/// Instanciate a settings
		/// </summary>
		public SpectrumAnalyzerVISettings()
		{
		    // Only these seven spans can be chosen for FreqSpan. Any span not listed here cannot
		    // be picked, even if the enum defines it.
		    var allowed = new object[]
		    {
		        FrequencySpans._1_MHz,
		        FrequencySpans._100_kHz,
		        FrequencySpans._2_MHz,
		        FrequencySpans._20_kHz,
		        FrequencySpans._200_kHz,
		        FrequencySpans._50_kHz,
		        FrequencySpans._500_kHz
		    };


		    this["FreqSpan"].AllowedEnumValues = allowed;


		    // The coarse step is 100 fine steps (10000 / 100 = 100), so one coarse step equals 100
		    // fine steps.
		    this["CentralFreq"].CoarseStep = 10000L;
		    this["CentralFreq"].FineStep = 100L;

		}

        /// <summary>
        /// Ch1, Ch2 or None
        /// </summary>
	    public enum InputChannel
	    {
            /// <summary>
            /// Enable Channel 1 of Amplifier
            /// </summary>
            [Translation("RaltaLia.DalriVik.DortaTra.Resources.Translation.Strings", "EnumInputChannelCh1")]
	        Ch1,
            /// <summary>
            /// Enable Channel 2 of Amplifier
            /// </summary>
            [Translation("RaltaLia.DalriVik.DortaTra.Resources.Translation.Strings", "EnumInputChannelCh2")]
            Ch2,
            /// <summary>
            /// No inputs are active
            /// </summary>
            [Translation("RaltaLia.DalriVik.DortaTra.Resources.Translation.Strings", "EnumInputChannelOff")]
            Off
		}


        /// <summary>
        /// Which input is used by the acquisition.
        /// </summary>
        [Translation("RaltaLia.DalriVik.DortaTra.Resources.Translation.Strings", 10, "CategoryDisplay", "InputName", "InputDesc")]
        [DefaultValue(InputChannel.Ch1)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public InputChannel Input
        {
            // The field starts at Ch1, the enum's zero value, which matches the DefaultValue
            // attribute.
            get { return input; }
            set { input = value; }
        }

        /// <summary>
        /// Specifies whether the spectrum analyzer is to be configured in AC and DC coupling.
        /// <para>WARNING: This property is hidden. In this Virtual Instrument, the spectrum analyzer is always configured in AC coupling!</para>
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        public AcDc AcDcCoupling
        {
            // Any assigned value is discarded, and reads always return AC.
            get { return AcDc.Ac; }
            set { }
        }

        /// <summary>
        /// The voltage level that triggers an acquisition automatically.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        public double TrigLevel
        {
            // Any assigned value is discarded, and reads always return 0.
            get { return 0; }
            set { }
        }

        /// <summary>
        /// Defines whether the signal must rise and pass or fall and pass the trigger level to trigger an acquisition.
        /// <para>WARNING: This property is hidden. In this Virtual Instrument, the trigger slope of the spectrum analyzer is always on rising and falling!</para>
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        public Slope TrigSlope
        {
            // Any assigned value is discarded, and reads always return Rising.
            get { return Slope.Rising; }
            set { }
        }

        /// <summary>
        /// The maximum number of points to the be displayed on the screen. The default is 500 points.
        /// <para>WARNING: This property is hidden. In this Virtual Instrument, the number of the displayed points is always 500!</para>
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        public int NbPointsDisplayed
        {
            // Any assigned value is discarded, and reads always return GUI_NB_POINTS, which is
            // 500.
            get { return GUI_NB_POINTS; }
            set { }
        }

        /// <summary>
        /// Indicates whether the trigger source must be internal or external.
        /// <para>WARNING: This property is hidden. In this Virtual Instrument, the trigger source of the spectrum analyzer is automatically configured to the selected input channel!</para>
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        public Source TrigSource
        {
            // Any value other than Ch1, including Off, maps to Internal2, so the trigger always
            // follows the selected channel or falls back to channel 2.
            get { return Input == InputChannel.Ch1 ? Source.CH1 : Source.CH2; }
            set { }
        }

        //----------------------------------------------------------------------------//
        // Fixed value of 500 GUI_NB_POINTS to avoid label display overlap in plots  //
        //----------------------------------------------------------------------------//
        protected const int GUI_NB_POINTS = 500;

        //-------------------------------------------------------------//
        // Fixed value of sample frequency 38.46 MHz for 1250-10 modules //
        //-------------------------------------------------------------//
        /// <summary>
        /// 38.461538461538434 MHz
        /// </summary>
        public const double SAMPLE_FREQUENCY_1250_10 = 38.461538461538434e6;

        //--------------------------------------------------------------//
        // Fixed value of sample frequency 50 MHz for 1250-20 modules //
        //--------------------------------------------------------------//
        /// <summary>
        /// 50 MHz
        /// </summary>
        public const double SAMPLE_FREQUENCY_1250_20 = 50e6;

        //--------------------------------------------------------------//
        // Fixed value of the maximum frequency visible on the screen   //
        //--------------------------------------------------------------//
        /// <summary>
        /// 20000000L
        /// </summary>
        public const long MAX_FREQ_VISIBLE = 20000000L;

		//-------------------------------------------------------------------//
        // Fixed value of the maximum amplitude magnitude at either channel  //
		//-------------------------------------------------------------------//
        [Browsable(false)]
        [ReadOnly(true)]
		public MaxAmplitude MaxAmplitude
		{
		    // Any assigned value is discarded, and reads always return _200mV. WriteSetting
		    // sends this to both channels.
		    get { return MaxAmplitude._200mV; }
		    set { }
		}

        /// <summary>
        /// Overrides WriteAllSettings to prevent saving the settings when in standalone mode.
        /// </summary>
        public override void WriteAllSettings()
        {
			// This skips all five writes in standalone mode. WriteSetting makes the same check, so
			// this return only avoids the repeated calls.
			if (Instrument.Instrument.Current.StandAloneMode)
            {
                return;
            }

            // Every name written here must match a case in WriteSetting, or the write does
            // nothing.
            WriteSetting("SampleFrequency");
            WriteSetting("Input");
            WriteSetting("TrigLevel");
            WriteSetting("TrigSlope");
            WriteSetting("TrigSource");
        }

        /// <summary>
        /// Overrides WriteSetting to ensure that corresponding commands are sent to Generic Controller.
        /// </summary>
        /// <param name="name">The setting's name.</param>
        public override void WriteSetting(string name)
        {
            // In standalone mode, or without a factory, the call returns silently. The new value
            // stays only in this object, and no error is raised.
            if (Instrument.Instrument.Current.StandAloneMode || Instrument.Instrument.Current.Factory == null)
            {
                return;
            }

            IGenericGenerationController genericController =
                (IGenericGenerationController)Instrument.Instrument.Current.Factory.GetMultipleInstanceOf("SpectrumAnalyzerVI", typeof(IGenericGenerationController));

            // A missing controller or an unconnected 1250 also returns silently, so a setting
            // written while disconnected is not sent later unless it is written again.
            if (genericController == null || !genericController.Is1250Connected)
            {
                return;
            }

            // Only these five names reach the controller. Any other name, such as FreqSpan or
            // CentralFreq, matches no case and sends nothing.
            switch (name)
            {
                case "Input":
                    // At most one channel is enabled. Ch1 or Ch2 enables only that channel, and
                    // Off disables both. Each channel is always given the same coupling and the
                    // fixed MaxAmplitude, whichever one is selected.
                    genericController.Ch1Enable = (Input == InputChannel.Ch1);
                    genericController.Ch1Coupling = Coupling.AC_Volt;
                    genericController.Ch1MaxAmpl = MaxAmplitude;

                    genericController.Ch2Enable = (Input == InputChannel.Ch2);
                    genericController.Ch2Coupling = Coupling.AC_Volt;
                    genericController.Ch2MaxAmpl = MaxAmplitude;
                    break;

                case "SampleFrequency":
                    genericController.SampleFrequency = DortaTraForm.Is1250_20Connected() ? SAMPLE_FREQUENCY_1250_20 : SAMPLE_FREQUENCY_1250_10;
                    break;

                case "TrigLevel":
                    genericController.TrigLevel = TrigLevel;
                    break;

                case "TrigSlope":
                    genericController.TrigSlope = TrigSlope;
                    break;

                case "TrigSource":
                    genericController.TrigSource = TrigSource;
                    break;
            }
        }

		/// <summary>
		/// Show the message when the frequency span is out of bounds ( it is when the computed
		/// halfFreqSpan  is greater than MaxFrequency / 2 ).
		/// <para> If this message is shown, the Spectrum Analyzer process the InitialiseHardware
		/// method in high span mode ( according to the sample frequency ). </para>
		/// </summary>
		[DefaultValue(true)]
		[Localizable(false)]
		[Browsable(false)]
		[Reloadable(true)]
		public bool ShowFreqSpanOutOfBoundsMsg
		{
			get
			{
				return showFreqSpanOutOfBoundsMsg;
			}
			set
			{
				showFreqSpanOutOfBoundsMsg = value;
			}
		}

		/// <summary>
		/// Show the message when the central frequency is out of the range [Fmin, Fmax ]
		/// according to the selected frequency span.
		/// </summary>
		[DefaultValue(true)]
		[Localizable(false)]
		[Browsable(false)]
		[Reloadable(true)]
		public bool ShowCentralFreqWithSpanOutOfBoundsMsg
		{
			get
			{
				return showCentralFreqWithSpanOutOfBoundsMsg;
			}
			set
			{
				showCentralFreqWithSpanOutOfBoundsMsg = value;
			}
		}
	}
}

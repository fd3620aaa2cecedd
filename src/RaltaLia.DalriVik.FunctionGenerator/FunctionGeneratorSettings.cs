/*
 * Holds the generator's five user settings with their ranges and display metadata, and keeps the
 * editor consistent. Each change runs OnSettingsChanged, which shows or hides fields for the
 * chosen waveform and keeps the absolute DC offset plus the output level at or below 12.
 * WriteSetting sends one named value to the controller found through the instrument factory and
 * reads most values back; WriteAllSettings calls it for all five in a fixed order. The offset
 * chosen for the other waveforms is set aside while DC is selected and restored when DC is left.
 */
using RaltaLia.Settings;
using System;
using System.ComponentModel;
using System.IO.Ports;
using Zallevia.Generic._1250;

namespace RaltaLia.DalriVik.FunctionGenerator
{
    public class FunctionGeneratorSettings : Setting
    {
        #region Member Variables

        protected const int CategoryFuction = 5;

        /// <summary>
        /// Offset remembered for non-DC waveforms. WriteSetting fills it when DC is chosen or when
        /// the offset is written outside DC mode, and copies it back into DCOffset when any other
        /// waveform is chosen. It is 0 until first filled.
        /// </summary>
        private float _nonDcOffset;

        #endregion

        #region Constructors

        public FunctionGeneratorSettings() : base()
        {
            this["Function"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            this["Frequency"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            this["DCOffset"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            this["Symmetry"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            this["OutputLevel"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            // The last level starts at the level, so a first offset edit past 12 is not taken for a
            // level edit.
            _oldOutputLevel = OutputLevel;
        }

        #endregion

        #region Properties
        [Translation("RaltaLia.DalriVik.FunctionGenerator.Resources.Translation.Strings", CategoryFuction, "CategoryFunction", "FunctionType", "FuncDesc")]
        [DefaultValue(FunctionType.Sine)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public FunctionType Function { get; set; } = FunctionType.Sine;
        /// <summary>
        /// The valid range is -12 to 12, but OnSettingsChanged further limits the magnitude to 12
        /// minus OutputLevel.
        /// </summary>
        [Translation("RaltaLia.DalriVik.FunctionGenerator.Resources.Translation.Strings", CategoryFuction, "CategoryFunction", "DCOffsetType", "DCODesc")]
        [DefaultValue(0)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [Step(1f, 0.1f)]
        [Validation(typeof(float), -12f, 12f, "0.##", LoopStep = false)]
        [TypeConverter(typeof(FloatTypeConverter))]
        public float DCOffset { get; set; } = 0;

        [Translation("RaltaLia.DalriVik.FunctionGenerator.Resources.Translation.Strings", CategoryFuction, "CategoryFunction", "FrequencyType", "FreqDesc")]
        [DefaultValue(1000000f)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [Step(10000f, 100f)]
        [Validation(typeof(float), 0.1f, 20000000f, "### ### ##0.###", LoopStep = false)]
        [TypeConverter(typeof(FloatTypeConverter))]
        public float Frequency { get; set; } = 1000000;

        /// <summary>
        /// The valid range is 0 to 12; OnSettingsChanged also caps the level plus the absolute DC
        /// offset at 12.
        /// </summary>
        [Translation("RaltaLia.DalriVik.FunctionGenerator.Resources.Translation.Strings", CategoryFuction, "CategoryFunction", "OutputLevelType", "OutputDesc")]
        [DefaultValue(6f)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [Step(1f, 0.1f)]
        [Validation(typeof(float), 0f, 12f, "0.##", LoopStep = false)]
        [TypeConverter(typeof(FloatTypeConverter))]
        public float OutputLevel { get; set; } = 6;

        [Translation("RaltaLia.DalriVik.FunctionGenerator.Resources.Translation.Strings", CategoryFuction, "CategoryFunction", "SymmetryType", "SymDesc")]
        [DefaultValue(50f)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [Step(10f, 1f)]
        [Validation(typeof(float), 0f, 100f, "0", LoopStep = false)]
        [TypeConverter(typeof(FloatTypeConverter))]
        public float Symmetry { get; set; } = 50;

        public DeviceType Device { get; set; }
        
        public enum DeviceType
        {
            Device1250_10,
            Device1250_20
        }
        #endregion

        #region Enumerations

        public enum FunctionType
        {
            [Translation("RaltaLia.DalriVik.FunctionGenerator.Resources.Translation.Strings", "FuncSine")]
            Sine,
            [Translation("RaltaLia.DalriVik.FunctionGenerator.Resources.Translation.Strings", "FuncTriangle")]
            Triangle,
            [Translation("RaltaLia.DalriVik.FunctionGenerator.Resources.Translation.Strings", "FuncSquare")]
            Square,
            [Translation("RaltaLia.DalriVik.FunctionGenerator.Resources.Translation.Strings", "FuncDC")]
            DC,
            [Translation("RaltaLia.DalriVik.FunctionGenerator.Resources.Translation.Strings", "FuncWhiteNoise")]
            WhiteNoise
        }

        #endregion

        #region Member Functions

        /// <summary>
        /// Values seen at the end of the previous OnSettingsChanged call. Comparing _oldOutputLevel
        /// with the current level tells which of the two settings was just edited.
        /// </summary>
        private float _oldOutputLevel = 0, _oldDcOffset = 0;

        virtual public void OnSettingsChanged(object obj, SettingEventArgs args)
        {
            // Frequency is shown only for sine, triangle and square. Output level is shown for
            // every function except DC. Symmetry is hidden for white noise and DC, so it also
            // shows only for the three periodic waveforms.
            if ((FunctionType)this["Function"].Value == FunctionType.Triangle ||
                (FunctionType)this["Function"].Value == FunctionType.Square ||
                (FunctionType)this["Function"].Value == FunctionType.Sine)
            {
                this["Frequency"].Visible = true;
            }
            else
            {
                this["Frequency"].Visible = false;
            }

            this["OutputLevel"].Visible = ((FunctionType)this["Function"].Value != FunctionType.DC);
            
            if (((FunctionType)this["Function"].Value == FunctionType.WhiteNoise) || (((FunctionType)this["Function"].Value == FunctionType.DC)))
            {
                this["Symmetry"].Visible = false;
            }
            else
            {
                this["Symmetry"].Visible = true;
            }

            // When the limit is exceeded, the setting just edited is trimmed. Example: offset 5
            // and level 6; raising the level to 9 gives 14, so the level becomes 12 - 5 = 7.
            // Keeping level 6 and setting the offset to -8 gives 14, so the offset becomes -(12 -
            // 6) = -6, which keeps its sign.
            if (Math.Abs(DCOffset) + OutputLevel > 12)
            {
                if (this._oldOutputLevel != OutputLevel)
                {
                    this.OutputLevel = 12 - Math.Abs(DCOffset);
                }
                else
                {
                    if (DCOffset > 0)
                    {
                        this.DCOffset = 12 - OutputLevel;
                    }
                    else
                    {
                        this.DCOffset = -1*(12 - OutputLevel);
                    }
                }
                
            }

            _oldOutputLevel = OutputLevel;
            _oldDcOffset = DCOffset;
        }

        public override void WriteSetting(string name)
        {
            // If there is no controller, or the device reports it is not connected, nothing is
            // sent and the setting keeps its value.
            var controller = (IGenericGenerationController)RaltaLia.Instrument.Instrument.Current.Factory.GetMultipleInstanceOf(FunctionGenerator.CONTRL_ACCESS, typeof(IGenericGenerationController));
            if (controller == null || !controller.Is1250Connected)
            {
                return;
            }

            switch (name)
            {
                case "Function":
                    // Switching to DC zeroes the amplitude and saves the current offset before the
                    // mode change, so it can be restored later.
                    if (this.Function == FunctionType.DC)
                    {
                        controller.Amplitude = 0;
                        _nonDcOffset = this.DCOffset;
                    }
                    // The cast maps FunctionType to the controller's Function enum by underlying
                    // number, so both enums must list the waveforms in the same order.
                    controller.Function = (Function)Function;
                    // For any other waveform, the saved offset replaces DCOffset and is sent
                    // together with the output level, which undoes the zero amplitude set for DC.
                    if (this.Function != FunctionType.DC)
                    {
                        DCOffset = this._nonDcOffset;
                        controller.DcOffset = DCOffset;
                        controller.Amplitude = OutputLevel;
                    }
                    break;
                case "OutputLevel":
                    controller.Amplitude = OutputLevel;
                    // Reading the value back makes the setting hold what the controller reports,
                    // not just what was requested.
                    OutputLevel = (float)controller.Amplitude;
                    break;
                case "DCOffset":
                    controller.DcOffset = DCOffset;
                    DCOffset = (float)controller.DcOffset;
                    // Only offsets written outside DC mode update the saved value, so an offset
                    // set while DC is active is not restored after DC is left.
                    if (this.Function != FunctionType.DC) _nonDcOffset = DCOffset;
                    break;
                case "Symmetry":
                    controller.Symmetry = Symmetry;
                    break;
                case "Frequency":
                    controller.Frequency = Frequency;
                    Frequency = (float)controller.Frequency;
                    break;
                default:
                    base.WriteSetting(name);
                    break;
            }
        }

        public override void WriteAllSettings()
        {
            // Function goes first. For a non-DC waveform it overwrites DCOffset with the saved
            // offset, so the later DCOffset step sends that saved value.
            this.WriteSetting("Function");
            this.WriteSetting("OutputLevel");
            this.WriteSetting("DCOffset");
            this.WriteSetting("Symmetry");
            this.WriteSetting("Frequency");
        }
        

        #endregion
    }
}

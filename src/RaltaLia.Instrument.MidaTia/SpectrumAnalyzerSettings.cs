/*
 * Holds the spectrum analyzer's settings as properties on a Setting subclass. They cover what is
 * shown (memories, cursors, bottom data), frequency span and centre, amplitude scale, averaging
 * and time window, plus hidden state flags. Each property is a private field behind a plain getter
 * and setter, and its attributes carry its category order, default, grid visibility, converter,
 * step and allowed range. The constructor subscribes to two change events through the base-class
 * indexer. OnSettingsChanged then toggles which amplitude settings are visible when ScaleType
 * changes, and copies the chosen span into ResolutionBandwidth when FreqSpan changes.
 */
using System;
using System.ComponentModel;
using RaltaLia.Settings;

namespace RaltaLia.Instrument.MidaTia
{
    /// <summary>
    /// MidaTiaSettings
    /// </summary>
    public class SpectrumAnalyzerSettings : Setting
    {
        /// <summary>
        /// Category order values passed to every Translation attribute below: Show 5, Display 10,
        /// Frequency 15, Amplitude 20. They must be const because attribute arguments have to be
        /// compile-time constants, and the gaps of five leave room for a category in between.
        /// </summary>
        protected const int CATEGORY_SHOW_ORDER = 5;
        protected const int CATEGORY_DISPLAY_ORDER = 10;
        protected const int CATEGORY_FREQUENCY_ORDER = 15;
        protected const int CATEGORY_AMPLITUDE_ORDER = 20;

        #region Properties

        #region Showing

        /// <summary>
        /// Selects which stored memories are in play. Off is 0 and Both is 3, the numeric sum of
        /// Memory1 and Memory2 (1 + 2). Each member, like those of every enum in this class,
        /// carries a TranslationAttribute naming a resource set and a key.
        /// </summary>
        public enum Memories
        {
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumMemoriesOff")]
            Off = 0,

            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumMemories1")]
            Memory1 = 1,

            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumMemories2")]
            Memory2 = 2,

            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumMemoriesBoth")]
            Both = 3
        }

        /// <summary>
        /// The field initializer and the DefaultValue attribute on Memory both say Off and must
        /// stay equal, so the declared default matches what a new instance holds; every property
        /// below follows the same pairing.
        /// </summary>
        private Memories memory = Memories.Off;

        /// <summary>
        /// A user-visible entry in the Show category: Browsable(true) and ReadOnly(false) let a
        /// property grid list and edit it, and TypeConverter names the custom EnumerationConverter
        /// for converting the value.
        /// </summary>
        [Translation("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", CATEGORY_SHOW_ORDER, "CategoryShow", "MemoryName", "MemoryDesc")]
        [DefaultValue(Memories.Off)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public Memories Memory
        {
            get
            {
                return memory;
            }

            set
            {
                // Stores whatever value arrives, with no range check; an int cast to Memories
                // outside 0..3 would be kept as is.
                memory = value;
            }
        }

        /// <summary>
        /// Cursor modes. BothH (3) and BothV (4) are separate values and not a bitwise combination
        /// of Horizontal (1) and Vertical (2), unlike Both in Memories.
        /// </summary>
        public enum Cursors
        {
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumCursorsOff")]
            Off = 0,

            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumCursorsHorizontal")]
            Horizontal = 1,

            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumCursorsVertical")]
            Vertical = 2,

            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumCursorsBothH")]
            BothH = 3,

            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumCursorsBothV")]
            BothV = 4
        }

        /// <summary>
        /// Starts at Off, matching the DefaultValue on Cursor.
        /// </summary>
        private Cursors cursor = Cursors.Off;

        [Translation("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", CATEGORY_SHOW_ORDER, "CategoryShow", "CursorName", "CursorDesc")]
        [DefaultValue(Cursors.Off)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public Cursors Cursor
        {
            get
            {
                return cursor;
            }

            set
            {
                cursor = value;
            }
        }

        /// <summary>
        /// Choice of data source. LastAcquisition is 0 here, while 0 means Off in Memories; the
        /// Memory1 and Memory2 members share the numbers 1 and 2 with Memories but belong to a
        /// separate type.
        /// </summary>
        public enum CurrentData
        {
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumCurrentDataLast")]
            LastAcquisition = 0,
            
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumCurrentDataMem1")]
            Memory1 = 1,

            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumCurrentDataMem2")]
            Memory2 = 2
        }

        /// <summary>
        /// Starts at LastAcquisition, matching the DefaultValue on CurrentBottomData.
        /// </summary>
        private CurrentData currentBottomData = CurrentData.LastAcquisition;

        [Translation("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", CATEGORY_SHOW_ORDER, "CategoryShow", "CurrentBottomDataName", "CurrentBottomDataDesc")]
        [DefaultValue(CurrentData.LastAcquisition)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public CurrentData CurrentBottomData
        {
            get
            {
                return currentBottomData;
            }

            set
            {
                currentBottomData = value;
            }
        }

        /// <summary>
        /// OnOff is an enum declared outside this class; this one starts On, unlike the other Show
        /// settings, which start Off.
        /// </summary>
        private OnOff lastAcquisition = OnOff.On;

        [Translation("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", CATEGORY_SHOW_ORDER, "CategoryShow", "LastAcquisitionName", "LastAcquisitionDesc")]
        [DefaultValue(OnOff.On)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public OnOff LastAcquisition 
        {
            get
            {
                return lastAcquisition;
            }

            set
            {   
                lastAcquisition = value;
            }
        }

        /// <summary>
        /// First of three hidden flags, together with EnabledMem2 and EnabledLastAcq.
        /// Browsable(false) keeps them out of a property grid, and having no Translation attribute
        /// puts them in no category. All three start false.
        /// </summary>
        private bool enabledMem1 = false;

        [DefaultValue(false)]
        [Localizable(false)]
        [Browsable(false)]
        [Reloadable(true)]
        public bool EnabledMem1
        {
            get
            {
                return enabledMem1;
            }

            set
            {
                enabledMem1 = value;
            }
        }

        /// <summary>
        /// Same shape and default as EnabledMem1, kept for the second memory.
        /// </summary>
        private bool enabledMem2 = false;

        [DefaultValue(false)]
        [Localizable(false)]
        [Browsable(false)]
        [Reloadable(true)]
        public bool EnabledMem2
        {
            get
            {
                return enabledMem2;
            }

            set
            {
                enabledMem2 = value;
            }
        }

        /// <summary>
        /// Same shape and default as the other two Enabled flags, kept for the last acquisition.
        /// </summary>
        private bool enabledLastAcq = false;

        [DefaultValue(false)]
        [Localizable(false)]
        [Browsable(false)]
        [Reloadable(true)]
        public bool EnabledLastAcq
        {
            get
            {
                return enabledLastAcq;
            }

            set
            {
                enabledLastAcq = value;
            }
        }

        /// <summary>
        /// Hidden message flag that starts true, whereas ShowSpanMsg below starts false.
        /// </summary>
        private bool showValidationMsg = true;

        [DefaultValue(true)]
        [Localizable(false)]
        [Browsable(false)]
        [Reloadable(true)]
        public bool ShowValidationMsg
        {
            get
            {
                return showValidationMsg;
            }

            set
            {
                showValidationMsg = value;
            }
        }

        /// <summary>
        /// Hidden flag, false by default, declared with the same attributes as ShowValidationMsg.
        /// </summary>
        private bool showSpanMsg = false;

        [DefaultValue(false)]
        [Localizable(false)]
        [Browsable(false)]
        [Reloadable(true)]
        public bool ShowSpanMsg
        {
            get
            {
                return showSpanMsg;
            }

            set
            {
                showSpanMsg = value;
            }
        }
        #endregion

        #region Frequency
        /// <summary>
        /// Centre frequency as an integer. The default of 5000000 equals the 5 MHz span value,
        /// which uses the same unit. Step gives a coarse increment of 10000000 and a fine one of
        /// 1000000. Validation limits the value to 100000..11259900000, a range that needs long,
        /// because it goes past Int32.MaxValue.
        /// </summary>
        private long centralFreq = 5000000;

        /// <summary>
        /// The DefaultValue literal has to be a long (5000000L): a boxed int 5000000 does not
        /// compare equal to a boxed long, so the property would never match its default. The format
        /// string's twelve digit placeholders cover the eleven digits of the validation upper
        /// bound. LoopStep is set as a named argument.
        /// </summary>
        [Translation("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", CATEGORY_FREQUENCY_ORDER, "CategoryFrequency", "CentralFreqName", "CentralFreqDesc")]
        [DefaultValue(5000000L)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(LongTypeConverter))]
        [Step(10000000L, 1000000L)]
        [Validation(typeof(long), 100000L, 11259900000L, "### ### ### ###", LoopStep = false)]
        [Reloadable(true)]
        public long CentralFreq
        {
            get
            {
                return centralFreq;
            }

            set
            {
                // No range check here, so any long is stored, including values outside the
                // Validation bounds.
                centralFreq = value;
            }
        }

        /// <summary>
        /// Hidden float that starts at its validation maximum of 200000; the lower bound is 5000.
        /// Both bounds are whole numbers below 2^24, so float holds them exactly.
        /// </summary>
        private float maxFreq = 200000;

        [DefaultValue(200000.0f)]
        [Localizable(false)]
        [Browsable(false)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Validation(typeof(float), 5000.0f, 200000.0f, "0.")]
        [Reloadable(true)]
        public float MaxFreq
        {
            get
            {
                return maxFreq;
            }

            set
            {
                maxFreq = value;
            }
        }

        /// <summary>
        /// Each member's value equals the count written in its name, for example _2_MHz = 2000000.
        /// The leading underscore is needed because a C# identifier cannot start with a digit.
        /// </summary>
        public enum FrequencySpans
        {
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumSpan20kHz")]
            _20_kHz = 20000,
            
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumSpan50kHz")]
            _50_kHz = 50000,
            
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumSpan100kHz")]
            _100_kHz = 100000,
            
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumSpan200kHz")]
            _200_kHz = 200000,
            
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumSpan500kHz")]
            _500_kHz = 500000,
            
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumSpan1MHz")]
            _1_MHz = 1000000,
            
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumSpan2MHz")]
            _2_MHz = 2000000,
            
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumSpan5MHz")]
            _5_MHz = 5000000
        }

        /// <summary>
        /// Starts at _20_kHz, the same member name that resolutionBandwidth starts with, so the two
        /// agree before any FreqSpan change.
        /// </summary>
        private FrequencySpans freqSpan = FrequencySpans._20_kHz;

        [Translation("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", CATEGORY_FREQUENCY_ORDER, "CategoryFrequency", "FreqSpanName", "FreqSpanDesc")]
        [DefaultValue(FrequencySpans._20_kHz)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public FrequencySpans FreqSpan
        {
            get
            {
                return freqSpan;
            }

            set
            {
                freqSpan = value;
            }
        }

        /// <summary>
        /// Hidden start frequency validated to 0..100000; the literal 000.0f is simply zero.
        /// </summary>
        private float startFreq = 0.0f;

        [DefaultValue(0.0f)]
        [Localizable(false)]
        [Browsable(false)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Validation(typeof(float), 000.0f, 100000.0f, "0.")]
        [Reloadable(true)]
        public float StartFreq
        {
            get
            {
                return startFreq;
            }

            set
            {
                startFreq = value;
            }
        }

        /// <summary>
        /// Hidden cursor position limited to 0..10 and starting at the bottom of that range, while
        /// AmplCursorPos starts at 7.
        /// </summary>
        private float freqCursorPos = 0.0f;

        [DefaultValue(0.0f)]
        [Localizable(false)]
        [Browsable(false)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Validation(typeof(float), 0.0f, 10.0f, "0.")]
        [Reloadable(true)]
        public float FreqCursorPos
        {
            get
            {
                return freqCursorPos;
            }

            set
            {
                freqCursorPos = value;
            }
        }

        /// <summary>
        /// The member names mirror FrequencySpans one for one, but the numbers do not match the
        /// span values. The two enums are linked only name by name in
        /// SynchronizeSpanWithResolutionBandwith, so a numeric cast between them would pick the
        /// wrong member or an undefined value.
        /// </summary>
        public enum ResolutionBandwidths
        {
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumResolutionBandwidth20kHz")]
            _20_kHz = 1183,
            
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumResolutionBandwidth50kHz")]
            _50_kHz = 2365,
            
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumResolutionBandwidth100kHz")]
            _100_kHz = 4730,
            
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumResolutionBandwidth200kHz")]
            _200_kHz = 9460,
            
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumResolutionBandwidth500kHz")]
            _500_kHz = 37842,
            
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumResolutionBandwidth1MHz")]
            _1_MHz = 75684,
            
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumResolutionBandwidth2MHz")]
            _2_MHz = 151367,
            
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumResolutionBandwidth5MHz")]
            _5_MHz = 302734
        }

        /// <summary>
        /// Has no Translation attribute and is Browsable(false). Its value is set by
        /// SynchronizeSpanWithResolutionBandwith whenever FreqSpan changes.
        /// </summary>
        private ResolutionBandwidths resolutionBandwidth = ResolutionBandwidths._20_kHz;

        [DefaultValue(ResolutionBandwidths._20_kHz)]
        [Localizable(false)]
        [Browsable(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public ResolutionBandwidths ResolutionBandwidth
        {
            get
            {
                return resolutionBandwidth;
            }

            set
            {
                resolutionBandwidth = value;
            }
        }
        #endregion

        #region Amplitude
        /// <summary>
        /// Each value equals the dB count in its name, from 1 to 10.
        /// </summary>
        public enum dBByDivision
        {
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumDbByDiv1")]
            _1_dB = 1,
            
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumDbByDiv2")]
            _2_dB = 2,
            
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumDbByDiv5")]
            _5_dB = 5,
            
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumDbByDiv10")]
            _10_dB = 10
        }

        /// <summary>
        /// Starts at _1_dB. The ScaleType handler shows LogScale only while the scale is
        /// Logarithmic.
        /// </summary>
        private dBByDivision logScale = dBByDivision._1_dB;

        [Translation("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", CATEGORY_AMPLITUDE_ORDER, "CategoryAmplitude", "logScaleName", "logScaleDesc")]
        [DefaultValue(dBByDivision._1_dB)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public dBByDivision LogScale
        {
            get
            {
                return logScale;
            }

            set
            {
                logScale = value;
            }
        }

        /// <summary>
        /// Two scale types. Changing ScaleType runs OnSettingsChanged, which swaps which amplitude
        /// settings are visible.
        /// </summary>
        public enum ScaleTypes
        {
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumScaleTypeLin")]
            Linear = 0,

            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumScaleTypeLog")]
            Logarithmic = 1
        }

        /// <summary>
        /// Starts Logarithmic. The property is declared Browsable(false) even though it has a
        /// Translation attribute and a category.
        /// </summary>
        private ScaleTypes scaleType = ScaleTypes.Logarithmic;

        [Translation("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", CATEGORY_AMPLITUDE_ORDER, "CategoryAmplitude", "ScaleTypeName", "ScaleTypeDesc")]
        [DefaultValue(ScaleTypes.Logarithmic)]
        [Localizable(true)]
        [Browsable(false)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public ScaleTypes ScaleType
        {
            get
            {
                return scaleType;
            }

            set
            {
                scaleType = value;
            }
        }

        /// <summary>
        /// Each member's value is the millivolt count in its name, so _1000mV is 1000 and _5000mV
        /// is 5000.
        /// </summary>
        public enum MaximumLinInput
        {
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumMaxLinInput10mV")]
            _10mV = 10,
            
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumMaxLinInput20mV")]
            _20mV = 20,
            
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumMaxLinInput50mV")]
            _50mV = 50,
            
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumMaxLinInput100mV")]
            _100mV = 100,
            
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumMaxLinInput200mV")]
            _200mV = 200,
            
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumMaxLinInput500mV")]
            _500mV = 500,
            
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumMaxLinInput1V")]
            _1000mV = 1000,
            
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumMaxLinInput2V")]
            _2000mV = 2000,
            
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumMaxLinInput5V")]
            _5000mV = 5000
        }

        /// <summary>
        /// A float, not an enum, with no Validation attribute, so no range is declared. The
        /// ScaleType handler shows it only while the scale is Linear.
        /// </summary>
        private float maxLinInput = 5.0f;

        [Translation("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", CATEGORY_AMPLITUDE_ORDER, "CategoryAmplitude", "MaxLinInputName", "MaxLinInputDesc")]
        [DefaultValue(5.0f)]
        [Localizable(true)]
        [Browsable(false)]
        [ReadOnly(false)]
        [TypeConverter(typeof(FloatTypeConverter))]
        public float MaxLinInput
        {
            get
            {
                return maxLinInput;
            }

            set
            {
                maxLinInput = value;
            }
        }

        private float maxLogInput = 0.0f;

        /// <summary>
        /// Validated to -120..0, with a coarse step of 10 and a fine step of 1, and it starts at
        /// the top of that range. The ScaleType handler shows it only while the scale is
        /// Logarithmic.
        /// </summary>
        [Translation("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", CATEGORY_AMPLITUDE_ORDER, "CategoryAmplitude", "MaxLogInputName", "MaxLogInputDesc")]
        [DefaultValue(0.0f)]
        [Localizable(false)]
        [Browsable(true)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Step(10.0f, 1.0f)]
        [Validation(typeof(float), -120.0f, 0.0f, "0.", false)]
        [Reloadable(true)]
        public float MaxLogInput
        {
            get
            {
                return maxLogInput;
            }

            set
            {
                maxLogInput = value;
            }
        }

        /// <summary>
        /// Starts at 7, inside its validated 0..10 range.
        /// </summary>
        private float amplCursorPos = 7.0f;

        [DefaultValue(7.0f)]
        [Localizable(false)]
        [Browsable(false)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Validation(typeof(float), 0.0f, 10.0f, "0.")]
        [Reloadable(true)]
        public float AmplCursorPos
        {
            get
            {
                return amplCursorPos;
            }

            set
            {
                amplCursorPos = value;
            }
        }
        #endregion
        #region Display
        /// <summary>
        /// Each member's value is the sample count in its name. Off is 1 rather than 0, so every
        /// member, Off included, holds a positive count.
        /// </summary>
        public enum Averagings
        {
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumAveragingOff")]
            Off = 1,
            
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumAveraging2")]
            _2_samples = 2,
            
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumAveraging4")]
            _4_samples = 4,
            
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumAveraging8")]
            _8_samples = 8,
            
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumAveraging16")]
            _16_samples = 16
        }

        /// <summary>
        /// Starts at Off, which is the value 1 and not 0.
        /// </summary>
        private Averagings averaging = Averagings.Off;

        [Translation("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", CATEGORY_DISPLAY_ORDER, "CategoryDisplay", "AveragingName", "AveragingDesc")]
        [DefaultValue(Averagings.Off)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public Averagings Averaging
        {
            get
            {
                return averaging;
            }

            set
            {
                averaging = value;
            }
        }

        /// <summary>
        /// Two window choices: Rectangular is 0 and Hamming is 1.
        /// </summary>
        public enum TimeWindows
        {
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumTimeWindowSquare")]
            Rectangular = 0,
            
            [TranslationAttribute("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "EnumTimeWindowHamming")]
            Hamming = 1
        }

        /// <summary>
        /// Starts Rectangular, matching the DefaultValue on TimeWindow.
        /// </summary>
        private TimeWindows timeWindow = TimeWindows.Rectangular;

        [Translation("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", CATEGORY_DISPLAY_ORDER, "CategoryDisplay", "TimeWindowName", "TimeWindowDesc")]
        [DefaultValue(TimeWindows.Rectangular)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public TimeWindows TimeWindow
        {
            get
            {
                return timeWindow;
            }

            set
            {
                timeWindow = value;
            }
        }
        #endregion
        #region Other Parameters
        /// <summary>
        /// Hidden long validated to 0..20000000000. The upper bound is well above Int32.MaxValue
        /// (2147483647), hence the L suffixes, and it is also above the 11259900000 limit on
        /// CentralFreq.
        /// </summary>
        private long frequency = 0;

        [DefaultValue(0L)]
        [Localizable(false), Browsable(false)]
        [TypeConverter(typeof(LongTypeConverter))]
        [Validation(typeof(long), 0L,
                                  20000000000L,
                    "0.")]
        [Reloadable(true)]
        public long Frequency
        {
            get
            {
                return frequency;
            }
            set
            {
                frequency = value;
            }
        }
        #endregion
        #endregion

        #region Constructor and support functions
        /// <summary>
        /// base() runs first, so the named entries exist before the indexer is used. Settings are
        /// looked up by their property-name strings, so renaming ScaleType or FreqSpan means
        /// updating these strings and the case labels in OnSettingsChanged.
        /// </summary>
        public SpectrumAnalyzerSettings()
            : base()
        {
            // Each call to the constructor adds one handler for this instance's ScaleType entry
            // and one for its FreqSpan entry.
            this["ScaleType"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            this["FreqSpan"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
        }

        /// <summary>
        /// Dispatches on the name of the setting that changed and ignores any name other than
        /// ScaleType and FreqSpan. It is virtual, so an override that skips calling this version
        /// loses both the visibility toggling and the span sync.
        /// </summary>
        public virtual void OnSettingsChanged(object obj, SettingEventArgs args)
        {
            switch (args.Setting.Name)
            {
                case "ScaleType":
                    // Exactly one of MaxLinInput and MaxLogInput ends up visible, and LogScale
                    // follows MaxLogInput. For example, switching to Linear gives MaxLinInput
                    // true, while MaxLogInput and LogScale become false.
                    this["MaxLinInput"].Visible = (ScaleType == ScaleTypes.Linear);
                    this["MaxLogInput"].Visible = (ScaleType == ScaleTypes.Logarithmic);
                    this["LogScale"].Visible = (ScaleType == ScaleTypes.Logarithmic);
                    break;
                case "FreqSpan":
                    // Passes the new value from the event arguments, cast to FrequencySpans,
                    // instead of reading the FreqSpan property.
                    this.SynchronizeSpanWithResolutionBandwith((FrequencySpans)args.Setting.Value);
                    break;
            }
        }

        /// <summary>
        /// Maps each span to the ResolutionBandwidths member with the same name. For example,
        /// _500_kHz sets ResolutionBandwidth to _500_kHz (37842). With no default case, a value
        /// outside the eight spans leaves ResolutionBandwidth unchanged. A new span member
        /// therefore needs a matching bandwidth member and a new case here.
        /// </summary>
        private void SynchronizeSpanWithResolutionBandwith(FrequencySpans span)
        {
            switch (span)
            {
                case FrequencySpans._20_kHz: ResolutionBandwidth = ResolutionBandwidths._20_kHz; break;
                case FrequencySpans._50_kHz: ResolutionBandwidth = ResolutionBandwidths._50_kHz; break;
                case FrequencySpans._100_kHz: ResolutionBandwidth = ResolutionBandwidths._100_kHz; break;
                case FrequencySpans._200_kHz: ResolutionBandwidth = ResolutionBandwidths._200_kHz; break;
                case FrequencySpans._500_kHz: ResolutionBandwidth = ResolutionBandwidths._500_kHz; break;
                case FrequencySpans._1_MHz: ResolutionBandwidth = ResolutionBandwidths._1_MHz; break;
                case FrequencySpans._2_MHz: ResolutionBandwidth = ResolutionBandwidths._2_MHz; break;
                case FrequencySpans._5_MHz: ResolutionBandwidth = ResolutionBandwidths._5_MHz; break;
            }
        }
        #endregion
    }
}

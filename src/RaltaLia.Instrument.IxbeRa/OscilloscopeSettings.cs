/*
 * Holds the user-editable settings of a two-channel oscilloscope with an external input, a math
 * channel, display, memory, time base, XY sampling and trigger options, as properties that a
 * settings grid can show. Each property carries translation keys, a category order, defaults and a
 * type converter through attributes, and nested enums supply the selectable values with their own
 * translation keys. The Ch1Input and Ch2Input setters lock or unlock the Format and ChMath
 * entries, so those two can only be changed while both channels are on. The Format setter switches
 * which of the TimeBase and XySampling entries is visible. Read-only *Value properties turn enum
 * raw values into floats for code that needs numbers.
 */
using RaltaLia.Settings;
using System.ComponentModel;
using System.Drawing.Design;

namespace RaltaLia.Instrument.IxbeRa
{
  /// <summary>
  /// Derives from Setting, whose string indexer returns a per-property entry with Value, ReadOnly
  /// and Visible members; the setters below use it to change other properties' state by name, so
  /// the strings "Format", "ChMath", "TimeBase" and "XySampling" must match the property names
  /// exactly.
  /// </summary>
  public class OscilloscopeSettings : Setting
  {
    /// <summary>
    /// These category orders are passed to each Translation attribute below, so changing a
    /// constant moves every property of its category.
    /// </summary>
    protected const int CATEGORY_TRIGGER_ORDER = 5;
    protected const int CATEGORY_TIMEBASE_ORDER = 10;
    protected const int CATEGORY_XY_SAMPLING_ORDER = 15;
    protected const int CATEGORY_SHOW_ORDER = 20;
    protected const int CATEGORY_DISPLAY_ORDER = 25;
    protected const int CATEGORY_CHANNEL_EXT_ORDER = 30;
    protected const int CATEGORY_CHANNEL_MATH_ORDER = 35;
    protected const int CATEGORY_CHANNEL_2_ORDER = 40;
    protected const int CATEGORY_CHANNEL_1_ORDER = 45;
    /// <summary>
    /// Fields with no initializer start at their type's zero value, so for the enums shown here
    /// chMath is None, format is Normal, persistence is Off, viewMemories and cursors are Off,
    /// currentData is LastAcquisition, trigSource is Ch1 and trigSlope is Rising.
    /// </summary>
    private OnOff ch1Input;
    /// <summary>
    /// Each scale field starts at 50 raw units, which its matching ScaleValue property turns into
    /// 0.05.
    /// </summary>
    private Scale ch1Scale = Scale._50_mV;
    private OnOff ch1Invert;
    private AcDc ch1Coupling = AcDc.Dc;
    private float ch1Position;
    private float ch1PositionX;
    private OnOff ch2Input;
    private Scale ch2Scale = Scale._50_mV;
    private OnOff ch2Invert;
    private AcDc ch2Coupling = AcDc.Dc;
    private float ch2Position;
    private OnOff chEInput;
    private Scale chEScale = Scale._50_mV;
    private AcDc chECoupling = AcDc.Dc;
    /// <summary>
    /// Backing field for ChEPostion; the property name keeps the same spelling, so any lookup by
    /// name must use it as written.
    /// </summary>
    private float chEPostion;
    private ChannelMath chMath;
    private float chMathPosition;
    private FormatTypes format;
    private Modes displayMode = Modes.Normal;
    private Persistences persistence;
    private MemoriesDisplay viewMemories;
    private float ch1M1PositionX;
    private float ch1M1Position;
    private float ch1M2Position;
    private float ch1M2PositionX;
    private float ch2M1Position;
    private float ch2M2Position;
    /// <summary>
    /// Starts On, unlike the other OnOff fields, which match the DefaultValue(OnOff.On) attribute
    /// on ShowLastAcq.
    /// </summary>
    private OnOff showLastAcq = OnOff.On;
    private CursorsDisplay cursors;
    private CurrentDisplayData currentData;
    /// <summary>
    /// Raw value 100000, which TimeBaseValue divides by 1E+09 to give 0.0001.
    /// </summary>
    private TimeBaseValues timeBase = TimeBaseValues._100_us;
    /// <summary>
    /// Raw value 500, which XySamplingValue divides by 5E+07 to give 0.00001.
    /// </summary>
    private XYSamplingValues xySampling = XYSamplingValues._10_us;
    private Source trigSource;
    private float trigLevel;
    private Slope trigSlope;
    private float trigPosition;
    private int trigDelay;
    
    [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", CATEGORY_CHANNEL_1_ORDER, "CategoryChannel1", "Ch1InputName", "Ch1InputDesc")]
    [DefaultValue(OnOff.Off)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof (EnumerationConverter))]
    public OnOff Ch1Input
    {
      get
      {
        return this.ch1Input;
      }
      // The check reads ch2Input before this channel's field is stored, and the new value is only
      // written at the end, so the lock decision depends on the incoming value and the other
      // channel's current state.
      set
      {
        // Format and ChMath become editable only when this channel is switched On while channel 2
        // is already On; any other combination forces them back.
        if (value == OnOff.On && this.ch2Input == OnOff.On)
        {
          // Unlocking leaves their current values alone; they were reset to Normal and None the
          // last time either channel was off.
          this["Format"].ReadOnly = false;
          this["ChMath"].ReadOnly = false;
        }
        else
        {
          // When either channel is off, the value is reset before the entry is locked, so a grid
          // never shows an XY format or a math channel that it no longer lets the user change; for
          // example, switching channel 1 Off while in XY puts Format back to Normal.
          this["Format"].Value = FormatTypes.Normal;
          this["Format"].ReadOnly = true;
          this["ChMath"].Value = ChannelMath.None;
          this["ChMath"].ReadOnly = true;
        }
        // Stored last, after the dependent entries have been updated.
        this.ch1Input = value;
      }
    }

    [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", CATEGORY_CHANNEL_1_ORDER, "CategoryChannel1", "Ch1InvertName", "Ch1InvertDesc")]
    [DefaultValue(OnOff.Off)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof (EnumerationConverter))]
    public OnOff Ch1Invert
    {
      get
      {
        return this.ch1Invert;
      }
      set
      {
        this.ch1Invert = value;
      }
    }

    [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", CATEGORY_CHANNEL_1_ORDER, "CategoryChannel1", "Ch1ScaleName", "Ch1ScaleDesc")]
    [DefaultValue(Scale._50_mV)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof (EnumerationConverter))]
    public Scale Ch1Scale
    {
      get
      {
        return this.ch1Scale;
      }
      set
      {
        this.ch1Scale = value;
      }
    }

    /// <summary>
    /// Not shown in the grid and has no setter; it is derived on every read from Ch1Scale.
    /// </summary>
    [Localizable(false)]
    [Browsable(false)]
    public float Ch1ScaleValue
    {
      get
      {
        // Divides the enum's raw value by 1000, so _50_mV (50) yields 0.05 and _20_V (20000)
        // yields 20.
        return (float) this.ch1Scale / 1000f;
      }
    }

    [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", CATEGORY_CHANNEL_1_ORDER, "CategoryChannel1", "Ch1CouplingName", "Ch1CouplingDesc")]
    [DefaultValue(AcDc.Dc)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof (EnumerationConverter))]
    public AcDc Ch1Coupling
    {
      get
      {
        return this.ch1Coupling;
      }
      set
      {
        this.ch1Coupling = value;
      }
    }

    /// <summary>
    /// The Step arguments evaluate to 0.1 and 0.01; the same pair is used on every position, level
    /// and trigger property that has a Step attribute.
    /// </summary>
    [DefaultValue(0.0f)]
    [Browsable(false)]
    [TypeConverter(typeof (FloatTypeConverter))]
    [Step(100f / 1000f, 10f / 1000f)]
    [Reloadable(true)]
    public float Ch1Position
    {
      get
      {
        return this.ch1Position;
      }
      set
      {
        this.ch1Position = value;
      }
    }

    [DefaultValue(0.0f)]
    [Browsable(false)]
    [TypeConverter(typeof (FloatTypeConverter))]
    [Step(100f / 1000f, 10f / 1000f)]
    [Reloadable(true)]
    public float Ch1PositionX
    {
      get
      {
        return this.ch1PositionX;
      }
      set
      {
        this.ch1PositionX = value;
      }
    }

    /// <summary>
    /// Same attribute set as Ch1Input but grouped under CATEGORY_CHANNEL_2_ORDER.
    /// </summary>
    [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", CATEGORY_CHANNEL_2_ORDER, "CategoryChannel2", "Ch2InputName", "Ch2InputDesc")]
    [DefaultValue(OnOff.Off)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof (EnumerationConverter))]
    public OnOff Ch2Input
    {
      get
      {
        return this.ch2Input;
      }
      set
      {
        // Mirror of the Ch1Input rule with the roles swapped: the entries unlock only when this
        // value is On and ch1Input is already On.
        if (value == OnOff.On && this.ch1Input == OnOff.On)
        {
          this["Format"].ReadOnly = false;
          this["ChMath"].ReadOnly = false;
        }
        else
        {
          // Same reset-then-lock order as in Ch1Input, so turning off either channel clears Format
          // and ChMath in the same way.
          this["Format"].Value = FormatTypes.Normal;
          this["Format"].ReadOnly = true;
          this["ChMath"].Value = ChannelMath.None;
          this["ChMath"].ReadOnly = true;
        }
        this.ch2Input = value;
      }
    }

    [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", CATEGORY_CHANNEL_2_ORDER, "CategoryChannel2", "Ch2InvertName", "Ch2InvertDesc")]
    [DefaultValue(OnOff.Off)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof (EnumerationConverter))]
    public OnOff Ch2Invert
    {
      get
      {
        return this.ch2Invert;
      }
      set
      {
        this.ch2Invert = value;
      }
    }

    [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", CATEGORY_CHANNEL_2_ORDER, "CategoryChannel2", "Ch2ScaleName", "Ch2ScaleDesc")]
    [DefaultValue(Scale._50_mV)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof (EnumerationConverter))]
    public Scale Ch2Scale
    {
      get
      {
        return this.ch2Scale;
      }
      set
      {
        this.ch2Scale = value;
      }
    }

    [Localizable(false)]
    [Browsable(false)]
    public float Ch2ScaleValue
    {
      get
      {
        return (float) this.ch2Scale / 1000f;
      }
    }

    [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", CATEGORY_CHANNEL_2_ORDER, "CategoryChannel2", "Ch2CouplingName", "Ch2CouplingDesc")]
    [DefaultValue(AcDc.Dc)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof (EnumerationConverter))]
    public AcDc Ch2Coupling
    {
      get
      {
        return this.ch2Coupling;
      }
      set
      {
        this.ch2Coupling = value;
      }
    }

    [DefaultValue(0.0f)]
    [Browsable(false)]
    [TypeConverter(typeof (FloatTypeConverter))]
    [Step(100f / 1000f, 10f / 1000f)]
    [Reloadable(true)]
    public float Ch2Position
    {
      get
      {
        return this.ch2Position;
      }
      set
      {
        this.ch2Position = value;
      }
    }

    /// <summary>
    /// The external input has its own on/off switch but, unlike channels 1 and 2, switching it does
    /// not touch Format or ChMath.
    /// </summary>
    [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", CATEGORY_CHANNEL_EXT_ORDER, "CategoryChannelE", "ChEInputName", "ChEInputDesc")]
    [DefaultValue(OnOff.Off)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof (EnumerationConverter))]
    public OnOff ChEInput
    {
      get
      {
        return this.chEInput;
      }
      set
      {
        this.chEInput = value;
      }
    }

    [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", CATEGORY_CHANNEL_EXT_ORDER, "CategoryChannelE", "ChEScaleName", "ChEScaleDesc")]
    [DefaultValue(Scale._5_mV)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof (EnumerationConverter))]
    public Scale ChEScale
    {
      get
      {
        return this.chEScale;
      }
      set
      {
        this.chEScale = value;
      }
    }

    [Localizable(false)]
    [Browsable(false)]
    public float ChEScaleValue
    {
      get
      {
        // Same conversion as Ch1ScaleValue: for example _5_mV (5) gives 0.005.
        return (float) this.chEScale / 1000f;
      }
    }

    [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", CATEGORY_CHANNEL_EXT_ORDER, "CategoryChannelE", "ChECouplingName", "ChECouplingDesc")]
    [DefaultValue(AcDc.Dc)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof (EnumerationConverter))]
    public AcDc ChECoupling
    {
      get
      {
        return this.chECoupling;
      }
      set
      {
        this.chECoupling = value;
      }
    }

    /// <summary>
    /// Unlike the channel 1 and 2 positions, this one has no Step attribute.
    /// </summary>
    [DefaultValue(0.0f)]
    [Browsable(false)]
    [TypeConverter(typeof (FloatTypeConverter))]
    [Reloadable(true)]
    public float ChEPostion
    {
      get
      {
        return this.chEPostion;
      }
      set
      {
        this.chEPostion = value;
      }
    }

    /// <summary>
    /// Declared read-only so the grid starts it locked, matching the state in which both inputs are
    /// off; only the Ch1Input and Ch2Input setters clear this flag at run time.
    /// </summary>
    [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", CATEGORY_CHANNEL_MATH_ORDER, "CategoryChannelM", "ChMInputName", "ChMInputDesc")]
    [DefaultValue(ChannelMath.None)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(true)]
    [TypeConverter(typeof (EnumerationConverter))]
    public ChannelMath ChMath
    {
      get
      {
        return this.chMath;
      }
      // Stores the value with no side effects; the input setters write None through the indexer
      // entry when they lock it.
      set
      {
        this.chMath = value;
      }
    }

    [DefaultValue(0.0f)]
    [Browsable(false)]
    [TypeConverter(typeof (FloatTypeConverter))]
    [Reloadable(true)]
    public float ChMathPosition
    {
      get
      {
        return this.chMathPosition;
      }
      set
      {
        this.chMathPosition = value;
      }
    }

    /// <summary>
    /// Starts read-only for the same reason as ChMath; the channel input setters unlock it when
    /// both channels are On.
    /// </summary>
    [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", CATEGORY_DISPLAY_ORDER, "CategoryDisplay", "FormatName", "FormatDesc")]
    [DefaultValue(FormatTypes.Normal)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(true)]
    [TypeConverter(typeof (EnumerationConverter))]
    public FormatTypes Format
    {
      get
      {
        return this.format;
      }
      set
      {
        // XY hides the TimeBase entry and shows XySampling, and every other format does the
        // reverse, so exactly one of the two entries is visible after any assignment.
        if (value == FormatTypes.XY)
        {
          this["TimeBase"].Visible = false;
          this["XySampling"].Visible = true;
        }
        else
        {
          this["TimeBase"].Visible = true;
          this["XySampling"].Visible = false;
        }
        // Stored after the visibility change, so both entries are already in their new state when
        // the field updates.
        this.format = value;
      }
    }

    [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", CATEGORY_DISPLAY_ORDER, "CategoryDisplay", "ModeName", "ModeDesc")]
    [DefaultValue(Modes.Normal)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof (EnumerationConverter))]
    public Modes DisplayMode
    {
      get
      {
        return this.displayMode;
      }
      set
      {
        this.displayMode = value;
      }
    }

    [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", CATEGORY_DISPLAY_ORDER, "CategoryDisplay", "PersistenceName", "PersistenceDesc")]
    [DefaultValue(Persistences.Off)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof (EnumerationConverter))]
    public Persistences Persistence
    {
      get
      {
        return this.persistence;
      }
      set
      {
        this.persistence = value;
      }
    }

    [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", CATEGORY_SHOW_ORDER, "CategoryShow", "MemoriesName", "MemoriesDesc")]
    [DefaultValue(MemoriesDisplay.Off)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof (EnumerationConverter))]
    public MemoriesDisplay ViewMemories
    {
      get
      {
        return this.viewMemories;
      }
      set
      {
        this.viewMemories = value;
      }
    }

    /// <summary>
    /// Position properties for memory traces; only the X variants of channel 1 carry a Step
    /// attribute, and none of them is shown in the grid.
    /// </summary>
    [DefaultValue(0.0f)]
    [Browsable(false)]
    [TypeConverter(typeof (FloatTypeConverter))]
    [Step(100f / 1000f, 10f / 1000f)]
    [Reloadable(true)]
    public float Ch1M1PositionX
    {
      get
      {
        return this.ch1M1PositionX;
      }
      set
      {
        this.ch1M1PositionX = value;
      }
    }

    [DefaultValue(0.0f)]
    [Browsable(false)]
    [TypeConverter(typeof (FloatTypeConverter))]
    [Reloadable(true)]
    public float Ch1M1Position
    {
      get
      {
        return this.ch1M1Position;
      }
      set
      {
        this.ch1M1Position = value;
      }
    }

    [DefaultValue(0.0f)]
    [Browsable(false)]
    [TypeConverter(typeof (FloatTypeConverter))]
    [Reloadable(true)]
    public float Ch1M2Position
    {
      get
      {
        return this.ch1M2Position;
      }
      set
      {
        this.ch1M2Position = value;
      }
    }

    [DefaultValue(0.0f)]
    [Browsable(false)]
    [TypeConverter(typeof (FloatTypeConverter))]
    [Step(100f / 1000f, 10f / 1000f)]
    [Reloadable(true)]
    public float Ch1M2PositionX
    {
      get
      {
        return this.ch1M2PositionX;
      }
      set
      {
        this.ch1M2PositionX = value;
      }
    }

    [DefaultValue(0.0f)]
    [Browsable(false)]
    [TypeConverter(typeof (FloatTypeConverter))]
    [Reloadable(true)]
    public float Ch2M1Position
    {
      get
      {
        return this.ch2M1Position;
      }
      set
      {
        this.ch2M1Position = value;
      }
    }

    [DefaultValue(0.0f)]
    [Browsable(false)]
    [TypeConverter(typeof (FloatTypeConverter))]
    [Reloadable(true)]
    public float Ch2M2Position
    {
      get
      {
        return this.ch2M2Position;
      }
      set
      {
        this.ch2M2Position = value;
      }
    }

    [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", CATEGORY_SHOW_ORDER, "CategoryShow", "ShowLastAcqName", "ShowLastAcqDesc")]
    [DefaultValue(OnOff.On)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof (EnumerationConverter))]
    public OnOff ShowLastAcq
    {
      get
      {
        return this.showLastAcq;
      }
      set
      {
        this.showLastAcq = value;
      }
    }

    [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", CATEGORY_SHOW_ORDER, "CategoryShow", "CursorsName", "CursorsDesc")]
    [DefaultValue(CursorsDisplay.Off)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof (EnumerationConverter))]
    public CursorsDisplay Cursors
    {
      get
      {
        return this.cursors;
      }
      set
      {
        this.cursors = value;
      }
    }

    [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", CATEGORY_SHOW_ORDER, "CategoryShow", "CurrentDataName", "CurrentDataDesc")]
    [DefaultValue(CurrentDisplayData.LastAcquisition)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof (EnumerationConverter))]
    public CurrentDisplayData CurrentData
    {
      get
      {
        return this.currentData;
      }
      set
      {
        this.currentData = value;
      }
    }

    /// <summary>
    /// Lives in its own category; the Format setter hides this entry whenever the format is XY.
    /// </summary>
    [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", CATEGORY_TIMEBASE_ORDER, "CategoryTimeBase", "TimeBaseName", "TimeBaseDesc")]
    [DefaultValue(TimeBaseValues._100_us)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof (EnumerationConverter))]
    public TimeBaseValues TimeBase
    {
      get
      {
        return this.timeBase;
      }
      set
      {
        this.timeBase = value;
      }
    }

    /// <summary>
    /// Float form of TimeBase that code can use directly; it has no setter and is not shown in the
    /// grid.
    /// </summary>
    [DefaultValue(false)]
    [Localizable(false)]
    [Browsable(false)]
    public float TimeBaseValue
    {
      get
      {
        // Divides the raw nanosecond-named value by 1E+09, so _1_ms (1000000) yields 0.001 and
        // _200_ms (200000000) yields 0.2.
        return (float) this.timeBase / 1E+09f;
      }
    }

    /// <summary>
    /// Attributed as not browsable; the Format setter shows this entry through its Visible flag
    /// when XY is chosen and hides it again otherwise.
    /// </summary>
    [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", CATEGORY_XY_SAMPLING_ORDER, "CategoryXySampling", "XYSamplingName", "XYSamplingDesc")]
    [DefaultValue(XYSamplingValues._10_us)]
    [Localizable(true)]
    [Browsable(false)]
    [ReadOnly(false)]
    [TypeConverter(typeof (EnumerationConverter))]
    public XYSamplingValues XySampling
    {
      get
      {
        return this.xySampling;
      }
      set
      {
        this.xySampling = value;
      }
    }

    [DefaultValue(false)]
    [Localizable(false)]
    [Browsable(false)]
    public float XySamplingValue
    {
      get
      {
        // Divides by 5E+07 rather than 1E+09 because the enum raw values are scaled differently:
        // _5_us (250) gives 0.000005 and _2_s (100000000) gives 2.
        return (float) this.xySampling / 5E+07f;
      }
    }

    [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", CATEGORY_TRIGGER_ORDER, "CategoryTrigger", "TrigSourceName", "TrigSourceDesc")]
    [DefaultValue(Source.Ch1)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof (EnumerationConverter))]
    public Source TrigSource
    {
      get
      {
        return this.trigSource;
      }
      set
      {
        this.trigSource = value;
      }
    }

    /// <summary>
    /// The Validation attribute bounds the level to -100 through 100 and formats it with up to two
    /// decimals; the Step attribute gives 0.1 and 0.01 increments.
    /// </summary>
    [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", CATEGORY_TRIGGER_ORDER, "CategoryTrigger", "TrigLevelName", "TrigLevelDesc")]
    [DefaultValue(0.0f)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof (FloatTypeConverter))]
    [Step(100f / 1000f, 10f / 1000f)]
    [Validation(typeof (float), -100f, 100f, "0.##")]
    [Reloadable(true)]
    public float TrigLevel
    {
      get
      {
        return this.trigLevel;
      }
      set
      {
        this.trigLevel = value;
      }
    }

    [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", CATEGORY_TRIGGER_ORDER, "CategoryTrigger", "TrigSlopeName", "TrigSlopeDesc")]
    [DefaultValue(Slope.Rising)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof (EnumerationConverter))]
    public Slope TrigSlope
    {
      get
      {
        return this.trigSlope;
      }
      set
      {
        this.trigSlope = value;
      }
    }

    /// <summary>
    /// Not browsable but bounded by its Validation attribute to 0 through 100 and formatted with no
    /// decimals.
    /// </summary>
    [DefaultValue(0.0f)]
    [Browsable(false)]
    [TypeConverter(typeof (FloatTypeConverter))]
    [Step(100f / 1000f, 10f / 1000f)]
    [Validation(typeof (float), 0.0f, 100f, "0.")]
    [Reloadable(true)]
    public float TrigPosition
    {
      get
      {
        return this.trigPosition;
      }
      set
      {
        this.trigPosition = value;
      }
    }

    /// <summary>
    /// Integer delay with no Step or Validation attribute, so nothing shown here limits its range.
    /// </summary>
    [DefaultValue(0)]
    [Browsable(false)]
    [TypeConverter(typeof (IntTypeConverter))]
    [Reloadable(true)]
    public int TrigDelay
    {
      get
      {
        return this.trigDelay;
      }
      set
      {
        this.trigDelay = value;
      }
    }

    /// <summary>
    /// Empty virtual handler with the shape of an event callback taking SettingEventArgs; derived
    /// classes override it to react to setting changes, and calling it on this class does nothing.
    /// </summary>
    public virtual void OnSettingsChanged(object obj, SettingEventArgs args)
    {
    }

    /// <summary>
    /// Raw values are the numbers in the names in millivolts, which the ScaleValue properties
    /// divide by 1000; reordering members is harmless, but changing a raw value changes the
    /// converted float.
    /// </summary>
    public enum Scale
    {
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumScale5mV")]
      _5_mV = 5,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumScale10mV")]
      _10_mV = 10,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumScale20mV")]
      _20_mV = 20,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumScale50mV")]
      _50_mV = 50,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumScale100mV")]
      _100_mV = 100,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumScale200mV")]
      _200_mV = 200,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumScale500mV")]
      _500_mV = 500,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumScale1V")]
      _1_V = 1000,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumScale2V")]
      _2_V = 2000,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumScale5V")]
      _5_V = 5000,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumScale10V")]
      _10_V = 10000,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumScale20V")]
      _20_V = 20000,
    }

    /// <summary>
    /// Normal is the zero value, which is also the value the input setters force when they lock
    /// Format.
    /// </summary>
    public enum FormatTypes
    {
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumFormatNormal")]
      Normal,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumFormatXY")]
      XY,
    }

    public enum Modes
    {
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumModeDots")]
      Dots,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumModeNormal")]
      Normal,
    }

    /// <summary>
    /// Raw values are not sequential and do not equal the numbers in the member names, so code that
    /// casts this enum to an integer gets 0, 1, 3, 7 or 15.
    /// </summary>
    public enum Persistences
    {
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumPersistenceOff")]
      Off = 0,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumPersistence2")]
      _2Trace = 1,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumPersistence4")]
      _4Trace = 3,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumPersistence8")]
      _8Trace = 7,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumPersistence16")]
      _16Trace = 15,
    }

    /// <summary>
    /// Members take raw values 0 through 3 in declaration order, so Off is the zero value the field
    /// starts with.
    /// </summary>
    public enum MemoriesDisplay
    {
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumMemoriesDisplayOff")]
      Off,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumMemoriesDisplayM1")]
      Memory1,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumMemoriesDisplayM2")]
      Memory2,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumMemoriesDisplayBoth")]
      Both,
    }

    public enum CursorsDisplay
    {
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumCursorOff")]
      Off,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumCursorH")]
      Horizontal,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumCursorV")]
      Vertical,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumCursorBothH")]
      BothH,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumCursorBothV")]
      BothV,
    }

    /// <summary>
    /// LastAcquisition is member zero, which is why the field needs no initializer to match the
    /// DefaultValue attribute.
    /// </summary>
    public enum CurrentDisplayData
    {
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumCurrentDataLastAcq")]
      LastAcquisition,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumCurrentDataM1")]
      Memory1,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumCurrentDataM2")]
      Memory2,
    }

    /// <summary>
    /// Raw values are the names' numbers expressed in nanoseconds, from 100 up to 200000000, all
    /// within int range; TimeBaseValue depends on that scale.
    /// </summary>
    public enum TimeBaseValues
    {
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumTimeBase100ns")]
      _100_ns = 100,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumTimeBase200ns")]
      _200_ns = 200,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumTimeBase500ns")]
      _500_ns = 500,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumTimeBase1us")]
      _1_us = 1000,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumTimeBase2us")]
      _2_us = 2000,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumTimeBase5us")]
      _5_us = 5000,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumTimeBase10us")]
      _10_us = 10000,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumTimeBase20us")]
      _20_us = 20000,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumTimeBase50us")]
      _50_us = 50000,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumTimeBase100us")]
      _100_us = 100000,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumTimeBase200us")]
      _200_us = 200000,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumTimeBase500us")]
      _500_us = 500000,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumTimeBase1ms")]
      _1_ms = 1000000,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumTimeBase2ms")]
      _2_ms = 2000000,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumTimeBase5ms")]
      _5_ms = 5000000,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumTimeBase10ms")]
      _10_ms = 10000000,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumTimeBase20ms")]
      _20_ms = 20000000,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumTimeBase50ms")]
      _50_ms = 50000000,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumTimeBase100ms")]
      _100_ms = 100000000,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumTimeBase200ms")]
      _200_ms = 200000000,
    }

    /// <summary>
    /// Raw values are the names' times multiplied by 5E+07, so _10_us is 500 and _1_s is 50000000;
    /// XySamplingValue divides by the same factor, and both must change together.
    /// </summary>
    public enum XYSamplingValues
    {
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumSampling5us")]
      _5_us = 250,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumSampling10us")]
      _10_us = 500,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumSampling20us")]
      _20_us = 1000,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumSampling50us")]
      _50_us = 2500,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumSampling100us")]
      _100_us = 5000,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumSampling200us")]
      _200_us = 10000,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumSampling500us")]
      _500_us = 25000,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumSampling1ms")]
      _1_ms = 50000,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumSampling2ms")]
      _2_ms = 100000,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumSampling5ms")]
      _5_ms = 250000,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumSampling10ms")]
      _10_ms = 500000,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumSampling20ms")]
      _20_ms = 1000000,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumSampling50ms")]
      _50_ms = 2500000,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumSampling100ms")]
      _100_ms = 5000000,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumSampling200ms")]
      _200_ms = 10000000,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumSampling500ms")]
      _500_mS = 25000000,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumSampling1s")]
      _1_s = 50000000,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumSampling2s")]
      _2_s = 100000000,
    }

    public enum Slope
    {
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumTrigSlopeR")]
      Rising,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumTrigSlopeF")]
      Falling,
    }

    /// <summary>
    /// Ch1 is the zero value, matching the trigger source field's starting state and its
    /// DefaultValue attribute.
    /// </summary>
    public enum Source
    {
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumTrigSourceCh1")]
      Ch1,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumTrigSourceCh2")]
      Ch2,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumTrigSourceExt")]
      Ext,
    }

    /// <summary>
    /// None is 0, the value the Ch1Input and Ch2Input setters write whenever they lock this entry.
    /// </summary>
    public enum ChannelMath
    {
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumMathNone")]
      None = 0,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumMathPlus")]
      Ch1PlusCh2 = 1,
      [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings", "EnumMathMinus")]
      Ch1LessCh2 = 2,
    }
  }
}

/*
 * Stores the colors for a spectrum display's background, axis, grid, two cursors, last acquisition
 * and two memories as plain get/set properties on a Setting subclass. Each property reads and
 * writes a private field that starts at the color its DefaultValue attribute names. The attributes
 * tell a property grid or serializer how to show, convert and reset each value.
 */
using System.ComponentModel;
using System.Drawing;

using RaltaLia.Settings;

namespace RaltaLia.Instrument.MidaTia
{
  public class SpectrumAnalyzerColorSettings : Setting
  {
    #region Private members

    /// <summary>
    /// Each initializer must name the same color as the DefaultValue on its property. If the two
    /// drift apart, a new instance and a reset to default give different colors, and a grid treats
    /// the fresh value as already changed.
    /// </summary>
    private Color backColor = Color.Black;
    private Color axisColor = Color.Cyan;
    private Color gridColor = Color.DarkCyan;
    private Color cursor1Color = Color.Coral;
    private Color cursor2Color = Color.Yellow;
    private Color lastAcquisitionColor = Color.Lime;
    private Color memory1Color = Color.Blue;
    private Color memory2Color = Color.Moccasin;

    #endregion

    #region Constructors

    /// <summary>
    /// Only calls the base constructor, so every starting color comes from the field initializers.
    /// </summary>
    public SpectrumAnalyzerColorSettings()
      : base()
    {
    }

    #endregion

    #region Public properties

    /// <summary>
    /// DefaultValue names the color as a string, which is turned into a Color through the type's
    /// converter. ColorConverter also lets a grid or text store read and write the value as a name
    /// such as Black.
    /// </summary>
    [Translation("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "CategoryColor", "BackColorName", "BackColorDesc")]
    [DefaultValue(typeof(Color), "Black")]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof(ColorConverter))]
    [Reloadable(true)]
    public Color BackColor
    {
      get { return backColor; }
      // Any Color is stored as given, including Color.Empty, with no check and no change
      // notification.
      set { backColor = value; }
    }

    [Translation("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "CategoryColor", "AxisColorName", "AxisColorDesc")]
    [DefaultValue(typeof(Color), "Cyan")]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof(ColorConverter))]
    [Reloadable(true)]
    public Color AxisColor
    {
      get { return axisColor; }
      set { axisColor = value; }
    }

    [Translation("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "CategoryColor", "GridColorName", "GridColorDesc")]
    [DefaultValue(typeof(Color), "DarkCyan")]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof(ColorConverter))]
    [Reloadable(true)]
    public Color GridColor
    {
      get { return gridColor; }
      set { gridColor = value; }
    }

    [Translation("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "CategoryColor", "Cursor1ColorName", "Cursor1ColorDesc")]
    [DefaultValue(typeof(Color), "Coral")]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof(ColorConverter))]
    [Reloadable(true)]
    public Color Cursor1Color
    {
      get { return cursor1Color; }
      set { cursor1Color = value; }
    }

    [Translation("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "CategoryColor", "Cursor2ColorName", "Cursor2ColorDesc")]
    [DefaultValue(typeof(Color), "Yellow")]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof(ColorConverter))]
    [Reloadable(true)]
    public Color Cursor2Color
    {
      get { return cursor2Color; }
      set { cursor2Color = value; }
    }

    /// <summary>
    /// These translation keys use the short form LastAcq rather than the full property name.
    /// </summary>
    [Translation("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "CategoryColor", "LastAcqColorName", "LastAcqColorDesc")]
    [DefaultValue(typeof(Color), "Lime")]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof(ColorConverter))]
    [Reloadable(true)]
    public Color LastAcquisitionColor
    {
      get { return lastAcquisitionColor; }
      set { lastAcquisitionColor = value; }
    }

    [Translation("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "CategoryColor", "Memory1ColorName", "Memory1ColorDesc")]
    [DefaultValue(typeof(Color), "Blue")]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof(ColorConverter))]
    [Reloadable(true)]
    public Color Memory1Color
    {
      get { return memory1Color; }
      set { memory1Color = value; }
    }

    [Translation("RaltaLia.Instrument.MidaTia.Resources.Translation.Strings", "CategoryColor", "Memory2ColorName", "Memory2ColorDesc")]
    [DefaultValue(typeof(Color), "Moccasin")]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof(ColorConverter))]
    [Reloadable(true)]
    public Color Memory2Color
    {
      // A new color property follows the same shape: a field, a matching DefaultValue, and a name
      // and description key in CategoryColor.
      get { return memory2Color; }
      set { memory2Color = value; }
    }

    #endregion
  }
}

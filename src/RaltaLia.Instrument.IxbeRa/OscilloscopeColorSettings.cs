/*
 * Stores fourteen Color values, each in a private field with an initial colour behind a plain
 * get/set property. The attributes on each property tell the settings editor how to present it.
 * Translation names the resource set and the category, name and description keys. DefaultValue
 * gives the colour as a string that the Color type converter parses, and ColorConverter lets the
 * value be converted to and from text while editing. The setters assign directly, with no
 * validation or change notification, so any redraw depends on whoever reads these values.
 */
using RaltaLia.Settings;
using System.ComponentModel;
using RaltaLia.Settings.ValueConverters;
using System.Drawing;

namespace RaltaLia.Instrument.IxbeRa
{
    /// <summary>
    /// User-editable display colours for the oscilloscope. Each property is exposed through
    /// attributes to the settings editor, translated through the IxbeRa string resources.
    /// </summary>
    public class OscilloscopeColorSettings : Setting
    {
        // Variable locales pour les couleurs
        private Color backColor = Color.Black;
        /// <summary>
        /// Each initializer must match the DefaultValue string on its property; a property grid
        /// compares the current value against that default to decide whether it shows as modified
        /// and what Reset restores.
        /// </summary>
        private Color axisColor = Color.SpringGreen;
        private Color gridColor = Color.DarkGreen;
        private Color cursor1Color = Color.Coral;
        private Color cursor2Color = Color.Lavender;
        private Color lastAcq1Color = Color.Yellow;
        /// <summary>
        /// Cyan is also the initial value of xyColor, so the second last-acquisition trace and the
        /// XY trace share a colour until one of them is changed.
        /// </summary>
        private Color lastAcq2Color = Color.Cyan;
        /// <summary>
        /// Four separate colours, one per Mem and Ch combination, each with its own property and
        /// resource keys.
        /// </summary>
        private Color mem1Ch1Color = Color.DodgerBlue;
        private Color mem1Ch2Color = Color.Goldenrod;
        private Color mem2Ch1Color = Color.Moccasin;
        private Color mem2Ch2Color = Color.Khaki;
        private Color mathColor = Color.BlanchedAlmond;
        private Color extColor = Color.Magenta;
        private Color xyColor = Color.Cyan;

        #region Propriete Utilisateur

        /// <summary>
        /// The Translation arguments are the resource base name, then the category key shared by
        /// every colour here, then this property's name and description keys, which follow the
        /// pattern of the property name plus Name or Desc.
        /// </summary>
        [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings",
           "CategoryColor", "BackColorName", "BackColorDesc"),
        DefaultValue(typeof(Color), "Black"),
        Localizable(true),
        Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(System.Drawing.ColorConverter)),
        Reloadable(true)]
        public Color BackColor
        {
            get
            {
                return this.backColor;             
            }
            set
            {
                this.backColor = value;               
            }
        }

        /// <summary>
        /// DefaultValue holds a known-colour name, and Color's type converter turns "SpringGreen"
        /// into the same value as the field initializer.
        /// </summary>
        [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings",
           "CategoryColor", "AxisColorName", "AxisColorDesc"),
        DefaultValue(typeof(Color), "SpringGreen"),
        Localizable(true),
        Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(System.Drawing.ColorConverter)),
        Reloadable(true)]
        public Color AxisColor
        {
            get
            {
                return this.axisColor;
            }
            set
            {
                this.axisColor = value;
            }
        }

        /// <summary>
        /// Browsable(true) and ReadOnly(false) make the property visible and editable in a
        /// PropertyGrid; changing either would hide it or lock it.
        /// </summary>
        [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings",
           "CategoryColor", "GridColorName", "GridColorDesc"),
        DefaultValue(typeof(Color), "DarkGreen"),
        Localizable(true),
        Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(System.Drawing.ColorConverter)),
        Reloadable(true)]
        public Color GridColor
        {
            get
            {
                return this.gridColor;
            }
            set
            {
                this.gridColor = value;
            }
        }

        /// <summary>
        /// Cursor1Color and Cursor2Color have different defaults, Coral and Lavender, and both
        /// differ from the Black background.
        /// </summary>
        [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings",
            "CategoryColor", "Cursor1ColorName", "Cursor1ColorDesc"),
        DefaultValue(typeof(Color), "Coral"),
        Localizable(true),
        Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(System.Drawing.ColorConverter)),
        Reloadable(true)]
        public Color Cursor1Color
        {
            get
            {
                return this.cursor1Color;
            }
            set
            {
                this.cursor1Color = value;
            }
        }

        /// <summary>
        /// The resource keys are plain string literals, so the compiler does not check them against
        /// the resource set and they must be renamed by hand alongside the property.
        /// </summary>
        [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings",
            "CategoryColor", "Cursor2ColorName", "Cursor2ColorDesc"),
        DefaultValue(typeof(Color), "Lavender"),
        Localizable(true),
        Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(System.Drawing.ColorConverter)),
        Reloadable(true)]
        public Color Cursor2Color
        {
            get
            {
                return this.cursor2Color;
            }
            set
            {
                this.cursor2Color = value;
            }
        }

        /// <summary>
        /// LastAcq1Color and LastAcq2Color default to Yellow and Cyan, one colour per numbered
        /// suffix.
        /// </summary>
        [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings",
           "CategoryColor", "LastAcq1ColorName", "LastAcq1ColorDesc"),
        DefaultValue(typeof(Color), "Yellow"),
        Localizable(true),
        Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(System.Drawing.ColorConverter)),
        Reloadable(true)]
        public Color LastAcq1Color
        {
            get
            {
                return this.lastAcq1Color;
            }
            set
            {
                this.lastAcq1Color = value;
            }
        }

        /// <summary>
        /// Its DefaultValue string must stay "Cyan" as long as the lastAcq2Color initializer is
        /// Color.Cyan.
        /// </summary>
        [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings",
            "CategoryColor", "LastAcq2ColorName", "LastAcq2ColorDesc"),
        DefaultValue(typeof(Color), "Cyan"),
        Localizable(true),
        Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(System.Drawing.ColorConverter)),
        Reloadable(true)]
        public Color LastAcq2Color
        {
            get
            {
                return this.lastAcq2Color;
            }
            set
            {
                this.lastAcq2Color = value;
            }
        }       
        
        /// <summary>
        /// Each Mem property repeats the same attribute set; only the keys, the default name and
        /// the backing field change between them.
        /// </summary>
        [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings",
            "CategoryColor", "Mem1Ch1ColorName", "Mem1Ch1ColorDesc"),
        DefaultValue(typeof(Color), "DodgerBlue"),
        Localizable(true),
        Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(System.Drawing.ColorConverter)),
        Reloadable(true)]
        public Color Mem1Ch1Color
        {
            get
            {
                return this.mem1Ch1Color;
            }
            set
            {
                this.mem1Ch1Color = value;
            }
        }

        /// <summary>
        /// Its Goldenrod default differs from the DodgerBlue of Mem1Ch1Color, so the two Ch colours
        /// of Mem1 start out distinct.
        /// </summary>
        [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings",
            "CategoryColor", "Mem1Ch2ColorName", "Mem1Ch2ColorDesc"),
        DefaultValue(typeof(Color), "Goldenrod"),
        Localizable(true),
        Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(System.Drawing.ColorConverter)),
        Reloadable(true)]
        public Color Mem1Ch2Color
        {
            get
            {
                return this.mem1Ch2Color;
            }
            set
            {
                this.mem1Ch2Color = value;
            }
        }

        /// <summary>
        /// Localizable(true) marks the value as language-specific for designer resource
        /// serialization, alongside the translated name and description.
        /// </summary>
        [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings",
            "CategoryColor", "Mem2Ch1ColorName", "Mem2Ch1ColorDesc"),
        DefaultValue(typeof(Color), "Moccasin"),
        Localizable(true),
        Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(System.Drawing.ColorConverter)),
        Reloadable(true)]
        public Color Mem2Ch1Color
        {
            get
            {
                return this.mem2Ch1Color;
            }
            set
            {
                this.mem2Ch1Color = value;
            }
        }

        /// <summary>
        /// Its Khaki default is parsed from the string by the Color converter that TypeConverter
        /// names.
        /// </summary>
        [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings",
            "CategoryColor", "Mem2Ch2ColorName", "Mem2Ch2ColorDesc"),
        DefaultValue(typeof(Color), "Khaki"),
        Localizable(true),
        Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(System.Drawing.ColorConverter)),
        Reloadable(true)]
        public Color Mem2Ch2Color
        {
            get
            {
                return this.mem2Ch2Color;
            }
            set
            {
                this.mem2Ch2Color = value;
            }
        }

        /// <summary>
        /// ColorConverter also accepts text other than known names, such as a comma-separated
        /// component list, when the value is edited as a string.
        /// </summary>
        [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings",
            "CategoryColor", "MathColorName", "MathColorDesc"),
        DefaultValue(typeof(Color), "BlanchedAlmond"),
        Localizable(true),
        Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(System.Drawing.ColorConverter)),
        Reloadable(true)]
        public Color MathColor
        {
            get
            {
                return this.mathColor;
            }
            set
            {
                this.mathColor = value;
            }
        }
        
        /// <summary>
        /// Its Magenta default is not used by any other colour in this class.
        /// </summary>
        [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings",
            "CategoryColor", "ExtColorName", "ExtColorDesc"),
        DefaultValue(typeof(Color), "Magenta"),
        Localizable(true),
        Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(System.Drawing.ColorConverter)),
        Reloadable(true)]
        public Color ExtColor
        {
            get
            {
                return this.extColor;
            }
            set
            {
                this.extColor = value;
            }
        }

        /// <summary>
        /// XyColor shares Cyan with LastAcq2Color; giving it a new default means changing both the
        /// xyColor initializer and this DefaultValue string.
        /// </summary>
        [Translation("RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings",
            "CategoryColor", "XyColorName", "XyColorDesc"),
        DefaultValue(typeof(Color), "Cyan"),
        Localizable(true),
        Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(System.Drawing.ColorConverter)),
        Reloadable(true)]
        public Color XyColor
        {
            get
            {
                return this.xyColor;
            }
            set
            {
                this.xyColor = value;
            }
        }


        #endregion
    }
}

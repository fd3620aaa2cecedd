using System;
using System.Collections.Generic;
using System.Drawing;

namespace RaltaLia.Windows.Forms
{
    /// <summary>
    /// Linear axis: maps values between Min and Max onto the plot width (horizontal) or height
    /// (vertical, Max at the top). Min greater than Max inverts the axis. Drawn as graduation
    /// ticks and numbers on the margin side of its region.
    /// </summary>
    public class LVGraphicLinAxis : LVGraphicDrawable
    {
        internal const int MaxGraduations = 500;
        internal const int TickLength = 4;

        public float Min { get; set; } = 0f;

        public float Max { get; set; } = 10f;

        public float Spacing { get; set; } = 1f;

        public Orientation Orientation { get; set; } = Orientation.Horizontal;

        public bool ShowNumbers { get; set; } = true;

        public bool ShowFirstNumber { get; set; } = true;

        public bool ShowLastNumber { get; set; } = true;

        public string ScaleFormat { get; set; } = "0.##";

        public float ScaleFontSize { get; set; } = 8f;

        public string Units { get; set; } = "";

        public bool ShowUnits { get; set; } = true;

        internal bool IsHorizontal
        {
            get
            {
                return Orientation == Orientation.Horizontal || Orientation == Orientation.Bottom;
            }
        }

        private float PixelLength
        {
            get { return IsHorizontal ? WindowSize.Width : WindowSize.Height; }
        }

        internal float ToPixel(float value)
        {
            if (Max == Min)
            {
                return 0f;
            }
            float along = (value - Min) / (Max - Min) * PixelLength;
            return IsHorizontal ? along : PixelLength - along;
        }

        /// <summary>Value to plot pixel: x for a horizontal axis, y for a vertical one.</summary>
        public int GetImgDataFromAxisData(float value)
        {
            double pixel = Math.Round(ToPixel(value));
            return (int)Math.Max(int.MinValue / 2, Math.Min(int.MaxValue / 2, double.IsNaN(pixel) ? 0 : pixel));
        }

        /// <summary>Plot pixel to value; pixels outside the plot give values outside Min..Max.</summary>
        public float GetAxisDataFromImgData(int pixel)
        {
            float length = PixelLength;
            if (length == 0f)
            {
                return Min;
            }
            float along = IsHorizontal ? pixel : length - pixel;
            return Min + along / length * (Max - Min);
        }

        /// <summary>Graduation values from Min towards Max, every Spacing.</summary>
        internal virtual List<float> Graduations()
        {
            List<float> values = new List<float>();
            float step = Math.Abs(Spacing);
            float span = Math.Abs(Max - Min);
            if (step == 0f || float.IsNaN(span) || float.IsInfinity(span) || span / step > MaxGraduations)
            {
                return values;
            }
            int count = (int)Math.Floor(span / step + 1e-4);
            float sign = Max >= Min ? 1f : -1f;
            for (int i = 0; i <= count; i++)
            {
                values.Add(Min + sign * i * step);
            }
            return values;
        }

        internal override void Draw(Graphics g)
        {
            List<float> values = Graduations();
            bool vertical = !IsHorizontal;
            int w = WindowSize.Width;
            int h = WindowSize.Height;
            // A vertical axis added to the right margin has its scale there; any other on the left or bottom.
            bool far = vertical && Region == PanelRegion.East;
            using (Pen pen = new Pen(ItemColor, LineWidth))
            using (Font font = new Font(FontFamily.GenericSansSerif, ScaleFontSize))
            using (SolidBrush brush = new SolidBrush(TextColor))
            using (StringFormat format = new StringFormat())
            {
                float edge = vertical ? (far ? w : 0) : (far ? 0 : h);
                float outward = (far == vertical) ? 1f : -1f;
                if (Region == PanelRegion.Plot)
                {
                    outward = -outward;
                }
                if (vertical)
                {
                    format.Alignment = far ? StringAlignment.Near : StringAlignment.Far;
                    format.LineAlignment = StringAlignment.Center;
                }
                else
                {
                    format.Alignment = StringAlignment.Center;
                    format.LineAlignment = far ? StringAlignment.Far : StringAlignment.Near;
                }
                float textPos = edge + outward * (TickLength + 1);
                for (int i = 0; i < values.Count; i++)
                {
                    float p = ToPixel(values[i]);
                    if (vertical)
                    {
                        g.DrawLine(pen, edge, p, edge + outward * TickLength, p);
                    }
                    else
                    {
                        g.DrawLine(pen, p, edge, p, edge + outward * TickLength);
                    }
                    bool hidden = (i == 0 && !ShowFirstNumber) || (i == values.Count - 1 && !ShowLastNumber);
                    if (ShowNumbers && !hidden && Region != PanelRegion.Plot)
                    {
                        string label = values[i].ToString(ScaleFormat);
                        if (vertical)
                        {
                            g.DrawString(label, font, brush, textPos, p, format);
                        }
                        else
                        {
                            g.DrawString(label, font, brush, p, textPos, format);
                        }
                    }
                }
                float lineHeight = font.GetHeight(g);
                if (ShowUnits && !string.IsNullOrEmpty(Units) && Region != PanelRegion.Plot)
                {
                    if (vertical)
                    {
                        format.LineAlignment = StringAlignment.Far;
                        g.DrawString(Units, font, brush, textPos, 0f, format);
                    }
                    else
                    {
                        format.Alignment = StringAlignment.Far;
                        g.DrawString(Units, font, brush, w, textPos + outward * (ShowNumbers ? lineHeight : 0f), format);
                    }
                }
                DrawTitle(g, ShowNumbers ? textPos + outward * lineHeight : edge + outward);
            }
        }

        internal virtual void DrawTitle(Graphics g, float textPos)
        {
        }
    }

    /// <summary>
    /// Graticule axis drawn through the plot: a line at division NoOtherDiv of the
    /// DivInOtherAxis divisions of the other direction, with major and minor ticks.
    /// </summary>
    public class LVGraphicCenterLinAxis : LVGraphicLinAxis
    {
        public int DivInOtherAxis { get; set; } = 2;

        public int NoOtherDiv { get; set; } = 1;

        public int NbrSubDivision { get; set; } = 5;

        internal override void Draw(Graphics g)
        {
            int w = WindowSize.Width;
            int h = WindowSize.Height;
            float fraction = DivInOtherAxis == 0 ? 0.5f : (float)NoOtherDiv / DivInOtherAxis;
            List<float> values = Graduations();
            int sub = Math.Max(1, NbrSubDivision);
            using (Pen pen = new Pen(ItemColor, LineWidth))
            {
                float line = IsHorizontal ? h - fraction * h : fraction * w;
                if (IsHorizontal)
                {
                    g.DrawLine(pen, 0, line, w, line);
                }
                else
                {
                    g.DrawLine(pen, line, 0, line, h);
                }
                for (int i = 0; i < values.Count; i++)
                {
                    for (int k = 0; k < sub && (k == 0 || i < values.Count - 1); k++)
                    {
                        float value = values[i] + k * (Max >= Min ? 1f : -1f) * Math.Abs(Spacing) / sub;
                        float p = ToPixel(value);
                        float half = k == 0 ? TickLength : TickLength / 2f;
                        if (IsHorizontal)
                        {
                            g.DrawLine(pen, p, line - half, p, line + half);
                        }
                        else
                        {
                            g.DrawLine(pen, line - half, p, line + half, p);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Axis whose graduations start at Anchor and step by Spacing both ways; Text is its title,
    /// drawn under the plot after the numbers.
    /// </summary>
    public class LVGraphicAnchorAxis : LVGraphicLinAxis
    {
        public float Anchor { get; set; }

        public float TitleFontSize { get; set; } = 9f;

        internal override List<float> Graduations()
        {
            List<float> values = new List<float>();
            float step = Math.Abs(Spacing);
            float low = Math.Min(Min, Max);
            float high = Math.Max(Min, Max);
            if (step == 0f || float.IsNaN(high - low) || (high - low) / step > MaxGraduations)
            {
                return values;
            }
            int first = (int)Math.Ceiling((low - Anchor) / step - 1e-4);
            int last = (int)Math.Floor((high - Anchor) / step + 1e-4);
            for (int k = first; k <= last; k++)
            {
                values.Add(Anchor + k * step);
            }
            if (Min > Max)
            {
                values.Reverse();
            }
            return values;
        }

        internal override void DrawTitle(Graphics g, float textPos)
        {
            if (string.IsNullOrEmpty(Text))
            {
                return;
            }
            using (Font font = new Font(FontFamily.GenericSansSerif, TitleFontSize))
            using (SolidBrush brush = new SolidBrush(TextColor))
            using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center })
            {
                g.DrawString(Text, font, brush, WindowSize.Width / 2f, textPos, format);
            }
        }
    }
}

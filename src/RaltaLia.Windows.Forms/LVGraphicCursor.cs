using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace RaltaLia.Windows.Forms
{
    /// <summary>Dashed line across the whole plot at Position on Axis.</summary>
    public class LVGraphicCursor : LVGraphicDrawable
    {
        /// <summary>
        /// The size is both half the base and the height of each end triangle: 10 px wide and 5 px
        /// deep.
        /// </summary>
        private const int TriangleSize = 5;

        /// <summary>
        /// Both casings name the same two values, so either spelling selects the same orientation.
        /// </summary>
        public enum CursorOrientation
        {
            horizontal,
            vertical,
            Horizontal = horizontal,
            Vertical = vertical
        }

        public LVGraphicLinAxis Axis { get; set; }

        public float Position { get; set; }

        /// <summary>vertical: a vertical line at x = Axis(Position); horizontal: a horizontal line.</summary>
        public CursorOrientation Orientation { get; set; }

        public bool DrawTriangles { get; set; }

        private float Pixel
        {
            get { return Axis == null ? 0f : Axis.ToPixel(Position); }
        }

        internal override void Draw(Graphics g)
        {
            if (Axis == null)
            {
                return;
            }
            // The position is clamped to ±PixelLimit so that a position far off the axis cannot
            // overflow GDI+. The line is then drawn off the surface instead.
            float p = Math.Max(-LVGraphicCurve.PixelLimit, Math.Min(LVGraphicCurve.PixelLimit, Pixel));
            // Any orientation other than vertical is drawn horizontally.
            bool vertical = Orientation == CursorOrientation.vertical;
            float end = vertical ? WindowSize.Height : WindowSize.Width;
            using (Pen pen = new Pen(ItemColor, LineWidth))
            using (SolidBrush brush = new SolidBrush(ItemColor))
            {
                pen.DashStyle = DashStyle.Dash;
                if (vertical)
                {
                    g.DrawLine(pen, p, 0, p, end);
                }
                else
                {
                    g.DrawLine(pen, 0, p, end, p);
                }
                if (DrawTriangles)
                {
                    float t = TriangleSize;
                    // One triangle sits at each end of the line, its base on the plot edge and its
                    // tip t px inward.
                    g.FillPolygon(brush, vertical
                        ? new[] { new PointF(p - t, 0), new PointF(p + t, 0), new PointF(p, t) }
                        : new[] { new PointF(0, p - t), new PointF(0, p + t), new PointF(t, p) });
                    g.FillPolygon(brush, vertical
                        ? new[] { new PointF(p - t, end), new PointF(p + t, end), new PointF(p, end - t) }
                        : new[] { new PointF(end, p - t), new PointF(end, p + t), new PointF(end - t, p) });
                }
            }
        }

        internal override bool HitTest(int x, int y)
        {
            if (Axis == null)
            {
                return false;
            }
            float along = Orientation == CursorOrientation.vertical ? x : y;
            // A hit is anything within 3 px of the line on either side. The other coordinate is
            // not checked, and the pixel here is not clamped.
            return Math.Abs(along - Pixel) <= 3f;
        }
    }

    /// <summary>
    /// Draggable triangle handle in a margin of the panel: its tip touches the plot border at
    /// MoveabledPos on MoveabledAxis and it points into the plot; Text is written inside it.
    /// </summary>
    public class LVGraphicLinTriangleCursor : LVGraphicDrawable
    {
        private readonly int length;
        private readonly int width;

        /// <summary>
        /// length is how far the handle reaches out of the plot, and width is half its base.
        /// </summary>
        public LVGraphicLinTriangleCursor(int length, int width)
        {
            this.length = length;
            this.width = width;
            CanBeSelected = true;
        }

        public float Length
        {
            get { return length; }
        }

        public LVGraphicLinAxis MoveabledAxis { get; set; }

        public float MoveabledPos { get; set; }

        public LVGraphicLinAxis LockedAxis { get; set; }

        public float LockedPos { get; set; }

        public bool Inverted { get; set; }

        public bool AxisRef { get; set; }

        /// <summary>Tip first, then the two corners of the base, from the current layout.</summary>
        private PointF[] Corners()
        {
            // Without MoveabledAxis the tip sits at pixel 0. The clamp keeps GDI+ coordinates in
            // range.
            float p = MoveabledAxis == null ? 0f : MoveabledAxis.ToPixel(MoveabledPos);
            p = Math.Max(-LVGraphicCurve.PixelLimit, Math.Min(LVGraphicCurve.PixelLimit, p));
            float w = WindowSize.Width;
            float h = WindowSize.Height;
            // East and South place the handle past the right or bottom edge. Any other region
            // places it left of the plot, pointing right.
            switch (Region)
            {
                case PanelRegion.East:
                    // With length 10, width 6, p = 50 and a 300 px wide plot, the tip is (300, 50)
                    // and the base runs from (310, 44) to (310, 56).
                    return new[] { new PointF(w, p), new PointF(w + length, p - width), new PointF(w + length, p + width) };
                case PanelRegion.South:
                    return new[] { new PointF(p, h), new PointF(p - width, h + length), new PointF(p + width, h + length) };
                default:
                    return new[] { new PointF(0, p), new PointF(-length, p - width), new PointF(-length, p + width) };
            }
        }

        /// <summary>True when the plot point (x, y) lies on the handle as it is placed now.</summary>
        public bool IsTargeted(int x, int y)
        {
            PointF[] corners = Corners();
            // The hit area is the triangle's bounding box widened by 1 px on each side, so points
            // beside the slopes also count.
            float left = Math.Min(corners[0].X, Math.Min(corners[1].X, corners[2].X)) - 1f;
            float right = Math.Max(corners[0].X, Math.Max(corners[1].X, corners[2].X)) + 1f;
            float top = Math.Min(corners[0].Y, Math.Min(corners[1].Y, corners[2].Y)) - 1f;
            float bottom = Math.Max(corners[0].Y, Math.Max(corners[1].Y, corners[2].Y)) + 1f;
            return x >= left && x <= right && y >= top && y <= bottom;
        }

        internal override bool HitTest(int x, int y)
        {
            return IsTargeted(x, y);
        }

        internal override void Draw(Graphics g)
        {
            PointF[] corners = Corners();
            using (SolidBrush brush = new SolidBrush(ItemColor))
            {
                g.FillPolygon(brush, corners);
            }
            if (string.IsNullOrEmpty(Text))
            {
                return;
            }
            // The text is centred on the centroid, the mean of the three corners.
            PointF centre = new PointF((corners[0].X + corners[1].X + corners[2].X) / 3f, (corners[0].Y + corners[1].Y + corners[2].Y) / 3f);
            using (Font font = new Font(FontFamily.GenericSansSerif, 7f, FontStyle.Bold))
            using (SolidBrush textBrush = new SolidBrush(TextColor))
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                g.DrawString(Text, font, textBrush, centre, format);
            }
        }
    }

    /// <summary>Text drawn under the plot, at TextLocation from the plot's bottom-left corner.</summary>
    public class LVGraphicTitle : LVGraphicDrawable
    {
        public Pen TextPen { get; set; } = new Pen(Color.Black, 1f);

        public Font TextFont { get; set; } = new Font(FontFamily.GenericSansSerif, 8f);

        public Point TextLocation { get; set; }

        /// <summary>Centre the text horizontally under the plot.</summary>
        public bool Centered { get; set; }

        /// <summary>
        /// The colour lives in TextPen. Setting it creates a new pen of the same width.
        /// </summary>
        public override Color TextColor
        {
            get { return TextPen.Color; }
            set { TextPen = new Pen(value, TextPen.Width); }
        }

        internal override void Draw(Graphics g)
        {
            float x = TextLocation.X;
            if (Centered)
            {
                // Centering shifts the text right of TextLocation.X by half the space left beside
                // its measured width.
                x += (WindowSize.Width - g.MeasureString(Text, TextFont).Width) / 2f;
            }
            using (SolidBrush brush = new SolidBrush(TextColor))
            {
                // Y counts from the plot's bottom edge, so a positive TextLocation.Y moves the
                // text further down.
                g.DrawString(Text, TextFont, brush, x, WindowSize.Height + TextLocation.Y);
            }
        }
    }
}

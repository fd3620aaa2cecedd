using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace RaltaLia.Windows.Forms
{
    /// <summary>
    /// Division grid over the plot: VerticalDivisionNb columns by HorizontalDivisionNb rows of
    /// dotted lines inside a solid border. Any point of the plot hits it.
    /// </summary>
    public class LVGraphicGrid : LVGraphicDrawable
    {
        public int VerticalDivisionNb { get; set; } = 10;

        public int HorizontalDivisionNb { get; set; } = 8;

        public Color BorderColor { get; set; } = Color.Black;

        /// <summary>Kept for the callers; the plot is filled by LVGraphicPanel.MainPanelcolor.</summary>
        public Color BackgroundColor { get; set; }

        internal virtual IEnumerable<float> ColumnLines()
        {
            for (int i = 1; i < VerticalDivisionNb; i++)
            {
                yield return (float)WindowSize.Width * i / VerticalDivisionNb;
            }
        }

        internal virtual IEnumerable<float> RowLines()
        {
            for (int i = 1; i < HorizontalDivisionNb; i++)
            {
                yield return (float)WindowSize.Height * i / HorizontalDivisionNb;
            }
        }

        internal override void Draw(Graphics g)
        {
            int w = WindowSize.Width;
            int h = WindowSize.Height;
            using (Pen pen = new Pen(ItemColor, LineWidth))
            using (Pen border = new Pen(BorderColor, LineWidth))
            {
                pen.DashStyle = DashStyle.Dot;
                foreach (float x in ColumnLines())
                {
                    g.DrawLine(pen, x, 0, x, h);
                }
                foreach (float y in RowLines())
                {
                    g.DrawLine(pen, 0, y, w, y);
                }
                g.DrawRectangle(border, 0, 0, w - 1, h - 1);
            }
        }

        internal override bool HitTest(int x, int y)
        {
            return x >= 0 && y >= 0 && x < WindowSize.Width && y < WindowSize.Height;
        }
    }

    /// <summary>Grid whose lines sit on the graduations of two anchor axes.</summary>
    public class LVGraphicAnchorGrid : LVGraphicGrid
    {
        private readonly LVGraphicAnchorAxis horizontal;
        private readonly LVGraphicAnchorAxis vertical;

        public LVGraphicAnchorGrid(LVGraphicAnchorAxis horizontal, LVGraphicAnchorAxis vertical)
        {
            this.horizontal = horizontal;
            this.vertical = vertical;
        }

        internal override IEnumerable<float> ColumnLines()
        {
            foreach (float value in horizontal.Graduations())
            {
                yield return horizontal.ToPixel(value);
            }
        }

        internal override IEnumerable<float> RowLines()
        {
            foreach (float value in vertical.Graduations())
            {
                yield return vertical.ToPixel(value);
            }
        }
    }
}

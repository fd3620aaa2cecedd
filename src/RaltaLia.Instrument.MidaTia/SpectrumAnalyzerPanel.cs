/*
 * A Windows Forms control whose DrawArrow paints a filled triangular arrow, pointing left, right,
 * up or down, inside a label's area, with an optional bar at the tip for left and right arrows.
 * The caller passes the label and the PaintEventArgs whose Graphics receives the drawing. The
 * points are offset by label.Bounds, which is the label's position in its parent, so they land on
 * the label when drawn with the parent's Graphics. InitializeComponent creates the components
 * container, and Dispose releases it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace RaltaLia.Instrument.MidaTia
{
    public class SpectrumAnalyzerPanel : RaltaLia.App.LocalizableControl
    {
        /// <summary>
        /// Created by InitializeComponent and released in Dispose(true).
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public SpectrumAnalyzerPanel()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Points 0 to 2 form the triangle, and points 3 and 4 are the ends of the bar. Only the
        /// Left and Right branches set points 3 and 4, so the bar is meaningful only for those
        /// directions.
        /// </summary>
        protected void DrawArrow(Label label, PaintEventArgs e, Color color, float penSize, ArrowPoint arrowPoint, bool arrowHasLine)
        {
            PointF[] points;
            // The label's width is divided by 4 as an integer, so the remainder is
            // dropped; for a width of 30, quarterWidth is 7. The arrow sits in the square from
            // (quarterWidth, quarterWidth) to (3 * quarterWidth, 3 * quarterWidth) of Bounds. The
            // height is never used, so the arrow is vertically centred only when the label is about
            // square.
            float quarterWidth = label.Bounds.Width / 4;
            // With a bar, the array needs two extra slots after the triangle for the bar's end
            // points.
            if (arrowHasLine)
            {
                points = new PointF[5];
            }
            else
            {
                points = new PointF[3];
            }
            if (arrowPoint == ArrowPoint.Left)
            {
                if (arrowHasLine)
                {
                    // The triangle is moved 1 pixel right so its tip at quarterWidth + 1 sits just
                    // inside the bar drawn at x = quarterWidth.
                    points[0] = new PointF(label.Bounds.X + quarterWidth * 3f + 1f, label.Bounds.Y + quarterWidth);
                    points[1] = new PointF(label.Bounds.X + quarterWidth * 3f + 1f, label.Bounds.Y + quarterWidth * 3f);
                    points[2] = new PointF(label.Bounds.X + quarterWidth + 1f, label.Bounds.Y + quarterWidth * 2f);
                    points[3] = new PointF(label.Bounds.X + quarterWidth, label.Bounds.Y + quarterWidth);
                    points[4] = new PointF(label.Bounds.X + quarterWidth, label.Bounds.Y + quarterWidth * 3f);
                }
                else
                {
                    // Worked example with quarterWidth 7 and Bounds at (10, 20): the points are
                    // (31, 27), (31, 41) and (17, 34), so the base is at x = 31 and the tip is at
                    // x = 17.
                    points[0] = new PointF(label.Bounds.X + quarterWidth * 3f, label.Bounds.Y + quarterWidth);
                    points[1] = new PointF(label.Bounds.X + quarterWidth * 3f, label.Bounds.Y + quarterWidth * 3f);
                    points[2] = new PointF(label.Bounds.X + quarterWidth, label.Bounds.Y + quarterWidth * 2f);
                }
            }
            else if (arrowPoint == ArrowPoint.Right)
            {
                if (arrowHasLine)
                {
                    // The bar is drawn at x = 3 * quarterWidth, the same x as the triangle's tip.
                    points[0] = new PointF(label.Bounds.X + quarterWidth, label.Bounds.Y + quarterWidth);
                    points[1] = new PointF(label.Bounds.X + quarterWidth, label.Bounds.Y + quarterWidth * 3f);
                    points[2] = new PointF(label.Bounds.X + quarterWidth * 3f, label.Bounds.Y + quarterWidth * 2f);
                    points[3] = new PointF(label.Bounds.X + quarterWidth * 3f, label.Bounds.Y + quarterWidth);
                    points[4] = new PointF(label.Bounds.X + quarterWidth * 3f, label.Bounds.Y + quarterWidth * 3f);
                }
                else
                {
                    points[0] = new PointF(label.Bounds.X + quarterWidth, label.Bounds.Y + quarterWidth);
                    points[1] = new PointF(label.Bounds.X + quarterWidth, label.Bounds.Y + quarterWidth * 3f);
                    points[2] = new PointF(label.Bounds.X + quarterWidth * 3f, label.Bounds.Y + quarterWidth * 2f);
                }
            }
            else if (arrowPoint == ArrowPoint.Up)
            {
                // The apex is at the top centre (2 * quarterWidth across), and the base runs along
                // y = 3 * quarterWidth.
                points[0] = new PointF(label.Bounds.X + quarterWidth * 2f, label.Bounds.Y + quarterWidth);
                points[1] = new PointF(label.Bounds.X + quarterWidth, label.Bounds.Y + quarterWidth * 3f);
                points[2] = new PointF(label.Bounds.X + quarterWidth * 3f, label.Bounds.Y + quarterWidth * 3f);
            }
            else if (arrowPoint == ArrowPoint.Down)
            {
                // This mirrors Up, with the apex at the bottom centre and the base along y =
                // quarterWidth.
                points[0] = new PointF(label.Bounds.X + quarterWidth * 2f, label.Bounds.Y + quarterWidth * 3f);
                points[1] = new PointF(label.Bounds.X + quarterWidth, label.Bounds.Y + quarterWidth);
                points[2] = new PointF(label.Bounds.X + quarterWidth * 3f, label.Bounds.Y + quarterWidth);
            }
            // Only the first three points are passed to FillPolygon, so the bar's end points never
            // become part of the filled shape.
            SolidBrush brush = new SolidBrush(color);
            e.Graphics.FillPolygon(brush, new PointF[]
            {
                points[0],
                points[1],
                points[2]
            });
            brush.Dispose();
            // The bar is drawn after the fill, so it paints over the triangle where the two meet.
            if (arrowHasLine)
            {
                Pen pen = new Pen(color, penSize);
                e.Graphics.DrawLine(pen, points[3], points[4]);
                pen.Dispose();
            }
        }
        /// <summary>
        /// The components container is released only on an explicit dispose. The base class is
        /// disposed in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        }
        /// <summary>
        /// A value outside these four matches no branch in DrawArrow, so every point stays at (0,
        /// 0).
        /// </summary>
        public enum ArrowPoint
        {
            Left,
            Right,
            Up,
            Down
        }
    }
}

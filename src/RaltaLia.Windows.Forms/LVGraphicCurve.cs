using System;
using System.Collections.Generic;
using System.Drawing;

namespace RaltaLia.Windows.Forms
{
    /// <summary>
    /// Polyline of (x, y) points mapped through HorizontalAxis and VerticalAxis. Points are
    /// expected in ascending x order (sample index or frequency).
    /// </summary>
    public class LVGraphicCurve : LVGraphicDrawable
    {
        // GDI+ overflows on coordinates far outside the surface.
        internal const float PixelLimit = 30000f;
        private readonly object dataLock = new object();
        /// <summary>
        /// The getter hands out the live list. CloneData returns a copy taken under the lock.
        /// </summary>
        private List<PointF> data = new List<PointF>();

        public List<PointF> Data
        {
            get { return data; }
            set
            {
                lock (dataLock)
                {
                    data = value;
                }
            }
        }

        /// <summary>Number of points the owner put in; 0 while the curve has no data.</summary>
        public int MaxDataNumber { get; set; }

        public string Id { get; set; } = "";

        public LVGraphicLinAxis HorizontalAxis { get; set; }

        public LVGraphicLinAxis VerticalAxis { get; set; }

        public List<PointF> CloneData()
        {
            lock (dataLock)
            {
                return new List<PointF>(data);
            }
        }

        public void AddData(float x, float y)
        {
            lock (dataLock)
            {
                data.Add(new PointF(x, y));
            }
        }

        public void ClearData()
        {
            lock (dataLock)
            {
                data.Clear();
            }
        }

        /// <summary>
        /// Y at abscissa x, interpolated linearly between the two neighbouring points. Outside
        /// the data the end point's Y is returned; an empty curve gives 0.
        /// </summary>
        public float GetYAtXPosition(float x)
        {
            lock (dataLock)
            {
                int count = data.Count;
                if (count == 0)
                {
                    return 0f;
                }
                // Written as a negation so that a NaN x also returns the first Y.
                if (!(x > data[0].X))
                {
                    return data[0].Y;
                }
                if (x >= data[count - 1].X)
                {
                    return data[count - 1].Y;
                }
                int low = 0;
                int high = count - 1;
                // The loop keeps data[low].X <= x < data[high].X and ends with neighbouring
                // points. Because b.X > a.X, the division below never divides by zero.
                while (high - low > 1)
                {
                    int middle = (low + high) / 2;
                    if (data[middle].X <= x)
                    {
                        low = middle;
                    }
                    else
                    {
                        high = middle;
                    }
                }
                PointF a = data[low];
                PointF b = data[high];
                // For example, between (0, 10) and (4, 30), x = 1 gives 10 + 20 × 1/4 = 15.
                return a.Y + (b.Y - a.Y) * (x - a.X) / (b.X - a.X);
            }
        }

        internal PointF[] MappedPoints()
        {
            lock (dataLock)
            {
                PointF[] points = new PointF[data.Count];
                for (int i = 0; i < points.Length; i++)
                {
                    // Both axes must be set, which Draw checks. Each pixel is clamped, and NaN
                    // becomes 0.
                    points[i] = new PointF(Clamp(HorizontalAxis.ToPixel(data[i].X)), Clamp(VerticalAxis.ToPixel(data[i].Y)));
                }
                return points;
            }
        }

        private static float Clamp(float pixel)
        {
            if (float.IsNaN(pixel))
            {
                return 0f;
            }
            return Math.Max(-PixelLimit, Math.Min(PixelLimit, pixel));
        }

        internal override void Draw(Graphics g)
        {
            if (HorizontalAxis == null || VerticalAxis == null)
            {
                return;
            }
            DrawPoints(g, MappedPoints());
        }

        internal virtual void DrawPoints(Graphics g, PointF[] points)
        {
            // DrawLines needs at least two points, so a curve with fewer draws nothing.
            if (points.Length < 2)
            {
                return;
            }
            using (Pen pen = new Pen(ItemColor, LineWidth))
            {
                g.DrawLines(pen, points);
            }
        }
    }

    /// <summary>Curve drawn as lines (ShowCurves), dots (ShowPoints) or both.</summary>
    public class LVGraphicPointCurve : LVGraphicCurve
    {
        public bool ShowCurves { get; set; } = true;

        public bool ShowPoints { get; set; }

        public float DotRadius { get; set; } = 1f;

        public Color DotColor { get; set; } = Color.Black;

        public void CopyDataFrom(LVGraphicPointCurve source)
        {
            // This takes a copy, so later changes to source do not show here.
            Data = source.CloneData();
        }

        internal override void DrawPoints(Graphics g, PointF[] points)
        {
            if (ShowCurves)
            {
                base.DrawPoints(g, points);
            }
            if (ShowPoints)
            {
                // Each dot is a square of side 2 × DotRadius, at least 1 px, centred on the point.
                float size = Math.Max(1f, 2f * DotRadius);
                using (SolidBrush brush = new SolidBrush(DotColor))
                {
                    foreach (PointF p in points)
                    {
                        g.FillRectangle(brush, p.X - size / 2f, p.Y - size / 2f, size, size);
                    }
                }
            }
        }
    }
}

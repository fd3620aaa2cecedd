using System.Drawing;

namespace RaltaLia.Windows.Forms
{
    internal enum PanelRegion
    {
        Plot,
        West,
        East,
        South,
        North
    }

    /// <summary>
    /// Anything an LVGraphicPanel draws. Coordinates are pixels of the panel's plot rectangle:
    /// (0,0) is its top-left corner, the margins lie at negative values or past WindowSize.
    /// </summary>
    public abstract class LVGraphicDrawable
    {
        private Color textColor = Color.Black;

        public Color ItemColor { get; set; } = Color.Black;

        public virtual Color TextColor
        {
            get { return textColor; }
            set { textColor = value; }
        }

        public bool DoDraw { get; set; } = true;

        public float LineWidth { get; set; } = 1f;

        public bool CanBeSelected { get; set; }

        public virtual string Text { get; set; } = "";

        /// <summary>Size of the plot rectangle at the last layout.</summary>
        public Size WindowSize { get; internal set; }

        internal PanelRegion Region { get; set; }

        internal abstract void Draw(Graphics g);

        internal virtual bool HitTest(int x, int y)
        {
            return false;
        }
    }
}

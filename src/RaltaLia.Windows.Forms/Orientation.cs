namespace RaltaLia.Windows.Forms
{
    /// <summary>
    /// Region of an LVGraphicPanel a drawable is added to, direction of an axis, or search
    /// direction. The upper-case and PLAN spellings are aliases of the same values.
    /// </summary>
    public enum Orientation
    {
        All,
        Center = All,
        PLAN = All,
        Left,
        Right,
        Bottom,
        Horizontal,
        HORIZONTAL = Horizontal,
        HorizontalInverted,
        Vertical,
        VERTICAL = Vertical,
        VerticalInverted
    }

    /// <summary>Mouse press in a region; x, y in plot pixels, obj the drawables under the pointer.</summary>
    public delegate void ObjectClick(object sender, int x, int y, LVGraphicDrawable[] obj);

    /// <summary>Mouse move during a drag that began in the region; x, y in plot pixels.</summary>
    public delegate void ObjectMove(object sender, int x, int y);

    /// <summary>Mouse release ending a drag that began in the region.</summary>
    public delegate void ObjectMouseUp();
}

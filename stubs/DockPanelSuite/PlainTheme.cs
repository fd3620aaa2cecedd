// Stands in for the DockPanelSuite theme packages (not served): the library's default theme parts,
// with a zero-size auto-hide strip (Mono ignores the Region the default strip relies on to be
// see-through) and a plain caption that draws the tool window's title.
using System.Drawing;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    public class PlainTheme : ThemeBase
    {
        public PlainTheme(DockPanelSkin skin)
        {
            var d = new DockPanel().Theme;
            Skin = skin;
            ColorPalette = d.ColorPalette;
            ImageService = d.ImageService;
            PaintingService = d.PaintingService;
            var e = d.Extender;
            Extender.DockPaneFactory = e.DockPaneFactory;
            Extender.FloatWindowFactory = e.FloatWindowFactory;
            Extender.DockWindowFactory = e.DockWindowFactory;
            Extender.DockPaneCaptionFactory = new CaptionFactory();
            Extender.DockPaneStripFactory = e.DockPaneStripFactory;
            Extender.AutoHideStripFactory = new AutoHideStripFactory();
            Extender.AutoHideWindowFactory = e.AutoHideWindowFactory;
            Extender.DockPaneSplitterControlFactory = e.DockPaneSplitterControlFactory;
            Extender.WindowSplitterControlFactory = e.WindowSplitterControlFactory;
            Extender.PaneIndicatorFactory = e.PaneIndicatorFactory;
            Extender.PanelIndicatorFactory = e.PanelIndicatorFactory;
            Extender.DockOutlineFactory = e.DockOutlineFactory;
            Extender.DockIndicatorFactory = e.DockIndicatorFactory;
        }

        private class AutoHideStripFactory : DockPanelExtender.IAutoHideStripFactory
        {
            public AutoHideStripBase CreateAutoHideStrip(DockPanel panel) => new EmptyAutoHideStrip(panel);
        }

        private class EmptyAutoHideStrip : AutoHideStripBase
        {
            public EmptyAutoHideStrip(DockPanel panel) : base(panel)
            {
            }

            protected override int MeasureHeight() => 0;

            /// <summary>
            /// No content is ever hit here, so a click on the strip reveals nothing; the library's
            /// strip returns the content whose tab is under the pointer.
            /// </summary>
            protected override IDockContent HitTest(Point point) => null;

            protected override Rectangle GetTabBounds(Tab tab) => Rectangle.Empty;

            protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
            {
                base.SetBoundsCore(x, y, 0, 0, specified);
            }
        }

        private class CaptionFactory : DockPanelExtender.IDockPaneCaptionFactory
        {
            public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane) => new Caption(pane);
        }

        private class Caption : DockPaneCaptionBase
        {
            public Caption(DockPane pane) : base(pane)
            {
            }

            protected override int MeasureHeight() => Font.Height + 6;

            /// <summary>
            /// Only the fill and the title are drawn, so the pane shows none of the close or
            /// auto-hide buttons that the library's captions draw.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                e.Graphics.FillRectangle(SystemBrushes.ActiveCaption, ClientRectangle);
                TextRenderer.DrawText(e.Graphics, DockPane.CaptionText, Font, new Rectangle(4, 3, Width - 8, Height - 6),
                                      SystemColors.ActiveCaptionText, TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            }
        }
    }
}

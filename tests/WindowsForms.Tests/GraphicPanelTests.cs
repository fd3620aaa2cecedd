/*
 * Checks LVGraphicPanel on a panel whose margins leave a 200x100 plot at (20, 10). The tests cover
 * axis conversion between values and plot pixels, Refresh called from a worker thread, curve
 * interpolation, and mouse routing for a cursor handle in the left margin. MousePanel exposes the
 * protected mouse handlers to simulate a press, drag and release. PaintPanel records the thread of
 * each invalidate and paint.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using RaltaLia.Windows.Forms;
using Xunit;
using Orientation = RaltaLia.Windows.Forms.Orientation;

namespace WindowsForms.Tests
{
    public class GraphicPanelTests
    {
        private class MousePanel : LVGraphicPanel
        {
            public void Press(int x, int y) => OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            public void Drag(int x, int y) => OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, x, y, 0));
            public void Release(int x, int y) => OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        // Notes the threads that invalidate and paint it.
        private class PaintPanel : LVGraphicPanel
        {
            /// <summary>
            /// Appended on whichever thread runs the overrides below.
            /// </summary>
            public readonly List<Thread> Threads = new List<Thread>();

            protected override void OnInvalidated(InvalidateEventArgs e)
            {
                Threads.Add(Thread.CurrentThread);
                base.OnInvalidated(e);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                Threads.Add(Thread.CurrentThread);
                base.OnPaint(e);
            }
        }

        // Plot rectangle 200 x 100 at (20, 10).
        private static T NewPanel<T>() where T : LVGraphicPanel, new()
        {
            // 240 - 20 - 20 = 200 wide and 140 - 10 - 30 = 100 high; the west and north widths put
            // the plot's origin at (20, 10).
            return new T { Size = new Size(240, 140), WestPanelWidth = 20, EastPanelWidth = 20, NorthPanelWidth = 10, SouthPanelWidth = 30 };
        }

        [Fact]
        public void AxesMapValuesToPlotPixelsAndBack()
        {
            LVGraphicPanel panel = NewPanel<LVGraphicPanel>();
            LVGraphicLinAxis time = new LVGraphicLinAxis { Min = 0f, Max = 10f, Orientation = Orientation.Horizontal, DoDraw = false };
            LVGraphicLinAxis inverted = new LVGraphicLinAxis { Min = 0.5f, Max = -0.5f, Orientation = Orientation.Vertical, DoDraw = false };
            panel.AddDrawableToPanel(time, Orientation.All);
            panel.AddDrawableToPanel(inverted, Orientation.All);

            // Pixels are counted from the plot's edge: 2.5 of 0-10 over 200 px is 50.
            Assert.Equal(50, time.GetImgDataFromAxisData(2.5f));
            Assert.Equal(2.5f, time.GetAxisDataFromImgData(50), 3);
            // With Min above Max, pixel 0 is -0.5 and pixel 100 is 0.5, so 0.25 lies (0.25 + 0.5)
            // / 1 * 100 = 75 px in.
            Assert.Equal(0, inverted.GetImgDataFromAxisData(-0.5f));
            Assert.Equal(75, inverted.GetImgDataFromAxisData(0.25f));
            Assert.Equal(0.25f, inverted.GetAxisDataFromImgData(75), 3);
            // Pixels outside the plot extrapolate linearly: -50 px is half a range below -0.5,
            // which gives -1.
            Assert.Equal(-1f, inverted.GetAxisDataFromImgData(-50), 3);
        }

        [Fact]
        public void RefreshFromAnotherThreadRunsOnTheUiThread()
        {
            PaintPanel panel = NewPanel<PaintPanel>();
            using (Form form = new Form())
            {
                form.Controls.Add(panel);
                form.Show();
                Application.DoEvents();
                // Drops entries recorded while the form was shown, so that only the Refresh below
                // counts.
                panel.Threads.Clear();
                Thread acquisition = new Thread(panel.Refresh);
                acquisition.Start();
                // The test thread is the UI thread; it keeps pumping messages while it waits, so
                // any work Refresh hands back to it can run.
                while (!acquisition.Join(10))
                    Application.DoEvents();

                Assert.NotEmpty(panel.Threads);
                // Every recorded invalidate and paint ran on the UI thread, none on the worker.
                Assert.All(panel.Threads, t => Assert.Same(Thread.CurrentThread, t));
            }
        }

        [Fact]
        public void GetYAtXPositionInterpolatesAndStaysInsideTheData()
        {
            LVGraphicCurve curve = new LVGraphicCurve();
            // With no data the curve answers 0.
            Assert.Equal(0f, curve.GetYAtXPosition(3f));
            curve.AddData(0, 1f);
            curve.AddData(10, 3f);
            curve.AddData(20, -1f);

            // Halfway between (0, 1) and (10, 3) gives 2; halfway between (10, 3) and (20, -1)
            // gives 1.
            Assert.Equal(2f, curve.GetYAtXPosition(5f), 4);
            Assert.Equal(1f, curve.GetYAtXPosition(15f), 4);
            // Outside the data, the first or last y comes back unchanged rather than extrapolated.
            Assert.Equal(1f, curve.GetYAtXPosition(-2f));
            Assert.Equal(-1f, curve.GetYAtXPosition(1000f));
        }

        [Fact]
        public void PressOnLeftHandleRaisesLeftEventsForTheWholeDrag()
        {
            MousePanel panel = NewPanel<MousePanel>();
            LVGraphicLinAxis volts = new LVGraphicLinAxis { Min = 0f, Max = 8f, Orientation = Orientation.Vertical, DoDraw = false };
            // The handle sits at 4 on a 0-8 vertical axis: the middle of the 100 px plot, 50 px
            // down.
            LVGraphicLinTriangleCursor handle = new LVGraphicLinTriangleCursor(15, 7) { MoveabledAxis = volts, MoveabledPos = 4f, Text = "1" };
            panel.AddDrawableToPanel(new LVGraphicGrid(), Orientation.All);
            panel.AddDrawableToPanel(volts, Orientation.All);
            panel.AddDrawableToPanel(handle, Orientation.VerticalInverted);
            List<string> events = new List<string>();
            LVGraphicDrawable[] pressed = null;
            panel.LeftPanelObjMouseDown += (s, x, y, obj) => { events.Add($"left down {x},{y}"); pressed = obj; };
            panel.LeftPanelObjMove += (s, x, y) => events.Add($"left move {x},{y}");
            panel.LeftPanelObjMouseUp += () => events.Add("left up");
            panel.CenterPanelObjMouseDown += (s, x, y, obj) => events.Add("center down");
            panel.CenterPanelObjMove += (s, x, y) => events.Add("center move");
            panel.CenterPanelObjMouseUp += () => events.Add("center up");

            // Panel point (10, 60) lies in the 20 px west margin; events report it relative to the
            // plot origin as (-10, 50), on the handle.
            panel.Press(10, 60);
            // The drag into the plot still raises a left-panel move, (100, 20) in plot
            // coordinates, and no center event.
            panel.Drag(120, 30);
            panel.Release(120, 30);
            // A move after release raises nothing.
            panel.Drag(130, 30);

            Assert.Equal(new[] { "left down -10,50", "left move 100,20", "left up" }, events);
            // Only the handle is passed as pressed, not the grid or the axis.
            Assert.Equal(new LVGraphicDrawable[] { handle }, pressed);
            Assert.True(handle.IsTargeted(-10, 50));
        }
    }
}

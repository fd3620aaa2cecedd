/*
 * Tests that an InstrumentForm docks a settings panel whose property grid follows the setting's
 * visibility. It also tests that the launcher's show command raises the instrument window above
 * another window. LevelForm builds a SettingPanel on load from Instrument.Current's LevelSetting,
 * so an instrument is created before each form is shown. LevelInstrument makes the protected
 * command handler callable from the tests. Window stacking is read from the X server through
 * libX11, so the second test needs an X display.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using RaltaLia.App;
using RaltaLia.Instrument;
using RaltaLia.Settings;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace App.Tests
{
    public class LevelSetting : Setting
    {
        public float Level { get; set; } = 1.5f;

        public float Offset { get; set; }
    }

    public class LevelForm : InstrumentForm
    {
        public SettingPanel Panel;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The test expects this resource base name and key to give the panel title "Test
            // settings".
            Panel = new SettingPanel(typeof(LevelForm).Assembly, "App.Tests.Strings", "TestSettings");
            settingPanels.Add(Panel);
            // Uses Instrument.Current rather than a field, which is why the tests construct
            // LevelInstrument before calling Show.
            Panel.InitGrid(RaltaLia.Instrument.Instrument.Current.GetSetting<LevelSetting>());
            Panel.Show(dockPanel, DockState.DockLeft);
        }
    }

    public class LevelInstrument : RaltaLia.Instrument.Instrument
    {
        /// <summary>
        /// Empty communication and factory addresses, language "en", window handle "0" and
        /// stand-alone flag "1", in the order TestInstrument names them.
        /// </summary>
        public LevelInstrument(InstrumentForm form) : base(form, "", "", "en", "0", "1")
        {
            settings.Add(new LevelSetting());
        }

        /// <summary>
        /// Feeds a command straight into the handler, as if it had come from the app.
        /// </summary>
        public void Receive(string commandId) => ReceivedCommandFromApp(commandId);
    }

    public class InstrumentFormTests
    {
        [DllImport("libX11")]
        private static extern IntPtr XOpenDisplay(IntPtr name);

        [DllImport("libX11")]
        private static extern IntPtr XDefaultRootWindow(IntPtr display);

        [DllImport("libX11")]
        private static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);

        [DllImport("libX11")]
        private static extern int XCloseDisplay(IntPtr display);

        // Where the form's window stands among the screen's top-level windows, bottom first.
        private static int StackPosition(IntPtr display, Form form)
        {
            // Climbs from the form's own window through its parents until it reaches a direct
            // child of the root, because the root lists only those top-level windows, which may be
            // frames around the form.
            IntPtr screen = XDefaultRootWindow(display), window = form.Handle, root, parent, children;
            int count;
            while (XQueryTree(display, window, out root, out parent, out children, out count) != 0 && parent != screen)
                window = parent;
            // Reads the root's children array pointer by pointer. The index of the top-level
            // window is its stack position, and -1 means it was not found.
            XQueryTree(display, screen, out root, out parent, out children, out count);
            for (int i = 0; i < count; i++)
            {
                if (Marshal.ReadIntPtr(children, i * IntPtr.Size) == window)
                    return i;
            }
            return -1;
        }

        private static string[] GridLabels(PropertyGrid grid)
        {
            // The grid's root holds categories whose children are the properties, so labels of
            // both levels are collected into one array.
            GridItem root = grid.SelectedGridItem;
            while (root.Parent != null)
                root = root.Parent;
            return root.GridItems.Cast<GridItem>().SelectMany(c => c.GridItems.Cast<GridItem>().Concat(new[] { c })).Select(g => g.Label).ToArray();
        }

        [Fact]
        public void SettingPanelIsDockedAndFollowsTheSetting()
        {
            var form = new LevelForm();
            new LevelInstrument(form);
            form.Show();
            Application.DoEvents();

            Assert.Equal(DockState.DockLeft, form.Panel.DockState);
            Assert.True(form.Panel.Visible);
            Assert.Equal("Test settings", form.Panel.Text);
            Assert.Contains("Level", GridLabels(form.Panel.PropertyGrid));

            // Only the setting entry is hidden. After pending events run, the grid should drop
            // "Level" without any call on the panel.
            RaltaLia.Instrument.Instrument.Current.GetSetting<LevelSetting>()["Level"].Visible = false;
            Application.DoEvents();
            Assert.DoesNotContain("Level", GridLabels(form.Panel.PropertyGrid));
            form.Close();
        }

        [Fact]
        public void ShowCommandPutsTheInstrumentWindowOnTop()
        {
            var form = new LevelForm();
            var instrument = new LevelInstrument(form);
            var cover = new Form();
            form.Show();
            cover.Show();
            Application.DoEvents();
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            // The cover, shown after the form, starts above it.
            Assert.True(StackPosition(display, cover) > StackPosition(display, form));

            // The show command passed through the instrument's handler must put the form above the
            // cover.
            instrument.Receive(InstrumentMngr.ShowCommand);
            Application.DoEvents();

            Assert.True(StackPosition(display, form) > StackPosition(display, cover));
            XCloseDisplay(display);
            cover.Close();
            form.Close();
        }
    }
}

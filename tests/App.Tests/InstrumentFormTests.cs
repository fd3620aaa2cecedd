using System;
using System.Linq;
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
            Panel = new SettingPanel(typeof(LevelForm).Assembly, "App.Tests.Strings", "TestSettings");
            settingPanels.Add(Panel);
            Panel.InitGrid(RaltaLia.Instrument.Instrument.Current.GetSetting<LevelSetting>());
            Panel.Show(dockPanel, DockState.DockLeft);
        }
    }

    public class LevelInstrument : RaltaLia.Instrument.Instrument
    {
        public LevelInstrument(InstrumentForm form) : base(form, "", "", "en", "0", "1")
        {
            settings.Add(new LevelSetting());
        }
    }

    public class InstrumentFormTests
    {
        private static string[] GridLabels(PropertyGrid grid)
        {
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

            RaltaLia.Instrument.Instrument.Current.GetSetting<LevelSetting>()["Level"].Visible = false;
            Application.DoEvents();
            Assert.DoesNotContain("Level", GridLabels(form.Panel.PropertyGrid));
            form.Close();
        }
    }
}

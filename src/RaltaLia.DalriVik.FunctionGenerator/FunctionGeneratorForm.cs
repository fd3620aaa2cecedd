/*
 * Hosts a function-generator instrument window: a docked settings grid, a waveform display panel,
 * and a status label showing whether the output is powered. Choosing the Activate command resolves
 * a controller from the current instrument's factory, picking the type by the connected device,
 * and writes the menu's checked state to its Enable flag. Changes to five named settings redraw
 * the waveform panel. A 1.5 s timer keeps the Activate toolbar button disabled after each click.
 * OnLoad must run before Translate or the activation code, because it creates the waveform panel
 * and the status item at index 0.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Zallevia.Generic._1250;
using RaltaLia.Acq.DORVEFEN_10;
using RaltaLia.Acq.DORVEFEN_20;
using RaltaLia.App;
using RaltaLia.Instrument;
using RaltaLia.DalriVik.FunctionGenerator.Resources.Translation;
using RaltaLia.Localization;
using RaltaLia.Settings;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.DalriVik.FunctionGenerator
{
    public class FunctionGeneratorForm : InstrumentForm
    {
        protected FunctionGeneratorSettings FunctionGeneratorSettings;
        protected WaveFormDisplayPanel Panel;
        protected SettingPanel SettingPanel;
        private readonly System.Windows.Forms.Timer _activateButtonDisableTimer;
        /// <summary>
        /// Re-resolved by DefineControllerTypeOf before every use, so it follows whichever device
        /// is connected at that moment.
        /// </summary>
        private I1250GenericVirtualController _controller;
        private IContainer components;

        /// <summary>
        /// Creates no setting panel, settings object or timer; OnLoad, the View handlers and the
        /// Activate path depend on the values the other constructor creates.
        /// </summary>
        public FunctionGeneratorForm()
        {
            InitializeComponent();
        }

        public FunctionGeneratorForm(IntPtr hParent) : base(hParent)
        {
            InitializeComponent();
            var executingAssembly = Assembly.GetAssembly(typeof(FunctionGeneratorForm));
            SettingPanel = new SettingPanel(executingAssembly, "RaltaLia.DalriVik.FunctionGenerator.Resources.Translation.Strings", "FuncSettings");
            dockPanel.DockRightPortion = 220.0;
            // The graphics object is created only to read DpiX. Exactly 120 DPI gets the 455x460
            // grid; any other value, such as 96 or 144, gets 290x260.
            using (Graphics graphics = CreateGraphics())
                SettingPanel.PropertyGrid.Size = graphics.DpiX == 120F ? new Size(455, 460) : new Size(290, 260);
            settingPanels.Add(SettingPanel);
            FunctionGeneratorSettings = new FunctionGeneratorSettings();
            menuStrip.ForeColor = Color.Black;
            _activateButtonDisableTimer = new System.Windows.Forms.Timer
            {
                Interval = 1500
            };
        }

        public void FunctionGeneratorForm_SettingsChanged(object sender, EventArgs e)
        {
            Panel.Refresh();
        }

        /// <summary>
        /// The status text is chosen by reading Enable back from the controller after writing it,
        /// not from the menu item.
        /// </summary>
        private void ActivateOutput()
        {
            DefineControllerTypeOf();
            // When no controller is returned, both the output and the status label stay as they
            // were.
            if (_controller == null)
            {
                return;
            }

            _controller.Enable = activateMenuItem.Checked;
            if (_controller.Enable)
            {
                statusStrip.Items[0].Text = RaltaLia.DalriVik.FunctionGenerator.Resources.Translation.Strings.PowerON;
                statusStrip.Items[0].ForeColor = Color.Green;
                return;
            }

            statusStrip.Items[0].Text = RaltaLia.DalriVik.FunctionGenerator.Resources.Translation.Strings.PowerOFF;
            statusStrip.Items[0].ForeColor = Color.Red;
        }

        /// <summary>
        /// Only an exact match with the Device1250_20 name picks the _20 controller; any other
        /// device string, including an unrecognised one, falls through to the _10 controller.
        /// </summary>
        private void DefineControllerTypeOf()
        {
            if (Is1250_20CurrentConnectedDevice())
            {
                _controller = (I1250GenericVirtualController)RaltaLia.Instrument.Instrument.Current.Factory.GetMultipleInstanceOf("FunctionGeneratorVI", typeof(FD1250_20VirtualController));
                return;
            }
            _controller = (I1250GenericVirtualController)RaltaLia.Instrument.Instrument.Current.Factory.GetMultipleInstanceOf("FunctionGeneratorVI", typeof(FD1250_10VirtualController));
        }

        private static bool Is1250_20CurrentConnectedDevice()
        {
            return GenericUtilities.RetrieveConnectedDevice().Equals(FunctionGeneratorSettings.DeviceType.Device1250_20.ToString());
        }

        /// <summary>
        /// Runs as the View menu opens, so the Setting1 check mark shows whether the panel is
        /// hidden at that moment, not just the result of the last toggle.
        /// </summary>
        protected void OnViewOpening(object sender, EventArgs e)
        {
            var toolStripItem = sender as ToolStripItem;
            if (toolStripItem?.Tag is string)
            {
                if ((string)toolStripItem.Tag == "View")
                {
                    setting1MenuItem.Checked = !SettingPanel.IsHidden;
                }
            }
        }

        /// <summary>
        /// Unchecks Activate and resolves the controller so the output is switched off before the
        /// window closes.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            activateMenuItem.Checked = false;
            DefineControllerTypeOf();
            if (_controller != null)
            {
                _controller.Enable = activateMenuItem.Checked;
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// Items whose Tag is not a string are dropped here and never reach the base handler;
        /// string tags that match no case go to the base handler.
        /// </summary>
        protected override void OnItemClick(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag is string)
            {
                switch ((string)e.ClickedItem.Tag)
                {
                    case "View.Setting1":
                        setting1MenuItem.Checked = !setting1MenuItem.Checked;
                        if (setting1MenuItem.Checked)
                        {
                            SettingPanel.Show();
                            return;
                        }
                        SettingPanel.Hide();
                        return;

                    case "View.Activate":
                        // The base handler runs first; ActivateOutput then reads
                        // activateMenuItem.Checked as it stands afterwards.
                        base.OnItemClick(sender, e);
                        StartActivateButtonDisableTimer();
                        ActivateOutput();
                        return;

                    case "Help.Contents":
                        Help.ShowHelp(this, AppForm.GetProgramFilesX86Dir()+@"\Zallevia Didactic\Helps\FunctionGenerator0.chm");
                        return;
                }
                base.OnItemClick(sender, e);
            }
        }

        /// <summary>
        /// Tick is subscribed on each start and removed in StopActivateButtonDisableTimer, so a
        /// normal cycle leaves exactly one handler attached.
        /// </summary>
        private void StartActivateButtonDisableTimer()
        {
            activateToolStripButton.Enabled = false;
            _activateButtonDisableTimer.Tick += StopActivateButtonDisableTimer;
            _activateButtonDisableTimer.Start();
        }

        /// <summary>
        /// Fires on the first tick, 1500 ms after the start, and re-enables the button.
        /// </summary>
        private void StopActivateButtonDisableTimer(object sender, EventArgs e)
        {
            activateToolStripButton.Enabled = true;
            _activateButtonDisableTimer.Stop();
            _activateButtonDisableTimer.Tick -= StopActivateButtonDisableTimer;
        }

        /// <summary>
        /// In design mode nothing below runs, so no panels, subscriptions or status item are
        /// created.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (DesignMode)
            {
                return;
            }
            // The language is set first so the translated strings read below come out in the UI
            // culture.
            LVLanguage.SetLanguage(Thread.CurrentThread.CurrentUICulture.ToString());
            SettingPanel.Text = RaltaLia.DalriVik.FunctionGenerator.Resources.Translation.Strings.FuncSettings;
            SettingPanel.PropertyGrid.HelpVisible = false;
            SettingPanel.InitGrid(RaltaLia.Instrument.Instrument.Current.GetSetting<FunctionGeneratorSettings>());
            SettingPanel.Show(dockPanel, DockState.DockRight);
            Panel = new WaveFormDisplayPanel();
            Panel.Show(dockPanel, DockState.Document);
            var setting = RaltaLia.Instrument.Instrument.Current.GetSetting<FunctionGeneratorSettings>();
            viewMenuItem.DropDownOpening += OnViewOpening;
            // Each of these five settings redraws the waveform panel when it changes.
            setting["Function"].SettingsChanged += FunctionGeneratorForm_SettingsChanged;
            setting["Frequency"].SettingsChanged += FunctionGeneratorForm_SettingsChanged;
            setting["OutputLevel"].SettingsChanged += FunctionGeneratorForm_SettingsChanged;
            setting["DCOffset"].SettingsChanged += FunctionGeneratorForm_SettingsChanged;
            setting["Symmetry"].SettingsChanged += FunctionGeneratorForm_SettingsChanged;
            // This becomes status item 0, which ActivateOutput and Translate write to.
            statusStrip.Items.Add(RaltaLia.DalriVik.FunctionGenerator.Resources.Translation.Strings.PowerOFF);
            statusStrip.Items[0].ForeColor = Color.Red;
            base.OnLoad(e);
        }

        public override void Translate()
        {
            base.Translate();
            setting1MenuItem.Text = RaltaLia.DalriVik.FunctionGenerator.Resources.Translation.Strings.resKeySetting1;
            SettingPanel.Text = RaltaLia.DalriVik.FunctionGenerator.Resources.Translation.Strings.FuncSettings;
            // The power text follows the Activate menu check mark, not the controller.
            statusStrip.Items[0].Text = activateMenuItem.Checked ? RaltaLia.DalriVik.FunctionGenerator.Resources.Translation.Strings.PowerON : RaltaLia.DalriVik.FunctionGenerator.Resources.Translation.Strings.PowerOFF;
            Panel.Refresh();
            AutoScaleMode = AutoScaleMode.Inherit;
        }

        /// <summary>
        /// Turns on stand-alone mode for the current instrument, which is shared across the
        /// application.
        /// </summary>
        public void SetInstrumentStandAlone()
        {
            RaltaLia.Instrument.Instrument.Current.StandAloneMode = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FunctionGeneratorForm));
            SuspendLayout();
            resources.ApplyResources(dockPanel, "dockPanel");
            resources.ApplyResources(toolStripPanel2, "toolStripPanel2");
            resources.ApplyResources(toolStripPanel1, "toolStripPanel1");
            ActivateMenus = true;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Control;
            ForeColor = SystemColors.ActiveBorder;
            Name = "FunctionGeneratorForm";
            ResKeySetting1 = "FuncSettings";
            ShowInTaskbar = false;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

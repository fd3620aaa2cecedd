/*
 * Runs the multimeter window: it builds the settings panel and the display panel, resolves a
 * device controller and, outside stand-alone mode, starts an acquisition client whose callbacks
 * create the data provider (InitializeAcq) and hand each batch to UpdateData. UpdateData reads the
 * channel 3 samples and turns them into one reading according to the MultimeterSetting: the mean
 * for DC or ohms, and an RMS figure derived from the peak-to-peak span for AC. It also compares
 * the samples with thresholds derived from the selected range and pushes the value and both flags
 * to the graphic panel. Refresh events from the host become Single, Continuous or Stopped
 * acquisition states on the controller, and changing Coupling swaps the allowed voltage and
 * current range lists when a 1250_20 device is connected. Closing stops acquisition before
 * stopping the client threads; stand-alone mode skips the acquisition client, the refresh handling
 * and that shutdown work.
 */
using Zallevia.Generic._1250;
using RaltaLia.Acq;
using RaltaLia.Acq.DORVEFEN_10;
using RaltaLia.Acq.DORVEFEN_20;
using RaltaLia.Communication;
using RaltaLia.Instrument;
using RaltaLia.Settings;
using RaltaLia.DalriVik.FunctionGenerator;
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.DalriVik.LVMultimeter
{
    using Instrument = RaltaLia.Instrument.Instrument;

    /// <summary>
    /// Multimeter virtual instrument.
    /// </summary>
    public class LVMultimeterForm : InstrumentForm
    {
        #region Private fields

        #region Controls
        #endregion Controls
        #region Data
        /// <summary>
        /// Sample thresholds shared between CalculeOverSamplingValues, which rewrites them on every
        /// update, and the two threshold checks that UpdateData runs right after.
        /// </summary>
        private float overSamplingValue = 0.0f;
        private float underSamplingValue = 0.0f;
        /// <summary>
        /// Controller for the connected device, assigned by DefineControllerTypeOf; it is null
        /// until OnLoad or DesactivateContRefresh has resolved it, and the single and continuous
        /// refresh methods use it without resolving it again.
        /// </summary>
        private I1250GenericVirtualController _controller;
        #endregion Data
        #endregion Private fields
        #region Protected fields
        #region Controls
        /// <summary>
        /// Setting panel.
        /// </summary>
        protected RaltaLia.App.SettingPanel settingPanel;
        /// <summary>
        /// Document pane that shows the reading and the over/under flags; UpdateData and
        /// OnSettingsChanged write to it.
        /// </summary>
        protected MultimeterGraphicPannel panel;
        protected MultimeterSetting multiSettings;
        #endregion Controls
        #region Data
        protected float lastValue = 0f;
        #endregion Data
        #region Components.
        /// <summary>
        /// x86 memory access.
        /// </summary>
        protected InterProcessMemory memory1;
        /// <summary>
        /// x64 memory access.
        /// </summary>
        protected InterProcessMemory memory2;
        /// <summary>
        /// Acquisition clients created in OnLoad; only index 0 is used, and the list stays empty in
        /// stand-alone mode.
        /// </summary>
        protected System.Collections.ArrayList acqClients = new System.Collections.ArrayList();
        #endregion Components
        #endregion Protected fields
        #region Private fields
        #region Components.
        /// <summary>
        /// The components of the virtual instrument.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion Components
        #endregion Private fields

        #region Constructor & destructor.
        /// <summary>
        /// Base contructor of the instrument.
        /// </summary>
        public LVMultimeterForm()
        {
            // Call for the windows form infrastrcture.
            //
            InitializeComponent();
        }


        /// <summary>
        /// Main contructor of the instrument.
        /// </summary>
        /// <param name="hParent">The parent windows handle.</param>
        public LVMultimeterForm(IntPtr hParent) : base(hParent)
        {
            // Call for the windows form infrastrcture.
            //
            InitializeComponent();

            memory1 = InterProcessMemory.CreateMemoryAccess("RaltaLia.Satellite.Data1", 1048576);
            memory2 = InterProcessMemory.CreateMemoryAccess("RaltaLia.Satellite.Data2", 1048576);

            //
            // Instanciate the setting panel.
            System.Reflection.Assembly asm = typeof(LVMultimeterForm).Assembly;
            string resFile = "RaltaLia.DalriVik.LVMultimeter.Resources.Translation.Strings";

            settingPanel = new RaltaLia.App.SettingPanel(asm, resFile, "MultiSetting");

            System.Drawing.Graphics g = settingPanel.CreateGraphics();

            // At exactly 120 DPI the property grid gets a fixed larger size; any other DPI keeps
            // the designer size.
            if (g.DpiX == 120f)
            {
                settingPanel.PropertyGrid.Size = new System.Drawing.Size(387, 325);
            }

            settingPanels.Add(this.settingPanel);

            multiSettings = new MultimeterSetting();
            panel = new MultimeterGraphicPannel();

            // The left dock width scales inversely with DPI: 300*64 = 19200, so 96 DPI gives 200
            // and 120 DPI gives 160.
            this.dockPanel.DockLeftPortion = 300 * 64 / this.CreateGraphics().DpiX;


            this.setting1MenuItem.Text = Resources.Translation.Strings.Setting;
            this.setting1MenuItem.Checked = true;
        }
        #endregion Constructor & destructor.
        
        
        #region Overridable methods.

        /// <summary>
        /// Callback handed to LVAcqClient in OnLoad; acqData[0] must be a MultimeterAcqData, the
        /// type InitializeAcq registers. The range is computed before the thresholds because
        /// CalculeOverSamplingValues needs it, and both flags then read the fields it has just set.
        /// </summary>
        protected void UpdateData(LVAcqData[] acqData)
        {
            MultimeterSetting settings = Instrument.Current.GetSetting<MultimeterSetting>();

            // Get Ch3 acquisition data
            MultimeterAcqData data = (MultimeterAcqData)acqData[0];
            float[] ch3Data = data.GetDataCh3();

            float multimeterValue = 0f;
            float range = 0;

            range = OptainRange(settings);
            multimeterValue = CalculateAverageValue(settings, ch3Data);
            CalculeOverSamplingValues(settings, range);

            bool isoverSampled = IsValueOverSampled(overSamplingValue, ch3Data);
            bool isUnderSampled = IsvalueUnderSampled(underSamplingValue, ch3Data);

            panel.UpdateValue(multimeterValue, isoverSampled, isUnderSampled);
            // Holds the calling thread for 500 ms after each display update, so readings change at
            // most about twice a second.
            Thread.Sleep(500);
        }

        /// <summary>
        /// Returns true as soon as a fourth sample is at or above the threshold; three or fewer
        /// such samples, or an empty sequence, give false. For example, with threshold 1.98 the
        /// samples 2, 2, 2, 1 give false, and a fourth 2 gives true.
        /// </summary>
        private static bool IsValueOverSampled(float overSamplingValue, System.Collections.Generic.IEnumerable<float> data)
        {
            int sum = 0;
            foreach (var value in data)
            {
                if (value >= overSamplingValue)
                    sum++;

                if (sum > 3)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Mirrors IsValueOverSampled for samples at or below the negative threshold, except that a
        /// mean of exactly zero returns false at once. Average throws InvalidOperationException on
        /// an empty sequence.
        /// </summary>
        private static bool IsvalueUnderSampled(float underSamplingValue, System.Collections.Generic.IEnumerable<float> data)
        {
            int sum = 0;
            if (data.Average() == 0.0f)
                return false;

            foreach (var value in data)
            {
                if (value <= underSamplingValue)
                    sum++;

                if (sum > 3)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Maps the selected input to a numeric range, truncated to int by the casts; an input not
        /// matched by the switch returns 0, which makes both thresholds 0.
        /// </summary>
        private static float OptainRange(MultimeterSetting settings)
        {
            int range = 0;

            switch (settings.Input)
            {
                case MultimeterSetting.MultimeterInputType.Voltmeter:
                    range = (int)settings.DefineMaxAmplitudeEquivalence(settings.VoltRange);
                    break;
                case MultimeterSetting.MultimeterInputType.Amperemeter:
                    range = (int)settings.DefineMaxAmplitudeAmperemeterRangeValue(settings.AmpRange);
                    break;
                case MultimeterSetting.MultimeterInputType.Ohmmeter:
                    // The ohm range is the enum value itself, cast to int.
                    range = (int)settings.OhmRange;
                    break;
                default:
                    break;
            }

            return range;
        }

        /// <summary>
        /// DC and ohm readings are the plain mean. AC readings take half the peak-to-peak span
        /// times √2/2, so samples swinging from -1 to 1 give 1 × 1.4142 / 2 ≈ 0.707, the RMS of a
        /// sine with peak 1. Average, Max and Min throw on an empty array.
        /// </summary>
        private static float CalculateAverageValue(MultimeterSetting settings, float[] data)
        {
            float multimeterValue;

            if (settings.Input == MultimeterSetting.MultimeterInputType.Ohmmeter || settings.Coupling == MultimeterSetting.CouplingType.DC)
            {
                multimeterValue = data.Average();
            }
            else
            {
                multimeterValue = ((data.Max() - data.Min()) / 2) * ROOTOF2 / 2;
            }

            return multimeterValue;
        }

        /// <summary>
        /// Sets the thresholds at 99% of range/1000 in each direction; for example, a range of 2000
        /// gives 1.98 and -1.98.
        /// </summary>
        private void CalculeOverSamplingValues(MultimeterSetting settings, float range)
        {
            if (settings.Input == MultimeterSetting.MultimeterInputType.Amperemeter || settings.Input == MultimeterSetting.MultimeterInputType.Ohmmeter)
            {
                overSamplingValue = (range / 1000.0f) * 0.99f;
                underSamplingValue = (-range / 1000.0f) * 0.99f;
            }
            else
            {
                overSamplingValue = (range / 1000.0f) * 0.99f;
                underSamplingValue = (-range / 1000.0f) * 0.99f;
            }

        }

        /// <summary>
        /// Creation callback for the acquisition client: builds a provider through the instrument
        /// factory and prepares it to receive MultimeterAcqData, the type UpdateData casts to.
        /// </summary>
        protected IAcqDataProvider InitializeAcq()
        {
            // create acq data provider
            LVBasicAcqDataProvider acqDataProvider = (LVBasicAcqDataProvider)Instrument.Current.Factory.CreateMultipleInstance(
                "LVMultimeterForm", typeof(LVBasicAcqDataProvider), new object[] { "FACTORY REFERENCE" });

            // initialize data reception.
            acqDataProvider.InitDataReception(typeof(DalriVik.LVMultimeter.MultimeterAcqData), 1);

            return acqDataProvider;
        }

        protected override void RefreshEventRaised(RaltaLia.Instrument.RefreshEvents eventType)
        {
            // The base handler runs first and still runs in stand-alone mode; only the controller
            // state changes are skipped there.
            base.RefreshEventRaised(eventType);

            if (Instrument.Current.StandAloneMode)
                return;

            if (eventType == RefreshEvents.StopRefresh)
            {
                DesactivateContRefresh();
            }
            else if (eventType == RefreshEvents.SingleRefresh)
            {
                ActivateSingleRefresh();
            }
            else if (eventType == RefreshEvents.ContinueRefresh)
            {
                ActivateContRefresh();
            }
        }

        /// <summary>
        /// Acquisition states change only while the device reports a connection; otherwise the
        /// request has no effect.
        /// </summary>
        protected void ActivateSingleRefresh()
        {
            if (_controller.Is1250Connected)
            {
                _controller.AcqState = AcqState.Single;
            }
        }

        protected void ActivateContRefresh()
        {
            if (_controller.Is1250Connected)
            {
                _controller.AcqState = AcqState.Continuous;
            }
        }

        protected void DesactivateContRefresh()
        {
            // Resolves the controller again before stopping, so the stop goes to the controller
            // matching the device connected at that moment.
            DefineControllerTypeOf();

            if (_controller.Is1250Connected)
            {
                _controller.AcqState = AcqState.Stopped;
            }
        }


        protected void OnViewOpening(object sender, EventArgs e)
        {
            // Syncs the check mark with the panel's actual visibility each time the View menu
            // opens.
            if (sender is ToolStripItem && ((ToolStripItem)sender).Tag is string && (string)((ToolStripItem)sender).Tag == "View")
            {
                setting1MenuItem.Checked = !settingPanel.IsHidden;
            }
        }

        protected override void OnItemClick(object sender, ToolStripItemClickedEventArgs e)
        {
            // Items without a string Tag are ignored entirely, including the base handling.
            if (e.ClickedItem.Tag is string)
            {
                switch ((string)e.ClickedItem.Tag)
                {
                    // Handles settings windows viewing
                    case "View.Setting1":
                        // The check mark is flipped first and then decides between Show and Hide.
                        setting1MenuItem.Checked = !setting1MenuItem.Checked;

                        if (setting1MenuItem.Checked) settingPanel.Show();
                        else settingPanel.Hide();

                        break;
                    case "Help.Contents":
                        // The help file is looked up under the 32-bit Program Files folder.
                        Help.ShowHelp(this, RaltaLia.App.AppForm.GetProgramFilesX86Dir() + @"\Zallevia Didactic\Helps\Multimeter0.chm");
                        break;
                    default:
                        // Call default virtual instrument treatment.
                        //
                        base.OnItemClick(sender, e);
                        break;
                }
            }
        }

        protected void OnSettingsChanged(object sender, SettingEventArgs args)
        {
            // Any watched setting change clears the display to 0 with both flags off until the
            // next acquisition.
            panel.UpdateValue(0.0f, false, false);

            MultimeterSetting settings = Instrument.Current.GetSetting<MultimeterSetting>();

            // Only Coupling acts here; the other watched names just get the display reset above.
            switch (args.Setting.Name)
            {
                case "Input":
                    break;
                case "Coupling":
                    // The AC range lists apply only when an DORVEFEN_20 is connected; other devices
                    // keep the defaults.
                    if (Is1250_20CurrentConnectedDevice())
                    {
                        if (settings.Coupling.Equals(MultimeterSetting.CouplingType.AC))
                        {
                            Define1250_20MultimeterACRangeValue();
                            Define1250_20AmperemeterACRangeValue();
                        }
                        else
                        {
                            DefineDefaultMultimeterRangeValue();
                            DefineDefaultAmperemeterRangeValue();
                        }

                    }
                    break;
                case "VoltRange":
                    break;
                case "AmpRange":
                    break;
                case "OhmRange":
                    break;
            }
        }

        private void DefineDefaultAmperemeterRangeValue()
        {
            MultimeterSetting settings = Instrument.Current.GetSetting<MultimeterSetting>();

            // Default current range list; the current value is reset to 200 mA each time this list
            // is applied.
            settings["AmpRange"].DefaultValue = MultimeterSetting.AmpList._200mA;
            settings["AmpRange"].AllowedEnumValues = new object[]{    MultimeterSetting.AmpList._20mA, 
										                                MultimeterSetting.AmpList._40mA, 
										                                MultimeterSetting.AmpList._80mA, 
										                                MultimeterSetting.AmpList._200mA, 
										                                MultimeterSetting.AmpList._400mA};
            settings["AmpRange"].Value = MultimeterSetting.AmpList._200mA;
        }
        private void Define1250_20AmperemeterACRangeValue()
        {
            MultimeterSetting settings = Instrument.Current.GetSetting<MultimeterSetting>();

            // AC current list for the 1250_20; applying it replaces the default, the allowed
            // values and the current value together.
            settings["AmpRange"].DefaultValue = MultimeterSetting.AmpList._1250_20_40mA;
            settings["AmpRange"].AllowedEnumValues = new object[]{    MultimeterSetting.AmpList._1250_20_10mA,
                                                                        MultimeterSetting.AmpList._1250_20_20mA,
                                                                        MultimeterSetting.AmpList._1250_20_40mA,
                                                                        MultimeterSetting.AmpList._1250_20_80mA,
                                                                        MultimeterSetting.AmpList._1250_20_200mA};
            settings["AmpRange"].Value = MultimeterSetting.AmpList._1250_20_20mA;
        }

        /// <summary>
        /// Order matters here: the range lists are set before InitGrid so the grid shows them, and
        /// the controller is resolved before it is configured at the end. Nothing runs in the
        /// designer.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (DesignMode)
                return;

            DefineDefaultMultimeterRangeValue();
            DefineDefaultAmperemeterRangeValue();
            DefineControllerTypeOf();

            // Language setting on
            RaltaLia.Localization.LVLanguage.SetLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture.ToString());

            settingPanel.Text = Resources.Translation.Strings.MultiSetting;
            settingPanel.PropertyGrid.HelpVisible = false;
            settingPanel.InitGrid(Instrument.Current.GetSetting<MultimeterSetting>());
            settingPanel.Show(dockPanel, DockState.DockLeft);
            settingPanel.Visible = true;

            panel.Show(dockPanel, DockState.Document);

            MultimeterSetting setting = Instrument.Current.GetSetting<MultimeterSetting>();

            // The same handler serves all five watched settings and dispatches on the setting
            // name.
            setting["Input"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            setting["Coupling"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            setting["VoltRange"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            setting["OhmRange"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            setting["AmpRange"].SettingsChanged += new SettingsHandler(OnSettingsChanged);

            // subscribe to view menu dropdown opening
            viewMenuItem.DropDownOpening += new EventHandler(this.OnViewOpening);

            base.OnLoad(e);

            // Hide status bar
            this.statusStrip.Hide();
            this.statusBarMenuItem.Visible = false;
            // Hide the separator above the status bar menu item.
            this.separator2MenuItem.Visible = false;


            // Outside stand-alone mode, one acquisition client is registered with InitializeAcq
            // and UpdateData as callbacks and its thread is started; OnClosing and Dispose rely on
            // it being at index 0.
            if (!Instrument.Current.StandAloneMode)
            {
                acqClients.Add(new LVAcqClient("Multimeter", new InitializeAcq(this.InitializeAcq), new UpdateData(this.UpdateData)));
                ((LVAcqClient)acqClients[0]).ResumeThread();
            }

            // Acquisition is configured only when a controller was found and the device is
            // connected: MultimeterAcqData.NB_POINTS points, 1000 NbPostPoints and a 200000 sample
            // frequency. Only channel 3 is enabled, matching the channel UpdateData reads, and the
            // trigger is a rising edge at level 0 on CH1 with timeout 0.
            if (_controller != null)
            {
                if (_controller.Is1250Connected)
                {
                    _controller.NbPoints = MultimeterAcqData.NB_POINTS;
                    _controller.NbPostPoints = 1000;
                    _controller.SampleFrequency = 200000;

                    _controller.Ch1Enable = false;
                    _controller.Ch2Enable = false;
                    _controller.Ch3Enable = true;

                    _controller.TrigLevel = 0;
                    _controller.TrigSlope = Slope.Rising;
                    _controller.TrigSource = Source.CH1;
                    _controller.TrigTimeOut = 0;
                }
            }
        }

        /// <summary>
        /// Picks the 1250_20 controller when that device is connected and the 1250_10 one
        /// otherwise; both are fetched under the MultimeterVI key, the same value as
        /// Multimeter.CONTRL_ACCESS.
        /// </summary>
        private void DefineControllerTypeOf()
        {
            if (Is1250_20CurrentConnectedDevice())
            {
                _controller = (I1250GenericVirtualController)Instrument.Current.Factory.GetMultipleInstanceOf("MultimeterVI", typeof(FD1250_20VirtualController));
            }
            else
            {
                _controller = (I1250GenericVirtualController)Instrument.Current.Factory.GetMultipleInstanceOf("MultimeterVI", typeof(FD1250_10VirtualController));
            }
        }

        private static bool Is1250_20CurrentConnectedDevice()
        {
            string connectedDevice = GenericUtilities.RetrieveConnectedDevice();

            // Compares the connected device name with the Device1250_20 enum name as text, so the
            // spelling must match exactly.
            return connectedDevice.Equals(FunctionGeneratorSettings.DeviceType.Device1250_20.ToString());
        }

        /// <summary>
        /// AC voltage list for the 1250_20; the current value is set to the 100 mV entry and the
        /// default to 2 V.
        /// </summary>
        private static void Define1250_20MultimeterACRangeValue()
        {
            MultimeterSetting setting = Instrument.Current.GetSetting<MultimeterSetting>();

            setting["VoltRange"].DefaultValue = MultimeterSetting.VoltList._1250_20_2V;
            setting["VoltRange"].AllowedEnumValues = new object[]{  MultimeterSetting.VoltList._1250_20_100mV,
                                                                        MultimeterSetting.VoltList._1250_20_200mV,
                                                                        MultimeterSetting.VoltList._1250_20_500mV,
                                                                        MultimeterSetting.VoltList._1250_20_1V,
                                                                        MultimeterSetting.VoltList._1250_20_2V,
                                                                        MultimeterSetting.VoltList._1250_20_5V,
                                                                        MultimeterSetting.VoltList._1250_20_10V};
            setting["VoltRange"].Value = MultimeterSetting.VoltList._1250_20_100mV;
        }
        /// <summary>
        /// Default voltage list, applied at load and when Coupling returns to DC on a 1250_20; each
        /// time, the value is reset to 200 mV.
        /// </summary>
        private static void DefineDefaultMultimeterRangeValue()
        {
            MultimeterSetting setting = Instrument.Current.GetSetting<MultimeterSetting>();

            setting["VoltRange"].DefaultValue = MultimeterSetting.VoltList._2V;
            setting["VoltRange"].AllowedEnumValues = new object[]{	MultimeterSetting.VoltList._200mV, 
										                                MultimeterSetting.VoltList._20V, 
										                                MultimeterSetting.VoltList._2V, 
										                                MultimeterSetting.VoltList._400mV, 
										                                MultimeterSetting.VoltList._40V, 
										                                MultimeterSetting.VoltList._4V, 
										                                MultimeterSetting.VoltList._800mV, 
										                                MultimeterSetting.VoltList._80V, 
										                                MultimeterSetting.VoltList._8V};
            setting["VoltRange"].Value = MultimeterSetting.VoltList._200mV;
        }

        /// <summary>
        /// Acquisition is stopped on the controller before the client threads are stopped, and both
        /// steps run only outside stand-alone mode.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (!Instrument.Current.StandAloneMode)
            {
                DesactivateContRefresh();
            }

            if (!Instrument.Current.StandAloneMode)
            {
                foreach (object acqClient in acqClients)
                {
                    ((LVAcqClient)acqClient).StopThread();
                }
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// Called by Multimeter when the host sends the stand-alone command; from then on refresh
        /// events, closing and disposal skip the controller and client work.
        /// </summary>
        public void setInstrumentStandAlone()
        {
            RaltaLia.Instrument.Instrument.Current.StandAloneMode = true;
        }

        public override void Translate()
        {
            base.Translate();

            setting1MenuItem.Text = Resources.Translation.Strings.Setting;
            panel.Refresh();

            // Translate leaves the form with inherited auto-scaling, whereas InitializeComponent
            // sets none.
            this.AutoScaleMode = AutoScaleMode.Inherit;
        }

        /// <summary>
        /// √2 as a float, used by CalculateAverageValue for the AC reading.
        /// </summary>
        static float ROOTOF2 = (float)Math.Sqrt(2.0);
        #endregion Overridable methods.
        #region Custom methods.
        #endregion Custom methods.
        #region Event handlers.
        /// <summary>
        /// Dispose [override] event handler.
        /// </summary>
        /// <param name="disposing">Whether we are disposing.</param>
        protected override void Dispose(bool disposing)
        {
            // Exit is called on the client created in OnLoad, which exists only outside
            // stand-alone mode.
            if (!Instrument.Current.StandAloneMode)
            {
                ((LVAcqClient)acqClients[0]).Exit();
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Event handlers.
        #region Windows Form Designer generated code

        /// <summary>
        /// Initializes the instrument.
        /// </summary>
        private void InitializeComponent()
        {
            //
            // Resources.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LVMultimeterForm));
            //
            // Application setting.
            this.SuspendLayout();

            resources.ApplyResources(this.dockPanel, "dockPanel");
            resources.ApplyResources(this.toolStripPanel2, "toolStripPanel2");
            resources.ApplyResources(this.TopToolStripPanel, "TopToolStripPanel");
            resources.ApplyResources(this.RightToolStripPanel, "RightToolStripPanel");
            resources.ApplyResources(this.LeftToolStripPanel, "LeftToolStripPanel");
            resources.ApplyResources(this.ContentPanel, "ContentPanel");
            resources.ApplyResources(this.toolStripPanel1, "toolStripPanel1");
            resources.ApplyResources(this.BottomToolStripPanel, "BottomToolStripPanel");

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "LVMultimeterForm";
            this.RefreshMenus = true;
            this.ResKeySetting1 = "Setting";
            this.ShowInTaskbar = false;
            //
            // Resume layouts.
            this.ResumeLayout(false);
            this.PerformLayout();

            this.ClientSize = new System.Drawing.Size(500, 236);
        }
        #endregion Windows Form Designer generated code
    }
}

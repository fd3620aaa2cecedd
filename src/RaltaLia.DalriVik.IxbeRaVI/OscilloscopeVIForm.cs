/*
 * Runs a virtual oscilloscope as its own Windows Forms process. Main builds the form and an
 * OscilloscopeVI instrument, which registers its two settings objects and pushes every setting to
 * the hardware controller. On load, the form picks a controller class from the connected device
 * name, sets up point counts and starts an acquisition client whose callbacks open the data
 * provider and feed each channel's samples to the graphic panel. Refresh events become Single,
 * Continuous or Stopped acquisition states. OscilloscopeVISetting turns each named setting into
 * controller properties. All of them share Instrument.Current, whose StandAloneMode flag skips
 * controller traffic.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using RaltaLia.Acq;
using System.Drawing;
using RaltaLia.Instrument.IxbeRa;
using RaltaLia.DalriVik.FunctionGenerator;
using Zallevia.Generic._1250;
using RaltaLia.Acq.DORVEFEN_20;
using RaltaLia.Instrument;
using RaltaLia.Acq.DORVEFEN_10;
using RaltaLia.App;
using RaltaLia.Settings;
using RaltaLia.Localization;
using System.Threading;

namespace RaltaLia.DalriVik.IxbeRaVI
{
    using Instrument = RaltaLia.Instrument.Instrument;

	/// <summary>
	/// Form for the virtual oscilloscope; it drives the controller's acquisition state and receives
	/// data through an acquisition client thread.
	/// </summary>
	public class OscilloscopeVIForm : OscilloscopeForm
	{
        /// <summary>
        /// Holds the LVAcqClient instances. OnLoad adds exactly one when not in standalone mode,
        /// and Dispose reads index 0 under the same condition.
        /// </summary>
        protected ArrayList AcqClients = new ArrayList();
		/// <summary>
		/// Null until DefineControllerTypeOf runs; each refresh handler calls it again before use,
		/// so the controller always matches the device connected at that moment.
		/// </summary>
		private I1250GenericVirtualController _controller;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Designer constructor: it passes no parent handle to the base and does not replace the
		/// graphic panel.
		/// </summary>
		public OscilloscopeVIForm() 
        {
			//
			// Requis pour la prise en charge du Concepteur.
			//
			InitializeComponent();
		}

        /// <summary>
        /// The base constructor must already have created settingPanel, because InitializeComponent
        /// resizes its property grid; the panel is then replaced with the VI-specific graphic
        /// panel.
        /// </summary>
        public OscilloscopeVIForm(IntPtr hParent) : base(hParent)
        {
            InitializeComponent();

            panel = new OscilloscopeVIGraphicPanel(); 
        }

        protected override void AutoScaleEventRaised()
        {
            panel.DoAutoScale();
        }

        // AcqThread callback to update the data when it is ready
        protected void UpdateData(LVAcqData[] aData)
        {
            // Only the first acquisition record is read; both channel arrays come from that single
            // OscilloscopeVIAcqData object.
            var lcdataCh1 = ((OscilloscopeVIAcqData)aData[0]).getDataCh1(); //Ch1
            var lcdataCh2 = ((OscilloscopeVIAcqData)aData[0]).getDataCh2(); //Ch2

            // On output the data to update depending on the current settings
            List<float[]> data = new List<float[]>()
            {
                new float[lcdataCh1.Length],
                new float[lcdataCh2.Length]
            };

            // Copies NB_POINTS samples per channel into the new arrays, which are sized from each
            // channel's own length.
            for (int i = 0; i < OscilloscopeVIAcqData.NB_POINTS; i++)
            {
                data[0][i] = lcdataCh1[i];
                data[1][i] = lcdataCh2[i];
            }

            if (aData.Length != 0)
            {
                // The trigger indicator takes the controller's result for its last acquisition;
                // with no records it is cleared instead.
                panel.IsTriggered = _controller.LastAcqTriggered;
            }else
            {
                panel.IsTriggered = false;
            }

            // The panel receives Ch1 at list index 0 and Ch2 at index 1.
            panel.UpdateData(data);
        }

        // AcqThread callback to initialize the connection to the virtual instrument
        protected IAcqDataProvider InitializeAcq()
        {
            // Creates a data provider through the instrument factory under the
            // "OscilloscopeVIForm" key and registers OscilloscopeVIAcqData as the record type,
            // which UpdateData later casts to.
            LVBasicAcqDataProvider acq =
                (LVBasicAcqDataProvider)Instrument.Current.Factory.CreateMultipleInstance(
                "OscilloscopeVIForm", typeof (LVBasicAcqDataProvider), new object[] { "FACTORY REFERENCE" });
            acq.InitDataReception(typeof(OscilloscopeVIAcqData), 1);

            return acq;
        }

        protected override void RefreshEventRaised(RefreshEvents eventType)
        {
            // The base handler always runs first; in standalone mode nothing further happens, so
            // the controller's acquisition state is left untouched.
            base.RefreshEventRaised(eventType);

            if (Instrument.Current.StandAloneMode)
                return;

            // Event types other than these three are ignored here.
            switch (eventType)
            {
                case RefreshEvents.SingleRefreshStarted :
                    {
                        ActivateSingleRefresh();
                    }
                    break;
                case RefreshEvents.ContRefreshStarted:
                    {
                        ActivateContRefresh();
                    }
                    break;
                case RefreshEvents.ContRefreshEnded:
                    {
                        DesactivateContRefresh();
                    }
                    break;
            }
        }

        protected void ActivateSingleRefresh()
        {
            // The state is changed only while the device reports itself connected; otherwise the
            // request is dropped silently.
            DefineControllerTypeOf();

            if (_controller.Is1250Connected)
            {
                _controller.AcqState = AcqState.Single;
            }
        }

        protected override void OnItemClick(object sender, ToolStripItemClickedEventArgs e)
        {
            // Non-string tags are neither handled nor passed to the base handler. The
            // "Help.Contents" tag opens the local help file, and every other string tag goes to
            // the base.
            if (e.ClickedItem.Tag is string)
            {
                string tag = (string)e.ClickedItem.Tag;

                if (tag == "Help.Contents")
                {
                    Help.ShowHelp(this, AppForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\Oscilloscope0.chm");
                    return;
                }

                base.OnItemClick(sender, e);
            }
        }

        protected void ActivateContRefresh()
        {
            DefineControllerTypeOf();
            
            if (_controller.Is1250Connected)
            {
                _controller.AcqState = AcqState.Continuous;
            }
        }

        protected void DesactivateContRefresh()
        {
            // Stopping uses the same resolve-then-check pattern, and OnClosing also calls it.
            DefineControllerTypeOf();

            if (_controller.Is1250Connected)
            {
                _controller.AcqState = AcqState.Stopped;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Skipped in the designer, where no instrument or controller is available.
            if (DesignMode)
                return;

            LVLanguage.SetLanguage(Thread.CurrentThread.CurrentUICulture.ToString());

            DefineControllerTypeOf();

            // The time base list is narrowed for a 1250-20 before base.OnLoad runs.
            if (Is1250_20Connected() == true)
            {
                DefineTimeBaseValuesFor125020();
            }

            if (_controller != null)
            {
                if (_controller.Is1250Connected)
                {
                    // Equal total and post-trigger counts match what WriteSetting computes for a
                    // TrigDelay of 0 with 1000 points.
                    _controller.NbPoints = 1000;
                    _controller.NbPostPoints = 1000;

                    _controller.AcqDataType = LVAcqDataType.CHANNEL012YYDW1;
                }
            }

            base.OnLoad(e);

            // Hides the status strip and the menu entries that would show it again.
            statusStrip.Hide();

            statusBarMenuItem.Visible = false;
            separator2MenuItem.Visible = false;

            // Standalone mode starts no acquisition client, so AcqClients stays empty.
            if(Instrument.Current.StandAloneMode)
            {
                return;
            }
            
            // The client is given the two callbacks above; ResumeThread starts it calling them.
            AcqClients.Add(new LVAcqClient("OscilloscopeVI", new InitializeAcq(InitializeAcq), new UpdateData(UpdateData)));
            ((LVAcqClient)AcqClients[0]).ResumeThread();
        }

        private static bool Is1250_20Connected()
        {
            // Compares the reported connected device name with the DORVEFEN_20 enum name; anything
            // else is handled as a 1250-10.
            return GenericUtilities.RetrieveConnectedDevice().Equals(FunctionGeneratorSettings.DeviceType.Device1250_20.ToString());
        }

        /// <summary>
        /// Both lookups use the "OscilloscopeVI" key, the same string as CONTRL_ACCESS and the key
        /// WriteSetting uses.
        /// </summary>
        private void DefineControllerTypeOf()
        {
            if (Is1250_20Connected() == true)
            {
                _controller = (I1250GenericVirtualController)Instrument.Current.Factory.GetMultipleInstanceOf("OscilloscopeVI", typeof(FD1250_20VirtualController));
                return;
            }

            // Used for a 1250-10
            _controller = (I1250GenericVirtualController)Instrument.Current.Factory.GetMultipleInstanceOf("OscilloscopeVI", typeof(FD1250_10VirtualController));
        }

        /// <summary>
        /// Replaces the allowed TimeBase entries with 18 values, from 500 ns to 200 ms. The change
        /// is made on the shared OscilloscopeSettings from Instrument.Current, so every user of
        /// that setting sees the narrower list.
        /// </summary>
        private static void DefineTimeBaseValuesFor125020()
        {
            object[] timeBaseValues = new object[]
            {
                OscilloscopeSettings.TimeBaseValues._500_ns,
                OscilloscopeSettings.TimeBaseValues._1_us,
                OscilloscopeSettings.TimeBaseValues._2_us,
                OscilloscopeSettings.TimeBaseValues._5_us,
                OscilloscopeSettings.TimeBaseValues._10_us,
                OscilloscopeSettings.TimeBaseValues._20_us,
                OscilloscopeSettings.TimeBaseValues._50_us,
                OscilloscopeSettings.TimeBaseValues._100_us,
                OscilloscopeSettings.TimeBaseValues._200_us,
                OscilloscopeSettings.TimeBaseValues._500_us,
                OscilloscopeSettings.TimeBaseValues._1_ms,
                OscilloscopeSettings.TimeBaseValues._2_ms,
                OscilloscopeSettings.TimeBaseValues._5_ms,
                OscilloscopeSettings.TimeBaseValues._10_ms,
                OscilloscopeSettings.TimeBaseValues._20_ms,
                OscilloscopeSettings.TimeBaseValues._50_ms,
                OscilloscopeSettings.TimeBaseValues._100_ms,
                OscilloscopeSettings.TimeBaseValues._200_ms
            }; //0,5  1 2  5 10  20  50  100  200 500 1000 2000 5000 10000 20000 50000 100000 200000

            OscilloscopeSettings settings = Instrument.Current.GetSetting<OscilloscopeSettings>();
            // Update the time bases accordind to the 125020 module resolution
            settings["TimeBase"].AllowedEnumValues = timeBaseValues;
        }

        /// <summary>
        /// Sets the shared flag; afterwards refresh events, WriteSetting and OnClosing no longer
        /// touch the controller.
        /// </summary>
        public void SetInstrumentStandAlone()
        {
            Instrument.Current.StandAloneMode = true;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Acquisition is stopped on the controller first, then every client thread is stopped,
            // including in standalone mode.
            if(!Instrument.Current.StandAloneMode)
            {
                DesactivateContRefresh();
            }

            // In any case, when the instrument is closed
            // the thread should be stopped too
            foreach(LVAcqClient client in AcqClients)
            {
                client.StopThread();
            }

            base.OnClosing(e);
        }

        protected override void Dispose( bool disposing )
		{
            // Outside standalone mode this expects OnLoad to have added the client at index 0.
            if (!Instrument.Current.StandAloneMode)
            {
                ((LVAcqClient)AcqClients[0]).Exit();
            }

			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

			this.Text = "Virtual Oscilloscope";

			if (this.CreateGraphics().DpiX == 120)
			{
				this.settingPanel.PropertyGrid.Size = new Size(465, 457);
			}
			else
			{
				this.settingPanel.PropertyGrid.Size = new Size(290, 260);
			}
		}
		#endregion
	}

	/// <summary>
	/// Instrument entry point that ties the form to its settings and handles commands sent by the
	/// host application.
	/// </summary>
	public class OscilloscopeVI : Instrument
	{
        /// <summary>
        /// Holds the same string the form and WriteSetting use as the factory key.
        /// </summary>
        public const string CONTRL_ACCESS = "OscilloscopeVI";			

		public OscilloscopeVI(InstrumentForm form, string comAddress, string factoryAddress, string lang, string winHandle, string isStandAlone)
			: base(form, comAddress, factoryAddress, lang, winHandle, isStandAlone)
		{
			// Both settings objects are added before the write loop, so their current values are
			// pushed once at construction.
			settings.Add(new OscilloscopeVISetting());
			settings.Add(new OscilloscopeVIColorSettings());

            foreach (Setting item in settings)
            {
                // For OscilloscopeVISetting this does nothing in standalone mode, or while no
                // factory or connected controller is available.
                item.WriteAllSettings();
            }
		}

        /// <summary>
        /// Callback when a command is received from the LVCM to the VI
        /// </summary>
        /// <param name="commandId">the command fired</param>
        protected override void ReceivedCommandFromApp(string commandId)
        {
            // This one command id is handled here; every other command id goes to the base
            // handler.
            if (commandId == "Set_Virtual_Instrument_To_StandAlone")
            {
                ((OscilloscopeVIForm)form).SetInstrumentStandAlone();
            }
            else
            {
                base.ReceivedCommandFromApp(commandId);
            }
        }

        /// <summary> 
        /// Main point of the instrument
        /// </summary>
        /// <param name="args">Can contain: comAddress factoryAddress lang winHandle isStandAlone</param>
       [STAThread]
		static void Main(string[] args) 
		{
            try
            {
                OscilloscopeVIForm form;
                // With five or more arguments, args[3] is parsed as an Int32 window handle for the
                // parent. Otherwise the form gets no parent, and the instrument gets empty
                // addresses, "en", handle "0" and a standalone value of "1".
                if (args.Length >= 5)
                {
                    form = new OscilloscopeVIForm((IntPtr)Convert.ToInt32(args[3]));
                    OscilloscopeVI instrumentVI = new OscilloscopeVI(form, args[0], args[1], args[2], args[3], args[4]);
                }
                else
                {
                    form = new OscilloscopeVIForm((IntPtr)0);
                    OscilloscopeVI instrumentVI = new OscilloscopeVI(form, "", "", "en", "0", "1");
                }

                // Allows right side of scope screen to get triggered the first time.
                form.PreAcqTriggered = true;

                // Visual styles are enabled only after the form and instrument are built, just
                // before the message loop starts.
                Application.EnableVisualStyles();

                System.Windows.Forms.Application.DoEvents();
                System.Windows.Forms.Application.Run(form);
            }
            catch (Exception exception)
            { 
                // Any exception thrown while starting up or inside the message loop is shown as a
                // message box, and Main then returns.
                MessageBox.Show(exception.Message);
            }
		}
	}

    /// <summary>
    /// Oscilloscope settings with a narrowed scale list and a hidden external channel; they
    /// translate each setting change into controller properties.
    /// </summary>
    internal class OscilloscopeVISetting : OscilloscopeSettings
    {
        public OscilloscopeVISetting()
        {
            // Allowed volts per division for every channel: 0.05, 0.1, 0.2, 0.5, 1, 2, 5, 10, 20.
            object[] vAch = new object[] {
                OscilloscopeSettings.Scale._50_mV,OscilloscopeSettings.Scale._100_mV,
                OscilloscopeSettings.Scale._200_mV,OscilloscopeSettings.Scale._500_mV,
                OscilloscopeSettings.Scale._1_V,OscilloscopeSettings.Scale._2_V,
                OscilloscopeSettings.Scale._5_V,OscilloscopeSettings.Scale._10_V,
                OscilloscopeSettings.Scale._20_V }; //0,5 1 2 5 10 20 50 100 200

            // All three channels share one array of nine volts-per-division values.
            this["Ch1Scale"].AllowedEnumValues = vAch;
            this["Ch2Scale"].AllowedEnumValues = vAch;
            this["ChEScale"].AllowedEnumValues = vAch;

            // The external channel's input, coupling and scale are hidden from the grid but are
            // still written by WriteAllSettings.
            this["ChECoupling"].Visible = false;
            this["ChEInput"].Visible = false;
            this["ChEScale"].Visible = false;
        }

        /// <summary>
        /// Writes inputs, couplings, scales, trigger settings and then the time base; TrigDelay,
        /// XySampling and Format are written only when changed one at a time.
        /// </summary>
        public override void WriteAllSettings()
        {
            WriteSetting("Ch1Input");
            WriteSetting("Ch2Input");
            WriteSetting("ChEInput");

            WriteSetting("Ch1Coupling");
            WriteSetting("Ch2Coupling");
            WriteSetting("ChECoupling");

            WriteSetting("Ch1Scale"); 
            WriteSetting("Ch2Scale");
            WriteSetting("ChEScale");

            WriteSetting("TrigSource");
            WriteSetting("TrigSlope");
            WriteSetting("TrigLevel");

            WriteSetting("TimeBase");
        }

        public override void WriteSetting(string name)
        {
            // Four guards end the method without effect: standalone mode, no factory, no
            // controller found, or a controller that is not connected.
            if (Instrument.Current.StandAloneMode)
            {
                return;
            }

            if (Instrument.Current.Factory == null)
                return;

            // Looks up the controller under the "OscilloscopeVI" key as
            // IGenericGenerationController, independently of the form's own lookup.
            var vcontroller = (IGenericGenerationController)Instrument.Current.Factory.GetMultipleInstanceOf("OscilloscopeVI",
                typeof(IGenericGenerationController));

            if (vcontroller == null)
                return;

            if (vcontroller.Is1250Connected)
            {
                double effectiveTimeBase;
                double calculatedSampleRate;

                switch (name)
                {
                    case "Ch1Input":
                        vcontroller.Ch1Enable = Ch1Input == OnOff.On;
                        break;
                    case "Ch2Input":
                        vcontroller.Ch2Enable = Ch2Input == OnOff.On;
                        break;
                    case "ChEInput":
                        vcontroller.Ch1Enable = Ch1Input == OnOff.On;
                        break;

                    case "Ch1Coupling":
                        switch (Ch1Coupling)
                        {
                            case AcDc.Ac: vcontroller.Ch1Coupling = Coupling.AC_Volt; break;
                            case AcDc.Dc: vcontroller.Ch1Coupling = Coupling.DC_Volt; break;
                        }
                        break;
                    case "Ch2Coupling":
                        switch (Ch2Coupling)
                        {
                            case AcDc.Ac: vcontroller.Ch2Coupling = Coupling.AC_Volt; break;
                            case AcDc.Dc: vcontroller.Ch2Coupling = Coupling.DC_Volt; break;
                        }
                        break;
                    case "ChECoupling":
                        switch (Ch1Coupling)
                        {
                            case AcDc.Ac: vcontroller.Ch1Coupling = Coupling.AC_Volt; break;
                            case AcDc.Dc: vcontroller.Ch1Coupling = Coupling.DC_Volt; break;
                        }
                        break;

                    case "Ch1Scale":
                        // The scale's underlying enum value is multiplied by 4 to give the
                        // MaxAmplitude value, so underlying value n becomes 4n.
                        vcontroller.Ch1MaxAmpl = (MaxAmplitude)((int)Ch1Scale * 4);
                        break;
                    case "Ch2Scale":
                        vcontroller.Ch2MaxAmpl = (MaxAmplitude)((int)Ch2Scale * 4);
                        break;
                    case "ChEScale":
                        vcontroller.Ch3MaxAmpl = (MaxAmplitude)((int)ChEScale * 4);
                        break;

                    case "TrigLevel":
                        vcontroller.TrigLevel = TrigLevel;
                        break;
                    case "TrigSlope":
                        switch (TrigSlope)
                        {
                            case Slope.Rising: vcontroller.TrigSlope = Zallevia.Generic._1250.Slope.Rising; break;
                            case Slope.Falling: vcontroller.TrigSlope = Zallevia.Generic._1250.Slope.Falling; break;
                        }
                        break;
                    case "TrigSource":
                        switch (TrigSource)
                        {
                            case Source.Ch1: vcontroller.TrigSource = Zallevia.Generic._1250.Source.CH1; break;
                            case Source.Ch2: vcontroller.TrigSource = Zallevia.Generic._1250.Source.CH2; break;
                            case Source.Ext: vcontroller.TrigSource = Zallevia.Generic._1250.Source.EXT; break;
                        }

                        break;
                    case "TrigDelay":
                        int nbPoints = vcontroller.NbPoints;

                        // TrigDelay is the number of points before the trigger. With 1000 points
                        // and TrigDelay 250, the fraction is 0.75 and NbPostPoints becomes 750. A
                        // TrigDelay of 1500 clamps to 0 and gives 0; a negative delay clamps to 1
                        // and gives 1000.
                        float postTriggerPercentage = 1f - (float)TrigDelay / nbPoints;
                        if (postTriggerPercentage < 0f)
                        {
                            postTriggerPercentage = 0f;
                        }
                        else if (postTriggerPercentage > 1f)
                        {
                            postTriggerPercentage = 1f;
                        }

                        vcontroller.NbPostPoints = (int)(nbPoints * postTriggerPercentage);
                        break;

                    case "TimeBase":
                    case "XySampling":
                    case "Format":
                        {
                            // In Normal format the rate is NbPoints / (TimeBaseValue * 20): 1000
                            // points at 0.001 give 50000. In XY format it is NbPoints /
                            // XySamplingValue.
                            double numberOfPoints = vcontroller.NbPoints;
                            if (this.Format == FormatTypes.Normal)
                            {
                                calculatedSampleRate = numberOfPoints / (this.TimeBaseValue * 20);
                            }
                            else
                            {
                                calculatedSampleRate = numberOfPoints / this.XySamplingValue;
                            }

                           // In Normal format this equals TimeBaseValue again; in XY format it
                           // works out to XySamplingValue / 20.
                           effectiveTimeBase = numberOfPoints / (calculatedSampleRate * 20);

                            vcontroller.SampleFrequency = calculatedSampleRate;

                            // The 1250-20 gets the timeout divided by 1000; other devices get the
                            // raw value.
                            if (Is125020Connected())
                            {
                                vcontroller.TrigTimeOut = GetMinTimeBeforeTrig(effectiveTimeBase) / 1000;
                            }
                            else
                            {
                                vcontroller.TrigTimeOut = GetMinTimeBeforeTrig(effectiveTimeBase);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Same device-name comparison as the form's Is1250_20Connected.
        /// </summary>
        private static bool Is125020Connected()
        {
            return GenericUtilities.RetrieveConnectedDevice().Equals(FunctionGeneratorSettings.DeviceType.Device1250_20.ToString());
        }

        private double GetMinTimeBeforeTrig(double timeBase)
        {
            // Takes a quadratic in the time base, scales it by 1.5 and rounds up. For 0.001:
            // 0.009468 + 22.382 + 60.2 = 82.591468, times 1.5 is 123.887, so the result is 124.
            // For 0 the result is 91.
            return Math.Ceiling(((Math.Pow(timeBase, 2) * 9468) + (timeBase * 22382) + 60.2) * 1.5);
        }
    }
}

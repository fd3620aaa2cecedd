/*
 * Runs a spectrum-analyzer window that takes blocks of samples from an acquisition client, turns
 * one channel into an amplitude spectrum and hands a reduced copy to the graphic panel. On load
 * the form picks a virtual controller for the device model that GenericUtilities reports, then
 * sets that controller's point counts and trigger mode. Outside stand-alone mode it also starts
 * one LVAcqClient, which is given InitializeAcq to obtain a data provider and UpdateData to
 * receive each block. UpdateData picks the channel, builds a Spectrum sized to the block and runs
 * CalculFFT with the model's sampling rate. AverageSpectrum then shrinks the result according to
 * the selected span, while keeping the region around the peak at full resolution. Refresh events,
 * and the public StopAcq and ReactivateContinuousRefresh calls, drive the controller's AcqState
 * through the shared _controller field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Zallevia.Generic._1250;
using RaltaLia.Acq;
using RaltaLia.Acq.DORVEFEN_10;
using RaltaLia.Acq.DORVEFEN_20;
using RaltaLia.App;
using RaltaLia.Instrument;
using RaltaLia.Instrument.MidaTia;
using RaltaLia.Localization;
using DeviceType = RaltaLia.DalriVik.FunctionGenerator.FunctionGeneratorSettings.DeviceType;
using GenericUtilities = Zallevia.Generic._1250.GenericUtilities;
using Help = System.Windows.Forms.Help;
using System.Threading;
using RaltaLia.FftwLib;

namespace RaltaLia.DalriVik.DortaTra
{
    /// <summary>
    /// Spectrum analyzer variation
    /// </summary>
    public class DortaTraForm : SpectrumAnalyzerForm
    {
        /// <summary>
        /// Null until DefineControllerTypeOf runs in OnLoad. It is looked up again before each
        /// single or continuous start, and set to whatever instance the factory returns.
        /// </summary>
        private I1250GenericVirtualController _controller;

        /// <summary>
        /// list for the Acq Clients for this  instance
        /// </summary>
        private readonly ArrayList AcqClients = new ArrayList();

        /// <summary>
        /// Replaced by a new Spectrum on every UpdateData call and disposed right after CalculFFT,
        /// so it is only usable during that call. CalculFFT relies on it being set.
        /// </summary>
        protected  Spectrum FftComputer;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// 
        /// </summary>
        /// <param name="hParent"></param>
        public DortaTraForm(IntPtr hParent) : base(hParent)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Only this constructor creates the graphic panel; the parameterless one leaves panel
            // untouched.
            panel = new SpectrumAnalyzerVIGraphicPanel();
        }
        public DortaTraForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // Designer hosting stops here, before any language, controller or acquisition setup.
            if (DesignMode)
                return;

            // Sets the localization language from the UI culture name of the current thread,
            // before anything else in load runs.
            LVLanguage.SetLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture.ToString());

            DefineControllerTypeOf();

            // Point counts and trigger mode are set before base.OnLoad and before any acquisition
            // client exists, so the first block already uses 65536 points. With no device
            // connected they are left as they were.
            if (_controller != null && _controller.Is1250Connected)
            {
                _controller.NbPoints = 65536;
                _controller.NbPostPoints = 65536;
                _controller.AcqDataType = LVAcqDataType.LVPreTrig;
            }
            
            base.OnLoad(e);

            //must hide the statusbar Menu Item and Status Bar as they 
            //are not supported in the VI case
            statusStrip.Hide();
            statusBarMenuItem.Visible = false;
            separator2MenuItem.Visible = false;

            // In stand-alone mode no acquisition client is created. UpdateData is then never
            // called, and AcqClients stays empty for OnClosing.
            if (Instrument.Instrument.Current.StandAloneMode)
                return;

            // The client receives InitializeAcq and UpdateData as its two callbacks and becomes
            // item 0 of AcqClients, which the next line resumes.
            AcqClients.Add(new LVAcqClient("SpectrumAnalyzerVI", InitializeAcq, UpdateData));
            (AcqClients[0] as LVAcqClient).ResumeThread();
        }

        /// <summary>
        /// Sets the controller variable to 1250-20 or 1250-10 based on device type connected at the end of the daisy chain
        /// </summary>
        private void DefineControllerTypeOf()
        {
            // Both branches ask the factory for an instance under the same "SpectrumAnalyzerVI"
            // key and differ only in the controller type. Any report other than 1250-20, including
            // no device, gets the 1250-10 controller.
            _controller = Is1250_20Connected()
                              ? (I1250GenericVirtualController)Instrument.Instrument.Current.Factory.
                                                                          GetMultipleInstanceOf("SpectrumAnalyzerVI", typeof(FD1250_20VirtualController))
                              : (I1250GenericVirtualController)Instrument.Instrument.Current.Factory.
                                                                          GetMultipleInstanceOf("SpectrumAnalyzerVI", typeof(FD1250_10VirtualController));
        }

        internal static bool Is1250_20Connected()
        {
            // Compares the device name string from GenericUtilities with the enum member's name;
            // any other string yields false.
            return GenericUtilities.RetrieveConnectedDevice().Equals(DeviceType.Device1250_20.ToString());
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Acquisition is stopped on the controller first, then every client thread is stopped,
            // and only after that does the base closing handler run.
            if (!Instrument.Instrument.Current.StandAloneMode)
                DesactivateContRefresh();

            foreach (LVAcqClient client in AcqClients)
                client.StopThread();

            base.OnClosing(e);
        }


        protected override void OnItemClick(object sender, ToolStripItemClickedEventArgs e)
        {
            // Only items with a string Tag are handled here. For any other Tag the click is
            // neither handled nor passed to the base handler.
            if (e.ClickedItem.Tag is string)
            {
                if ((string)e.ClickedItem.Tag == "Help.Contents")
                {
                        // The help file path is built under the directory returned by
                        // AppForm.GetProgramFilesX86Dir.
                        Help.ShowHelp(this, AppForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\SpectrumAnalyzer0.chm");
                }
                else
                    base.OnItemClick(sender, e);
            }
        }

        /// <summary>
        /// Called by the acquisition client with each block. Only aData[0] is read, and it is cast
        /// to SpectrumAnalyzerVIAcqData.
        /// </summary>
        protected void UpdateData(LVAcqData[] aData)
        {
            SpectrumAnalyzerVISettings settings = Instrument.Instrument.Current.GetSetting<SpectrumAnalyzerVISettings>();
            
            // With the input Off the block is dropped and panel.UpdateData is not called, so the
            // display keeps its last spectrum.
            if (settings.Input == SpectrumAnalyzerVISettings.InputChannel.Off) return;
            else
            {
                // Any input other than Off or Ch1 reads channel 2.
                float [] channel = settings.Input == SpectrumAnalyzerVISettings.InputChannel.Ch1 ? ((SpectrumAnalyzerVIAcqData)aData[0]).getDataCh1() : ((SpectrumAnalyzerVIAcqData)aData[0]).getDataCh2();
                
                // A new Spectrum is sized from this block's own point count, so a change in
                // NbPoints between blocks needs no other handling. The Hamming flag follows the
                // TimeWindow setting.
                FftComputer = new Spectrum(((SpectrumAnalyzerVIAcqData)aData[0]).NbPoints);
                FftComputer.Hamming = settings.TimeWindow == SpectrumAnalyzerSettings.TimeWindows.Hamming;
                // The rate the settings gave the module: 50 MHz for a 1250-20, 38.46 MHz for a 1250-10.
                double samplingFrequency = Is1250_20Connected() ? SpectrumAnalyzerVISettings.SAMPLE_FREQUENCY_1250_20 : 38.4615385e6;

                // CalculFFT turns the sampling rate into a sample period before computing the
                // spectrum.
                KeyValuePair<float, float>[] spectrum = CalculFFT(channel, (float)samplingFrequency);
                FftComputer.Dispose();

                // The span chosen in the settings decides how many bins AverageSpectrum merges
                // into each displayed point.
                panel.UpdateData(AverageSpectrum(spectrum, settings.FreqSpan));
            }
        }
        /// <summary>
        /// Reduces the spectrum to buckets of average_factor bins each (mean of keys and of
        /// values), except around the peak, where raw bins are kept at full resolution. The output
        /// gets 6 * average_factor - 6 extra entries to hold that raw window of six buckets. The
        /// spectrum must not be empty, since spectrum[0] seeds the peak search.
        /// </summary>
        private KeyValuePair<float, float>[] AverageSpectrum(KeyValuePair<float, float>[] spectrum, SpectrumAnalyzerSettings.FrequencySpans freqSpan)
        {
            int average_factor = 0;
            // The factor grows with the span, from 1 at _20_kHz to 100 at _2_MHz, so wider spans
            // are drawn with fewer, averaged points.
            switch (freqSpan)
            {
                case SpectrumAnalyzerSettings.FrequencySpans._20_kHz:
                    average_factor = 1;
                    break;
                case SpectrumAnalyzerSettings.FrequencySpans._50_kHz:
                    average_factor = 2;
                    break;
                case SpectrumAnalyzerSettings.FrequencySpans._100_kHz:
                    average_factor = 5;
                    break;
                case SpectrumAnalyzerSettings.FrequencySpans._200_kHz:
                    average_factor = 10;
                    break;
                case SpectrumAnalyzerSettings.FrequencySpans._500_kHz:
                    average_factor = 25;
                    break;
                case SpectrumAnalyzerSettings.FrequencySpans._1_MHz:
                    average_factor = 50;
                    break;
                case SpectrumAnalyzerSettings.FrequencySpans._2_MHz:
                    average_factor = 100;
                    break;
            }
            float div_f;
            float div_m;
            // The peak search is seeded with bin 0 and uses a strict greater-than, so ties keep
            // the earliest bin. An all-equal spectrum puts the peak at bin 0.
            float max_f = spectrum[0].Value;
            int index_Max = 0;
            int i_b,i_e;
            for (int i = 0; i < spectrum.Length; i++)
            {
                if (spectrum[i].Value > max_f)
                {
                    max_f = spectrum[i].Value;
                    index_Max=i;
                }
               
            }

            // Worked example with average_factor 10 and the peak at raw bin 437: i_b = 40 and i_e
            // = 45. Entries 0..39 average raw bins 0..399. Entries 40..99 copy raw bins 400..459.
            // Entry 100 averages raw bins 460..469. A peak in the last buckets gets the last six.
            i_b = Math.Max(Math.Min(index_Max / average_factor - 3, spectrum.Length / average_factor - 6), 0);
            // i_b and i_e are bucket indices, not raw bins. Together they cover six buckets, which
            // are 6 * average_factor raw bins.
            i_e = i_b + 5;
            // Length is spectrum.Length / average_factor - 6 + 6 * average_factor; a spectrum of
            // 1000 bins with factor 10 gives 154 entries.
            KeyValuePair<float, float>[] averagedSpectrum = new KeyValuePair<float, float>[spectrum.Length / average_factor - (6) + (6 * average_factor)];
            // With average_factor 1 the shift is 0 and the output length equals spectrum.Length,
            // so every entry ends up equal to the matching bin.
            for (int i = 0; i < averagedSpectrum.Length; i++)
            {
                // Entries past i_e + 6 * average_factor - 6 are shifted back by 6 * average_factor
                // - 6 buckets to make room for the raw window.
                if ((i - (6 * average_factor - 6) + 1) * average_factor <= spectrum.Length)
                {
                    // Positions up to i_e + 6 * average_factor - 6 are either averaged buckets
                    // before the window (i < i_b) or raw copies inside it.
                    if (i - (6 * average_factor - 6) <= i_e)
                    {   
                        if (i >= i_b)
                        {
                            // Output i takes raw bin i_b * average_factor + (i - i_b). The copies
                            // therefore start at the first bin of bucket i_b and run through 6 *
                            // average_factor consecutive raw bins.
                            averagedSpectrum[i] = new KeyValuePair<float, float>(spectrum[(i_b * average_factor) + (i - i_b)].Key, spectrum[(i_b * average_factor) + (i - i_b)].Value);
                        }
                        else
                        {
                            div_f = 0;
                            div_m = 0;
                            for (int j = 0; j < average_factor; j++)
                            {
                                div_f += spectrum[(i * average_factor) + j].Key;
                                div_m += spectrum[(i * average_factor) + j].Value;
                            }
                            // This is the mean of average_factor consecutive keys and values; with
                            // factor 1 it copies the single bin.
                            averagedSpectrum[i] = new KeyValuePair<float, float>(div_f / average_factor, div_m / average_factor);
                        }
                    }
                    else
                    {
                        div_f = 0;
                        div_m = 0;
                        for (int j = 0; j < average_factor; j++)
                        {
                            // Reads bucket i - (6 * average_factor - 6). With factor 10 and 1000
                            // bins, the last entry, 153, averages raw bins 990..999.
                            div_f += spectrum[((i - (6 * average_factor - 6)) * average_factor) + j].Key;
                            div_m += spectrum[((i - (6 * average_factor - 6)) * average_factor) + j].Value;
                        }
                        averagedSpectrum[i] = new KeyValuePair<float, float>(div_f / average_factor, div_m / average_factor);
                    }
                }
                else if (i + 1 <= averagedSpectrum.Length)
                {
                    int binCount = 0;
                    div_f = 0;
                    div_m = 0;
                    for (int j = 0; j < average_factor; j++)
                    {
                        if (i * average_factor + j >= spectrum.Length)
                            break;
                        div_f += spectrum[i * average_factor + j].Key;
                        div_m += spectrum[i * average_factor + j].Value;
                        binCount++;
                    }
                    if (binCount > 0)
                        averagedSpectrum[i] = new KeyValuePair<float, float>(div_f / binCount, div_m / binCount);
                }
            }
            return averagedSpectrum;
        }
        protected IAcqDataProvider InitializeAcq()
        {
            LVBasicAcqDataProvider acqData =
                (LVBasicAcqDataProvider)Instrument.Instrument.Current.Factory.
                                                CreateMultipleInstance("SpectrumAnalyzerVIForm", typeof(LVBasicAcqDataProvider), new object[] { "FACTORY REFERENCE" });

            // The registered block type must stay SpectrumAnalyzerVIAcqData, since UpdateData
            // casts aData[0] to it.
            acqData.InitDataReception(typeof(SpectrumAnalyzerVIAcqData), 1);

            return acqData;
        }


        /// <summary>
        /// Refresh the acquisition according to the refresh event raised.
        /// </summary>
        /// <param name="eventType"></param>
        protected override void RefreshEventRaised(RefreshEvents eventType)
        {
            // The base handler runs first, even in stand-alone mode; only the controller changes
            // below are skipped there.
            base.RefreshEventRaised(eventType);

            if (Instrument.Instrument.Current.StandAloneMode)
                return;
            
            switch (eventType)
            {
                case RefreshEvents.StopContRefreshEvent:
                    DesactivateContRefresh();
                    break;
                case RefreshEvents.SingleRefreshEvent:
                    ActivateSingleRefresh();
                    break;                
                case RefreshEvents.ContRefreshEvent:
                    ActivateContRefresh();
                    break;
                default:
                    // Any refresh event other than the three handled here throws.
                    throw new ArgumentOutOfRangeException("eventType", eventType, null);
            }
        }


        /// <summary>
        /// 
        /// </summary>
        protected  void ActivateSingleRefresh()
        {
            // The controller is looked up again before the start, so the currently connected model
            // decides its type. Nothing changes when no device is connected.
            DefineControllerTypeOf();
            if (_controller.Is1250Connected)
                _controller.AcqState = AcqState.Single;
        }

		/// <summary>
		/// 
		/// </summary>
		public void StopAcq()
		{
			// The graphic panel uses StopAcq and ReactivateContinuousRefresh to pause continuous
			// acquisition around setting changes and resume it afterwards.
			DesactivateContRefresh();
		}

        /// <summary>
        /// 
        /// </summary>
        public void ReactivateContinuousRefresh()
        {
            ActivateContRefresh();
        }
       
        /// <summary>
        /// True iff the continuous Refresh is On
        /// </summary>
        public bool ContinuousRefreshActivated
        {
            get
            {
                if (Instrument.Instrument.Current.StandAloneMode)
                    return false;

                // Reads _controller without a null check, so outside stand-alone mode it needs
                // OnLoad or an earlier activation to have set the controller.
                return _controller.Is1250Connected && _controller.AcqState == AcqState.Continuous;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        protected  void ActivateContRefresh()
        {          
            DefineControllerTypeOf();
            // As with single refresh, the controller is resolved again first, and the state is
            // left alone when no device is connected.
            if (_controller.Is1250Connected)
                _controller.AcqState = AcqState.Continuous;
        }

        /// <summary>
        /// 
        /// </summary>
        protected  void DesactivateContRefresh()
        {
            
            // The null check lets OnClosing and StopAcq run even when no controller was ever
            // resolved.
            if (_controller != null && _controller.Is1250Connected)
                _controller.AcqState = AcqState.Stopped;
        }

        protected KeyValuePair<float, float>[] CalculFFT(float[] data, float acqFrequency)
        {
            // The second argument is the sample period: for a 1250-10 rate of 38.4615385e6 it is
            // 2.6e-8 seconds.
            KeyValuePair<float, float>[] actualSpectrum = FftComputer.CalculSpectrum(data, 1/acqFrequency);
            KeyValuePair<float, float>[] actualSpectrum_Adjusted = new KeyValuePair<float, float>[actualSpectrum.Length];
            for (int i = 0; i < actualSpectrum.Length; i++)
            {
                // Only the values are offset, by a fixed 12 in the spectrum's own units; the
                // frequency keys pass through unchanged.
                actualSpectrum_Adjusted[i] = new KeyValuePair<float, float>(actualSpectrum[i].Key, actualSpectrum[i].Value + 12);
            }
            return actualSpectrum_Adjusted;
           
        }
        protected KeyValuePair<float, float>[] AdjustAmplitudeBetweenFFTCases(KeyValuePair<float, float>[] spectrum)
        {
            KeyValuePair<float, float>[] actualSpectrum_Adjusted = new KeyValuePair<float, float>[spectrum.Length];
            // Entry i pairs key i with the sum of values i and i + 1. The loop stops one short, so
            // the last entry stays the default pair with key and value 0.
            for (int i = 0; i < spectrum.Length-1; i++)
            {
                actualSpectrum_Adjusted[i] = new KeyValuePair<float, float>(spectrum[i].Key, spectrum[i].Value + spectrum[i+1].Value);
            }
            return actualSpectrum_Adjusted;

        }
        /// <summary>
        /// Puts the instrument in stand alone mode.
        /// </summary>
        public void SetInstrumentStandAlone()
        {
            // Sets the shared stand-alone flag. From then on RefreshEventRaised,
            // ContinuousRefreshActivated and OnClosing skip the controller, and a later OnLoad
            // creates no acquisition client.
            Instrument.Instrument.Current.StandAloneMode = true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose; the base is disposed
			// in both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
            
			base.Dispose( disposing );
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DortaTraForm));
            this.SuspendLayout();
            // 
            // dockPanel
            // 
            resources.ApplyResources(this.dockPanel, "dockPanel");
            // 
            // toolStripPanel2
            // 
            resources.ApplyResources(this.toolStripPanel2, "toolStripPanel2");
            // 
            // TopToolStripPanel
            // 
            resources.ApplyResources(this.TopToolStripPanel, "TopToolStripPanel");
            // 
            // RightToolStripPanel
            // 
            resources.ApplyResources(this.RightToolStripPanel, "RightToolStripPanel");
            // 
            // LeftToolStripPanel
            // 
            resources.ApplyResources(this.LeftToolStripPanel, "LeftToolStripPanel");
            // 
            // ContentPanel
            // 
            resources.ApplyResources(this.ContentPanel, "ContentPanel");
            // 
            // toolStripPanel1
            // 
            resources.ApplyResources(this.toolStripPanel1, "toolStripPanel1");
            // 
            // BottomToolStripPanel
            // 
            resources.ApplyResources(this.BottomToolStripPanel, "BottomToolStripPanel");
            // 
            // DortaTraForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMenus = false;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DortaTraForm";
            this.ResumeLayout(false);
            this.PerformLayout();

            if (this.CreateGraphics().DpiX == 120)
            {
                this.settingPanel.PropertyGrid.Size = new System.Drawing.Size(528, 580);
            }
            else
            {
                this.settingPanel.PropertyGrid.Size = new System.Drawing.Size(291, 265);
            }
        }
        #endregion
    }
}

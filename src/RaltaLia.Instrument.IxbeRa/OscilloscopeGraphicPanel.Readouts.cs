/*
 * Fills the text readouts of the oscilloscope panel from the current OscilloscopeSettings, lays
 * those labels out when the panel resizes, and handles dragging of the bottom-panel cursors.
 * UpdateOtherData is the main refresh path: it runs UpdateChannelData (average, RMS and frequency
 * per channel), then UpdateChannelInfo for Ch1, Ch2 and Ext, then rebuilds the time base and
 * trigger labels. Every label write goes through the two label setters, which post the change to
 * the UI thread with BeginInvoke when called from another thread. Mouse-down picks one cursor and
 * sets its selection flag; mouse-move reads that flag, moves the cursor, writes the new position
 * into the settings and redraws the curves and cursor readouts.
 */
using RaltaLia.Instrument;
using RaltaLia.Settings;
using RaltaLia.Windows.Forms;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace RaltaLia.Instrument.IxbeRa
{
    public partial class OscilloscopeGraphicPanel : RaltaLia.App.Document
    {
        #region Methods

        #region Update

        /// <summary>
        /// Rebuilds every readout that depends on settings and on the isTriggered field. Channel
        /// figures come first, then the three channel descriptions, then time base, trigger state
        /// and trigger source.
        /// </summary>
        protected void UpdateOtherData()
        {
            OscilloscopeSettings oscilloscopeSettings = Instrument.Current.GetSetting<OscilloscopeSettings>();

            UpdateChannelData();
            UpdateChannelInfo(OscilloscopeSettings.Source.Ch1);
            UpdateChannelInfo(OscilloscopeSettings.Source.Ch2);
            UpdateChannelInfo(OscilloscopeSettings.Source.Ext);

            // Update Time base desc label
            String desc;
            float readableValue;
            // Normal format shows time per division. Any other format shows the XY sampling window
            // length instead, with its own label prefix and units that are not per division.
            if (oscilloscopeSettings.Format == OscilloscopeSettings.FormatTypes.Normal)
            {
                desc = RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.PanelTimeBase + " ";

                readableValue = oscilloscopeSettings.TimeBaseValue;
                // Units follow magnitude: below 0.0001 s the value is shown in microseconds, below
                // 0.1 s in milliseconds, otherwise in seconds. Example: 0.00002 gives "20.00"
                // µs/div, and 0.0005 is not below 0.0001, so it gives "0.50" ms/div.
                if (readableValue < 0.0001f)
                {
                    readableValue *= 1000000;
                    desc += readableValue.ToString("0.00") + " " + RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.PanelMicroSecPerDiv;
                }
                else if (readableValue < 0.1f)
                {
                    readableValue *= 1000;
                    desc += readableValue.ToString("0.00") + " " + RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.PanelMiliSecPerDiv;
                }
                else
                {
                    desc += readableValue.ToString("0.00") + " " + RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.PanelSecPerDiv;
                }
            }
            else
            {
                desc = RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.PanelSamplingWindow + ": ";

                // Same three magnitude bands as the time base. Example: an XY window of 0.25 s
                // stays in seconds and shows "0.25".
                readableValue = oscilloscopeSettings.XySamplingValue;
                if (readableValue < 0.0001f)
                {
                    readableValue *= 1000000;
                    desc += readableValue.ToString("0.00") + " " + RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.PanelMicroSec;
                }
                else if (readableValue < 0.1f)
                {
                    readableValue *= 1000;
                    desc += readableValue.ToString("0.00") + " " + RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.PanelMiliSec;
                }
                else
                {
                    desc += readableValue.ToString("0.00") + " " + RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.PanelSec;
                }
            }
            SetLabelTextThreadSafe(timeBaseDescLabel, desc);

            // Update Trigger state label
            if (isTriggered)
            {
                // Both branches set a colour, so a red "not triggered" state is reset to white
                // once a trigger is seen again.
                SetLabelTextThreadSafe(trigStateLabel, RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.PanelTrggered);
                SetLabelColorThreadSafe(trigStateLabel, Color.White);
            }
            else
            {
                SetLabelTextThreadSafe(trigStateLabel, RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.NotTriggered);
                SetLabelColorThreadSafe(trigStateLabel, Color.Red);
            }

            // Update Trigger source label
            desc = RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.PanelTriggerSource + " ";
            // For Ext, the coupling is appended through ToString, so it shows the enum name.
            // UpdateChannelInfo uses GetTranslatedText for the same value.
            if (oscilloscopeSettings.TrigSource == OscilloscopeSettings.Source.Ch1)
            {
                desc += RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.PanelCh1;
            }
            else if (oscilloscopeSettings.TrigSource == OscilloscopeSettings.Source.Ch2)
            {
                desc += RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.PanelCh2;
            }
            else if (oscilloscopeSettings.TrigSource == OscilloscopeSettings.Source.Ext)
            {
                desc += RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.PanelChE + " " + oscilloscopeSettings.ChECoupling.ToString();
            }
            else
            {
                // An unrecognised source clears the whole label, prefix included, rather than
                // leaving "Trigger source" with nothing after it.
                desc = "";
            }
            SetLabelTextThreadSafe(trigSourceLabel, desc);
        }

        /// <summary>
        /// Takes samples from the curves currently shown (live, memory 1 or memory 2) and passes
        /// each channel to OscilloscopeCalculus.CalculACDCF. It picks one frequency unit shared by
        /// both channels, then writes the frequency, RMS and average labels and the frequency
        /// column title.
        /// </summary>
        protected virtual void UpdateChannelData()
        {
            OscilloscopeSettings oscilloscopeSettings = Instrument.Current.GetSetting<OscilloscopeSettings>();
            // freqFactor starts at 1 (Hz). It stays 1 unless a successful calculation raises it.
            // Both channels are divided by this same factor so they match the single column title.
            double ch1Freq, ch2Freq, freqFactor = 1.0f;
            double ch1Avg, ch1Rms, ch2Avg, ch2Rms;
            double deltaX;

            // Both buffers hold nbAcqPoints samples and are filled at every index through
            // GetYAtXPosition. The curve's actual Data.Count is passed to the calculation
            // separately as ch1Nb and ch2Nb.
            float[] yCh1 = new float[nbAcqPoints], yCh2 = new float[nbAcqPoints];
            int ch1Nb, ch2Nb, i;
            bool ch1Res, ch2Res;

            OscilloscopeCalculus calc = new OscilloscopeCalculus();

            // Calculating 
            deltaX = (double)oscilloscopeSettings.TimeBaseValue * graphicGrid.VerticalDivisionNb / (nbDisplayedPoints - 1);

            // CurrentData picks the source curves. Memory1 reads curveM1Ch, Memory2 reads
            // curveM2Ch, and any other value reads the live curveCh[channel][0].
            switch (oscilloscopeSettings.CurrentData)
            {
                case OscilloscopeSettings.CurrentDisplayData.Memory1:
                    ch1Nb = curveM1Ch[0].Data.Count;
                    for (i = 0; i < nbAcqPoints; i++)
                        yCh1[i] = curveM1Ch[0].GetYAtXPosition(i);
                    break;

                case OscilloscopeSettings.CurrentDisplayData.Memory2:
                    ch1Nb = curveM2Ch[0].Data.Count;
                    for (i = 0; i < nbAcqPoints; i++)
                        yCh1[i] = curveM2Ch[0].GetYAtXPosition(i);
                    break;

                default:
                    ch1Nb = curveCh[0][0].Data.Count;
                    for (i = 0; i < nbAcqPoints; i++)
                        yCh1[i] = curveCh[0][0].GetYAtXPosition(i);
                    break;
            }
            // The boolean result decides whether this channel's figures may be shown and whether
            // it can set the frequency unit.
            ch1Res = calc.CalculACDCF(ch1Nb, yCh1, deltaX, out ch1Avg, out ch1Rms, out ch1Freq);

            // Same selection as for Ch1, using index 1 of each curve set.
            switch (oscilloscopeSettings.CurrentData)
            {
                case OscilloscopeSettings.CurrentDisplayData.Memory1:
                    ch2Nb = curveM1Ch[1].Data.Count;
                    for (i = 0; i < nbAcqPoints; i++)
                        yCh2[i] = curveM1Ch[1].GetYAtXPosition(i);
                    break;

                case OscilloscopeSettings.CurrentDisplayData.Memory2:
                    ch2Nb = curveM2Ch[1].Data.Count;
                    for (i = 0; i < nbAcqPoints; i++)
                        yCh2[i] = curveM2Ch[1].GetYAtXPosition(i);
                    break;

                default:
                    ch2Nb = curveCh[1][0].Data.Count;
                    for (i = 0; i < nbAcqPoints; i++)
                        yCh2[i] = curveCh[1][0].GetYAtXPosition(i);
                    break;
            }
            ch2Res = calc.CalculACDCF(ch2Nb, yCh2, deltaX, out ch2Avg, out ch2Rms, out ch2Freq);

            // Ch1 sets the unit when its calculation succeeded; Ch2 sets it only when Ch1's did
            // not. The thresholds are strict, so exactly 1000 Hz stays in Hz. Example: Ch1 at
            // 2,500,000 Hz gives factor 1e6, and a Ch2 at 500 Hz is then shown as 0.0005.
            if (ch1Res)
            {
                if (ch1Freq > 1000000)
                {
                    freqFactor = 1000000;
                }
                else if (ch1Freq > 1000)
                {
                    freqFactor = 1000;
                }
            }
            else if (ch2Res)
            {
                if (ch2Freq > 1000000)
                {
                    freqFactor = 1000000;
                }
                else if (ch2Freq > 1000)
                {
                    freqFactor = 1000;
                }
            }

            // Update data labels

            if (ch1Res && (oscilloscopeSettings.Ch1Input != RaltaLia.Settings.OnOff.Off))
            {
                double val = ch1Freq / freqFactor;
                SetLabelTextThreadSafe(ch1FreqLabel, this.CustomFormatFloat(val));
                SetLabelTextThreadSafe(ch1RmsLabel, this.CustomFormatFloat(ch1Rms));
                SetLabelTextThreadSafe(ch1AvgLabel, this.CustomFormatFloat(ch1Avg));
            }
            else
            {
                SetLabelTextThreadSafe(ch1FreqLabel, "?");
                SetLabelTextThreadSafe(ch1RmsLabel, "?");
                SetLabelTextThreadSafe(ch1AvgLabel, "0.00");
            }
            if (ch2Res && (oscilloscopeSettings.Ch2Input != RaltaLia.Settings.OnOff.Off))
            {
                double val = ch2Freq / freqFactor;
                SetLabelTextThreadSafe(ch2FreqLabel, this.CustomFormatFloat(val));
                SetLabelTextThreadSafe(ch2RmsLabel, this.CustomFormatFloat(ch2Rms));
                SetLabelTextThreadSafe(ch2AvgLabel, this.CustomFormatFloat(ch2Avg));
            }
            else
            {
                SetLabelTextThreadSafe(ch2FreqLabel, "?");
                SetLabelTextThreadSafe(ch2RmsLabel, "?");
                SetLabelTextThreadSafe(ch2AvgLabel, "0.00");
            }
            // Runs after both channels so the title carries the same factor used for the values.
            UpdateFreqTitle(freqFactor);
        }

        /// <summary>
        /// Appends a unit to the translated frequency title. Only the exact factors 1e6 and 1e3
        /// give MHz and kHz; any other value gives Hz. Exact comparison works because
        /// UpdateChannelData only assigns these literals or 1.
        /// </summary>
        protected void UpdateFreqTitle(double freqFactor)
        {
            String freqTitle = RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.FreqTitle;
            if (freqFactor == 1000000)
            {
                freqTitle += RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.UnitsMegaHertz;
            }
            else if (freqFactor == 1000)
            {
                freqTitle += RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.UnitsKiloHertz;
            }
            else
            {
                freqTitle += RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.UnitsHertz;
            }
            SetLabelTextThreadSafe(freqTitleLabel, freqTitle);
        }

        /// <summary>
        /// Builds the description for one source as "channel Off" or "channel coupling scale". For
        /// Ch1 and Ch2 the coupling comes from the couplingCh1 and couplingCh2 fields, while Ext
        /// reads ChECoupling from the settings.
        /// </summary>
        protected virtual void UpdateChannelInfo(OscilloscopeSettings.Source channel)
        {
            OscilloscopeSettings oscilloscopeSettings = RaltaLia.Instrument.Instrument.Current.GetSetting<OscilloscopeSettings>();
            // These defaults apply when the switch matches nothing. The text becomes the Off
            // wording with no channel prefix, and the label stays null. The later write then
            // throws inside SetLabelTextThreadSafe, which catches the exception, so nothing is
            // displayed.
            OnOff isEnabled = OnOff.Off;
            AcDc coupling = default(AcDc);
            float scale = 0.0f;
            String description = "";
            Label label = null;

            // A failure while reading settings is logged through Trace. The locals keep whatever
            // was assigned before the exception and are still used below.
            try
            {
                // Getting data for the corresponding channel
                switch (channel)
                {
                    case OscilloscopeSettings.Source.Ch1:
                        description = RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.PanelCh_1 + " ";
                        isEnabled = oscilloscopeSettings.Ch1Input;
                        coupling = couplingCh1;
                        scale = oscilloscopeSettings.Ch1ScaleValue;
                        label = ch1DescLabel;
                        break;
                    case OscilloscopeSettings.Source.Ch2:
                        description = RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.PanelCh_2 + " ";
                        isEnabled = oscilloscopeSettings.Ch2Input;
                        coupling = couplingCh2;
                        scale = oscilloscopeSettings.Ch2ScaleValue;
                        label = ch2DescLabel;
                        break;
                    case OscilloscopeSettings.Source.Ext:
                        description = RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.PanelCh_E + " ";
                        isEnabled = oscilloscopeSettings.ChEInput;
                        coupling = oscilloscopeSettings.ChECoupling;
                        scale = oscilloscopeSettings.ChEScaleValue;
                        label = chEDescLabel;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message);
            }

            if (isEnabled == OnOff.Off)
            {
                description += OnOff.Off.GetTranslatedText();
            }
            else
            {
                // Update informations labels
                description += coupling.GetTranslatedText() + " ";
                // Scales below 0.1 V/div are shown in millivolts with one decimal. Example: 0.05
                // becomes "50.0 mV/div", while 0.5 stays "0.5 V/div".
                if (scale < 0.1f)
                {
                    scale *= 1000.0f;
                    description += scale.ToString("0.0") + " " + RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.PanelMiliVoltPerDiv;
                }
                else
                {
                    description += scale.ToString("0.0") + " " + RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.PanelVoltPerDiv;
                }
            }
            SetLabelTextThreadSafe(label, description);
        }

        #endregion Update

        #region Event Managment

        /// <summary>
        /// Re-centres the trace position markers and lays out the readout table and description
        /// labels for the new panel size, then repaints.
        /// </summary>
        protected virtual void OnResizePanel(object sender, EventArgs e)
        {
            // Updates cursors labels positions
            int zeroPos = (this.Width - graphicGrid.WindowSize.Width) / 2;
            // zeroPos is the left margin that centres the grid; it is converted to axis units and
            // locked on every trace marker above. offset centres a 480-pixel-wide table and is
            // clamped to 0, so a narrow panel keeps the table at the left edge. Example: width 640
            // gives offset 80. bottomBorder is the top of the information panel, clamped at 0.
            int offset = (this.Width - 480) / 2;
            int bottomBorder = this.Height - informationPanelHeight;

            for (int i = 0; i < 2; i++)
            {
                graphicPosTrace[i].LockedPos = graphicHAxis.GetAxisDataFromImgData(zeroPos);
                graphicPosTraceM1[i].LockedPos = graphicHAxis.GetAxisDataFromImgData(zeroPos);
                graphicPosTraceM2[i].LockedPos = graphicHAxis.GetAxisDataFromImgData(zeroPos);
            }
            graphicPosTraceMath.LockedPos = graphicHAxis.GetAxisDataFromImgData(zeroPos);
            graphicPosTraceExt.LockedPos = graphicHAxis.GetAxisDataFromImgData(zeroPos);

            if (offset < 0)
                offset = 0;

            if (bottomBorder < 0)
                bottomBorder = 0;

            // Update labels position
            ch1TitleLabel.Location = new Point(cursorTablePos.X + offset, cursorTablePos.Y + 24 + bottomBorder);
            ch2TitleLabel.Location = new Point(cursorTablePos.X + offset, cursorTablePos.Y + 40 + bottomBorder);
            timeTitleLabel.Location = new Point(cursorTablePos.X + offset, cursorTablePos.Y + 56 + bottomBorder);

            cur1TitleLabel.Location = new Point(cursorTablePos.X + 56 + offset, cursorTablePos.Y + bottomBorder);
            cur2TitleLabel.Location = new Point(cursorTablePos.X + 112 + offset, cursorTablePos.Y + bottomBorder);
            diffTitleLabel.Location = new Point(cursorTablePos.X + 168 + offset, cursorTablePos.Y + bottomBorder);
            rmsTitleLabel.Location = new Point(cursorTablePos.X + 224 + offset, cursorTablePos.Y + bottomBorder);
            avgTitleLabel.Location = new Point(cursorTablePos.X + 280 + offset, cursorTablePos.Y + bottomBorder);
            freqTitleLabel.Location = new Point(cursorTablePos.X + 336 + offset, cursorTablePos.Y + bottomBorder);

            // Each value label reuses its title's column offset and its row's vertical offset, so
            // every cell lines up under its header.
            ch1C1Label.Location = new Point(cursorTablePos.X + 56 + offset, cursorTablePos.Y + 24 + bottomBorder);
            ch2C1Label.Location = new Point(cursorTablePos.X + 56 + offset, cursorTablePos.Y + 40 + bottomBorder);
            timeC1Label.Location = new Point(cursorTablePos.X + 56 + offset, cursorTablePos.Y + 56 + bottomBorder);

            ch1C2Label.Location = new Point(cursorTablePos.X + 112 + offset, cursorTablePos.Y + 24 + bottomBorder);
            ch2C2Label.Location = new Point(cursorTablePos.X + 112 + offset, cursorTablePos.Y + 40 + bottomBorder);
            timeC2Label.Location = new Point(cursorTablePos.X + 112 + offset, cursorTablePos.Y + 56 + bottomBorder);

            ch1DiffLabel.Location = new Point(cursorTablePos.X + 168 + offset, cursorTablePos.Y + 24 + bottomBorder);
            ch2DiffLabel.Location = new Point(cursorTablePos.X + 168 + offset, cursorTablePos.Y + 40 + bottomBorder);
            timeDiffLabel.Location = new Point(cursorTablePos.X + 168 + offset, cursorTablePos.Y + 56 + bottomBorder);

            ch1RmsLabel.Location = new Point(cursorTablePos.X + 224 + offset, cursorTablePos.Y + 24 + bottomBorder);
            ch2RmsLabel.Location = new Point(cursorTablePos.X + 224 + offset, cursorTablePos.Y + 40 + bottomBorder);

            ch1AvgLabel.Location = new Point(cursorTablePos.X + 280 + offset, cursorTablePos.Y + 24 + bottomBorder);
            ch2AvgLabel.Location = new Point(cursorTablePos.X + 280 + offset, cursorTablePos.Y + 40 + bottomBorder);

            ch1FreqLabel.Location = new Point(cursorTablePos.X + 336 + offset, cursorTablePos.Y + 24 + bottomBorder);
            ch2FreqLabel.Location = new Point(cursorTablePos.X + 336 + offset, cursorTablePos.Y + 40 + bottomBorder);

            // Channel descriptions stack at 16-pixel steps from the top of the information panel.
            // The Ch E line is indented to x = 16, while Ch1 and Ch2 start at x = 8.
            ch1DescLabel.Location = new Point(8, bottomBorder);
            ch1ScalingLabel.Location = new Point(128, bottomBorder);

            ch2DescLabel.Location = new Point(8, 16 + bottomBorder);
            ch2ScalingLabel.Location = new Point(128, 16 + bottomBorder);

            chEDescLabel.Location = new Point(16, 32 + bottomBorder);

            // The time base label is centred using its current width. Both trigger labels are
            // right-aligned using trigSourceLabel's width, so they share one left edge.
            timeBaseDescLabel.Location = new Point((this.Width / 2) - (timeBaseDescLabel.Width / 2), bottomBorder);
            trigStateLabel.Location = new Point(this.Width - trigSourceLabel.Width, bottomBorder);
            trigSourceLabel.Location = new Point(this.Width - trigSourceLabel.Width, 16 + bottomBorder);

            Refresh();
        }

        /// <summary>
        /// When the label's handle belongs to another thread, the call re-enters itself through
        /// this panel's BeginInvoke and returns at once, so the text changes later on the UI
        /// thread. Otherwise the text is set directly. Any exception, such as a null label, is
        /// swallowed.
        /// </summary>
        public void SetLabelTextThreadSafe(Label label, String text)
        {
            try
            {
                if (label.InvokeRequired)
                {
                    SetTextCallback d = new SetTextCallback(SetLabelTextThreadSafe);
                    this.BeginInvoke(d, new object[] { label, text });
                    // Use Invoke for synchronous invokation
                }
                else
                {
                    label.Text = text;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Works like the text setter but posts through the label's own BeginInvoke. The colour is
        /// therefore applied asynchronously when called off the UI thread.
        /// </summary>
        public void SetLabelColorThreadSafe(Label label, Color color)
        {
            try
            {
                if (label.InvokeRequired)
                {
                    SetColorCallback d = new SetColorCallback(SetLabelColorThreadSafe);
                    label.BeginInvoke(d, new object[] { label, color });
                    // Use Invoke for synchronous invokation
                }
                else
                {
                    label.ForeColor = color;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the sample offset, relative to TrigDelay, just after the first crossing of
        /// TrigLevel in the chosen slope direction on the trigger-source curve. It returns 0 when
        /// not triggered, when the source is unknown, when Ext is hidden, or when no crossing is
        /// found.
        /// </summary>
        private int CalculTrig()
        {
            if (!isTriggered)
                return 0;

            OscilloscopeSettings oscilloscopeSettings = Instrument.Current.GetSetting<OscilloscopeSettings>();

            int i, res = 0;
            LVGraphicPointCurve targetCurve;
            switch (oscilloscopeSettings.TrigSource)
            {
                case OscilloscopeSettings.Source.Ch1:
                    targetCurve = curveCh[0][0];
                    break;

                case OscilloscopeSettings.Source.Ch2:
                    targetCurve = curveCh[1][0];
                    break;

                case OscilloscopeSettings.Source.Ext:
                    if (IsExtInputVisible())
                        targetCurve = curveExt;
                    else
                        return res;
                    break;

                default:
                    return res;
            }

            // The scan starts at TrigDelay and covers nbAcqPoints - nbDisplayedPoints samples, so
            // a full display still fits after the trigger point. Example: 1000 acquired, 500 shown
            // and delay 10 give i from 10 to 509.
            for (i = oscilloscopeSettings.TrigDelay; i < nbAcqPoints - nbDisplayedPoints + oscilloscopeSettings.TrigDelay; i++)
            {
                // A negative delay is clamped to 0 at the first pass, but the loop end still
                // subtracts it, which shortens the scan. Example: delay -20 scans 0 to 479, and a
                // hit at i gives i + 21.
                if (i < 0) i = 0;

                if (oscilloscopeSettings.TrigSlope == OscilloscopeSettings.Slope.Rising)
                {
                    // A rising crossing needs the sample two before i at or below the level and
                    // the sample three after i above it. Example: delay 10 and a match at i = 40
                    // return 31.
                    if (targetCurve.GetYAtXPosition(i - 2) <= oscilloscopeSettings.TrigLevel && targetCurve.GetYAtXPosition(i + 3) > oscilloscopeSettings.TrigLevel)
                    {
                        res = (i + 1) - oscilloscopeSettings.TrigDelay;
                        break;
                    }
                }
                else if (oscilloscopeSettings.TrigSlope == OscilloscopeSettings.Slope.Falling)
                {
                    // Mirror of the rising test: the sample two before i must be at or above the
                    // level and the sample three after i below it.
                    if (targetCurve.GetYAtXPosition(i - 2) >= oscilloscopeSettings.TrigLevel && targetCurve.GetYAtXPosition(i + 3) < oscilloscopeSettings.TrigLevel)
                    {
                        res = (i + 1) - oscilloscopeSettings.TrigDelay;
                        break;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Translate
        /// </summary>
        public override void Translate()
        {
            // Rewrites the static column and row titles in the current language. The dynamic
            // descriptions are rebuilt below only once ch1DescLabel exists.
            SetLabelTextThreadSafe(ch1TitleLabel, RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.Ch1Title);
            SetLabelTextThreadSafe(ch2TitleLabel, RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.Ch2Title);

            SetLabelTextThreadSafe(cur1TitleLabel, RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.Cur1Title);
            SetLabelTextThreadSafe(cur2TitleLabel, RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.Cur2Title);
            SetLabelTextThreadSafe(diffTitleLabel, RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.DiffTitle);
            SetLabelTextThreadSafe(rmsTitleLabel, RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.RmsTitle);
            SetLabelTextThreadSafe(avgTitleLabel, RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.AvgTitle);
            SetLabelTextThreadSafe(freqTitleLabel, RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.FreqTitle);
            SetLabelTextThreadSafe(timeTitleLabel, RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.TimeTitle);

            // An Off channel shows only the translated Off word, without the channel prefix that
            // UpdateChannelInfo adds. This block sets no trigger state colour and does not refresh
            // the Ch E description.
            if (ch1DescLabel != null)
            {
                OscilloscopeSettings oscilloscopeSettings = Instrument.Current.GetSetting<OscilloscopeSettings>();
                if (oscilloscopeSettings.Ch1Input == RaltaLia.Settings.OnOff.Off)
                {
                    SetLabelTextThreadSafe(ch1DescLabel, RaltaLia.Settings.OnOff.Off.GetTranslatedText());
                }
                else
                {
                    // The Ch1 description label is resized to 158 by 16 before its text is
                    // rebuilt.
                    ch1DescLabel.Size = new Size(158, 16);
                    UpdateChannelInfo(OscilloscopeSettings.Source.Ch1);
                }
                if (oscilloscopeSettings.Ch2Input == RaltaLia.Settings.OnOff.Off)
                {
                    SetLabelTextThreadSafe(ch2DescLabel, RaltaLia.Settings.OnOff.Off.GetTranslatedText());
                }
                else
                {
                    UpdateChannelInfo(OscilloscopeSettings.Source.Ch2);
                }

                // Update Time base desc label
                String desc;
                float readableValue;
                // Same time base and sampling-window formatting as in UpdateOtherData, with the
                // same 0.0001 and 0.1 thresholds.
                if (oscilloscopeSettings.Format == OscilloscopeSettings.FormatTypes.Normal)
                {
                    desc = RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.PanelTimeBase + " ";

                    readableValue = oscilloscopeSettings.TimeBaseValue;
                    if (readableValue < 0.0001f)
                    {
                        readableValue *= 1000000;
                        desc += readableValue.ToString("0.00") + " " + RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.PanelMicroSecPerDiv;
                    }
                    else if (readableValue < .1f)
                    {
                        readableValue *= 1000;
                        desc += readableValue.ToString("0.00") + " " + RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.PanelMiliSecPerDiv;
                    }
                    else
                    {
                        desc += readableValue.ToString("0.00") + " " + RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.PanelSecPerDiv;
                    }
                }
                else
                {
                    desc = RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.PanelSamplingWindow + ": ";

                    readableValue = oscilloscopeSettings.XySamplingValue;
                    if (readableValue < 0.0001f)
                    {
                        readableValue *= 1000000;
                        desc += readableValue.ToString("0.00") + " " + RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.PanelMicroSec;
                    }
                    else if (readableValue < 0.1f)
                    {
                        readableValue *= 1000;
                        desc += readableValue.ToString("0.00") + " " + RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.PanelMiliSec;
                    }
                    else
                    {
                        desc += readableValue.ToString("0.00") + " " + RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.PanelSec;
                    }
                }
                SetLabelTextThreadSafe(timeBaseDescLabel, desc);

                // Update Trigger state label
                if (isTriggered)
                    SetLabelTextThreadSafe(trigStateLabel, RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.PanelTrggered);
                else
                    SetLabelTextThreadSafe(trigStateLabel, RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.NotTriggered);

                // Update Trigger source label
                desc = RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.PanelTriggerSource + " ";
                if (oscilloscopeSettings.TrigSource == OscilloscopeSettings.Source.Ch1)
                {
                    desc += RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.PanelCh1;
                }
                else if (oscilloscopeSettings.TrigSource == OscilloscopeSettings.Source.Ch2)
                {
                    desc += RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.PanelCh2;
                }
                else if (oscilloscopeSettings.TrigSource == OscilloscopeSettings.Source.Ext)
                {
                    desc += RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings.PanelChE + " " + oscilloscopeSettings.ChECoupling.ToString();
                }
                else
                {
                    desc = "";
                }
                SetLabelTextThreadSafe(trigSourceLabel, desc);
            }
        }

        #endregion Event Managment

        #region Cursors Event Managment

        /// <summary>
        /// Selects at most one cursor, checking in order the trigger delay, memory 2, memory 1 and
        /// the live X cursor. Only cursors currently drawn can be hit. The matching oscilloscope
        /// cursor is made visible. Selection flags are not cleared here.
        /// </summary>
        private void OnBottomPanelMouseDown(object sender, int x, int y, LVGraphicDrawable[] obj)
        {
            if (graphicTrigDelay.IsTargeted(x, y) && graphicTrigDelay.DoDraw)
            {
                trigDelayCursorSelected = true;
                trigDelayCursor.DoDraw = true;
            }
            else if (graphicXM2Cursor.IsTargeted(x, y) && graphicXM2Cursor.DoDraw)
            {
                xM2CursorSelected = true;
                xM2Cursor.DoDraw = true;
            }
            else if (graphicXM1Cursor.IsTargeted(x, y) && graphicXM1Cursor.DoDraw)
            {
                xM1CursorSelected = true;
                xM1Cursor.DoDraw = true;
            }
            else if (graphicXCursor.IsTargeted(x, y) && graphicXCursor.DoDraw)
            {
                xCursorSelected = true;
                xCursor.DoDraw = true;
            }
            Refresh();
        }

        /// <summary>
        /// Drag handler. It acts on the first set selection flag in the same priority as
        /// mouse-down, converts the pixel x to axis units, and clamps it to the axis range. It then
        /// mirrors the position to the oscilloscope cursor, stores it in the settings, and redraws
        /// curves and cursor readouts.
        /// </summary>
        private void OnBottomPanelMove(object sender, int x, int y)
        {
            float newPos;
            OscilloscopeSettings oscilloscopeSettings = Instrument.Current.GetSetting<OscilloscopeSettings>();

            if (trigDelayCursorSelected)
            {
                // Update Graphic Cursor (the red arrow at top of the curve display)
                newPos = graphicTrigDelay.MoveabledAxis.GetAxisDataFromImgData(x);
                if (newPos > graphicTrigDelay.MoveabledAxis.Max)
                    newPos = graphicTrigDelay.MoveabledAxis.Max;
                else if (newPos < graphicTrigDelay.MoveabledAxis.Min)
                    newPos = graphicTrigDelay.MoveabledAxis.Min;
                graphicTrigDelay.MoveabledPos = newPos;
                // Update Oscilloscope Cursor
                trigDelayCursor.Position = graphicTrigDelay.MoveabledPos;

                // Update settings
                int newTrigDelayValue = (int)(graphicTrigDelay.MoveabledPos / (graphicTrigDelay.MoveabledAxis.Max - graphicTrigDelay.MoveabledAxis.Min) * (curveHAxis[0].Max - curveHAxis[0].Min));
                oscilloscopeSettings["TrigDelay"].Value = newTrigDelayValue;

                UpdateCurves();
                UpdateCursorsData();
            }
            else if (xCursorSelected)
            {
                newPos = graphicXCursor.MoveabledAxis.GetAxisDataFromImgData(x);
                if (newPos > graphicXCursor.MoveabledAxis.Max)
                    newPos = graphicXCursor.MoveabledAxis.Max;
                else if (newPos < graphicXCursor.MoveabledAxis.Min)
                    newPos = graphicXCursor.MoveabledAxis.Min;
                graphicXCursor.MoveabledPos = newPos;
                // Update oscilloscope cursor
                xCursor.Position = graphicXCursor.MoveabledPos;
                // Update settings
                float newXValue = graphicXCursor.MoveabledPos / (graphicXCursor.MoveabledAxis.Max - graphicXCursor.MoveabledAxis.Min) + graphicXCursor.MoveabledAxis.Min;
                oscilloscopeSettings.Ch1PositionX = newXValue;

                UpdateCurves();
                UpdateCursorsData();
            }
            else if (xM1CursorSelected)
            {
                newPos = graphicXM1Cursor.MoveabledAxis.GetAxisDataFromImgData(x);
                if (newPos > graphicXM1Cursor.MoveabledAxis.Max)
                    newPos = graphicXM1Cursor.MoveabledAxis.Max;
                else if (newPos < graphicXM1Cursor.MoveabledAxis.Min)
                    newPos = graphicXM1Cursor.MoveabledAxis.Min;
                graphicXM1Cursor.MoveabledPos = newPos;
                // Update oscilloscope cursor
                xM1Cursor.Position = graphicXM1Cursor.MoveabledPos;
                // Update settings
                float newXValue = graphicXM1Cursor.MoveabledPos / (graphicXM1Cursor.MoveabledAxis.Max - graphicXM1Cursor.MoveabledAxis.Min) + graphicXM1Cursor.MoveabledAxis.Min;
                oscilloscopeSettings.Ch1M1PositionX = newXValue;

                UpdateCurves();
                UpdateCursorsData();
            }
            else if (xM2CursorSelected)
            {
                newPos = graphicXM2Cursor.MoveabledAxis.GetAxisDataFromImgData(x);
                if (newPos > graphicXM2Cursor.MoveabledAxis.Max)
                    newPos = graphicXM2Cursor.MoveabledAxis.Max;
                else if (newPos < graphicXM2Cursor.MoveabledAxis.Min)
                    newPos = graphicXM2Cursor.MoveabledAxis.Min;
                graphicXM2Cursor.MoveabledPos = newPos;
                // Update oscilloscope cursor
                xM2Cursor.Position = graphicXM2Cursor.MoveabledPos;
                // Update settings
                float newXValue = graphicXM2Cursor.MoveabledPos / (graphicXM2Cursor.MoveabledAxis.Max - graphicXM2Cursor.MoveabledAxis.Min) + graphicXM2Cursor.MoveabledAxis.Min;
                oscilloscopeSettings.Ch1M2PositionX = newXValue;

                UpdateCurves();
                UpdateCursorsData();
            }
            // Repaints even when no cursor is selected, so every mouse move over the panel
            // triggers a repaint.
            Refresh();
        }

        #endregion Cursors Event Managment
        #endregion Methods
    }
}

/*
 * Extends the oscilloscope graph panel with a scaling indicator for each of two channels. Whenever
 * channel data is updated or the panel is translated, SetOverscaleStatus checks each channel's
 * plotted curve against clipping limits derived from the current instrument's scale setting. It
 * then sets each channel's label text from resource keys and colours the label red for overscale
 * or lime otherwise. With no current instrument, or with a channel's input switched off, that
 * channel counts as not overscaled.
 */
using RaltaLia.Instrument.IxbeRa;
using RaltaLia.Settings;
using RaltaLia.Windows.Forms;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RaltaLia.DalriVik.IxbeRaVI
{
    public class OscilloscopeVIGraphicPanel : OscilloscopeGraphicPanel
    {

        #region Constructors

        public OscilloscopeVIGraphicPanel()
            : base()
        {
            InitializeComponent();
            InitializeSatDisplay();
        }

        #endregion Constructors

        #region Methods

        private void InitializeSatDisplay()
        {
            this.chEDescLabel.Visible = false;
        }

        protected bool IsChannelDataOverscaled(int channel)
        {
            bool isOverscaled = false;
            Instrument.IxbeRa.OscilloscopeSettings oscilloscopeSettings;
            if (RaltaLia.Instrument.Instrument.Current != null)
            {
                oscilloscopeSettings = RaltaLia.Instrument.Instrument.Current.GetSetting<Instrument.IxbeRa.OscilloscopeSettings>();
            }
            else
            {
                return false;
            }

            // Setting names use the 1-based channel number, so channel 0 reads Ch1Input and
            // Ch1ScaleValue.
            OnOff inputState = (OnOff)oscilloscopeSettings["Ch" + (channel + 1).ToString() + "Input"].Value;
            if (inputState == OnOff.Off)
            {
                return false;
            }

            float scaleValue = (float)oscilloscopeSettings["Ch" + (channel + 1).ToString() + "ScaleValue"].Value;
            // The full range spans 8 scale units in 256 steps, and the top limit is one step below
            // +4 scale. For example, a scale of 1 gives limits of 3.96875 and -4.
            float upperLimit = 4f * scaleValue - ((8f * scaleValue) / 256f);
            float lowerLimit = -4f * scaleValue;
            int samplesAtLimit = 0;
            for (int i = 0; i < this.curveCh[channel][0].Data.Count; i++)
            {
                PointF point = this.curveCh[channel][0].Data[i];
                // Exact float equality is used, so only samples lying precisely on a limit are
                // counted.
                if ((point.Y == upperLimit) || (point.Y == lowerLimit))
                {
                    samplesAtLimit++;
                }
            }
            // More than 6 percent of samples at a limit marks the channel overscaled, so 61 of
            // 1000 points (6.1 percent) trips it. An empty curve gives 0/0 = NaN, which makes the
            // comparison false.
            if ((((float)samplesAtLimit) / this.curveCh[channel][0].Data.Count) * 100f > 6f)
            {
                isOverscaled = true;
            }
            return isOverscaled;
        }

        private void SetOverscaleStatus()
        {
            Type resType = typeof(Resources.Translation.Strings);
            string[] components = new string[] { "", " " };

            string[] keys;
            if (this.IsChannelDataOverscaled(0))
            {
                keys = new string[] { "ScalingCh1", "Overscale" };
                this.SetLabelColorThreadSafe(this.ch1ScalingLabel, System.Drawing.Color.Red);
            }
            else
            {
                keys = new string[] { "ScalingCh1", "ScalingOK" };
                this.SetLabelColorThreadSafe(this.ch1ScalingLabel, System.Drawing.Color.Lime);
            }
            LVThreadSafe.SetPropertyFromResKey(this.ch1ScalingLabel, resType, keys, components, "Text", null);

            if (this.IsChannelDataOverscaled(1))
            {
                keys = new string[] { "ScalingCh2", "Overscale" };
                this.SetLabelColorThreadSafe(this.ch2ScalingLabel, System.Drawing.Color.Red);
            }
            else
            {
                keys = new string[] { "ScalingCh2", "ScalingOK" };
                this.SetLabelColorThreadSafe(this.ch2ScalingLabel, System.Drawing.Color.Lime);
            }

            LVThreadSafe.SetPropertyFromResKey(this.ch2ScalingLabel, resType, keys, components, "Text", null);
        }
        public override void Translate()
        {
            base.Translate();
            // Both refresh paths re-evaluate the indicators, so the labels follow both the current
            // language and the latest data.
            this.SetOverscaleStatus();
        }

        protected override void UpdateChannelData()
        {
            base.UpdateChannelData();
            this.SetOverscaleStatus();
        }
        #endregion Methods

        #region Private Methods

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Text = "OscilloscopeVIGraphicPanel";
        }

        #endregion

        #endregion Private Methods

    }
}

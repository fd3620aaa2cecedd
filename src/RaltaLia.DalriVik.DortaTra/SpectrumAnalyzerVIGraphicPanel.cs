/*
 * Extends the spectrum graphic panel to keep the analyzed band inside 0 to 20 MHz. The band runs
 * from the central frequency minus five times the span value to the central frequency plus five
 * times the span value. When FreqSpan or CentralFreq changes, OnSettingsChanged pauses continuous
 * acquisition on the current DortaTraForm, runs the matching validation, clears averagingData and
 * resumes. If the band is out of range, the validation asks through a ValidationVIForm, unless the
 * matching message setting is off. It then either adjusts the other setting or restores the
 * previous value kept in _oldCentralFreq or _oldFreqSpan. Each write the panel makes to a setting
 * is wrapped with _needValidation set to false, so the change event it raises passes straight to
 * the base handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RaltaLia.Instrument;
using RaltaLia.Instrument.MidaTia;
using RaltaLia.Settings;
using Help = System.Windows.Forms.Help;

namespace RaltaLia.DalriVik.DortaTra
{
    public class SpectrumAnalyzerVIGraphicPanel : SpectrumAnalyzerGraphicPanel
    {
        private System.ComponentModel.IContainer components = null;
        private ValidationVIForm _validationForm;
        /// <summary>
        /// Last accepted central frequency and span. They are restored when the user cancels a
        /// dialog and are updated at the end of each validation.
        /// </summary>
        private long _oldCentralFreq = 5000000;
        private SpectrumAnalyzerSettings.FrequencySpans _oldFreqSpan = SpectrumAnalyzerSettings.FrequencySpans._20_kHz;
        /// <summary>
        /// False only while the panel writes a setting itself, so the change event raised by that
        /// write skips validation instead of recursing.
        /// </summary>
        private bool _needValidation = true;

        public SpectrumAnalyzerVIGraphicPanel()
        {
            // Required for Windows Form Designer support
            InitializeComponent();
        }

        private void CheckCentralFreqLimit()
        {
            SpectrumAnalyzerVISettings settings= 
                RaltaLia.Instrument.Instrument.Current.GetSetting<SpectrumAnalyzerVISettings>();

            // Clamps CentralFreq to 100000..19900000; for example, 25000000 becomes 19900000 and
            // 50000 becomes 100000.
            if (settings.CentralFreq > 19900000)
            {
                _needValidation = false;
                settings["CentralFreq"].Value = (long)19900000;
                _needValidation = true;
            }
            else if (settings.CentralFreq < 100000)
            {
                _needValidation = false;
                settings["CentralFreq"].Value = (long)100000;
                _needValidation = true;
            }

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnSettingsChanged(object sender, SettingEventArgs e)
        {
            // Settings other than these two go straight to the base handler, which runs after the
            // checks for every setting.
            switch (e.Setting.Name)
            {
                case "FreqSpan":
                    if (_needValidation)
                    {
                        // Assumes the current instrument form is a DortaTraForm; any other form
                        // throws here.
                        DortaTraForm spectrumAnalyzerVIForm = (DortaTraForm)RaltaLia.Instrument.Instrument.Current.Form;

                        // Continuous acquisition is paused while the setting is checked and
                        // possibly rewritten, and is restarted only if it was running before.
                        // Clearing averagingData keeps old averages out of the new band.
                        bool needActivateContRefresh = spectrumAnalyzerVIForm.ContinuousRefreshActivated;
                        if (needActivateContRefresh)
                        {
                            spectrumAnalyzerVIForm.StopAcq();
                        }

                        ValidateFreqSpan();

                        //reset average data
                        averagingData = null;

                        if (needActivateContRefresh)
                        {
                            spectrumAnalyzerVIForm.ReactivateContinuousRefresh();
                        }
                    }
                    break;
                case "CentralFreq":
                    // Same pause, validate, reset and resume sequence as for FreqSpan.
                    if (_needValidation)
                    {
                        DortaTraForm spectrumAnalyzerVIForm = (DortaTraForm)RaltaLia.Instrument.Instrument.Current.Form;

                        bool needActivateContRefresh = spectrumAnalyzerVIForm.ContinuousRefreshActivated;
                        if (needActivateContRefresh)
                        {
                            spectrumAnalyzerVIForm.StopAcq();
                        }

                        ValidateCentralFreq();

                        //reset average data
                        averagingData = null;

                        if (needActivateContRefresh)
                        {
                            spectrumAnalyzerVIForm.ReactivateContinuousRefresh();
                        }
                    }
                    break;
            }
            base.OnSettingsChanged(sender, e);
        }

        /// <summary>
        /// Validate the central frequency setting value 
        /// </summary>
        protected void ValidateCentralFreq()
        {
            // The clamp runs first, so the bound check below always sees a central frequency
            // within 100000..19900000.
            CheckCentralFreqLimit();

            SpectrumAnalyzerVISettings settings =
                RaltaLia.Instrument.Instrument.Current.GetSetting<SpectrumAnalyzerVISettings>();

            long freqSpan = (int)settings.FreqSpan;
            long maxSpanFreq, minSpanFreq;

            //If the limits are over 20 MHz or under 0 Hz
            if (IsSpanOutOfBounds(settings.CentralFreq, (int)freqSpan, out maxSpanFreq, out minSpanFreq))
            {
                // Example: a central frequency of 19900000 with span value 200000 puts the top
                // edge at 20900000, above 20e6, so this dialog is shown.
                _validationForm =
                    new ValidationVIForm(ValidationVIForm.MsgType.CentralFreqWithSpanOutOfBounds);

                //Get the ok message. If not OK then put the old value for the freq
                _validationForm.HasCancelButton = true;

                // With the message disabled, the dialog is skipped and the change is accepted as
                // if OK had been chosen.
                if (settings.ShowCentralFreqWithSpanOutOfBoundsMsg == false||
                    _validationForm.ShowDialog() == DialogResult.OK)
                {
                    // A negative bottom edge takes the lower-bound loop; otherwise the top edge is
                    // the one out of range.
                    if (minSpanFreq < 0)
                    {
                        // must decrease the span
                        SpectrumAnalyzerSettings.FrequencySpans newFreqSpan = settings.FreqSpan;
                        // Stepping down stops at _20_kHz, even if the band still does not fit
                        // there.
                        while (newFreqSpan != SpectrumAnalyzerSettings.FrequencySpans._20_kHz &&
                               IsSpanOutOfLowerBounds(settings.CentralFreq, (int)newFreqSpan))
                        {
                            newFreqSpan = GetPreviousSpan(newFreqSpan);
                        }
                        _needValidation = false;
                        settings["FreqSpan"].Value = newFreqSpan;
                        _needValidation = true;
                    }
                    else
                    {
                        // must decrease the span
                        SpectrumAnalyzerSettings.FrequencySpans newFreqSpan = settings.FreqSpan;
                        // With a central frequency of 19900000, the span steps down until 19900000
                        // + 5 * span is at most 20e6. A span value of 20000 gives exactly 20000000
                        // and ends the loop.
                        while (newFreqSpan != SpectrumAnalyzerSettings.FrequencySpans._20_kHz &&
                               IsSpanOutOfUpperBounds(settings.CentralFreq, (int)newFreqSpan))
                        {
                            newFreqSpan = GetPreviousSpan(newFreqSpan);
                        }
                        _needValidation = false;
                        settings["FreqSpan"].Value = newFreqSpan;
                        _needValidation = true;
                    }
                }
                else
                {
                    // Cancel restores the last accepted central frequency and keeps the span.
                    _needValidation = false;
                    settings["CentralFreq"].Value = _oldCentralFreq;
                    _needValidation = true;
                }
            }
           
            // Stored whether or not the band was out of range, so the next cancel returns to these
            // values.
            _oldFreqSpan = settings.FreqSpan;
            _oldCentralFreq = settings.CentralFreq;
        }

        /// <summary>
        /// Validate the freq span setting value 
        /// </summary>
        protected void ValidateFreqSpan()
        {
            SpectrumAnalyzerVISettings settings =
                RaltaLia.Instrument.Instrument.Current.GetSetting<SpectrumAnalyzerVISettings>();

            long freqSpan = (int)settings.FreqSpan;
            long maxSpanFreq, minSpanFreq;

            //If the limits are over 20 MHz or under 0 Hz
            if (IsSpanOutOfBounds(settings.CentralFreq, (int)freqSpan, out maxSpanFreq, out minSpanFreq))
            {
                _validationForm =
                    new ValidationVIForm(ValidationVIForm.MsgType.FreqSpanOutOfBounds);
   
                //Get the ok message. If not OK then put the old value for the frequency span
                _validationForm.HasCancelButton = true;
                if (settings.ShowFreqSpanOutOfBoundsMsg == false ||
                    _validationForm.ShowDialog() == DialogResult.OK)
                {
                    // Accepting moves the centre rather than the span. A low overflow puts the
                    // bottom edge at 0 (span value 200000 gives centre 1000000), and a high one
                    // puts the top edge at 20e6 (centre 19000000).
                    if (minSpanFreq < 0)
                    {
                        _needValidation = false;
                        settings["CentralFreq"].Value = 5 * freqSpan;
                        _needValidation = true;

                    }
                    else
                    {
                        _needValidation = false;
                        settings["CentralFreq"].Value = 20000000 - 5 * freqSpan;
                        _needValidation = true;
                    }
                }
                else
                {
                    // Cancel restores the previous span and leaves the centre as it was.
                    _needValidation = false;
                    settings["FreqSpan"].Value = _oldFreqSpan;
                    _needValidation = true;
                }
            }
            _oldFreqSpan = settings.FreqSpan;
            _oldCentralFreq = settings.CentralFreq;
        }


        private static bool IsSpanOutOfLowerBounds(long centralFreq, int freqSpan)
        {
            long lowerBoundary = 0;
            // Half the band width is freqSpan * 10 / 2, which is five times the span value. An
            // edge exactly at 0 counts as in range.
            if (centralFreq - freqSpan*10/2 < lowerBoundary)
                 return true;

            return false;
        }

        private bool IsSpanOutOfUpperBounds(long centralFreq, int freqSpan)
        {
            long upperBoundary = (long)20e6;
            // True only when the top edge goes past 20e6; an edge exactly at 20e6 counts as in
            // range.
            if (centralFreq + freqSpan*10/2 > upperBoundary)
                 return true;

            return false;
        }

        /// <summary>
        /// Check if the span value calculated with the central frequency and
        /// the frequency span is between the frequency limits of
        /// the spectrum analyser.
        /// </summary>
        /// <param name="centralFreq"></param>
        /// <param name="freqSpan"></param>
        /// <param name="maxSpanFreq"></param>
        /// <param name="minSpanFreq"></param>
        /// <returns></returns>
        private static bool IsSpanOutOfBounds(long centralFreq, int freqSpan, out long maxSpanFreq, out long minSpanFreq)
        {
            long lowerBoundary = 0;
            long upperBoundary = (long)20e6;

            // Both edges are computed in long and always returned through the out parameters. The
            // upper bound is tested first, and either bound out of range returns true.
            maxSpanFreq = centralFreq + (long)freqSpan*10/2;
            minSpanFreq = centralFreq - (long)freqSpan * 10 / 2;

            if (maxSpanFreq > upperBoundary)
                return true;
            
            return minSpanFreq < lowerBoundary;
        }

        /// <summary>
        /// Returns the value listed just before fs in Enum.GetValues order. For the first value it
        /// returns _20_kHz, and for a value not found it returns the last one.
        /// </summary>
        private SpectrumAnalyzerSettings.FrequencySpans GetPreviousSpan(SpectrumAnalyzerSettings.FrequencySpans fs)
        {
            //20000 = first one of frequency span enum
            SpectrumAnalyzerSettings.FrequencySpans previousSpan = 
                SpectrumAnalyzerSettings.FrequencySpans._20_kHz;

            // Enum.GetValues returns members sorted by underlying value, so the member found just
            // before fs has the next smaller span value.
            foreach (SpectrumAnalyzerSettings.FrequencySpans span in 
                Enum.GetValues(typeof(SpectrumAnalyzerSettings.FrequencySpans)))
            {
                if (span == fs)
                    break;

                previousSpan = span;
            }

            return previousSpan;
        }
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose; the base is disposed
            // in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            if (this.dataPanel.CreateGraphics().DpiX == 96)
            {
                this.MinimumSize = new System.Drawing.Size(720, 700);
            }
            else
            {
                this.MinimumSize = new System.Drawing.Size(750, 730);
            }
            this.Text = "SpectrumAnalyzerVIGraphicPanel";
        }
        #endregion
    }
}

/*
 * Shows one of two frequency warnings with OK, an optional Cancel, and a box that stops the
 * warning from appearing again. The MsgType given to the constructor picks the message text. It
 * also picks which flag of the current instrument's SpectrumAnalyzerVISettings receives the box's
 * inverted state when OK is clicked.
 */
namespace RaltaLia.DalriVik.DortaTra
{
    using RaltaLia.DalriVik.DortaTra.Resources.Translation;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Message form of the frequency checks, with a "do not show again" box.
    /// </summary>
    public partial class ValidationVIForm : RaltaLia.App.LocalizableForm
    {
        public enum MsgType
        {
            /// <summary>
            /// The central frequency with the span reaches past 0 Hz or 20 MHz.
            /// </summary>
            CentralFreqWithSpanOutOfBounds,

            /// <summary>
            /// The span around the central frequency reaches past 0 Hz or 20 MHz.
            /// </summary>
            FreqSpanOutOfBounds
        }

        protected MsgType messageType;

        /// <summary>
        /// Centers the visible buttons on the form width with an 8 px gap. With Width 300 and two
        /// 75 px buttons, OK lands at x 71 and Cancel at 154. Alone, OK sits at 150 - 37 = 113.
        /// </summary>
        public bool HasCancelButton
        {
            get { return cancelButton.Visible; }
            set
            {
                if (value)
                {
                    cancelButton.Visible = true;
                    okButton.Location = new System.Drawing.Point(this.Width / 2 - (okButton.Width + cancelButton.Width + 8) / 2, okButton.Location.Y);
                    cancelButton.Location = new System.Drawing.Point(this.Width / 2 - (okButton.Width + cancelButton.Width + 8) / 2 + okButton.Width + 8, okButton.Location.Y);
                }
                else
                {
                    cancelButton.Visible = false;
                    okButton.Location = new System.Drawing.Point(this.Width / 2 - okButton.Width / 2, okButton.Location.Y);
                }
            }
        }

        public ValidationVIForm(MsgType msgType)
        {
            InitializeComponent();

            this.messageType = msgType;
            this.Text = Strings.CaptionIncompatibleFrequency;
            if (messageType == MsgType.CentralFreqWithSpanOutOfBounds)
                this.msgLabel.Text = Strings.MessageCentralFreqOutOfRange;
            else
                this.msgLabel.Text = Strings.MessageFreqSpanOutOfBounds;
        }

        /// <summary>
        /// Cancel has no handler, so only OK stores the choice; a checked box sets the matching
        /// Show flag to false.
        /// </summary>
        private void OnBtnOkClick(object sender, EventArgs e)
        {
            SpectrumAnalyzerVISettings settings = RaltaLia.Instrument.Instrument.Current.GetSetting<SpectrumAnalyzerVISettings>();

            switch (this.messageType)
            {
                case MsgType.CentralFreqWithSpanOutOfBounds:
                    settings.ShowCentralFreqWithSpanOutOfBoundsMsg = !this.notAgainCheckBox.Checked;
                    break;
                case MsgType.FreqSpanOutOfBounds:
                    settings.ShowFreqSpanOutOfBoundsMsg = !this.notAgainCheckBox.Checked;
                    break;
            }
        }
    }
}

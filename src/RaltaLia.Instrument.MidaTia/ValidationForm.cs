namespace RaltaLia.Instrument.MidaTia
{
    using RaltaLia.Instrument.MidaTia.Resources.Translation;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Simple message Form
    /// </summary>
    public partial class ValidationForm : RaltaLia.App.LocalizableForm
    {
        /// <summary>
        /// This enum defines the type of message to display.
        /// </summary>
        public enum MsgType
        {
            /// <summary>
            /// The maximum input cannot be displayed on the instrument in the current configuration.
            /// </summary>
            MaximumInput,

            /// <summary>
            /// The scale cannot be displayed on the instrument in the current configuration.
            /// </summary>
            Scale,

            /// <summary>
            /// The span cannot be displayed on the instrument in the current configuration.
            /// </summary>
            Span
        }

        /// <summary>
        /// This attribute defines the current type of message to display.
        /// </summary>
        protected MsgType messageType;


        /// <summary>
        /// Gets or sets a value that indicates whether the Cancel button is displayed.
        /// </summary>
        public bool HasCancelButton
        {
            get { return cancelButton.Visible; }
            set
            {
                // Positions use the form's current Width, so a later resize leaves the buttons
                // where they were.
                if (value)
                {
                    cancelButton.Visible = true;
                    // Centers the OK and Cancel pair with an 8-pixel gap, using integer division.
                    // With a form 300 wide and both buttons 75 wide: (75 + 75 + 8) / 2 = 79, so OK
                    // sits at 150 - 79 = 71 and Cancel at 71 + 75 + 8 = 154.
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

        /// <summary>
        /// Creates a new validation message form.
        /// </summary>
        /// <param name="msgType">The type of message to display.</param>
        public ValidationForm(MsgType msgType)
        {
            // Must run first, because the switch below writes to msgLabel.
            InitializeComponent();

            this.messageType = msgType;
            switch (messageType)
            {
                case MsgType.MaximumInput:
                    this.Text = Strings.MaxInputScaleOOR;
                    this.msgLabel.Text = Strings.CannotDisplayAdjustScale;
                    break;

                case MsgType.Scale:
                    this.Text = Strings.MaxInputScaleOOR;
                    this.msgLabel.Text = Strings.CannotDisplayAdjustMaxInput;
                    break;

                case MsgType.Span:
                    this.Text = Strings.MaxSpanExceeded;
                    this.msgLabel.Text = Strings.CannotDisplayScale;
                    break;

                // Values outside the enum get the maximum-input texts.
                default:
                    this.Text = Strings.MaxInputScaleOOR;
                    this.msgLabel.Text = Strings.CannotDisplayAdjustScale;
                    break;
            }
        }

        /// <summary>
        /// Handles the OkClick event of the okButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnBtnOkClick(object sender, EventArgs e)
        {
            SpectrumAnalyzerSettings settings = Instrument.Current.GetSetting<SpectrumAnalyzerSettings>();

            // Any other message type saves no setting.
            switch (this.messageType)
            {
                // Maximum input and scale share one flag, so ticking the box on either hides both.
                // Leaving it unticked writes true and turns the warnings back on.
                case MsgType.MaximumInput:
                case MsgType.Scale:
                    settings.ShowValidationMsg = !this.notAgainCheckBox.Checked;
                    break;
                case MsgType.Span:
                    settings.ShowSpanMsg = !this.notAgainCheckBox.Checked;
                    break; 
            }       
        }
    }
}

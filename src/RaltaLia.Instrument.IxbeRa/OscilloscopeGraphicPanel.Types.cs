using System;
using System.Drawing;
using System.Windows.Forms;
using RaltaLia.App;

namespace RaltaLia.Instrument.IxbeRa
{
    /// <summary>
    /// Displays a graphic panel describing the curves of an oscilloscope.
    /// </summary>
    public partial class OscilloscopeGraphicPanel : Document
    {
        /// <summary>
        /// Kind of curve handled by oscilloscope device. 
        /// </summary>
        public enum Curve
        {
            /// <summary>
            /// ch1_key
            /// </summary>
            Ch1 = 0,
            /// <summary>
            /// ch2_key
            /// </summary>
            Ch2 = 1,
            /// <summary>
            /// ext_key
            /// </summary>
            Ext = 2,
            /// <summary>
            /// X-Y_key
            /// </summary>
            XY = 3
        };

        /// <summary>
        /// Set a new color for oscilloscope panel.
        /// </summary>
        private delegate void SetColorCallback(Label label, Color color);

        /// <summary>
        /// Set a new text for oscilloscope panel.
        /// </summary>
        private delegate void SetTextCallback(Label label, String text);
    }
}

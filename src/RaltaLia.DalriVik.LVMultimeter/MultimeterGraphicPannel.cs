/*
 * Shows one multimeter reading in a dockable window as a large value label followed by a units
 * label, over a graphic panel. UpdateValue reads the current instrument's MultimeterSetting and
 * takes a full-scale value from the selected input and range. From that value it picks the number
 * of decimals and a unit prefix, then writes either the formatted reading or an overload text.
 * RefreshThreadSafe lets any thread ask for a repaint by moving the call onto the UI thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using RaltaLia.Windows.Forms;
using RaltaLia.Instrument;

namespace RaltaLia.DalriVik.LVMultimeter
{
    public partial class MultimeterGraphicPannel : DockContent2
    {
        private delegate void RefreshCallback();

        public MultimeterGraphicPannel()
        {
            // Double buffering and painting everything in WM_PAINT cut flicker, and ResizeRedraw
            // repaints the whole window when it is resized.
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            if (DesignMode)
                return;
            // Shows a zero reading so the decimals and unit match the current settings on first
            // display. This is skipped at design time.
            UpdateValue(0, false, false);
            base.OnLoad(e);
        }

        public LVGraphicPanel GraphicPanel
        {
            get
            {
                return this.graphicPanel;
            }
            set
            {
                this.graphicPanel = value;
            }
        }

        public void RefreshThreadSafe()
        {
            try
            {
                // Off the UI thread, the same method is queued with BeginInvoke and the call
                // returns without waiting. Any exception is ignored.
                if (this.InvokeRequired)
                {
                    RefreshCallback d = new RefreshCallback(this.RefreshThreadSafe);
                    this.BeginInvoke(d);
                }
                else
                    this.Refresh();
            }
            catch (Exception)
            { }
        }

        public void UpdateValue(float value, bool isOverLoaded, bool isUnderLoaded)
        {
            MultimeterSetting s = Instrument.Instrument.Current
                .GetSetting<MultimeterSetting>();
            // If Input matches none of the cases, maxValue stays 0, no divisor succeeds, and scale
            // ends at 0, which selects the milli branch with format N1.
            float maxValue = 0;
            string unit = "";
            switch (s.Input)
            {
                case MultimeterSetting.MultimeterInputType.Voltmeter:
                    maxValue = (int)s.DefineMaxAmplitudeEquivalence(s.VoltRange);
                    unit = Resources.Translation.Strings.Units_Volt;
                    break;
                case MultimeterSetting.MultimeterInputType.Amperemeter:
                    maxValue = (int)s.DefineMaxAmplitudeAmperemeterRangeValue(s.AmpRange);
                    unit = Resources.Translation.Strings.Units_Ampere;
                    break;
                case MultimeterSetting.MultimeterInputType.Ohmmeter:
                    maxValue = (int)s.OhmRange;
                    unit = Resources.Translation.Strings.Units_Ohm;
                    break;
            }
            String format = "N1";
            int scale;
            // Tries 1e9, 1e6, 1e3 and 1 and stops at the first one whose quotient is at least 1.
            // Example: maxValue 3000 gives tmp 3 at scale 1000, format N3 and no prefix. maxValue
            // 30 gives tmp 30 at scale 1, format N2 and the milli prefix.
            for (scale = 1000000000; scale >= 1; scale /= 1000)
            {
                float tmp = maxValue / scale;
                if (tmp >= 1)
                {
                    int length = tmp.ToString().Length;
                    format = "N" + (4 - length); // 4 because 3.000
                    break;
                }
            }
            // Overload wins over everything else and returns before any scaling. It also clears
            // the unit text.
            if (isOverLoaded)
            {
                this.valueLabel.ForeColor = Color.Red;
                this.valueLabel.Text = Resources.Translation.Strings.Overload;
                this.unitsLabel.Text = "";
                return;
            }
            if (isUnderLoaded)
            {
                // For the ohmmeter an underload returns without touching the labels, so the
                // previous text stays on screen.
                if (s.Input != MultimeterSetting.MultimeterInputType.Ohmmeter)
                {
                    this.valueLabel.ForeColor = Color.Yellow;
                    this.valueLabel.Text = "-" + Resources.Translation.Strings.Overload;
                    this.unitsLabel.Text = "";
                }
                return;
            }

            this.valueLabel.ForeColor = Color.Lime;
            string scalestring;
            // Maps the chosen scale to a prefix. 1e9 gives mega with the value divided by 1e6, and
            // 1e6 gives kilo with the value divided by 1e3. 1e3 gives no prefix, and 1 or 0 gives
            // milli with the value multiplied by 1000.
            if (scale == 1000000000)
            {
                scalestring = Resources.Translation.Strings.Scale_Mega;
                value = value / 1000000f;
            }
            else if (scale == 1000000)
            {
                scalestring = Resources.Translation.Strings.Scale_Kilo;
                value = value / 1000f;
            }
            else if (scale == 1000)
            {
                scalestring = " ";
            }
            else
            {
                scalestring = Resources.Translation.Strings.Scale_Milli;
                value = value * 1000;
            }

            // The decimals come from the range, not from the reading itself.
            this.valueLabel.Text = value.ToString(format);
            this.unitsLabel.Text = scalestring + unit;
        }
    }
}

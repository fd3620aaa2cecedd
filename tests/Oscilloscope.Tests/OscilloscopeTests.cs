using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using RaltaLia.Acq;
using RaltaLia.DalriVik.IxbeRaVI;
using RaltaLia.Instrument.IxbeRa;
using RaltaLia.Settings;
using RaltaLia.Windows.Forms;
using Xunit;

namespace Oscilloscope.Tests
{
    /// <summary>
    /// Exposes the panel's protected curves, axes and cursors to the tests. The load handler is
    /// called here because the panel is never placed on a shown form.
    /// </summary>
    public class ScopePanel : OscilloscopeVIGraphicPanel
    {
        public ScopePanel()
        {
            OnLoadPanel(this, EventArgs.Empty);
        }

        public LVGraphicPointCurve Curve(int channel) => curveCh[channel][0];
        public LVGraphicLinAxis VAxis(int channel) => curveVAxis[channel];
        public LVGraphicLinAxis HAxis => curveHAxis[0];
        public LVGraphicLinAxis GridV => graphicVAxis;
        public LVGraphicLinAxis GridH => graphicHAxis;
        public LVGraphicLinTriangleCursor XMarkerM2 => graphicXM2Cursor;
        public LVGraphicPointCurve XYCurveM2 => curveM2XY[0];
    }

    public class OscilloscopeCalculusTests
    {
        [Fact]
        public void SineOf1kHzAnd1VoltPeakGivesItsRmsAverageAndFrequency()
        {
            // 1000 samples at 100 kHz: ten periods of a 1 kHz, 1 V peak sine.
            float[] sine = Enumerable.Range(0, 1000).Select(i => (float)Math.Sin(2 * Math.PI * 1000 * i * 1e-5 + 0.3)).ToArray();

            // A 1e-5 s sample interval is the 100 kHz rate. A 1 V peak sine has mean 0 and rms
            // 1/sqrt(2) ≈ 0.707, and the frequency may be off by at most 0.5 %.
            bool found = new OscilloscopeCalculus().CalculACDCF(sine.Length, sine, 1e-5, out double dc, out double rms, out double freq);

            Assert.True(found);
            Assert.Equal(0.0, dc, 2);
            Assert.Equal(Math.Sqrt(0.5), rms, 2);
            Assert.InRange(freq, 995, 1005);
        }
    }

    public class OscilloscopePanelTests
    {
        private static OscilloscopeSettings StartStandalone()
        {
            // Only the constructor's side effect is used: the settings are then read through
            // Instrument.Current.
            new OscilloscopeVI(null, "", "", "en", "0", "1");
            return RaltaLia.Instrument.Instrument.Current.GetSetting<OscilloscopeSettings>();
        }

        /// <summary>
        /// Pixel positions may differ by one through rounding.
        /// </summary>
        private static void Near(int expected, int actual) => Assert.InRange(actual, expected - 1, expected + 1);

        /// <summary>
        /// 100 samples per period gives ten periods in 1000 samples. Both channels are in phase.
        /// </summary>
        private static List<float[]> Sines(float peak1, float peak2) => new List<float[]>
        {
            Enumerable.Range(0, 1000).Select(i => peak1 * (float)Math.Sin(i * 2 * Math.PI / 100)).ToArray(),
            Enumerable.Range(0, 1000).Select(i => peak2 * (float)Math.Sin(i * 2 * Math.PI / 100)).ToArray(),
        };

        [Fact]
        public void TraceLandsWhereItsScaleAndPositionPutIt()
        {
            OscilloscopeSettings settings = StartStandalone();
            var panel = new ScopePanel();
            settings["Ch1Scale"].Value = OscilloscopeSettings.Scale._500_mV;
            settings["Ch1Position"].Value = 0.25f;
            settings["Ch2Scale"].Value = OscilloscopeSettings.Scale._2_V;
            settings["Ch2Invert"].Value = OnOff.On;

            List<float[]> data = Sines(1f, 3f);
            panel.UpdateData(data);

            // At i = 25 both sines peak: Ch1 sits at 2 + 1 / 0.5 = division 4, and Ch2 at 4 - 3 /
            // 2 = division 2.5.
            foreach (int i in new[] { 0, 25, 75, 130, 499 })
            {
                // Ch1: 0.5 V/div with its zero at division 2 of 8; Ch2: 2 V/div, centred, inverted.
                Near(panel.GridV.GetImgDataFromAxisData(2 + data[0][i] / 0.5f), panel.VAxis(0).GetImgDataFromAxisData(panel.Curve(0).GetYAtXPosition(i)));
                Near(panel.GridV.GetImgDataFromAxisData(4 - data[1][i] / 2f), panel.VAxis(1).GetImgDataFromAxisData(panel.Curve(1).GetYAtXPosition(i)));
                // 50 samples per division from the left edge (not triggered: the window starts at sample 0).
                Near(panel.GridH.GetImgDataFromAxisData(i / 50f), panel.HAxis.GetImgDataFromAxisData(i));
            }
        }

        [Fact]
        public void AutoscaleTakesTheSmallestAllowedScaleThatHoldsTheSignal()
        {
            OscilloscopeSettings settings = StartStandalone();
            var panel = new ScopePanel();
            panel.UpdateData(Sines(1f, 0.15f));

            panel.DoAutoScale();

            // 1 V peak: 0.2 V/div gives 0.8 V above the centre, 0.5 V/div gives 2 V.
            Assert.Equal(OscilloscopeSettings.Scale._500_mV, settings.Ch1Scale);
            // 0.15 V peak: 50 mV/div (4 x 50 mV = 0.2 V) is the smallest scale the instrument allows.
            Assert.Equal(OscilloscopeSettings.Scale._50_mV, settings.Ch2Scale);

            // With only 50 mV and 1 V allowed, the 1 V peak (0.5 V/div would fit) needs 1 V/div.
            settings["Ch1Scale"].AllowedEnumValues = new object[] { OscilloscopeSettings.Scale._50_mV, OscilloscopeSettings.Scale._1_V };
            // The narrowed allowed list takes effect on the next autoscale, with no other step.
            panel.DoAutoScale();
            Assert.Equal(OscilloscopeSettings.Scale._1_V, settings.Ch1Scale);
        }

        [Fact]
        public void Memory2XMarkerAndXYCurveFollowTheMemory2Channel1Colour()
        {
            StartStandalone();
            var colors = RaltaLia.Instrument.Instrument.Current.GetSetting<OscilloscopeColorSettings>();
            var panel = new ScopePanel();

            // Mem1Ch2Color is set too, so a marker that followed the wrong memory channel would
            // turn Lime instead of Red.
            colors["Mem2Ch1Color"].Value = Color.Red;
            colors["Mem1Ch2Color"].Value = Color.Lime;

            // No refresh is called: the colour reaches the items through the setting alone.
            Assert.Equal(Color.Red, panel.XMarkerM2.ItemColor);
            Assert.Equal(Color.Red, panel.XYCurveM2.ItemColor);
        }
    }

    public class OscilloscopeVIAcqDataTests
    {
        [Fact]
        public void A2000PointRecordGivesEachChannelItsOwnBlockAndClonesWhole()
        {
            // Channel 1, 2 and 3 blocks of 2000 floats each, holding 1, 2 and 3.
            var data = new OscilloscopeVIAcqData(LVAcqDataType.LVPreTrig, 2000 * 12);
            // Integer division gives 1 for samples 0-1999, 2 for 2000-3999 and 3 for the rest.
            // 2000 × 12 bytes is three channels × 2000 floats × 4 bytes.
            data.Data = Enumerable.Range(0, 6000).SelectMany(i => BitConverter.GetBytes((float)(i / 2000 + 1))).ToArray();

            Assert.All(data.getDataCh1(), v => Assert.Equal(1f, v));
            Assert.All(data.getDataCh2(), v => Assert.Equal(2f, v));

            var copy = (OscilloscopeVIAcqData)data.Clone();
            Assert.Equal(LVAcqDataType.LVPreTrig, copy.DataType);
            // Assert.Equal compares the arrays element by element.
            Assert.Equal(data.Data, copy.Data);
        }
    }
}

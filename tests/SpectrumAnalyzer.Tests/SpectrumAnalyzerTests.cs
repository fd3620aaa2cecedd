/*
 * Drives the DortaTra spectrum analyzer window end to end. Each test opens a TestDortaTraForm,
 * either stand-alone or wired to the 1250-10 virtual controllers, and changes settings through the
 * indexer of the current instrument's SpectrumAnalyzerVISettings. It then feeds synthetic spectra
 * built by Spectrum or Flat and reads back the data panel's cursor text or a rendered bitmap.
 * Private handlers and methods are reached by reflection. xUnit builds a new class instance per
 * test, so each test gets its own form, and Dispose closes it, disconnects any generator and
 * restores RALTALIA_MODULE.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Threading;
using RaltaLia.Acq;
using RaltaLia.Acq.DORVEFEN_10;
using RaltaLia.DalriVik.DortaTra;
using RaltaLia.Instrument;
using RaltaLia.Instrument.MidaTia;
using Xunit;
using Zallevia.Generic._1250;
using Spans = RaltaLia.Instrument.MidaTia.SpectrumAnalyzerSettings.FrequencySpans;

namespace SpectrumAnalyzer.Tests
{
    /// <summary>
    /// Widens access only: it exposes the protected panel field and forwards to the protected
    /// refresh and print-page handlers, so tests can drive them without timers or a printer.
    /// </summary>
    public class TestDortaTraForm : DortaTraForm
    {
        public TestDortaTraForm() : base(IntPtr.Zero) { }

        public SpectrumAnalyzerGraphicPanel Panel => panel;

        public void Raise(RefreshEvents e) => RefreshEventRaised(e);

        public void Print(System.Drawing.Printing.PrintPageEventArgs e) => OnPrintPage(this, e);
    }

    // DortaTra as started with no arguments (stand-alone), or wired to the 1250-10 stand-in as the launcher wires it.
    public class SpectrumAnalyzerTests : IDisposable
    {
        /// <summary>
        /// Captured when the instance is built, before ConnectModule overwrites the variable;
        /// Dispose writes it back, and a null value removes the variable again.
        /// </summary>
        private readonly string savedModule = Environment.GetEnvironmentVariable("RALTALIA_MODULE");
        private readonly TestDortaTraForm form = new TestDortaTraForm();
        /// <summary>
        /// Set only by ConnectModule, that is by Open("0"), so it stays null in stand-alone tests;
        /// this is why Dispose uses a null-conditional call.
        /// </summary>
        private FD1250_10VirtualController generator;

        /// <summary>
        /// Runs once, before the first test instance, and changes the process environment for every
        /// later test; the directory is per user under the temp path and is created if missing.
        /// </summary>
        static SpectrumAnalyzerTests()
        {
            // An empty UserSettings.xml: the launcher never ran.
            string config = Path.Combine(Path.GetTempPath(), "SpectrumAnalyzer.Tests." + Environment.UserName, "config");
            Directory.CreateDirectory(config);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
        }

        /// <summary>
        /// Wires the module only when standAlone is "0", then shows the form and pumps pending
        /// messages before the test reads the panel.
        /// </summary>
        private void Open(string standAlone = "1")
        {
            // The DortaTra object itself is not kept; tests work only through the form handed to
            // it.
            new DortaTra(form, "", "", "en", "0", standAlone);
            if (standAlone == "0")
                ConnectModule();
            form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            // Undoes Open and ConnectModule in reverse order: form first, then generator, then the
            // environment variable.
            form.Close();
            generator?.Disconnect1250();
            Environment.SetEnvironmentVariable("RALTALIA_MODULE", savedModule);
        }

        // As the launcher does: the 1250-10 stand-in with the generator and the spectrum analyzer controllers.
        private void ConnectModule()
        {
            Environment.SetEnvironmentVariable("RALTALIA_MODULE", "1250-10");
            RaltaLia.App.Factory factory = RaltaLia.Instrument.Instrument.Current.Factory;
            // A single dispatcher is shared by both controllers created below.
            object dispatcher = factory.CreateInstance(typeof(FD1250_10Dispatcher));
            generator = (FD1250_10VirtualController)factory.CreateMultipleInstance("FunctionGeneratorVI", typeof(FD1250_10VirtualController), "FunctionGeneratorVI", dispatcher, LVAcqDataType.DA_DYNAMIC);
            generator.Connect();
            // Not stored here: A1250_10IsSetAcCoupledAtItsOwnSampleFrequency looks it up again
            // under the name SpectrumAnalyzerVI.
            factory.CreateMultipleInstance("SpectrumAnalyzerVI", typeof(FD1250_10VirtualController), "SpectrumAnalyzerVI", dispatcher, LVAcqDataType.DA_SPEC_ANALYZER);
            // Pushes every current setting out once both controllers exist.
            Settings.WriteAllSettings();
        }

        /// <summary>
        /// Looked up on each access, so it always follows Instrument.Current.
        /// </summary>
        private static SpectrumAnalyzerVISettings Settings => RaltaLia.Instrument.Instrument.Current.GetSetting<SpectrumAnalyzerVISettings>();

        // Baseline -65 dB every kHz over the 4.9-5.1 MHz window, with the given peaks (MHz -> dB).
        private static KeyValuePair<float, float>[] Spectrum(params (double f, float db)[] peaks)
        {
            // Range(4900, 201) yields k = 4900..5100 kHz, one point per kHz keyed k*1000 Hz. A
            // peak matches when f*1000 lies within 0.5 of k, which absorbs floating error; the
            // first match wins, otherwise the point gets -65 dB. Example: (4.99, -20) gives
            // 4990000 Hz at -20 dB.
            return Enumerable.Range(4900, 201).Select(k => new KeyValuePair<float, float>(k * 1000f,
                peaks.Where(p => Math.Abs(p.f * 1000 - k) < 0.5).Select(p => p.db).DefaultIfEmpty(-65f).First())).ToArray();
        }

        private static KeyValuePair<float, float>[] Flat(float db) => Spectrum().Select(p => new KeyValuePair<float, float>(p.Key, db)).ToArray();

        private void Click(string handler)
        {
            // Calls a private data-panel handler with a null sender; a misspelt name makes
            // GetMethod return null and the Invoke throw.
            typeof(SpectrumAnalyzerDataPanel).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form.Panel.DataPanel, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// The unit follows the window: MHz in the 4.9-5.1 MHz tests and kHz in the 0-200 kHz one.
        /// </summary>
        private float Cursor1Freq => float.Parse(form.Panel.DataPanel.TxtC1F, CultureInfo.InvariantCulture);

        [Fact]
        public void PeakSearchGoesToTheNextPeakAboveTheThresholdInEachDirection()
        {
            Open();
            Settings["Cursor"].Value = SpectrumAnalyzerSettings.Cursors.Vertical; // C1 at 30 % = 4.96 MHz
            form.Panel.UpdateData(Spectrum((4.93, -30f), (4.99, -20f), (5.02, -55f), (5.07, -25f)));
            // Peak threshold: 5.02 MHz at -55 dB lies under -50 dB and is passed over.
            Settings.AmplCursorPos = -50f;

            // From 4.96 MHz, the first peak to the right above the threshold is 4.99 MHz at -20
            // dB.
            Click("OnScrollC1PeakRightClick");
            Assert.Equal(4.99f, Cursor1Freq, 3);
            Assert.Equal("-20.0", form.Panel.DataPanel.TxtC1A);
            Click("OnScrollC1PeakRightClick"); // 5.02 MHz stays under the threshold
            Assert.Equal(5.07f, Cursor1Freq, 3);
            Click("OnScrollC1PeakRightClick"); // no peak further right: the cursor stays
            Assert.Equal(5.07f, Cursor1Freq, 3);
            Click("OnScrollC1PeakLeftClick");
            Assert.Equal(4.99f, Cursor1Freq, 3);
            Click("OnScrollC1PeakLeftClick");
            Assert.Equal(4.93f, Cursor1Freq, 3);

            // Second part: the cursor is taken back to 5.07 MHz, then the data is cut short, so
            // the cursor lies past the end of the new data.
            Click("OnScrollC1PeakRightClick");
            Click("OnScrollC1PeakRightClick");                                  // back to 5.07 MHz
            form.Panel.UpdateData(Spectrum((4.92, -40f)).Take(50).ToArray()); // data ends at 4.949 MHz
            // The left search still works from a cursor outside the shortened data and lands on
            // 4.92 MHz at -40 dB.
            Click("OnScrollC1PeakLeftClick");
            Assert.Equal(4.92f, Cursor1Freq, 3);
        }

        // Answers the next ValidationVIForm with OK or Cancel, ticking "do not show again".
        private static void AnswerDialog(bool ok)
        {
            // A WinForms timer ticks on the UI thread, so it keeps firing while the setting
            // assignment that follows blocks in the dialog's modal loop. It must therefore be
            // started before that assignment. It polls every 100 ms and stops itself once a dialog
            // is found.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.OfType<ValidationVIForm>().FirstOrDefault();
                // Dialog not open yet: try again on the next tick.
                if (dialog == null)
                    return;
                timer.Stop();
                ((CheckBox)dialog.Controls["notAgainCheckBox"]).Checked = true;
                // Button.OnClick is protected; invoking it runs the button's click handling as a
                // user click on OK or Cancel would.
                typeof(Button).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog.Controls[ok ? "okButton" : "cancelButton"], new object[] { EventArgs.Empty });
            };
            timer.Start();
        }

        [Fact]
        public void CentreFrequencyPast20MHzNarrowsTheSpanWhenTheDialogIsAccepted()
        {
            Open();
            // A span value is per division and the window is ten times it, centred on CentralFreq:
            // 1 MHz around 5 MHz gives 0-10 MHz, and around 18 MHz gives 13-23 MHz.
            Settings["FreqSpan"].Value = Spans._1_MHz;       // 0-10 MHz around 5 MHz: accepted
            AnswerDialog(true);
            Settings["CentralFreq"].Value = 18000000L;        // 13-23 MHz
            // Accepting keeps the new centre and narrows the span until the window stays under 20
            // MHz.
            Assert.Equal(Spans._200_kHz, Settings.FreqSpan);  // 17-19 MHz
            Assert.Equal(18000000L, Settings.CentralFreq);
            // The box ticked on an accepted dialog turns this prompt off for the rest of the test.
            Assert.False(Settings.ShowCentralFreqWithSpanOutOfBoundsMsg);

            Settings["CentralFreq"].Value = 25000000L;        // no dialog any more; the centre is held at 19.9 MHz
            Assert.Equal(19900000L, Settings.CentralFreq);
            // With the prompt off, the centre and the span are both reduced without asking: 19.9
            // MHz at 20 kHz per division gives 19.8-20.0 MHz.
            Assert.Equal(Spans._20_kHz, Settings.FreqSpan);
        }

        [Fact]
        public void SpanPast20MHzMovesTheCentreOrIsUndoneByCancel()
        {
            Open();
            Settings["CentralFreq"].Value = 18000000L;
            // Cancel this time, still with the box ticked.
            AnswerDialog(false);
            Settings["FreqSpan"].Value = Spans._1_MHz;        // 13-23 MHz, cancelled
            // Cancel leaves the span at 20 kHz per division, the value it held before the
            // assignment.
            Assert.Equal(Spans._20_kHz, Settings.FreqSpan);
            // Unlike an accepted dialog, a cancelled one leaves its prompt enabled even though the
            // box was ticked.
            Assert.True(Settings.ShowFreqSpanOutOfBoundsMsg);

            // Turned off by hand so that the following spans are corrected without a dialog.
            Settings.ShowFreqSpanOutOfBoundsMsg = false;
            Settings["FreqSpan"].Value = Spans._2_MHz;        // 8-28 MHz: moved to end at 20 MHz
            // 10 MHz ± 10 MHz is 0-20 MHz.
            Assert.Equal(10000000L, Settings.CentralFreq);
            // Narrowed first so that moving the centre to 4 MHz stays in bounds (3.9-4.1 MHz).
            Settings["FreqSpan"].Value = Spans._20_kHz;
            Settings["CentralFreq"].Value = 4000000L;
            Settings["FreqSpan"].Value = Spans._1_MHz;        // -1-9 MHz: moved to start at 0 Hz
            // 5 MHz ± 5 MHz is 0-10 MHz.
            Assert.Equal(5000000L, Settings.CentralFreq);
        }

        [Fact]
        public void SpectrumLandsAtItsFrequency()
        {
            Open();
            Settings["LogScale"].Value = SpectrumAnalyzerSettings.dBByDivision._10_dB; // -60..0 dB
            // A single -10 dB peak, the highest point of the trace.
            form.Panel.UpdateData(Spectrum((5.03, -10f)));

            RaltaLia.Windows.Forms.LVGraphicPanel plot = form.Panel.GraphicPanel;
            // The plot is printed into an off-screen bitmap of its own size, which is then scanned
            // for the lime trace.
            using (var bmp = new Bitmap(plot.Width, plot.Height))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                    plot.Print(g, Point.Empty, plot.Size);
                // The topmost row holding any lime pixel belongs to the -10 dB peak.
                int top = Enumerable.Range(0, bmp.Height).First(y => Enumerable.Range(0, bmp.Width).Any(x => bmp.GetPixel(x, y).ToArgb() == Color.Lime.ToArgb()));
                int peakX = Enumerable.Range(0, bmp.Width).First(x => bmp.GetPixel(x, top).ToArgb() == Color.Lime.ToArgb());
                // Assumes a 40 px margin on each side. 5.03 MHz sits (5.03 - 4.9) / 0.2 = 65 %
                // across the window, so for a 680 px plot the peak is at 40 + 0.65 * 600 = 430,
                // checked to within ±3 px.
                int expected = 40 + (int)((5.03 - 4.9) / 0.2 * (plot.Width - 80));
                Assert.InRange(peakX, expected - 3, expected + 3);
            }
        }

        [Fact]
        public void SingleRefreshShowsTheGeneratorPeakAtItsFrequency()
        {
            // Wired to the 1250-10 virtual controllers, so a refresh acquires the virtual
            // generator's output.
            Open("0");
            generator.Function = Function.Sine;
            generator.Amplitude = 0.1;
            generator.Frequency = 100000;
            generator.Enable = true;
            // At 20 kHz per division the window is 100 ± 100 kHz.
            Settings["CentralFreq"].Value = 100000L;                         // 0-200 kHz
            Settings["Cursor"].Value = SpectrumAnalyzerSettings.Cursors.Vertical; // C1 at 60 kHz
            Settings.AmplCursorPos = -40f;

            // One acquisition; its result arrives asynchronously.
            form.Raise(RefreshEvents.SingleRefreshEvent);
            // Polls up to 200 times at 50 ms, about 10 s in all, pumping messages until cursor 1's
            // amplitude text is no longer "-".
            for (int i = 0; i < 200 && form.Panel.DataPanel.TxtC1A == "-"; i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            // Searches right from 60 kHz for the first peak above -40 dB.
            Click("OnScrollC1PeakRightClick");
            Assert.Equal(100f, Cursor1Freq, 0);                               // kHz, within one 763 Hz bin
        }

        [Fact]
        public void AveragingRunsOnLinearAmplitudesInLogScale()
        {
            Open();
            Settings["Cursor"].Value = SpectrumAnalyzerSettings.Cursors.Vertical;
            // Two-sample averaging. -20 dB and -40 dB are 0.1 and 0.01 as amplitudes (20 log10),
            // so averaging the dB values themselves would have read -30 dB instead.
            Settings["Averaging"].Value = SpectrumAnalyzerSettings.Averagings._2_samples;
            form.Panel.UpdateData(Flat(-20f));
            form.Panel.UpdateData(Flat(-40f));
            Assert.Equal("-25.193", form.Panel.DataPanel.TxtC1A); // 20 log10((0.1 + 0.01) / 2)
        }

        [Fact]
        public void AStoredMemoryKeepsItsSpectrum()
        {
            Open();
            Settings["Cursor"].Value = SpectrumAnalyzerSettings.Cursors.Vertical;
            form.Panel.UpdateData(Flat(-20f));
            // Copies the -20 dB trace into Memory2; the later update must leave that copy alone.
            form.Panel.StoreMemory(Memories.Memory2);
            form.Panel.UpdateData(Flat(-40f));
            // Showing Memory2 as the bottom trace makes cursor 1 read the stored copy rather than
            // the latest -40 dB data.
            Settings["CurrentBottomData"].Value = SpectrumAnalyzerSettings.CurrentData.Memory2;
            Assert.Equal("-20.0", form.Panel.DataPanel.TxtC1A);
        }

        [Fact]
        public void LinearScaleReadsCursorsInMillivolts()
        {
            Open();
            Settings["Cursor"].Value = SpectrumAnalyzerSettings.Cursors.Horizontal;  // C1 at 25 %
            Settings["ScaleType"].Value = SpectrumAnalyzerSettings.ScaleTypes.Linear;
            Settings["MaxLinInput"].Value = 500f;                                      // 0-0.5 V, read in mV
            // 25 % of the 0-500 mV range: 0.25 * 500 = 125.0.
            Assert.Equal("125.0", form.Panel.DataPanel.TxtC1A);
        }

        [Fact]
        public void ALoadedMemoryTraceLiesOnTheFrequencyAxis()
        {
            Open();
            Settings["Cursor"].Value = SpectrumAnalyzerSettings.Cursors.Vertical;     // C1 at 30 % = 4.96 MHz
            Settings["CurrentBottomData"].Value = SpectrumAnalyzerSettings.CurrentData.Memory1;
            form.Panel.Memory1Data = Enumerable.Range(0, 10).Select(k => -10f * k).ToArray(); // one sample per 20 kHz
            // Samples 0, -10, ..., -90 dB spread over the 200 kHz window: 4.96 MHz is 60 kHz from
            // the start, which gives index 60 / 20 = 3 and so -30 dB.
            Assert.Equal("-30.0", form.Panel.DataPanel.TxtC1A);
        }

        /// <summary>
        /// 1000 bins keyed 0..999, all at -60 dB except the peak bin at -10 dB, are passed with the
        /// span to the form's private AverageSpectrum.
        /// </summary>
        private KeyValuePair<float, float>[] Average(Spans span, int peak)
        {
            var spectrum = Enumerable.Range(0, 1000).Select(k => new KeyValuePair<float, float>(k, k == peak ? -10f : -60f)).ToArray();
            return (KeyValuePair<float, float>[])typeof(DortaTraForm).GetMethod("AverageSpectrum", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { spectrum, span });
        }

        [Fact]
        public void SpanAveragingKeepsEachBinOnceWithTheRawBinsAroundThePeak()
        {
            Open();
            // Keys of bins that come back unchanged.
            Func<int, int, IEnumerable<float>> raw = (from, to) => Enumerable.Range(from, to - from).Select(k => (float)k);
            // Bucket b covers keys 10b..10b+9, whose mean is 10b + 4.5.
            Func<int, int, IEnumerable<float>> buckets = (from, to) => Enumerable.Range(from, to - from).Select(b => b * 10 + 4.5f); // means of 10 bins

            // At 20 kHz nothing is averaged: all 1000 keys come back in order.
            Assert.Equal(raw(0, 1000), Average(Spans._20_kHz, 437).Select(p => p.Key));
            // At 200 kHz the peak 437 falls in bucket 43. Buckets 40-45 (keys 400-459) stay raw,
            // and each of the other 94 buckets becomes a single point.
            Assert.Equal(buckets(0, 40).Concat(raw(400, 460)).Concat(buckets(46, 100)), Average(Spans._200_kHz, 437).Select(p => p.Key));
            // Near the end, the raw run still holds 60 bins, 940-999, and follows buckets 0-93.
            Assert.Equal(buckets(0, 94).Concat(raw(940, 1000)), Average(Spans._200_kHz, 995).Select(p => p.Key)); // peak in the last bucket
        }

        [Fact]
        public void AcqDataOfAnyPointCountReadsChannel2AndClones()
        {
            Open();
            // Three ways to build the data: an explicit type with 12000 bytes, and NbPoints of
            // 1000 or 70000.
            foreach (var data in new[] { new SpectrumAnalyzerVIAcqData(LVAcqDataType.SpectrumAnalyzerVI, 1000 * 12), new SpectrumAnalyzerVIAcqData { NbPoints = 1000 }, new SpectrumAnalyzerVIAcqData { NbPoints = 70000 } })
            {
                // Treats the buffer as 12 bytes per point.
                int n = data.Data.Length / 12;
                for (int i = 0; i < n; i++)
                    BitConverter.GetBytes(2f).CopyTo(data.Data, (n + i) * 4);
                Assert.Equal(Enumerable.Repeat(2f, n), data.getDataCh2());
                // The clone must carry the same channel 2 data.
                Assert.Equal(Enumerable.Repeat(2f, n), ((SpectrumAnalyzerVIAcqData)data.Clone()).getDataCh2());
            }
        }

        [Fact]
        public void A1250_10IsSetAcCoupledAtItsOwnSampleFrequency()
        {
            Open("0");
            // Fetches the controller that ConnectModule created but did not keep.
            var controller = (FD1250_10VirtualController)RaltaLia.Instrument.Instrument.Current.Factory.GetMultipleInstanceOf("SpectrumAnalyzerVI", typeof(FD1250_10VirtualController));
            Assert.Equal(SpectrumAnalyzerVISettings.SAMPLE_FREQUENCY_1250_10, controller.SampleFrequency);
            Assert.Equal(Coupling.AC_Volt, controller.Ch1Coupling);
            Assert.Equal(Coupling.AC_Volt, controller.Ch2Coupling);
        }

        // A logo of another shape than the shipped one, as the strongly typed resources read it.
        private class LogoResources : System.Resources.ResourceManager
        {
            public override object GetObject(string name, CultureInfo culture)
            {
                var logo = new Bitmap(250, 100);
                using (Graphics g = Graphics.FromImage(logo))
                    g.Clear(Color.Red);
                return logo;
            }
        }

        [Fact]
        public void PrintKeepsTheLogoShapeInsideThePage()
        {
            Open();
            // Replacing the generated Resources class's cached resourceMan makes its properties
            // read from LogoResources. The finally block sets the field back to null so the class
            // creates its usual manager on next use.
            FieldInfo resources = typeof(SpectrumAnalyzerForm).Assembly.GetType("RaltaLia.Instrument.MidaTia.Properties.Resources").GetField("resourceMan", BindingFlags.NonPublic | BindingFlags.Static);
            resources.SetValue(null, new LogoResources());
            try
            {
                using (var page = new Bitmap(1100, 850))
                {
                    for (int n = 0; n < 2; n++) // landscape: the graph, then the readings beside the logo
                        using (Graphics g = Graphics.FromImage(page))
                        {
                            // Each page starts white, so only the second page's drawing is left to
                            // inspect.
                            g.Clear(Color.White);
                            form.Print(new System.Drawing.Printing.PrintPageEventArgs(g, new Rectangle(0, 0, 1100, 850), new Rectangle(0, 0, 1100, 850), null));
                        }
                    var red = Enumerable.Range(0, 1100).SelectMany(x => Enumerable.Range(0, 850).Select(y => new Point(x, y))).Where(p => page.GetPixel(p.X, p.Y).ToArgb() == Color.Red.ToArgb()).ToList();
                    // Expected box 930-1080 x 25-85: 150x60 keeps the logo's 5:2 ratio, and the
                    // right edge stays 20 px inside the 1100 px page.
                    Assert.Equal(new Rectangle(930, 25, 150, 60), Rectangle.FromLTRB(red.Min(p => p.X), red.Min(p => p.Y), red.Max(p => p.X) + 1, red.Max(p => p.Y) + 1)); // 150x60, 20 from the edge
                }
            }
            finally
            {
                resources.SetValue(null, null);
            }
        }

        [Fact]
        public void PrintDrawsInBlackAndWhiteAndKeepsTheScreenColours()
        {
            Open();
            using (var page = new Bitmap(850, 1100))
            {
                using (Graphics g = Graphics.FromImage(page))
                    form.Print(new System.Drawing.Printing.PrintPageEventArgs(g, new Rectangle(0, 0, 850, 1100), new Rectangle(0, 0, 850, 1100), null));
                // The screen background is black, yet the printed plot interior is white.
                Assert.Equal(Color.White.ToArgb(), page.GetPixel(390, 300).ToArgb()); // inside the printed plot
            }
            // Printing must not leave its black-and-white colours in the stored screen colour
            // settings.
            Assert.Equal(Color.Black, RaltaLia.Instrument.Instrument.Current.GetSetting<SpectrumAnalyzerColorSettings>().BackColor);
        }
    }
}

using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using RaltaLia.Acq;
using RaltaLia.Acq.DORVEFEN_10;
using RaltaLia.DalriVik.LVMultimeter;
using RaltaLia.Instrument;
using Xunit;
using Zallevia.Generic._1250;
using static RaltaLia.DalriVik.LVMultimeter.MultimeterSetting;

namespace Multimeter.Tests
{
    public class TestMultimeterForm : LVMultimeterForm
    {
        public TestMultimeterForm() : base(IntPtr.Zero) { }

        public void Update(LVAcqData[] acqData) => UpdateData(acqData);

        public void Raise(RefreshEvents e) => RefreshEventRaised(e);

        public Control Value => panel.Controls["valueLabel"];

        public string Units => panel.Controls["unitsLabel"].Text;
    }

    // The module stand-in loops the generator back to CH3; the reading rules run as UpdateData joins them.
    public class MultimeterTests : IDisposable
    {
        private readonly string savedModule = Environment.GetEnvironmentVariable("RALTALIA_MODULE");
        private readonly TestMultimeterForm form = new TestMultimeterForm();
        private FD1250_10VirtualController generator;

        static MultimeterTests()
        {
            // An empty UserSettings.xml: the first run, no device saved.
            string config = Path.Combine(Path.GetTempPath(), "Multimeter.Tests." + Environment.UserName, "config");
            Directory.CreateDirectory(config);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
        }

        public void Dispose()
        {
            form.Close();
            generator?.Disconnect1250();
            Environment.SetEnvironmentVariable("RALTALIA_MODULE", savedModule);
        }

        private static MultimeterSetting Setting => RaltaLia.Instrument.Instrument.Current.GetSetting<MultimeterSetting>();

        private static MultimeterAcqData Ch3(double offset, double peak)
        {
            var data = new MultimeterAcqData();
            var bytes = new byte[data.Data.Length];
            for (int i = 0; i < MultimeterAcqData.NB_POINTS; i++)
                BitConverter.GetBytes((float)(offset + peak * Math.Sin(2 * Math.PI * i / 200))).CopyTo(bytes, 8000 + 4 * i);
            data.Data = bytes;
            return data;
        }

        private FD1250_10VirtualController ConnectModule()
        {
            Environment.SetEnvironmentVariable("RALTALIA_MODULE", "1250-10");
            RaltaLia.App.Factory factory = RaltaLia.Instrument.Instrument.Current.Factory;
            object dispatcher = factory.CreateInstance(typeof(FD1250_10Dispatcher));
            generator = (FD1250_10VirtualController)factory.CreateMultipleInstance("FunctionGeneratorVI", typeof(FD1250_10VirtualController), "FunctionGeneratorVI", dispatcher, LVAcqDataType.DA_DYNAMIC);
            generator.Connect();
            return (FD1250_10VirtualController)factory.CreateMultipleInstance("MultimeterVI", typeof(FD1250_10VirtualController), "MultimeterVI", dispatcher, LVAcqDataType.DA_MULTIMETER);
        }

        [Theory]
        [InlineData(MultimeterInputType.Voltmeter, CouplingType.DC, 0.5, 0.3, "0.500", " V", "Lime")]      // DC: mean
        [InlineData(MultimeterInputType.Voltmeter, CouplingType.AC, 0.5, 1.0, "0.707", " V", "Lime")]      // AC: RMS from peak-to-peak
        [InlineData(MultimeterInputType.Voltmeter, CouplingType.DC, 1.5, 0.5, "Overload", "", "Red")]      // 99% of the 2 V range
        [InlineData(MultimeterInputType.Voltmeter, CouplingType.DC, -1.5, 0.5, "-Overload", "", "Yellow")] // -99% of the 2 V range
        [InlineData(MultimeterInputType.Amperemeter, CouplingType.DC, -0.25, 0.0, "-Overload", "", "Yellow")] // -99% of 200 mA
        [InlineData(MultimeterInputType.Amperemeter, CouplingType.DC, -0.01, 0.0, "-10.0", "mA", "Lime")]       // m prefix
        [InlineData(MultimeterInputType.Ohmmeter, CouplingType.AC, 470000, 0.0, "0.470", "MΩ", "Lime")]    // the mean whatever the coupling
        public void UpdateDataShowsTheReadingOfCh3(MultimeterInputType input, CouplingType coupling, double offset, double peak, string value, string units, string color)
        {
            new RaltaLia.DalriVik.LVMultimeter.Multimeter(form, "", "", "en", "0", "1");
            form.Show();
            Setting["VoltRange"].Value = VoltList._2V;
            Setting["Input"].Value = input;
            Setting["Coupling"].Value = coupling;
            Setting["OhmRange"].Value = OhmList._1MOhm;

            form.Update(new LVAcqData[] { Ch3(offset, peak) });

            Assert.Equal(value, form.Value.Text);
            Assert.Equal(units, form.Units);
            Assert.Equal(Color.FromName(color), form.Value.ForeColor);
        }

        [Fact]
        public void SettingChangesReachTheCh3OfTheMultimeterController()
        {
            new RaltaLia.DalriVik.LVMultimeter.Multimeter(form, "", "", "en", "0", "0");
            FD1250_10VirtualController controller = ConnectModule();
            form.Show();

            Setting["VoltRange"].Value = VoltList._4V;
            Setting["Coupling"].Value = CouplingType.AC;
            Assert.Equal(Coupling.AC_Volt, controller.Ch3Coupling);
            Assert.Equal(MaxAmplitude._4V, controller.Ch3MaxAmpl);

            Setting["Input"].Value = MultimeterInputType.Amperemeter;
            Assert.Equal(Coupling.AC_Ampere, controller.Ch3Coupling);
            Setting["Coupling"].Value = CouplingType.DC;
            Assert.Equal(Coupling.DC_Ampere, controller.Ch3Coupling);
            Setting["AmpRange"].Value = AmpList._200mA;
            Assert.Equal(200, (int)controller.Ch3MaxAmpl);

            Setting["Input"].Value = MultimeterInputType.Ohmmeter;
            Assert.Equal(Coupling.Ohm, controller.Ch3Coupling);
            Assert.False(Setting["Coupling"].Visible);
        }

        [Fact]
        public void TheCouplingStartsAtItsDefaultAndResetGoesBackToIt()
        {
            new RaltaLia.DalriVik.LVMultimeter.Multimeter(form, "", "", "en", "0", "1");
            PropertyDescriptor coupling = TypeDescriptor.GetProperties(Setting)["Coupling"];
            Assert.False(coupling.CanResetValue(Setting));

            Setting["Coupling"].Value = CouplingType.AC;
            coupling.ResetValue(Setting);

            Assert.Equal(CouplingType.DC, Setting.Coupling);
        }

        [Fact]
        public void OnASaved1250_20TheAcVoltmeterTakesItsRanges()
        {
            string path = GenericUtilities.GetUserSettingsFilePath();
            File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<VirtualInstrumentSettings><Device>Device1250_20</Device></VirtualInstrumentSettings>");
            try
            {
                new RaltaLia.DalriVik.LVMultimeter.Multimeter(form, "", "", "en", "0", "1");
                form.Show();

                Setting["Coupling"].Value = CouplingType.AC;

                Assert.Equal(VoltList._1250_20_100mV, Setting.VoltRange);
                Assert.Equal(MaxAmplitude._200mV, Setting.DefineMaxAmplitudeEquivalence(Setting.VoltRange));
            }
            finally
            {
                File.WriteAllText(path, "");
            }
        }

        [Fact]
        public void SingleRefreshMeasuresTheGeneratorOnCh3()
        {
            new RaltaLia.DalriVik.LVMultimeter.Multimeter(form, "", "", "en", "0", "0");
            ConnectModule();
            generator.Function = Function.Sine;
            generator.Frequency = 1000;
            generator.Amplitude = 1;
            generator.DcOffset = 0.25;
            generator.Enable = true;
            form.Show();

            string Measure(CouplingType coupling, VoltList range)
            {
                Setting["Coupling"].Value = coupling;
                Setting["VoltRange"].Value = range;
                string cleared = form.Value.Text;
                form.Raise(RefreshEvents.SingleRefresh);
                for (int i = 0; i < 100 && form.Value.Text == cleared; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
                return form.Value.Text;
            }

            Assert.Equal(0.707, double.Parse(Measure(CouplingType.AC, VoltList._2V)), 2);
            Assert.Equal(0.25, double.Parse(Measure(CouplingType.DC, VoltList._4V)), 2);
            Assert.Equal("Overload", Measure(CouplingType.DC, VoltList._800mV));
        }
    }
}

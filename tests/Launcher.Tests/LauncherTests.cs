using System;
using System.IO;
using System.Threading;
using RaltaLia.Acq.DORVEFEN_10;
using RaltaLia.Acq.DORVEFEN_20;
using RaltaLia.App;
using RaltaLia.DalriVik;
using Xunit;
using Zallevia.Generic._1250;

namespace Launcher.Tests
{
    public class LauncherTests : IDisposable
    {
        private readonly string config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly string module = Environment.GetEnvironmentVariable("RALTALIA_MODULE");
        private readonly string folder = Path.Combine(Path.GetTempPath(), "launcher-tests-" + Guid.NewGuid().ToString("N"));

        public LauncherTests()
        {
            // UserSettings.xml goes to a folder of its own, shared with the instruments started here.
            Directory.CreateDirectory(Path.Combine(folder, "config"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(folder, "config"));
            InstrumentMngr.Port = 9184;
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            Environment.SetEnvironmentVariable("RALTALIA_MODULE", module);
            Directory.Delete(folder, true);
        }

        private static VirtualInstrument Start(string module)
        {
            Environment.SetEnvironmentVariable("RALTALIA_MODULE", module);
            var app = new VirtualInstrument();
            Assert.NotNull(app.CreateApplication());
            return app;
        }

        [Theory]
        [InlineData("1250-20", typeof(FD1250_20VirtualController), "Device1250_20")]
        [InlineData("1250-10", typeof(FD1250_10VirtualController), "Device1250_10")]
        public void ConnectToHardwarePicksTheModuleAndRecordsTheDevice(string module, Type controllerType, string device)
        {
            VirtualInstrument app = Start(module);
            object oscilloscope = app.InstrumentManager.Factory.GetMultipleInstanceOf("OscilloscopeVI", typeof(I1250GenericVirtualController));
            var dispatcher = (I1250GenericDispatcher)app.InstrumentManager.Factory.GetInstanceOf(typeof(I1250GenericDispatcher));
            app.ExitApplication();

            Assert.IsType(controllerType, oscilloscope);
            Assert.False(dispatcher.Is1250Connected);
            Assert.Equal(device, GenericUtilities.RetrieveConnectedDevice());
        }

        [Fact]
        public void AnInstrumentStartedByTheLauncherReachesItsControllerThroughTheFactory()
        {
            VirtualInstrument app = Start("1250-20");
            var generator = (IGenericGenerationController)app.InstrumentManager.Factory.GetMultipleInstanceOf("FunctionGeneratorVI", typeof(IGenericGenerationController));
            double before = generator.Frequency;
            app.InstrumentManager.StartInstrument((int)VirtualInstrument.Instruments.FunctionGenerator);
            // The function generator writes its settings (1 MHz) to its controller as it starts.
            for (int i = 0; i < 300 && generator.Frequency == before; i++)
                Thread.Sleep(100);
            double after = generator.Frequency;
            app.ExitApplication();

            Assert.Equal(1000, before);
            Assert.Equal(1000000, after);
        }
    }
}

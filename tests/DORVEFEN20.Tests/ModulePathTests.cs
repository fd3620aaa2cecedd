/*
 * Tests the 1250-20 module path in one process. Each test calls Connect with a module name, which
 * sets RALTALIA_MODULE, connects a generator controller and builds a scope controller after it on
 * the same dispatcher. The scope's records land in one buffer. The tests check the sine on channel
 * 1, single versus continuous delivery, settings reaching the dispatcher and the trigger position.
 * They also check that the factory is not reachable on another address and that a missing module
 * leaves the controllers inert.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.Remoting.Channels;
using RaltaLia.Acq;
using RaltaLia.Acq.DORVEFEN_20;
using Xunit;
using Zallevia.Generic._1250;

namespace DORVEFEN20.Tests
{
    /// <summary>
    /// The launcher's 1250-20 path in one process: the dispatcher, a generator controller made before
    /// Connect, a scope controller made after, and a buffer of the scope's data type.
    /// </summary>
    public class ModulePathTests : IDisposable
    {
        /// <summary>
        /// Restored by Dispose.
        /// </summary>
        private readonly string previousModule = Environment.GetEnvironmentVariable("RALTALIA_MODULE");
        private readonly FD1250_20Dispatcher dispatcher = new FD1250_20Dispatcher();
        private readonly LVAcqDataBuffer buffer = new LVAcqDataBuffer(LVAcqDataType.DA_OSCILLOSCOPE);
        private FD1250_20VirtualController generator;
        private FD1250_20VirtualController scope;

        /// <summary>
        /// Builds the path for the given module name. Every test calls it first, which lets one
        /// test pass "none". Channel 1 is set to DC on a 2 V range at 100 kHz.
        /// </summary>
        private void Connect(string module)
        {
            Environment.SetEnvironmentVariable("RALTALIA_MODULE", module);
            generator = new FD1250_20VirtualController("FunctionGeneratorVI", dispatcher, LVAcqDataType.DA_DYNAMIC);
            generator.Connect();
            scope = new FD1250_20VirtualController("OscilloscopeVI", dispatcher, LVAcqDataType.DA_OSCILLOSCOPE);
            dispatcher.AddBuffer(buffer);
            scope.Ch1Enable = true;
            scope.Ch1Coupling = Coupling.DC_Volt;
            scope.Ch1MaxAmpl = MaxAmplitude._2V;
            scope.SampleFrequency = 100000;
        }

        /// <summary>
        /// A record is three channels back to back of 4-byte floats, 12 bytes per point index: a
        /// 12000-byte record gives n = 1000, and channel 1 (index 0) is floats 0 to 999.
        /// </summary>
        private static float[] Channel(byte[] record, int channel)
        {
            int n = record.Length / 12;
            return Enumerable.Range(0, n).Select(i => BitConverter.ToSingle(record, (channel * n + i) * 4)).ToArray();
        }

        public void Dispose()
        {
            // The null check covers a test that failed before Connect assigned the generator.
            generator?.Disconnect1250();
            Environment.SetEnvironmentVariable("RALTALIA_MODULE", previousModule);
        }

        [Fact]
        public void SineFromGeneratorComesBackOnCh1InSingleAcquisition()
        {
            Connect("1250-20");
            IGenericGenerationController gen = generator;
            gen.Function = Function.Sine;
            gen.Frequency = 1000;
            gen.Amplitude = 1;
            gen.DcOffset = 0;
            gen.Enable = true;

            scope.AcqState = AcqState.Single;
            byte[] record = buffer.Read(3000);

            Assert.NotNull(record);
            float[] ch1 = Channel(record, 0);
            // NbPoints is never set in this test, yet 1000 points are expected.
            Assert.Equal(1000, ch1.Length);
            Assert.InRange(ch1.Max(), 0.99, 1.01);
            Assert.InRange(ch1.Min(), -1.01, -0.99);
            // The RMS of a 1 V sine is 1/√2 ≈ 0.707.
            Assert.InRange(Math.Sqrt(ch1.Average(v => v * v)), 0.70, 0.715);
            // Counts rising zero crossings. 1000 points at 100 kHz span 10 ms, which is ten 1 kHz
            // periods, so about 10 crossings.
            Assert.InRange(Enumerable.Range(1, 999).Count(i => ch1[i - 1] < 0 && ch1[i] >= 0), 9, 11);
            Assert.True(scope.LastAcqTriggered);
            // Single gives exactly one record: a further read times out with null and the state
            // returns to Stopped.
            Assert.Null(buffer.Read(300));
            Assert.Equal(AcqState.Stopped, scope.AcqState);
        }

        [Fact]
        public void ContinuousAcquisitionKeepsDeliveringUntilStopped()
        {
            Connect("1250-20");
            // Continuous mode must deliver a record within 3 s, three times in a row.
            scope.AcqState = AcqState.Continuous;
            for (int i = 0; i < 3; i++)
                Assert.NotNull(buffer.Read(3000));

            scope.StopContinuousRefresh();
            // Waits for the running acquisition after the stop. One late record may still come,
            // the 100 ms read drains it, and after that nothing arrives.
            dispatcher.WaitAcqCompleted();
            buffer.Read(100);
            Assert.Null(buffer.Read(300));
        }

        [Fact]
        public void SettingsGivenToControllersReachTheModule()
        {
            Connect("1250-20");
            IGenericGenerationController gen = generator;
            gen.Function = Function.Square;
            gen.Frequency = 2500;
            I1250GenericVirtualController vc = scope;
            vc.SampleFrequency = 200000;
            // Given as a double, and read back from the dispatcher's TrigTimeout.
            vc.TrigTimeOut = 0.5;
            IGenericAcquisitionController acq = scope;
            acq.Ch1MaxAmpl = MaxAmplitude._4V;
            acq.Ch2Enable = true;
            acq.Ch2Coupling = Coupling.AC_Volt;
            acq.TrigSlope = Slope.Falling;

            // Triggers one acquisition through the acquisition interface without setting AcqState.
            acq.SingleRefresh();
            Assert.NotNull(buffer.Read(3000));

            Assert.Equal(Function.Square, dispatcher.Function);
            Assert.Equal(2500, dispatcher.Frequency);
            Assert.Equal(200000, dispatcher.SampleFrequency);
            Assert.Equal(0.5, dispatcher.TrigTimeout);
            Assert.Equal(MaxAmplitude._4V, dispatcher.Ch1MaxAmpl);
            Assert.True(dispatcher.Ch2Enable);
            Assert.Equal(Coupling.AC_Volt, dispatcher.Ch2Coupling);
            // Channel 3 was never enabled, so it stays off.
            Assert.False(dispatcher.Ch3Enable);
        }

        [Fact]
        public void PostTriggerPointsPlaceTheTriggerBeforeThem()
        {
            Connect("1250-20");
            IGenericGenerationController gen = generator;
            gen.Function = Function.Sine;
            gen.Frequency = 1000;
            gen.Amplitude = 1;
            gen.Enable = true;
            scope.NbPoints = 1000;
            // 200 post-trigger points out of 1000 put the trigger at index 1000 − 200 = 800. From
            // there the sine starts at phase zero, so index 825 is sin(π/2) = 1.
            scope.NbPostPoints = 200;

            scope.AcqState = AcqState.Single;
            float[] ch1 = Channel(buffer.Read(3000), 0);

            Assert.Equal(1000, dispatcher.NbPoints);
            Assert.Equal(200, dispatcher.NbPostPoints);
            for (int i = 800; i < 1000; i++)
                Assert.Equal(Math.Sin(2 * Math.PI * 1000 * (i - 800) / 100000.0), ch1[i], 2);
        }

        // The factory publishes itself as LVSatAcq.rem on port 9180, so it runs in a domain of its own.
        private static void UseTheFactory()
        {
            var factory = new LV1250AcqFactory();
            try
            {
                // Takes this machine's first non-loopback IPv4 address; reaching port 9180 there
                // would mean the factory listens beyond loopback.
                IPAddress other = NetworkInterface.GetAllNetworkInterfaces().SelectMany(n => n.GetIPProperties().UnicastAddresses)
                    .Select(a => a.Address).First(a => a.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a));
                using (var client = new TcpClient())
                    AppDomain.CurrentDomain.SetData("Reached", client.ConnectAsync(other, 9180).Wait(2000) && client.Connected);
            }
            catch (AggregateException)
            {
                AppDomain.CurrentDomain.SetData("Reached", false);
            }
            finally
            {
                // Removes the factory's "tcp" channel whether or not the connection attempt threw.
                ChannelServices.UnregisterChannel(ChannelServices.GetChannel("tcp"));
            }
            // Same check as in the 1250-10 tests: the latest instance is kept, and each call makes
            // a new one.
            object first = factory.CreateInstance(typeof(IProbe), null);
            object second = factory.CreateInstance(typeof(IProbe), null);
            AppDomain.CurrentDomain.SetData("Latest", factory.GetInstanceOf(typeof(IProbe)) == second && second != first);
        }

        [Fact]
        public void FactoryListensOnThisMachineOnlyAndCreatesTwice()
        {
            AppDomain domain = AppDomain.CreateDomain("Factory", null, new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(typeof(ModulePathTests).Assembly.Location) });
            try
            {
                domain.DoCallBack(UseTheFactory);
                Assert.False((bool)domain.GetData("Reached"));
                Assert.True((bool)domain.GetData("Latest"));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void WithoutModuleConnectFailsQuietlyAndControllersIgnoreSettings()
        {
            Connect("none");
            // Set while disconnected. The test expects it to be ignored, with Frequency staying 1
            // and Function staying DC.
            generator.Frequency = 5000;

            Assert.False(generator.Is1250Connected);
            Assert.Equal(1, generator.Frequency);
            Assert.Equal(Function.DC, generator.Function);
        }
    }

    // A component of the main assembly, made by the factory with the factory as its argument.
    public interface IProbe { }

    public class Probe : IProbe
    {
        public Probe(object factory) { }
    }
}

/*
 * Tests the 1250-10 module path with RALTALIA_MODULE set to "1250-10". The dispatcher feeds
 * oscilloscope records into a buffer, and the tests check that the generator's 1 kHz sine returns
 * on channel 1. They also check that scope settings reach the module's SignalAcquisition and that
 * a disabled channel yields zeros. The factory is exercised in a separate AppDomain, for a
 * controller acquiring into shared memory and for repeated component creation. The constructor
 * rebuilds the connected setup for every test, and Dispose disconnects and restores the variable.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Channels;
using RaltaLia.Acq;
using RaltaLia.Acq.DORVEFEN_10;
using RaltaLia.Communication;
using RaltaLia.DORVEFEN_10;
using Xunit;
using Zallevia.Generic._1250;

namespace DORVEFEN10.Tests
{
    // The launcher's join: dispatcher, generator controller, Connect, then an acquisition controller.
    public class ModulePathTests : IDisposable
    {
        /// <summary>
        /// Points per acquisition, also used as the post-trigger count, so the whole record follows
        /// the trigger.
        /// </summary>
        private const int N = 1000;
        /// <summary>
        /// Read at construction so Dispose can put it back.
        /// </summary>
        private readonly string savedModule = Environment.GetEnvironmentVariable("RALTALIA_MODULE");
        private readonly FD1250_10Dispatcher dispatcher;
        private readonly FD1250_10VirtualController generator;
        private readonly FD1250_10VirtualController scope;
        private readonly LVAcqDataBuffer buffer = new LVAcqDataBuffer(LVAcqDataType.DA_OSCILLOSCOPE);

        public ModulePathTests()
        {
            // Set before Connect, which picks the module from this variable.
            Environment.SetEnvironmentVariable("RALTALIA_MODULE", "1250-10");
            dispatcher = new FD1250_10Dispatcher();
            // Only the generator connects; the scope shares the dispatcher and is created
            // afterwards.
            generator = new FD1250_10VirtualController("FunctionGeneratorVI", dispatcher, LVAcqDataType.DA_DYNAMIC);
            generator.Connect();
            scope = new FD1250_10VirtualController("OscilloscopeVI", dispatcher, LVAcqDataType.DA_OSCILLOSCOPE);
            // The scope's records arrive in this buffer through the dispatcher.
            dispatcher.AddBuffer(buffer);
            generator.Function = Function.Sine;
            generator.Frequency = 1000;
            generator.Amplitude = 1;
            generator.Enable = true;
            scope.Ch1Enable = true;
            scope.Ch1MaxAmpl = MaxAmplitude._2V;
            scope.SampleFrequency = 100000;
            // At 100 kHz a 1 kHz sine spans 100 samples per period, so 1000 points hold 10
            // periods.
            scope.NbPoints = N;
            scope.NbPostPoints = N;
        }

        public void Dispose()
        {
            // Disconnects through the generator, the controller that called Connect.
            generator.Disconnect1250();
            Environment.SetEnvironmentVariable("RALTALIA_MODULE", savedModule);
        }

        private float[] SingleAcquisition()
        {
            // Setting Single starts one acquisition; the read waits up to 5 s for its record.
            scope.AcqState = AcqState.Single;
            byte[] record = buffer.Read(5000);
            Assert.NotNull(record);
            // Three channels of N 4-byte floats, one channel after another: 3 × 1000 × 4 = 12000
            // bytes.
            Assert.Equal(3 * N * 4, record.Length);
            // Float i sits at byte 4·i, so channel c fills indices c·N to c·N+N−1.
            return Enumerable.Range(0, 3 * N).Select(i => BitConverter.ToSingle(record, 4 * i)).ToArray();
        }

        [Fact]
        public void SingleAcquisitionOnCh1DeliversTheGeneratorSine()
        {
            float[] samples = SingleAcquisition();

            Assert.True(scope.LastAcqTriggered);
            Assert.Equal(1.0, samples.Take(N).Max(), 3);
            for (int i = 0; i < N; i++)
                Assert.Equal(Math.Sin(2 * Math.PI * 1000 * i / 100000.0), samples[i], 3);
        }

        [Fact]
        public void ControllerSettingsReachTheModule()
        {
            // The settings go to the controller and are read back from the module's
            // SignalAcquisition after one acquisition.
            scope.Ch1Coupling = Coupling.AC_Volt;
            scope.Ch1MaxAmpl = MaxAmplitude._4V;
            scope.Ch2Enable = true;
            scope.Ch2Coupling = Coupling.DC_Volt;
            scope.Ch2MaxAmpl = MaxAmplitude._800mV;
            scope.TrigSource = Source.CH2;
            scope.TrigSlope = Slope.Falling;
            scope.TrigLevel = 0.5;
            ((I1250GenericVirtualController)scope).SampleFrequency = 50000;
            ((I1250GenericVirtualController)scope).TrigTimeOut = 50;

            SingleAcquisition();

            SignalAcquisition acquisition = RaltaLia.DORVEFEN_10.DORVEFEN_10.GetInstance().Acquisition;
            Assert.Equal(Channel.ChanCoupling.AC_Volt, acquisition.Channel1.Coupling);
            // Per these assertions, _4V arrives as sensitivity _4000 and _800mV as _800.
            Assert.Equal(Channel.ChanSensitivity._4000, acquisition.Channel1.Sensitivity);
            Assert.Equal(Channel.ChanCoupling.DC_Volt, acquisition.Channel2.Coupling);
            Assert.Equal(Channel.ChanSensitivity._800, acquisition.Channel2.Sensitivity);
            Assert.Equal(Trigger.TrigSource.Ch2, acquisition.Trig.Source);
            Assert.Equal(Trigger.TrigSlope.Falling, acquisition.Trig.Slope);
            Assert.Equal(0.5, acquisition.Trig.Level);
            // The timeout of 50 arrives as the unsigned 50.
            Assert.Equal(50u, acquisition.Trig.TimeOut);
            Assert.Equal(50000, acquisition.SampleFrequency);
        }

        [Fact]
        public void DisabledChannelDeliversZeros()
        {
            // With channel 2 off and channel 3 on, the middle third of the record must be all
            // zeros while the last third carries the sine.
            scope.Ch2Enable = false;
            scope.Ch3Enable = true;
            scope.Ch3MaxAmpl = MaxAmplitude._2V;

            float[] samples = SingleAcquisition();

            Assert.All(samples.Skip(N).Take(N), v => Assert.Equal(0f, v));
            Assert.Equal(1.0, samples.Skip(2 * N).Max(), 3);
        }

        // The factory publishes itself as LVSatAcq.rem on port 9180, so it runs in a domain of its own.
        private static void AcquireThroughTheFactory()
        {
            // The factory gets a null argument. The "tcp" channel it registered is removed before
            // the controller is used.
            var controller = (FD1250_10Controller)new LV1250AcqFactory().CreateInstance(typeof(FD1250_10Controller), null);
            ChannelServices.UnregisterChannel(ChannelServices.GetChannel("tcp"));
            controller.Connect();
            controller.Function = Function.Sine;
            controller.Frequency = 1000;
            controller.Amplitude = 1;
            controller.Ch1Enable = true;
            controller.Ch1MaxAmpl = MaxAmplitude._2V;
            controller.SampleFrequency = 100000;
            controller.NbPoints = N;
            controller.NbPostPoints = N;
            controller.AcqDataType = LVAcqDataType.DA_OSCILLOSCOPE;
            var ready = new LVAcqDataBuffer(LVAcqDataType.DA_OSCILLOSCOPE);
            controller.AddBuffer(ready);
            // One acquisition; reading the buffer waits until its record is delivered before the
            // shared memory is read.
            controller.SingleRefresh();
            ready.Read(5000);
            // N doubles take 8·N bytes. The values go into domain data so the test's domain can
            // fetch them after DoCallBack returns.
            AppDomain.CurrentDomain.SetData("Data1", InterProcessMemory.CreateMemoryAccess("RaltaLia.Satellite.Data1", 8 * N).ReadDouble(0, N));
            controller.Disconnect1250();
        }

        [Fact]
        public void FactoryGivesTheModuleControllerThatAcquiresIntoSharedMemory()
        {
            // Closes the fixture's connection before the factory's controller connects in the
            // other domain.
            generator.Disconnect1250();
            AppDomain domain = FactoryDomain();
            try
            {
                domain.DoCallBack(AcquireThroughTheFactory);
                var samples = (double[])domain.GetData("Data1");
                for (int i = 0; i < N; i++)
                    Assert.Equal(Math.Sin(2 * Math.PI * 1000 * i / 100000.0), samples[i], 3);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// Uses this assembly's folder as the base, so the test and factory assemblies load in the
        /// new domain.
        /// </summary>
        private static AppDomain FactoryDomain()
        {
            return AppDomain.CreateDomain("Factory", null, new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(typeof(ModulePathTests).Assembly.Location) });
        }

        private static void CreateTwiceThroughTheFactory()
        {
            var factory = new LV1250AcqFactory();
            ChannelServices.UnregisterChannel(ChannelServices.GetChannel("tcp"));
            object first = factory.CreateInstance(typeof(IProbe), null);
            object second = factory.CreateInstance(typeof(IProbe), null);
            // True only if the factory keeps the latest instance for IProbe and the two calls made
            // distinct objects.
            AppDomain.CurrentDomain.SetData("Latest", factory.GetInstanceOf(typeof(IProbe)) == second && second != first);
        }

        [Fact]
        public void FactoryCreatesTheSameComponentTwice()
        {
            AppDomain domain = FactoryDomain();
            try
            {
                domain.DoCallBack(CreateTwiceThroughTheFactory);
                Assert.True((bool)domain.GetData("Latest"));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void WithoutModuleConnectLeavesTheControllersDisconnected()
        {
            generator.Disconnect1250();
            // Changed after the constructor connected with "1250-10". A new controller on a fresh
            // dispatcher then finds no module.
            Environment.SetEnvironmentVariable("RALTALIA_MODULE", "none");
            var other = new FD1250_10VirtualController("FunctionGeneratorVI", new FD1250_10Dispatcher(), LVAcqDataType.DA_DYNAMIC);

            other.Connect();

            Assert.False(other.Is1250Connected);
            Assert.Null(RaltaLia.DORVEFEN_10.DORVEFEN_10.GetInstance());
        }
    }

    // A component of the main assembly, made by the factory with the factory as its argument.
    public interface IProbe { }

    public class Probe : IProbe
    {
        public Probe(object factory) { }
    }
}

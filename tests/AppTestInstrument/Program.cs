using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using RaltaLia.App;
using RaltaLia.Instrument;

namespace AppTestInstrument
{
    public interface IEcho
    {
        int ProcessId { get; }
    }

    /// <summary>
    /// An object the launcher's factory holds; it tells which process it lives in.
    /// </summary>
    public class Echo : MarshalByRefObject, IEcho
    {
        public Echo()
        {
        }

        public Echo(object factory)
        {
            Factory = factory;
        }

        public object Factory { get; }

        public int ProcessId => Process.GetCurrentProcess().Id;
    }

    public class TestInstrument : Instrument
    {
        public TestInstrument(InstrumentForm form, string comAddress, string factoryAddress, string lang, string winHandle, string isStandAlone)
            : base(form, comAddress, factoryAddress, lang, winHandle, isStandAlone)
        {
        }

        protected override void ReceivedCommandFromApp(string commandId)
        {
            File.AppendAllText(Environment.GetEnvironmentVariable("APP_TEST_LOG"), commandId + "\n");
            base.ReceivedCommandFromApp(commandId);
        }

        /// <summary>
        /// "client factoryAddress key": prints the process of the object held under key, whether a
        /// lookup by a type it is not gives null, then creates an Echo under "FromClient" holding
        /// the factory. Otherwise the five instrument arguments.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            if (args[0] == "client")
            {
                Factory factory = Factory.Connect(args[1]);
                var echo = (IEcho)factory.GetMultipleInstanceOf(args[2], typeof(IEcho));
                Console.WriteLine(echo.ProcessId);
                Console.WriteLine(factory.GetMultipleInstanceOf(args[2], typeof(IDisposable)) == null);
                factory.CreateMultipleInstance("FromClient", typeof(Echo), "FACTORY REFERENCE");
                return;
            }
            var form = new InstrumentForm((IntPtr)Convert.ToInt32(args[3]));
            new TestInstrument(form, args[0], args[1], args[2], args[3], args[4]);
            Application.Run(form);
        }
    }
}

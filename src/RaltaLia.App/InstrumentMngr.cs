using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;

namespace RaltaLia.App
{
    /// <summary>
    /// The launcher's side of the instruments: publishes the Factory and one InstrumentLink per
    /// instrument on tcp://127.0.0.1:Port, starts the instrument processes and sends them commands.
    /// </summary>
    public class InstrumentMngr : IDisposable
    {
        /// <summary>
        /// Asks an instrument to close its window; handled by RaltaLia.Instrument.Instrument.
        /// </summary>
        public const string CloseCommand = "Close_Virtual_Instrument";

        /// <summary>
        /// Asks a running instrument to come to the front.
        /// </summary>
        public const string ShowCommand = "Show_Virtual_Instrument";

        public const string FactoryUri = "LVSatAcq.rem";

        private readonly Dictionary<int, string> exeNames = new Dictionary<int, string>();
        private readonly Dictionary<int, Process> processes = new Dictionary<int, Process>();
        private readonly Dictionary<int, InstrumentLink> links = new Dictionary<int, InstrumentLink>();
        private readonly TcpChannel channel;
        private readonly int port;

        public InstrumentMngr(bool isStandAlone)
        {
            IsAppStandAlone = isStandAlone;
            port = Port;
            channel = Factory.RegisterChannel(port);
            Factory = new Factory();
            RemotingServices.Marshal(Factory, FactoryUri);
        }

        /// <summary>
        /// The TCP port the next InstrumentMngr listens on (127.0.0.1 only).
        /// </summary>
        public static int Port { get; set; } = 9180;

        public int MainWinHandle { get; set; }

        public bool IsAppStandAlone { get; set; }

        public Factory Factory { get; }

        /// <summary>
        /// The address instruments reach the Factory at: tcp://127.0.0.1:Port/LVSatAcq.rem.
        /// </summary>
        public string FactoryAddress => Address(FactoryUri);

        /// <summary>
        /// Registers an instrument program (in the launcher's folder) under an id; StartInstrument
        /// starts it.
        /// </summary>
        public void AddInstrument(int id, string exeName)
        {
            exeNames[id] = exeName;
        }

        /// <summary>
        /// Starts the instrument registered under id, or brings it to the front if it runs.
        /// </summary>
        public void StartInstrument(int id)
        {
            if (IsRunning(id))
            {
                links[id].Send(ShowCommand);
                return;
            }
            if (!links.ContainsKey(id))
            {
                links[id] = new InstrumentLink();
                RemotingServices.Marshal(links[id], LinkUri(id));
            }
            links[id].Receive();
            string exe = Path.Combine(Path.GetDirectoryName(typeof(InstrumentMngr).Assembly.Location), exeNames[id]);
            string args = string.Join(" ", Address(LinkUri(id)), FactoryAddress, App.CurrentCulture.TwoLetterISOLanguageName,
                                      MainWinHandle, IsAppStandAlone ? "1" : "0");
            processes[id] = Process.Start(new ProcessStartInfo(exe, args) { UseShellExecute = false });
        }

        public bool IsRunning(int id)
        {
            return processes.TryGetValue(id, out Process process) && !process.HasExited;
        }

        public void SendCommandToInstruments(string commandId)
        {
            foreach (KeyValuePair<int, InstrumentLink> link in links)
            {
                if (IsRunning(link.Key))
                    link.Value.Send(commandId);
            }
        }

        /// <summary>
        /// Asks every running instrument to close; it does not wait for them.
        /// </summary>
        public void CloseInstruments()
        {
            SendCommandToInstruments(CloseCommand);
        }

        /// <summary>
        /// Ends the instruments still running and stops listening.
        /// </summary>
        public void Dispose()
        {
            foreach (int id in processes.Keys)
            {
                if (IsRunning(id))
                    processes[id].Kill();
            }
            foreach (InstrumentLink link in links.Values)
                RemotingServices.Disconnect(link);
            RemotingServices.Disconnect(Factory);
            ChannelServices.UnregisterChannel(channel);
        }

        private static string LinkUri(int id)
        {
            return "Instrument" + id + ".rem";
        }

        private string Address(string uri)
        {
            return "tcp://127.0.0.1:" + port + "/" + uri;
        }
    }
}

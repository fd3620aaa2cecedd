using System;
using System.Collections.Generic;

namespace RaltaLia.App
{
    /// <summary>
    /// The launcher-to-instrument command path: one per instrument, in the launcher; the
    /// instrument takes the queued commands at its comAddress.
    /// </summary>
    public class InstrumentLink : MarshalByRefObject
    {
        private readonly Queue<string> commands = new Queue<string>();

        public void Send(string commandId)
        {
            lock (commands)
                commands.Enqueue(commandId);
        }

        public string[] Receive()
        {
            lock (commands)
            {
                string[] received = commands.ToArray();
                commands.Clear();
                return received;
            }
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// The launcher's link at comAddress, reached from an instrument process.
        /// </summary>
        public static InstrumentLink Connect(string comAddress)
        {
            Factory.RegisterChannel(0);
            return (InstrumentLink)Activator.GetObject(typeof(InstrumentLink), comAddress);
        }
    }
}

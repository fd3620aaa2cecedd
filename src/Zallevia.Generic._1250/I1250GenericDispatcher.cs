using System;

namespace Zallevia.Generic._1250
{
    /// <summary>
    /// Interface for a generic 1250 dispatcher
    /// </summary>
    public interface I1250GenericDispatcher
    {

        /// <summary>
        /// True if the dispatcher is alive
        /// </summary>
        Boolean IsAlive { get;  }

        /// <summary>
        /// True if the device is connected
        /// </summary>
        Boolean Is1250Connected { get; }

        /// <summary>
        /// Disconnects connected device in a new thread
        /// </summary>
        void DisconnectThreadSafe();


        /// <summary>
        /// Connects connected device in a new thread
        /// </summary>
        void ConnectThreadSafe();
    }
}

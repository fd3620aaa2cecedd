using System;
using RaltaLia.Acq;

namespace Zallevia.Generic._1250
{
    /// <summary>
    /// Interface for a generic 1250
    /// </summary>
    public interface I1250GenericController : IController
    {
        /// <summary>
        /// Connect with a specific device
        /// </summary>
        void Connect();
        /// <summary>
        /// Disconnects the device
        /// </summary>
        void Disconnect1250();

        /// <summary>
        /// True if the device is connected, False if not
        /// </summary>
        Boolean Is1250Connected { get;  set; }
    }
}

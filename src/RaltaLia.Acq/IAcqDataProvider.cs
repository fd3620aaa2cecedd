using System;

namespace RaltaLia.Acq
{
    /// <summary>
    /// Hands acquisition records to an acquisition client.
    /// </summary>
    public interface IAcqDataProvider : IDisposable
    {
        /// <summary>
        /// The newest records, or null when none arrived within timeout ms.
        /// </summary>
        LVAcqData[] WaitData(int timeout);
    }
}

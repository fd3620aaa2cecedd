/*
 * Declares the data-reception callback type and the error codes of the 1250 acquisition layer.
 */
using RaltaLia.DORVEFEN_10;

namespace RaltaLia.Acq.DORVEFEN_10
{
    public delegate void DataReception(ReceiveDataEventArgs receivedData);

    public enum ErrorCode1250
    {
        /// <summary>
        /// Codes up to InvalidValue are single-bit values; the last two are consecutive integers.
        /// </summary>
        NoError = 0x0000,
        NoHardware = 0x0001,
        NotInitialize = 0x0002,
        NotSupported = 0x0004,
        NoGenerator = 0x0008,
        InvalidChanel = 0x0010,
        InvalidValue = 0x0020,

        AcqLoopRunning = 1024,
        NotConnected = 1025
    }
}

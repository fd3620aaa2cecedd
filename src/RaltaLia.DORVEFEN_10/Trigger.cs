/*
 * Exposes the device's trigger settings as properties. Each driver access holds
 * DORVEFEN_10.lockObj between Monitor.Enter and a finally Exit, and a nonzero status becomes a
 * DORVEFEN_10Exception. Level is written to two channels but read back from CH1 only. AcqRunning
 * is a plain in-memory flag that makes no driver call. TimeOut's getter checks no status, because
 * the driver returns the timeout value itself.
 */
using System.Runtime.InteropServices.ComTypes;
using RaltaLia.DORVEFEN_10;

namespace RaltaLia.DORVEFEN_10
{
    /// <summary>  Contains settings for the trigger (multiple channels).  </summary>
    public class Trigger
    {
        /// <summary>  If true, the acquisition for this trigger is running, if not, false.  </summary>
        protected bool acqRunning;

        /// <summary>
        /// Rising and Falling get 0 and 1, the values Slope casts to and from the driver's trigger
        /// mode byte.
        /// </summary>
        public enum TrigSlope : int
        {
            Rising,
            Falling
        }

        /// <summary>
        /// These numbers are sent as the driver's trigger source byte. They are not contiguous: 3
        /// and 4 have no member, and ext is 5.
        /// </summary>
        public enum TrigSource : int
        {
            Ch1 = 0,
            Ch2 = 1,
            Ch3 = 2,
            ext = 5
        }

        // Constructors

        internal Trigger()
        {
        }

        // Properties

        public bool AcqRunning
        {
            // This flag needs no lock and no device call. It holds whatever the last caller
            // assigned.
            get { return acqRunning; }
            set { acqRunning = value; }
        }

        /// <summary>  Set trigger level, in volts.  </summary>
        public double Level
        {
            get
            {
                double level;
                System.Threading.Monitor.Enter(DORVEFEN_10.lockObj);
                try
                {
                    ushort status;
                    // Only CH1 is read. The setter writes the same level to CH1 and CH2, so the
                    // two stay equal as long as only this setter changes them.
                    unsafe { status = Fct.GetTriggerLevel((byte) RaltaLia.DORVEFEN_10.Channel.CH1, &level); }
                    if (status != 0)
                    {
                        throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error) status);
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(DORVEFEN_10.lockObj);
                }

                return level;
            }

            set
            {
                System.Threading.Monitor.Enter(DORVEFEN_10.lockObj);
                try
                {
                    ushort status2;
                    // CH1 is written first. If the CH2 write then fails, CH1 already holds the new
                    // level when the exception leaves.
                    ushort status1 = Fct.SetTriggerLevel((byte) RaltaLia.DORVEFEN_10.Channel.CH1, value);
                    if (status1 != 0)
                    {
                        throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error) status1);
                    }

                    status2 = Fct.SetTriggerLevel((byte) RaltaLia.DORVEFEN_10.Channel.CH2, value);
                    if (status2 != 0)
                    {
                        throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error) status2);
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(DORVEFEN_10.lockObj);
                }
            }
        }

        /// <summary>  Set trigger timeout in milliseconds.  </summary>
        public uint TimeOut
        {
            get
            {
                uint nTimeout = 0;
                System.Threading.Monitor.Enter(DORVEFEN_10.lockObj);
                try
                {
                    // The timeout in milliseconds comes back as the return value, with no separate
                    // status. Whatever the call returns is passed through as is.
                    nTimeout = Fct.GetTriggerTimeOut();
                }
                finally
                {
                    System.Threading.Monitor.Exit(DORVEFEN_10.lockObj);
                }

                return nTimeout;
            }

            set
            {
                System.Threading.Monitor.Enter(DORVEFEN_10.lockObj);
                try
                {
                    // The value is in milliseconds and is sent as is. A nonzero status is raised
                    // as an exception.
                    ushort status = Fct.SetTriggerTimeOut(value);
                    if (status != 0)
                    {
                        throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error) status);
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(DORVEFEN_10.lockObj);
                }
            }
        }

        /// <summary>  Set Trigger slope  </summary>
        public TrigSlope Slope
        {
            get
            {
                byte mode;
                System.Threading.Monitor.Enter(DORVEFEN_10.lockObj);
                try
                {
                    ushort status;
                    unsafe { status = Fct.GetTriggerMode(&mode); }
                    if (status != 0)
                    {
                        throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error) status);
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(DORVEFEN_10.lockObj);
                }

                // A mode byte other than 0 or 1 from the driver becomes an unnamed TrigSlope value
                // rather than an error.
                return (TrigSlope) mode;
            }

            set
            {
                System.Threading.Monitor.Enter(DORVEFEN_10.lockObj);
                try
                {
                    ushort status = Fct.SetTriggerMode((byte) value);
                    if (status != 0)
                    {
                        throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error) status);
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(DORVEFEN_10.lockObj);
                }
            }
        }

        /// <summary>  Set trigger source  </summary>
        public TrigSource Source
        {
            get
            {
                byte source;
                System.Threading.Monitor.Enter(DORVEFEN_10.lockObj);
                try
                {
                    ushort status;
                    unsafe { status = Fct.GetTriggerSource(&source); }
                    if (status != 0)
                    {
                        throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error) status);
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(DORVEFEN_10.lockObj);
                }

                // A source byte of 3 or 4 from the driver gives a TrigSource with no named member.
                return (TrigSource) source;
            }

            set
            {
                System.Threading.Monitor.Enter(DORVEFEN_10.lockObj);
                try
                {
                    // The enum is narrowed to a byte, so ext is sent as 5.
                    ushort status = Fct.SetTriggerSource((byte) value);
                    if (status != 0)
                    {
                        throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error) status);
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(DORVEFEN_10.lockObj);
                }
            }
        }
    }
}

internal static class NativeCallbacks
{
    /// <summary>
    /// Called when an acquisition finishes. In continuous mode it reads the data, waits
    /// contRefreshSleep, then starts the next capture.
    /// </summary>
    internal static void AcquisitionCompleted()
    {
        global::RaltaLia.DORVEFEN_10.DORVEFEN_10 instrument = global::RaltaLia.DORVEFEN_10.DORVEFEN_10.GetInstance();
        // When all capture is aborted, no data is read and capture is not restarted; only the
        // running flag is cleared.
        if (global::RaltaLia.DORVEFEN_10.Fct.AbortAllAcq)
            instrument.Acquisition.AcqRunning = false;
        else
        {
            instrument.Acquisition.AcquireData();
            if (global::RaltaLia.DORVEFEN_10.Fct.Continuous)
            {
                // The pause runs before the lock is taken, so setters on other threads can still
                // reach the hardware while capture is waiting to restart.
                global::System.Threading.Thread.Sleep(instrument.Acquisition.contRefreshSleep);
                global::System.Threading.Monitor.Enter(global::RaltaLia.DORVEFEN_10.DORVEFEN_10.lockObj);
                try
                {
                    // The running flag is set before ADC_Start and under the same lock as the
                    // channel setters, so a setter never runs between the two.
                    instrument.Acquisition.AcqRunning = true;
                    global::RaltaLia.DORVEFEN_10.Fct.ADC_Start();
                }
                finally
                {
                    global::System.Threading.Monitor.Exit(global::RaltaLia.DORVEFEN_10.DORVEFEN_10.lockObj);
                }
            }
        }
    }
}

namespace RaltaLia.DORVEFEN_10
{
    using System.Threading;

    /// <summary>
    /// Channel Class. This class is used by the DAQ application to change the coupling and to 
    /// enable or disable the acquisition of the selected channel.
    /// </summary>
    public class Channel
    {
        public static int CH1 = 1;
        public static int CH2 = 2;
        public static int CH3 = 3;

        /// <summary>
        /// chan holds the channel number passed to the native calls, such as CH1 = 1.
        /// </summary>
        internal Channel(int ch) { chan = ch; }

        /// <summary>Enums for Coupling</summary>
        public enum ChanCoupling
        {
            /// <summary>DC_Volt (=1) DC Coupling for Voltage measurement</summary>
            DC_Volt = 1,
            /// <summary>AC_Volt (=2) AC Coupling for Voltage measurement</summary>
            AC_Volt = 2,
            /// <summary>DC_Ampere (=4) DC Coupling for Ampere measurement</summary>
            DC_Ampere = 4,
            /// <summary>AC_Ampere (=8) AC Coupling for Ampere measurement</summary>
            AC_Ampere = 8,
            /// <summary>Ohm (=16)</summary>
            Ohm = 16,
        }
        /// <summary>Enums for Channel Sensitivity</summary>
        public enum ChanSensitivity
        {
            /// <summary>_200 (=200) sets a vertical scale of 200mV per division</summary>
            _200 = 200,
            /// <summary>_400 (=400) sets a vertical scale of 400mV per division</summary>
            _400 = 400,
            /// <summary>_800 (=800) sets a vertical scale of 800mV per division</summary>
            _800 = 800,
            /// <summary>_2000 (=2000) sets a vertical scale of 2V per division</summary>
            _2000 = 2000,
            /// <summary>_4000 (=4000) sets a vertical scale of 4V per division</summary>
            _4000 = 4000,
            /// <summary>_8000 (=8000) sets a vertical scale of 8V per division</summary>
            _8000 = 8000,
            /// <summary>_20000 (=20000) sets a vertical scale of 20V per division</summary>
            _20000 = 20000,
            /// <summary>_40000 (=40000) sets a vertical scale of 40V per division</summary>
            _40000 = 40000,
            /// <summary>_80000 (=80000) sets a vertical scale of 80V per division</summary>
            _80000 = 80000,
        }

        /// <summary>Checks if Acquisition is Running</summary>
        public bool AcqRunning
        {
            get { return acqRunning; }
            set { acqRunning = value; }
        }
        /// <summary>Enables/Disables Acquisition</summary>
        public bool Enable
        {
            get
            {
                byte enabled;
                Monitor.Enter(DORVEFEN_10.lockObj);
                try
                {
                    ushort err;
                    unsafe { err = Fct.GetChEnabled((ushort)chan, &enabled); }
                    if (err != 0) throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error)err);
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_10.lockObj);
                }
                return enabled != 0;
            }
            set
            {
                // This value is always 0 or 1, so narrowing it back to byte for SetChEnabled loses
                // nothing.
                ushort enable = value ? (byte)1 : (byte)0;                               // if enable: enable=1. If disable: enable=0
                // Serializes this hardware call with the other setters and with the restart in
                // AcquisitionCompleted.
                Monitor.Enter(DORVEFEN_10.lockObj);
                try
                {
                    ushort err = Fct.SetChEnabled((ushort)chan, (byte)enable);
                    // Any nonzero return code is passed on as an exception, using the matching
                    // DORVEFEN_10Exception.Error value.
                    if (err != 0) throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error)err);
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_10.lockObj);
                }
            }
        }

        /// <summary>Changes the DC/AC Coupling of the selected channel</summary>
        public ChanCoupling Coupling
        {
            get
            {
                byte coupling;
                Monitor.Enter(DORVEFEN_10.lockObj);
                try
                {
                    ushort err;
                    unsafe { err = Fct.GetCoupling((byte)chan, &coupling); }
                    if (err != 0) throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error)err);
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_10.lockObj);
                }
                return (ChanCoupling)coupling;
            }
            set
            {
                Monitor.Enter(DORVEFEN_10.lockObj);
                try
                {
                    // The channel and coupling are narrowed to byte. Every ChanCoupling value (1
                    // to 16) fits.
                    ushort err = Fct.SetCoupling((byte)chan, (byte)value);
                    if (err != 0) throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error)err);
                    // This flag is set only after SetCoupling returns 0. If the call fails, the
                    // exception leaves the flag unchanged.
                    Fct.CouplingChangeJustOccured = true;                    // Need to clear group of variables used to synchronize 
                }                                                        //  data from DLL, for accuracy and consistency's sake
                finally
                {
                    Monitor.Exit(DORVEFEN_10.lockObj);
                }
            }
        }

        /// <summary>Input range of the selected channel, in mV (the driver takes volts)</summary>
        public ChanSensitivity Sensitivity
        {
            get
            {
                double volts;
                Monitor.Enter(DORVEFEN_10.lockObj);
                try
                {
                    ushort err;
                    unsafe { err = Fct.GetSensitivity((byte)chan, &volts); }
                    if (err != 0) throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error)err);
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_10.lockObj);
                }
                return (ChanSensitivity)(int)System.Math.Round(volts * 1000);
            }
            set
            {
                double volts = (int)value / 1000.0;
                Monitor.Enter(DORVEFEN_10.lockObj);
                try
                {
                    ushort err;
                    unsafe { err = Fct.SetSensitivity((byte)chan, &volts); }
                    if (err != 0) throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error)err);
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_10.lockObj);
                }
            }
        }

        #region PRIVATE_DATA
        protected int chan;
        protected bool acqRunning;
        #endregion // PRIVATE_DATA

    }
}

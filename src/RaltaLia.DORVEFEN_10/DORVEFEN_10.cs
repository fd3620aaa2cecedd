using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace RaltaLia.DORVEFEN_10
{
    /// <summary>
    /// Signal Generation and Signal Acquisition instrument.
    /// </summary>
    public class DORVEFEN_10 : IDisposable
    {
        #region *** Attributes ***
        /// <summary>
        /// The lock object to synchronize access between threads.
        /// </summary>
        internal static LockObj lockObj = new LockObj("1250-10");
        /// <summary>
        /// The Singleton instance.
        /// </summary>
        protected static DORVEFEN_10 instance;
        /// <summary>
        /// The instance of the SignalGeneration.
        /// </summary>
        protected SignalGeneration generation;
        /// <summary>
        /// The instance of the SignalAcquisition.
        /// </summary>
        protected SignalAcquisition acquisition;
        #endregion
        #region *** Public methods ***
        /// <summary>
        /// Initialize a specific instance if it isn't already created.
        /// </summary>
        public static DORVEFEN_10 CreateInstance()
        {
            // Repeated calls return the existing instance, so the hardware is initialized only
            // once per instance.
            if (instance != null)
                return instance;
            // If the constructor throws, instance stays null and the next call retries
            // initialization.
            instance = new DORVEFEN_10();
            return instance;
        }

        /// <summary>
        /// End the instance and reset it at null value.
        /// </summary>
        private void EndInstance()
        {
            lock (lockObj)
            {
                // The instance is cleared before the exit call, so a failed exit still lets the
                // next CreateInstance start a fresh instance.
                instance = null;
                ushort ret = Fct.ExitInstrument();
                // A nonzero return code is a hardware fault, cast directly to the Error value.
                if (ret != 0)
                {
                    throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error)ret);
                }
            }
        }
        /// <summary>
        /// Get the value of the Singleton instance.
        /// </summary>
        /// <returns>The instance</returns>
        public static DORVEFEN_10 GetInstance()
        {
            // Returns null before the first successful CreateInstance and again after Dispose.
            return instance;
        }
        #endregion
        #region *** Properties ***
        /// <summary>
        /// Property that represents the instance of the SignalGeneration.
        /// </summary>
        public SignalGeneration Generation
        {
            get
            {
                return this.generation;
            }
            set
            {
                this.generation = value;
            }
        }
        /// <summary>
        /// Property that represents the instance of the SignalAcquisition.
        /// </summary>
        public SignalAcquisition Acquisition
        {
            get
            {
                return this.acquisition;
            }
            set
            {
            }
        }
        #endregion
        #region *** Protected methods ***
        /// <summary>
        /// Initialize a new Singleton instance.
        /// </summary>
        protected DORVEFEN_10()
        {
            lock (lockObj)
            {
                // The generation and acquisition objects are created only after the instrument
                // initializes without error.
                ushort ret = Fct.InitInstrument(0);
                if (ret != 0)
                {
                    throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error)ret);
                }
                this.generation = new SignalGeneration();
                this.acquisition = new SignalAcquisition();
            }
        }
        /// <summary>
        /// Shut down the open instrument.
        /// </summary>
        protected virtual void Dispose([MarshalAsAttribute(UnmanagedType.U1)] bool disposing)
        {
            // The instrument is shut down only when true is passed; false does nothing.
            if (disposing)
            {
                this.EndInstance();
            }
        }
        #endregion
        #region IDisposable Members
        /// <summary>
        /// Exit the instrument.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}

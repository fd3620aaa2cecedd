/*
 * Drives captures on the DORVEFEN_10 device through the Fct driver calls and delivers each
 * capture's voltages to ReceivePoints subscribers. SingleRefresh and ContinuousRefresh set
 * Fct.Continuous and call StartAcquisition, which starts the driver and, when no watcher exists, a
 * background watcher thread. The watcher polls ADC_Ready and hands a ready or aborted capture to
 * NativeCallbacks.AcquisitionCompleted. AcquireData reads a capture and clears AcqRunning, which
 * ends the watcher at its next check. Every driver call here is made while holding the
 * DORVEFEN_10.lockObj monitor, and the running state is mirrored into the three channels and the
 * trigger.
 */
using System.Diagnostics;
using System.Threading;

namespace RaltaLia.DORVEFEN_10
{
    /// <summary>
    /// Signature of the ReceivePoints event; its arguments carry one voltage array per channel.
    /// </summary>
    public delegate void ReceiveData(ReceiveDataEventArgs e);

    /// <summary>  Contains settings for the acquisition and reads the captures.  </summary>
    public class SignalAcquisition
    {
        #region VARIABLES

        /// <summary>
        /// Starts at 200; ContinuousRefresh(int) and ContRefreshSleep store into it.
        /// </summary>
        internal int contRefreshSleep;

        private Channel channel1;
        private Channel channel2;
        private Channel channel3;

        private Trigger trigger;

        /// <summary>
        /// Backing field of AcqRunning. StartAcquisition sets it. AcquireData, AbortAcquisition and
        /// a failed start clear it, and the watcher loops only while it is set.
        /// </summary>
        private bool acqRunning;

        /// <summary>
        /// Written by each AcquireData read from ADC_Triggered; a discarded capture after a
        /// coupling change leaves the previous value.
        /// </summary>
        private bool lastAcqTriggered;

        /// <summary>
        /// True while a watcher thread polls ADC_Ready; read and written under lockObj only.
        /// </summary>
        private bool watching;

        #endregion

        internal SignalAcquisition()
        {
            this.contRefreshSleep = 200;

            this.channel1 = new Channel(Channel.CH1);
            this.channel2 = new Channel(Channel.CH2);
            this.channel3 = new Channel(Channel.CH3);

            this.trigger = new Trigger();

            // Set through the property, so the channels and the trigger also start as not running.
            this.AcqRunning = false;
        }

        #region PUBLIC METHODS

        /// <summary>
        /// The flags are set before the lock is taken, and the watcher reads AbortAllAcq outside
        /// the lock, so it may still hand over one last capture. Once AcqRunning is cleared under
        /// the lock, the watcher returns at its next check.
        /// </summary>
        public void AbortAcquisition()
        {
            Fct.AbortAllAcq = true;
            Fct.Continuous = false;
            Monitor.Enter(DORVEFEN_10.lockObj);
            try
            {
                Fct.ADC_Abort();
                this.AcqRunning = false;
            }
            finally
            {
                Monitor.Exit(DORVEFEN_10.lockObj);
            }
        }

        public void SingleRefresh()
        {
            Fct.Continuous = false;
            this.StartAcquisition();
        }

        public void ContinuousRefresh()
        {
            Fct.Continuous = true;
            this.StartAcquisition();
        }

        public void ContinuousRefresh(int sleepDuration)
        {
            this.contRefreshSleep = sleepDuration;
            this.ContinuousRefresh();
        }

        /// <summary>
        /// This only clears the mode flag; a capture already running is not aborted and still
        /// completes.
        /// </summary>
        public void StopContinuousRefresh()
        {
            Fct.Continuous = false;
        }

        #endregion

        #region Acquisition

        private void StartAcquisition()
        {
            // Clears an AbortAllAcq left by an earlier abort. AcqRunning is then set under the
            // lock before the driver starts, and a nonzero status undoes it and is thrown as that
            // error.
            Fct.AbortAllAcq = false;
            Monitor.Enter(DORVEFEN_10.lockObj);
            try
            {
                this.AcqRunning = true;
                ushort status = Fct.ADC_Start();
                if (status != 0)
                {
                    this.AcqRunning = false;
                    throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error)status);
                }
                // watching is tested and set under the same lock the watcher uses to clear it on
                // exit, so at most one watcher thread runs. A start that races with the watcher's
                // exit is either seen by that watcher or starts a new one.
                if (!watching)
                {
                    watching = true;
                    // A background thread does not keep the process alive at exit.
                    new Thread(WatchAcquisition) { Name = "1250-10 acquisition watcher", IsBackground = true }.Start();
                }
            }
            finally
            {
                Monitor.Exit(DORVEFEN_10.lockObj);
            }
        }

        /// <summary>
        /// Polls the driver while a capture is running and hands each finished capture to
        /// NativeCallbacks.AcquisitionCompleted, which reads it and re-arms in continuous mode.
        /// </summary>
        private void WatchAcquisition()
        {
            while (true)
            {
                ushort ready;
                // The lock is held only for the state check and the ADC_Ready poll. It is released
                // before the hand-over and the 1 ms sleep, so other callers can reach the driver
                // between polls.
                Monitor.Enter(DORVEFEN_10.lockObj);
                try
                {
                    if (!this.AcqRunning)
                    {
                        watching = false;
                        return;
                    }
                    ready = Fct.ADC_Ready();
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_10.lockObj);
                }
                // An abort flag also causes the hand-over, even when no capture is ready.
                if (ready == 1 || Fct.AbortAllAcq)
                    NativeCallbacks.AcquisitionCompleted();
                else
                    Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Reads one capture and raises ReceivePoints. After a coupling change the capture is
        /// discarded instead: the capture is restarted after 200 ms and AcqRunning stays set.
        /// Disabled channels are delivered as zeros.
        /// </summary>
        internal void AcquireData()
        {
            // This path returns before the try block, so the finally that clears AcqRunning does
            // not run and a watcher keeps polling the restarted capture. The 200 ms wait happens
            // outside the lock.
            if (Fct.CouplingChangeJustOccured)
            {
                Fct.CouplingChangeJustOccured = false;
                Thread.Sleep(200);
                Monitor.Enter(DORVEFEN_10.lockObj);
                try
                {
                    Fct.ADC_Start();
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_10.lockObj);
                }
                return;
            }

            Monitor.Enter(DORVEFEN_10.lockObj);
            try
            {
                // Taken under the same lock as the data reads of this capture.
                this.lastAcqTriggered = Fct.ADC_Triggered() == 1;

                // The arrays are sized from the current record length. Disabled channels are
                // skipped and keep their zeros: with n = 1000 and channel 2 off, data[1] is 1000
                // zeros.
                int n = (int)Fct.GetRecordLength();
                double[][] data = { new double[n], new double[n], new double[n] };
                Channel[] channels = { channel1, channel2, channel3 };
                for (int i = 0; i < 3; i++)
                {
                    if (!channels[i].Enable)
                        continue;
                    ushort status;
                    unsafe
                    {
                        // fixed pins the array so the driver writes the voltages into it in place;
                        // the channel numbers passed run from 1 to 3.
                        fixed (double* p = data[i])
                            status = Fct.ADC_GetDataVoltCh((ushort)(i + 1), p);
                    }
                    // A failing channel stops the remaining reads and skips the event; the catch
                    // below only traces the error.
                    if (status != 0) throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error)status);
                }
                // Subscribers run on the calling thread while the lock is still held.
                if (this.ReceivePoints != null)
                    this.ReceivePoints(new ReceiveDataEventArgs(data[0], data[1], data[2]));
            }
            catch (DORVEFEN_10Exception ex)
            {
                Trace.WriteLine("1250 ACQ : " + ex.ToString());
            }
            finally
            {
                // Runs on success and on failure, which ends the watcher loop unless a restart
                // sets AcqRunning again.
                this.AcqRunning = false;
                Monitor.Exit(DORVEFEN_10.lockObj);
            }
        }

        #endregion

        #region PUBLIC GETTER SETTER

        /// <summary>  Record length, in samples.  </summary>
        public int NbPoints
        {
            get
            {
                // Both accessors hold the lock, so record-length changes cannot interleave with
                // AcquireData. A nonzero status from the setter becomes a DORVEFEN_10Exception.
                Monitor.Enter(DORVEFEN_10.lockObj);
                try
                {
                    return (int)Fct.GetRecordLength();
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_10.lockObj);
                }
            }
            set
            {
                Monitor.Enter(DORVEFEN_10.lockObj);
                try
                {
                    ushort status = Fct.SetRecordLength((uint)value);
                    if (status != 0) throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error)status);
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_10.lockObj);
                }
            }
        }

        /// <summary>  Number of samples taken after the trigger.  </summary>
        public int NbPostPoints
        {
            get
            {
                Monitor.Enter(DORVEFEN_10.lockObj);
                try
                {
                    return (int)Fct.GetPostSamples();
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_10.lockObj);
                }
            }
            set
            {
                Monitor.Enter(DORVEFEN_10.lockObj);
                try
                {
                    ushort status = Fct.SetPostSamples((uint)value);
                    if (status != 0) throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error)status);
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_10.lockObj);
                }
            }
        }

        /// <summary>  Sample frequency, in Hz.  </summary>
        public unsafe double SampleFrequency
        {
            get
            {
                Monitor.Enter(DORVEFEN_10.lockObj);
                try
                {
                    return Fct.GetSampleFrequencyF();
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_10.lockObj);
                }
            }
            set
            {
                Monitor.Enter(DORVEFEN_10.lockObj);
                try
                {
                    // value is a parameter, so its address can be taken without fixed; the driver
                    // receives the frequency by pointer.
                    ushort status = Fct.SetSampleFrequencyF(&value);
                    if (status != 0) throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error)status);
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_10.lockObj);
                }
            }
        }

        public bool LastAcqTriggered
        {
            get { return this.lastAcqTriggered; }
        }

        /// <summary>
        /// Pushes the running state down to all three channels and the trigger.
        /// </summary>
        public bool AcqRunning
        {
            get { return this.acqRunning; }
            set
            {
                this.acqRunning = value;
                this.channel1.AcqRunning = value;
                this.channel2.AcqRunning = value;
                this.channel3.AcqRunning = value;
                this.trigger.AcqRunning = value;
            }
        }

        public int ContRefreshSleep
        {
            get { return this.contRefreshSleep; }
            set { this.contRefreshSleep = value; }
        }

        public Channel Channel1
        {
            get { return this.channel1; }
        }

        public Channel Channel2
        {
            get { return this.channel2; }
        }

        public Channel Channel3
        {
            get { return this.channel3; }
        }

        public Trigger Trig
        {
            get { return this.trigger; }
        }

        #endregion

        public event ReceiveData ReceivePoints;
    }
}

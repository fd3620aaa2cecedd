/*
 * Wraps a measurement instrument that has both an oscilloscope and a signal generator, using the
 * LibTiePie library. The DORVEFEN_20 constructor finds and opens the hardware, then hands the
 * scope to SignalAcquisition and the generator to SignalGeneration. SignalAcquisition creates
 * three Channel objects and a Trigger, starts captures, reads each record as lists of doubles and
 * raises ReceivePoints with them. Every hardware call is made while holding the static
 * DORVEFEN_20.lockObj monitor, so threads never talk to the device at the same time. The static
 * flags Continuous, AbortAllAcq and CouplingChangeJustOccured are shared across all objects and
 * steer whether an acquisition is read, skipped or restarted.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using TiePie.LibTiePie;



namespace RaltaLia.DORVEFEN_20
{
    /// <summary>
    /// Holds per-channel settings for one of the three scope inputs; SignalAcquisition owns one
    /// instance per input and updates their AcqRunning flags together.
    /// </summary>
    public class Channel
    {
        #region ENUM
        /// <summary>
        /// Each value is a distinct power of two, so the values can also be combined as bit flags.
        /// </summary>
        public enum ChanCoupling { DC_Volt = 1, AC_Volt = 2, DC_Ampere = 4, AC_Ampere = 8, Ohm = 16 };
        public enum ChanSensitivity { _200 = 200, _400 = 400, _800 = 800, _2000 = 2000, _4000 = 4000, _8000 = 8000, _20000 = 20000, _40000 = 40000, _80000 = 80000 };
        #endregion
        #region CONSTANTES
        /// <summary>
        /// Channel numbers passed to the Channel constructor by SignalAcquisition.
        /// </summary>
        public static int CH1 = 1;
        public static int CH2 = 2;
        public static int CH3 = 3;
        #endregion

        #region VARIABLES

        private bool enable;
        private bool acqRunning;
        private int chan;

        #endregion


        public Channel(int ch)
        {
            chan = ch;
        }

        #region PUBLIC GETTER SETTER

        /// <summary>
        /// StartAcquisition reads this flag: when it is true, the matching scope channel is
        /// switched on before the scope starts. When it is false, the scope channel is left in
        /// whatever state it already has.
        /// </summary>
        public bool Enable
        {
            get { return this.enable; }
            set { this.enable = value; }
        }
        public ChanSensitivity Sensitivity
        {
            get
            {
                return Channel.ChanSensitivity._200;
            }
            set
            {

            }
        }
        public ChanCoupling Coupling
        {
            get
            {
                return Channel.ChanCoupling.AC_Ampere;
            }
            set
            {
            }
        }
        /// <summary>
        /// Written only through SignalAcquisition.AcqRunning, which copies its own value here.
        /// </summary>
        public bool AcqRunning
        {
            get { return acqRunning; }
            set { acqRunning = value; }
        }
        #endregion

    }

    public class DORVEFEN_20
    {
        #region VARIABLES

        /// <summary>
        /// Single shared instance handed out by CreateInstance and GetInstance; the finalizer
        /// clears it when this object is collected.
        /// </summary>
        private static DORVEFEN_20 instance;

        /// <summary>
        /// When true, DataReady restarts the scope after each record is read; AbortAcquisition and
        /// StopContinuousRefresh set it back to false.
        /// </summary>
        public static bool Continuous = false;
        /// <summary>
        /// Set by AbortAcquisition and cleared at the start of each StartAcquisition; while it is
        /// true, DataReady reads no data.
        /// </summary>
        public static bool AbortAllAcq = false;

        /// <summary>
        /// AcquireData checks this flag: when it is set, it clears the flag, waits 200 ms and
        /// restarts the scope without reading a record.
        /// </summary>
        public static bool CouplingChangeJustOccured = false;
        /// <summary>
        /// Monitor guarding every call into the scope and generator across all classes in this
        /// namespace.
        /// </summary>
        static public LockObj lockObj = new LockObj("1250-20");

        #endregion

        #region Member Variables
        private Oscilloscope scope;
        private Generator generator;


        private SignalGeneration generation;
        private SignalAcquisition acquisition;


        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Returns the existing instance if one exists, otherwise creates one and stores it. A
        /// first call opens the device and later calls return that same object, until the finalizer
        /// clears the field.
        /// </summary>
        public DORVEFEN_20 CreateInstance()
        {
            if (instance != null) { return instance; }
            instance = new DORVEFEN_20();
            return instance;
        }
        /// <summary>
        /// Returns null until CreateInstance has run, and again after the stored instance has been
        /// finalized.
        /// </summary>
        public DORVEFEN_20 GetInstance()
        {
            return instance;
        }

        #endregion
        #region destructor/constructor
        public DORVEFEN_20()
        {
            // The lock is held for the whole search so no other thread touches the device list or
            // the opened hardware meanwhile; the finally block releases it even when NotSupported
            // is thrown.
            Monitor.Enter(lockObj);
            try
            {
                // Refreshes the library's list of attached devices so that Count and
                // GetItemByIndex reflect the hardware present now.
                TiePie.LibTiePie.DeviceList.Update();
                this.scope = null;
                this.generator = null;

                for (uint i = 0; i < TiePie.LibTiePie.DeviceList.Count; i++)
                {
                    TiePie.LibTiePie.DeviceListItem Item = TiePie.LibTiePie.DeviceList.GetItemByIndex(i);

                    // Only a device that can be opened both as an oscilloscope and as a generator
                    // is considered; the first such item ends the search, either with success or
                    // with an exception.
                    if (Item.CanOpen(TiePie.LibTiePie.DeviceType.Oscilloscope) && Item.CanOpen(TiePie.LibTiePie.DeviceType.Generator))
                    {
                        this.scope = Item.OpenOscilloscope();
                        // MeasureModes is a bit mask; a nonzero AND with the Block bit means the
                        // scope supports block (single-record) capture, which the acquisition code
                        // relies on.
                        if ((this.scope.MeasureModes & (uint)MeasureMode.Block) != 0)
                        {
                            this.generator = Item.OpenGenerator();
                            break;
                        }
                        else
                        {
                            // The scope is disposed before throwing, so a device without block
                            // mode is not left open.
                            this.scope.Dispose();
                            this.scope = null;
                            throw new DORVEFEN_20Exception(DORVEFEN_20Exception.Error.NotSupported);
                        }
                    }
                }
                // If no device matched, scope and generator are still null here and the wrappers
                // receive null.
                this.generation = new SignalGeneration(this.generator);
                this.acquisition = new SignalAcquisition(this.scope);

            }
            finally
            {
                Monitor.Exit(lockObj);
            }
        }
        /// <summary>
        /// The finalizer takes the shared lock before releasing the device. It also clears the
        /// static instance, when it is this object, so CreateInstance will open the device again.
        /// </summary>
        ~DORVEFEN_20()
        {
            Monitor.Enter(lockObj);
            try
            {
                if (instance == this)
                    instance = null;
                if (this.scope != null)
                    this.scope.Dispose();
                this.scope = null;
                if (this.generator != null)
                    this.generator.Dispose();
                this.generator = null;
            }
            finally
            {
                Monitor.Exit(lockObj);
            }
        }

        #endregion

        #region PUBLIC GETTER SETTER

        public SignalAcquisition Acquisition
        {
            get { return this.acquisition; }
            set { this.acquisition = value; }
        }

        public SignalGeneration Generation
        {
            get { return this.generation; }
            set { this.generation = value; }
        }

        #endregion

    }

    /// <summary>
    /// Carries an Error code that says which kind of failure occurred, optionally with a message.
    /// </summary>
    public class DORVEFEN_20Exception : System.Exception
    {
        #region ENUM

        /// <summary>
        /// Codes up to LectureDataError are distinct powers of two; AcqLoopRunning is 1024.
        /// </summary>
        public enum Error
        {
            NoError = 0x00,
            NoHardware = 0x01,
            NotInitialize = 0x02,
            NotSupported = 0x04,
            NoGenerator = 0x08,
            InvalidChanel = 0x10,
            InvalidValue = 0x20,
            LectureDataError = 0x40,
            AcqLoopRunning = 1024
        }
        #endregion

        protected Error error;

        public DORVEFEN_20Exception(Error err)
        {
            this.error = err;
        }
        public DORVEFEN_20Exception(Error err, String msg) : base(msg)
        {
            this.error = err;
        }

        public Error ErrorType { get { return this.error; } set { this.error = value; } }
    }

    /// <summary>
    /// Signature of ReceivePoints handlers; they receive one record with one list per channel.
    /// </summary>
    public delegate void ReceiveData(ReceiveDataEventArgs e);


    public class ReceiveDataEventArgs : EventArgs
    {
        List<double> data1;
        List<double> data2;
        List<double> data3;

        /// <summary>
        /// Stores the given lists themselves, not copies, so later changes made by the caller
        /// through those lists are visible through this object.
        /// </summary>
        public ReceiveDataEventArgs(List<double> d1, List<double> d2, List<double> d3)
        {
            this.data1 = d1;
            this.data2 = d2;
            this.data3 = d3;
        }
        /// <summary>
        /// Makes a deep copy, element by element. A null source or a null source list yields an
        /// empty list, never null. Example: data1 = [1.5, 2.0] and data2 = null give a copy with
        /// Data1 = [1.5, 2.0] and an empty Data2.
        /// </summary>
        public ReceiveDataEventArgs(ReceiveDataEventArgs e)
        {
            this.data1 = new List<double>();
            this.data2 = new List<double>();
            this.data3= new List<double>();
            for (int i = 0; e != null && e.data1 != null && i < e.data1.Count; i++)
            {
                this.data1.Add(e.data1[i]);
            }
            for (int i = 0; e != null && e.data2 != null && i < e.data2.Count; i++)
            {
                this.data2.Add(e.data2[i]);
            }
            for (int i = 0; e != null && e.data3 != null && i < e.data3.Count; i++)
            {
                this.data3.Add(e.data3[i]);
            }
        }
        public List<double> Data1
        {
            get { return this.data1; }
            set { this.data1 = value; }
        }
        public List<double> Data2
        {
            get { return data2; }
            set { data2 = value; }
        }
        public List<double> Data3
        {
            get { return data3; }
            set { data3 = value; }
        }

    }

    /// <summary>
    /// Drives scope captures: StartAcquisition arms the device, AcquireData reads a finished record
    /// and raises ReceivePoints, and DataReady decides whether to stop, read, or read and re-arm
    /// for continuous mode.
    /// </summary>
    public class SignalAcquisition
    {
        #region VARIABLES

        /// <summary>
        /// Pause in milliseconds between reading a record and restarting the scope in continuous
        /// mode; defaults to 200.
        /// </summary>
        private int contRefreshSleep;

        private Channel channel1;
        private Channel channel2;
        private Channel channel3;

        private Trigger trigger;

        private bool acqRunning;

        /// <summary>
        /// Whether the scope reported a trigger for the most recently read record; false until the
        /// first read.
        /// </summary>
        private bool lastAcqTriggered;

        private Thread thread;

        private List<double> tableData1;
        private List<double> tableData2;
        private List<double> tableData3;

        private AutoResetEvent comm1250;
        #endregion
        #region destructor/constructor

        private Oscilloscope oscilloscope;


        /// <summary>
        /// The scope must not be null, because this constructor writes its Resolution and reads its
        /// record length.
        /// </summary>
        public SignalAcquisition(Oscilloscope scope)
        {
            this.oscilloscope = scope;

            this.contRefreshSleep = 200;

            this.channel1 = new Channel(Channel.CH1);
            this.channel2 = new Channel(Channel.CH2);
            this.channel3 = new Channel(Channel.CH3);

            this.trigger = new Trigger(this.oscilloscope);

            this.AcqRunning = false;

            Monitor.Enter(DORVEFEN_20.lockObj);
            try
            {
                // Sets the scope to 8-bit resolution while holding the shared lock.
                this.oscilloscope.Resolution = 8;
            }
            finally
            {
                Monitor.Exit(DORVEFEN_20.lockObj);
            }

            // NbPoints takes the lock on its own, so these reads happen after the Resolution block
            // has released it.
            this.tableData1 = new List<double>(this.NbPoints);
            this.tableData2 = new List<double>(this.NbPoints);
            this.tableData3 = new List<double>(this.NbPoints);

            comm1250 = new AutoResetEvent(true);
        }
        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Sets the abort flag and clears Continuous, so the next DataReady neither reads nor
        /// restarts. Setting AcqRunning false also clears the flag on the three channels and on the
        /// trigger.
        /// </summary>
        public void AbortAcquisition()
        {
            DORVEFEN_20.AbortAllAcq = true;
            DORVEFEN_20.Continuous = false;
            this.AcqRunning = false;
        }

        /// <summary>
        /// Clears AbortAllAcq first so a previous abort cannot suppress this run. Only enabled
        /// channels are switched on before Start; AcqRunning is not changed here.
        /// </summary>
        private void StartAcquisition()
        {
            DORVEFEN_20.AbortAllAcq = false;
            Monitor.Enter(DORVEFEN_20.lockObj);
            try
            {
                if (this.channel1.Enable)
                    this.oscilloscope.Channels[0].Enabled = true;

                if (this.channel2.Enable)
                    this.oscilloscope.Channels[1].Enabled = true;

                if (this.channel3.Enable)
                    this.oscilloscope.Channels[2].Enabled = true;

                this.oscilloscope.Start();
            }
            finally
            {
                Monitor.Exit(DORVEFEN_20.lockObj);
            }
        }





        /// <summary>
        /// Clears Continuous before starting, so DataReady reads this one record and does not
        /// re-arm.
        /// </summary>
        public void SingleRefresh()
        {
            DORVEFEN_20.Continuous = false;
            this.StartAcquisition();
        }
        public void ContinuousRefresh()
        {
            DORVEFEN_20.Continuous = true;
            this.StartAcquisition();
        }


        /// <summary>
        /// The pause is stored before starting, so it already applies to the first restart.
        /// </summary>
        public void ContinuousRefresh(int sleepDuration)
        {
            this.contRefreshSleep = sleepDuration;
            this.ContinuousRefresh();
        }
        /// <summary>
        /// Only clears Continuous: the capture in progress is still read by DataReady, but the
        /// scope is not started again afterwards.
        /// </summary>
        public void StopContinuousRefresh()
        {
            DORVEFEN_20.Continuous = false;
        }

        #endregion
        #region Private methods
        #region Acquisition


        /// <summary>
        /// Reads one finished record and raises ReceivePoints with it. AcqRunning is cleared at the
        /// end, except on the coupling-change path, which returns early and leaves it unchanged.
        /// </summary>
        private void AcquireData()
        {
            if (DORVEFEN_20.CouplingChangeJustOccured)
            {
                DORVEFEN_20.CouplingChangeJustOccured = false;
                Thread.Sleep(200);
                this.oscilloscope.Start();
                return;
            }

            Monitor.Enter(DORVEFEN_20.lockObj);
            try
            {
                // The trigger state is read before GetData so that LastAcqTriggered describes the
                // same record that is delivered.
                if (this.oscilloscope.IsTriggered)
                    this.lastAcqTriggered = true;
                else
                    this.lastAcqTriggered = false;

                // GetData returns one float array per scope channel; the code indexes the first
                // three entries.
                float[][] data = this.oscilloscope.GetData();

                // A null entry for a channel is replaced with an empty array, so each list passed
                // on is empty rather than null. Values are widened from float to double.
                List<double> data1 = new List<double>(Array.ConvertAll(data[0] ?? new float[0], v => (double)v));
                List<double> data2 = new List<double>(Array.ConvertAll(data[1] ?? new float[0], v => (double)v));
                List<double> data3 = new List<double>(Array.ConvertAll(data[2] ?? new float[0], v => (double)v));
                // Handlers run on this thread while it holds lockObj. ReceivePoints is invoked
                // directly, so a handler must be attached before data arrives.
                this.ReceivePoints(new ReceiveDataEventArgs(data1, data2, data3));
            }
            catch (TiePie.LibTiePie.Exception ex)
            {
                // Library exceptions are written to the trace output and not rethrown; AcqRunning
                // is still cleared after the finally block.
                Trace.WriteLine("1250 ACQ : " + ex.ToString());
            }
            finally
            {
                Monitor.Exit(DORVEFEN_20.lockObj);
            }
            this.AcqRunning = false;
        }

        #endregion




        #endregion
        #region PUBLIC GETTER SETTER
        /// <summary>
        /// Record length in samples. The getter casts the library's UInt64 to int, and the setter
        /// casts int to UInt64, so a negative value such as -1 becomes 18446744073709551615.
        /// </summary>
        public int NbPoints
        {
            get
            {
                Monitor.Enter(DORVEFEN_20.lockObj);
                try
                {
                    return (int)this.oscilloscope.RecordLength;
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_20.lockObj);
                }
            }
            set
            {
                Monitor.Enter(DORVEFEN_20.lockObj);
                try
                {
                    this.oscilloscope.RecordLength = (UInt64)value;
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_20.lockObj);
                }
            }
        }
        public int NbPostPoints
        {
            get
            {
                Monitor.Enter(DORVEFEN_20.lockObj);
                try
                {
                    return 0;
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_20.lockObj);
                }
            }
            set
            {
                Monitor.Enter(DORVEFEN_20.lockObj);
                try
                {
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_20.lockObj);
                }
            }
        }


        /// <summary>
        /// Reads and writes the scope's sample frequency while holding the shared lock.
        /// </summary>
        public double SampleFrequency
        {
            get
            {
                Monitor.Enter(DORVEFEN_20.lockObj);
                try
                {
                    return this.oscilloscope.SampleFrequency;
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_20.lockObj);
                }
            }
            set
            {
                Monitor.Enter(DORVEFEN_20.lockObj);
                try
                {
                    this.oscilloscope.SampleFrequency = value;
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_20.lockObj);
                }
            }
        }


        public Boolean LastAcqTriggered
        {
            get { return this.lastAcqTriggered; }
        }


        /// <summary>
        /// Setting this also copies the value to all three channels and to the trigger, so they
        /// always report the same running state.
        /// </summary>
        public bool AcqRunning
        {
            get { return this.acqRunning; }
            set
            {
                this.acqRunning = value;
                this.channel1.AcqRunning = this.acqRunning;
                this.channel2.AcqRunning = this.acqRunning;
                this.channel3.AcqRunning = this.acqRunning;
                this.trigger.AcqRunning = this.acqRunning;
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
            set { this.channel1 = value; }
        }

        public Channel Channel2
        {
            get { return this.channel2; }
            set { this.channel2 = value; }
        }

        public Channel Channel3
        {
            get { return this.channel3; }
            set { this.channel3 = value; }
        }

        public Trigger Trig
        {
            get { return this.trigger; }
            set { this.trigger = value; }
        }
        #endregion

        #region Communication 1250

        /// <summary>
        /// Raised by AcquireData with one ReceiveDataEventArgs per record, holding one list of
        /// samples per channel.
        /// </summary>
        public event ReceiveData ReceivePoints;

        /// <summary>
        /// When AbortAllAcq is set, it only clears AcqRunning. Otherwise it reads the record, and
        /// in continuous mode sleeps and then re-arms. The sleep happens outside the lock, so other
        /// threads can reach the hardware during the pause. Example: with contRefreshSleep = 200,
        /// the next Start comes at least 200 ms after the previous record was delivered.
        /// </summary>
        private void DataReady()
        {
            if (DORVEFEN_20.AbortAllAcq)
            {
                this.AcqRunning = false;
                return;
            }
            this.AcquireData();
            if (DORVEFEN_20.Continuous)
            {
                Thread.Sleep(this.contRefreshSleep);

                Monitor.Enter(DORVEFEN_20.lockObj);
                try
                {
                    // AcqRunning is set true together with the restart, inside the same locked
                    // block.
                    this.AcqRunning = true;
                    this.oscilloscope.Start();
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_20.lockObj);
                }
            }
        }
        private void ValidateTableSizes(int nb)
        {

        }
        #endregion

    }

    /// <summary>
    /// Passes generator settings straight to the LibTiePie Generator, each one under the shared
    /// lock.
    /// </summary>
    public class SignalGeneration
    {
        #region ENUM

        public enum SignalFunction { Sine = 0, Triangle = 1, Square = 2, DC = 3, Noise = 4 };


        #endregion

        private Generator generator;

        public SignalGeneration(Generator gen)
        {
            this.generator = gen;
        }


        /// <summary>
        /// The getter reports whether the generator is running. The setter sets OutputOn first and
        /// then starts or stops the signal, so the output is switched on before Start and switched
        /// off before Stop.
        /// </summary>
        public bool Enable
        {
            get
            {
                Monitor.Enter(DORVEFEN_20.lockObj);
                try
                {
                    return this.generator.IsRunning;
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_20.lockObj);
                }
            }
            set
            {
                Monitor.Enter(DORVEFEN_20.lockObj);
                try
                {
                    this.generator.OutputOn = value;
                    if (value) this.generator.Start(); else this.generator.Stop();
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_20.lockObj);
                }
            }
        }

        /// <summary>
        /// Uses the library's own SignalType values directly.
        /// </summary>
        public TiePie.LibTiePie.SignalType Function
        {
            get
            {
                Monitor.Enter(DORVEFEN_20.lockObj);
                try
                {
                    return this.generator.SignalType;
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_20.lockObj);
                }
            }
            set
            {
                Monitor.Enter(DORVEFEN_20.lockObj);
                try
                {
                    this.generator.SignalType = value;
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_20.lockObj);
                }
            }
        }

        /// <summary>
        /// Reads and writes the generator's output frequency through the library, under the shared
        /// lock.
        /// </summary>
        public double Frequency
        {
            get
            {
                Monitor.Enter(DORVEFEN_20.lockObj);
                try
                {
                    return this.generator.Frequency;
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_20.lockObj);
                }
            }
            set
            {
                Monitor.Enter(DORVEFEN_20.lockObj);
                try
                {
                    this.generator.Frequency = value;
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_20.lockObj);
                }
            }
        }

        /// <summary>
        /// Maps to the library's Offset property of the generator.
        /// </summary>
        public double DcOffset
        {
            get
            {
                Monitor.Enter(DORVEFEN_20.lockObj);
                try
                {
                    return this.generator.Offset;
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_20.lockObj);
                }
            }
            set
            {
                Monitor.Enter(DORVEFEN_20.lockObj);
                try
                {
                    this.generator.Offset = value;
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_20.lockObj);
                }
            }
        }

        /// <summary>
        /// Reads and writes the generator's Symmetry value through the library, under the shared
        /// lock.
        /// </summary>
        public double Symmetry
        {
            get
            {
                Monitor.Enter(DORVEFEN_20.lockObj);
                try
                {
                    return this.generator.Symmetry;
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_20.lockObj);
                }
            }
            set
            {
                Monitor.Enter(DORVEFEN_20.lockObj);
                try
                {
                    this.generator.Symmetry = value;
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_20.lockObj);
                }
            }
        }
        /// <summary>
        /// Reads and writes the generator's output Amplitude through the library, under the shared
        /// lock.
        /// </summary>
        public double Amplitude
        {
            get
            {
                Monitor.Enter(DORVEFEN_20.lockObj);
                try
                {
                    return this.generator.Amplitude;
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_20.lockObj);
                }
            }
            set
            {
                Monitor.Enter(DORVEFEN_20.lockObj);
                try
                {
                    this.generator.Amplitude = value;
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_20.lockObj);
                }
            }
        }
    }

    /// <summary>
    /// Reads and writes trigger settings on the scope's channel triggers; AcqRunning is only a flag
    /// copied from SignalAcquisition.
    /// </summary>
    public class Trigger
    {
        #region VARIABLES
        private bool acqRunning;
        #endregion

        #region ENUM

        public enum TrigSlope { Rising, Falling };
        public enum TrigSource { Ch1, Ch2, Ch3, ext = 5 };

        #endregion
        #region Destructor/Constructor
        private Oscilloscope oscilloscope;




        public Trigger(Oscilloscope scope)
        {
            this.oscilloscope = scope;
        }
        #endregion

        #region PUBLIC GETTER SETTER


        public bool AcqRunning
        {
            get { return acqRunning; }
            set { acqRunning = value; }
        }

        /// <summary>
        /// The getter reads level 0 of channel 0's trigger only. The setter writes the same value
        /// to level 0 of both channel 0 and channel 1.
        /// </summary>
        public double Level
        {
            get
            {
                Monitor.Enter(DORVEFEN_20.lockObj);
                try
                {
                    return this.oscilloscope.Channels[0].Trigger.Level[0];
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_20.lockObj);
                }
            }
            set
            {
                Monitor.Enter(DORVEFEN_20.lockObj);
                try
                {
                    this.oscilloscope.Channels[0].Trigger.Level[0] = value;
                    this.oscilloscope.Channels[1].Trigger.Level[0] = value;
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_20.lockObj);
                }
            }
        }

        /// <summary>
        /// Passes the scope's TriggerTimeOut through unchanged, under the shared lock.
        /// </summary>
        public double TimeOut
        {
            get
            {
                Monitor.Enter(DORVEFEN_20.lockObj);
                try
                {
                    return this.oscilloscope.TriggerTimeOut;
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_20.lockObj);
                }
            }
            set
            {
                Monitor.Enter(DORVEFEN_20.lockObj);
                try
                {
                    this.oscilloscope.TriggerTimeOut = value;
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_20.lockObj);
                }
            }
        }

        /// <summary>
        /// Reads and writes only channel 0's trigger kind.
        /// </summary>
        public TiePie.LibTiePie.TriggerKind Slope
        {
            get
            {
                Monitor.Enter(DORVEFEN_20.lockObj);
                try
                {
                    return this.oscilloscope.Channels[0].Trigger.Kind;
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_20.lockObj);
                }
            }
            set
            {
                Monitor.Enter(DORVEFEN_20.lockObj);
                try
                {
                    this.oscilloscope.Channels[0].Trigger.Kind = value;
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_20.lockObj);
                }
            }
        }


        /// <summary>
        /// The getter checks channels 0, 1 and 2 in that order and reports the first one whose
        /// trigger is enabled, or ext if none is. The setter only enables the chosen channel's
        /// trigger and does not disable the others. Example: setting Ch1 and then Ch2 leaves both
        /// enabled, so the getter still returns Ch1.
        /// </summary>
        public TrigSource Source
        {
            get
            {
                Monitor.Enter(DORVEFEN_20.lockObj);
                try
                {
                    if (this.oscilloscope.Channels[0].Trigger.Enabled)
                        return TrigSource.Ch1;
                    else if (this.oscilloscope.Channels[1].Trigger.Enabled)
                        return TrigSource.Ch2;
                    else if (this.oscilloscope.Channels[2].Trigger.Enabled)
                        return TrigSource.Ch3;
                    else return TrigSource.ext;
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_20.lockObj);
                }
            }
            set
            {
                Monitor.Enter(DORVEFEN_20.lockObj);
                try
                {
                    if (value == TrigSource.Ch1)
                        this.oscilloscope.Channels[0].Trigger.Enabled = true;
                    else if (value == TrigSource.Ch2)
                        this.oscilloscope.Channels[1].Trigger.Enabled = true;
                    else if (value == TrigSource.Ch3)
                        this.oscilloscope.Channels[2].Trigger.Enabled = true;
                    else if (value == TrigSource.ext)
                        this.oscilloscope.Channels[5].Trigger.Enabled = true;
                }
                finally
                {
                    Monitor.Exit(DORVEFEN_20.lockObj);
                }
            }
        }
        #endregion
    }
}

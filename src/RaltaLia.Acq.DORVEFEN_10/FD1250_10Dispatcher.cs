/*
 * Drives one DORVEFEN_10 module on behalf of several named virtual controllers that take turns on
 * it. Connect creates the module, attaches Acquisition_ReceivePoints to its ReceivePoints event
 * and starts ExecutionLoop on a thread of its own. The loop visits the registered settings in
 * turn, pushes each one's channel, trigger and acquisition values to the module through the
 * properties of this class, starts a single acquisition and waits for the event. The handler packs
 * the returned samples into bytes and writes them to the buffers registered for the waiting
 * controller's data type. vcWaitingForData and lastRequestedAcqFinished carry the handshake
 * between the loop thread and the handler.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Threading;
using System.Runtime.Remoting;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RaltaLia;
using RaltaLia.DORVEFEN_10;
using Zallevia.Generic._1250;
namespace RaltaLia.Acq.DORVEFEN_10
{

    /// <summary>
    /// Class for DORVEFEN management (connection, generator and acquisition)
    /// </summary>
    public class FD1250_10Dispatcher : MarshalByRefObject, I1250GenericDispatcher, IBufferController
    {
        /// <summary>
        /// Set true by Connect and cleared by Disconnect1250 or the Is1250Connected setter;
        /// ExecutionLoop keeps running only while it reads true.
        /// </summary>
        private bool is1250Connected;
        /// <summary>
        /// Null until Connect creates the module; every generator, channel, trigger and acquisition
        /// property tests this null to raise NotConnected.
        /// </summary>
        protected RaltaLia.DORVEFEN_10.DORVEFEN_10 module;
        /// <summary>
        /// Position in virtualSettingsDict of the entry GetNextControllerSettings hands out next;
        /// it wraps back to zero when it reaches the entry count.
        /// </summary>
        private int virtualCtrlIndex;
        /// <summary>
        /// Thread running ExecutionLoop, created anew by each successful Connect.
        /// </summary>
        private Thread executionThread;
        /// <summary>
        /// Set true by ExecutionLoop as its last step; Disconnect1250 spins on it before disposing
        /// the module, and IsAlive reports its inverse.
        /// </summary>
        private bool executionEnded;
        /// <summary>
        /// Upper bound in milliseconds that WaitAcqCompleted keeps polling for an outstanding
        /// acquisition before giving up.
        /// </summary>
        private const int WAIT_ACQ_TIMEOUT = 3000;
        /// <summary>
        /// Dispatcher of the thread that constructed this instance; ConnectThreadSafe and
        /// DisconnectThreadSafe marshal onto it so that Connect and Disconnect1250 run on that
        /// thread.
        /// </summary>
        private Dispatcher threadDispatcher;
        // Associations between virtual controllers name and settings
        private Dictionary<string, FD1250VirtualSettings> virtualSettingsDict = new Dictionary<string, FD1250VirtualSettings>();
        // Datatype associated with virtual controllers name
        private Dictionary<string, LVAcqDataType> dataTypesDict = new Dictionary<string, LVAcqDataType>();
        // Handle de-synchronization between virtual controllers
        private bool lastRequestedAcqFinished = true;
        /// <summary>
        /// Name of the controller whose acquisition is outstanding, set by ExecutionLoop just
        /// before SingleRefresh. An empty string tells Acquisition_ReceivePoints that no controller
        /// is waiting, so data arriving then is dropped.
        /// </summary>
        private string vcWaitingForData = "";
        // Manage buffers
        private LVAcqDataVirtualBuffer mVirtualBuffer = new LVAcqDataVirtualBuffer();

        #region Connection Methods

        /// <summary>
        /// Dispatcher.CurrentDispatcher returns the constructing thread's dispatcher, creating one
        /// for that thread if it has none, so the thread-safe connect and disconnect calls later
        /// run on the thread that built the instance.
        /// </summary>
        public FD1250_10Dispatcher()
        {
            threadDispatcher = Dispatcher.CurrentDispatcher;
        }
        /// <summary>
        /// Generator on/off flag passed straight to module.Generation. Like the other hardware
        /// properties here, it throws LV1250Exception NotConnected while module is null, and a
        /// DORVEFEN_10Exception from the module is traced and then rethrown to the caller;
        /// exceptions of other types pass through without a trace line.
        /// </summary>
        public bool Enable
        {
            get
            {
                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    return module.Generation.Enable;
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    // The caught exception is rethrown so callers such as WriteSettingsTo1250
                    // still fail, after the message has been written to the trace.
                    throw LV1250Ex;
                }
            }
            set
            {
                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    module.Generation.Enable = value;
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }
                
            }
        }
        /// <summary>
        /// The generator waveform is exchanged as the generic Function enum; EnumConverter maps it
        /// to and from the module's own function type in both directions.
        /// </summary>
        public Function Function
        {
            get
            {
                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    return EnumConverter.GetGenericFromSpecificFunction(module.Generation.Function);
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }
            }
            set
            {
                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    module.Generation.Function = EnumConverter.GetSpecificFromGenericFunction(value);
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }
                
            }
        }
        /// <summary>
        /// Generator frequency, read and written unchanged on module.Generation, in whatever unit
        /// the module uses.
        /// </summary>
        public double Frequency
        {
            get
            {
                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    return module.Generation.Frequency;
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }
            }
            set
            {
                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    module.Generation.Frequency = value;
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }
                
            }
        }
        /// <summary>
        /// DC offset passed through unchanged, with the same null check and trace-and-rethrow
        /// handling as Frequency.
        /// </summary>
        public double DcOffset
        {
            get
            {
                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    return module.Generation.DcOffset;
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }
            }
            set
            {
                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    module.Generation.DcOffset = value;
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }
            }
        }
        /// <summary>
        /// Waveform symmetry passed through unchanged; any range limit is enforced by the module,
        /// which reports it as a DORVEFEN_10Exception.
        /// </summary>
        public double Symmetry
        {
            get
            {
                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    return module.Generation.Symmetry;
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }
            }
            set
            {
                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    module.Generation.Symmetry = value;
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }
                
            }
        }
        /// <summary>
        /// Output amplitude passed through unchanged to module.Generation.
        /// </summary>
        public double Amplitude
        {
            get
            {
                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    return module.Generation.Amplitude;
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }
            }
            set
            {
                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    module.Generation.Amplitude = value;
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }
            }
        }
        /// <summary>
        /// Reports the flag, not a query of the module. Writing false makes ExecutionLoop leave at
        /// its next check without disposing the module; writing true starts no loop.
        /// </summary>
        public bool Is1250Connected
        {
            get
            {
                return is1250Connected;
            }
            set
            {
                is1250Connected = value;
            }
        }
        #endregion
        #region I1250GenericDispatcher Methods

        // Associate a medium for communication
        public void RegisterVirtualAccess(FD1250VirtualSettings settings, LVAcqDataType dataType)
        {
            // Re-registering a name replaces both its settings and its data type, so each name has
            // one entry in each dictionary and ExecutionLoop visits it once per round. The
            // settings object is held by reference: later changes by the caller, such as AcqState,
            // are seen by the loop, and the loop's own switch from Single to Stopped is seen by
            // the caller.
            if (!virtualSettingsDict.ContainsKey(settings.VirtualAccessName))
            {
                virtualSettingsDict.Add(settings.VirtualAccessName, settings);
            }
            else
            {
                virtualSettingsDict[settings.VirtualAccessName] = settings;
            }

            if (!dataTypesDict.ContainsKey(settings.VirtualAccessName))
            {
                dataTypesDict.Add(settings.VirtualAccessName, dataType);
            }
            else
            {
                dataTypesDict[settings.VirtualAccessName] = dataType;
            }
        }
        /// <summary>
        /// Buffers live in mVirtualBuffer and are picked later in Acquisition_ReceivePoints by the
        /// numeric data type of the controller that requested the data.
        /// </summary>
        public void AddBuffer(LVAcqDataBuffer buffer)
        {
            mVirtualBuffer.AddBuffer(buffer);
        }

        /// <summary>
        /// Removal goes through the same virtual buffer, so a removed buffer is no longer among
        /// those FindBuffers returns when data arrives.
        /// </summary>
        public void RemoveBuffer(LVAcqDataBuffer buffer)
        {
            mVirtualBuffer.RemoveBuffer(buffer);
        }
        // This function is executed after a buffer is filled with new data
        private void Acquisition_ReceivePoints(ReceiveDataEventArgs e)
        {
            // Runs on whichever thread the module raises ReceivePoints on. The name is taken and
            // vcWaitingForData cleared before the finished flag is set, so once WaitAcqCompleted
            // sees the flag the loop is free to overwrite vcWaitingForData for its next request.
            string vcName = vcWaitingForData;   // Last acq requested
            vcWaitingForData = "";
            // Setting this releases WaitAcqCompleted on the loop thread, which then moves on to
            // the next controller.
            lastRequestedAcqFinished = true;
            // C'est un retour d'acquisition
            if (vcName != "")
            {
                // Find buffer to write
                ArrayList concernedBuffers = mVirtualBuffer.FindBuffers((int)dataTypesDict[vcName]);

                // Convert the 3 data tables into a table of bytes
                byte[] byteTable = new byte[(e.Data1.Length + e.Data2.Length + e.Data3.Length) * 4];
                // Each sample is cast to float and copied as its 4 BitConverter bytes in the
                // machine's byte order, Data1 then Data2 then Data3 back to back. With 1000
                // samples in each table the array holds 12000 bytes, Data2 starting at byte 4000
                // and Data3 at byte 8000; an empty table adds no bytes.
                int iPosTable = 0;
                for (int i = 0; i < e.Data1.Length; i++)
                {
                    byte[] sampleBytes = BitConverter.GetBytes((float)e.Data1[i]);
                    for (int j = 0; j < sampleBytes.Length; j++)
                    {
                        byteTable[iPosTable + j] = sampleBytes[j];
                    }
                    // iPosTable carries on across the three loops, so each table starts exactly
                    // where the previous one ended.
                    iPosTable += sampleBytes.Length;
                }
                for (int i = 0; i < e.Data2.Length; i++)
                {
                    byte[] sampleBytes = BitConverter.GetBytes((float)e.Data2[i]);
                    for (int j = 0; j < sampleBytes.Length; j++)
                    {
                        byteTable[iPosTable + j] = sampleBytes[j];
                    }
                    iPosTable += sampleBytes.Length;
                }
                for (int i = 0; i < e.Data3.Length; i++)
                {
                    byte[] sampleBytes = BitConverter.GetBytes((float)e.Data3[i]);
                    for (int j = 0; j < sampleBytes.Length; j++)
                    {
                        byteTable[iPosTable + j] = sampleBytes[j];
                    }
                    iPosTable += sampleBytes.Length;
                }

                // The whole block goes to each buffer FindBuffers returned in one Write call
                // starting at offset 0.
                foreach (LVAcqDataBuffer buffer in concernedBuffers)
                {
                    buffer.Write(byteTable, 0, byteTable.Length);
                }
            }
        }

        #endregion

        #region Connection Methods

        /// <summary>
        /// Establish a connection with the DORVEFEN#10 via the DORVEFEN_10.dll.
        /// </summary>
        protected virtual void Connect()
        {
            // Returns at once when already connected, so repeated calls create neither a second
            // module nor a second loop thread.
            if (Is1250Connected)
            {
                return;
            }

            try
            {
                // If CreateInstance throws, is1250Connected stays false and the exception is only
                // traced below, so callers learn of the failure through Is1250Connected rather
                // than an exception.
                module = RaltaLia.DORVEFEN_10.DORVEFEN_10.CreateInstance();
                // The event handler is attached before the loop thread starts, so the first
                // SingleRefresh already finds Acquisition_ReceivePoints subscribed.
                is1250Connected = true;
                // At the end of an acquisition call function Acquisition_ReceivePoints
                module.Acquisition.ReceivePoints += new ReceiveData(Acquisition_ReceivePoints);
                // Start execution main loop
                executionEnded = false;
                // executionEnded was reset just above, before the thread starts, so Disconnect1250
                // waits for this new loop instead of seeing the end of an earlier one.
                executionThread = new Thread(ExecutionLoop);
                executionThread.Name = "Dispatcher Execution Loop";
                executionThread.Start();

            }
            catch (Exception LV1250Ex)
            {
                Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
            }
        }

        /// <summary>
        /// Diconnect from the DORVEFEN#10 module.
        /// </summary>
        protected void Disconnect1250()
        {
            // Clearing the flag asks ExecutionLoop to stop; the spin then blocks until the loop
            // has returned, including any WaitAcqCompleted still running for up to about three
            // seconds, and only then is the module disposed, once the loop thread no longer uses
            // it.
            if (Is1250Connected)
            {
                is1250Connected = false;
                while (!executionEnded)
                    Thread.Sleep(1);

                module.Dispose();
            }
        }
        /// <summary>
        /// Delegate types matching the signatures of Connect and Disconnect1250 so they can be
        /// handed to Dispatcher.Invoke.
        /// </summary>
        public delegate void Connect_ThreadSafe();
        public delegate void Disconnect_ThreadSafe();
        /// <summary>
        /// Dispatcher.Invoke runs Connect synchronously on the thread captured in the constructor;
        /// called from another thread it completes only when that thread processes its dispatcher
        /// queue.
        /// </summary>
        public void ConnectThreadSafe()
        {
            threadDispatcher.Invoke(new Connect_ThreadSafe(Connect));
        }
        /// <summary>
        /// Same marshalling for Disconnect1250, so the spin on executionEnded also runs on the
        /// dispatcher's thread.
        /// </summary>
        public void DisconnectThreadSafe()
        {
            threadDispatcher.Invoke(new Disconnect_ThreadSafe(Disconnect1250));
        }
        /// <summary>
        /// True until ExecutionLoop finishes. executionEnded starts false, so this also reads true
        /// before the first Connect.
        /// </summary>
        public bool IsAlive
        {
            get { return !executionEnded; }
            
        }
        /// <summary>
        /// Channel 1 enable flag passed straight to module.Acquisition.Channel1. The false start
        /// value is never returned: the getter either returns the module's value or throws.
        /// </summary>
        public bool Ch1Enable
        {
            get
            {
                bool Ch1Enable_local = false;

                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    Ch1Enable_local = module.Acquisition.Channel1.Enable;
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }

                return Ch1Enable_local;
            }
            set
            {
                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    module.Acquisition.Channel1.Enable = value;
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }
                
            }
        }
        /// <summary>
        /// Coupling is exchanged as the generic Coupling enum and converted through EnumConverter
        /// in both directions; the 0 start value is always replaced or an exception leaves the
        /// getter.
        /// </summary>
        public Coupling Ch1Coupling
        {
            get
            {
                Coupling Ch1Coupling_local = 0;

                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    Ch1Coupling_local = EnumConverter.GetGenericFromSpecificCoupling(module.Acquisition.Channel1.Coupling);
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }

                return Ch1Coupling_local;
            }
            set
            {
                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    module.Acquisition.Channel1.Coupling = EnumConverter.GetSpecificFromGenericCoupling(value);
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }
                
            }
        }
        /// <summary>
        /// The raw sensitivity is mapped to the first MaxAmplitude member whose numeric value lies
        /// within 2 of it, since the test is strictly above value minus 3 and strictly below value
        /// plus 3; a member worth N takes raw values N-2 through N+2. Enum.GetValues lists members
        /// sorted by numeric value, so where windows overlap the smaller member wins. If none
        /// matches, the raw number cast to MaxAmplitude is returned even when it names no member.
        /// </summary>
        public MaxAmplitude Ch1MaxAmpl
        {
            get
            {
                // The _200mV value is only a placeholder. It is overwritten by the raw sensitivity
                // before the matching loop runs.
                MaxAmplitude Ch1MaxAmpl_local = MaxAmplitude._200mV;
                int sensitivity;
                Array maxAmplitudeValues = Enum.GetValues(typeof(MaxAmplitude));

                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    sensitivity = (int)module.Acquisition.Channel1.Sensitivity;
                    Ch1MaxAmpl_local = (MaxAmplitude)sensitivity;

                    // Find what Enum's array value matches
                    for (int i = 0; i < maxAmplitudeValues.Length; i++)
                    {
                        MaxAmplitude current = (MaxAmplitude)maxAmplitudeValues.GetValue(i);
                        if (sensitivity > (int)current - 3 && sensitivity < (int)current + 3)
                        {
                            Ch1MaxAmpl_local = current;
                            break;
                        }

                    }

                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }

                return Ch1MaxAmpl_local;
            }
            set
            {
                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    // The MaxAmplitude number is written straight into ChanSensitivity without the
                    // tolerance matching of the getter, so a round trip returns the same member
                    // only when both enums share that numeric value.
                    module.Acquisition.Channel1.Sensitivity = (Channel.ChanSensitivity)(int)value;
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }
                
            }
        }
        /// <summary>
        /// Channel 2 enable flag, handled exactly like Ch1Enable but on
        /// module.Acquisition.Channel2.
        /// </summary>
        public bool Ch2Enable
        {
            get
            {
                bool Ch2Enable_local = false;

                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    Ch2Enable_local = module.Acquisition.Channel2.Enable;
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }

                return Ch2Enable_local;
            }
            set
            {
                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    module.Acquisition.Channel2.Enable = value;
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }
                
            }
        }
        public Coupling Ch2Coupling
        {
            get
            {
                Coupling Ch2Coupling_local = 0;

                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    // Like channels 1 and 3, channel 2's coupling is read and written through
                    // EnumConverter.
                    Ch2Coupling_local = EnumConverter.GetGenericFromSpecificCoupling(module.Acquisition.Channel2.Coupling);
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }

                return Ch2Coupling_local;
            }
            set
            {
                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    module.Acquisition.Channel2.Coupling = EnumConverter.GetSpecificFromGenericCoupling(value);
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }
                
            }
        }
        /// <summary>
        /// Same tolerance matching as Ch1MaxAmpl, applied to Channel2's raw sensitivity: a member
        /// within 2 of the raw value is returned, otherwise the raw number cast to the enum.
        /// </summary>
        public MaxAmplitude Ch2MaxAmpl
        {
            get
            {
                MaxAmplitude Ch2MaxAmpl_local = MaxAmplitude._200mV;
                int sensitivity;
                Array maxAmplitudeValues = Enum.GetValues(typeof(MaxAmplitude));

                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    sensitivity = (int)module.Acquisition.Channel2.Sensitivity;
                    Ch2MaxAmpl_local = (MaxAmplitude)sensitivity;

                    // Find what Enum's array value matches
                    for (int i = 0; i < maxAmplitudeValues.Length; i++)
                    {
                        MaxAmplitude current = (MaxAmplitude)maxAmplitudeValues.GetValue(i);
                        if (sensitivity > (int)current - 3 && sensitivity < (int)current + 3)
                        {
                            Ch2MaxAmpl_local = current;
                            break;
                        }

                    }

                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }

                return Ch2MaxAmpl_local;
            }
            set
            {
                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    // Direct numeric cast into the module's sensitivity type, as for channel 1.
                    module.Acquisition.Channel2.Sensitivity = (Channel.ChanSensitivity)(int)value;
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }
                
            }
        }
        /// <summary>
        /// Channel 3 enable flag, handled exactly like Ch1Enable but on
        /// module.Acquisition.Channel3.
        /// </summary>
        public bool Ch3Enable
        {
            get
            {
                bool Ch3Enable_local = false;

                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    Ch3Enable_local = module.Acquisition.Channel3.Enable;
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }

                return Ch3Enable_local;
            }
            set
            {
                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    module.Acquisition.Channel3.Enable = value;
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }
                
            }
        }
        /// <summary>
        /// Channel 3 coupling, converted through EnumConverter like the other two channels.
        /// </summary>
        public Coupling Ch3Coupling
        {
            get
            {
                Coupling Ch3Coupling_local = 0;

                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    Ch3Coupling_local = EnumConverter.GetGenericFromSpecificCoupling(module.Acquisition.Channel3.Coupling);
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }

                return Ch3Coupling_local;
            }
            set
            {
                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    module.Acquisition.Channel3.Coupling = EnumConverter.GetSpecificFromGenericCoupling(value);
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }
                
            }
        }
        /// <summary>
        /// Same tolerance matching as Ch1MaxAmpl, applied to Channel3's raw sensitivity.
        /// </summary>
        public MaxAmplitude Ch3MaxAmpl
        {
            get
            {
                MaxAmplitude Ch3MaxAmpl_local = MaxAmplitude._200mV;
                int sensitivity;
                Array maxAmplitudeValues = Enum.GetValues(typeof(MaxAmplitude));

                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    sensitivity = (int)module.Acquisition.Channel3.Sensitivity;
                    Ch3MaxAmpl_local = (MaxAmplitude)sensitivity;

                    // Find what Enum's array value matches
                    for (int i = 0; i < maxAmplitudeValues.Length; i++)
                    {
                        MaxAmplitude current = (MaxAmplitude)maxAmplitudeValues.GetValue(i);
                        if (sensitivity > (int)current - 3 && sensitivity < (int)current + 3)
                        {
                            Ch3MaxAmpl_local = current;
                            break;
                        }

                    }

                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }

                return Ch3MaxAmpl_local;
            }
            set
            {
                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    module.Acquisition.Channel3.Sensitivity = (Channel.ChanSensitivity)(int)value;
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }
                
            }
        }
        /// <summary>
        /// Trigger timeout as an unsigned value taken unchanged from module.Acquisition.Trig, in
        /// whatever unit the module uses.
        /// </summary>
        public uint TrigTimeout
        {
            get
            {
                uint TrigTimeout_local = 0;

                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    TrigTimeout_local = module.Acquisition.Trig.TimeOut;
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }

                return TrigTimeout_local;
            }
            set
            {
                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    module.Acquisition.Trig.TimeOut = value;
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }
                
            }
        }
        /// <summary>
        /// Trigger level passed through unchanged. WriteSettingsTo1250 compares it with != on
        /// doubles, so any difference at all, however small, causes a write.
        /// </summary>
        public double TrigLevel
        {
            get
            {
                double TrigLevel_local = 0;

                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    TrigLevel_local = module.Acquisition.Trig.Level;
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }

                return TrigLevel_local;
            }
            set
            {
                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    module.Acquisition.Trig.Level = value;
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }
                
            }
        }
        /// <summary>
        /// Trigger source is exchanged as the generic Source enum and converted through
        /// EnumConverter in both directions.
        /// </summary>
        public Source TrigSource
        {
            get
            {
                Source TrigSource_local = 0;

                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    TrigSource_local = EnumConverter.GetGenericFromSpecificSource(module.Acquisition.Trig.Source);
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }

                return TrigSource_local;
            }
            set
            {
                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    module.Acquisition.Trig.Source = EnumConverter.GetSpecificFromGenericSource(value);
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }
                
            }
        }
        /// <summary>
        /// Trigger slope is exchanged as the generic Slope enum and converted through EnumConverter
        /// in both directions.
        /// </summary>
        public Slope TrigSlope
        {
            get
            {
                Slope TrigSlope_local = 0;

                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    TrigSlope_local = EnumConverter.GetGenericFromSpecificSlope(module.Acquisition.Trig.Slope);
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }

                return TrigSlope_local;
            }
            set
            {
                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    module.Acquisition.Trig.Slope = EnumConverter.GetSpecificFromGenericSlope(value);
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }
                
            }
        }
        /// <summary>
        /// Points per acquisition. The 1000 start value is never returned: the getter either
        /// returns the module's count or throws.
        /// </summary>
        public int NbPoints
        {
            get
            {
                int NbPoints_local = 1000;

                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    NbPoints_local = module.Acquisition.NbPoints;
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }

                return NbPoints_local;
            }
            set
            {
                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    module.Acquisition.NbPoints = value;
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }
                
            }
        }
        /// <summary>
        /// Post-trigger point count, passed through like NbPoints; its 1000 start value is likewise
        /// always replaced or left by an exception.
        /// </summary>
        public int NbPostPoints
        {
            get
            {
                int NbPostPoints_local = 1000;

                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    NbPostPoints_local = module.Acquisition.NbPostPoints;
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }

                return NbPostPoints_local;
            }
            set
            {
                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    module.Acquisition.NbPostPoints = value;
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }
                
            }
        }
        /// <summary>
        /// Sample rate passed through unchanged; like TrigLevel it is compared as a double before
        /// each write.
        /// </summary>
        public double SampleFrequency
        {
            get
            {
                double SampleFrequency_local = 0;

                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    SampleFrequency_local = module.Acquisition.SampleFrequency;
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }

                return SampleFrequency_local;
            }
            set
            {
                if (module == null)
                {
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                }

                try
                {
                    module.Acquisition.SampleFrequency = value;
                }
                catch (DORVEFEN_10Exception LV1250Ex)
                {
                    Trace.WriteLine("1250-10 Exception : " + LV1250Ex.Message);
                    throw LV1250Ex;
                }

            }
        }
        #endregion
        #region Virtual Controlers
        private void ExecutionLoop()
        {
            // Round-robin over the registered controllers: each pass takes the next settings,
            // skips a Stopped controller, and for any other state runs one acquisition before
            // moving on, so controllers share the module one acquisition at a time.
            while (is1250Connected)
            {
                FD1250VirtualSettings virtualSettings = GetNextControllerSettings();
                // Null comes back when no controller is registered or the lookup failed; the loop
                // then only sleeps and tries again on the next pass.
                if (virtualSettings != null)
                {
                    if (virtualSettings.AcqState != AcqState.Stopped)
                    {
                        // Switching Single to Stopped before acquiring means this acquisition
                        // still runs now, but the next round skips this controller.
                        if (virtualSettings.AcqState == AcqState.Single)   // Disable Acq after a Single
                        {
                            virtualSettings.AcqState = AcqState.Stopped;
                        }

                        try
                        {
                            // The order matters: settings reach the hardware first, then the
                            // handshake is armed, with vcWaitingForData set before SingleRefresh
                            // so that a ReceivePoints event raised during or after SingleRefresh
                            // finds the requesting controller's name.
                            WriteSettingsTo1250(virtualSettings);
                            lastRequestedAcqFinished = false;
                            vcWaitingForData = virtualSettings.VirtualAccessName;
                            module.Acquisition.SingleRefresh();
                            WaitAcqCompleted();
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine("1250-10 Exception : " + ex.Message + "(Catched In Dispatcher.ExecutionLoop())");
                            // Any exception from writing settings or acquiring ends the loop for
                            // good; executionEnded becomes true and IsAlive turns false, while
                            // is1250Connected keeps its value.
                            break;
                        }
                    }
                   
                }
                // The 10 ms pause runs on every pass, also when nothing was acquired, so an idle
                // loop does not spin the CPU.
                Thread.Sleep(10);

            }

            // Signals Disconnect1250, which may be spinning on this flag, and makes IsAlive report
            // false.
            executionEnded = true;
        }
        public void WaitAcqCompleted()
        {
            // Polls every 10 ms while the acquisition is outstanding and waited is at most
            // WAIT_ACQ_TIMEOUT; waited runs 0, 10 and so on up to 3000, so a missing callback
            // costs 301 sleeps, about 3.01 s. It returns the same way on completion and on
            // timeout, so the caller cannot tell the two apart.
            int waited = 0;
            int waitOneCycle = 10;
            // Wait until the acq has completed
            for (waited = 0; !lastRequestedAcqFinished && waited <= WAIT_ACQ_TIMEOUT; waited += waitOneCycle)
            {
                Thread.Sleep(waitOneCycle);
            }
        }
        private FD1250VirtualSettings GetNextControllerSettings()
        {
            try
            {
                // The wrap runs before the lookup. With no entries the index becomes 0 and
                // ElementAt(0) throws, which the catch turns into a trace line and a null return;
                // otherwise ElementAt walks the dictionary's enumeration order each call.
                if (virtualCtrlIndex >= virtualSettingsDict.Count)
                {
                    virtualCtrlIndex = 0;
                }
                KeyValuePair<string, FD1250VirtualSettings> pair;
                // Find the current setting
                pair = virtualSettingsDict.ElementAt(virtualCtrlIndex);
                FD1250VirtualSettings outputSettings = pair.Value;
                // The index advances only after a successful lookup, so the next call takes the
                // following entry.
                virtualCtrlIndex++;
                return outputSettings;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Erreur lors de l'obtention des settings du Virtual Controller\n" + ex.Message);
                return null;
            }
        }
        /// <summary>
        /// All three channels are switched off first and each is re-enabled only if the current
        /// controller asks for it, so no channel stays on from the previous controller's settings.
        /// Every comparison reads the current value back through the property getter, a module
        /// call, and writes only when it differs; coupling and range are sent only for enabled
        /// channels, so a disabled channel keeps the coupling and range it last had.
        /// </summary>
        private void WriteSettingsTo1250(FD1250VirtualSettings virtualSettings)
        {
            // Channels' settings
            Ch1Enable = false;
            Ch2Enable = false;
            Ch3Enable = false;
            // Right after the resets the getter reads false, so this writes true only when the
            // controller enables channel 1.
            if (Ch1Enable != virtualSettings.Ch1Enable)
                Ch1Enable = virtualSettings.Ch1Enable;

            if (Ch1Enable)  // Other settings only if channel will be reading
            {
                if(Ch1Coupling != virtualSettings.Ch1Coupling)
                    Ch1Coupling = virtualSettings.Ch1Coupling;

                if (Ch1MaxAmpl != virtualSettings.Ch1MaxAmpl)
                    Ch1MaxAmpl = virtualSettings.Ch1MaxAmpl;
            }
            // Same re-enable step for channel 2, whose coupling and range follow only if it ends
            // up enabled.
            if (Ch2Enable != virtualSettings.Ch2Enable)
                Ch2Enable = virtualSettings.Ch2Enable;

            if (Ch2Enable)  // Other settings only if channel will be reading
            {
                if (Ch2Coupling != virtualSettings.Ch2Coupling)
                    Ch2Coupling = virtualSettings.Ch2Coupling;

                if (Ch2MaxAmpl != virtualSettings.Ch2MaxAmpl)
                    Ch2MaxAmpl = virtualSettings.Ch2MaxAmpl;
            }
            // Same re-enable step for channel 3.
            if (Ch3Enable != virtualSettings.Ch3Enable)
                Ch3Enable = virtualSettings.Ch3Enable;

            if (Ch3Enable)  // Other settings only if channel will be reading
            {
                if (Ch3Coupling != virtualSettings.Ch3Coupling)
                    Ch3Coupling = virtualSettings.Ch3Coupling;

                if (Ch3MaxAmpl != virtualSettings.Ch3MaxAmpl)
                    Ch3MaxAmpl = virtualSettings.Ch3MaxAmpl;
            }

            // Trigger's settings
            if (TrigSource != virtualSettings.TrigSource)
                TrigSource = virtualSettings.TrigSource;

            // Trigger and then acquisition values are compared and written one by one in this
            // fixed order; a module exception on any write propagates to ExecutionLoop, which then
            // stops.
            if (TrigSlope != virtualSettings.TrigSlope)
                TrigSlope = virtualSettings.TrigSlope;

            if (TrigLevel != virtualSettings.TrigLevel)
                TrigLevel = virtualSettings.TrigLevel;

            // The cast to uint matches the type of the TrigTimeout property for the write.
            if (TrigTimeout != virtualSettings.TrigTimeout)
                TrigTimeout = (uint)virtualSettings.TrigTimeout;

            // Acquisition's settings
            if (SampleFrequency != virtualSettings.SampleFrequency)
                SampleFrequency = virtualSettings.SampleFrequency;

            // Point counts are written after the sample rate, one property at a time, each only
            // when the module's current value differs.
            if (NbPoints != virtualSettings.NbPoints)
                NbPoints = virtualSettings.NbPoints;

            if (NbPostPoints != virtualSettings.NbPostPoints)
                NbPostPoints = virtualSettings.NbPostPoints;

        }
        /// <summary>
        /// The getter always returns the number -1 cast to LVAcqDataType and the setter ignores its
        /// value; data types are kept per controller in dataTypesDict instead.
        /// </summary>
        public LVAcqDataType AcqDataType
        {
            get
            {
                // Currently unecessary but need to respect interface
                return (LVAcqDataType)(-1);
            }
            set
            {
                // Currently unecessary but need to respect interface
                
            }
        }
        /// <summary>
        /// Reads the flag for the latest acquisition straight from module.Acquisition, so it needs
        /// Connect to have created the module; writes are ignored.
        /// </summary>
        public bool LastAcqTriggered
        {
            get
            {
                return module.Acquisition.LastAcqTriggered;
            }
            set
            {
            }
        }
        #endregion
    }
}

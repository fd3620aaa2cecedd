/*
 * Exposes one DORVEFEN_10 module's signal generator and three-channel acquisition through the
 * generic 1250 controller interfaces, and converts between generic and module enums with
 * EnumConverter. Connect creates three shared-memory areas and the module, then subscribes to the
 * module's ReceivePoints event. Each received block is copied into the three areas, one per data
 * array, and a one-byte trigger flag is then written to the registered buffers for the current
 * data type. The refresh methods record the current acquisition data type, and SendNotification
 * only writes while that record still equals AcqDataType, so those members share that state.
 * Connect and Disconnect1250 serialise on one AutoResetEvent used as a lock, and the instrument
 * members need Connect to have created the module first.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Threading;
using Zallevia.Generic._1250;
using RaltaLia.Communication;
using RaltaLia.DORVEFEN_10;

namespace RaltaLia.Acq.DORVEFEN_10
{
    /// <summary>
    /// Adapter that drives one DORVEFEN_10 module for remoting clients. Because it derives from
    /// MarshalByRefObject, remote callers work through a proxy to this single instance rather than
    /// getting a copy. Every instrument member follows the same rule. If no module has been
    /// created, it throws LV1250Exception(NotConnected). If the module throws DORVEFEN_10Exception,
    /// the call tears the connection down with Disconnect1250, writes a trace line and does not
    /// rethrow. In that case a getter returns its fallback value, so callers cannot tell a failure
    /// from a real reading.
    /// </summary>
    public class FD1250_10Controller : MarshalByRefObject, IGenericAcquisitionController, I1250GenericController, IController, IGenericGenerationController, IBufferController
    {
        #region Members
        /// <summary>
        /// Null until Connect reaches CreateInstance; every instrument member tests this field
        /// before touching the module.
        /// </summary>
        protected RaltaLia.DORVEFEN_10.DORVEFEN_10 module;
        /// <summary>
        /// Starts signalled, so the first WaitOne passes and resets it, and Set lets the next
        /// waiter through. It acts as a lock that is not reentrant: a thread that already holds it
        /// and calls WaitOne again blocks, which is why Connect releases it before calling
        /// Disconnect1250.
        /// </summary>
        AutoResetEvent mutexConnection1250 = new AutoResetEvent(true);
        /// <summary>
        /// memory1, memory2 and memory3 receive Data1, Data2 and Data3 of each acquisition block
        /// respectively. Connect creates them and Disconnect1250 frees whichever of them exist.
        /// </summary>
        protected InterProcessMemory memory1;
        protected InterProcessMemory memory2;
        protected InterProcessMemory memory3;
        /// <summary>
        /// Set only after every step of Connect has succeeded, and cleared by Disconnect1250.
        /// </summary>
        private bool is1250Connected;

        /// <summary>
        /// Both type fields start at -1 and so compare equal before any type is chosen.
        /// lastAcqDataType holds the value acqDataType had when the latest refresh was started.
        /// </summary>
        private LVAcqDataType lastAcqDataType = (LVAcqDataType)(-1);
        private LVAcqDataType acqDataType = (LVAcqDataType)(-1);
        /// <summary>
        /// Holds the registered buffers; SendNotification asks it for the buffers that match a data
        /// type.
        /// </summary>
        private LVAcqDataVirtualBuffer virtualBuffer = new LVAcqDataVirtualBuffer();
        #endregion

        #region Properties
        /// <summary>
        /// The setter changes only the flag, takes no lock and does not touch the module. Connect
        /// and Disconnect1250 read and write the field directly.
        /// </summary>
        public bool Is1250Connected
        {
            get { return this.is1250Connected; }
            set { this.is1250Connected = value; }
        }
        #endregion

        #region Constructor

        public void LV1250Controller() { }

        #endregion

        #region IDisposable Member
        public void Dispose()
        {

        }

        #endregion

        #region 1250
        /// <summary>
        /// Reads and writes the generator's enable state. After a module exception the getter
        /// returns true, unlike the other boolean getters, which fall back to false. Connect itself
        /// sets this to true on the module.
        /// </summary>
        public bool Enable
        {
            get
            {
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    return module.Generation.Enable;
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
                return true;
            }
            set
            {
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    module.Generation.Enable = value;
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
            }
        }

        /// <summary>
        /// Converted in both directions through EnumConverter. After a module exception the getter
        /// returns 0 cast to Function, which is not checked against the enum's members.
        /// </summary>
        public Zallevia.Generic._1250.Function Function
        {
            get
            {
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    return EnumConverter.GetGenericFromSpecificFunction(module.Generation.Function);
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
                return 0;
            }
            set
            {
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    module.Generation.Function = EnumConverter.GetSpecificFromGenericFunction(value);
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
            }
        }

        /// <summary>
        /// Passed through unchanged in both directions; no scaling happens here.
        /// </summary>
        public double Frequency
        {
            get
            {
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    return module.Generation.Frequency;
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
                return 0;
            }
            set
            {
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    module.Generation.Frequency = value;
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
            }
        }

        /// <summary>
        /// Passed through unchanged in both directions, with 0 as the fallback after a module
        /// exception.
        /// </summary>
        public double DcOffset
        {
            get
            {
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    return module.Generation.DcOffset;
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
                return 0;
            }
            set
            {
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    module.Generation.DcOffset = value;
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
            }
        }

        /// <summary>
        /// After a module exception the getter returns 50, not 0 as the other double getters do.
        /// </summary>
        public double Symmetry
        {
            get
            {
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    return module.Generation.Symmetry;
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
                return 50;
            }
            set
            {
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    module.Generation.Symmetry = value;
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
            }
        }

        /// <summary>
        /// Passed through unchanged in both directions, with 0 as the fallback after a module
        /// exception.
        /// </summary>
        public double Amplitude
        {
            get
            {
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    return module.Generation.Amplitude;
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
                return 0;
            }
            set
            {
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    module.Generation.Amplitude = value;
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
            }
        }

        /// <summary>
        /// Read-only. It returns false when the module throws, so a failed read looks like an idle
        /// acquisition.
        /// </summary>
        public bool AcqRunning
        {
            get
            {
                bool res = false;
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    res = module.Acquisition.AcqRunning;
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
                return res;
            }
        }

        /// <summary>
        /// Copies acqDataType into lastAcqDataType before starting, so blocks from this refresh
        /// pass the type test in SendNotification. If AcqDataType changes later, notifications stop
        /// until a refresh records the new type. The copy happens even when the module then throws.
        /// </summary>
        public void ContinuousRefresh()
        {
            if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
            try
            {
                lastAcqDataType = this.acqDataType;
                module.Acquisition.ContinuousRefresh();
            }
            catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
            {
                this.Disconnect1250();
                Trace.WriteLine("1250-10 Exception : " + e.Message);
            }
        }

        /// <summary>
        /// Records the data type just as the overload without parameters does, and passes
        /// sleepDuration to the module unchanged.
        /// </summary>
        public void ContinuousRefresh(int sleepDuration)
        {
            if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
            try
            {
                lastAcqDataType = this.acqDataType;
                module.Acquisition.ContinuousRefresh(sleepDuration);
            }
            catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
            {
                this.Disconnect1250();
                Trace.WriteLine("1250-10 Exception : " + e.Message);
            }
        }

        /// <summary>
        /// Leaves lastAcqDataType untouched. The AcqDataType setter calls this before it switches
        /// type.
        /// </summary>
        public void StopContinuousRefresh()
        {
            if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
            try
            {
                module.Acquisition.StopContinuousRefresh();
            }
            catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
            {
                this.Disconnect1250();
                Trace.WriteLine("1250-10 Exception : " + e.Message);
            }
        }

        /// <summary>
        /// Like StopContinuousRefresh, it does not touch lastAcqDataType.
        /// </summary>
        public void AbortAcquisition()
        {
            if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
            try
            {
                module.Acquisition.AbortAcquisition();
            }
            catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
            {
                this.Disconnect1250();
                Trace.WriteLine("1250-10 Exception : " + e.Message);
            }
        }

        /// <summary>
        /// Records the data type before the single refresh, so the one block it produces can
        /// trigger a notification.
        /// </summary>
        public void SingleRefresh()
        {
            if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
            try
            {
                lastAcqDataType = this.acqDataType;
                module.Acquisition.SingleRefresh();
            }
            catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
            {
                this.Disconnect1250();
                Trace.WriteLine("1250-10 Exception : " + e.Message);
            }
        }

        /// <summary>
        /// Passed through unchanged; the getter returns 0 after a module exception.
        /// </summary>
        public int ContRefreshSleep
        {
            get
            {
                int res = 0;
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    res = module.Acquisition.ContRefreshSleep;
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
                return res;
            }
            set
            {
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    module.Acquisition.ContRefreshSleep = value;
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
            }
        }

        /// <summary>
        /// Channel 1 enable state. The getter falls back to false after a module exception.
        /// </summary>
        public bool Ch1Enable
        {
            get
            {
                bool res = false;
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    res = module.Acquisition.Channel1.Enable;
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
                return res;
            }
            set
            {
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    module.Acquisition.Channel1.Enable = value;
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
            }
        }

        /// <summary>
        /// Converted through EnumConverter in both directions. The getter falls back to 0 cast to
        /// Coupling after a module exception.
        /// </summary>
        public Coupling Ch1Coupling
        {
            get
            {
                Coupling res = 0;
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    res = EnumConverter.GetGenericFromSpecificCoupling(module.Acquisition.Channel1.Coupling);
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
                return res;
            }
            set
            {
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    module.Acquisition.Channel1.Coupling = EnumConverter.GetSpecificFromGenericCoupling(value);
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
            }
        }

        /// <summary>
        /// The getter maps the channel's raw sensitivity onto the nearest generic MaxAmplitude
        /// member within a small window. The setter sends the member's integer value straight to
        /// the module.
        /// </summary>
        public Zallevia.Generic._1250.MaxAmplitude Ch1MaxAmpl
        {
            get
            {
                // This value is returned only when the module throws before res is reassigned.
                Zallevia.Generic._1250.MaxAmplitude res = Zallevia.Generic._1250.MaxAmplitude._200mV;
                int sensitivity;
                // The member list is fetched before the module check, but it is used only inside
                // the try block.
                Array values = System.Enum.GetValues(typeof(Zallevia.Generic._1250.MaxAmplitude));
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    sensitivity = (int)module.Acquisition.Channel1.Sensitivity;
                    // Used when no member falls inside the window, so the result can be a value
                    // that no member defines.
                    res = (Zallevia.Generic._1250.MaxAmplitude)sensitivity;
                    // Members are scanned in the order Enum.GetValues returns them, which is
                    // sorted by value, and the first member inside the window wins. For example,
                    // if a member has value 100, readings from 98 through 102 map to it, while 97
                    // and 103 do not.
                    for (int i = 0; i < values.Length; ++i)
                    {
                        int memberValue = (int)values.GetValue(i);
                        // Both comparisons are strict, so the window is the member value plus or
                        // minus 2, not plus or minus 3.
                        if (sensitivity > memberValue - 3 && sensitivity < memberValue + 3)
                        {
                            res = (Zallevia.Generic._1250.MaxAmplitude)values.GetValue(i);
                            break;
                        }
                    }
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
                return res;
            }
            set
            {
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    // Unlike the getter, this uses no window: the generic value's integer is cast
                    // directly to ChanSensitivity.
                    module.Acquisition.Channel1.Sensitivity = (Channel.ChanSensitivity)(int)value;
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
            }
        }

        /// <summary>
        /// Same windowed mapping and direct setter as Ch1MaxAmpl, applied to channel 2.
        /// </summary>
        public Zallevia.Generic._1250.MaxAmplitude Ch2MaxAmpl
        {
            get
            {
                Zallevia.Generic._1250.MaxAmplitude res = Zallevia.Generic._1250.MaxAmplitude._200mV;
                int sensitivity;
                Array values = System.Enum.GetValues(typeof(Zallevia.Generic._1250.MaxAmplitude));
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    sensitivity = (int)module.Acquisition.Channel2.Sensitivity;
                    res = (Zallevia.Generic._1250.MaxAmplitude)sensitivity;
                    for (int i = 0; i < values.Length; ++i)
                    {
                        int memberValue = (int)values.GetValue(i);
                        // As for channel 1, a member value of 100 captures readings 98 through
                        // 102.
                        if (sensitivity > memberValue - 3 && sensitivity < memberValue + 3)
                        {
                            res = (Zallevia.Generic._1250.MaxAmplitude)values.GetValue(i);
                            break;
                        }
                    }
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
                return res;
            }
            set
            {
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    module.Acquisition.Channel2.Sensitivity = (Channel.ChanSensitivity)(int)value;
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
            }
        }

        /// <summary>
        /// Channel 2 coupling, converted through EnumConverter in both directions.
        /// </summary>
        public Coupling Ch2Coupling
        {
            get
            {
                Coupling res = 0;
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    res = EnumConverter.GetGenericFromSpecificCoupling(module.Acquisition.Channel2.Coupling);
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
                return res;
            }
            set
            {
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    module.Acquisition.Channel2.Coupling = EnumConverter.GetSpecificFromGenericCoupling(value);
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
            }
        }

        /// <summary>
        /// Channel 2 enable state. The getter falls back to false after a module exception.
        /// </summary>
        public bool Ch2Enable
        {
            get
            {
                bool res = false;
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    res = module.Acquisition.Channel2.Enable;
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
                return res;
            }
            set
            {
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    module.Acquisition.Channel2.Enable = value;
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
            }
        }

        /// <summary>
        /// Channel 3 enable state. The getter falls back to false after a module exception.
        /// </summary>
        public bool Ch3Enable
        {
            get
            {
                bool res = false;
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    res = module.Acquisition.Channel3.Enable;
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
                return res;
            }
            set
            {
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    module.Acquisition.Channel3.Enable = value;
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
            }
        }

        /// <summary>
        /// Channel 3 coupling, converted through EnumConverter in both directions.
        /// </summary>
        public Coupling Ch3Coupling
        {
            get
            {
                Coupling res = 0;
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    res = EnumConverter.GetGenericFromSpecificCoupling(module.Acquisition.Channel3.Coupling);
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
                return res;
            }
            set
            {
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    module.Acquisition.Channel3.Coupling = EnumConverter.GetSpecificFromGenericCoupling(value);
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
            }
        }

        /// <summary>
        /// Same windowed mapping and direct setter as Ch1MaxAmpl, applied to channel 3.
        /// </summary>
        public Zallevia.Generic._1250.MaxAmplitude Ch3MaxAmpl
        {
            get
            {
                Zallevia.Generic._1250.MaxAmplitude res = Zallevia.Generic._1250.MaxAmplitude._200mV;
                int sensitivity;
                Array values = System.Enum.GetValues(typeof(Zallevia.Generic._1250.MaxAmplitude));
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    sensitivity = (int)module.Acquisition.Channel3.Sensitivity;
                    res = (Zallevia.Generic._1250.MaxAmplitude)sensitivity;
                    for (int i = 0; i < values.Length; ++i)
                    {
                        int memberValue = (int)values.GetValue(i);
                        if (sensitivity > memberValue - 3 && sensitivity < memberValue + 3)
                        {
                            res = (Zallevia.Generic._1250.MaxAmplitude)values.GetValue(i);
                            break;
                        }
                    }
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
                return res;
            }
            set
            {
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    module.Acquisition.Channel3.Sensitivity = (Channel.ChanSensitivity)(int)value;
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
            }
        }

        /// <summary>
        /// The getter widens the module's value to double. The setter converts the double to uint.
        /// </summary>
        public double TrigTimeOut
        {
            get
            {
                double res = 0;
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    res = module.Acquisition.Trig.TimeOut;
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
                return res;
            }
            set
            {
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    // The cast drops the fractional part, so 2.7 is stored as 2.
                    module.Acquisition.Trig.TimeOut = (uint)value;
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
            }
        }

        /// <summary>
        /// Passed through as a double in both directions, with 0 as the fallback after a module
        /// exception.
        /// </summary>
        public double TrigLevel
        {
            get
            {
                double res = 0;
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    res = module.Acquisition.Trig.Level;
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
                return res;
            }
            set
            {
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    module.Acquisition.Trig.Level = value;
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
            }
        }

        /// <summary>
        /// Trigger source converted through EnumConverter in both directions. The getter falls back
        /// to 0 cast to Source.
        /// </summary>
        public Source TrigSource
        {
            get
            {
                Source res = 0;
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    res = EnumConverter.GetGenericFromSpecificSource(module.Acquisition.Trig.Source);
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }

                return res;
            }
            set
            {
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    module.Acquisition.Trig.Source = EnumConverter.GetSpecificFromGenericSource(value);
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
            }
        }

        /// <summary>
        /// Trigger slope converted through EnumConverter in both directions. The getter falls back
        /// to 0 cast to Slope.
        /// </summary>
        public Slope TrigSlope
        {
            get
            {
                Slope res = 0;
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    res = EnumConverter.GetGenericFromSpecificSlope(module.Acquisition.Trig.Slope);
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
                return res;
            }
            set
            {
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    module.Acquisition.Trig.Slope = EnumConverter.GetSpecificFromGenericSlope(value);
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
            }
        }

        /// <summary>
        /// After a module exception the getter returns 1000, not 0.
        /// </summary>
        public int NbPoints
        {
            get
            {
                int res = 1000;
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    res = module.Acquisition.NbPoints;
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
                return res;
            }
            set
            {
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    module.Acquisition.NbPoints = value;
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
            }
        }

        /// <summary>
        /// Also falls back to 1000 after a module exception.
        /// </summary>
        public int NbPostPoints
        {
            get
            {
                int res = 1000;
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    res = module.Acquisition.NbPostPoints;
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
                return res;
            }
            set
            {
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    module.Acquisition.NbPostPoints = value;
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
            }
        }

        /// <summary>
        /// Passed through unchanged, with 0 as the fallback after a module exception.
        /// </summary>
        public double SampleFrequency
        {
            get
            {
                double res = 0;
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    res = module.Acquisition.SampleFrequency;
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
                return res;
            }
            set
            {
                if (module == null) throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    module.Acquisition.SampleFrequency = value;
                }
                catch (RaltaLia.DORVEFEN_10.DORVEFEN_10Exception e)
                {
                    this.Disconnect1250();
                    Trace.WriteLine("1250-10 Exception : " + e.Message);
                }
            }
        }

        /// <summary>
        /// Virtual, so a derived class can change how the connection is made. Exceptions are caught
        /// and traced rather than thrown, so callers learn whether it worked only from
        /// Is1250Connected.
        /// </summary>
        public virtual void Connect()
        {
            // Held from here until one of the Set calls below, so two Connect calls cannot both
            // create memory and modules.
            mutexConnection1250.WaitOne();

            // An already connected controller releases the lock and returns, so a repeated Connect
            // changes nothing.
            if (Is1250Connected)
            {
                mutexConnection1250.Set();
                return;
            }

            try
            {
                // Each area is created under a fixed name with size 1048576, that is 1024 × 1024.
                // If a later step throws, the areas made so far are freed by Disconnect1250.
                memory1 = InterProcessMemory.CreateMemory("RaltaLia.Satellite.Data1", 1048576);
                memory2 = InterProcessMemory.CreateMemory("RaltaLia.Satellite.Data2", 1048576);
                memory3 = InterProcessMemory.CreateMemory("RaltaLia.Satellite.Data3", 1048576);

                module = RaltaLia.DORVEFEN_10.DORVEFEN_10.CreateInstance();
                // Connecting also switches the generator on.
                module.Generation.Enable = true;

                // Subscribed only after memory1..3 exist, because the handler writes into all
                // three. If the order were reversed, an early block could reach a null area.
                module.Acquisition.ReceivePoints += new ReceiveData(Acquisition_ReceivePoints);

                // This flag is set last. Any throw above leaves it false, so Disconnect1250 frees
                // the memory that was created, and the module only if it was opened.
                is1250Connected = true;

                // Released only once the flag is set, so a waiting Disconnect1250 sees a finished
                // connection.
                mutexConnection1250.Set();

            }
            catch (System.Exception e)
            {
                // The lock must be released before Disconnect1250, which waits on the same event.
                // Without this Set, the thread would block itself with no way to continue.
                mutexConnection1250.Set();
                this.Disconnect1250();
                // The exception is swallowed after the cleanup, and Is1250Connected stays false.
                Trace.WriteLine("1250-10 Exception : " + e.Message);
            }
        }

        /// <summary>
        /// Called from the catch block of every instrument member and from a failed Connect. It
        /// takes the same lock, so its caller must not be holding it.
        /// </summary>
        public void Disconnect1250()
        {
            // Blocks while a Connect or another Disconnect1250 is running.
            mutexConnection1250.WaitOne();
            // The module is detached and disposed when a connection has completed, or when a
            // failed Connect left it open (it is still the module's instance).
            if (is1250Connected || (module != null && module == RaltaLia.DORVEFEN_10.DORVEFEN_10.GetInstance()))
            {
                // Removing with a new delegate works because delegates compare equal when their
                // target and method match, so the handler that Connect added is the one removed.
                module.Acquisition.ReceivePoints -= new ReceiveData(Acquisition_ReceivePoints);

                module.Dispose();
            }

            // Each area is freed only if it was created, since a Connect that failed partway may
            // have made only some of them.
            if (memory1 != null)
                memory1.FreeMemory();

            if (memory2 != null)
                memory2.FreeMemory();

            if (memory3 != null)
                memory3.FreeMemory();

            // Cleared even when nothing was open, so after any call Is1250Connected reads false.
            is1250Connected = false;

            // Releases the lock for the next Connect or Disconnect1250.
            mutexConnection1250.Set();

        }

        /// <summary>
        /// Raised by the module for each acquisition block. Each data array is written from index 0
        /// with its full length into its own area, so every block overwrites the previous one. Only
        /// after all three writes does SendNotification run.
        /// </summary>
        private void Acquisition_ReceivePoints(ReceiveDataEventArgs e)
        {
            memory1.WriteDouble(e.Data1, 0, e.Data1.Length);
            memory2.WriteDouble(e.Data2, 0, e.Data2.Length);
            memory3.WriteDouble(e.Data3, 0, e.Data3.Length);
            // The notification comes after the writes, so a buffer reader sees the flag only once
            // the new data is in shared memory.
            SendNotification();
        }
        #endregion

        #region Notification
        /// <summary>
        /// Sends no sample data, only a trigger flag. Readers get the samples from the shared
        /// memory areas.
        /// </summary>
        private void SendNotification()
        {
            // Passes only when the type recorded at the last refresh still matches the current
            // type. This stops blocks from a refresh started under one type from notifying buffers
            // registered for another type.
            if (lastAcqDataType == acqDataType)
            {
                // May return null when no buffer matches, and in that case nothing is written.
                ArrayList buffers = virtualBuffer.FindBuffers((int)lastAcqDataType);
                if (buffers != null)
                {
                    byte[] bufEvnt = new byte[1];

                    // Queries the module once per block: 1 if the last acquisition was triggered,
                    // 0 otherwise. Every buffer receives the same byte.
                    bufEvnt[0] = (byte)(module.Acquisition.LastAcqTriggered ? 1 : 0);
                    // Every returned buffer receives the byte in turn.
                    foreach (LVAcqDataBuffer buffer in buffers)
                    {
                        buffer.Write(bufEvnt, 0, bufEvnt.Length);
                    }
                }
            }
        }

        /// <summary>
        /// A registered buffer receives the trigger byte whenever FindBuffers returns it for the
        /// current data type.
        /// </summary>
        public void AddBuffer(LVAcqDataBuffer buffer)
        {
            virtualBuffer.AddBuffer(buffer);
        }

        /// <summary>
        /// After removal, the buffer no longer receives trigger bytes.
        /// </summary>
        public void RemoveBuffer(LVAcqDataBuffer buffer)
        {
            virtualBuffer.RemoveBuffer(buffer);
        }

        /// <summary>
        /// The getter returns the stored value even without a module. Only the setter needs the
        /// module.
        /// </summary>
        public LVAcqDataType AcqDataType
        {
            get { return this.acqDataType; }
            set
            {
                // Setting the same value does nothing. A new value first stops continuous refresh
                // and is then stored. Without a module, StopContinuousRefresh throws NotConnected
                // before the store, so the type stays unchanged. After a successful change, blocks
                // are not notified until a refresh records the new type.
                if (this.acqDataType != value)
                {
                    StopContinuousRefresh();
                    this.acqDataType = value;
                }
            }
        }
        #endregion
    }
}

/*
 * Connects a generic acquisition and generator interface to a single three-channel module. The
 * generator and oscilloscope properties read from or write to the module directly. A background
 * loop serves the registered virtual controllers in turn. Each pass picks the next registered
 * settings object and pushes its channel, trigger and timing values to the module through the same
 * properties. It then runs one synchronous refresh and turns the returned samples into a byte
 * block, written to every buffer that matches that controller's data type. The loop thread and
 * callers share Is1250Connected, _executionEnded, _vcWaitingForData and _lastRequestedAcqFinished
 * without locks; Connect starts the loop and Disconnect1250 waits for it to exit before touching
 * the oscilloscope.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using Zallevia.Generic._1250;
using RaltaLia.Acq;
using RaltaLia.DORVEFEN_20;
using MaxAmplitude = Zallevia.Generic._1250.MaxAmplitude;

namespace RaltaLia.Acq.DORVEFEN_20
{
    /// <summary>
    /// Most accessors follow one shape. They throw LV1250Exception(NotConnected) while no module
    /// exists and otherwise forward to the module. On an LV1250Exception they write a Trace line
    /// and rethrow, so callers still receive the original exception.
    /// </summary>
    public class FD1250_20Dispatcher : MarshalByRefObject, I1250GenericDispatcher, IBufferController
    {
        /// <summary>
        /// Delegate type used to marshal Connect onto the dispatcher thread captured at
        /// construction.
        /// </summary>
        public delegate void Connect_ThreadSafe();

        /// <summary>
        /// Delegate type used to marshal Disconnect1250 onto the same captured dispatcher thread.
        /// </summary>
        public delegate void Disconnect_ThreadSafe();

        /// <summary>
        /// Null until Connect constructs the module, and the accessors' null checks are its only
        /// guard. Disconnect1250 does not reset it, so after a disconnect the accessors still reach
        /// the module instead of throwing NotConnected.
        /// </summary>
        protected FD1250_20 FD1250_20Module;
        /// <summary>
        /// Dispatcher of the thread that built this object. ConnectThreadSafe and
        /// DisconnectThreadSafe run their work there. That thread must either be the caller or be
        /// processing its dispatcher queue, otherwise the Invoke calls wait.
        /// </summary>
        private readonly Dispatcher _threadDispatcher;

        // Private members

        private const double PresampleRatioDefault = 0.5;
        /// <summary>
        /// ExecutionLoop sets this true when it exits, and Connect resets it to false before
        /// starting the thread. Disconnect1250 spins on it and IsAlive returns its negation, so
        /// IsAlive also reports true before any Connect has run.
        /// </summary>
        private bool _executionEnded;

        private Thread _executionThread;
        /// <summary>
        /// Holds the buffers passed to AddBuffer. Acquisition_ReceivePoints asks it for the subset
        /// that matches a controller's data type.
        /// </summary>
        private LVAcqDataVirtualBuffer mVirtualBuffer = new LVAcqDataVirtualBuffer();
        /// <summary>
        /// Round-robin cursor into virtualSettingsDict. It advances once per loop pass and wraps to
        /// 0 when it reaches the count, so three controllers are visited as 0, 1, 2, 0.
        /// </summary>
        private int _virtualCtrlIndex;

        /// <summary>
        /// Keyed by VirtualAccessName and holding the callers' own settings objects. A controller's
        /// later changes, such as its AcqState, are seen on the next pass, and the loop's reset of
        /// Single to Stopped is visible to the controller.
        /// </summary>
        private Dictionary<string, FD1250VirtualSettings> virtualSettingsDict = new Dictionary<string, FD1250VirtualSettings>();

        /// <summary>
        /// Shares its keys with virtualSettingsDict because RegisterVirtualAccess writes both, so a
        /// name taken from one can be looked up in the other.
        /// </summary>
        private Dictionary<string, LVAcqDataType> dataTypesDict = new Dictionary<string, LVAcqDataType>();

        /// <summary>
        /// Name of the controller whose acquisition is in flight. The empty string means none, and
        /// Acquisition_ReceivePoints discards data when it finds it empty.
        /// </summary>
        private string _vcWaitingForData = "";
        /// <summary>
        /// In milliseconds. WaitAcqCompleted steps by 10 ms, giving at most 301 sleeps, roughly 3
        /// s.
        /// </summary>
        private const int WaitAcqTimeout = 3000;

        /// <summary>
        /// ExecutionLoop sets this false just before refreshing, and Acquisition_ReceivePoints sets
        /// it back to true. WaitAcqCompleted polls it.
        /// </summary>
        private bool _lastRequestedAcqFinished = true;
        /// <summary>
        /// Positions of the channels, both in Oscilloscope.Channels and in the per-channel arrays
        /// returned by SingleRefresh.
        /// </summary>
        private const int ChannelOneIndex = 0;
        private const int ChannelTwoIndex = 1;
        private const int ChannelThreeIndex = 2;

        public FD1250_20Dispatcher()
        {
            // Captures the constructing thread's dispatcher, creating one for that thread if it
            // had none.
            _threadDispatcher = Dispatcher.CurrentDispatcher;
        }

        // Public members

        // I1250GenericDispatcher members

        public bool Enable
        {
            get
            {
                // The guard sits outside the try, so NotConnected reaches the caller without
                // writing a Trace line.
                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {
                    return FD1250_20Module.Generator.OutputOn;
                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 Enable Exception : " + ex.Message);
                    throw;
                }
            }
            set
            {
                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {
                    // True starts the generator and false stops it; the getter reports the
                    // resulting OutputOn state.
                    if (value == true)
                        FD1250_20Module.StartGenerator();
                    else
                        FD1250_20Module.StopGenerator();
                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 Enable Exception : " + ex.Message);
                    throw;
                }
            }
        }

        public Function Function
        {
            get
            {
                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {
                    // EnumConverter translates between the module's SignalType and the generic
                    // Function, one method per direction.
                    return EnumConverter.GetGenericFromSpecificFunction(FD1250_20Module.Generator.SignalType);
                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 Function Exception : " + ex.Message);
                    throw;
                }
            }
            set
            {
                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {
                    FD1250_20Module.Generator.SignalType = EnumConverter.GetSpecificFromGenericFunction(value);
                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 Function Exception : " + ex.Message);
                    throw;
                }
            }
        }

        /// <summary>
        /// Passed through unchanged in both directions, unlike Symmetry.
        /// </summary>
        public double Frequency
        {
            get
            {
                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {
                    return FD1250_20Module.Generator.Frequency;
                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 Frequency Exception : " + ex.Message);
                    throw;
                }
            }
            set
            {
                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {
                    FD1250_20Module.Generator.Frequency = value;
                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 Frequency Exception : " + ex.Message);
                    throw;
                }
            }
        }

        public double DcOffset
        {
            get
            {
                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {
                    return FD1250_20Module.Generator.Offset;
                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 DcOffset Exception : " + ex.Message);
                    throw;
                }
            }
            set
            {
                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {
                    FD1250_20Module.Generator.Offset = value;
                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 DcOffset Exception : " + ex.Message);
                    throw;
                }
            }
        }

        public double Symmetry
        {
            get
            {
                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {
                    return FD1250_20Module.Generator.Symmetry;
                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 Symmetry Exception : " + ex.Message);
                    throw;
                }
            }
            set
            {
                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {
                    // The setter takes a percentage and writes a fraction, so 50 becomes 0.5. The
                    // getter returns the module's value without multiplying it back.
                    FD1250_20Module.Generator.Symmetry = value / 100;
                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 Symmetry Exception : " + ex.Message);
                    throw;
                }
            }
        }

        public double Amplitude
        {
            get
            {
                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {
                    return FD1250_20Module.Generator.Amplitude;
                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 Amplitude Exception : " + ex.Message);
                    throw;
                }
            }
            set
            {
                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);
                try
                {
                    FD1250_20Module.Generator.Amplitude = value;
                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 Amplitude Exception : " + ex.Message);
                    throw;
                }
            }
        }



        /// <summary>
        /// Loop condition for ExecutionLoop. Connect sets it before starting the thread, and
        /// Disconnect1250 clears it to ask the loop to exit. Because the setter is public, any
        /// caller can stop the loop the same way.
        /// </summary>
        public bool Is1250Connected { get; set; }


        /// <summary>
        /// Called by the Virtual Controllers in order to register themselves into the dispatcher
        /// </summary>
        /// <param name="settings">Virtual Settings object containing virtual settings tht will be overriden wrt the virtual controllers requests</param>
        /// <param name="dataType">Data type to create in the virtual output buffer</param>
        public void RegisterVirtualAccess(FD1250VirtualSettings settings, LVAcqDataType dataType)
        {
            // virtual setting
            if (!virtualSettingsDict.ContainsKey(settings.VirtualAccessName))
            {
                // A first registration adds the name, and a repeat registration replaces the
                // stored settings. Each name therefore holds one slot and is polled once per
                // round, however often it registers.
                virtualSettingsDict.Add(settings.VirtualAccessName, settings);
            }
            else
            {
                virtualSettingsDict[settings.VirtualAccessName] = settings;
            }

            // data type
            if (!dataTypesDict.ContainsKey(settings.VirtualAccessName))
            {
                // The data type selects which buffers receive this controller's samples.
                // Re-registering with a different type redirects later acquisitions.
                dataTypesDict.Add(settings.VirtualAccessName, dataType);
            }
            else
            {
                dataTypesDict[settings.VirtualAccessName] = dataType;
            }

        }

        /// <summary>
        /// Runs on _executionThread until Is1250Connected turns false. Each pass takes the next
        /// controller and skips it if Stopped. A Single controller is switched to Stopped before
        /// acquiring, so it acquires once; any other state acquires on every turn of the round. An
        /// exception from writing settings or acquiring ends the loop. Is1250Connected then stays
        /// true, so Connect will not restart the loop until Disconnect1250 has cleared the flag.
        /// </summary>
        private void ExecutionLoop()
        {
            while (Is1250Connected)
            {
                // Null is returned when nothing is registered, and the loop treats that as an idle
                // pass.
                FD1250VirtualSettings settings = GetNextControllerSettings();
                if (settings != null )
                {
                    if (settings.AcqState != AcqState.Stopped)
                    {
                        if (settings.AcqState == AcqState.Single)
                        {
                            // Put back a Single request to Stopped to be ready to handle next one
                            settings.AcqState = AcqState.Stopped;
                        }

                        // Write the settings to the 1250-20 module
                        try
                        {
                            // Settings reach the module first so the refresh uses them. The
                            // in-flight fields are set next so Acquisition_ReceivePoints knows
                            // which controller the samples belong to.
                            WriteSettingsTo1250(settings);
                            _lastRequestedAcqFinished = false;
                            _vcWaitingForData = settings.VirtualAccessName;
                            // SingleRefresh returns the samples directly, and
                            // Acquisition_ReceivePoints runs on this thread and marks the
                            // acquisition finished. The following WaitAcqCompleted therefore
                            // normally returns on its first check.
                            Acquisition_ReceivePoints(FD1250_20Module.SingleRefresh());
                            WaitAcqCompleted();
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine("1250-20 ExecutionLoop Exception : " + ex.Message + "(Catched In Dispatcher.ExecutionLoop())");
                            break;
                        }
                    }
                }
                // The 10 ms pause happens on every pass, including skipped and idle ones. A round
                // over N controllers costs at least N × 10 ms plus acquisition time.
                Thread.Sleep(10);
            }
            // Tells Disconnect1250 and IsAlive that the thread is done. It is reached both on
            // normal exit and after the break on an exception.
            _executionEnded = true;
        }


        /// <summary>
        /// Method called whenever there are new data to retrieve from module
        /// </summary>
        /// <param name="singleRefreshChannelsData">Contains the samples array for all channel</param>
        private void Acquisition_ReceivePoints(float[][] singleRefreshChannelsData)
        {
            // The target and the completion flag are consumed before any check. Even a null result
            // releases WaitAcqCompleted and leaves nothing pending.
            string acq_target = _vcWaitingForData;
            _vcWaitingForData = "";
            _lastRequestedAcqFinished = true;

            if (acq_target == "")
                return;
            if (singleRefreshChannelsData == null)
                return;

            // Get buffers associated to the related virtual controller
            ArrayList buffers = mVirtualBuffer.FindBuffers((int)dataTypesDict[acq_target]);

            // One list per channel. A channel that returned no array stays empty here and is
            // zero-filled below.
            List<double> dataChannel1 = new List<double>();
            List<double> dataChannel2 = new List<double>();
            List<double> dataChannel3 = new List<double>();
            
            //Define the size of the data table
            int sizeDataTable = DefineSizeDataTable(singleRefreshChannelsData, dataChannel1, dataChannel2, dataChannel3);

            // Fill missing data channel information by false value
            FillMissingDataChannelInformation(dataChannel1, sizeDataTable);
            // Padding keeps the fixed three-channel layout whichever channels are enabled. If only
            // channel 1 returns 500 samples, channels 2 and 3 each get 500 zeros.
            FillMissingDataChannelInformation(dataChannel2, sizeDataTable);
            FillMissingDataChannelInformation(dataChannel3, sizeDataTable);

            // The layout is channel-major: all channel 1 samples, then channel 2, then channel 3,
            // each sample a 4-byte float. With 1000 samples per channel the block is 12000 bytes,
            // channel 2 starts at byte 4000 and channel 3 at 8000. If no channel returned data the
            // size is 0 and an empty array is written.
            byte[] data = new byte[sizeDataTable * 3 * 4];
            int offset = 0;

            // offset is passed by ref so each call continues where the previous one stopped.
            ConvertDataChannelToBytes(dataChannel1, data, ref offset);

            ConvertDataChannelToBytes(dataChannel2, data, ref offset);

            ConvertDataChannelToBytes(dataChannel3, data, ref offset);
                

            // Write data to all buffers
            foreach (LVAcqDataBuffer buffer in buffers)
                buffer.Write(data, 0, data.Length);

        }

        /// <summary>
        /// Copies each non-null channel into its list and returns the length of the last non-null
        /// channel. The block size therefore assumes all returned channels have equal length. The
        /// input must have at least three entries, because index 2 is read unconditionally.
        /// </summary>
        private int DefineSizeDataTable(float[][] singleRefreshChannelsData, List<double> dataChannel1, List<double> dataChannel2, List<double> dataChannel3)
        {
            int sizeDataTable = 0;

            if (singleRefreshChannelsData[ChannelOneIndex] != null)
            {
                sizeDataTable = singleRefreshChannelsData[ChannelOneIndex].Length;
                RetrieveChannelData(singleRefreshChannelsData, ChannelOneIndex, dataChannel1);
            }

            if (singleRefreshChannelsData[ChannelTwoIndex] != null)
            {
                sizeDataTable = singleRefreshChannelsData[ChannelTwoIndex].Length;
                RetrieveChannelData(singleRefreshChannelsData, ChannelTwoIndex, dataChannel2);
            }

            if (singleRefreshChannelsData[ChannelThreeIndex] != null)
            {
                sizeDataTable = singleRefreshChannelsData[ChannelThreeIndex].Length;
                RetrieveChannelData(singleRefreshChannelsData, ChannelThreeIndex, dataChannel3);
            }

            return sizeDataTable;
        }

        /// <summary>
        /// Pads only an empty list. A list that already holds samples is left as is, and a size of
        /// 0 adds nothing.
        /// </summary>
        private static void FillMissingDataChannelInformation(ICollection<double> dataChannel, int sizeDataTable)
        {
            if (dataChannel.Count == 0)
                for (int i = 0; i < sizeDataTable; i++)
                    dataChannel.Add(0);
        }

        /// <summary>
        /// Samples are narrowed back to float, so each takes 4 bytes in BitConverter's native byte
        /// order. offset ends just past the last byte written.
        /// </summary>
        private static void ConvertDataChannelToBytes(IEnumerable<double> dataChannel, IList<byte> data, ref int offset)
        {
            foreach (double sampleValue in dataChannel)
            {
                byte[] sampleValueByte = BitConverter.GetBytes((float)sampleValue);
                for (int i = 0; i < sampleValueByte.Length; i++)
                {
                    data[offset + i] = sampleValueByte[i];
                }
                offset += sampleValueByte.Length;
            }

        }

        /// <summary>
        /// Widens each float to a double in the list. Only the outer array is null-checked; the
        /// caller has already checked the channel entry.
        /// </summary>
        private static void RetrieveChannelData(float[][] singleRefreshChannelsData, int channelId, ICollection<double> dataChannel)
        {
            if (singleRefreshChannelsData == null)
                throw new ArgumentNullException(nameof(singleRefreshChannelsData));

            for (int i = 0; i < singleRefreshChannelsData[channelId].Length; i++)
                dataChannel.Add(singleRefreshChannelsData[channelId][i]);
        }

        /// <summary>
        /// With three controllers it returns them in dictionary enumeration order as 0, 1, 2, 0 and
        /// so on. With none registered, ElementAt throws and the catch writes a Trace line and
        /// returns null. This repeats on every idle pass.
        /// </summary>
        private FD1250VirtualSettings GetNextControllerSettings()
        {
            try
            {
                if (_virtualCtrlIndex >= virtualSettingsDict.Count) _virtualCtrlIndex = 0;

                KeyValuePair<string, FD1250VirtualSettings> target = virtualSettingsDict.ElementAt(_virtualCtrlIndex);
                FD1250VirtualSettings toReturn = target.Value;
                _virtualCtrlIndex++;

                return toReturn;
            }

            catch (Exception ex)
            {
                Trace.WriteLine("Erreur lors de l'obtention des settings du Virtual Controller\n" + ex.Message);
                return null;
            }
        }


        /// <summary>
        /// Fill all non null settings contained in the provided FD1250VirtualSettings object into the FD1250 module
        /// </summary>
        /// <param name="virtualSettings">Virtual Settings to be transfered to the implementation Module</param>
        private void WriteSettingsTo1250(FD1250VirtualSettings virtualSettings)
        {
            // All three channels are disabled before the settings are applied, so a channel this
            // controller leaves off stays off even if the previous controller enabled it. The
            // check below then writes only when the controller wants the channel on.
            Ch1Enable = false;
            Ch2Enable = false;
            Ch3Enable = false;

            if (Ch1Enable != virtualSettings.Ch1Enable)
            {
                Ch1Enable = virtualSettings.Ch1Enable;
            }
            // Coupling and range are written only for enabled channels, so a disabled channel
            // keeps whatever values were set last. Each comparison reads the module through the
            // getter and writes only when the value differs.
            if (Ch1Enable)
            {

                if (Ch1Coupling != virtualSettings.Ch1Coupling)
                {
                    Ch1Coupling = virtualSettings.Ch1Coupling;
                }

                if (Ch1MaxAmpl != virtualSettings.Ch1MaxAmpl)
                {
                    Ch1MaxAmpl = virtualSettings.Ch1MaxAmpl;
                }

            }

            if (Ch2Enable != virtualSettings.Ch2Enable)
            {
                Ch2Enable = virtualSettings.Ch2Enable;
            }

            if (Ch2Enable)
            {

                if (Ch2Coupling != virtualSettings.Ch2Coupling)
                {
                    Ch2Coupling = virtualSettings.Ch2Coupling;
                }

                if (Ch2MaxAmpl != virtualSettings.Ch2MaxAmpl)
                {
                    Ch2MaxAmpl = virtualSettings.Ch2MaxAmpl;
                }

            }

            if (Ch3Enable != virtualSettings.Ch3Enable)
            {
                Ch3Enable = virtualSettings.Ch3Enable;
            }

            if (Ch3Enable)
            {
                if (Ch3Coupling != virtualSettings.Ch3Coupling)
                {
                    Ch3Coupling = virtualSettings.Ch3Coupling;
                }
                if (Ch3MaxAmpl != virtualSettings.Ch3MaxAmpl)
                {
                    Ch3MaxAmpl = virtualSettings.Ch3MaxAmpl;
                }
            }

            // Trigger and timing values are applied whichever channels are enabled.
            if (TrigSource != virtualSettings.TrigSource)
            {
                TrigSource = virtualSettings.TrigSource;
            }
            if (TrigSlope != virtualSettings.TrigSlope)
            {
                TrigSlope = virtualSettings.TrigSlope;
            }
            if (TrigLevel != virtualSettings.TrigLevel)
            {
                TrigLevel = virtualSettings.TrigLevel;
            }
            if (TrigTimeout != virtualSettings.TrigTimeout)
            {
                TrigTimeout = virtualSettings.TrigTimeout;
            }
            if (SampleFrequency != virtualSettings.SampleFrequency)
            {
                SampleFrequency = virtualSettings.SampleFrequency;
            }
            // NbPoints is written before NbPostPoints because the NbPostPoints setter derives its
            // pre-sample ratio from the current RecordLength.
            if (NbPoints != virtualSettings.NbPoints)
            {
                NbPoints = virtualSettings.NbPoints;
            }
            if (NbPostPoints != virtualSettings.NbPostPoints)
            {
                NbPostPoints = virtualSettings.NbPostPoints;
            }
        }

        /// <summary>
        /// Does nothing when already connected. If constructing the module throws, the exception is
        /// logged and swallowed, Is1250Connected stays false and no thread starts. Callers learn of
        /// the failure only through Is1250Connected.
        /// </summary>
        protected virtual void Connect()
        {
            if (Is1250Connected)
                return;

            try
            {
                FD1250_20Module = new FD1250_20();
                // Must be true before the thread starts, otherwise ExecutionLoop would read false
                // and end at once.
                Is1250Connected = true;
                _executionEnded = false;
                _executionThread = new Thread(ExecutionLoop) { Name = "Dispatcher Execution Loop" };
                _executionThread.Start();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("1250-20 Connect() - Exception : " + ex.Message);
            }

        }

        /// <summary>
        /// Clears the connection flag, then blocks until ExecutionLoop reports it has ended, which
        /// can take a refresh plus up to about 3 s of WaitAcqCompleted. Only then does it stop the
        /// oscilloscope, so the loop and this method never drive the module at the same time.
        /// </summary>
        protected void Disconnect1250()
        {
            if (!Is1250Connected)
                return;
            Is1250Connected = false;
            while (!_executionEnded)
                Thread.Sleep(1); // Wait to be sure that ExecutionLoop() don't try to read in the 1250 module

            // The module is non-null here, because Is1250Connected only becomes true after the
            // module has been created.
            if (FD1250_20Module.Oscilloscope.IsRunning)
                FD1250_20Module.Oscilloscope.Stop();
            

        }


        public void ConnectThreadSafe()
        {
            // Dispatcher.Invoke runs Connect synchronously on the captured thread and blocks the
            // caller until it returns.
            _threadDispatcher.Invoke(new Connect_ThreadSafe(Connect));
        }

        public void DisconnectThreadSafe()
        {
            
            // Runs Disconnect1250 the same way, so the dispatcher thread is blocked for the whole
            // wait for the loop to end.
            _threadDispatcher.Invoke(new Disconnect_ThreadSafe(Disconnect1250));
            
        }

        public bool IsAlive
        {
            get
            {
                return !_executionEnded;
            }
        }



        public void WaitAcqCompleted()
        {
            // Polls the completion flag every 10 ms while the counter stays at or below
            // WaitAcqTimeout. It returns as soon as the acquisition is marked finished, or after
            // about 3 s. A timeout is silent and leaves the flag false and the target name set.
            for (int i = 0; !_lastRequestedAcqFinished && i <= WaitAcqTimeout; i += 10)
                Thread.Sleep(10);
        }

        /// <summary>
        /// Converts between the channel range in volts and a MaxAmplitude whose integer value is
        /// that range times 1000. The setter writes value / 1000.0. The getter scales the range by
        /// 1000 and snaps it to the first member within 3 on either side, exclusive, absorbing
        /// floating-point drift. A range read back as 0.9999 gives 999.9, which matches a member
        /// valued 1000.
        /// </summary>
        public MaxAmplitude Ch1MaxAmpl
        {
            //depend on the voltage range of the channel

            get
            {
                MaxAmplitude maxAmpl;
                MaxAmplitude[] values = (MaxAmplitude[])Enum.GetValues(typeof(MaxAmplitude));


                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {

                    double VRange = FD1250_20Module.Oscilloscope.Channels[ChannelOneIndex].Range * 1000;
                    // Fallback when no member is close: the truncated number, which may not be a
                    // named member of MaxAmplitude.
                    maxAmpl = (MaxAmplitude)(int)VRange;

                    for (int i = 0; i < values.Length; i++)
                    {
                        if (VRange > ((int)values[i]) - 3 && VRange < ((int)values[i]) + 3)
                        {
                            maxAmpl = values[i];
                            break;
                        }
                    }

                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 Ch1MaxAmpl - Exception : " + ex.Message);
                    throw;
                }

                return maxAmpl;
            }
            set
            {
                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {

                    FD1250_20Module.Oscilloscope.Channels[ChannelOneIndex].Range = ((int)value) / 1000.0;

                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 Ch1MaxAmpl - Exception : " + ex.Message);
                    throw;
                }
            }
        }

        /// <summary>
        /// Same conversion and tolerance window as Ch1MaxAmpl, applied to channel 2.
        /// </summary>
        public MaxAmplitude Ch2MaxAmpl
        {
            //depend on the voltage range of the channel
            get
            {
                MaxAmplitude maxAmpl;
                MaxAmplitude[] values = (MaxAmplitude[])Enum.GetValues(typeof(MaxAmplitude));

                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {
                    double VRange = FD1250_20Module.Oscilloscope.Channels[ChannelTwoIndex].Range * 1000;
                    maxAmpl = (MaxAmplitude)(int)VRange;

                    for (int i = 0; i < values.Length; i++)
                    {
                        if (VRange > ((int)values[i]) - 3 && VRange < ((int)values[i]) + 3)
                        {
                            maxAmpl = values[i];
                            break;
                        }
                    }

                }

                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 Ch2MaxAmpl - Exception : " + ex.Message);
                    throw;
                }

                return maxAmpl;
            }
            set
            {
                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {

                    FD1250_20Module.Oscilloscope.Channels[ChannelTwoIndex].Range = ((int)value) / 1000.0;

                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 Ch2MaxAmpl - Exception : " + ex.Message);
                    throw;
                }
            }
        }

        /// <summary>
        /// This version truncates the scaled range to int before matching. For example, 199.99
        /// becomes 199, which still falls inside the window of a member valued 200. The _200mV
        /// initial value never reaches the caller: the try always overwrites it or an exception
        /// propagates.
        /// </summary>
        public MaxAmplitude Ch3MaxAmpl
        {
            //depend on the range of the channel
            get
            {
                MaxAmplitude maxAmpl = MaxAmplitude._200mV;
                MaxAmplitude[] values = (MaxAmplitude[])Enum.GetValues(typeof(MaxAmplitude));

                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {
                    int intMaxAmpl =(int)(FD1250_20Module.Oscilloscope.Channels[ChannelThreeIndex].Range * 1000);
                    maxAmpl = (MaxAmplitude)intMaxAmpl;

                    for (int i = 0; i < values.Length; i++)
                    {
                        if (intMaxAmpl > ((int)values[i]) - 3 && intMaxAmpl < ((int)values[i]) + 3)
                        {
                            maxAmpl = values[i];
                            break;
                        }
                    }

                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 Ch3MaxAmpl - Exception : " + ex.Message);
                    throw;
                }

                return maxAmpl;
            }
            set
            {
                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {

                    FD1250_20Module.Oscilloscope.Channels[ChannelThreeIndex].Range = ((int)value) / 1000.0;

                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 Ch3MaxAmpl - Exception : " + ex.Message);
                    throw;
                }
            }
        }

        /// <summary>
        /// Translated through EnumConverter. The AC_Volt initial value is never returned, because
        /// it is either overwritten or an exception propagates.
        /// </summary>
        public Coupling Ch1Coupling
        {
            get
            {
                Coupling coupling = Coupling.AC_Volt;

                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {
                    coupling = EnumConverter.GetGenericFromSpecificCoupling(FD1250_20Module.Oscilloscope.Channels[ChannelOneIndex].Coupling);
                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 Ch1Coupling - Exception : " + ex.Message);
                    throw;
                }

                return coupling;
            }
            set
            {
                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {

                    FD1250_20Module.Oscilloscope.Channels[ChannelOneIndex].Coupling = EnumConverter.GetSpecificFromGenericCoupling(value);

                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 Ch1Coupling - Exception : " + ex.Message);
                    throw;
                }
            }

        }

        public Coupling Ch2Coupling
        {
            get
            {
                Coupling coupling = Coupling.AC_Volt;

                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {
                    coupling = EnumConverter.GetGenericFromSpecificCoupling(FD1250_20Module.Oscilloscope.Channels[ChannelTwoIndex].Coupling);
                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 Ch2Coupling - Exception : " + ex.Message);
                    throw;
                }

                return coupling;
            }
            set
            {
                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {

                    FD1250_20Module.Oscilloscope.Channels[ChannelTwoIndex].Coupling = EnumConverter.GetSpecificFromGenericCoupling(value);

                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 Ch2Coupling - Exception : " + ex.Message);
                    throw;
                }

            }

        }

        public Coupling Ch3Coupling
        {
            get
            {
                Coupling coupling = Coupling.AC_Volt;

                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {
                    coupling = EnumConverter.GetGenericFromSpecificCoupling(FD1250_20Module.Oscilloscope.Channels[ChannelThreeIndex].Coupling);
                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 Ch3Coupling - Exception : " + ex.Message);
                    throw;
                }

                return coupling;
            }
            set
            {
                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {

                    FD1250_20Module.Oscilloscope.Channels[ChannelThreeIndex].Coupling = EnumConverter.GetSpecificFromGenericCoupling(value);

                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 Ch3Coupling - Exception : " + ex.Message);
                    throw;
                }
            }

        }

        /// <summary>
        /// The channel's Enabled flag. WriteSettingsTo1250 forces all three flags to false and then
        /// re-enables them from the controller's settings.
        /// </summary>
        public bool Ch1Enable
        {
            get
            {
                bool isEnable = false;

                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {
                    isEnable = FD1250_20Module.Oscilloscope.Channels[ChannelOneIndex].Enabled;
                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 Ch1Enable - Exception : " + ex.Message);
                    throw;
                }

                return isEnable;

            }
            set
            {
                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {

                    FD1250_20Module.Oscilloscope.Channels[ChannelOneIndex].Enabled = value;

                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 Ch1Enable - Exception : " + ex.Message);
                    throw;
                }

            }
        }

        public bool Ch2Enable
        {
            get
            {
                bool isEnable = false;

                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {
                    isEnable = FD1250_20Module.Oscilloscope.Channels[ChannelTwoIndex].Enabled;
                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 Ch2Enable- Exception : " + ex.Message);
                    throw;
                }

                return isEnable;

            }
            set
            {
                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {

                    FD1250_20Module.Oscilloscope.Channels[ChannelTwoIndex].Enabled = value;

                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 Ch2Enable - Exception : " + ex.Message);
                    throw;
                }

            }
        }

        public bool Ch3Enable
        {
            get
            {
                bool isEnable = false;

                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {
                    isEnable = FD1250_20Module.Oscilloscope.Channels[ChannelThreeIndex].Enabled;
                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 Ch3Enable - Exception : " + ex.Message);
                    throw;
                }

                return isEnable;

            }
            set
            {
                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {
                    FD1250_20Module.Oscilloscope.Channels[ChannelThreeIndex].Enabled = value;
                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 Ch3Enable - Exception : " + ex.Message);
                    throw;
                }

            }
        }

        public Source TrigSource
        {
            get
            {
                Source trigSource = Source.CH1;

                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {
                    // Reports CH1 when channel 1's trigger is on, otherwise CH2 when channel 2's
                    // is, and CH1 when neither is. No trigger therefore reads the same as CH1.
                    if (FD1250_20Module.Oscilloscope.Channels[ChannelOneIndex].Trigger.Enabled)
                        trigSource = Source.CH1;
                    else if (FD1250_20Module.Oscilloscope.Channels[ChannelTwoIndex].Trigger.Enabled)
                        trigSource = Source.CH2;
                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 TrigSource - Exception : " + ex.Message);
                    throw;
                }

                return trigSource;
            }
            set
            {
                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {

                    // Only the chosen channel's trigger ends up enabled, and any Source other than
                    // CH1 or CH2 disables both. Channel 3's trigger is never touched.
                    FD1250_20Module.Oscilloscope.Channels[ChannelOneIndex].Trigger.Enabled = value == Source.CH1;
                    FD1250_20Module.Oscilloscope.Channels[ChannelTwoIndex].Trigger.Enabled = value == Source.CH2;

                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 TrigSource - Exception : " + ex.Message);
                    throw;
                }
            }

        }

        public Slope TrigSlope
        {
            get
            {
                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                Slope trigSlope = Slope.Rising;

                try
                {
                    // Reads channel 1 only. The setter writes the same slope to channels 1 and 2,
                    // so both agree unless changed elsewhere.
                    trigSlope = EnumConverter.GetGenericFromSpecificSlope(FD1250_20Module.Oscilloscope.Channels[ChannelOneIndex].Trigger.Kind);
                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 TrigSlope - Exception : " + ex.Message);
                    throw;
                }

                return trigSlope;
            }
            set
            {
                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {

                    FD1250_20Module.Oscilloscope.Channels[ChannelOneIndex].Trigger.Kind = EnumConverter.GetSpecificFromGenericSlope(value);
                    FD1250_20Module.Oscilloscope.Channels[ChannelTwoIndex].Trigger.Kind = EnumConverter.GetSpecificFromGenericSlope(value);

                }
                catch (DORVEFEN_20Exception ex)
                {
                    Trace.WriteLine("1250-20 TrigSlope - Exception : " + ex.Message);
                    throw;
                }
            }
        }

        public double TrigLevel
        {
            get
            {
                double trigLevel = 0;

                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {
                    // Only the first element of Level is used. The setter writes the same level to
                    // both channels that TrigSource can choose, so the level holds whichever
                    // source is selected.
                    trigLevel = FD1250_20Module.Oscilloscope.Channels[ChannelOneIndex].Trigger.Level[0];
                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 TrigLevel Exception : " + ex.Message);
                    throw;
                }

                return trigLevel;

            }
            set
            {
                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {

                    FD1250_20Module.Oscilloscope.Channels[ChannelOneIndex].Trigger.Level[0] = value;
                    FD1250_20Module.Oscilloscope.Channels[ChannelTwoIndex].Trigger.Level[0] = value;

                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 TrigLevel Exception : " + ex.Message);
                    throw;
                }
            }
        }

        public double TrigTimeout
        {
            get
            {
                double trigTimeout = 0.01;

                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {
                    // One oscilloscope-wide value rather than a per-channel one.
                    trigTimeout = FD1250_20Module.Oscilloscope.TriggerTimeOut;
                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 TrigTimeout Exception : " + ex.Message);
                    throw;
                }

                return trigTimeout;
            }
            set
            {
                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {

                    FD1250_20Module.Oscilloscope.TriggerTimeOut = value;

                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 TrigTimeout Exception : " + ex.Message);
                    throw;
                }
            }
        }

        public double SampleFrequency
        {
            get
            {
                double sampleFrequency = 0.0;

                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {
                    sampleFrequency = FD1250_20Module.Oscilloscope.SampleFrequency;
                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 SampleFrequency Exception : " + ex.Message);
                    throw;
                }

                return sampleFrequency;
            }
            set
            {
                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {
                    FD1250_20Module.Oscilloscope.SampleFrequency = value;
                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 SampleFrequency Exception : " + ex.Message);
                    throw;
                }

            }
        }

        public int NbPoints
        {
            get
            {
                int nbPoints = 1000;

                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {
                    // RecordLength is unsigned and is narrowed to int here; the setter casts back
                    // to ulong.
                    nbPoints = (int)FD1250_20Module.Oscilloscope.RecordLength;
                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 NbPoints Exception : " + ex.Message);
                    throw;
                }

                return nbPoints;
            }
            set
            {
                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {
                    FD1250_20Module.Oscilloscope.RecordLength = (ulong)value;
                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 NbPoints Exception : " + ex.Message);
                    throw;
                }
            }
        }

        public int NbPostPoints
        {
            // NbPostPoints equals the number of points aquired after trigger pulse
            get
            {
                int postPoints = 1000;

                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {
                    // Post-trigger points are the record length minus its pre-sample share, so
                    // 1000 points with a ratio of 0.25 gives 750.
                    postPoints = (int)(FD1250_20Module.Oscilloscope.RecordLength - FD1250_20Module.Oscilloscope.RecordLength * FD1250_20Module.Oscilloscope.PreSampleRatio);
                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 NbPostPoints Exception : " + ex.Message);
                    throw;
                }

                return postPoints;
            }
            set
            {
                if (FD1250_20Module == null)
                    throw new LV1250Exception(ErrorCode1250.NotConnected);

                try
                {
                    // Sets the ratio so that value points fall after the trigger, then sets the
                    // record length to value plus the pre-sample points. With RecordLength 1000
                    // and value 600 the ratio becomes 0.4 and the length stays round(600 + 400) =
                    // 1000. Only the trigger position moves.
                    FD1250_20Module.Oscilloscope.PreSampleRatio = 1 - (value / (double)FD1250_20Module.Oscilloscope.RecordLength);
                    FD1250_20Module.Oscilloscope.RecordLength = (ulong)Math.Round(value + FD1250_20Module.Oscilloscope.RecordLength * FD1250_20Module.Oscilloscope.PreSampleRatio);

                }
                catch (LV1250Exception ex)
                {
                    Trace.WriteLine("1250-20 NbPostPoints Exception : " + ex.Message);
                    throw;
                }
            }
        }

        public bool LastAcqTriggered
        {
            get
            {
                // Has no null check, so before Connect this access throws NullReferenceException
                // rather than LV1250Exception.
                return FD1250_20Module.Oscilloscope.IsTriggered;
            }
        }

        public void AddBuffer(LVAcqDataBuffer buffer)
        {
            // Can be called before or after Connect, since the virtual buffer exists from
            // construction. A buffer receives data only for controllers whose registered data type
            // FindBuffers matches it to.
            mVirtualBuffer.AddBuffer(buffer);
        }

        public void RemoveBuffer(LVAcqDataBuffer buffer)
        {
            // Removes the buffer from the set searched on each later acquisition.
            mVirtualBuffer.RemoveBuffer(buffer);
        }

    }
}

// Stands in for TiePie.LibTiePie's oscilloscope: three inputs wired in parallel to the module's own generator output,
// captured in block mode at once (triggered on the first channel whose trigger is enabled, else free-running).
using System;
using System.Collections.Generic;

namespace TiePie.LibTiePie
{
    public class Oscilloscope : IDisposable
    {
        private const int MaxRecordLength = 1 << 22;
        private readonly Generator generator;
        private readonly List<OscilloscopeChannel> channels = new List<OscilloscopeChannel>();
        private double sampleFrequency = 1e6;
        private ulong recordLength = 5000;
        private double preSampleRatio;
        private double triggerTimeOut = 0.1;
        private float[][] data = new float[3][];
        private bool dataReady;
        private bool triggered;

        internal Oscilloscope(Generator generator)
        {
            this.generator = generator;
            for (int i = 0; i < 3; i++)
                channels.Add(new OscilloscopeChannel());
        }

        public uint MeasureModes => (uint)MeasureMode.Block;

        public MeasureMode MeasureMode { get; set; } = MeasureMode.Block;

        public IReadOnlyList<OscilloscopeChannel> Channels => channels;

        /// <summary>
        /// The resolution is stored but never applied, so samples are not quantized; in the library
        /// it sets the bit depth of the values read.
        /// </summary>
        public byte Resolution { get; set; } = 8;

        /// <summary>
        /// The timeout is kept but never waited on: Start returns at once, with IsTriggered false
        /// when no crossing is found, while the library waits this long before forcing a trigger.
        /// </summary>
        public double TriggerTimeOut
        {
            get { lock (generator.Sync) return triggerTimeOut; }
            set { lock (generator.Sync) if (!double.IsNaN(value)) triggerTimeOut = value; }
        }

        public double SampleFrequency
        {
            get { lock (generator.Sync) return sampleFrequency; }
            set { lock (generator.Sync) if (value > 0 && !double.IsInfinity(value)) sampleFrequency = value; }
        }

        public ulong RecordLength
        {
            get { lock (generator.Sync) return recordLength; }
            set { lock (generator.Sync) recordLength = Math.Max(1, Math.Min(MaxRecordLength, value)); }
        }

        public double PreSampleRatio
        {
            get { lock (generator.Sync) return preSampleRatio; }
            set { lock (generator.Sync) if (!double.IsNaN(value)) preSampleRatio = Math.Max(0, Math.Min(1, value)); }
        }

        /// <summary>
        /// Always false, because Start finishes the whole record before it returns; the library
        /// measures in the background and is running until the record is done.
        /// </summary>
        public bool IsRunning => false;

        public bool IsDataReady
        {
            get { lock (generator.Sync) return dataReady; }
        }

        public bool IsTriggered
        {
            get { lock (generator.Sync) return triggered; }
        }

        /// <summary>
        /// Takes one record of RecordLength samples at SampleFrequency. The trigger point is the first crossing of the
        /// level within one generator period; PreSampleRatio of the record lies before it. Without a crossing (output off,
        /// DC, noise, level out of reach, no trigger enabled) the record starts now and IsTriggered is false.
        /// </summary>
        public void Start()
        {
            lock (generator.Sync)
            {
                int n = (int)recordLength;
                int pre = (int)Math.Round(preSampleRatio * n);
                double now = generator.Now;
                OscilloscopeChannel source = channels.Find(c => c.Trigger.Enabled);
                double crossing = now;
                triggered = source != null && FindCrossing(source, now, out crossing);
                double start = triggered ? crossing - pre / sampleFrequency : now;

                double[] raw = new double[n];
                for (int i = 0; i < n; i++)
                    raw[i] = generator.Value(start + i / sampleFrequency);
                double mean = generator.Mean();
                data = new float[channels.Count][];
                for (int c = 0; c < channels.Count; c++)
                {
                    if (!channels[c].Enabled)
                        continue;
                    data[c] = new float[n];
                    for (int i = 0; i < n; i++)
                        data[c][i] = (float)channels[c].Input(raw[i], mean);
                }
                dataReady = true;
            }
        }

        /// <summary>
        /// Empty because no measurement outlives Start; the library's Stop aborts a running
        /// measurement.
        /// </summary>
        public void Stop()
        {
        }

        public float[][] GetData()
        {
            lock (generator.Sync)
            {
                dataReady = false;
                return data;
            }
        }

        /// <summary>
        /// Empty here; the library's Dispose closes the device.
        /// </summary>
        public void Dispose()
        {
        }

        private bool FindCrossing(OscilloscopeChannel channel, double from, out double crossing)
        {
            crossing = from;
            if (!generator.Periodic)
                return false;
            double level = channel.Trigger.LevelVolts(channel.Range);
            bool rising = channel.Trigger.Kind == TriggerKind.Rising;
            double mean = generator.Mean();
            const int steps = 1024;
            double dt = generator.Period / steps;
            double previous = channel.Input(generator.Value(from), mean);
            for (int k = 1; k <= steps + 1; k++)
            {
                double t = from + k * dt;
                double v = channel.Input(generator.Value(t), mean);
                if (rising ? previous < level && v >= level : previous > level && v <= level)
                {
                    double lo = t - dt, hi = t;
                    for (int j = 0; j < 40; j++)
                    {
                        double mid = (lo + hi) / 2;
                        double vm = channel.Input(generator.Value(mid), mean);
                        if (rising ? vm >= level : vm <= level) hi = mid; else lo = mid;
                    }
                    crossing = hi;
                    return true;
                }
                previous = v;
            }
            return false;
        }
    }

    public class OscilloscopeChannel
    {
        public bool Enabled { get; set; } = true;

        private double range = 8;

        public double Range
        {
            get => range;
            set { if (value > 0 && !double.IsInfinity(value)) range = value; }
        }

        public Coupling Coupling { get; set; } = Coupling.DCV;

        public OscilloscopeChannelTrigger Trigger { get; } = new OscilloscopeChannelTrigger();

        /// <summary>What this input reads for a generator voltage v: AC coupling removes the mean, then the range clips.</summary>
        internal double Input(double v, double mean)
        {
            if (Coupling == Coupling.ACV || Coupling == Coupling.ACA)
                v -= mean;
            return Math.Max(-range, Math.Min(range, v));
        }
    }

    public class OscilloscopeChannelTrigger
    {
        public bool Enabled { get; set; }

        public TriggerKind Kind { get; set; } = TriggerKind.Rising;

        /// <summary>Level as a fraction of the input span: 0 is -Range, 0.5 is 0 V, 1 is +Range.</summary>
        public TriggerValues Level { get; } = new TriggerValues(0.5);

        /// <summary>
        /// The hysteresis is stored, but FindCrossing never reads it, unlike the library's trigger,
        /// which uses it.
        /// </summary>
        public TriggerValues Hysteresis { get; } = new TriggerValues(0.05);

        internal double LevelVolts(double range) => (2 * Level[0] - 1) * range;
    }

    public class TriggerValues
    {
        private readonly double[] values = new double[1];

        internal TriggerValues(double initial)
        {
            values[0] = initial;
        }

        public double this[int index]
        {
            get => values[index];
            set { if (!double.IsNaN(value)) values[index] = value; }
        }
    }
}

// Stands in for TiePie.LibTiePie's generator: keeps its settings and computes its output voltage at any time.
using System;
using System.Diagnostics;

namespace TiePie.LibTiePie
{
    public class Generator : IDisposable
    {
        internal readonly object Sync = new object();
        private readonly Stopwatch clock = Stopwatch.StartNew();
        private readonly Random noise = new Random(1250);
        private double frequency = 1000;
        private double amplitude = 1;
        private double offset;
        private double symmetry = 0.5;
        private bool outputOn;
        private bool running;
        private SignalType signalType = SignalType.Sine;

        internal Generator() { }

        public bool OutputOn
        {
            get { lock (Sync) return outputOn; }
            set { lock (Sync) outputOn = value; }
        }

        public bool IsRunning
        {
            get { lock (Sync) return running; }
        }

        /// <summary>
        /// Start only sets a flag, and the output is worked out from the stopwatch when it is
        /// sampled; the library starts generation on the hardware.
        /// </summary>
        public void Start()
        {
            lock (Sync) running = true;
        }

        public void Stop()
        {
            lock (Sync) running = false;
        }

        public SignalType SignalType
        {
            get { lock (Sync) return signalType; }
            set { lock (Sync) signalType = value; }
        }

        public double Frequency
        {
            get { lock (Sync) return frequency; }
            set { lock (Sync) frequency = value; }
        }

        public double Amplitude
        {
            get { lock (Sync) return amplitude; }
            set { lock (Sync) amplitude = Math.Abs(value); }
        }

        public double Offset
        {
            get { lock (Sync) return offset; }
            set { lock (Sync) offset = value; }
        }

        public double Symmetry
        {
            get { lock (Sync) return symmetry; }
            set { lock (Sync) symmetry = value; }
        }

        /// <summary>
        /// Disposing only stops the output and leaves the object usable, whereas the library's
        /// Dispose closes the device handle.
        /// </summary>
        public void Dispose()
        {
            Stop();
        }

        internal double Now => clock.Elapsed.TotalSeconds;

        internal bool Active => outputOn && running;

        internal bool Periodic => Active && signalType != SignalType.DC && signalType != SignalType.Noise;

        internal double Period => 1 / frequency;

        /// <summary>Output voltage at time t (seconds on this module's clock); 0 V while the output is off. Call under Sync.</summary>
        internal double Value(double t)
        {
            if (!Active)
                return 0;
            double phase = frequency * t - Math.Floor(frequency * t);
            double shape;
            switch (signalType)
            {
                case SignalType.Sine: shape = Math.Sin(2 * Math.PI * phase); break;
                case SignalType.Triangle:
                    shape = phase < symmetry ? -1 + 2 * phase / symmetry : 1 - 2 * (phase - symmetry) / (1 - symmetry);
                    break;
                case SignalType.Square: shape = phase < symmetry ? 1 : -1; break;
                case SignalType.Noise: shape = 2 * noise.NextDouble() - 1; break;
                default: shape = 0; break;
            }
            return offset + amplitude * shape;
        }

        /// <summary>Mean of the output over a period, which AC coupling removes. Call under Sync.</summary>
        internal double Mean()
        {
            if (!Active)
                return 0;
            return offset + (signalType == SignalType.Square ? amplitude * (2 * symmetry - 1) : 0);
        }
    }
}

// Stands in for TiePie.LibTiePie's device list: one simulated 1250-20 module, listed only when RALTALIA_MODULE is "1250-20".
using System;
using System.Collections.Generic;

namespace TiePie.LibTiePie
{
    public enum DeviceType { Oscilloscope = 1, Generator = 2 }

    public enum MeasureMode { Block = 2 }

    public enum TriggerKind { Rising, Falling }

    public enum SignalType { Sine, Triangle, Square, DC, Noise }

    public enum Coupling { DCV = 1, ACV = 2, DCA = 4, ACA = 8, Ohm = 16 }

    public class Exception : System.Exception
    {
        public Exception(string message) : base(message) { }
    }

    public static class DeviceList
    {
        private static readonly object sync = new object();
        private static List<DeviceListItem> items = new List<DeviceListItem>();

        public static void Update()
        {
            var found = new List<DeviceListItem>();
            if (Environment.GetEnvironmentVariable("RALTALIA_MODULE") == "1250-20")
                found.Add(new DeviceListItem());
            lock (sync) items = found;
        }

        public static uint Count
        {
            get { lock (sync) return (uint)items.Count; }
        }

        public static DeviceListItem GetItemByIndex(uint index)
        {
            lock (sync)
            {
                if (index >= items.Count)
                    throw new Exception("No device at index " + index);
                return items[(int)index];
            }
        }
    }

    public class DeviceListItem
    {
        private readonly Generator generator;
        private readonly Oscilloscope oscilloscope;

        internal DeviceListItem()
        {
            generator = new Generator();
            oscilloscope = new Oscilloscope(generator);
        }

        public bool CanOpen(DeviceType type) => type == DeviceType.Oscilloscope || type == DeviceType.Generator;

        /// <summary>
        /// Every call returns the same oscilloscope and generator, built once with the item; the
        /// library opens the device anew on each call.
        /// </summary>
        public Oscilloscope OpenOscilloscope() => oscilloscope;

        public Generator OpenGenerator() => generator;
    }
}

public static class PrintInfo
{
    public static void PrintLibraryInfo()
    {
        Console.WriteLine("LibTiePie stand-in " + typeof(PrintInfo).Assembly.GetName().Version
            + ": lists a simulated 1250-20 module when RALTALIA_MODULE=1250-20 (now " + (Environment.GetEnvironmentVariable("RALTALIA_MODULE") ?? "unset") + ")");
    }
}

/*
 * Fixtures for settings tests: one enum whose members carry translations (two share the key
 * "Slow", and one has no attribute), a plain enum, and a Setting subclass that mixes translated,
 * validated, converted, enum and colour properties. Its WriteSetting override appends "write
 * <name> <value>" to Log, reading the value back through the indexer. A test can then see which
 * settings were written, in what order, and with which values.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using RaltaLia.Settings;

namespace Settings.Tests
{
    public enum Speed
    {
        [Translation("Settings.Tests.Strings", "Slow")] OldSlow = 0,
        [Translation("Settings.Tests.Strings", "Slow")] Slow = 1,
        [Translation("Settings.Tests.Strings", "NoSuchKey")] _50_mV = 2,
        Fast = 3
    }

    public enum Mode { Normal = 0, XY = 1 }

    /// <summary>
    /// A setting shaped like the instruments' ones, recording what reaches WriteSetting.
    /// </summary>
    public class SweepSettings : Setting
    {
        /// <summary>
        /// Public so tests can read and clear it directly; each WriteSetting call adds exactly one
        /// entry.
        /// </summary>
        public List<string> Log = new List<string>();

        [Translation("Settings.Tests.Strings", 10, "CategoryTiming", "SpeedName", "SpeedDesc")]
        [TypeConverter(typeof(EnumerationConverter))]
        public Speed Speed { get; set; } = Speed.Fast;

        [Translation("Settings.Tests.Strings", 5, "CategoryOther", "NoSuchName", "NoSuchDesc")]
        [Validation(typeof(int), 100000L, 11259900000L, "### ### ### ###", LoopStep = false)]
        [TypeConverter(typeof(LongTypeConverter))]
        public long CentralFreq { get; set; } = 100000L;

        public Mode Format { get; set; } = Mode.XY;

        public Color BackColor { get; set; } = Color.Black;
        public Color GridColor { get; set; } = Color.DarkGreen;

        public override void WriteSetting(string name)
        {
            Log.Add("write " + name + " " + this[name].Value);
        }
    }
}

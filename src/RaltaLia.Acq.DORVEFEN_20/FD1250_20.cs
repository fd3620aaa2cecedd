/*
 * Finds the first connected TiePie device that can open both an oscilloscope and a generator and
 * whose oscilloscope supports block mode, and keeps both handles. The constructor throws
 * NoHardware if no device qualifies, and it switches generator output on. SingleRefresh sets a
 * rising-edge trigger on channel 0 only, runs one block measurement and returns one sample array
 * per channel.
 */
using System;
using System.Threading;
using TiePie.LibTiePie;

namespace RaltaLia.Acq.DORVEFEN_20
{
    public class FD1250_20
    {
        public enum ChanSensitivity
        {
            _200 = 200,
            _400 = 400,
            _800 = 800,
            _2000 = 2000,
            _4000 = 4000,
            _8000 = 8000,
            _20000 = 20000,
            _40000 = 40000,
            _80000 = 80000,
        }

        #region PROPERTIES
        public Generator Generator { get; set; }
        public Oscilloscope Oscilloscope { get; set; }
        #endregion
        #region CONSTRUCTORS

        public FD1250_20()
        {
            PrintInfo.PrintLibraryInfo();
            DeviceList.Update();

            // Stops at the first device that passes both checks. A device whose oscilloscope lacks
            // block mode has that oscilloscope closed, and the search goes on.
            for (uint i = 0; i < DeviceList.Count; i++)
            {
                var itemi = DeviceList.GetItemByIndex(i);
                if (itemi.CanOpen(DeviceType.Oscilloscope) && itemi.CanOpen(DeviceType.Generator))
                {
                    Oscilloscope = itemi.OpenOscilloscope();
                    if ((Oscilloscope.MeasureModes & (uint)MeasureMode.Block) != 0)
                    {
                        Generator = itemi.OpenGenerator();
                        break;
                    }
                    else
                    {
                        Oscilloscope.Dispose();
                        Oscilloscope = null;
                    }
                }
            }
            if (Generator == null)
                throw new LV1250Exception(ErrorCode1250.NoHardware);
            // Output is enabled here without Start, so StartGenerator is still needed to run the
            // signal.
            Generator.OutputOn = true;
        }

        public void StartGenerator()
        {
            Generator.OutputOn = true;
            Generator.Start();
        }

        public void StopGenerator()
        {
            Generator.OutputOn = false;
            Generator.Stop();
        }

        public float[][] SingleRefresh()
        {
            try
            {
                ushort totalchannels = Convert.ToUInt16(Oscilloscope.Channels.Count);
                Oscilloscope.MeasureMode = MeasureMode.Block;
                float[][] data;

                for (int ch = 0; ch < totalchannels; ch++)
                {
                    // Triggers on every channel are switched off first, so only the channel 0
                    // trigger set below can fire.
                    Oscilloscope.Channels[ch].Trigger.Enabled = false;
                }

                var ch_trigger = Oscilloscope.Channels[0].Trigger;
                ch_trigger.Enabled = true;
                ch_trigger.Kind = TriggerKind.Rising;
                ch_trigger.Level[0] = 0.5; // trigger_level
                ch_trigger.Hysteresis[0] = 0.05; // trigger_hyst
                // Returns null without measuring when channels 0, 1 and 2 are all disabled. The
                // trigger settings above stay applied.
                if (Oscilloscope.Channels[0].Enabled == false && Oscilloscope.Channels[1].Enabled == false && Oscilloscope.Channels[2].Enabled == false)
                    return null;
                try
                {
                    Oscilloscope.Start();
                    // Checks every 10 ms until the block is ready.
                    while (!Oscilloscope.IsDataReady)
                    {
                        Thread.Sleep(10);
                    }
                    data = Oscilloscope.GetData();
                }
                catch (TiePie.LibTiePie.Exception)
                {
                    // A library error gives three null entries, whatever the channel count.
                    data = new float[3][];
                    for (int ch = 0; ch < 3; ch++)
                    {
                        data[ch] = null;
                    }
                }
                return data;
            }
            catch (System.Exception)
            {
                // Any other failure, including one during trigger setup, becomes LectureDataError.
                throw new LV1250Exception(ErrorCode1250.LectureDataError);
            }
        }
        #endregion
    }
}

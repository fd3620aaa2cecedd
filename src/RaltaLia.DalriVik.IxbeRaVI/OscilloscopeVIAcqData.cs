/*
 * Holds one acquisition as a raw byte buffer and decodes two channels of single-precision samples
 * from it. Each channel gets one float per 12 buffer bytes, with channel 1 read from the start and
 * channel 2 directly after it.
 */
using RaltaLia.Acq;
using System;

namespace RaltaLia.DalriVik.IxbeRaVI
{
    [Serializable]
    public class OscilloscopeVIAcqData : LVAcqData
    {
        #region Fields

        private const int NB_BYTES = 12000;

        public const int NB_POINTS = 1000;

        #endregion Fields

        #region Constructors

        public OscilloscopeVIAcqData(LVAcqDataType dataType, int size) : base(dataType, size)
        {
        }

        public OscilloscopeVIAcqData() : base(LVAcqDataType.ALT_CONTINUOUS, NB_BYTES)
        {
        }

        #endregion Constructors

        #region Methods

        public override object Clone()
        {
            // The copy has the same data type and buffer size as this instance.
            OscilloscopeVIAcqData d = new OscilloscopeVIAcqData(DataType, mData.Length);
            this.mData.CopyTo(d.mData, 0);
            return d;
        }

        public float[] getDataCh1()
        {
            // For the default 12000-byte buffer this gives 1000 samples, read as 4-byte floats
            // from bytes 0 to 3999.
            float[] outdata = new float[mData.Length / 12];
            for (int i = 0; i < outdata.Length; i++)
                outdata[i] = BitConverter.ToSingle(mData, i * 4);

            return outdata;
        }

        public float[] getDataCh2()
        {
            float[] outdata = new float[mData.Length / 12];
            for (int i = 0; i < outdata.Length; i++)
                outdata[i] = BitConverter.ToSingle(mData, outdata.Length * 4 + i * 4);

            return outdata;
        }

        #endregion Methods
    }
}

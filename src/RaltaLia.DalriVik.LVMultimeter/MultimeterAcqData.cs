/*
 * Wraps a byte buffer of multimeter acquisition data held by the LVAcqData base class and reads
 * its last third as 4-byte floats.
 */
using System;
using RaltaLia.Acq;

namespace RaltaLia.DalriVik.LVMultimeter
{
    [Serializable]
    public class MultimeterAcqData : LVAcqData
    {
        private const int NB_BYTES = 12000;
        public const int NB_POINTS = 1000;

        public MultimeterAcqData(LVAcqDataType dataType, int size)
            : base(dataType, size)
        {
        }

        public MultimeterAcqData()
            : base(LVAcqDataType.INT_TYPE_MULTIMETER_STRUCT, NB_BYTES)
        {
        }
        public override object Clone()
        {
            // The copy always gets the default 12000-byte buffer, and the source bytes are copied
            // in from index 0.
            MultimeterAcqData clone = new MultimeterAcqData();
            mData.CopyTo(clone.mData, 0);
            return clone;
        }

        public float[] GetDataCh3()
        {
            // With 12000 bytes this gives 1000 values, read from offsets 8000 to 11999.
            float[] values = new float[mData.Length / 12];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = BitConverter.ToSingle(mData, 8000 + i * 4);
            }
            return values;
        }
    }
}

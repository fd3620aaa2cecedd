using System;

namespace RaltaLia.Acq
{
    /// <summary>
    /// One acquisition record: the raw bytes of a capture and the type they were sent under.
    /// Records travel from the launcher to the instruments by value.
    /// </summary>
    [Serializable]
    public abstract class LVAcqData : ICloneable
    {
        private readonly LVAcqDataType mDataType;
        protected byte[] mData;

        protected LVAcqData(LVAcqDataType dataType, int sizeInBytes)
        {
            mDataType = dataType;
            mData = new byte[sizeInBytes];
        }

        public LVAcqDataType DataType
        {
            get { return mDataType; }
        }

        /// <summary>
        /// The record's bytes; setting it replaces the whole record.
        /// </summary>
        public byte[] Data
        {
            get { return mData; }
            set { mData = value; }
        }

        public abstract object Clone();
    }
}

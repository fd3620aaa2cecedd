using System;
using System.Threading;

namespace RaltaLia.Acq
{
    /// <summary>
    /// Receives the records of one data type. Each Write is one whole record; only the newest
    /// record is kept, and Read hands it out once.
    /// </summary>
    public class LVAcqDataBuffer : MarshalByRefObject
    {
        private readonly LVAcqDataType mDataType;
        private readonly object mLock = new object();
        private byte[] mRecord;
        private bool mNewRecord;

        public LVAcqDataBuffer(LVAcqDataType dataType)
        {
            mDataType = dataType;
        }

        public LVAcqDataType DataType
        {
            get { return mDataType; }
        }

        public void Write(byte[] data, int offset, int count)
        {
            if (count == 0)
                return;

            byte[] record = new byte[count];
            Array.Copy(data, offset, record, 0, count);
            lock (mLock)
            {
                mRecord = record;
                mNewRecord = true;
                Monitor.PulseAll(mLock);
            }
        }

        /// <summary>
        /// Returns the newest record not yet read, waiting up to timeout ms; null if none came.
        /// </summary>
        public byte[] Read(int timeout)
        {
            lock (mLock)
            {
                if (!mNewRecord)
                    Monitor.Wait(mLock, timeout);
                if (!mNewRecord)
                    return null;
                mNewRecord = false;
                return mRecord;
            }
        }
    }
}

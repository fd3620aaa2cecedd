using System.Collections;

namespace RaltaLia.Acq
{
    /// <summary>
    /// The buffers attached to a dispatcher, looked up by data type.
    /// </summary>
    public class LVAcqDataVirtualBuffer
    {
        private readonly ArrayList mBuffers = new ArrayList();

        public void AddBuffer(LVAcqDataBuffer buffer)
        {
            lock (mBuffers)
            {
                mBuffers.Add(buffer);
            }
        }

        public void RemoveBuffer(LVAcqDataBuffer buffer)
        {
            lock (mBuffers)
            {
                mBuffers.Remove(buffer);
            }
        }

        /// <summary>
        /// All buffers of the given type; an empty list when there are none.
        /// </summary>
        public ArrayList FindBuffers(int dataType)
        {
            ArrayList found = new ArrayList();
            lock (mBuffers)
            {
                foreach (LVAcqDataBuffer buffer in mBuffers)
                {
                    if ((int)buffer.DataType == dataType)
                        found.Add(buffer);
                }
            }
            return found;
        }
    }
}

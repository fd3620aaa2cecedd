/*
 * Attaches one buffer to the factory's shared IBufferController and turns each record read from it
 * into one LVAcqData object per device. InitDataReception must run before WaitData, which reads
 * the buffer it creates. Dispose detaches that buffer.
 */
using System;
using RaltaLia.AcqInterfaces;

namespace RaltaLia.Acq
{
    /// <summary>
    /// Lives beside the dispatcher: attaches a buffer of one LVAcqData type to the factory's
    /// IBufferController and hands the newest record to the client as instances of that type.
    /// </summary>
    public class LVBasicAcqDataProvider : MarshalByRefObject, IAcqDataProvider
    {
        private readonly IFactory mFactory;
        private IBufferController mBufferController;
        private LVAcqDataBuffer mBuffer;
        private Type mAcqDataType;
        private int mNbDevices;

        /// <param name="factory">The factory creating this provider ("FACTORY REFERENCE").</param>
        public LVBasicAcqDataProvider(object factory)
        {
            mFactory = (IFactory)factory;
        }

        public void InitDataReception(Type acqDataType, int nbDevices)
        {
            // The instance only supplies the data type under which the buffer registers;
            // acqDataType needs a public parameterless constructor.
            LVAcqData model = (LVAcqData)Activator.CreateInstance(acqDataType);
            mAcqDataType = acqDataType;
            mNbDevices = nbDevices;
            mBuffer = new LVAcqDataBuffer(model.DataType);
            mBufferController = (IBufferController)mFactory.GetInstanceOf(typeof(IBufferController));
            mBufferController.AddBuffer(mBuffer);
        }

        public LVAcqData[] WaitData(int timeout)
        {
            byte[] record = mBuffer.Read(timeout);
            if (record == null)
                return null;

            // The first device gets the buffer's own array and the others get copies: nbDevices 3
            // yields three objects with separate arrays, and 0 an empty array.
            LVAcqData[] acqData = new LVAcqData[mNbDevices];
            for (int i = 0; i < mNbDevices; i++)
            {
                acqData[i] = (LVAcqData)Activator.CreateInstance(mAcqDataType);
                acqData[i].Data = i == 0 ? record : (byte[])record.Clone();
            }
            return acqData;
        }

        public void Dispose()
        {
            // Clearing the field first makes a second Dispose, or one before InitDataReception, do
            // nothing.
            IBufferController bufferController = mBufferController;
            mBufferController = null;
            if (bufferController != null)
                bufferController.RemoveBuffer(mBuffer);
        }

        /// <summary>
        /// A null lease gives this remoted object an unlimited lifetime.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}

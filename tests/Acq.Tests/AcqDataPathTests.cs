/*
 * Exercises the acquisition data path end to end. BufferSource plays the dispatcher side and
 * writes raw byte records into every buffer attached under a type. OneSourceFactory hands that
 * source to the provider as its IBufferController. Each test instance starts an LVAcqClient whose
 * init callback builds an LVBasicAcqDataProvider for ThreeChannelData, and whose update callback
 * pushes each delivery, with its thread name, into a BlockingCollection. The constructor waits
 * until one DA_MULTIMETER buffer is attached; the tests then send records and take deliveries with
 * a timeout, and Dispose exits the client.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using RaltaLia.Acq;
using RaltaLia.AcqInterfaces;
using Xunit;

namespace RaltaLia.Acq.Tests
{
    [Serializable]
    public class ThreeChannelData : LVAcqData
    {
        /// <summary>
        /// The first test's record is 6 floats × 4 bytes = 24 bytes, the same figure passed here.
        /// </summary>
        public ThreeChannelData() : base(LVAcqDataType.INT_TYPE_MULTIMETER_STRUCT, 24) { }

        /// <summary>
        /// MemberwiseClone is shallow, so a clone shares any arrays with the original.
        /// </summary>
        public override object Clone() { return MemberwiseClone(); }
    }

    /// <summary>The dispatcher side: buffers attached by type, written as the dispatchers do.</summary>
    public class BufferSource : IBufferController
    {
        public readonly LVAcqDataVirtualBuffer Buffers = new LVAcqDataVirtualBuffer();

        public void AddBuffer(LVAcqDataBuffer buffer) { Buffers.AddBuffer(buffer); }

        public void RemoveBuffer(LVAcqDataBuffer buffer) { Buffers.RemoveBuffer(buffer); }

        public void Send(LVAcqDataType type, byte[] record)
        {
            // The same array is written to each buffer attached under the type; with none
            // attached, the record is dropped.
            foreach (LVAcqDataBuffer buffer in Buffers.FindBuffers((int)type))
                buffer.Write(record, 0, record.Length);
        }
    }

    public class OneSourceFactory : IFactory
    {
        private readonly BufferSource mSource;
        public OneSourceFactory(BufferSource source) { mSource = source; }
        public string ComponentName => "test";
        /// <summary>
        /// Only IBufferController resolves, and the other members throw, so any other use the
        /// provider makes of the factory fails the test.
        /// </summary>
        public object GetInstanceOf(Type type) => type == typeof(IBufferController) ? mSource : null;
        public object CreateInstance(Type interfaceType, params object[] args) => throw new NotSupportedException();
        public void DisposeInstanceOf(Type type) => throw new NotSupportedException();
        public object GetMultiInstanceOf(Type type, int index) => throw new NotSupportedException();
        public object CreateMultiInstance(Type interfaceType, int index, object[] args) => throw new NotSupportedException();
        public int GetNbInstance(Type type) => throw new NotSupportedException();
        public void RemoveInstance(Type type, int index) => throw new NotSupportedException();
    }

    public class AcqDataPathTests : IDisposable
    {
        private readonly BufferSource mSource = new BufferSource();
        private readonly BlockingCollection<Tuple<LVAcqData[], string>> mUpdates = new BlockingCollection<Tuple<LVAcqData[], string>>();
        private string mInitThread;
        private readonly LVAcqClient mClient;

        public AcqDataPathTests()
        {
            // The tests expect both callbacks to run on a thread bearing this first argument as
            // its name.
            mClient = new LVAcqClient("MultimeterClient", InitializeAcq, UpdateData);
            mClient.ResumeThread();
            // SpinUntil gives up after 5000 ms without throwing, and its result is not checked, so
            // a slow attach shows up later as failed assertions.
            SpinWait.SpinUntil(() => mSource.Buffers.FindBuffers((int)LVAcqDataType.DA_MULTIMETER).Count == 1, 5000);
        }

        /// <summary>
        /// ExitDetachesTheBuffer has already called Exit, so in that test Exit runs twice.
        /// </summary>
        public void Dispose() { mClient.Exit(); }

        private IAcqDataProvider InitializeAcq()
        {
            mInitThread = Thread.CurrentThread.Name;
            LVBasicAcqDataProvider provider = new LVBasicAcqDataProvider(new OneSourceFactory(mSource));
            provider.InitDataReception(typeof(ThreeChannelData), 1);
            return provider;
        }

        private void UpdateData(LVAcqData[] acqData)
        {
            // A BlockingCollection lets the test thread wait for a delivery with a timeout.
            mUpdates.Add(Tuple.Create(acqData, Thread.CurrentThread.Name));
        }

        private static byte[] Record(params float[] samples)
        {
            byte[] bytes = new byte[samples.Length * 4];
            for (int i = 0; i < samples.Length; i++)
                BitConverter.GetBytes(samples[i]).CopyTo(bytes, i * 4);
            return bytes;
        }

        [Fact]
        public void RecordSentUnderDispatcherTypeReachesUpdateAsDataSubclassOnClientThread()
        {
            byte[] record = Record(1f, 2f, -3f, 0.5f, 0f, 7.25f);
            mSource.Send(LVAcqDataType.DA_MULTIMETER, record);

            // TryTake returns false if nothing arrives within 5000 ms.
            Assert.True(mUpdates.TryTake(out var update, 5000));
            ThreeChannelData data = Assert.IsType<ThreeChannelData>(Assert.Single(update.Item1));
            // The payload must equal the raw bytes that were written, with no conversion of the
            // floats.
            Assert.Equal(record, data.Data);
            Assert.Equal("MultimeterClient", update.Item2);
            Assert.Equal("MultimeterClient", mInitThread);
        }

        [Fact]
        public void OtherTypeAndEmptyWriteDeliverNothing()
        {
            mSource.Send(LVAcqDataType.DA_OSCILLOSCOPE, Record(1f, 2f, 3f));
            mSource.Send(LVAcqDataType.DA_MULTIMETER, new byte[0]);

            // This passes only if nothing arrives within 600 ms, so a late delivery would go
            // unseen.
            Assert.False(mUpdates.TryTake(out _, 600));
        }

        [Fact]
        public void ExitDetachesTheBuffer()
        {
            mClient.Exit();

            Assert.Empty(mSource.Buffers.FindBuffers((int)LVAcqDataType.DA_MULTIMETER));
        }

        [Fact]
        public void BufferKeepsOnlyTheNewestRecordAndGivesItOnce()
        {
            LVAcqDataBuffer buffer = new LVAcqDataBuffer(LVAcqDataType.DA_OSCILLOSCOPE);
            buffer.Write(Record(1f), 0, 4);
            // Offset 4 and count 4 pick out just the bytes of 2f, which replace the first record.
            buffer.Write(Record(0f, 2f), 4, 4);

            Assert.Equal(Record(2f), buffer.Read(0));
            // A second read finds nothing, so each record is handed out once.
            Assert.Null(buffer.Read(0));
        }
    }
}

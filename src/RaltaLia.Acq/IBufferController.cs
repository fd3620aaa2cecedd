namespace RaltaLia.Acq
{
    /// <summary>
    /// A source of acquisition records to which data buffers attach.
    /// </summary>
    public interface IBufferController
    {
        void AddBuffer(LVAcqDataBuffer buffer);

        void RemoveBuffer(LVAcqDataBuffer buffer);
    }
}

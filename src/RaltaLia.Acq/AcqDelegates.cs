namespace RaltaLia.Acq
{
    /// <summary>
    /// Creates the data provider of an acquisition client; called on the client's thread.
    /// </summary>
    public delegate IAcqDataProvider InitializeAcq();

    /// <summary>
    /// Receives new records on the acquisition client's thread.
    /// </summary>
    public delegate void UpdateData(LVAcqData[] acqData);
}

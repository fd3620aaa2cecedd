namespace RaltaLia.Instrument
{
    /// <summary>
    /// The two memories a displayed trace can be stored in (Tools menu).
    /// </summary>
    public enum Memories
    {
        Memory1,
        Memory2
    }
}

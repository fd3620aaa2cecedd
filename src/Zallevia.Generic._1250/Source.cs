namespace Zallevia.Generic._1250
{
    /// <summary>
    /// Source
    /// </summary>
    public enum Source
    {
        /// <summary>
        /// Channel 1
        /// </summary>
        CH1 = 0, 
        /// <summary>
        /// Channel 2
        /// </summary>
        CH2 = 1, 
        /// <summary>
        /// External
        /// </summary>
        EXT = 2
    }
}

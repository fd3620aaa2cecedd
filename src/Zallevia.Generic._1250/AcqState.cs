namespace Zallevia.Generic._1250
{
    /// <summary>
    /// AcqState
    /// </summary>
    public enum AcqState
    {
        /// <summary>
        /// Stopped
        /// </summary>
        Stopped = 0,
        /// <summary>
        /// Single
        /// </summary>
        Single = 1,
        /// <summary>
        /// Continuous
        /// </summary>
        Continuous = 2,
    }
}

namespace Zallevia.Generic._1250
{
    /// <summary>
    /// Slope
    /// </summary>
    public enum Slope
    {
        /// <summary>
        /// Rising
        /// </summary>
        Rising = 0,
        /// <summary>
        /// Falling
        /// </summary>
        Falling = 1
    }
}

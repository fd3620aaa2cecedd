namespace Zallevia.Generic._1250
{
    /// <summary>
    /// Function
    /// </summary>
    public enum Function
    {
        /// <summary>
        /// Sine
        /// </summary>
        Sine = 0,
        /// <summary>
        /// Triangle
        /// </summary>
        Triangle = 1,
        /// <summary>
        /// Square
        /// </summary>
        Square = 2,
        /// <summary>
        /// DC
        /// </summary>
        DC = 3,
        /// <summary>
        /// Noise
        /// </summary>
        Noise = 4
    }
}

namespace Zallevia.Generic._1250
{
    /// <summary>
    /// Coupling
    /// </summary>
    public enum Coupling
    {
        /// <summary>
        /// AC Volt
        /// </summary>
        AC_Volt = 0,
        /// <summary>
        /// DC Volt
        /// </summary>
        DC_Volt = 1,
        /// <summary>
        /// DC Ampere
        /// </summary>
        DC_Ampere = 2,
        /// <summary>
        /// AC Ampere
        /// </summary>
        AC_Ampere = 3,
        /// <summary>
        /// Ohm
        /// </summary>
        Ohm = 4,
    }
}

namespace Zallevia.Generic._1250
{
    /// <summary>
    /// MaxAmplitude
    /// </summary>
    public enum MaxAmplitude
    {
        /// <summary>
        /// From 0V to 1mV
        /// </summary>
        _1250_20_1mV = 0x1,
        /// <summary>
        /// From 0V to 2mV
        /// </summary>
        _1250_20_2mV = 0x2,
        /// <summary>
        /// From 0V to 5mV
        /// </summary>
        _1250_20_5mV = 0x5,
        /// <summary>
        /// From 0V to 1V
        /// </summary>
        _1250_20_1V = 0xa,
        /// <summary>
        /// From 0V to 2V
        /// </summary>
        _1250_20_2V = 0x14,
        /// <summary>
        /// From 0V to 5V
        /// </summary>
        _1250_20_5V = 0x32,
        /// <summary>
        /// From 0V to 10V
        /// </summary>
        _1250_20_10V = 0x64,
        /// <summary>
        /// From 0mV to 200mV
        /// </summary>
        _200mV = 200,
        /// <summary>
        /// From 0mV to 400mV
        /// </summary>
        _400mV = 400,
        /// <summary>
        /// From 0mV to 800mV
        /// </summary>
        _800mV = 800,
        /// <summary>
        /// From 0mV to 2V
        /// </summary>
        _2V = 2000,
        /// <summary>
        /// From 0mV to 4V
        /// </summary>
        _4V = 4000,
        /// <summary>
        /// From 0mV to 8V
        /// </summary>
        _8V = 8000,
        /// <summary>
        /// From 0mV to 20V
        /// </summary>
        _20V = 20000,
        /// <summary>
        /// From 0mV to 40V
        /// </summary>
        _40V = 40000,
        /// <summary>
        /// From 0mV to 80V
        /// </summary>
        _80V = 80000
    }
}

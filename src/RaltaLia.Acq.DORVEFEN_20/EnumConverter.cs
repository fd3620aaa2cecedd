/*
 * Converts between LibTiePie's signal types, couplings and trigger kinds and the generic Function,
 * Coupling and Slope enums, in pairs of static methods that share no state. Each method is a
 * single switch or comparison; a value with no explicit case takes the fallback branch. The
 * fallbacks are Sine for functions, AC volts for couplings and Rising for slopes. These fallbacks
 * match across each pair, so the generic members round-trip unchanged. A device value that lands
 * in a fallback comes back as that fallback instead.
 */
using Zallevia.Generic._1250;

namespace RaltaLia.Acq.DORVEFEN_20
{
    /// <summary>
    /// Two-way mapping between the LibTiePie enums and the generic enums used by clients. Members
    /// map by name; an unmapped value falls back to the first member of the target enum.
    /// </summary>
    public static class EnumConverter
    {
        /// <summary>
        /// Sine has no case of its own; it reaches Function.Sine through the default branch,
        /// together with every signal type not listed.
        /// </summary>
        public static Function GetGenericFromSpecificFunction(TiePie.LibTiePie.SignalType signalType)
        {
            switch (signalType)
            {
                case TiePie.LibTiePie.SignalType.Triangle: return Function.Triangle;
                case TiePie.LibTiePie.SignalType.Square: return Function.Square;
                case TiePie.LibTiePie.SignalType.DC: return Function.DC;
                case TiePie.LibTiePie.SignalType.Noise: return Function.Noise;
                default: return Function.Sine;
            }
        }

        /// <summary>
        /// Generic Sine also takes the default branch, giving SignalType.Sine, so Sine survives a
        /// round trip through both function methods.
        /// </summary>
        public static TiePie.LibTiePie.SignalType GetSpecificFromGenericFunction(Function function)
        {
            switch (function)
            {
                case Function.Triangle: return TiePie.LibTiePie.SignalType.Triangle;
                case Function.Square: return TiePie.LibTiePie.SignalType.Square;
                case Function.DC: return TiePie.LibTiePie.SignalType.DC;
                case Function.Noise: return TiePie.LibTiePie.SignalType.Noise;
                default: return TiePie.LibTiePie.SignalType.Sine;
            }
        }

        /// <summary>
        /// ACV takes the default branch, like every LibTiePie coupling without a case, and reads as
        /// AC_Volt.
        /// </summary>
        public static Coupling GetGenericFromSpecificCoupling(TiePie.LibTiePie.Coupling coupling)
        {
            switch (coupling)
            {
                case TiePie.LibTiePie.Coupling.DCV: return Coupling.DC_Volt;
                case TiePie.LibTiePie.Coupling.DCA: return Coupling.DC_Ampere;
                case TiePie.LibTiePie.Coupling.ACA: return Coupling.AC_Ampere;
                case TiePie.LibTiePie.Coupling.Ohm: return Coupling.Ohm;
                default: return Coupling.AC_Volt;
            }
        }

        public static TiePie.LibTiePie.Coupling GetSpecificFromGenericCoupling(Coupling coupling)
        {
            switch (coupling)
            {
                case Coupling.DC_Volt: return TiePie.LibTiePie.Coupling.DCV;
                case Coupling.DC_Ampere: return TiePie.LibTiePie.Coupling.DCA;
                case Coupling.AC_Ampere: return TiePie.LibTiePie.Coupling.ACA;
                case Coupling.Ohm: return TiePie.LibTiePie.Coupling.Ohm;
                // AC_Volt and any unlisted generic coupling become ACV, the inverse of the default
                // in the method above.
                default: return TiePie.LibTiePie.Coupling.ACV;
            }
        }

        /// <summary>
        /// Only Falling is tested, so every other trigger kind reads as Rising, not only
        /// TriggerKind.Rising.
        /// </summary>
        public static Slope GetGenericFromSpecificSlope(TiePie.LibTiePie.TriggerKind kind)
        {
            return kind == TiePie.LibTiePie.TriggerKind.Falling ? Slope.Falling : Slope.Rising;
        }

        public static TiePie.LibTiePie.TriggerKind GetSpecificFromGenericSlope(Slope slope)
        {
            // Only two device kinds come out, so a trigger kind other than Rising or Falling comes
            // back as Rising after a round trip.
            return slope == Slope.Falling ? TiePie.LibTiePie.TriggerKind.Falling : TiePie.LibTiePie.TriggerKind.Rising;
        }
    }
}

using Zallevia.Generic._1250;
using static RaltaLia.DORVEFEN_10.Channel;
using static RaltaLia.DORVEFEN_10.SignalGeneration;
using static RaltaLia.DORVEFEN_10.Trigger;

namespace RaltaLia.Acq.DORVEFEN_10
{
    /// <summary>
    /// Two-way mapping between the device enums and the generic enums used by clients. Each pair of
    /// methods must stay symmetric so a value survives a round trip; add any new enum member to
    /// both directions.
    /// </summary>
    public static class EnumConverter
    {
        /// <summary>
        /// Méthode de conversion du Slope générique
        /// </summary>
        public static Zallevia.Generic._1250.Slope GetGenericFromSpecificSlope(TrigSlope slope)
        {
            // Falls back to Rising when the device slope matches neither case, so an unmapped value
            // reads as rising instead of throwing.
            Zallevia.Generic._1250.Slope returnValue = Zallevia.Generic._1250.Slope.Rising;
            switch (slope)
            {
                case TrigSlope.Rising:
                    returnValue = Zallevia.Generic._1250.Slope.Rising;
                    break;

                case TrigSlope.Falling:
                    returnValue = Zallevia.Generic._1250.Slope.Falling;
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// Méthode de conversion du Slope Spécifique
        /// </summary>
        public static TrigSlope GetSpecificFromGenericSlope(Slope slope)
        {
            // An unmapped generic slope becomes the rising device slope, matching the fallback
            // of the reverse method.
            TrigSlope returnValue = TrigSlope.Rising;
            switch (slope)
            {
                case Zallevia.Generic._1250.Slope.Rising:
                    returnValue = TrigSlope.Rising;
                    break;

                case Zallevia.Generic._1250.Slope.Falling:
                    returnValue = TrigSlope.Falling;
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// Méthode de conversion du Coupling générique
        /// </summary>
        public static Zallevia.Generic._1250.Coupling GetGenericFromSpecificCoupling(ChanCoupling coupling)
        {
            // AC_Volt is both the AC_Volt mapping and the result for any coupling not listed below.
            Zallevia.Generic._1250.Coupling returnValue = Zallevia.Generic._1250.Coupling.AC_Volt;
            switch (coupling)
            {
                case ChanCoupling.AC_Volt:
                    returnValue = Zallevia.Generic._1250.Coupling.AC_Volt;
                    break;

                case ChanCoupling.DC_Volt:
                    returnValue = Zallevia.Generic._1250.Coupling.DC_Volt;
                    break;

                case ChanCoupling.DC_Ampere:
                    returnValue = Zallevia.Generic._1250.Coupling.DC_Ampere;
                    break;

                case ChanCoupling.AC_Ampere:
                    returnValue = Zallevia.Generic._1250.Coupling.AC_Ampere;
                    break;

                case ChanCoupling.Ohm:
                    returnValue = Zallevia.Generic._1250.Coupling.Ohm;
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Méthode de conversion du Coupling Spécifique
        /// </summary>
        public static ChanCoupling GetSpecificFromGenericCoupling(Zallevia.Generic._1250.Coupling coupling)
        {
            // Unknown generic couplings map to the device's AC_Volt coupling, so the channel is not
            // left with an arbitrary coupling.
            ChanCoupling returnValue = ChanCoupling.AC_Volt;
            switch (coupling)
            {
                case Zallevia.Generic._1250.Coupling.AC_Volt:
                    returnValue = ChanCoupling.AC_Volt;
                    break;

                case Zallevia.Generic._1250.Coupling.DC_Volt:
                    returnValue = ChanCoupling.DC_Volt;
                    break;

                case Zallevia.Generic._1250.Coupling.DC_Ampere:
                    returnValue = ChanCoupling.DC_Ampere;
                    break;

                case Zallevia.Generic._1250.Coupling.Ohm:
                    returnValue = ChanCoupling.Ohm;
                    break;

                case Zallevia.Generic._1250.Coupling.AC_Ampere:
                    returnValue = ChanCoupling.AC_Ampere;
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Méthode de conversion du Trig Source Générique
        /// </summary>
        public static Zallevia.Generic._1250.Source GetGenericFromSpecificSource(TrigSource source)
        {
            // CH1 is returned for any trigger source not covered below.
            Zallevia.Generic._1250.Source returnValue = Zallevia.Generic._1250.Source.CH1;
            switch (source)
            {
                case TrigSource.Ch1:
                    returnValue = Zallevia.Generic._1250.Source.CH1;
                    break;

                case TrigSource.Ch2:
                    returnValue = Zallevia.Generic._1250.Source.CH2;
                    break;

                case TrigSource.ext:
                    returnValue = Zallevia.Generic._1250.Source.EXT;
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Méthode de conversion du Trig Source Spécifique
        /// </summary>
        public static TrigSource GetSpecificFromGenericSource(Zallevia.Generic._1250.Source source)
        {
            // Unlisted generic sources fall back to channel 1 on the device.
            TrigSource returnValue = TrigSource.Ch1;
            switch (source)
            {
                case Zallevia.Generic._1250.Source.CH1:
                    returnValue = TrigSource.Ch1;
                    break;

                case Zallevia.Generic._1250.Source.CH2:
                    returnValue = TrigSource.Ch2;
                    break;

                case Zallevia.Generic._1250.Source.EXT:
                    returnValue = TrigSource.ext;
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Méthode de conversion du Signal Function Générique
        /// </summary>
        public static Zallevia.Generic._1250.Function GetGenericFromSpecificFunction(SignalFunction function)
        {
            // DC is the result for any device function without a case, not only for the DC
            // function itself.
            Zallevia.Generic._1250.Function returnValue = Zallevia.Generic._1250.Function.DC;
            switch (function)
            {
                case SignalFunction.Sine:
                    returnValue = Zallevia.Generic._1250.Function.Sine;
                    break;

                case SignalFunction.Square:
                    returnValue = Zallevia.Generic._1250.Function.Square;
                    break;

                case SignalFunction.DC:
                    returnValue = Zallevia.Generic._1250.Function.DC;
                    break;

                case SignalFunction.Triangle:
                    returnValue = Zallevia.Generic._1250.Function.Triangle;
                    break;

                // Triangle and noise are separate device functions and map to separate generic
                // values (Triangle and Noise).
                case SignalFunction.Noise:
                    returnValue = Zallevia.Generic._1250.Function.Noise;
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Méthode de conversion du Signal Function Spécifique
        /// </summary>
        public static SignalFunction GetSpecificFromGenericFunction(Zallevia.Generic._1250.Function function)
        {
            // Unmapped generic functions become the DC function, mirroring the default of the
            // reverse method.
            SignalFunction returnValue = SignalFunction.DC;
            switch (function)
            {
                case Zallevia.Generic._1250.Function.Sine:
                    returnValue = SignalFunction.Sine;
                    break;

                case Zallevia.Generic._1250.Function.Square:
                    returnValue = SignalFunction.Square;
                    break;

                case Zallevia.Generic._1250.Function.DC:
                    returnValue = SignalFunction.DC;
                    break;

                case Zallevia.Generic._1250.Function.Triangle:
                    returnValue = SignalFunction.Triangle;
                    break;

                case Zallevia.Generic._1250.Function.Noise:
                    returnValue = SignalFunction.Noise;
                    break;
            }
            return returnValue;
        }
    }
}

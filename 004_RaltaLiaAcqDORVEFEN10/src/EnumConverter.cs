using Zallevia.Generic._1250;
using RaltaLia.DORVEFEN_10.Channel;
using RaltaLia.DORVEFEN_10.SignalGeneration;
using RaltaLia.DORVEFEN_10.Trigger;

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
            // Falls back to POS when the device slope matches neither case, so an unmapped value
            // reads as positive instead of throwing.
            Zallevia.Generic._1250.Slope returnValue = Zallevia.Generic._1250.Slope.POS;
            switch (slope)
            {
                case TrigSlope.TrigSlopePositive:
                    returnValue = Zallevia.Generic._1250.Slope.POS;
                    break;

                case TrigSlope.TrigSlopeNegative:
                    returnValue = Zallevia.Generic._1250.Slope.NEG;
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// Méthode de conversion du Slope Spécifique
        /// </summary>
        public static TrigSlope GetSpecificFromGenericSlope(Slope slope)
        {
            // An unmapped generic slope becomes the positive device slope, matching the fallback
            // of the reverse method.
            TrigSlope returnValue = TrigSlope.TrigSlopePositive;
            switch (slope)
            {
                case Zallevia.Generic._1250.Slope.POS:
                    returnValue = TrigSlope.TrigSlopePositive;
                    break;

                case Zallevia.Generic._1250.Slope.NEG:
                    returnValue = TrigSlope.TrigSlopeNegative;
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// Méthode de conversion du Coupling générique
        /// </summary>
        public static Zallevia.Generic._1250.Coupling GetGenericFromSpecificCoupling(ChanCoupling coupling)
        {
            // Off is both the Off mapping and the result for any coupling not listed below.
            Zallevia.Generic._1250.Coupling returnValue = Zallevia.Generic._1250.Coupling.Off;
            switch (coupling)
            {
                case ChanCoupling.ChanCouplingOff:
                    returnValue = Zallevia.Generic._1250.Coupling.Off;
                    break;

                case ChanCoupling.ChanCouplingAC:
                    returnValue = Zallevia.Generic._1250.Coupling.AC;
                    break;

                case ChanCoupling.ChanCouplingHF:
                    returnValue = Zallevia.Generic._1250.Coupling.HF;
                    break;

                case ChanCoupling.ChanCouplingDC:
                    returnValue = Zallevia.Generic._1250.Coupling.DC;
                    break;

                case ChanCoupling.ChanCouplingLF:
                    returnValue = Zallevia.Generic._1250.Coupling.LF;
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Méthode de conversion du Coupling Spécifique
        /// </summary>
        public static ChanCoupling GetSpecificFromGenericCoupling(Zallevia.Generic._1250.Coupling coupling)
        {
            // Unknown generic couplings map to the device's Off coupling, so the channel is not
            // left with an arbitrary coupling.
            ChanCoupling returnValue = ChanCoupling.ChanCouplingOff;
            switch (coupling)
            {
                case Zallevia.Generic._1250.Coupling.Off:
                    returnValue = ChanCoupling.ChanCouplingOff;
                    break;

                case Zallevia.Generic._1250.Coupling.AC:
                    returnValue = ChanCoupling.ChanCouplingAC;
                    break;

                case Zallevia.Generic._1250.Coupling.HF:
                    returnValue = ChanCoupling.ChanCouplingHF;
                    break;

                case Zallevia.Generic._1250.Coupling.LF:
                    returnValue = ChanCoupling.ChanCouplingLF;
                    break;

                case Zallevia.Generic._1250.Coupling.DC:
                    returnValue = ChanCoupling.ChanCouplingDC;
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
                case TrigSource.TrigSourceCh1:
                    returnValue = Zallevia.Generic._1250.Source.CH1;
                    break;

                case TrigSource.TrigSourceCh2:
                    returnValue = Zallevia.Generic._1250.Source.CH2;
                    break;

                case TrigSource.TrigSourceExternal:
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
            TrigSource returnValue = TrigSource.TrigSourceCh1;
            switch (source)
            {
                case Zallevia.Generic._1250.Source.CH1:
                    returnValue = TrigSource.TrigSourceCh1;
                    break;

                case Zallevia.Generic._1250.Source.CH2:
                    returnValue = TrigSource.TrigSourceCh2;
                    break;

                case Zallevia.Generic._1250.Source.EXT:
                    returnValue = TrigSource.TrigSourceExternal;
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Méthode de conversion du Signal Function Générique
        /// </summary>
        public static Zallevia.Generic._1250.Function GetGenericFromSpecificFunction(SignalFunction function)
        {
            // Pulse is the result for any device function without a case, not only for the pulse
            // function itself.
            Zallevia.Generic._1250.Function returnValue = Zallevia.Generic._1250.Function.Pulse;
            switch (function)
            {
                case SignalFunction.SignalFunctionSin:
                    returnValue = Zallevia.Generic._1250.Function.Sin;
                    break;

                case SignalFunction.SignalFunctionSquare:
                    returnValue = Zallevia.Generic._1250.Function.Square;
                    break;

                case SignalFunction.SignalFunctionPulse:
                    returnValue = Zallevia.Generic._1250.Function.Pulse;
                    break;

                case SignalFunction.SignalFunctionTriangle:
                    returnValue = Zallevia.Generic._1250.Function.Tri;
                    break;

                // Triangle and ramp are separate device functions and map to separate generic
                // values (Tri and Ramp).
                case SignalFunction.SignalFunctionRamp:
                    returnValue = Zallevia.Generic._1250.Function.Ramp;
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Méthode de conversion du Signal Function Spécifique
        /// </summary>
        public static SignalFunction GetSpecificFromGenericFunction(Zallevia.Generic._1250.Function function)
        {
            // Unmapped generic functions become the pulse function, mirroring the default of the
            // reverse method.
            SignalFunction returnValue = SignalFunction.SignalFunctionPulse;
            switch (function)
            {
                case Zallevia.Generic._1250.Function.Sin:
                    returnValue = SignalFunction.SignalFunctionSin;
                    break;

                case Zallevia.Generic._1250.Function.Square:
                    returnValue = SignalFunction.SignalFunctionSquare;
                    break;

                case Zallevia.Generic._1250.Function.Pulse:
                    returnValue = SignalFunction.SignalFunctionPulse;
                    break;

                case Zallevia.Generic._1250.Function.Tri:
                    returnValue = SignalFunction.SignalFunctionTriangle;
                    break;

                case Zallevia.Generic._1250.Function.Ramp:
                    returnValue = SignalFunction.SignalFunctionRamp;
                    break;
            }
            return returnValue;
        }
    }
}

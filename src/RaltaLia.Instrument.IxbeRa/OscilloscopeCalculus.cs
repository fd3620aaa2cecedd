/*
 * Measures a sampled waveform. CalculParameter scans the points for their extremes and sets a mid
 * level with a hysteresis band around it. It then counts crossings of that mid level in a single
 * direction to find whole periods. The crossing indices and interpolated crossing positions are
 * kept in fields. CalculDC, CalculRMS, GetLengthPeriod and the private frequency step all read the
 * state left by the last CalculParameter call, so they must run after it on the same data.
 * CalculACDCF runs that sequence in the required order and reports whether at least one full
 * period was found.
 */
using System;

namespace RaltaLia.Instrument.IxbeRa
{
    public class OscilloscopeCalculus {

        /// <summary>
        /// True when the lower threshold is crossed before the upper one, which selects counting
        /// rising crossings of the median; false selects falling crossings.
        /// </summary>
        bool direction;
        double max;
        double min;
        /// <summary>
        /// startIndex and lastIndex are the sample indices of the first and last counted median
        /// crossings, so they bound a whole number of periods; both are -1 until found and are
        /// reset to the full record when fewer than two crossings are counted.
        /// </summary>
        int startIndex;
        int lastIndex;
        double median;
        /// <summary>
        /// Hysteresis thresholds a quarter of the peak-to-peak range either side of the median;
        /// with min 0 and max 4, the median is 2, seuilInf is 1 and seuilSup is 3.
        /// </summary>
        double seuilInf;
        double seuilSup;
        /// <summary>
        /// Counts periods, not crossings: it starts at -1, so N counted crossings give N - 1
        /// periods.
        /// </summary>
        private int nbPeriods;
        /// <summary>
        /// Fractional sample positions of the first and last counted crossings, found by linear
        /// interpolation between the two samples that straddle the median.
        /// </summary>
        double xMin;
        double xMax;

        /// <summary>
        /// constructeur
        /// </summary>
        public OscilloscopeCalculus(){
        }

        /// <summary>
        /// methode qui calcul le nombre de periodes sur l'acquisition
        /// </summary>
        /// <param name="nbrPts">Nombre de points</param>
        /// <param name="points">points</param>
        public void CalculParameter(int nbrPts, float[] points) {
            bool armed = false;
            int lowerCrossIndex = -1;
            int upperCrossIndex = 0;
            max = -9999;
            min = 9999;
            startIndex = -1;
            lastIndex = -1;
            nbPeriods = -1;

            for (int i = 0; i < nbrPts; i++)
            {
                if (points[i] > max)
                {
                    max = points[i];
                }
                if (points[i] < min)
                {
                    min = points[i];
                }
            }


            // A flat record gives max equal to min, so both thresholds equal the median and no
            // crossing test below can fire, leaving zero periods.
            median = (max + min) / 2.0;
            seuilInf = median - (max - min) / 4.0;
            seuilSup = median + (max - min) / 4.0;


            // First crossing of the lower threshold in either direction; lowerCrossIndex stays -1
            // when there is none.
            for (int i = 0; i < nbrPts - 1; i++)
            {
                if ((points[i] < seuilInf && points[i + 1] >= seuilInf) || (points[i] > seuilInf && points[i + 1] <= seuilInf))
                {
                    lowerCrossIndex = i;
                    break;
                }
            }

            // First crossing of the upper threshold; upperCrossIndex stays 0 when there is none,
            // so a record crossing neither threshold gives direction true (-1 < 0).
            for (int i = 0; i < nbrPts - 1; i++)
            {
                if ((points[i] < seuilSup && points[i + 1] >= seuilSup) || (points[i] > seuilSup && points[i + 1] <= seuilSup))
                {
                    upperCrossIndex = i;
                    break;
                }
            }

            // When both first crossings share an index, direction is false and falling edges are
            // counted.
            direction = lowerCrossIndex < upperCrossIndex;

            for (int i = 0; i < nbrPts - 1; i++)
            {
                // A median crossing counts only after a crossing of the outer threshold on the
                // same side has armed it, and counting disarms it, so noise jittering around the
                // median inside the band cannot add extra crossings.
                if (direction)
                {
                    if (points[i] < seuilInf && points[i + 1] >= seuilInf)
                    {
                        armed = true;
                    }

                    if ((points[i] < median && points[i + 1] >= median) & armed)
                    {
                        if (startIndex == -1)
                        {
                            startIndex = i;
                            // Interpolated position: with points[i] = 1, points[i+1] = 3 and
                            // median 2 at i = 10, the crossing lies at 10 + (2 - 1) / (3 - 1) =
                            // 10.5; the divisor is positive because the two samples straddle the
                            // median.
                            xMin = (i + (median - points[i]) / (points[i + 1] - points[i]));
                        }
                        lastIndex = i;
                        xMax = (i + (median - points[i]) / (points[i + 1] - points[i]));
                        nbPeriods++;
                        armed = false;
                    }
                }
                else
                {
                    // Mirror of the rising branch: arm on a falling crossing of the upper
                    // threshold, then count falling crossings of the median.
                    if (points[i] > seuilSup && points[i + 1] <= seuilSup)
                    {
                        armed = true;
                    }

                    if ((points[i] > median && points[i + 1] <= median) & armed)
                    {
                        if (startIndex == -1)
                        {
                            startIndex = i;
                            xMin = (i + (points[i] - median) / (points[i] - points[i + 1]));
                        }
                        lastIndex = i;
                        xMax = (i + (points[i] - median) / (points[i] - points[i + 1]));
                        nbPeriods++;
                        armed = false;
                    }
                }
            }

            // Zero or one counted crossing means no whole period, so the window falls back to
            // indices 0 to nbrPts - 1 for the DC and RMS steps.
            if (nbPeriods <= 0)
            {
                nbPeriods = 0;
                startIndex = 0;
                lastIndex = nbrPts - 1;
            }

            return ;
        }

        /// <summary>
        /// get the average measured length of the waved periods
        /// </summary>
        public double GetLengthPeriod() {


            // Zero periods, including on a fresh instance where the field is 0, returns 0 instead
            // of dividing; otherwise the span is split evenly, e.g. crossings at 10.5 and 310.5
            // with 3 periods give 100 samples.
            if (nbPeriods == 0) return 0.0;
            return ((xMax - xMin) / nbPeriods);  
        }

        /// <summary>
        /// methode calculant la valeur ac,dc et rms 
        /// </summary>
        /// <param name="nbrPts">Nombre de points</param>
        /// <param name="points">points</param>
        /// <param name="acqPeriod">Fs</param>
        /// <param name="dc">sortie</param>
        /// <param name="rms">sortie</param>
        /// <param name="freq">sortie</param>
        public bool CalculACDCF(int nbrPts, float[] points, double acqPeriod, out double dc, out double rms, out double freq) 
        {
            // Calcul le nombre de periodes
            this.CalculParameter(nbrPts, points);
            // CalculParameter must run first because DC, RMS and frequency all read the window and
            // crossing fields it sets.
            dc = this.CalculDC(nbrPts, points);
            rms = this.CalculRMS(nbrPts, points);
            freq = this.CalculFrequency(acqPeriod);

            // True only when at least two counted crossings frame one full period; the out values
            // are filled even when false.
            return nbPeriods > 0;
        }

        /// <summary>
        /// Methode permettant de calculer la dc
        /// </summary>
        /// <param name="nbrPts">Nombre de points</param>
        /// <param name="points">points</param>
        public double CalculDC(int nbrPts, float[] points)
        {
            double dc = 0.0;

            // The window is half-open, with startIndex included and lastIndex excluded, so it
            // covers exactly the samples of the whole periods. The else branch runs when the
            // indices coincide, as with a one-point record after the fallback or a fresh instance
            // where both are 0.
            if (startIndex != lastIndex)
            {
                for (int i = startIndex; i < lastIndex; i++)
                {
                    dc = dc + points[i];
                }
                dc = dc / (lastIndex - startIndex);
            }
            //S'il ne comporte pas de periode, on calcul la moyenne directement
            else
            {
                for (int i = 0; i < nbrPts; i++)
                {
                    dc = dc + points[i];
                }
                dc = dc / nbrPts;
            }
            return dc;
        }

        /// <summary>
        /// Methode permettant le calcul de la rms
        /// </summary>
        /// <param name="nbrPts">Nombre de points</param>
        /// <param name="points">points</param>
        public double CalculRMS(int nbrPts, float[] points)
        {
            double rms = 0.0;

            // Uses the same window as CalculDC, and the mean square includes any DC offset:
            // samples 1 and -1 give sqrt((1 + 1) / 2) = 1, and a constant 2 gives 2.
            if (startIndex != lastIndex)
            {
                for (int i = startIndex; i < lastIndex; i++)
                {
                    rms = rms + (points[i] * points[i]);
                }

                rms = Math.Sqrt(rms / (lastIndex - startIndex));
            }
            //S'il ne comporte pas de periode, on calcul la moyenne directement
            else
            {
                for (int i = 0; i < nbrPts; i++)
                {
                    rms = rms + (points[i] * points[i]);
                }
                rms = Math.Sqrt(rms / nbrPts);
            }

            return rms;
        }       
        
        /// <summary>
        /// Methode permettant le calcul de la frequence a partir du nombre de periodes
        /// </summary>
        /// <param name="acqPeriod">Fs</param>
        private double CalculFrequency(double acqPeriod)
        {
            double frequency;

            // Clamps a negative count to zero; CalculParameter already leaves it at 0 or more.
            if (this.nbPeriods < 0)
            {
                this.nbPeriods = 0;
            }

            // acqPeriod multiplies a distance measured in samples, so it acts as time per sample:
            // 3 periods between crossings 300 samples apart with acqPeriod 1e-6 give 3 / (1e-6 *
            // 300) = 10000. Equal crossing positions yield 0 instead of a division by zero.
            if (xMax - xMin != 0) frequency = nbPeriods / (acqPeriod * (xMax - xMin));

            else frequency = 0.0;

            return frequency;
        } 
    }
}

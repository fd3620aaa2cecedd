/*
 * Computes a one-sided amplitude spectrum of real samples with FFTW's single-precision complex
 * transform. The constructor allocates native input and output buffers and a forward plan sized to
 * the point count. CalculSpectrum packs the samples as complex values with zero imaginary parts,
 * optionally windows them, copies them into the input buffer, runs the plan and turns the lower
 * half of the bins into frequency/amplitude pairs. Dispose releases the native resources, and a
 * static count of live instances decides when global cleanup runs.
 */
using System;

using System.Collections.Generic;//KeyValuePair
using System.Runtime.InteropServices;

namespace RaltaLia.FftwLib
{
    public class Spectrum : IDisposable
    {
        private bool IsDisposed = false;

        // fftwf.cleanup makes every plan still alive unusable, so only the last Spectrum disposed
        // calls it.
        private static int instances;

        public const float MIN_ALLOWED_VALUE = -1000;

        protected IntPtr pin;
        protected IntPtr pout;
        protected IntPtr plan;

        private bool hamming = false;
        private bool log = true;

        protected int nbPoints = 1024;

        public Spectrum(int numberOfPoints)
        {
            nbPoints = numberOfPoints;

            // Eight bytes per point holds one complex value of two 4-byte floats, interleaved real
            // then imaginary.
            pin = fftwf.malloc(nbPoints * 8);
            pout = fftwf.malloc(nbPoints * 8);
            // The plan is bound to these two buffers, so each run must write its input into pin
            // before execute.
            plan = fftwf.dft_1d(nbPoints, pin, pout, fftw_direction.Forward, fftw_flags.Estimate);
            instances++;
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposedStatus)
        {
            if (!IsDisposed)
            {
                IsDisposed = true;

                fftwf.free(pin);
                fftwf.free(pout);
                fftwf.destroy_plan(plan);
                if (--instances == 0)
                    fftwf.cleanup();
            }
        }

        public KeyValuePair<float, float>[] CalculSpectrum(float[] data, float acqPointsSpacing)
        {
            if (data.Length != nbPoints)
            {
                throw new Exception("The array of data do not have the right size.");
            }

            // Only the lower half of the bins is kept, because the upper half of a real signal's
            // transform mirrors it; 1024 points give 512 pairs.
            KeyValuePair<float, float>[] result = new KeyValuePair<float, float>[(nbPoints / 2)];
            float[] dataTemp = new float[nbPoints * 2];
            float[] dataToCalcul = new float[nbPoints * 2];

            float magnitude, imaginary, decibels;

            if (hamming)
            {
                for (int pos = 0; pos < (nbPoints * 2); pos++)
                {
                    if ((pos % 2) == 0)
                    {
                        // Hamming weight 0.54 - 0.46·cos(2πn/(N-1)), with n = pos/2 the sample
                        // index; it is 0.08 at both ends and 1 at the centre.
                        dataToCalcul[pos] = data[pos / 2] * (0.54f - 0.46f * Convert.ToSingle(Math.Cos(2 * Math.PI * (pos / 2) / (nbPoints - 1))));
                    }
                    else
                    {
                        dataToCalcul[pos] = 0;
                    }
                }
            }
            else
            {
                for (int pos = 0; pos < (nbPoints * 2); pos++)
                {
                    if ((pos % 2) == 0)
                    {
                        dataToCalcul[pos] = data[pos / 2];
                    }
                    else
                    {
                        dataToCalcul[pos] = 0;
                    }
                }
            }

            Marshal.Copy(dataToCalcul, 0, pin, nbPoints * 2);

            fftwf.execute(plan);

            Marshal.Copy(pout, dataTemp, 0, nbPoints * 2);

            magnitude = 0;
            imaginary = 0;
            decibels = 0;

            for (int pos = 0; pos < result.Length; pos++)
            {
                // Dividing by N/2 makes a sine of amplitude A read about A at its bin; for 1024
                // points the divisor is 512.
                float re = Convert.ToSingle(dataTemp[pos * 2] / (nbPoints / 2f));
                imaginary = Convert.ToSingle(dataTemp[(pos * 2) + 1] / (nbPoints / 2f));
                magnitude = Convert.ToSingle(Math.Sqrt((re * re) + (imaginary * imaginary)));

                if (log)
                {
                    // A zero magnitude gives negative infinity here, which the clamp below lifts
                    // to MIN_ALLOWED_VALUE.
                    decibels = 20 * Convert.ToSingle(Math.Log10(magnitude));

                    if (decibels < MIN_ALLOWED_VALUE)
                    {
                        decibels = MIN_ALLOWED_VALUE;
                    }

                    // For an even point count result.Length*2 equals N, so the frequency is
                    // pos/(N·spacing); with N = 1024, spacing 0.001 and pos 10 that is about 9.77.
                    result[pos] = new KeyValuePair<float, float>(pos / (result.Length * acqPointsSpacing * 2), decibels);
                }
                else
                {
                    result[pos] = new KeyValuePair<float, float>(pos / (result.Length * acqPointsSpacing * 2), magnitude);
                }
            }

            return result;
        }

        public bool Hamming
        {
            get { return hamming; }
            set { hamming = value; }
        }

        public bool Log
        {
            get { return log; }
            set { log = value; }
        }
    }
}

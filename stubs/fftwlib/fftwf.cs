// Stands in for the fftwlib wrapper types fftwf, fftw_direction and fftw_flags (only the members
// 002 Spectrum.cs calls); the transform is done by Debian's libfftw3f.so.3 (libfftw3-single3).
using System;
using System.Runtime.InteropServices;

namespace RaltaLia.FftwLib
{
    public enum fftw_direction : int
    {
        /// <summary>
        /// Only Forward is defined; the fftwlib enum also has Backward = 1.
        /// </summary>
        Forward = -1
    }

    public enum fftw_flags : uint
    {
        Estimate = 64
    }

    public static class fftwf
    {
        private const string Lib = "libfftw3f.so.3";

        [DllImport(Lib, EntryPoint = "fftwf_malloc", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr fftwf_malloc(UIntPtr bytes);

        public static IntPtr malloc(int bytes) => fftwf_malloc((UIntPtr)(uint)bytes);

        [DllImport(Lib, EntryPoint = "fftwf_free", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void free(IntPtr block);

        [DllImport(Lib, EntryPoint = "fftwf_destroy_plan", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void destroy_plan(IntPtr plan);

        [DllImport(Lib, EntryPoint = "fftwf_cleanup", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void cleanup();

        [DllImport(Lib, EntryPoint = "fftwf_execute", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void execute(IntPtr plan);

        [DllImport(Lib, EntryPoint = "fftwf_plan_dft_1d", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr dft_1d(int n, IntPtr input, IntPtr output, fftw_direction direction, fftw_flags flags);
    }
}

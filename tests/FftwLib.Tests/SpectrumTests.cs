using System;
using System.Linq;
using RaltaLia.FftwLib;
using Xunit;

public class SpectrumTests
{
    [Fact]
    public void SinePeaksAtItsFrequencyWithItsAmplitude()
    {
        const int n = 1024;
        const float spacing = 0.001f;
        var data = Enumerable.Range(0, n).Select(i => (float)(3 * Math.Sin(2 * Math.PI * 50 * i / n))).ToArray();
        using (var spectrum = new Spectrum(n))
        {
            var result = spectrum.CalculSpectrum(data, spacing);
            var peak = result.OrderByDescending(p => p.Value).First();
            Assert.Equal(50 / (n * spacing), peak.Key, 3);
            Assert.Equal(20 * Math.Log10(3), peak.Value, 3);
        }
    }

    [Fact]
    public void WrongLengthThrows()
    {
        using (var spectrum = new Spectrum(1024))
            Assert.Throws<Exception>(() => spectrum.CalculSpectrum(new float[512], 0.001f));
    }
}

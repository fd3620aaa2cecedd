/*
 * Tests InterProcessMemory across processes. Doubles written here are read back by the IpmPeer
 * helper run under mono, offsets count in bytes, and a failed write does not leave the memory
 * locked. Each test uses a fresh GUID-based name, so tests do not see each other's memory.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using RaltaLia.Communication;
using Xunit;

public class InterProcessMemoryTests
{
    /// <summary>
    /// Passes the name, size, byte offset and count to the peer, requires exit code 0, and parses
    /// the doubles it prints using invariant culture.
    /// </summary>
    private static double[] ReadInOtherProcess(string name, int bytes, int offset, int count)
    {
        var exe = Path.Combine(Path.GetDirectoryName(typeof(InterProcessMemoryTests).Assembly.Location), "IpmPeer.exe");
        var start = new ProcessStartInfo("mono", $"\"{exe}\" {name} {bytes} {offset} {count}")
        {
            UseShellExecute = false,
            RedirectStandardOutput = true
        };
        using (var peer = Process.Start(start))
        {
            var output = peer.StandardOutput.ReadToEnd();
            peer.WaitForExit();
            Assert.Equal(0, peer.ExitCode);
            // Splitting on spaces and line ends with empty entries removed keeps the trailing
            // newline from producing an empty string.
            return output.Split(new[] { ' ', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        }
    }

    [Fact]
    public void OtherProcessReadsWhatWasWritten()
    {
        var name = "RaltaLia.Test." + Guid.NewGuid().ToString("N");
        var data = new[] { 1.5, -2.25, Math.PI };
        var memory = InterProcessMemory.CreateMemory(name, 1048576);
        memory.WriteDouble(data, 0, data.Length);

        Assert.Equal(data, ReadInOtherProcess(name, 1048576, 0, data.Length));
        memory.FreeMemory();
    }

    [Fact]
    public void OffsetAddressesTheSharedMemory()
    {
        var name = "RaltaLia.Test." + Guid.NewGuid().ToString("N");
        var memory = InterProcessMemory.CreateMemory(name, 64);
        // Offset 16 bytes is the third double. Reading 2 doubles from byte 8 gives the untouched
        // second slot, 0.0, then the 7.0.
        memory.WriteDouble(new[] { 7.0 }, 16, 1);

        Assert.Equal(new[] { 0.0, 7.0 }, ReadInOtherProcess(name, 64, 8, 2));
        memory.FreeMemory();
    }

    [Fact]
    public void AFailedCopyReleasesTheLock()
    {
        var memory = InterProcessMemory.CreateMemory("RaltaLia.Test." + Guid.NewGuid().ToString("N"), 64);
        // Copying 2 doubles from a one-element array throws. The read that follows on another task
        // must finish within 5 s, which shows the write released its lock.
        Assert.ThrowsAny<ArgumentException>(() => memory.WriteDouble(new[] { 1.0 }, 0, 2));

        var read = System.Threading.Tasks.Task.Run(() => memory.ReadDouble(0, 1));
        Assert.True(read.Wait(5000));
        memory.FreeMemory();
    }

    [Fact]
    public void ReadPastTheEndThrows()
    {
        var memory = InterProcessMemory.CreateMemory("RaltaLia.Test." + Guid.NewGuid().ToString("N"), 64);
        // 9 doubles need 72 bytes, more than the 64 allocated. Assert.Throws requires exactly
        // System.Exception, not a subclass.
        Assert.Throws<Exception>(() => memory.ReadDouble(0, 9));
        memory.FreeMemory();
    }
}

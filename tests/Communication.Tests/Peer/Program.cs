using System;
using System.Globalization;
using RaltaLia.Communication;

// Test helper: opens the named memory in a separate process and prints `count` doubles read at `offset`.
static class Program
{
    static void Main(string[] args)
    {
        var memory = InterProcessMemory.CreateMemoryAccess(args[0], int.Parse(args[1]));
        var values = memory.ReadDouble(int.Parse(args[2]), int.Parse(args[3]));
        memory.FreeMemory();
        Console.WriteLine(string.Join(" ", Array.ConvertAll(values, v => v.ToString("R", CultureInfo.InvariantCulture))));
    }
}

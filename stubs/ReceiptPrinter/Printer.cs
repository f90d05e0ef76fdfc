// Stand-in for the terminal's receipt (thermal slip) printer: instead of printing on paper,
// each slip is written as a UTF-8 text file into the folder named by the environment variable
// GALNEVIO_PRINTER_DIR (default: the folder "printed" under the current directory).
using System;
using System.IO;
using System.Threading;

namespace ReceiptPrinter
{
    public static class Printer
    {
        static int count;

        /// <summary>The folder the slips go to, read at each print.</summary>
        public static string Folder =>
            Environment.GetEnvironmentVariable("GALNEVIO_PRINTER_DIR") is { Length: > 0 } dir
                ? dir : Path.Combine(Directory.GetCurrentDirectory(), "printed");

        /// <summary>Prints one slip; returns the file it was written to.</summary>
        public static string Print(string slip)
        {
            Directory.CreateDirectory(Folder);
            string path = Path.Combine(Folder,
                $"slip-{DateTime.Now:yyyyMMdd-HHmmss-fff}-{Interlocked.Increment(ref count):D4}.txt");
            File.WriteAllText(path, slip);
            return path;
        }
    }
}

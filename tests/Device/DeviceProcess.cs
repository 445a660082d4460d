using System;
using System.Diagnostics;
using System.IO;
using QuareLia.DataManager;

namespace PelsaTro.Tests
{
    /// <summary>
    /// The test-set stand-in of stubs/Device in a process of its own on a free loopback port, reporting
    /// the program's firmware version unless the options give another (the last --version counts).
    /// Disposing stops it.
    /// </summary>
    public sealed class DeviceProcess : IDisposable
    {
        private readonly Process process;

        public DeviceProcess(string options = "")
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceStandIn.exe");
            process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" 0 --version " + Constants.VersionOfSoftwareInt + " " + options)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            string line = process.StandardOutput.ReadLine();
            Port = int.Parse(line.Substring(line.LastIndexOf(':') + 1));
        }

        /// <summary>The port it listens on.</summary>
        public int Port { get; }

        public void Dispose()
        {
            if (!process.HasExited)
                process.Kill();
            process.Dispose();
        }
    }
}

using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace PelsaTro.Tests
{
    /// <summary>
    /// The start as a person makes it (stubs/Host/start.sh): the device stand-in on a free loopback port,
    /// the host (AppHost.exe) on the app's launcher SplashActivity with a fresh phone folder on Android 9
    /// (API 28: a grant covers only the permission asked for); the person types the commands a terminal
    /// session would.
    /// </summary>
    public class HostStartTests : IDisposable
    {
        private readonly string phone = Path.Combine(Path.GetTempPath(), "apphost-" + Guid.NewGuid().ToString("N"));
        private DeviceProcess device;

        /// <summary>Runs the host with these typed lines; its whole output.</summary>
        private string RunHost(int port, params string[] lines)
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AppHost.exe") + "\" --device-port " + port + " --data \"" + phone + "\" --sdk 28")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            Directory.CreateDirectory(Path.Combine(phone, "files"));
            start.EnvironmentVariables["HOME"] = Path.Combine(phone, "files");
            using (Process host = Process.Start(start))
            {
                var output = host.StandardOutput.ReadToEndAsync();
                var errors = host.StandardError.ReadToEndAsync();
                foreach (string line in lines)
                    host.StandardInput.WriteLine(line);
                host.StandardInput.Close();
                if (!host.WaitForExit(120000))
                    host.Kill();
                host.WaitForExit();
                return output.Result + errors.Result;
            }
        }

        [Fact]
        public void TheLauncherAsksForPermissionsAndReachesMainActivityWithTheDeviceConnected()
        {
            string output = RunHost((device = new DeviceProcess()).Port, "deny", "allow", "wait cloud_shape_extra_active 60", "quit");

            // Denied: the app says so and asks again; allowed: the other storage permission of the group
            // is granted without asking, and the app goes on to the main screen.
            Assert.Contains("[toast] Special permissions denied!!!", output);
            Assert.Contains("== MainActivity ==", output);
            Assert.Contains("ImageView#imgConnection bg=cloud_shape_extra_active", output);
            Assert.DoesNotContain("[crash]", output);
            Assert.DoesNotContain("did not show", output);
        }

        public void Dispose()
        {
            device?.Dispose();
            if (Directory.Exists(phone))
                Directory.Delete(phone, true);
        }
    }
}

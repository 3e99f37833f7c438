/*
 * Runs the activator assembly as a separate mono process with one command-line argument, and
 * checks its exit code and its combined output. Both tests share Run. The refusal test first
 * writes a .config file beside the executable, so that the child process reads the licence URL of
 * a RunningServices instance.
 */
using System;
using System.Diagnostics;
using System.IO;
using Dormeria.PowerBITiles.LicenseActivator.License;
using Xunit;

namespace Tests
{
    /// <summary>J1: the activator run as its users run it, `mono activator.exe KEY`, against the licence stand-in.</summary>
    public class ActivatorTests
    {
        /// <summary>
        /// CodeBase is a file URI. LocalPath turns it into a plain path, which can be quoted on the
        /// mono command line and can have ".config" appended.
        /// </summary>
        private static readonly string Exe = new Uri(typeof(LicenseManager).Assembly.CodeBase).LocalPath;

        private static int Run(string arguments, out string output)
        {
            var start = new ProcessStartInfo("mono", "\"" + Exe + "\" " + arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (var process = Process.Start(start))
            {
                // Standard error is drained asynchronously while standard output is read to the
                // end, so a child that fills either pipe cannot block the other read.
                var error = process.StandardError.ReadToEndAsync();
                output = process.StandardOutput.ReadToEnd() + error.Result;
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        [Fact]
        public void RefusedKeyPrintsTheServersReasonAndFails()
        {
            using (var services = new RunningServices())
            {
                File.WriteAllText(Exe + ".config", "<configuration><appSettings><add key=\"LicenseApiUrl\" value=\"" + services.BaseUrl + "/license/api/v3/License\" /></appSettings></configuration>");
                Assert.Equal(255, Run("ABCDE-12345", out string output));
                Assert.Contains("LicenseBasicInfo refused", output);
            }
        }

        [Fact]
        public void MissingKeyFails()
        {
            // An empty argument leaves only the quoted executable path on the command line.
            Assert.Equal(255, Run("", out string output));
            Assert.Contains("Missing activation code", output);
        }
    }
}

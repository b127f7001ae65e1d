using System;
using System.Diagnostics;
using System.IO;

namespace SWD.Tests
{
    /// <summary>Runs the built programs from the install folder (the folder the tests are built into).</summary>
    static class Support
    {
        public static readonly string InstallDir = AppDomain.CurrentDomain.BaseDirectory;

        public static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "swdtest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Runs one of the programs with mono and returns its exit code.</summary>
        public static int Run(string exe, string args, out string stderr)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(InstallDir, exe) + "\" " + args);
            psi.UseShellExecute = false;
            psi.RedirectStandardError = true;
            using (Process p = Process.Start(psi))
            {
                stderr = p.StandardError.ReadToEnd();
                p.WaitForExit();
                return p.ExitCode;
            }
        }
    }
}

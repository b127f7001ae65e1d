using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Threading.Tasks;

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
            return Run(exe, args, null, null, out stderr);
        }

        /// <summary>
        /// Runs one of the programs as above with VPSUSB_CONFIG (when given) naming the device configuration.
        /// With boxTitle the program runs on a display of its own (a new Xvfb), where every message box of
        /// that title is answered with Return, so a path that tells its user in a box ends unattended.
        /// </summary>
        public static int Run(string exe, string args, string vpsusbConfig, string boxTitle, out string stderr)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(InstallDir, exe) + "\" " + args);
            psi.UseShellExecute = false;
            psi.RedirectStandardError = true;
            if (vpsusbConfig != null)
                psi.EnvironmentVariables["VPSUSB_CONFIG"] = vpsusbConfig;
            Process xvfb = null;
            if (boxTitle != null)
            {
                ProcessStartInfo x = new ProcessStartInfo("Xvfb", "-displayfd 1 -nolisten tcp");
                x.UseShellExecute = false;
                x.RedirectStandardOutput = true;
                xvfb = Process.Start(x);
                psi.EnvironmentVariables["DISPLAY"] = ":" + xvfb.StandardOutput.ReadLine().Trim();
            }
            try
            {
                using (Process p = Process.Start(psi))
                {
                    Task<string> err = p.StandardError.ReadToEndAsync();
                    while (!p.WaitForExit(300) && xvfb != null)
                    {
                        ProcessStartInfo key = new ProcessStartInfo("xdotool", "search --name \"" + boxTitle + "\" key --window %@ Return");
                        key.UseShellExecute = false;
                        key.RedirectStandardError = true;
                        key.EnvironmentVariables["DISPLAY"] = psi.EnvironmentVariables["DISPLAY"];
                        using (Process k = Process.Start(key))
                        {
                            k.StandardError.ReadToEnd();
                            k.WaitForExit();
                        }
                    }
                    p.WaitForExit();
                    stderr = err.Result;
                    return p.ExitCode;
                }
            }
            finally
            {
                if (xvfb != null)
                {
                    Process.Start("kill", xvfb.Id.ToString()).WaitForExit();
                    xvfb.WaitForExit();
                }
            }
        }

        public static T Private<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static void Invoke(object owner, string method)
        {
            owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, new object[] { null, EventArgs.Empty });
        }

        // Answers the modal dialog of type T that the next call opens.
        public static void WhenDialogOpens<T>(Action<T> answer) where T : Form
        {
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                {
                    if (open is T && open.Visible)
                    {
                        timer.Stop();
                        timer.Dispose();
                        answer((T)open);
                        return;
                    }
                }
            };
            timer.Start();
        }
    }
}

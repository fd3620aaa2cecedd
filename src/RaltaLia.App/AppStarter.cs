using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace RaltaLia.App
{
    /// <summary>
    /// Steps of an application's Main: single instance, leftover instruments, splash, selector, run.
    /// </summary>
    public static class AppStarter
    {
        public static SplashScreen SplashScreen { get; set; }

        /// <summary>
        /// False, after telling the user, when another process runs the same program.
        /// </summary>
        public static bool CheckForOtherInstance(string appName)
        {
            string exeName = Path.GetFileName(Assembly.GetEntryAssembly().Location);
            if (!FindProcesses(exeName).Any())
                return true;
            MessageBox.Show(appName + " is already running.", appName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }

        /// <summary>
        /// Ends the processes left running the given exe; false, after telling the user, if one
        /// cannot be ended.
        /// </summary>
        public static bool KillInstrument(string exeName, string appName)
        {
            foreach (Process process in FindProcesses(exeName))
            {
                try
                {
                    process.Kill();
                    // Mono's WaitForExit returns false at once for a process it did not start.
                    for (int i = 0; i < 50 && Runs(process, exeName); i++)
                        System.Threading.Thread.Sleep(100);
                    if (!Runs(process, exeName))
                        continue;
                }
                catch (Exception)
                {
                }
                MessageBox.Show(exeName + " is running and cannot be closed.", appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shows the application selector; null on Cancel.
        /// </summary>
        public static AppToStart SelectApplication(List<AppInfo> apps)
        {
            using (var selector = new AppSelectorForm(apps))
            {
                return selector.ShowDialog() == DialogResult.OK ? selector.Selection : null;
            }
        }

        public static void StartApp(AppToStart appToStart)
        {
            var app = (App)Activator.CreateInstance(appToStart.Info.AppType);
            app.Start(appToStart.StandAloneMode);
            AppForm form = app.CreateApplication();
            if (!SplashScreen.IsDisposed)
                SplashScreen.Close();
            if (form == null)
            {
                app.Abort();
                return;
            }
            Application.Run(form);
            app.ExitApplication();
        }

        /// <summary>
        /// Other processes running exeName. Under Mono a managed program's process is named after
        /// the runtime, so the command line is matched where the system shows it.
        /// </summary>
        internal static IEnumerable<Process> FindProcesses(string exeName)
        {
            int self = Process.GetCurrentProcess().Id;
            foreach (Process process in Process.GetProcesses())
            {
                if (process.Id != self && Runs(process, exeName))
                    yield return process;
            }
        }

        private static bool Runs(Process process, string exeName)
        {
            string cmdline = "/proc/" + process.Id + "/cmdline";
            try
            {
                if (File.Exists(cmdline))
                    return File.ReadAllText(cmdline).Split('\0').Take(3)
                               .Any(a => string.Equals(Path.GetFileName(a), exeName, StringComparison.OrdinalIgnoreCase));
                return string.Equals(process.ProcessName + ".exe", exeName, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}

/*
 * Entry point that exits early if another instance is running or if any of the four instrument
 * programs cannot be stopped. It then applies the application culture to the UI thread when saved
 * settings load, shows a splash screen, and lets AppStarter select and start the virtual
 * instrument application from a one-entry list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RaltaLia.App;
using RaltaLia.Settings;
using RaltaLia.DalriVik.Resources.Translation;

namespace RaltaLia.DalriVik
{
    public class VirtualInstrumentStarter
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.DoEvents();
            if (!AppStarter.CheckForOtherInstance(Strings.AppName)) return;

            // These are the same executables CreateApplication registers. Startup stops at the
            // first one that cannot be ended.
            if (!AppStarter.KillInstrument("IxbeRaVI.exe", Strings.AppName)) return;

            if (!AppStarter.KillInstrument("DortaTra.exe", Strings.AppName)) return;

            if (!AppStarter.KillInstrument("LVFunctionGeneratorVI.exe", Strings.AppName)) return;

            if (!AppStarter.KillInstrument("LVMultimeterVI.exe", Strings.AppName)) return;


            var viSettings =
                (VirtualInstrumentSettings)
                    Setting.LoadXml(VirtualInstrument.GetUserSettingsFilePath(), typeof(VirtualInstrumentSettings));

            // The application culture is copied to the UI thread only when a settings file was
            // loaded; otherwise the thread keeps its existing UI culture.
            if (viSettings != null)
            {
                Thread.CurrentThread.CurrentUICulture = App.App.CurrentCulture;
            }

            ShowSplashScreen();
            var info = new List <AppInfo >
                       {
                           VirtualInstrument.ApplicationInfo
                       };
            // Nothing is started if no application is selected.
            AppToStart selectedAppInfo = AppStarter.SelectApplication(info);
            if (selectedAppInfo != null)
                AppStarter.StartApp(selectedAppInfo);
        }

        private static void ShowSplashScreen()
        {
            AppStarter.SplashScreen = new SplashScreen((Bitmap)Image.FromStream
                                             (typeof(VirtualInstrumentStarter).Assembly
                                                .GetManifestResourceStream("RaltaLia.DalriVik.Resources.SplashScreen.bmp")),
                                         Strings.AppName, "");
            // Show Splash Screen for 5 Seconds
            AppStarter.SplashScreen.ShowSplash(5);
        }
    }
}

/*
 * Hosts four external instrument programs under one application. CreateApplication registers each
 * program with the instrument manager, loads or creates the user settings, connects to the
 * hardware, starts a connection watcher when not standalone, and builds the main form.
 * ConnectToHardware picks one of two module variants by whether the device list is empty. It then
 * creates the matching dispatcher and function generator controller through the factory. Once
 * connected, it creates the multimeter, oscilloscope and spectrum analyzer controllers, all given
 * that same dispatcher. WatchConnection polls the dispatcher on its own thread, and
 * ExitApplication stops the watcher, instruments and dispatcher before saving settings.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Zallevia.Generic._1250;
using RaltaLia.Acq;
using RaltaLia.Acq.DORVEFEN_10;
using RaltaLia.Acq.DORVEFEN_20;
using RaltaLia.App;
using RaltaLia.Settings;
using RaltaLia.DalriVik.Resources.Translation;
using Environment = System.Environment;

namespace RaltaLia.DalriVik
{
    public class VirtualInstrument : App.App
    {
        /// <summary>
        /// Set by ConnectToHardware before DefineDispatcher and DefineController run, because both
        /// read it to choose their type.
        /// </summary>
        private bool isModule125020Connected;

        /// <summary>
        /// GetUserSettingsFilePath appends these three fragments in order to the ApplicationData
        /// folder; each begins with a backslash because they are joined by plain string
        /// concatenation.
        /// </summary>
        public const string Lvappdatapath = "\\Zallevia Didactic";
        public const string Softappdatapath = "\\Virtual Instrument";
        public const string Userdatafilename = "\\UserSettings.xml";

        private Thread connectWatcherThread;
        private VirtualInstrumentSettings viSettings;

        private I1250GenericVirtualController genericVirtualController;
        private I1250GenericDispatcher genericDispatcher;

        /// <summary>
        /// Stored with the variant choice so the three controllers created after a successful
        /// connection use the same variant as the function generator.
        /// </summary>
        private Type controllerType;

        /// <summary>
        /// These values are the ids passed to AddInstrument in CreateApplication.
        /// </summary>
        public enum Instruments
        {
            Oscilloscope = 1,
            SpectrumAnalyzer = 2,
            FunctionGenerator = 3,
            Multimeter = 4
        }

        public static AppInfo ApplicationInfo =>
         new AppInfo(typeof(VirtualInstrument), GetApplicationImage(), typeof(Strings), nameof(Strings.AppName));

        private static Bitmap GetApplicationImage()
        {
            var image = (Bitmap)Image.FromStream(typeof(VirtualInstrument).Assembly
                                               .GetManifestResourceStream("RaltaLia.DalriVik.Resources.VirtualInstIcon.bmp"));
            // Pure magenta, RGB 255,0,255, is made transparent.
            image.MakeTransparent(Color.FromArgb(255, 0, 255));
            return image;
        }

        public override AppForm CreateApplication()
        {
            // The handle stays 0 until the form exists at the end of this method.
            instrumentMngr = new InstrumentMngr(StandAloneMode)
                             {
                                 MainWinHandle = 0
                             };
            instrumentMngr.AddInstrument((int)Instruments.Oscilloscope, "IxbeRaVI.exe");
            instrumentMngr.AddInstrument((int)Instruments.SpectrumAnalyzer, "DortaTra.exe");
            instrumentMngr.AddInstrument((int)Instruments.FunctionGenerator, "LVFunctionGeneratorVI.exe");
            instrumentMngr.AddInstrument((int)Instruments.Multimeter, "LVMultimeterVI.exe");

            viSettings = (VirtualInstrumentSettings)Setting.LoadXml(GetUserSettingsFilePath(), typeof(VirtualInstrumentSettings));

            // When nothing is loaded, the defaults are variant 10 and the current culture's
            // language.
            if (viSettings == null)
            {
                viSettings = new VirtualInstrumentSettings();
            }

            // Must happen before ConnectToHardware, which writes the chosen variant into
            // viSettings.Device.
            settings.Add(viSettings);

            // Returning null when the user aborts the connection prompt means no form and no
            // watcher thread are created.
            if (!ConnectToHardware())
            {
                return null;
            }

            // Choosing Ignore in ConnectToHardware sets standalone mode, so in that case no
            // watcher is started.
            if (!instrumentMngr.IsAppStandAlone)
            {
                connectWatcherThread = new Thread(WatchConnection);
                connectWatcherThread.Start();
            }

            foreach (var setting in settings)
            {
                setting.WriteAllSettings();
            }
            form = new VirtualInstrumentForm();
            instrumentMngr.MainWinHandle = (Int32)form.Handle;
            CurrentCulture = Thread.CurrentThread.CurrentUICulture;
            // Saved right away so the variant chosen during connection is persisted even before a
            // normal exit.
            Setting.SaveXml(GetUserSettingsFilePath(), Current.GetSetting<VirtualInstrumentSettings>());
            return form;
        }

        /// <summary>
        /// Keeps looping while the dispatcher is alive or connected, or while the last prompt
        /// answer was Retry. It ends only after Cancel, once the dispatcher is neither alive nor
        /// connected. Cancel switches the manager and the application to standalone mode and sends
        /// the standalone command to the instruments.
        /// </summary>
        public void WatchConnection()
        {
            var dialogResult = DialogResult.Retry;
            while (genericDispatcher.IsAlive || genericDispatcher.Is1250Connected || dialogResult == DialogResult.Retry)
            {
                if (!genericDispatcher.IsAlive)
                {
                    // Disconnects first so that a Retry reconnects from a disconnected dispatcher.
                    genericDispatcher.DisconnectThreadSafe();
                    dialogResult = MessageBox.Show(Strings.ErrorText2, Strings.ErrorTitle
                                                 , MessageBoxButtons.RetryCancel
                                                 , MessageBoxIcon.Warning
                                                 , MessageBoxDefaultButton.Button2);
                    if (dialogResult == DialogResult.Retry)
                    {
                        genericDispatcher.ConnectThreadSafe();
                        Thread.Sleep(10);
                    }
                    else
                    {
                        instrumentMngr.IsAppStandAlone = true;
                        standAloneMode = true;
                        if (instrumentMngr.IsAppStandAlone)
                        {
                            instrumentMngr.SendCommandToInstruments("Set_Virtual_Instrument_To_StandAlone");
                        }
                    }
                }

                // Pauses between polls so the loop does not spin continuously.
                Thread.Sleep(3);
            }
        }

        private I1250GenericDispatcher DefineDispatcher()
        {
            if (isModule125020Connected)
            {
                return (I1250GenericDispatcher)instrumentMngr.Factory.CreateInstance(typeof(FD1250_20Dispatcher));
            }
            
            return (I1250GenericDispatcher)instrumentMngr.Factory.CreateInstance(typeof(FD1250_10Dispatcher));
            
        }

        /// <summary>
        /// Needs genericDispatcher already created, because the controller is built with it under
        /// the "FunctionGeneratorVI" key.
        /// </summary>
        private I1250GenericVirtualController DefineController()
        {
            if (isModule125020Connected)
            {
                return (I1250GenericVirtualController)instrumentMngr.Factory.CreateMultipleInstance(
                             "FunctionGeneratorVI",
                             typeof(FD1250_20VirtualController),
                             "FunctionGeneratorVI",
                             genericDispatcher,
                             LVAcqDataType.DA_DYNAMIC);
            }

            return (I1250GenericVirtualController)instrumentMngr.Factory.CreateMultipleInstance(
                "FunctionGeneratorVI",
                typeof(FD1250_10VirtualController),
                "FunctionGeneratorVI",
                genericDispatcher,
                LVAcqDataType.DA_DYNAMIC);
        }

        public override void ExitApplication()
        {
            // Stopped first so the watcher cannot prompt while the dispatcher is torn down below.
            connectWatcherThread?.Abort();

            instrumentMngr.CloseInstruments();
            Thread.Sleep(3000);
            // Null-conditional because no dispatcher is created when the application started in
            // standalone mode.
            genericDispatcher?.DisconnectThreadSafe();
            FreeHardware();
            Setting.SaveXml(GetUserSettingsFilePath(), Current.GetSetting<VirtualInstrumentSettings>());
            settings.Clear();
            instrumentMngr.Dispose();
        }

        public override bool ConnectToHardware()
        {
            // In standalone mode nothing is created and success is reported.
            if (!StandAloneMode)
            {
                isModule125020Connected = IsModule1250_20Connected();

                genericDispatcher = DefineDispatcher();

                genericVirtualController = DefineController();

                if (isModule125020Connected)
                {
                    viSettings.Device = DeviceType.Device1250_20;
                    controllerType = typeof(FD1250_20VirtualController);
                }
                else
                {
                    viSettings.Device = DeviceType.Device1250_10;
                    controllerType = typeof(FD1250_10VirtualController);
                }

                genericVirtualController.Connect();

                // Abort disposes both factory instances and returns false. Retry reconnects and
                // checks again. Ignore switches to standalone, disposes the instances, and ends
                // the loop because the dialog result is no longer Retry or Abort.
                if (!genericVirtualController.Is1250Connected)
                {
                    var dialog = DialogResult.Retry;
                    while (!genericVirtualController.Is1250Connected && dialog != DialogResult.Ignore)
                    {
                        dialog = MessageBox.Show(Strings.ErrorText, Strings.ErrorTitle
                                               , MessageBoxButtons.AbortRetryIgnore
                                               , MessageBoxIcon.Warning
                                               , MessageBoxDefaultButton.Button2);
                        if (dialog == DialogResult.Abort)
                        {
                            instrumentMngr.Factory.DisposeMultipleInstanceOf("FunctionGeneratorVI", typeof(I1250GenericVirtualController));
                            instrumentMngr.Factory.DisposeInstanceOf(typeof(I1250GenericDispatcher));
                            return false;
                        }

                        if (dialog == DialogResult.Retry)
                        {
                            genericVirtualController.Connect();
                            continue;
                        }

                        standAloneMode = true;
                        instrumentMngr.IsAppStandAlone = true;
                        instrumentMngr.Factory.DisposeMultipleInstanceOf("FunctionGeneratorVI", typeof(I1250GenericVirtualController));
                        instrumentMngr.Factory.DisposeInstanceOf(typeof(I1250GenericDispatcher));
                    }
                }

                // After Ignore the controller is still not connected, so the three other
                // controllers are only created for live hardware.
                if (genericVirtualController.Is1250Connected)
                {
                    instrumentMngr.Factory.CreateMultipleInstance(
                        "MultimeterVI",
                        controllerType,
                        "MultimeterVI",
                        genericDispatcher,
                        LVAcqDataType.DA_MULTIMETER);

                    instrumentMngr.Factory.CreateMultipleInstance(
                        "OscilloscopeVI",
                        controllerType,
                        "OscilloscopeVI",
                        genericDispatcher,
                        LVAcqDataType.DA_OSCILLOSCOPE);

                    instrumentMngr.Factory.CreateMultipleInstance(
                        "SpectrumAnalyzerVI",
                        controllerType,
                        "SpectrumAnalyzerVI",
                        genericDispatcher,
                        LVAcqDataType.DA_SPEC_ANALYZER);
                }
                else
                {
                    return true;
                }
            }

            return true;
        }

        /// <summary>
        /// Refreshes the device list and counts its entries. Any device found means variant 20; an
        /// empty list falls back to variant 10.
        /// </summary>
        private static bool IsModule1250_20Connected()
        {
            PrintInfo.PrintLibraryInfo();
            TiePie.LibTiePie.DeviceList.Update();
            return TiePie.LibTiePie.DeviceList.Count != 0;
        }

        /// <summary>
        /// Creates each missing folder and an empty settings file, so the returned path, for
        /// example ApplicationData followed by "\Zallevia Didactic\Virtual
        /// Instrument\UserSettings.xml", always names an existing file.
        /// </summary>
        public static string GetUserSettingsFilePath()
        {
            var filePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + Lvappdatapath;
            
            if (!Directory.Exists(filePath))
                Directory.CreateDirectory(filePath);

            filePath += Softappdatapath;
            if (!Directory.Exists(filePath))
                Directory.CreateDirectory(filePath);

            filePath += Userdatafilename;
            if (!File.Exists(filePath))
                File.Create(filePath).Close();

            return filePath;
        }
    }
}

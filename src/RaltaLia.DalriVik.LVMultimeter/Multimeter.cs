/*
 * Starts the multimeter process: Main builds an LVMultimeterForm and a Multimeter instrument
 * around it, then runs the form's message loop. The instrument adds a MultimeterSetting, writes
 * all settings, and hooks an empty handler to five of its entries. A stand-alone command from the
 * host is forwarded to the form, and every other command goes to the base instrument.
 */
using System;

using System.Windows.Forms;

using RaltaLia.Instrument;
using RaltaLia.Communication;

namespace RaltaLia.DalriVik.LVMultimeter
{
    public class Multimeter : RaltaLia.Instrument.Instrument
    {
        #region Pulic attributes

        /// <summary>
        /// The communication access id.
        /// </summary>
        public const string CONTRL_ACCESS = "MultimeterVI";

        #endregion
        public Multimeter
            (   InstrumentForm form,
                string comAddress,
                string factoryAddress,
                string lang,
                string winHandle,
                string isStandAlone
            )
            : base(form, comAddress, factoryAddress, lang, winHandle, isStandAlone)
        {
            // The subscriptions below use settings[0], which is this MultimeterSetting only if the
            // list had no earlier entry.
            settings.Add(new MultimeterSetting());

            foreach (RaltaLia.Settings.Setting setting in settings)
                setting.WriteAllSettings();

            //register to setting changed event
            settings[0]["Input"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(LVMultimeterForm_SettingsChanged);
            settings[0]["Coupling"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(LVMultimeterForm_SettingsChanged);
            settings[0]["VoltRange"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(LVMultimeterForm_SettingsChanged);
            settings[0]["OhmRange"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(LVMultimeterForm_SettingsChanged);
            settings[0]["AmpRange"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(LVMultimeterForm_SettingsChanged);
        }

        #region Protected methods

        protected override void ReceivedCommandFromApp(string commandID)
        {
            if (commandID == "Set_Virtual_Instrument_To_StandAlone")
            {
                ((LVMultimeterForm)form).setInstrumentStandAlone();
            }
            else
                base.ReceivedCommandFromApp(commandID);
        }
        #endregion

        #region Static methode
        
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                LVMultimeterForm form;

                // With fewer than five arguments the process runs on its own, with no parent
                // window, English as the language and empty addresses.
                if (args.Length < 5 )
                {
                    form = new LVMultimeterForm(IntPtr.Zero);
                    new Multimeter(form, "", "", "en", "0", "1");
                }
                else
                {
                    // args[3] is the parent window handle. Convert.ToInt32 throws on handle text
                    // that is not a 32-bit number, and the catch then shows why the process ends.
                    form = new LVMultimeterForm((IntPtr)Convert.ToInt32(args[3]));
                    // The arguments map, in order, to communication address, factory address,
                    // language, window handle and stand-alone flag.
                    new Multimeter(form, args[0], args[1], args[2], args[3], args[4]);
                }


                Application.EnableVisualStyles();
                Application.DoEvents();

                Application.Run(form);
            }
            catch (Exception exception)
            {
                // Any failure during startup or the run shows only its message, after which Main
                // returns and the process ends.
                MessageBox.Show(exception.Message);
            }
        }

        #endregion
        #region Event handlers.
        public void LVMultimeterForm_SettingsChanged(object sender, EventArgs e)
        {
        }
        #endregion Event handlers.
    }
}

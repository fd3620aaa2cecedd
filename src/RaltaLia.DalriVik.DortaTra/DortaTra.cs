/*
 * Starts the spectrum analyzer instrument process: Main builds the window, attaches the instrument
 * to it and runs the message loop. The instrument adds its own plain and color settings when
 * constructed and writes them all, handles the standalone command itself, and passes any other
 * command to the base class.
 */
using System;
using RaltaLia.Instrument;
using RaltaLia.Instrument.MidaTia;
using RaltaLia.DalriVik.DortaTra;

namespace RaltaLia.DalriVik.DortaTra
{
    public class DortaTra : SpectrumAnalyzer
    {
		private readonly string _lang;
        public const string CONTRL_ACCESS = "SpectrumAnalyzerVI";
        /// <summary>
        /// Settings are added after the base constructor runs, then every entry in settings,
        /// including any the base added, is written.
        /// </summary>
        public DortaTra(InstrumentForm form, string comAddress, string factoryAddress,
                    string lang, string winHandle, string isStandAlone)
            : base(form, comAddress, factoryAddress, lang, winHandle,isStandAlone)
        {
			_lang = lang;
            settings.Add(new SpectrumAnalyzerVISettings());
            settings.Add(new SpectrumAnalyzerVIColorSettings());
            foreach (RaltaLia.Settings.Setting s in settings)
                s.WriteAllSettings();
        }

        protected override void ReceivedCommandFromApp(string commandID)
        {
            // Only this exact ID is handled here, and base handling is skipped.
            if (commandID == "Set_Virtual_Instrument_To_StandAlone")
            {
                ((DortaTraForm)form).SetInstrumentStandAlone();
                return;
            }
            base.ReceivedCommandFromApp(commandID);
        }

	
        [STAThread]
        static void Main(string[] args)
        {
            // Any startup exception ends the process after a message that says why.
            try
            {
                DortaTraForm form;
                // With five or more arguments, args[0] to args[4] map in order to comAddress,
                // factoryAddress, lang, winHandle and isStandAlone; args[3] is also parsed as an
                // integer window handle, so a non-numeric value throws.
                if (args.Length >= 5)
                {
                    form = new DortaTraForm(new IntPtr(Convert.ToInt32(args[3])));
                    DortaTra instrumentVI = new DortaTra(form, args[0], args[1], args[2], args[3], args[4]);
                }
                else
                {
                    // Defaults: no addresses, English, a zero handle and standalone flag "1".
                    form = new DortaTraForm(IntPtr.Zero);
                    DortaTra instrumentVI = new DortaTra(form, "", "", "en", "0","1");
                }

                System.Windows.Forms.Application.EnableVisualStyles();
                System.Windows.Forms.Application.DoEvents();
                System.Windows.Forms.Application.Run(form);
            }
            catch (Exception exception)
            {
                System.Windows.Forms.MessageBox.Show(exception.Message);
            }
        }
    }
}

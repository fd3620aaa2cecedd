/*
 * Runs the function generator as a Windows Forms program. Main builds the form and the instrument.
 * The instrument constructor registers a FunctionGeneratorSettings object, pushes its values to
 * the hardware and subscribes to changes of five settings. Commands from the host app go through
 * ReceivedCommandFromApp, which handles the stand-alone switch itself and passes any other command
 * to the base instrument.
 */
using System;
using System.Configuration;
using RaltaLia.Instrument;
using System.Windows.Forms;
using RaltaLia.Settings;
using Zallevia.Generic._1250;
using RaltaLia.Localization;

namespace RaltaLia.DalriVik.FunctionGenerator
{
    public class FunctionGenerator : Instrument.Instrument
    {
        #region Constructors

        /// <summary>
        /// Key that FunctionGeneratorSettings.WriteSetting passes to the factory to look up the
        /// generation controller.
        /// </summary>
        public const string CONTRL_ACCESS = "FunctionGeneratorVI";

        public FunctionGenerator(InstrumentForm form, string comAddress, string factoryAddress, string lang, string winHandle, string isStandAlone)
            : base(form, comAddress, factoryAddress, lang, winHandle, isStandAlone)
        {
            this.settings.Add(new FunctionGeneratorSettings());

            // WriteAllSettings sends each setting's current values. For this instrument it goes
            // through WriteSetting, which sends nothing while no controller is connected.
            foreach (Setting setting in this.settings)
            {
                setting.WriteAllSettings();
            }
            this.settings[0]["Function"].SettingsChanged += new SettingsHandler(this.FunctionGeneratorForm_SettingsChanged);
            this.settings[0]["Frequency"].SettingsChanged += new SettingsHandler(this.FunctionGeneratorForm_SettingsChanged);
            this.settings[0]["OutputLevel"].SettingsChanged += new SettingsHandler(this.FunctionGeneratorForm_SettingsChanged);
            this.settings[0]["DCOffset"].SettingsChanged += new SettingsHandler(this.FunctionGeneratorForm_SettingsChanged);
            this.settings[0]["Symmetry"].SettingsChanged += new SettingsHandler(this.FunctionGeneratorForm_SettingsChanged);
        }

        #endregion

        protected override void ReceivedCommandFromApp(string commandId)
        {
            switch (commandId)
            {
                case "Set_Virtual_Instrument_To_StandAlone":
                    ((FunctionGeneratorForm)this.form).SetInstrumentStandAlone();
                    break;
                default:
                    base.ReceivedCommandFromApp(commandId);
                    break;
            }
        }

        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                FunctionGeneratorForm form;
                // With five or more arguments, the host supplies the COM address, factory address,
                // language, window handle and stand-alone flag; the handle in args[3] is also
                // parsed as a 32-bit integer for the form. Otherwise the program runs with
                // English, a zero handle and flag "1".
                if (args.Length >= 5)
                {
                    form = new FunctionGeneratorForm((IntPtr)Convert.ToInt32(args[3]));
                    new FunctionGenerator(form, args[0], args[1], args[2], args[3], args[4]);
                }
                else
                {
                    form = new FunctionGeneratorForm(IntPtr.Zero);
                    new FunctionGenerator(form, "", "", "en", "0", "1");

                }
                System.Windows.Forms.Application.EnableVisualStyles();
                System.Windows.Forms.Application.DoEvents();
                System.Windows.Forms.Application.Run(form);
                
            }
            catch (Exception exception)
            {
                // Any failure during start-up or while the message loop runs is shown in a message
                // box instead of ending the process with an unhandled exception.
                MessageBox.Show(exception.Message);
            }
            
        }

        public void FunctionGeneratorForm_SettingsChanged(object sender, EventArgs e)
        {
           
        }
    }
}

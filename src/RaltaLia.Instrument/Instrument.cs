using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using RaltaLia.App;
using RaltaLia.Localization;
using RaltaLia.Settings;

namespace RaltaLia.Instrument
{
    /// <summary>
    /// Base of an instrument program: its settings, its form, and its link to the launcher (the
    /// shared Factory, and the commands the launcher sends).
    /// </summary>
    public class Instrument
    {
        protected List<Setting> settings = new List<Setting>();
        protected InstrumentForm form;
        private readonly InstrumentLink link;
        private readonly Timer commandTimer;

        /// <param name="comAddress">Address of the launcher's command link for this instrument; "" when alone.</param>
        /// <param name="factoryAddress">Address of the launcher's Factory; "" when alone.</param>
        /// <param name="lang">Two-letter language of the user interface.</param>
        /// <param name="winHandle">The launcher's window (the form receives it too).</param>
        /// <param name="isStandAlone">"1" when the instrument runs without the hardware.</param>
        public Instrument(InstrumentForm form, string comAddress, string factoryAddress, string lang, string winHandle, string isStandAlone)
        {
            Current = this;
            this.form = form;
            StandAloneMode = isStandAlone == "1";
            Factory = StandAloneMode || factoryAddress == "" ? new Factory() : Factory.Connect(factoryAddress);
            LVLanguage.SetLanguage(lang == CultureInfo.InvariantCulture.TwoLetterISOLanguageName ? "" : lang);

            if (comAddress != "")
            {
                link = InstrumentLink.Connect(comAddress);
                commandTimer = new Timer { Interval = 200 };
                commandTimer.Tick += OnCommandTimer;
                commandTimer.Start();
            }
        }

        public static Instrument Current { get; private set; }

        public InstrumentForm Form => form;

        public bool StandAloneMode { get; set; }

        public Factory Factory { get; }

        public T GetSetting<T>() where T : Setting
        {
            return settings.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// A command from the launcher, on the form's thread. The base closes the form on
        /// InstrumentMngr.CloseCommand and brings it to the front on InstrumentMngr.ShowCommand.
        /// </summary>
        protected virtual void ReceivedCommandFromApp(string commandId)
        {
            switch (commandId)
            {
                case InstrumentMngr.CloseCommand:
                    form.Close();
                    break;
                case InstrumentMngr.ShowCommand:
                    if (form.WindowState == FormWindowState.Minimized)
                        form.WindowState = FormWindowState.Normal;
                    form.Activate();
                    // Under Mono, Activate only moves the focus inside the form (an MDI container);
                    // this raises its window.
                    form.BringToFront();
                    break;
            }
        }

        private void OnCommandTimer(object sender, EventArgs e)
        {
            string[] commands;
            try
            {
                commands = link.Receive();
            }
            catch (Exception)
            {
                // The launcher is gone or busy; the instrument goes on.
                return;
            }
            foreach (string commandId in commands)
                ReceivedCommandFromApp(commandId);
        }
    }
}

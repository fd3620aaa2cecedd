/*
 * Builds the launcher window as an auto-sizing row of buttons. There is one button for each value
 * of VirtualInstrument.Instruments, which asks the InstrumentManager to start that instrument, and
 * one that shows the application name with the file version.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using RaltaLia.App;
using RaltaLia.DalriVik.Resources.Translation;

namespace RaltaLia.DalriVik
{
    /// <summary>
    /// Main window of the suite: opens each instrument registered with the InstrumentMngr, and About.
    /// </summary>
    public class VirtualInstrumentForm : AppForm
    {
        public VirtualInstrumentForm()
        {
            Text = Strings.AppName;
            Icon = Properties.Resources.VirtualInstrument;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            var panel = new FlowLayoutPanel { AutoSize = true, Padding = new Padding(8) };
            // Each foreach iteration has its own id, so every lambda starts its own instrument.
            // The button text is the enum name, and the started id is its integer value.
            foreach (VirtualInstrument.Instruments id in Enum.GetValues(typeof(VirtualInstrument.Instruments)))
                AddButton(panel, id.ToString(), (s, e) => App.App.Current.InstrumentManager.StartInstrument((int)id));
            AddButton(panel, Strings.AboutVI, (s, e) => MessageBox.Show(this,
                Strings.AppName + " " + FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion,
                Strings.AboutVI));
            Controls.Add(panel);
        }

        private static void AddButton(Control panel, string text, EventHandler click)
        {
            // MinimumSize gives short labels a common 130 by 40 size, and AutoSize widens longer
            // ones.
            var button = new Button { Text = text, AutoSize = true, MinimumSize = new System.Drawing.Size(130, 40) };
            button.Click += click;
            panel.Controls.Add(button);
        }
    }
}

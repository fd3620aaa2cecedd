using System;
using System.Windows.Forms;
using System.Timers;
using RaltaLia.Settings;
using RaltaLia.Instrument;
using Draw;
using RaltaLia.Settings;
using Timer = System.Windows.Forms.Timer;
using RaltaLia.Application;
using System.Threading;
using Zallevia.Generic._1250;

namespace RaltaLia.DalriVik.FunctionGenerator
{
    public partial class FunctionGeneratorForm : InstrumentForm
    {
        /// <summary>
        /// Receives the parent window handle when hosted, or IntPtr.Zero when run standalone.
        /// </summary>
        public FunctionGeneratorForm(IntPtr handle) : base(handle)
        {
            InitializeComponent();
        }
    }
}

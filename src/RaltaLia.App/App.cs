using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using RaltaLia.Settings;

namespace RaltaLia.App
{
    /// <summary>
    /// Base of an application started by AppStarter: holds its settings, its main form and the
    /// manager of the instrument processes.
    /// </summary>
    public abstract class App
    {
        private static CultureInfo currentCulture = Thread.CurrentThread.CurrentUICulture;

        protected List<Setting> settings = new List<Setting>();
        protected AppForm form;
        protected InstrumentMngr instrumentMngr;
        protected bool standAloneMode;

        static App()
        {
            // The UI culture is kept per thread rather than in an AsyncLocal that travels with every
            // execution context: Mono aborts the threads still running at exit, and an abort inside
            // that AsyncLocal's change notification ends the process with FailFast and a crash dump.
            AppContext.SetSwitch("Switch.System.Globalization.NoAsyncCurrentCulture", true);
        }

        protected App()
        {
            Current = this;
        }

        public static App Current { get; private set; }

        /// <summary>
        /// The language of the application; setting it also sets the UI culture of the calling thread
        /// and the default UI culture of the threads started from now on.
        /// </summary>
        public static CultureInfo CurrentCulture
        {
            get { return currentCulture; }
            set
            {
                currentCulture = value;
                Thread.CurrentThread.CurrentUICulture = value;
                CultureInfo.DefaultThreadCurrentUICulture = value;
            }
        }

        public bool StandAloneMode => standAloneMode;

        /// <summary>
        /// The main window starts the instruments through it.
        /// </summary>
        public InstrumentMngr InstrumentManager => instrumentMngr;

        public T GetSetting<T>() where T : Setting
        {
            return settings.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Builds the main window; null means the user chose to abort.
        /// </summary>
        public abstract AppForm CreateApplication();

        public virtual void ExitApplication()
        {
        }

        public virtual bool ConnectToHardware()
        {
            return true;
        }

        protected virtual void FreeHardware()
        {
            instrumentMngr.Factory.Dispose();
        }

        internal void Start(bool isStandAlone)
        {
            standAloneMode = isStandAlone;
        }

        internal void Abort()
        {
            instrumentMngr.Dispose();
        }
    }
}

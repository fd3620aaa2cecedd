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

        protected App()
        {
            Current = this;
        }

        public static App Current { get; private set; }

        /// <summary>
        /// The language of the application; setting it also sets the UI culture of the calling thread.
        /// </summary>
        public static CultureInfo CurrentCulture
        {
            get { return currentCulture; }
            set
            {
                currentCulture = value;
                Thread.CurrentThread.CurrentUICulture = value;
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

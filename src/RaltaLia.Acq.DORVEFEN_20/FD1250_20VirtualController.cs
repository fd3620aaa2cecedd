using Zallevia.Generic._1250;
using RaltaLia.AcqInterfaces;
using System;

namespace RaltaLia.Acq.DORVEFEN_20
{
    /// <summary>
    /// Code values carried by LV1250Exception.Code.
    /// </summary>
    public enum ErrorCode1250
    {
        NoError = 0,
        NoHardware = 1,
        NotInitialize = 2,
        NotSupported = 4,
        NoGenerator = 8,
        InvalidChanel = 16,
        InvalidValue = 34,
        AcqLoopRunning = 1024,
        NotConnected = 1025,
        LectureDataError = 64
    }

    /// <summary>
    /// Version virtuelle du Controller du 1250_20
    /// </summary>
    public class FD1250_20VirtualController : MarshalByRefObject, I1250GenericVirtualController, IGenericGenerationController, IGenericAcquisitionController
    {
        #region Fields 

        private readonly FD1250_20Dispatcher _dispatcher;

        private readonly FD1250VirtualSettings _virtualSettings;

        /// <summary>
        /// Buffer de données (valeur par défaut, zéros)
        /// </summary>
        private LVAcqDataVirtualBuffer _mVirtualBuffer;

        /// <summary>
        /// Captured when the field initializer runs, so it is the Dispatcher of the constructing
        /// thread. ConnectThreadSafe and DisconnectThreadSafe always run on that thread, and Invoke
        /// blocks the caller until the delegate has run there.
        /// </summary>
        private System.Windows.Threading.Dispatcher _threadDispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;

        #endregion

        #region Properties
        
        public LVAcqDataType AcqDataType { get; set; } = LVAcqDataType.NONE;

        #endregion

        #region Public Methods

        public FD1250_20VirtualController(string accessName, FD1250_20Dispatcher dispatcher, LVAcqDataType dataType)
        {
            AcqDataType = dataType;
            _dispatcher = dispatcher;
            _virtualSettings = new FD1250VirtualSettings{VirtualAccessName = accessName};
            // Registration with the dispatcher happens only here. An access built while the 1250
            // is disconnected is not registered by this class, even if the connection comes up
            // later.
            if (dispatcher != null && dispatcher.Is1250Connected)
            {
                dispatcher.RegisterVirtualAccess(_virtualSettings, dataType);
            }
        }

        /// <summary>
        /// This constructor leaves _dispatcher null. Every generator getter then returns its
        /// fallback value, every generator setter is ignored, and Connect and Disconnect1250 do
        /// nothing.
        /// </summary>
        public FD1250_20VirtualController(LVAcqDataVirtualBuffer mVirtualBuffer)
        {
            _mVirtualBuffer = mVirtualBuffer;
            _virtualSettings = new FD1250VirtualSettings();
        }

        /// <summary>
        /// This class owns nothing to release; the dispatcher passed in is not disposed here.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Indique si on est connecté à l'instrument 1250
        /// </summary>
        public bool Is1250Connected
        {
            get => _dispatcher != null && _dispatcher.Is1250Connected;
            // Connection state belongs to the dispatcher, so this setter always throws rather than
            // letting a caller desynchronise it.
            set => throw new NotSupportedException("On ne doit pas assigner le Is1250Connected directement, c'est le dispatcher qui fait ça." +
                                                   "La méthode SET n'est présente uniquement parce que l'interface I1250Controller l'oblige");
        }

        /// <summary>
        /// Retourne le nom d'accès virtuel
        /// </summary>
        public string VirtualAccessName => _virtualSettings.VirtualAccessName;

        /// <summary>
        /// Demande d'interrompre une acquisition en cours
        /// </summary>
        public void AbortAcquisition()
        {
        }

        #region Méthodes de contrôle de l'acquisition

        /// <summary>
        ///  Demande de raffraichir les mesures sans arrêt (la méthode rend la main dès que MESURE est activé)
        /// </summary>
        public void ContinuousRefresh()
        {
            // Only records the requested state in the settings object; no instrument call is made
            // here. The other refresh methods and the AcqState setter work the same way.
            _virtualSettings.AcqState = AcqState.Continuous;
        }

        /// <summary>
        /// Demande de raffraichir les mesures sans arrêt (la méthode rend la main dès que MESURE est activé)
        /// </summary>
        /// <param name="sleepDuration"></param>
        public void ContinuousRefresh(int sleepDuration)
        {
            _virtualSettings.AcqState = AcqState.Continuous;
        }

        /// <summary>
        /// Demande d'intérompre la génération des mesures en cours
        /// </summary>
        public void StopContinuousRefresh()
        {
            _virtualSettings.AcqState = AcqState.Stopped;
        }

        /// <summary>
        /// Demande de raffraichir les mesures (seulement une fois)
        /// </summary>
        public void SingleRefresh()
        {
            _virtualSettings.AcqState = AcqState.Single;
        }

        #endregion

        #region Canal Generation
        /// <summary>
        /// Active le canal 
        /// </summary>
        public bool Enable
        {
            get => _dispatcher != null && _dispatcher.Is1250Connected && _dispatcher.Enable;
            set
            {
                // While disconnected the write is dropped without an error, and the getter keeps
                // returning false.
                if (_dispatcher == null || !_dispatcher.Is1250Connected) return;
                // Waits for the acquisition in progress to complete before the generator changes,
                // so no acquisition sees a switch partway through. The same order is kept in every
                // generator setter below.
                _dispatcher.WaitAcqCompleted();
                _dispatcher.Enable = value;
            }
        }

        /// <summary>
        /// Permet de choisir la forme d'onde entre
        /// 	0=Sinus 
        /// 	1=Square(Carré)
        /// 	2=Triangle
        /// 	3=DC (0.50)
        /// </summary>
        public Function Function
        {
            // Fallbacks while disconnected are DC here, 1 for Frequency, 0 for DcOffset, 50 for
            // Symmetry and 0 for Amplitude. They are not values read from the instrument.
            get => _dispatcher != null && _dispatcher.Is1250Connected ? _dispatcher.Function : EnumConverter.GetGenericFromSpecificFunction(TiePie.LibTiePie.SignalType.DC);
            set
            {
                if (_dispatcher == null || !_dispatcher.Is1250Connected) return;
                _dispatcher.WaitAcqCompleted();
                _dispatcher.Function = value;
            }
        }
        /// <summary>
        /// Fréquence du geénérateur (entre 10 et 20e3Hz)
        /// </summary>
        public double Frequency
        {
            get => _dispatcher != null && _dispatcher.Is1250Connected ? _dispatcher.Frequency : 1;
            set
            {
                if (_dispatcher == null || !_dispatcher.Is1250Connected) return;
                _dispatcher.WaitAcqCompleted();
                _dispatcher.Frequency = value;
            }
        }

        /// <summary>
        /// Amplitude en courant continu du signal en Volts (entre -11.875 et 11.875)
        /// </summary>
        public double DcOffset
        {
            get => _dispatcher != null && _dispatcher.Is1250Connected ? _dispatcher.DcOffset : 0;
            set
            {
                if (_dispatcher == null || !_dispatcher.Is1250Connected) return;
                _dispatcher.WaitAcqCompleted();
                _dispatcher.DcOffset = value;
            }
        }

        /// <summary>
        /// Symetrie du signal en pourcentage (par exemple une valeur de 30 implique une 
        /// symétrie de 30%-70%)
        /// </summary>
        public double Symmetry
        {
            get => _dispatcher != null && _dispatcher.Is1250Connected ? _dispatcher.Symmetry : 50;
            set
            {
                if (_dispatcher == null || !_dispatcher.Is1250Connected) return;
                _dispatcher.WaitAcqCompleted();
                _dispatcher.Symmetry = value;
            }
        }

        /// <summary>
        /// Amplitude en Volts (entre 0.375 et 12.000)
        /// </summary>
        public double Amplitude
        {
            get => _dispatcher != null && _dispatcher.Is1250Connected ? _dispatcher.Amplitude : 0;
            set
            {
                if (_dispatcher == null || !_dispatcher.Is1250Connected) return;
                _dispatcher.WaitAcqCompleted();
                _dispatcher.Amplitude = value;
            }
        }

        #endregion

        #region Canal Acquisition
        /// <summary>
        /// Indique si les 3 canaux tournent toujours (si je m'arrête pendant une acté, le Handle reste)
        /// </summary>
        public bool AcqRunning => false;

        /// <summary>
        ///  L'état actuel de l'acquisition
        ///  Off, Single ou Continuous
        /// </summary>
        public AcqState AcqState
        {
            get => _virtualSettings.AcqState;
            set => _virtualSettings.AcqState = value;
        }

        /// <summary>
        /// The cast truncates toward zero, so a SampleFrequency of 2500.9 is reported as 2500
        /// through this interface.
        /// </summary>
        int I1250GenericVirtualController.SampleFrequency { get => (int)SampleFrequency; set => SampleFrequency = value; }

        /// <summary>
        /// Le nombre de points à mesurer pendant une acq.
        /// </summary>
        public int NbPoints { get => _virtualSettings.NbPoints; set => _virtualSettings.NbPoints = value; }
        /// <summary>
        /// Like the other acquisition settings, this only goes into _virtualSettings and is stored
        /// whether or not the 1250 is connected.
        /// </summary>
        public int NbPostPoints { get => _virtualSettings.NbPostPoints; set => _virtualSettings.NbPostPoints = value; }
        /// <summary>
        /// La fréquence d'acquisition du 1250
        /// </summary>
        public double SampleFrequency { get => _virtualSettings.SampleFrequency; set => _virtualSettings.SampleFrequency = value; }
        /// <summary>
        /// Active le canal 1
        /// </summary>
        public bool Ch1Enable { get => _virtualSettings.Ch1Enable; set => _virtualSettings.Ch1Enable = value; }

        /// Permet de choisir le type de couplage du canal 1
        ///    0=DC  Direct
        /// 1=AC
        /// 2=GND  (DC désactivé)
        public Coupling Ch1Coupling { get => _virtualSettings.Ch1Coupling; set => _virtualSettings.Ch1Coupling = value; }

        /// Permet de choisir la pleine échelle du canal 1
        ///  0=0.5
        /// 1=1.0
        ///  2=2.5
        ///  3=5.0
        ///    4=10.0)
        public MaxAmplitude Ch1MaxAmpl { get => _virtualSettings.Ch1MaxAmpl; set => _virtualSettings.Ch1MaxAmpl = value; }
        /// <summary>
        /// Active le canal 2
        /// </summary>
        public bool Ch2Enable { get => _virtualSettings.Ch2Enable; set => _virtualSettings.Ch2Enable = value; }

        /// Permet de choisir le type de couplage du canal 2
        ///    0=DC  Direct
        /// 1=AC
        /// 2=GND  (DC désactivé)
        public Coupling Ch2Coupling { get => _virtualSettings.Ch2Coupling; set => _virtualSettings.Ch2Coupling = value; }

        /// Permet de choisir la pleine échelle du canal 2
        ///     0=0.5
        /// 1=1.0
        ///    2=2.5
        ///    3=5.0
        ///    4=10.0)
        public MaxAmplitude Ch2MaxAmpl { get => _virtualSettings.Ch2MaxAmpl; set => _virtualSettings.Ch2MaxAmpl = value; }
        /// <summary>
        /// Active le canal 3
        /// </summary>
        public bool Ch3Enable { get => _virtualSettings.Ch3Enable; set => _virtualSettings.Ch3Enable = value; }
        /// <summary>
        /// Truncates toward zero: a TrigLevel of 0.7 reads as 0 and -1.5 reads as -1 through the
        /// interface. The setter widens the int back without loss.
        /// </summary>
        int I1250GenericVirtualController.TrigLevel { get => (int)TrigLevel; set => TrigLevel = value; }

        /// Permet de choisir le type de couplage du canal 3
        ///    0=DC  Direct
        /// 1=AC
        /// 2=GND  (DC désactivé)
        public Coupling Ch3Coupling { get => _virtualSettings.Ch3Coupling; set => _virtualSettings.Ch3Coupling = value; }

        /// Permet de choisir la pleine échelle du canal 3
        ///    0=0.5
        /// 1=1.0
        ///    2=2.5
        ///    3=5.0
        ///    4=10.0)
        public MaxAmplitude Ch3MaxAmpl { get => _virtualSettings.Ch3MaxAmpl; set => _virtualSettings.Ch3MaxAmpl = value; }

        /// <summary>
        /// Permet de choisir la source du déclanchement entre
        ///    0=GEN
        /// 1=CH1
        /// 2=CH2
        ///    3=CH3
        ///    10=TRIG IN
        /// </summary>
        public Source TrigSource { get => _virtualSettings.TrigSource; set => _virtualSettings.TrigSource = value; }
        double I1250GenericVirtualController.TrigTimeOut { get => TrigTimeOut; set => TrigTimeOut = value; }

        /// <summary>
        /// Permet de choisir la pente du signal pour le déclenchement entre
        ///     0=Rising	égal ou monte (démarre l'acquisition immédiatemment si la valeur est déjà à TrigLevel)
        /// 1=Falling	égal ou descend (démarre l'acquisition immédiatemment si la valeur est déjà à TrigLevel)
        /// </summary>
        public Slope TrigSlope { get => _virtualSettings.TrigSlope; set => _virtualSettings.TrigSlope = value; }
        
        /// <summary>
        /// Permet de choisir la valeur du signal ATTENTION selon les possibilitées de l'instrument!
        /// </summary>
        public double TrigLevel { get => _virtualSettings.TrigLevel; set => _virtualSettings.TrigLevel = value; }

        /// <summary>
        /// Snapshot de la valeur LastAcqTriggered
        /// Indique si la dernière acquisition a été déclenchée (pre and post)
        /// </summary>
        public bool LastAcqTriggered { get => _dispatcher != null && _dispatcher.LastAcqTriggered; set { } }

        /// <summary>
        /// Permet de choisir le temps d'attente du signal ATTENTION selon les possibilitées de l'instrument!
        /// </summary>
        public double TrigTimeOut { get => _virtualSettings.TrigTimeout; set => _virtualSettings.TrigTimeout = value; }

        #endregion

        /// <summary>
        /// Cette fonction n'est plus utilisée dans Acq. C'est AcqState qui doit être utilisé à la place.
        /// </summary>
        public virtual void SingleAcq()
        {
            throw new NotImplementedException("Cette fonction n'est pas utilisée dans cette application. La propriété AcqState est utilisée à la place");
        }

        #region Connexion à l'instrument

        /// <summary>
        /// Cette fonction permet d'établir la connexion entre l'application 
        /// et le 1250.
        /// </summary>
        public virtual void Connect()
        {
            // Goes through the dispatcher's thread-safe entry point. With a null dispatcher this
            // is a no-op.
            _dispatcher?.ConnectThreadSafe();
        }

        /// <summary>
        /// Cette fonction permet d'interrompre la connexion entre l'application 
        /// et le 1250.
        /// </summary>
        public void Disconnect1250()
        {
            _dispatcher?.DisconnectThreadSafe();
        }

        /// <summary>
        /// Named delegate types are needed because Dispatcher.Invoke takes a Delegate, not a method
        /// group.
        /// </summary>
        public delegate void Connect_ThreadSafe();
        public delegate void Disconnect_ThreadSafe();

        public void ConnectThreadSafe()
        {
            _threadDispatcher.Invoke(new Connect_ThreadSafe(Connect));
        }

        public void DisconnectThreadSafe()
        {
            _threadDispatcher.Invoke(new Disconnect_ThreadSafe(Disconnect1250));
        }
        #endregion

        #endregion
    }
}

/*
 * Exposes one virtual access of a 1250 device as a generic acquisition and generation controller.
 * Acquisition settings and the acquisition state live in a local FD1250VirtualSettings object. The
 * constructor hands that object to the dispatcher only if the dispatcher is already connected.
 * Generator members go to the dispatcher only while it exists and reports a connection; otherwise
 * getters return fixed defaults and setters drop the value. Each generator write first waits for
 * the dispatcher's current acquisition to complete.
 */
using System;
using Zallevia.Generic._1250;
using RaltaLia.DORVEFEN_10;
using static RaltaLia.DORVEFEN_10.SignalGeneration;

namespace RaltaLia.Acq.DORVEFEN_10
{
    /// <summary>
    /// Deriving from MarshalByRefObject lets callers in another application domain use an instance
    /// by reference rather than by copy.
    /// </summary>
    public class FD1250_10VirtualController : MarshalByRefObject, I1250GenericVirtualController, IGenericGenerationController, IGenericAcquisitionController
    {
        /// <summary>
        /// May be null; every member that uses it checks for null first, so a controller built
        /// without a dispatcher still answers with defaults instead of throwing.
        /// </summary>
        protected FD1250_10Dispatcher dispatcher;

        // Objet permettant au controlleur virtuel de connaitre ses paramètres initiaux
        // quand il n'est pas encore connecté au dispatcher
        private readonly Zallevia.Generic._1250.FD1250VirtualSettings virtualSettings;

        /// <summary>
        /// The name is stored in the settings object and the data type in AcqDataType, so both are
        /// kept whether or not registration happens here.
        /// </summary>
        public FD1250_10VirtualController(string accessName, FD1250_10Dispatcher dispatcher,LVAcqDataType dataType)
        {
            AcqDataType = dataType;
            this.dispatcher = dispatcher;
            virtualSettings = new FD1250VirtualSettings();
            virtualSettings.VirtualAccessName = accessName;

            // temporary access settings will be used until we are connected to the 1250 and we can register the virtual access into the dispatcher
            if( dispatcher!=null && dispatcher.Is1250Connected)
            {
                // Registration happens only when the dispatcher is present and connected;
                // otherwise the settings stay local to this object, and the acquisition properties
                // still read and write them.
                dispatcher.RegisterVirtualAccess(virtualSettings, dataType);
            }
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Reading gives false when there is no dispatcher; the setter always throws
        /// NotSupportedException, because the connection state belongs to the dispatcher.
        /// </summary>
        public bool Is1250Connected { get { return dispatcher != null && dispatcher.Is1250Connected; } set { throw new NotSupportedException("On ne doit pas assigner le Is1250Connected directement, c'est le dispatcher qui fait ça." + "La méthode SET n'est présente uniquement parce que l'interface I1250Controller l'oblige"); } }

        public string VirtualAccessName { get { return virtualSettings.VirtualAccessName; } }

        public void AbortAcquisition()
        {
        }

        public void ContinuousRefresh()
        {
            // Apparemment passer par le state continuous s'occupe de tout
            virtualSettings.AcqState = AcqState.Continuous;
        }

        /// <summary>
        /// sleepDuration is ignored, so this overload behaves exactly like the parameterless one.
        /// </summary>
        public void ContinuousRefresh(int sleepDuration)
        {
            // Apparemment passer par le state continuous s'occupe de tout
            virtualSettings.AcqState = AcqState.Continuous;
        }

        /// <summary>
        /// The refresh methods only change AcqState on the local settings and call nothing on the
        /// dispatcher.
        /// </summary>
        public void StopContinuousRefresh()
        {
            virtualSettings.AcqState = AcqState.Stopped;
        }

        public void SingleRefresh()
        {
            virtualSettings.AcqState = AcqState.Single;
        }

        public bool Enable
        {
            get
            {
                // While disconnected, the generator reads as disabled.
                if (dispatcher == null || !dispatcher.Is1250Connected)
                    return false;
                return dispatcher.Enable;
            }
            set
            {
                if (dispatcher != null && dispatcher.Is1250Connected)
                {
                    // Waits for the dispatcher's current acquisition to finish before the output
                    // changes; every generator setter below follows the same order.
                    dispatcher.WaitAcqCompleted();
                    dispatcher.Enable = value;
                }
            }
        }
        public Zallevia.Generic._1250.Function Function
        {
            get
            {
                // Converting the device Sine through EnumConverter yields the generic Sine, which
                // is the disconnected default.
                if (dispatcher == null || !dispatcher.Is1250Connected)
                    return EnumConverter.GetGenericFromSpecificFunction(SignalFunction.Sine);
                return dispatcher.Function;
            }
            set
            {
                if (dispatcher != null && dispatcher.Is1250Connected)
                {
                    dispatcher.WaitAcqCompleted();
                    dispatcher.Function = value;
                }
            }
        }
        public double Frequency
        {
            get
            {
                // The defaults while disconnected are frequency 1, DcOffset 0, Symmetry 50 and
                // Amplitude 0.
                if (dispatcher == null || !dispatcher.Is1250Connected)
                    return 1;
                return dispatcher.Frequency;
            }
            set
            {
                if (dispatcher != null && dispatcher.Is1250Connected)
                {
                    dispatcher.WaitAcqCompleted();
                    dispatcher.Frequency = value;
                }
            }
        }
        public double DcOffset
        {
            get
            {
                if (dispatcher == null || !dispatcher.Is1250Connected)
                    return 0;
                return dispatcher.DcOffset;
            }
            set
            {
                if (dispatcher != null && dispatcher.Is1250Connected)
                {
                    dispatcher.WaitAcqCompleted();
                    dispatcher.DcOffset = value;
                }
            }
        }
        public double Symmetry
        {
            get
            {
                if (dispatcher == null || !dispatcher.Is1250Connected)
                    return 50;
                return dispatcher.Symmetry;
            }
            set
            {
                if (dispatcher != null && dispatcher.Is1250Connected)
                {
                    dispatcher.WaitAcqCompleted();
                    dispatcher.Symmetry = value;
                }
            }
        }
        public double Amplitude
        {
            get
            {
                if (dispatcher == null || !dispatcher.Is1250Connected)
                    return 0;
                return dispatcher.Amplitude;
            }
            set
            {
                if (dispatcher != null && dispatcher.Is1250Connected)
                {
                    dispatcher.WaitAcqCompleted();
                    dispatcher.Amplitude = value;
                }
            }
        }

        public bool AcqRunning
        {
            get
            {
                // Always false, whatever the dispatcher or AcqState hold.
                return false;
            }
        }

        /// <summary>
        /// This is how Single, Continuous or Stopped acquisition is requested: SingleAcq throws and
        /// points callers here, and the refresh methods set this same state.
        /// </summary>
        public AcqState AcqState { get { return virtualSettings.AcqState; } set { virtualSettings.AcqState = value; } }
        /// <summary>
        /// Explicit interface implementations over the same settings. Through
        /// I1250GenericVirtualController these int and double members reach, as whole numbers, the
        /// settings of the public properties of the same names.
        /// </summary>
        int I1250GenericVirtualController.SampleFrequency { get { return (int)virtualSettings.SampleFrequency; } set { virtualSettings.SampleFrequency = value; } }

        public int NbPoints { get { return virtualSettings.NbPoints; } set { virtualSettings.NbPoints = value; } }
        public int NbPostPoints { get { return virtualSettings.NbPostPoints; } set { virtualSettings.NbPostPoints = value; } }
        /// <summary>
        /// Read through the interface member, this value loses its fraction; for example, 1500.7
        /// stored here reads there as 1500.
        /// </summary>
        public double SampleFrequency { get { return virtualSettings.SampleFrequency; } set { virtualSettings.SampleFrequency = value; } }
        public bool Ch1Enable { get { return virtualSettings.Ch1Enable; } set { virtualSettings.Ch1Enable = value; } }
        public Zallevia.Generic._1250.Coupling Ch1Coupling { get { return virtualSettings.Ch1Coupling; } set { virtualSettings.Ch1Coupling = value; } }
        public Zallevia.Generic._1250.MaxAmplitude Ch1MaxAmpl { get { return virtualSettings.Ch1MaxAmpl; } set { virtualSettings.Ch1MaxAmpl = value; } }
        public bool Ch2Enable { get { return virtualSettings.Ch2Enable; } set { virtualSettings.Ch2Enable = value; } }
        public Zallevia.Generic._1250.Coupling Ch2Coupling { get { return virtualSettings.Ch2Coupling; } set { virtualSettings.Ch2Coupling = value; } }
        public Zallevia.Generic._1250.MaxAmplitude Ch2MaxAmpl { get { return virtualSettings.Ch2MaxAmpl; } set { virtualSettings.Ch2MaxAmpl = value; } }
        public bool Ch3Enable { get { return virtualSettings.Ch3Enable; } set { virtualSettings.Ch3Enable = value; } }
        /// <summary>
        /// The cast truncates toward zero, so a stored level of -2.9 reads through the interface as
        /// -2.
        /// </summary>
        int I1250GenericVirtualController.TrigLevel { get { return (int)virtualSettings.TrigLevel; } set { virtualSettings.TrigLevel = value; } }
        public Zallevia.Generic._1250.Coupling Ch3Coupling { get { return virtualSettings.Ch3Coupling; } set { virtualSettings.Ch3Coupling = value; } }
        public Zallevia.Generic._1250.MaxAmplitude Ch3MaxAmpl { get { return virtualSettings.Ch3MaxAmpl; } set { virtualSettings.Ch3MaxAmpl = value; } }
        public Zallevia.Generic._1250.Source TrigSource { get { return virtualSettings.TrigSource; } set { virtualSettings.TrigSource = value; } }
        /// <summary>
        /// Unlike the public TrigTimeOut, this interface member returns the stored timeout
        /// unchanged.
        /// </summary>
        double I1250GenericVirtualController.TrigTimeOut { get { return virtualSettings.TrigTimeout; } set { virtualSettings.TrigTimeout = value; } }
        public Zallevia.Generic._1250.Slope TrigSlope { get { return virtualSettings.TrigSlope; } set { virtualSettings.TrigSlope = value; } }
        public double TrigLevel { get { return virtualSettings.TrigLevel; } set { virtualSettings.TrigLevel = value; } }
        /// <summary>
        /// Casting to uint drops the fraction before the value widens back to double, so a stored
        /// 2.7 reads as 2.
        /// </summary>
        public double TrigTimeOut { get { return (uint)virtualSettings.TrigTimeout; } set { virtualSettings.TrigTimeout = value; } }

        /// <summary>
        /// Always throws NotImplementedException; setting AcqState to Single, as SingleRefresh
        /// does, takes its place.
        /// </summary>
        public virtual void SingleAcq()
        {
            throw new NotImplementedException("Cette fonction n'est pas utilisée dans cette application. La propriété AcqState est utilisée à la place");
        }

        /// <summary>
        /// Does nothing without a dispatcher; otherwise the connection goes through the
        /// dispatcher's thread-safe entry point. Being virtual, it can be overridden by a subclass.
        /// </summary>
        public virtual void Connect()
        {
            if(dispatcher!=null)
                dispatcher.ConnectThreadSafe();
        }

        /// <summary>
        /// Like Connect, this does nothing when there is no dispatcher.
        /// </summary>
        public void Disconnect1250()
        {
            if (dispatcher != null)
                dispatcher.DisconnectThreadSafe();
        }

        /// <summary>
        /// Like the other members, this getter checks for a null dispatcher (false), and the
        /// setter discards its value.
        /// </summary>
        public bool LastAcqTriggered { get { return dispatcher != null && dispatcher.LastAcqTriggered; } set { } }
        /// <summary>
        /// Set by the constructor, which passes the same value to RegisterVirtualAccess when the
        /// dispatcher is already connected.
        /// </summary>
        public LVAcqDataType AcqDataType { get; set; }
    }
}

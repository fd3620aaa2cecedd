/*
 * Controls the device's function generator. Each getter and setter locks DORVEFEN_10.lockObj,
 * calls the matching native Fct function and releases the lock in a finally block. A nonzero
 * status from the call is thrown as a DORVEFEN_10Exception. Getters read the device each time. The
 * class also caches the last function and the last frequency set through it, so that leaving Noise
 * can put the generator back in mode 1 at the last accepted frequency. The constructor is
 * internal, so instances come only from inside the library.
 */
using System.Runtime.InteropServices.ComTypes;
using RaltaLia.DORVEFEN_10;

namespace RaltaLia.DORVEFEN_10
{
    /// <summary>  Contains settings for signal generator.  </summary>
    public partial class SignalGeneration
	{
		/// <summary>
		/// This is the function last accepted through the Function setter, not read back from the
		/// device. The setter uses it only to detect a switch away from Noise. It starts at Sine.
		/// </summary>
		protected SignalFunction lastSignalFunction;
		/// <summary>
		/// This is the last frequency, in Hz, that the driver accepted through Frequency. It starts
		/// at 1000 and is reapplied when the function leaves Noise.
		/// </summary>
		protected double lastFrequency;

		/// <summary>
		/// The Function setter casts these members straight to the driver's signal type. Their
		/// order gives the codes 0 to 4, so reordering them changes what is sent. Casting back from
		/// a device code with no member gives an unnamed value.
		/// </summary>
		public enum SignalFunction:int
		{
			Sine,
			Triangle,
			Square,
			DC,
			Noise
		}

		// Constructors

		internal SignalGeneration()
		{
			lastSignalFunction = SignalFunction.Sine;
			lastFrequency = 1000;
		}

		// Properties

        /// <summary>  Enables or Disables signal generator  </summary>
		public bool Enable
		{
			get
			{
				ushort value;
                System.Threading.Monitor.Enter(DORVEFEN_10.lockObj);
                try
                {
                    ushort status;
                    // The driver writes the output-on state into value through the pointer. The
                    // getter reports that state, not the enable flag, and any nonzero value counts
                    // as true.
                    unsafe { status = Fct.GetFuncGenOutputOn(&value); }
                    if (status != 0)
                    {
                        throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error)status);
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(DORVEFEN_10.lockObj);
                }
				return value != 0;
			}
			set
			{
				int sign;
				if (value)
				{
					sign = 1;
				}
				else
				{
					sign = 0;
				}
				
				ushort status1;
				ushort status2;
				// The bool becomes 1 or 0, and the same word is sent to both driver calls.
				ushort wSign = (ushort) sign;

                // Every driver call goes through DORVEFEN_10.lockObj, so generator settings never
                // interleave with other calls to the device.
                System.Threading.Monitor.Enter(DORVEFEN_10.lockObj);
                try
                {
                    // Enable is written before output-on. If this call fails, output-on is left
                    // untouched. If output-on then fails, the enable flag stays at its new value.
                    status2 = Fct.SetFuncGenEnable(wSign);
                    if (status2 != 0)
                    {
                        throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error) status2);
                    }

                    status1 = Fct.SetFuncGenOutputOn(wSign);
                    if (status1 != 0)
                    {
                        throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error) status1);
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(DORVEFEN_10.lockObj);
                }
			}
		}

        /// <summary>  Set signal generator function.  </summary>
        /// <param name="value">Signal function</param>
		public SignalFunction Function
		{
			get
			{
				ushort value;
                System.Threading.Monitor.Enter(DORVEFEN_10.lockObj);
                try
                {
                    ushort status;
                    unsafe { status = Fct.GetFuncGenSignalType(&value); }
                    if (status != 0)
                    {
                        throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error)status);
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(DORVEFEN_10.lockObj);
                }
				return (SignalFunction) value;
			}
			set
			{
				// This becomes true whenever the previous function was Noise, whatever the new
				// value is, so even Noise to Noise runs the restore step.
				bool bModeChangedByUser = false;

				if (lastSignalFunction == SignalFunction.Noise)
				{
					bModeChangedByUser = true;
				}

                System.Threading.Monitor.Enter(DORVEFEN_10.lockObj);
                try
                {
				    ushort status = Fct.SetFuncGenSignalType((ushort) value);
				    if (status != 0)
				    {
					    throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error) status);
				    }
				
				    // The cache changes only after the driver accepts the type, so a failed call
				    // keeps the old value.
				    lastSignalFunction = value;

				    if (bModeChangedByUser)
				    {
					    // The mode is reset to 1 before the cached frequency is reapplied. For
					    // example, set Frequency to 2500, then Function to Noise, then to Sine:
					    // the driver gets type 0, then mode 1, then frequency 2500.
					    status = Fct.SetFuncGenMode(1);
					    if (status != 0)
					    {
						    throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error) status);
					    }
					    // The Frequency setter takes lockObj again on the same thread, which
					    // Monitor allows. If that call throws, the new type and lastSignalFunction
					    // have already been applied.
					    Frequency = lastFrequency;
				    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(DORVEFEN_10.lockObj);
                }
			}
		}

        /// <summary>  Sets DC offset for the signal generator.  </summary>
		public double DcOffset
		{
			get
			{
				double value;
                System.Threading.Monitor.Enter(DORVEFEN_10.lockObj);
                try
                {
                    ushort status;
                    unsafe { status = Fct.GetFuncGenDCOffset(&value); }
                    if (status != 0)
                    {
                        throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error)status);
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(DORVEFEN_10.lockObj);
                }
				return value;
			}
			set
			{
                System.Threading.Monitor.Enter(DORVEFEN_10.lockObj);
                try
                {
                    // The offset in volts goes to the driver unchanged. Any range check happens
                    // only in the driver, and its status comes back as an exception.
                    ushort status = Fct.SetFuncGenDCOffset(value);
                    if (status != 0)
                    {
                        throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error)status);
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(DORVEFEN_10.lockObj);
                }
			}
		}

        /// <summary>  Sets the Symmetry of the signal generator.  </summary>
		public double Symmetry
		{
			get
			{
				double value;
                System.Threading.Monitor.Enter(DORVEFEN_10.lockObj);
                try
                {
                    ushort status;
                    unsafe { status = Fct.GetFuncGenSymmetry(&value); }
                    if (status != 0)
                    {
                        throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error)status);
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(DORVEFEN_10.lockObj);
                }
				return value;
			}
			set
			{
                System.Threading.Monitor.Enter(DORVEFEN_10.lockObj);
                try
                {
                    // The value is passed as is, with no range check on this side. A rejected
                    // value surfaces as an exception carrying the driver status.
                    ushort status = Fct.SetFuncGenSymmetry(value);
                    if (status != 0)
                    {
                        throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error)status);
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(DORVEFEN_10.lockObj);
                }
			}
		}

        /// <summary>  Sets amplitude of the generator.  </summary>
		public double Amplitude
		{
			get
			{
				double value;
                System.Threading.Monitor.Enter(DORVEFEN_10.lockObj);
                try
                {
                    ushort status;
                    unsafe { status = Fct.GetFuncGenAmplitude(&value); }
                    if (status != 0)
                    {
                        throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error)status);
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(DORVEFEN_10.lockObj);
                }
				return value;
			}
			set
			{
                System.Threading.Monitor.Enter(DORVEFEN_10.lockObj);
                try
                {
                    // The amplitude in volts is passed unchanged. A status the hardware refuses is
                    // thrown with its raw code.
                    ushort status = Fct.SetFuncGenAmplitude(value);
                    if (status != 0)
                    {
                        throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error)status);
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(DORVEFEN_10.lockObj);
                }
			}
		}

        /// <summary>  Sets frequency of the generator, in Hz.  </summary>
		public double Frequency
		{
			get
			{
				double value;
                System.Threading.Monitor.Enter(DORVEFEN_10.lockObj);
                try
                {
                    ushort status;
                    unsafe { status = Fct.GetFuncGenFrequency(&value); }
                    if (status != 0)
                    {
                        throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error)status);
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(DORVEFEN_10.lockObj);
                }
				return value;
			}
			set
			{
                System.Threading.Monitor.Enter(DORVEFEN_10.lockObj);
                try
                {
                    ushort status;
                    // The driver takes a pointer, so the address of the setter's own value
                    // parameter is passed.
                    unsafe { status = Fct.SetFuncGenFrequency(&value); }
                    if (status != 0)
                    {
                        throw new DORVEFEN_10Exception((DORVEFEN_10Exception.Error)status);
                    }
                    // This is updated only after a zero status, so Function's restore step reuses
                    // the last frequency the driver accepted.
                    lastFrequency = value;
                }
                finally
                {
                    System.Threading.Monitor.Exit(DORVEFEN_10.lockObj);
                }
			}
		}
	}

}

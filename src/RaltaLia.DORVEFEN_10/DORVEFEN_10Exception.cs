/*
 * Carries a driver status code as an Error value next to an optional message. The property setters
 * in the other classes throw it with their nonzero native status cast to Error, even when no
 * member has that number.
 */
using System;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using RaltaLia.DORVEFEN_10;

namespace RaltaLia.DORVEFEN_10
{
    public class DORVEFEN_10Exception : Exception
	{
		protected Error error;
		
		public enum Error:int
		{
			NoError = 0,
			NoHardware = 1,
			NotInitialize = 0x2,
			NotSupported = 0x4,
			NoGenerator = 0x8,
			InvalidChanel = 0x10,
			InvalidValue = 0x20,
			AcqLoopRunning = 0x400
		}
		
		public DORVEFEN_10Exception(Error err, string msg):base(msg)
		{
			error = err;
		}

		public DORVEFEN_10Exception(Error err):base()
		{
			error = err;
		}

		// Properties

		public Error ErrorType
		{
			get
			{
				return error;
			}
			
			set
			{
				error = value;
			}
		}
	}

}

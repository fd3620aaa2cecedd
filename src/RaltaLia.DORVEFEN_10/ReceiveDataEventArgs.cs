using System;
using System.Runtime.InteropServices.ComTypes;

namespace RaltaLia.DORVEFEN_10
{
    /// <summary>  API to DORVEFEN events.  </summary>
    public class ReceiveDataEventArgs : EventArgs
	{
		// Fields

		protected double[] data1;
		protected double[] data2;
		protected double[] data3;

		// Constructors

		public ReceiveDataEventArgs(ReceiveDataEventArgs e)
		{
			// Makes a full copy of all three arrays, so the new instance shares no storage with e.
			// Any null array in e throws.
			data1 = new double[e.data1.Length];
			data2 = new double[e.data2.Length];
			data3 = new double[e.data3.Length];

			int i;
			
			for (i = 0; i < data1.Length; i++)
			{
				data1.SetValue(e.data1.GetValue(i), i);
			}
			for (i = 0; i < data2.Length; i++)
			{
				data2.SetValue(e.data2.GetValue(i), i);
			}
			for (i = 0; i < data3.Length; i++)
			{
				data3.SetValue(e.data3.GetValue(i), i);
			}
		}

		public ReceiveDataEventArgs(double[] d1, double[] d2, double[] d3)
		{
			// Stores the given arrays by reference with no copy. Later changes by the caller show
			// through Data1 to Data3.
			data1 = d1;
			data2 = d2;
			data3 = d3;
		}

		// Properties

        /// <summary>  Gets the acquisition datas  </summary>
		public double[] Data1
		{
			get
			{
				return data1;
			}
			set
			{
				data1 = value;
			}
		}

        /// <summary>  Gets the acquisition datas  </summary>
		public double[] Data2
		{
			get
			{
				return data2;
			}
			set
			{
				data2 = value;
			}
		}

        /// <summary>  Gets the acquisition datas  </summary>
		public double[] Data3
		{
			get
			{
				return data3;
			}
			set
			{
				data3 = value;
			}
		}
	}

}

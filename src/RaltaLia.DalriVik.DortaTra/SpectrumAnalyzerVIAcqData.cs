/*
 * Holds one acquisition as a raw byte buffer of 4-byte floats, 12 bytes per point, and reads the
 * first two per-point blocks out as channel arrays. The point count is derived from the buffer
 * size, and setting it reallocates the buffer.
 */
using System;
using System.Collections.Generic;
using RaltaLia.Acq;

namespace RaltaLia.DalriVik.DortaTra
{
	[Serializable]
	public class SpectrumAnalyzerVIAcqData: LVAcqData
	{
		#region Public fields

		/// <summary>
		/// 65536 points × 12 bytes = 786432 bytes.
		/// </summary>
		private const int DEFAULT_NB_BYTES = DEFAULT_NB_POINTS * 4 * 3;
		public const int DEFAULT_NB_POINTS = 65536;
        private int mNbPoints;

		#endregion

		#region Constructor/Destructor
		public SpectrumAnalyzerVIAcqData(LVAcqDataType dataType, int size)
			: base(dataType, size)
		{
            mNbPoints = size / (4 * 3);
		}

		public SpectrumAnalyzerVIAcqData()
			: base(LVAcqDataType.SpectrumAnalyzerVI, DEFAULT_NB_BYTES)
		{
            mNbPoints= DEFAULT_NB_POINTS;
		}

		public override object Clone()
		{
			SpectrumAnalyzerVIAcqData clone = new SpectrumAnalyzerVIAcqData(DataType, mData.Length);
			// The clone takes this buffer's size, and with it the point count NbPoints gave it.
			mData.CopyTo(clone.mData, 0);
			return clone;
		}
		#endregion

		#region Public Methods
		public float[] getDataCh1()
		{
            float[] data = new float[mData.Length / (4*3)];
			for (int i = 0; i < data.Length; ++i)
				data[i] = BitConverter.ToSingle(mData, i * 4);
			return data;
		}

		public float[] getDataCh2()
		{
            float[] data = new float[mData.Length / (4*3)];
			for (int i = 0; i < data.Length; ++i)
                data[i] = BitConverter.ToSingle(mData, mNbPoints * 4 + i * 4);
			return data;
		}
		#endregion

        #region Public Properties
        public int NbPoints
        {
            get { return mNbPoints; }
            set
            {
                mNbPoints = value;
                // The buffer is replaced, so earlier sample bytes are lost.
                mData = new byte[mNbPoints * 4 * 3];
            }
        }
        #endregion

	}
}

/*
 * Plain record of scan values with only public fields and no methods, so callers set and read each
 * field directly.
 */
using System;
using System.Windows.Forms;

using Agilent.MassSpectrometry.DataAnalysis;
using Agilent.MassSpectrometry;

using Agilent.MassSpectrometry.Optimator;

using Microsoft.Office.Interop.Excel;

namespace Agilent.MassSpectrometry.Optimator.Optimizer
{
	class QQQData
	{
		public double m_time;
		public double m_tic;
		/// <summary>
		/// Declared as untyped System.Array, so elements come back as object and need a cast when
		/// read.
		/// </summary>
		public Array m_mzArray;
		public Array m_abundanceArray;
		public int m_isPeakDetected;
		public float m_basePeakMZ;
		public int m_basePeakAbundance;
		public float m_fragmentor;
		public float m_collisionEnergy;
		public int m_scanID;
	}
}

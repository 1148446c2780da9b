/*
 * A serializable value struct holding one integer filter width and two matching sets of double
 * settings, one prefixed hi and one lo. Each set covers baseline at apex, corrected height,
 * starting and ending times, front and rear height percentages and sigmas, interpolated width at
 * half height, and mi start and end values.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{

	using System;
	[Serializable]
	public struct MsMsClairvoyance
	{
		public int filter_width;
		public double hi_bl_at_apex;
		public double hi_correctedht;
		public double hi_endingtime;
		public double hi_front_ht_pct;
		public double hi_front_sigma;
		public double hi_interpolated_width_at_half_height;
		public double hi_mi_start;
		public double hi_mi_end;
		public double hi_rear_ht_pct;
		public double hi_rear_sigma;
		public double hi_startingtime;
		public double lo_bl_at_apex;
		public double lo_correctedht;
		public double lo_endingtime;
		public double lo_front_ht_pct;
		public double lo_front_sigma;
		public double lo_interpolated_width_at_half_height;
		public double lo_mi_end;
		public double lo_mi_start;
		public double lo_rear_ht_pct;
		public double lo_rear_sigma;
		public double lo_startingtime;
	}
}

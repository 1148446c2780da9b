/*
 * Extends one detected peak in an EIC amplitude array outward from its apex to its start and end
 * points, refines its retention time, and then removes its points from the shared search arrays.
 * Both methods work on peaklist[peakcount] inside the window held in the fields lolim and hilim,
 * which run from the previous peak's latestloc to the next peak's earliestloc. SinkBaseQqQ relies
 * on drop_front/drop_rear and Valley_Points to settle valleys shared with neighbours, while
 * SinkDVZ tests slopes, DMF and spike patterns itself. Each passes the peak to Cleavage or
 * CleavageDVZ, or for a spiky SinkDVZ peak uses its own bounds, to get the point range
 * lo_pt..hi_pt and the count tpts; that range is flagged in Zeroed_Out and its entries are cleared
 * from ptrcpy/srtcpy. SinkState reads 2 during the backward scan and 3 during the forward scan,
 * and is always 0 on return.
 */
using System;
using Microsoft.VisualBasic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
	public partial class MsMsIntQqQuantitation
	{
		/// <summary>
		/// Bounds peak k by walking back from earliestloc and forward from latestloc, and claims
		/// valley points in Valley_Points, where column 0 holds the first peak to claim a point and
		/// column 1 the second.
		/// </summary>
		private void SinkBaseQqQ(ref int SinkState, ref double[] Amp, ref double[] RT, ref MsMsIntPeak[] peaklist, ref int lm_count, ref int rm_count, ref int latest_occupied, ref bool b_QQQ_const_bl, ref int earliest_occupied, ref int evalpts, ref double deltaT, ref double point1pct_limit)
		{
			int i = 0;
			int lo_pt = 0;
			int hi_pt = 0;
			double halfheightampl = 0.0;
			double fwtenthampl = 0.0;
			double leadermax;
			double testamp;
			double[] arr = new double[5+ 1];
			bool flatpeak;
			double maxheight;
			int rear_limit;
			int se;
			int maxpt;
			int peakpts;
			int j;
			int k;
			int l;
			int m;
			double slowslide = 0.0;
			int n;
			string msg;
			int tpts = 0;
			double scaled_sd = 0.0;
			double locallimit = 0.0;
			double minlim = 0.0;
			bool front_shared = false;
			bool rear_shared = false;

			// These per-peak fields start false; a valley is detected below when b_front_valley or
			// b_rear_valley is set while drop_front or drop_rear declines a point.
			b_front_valley = false;
			b_rear_valley = false;

			k = peakcount;
			if (peaklist[k].previouspk == 0)
			{
				// With no previous peak, the start is kept at least filter_width + 1, which leaves
				// room for the lookups up to half a filter width behind the start.
				if (lolim < filter_width + 1)
				{
					lolim = filter_width + 1;
				}
			}
			else
			{
				lolim = peaklist[peaklist[k].previouspk].latestloc;
				// The previous peak's end is already a valley, and this peak starts on that same
				// point, so the point is shared: it is taken as this peak's start, confirmed in
				// column 1, and removed from the search arrays.
				if (Valley_Points[lolim, 0] > 0)
				{
					if (lolim == peaklist[k].earliestloc)
					{
						// EIC pt is already assigned as valley for previous peak
						b_front_valley = true;
						// merged is 2 for a valley at the front; a rear valley adds 1, so a peak
						// with valleys on both sides ends with 3.
						peaklist[k].merged = 2;
						peaklist[k].earliestht = Amp[lolim];
						peaklist[k].earliestloc = lolim;
						peaklist[k].totalpts += 1;
						peaklist[k].front_term = 'V';  // up to prev peak's latest loc is shared w/this peak
						Valley_Points[lolim, 1] = k;  //flagging loc as confirmed	
						ptrcpy[lolim] = 0;
						srtcpy[lolim] = 0;
						Zeroed_Out[lolim] = true;
						arr[0] = -1.0;
						front_shared = true;
					}
				}
			}

			if (!front_shared)
			{
				// Thresholds measured above the baseline bl: with bl = 100 and maxht = 2100, the
				// half height is 1100, fwtenthampl (1 %) is 120 and tenthofpctscaled (0.1 %) is
				// 102.
				halfheightampl = bl + 0.5 * (peaklist[k].maxht - bl);
				fwtenthampl = bl + 0.01 * (peaklist[k].maxht - bl);

				double tenthofpctscaled = bl + 0.001 * (peaklist[k].maxht - bl);
				if (sd > 0.0)
				{
					// Peak height above baseline in units of 100 sd; with height 2000 and sd = 10
					// this is 2. It stays 0 when sd is not positive.
					scaled_sd = (peaklist[k].maxht - bl) / (100.0 * sd);
				}

				if (b_QQQ_const_bl)
				{
					locallimit = tenthofpctscaled;
				}
				else
				{
					locallimit = fwtenthampl;
				}
				minlim = minamp + 1.0;
				if (lolim < peaklist[k].earliestloc)
				{
					SinkState = 2;
					// Walks backward one point at a time. Each accepted point moves earliestloc
					// back and adds one to totalpts; the walk ends at lolim or at the first point
					// that drop_front rejects.
					for (j = peaklist[k].earliestloc; j >= lolim; j += -1)
					{
						arr[0] = 0;
						if (drop_front(ref j, ref k))
						{
							arr[0] = 1.0;
							peaklist[k].totalpts += 1;
							peaklist[k].earliestht = Amp[j];
							peaklist[k].earliestloc = j;
							// beforeh2 records the distance from the apex to the first point at or
							// below half height, which gives the leading half-width in points.
							if ((peaklist[k].beforeh2 == 0) & (Amp[j] <= halfheightampl))
							{
								peaklist[k].beforeh2 = peaklist[k].maxloc - j;
							}
						}
						else if (b_front_valley)
						{
							peaklist[k].totalpts += 1;
							peaklist[k].earliestht = Amp[j];
							peaklist[k].earliestloc = j;
							peaklist[k].merged = 2;
							peaklist[k].front_term = 'V';
							// The first peak to reach a valley point writes column 0 and counts a
							// new valley; a second peak writes column 1 and zeroes the point, so
							// it leaves the search only after both sides have claimed it.
							if (Valley_Points[j, 0] == 0)
							{
								Valley_Points[j, 0] = k;
								valley_count += 1;
							}
							else if (Valley_Points[j, 0] > 0)
							{
								Valley_Points[j, 1] = k;
								ptrcpy[j] = 0;
								srtcpy[j] = 0;
								Zeroed_Out[j] = true;
							}
							arr[0] = -1.0;
							break;
						}
						else if ((Amp[j] < peaklist[k].baseline_estimate + 1.0) || (Amp[j + 1] - Amp[j] > sd))
						{
							peaklist[k].totalpts += 1;
							peaklist[k].earliestht = Amp[j];
							peaklist[k].earliestloc = j;
							peaklist[k].front_term = 'P';
							arr[0] = -1.0;
							break;
						}
						else
						{
							peaklist[k].front_term = 'B';
							arr[0] = -1.0;
							break;
						}
					}
				}
			}

			if (!b_front_valley)
			{
				// Check for higher point than initial; favor higher that's closer to center
				se = peaklist[k].earliestloc;
				testamp = peaklist[k].earliestht;
				maxpt = se;
				maxheight = testamp;
				// Looks up to half a filter width on both sides of the start for a lower point.
				// With integer filter_width, Math.Round rounds halves to even, so a width of 5
				// looks 2 points each way and a width of 7 looks 4. Ties keep the point nearest
				// se.
				for (j = 1; j <= Convert.ToInt32(Math.Round(Convert.ToDouble(filter_width / 2.0))); j++)
				{
					if (se + j < peaklist[k].maxloc && Amp[se + j] < maxheight)
					{
						maxheight = Amp[se + j];
						maxpt = se + j;
					}
					if (peaklist[k].previouspk == 0 && Amp[se - j] < maxheight)
					{
						maxheight = Amp[se - j];
						maxpt = se - j;
					}
					else if (peaklist[k].previouspk > 0 & peaklist[peaklist[k].previouspk].latestloc <= se - j && Amp[se - j] < maxheight)
					{
						maxheight = Amp[se - j];
						maxpt = se - j;
					}
				}
				// totalpts follows the move: shifting the start back by 2 points adds 2, and
				// shifting it forward removes them.
				if (maxpt != se)
				{
					peaklist[k].earliestht = Amp[maxpt];
					peaklist[k].earliestloc = maxpt;
					if (maxpt < se)
					{
						peaklist[k].totalpts += se - maxpt;
					}
					else
					{
						peaklist[k].totalpts -= maxpt - se;
					}
				}
			}

			// peakpts is the number of points from the start to the apex, counting from the scan
			// so far, and it scales the rear search below.
			peakpts = peaklist[k].totalpts - 1;
			leadermax = peaklist[k].earliestht;

			if (peaklist[k].nextpk == 0)
			{
				// With no next peak, the end is kept far enough from maxCount for the forward
				// slowslide lookups of up to filter_width / 2 points.
				if (hilim > maxCount - filter_width - 1)
				{
					hilim = maxCount - filter_width - 1;
				}
			}
			else
			{
				hilim = peaklist[peaklist[k].nextpk].earliestloc;
				if (Valley_Points[hilim, 0] > 0)
				{
					// This is the mirror of the shared front valley: the next peak's start is
					// already a valley and is also this peak's end.
					if (hilim == peaklist[k].latestloc)
					{
						// EIC pt is already assigned as valley for next peak
						b_rear_valley = true;
						peaklist[k].latestht = Amp[hilim];
						peaklist[k].latestloc = hilim;
						peaklist[k].merged += 1;
						peaklist[k].rear_term = 'V'; // up to next peak's earliest loc is shared w/this peak
						Valley_Points[hilim, 1] = k;  // flag
						ptrcpy[hilim] = 0;
						srtcpy[hilim] = 0;
						Zeroed_Out[hilim] = true;
						arr[0] = -1.0;
						rear_shared = true;
					}
				}
			}

			if (!rear_shared)
			{
				// rear_limit is the larger of the front length and filter_width; past maxloc +
				// rear_limit the tail is treated as long and extra stop tests apply.
				if (peakpts > filter_width)
				{
					rear_limit = peakpts;
				}
				else
				{
					rear_limit = filter_width;
				}

				if (hilim > peaklist[k].latestloc)
				{
					SinkState = 3;
					j = 0;
					flatpeak = false;
					for (l = peaklist[k].latestloc; l <= hilim; l++)
					{
						if (!flatpeak & l - peaklist[k].maxloc > rear_limit)
						{
							flatpeak = true;
							j = 1;
							if (minlim < leadermax)
							{
								if (leadermax <= 4.0 * sd + bl)
								{
									minlim = leadermax;
								}
								else
								{
									minlim = 4.0 * sd + bl;
								}
							}
							else if (minlim < sd & scaled_sd > 0.1)
							{
								minlim = sd * scaled_sd;
							}
							else
							{
								minlim = sd;
							}
						}
						if (j > 0)
						{
							slowslide = 0;
							// slowslide is the mean forward-minus-backward difference around l;
							// with filter_width 5 it is (A[l+1] - A[l-1] + A[l+2] - A[l-2]) / 5,
							// so it is positive where the signal is rising again.
							for (m = 1; m <= filter_width / 2; m++)
							{
								slowslide = slowslide + Amp[l + m] - Amp[l - m];
							}
							slowslide = slowslide / filter_width;
							// j counts how many multiples of peakpts the tail has run past the
							// apex. It moves to the next stage each time l - maxloc exceeds (j +
							// 1) * peakpts.
							if (l - peaklist[k].maxloc > (j + 1) * peakpts)
							{
								j += 1;
								if (j == 2 & minlim < fwtenthampl / 2.0)
								{
									minlim = fwtenthampl / 2.0;
								}
							}
						}
						arr[0] = 0;
						if (drop_rear(ref l, ref k))
						{
							arr[0] = 1.0;
							// In the long-tail stage an accepted point still ends the peak when it
							// is below locallimit or the signal turns upward. The point is kept
							// only if it is still lower than the one before it, and a rise counts
							// as a merge.
							if (j >= 1 & (Amp[l] < locallimit | slowslide > sd))
							{
								if (Amp[l] < Amp[l - 1])
								{
									peaklist[k].totalpts += 1;
									peaklist[k].latestht = Amp[l];
									peaklist[k].latestloc = l;
								}
								if (slowslide > sd)
								{
									peaklist[k].merged += 1;
								}
								break;
							}
							else
							{
								peaklist[k].totalpts += 1;
								peaklist[k].latestht = Amp[l];
								peaklist[k].latestloc = l;
								if ((peaklist[k].afterh2 == 0) & (Amp[l] <= halfheightampl))
								{
									peaklist[k].afterh2 = l - peaklist[k].maxloc;
								}
							}
						}
						else
						{
							// When drop_rear rejects a point, the peak ends there; the point is
							// kept only if it is a valley, and it is claimed the same way as at
							// the front.
							if (b_rear_valley)
							{
								peaklist[k].totalpts += 1;
								peaklist[k].latestht = Amp[l];
								peaklist[k].latestloc = l;
								peaklist[k].merged += 1;
								peaklist[k].rear_term = 'V';
								if (Valley_Points[l, 0] == 0)
								{
									Valley_Points[l, 0] = k;
									valley_count += 1;
								}
								else if (Valley_Points[l, 0] > 0)
								{
									Valley_Points[l, 1] = k;
									ptrcpy[l] = 0;
									srtcpy[l] = 0;
									Zeroed_Out[l] = true;
								}
							}
							arr[0] = -1.0;
							break;
						}
					}
				}
			}

			if (!b_rear_valley)
			{
				// Check for higher point than latest;
				se = peaklist[k].latestloc;
				testamp = peaklist[k].latestht;
				maxpt = se;
				maxheight = testamp;
				// Same lowest-point search as at the front, mirrored: points before the end must
				// stay after the apex, and points after it may not pass maxCount or the next
				// peak's start.
				for (j = 1; j <= Convert.ToInt32(Math.Round(Convert.ToDouble(filter_width / 2.0))); j++)
				{
					if (se - j > peaklist[k].maxloc && Amp[se - j] < maxheight)
					{
						maxheight = Amp[se - j];
						maxpt = se - j;
					}
					if (peaklist[k].nextpk == 0 && se + j < maxCount && Amp[se + j] < maxheight)
					{
						maxheight = Amp[se + j];
						maxpt = se + j;
					}
					else if (peaklist[k].nextpk > 0 && peaklist[peaklist[k].nextpk].earliestloc >= se + j && Amp[se + j] < maxheight)
					{
						maxheight = Amp[se + j];
						maxpt = se + j;
					}
				}
				if (maxpt != se)
				{
					peaklist[k].latestht = Amp[maxpt];
					peaklist[k].latestloc = maxpt;
					if (maxpt < se)
					{
						peaklist[k].totalpts -= se - maxpt;
					}
					else
					{
						peaklist[k].totalpts += maxpt - se;
					}
				}
			}
			// Calc time difference from true max:
			arr[1] = Amp[peaklist[k].maxloc];
			// Refines the apex time from the apex and its two neighbours. If a neighbour is
			// higher, the time of the higher neighbour is used; on a tie between the neighbours
			// the earlier one is used.
			arr[2] = Amp[peaklist[k].maxloc + 1];
			arr[3] = Amp[peaklist[k].maxloc - 1];
			if (arr[2] > arr[1] | arr[3] > arr[1])
			{
				if (arr[3] >= arr[2])
				{
					peaklist[k].retentiontime = RT[peaklist[k].maxloc - 1];
				}
				else
				{
					peaklist[k].retentiontime = RT[peaklist[k].maxloc + 1];
				}
			}
			else
			{
				flatpeak = false;
				// Puts the larger neighbour in arr[2]; flatpeak now means the larger neighbour is
				// on the left, so the offset is applied backward.
				if (arr[2] < arr[3])
				{
					arr[4] = arr[2];
					arr[2] = arr[3];
					arr[3] = arr[4];
					flatpeak = true;
				}
				if (arr[1] > arr[2] & arr[2] >= arr[3])
				{
					// This is the vertex of the parabola through the three points. With apex 10,
					// larger neighbour 8 and smaller 4, the offset is deltaT * 4 / (2 * 8) = 0.25
					// * deltaT, and rt_offset is 0.25 samples.
					arr[4] = deltaT * (arr[2] - arr[3]) / (2.0 * (2.0 * arr[1] - arr[2] - arr[3]));
					if (flatpeak)
					{
						peaklist[k].rt_offset = -arr[4] / deltaT;
						peaklist[k].retentiontime = RT[peaklist[k].maxloc] - arr[4];
					}
					else
					{
						peaklist[k].rt_offset = arr[4] / deltaT;
						peaklist[k].retentiontime = RT[peaklist[k].maxloc] + arr[4];
					}
				}
				else if (arr[1] == arr[2] & arr[1] > arr[3])
				{
					if (flatpeak)
					{
						peaklist[k].rt_offset = -0.5;
						peaklist[k].retentiontime = RT[peaklist[k].maxloc] - deltaT / 2.0;
					}
					else
					{
						peaklist[k].rt_offset = 0.5;
						peaklist[k].retentiontime = RT[peaklist[k].maxloc] + deltaT / 2.0;
					}
				}
				else if (arr[1] == arr[3])
				{
					peaklist[k].retentiontime = RT[peaklist[k].maxloc];
				}
			}
			peaklist[k].startingtime = RT[peaklist[k].earliestloc];
			peaklist[k].endingtime = RT[peaklist[k].latestloc];

			i = k;
			// Cleavage receives the peak index in i and fills lo_pt, hi_pt and tpts; the log line
			// below reports peak i as it stands after the call.
			Cleavage(ref Amp, ref RT, ref peaklist, ref lm_count, ref rm_count, ref i, ref deltaT, ref lo_pt, ref hi_pt, ref tpts, ref bl);

			//Zeroing out the arrays
			n = 0;

			lolim = lo_pt;

			// A valley endpoint is kept out of the zeroed range. It is flagged only when the
			// second peak claims it through Valley_Points, as above.
			if (peaklist[peakcount].front_term == 'V')
			{
				lolim += 1;
			}
			if (lolim < earliest_occupied)
			{
				earliest_occupied = lolim;
			}
			hilim = hi_pt;
			if (peaklist[peakcount].rear_term == 'V')
			{
				hilim = hilim - 1;
			}
			if (hilim > latest_occupied)
			{
				latest_occupied = hilim;
			}

			for (j = lolim; j <= hilim; j++)
			{
				// Mark as zerod out for transfer of points to next peak's arrays
				Zeroed_Out[j] = true;
			}
			// Scans the last evalpts + 1 slots of ptrcpy, which hold EIC indices, and clears every
			// slot that points into lolim..hilim. It stops after tpts - 1 clears; with tpts = 10
			// that is after 9.
			for (j = maxCount - evalpts; j <= maxCount; j++)
			{
				if (ptrcpy[j] >= lolim & ptrcpy[j] <= hilim)
				{
					srtcpy[j] = 0;  // zero'd out compeletely for future use
					ptrcpy[j] = 0;
					n += 1;
					if (n > tpts - 2)
					{
						SinkState = 0;
						break;
					}
				}
			}
			SinkState = 0;
			//Compute 1/10% Limit
			if (peakcount == 1)
			{
				// For the first peak only: the baseline at bl_at plus 0.1 % of the height above
				// it. A baseline of 100 and maxht of 10100 give 110.
				point1pct_limit = computed_BL[bl_at] + (peaklist[k].maxht - computed_BL[bl_at]) / 1000.0;
			}
			msg = "peak#: " + Convert.ToString(i) + " maxloc: " + Convert.ToString(peaklist[i].maxloc) + " RT sec: " + Strings.Format(peaklist[i].retentiontime, "0.000") + " RT min: " + Strings.Format(peaklist[i].retentiontime / 60.0, "0.000") + " maxht: " + Convert.ToString(Convert.ToInt32(Math.Round(peaklist[i].maxht))) + " starting: " + Convert.ToString(peaklist[i].earliestloc) + " ending: " + Convert.ToString(peaklist[i].latestloc);
			DebugWrite(1, msg);
		}
		/// <summary>
		/// Variant that bounds the peak with local slope, DMF and spike tests in place of
		/// drop_front/drop_rear. It does not record valleys, and it can mark the peak spiky, which
		/// skips CleavageDVZ.
		/// </summary>
		private void SinkDVZ(ref int SinkState, ref double[] Amp, ref double[] RT, ref MsMsIntPeak[] peaklist, ref int lm_count, ref int rm_count, ref int latest_occupied, ref int earliest_occupied, ref int evalpts, ref double deltaT, ref int analysis_pass)
		{
			bool b_spiky = false;
			int tpts = 0;
			int lo_pt = 0;
			int hi_pt = 0;

			int k;
			double halfheightampl;
			double fwtenthampl;
			double scaled_sd = 0.0;
			double leadermax;
			int peakpts;
			int j = 0;
			int l;
			int flatpeak;
			double[] arr = new double[5 + 1];
			double minlim;
			double slowslide = 0.0;
			double barelyoff;
			bool fD3;

			k = peakcount;
			if (peaklist[k].previouspk == 0)
			{
				// With no neighbour on a side, the window runs from 3 to maxCount - 3, which keeps
				// l + 2 and j - 1 inside 0..maxCount - 1.
				lolim = 3;
			}
			else
			{
				lolim = peaklist[peaklist[k].previouspk].latestloc;
			}
			halfheightampl = bl + 0.5 * (peaklist[k].maxht - bl);
			fwtenthampl = bl + 0.01 * (peaklist[k].maxht - bl);
			if (sd > 0.0)
			{
				scaled_sd = (peaklist[k].maxht - bl) / (100.0 * sd);
			}
			// barelyoff is the multiple of sd that a dip must exceed to be crossed: 4 normally, 3
			// when scaled_sd < 0.5 and 2 when it is < 0.25. A height of 2000 over sd = 100 gives
			// scaled_sd 0.2 and so 2.
			barelyoff = 4.0;
			if (scaled_sd > 0.0)
			{
				if (scaled_sd < 0.25)
				{
					barelyoff = 2.0;
				}
				else if (scaled_sd < 0.5)
				{
					barelyoff = 3.0;
				}
			}
			// minlim is the smaller of 1.0 and sd / 4 + bl; with sd = 2 and bl = 0.3 it is 0.8.
			if (sd / 4.0 + bl > 1.0)
			{
				minlim = 1.0;
			}
			else
			{
				minlim = sd / 4.0 + bl;
			}
			if (lolim < peaklist[k].earliestloc)
			{
				SinkState = 2;
				for (j = peaklist[k].earliestloc; j >= lolim; j += -1)
				{
					// A point is accepted while it is above minlim and either falls steadily going
					// backward (left neighbour below it, right neighbour above it, strictly so end
					// to end) or has DMF above sd.
					if (Amp[j] > minlim & ((Amp[j] <= Amp[j + 1] & Amp[j - 1] <= Amp[j] & Amp[j - 1] < Amp[j + 1]) | DMF(ref j) > sd))
					{
						peaklist[k].totalpts += 1;
						peaklist[k].earliestht = Amp[j];
						peaklist[k].earliestloc = j;
						if ((peaklist[k].beforeh2 == 0) & (Amp[j] <= halfheightampl))
						{
							peaklist[k].beforeh2 = peaklist[k].maxloc - j;
						}
					}
					else if (DMF(ref j) > 5.0 * sd & peaklist[k].beforeh2 > 0 & peaklist[k].maxloc - j <= filter_width & Amp[j + 1] > 2.5 * sd & Amp[j - 1] > 2.5 * sd)
					{
						peaklist[k].totalpts += 1;
						peaklist[k].earliestht = Amp[j];
						peaklist[k].earliestloc = j;
						b_spiky = true;
						if ((peaklist[k].beforeh2 == 0) & (Amp[j] <= halfheightampl))
						{
							peaklist[k].beforeh2 = peaklist[k].maxloc - j;
						}
					}
					else
					{
						if (Amp[j] >= bl & Amp[j] < Amp[j + 1])
						{
							peaklist[k].totalpts += 1;
							peaklist[k].earliestht = Amp[j];
							peaklist[k].earliestloc = j;
						}
						// Otherwise the point is kept if it is at or above bl and below the next
						// point. The walk continues past it only when it is a dip between two
						// higher points whose three-point mean exceeds barelyoff * sd, on a peak
						// with scaled_sd < 1.
						if (DMF(ref j) > 4.0 * sd & (Amp[j - 1] + Amp[j] + Amp[j + 1]) / 3.0 > barelyoff * sd & Amp[j - 1] > Amp[j] & Amp[j + 1] > Amp[j] & scaled_sd < 1.0)
						{
							if (peaklist[k].earliestloc > j)
							{
								peaklist[k].totalpts += 1;
								peaklist[k].earliestht = Amp[j];
								peaklist[k].earliestloc = j;
							}
							b_spiky = true;
						}
						else
						{
							break;
						}
					}
				}
			}
			// The backward walk reached lolim, so the peak runs into its neighbour and counts as
			// merged at the front. j > 4 excludes a walk that ran to the data start at 3 (j ends
			// at 2), and j stays 0 when no walk was made.
			if (j <= lolim & j > 4)
			{
				peaklist[k].merged += 2;
			}

			peakpts = peaklist[k].totalpts - 1;
			leadermax = peaklist[k].earliestht;

			if (peaklist[k].nextpk == 0)
			{
				hilim = maxCount - 3;
			}
			else
			{
				hilim = peaklist[peaklist[k].nextpk].earliestloc;
			}
			if (hilim > peaklist[k].latestloc)
			{
				SinkState = 3;
				flatpeak = 0;
				fD3 = false;
				for (l = peaklist[k].latestloc; l <= hilim; l++)
				{
					// Once the tail is longer than the front, and only for a peak that is not
					// spiky, minlim is raised toward leadermax but capped at 4 sd + bl. Failing
					// that, it becomes sd * scaled_sd or sd.
					if (!b_spiky & !fD3 & l - peaklist[k].maxloc > peakpts)
					{
						fD3 = true;
						flatpeak = 1;
						if (minlim < leadermax)
						{
							if (leadermax <= 4.0 * sd + bl)
							{
								minlim = leadermax;
							}
							else
							{
								minlim = 4.0 * sd + bl;
							}
						}
						else if (minlim < sd & scaled_sd > 0.1)
						{
							minlim = sd * scaled_sd;
						}
						else
						{
							minlim = sd;
						}
					}

					// After 2 * peakpts more points past the apex, minlim is raised to at least
					// half of fwtenthampl.
					if (flatpeak > 0 & !b_spiky & l - peaklist[k].maxloc > (flatpeak + 1) * peakpts)
					{
						flatpeak = flatpeak + 1;
						if (flatpeak == 2 & minlim < fwtenthampl / 2.0)
						{
							minlim = fwtenthampl / 2.0;
						}
					}
					if (flatpeak > 0 & !b_spiky)
					{
						// Two points ahead minus two points behind; a positive value above sd
						// means the signal is climbing into another peak.
						slowslide = (Amp[l + 2] + Amp[l + 1] - Amp[l - 1] - Amp[l - 2]);
					}

					// This mirrors the front test: the point is above minlim and falls steadily
					// going forward, or DMF is above sd.
					if (Amp[l] > minlim & ((Amp[l] >= Amp[l + 1] & Amp[l - 1] >= Amp[l] & Amp[l - 1] > Amp[l + 1]) | DMF(ref l) > sd))
					{
						if (flatpeak >= 1 & (Amp[l] < fwtenthampl | slowslide > sd))
						{
							if (Amp[l] < Amp[l - 1])
							{
								peaklist[k].totalpts += 1;
								peaklist[k].latestht = Amp[l];
								peaklist[k].latestloc = l;
							}
							if (slowslide > sd)
							{
								peaklist[k].merged = peaklist[k].merged + 1;
							}
							break;
						}
						else
						{
							peaklist[k].totalpts += 1;
							peaklist[k].latestht = Amp[l];
							peaklist[k].latestloc = l;
							if ((peaklist[k].afterh2 == 0) & (Amp[l] <= halfheightampl))
							{
								peaklist[k].afterh2 = l - peaklist[k].maxloc;
							}
						}
					}
					else if (DMF(ref l) > 5.0 * sd & peaklist[k].afterh2 > 0 & l - peaklist[k].maxloc <= filter_width & Amp[l + 1] > 2.5 * sd & Amp[l - 1] > 2.5 * sd)
					{
						peaklist[k].totalpts += 1;
						peaklist[k].latestht = Amp[l];
						peaklist[k].latestloc = l;
						if ((peaklist[k].afterh2 == 0) & (Amp[l] <= halfheightampl))
						{
							peaklist[k].afterh2 = l - peaklist[k].maxloc;
						}
					}
					else if (Amp[l] <= minlim & (fD3 | b_spiky))
					{
						if (Amp[l - 1] >= Amp[l] & Amp[l] >= bl)
						{
							peaklist[k].totalpts += 1;
							peaklist[k].latestht = Amp[l];
							peaklist[k].latestloc = l;
						}
						if (DMF(ref l) > 4.0 * sd & (Amp[l - 1] + Amp[l] + Amp[l + 1]) / 3.0 > barelyoff * sd & Amp[l - 1] > Amp[l] & Amp[l + 1] > Amp[l] & scaled_sd < 1.0)
						{
							if (peaklist[k].latestloc < l)
							{
								peaklist[k].totalpts += 1;
								peaklist[k].latestht = Amp[l];
								peaklist[k].latestloc = l;
							}
							if (!b_spiky)
							{
								b_spiky = true;
							}
						}
						else
						{
							break;
						}
					}
					else if (DMF(ref l) > 4.0 * sd & (Amp[l - 1] + Amp[l] + Amp[l + 1]) / 3.0 > 2.0 * sd & Amp[l - 1] > Amp[l] & Amp[l + 1] > Amp[l] & scaled_sd < 1.0)
					{
						if (peaklist[k].latestloc < l)
						{
							peaklist[k].totalpts += 1;
							peaklist[k].latestht = Amp[l];
							peaklist[k].latestloc = l;
						}
						if (!b_spiky)
						{
							b_spiky = true;
						}
					}
					else
					{
						break;
					}
				}
			}
			if (b_spiky)
			{
				peaklist[k].spiky = true;
			}

			arr[1] = Amp[peaklist[k].maxloc];
			arr[2] = Amp[peaklist[k].maxloc + 1];
			arr[3] = Amp[peaklist[k].maxloc - 1];
			// Same three-point apex refinement as in SinkBaseQqQ.
			if (arr[2] > arr[1] | arr[3] > arr[1])
			{
				if (arr[3] >= arr[2])
				{
					peaklist[k].retentiontime = RT[peaklist[k].maxloc - 1];
				}
				else
				{
					peaklist[k].retentiontime = RT[peaklist[k].maxloc + 1];
				}
			}
			else
			{
				fD3 = false;
				if (arr[2] < arr[3])
				{
					arr[4] = arr[2];
					arr[2] = arr[3];
					arr[3] = arr[4];
					fD3 = true;
				}
				if (arr[1] > arr[2] & arr[2] >= arr[3])
				{
					arr[4] = deltaT * (arr[2] - arr[3]) / (2.0 * (2.0 * arr[1] - arr[2] - arr[3]));
					if (fD3)
					{
						peaklist[k].rt_offset = -arr[4] / deltaT;
						peaklist[k].retentiontime = RT[peaklist[k].maxloc] - arr[4];
					}
					else
					{
						peaklist[k].rt_offset = arr[4] / deltaT;
						peaklist[k].retentiontime = RT[peaklist[k].maxloc] + arr[4];
					}
				}
				else if (arr[1] == arr[2] & arr[1] > arr[3])
				{
					if (fD3)
					{
						peaklist[k].rt_offset = -0.5;
						peaklist[k].retentiontime = RT[peaklist[k].maxloc] - deltaT / 2.0;
					}
					else
					{
						peaklist[k].rt_offset = 0.5;
						peaklist[k].retentiontime = RT[peaklist[k].maxloc] + deltaT / 2.0;
					}
				}
				else if (arr[1] == arr[3])
				{
					peaklist[k].retentiontime = RT[peaklist[k].maxloc];
				}
			}
			peaklist[k].startingtime = RT[peaklist[k].earliestloc];
			peaklist[k].endingtime = RT[peaklist[k].latestloc];
			k = peakcount;
			// A spiky peak skips CleavageDVZ; its own start, end and point count define the range
			// that is cleared.
			if (b_spiky)
			{
				tpts = peaklist[peakcount].totalpts;
				lo_pt = peaklist[peakcount].earliestloc;
				hi_pt = peaklist[peakcount].latestloc;
			}
			else
			{
				if (peakcount == 1)
				{
					// For the first peak, point1test is 0.1 % of maxht with a floor of 1.0, so a
					// maxht of 500 gives 1.0.
					point1test = peaklist[1].maxht / 1000.0;
					if (point1test < 1.0)
					{
						point1test = 1.0;
					}
				}
				CleavageDVZ(ref Amp, ref RT, ref peaklist, ref lm_count, ref rm_count, ref k, ref deltaT, ref lo_pt, ref hi_pt, ref tpts, ref bl);
			}

			//Zeroing out the arrays
			k = 0;

			lolim = lo_pt;
			if (lolim < earliest_occupied)
			{
				earliest_occupied = lolim;
			}
			hilim = hi_pt;
			if (hilim > latest_occupied)
			{
				latest_occupied = hilim;
			}
			for (int j2 = lolim; j2 <= hilim; j2++)
			{
				Zeroed_Out[j2] = true;
			}
			// Same clearing as in SinkBaseQqQ, but here the range includes both endpoints because
			// no valleys are tracked.
			for (int j2 = maxCount - evalpts; j2 <= maxCount; j2++)
			{
				if (ptrcpy[j2] >= lolim & ptrcpy[j2] <= hilim)
				{
					srtcpy[j2] = 0;  // zero'd out compeletely for future use
					ptrcpy[j2] = 0;
					k += 1;
					if (k > tpts - 2)
					{
						SinkState = 0;
						break;
					}
				}
			}
			SinkState = 0;
		}
	}
}

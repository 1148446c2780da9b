/*
 * Grades each peak found in one pass of a multi-pass peak search, choosing kept, inspect or
 * discarded from its height, area, width, symmetry and merge flags, and packing those flags into a
 * bit mask on the peak. It then decides whether another pass is needed by widening or narrowing
 * the shared filter_width and setting next_pass, and records the pass's totals and a snapshot of
 * its peaks. From the second pass on, it compares all passes so far, picks the best one, and
 * reloads its peaks, spikes and baseline into the shared fields. When no further pass is set, it
 * fills the caller's summary and, with debugging on, prints a per-peak report.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;

namespace Agilent.MassSpectrometry.DataAnalysis {
public partial class MsMsIntQqQuantitation
{
	private void EvaluateDVZ(ref double bl, ref int spikecount, ref double baseline_only_sd, ref int analysis_pass, ref double[] totals, ref bool next_pass, ref int bl_seg_length, ref double deltaT, ref MsMsIntSummary Q3summary, ref bool b_stop_me_now)
	{
		double keptWidthBase = 0.0;
		double inspectWidthBase = 0.0;
		double mergeHeight = 0.0;
		double intercept = 0.0;
		double slope = 0.0;
		double rSquared = 0.0;
		double fitSd = 0.0;
		double keptArea = 0.0;
		double keptHeight = 0.0;
		double keptF2B = 0.0;
		double keptHalfWidth = 0.0;
		int keptHalfWidthCount = 0;
		double inspectArea = 0.0;
		double inspectHeight = 0.0;
		double inspectF2B = 0.0;
		double discardedArea = 0.0;
		double discardedHeight = 0.0;
		double discardedF2B = 0.0;
		double discardedPoints = 0.0;
		int mergedCount = 0;
		int fewestProblemsPass = 0;
		int mostKeptAreaPass = 0;
		int mostKeptPass = 0;
		int mostSuspectPass = 0;
		int widestFilterPass = 0;
		bool spikyOrSoiled = false;
		int peakIndex = 0;
		int index;
		int counter = 0;
		// keptCount starts at the full peak count and is only reduced when some peaks are
		// discarded or inspected, so a pass with no flagged peaks keeps all of them.
		int keptCount = peakcount;
		int discardedCount = 0;
		int inspectCount = 0;
		string text;
		// Cleared first so that every path that does not explicitly ask for another pass ends the
		// search.
		next_pass = false;
		if (b_stop_me_now)
		{
			// A stop request reports zero kept peaks and grades nothing, but still reaches pass
			// selection and the summary below.
			keptCount = 0;
		}
		else
		{
			if (peakcount == 0)
			{
				text = "\r\n NO peaks detected to evaluate";
			}
			else
			{
				if (gotdebug)
				{
					DebugWrite(1, "\r\n Evaluate ALL " + Conversions.ToString(peakcount) + " Peak Events for PASS " + Conversions.ToString(analysis_pass) + "\r\n");
					DebugWrite(1, " Average AREA: " + Strings.Format(totals[0] / peakcount, "0.00") + "\r\n Average Height: " + Strings.Format(totals[3] / peakcount, "0") + "\r\n Average width@base: " + Strings.Format(totals[1] / peakcount, "0.0") + "\r\n Average F2B: " + Strings.Format(totals[4] / peakcount, "0.00"));
					DebugWrite(1, "\r\n Possible DISCARDED Peak Events \r\n");
				}
				// Peaks are visited through RTptr, which holds 1-based peaklist indexes in the
				// order that table gives. Every test below is made on the peak at that index.
				for (index = 1; index <= peakcount; index++)
				{
					peakIndex = RTptr[index];
					bool heightOk = true;
					bool heightTooLow = false;
					bool areaOk = true;
					bool areaNegative = false;
					bool widthOk = true;
					bool widthTooLow = false;
					bool mergeOk = true;
					bool symmetryOk = true;
					bool symmetryExtreme = false;
					bool mergeContaminated = false;
					bool eliminated = false;
					int qualityBits = 0;
					double peakHeight = peaklist[peakIndex].correctedht;
					// merged is 1 when the later neighbour overlaps, 2 when the earlier one does,
					// and 3 when both do. mergedCount counts any non-zero value.
					if (peaklist[peakIndex].merged > 0)
					{
						mergedCount = checked(mergedCount + 1);
					}
					if (peaklist[peakIndex].merged == 0)
					{
						mergeHeight = 0.0;
					}
					else if (peaklist[peakIndex].merged == 1)
					{
						mergeHeight = peaklist[peakIndex].latestht - bl;
					}
					else if (peaklist[peakIndex].merged == 2)
					{
						mergeHeight = peaklist[peakIndex].earliestht - bl;
					}
					else if (peaklist[peakIndex].merged == 3)
					{
						// For both neighbours the two edge heights are summed with the baseline
						// removed from each. For example, latestht 60, earliestht 40 and bl 10
						// give 60 - 20 + 40 = 80.
						mergeHeight = peaklist[peakIndex].latestht - (2.0 * bl) + peaklist[peakIndex].earliestht;
					}
					if (mergeHeight > 0.0)
					{
						// Expresses the merge height as a percentage of the corrected peak height.
						// With mergeHeight 50 and height 200 this gives 25, which later trips the
						// 15 percent inspect limit but not the 50 percent contamination limit. A
						// peak with no overlap keeps whatever mergehtpct it already had.
						peaklist[peakIndex].mergehtpct = (mergeHeight * 100.0) / peakHeight;
					}
					// Two height bands in units of the baseline-only standard deviation. With sd
					// 10, a height of 35 (below 40) is only inspected, while 15 (below 20) also
					// eliminates the peak.
					if (peakHeight < 4.0 * baseline_only_sd)
					{
						heightOk = false;
					}
					if (peakHeight < 2.0 * baseline_only_sd)
					{
						eliminated = true;
						heightTooLow = true;
					}
					// Compares positive area with negative area. Below 4:1 the area is inspected.
					// Below 2:1 the peak is eliminated, and when negative area is at least the
					// positive area it is reported as negative.
					if (peaklist[peakIndex].posarea < 4.0 * peaklist[peakIndex].negarea)
					{
						areaOk = false;
					}
					if (peaklist[peakIndex].posarea < 2.0 * peaklist[peakIndex].negarea)
					{
						eliminated = true;
						if (peaklist[peakIndex].negarea >= peaklist[peakIndex].posarea)
						{
							areaNegative = true;
						}
					}
					// Width is measured in samples against the smoothing filter. With filter_width
					// 6, a peak under 12 points is eliminated, and one under 15 points is
					// inspected by the tests below.
					if (peaklist[peakIndex].totalpts < checked(2 * filter_width))
					{
						widthOk = false;
						widthTooLow = true;
						eliminated = true;
					}
					// The net area must reach avg_delta times points times baseline sd. For
					// example, 20 points, sd 5 and avg_delta 0.1 need a net area of at least 10.
					if (peaklist[peakIndex].posarea - peaklist[peakIndex].negarea < avg_delta * (peaklist[peakIndex].totalpts * baseline_only_sd))
					{
						areaOk = false;
					}
					if (checked(peaklist[peakIndex].beforeh2 < filter_width - 1 || peaklist[peakIndex].afterh2 < filter_width - 1) && peaklist[peakIndex].totalpts < 2.5 * filter_width)
					{
						widthOk = false;
					}
					if (peaklist[peakIndex].totalpts < 2.5 * filter_width)
					{
						widthOk = false;
					}
					// The front-to-back area ratio is taken only when the back area is non-zero,
					// so a zero back area skips both symmetry tests. A ratio of 12 (or 0.08) is
					// inspected. A ratio of 25 (or 0.04) is also marked extreme.
					if (peaklist[peakIndex].backarea != 0.0)
					{
						if (Math.Abs(peaklist[peakIndex].frontarea / peaklist[peakIndex].backarea) > 10.0 || Math.Abs(peaklist[peakIndex].frontarea / peaklist[peakIndex].backarea) < 0.1)
						{
							symmetryOk = false;
						}
						if (Math.Abs(peaklist[peakIndex].frontarea / peaklist[peakIndex].backarea) > 20.0 || Math.Abs(peaklist[peakIndex].frontarea / peaklist[peakIndex].backarea) < 0.05)
						{
							symmetryExtreme = true;
						}
					}
					// Above 50 percent the overlap eliminates the peak as contaminated. Between 15
					// and 50 percent it is only inspected.
					if (peaklist[peakIndex].mergehtpct > 50.0)
					{
						mergeOk = false;
						mergeContaminated = true;
						eliminated = true;
					}
					else if (peaklist[peakIndex].mergehtpct > 15.0)
					{
						mergeOk = false;
					}
					// A peak that is both spiky and soiled is marked contaminated without setting
					// eliminated. The 1056 added below still lifts its bits above 1024.
					if (peaklist[peakIndex].spiky && peaklist[peakIndex].soiled)
					{
						mergeOk = false;
						mergeContaminated = true;
					}
					text = " Peak " + Conversions.ToString(peakIndex) + " RT: " + Strings.Format(peaklist[peakIndex].retentiontime, "0.000") + " maxloc: " + Conversions.ToString(peaklist[peakIndex].maxloc) + "  : ";
					// The bit weights are: 1 for height, 2 for area, 4 for width, 8 for symmetry,
					// 16 for merge, 64 for spiky, 512 for thresholded data and 1024 for
					// eliminated. Contamination adds 1056, which is 1024 plus 32.
					if (eliminated)
					{
						discardedCount = checked(discardedCount + 1);
						qualityBits = checked(qualityBits + 1024);
						text += " peak ELIMINATED ";
					}
					if (!heightOk)
					{
						qualityBits = checked(qualityBits + 1);
						text = (heightTooLow ? (text + " height < 2*sd  ") : (text + " height inspect  "));
					}
					if (!areaOk)
					{
						qualityBits = checked(qualityBits + 2);
						text = (areaNegative ? (text + " area negative  ") : (text + " area inspect  "));
					}
					if (!widthOk)
					{
						qualityBits = checked(qualityBits + 4);
						text = (widthTooLow ? (text + " width@base too low  ") : (text + " width@base inspect  "));
					}
					if (!symmetryOk)
					{
						qualityBits = checked(qualityBits + 8);
						text = (symmetryExtreme ? (text + " symmetry extreme  ") : (text + " symmetry inspect  "));
					}
					if (!mergeOk && !mergeContaminated)
					{
						qualityBits = checked(qualityBits + 16);
						text = text + " significant merge[s]: " + Strings.Format(peaklist[peakIndex].mergehtpct, "0.0") + "  % of peakheight";
					}
					else if (!mergeOk && mergeContaminated)
					{
						qualityBits = checked(qualityBits + 1056);
						text = text + " peak is CONTAMINATED by merge[s]: " + Strings.Format(peaklist[peakIndex].mergehtpct, "0.0") + "  % of peakheight";
					}
					// When the data is thresholded, every peak gets bit 512, so no peak of such a
					// pass can be graded kept.
					if (b_thresh_data)
					{
						qualityBits = checked(qualityBits + 512);
						text += " thresholded data ";
					}
					if (peaklist[peakIndex].spiky)
					{
						spikyOrSoiled = true;
						qualityBits = checked(qualityBits + 64);
						text += "peak is spiky type ";
					}
					if (peaklist[peakIndex].soiled)
					{
						spikyOrSoiled = true;
					}
					// The mask is stored only when it is non-zero, so a zero mask marks a kept
					// peak. Values 1 to 1022 become inspect and values above 1024 become
					// discarded. A mask of exactly 1023 or 1024 matches neither branch, so that
					// peak's judgement is left as it was.
					if (qualityBits != 0)
					{
						peaklist[peakIndex].qualitybits = qualityBits;
						if (qualityBits > 0 && qualityBits < 1023)
						{
							inspectCount = checked(inspectCount + 1);
							peaklist[peakIndex].judgement = MsMsIntJudgement.inspect;
						}
						else if (qualityBits > 1024)
						{
							peaklist[peakIndex].judgement = MsMsIntJudgement.discarded;
						}
					}
					else
					{
						peaklist[peakIndex].judgement = MsMsIntJudgement.kept;
					}
					// Only lines longer than 40 characters are written, a length the bare peak
					// heading usually stays under.
					if (Strings.Len(text) > 40 && gotdebug)
					{
						DebugWrite(1, text);
					}
				}
				if (discardedCount > 0 || inspectCount > 0)
				{
					// Kept is whatever remains after the discarded and inspect counts are taken
					// out of the total.
					keptCount = checked(peakcount - discardedCount - inspectCount);
					if (gotdebug)
					{
						DebugWrite(1, "\r\n Single Peak Evaluation REJECTS: " + Conversions.ToString(discardedCount) + " Peak Events and has Concerns with " + Conversions.ToString(inspectCount) + " Questionable Peak Events");
					}
				}
				// A second walk adds up area, height, symmetry and width for each class, using the
				// stored masks to sort them: 0 is kept, 1 to 1023 is inspect, and 1024 or more is
				// discarded.
				if (keptCount > 0 || inspectCount > 0)
				{
					for (index = 1; index <= peakcount; index++)
					{
						peakIndex = RTptr[index];
						if (keptCount > 0 && peaklist[peakIndex].qualitybits == 0)
						{
							keptArea += peaklist[peakIndex].posarea;
							// The width at base is weighted by net area, and is later divided by
							// the summed positive area. For example, peaks of 10 and 20 points
							// with net areas 100 and 300 and equal positive areas give (1000 +
							// 6000) / 400 = 17.5.
							keptWidthBase += peaklist[peakIndex].totalpts * (peaklist[peakIndex].posarea - peaklist[peakIndex].negarea);
							keptHeight += peaklist[peakIndex].correctedht;
							// Only peaks with a positive interpolated half-height width count
							// toward the half-width average, so one with no such width does not
							// pull it toward zero.
							if (keptHalfWidth >= 0.0 && peaklist[peakIndex].interpolated_width_at_half_height > 0.0)
							{
								keptHalfWidth += peaklist[peakIndex].interpolated_width_at_half_height;
								keptHalfWidthCount = checked(keptHalfWidthCount + 1);
							}
							if (peaklist[peakIndex].backarea != 0.0)
							{
								keptF2B += Math.Abs(peaklist[peakIndex].frontarea / peaklist[peakIndex].backarea);
							}
						}
						if (inspectCount > 0 && peaklist[peakIndex].qualitybits < 1024 && peaklist[peakIndex].qualitybits > 0)
						{
							inspectArea += peaklist[peakIndex].posarea;
							inspectWidthBase += peaklist[peakIndex].totalpts * (peaklist[peakIndex].posarea - peaklist[peakIndex].negarea);
							inspectHeight += peaklist[peakIndex].correctedht;
							if (peaklist[peakIndex].backarea != 0.0)
							{
								inspectF2B += Math.Abs(peaklist[peakIndex].frontarea / peaklist[peakIndex].backarea);
							}
						}
						if (discardedCount > 0 && peaklist[peakIndex].qualitybits >= 1024)
						{
							discardedArea += peaklist[peakIndex].posarea;
							discardedPoints += peaklist[peakIndex].totalpts;
							discardedHeight += peaklist[peakIndex].correctedht;
							if (peaklist[peakIndex].backarea != 0.0)
							{
								discardedF2B += Math.Abs(peaklist[peakIndex].frontarea / peaklist[peakIndex].backarea);
							}
						}
					}
				}
				// Each division is guarded so that an empty class leaves its total at zero instead
				// of dividing by zero.
				if (keptArea > 0.0)
				{
					keptWidthBase /= keptArea;
				}
				if (inspectArea > 0.0)
				{
					inspectWidthBase /= inspectArea;
				}
				if (keptHalfWidthCount > 0)
				{
					keptHalfWidth /= keptHalfWidthCount;
				}
				if (gotdebug)
				{
					if (keptCount > 0)
					{
						DebugWrite(1, "\r\n Summarize  " + Conversions.ToString(keptCount) + " KEPT Peaks with no detected Faults\r\n");
						DebugWrite(1, " Average Kept AREA: " + Strings.Format(keptArea / keptCount, "0.00") + "\r\n Average Kept Height: " + Strings.Format(keptHeight / keptCount, "0") + "\r\n Weighted Kept width@base: " + Strings.Format(keptWidthBase, "0.0") + "\r\n Average Kept wid@0.5ht: " + Strings.Format(keptHalfWidth, "0.000") + "\r\n Average Kept F2B: " + Strings.Format(keptF2B / keptCount, "0.00"));
					}
					else if (keptCount == 0 && inspectCount == 0 && analysis_pass < 3)
					{
						text = "No peaks detected on PASS: " + Conversions.ToString(analysis_pass);
						DebugWrite(1, text);
					}
					if (inspectCount > 0)
					{
						DebugWrite(1, "\r\n Summarize  " + Conversions.ToString(inspectCount) + " inspect Peaks\r\n");
						DebugWrite(1, " Average inspect AREA: " + Strings.Format(inspectArea / inspectCount, "0.00") + "\r\n Average inspect Height: " + Strings.Format(inspectHeight / inspectCount, "0") + "\r\n Weighted inspect width@base: " + Strings.Format(inspectWidthBase, "0.0") + "\r\n Average inspect F2B: " + Strings.Format(inspectF2B / inspectCount, "0.00"));
					}
					if (discardedCount > 0)
					{
						DebugWrite(1, "\r\n Summarize " + Conversions.ToString(discardedCount) + " DISCARDED Peak Events\r\n");
						DebugWrite(1, " Average discarded AREA: " + Strings.Format(discardedArea / discardedCount, "0.00") + "\r\n Average discarded Height: " + Strings.Format(discardedHeight / discardedCount, "0") + "\r\n Average discarded width@base: " + Strings.Format(discardedPoints / discardedCount, "0.0") + "\r\n Average discarded F2B: " + Strings.Format(discardedF2B / discardedCount, "0.00"));
					}
				}
				// The statistics need more than two non-discarded peaks. The arrays are 1-based
				// with slot 0 unused, which is why each has remaining + 1 elements.
				if (checked(peakcount - discardedCount) > 2)
				{
					int remaining = checked(peakcount - discardedCount);
					double[] pointsValues = new double[checked(remaining + 1)];
					double[] areaValues = new double[checked(remaining + 1)];
					int[] pointsOrder = new int[checked(remaining + 1)];
					int[] areaOrder = new int[checked(remaining + 1)];
					double[] areaStatsValues = new double[checked(remaining + 1)];
					double[] pointsStatsValues = new double[checked(remaining + 1)];
					Statistics[] stats = new Statistics[3];
					counter = 0;
					// Each of the three stats slots is seeded with extreme opposite bounds, so
					// that the first real value replaces both the minimum and the maximum.
					do
					{
						stats[counter].maximum = -1E+15;
						stats[counter].minimum = 1E+15;
						counter = checked(counter + 1);
					}
					while (counter <= 2);
					counter = 0;
					for (index = 1; index <= peakcount; index++)
					{
						// This pass walks peaklist in plain index order rather than through RTptr,
						// and fills entries only for peaks whose mask is below 1024.
						if (peaklist[index].qualitybits < 1024)
						{
							counter = checked(counter + 1);
							pointsValues[counter] = peaklist[index].totalpts;
							areaValues[counter] = peaklist[index].posarea - peaklist[index].negarea;
							areaStatsValues[counter] = areaValues[counter];
							pointsStatsValues[counter] = pointsValues[counter];
							pointsOrder[counter] = index;
							areaOrder[counter] = index;
						}
					}
					int firstIndex = 1;
					int statSlot = 0;
					// Slot 0 receives the area statistics on every run. The point-count
					// statistics, the linear fit and the sorted listing are only computed when
					// debugging is on.
					StatMe(ref areaStatsValues, ref stats, ref firstIndex, ref remaining, ref statSlot, ref remaining);
					if (gotdebug)
					{
						DebugWrite(1);
						DebugWrite(1, "Area STATS   mean: " + Strings.Format(stats[0].mean, "0.00") + "  min: " + Strings.Format(stats[0].minimum, "0.00") + "  max: " + Strings.Format(stats[0].maximum, "0.00") + "  stdev: " + Strings.Format(stats[0].stddev, "0.00"));
						firstIndex = 1;
						statSlot = 1;
						StatMe(ref pointsStatsValues, ref stats, ref firstIndex, ref remaining, ref statSlot, ref remaining);
						DebugWrite(1);
						DebugWrite(1, "Totalpts STATS   mean: " + Strings.Format(stats[1].mean, "0.00") + "  min: " + Strings.Format(stats[1].minimum, "0.00") + "  max: " + Strings.Format(stats[1].maximum, "0.00") + "  stdev: " + Strings.Format(stats[1].stddev, "0.00"));
						LSF(ref areaStatsValues, ref pointsStatsValues, ref remaining, ref intercept, ref slope, ref rSquared, ref fitSd);
						DebugWrite(1);
						DebugWrite(1, "Linear Regression   slope: " + Strings.Format(slope, "0.0000") + "  intercept: " + Strings.Format(intercept, "0.00") + "  R^2: " + Strings.Format(rSquared, "0.0000") + "  fitsd: " + Strings.Format(fitSd, "0.0000"));
						Area_Sort(ref remaining, ref pointsValues, ref pointsOrder);
						Area_Sort(ref remaining, ref areaValues, ref areaOrder);
						DebugWrite(1);
						int listed = counter;
						for (index = 1; index <= listed; index++)
						{
							text = Conversions.ToString(index) + "  Areasort: " + Strings.Format(areaValues[index], "0.00") + "  totalpts: " + Conversions.ToString(peaklist[areaOrder[index]].totalpts);
							DebugWrite(1, text);
						}
						DebugWrite(1);
					}
				}
			}
			// With no peaks, the width grows for a retry. On later passes it grows only while it
			// stays under a 24th of maxCount, and only up to pass 4.
			if (peakcount == 0)
			{
				text = "";
				if (gotdebug)
				{
					text = "No peaks detected on PASS: " + Conversions.ToString(analysis_pass);
					DebugWrite(1, text);
				}
				if (analysis_pass > 1)
				{
					if (filter_width < maxCount / 24.0 && analysis_pass < 5 && !b_stop_me_now)
					{
						// The new width is three times the width that was recorded for this pass
						// in @params.
						filter_width = checked(3 * @params[analysis_pass].qp_filter_width);
						next_pass = true;
						text = "increasing filter_width to: " + Conversions.ToString(filter_width) + "  after PASS: " + Conversions.ToString(analysis_pass);
					}
					else
					{
						next_pass = false;
						text = "Done - unable to increase filter_width beyond: " + Conversions.ToString(filter_width);
					}
				}
				else
				{
					// On the first pass the tripled width is tested against an eighth of maxCount.
					// With maxCount 240 (limits 30 and 20), a recorded width of 12 gives 36, which
					// is clipped to 29 if the old width was under 20. A recorded width of 8 gives
					// 24, which is accepted.
					int previousWidth = filter_width;
					filter_width = checked(3 * @params[analysis_pass].qp_filter_width);
					if (filter_width > maxCount / 8.0 && previousWidth < maxCount / 12.0)
					{
						filter_width = checked(maxCount / 8 - 1);
						next_pass = true;
						text = "Clipped enlarged filter_width to: " + Conversions.ToString(filter_width) + "  after PASS: " + Conversions.ToString(analysis_pass);
					}
					else if (filter_width < maxCount / 8.0)
					{
						next_pass = true;
						text = "Increasing filter_width to: " + Conversions.ToString(filter_width) + "  after PASS: " + Conversions.ToString(analysis_pass);
					}
					else if (filter_width > maxCount / 8.0 && previousWidth >= maxCount / 12.0)
					{
						filter_width = previousWidth;
						next_pass = false;
						text = "Done - unable to increase filter_width beyond: " + Conversions.ToString(filter_width);
					}
				}
				DebugWrite(1, text);
			}
			else
			{
				// Stores this pass's counts, areas and baseline in @params by pass number. The
				// best-pass choice below reads these values back for every earlier pass.
				if (peakcount <= 0)
				{
					return;
				}
				@params[analysis_pass].qp_sd = sd;
				@params[analysis_pass].qp_bl = bl;
				@params[analysis_pass].qp_peak_tossed = discardedCount;
				@params[analysis_pass].qp_peak_suspect = inspectCount;
				@params[analysis_pass].qp_peak_kept = keptCount;
				@params[analysis_pass].qp_tossed_area = discardedArea;
				@params[analysis_pass].qp_suspect_area = inspectArea;
				@params[analysis_pass].qp_kept_area = keptArea;
				@params[analysis_pass].qp_merged_peaks = mergedCount;
				@params[analysis_pass].qp_bl_seg_length = bl_seg_length;
				if (keptCount > 0)
				{
					@params[analysis_pass].qp_kept_width_base = keptWidthBase;
				}
				// Only passes 1 to 3 keep a peak snapshot. Utils.CopyArray then resizes the
				// snapshot to peakcount + 1 while keeping the entries already copied into it.
				if (analysis_pass == 1)
				{
					for (index = 1; index <= peakcount; index++)
					{
						peakIndex = RTptr[index];
						PASS1Peaks[peakIndex] = peaklist[peakIndex];
					}
					PASS1Peaks = (MsMsIntPeak[])Utils.CopyArray(PASS1Peaks, new MsMsIntPeak[checked(peakcount + 1)]);
				}
				else if (analysis_pass == 2)
				{
					for (index = 1; index <= peakcount; index++)
					{
						peakIndex = RTptr[index];
						PASS2Peaks[peakIndex] = peaklist[peakIndex];
					}
					PASS2Peaks = (MsMsIntPeak[])Utils.CopyArray(PASS2Peaks, new MsMsIntPeak[checked(peakcount + 1)]);
				}
				else if (analysis_pass == 3)
				{
					for (index = 1; index <= peakcount; index++)
					{
						peakIndex = RTptr[index];
						PASS3Peaks[peakIndex] = peaklist[peakIndex];
					}
					PASS3Peaks = (MsMsIntPeak[])Utils.CopyArray(PASS3Peaks, new MsMsIntPeak[checked(peakcount + 1)]);
				}
				// Spikes beyond maxspikes are not stored in the per-pass spike table.
				if (spikecount > 0)
				{
					int spikeTotal = spikecount;
					for (index = 1; index <= spikeTotal; index++)
					{
						if (index <= maxspikes)
						{
							PASSNSpikes[analysis_pass, index] = spikelist[index];
						}
					}
				}
				// When kept peaks are wide compared with the filter, the width is raised to their
				// half-width over 2 × avg_delta, rounded down to an even number. For example, 0.62
				// / 0.02 = 31 against filter 8 (needs 16) gives a width of 30.
				if (keptCount >= 1)
				{
					if (keptHalfWidth / (2.0 * avg_delta) >= checked(2 * filter_width))
					{
						int parity = checked((int)Math.Round(keptHalfWidth / (2.0 * avg_delta))) % 2;
						if (parity == 0)
						{
							filter_width = checked((int)Math.Round(keptHalfWidth / (2.0 * avg_delta)));
						}
						else
						{
							filter_width = checked((int)Math.Round(keptHalfWidth / (2.0 * avg_delta)) - 1);
						}
						next_pass = true;
						if (gotdebug)
						{
							text = "\r\n Increasing filter width to: " + Conversions.ToString(filter_width) + "   for NEXT PASS";
							DebugWrite(1, text);
						}
					}
					else if (!spikyOrSoiled && maxCount >= 128)
					{
						double heightToNoise;
						if (sd > 0.0)
						{
							// The signal-to-noise ratio uses the first peak in peaklist. When sd
							// is not positive, the raw height is used instead.
							heightToNoise = peaklist[1].correctedht / sd;
						}
						else
						{
							heightToNoise = peaklist[1].correctedht;
						}
						double widthScale = 1.0;
						// Below a ratio of 20 nothing is narrowed. Between 20 and 200 the scale
						// rises linearly; for example, a ratio of 110 gives 90 × 0.0055555556 =
						// 0.5. At 200 and above the scale is capped at 1.
						if (!(heightToNoise < 20.0))
						{
							if (heightToNoise >= 200.0)
							{
								widthScale = 1.0;
							}
							else
							{
								widthScale = (heightToNoise - 20.0) * 0.0055555556;
							}
							// peakIndex still holds the last peak from the evaluation loop or the
							// pass snapshot here, not a peak chosen for this test.
							if (!(keptHalfWidth / avg_delta < 3.0 && peaklist[peakIndex].totalpts / 3.0 >= 1.5 * (keptHalfWidth / avg_delta) && sd > 1.0 && heightToNoise < 50.0))
							{
								// The half-width is divided by (1 + scale) × avg_delta before
								// comparing with filter_width - 1. Only a width of exactly 4 is
								// actually halved (to 2), and a width of 2 just reports that it is
								// at the minimum.
								if (keptHalfWidth / ((1.0 + widthScale) * avg_delta) < checked(filter_width - 1))
								{
									if (filter_width == 4)
									{
										filter_width /= 2;
										int parity = filter_width % 2;
										if (parity > 0)
										{
											filter_width = checked(filter_width + 1);
										}
										next_pass = true;
										if (gotdebug)
										{
											text = "\r\n Decreasing filter width to: " + Conversions.ToString(filter_width) + "   for NEXT PASS";
											DebugWrite(1, text);
										}
									}
									else if (filter_width == 2 && gotdebug)
									{
										text = "\r\n Decreasing filter width INDICATED but already at minimum: " + Conversions.ToString(filter_width);
										DebugWrite(1, text);
									}
								}
							}
						}
					}
				}
			}
		}
		// Scans every pass so far. Because each test uses a strict comparison, the earliest pass
		// wins any tie. fewestProblems starts at 200, so a pass with 200 or more suspect and
		// tossed peaks is never chosen on that measure.
		if (analysis_pass > 1)
		{
			int mostKept = 0;
			double mostKeptArea = 0.0;
			int mostSuspect = 0;
			int fewestProblems = 200;
			int widestFilter = 0;
			for (int pass = 1; pass <= analysis_pass; pass++)
			{
				if (@params[pass].qp_peak_kept > mostKept)
				{
					mostKeptPass = pass;
					mostKept = @params[pass].qp_peak_kept;
				}
				if (@params[pass].qp_kept_area > mostKeptArea)
				{
					mostKeptAreaPass = pass;
					mostKeptArea = @params[pass].qp_kept_area;
				}
				if (@params[pass].qp_peak_suspect > mostSuspect)
				{
					mostSuspectPass = pass;
					mostSuspect = @params[pass].qp_peak_suspect;
				}
				if (@params[pass].qp_filter_width > widestFilter)
				{
					widestFilterPass = pass;
					widestFilter = @params[pass].qp_filter_width;
				}
				if (checked(@params[pass].qp_peak_suspect + @params[pass].qp_peak_tossed) < fewestProblems)
				{
					fewestProblemsPass = pass;
					fewestProblems = checked(@params[pass].qp_peak_suspect + @params[pass].qp_peak_tossed);
				}
			}
			if (gotdebug)
			{
				text = " Most_kept_pks: " + Conversions.ToString(mostKept) + "  pass: " + Conversions.ToString(mostKeptPass) + " most_kept_area: " + Strings.Format(mostKeptArea, "0.00") + "  pass: " + Conversions.ToString(mostKeptAreaPass) + " most_suspect_pks: " + Conversions.ToString(mostSuspect) + "  pass: " + Conversions.ToString(mostSuspectPass) + " widest_filter: " + Strings.Format(widestFilter, "0") + "  pass: " + Conversions.ToString(widestFilterPass) + " fewest_problems: " + Conversions.ToString(fewestProblems) + "  pass: " + Conversions.ToString(fewestProblemsPass);
				DebugWrite(1, text);
			}
			int bestPass = 1;
			// When some pass has kept peaks, the widest-filter pass is preferred if it also leads
			// in kept count or kept area. Otherwise the pass leading in both kept measures is
			// chosen, and failing that the widest filter. Without kept peaks, suspect count and
			// fewest problems play the same roles.
			if (mostKeptPass > 0)
			{
				if (widestFilterPass == mostKeptPass || widestFilterPass == mostKeptAreaPass)
				{
					bestPass = widestFilterPass;
					text = " Best analysis: " + Conversions.ToString(bestPass) + "  widest filter &  at least 1 most_kept";
					DebugWrite(1, text);
				}
				else if (mostKeptPass == mostKeptAreaPass)
				{
					bestPass = mostKeptPass;
					text = " Best analysis: " + Conversions.ToString(bestPass) + "  most_kept_area &  most_kept_pks";
					if (gotdebug)
					{
						DebugWrite(1, text);
					}
				}
				else
				{
					bestPass = widestFilterPass;
					text = " Best analysis: " + Conversions.ToString(bestPass) + "  UH-OH, go with widest";
					if (gotdebug)
					{
						DebugWrite(1, text);
					}
				}
			}
			else if (widestFilterPass == mostSuspectPass || widestFilterPass == fewestProblemsPass)
			{
				bestPass = widestFilterPass;
				text = " no kept pks! Best analysis: " + Conversions.ToString(bestPass) + "  widest filter &  another";
				if (gotdebug)
				{
					DebugWrite(1, text);
				}
			}
			else if (mostSuspectPass == fewestProblemsPass)
			{
				bestPass = mostSuspectPass;
				text = " no kept pks! Best analysis: " + Conversions.ToString(bestPass) + "  most_suspect &  fewest_problems";
				if (gotdebug)
				{
					DebugWrite(1, text);
				}
			}
			else
			{
				bestPass = widestFilterPass;
				text = " no kept pks! Best analysis: " + Conversions.ToString(bestPass) + "  UH-OH, go with widest";
				if (gotdebug)
				{
					DebugWrite(1, text);
				}
			}
			// The best pass is restored only when the search is ending and the best pass is not
			// the current one. In that case the shared baseline, filter and peak fields are
			// overwritten from @params and the snapshots.
			if (!next_pass && bestPass != analysis_pass)
			{
				peakcount = @params[bestPass].qp_peakcount;
				inspectCount = @params[bestPass].qp_peak_suspect;
				keptCount = @params[bestPass].qp_peak_kept;
				discardedCount = @params[bestPass].qp_peak_tossed;
				spikecount = @params[bestPass].qp_spikecount;
				bl = @params[bestPass].qp_bl;
				sd = @params[bestPass].qp_sd;
				filter_width = @params[bestPass].qp_filter_width;
				bl_seg_length = @params[bestPass].qp_bl_seg_length;
				if (spikecount > 0)
				{
					spikelist = new MsMsIntSpike[checked(spikecount + 1)];
					for (index = 1; index <= spikecount; index++)
					{
						if (index <= maxspikes)
						{
							spikelist[index] = PASSNSpikes[bestPass, index];
						}
					}
				}
				// peaklist is rebuilt from the chosen snapshot. A best pass above 3, which has no
				// snapshot, falls back to pass 1.
				peaklist = new MsMsIntPeak[checked(peakcount + 1)];
				if (bestPass == 1)
				{
					for (index = 1; index <= peakcount; index++)
					{
						peaklist[index] = PASS1Peaks[index];
					}
				}
				else if (bestPass == 2)
				{
					for (index = 1; index <= peakcount; index++)
					{
						peaklist[index] = PASS2Peaks[index];
					}
				}
				else if (bestPass == 3)
				{
					for (index = 1; index <= peakcount; index++)
					{
						peaklist[index] = PASS3Peaks[index];
					}
				}
				else
				{
					for (index = 1; index <= peakcount; index++)
					{
						peaklist[index] = PASS1Peaks[index];
					}
				}
				// RTptr is rebuilt as 1-based indexes. For one or two peaks the order by retention
				// time is set by hand. For three or more, the retention times and RTptr are handed
				// to Area_Sort.
				RTptr = new int[checked(peakcount + 1)];
				double[] retentionTimes = new double[checked(peakcount + 1)];
				if (peakcount < 3)
				{
					if (peakcount == 1)
					{
						RTptr[1] = 1;
					}
					if (peakcount == 2)
					{
						if (peaklist[1].retentiontime < peaklist[2].retentiontime)
						{
							RTptr[1] = 1;
							RTptr[2] = 2;
						}
						else
						{
							RTptr[1] = 2;
							RTptr[2] = 1;
						}
					}
				}
				else
				{
					for (index = 1; index <= peakcount; index++)
					{
						RTptr[index] = index;
						retentionTimes[index] = peaklist[index].retentiontime;
					}
					Area_Sort(ref peakcount, ref retentionTimes, ref RTptr);
				}
			}
		}
		// The summary is written only when the search is finishing. The baseline is shifted back
		// by minamp_offset, and the filter width is reported as one more than the internal value.
		if (!next_pass)
		{
			Q3summary.peakcount = peakcount;
			Q3summary.kept = keptCount;
			Q3summary.inspect = inspectCount;
			Q3summary.discarded = discardedCount;
			Q3summary.spikes = spikecount;
			Q3summary.merges = mergedCount;
			Q3summary.passes = analysis_pass;
			Q3summary.bl = bl + minamp_offset;
			Q3summary.sd = sd;
			Q3summary.seglength = bl_seg_length;
			Q3summary.filterwidth = checked(filter_width + 1);
			// More than 25 peaks replaces the message list with three warning strings. Otherwise
			// the messages are left untouched.
			if (peakcount > 25)
			{
				Q3summary.messages = new string[3];
				Q3summary.messages[0] = "msmsintd concludes with WARNINGS!";
				Q3summary.messages[1] = "WARNING: realistic MRM peakcount exceeded";
				Q3summary.messages[2] = "WARNING: subsequent versions will stop after 25 peaks";
			}
		}
		// The run report goes to VB file number 1, which must already be open while debugging is
		// on. Each group lists its peaks in RTptr order with a 1-based counter.
		if (!next_pass && gotdebug && !b_stop_me_now)
		{
			text = "Run Results, " + DateAndTime.DateString + " , " + DateAndTime.TimeString;
			FileSystem.PrintLine(1, text);
			text = "peakcount: " + Conversions.ToString(peakcount) + " , kept: " + Conversions.ToString(keptCount) + " , inspect: " + Conversions.ToString(inspectCount) + " , discarded: " + Conversions.ToString(discardedCount) + " , spikes: " + Conversions.ToString(spikecount) + " , merges: " + Conversions.ToString(mergedCount);
			FileSystem.PrintLine(1, text);
			text = "passes: " + Conversions.ToString(analysis_pass) + " , bl: " + Strings.Format(bl, "0.000") + " , sd: " + Strings.Format(sd, "0.000") + " , seg_len: " + Conversions.ToString(bl_seg_length) + " , filter_width: " + Conversions.ToString(checked(filter_width + 1));
			FileSystem.PrintLine(1, text);
			if (keptCount > 0)
			{
				text = "Best [Kept] Peaks: " + Conversions.ToString(keptCount);
				FileSystem.PrintLine(1, text);
				counter = 1;
				for (index = 1; index <= peakcount; index++)
				{
					peakIndex = RTptr[index];
					if (peaklist[peakIndex].qualitybits == 0)
					{
						double symmetry;
						if (peaklist[peakIndex].backarea != 0.0)
						{
							symmetry = Math.Abs(peaklist[peakIndex].frontarea / peaklist[peakIndex].backarea);
						}
						else
						{
							symmetry = 0.0;
						}
						double area = peaklist[peakIndex].posarea;
						double halfWidth;
						// A half-width is converted to time units by multiplying by deltaT. -1
						// marks a peak without an interpolated width.
						if (peaklist[peakIndex].interpolated_width_at_half_height > 0.0)
						{
							halfWidth = deltaT * peaklist[peakIndex].interpolated_width_at_half_height;
						}
						else
						{
							halfWidth = -1.0;
						}
						// The per-peak baseline line is evaluated at the start and end times, with
						// the time divided by deltaT before applying the slope. For example,
						// intercept 100, slope 2, start 1.5 and deltaT 0.5 give 100 + 1.5 × 2 /
						// 0.5 = 106.
						double startBaseline = peaklist[peakIndex].fitintercept + peaklist[peakIndex].startingtime * peaklist[peakIndex].fitslope / deltaT;
						double endBaseline = peaklist[peakIndex].fitintercept + peaklist[peakIndex].endingtime * peaklist[peakIndex].fitslope / deltaT;
						text = Conversions.ToString(counter) + " of " + Conversions.ToString(keptCount) + ",RT: " + Strings.Format(peaklist[peakIndex].retentiontime, "0.000") + ",Ar: " + Strings.Format(area, "0.000") + ",Ht: " + Strings.Format(peaklist[peakIndex].correctedht, "0.000") + ",Sym: " + Strings.Format(symmetry, "0.000") + ",W: " + Strings.Format(halfWidth, "0.000") + ",SX: " + Strings.Format(peaklist[peakIndex].startingtime, "0.0000") + ",SY: " + Strings.Format(peaklist[peakIndex].earliestht, "0.0") + ",SI: " + Strings.Format(peaklist[peakIndex].earliestloc, "0") + ",CY: " + Strings.Format(peaklist[peakIndex].maxht, "0.0") + ",AI: " + Strings.Format(peaklist[peakIndex].maxloc, "0") + ",EX: " + Strings.Format(peaklist[peakIndex].endingtime, "0.0000") + ",EY: " + Strings.Format(peaklist[peakIndex].latestht, "0.0") + ",EI: " + Strings.Format(peaklist[peakIndex].latestloc, "0") + ",Sbl: " + Strings.Format(startBaseline, "0.00") + ",Ebl: " + Strings.Format(endBaseline, "0.00");
						FileSystem.PrintLine(1, text);
						counter = checked(counter + 1);
					}
				}
			}
			if (inspectCount > 0)
			{
				text = "inspect [Questionable] Peaks: " + Conversions.ToString(inspectCount);
				FileSystem.PrintLine(1, text);
				counter = 1;
				for (index = 1; index <= peakcount; index++)
				{
					peakIndex = RTptr[index];
					// The inspect group takes masks 1 to 1022, the same band the grading loop
					// assigned to inspect.
					if (peaklist[peakIndex].qualitybits > 0 && peaklist[peakIndex].qualitybits < 1023)
					{
						double symmetry;
						if (peaklist[peakIndex].backarea != 0.0)
						{
							symmetry = Math.Abs(peaklist[peakIndex].frontarea / peaklist[peakIndex].backarea);
						}
						else
						{
							symmetry = 0.0;
						}
						double area = peaklist[peakIndex].posarea;
						double halfWidth;
						if (peaklist[peakIndex].interpolated_width_at_half_height > 0.0)
						{
							halfWidth = deltaT * peaklist[peakIndex].interpolated_width_at_half_height;
						}
						else
						{
							halfWidth = -1.0;
						}
						double startBaseline = peaklist[peakIndex].fitintercept + peaklist[peakIndex].startingtime * peaklist[peakIndex].fitslope / deltaT;
						double endBaseline = peaklist[peakIndex].fitintercept + peaklist[peakIndex].endingtime * peaklist[peakIndex].fitslope / deltaT;
						text = Conversions.ToString(counter) + " of " + Conversions.ToString(inspectCount) + ",RT: " + Strings.Format(peaklist[peakIndex].retentiontime, "0.000") + ",Ar: " + Strings.Format(area, "0.000") + ",Ht: " + Strings.Format(peaklist[peakIndex].correctedht, "0.000") + ",Sym: " + Strings.Format(symmetry, "0.000") + ",W: " + Strings.Format(halfWidth, "0.000") + ",SX: " + Strings.Format(peaklist[peakIndex].startingtime, "0.0000") + ",SY: " + Strings.Format(peaklist[peakIndex].earliestht, "0.0") + ",SI: " + Strings.Format(peaklist[peakIndex].earliestloc, "0") + ",CY: " + Strings.Format(peaklist[peakIndex].maxht, "0.0") + ",AI: " + Strings.Format(peaklist[peakIndex].maxloc, "0") + ",EX: " + Strings.Format(peaklist[peakIndex].endingtime, "0.0000") + ",EY: " + Strings.Format(peaklist[peakIndex].latestht, "0.0") + ",EI: " + Strings.Format(peaklist[peakIndex].latestloc, "0") + ",Sbl: " + Strings.Format(startBaseline, "0.000") + ",Ebl: " + Strings.Format(endBaseline, "0.000");
						FileSystem.PrintLine(1, text);
						counter = checked(counter + 1);
					}
				}
			}
			if (discardedCount > 0)
			{
				text = "Discarded Peaks: " + Conversions.ToString(discardedCount);
				FileSystem.PrintLine(1, text);
				counter = 1;
				for (index = 1; index <= peakcount; index++)
				{
					peakIndex = RTptr[index];
					// Any mask of 1024 or more is listed as discarded, including contaminated
					// peaks that were not counted in discardedCount.
					if (peaklist[peakIndex].qualitybits > 1023)
					{
						double symmetry;
						if (peaklist[peakIndex].backarea != 0.0)
						{
							symmetry = Math.Abs(peaklist[peakIndex].frontarea / peaklist[peakIndex].backarea);
						}
						else
						{
							symmetry = 0.0;
						}
						double area = peaklist[peakIndex].posarea;
						double halfWidth;
						if (peaklist[peakIndex].interpolated_width_at_half_height > 0.0)
						{
							halfWidth = deltaT * peaklist[peakIndex].interpolated_width_at_half_height;
						}
						else
						{
							halfWidth = -1.0;
						}
						double startBaseline = peaklist[peakIndex].fitintercept + peaklist[peakIndex].startingtime * peaklist[peakIndex].fitslope / deltaT;
						double endBaseline = peaklist[peakIndex].fitintercept + peaklist[peakIndex].endingtime * peaklist[peakIndex].fitslope / deltaT;
						text = Conversions.ToString(counter) + " of " + Conversions.ToString(discardedCount) + ",RT: " + Strings.Format(peaklist[peakIndex].retentiontime, "0.000") + ",Ar: " + Strings.Format(area, "0.000") + ",Ht: " + Strings.Format(peaklist[peakIndex].correctedht, "0.000") + ",Sym: " + Strings.Format(symmetry, "0.000") + ",W: " + Strings.Format(halfWidth, "0.000") + ",SX: " + Strings.Format(peaklist[peakIndex].startingtime, "0.0000") + ",SY: " + Strings.Format(peaklist[peakIndex].earliestht, "0.0") + ",SI: " + Strings.Format(peaklist[peakIndex].earliestloc, "0") + ",CY: " + Strings.Format(peaklist[peakIndex].maxht, "0.0") + ",AI: " + Strings.Format(peaklist[peakIndex].maxloc, "0") + ",EX: " + Strings.Format(peaklist[peakIndex].endingtime, "0.0000") + ",EY: " + Strings.Format(peaklist[peakIndex].latestht, "0.0") + ",EI: " + Strings.Format(peaklist[peakIndex].latestloc, "0") + ",Sbl: " + Strings.Format(startBaseline, "0.000") + ",Ebl: " + Strings.Format(endBaseline, "0.000");
						FileSystem.PrintLine(1, text);
						counter = checked(counter + 1);
					}
				}
			}
		}
	}
}
}

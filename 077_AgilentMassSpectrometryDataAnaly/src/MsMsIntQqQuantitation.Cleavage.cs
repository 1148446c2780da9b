/*
 * Examines the peak at index peakcount in the peak list and, when its sides hold extra local
 * maxima, cuts them off as separate peak entries. The amplitude trace is first checked for
 * single-sample jumps; enough of them marks the peak spiky or soiled and ends the work. Otherwise
 * seven-sample windows are scanned outward from the apex on each side, pairing each valley with
 * the apex beyond it into a merge record. Surviving merges shorten the main peak to its nearest
 * valley and are appended after peakcount with interpolated apex and end times, linked through
 * previouspk and nextpk, after which AdjacentPeaks is called.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
namespace Agilent.MassSpectrometry.DataAnalysis
{
	public partial class MsMsIntQqQuantitation
	{
		/// <summary>
		/// Amp and RT are indexed by sample, avg_delta is the sample spacing in time and bl a
		/// baseline level. lm_count and rm_count return how many shoulders were found left and
		/// right. cleaved, cleave_lo and cleave_hi return the point count and bounds the peak had
		/// on entry, and nothing later in this method changes them. this.peakcount grows by one for
		/// each entry appended.
		/// </summary>
		private void Cleavage(ref double[] Amp, ref double[] RT, ref MsMsIntPeak[] peaklist, ref int lm_count, ref int rm_count, ref int main_peak, ref double avg_delta, ref int cleave_lo, ref int cleave_hi, ref int cleaved, ref double bl)
		{
			int leftAdded = 0;
			int rightAdded = 0;
			int totalPoints = 0;
			int frontCount = 0;
			int halfWidths = 0;
			int rearCount = 0;
			int startLoc = 0;
			int endLoc = 0;
			bool tooNarrow = false;
			int inValley = 0;
			int leftIndex = 0;
			int rightIndex = 0;
			int rearSpan = 0;
			int frontSpan = 0;
			// Slots 1 to 7 hold a seven-sample window centred on slot 4, and slot 0 is unused.
			// Slots 1 to 4 are reused later for interpolation, with slot 4 also serving as a swap
			// temporary.
			double[] quick = new double[8];
			// Merge records for each side, filled from index 1 upward, with index 1 nearest the
			// main apex. Each holds a valley (mvaloc, mvalht), the apex beyond it and a terminus
			// where the next valley or the peak's edge lies. A 0 in mtermloc means not yet set.
			MsMsIntQqQuantitation.Mergedpkstruct[] leftMerges = new MsMsIntQqQuantitation.Mergedpkstruct[6];
			MsMsIntQqQuantitation.Mergedpkstruct[] rightMerges = new MsMsIntQqQuantitation.Mergedpkstruct[6];
			// Every input is read from the entry at this.peakcount, while the trimming below
			// writes to main_peak.
			double baseline = peaklist[this.peakcount].baseline_estimate;
			double height = peaklist[this.peakcount].maxht - baseline;
			// Level halfway between the baseline estimate and the apex: baseline 20 and maxht 180
			// give 100. It gates the spike scans and scales the spiky and soiled thresholds.
			double approxHalf = height / 2.0 + baseline;
			double lowBaseline;
			// Shoulder heights are judged against the lower of bl and the peak's own baseline
			// estimate.
			if (bl < baseline)
			{
				lowBaseline = bl;
			}
			else
			{
				lowBaseline = baseline;
			}
			// A shoulder apex must rise at least this far above lowBaseline to be kept: sd 5 needs
			// 20, so an apex at 118 over a base of 100 is dropped.
			double minMergeHeight = 4.0 * this.sd;
			lm_count = 0;
			rm_count = 0;
			leftAdded = 0;
			rightAdded = 0;
			totalPoints = peaklist[this.peakcount].totalpts;
			cleaved = totalPoints;
			cleave_lo = peaklist[this.peakcount].earliestloc;
			cleave_hi = peaklist[this.peakcount].latestloc;
			frontSpan = peaklist[this.peakcount].maxloc - peaklist[this.peakcount].earliestloc;
			rearSpan = peaklist[this.peakcount].latestloc - peaklist[this.peakcount].maxloc;
			halfWidths = 0;
			// Both half-height distances must be known. Without them halfWidths stays 0 and the
			// method ends with only the outputs reset.
			if (totalPoints >= 4 & peaklist[this.peakcount].beforeh2 > 0 & peaklist[this.peakcount].afterh2 > 0)
			{
				halfWidths = peaklist[this.peakcount].beforeh2 + peaklist[this.peakcount].afterh2;
				startLoc = cleave_lo;
				endLoc = cleave_hi;
				int maxLoc = peaklist[this.peakcount].maxloc;
				double earliestht = peaklist[this.peakcount].earliestht;
				double latestht = peaklist[this.peakcount].latestht;
				int previouspk = peaklist[this.peakcount].previouspk;
				int nextpk = peaklist[this.peakcount].nextpk;
				if (halfWidths > 0)
				{
					// Peaks not much wider than their half-height width are never split: 12 points
					// with halfWidths 4 is too narrow. The spike checks below still run for them.
					if (totalPoints <= 3 * halfWidths)
					{
						tooNarrow = true;
					}
					double frontSum = 0.0;
					frontCount = 0;
					// Runs when the peak starts below half height or has more than three points
					// before its apex. It counts each sample i+1 lying more than 2 sd below both
					// neighbours and sums the drop from sample i.
					if (earliestht < approxHalf | maxLoc - startLoc > 3)
					{
						int frontFirst = startLoc;
						int frontLast = maxLoc - 2;
						for (int i = frontFirst; i <= frontLast; i++)
						{
							if (Amp[i] > 2.0 * this.sd + Amp[i + 1] & Amp[i + 2] > 2.0 * this.sd + Amp[i + 1])
							{
								frontSum = frontSum + Amp[i] - Amp[i + 1];
								frontCount++;
							}
						}
					}
					double rearSum = 0.0;
					rearCount = 0;
					// Counts each sample i+1 rising more than 2 sd above both neighbours and sums
					// its rise over sample i.
					if (latestht < approxHalf | endLoc - maxLoc > 3)
					{
						int rearFirst = maxLoc + 1;
						int rearLast = endLoc - 2;
						for (int i = rearFirst; i <= rearLast; i++)
						{
							if (Amp[i] < Amp[i + 1] - 2.0 * this.sd & Amp[i + 2] < Amp[i + 1] - 2.0 * this.sd)
							{
								rearSum = rearSum + Amp[i + 1] - Amp[i];
								rearCount++;
							}
						}
					}
					// Spiky needs at least two hits and a combined size above both 4 sd and 1.333
					// times approxHalf rounded to a whole number. With approxHalf 100 that second
					// bar is 133.
					if (frontCount + rearCount > 1 & frontSum + rearSum > 4.0 * this.sd & frontSum + rearSum > (long)Math.Round(1.333 * approxHalf))
					{
						peaklist[this.peakcount].spiky = true;
						string str = string.Concat(new string[]
						{
							"max: ",
							Conversions.ToString(maxLoc),
							"  Cleavage sets spiky  frt_ct: ",
							Conversions.ToString(frontCount),
							"  rear_ct: ",
							Conversions.ToString(rearCount),
							"  frt_sum: ",
							Strings.Format(frontSum, "0.00"),
							"  rear_sum: ",
							Strings.Format(rearSum, "0.00"),
							"  aprx_half: ",
							Strings.Format(approxHalf, "0.00")
						});
						this.DebugWrite(1);
						this.DebugWrite(1, str);
						this.DebugWrite(1);
						return;
					}
					// Soiled uses the larger of 6 sd and a fifth of approxHalf: sd 2 and
					// approxHalf 100 give max(12, 20) = 20. Either flag ends the method before any
					// cleaving.
					if (frontCount + rearCount > 1)
					{
						double soiledLimit;
						if (6.0 * this.sd > approxHalf / 5.0)
						{
							soiledLimit = 6.0 * this.sd;
						}
						else
						{
							soiledLimit = approxHalf / 5.0;
						}
						if (frontSum + rearSum > soiledLimit)
						{
							peaklist[this.peakcount].soiled = true;
							if (this.gotdebug)
							{
								string str = string.Concat(new string[]
								{
									"max: ",
									Conversions.ToString(maxLoc),
									"  Cleavage sets soiled  frt_ct: ",
									Conversions.ToString(frontCount),
									"  rear_ct: ",
									Conversions.ToString(rearCount),
									"  frt_sum: ",
									Strings.Format(frontSum, "0.00"),
									"  rear_sum: ",
									Strings.Format(rearSum, "0.00"),
									"  aprox_half: ",
									Strings.Format(approxHalf, "0.00")
								});
								this.DebugWrite(1);
								this.DebugWrite(1, str);
								this.DebugWrite(1);
							}
							return;
						}
					}
					if (tooNarrow)
					{
						return;
					}
					// Left shoulders are sought only if the front is longer than 1.5 half-widths.
					// The scan moves leftward from half a half-width before the apex to half a
					// half-width after the start, so shoulders closer to either end are not seen.
					if ((double)frontSpan > 1.5 * (double)halfWidths)
					{
						leftIndex = 0;
						inValley = 0;
						int frontStart = maxLoc - halfWidths / 2;
						int frontStop = startLoc + halfWidths / 2;
						// inValley is a two-state switch: 0 looks for a valley and 1 looks for the
						// apex beyond it. Moving away from the main apex, each valley opens a new
						// record and the next qualifying apex completes it.
						for (int loc = frontStart; loc >= frontStop; loc--)
						{
							bool inRange = true;
							for (int i = 1; i <= 7; i++)
							{
								int source = loc - 4 + i;
								// A window sample at index 0 or below, or past maxCount, stops the
								// whole scan, not just this position. Hence every scanned loc is
								// at least 4, which keeps 0 usable as the unset mark in mtermloc.
								if (source <= 0 || source > this.maxCount)
								{
									inRange = false;
									break;
								}
								quick[i] = Amp[source];
							}
							if (!inRange)
							{
								break;
							}
							double maxValue = -1E+30;
							double minValue = 1E+30;
							int minPos = -1;
							int maxPos = -1;
							bool isMin = false;
							bool isMax = false;
							// Strict comparisons keep the first extreme on ties, so the centre
							// counts as the window minimum or maximum only if no earlier slot
							// equals it.
							for (int i = 1; i <= 7; i++)
							{
								if (quick[i] > maxValue)
								{
									maxValue = quick[i];
									maxPos = i;
								}
								if (quick[i] < minValue)
								{
									minValue = quick[i];
									minPos = i;
								}
							}
							if (minPos == 4)
							{
								isMin = true;
							}
							if (maxPos == 4)
							{
								isMax = true;
							}
							// An apex must be the window maximum and exceed its two neighbours and
							// the two window ends by more than 2 sd in total. Neither end may
							// exceed it by more than sd/2.
							if (inValley == 1 & isMax)
							{
								double peakiness = 4.0 * quick[4] - quick[5] - quick[3] - quick[1] - quick[7];
								if (peakiness > 2.0 * this.sd & quick[7] <= quick[4] + this.sd / 2.0 & quick[1] <= quick[4] + this.sd / 2.0)
								{
									inValley = 0;
									if (leftIndex > 0 & leftIndex <= Information.UBound(leftMerges, 1))
									{
										// A shoulder too low over lowBaseline discards the open
										// valley record and frees its index. The previous record
										// keeps this valley's loc as its terminus.
										if (quick[4] - lowBaseline < minMergeHeight)
										{
											leftMerges[leftIndex].mvalht = 0.0;
											leftMerges[leftIndex].mvaloc = 0;
											leftIndex = checked(leftIndex - 1);
											continue;
										}
										// merged = 2 on the main peak marks left merges. The right
										// scan turns 2 into 3, or 0 into 1.
										leftMerges[leftIndex].mpeaknumber = main_peak;
										leftMerges[leftIndex].mapexloc = loc;
										leftMerges[leftIndex].mapexht = quick[4];
										peaklist[this.peakcount].merged = 2;
										lm_count = checked(lm_count + 1);
									}
								}
							}
							// A valley must be the window minimum with both window ends at least
							// sd/4 above it. Its loc also becomes the previous record's terminus,
							// if that is still unset.
							if (inValley == 0 & isMin && quick[7] >= quick[4] + this.sd / 4.0 && quick[1] >= quick[4] + this.sd / 4.0)
							{
								leftIndex = checked(leftIndex + 1);
								// Before the index reaches the last slot, the array grows by 20
								// slots with its contents kept, so the writes below stay in range.
								if (leftIndex >= Information.UBound(leftMerges, 1))
								{
									leftMerges = (MsMsIntQqQuantitation.Mergedpkstruct[])Utils.CopyArray(leftMerges, new MsMsIntQqQuantitation.Mergedpkstruct[checked(Information.UBound(leftMerges, 1) + 20 + 1)]);
								}
								inValley = 1;
								leftMerges[leftIndex].mvaloc = loc;
								leftMerges[leftIndex].mvalht = quick[4];
								if (leftIndex > 1 && 0 == leftMerges[checked(leftIndex - 1)].mtermloc)
								{
									leftMerges[checked(leftIndex - 1)].mtermloc = loc;
									leftMerges[checked(leftIndex - 1)].mtermht = quick[4];
								}
							}
						}
						// A last record with no terminus ends at the peak's original start. A
						// valley never followed by an apex still gets one but was never counted in
						// lm_count.
						if (leftIndex > 0 && 0 == leftMerges[leftIndex].mtermloc)
						{
							leftMerges[leftIndex].mtermloc = startLoc;
							leftMerges[leftIndex].mtermht = earliestht;
						}
					}
					// Mirror of the left scan, moving rightward from the apex toward endLoc.
					// Valleys again come first, each followed by the apex beyond it.
					if ((double)rearSpan > 1.5 * (double)halfWidths)
					{
						inValley = 0;
						rightIndex = 0;
						int rearStart = maxLoc + halfWidths / 2;
						int rearStop = endLoc - halfWidths / 2;
						for (int loc = rearStart; loc <= rearStop; loc++)
						{
							bool inRange = true;
							for (int i = 1; i <= 7; i++)
							{
								int source = loc - 4 + i;
								if (source <= 0 || source > this.maxCount)
								{
									inRange = false;
									break;
								}
								quick[i] = Amp[source];
							}
							if (!inRange)
							{
								break;
							}
							double maxValue = -1E+30;
							double minValue = 1E+30;
							int minPos = -1;
							int maxPos = -1;
							bool isMin = false;
							bool isMax = false;
							for (int i = 1; i <= 7; i++)
							{
								if (quick[i] > maxValue)
								{
									maxValue = quick[i];
									maxPos = i;
								}
								if (quick[i] < minValue)
								{
									minValue = quick[i];
									minPos = i;
								}
							}
							if (minPos == 4)
							{
								isMin = true;
							}
							if (maxPos == 4)
							{
								isMax = true;
							}
							if (inValley == 1 & isMax)
							{
								double peakiness = 4.0 * quick[4] - quick[5] - quick[3] - quick[1] - quick[7];
								if (peakiness > 2.0 * this.sd & quick[7] <= quick[4] + this.sd / 2.0 & quick[1] <= quick[4] + this.sd / 2.0)
								{
									inValley = 0;
									if (rightIndex > 0 & rightIndex <= Information.UBound(rightMerges, 1))
									{
										if (quick[4] - lowBaseline < minMergeHeight)
										{
											rightMerges[rightIndex].mvalht = 0.0;
											rightMerges[rightIndex].mvaloc = 0;
											rightIndex = checked(rightIndex - 1);
											continue;
										}
										rightMerges[rightIndex].mpeaknumber = main_peak;
										rightMerges[rightIndex].mapexloc = loc;
										rightMerges[rightIndex].mapexht = quick[4];
										if (peaklist[this.peakcount].merged == 0)
										{
											peaklist[this.peakcount].merged = 1;
										}
										else
										{
											if (peaklist[this.peakcount].merged == 2)
											{
												peaklist[this.peakcount].merged = 3;
											}
										}
										rm_count = checked(rm_count + 1);
									}
								}
							}
							if (inValley == 0 & isMin && quick[7] >= quick[4] + this.sd / 4.0 && quick[1] >= quick[4] + this.sd / 4.0)
							{
								rightIndex = checked(rightIndex + 1);
								if (rightIndex >= Information.UBound(rightMerges, 1))
								{
									rightMerges = (MsMsIntQqQuantitation.Mergedpkstruct[])Utils.CopyArray(rightMerges, new MsMsIntQqQuantitation.Mergedpkstruct[checked(Information.UBound(rightMerges, 1) + 20 + 1)]);
								}
								inValley = 1;
								rightMerges[rightIndex].mvaloc = loc;
								rightMerges[rightIndex].mvalht = quick[4];
								if (rightIndex > 1 && 0 == rightMerges[checked(rightIndex - 1)].mtermloc)
								{
									rightMerges[checked(rightIndex - 1)].mtermloc = loc;
									rightMerges[checked(rightIndex - 1)].mtermht = quick[4];
								}
							}
						}
						if (rightIndex > 0 && 0 == rightMerges[rightIndex].mtermloc)
						{
							// An open last record ends at the peak's original end.
							rightMerges[rightIndex].mtermloc = endLoc;
							rightMerges[rightIndex].mtermht = latestht;
						}
					}
				}
				// More than 16 merges is treated as noise. The peak is flagged both soiled and
				// spiky and nothing is cleaved. The return only happens when gotdebug is set, but
				// the cleaving sits in the else below either way.
				if (lm_count + rm_count > 16)
				{
					peaklist[this.peakcount].soiled = true;
					peaklist[this.peakcount].spiky = true;
					if (this.gotdebug)
					{
						string str = string.Concat(new object[]
						{
							"TOO MANY (>16) total merges  lm: ",
							Conversions.ToString(lm_count),
							"  rm: ",
							Conversions.ToString(rm_count),
							"  earliestloc: ",
							Conversions.ToString(cleave_lo),
							"  latestloc: ",
							Conversions.ToString(cleave_hi),
							"  exit without cleaving"
						});
						this.DebugWrite(1);
						this.DebugWrite(1, str);
						this.DebugWrite(1);
						return;
					}
				}
				else
				{
					// At least five free slots must remain in the peak list after appending all
					// merges. Otherwise the peak is flagged soiled and spiky instead of split, and
					// the method returns early only when gotdebug is set.
					if (checked(this.maxpeaks - this.peakcount - lm_count - rm_count) < 5)
					{
						peaklist[this.peakcount].soiled = true;
						peaklist[this.peakcount].spiky = true;
						if (this.gotdebug)
						{
							string str = string.Concat(new object[]
							{
								"Not enough room left after cleaving    lm: ",
								Conversions.ToString(lm_count),
								"  rm: ",
								Conversions.ToString(rm_count),
								"  earliestloc: ",
								Conversions.ToString(cleave_lo),
								"  latestloc: ",
								Conversions.ToString(cleave_hi),
								"  exit without cleaving"
							});
							this.DebugWrite(1);
							this.DebugWrite(1, str);
							this.DebugWrite(1);
							return;
						}
					}
					else
					{
						if (lm_count > 0 & this.peakcount < this.maxpeaks)
						{
							// The main peak now starts at the nearest left valley. Its point count
							// swaps the old front span for the apex-to-valley distance: 40 points,
							// front span 15, apex 30 and valley 22 give 40 - 15 + 8 = 33.
							peaklist[main_peak].earliestloc = leftMerges[1].mvaloc;
							peaklist[main_peak].startingtime = RT[peaklist[main_peak].earliestloc];
							peaklist[main_peak].earliestht = leftMerges[1].mvalht;
							if (leftMerges[1].mapexloc > 0 & leftMerges[1].mapexht > 0.0)
							{
								peaklist[main_peak].previouspk = main_peak + 1;
							}
							peaklist[main_peak].totalpts = checked(peaklist[main_peak].totalpts - frontSpan + maxLoc - leftMerges[1].mvaloc);
							// lm_count is capped at the last record index so the loop below never
							// reads past the array.
							if (lm_count > Information.UBound(leftMerges, 1))
							{
								lm_count = Information.UBound(leftMerges, 1);
							}
							int firstMerge = 1;
							int lastMerge = lm_count;
							int merge = firstMerge;
							while (merge <= lastMerge)
							{
								// Each left shoulder becomes a new entry at the end of the list.
								// Its apex is the record's apex, and it runs from the terminus to
								// the valley, with totalpts counting both ends.
								this.peakcount = checked(this.peakcount + 1);
								leftAdded = checked(leftAdded + 1);
								peaklist[this.peakcount].maxht = leftMerges[merge].mapexht;
								peaklist[this.peakcount].maxloc = leftMerges[merge].mapexloc;
								peaklist[this.peakcount].totalpts = checked(leftMerges[merge].mvaloc - leftMerges[merge].mtermloc + 1);
								peaklist[this.peakcount].latestloc = leftMerges[merge].mvaloc;
								peaklist[this.peakcount].latestht = leftMerges[merge].mvalht;
								peaklist[this.peakcount].earliestloc = leftMerges[merge].mtermloc;
								peaklist[this.peakcount].earliestht = leftMerges[merge].mtermht;
								// Half height is measured from bl here, not from the peak's own
								// baseline estimate.
								double halfHeight = bl + 0.5 * (peaklist[this.peakcount].maxht - bl);
								int beforeStart = checked(peaklist[this.peakcount].maxloc - 1);
								int earliestloc = peaklist[this.peakcount].earliestloc;
								// The whole side is scanned, but a distance is stored only while
								// beforeh2 is still 0, so the crossing nearest the apex is kept.
								// afterh2 below works the same way.
								for (int loc = beforeStart; loc >= earliestloc; loc = checked(loc - 1))
								{
									if (peaklist[this.peakcount].beforeh2 == 0 & Amp[loc] <= halfHeight)
									{
										peaklist[this.peakcount].beforeh2 = checked(peaklist[this.peakcount].maxloc - loc);
									}
								}
								int afterStart = checked(peaklist[this.peakcount].maxloc + 1);
								int latestloc = peaklist[this.peakcount].latestloc;
								for (int loc = afterStart; loc <= latestloc; loc = checked(loc + 1))
								{
									if (peaklist[this.peakcount].afterh2 == 0 & Amp[loc] <= halfHeight)
									{
										peaklist[this.peakcount].afterh2 = checked(loc - peaklist[this.peakcount].maxloc);
									}
								}
								// The apex time comes from a parabola through the apex and its two
								// neighbours. The higher neighbour goes in slot 2, swapped records
								// that it lay on the left, and the shift moves toward it. Apex 10,
								// right 8, left 4 and avg_delta 0.1 give 0.1*4/(2*16) = 0.025, so
								// retentiontime is RT plus 0.025 and rt_offset is 0.25 samples.
								quick[1] = Amp[peaklist[this.peakcount].maxloc];
								quick[2] = Amp[checked(peaklist[this.peakcount].maxloc + 1)];
								quick[3] = Amp[checked(peaklist[this.peakcount].maxloc - 1)];
								bool swapped = false;
								if (quick[2] < quick[3])
								{
									quick[4] = quick[2];
									quick[2] = quick[3];
									quick[3] = quick[4];
									swapped = true;
								}
								if (quick[1] > quick[2] & quick[2] >= quick[3])
								{
									quick[4] = avg_delta * (quick[2] - quick[3]) / (2.0 * (2.0 * quick[1] - quick[2] - quick[3]));
									if (swapped)
									{
										peaklist[this.peakcount].rt_offset = -quick[4] / avg_delta;
										peaklist[this.peakcount].retentiontime = RT[peaklist[this.peakcount].maxloc] - quick[4];
									}
									else
									{
										peaklist[this.peakcount].rt_offset = quick[4] / avg_delta;
										peaklist[this.peakcount].retentiontime = RT[peaklist[this.peakcount].maxloc] + quick[4];
									}
								}
								else
								{
									// A flat top shared with the higher neighbour puts the apex
									// half a sample toward that neighbour. If the apex equals only
									// the lower neighbour, the sample's own time is used and
									// rt_offset is left unchanged.
									if (quick[1] == quick[2] & quick[1] > quick[3])
									{
										if (swapped)
										{
											peaklist[this.peakcount].rt_offset = -0.5;
											peaklist[this.peakcount].retentiontime = RT[peaklist[this.peakcount].maxloc] - avg_delta / 2.0;
										}
										else
										{
											peaklist[this.peakcount].rt_offset = 0.5;
											peaklist[this.peakcount].retentiontime = RT[peaklist[this.peakcount].maxloc] + avg_delta / 2.0;
										}
									}
									else
									{
										if (quick[1] == quick[3])
										{
											peaklist[this.peakcount].retentiontime = RT[peaklist[this.peakcount].maxloc];
										}
									}
								}
								// The start time is taken straight from the terminus sample,
								// without interpolation.
								peaklist[this.peakcount].startingtime = RT[peaklist[this.peakcount].earliestloc];
								// The end time uses the same parabola at the valley, now a
								// minimum, so the shift moves toward the lower neighbour. Valley
								// 2, right 6, left 4 and avg_delta 0.1 give 0.2/12 ≈ 0.0167, so
								// endingtime is RT minus 0.0167 and latestsliceoffset is -0.167.
								quick[1] = Amp[peaklist[this.peakcount].latestloc];
								quick[2] = Amp[checked(peaklist[this.peakcount].latestloc + 1)];
								quick[3] = Amp[checked(peaklist[this.peakcount].latestloc - 1)];
								swapped = false;
								if (quick[2] < quick[3])
								{
									quick[4] = quick[2];
									quick[2] = quick[3];
									quick[3] = quick[4];
									swapped = true;
								}
								if (quick[1] < quick[2] & quick[2] >= quick[3])
								{
									quick[4] = avg_delta * (quick[2] - quick[3]) / (2.0 * (quick[2] + quick[3] - 2.0 * quick[1]));
									if (swapped)
									{
										peaklist[this.peakcount].latestsliceoffset = quick[4] / avg_delta;
										peaklist[this.peakcount].endingtime = RT[peaklist[this.peakcount].latestloc] + quick[4];
									}
									else
									{
										peaklist[this.peakcount].latestsliceoffset = -quick[4] / avg_delta;
										peaklist[this.peakcount].endingtime = RT[peaklist[this.peakcount].latestloc] - quick[4];
									}
								}
								else
								{
									if (quick[2] == quick[3] & quick[1] < quick[3])
									{
										if (swapped)
										{
											peaklist[this.peakcount].latestsliceoffset = 0.5;
											peaklist[this.peakcount].endingtime = RT[peaklist[this.peakcount].latestloc] - avg_delta / 2.0;
										}
										else
										{
											peaklist[this.peakcount].latestsliceoffset = 0.5;
											peaklist[this.peakcount].endingtime = RT[peaklist[this.peakcount].latestloc] + avg_delta / 2.0;
										}
									}
									else
									{
										if (quick[1] == quick[3])
										{
											peaklist[this.peakcount].endingtime = RT[peaklist[this.peakcount].latestloc];
										}
									}
								}
								// Left entries chain outward. nextpk points at the entry added
								// just before, and previouspk at the next one out. The outermost
								// entry inherits the main peak's old previouspk and gets merged =
								// 1, while inner ones get 3.
								peaklist[this.peakcount].nextpk = checked(this.peakcount - 1);
								if (merge < lm_count)
								{
									peaklist[this.peakcount].previouspk = checked(this.peakcount + 1);
									peaklist[this.peakcount].merged = 3;
								}
								else
								{
									peaklist[this.peakcount].previouspk = previouspk;
									peaklist[this.peakcount].merged = 1;
								}
								merge++;
							}
						}
						// Right shoulders are appended after any left ones, so their indices
						// follow those.
						if (rm_count > 0 & this.peakcount < this.maxpeaks)
						{
							// The main peak now ends at the nearest right valley and drops its old
							// rear span: 40 points, rear span 20, apex 30 and valley 38 give 40 -
							// 20 + 8 - 1 = 27.
							peaklist[main_peak].latestloc = rightMerges[1].mvaloc;
							peaklist[main_peak].endingtime = RT[peaklist[main_peak].latestloc];
							peaklist[main_peak].latestht = rightMerges[1].mvalht;
							if (rightMerges[1].mapexloc > 0 & rightMerges[1].mapexht > 0.0)
							{
								// Points at the slot the first right entry will take, since
								// peakcount has not yet been advanced.
								peaklist[main_peak].nextpk = checked(this.peakcount + 1);
							}
							peaklist[main_peak].totalpts = checked(peaklist[main_peak].totalpts - rearSpan + rightMerges[1].mvaloc - maxLoc - 1);
							if (rm_count > Information.UBound(rightMerges, 1))
							{
								rm_count = Information.UBound(rightMerges, 1);
							}
							int firstMerge = 1;
							int lastMerge = rm_count;
							int merge = firstMerge;
							while (merge <= lastMerge)
							{
								this.peakcount = checked(this.peakcount + 1);
								rightAdded = checked(rightAdded + 1);
								peaklist[this.peakcount].maxht = rightMerges[merge].mapexht;
								peaklist[this.peakcount].maxloc = rightMerges[merge].mapexloc;
								// Right entries run from valley to terminus, and totalpts here is
								// their difference without adding one.
								peaklist[this.peakcount].totalpts = checked(rightMerges[merge].mtermloc - rightMerges[merge].mvaloc);
								peaklist[this.peakcount].latestloc = rightMerges[merge].mtermloc;
								peaklist[this.peakcount].latestht = rightMerges[merge].mtermht;
								peaklist[this.peakcount].earliestloc = rightMerges[merge].mvaloc;
								peaklist[this.peakcount].earliestht = rightMerges[merge].mvalht;
								double halfHeight = bl + 0.5 * (peaklist[this.peakcount].maxht - bl);
								int beforeStart = checked(peaklist[this.peakcount].maxloc - 1);
								int earliestloc = peaklist[this.peakcount].earliestloc;
								for (int loc = beforeStart; loc >= earliestloc; loc = checked(loc - 1))
								{
									if (peaklist[this.peakcount].beforeh2 == 0 & Amp[loc] <= halfHeight)
									{
										peaklist[this.peakcount].beforeh2 = checked(peaklist[this.peakcount].maxloc - loc);
									}
								}
								int afterStart = checked(peaklist[this.peakcount].maxloc + 1);
								int latestloc = peaklist[this.peakcount].latestloc;
								for (int loc = afterStart; loc <= latestloc; loc = checked(loc + 1))
								{
									if (peaklist[this.peakcount].afterh2 == 0 & Amp[loc] <= halfHeight)
									{
										peaklist[this.peakcount].afterh2 = checked(loc - peaklist[this.peakcount].maxloc);
									}
								}
								quick[1] = Amp[peaklist[this.peakcount].maxloc];
								quick[2] = Amp[checked(peaklist[this.peakcount].maxloc + 1)];
								quick[3] = Amp[checked(peaklist[this.peakcount].maxloc - 1)];
								bool swapped = false;
								if (quick[2] < quick[3])
								{
									quick[4] = quick[2];
									quick[2] = quick[3];
									quick[3] = quick[4];
									swapped = true;
								}
								if (quick[1] > quick[2] & quick[2] >= quick[3])
								{
									quick[4] = avg_delta * (quick[2] - quick[3]) / (2.0 * (2.0 * quick[1] - quick[2] - quick[3]));
									if (swapped)
									{
										peaklist[this.peakcount].rt_offset = -quick[4] / avg_delta;
										peaklist[this.peakcount].retentiontime = RT[peaklist[this.peakcount].maxloc] - quick[4];
									}
									else
									{
										peaklist[this.peakcount].rt_offset = quick[4] / avg_delta;
										peaklist[this.peakcount].retentiontime = RT[peaklist[this.peakcount].maxloc] + quick[4];
									}
								}
								else
								{
									if (quick[1] == quick[2] & quick[1] > quick[3])
									{
										if (swapped)
										{
											peaklist[this.peakcount].rt_offset = -0.5;
											peaklist[this.peakcount].retentiontime = RT[peaklist[this.peakcount].maxloc] - avg_delta / 2.0;
										}
										else
										{
											peaklist[this.peakcount].rt_offset = 0.5;
											peaklist[this.peakcount].retentiontime = RT[peaklist[this.peakcount].maxloc] + avg_delta / 2.0;
										}
									}
									else
									{
										if (quick[1] == quick[3])
										{
											peaklist[this.peakcount].retentiontime = RT[peaklist[this.peakcount].maxloc];
										}
									}
								}
								// Both ends of a right shoulder take the sample times directly;
								// only the apex is interpolated.
								peaklist[this.peakcount].startingtime = RT[peaklist[this.peakcount].earliestloc];
								peaklist[this.peakcount].endingtime = RT[peaklist[this.peakcount].latestloc];
								// The first right entry links back to main_peak and each later one
								// to the entry before it. The outermost inherits the old nextpk
								// and gets merged = 2, while inner ones get 3.
								if (merge == 1)
								{
									peaklist[this.peakcount].previouspk = main_peak;
								}
								else
								{
									peaklist[this.peakcount].previouspk = checked(this.peakcount - 1);
								}
								if (merge < rm_count)
								{
									peaklist[this.peakcount].nextpk = checked(this.peakcount + 1);
									peaklist[this.peakcount].merged = 3;
								}
								else
								{
									peaklist[this.peakcount].nextpk = nextpk;
									peaklist[this.peakcount].merged = 2;
								}
								merge++;
							}
						}
						// AdjacentPeaks runs only when at least one entry was appended.
						if (leftAdded > 0 | rightAdded > 0)
						{
							this.AdjacentPeaks();
						}
					}
				}
			}
		}
	}
}

/*
 * Finds a stretch of baseline valleys under a run of peaks and tries to fit a parabola through
 * sampled minima there, recording the best fit in best_parab[analysis_pass] and setting
 * b_parabolic_fit when it is good enough. It first rebuilds the shared Valleys array from
 * Valley_Points. From consecutive single-peak valley pairs with no baseline point between them it
 * builds ParabPk_Info segments, and picks the one with the most peaks between its bracketing
 * baseline regions. It then samples block minima across that span and fits quadratics. The vertex
 * and the baseline line between both ends can finally narrow the fit's start and end indices.
 */
using System;

namespace  Agilent.MassSpectrometry.DataAnalysis
{
	public partial class MsMsIntQqQuantitation
	{
		private void ConsiderParabola(ref double[] Amp, ref MsMsIntPeak[] peaklist, ref MsMsIntQqQuantitation.FitEquation[] best_parab, ref int analysis_pass, ref bool b_parabolic_fit)
		{
			double intcpt = 0;
			double slope = 0;
			double fit_sd = 0;
			int near_start_bl=0;
			int near_end_bl=0;
			double R_Squared=0;
			// Number of blocks the span between the front and rear baseline points is cut into;
			// each block gives at most one sampled minimum.
			int z=30; //desired number of smoothing points
			double FrontBlAmp = 0.0, EndBlAmp = 0.0;
			double[] Sampled_Rtn ;
			double[] Sampled_Area ;
			double[] PeakStartRT;
			double[] region_amp;
			int i, j, k, h, t;
			int totalpts = 0;
			double parabola_mincut_pt = 0, parabola_maxcut_pt = 0;
			ParablSeg[] ParabPk_Info ;
			double[] X ;
			double[] Y ;
			Statistics[] regstats  = new Statistics[2];
			int n, o, max_n;
			double Minimum=0.0 ;
			double[] Rsq_arr=new double[9];
			double[] zamp;
			int p, q;
			double maxmax=double.NegativeInfinity;
			int startval;
			int poly_order;
			bool found_bl;
			bool is_peak;
			string tempStr;
			// just sets up the valleys_struct variable to hold valley definitions in ascending RT
			Sampled_Rtn = new double[maxCount+1];
			Sampled_Area = new double[maxCount+1];
			PeakStartRT = new double[maxCount+1];
			Valleys = new ValleyStruct[valley_count+1];

			p = 0;
			// Valleys come out in ascending scan index because i walks forward; later loops depend
			// on this order, such as the early break in the valley scan.
			for (i = 1; i <= maxCount; i++)
			{
				if (Valley_Points[i, 0] > 0)
				{
					p = p + 1;
					Valleys[p].loc = i;
					Valleys[p].rt = RT[i];
					Valleys[p].amp = Amp[i];
					Valleys[p].peak1 = Valley_Points[i, 0];
					Valleys[p].peak2 = Valley_Points[i, 1];
				}
			}
			if (gotdebug)
			{
				tempStr = "\r\nfound: " + valley_count + "  Valleys array entries";
				DebugWrite(1, tempStr);
			}
			double[] pkht;
			double[] pkmins;
			double[] xpkmins;
			double[] parabarea;
			int[] pkloc;
			ParabPk_Info = new ParablSeg[valley_count+1];
			int[] indextoarea;
			// Record the maximum peak points of parabolic fits

			// Parab_seg holds the valley values of all valleys with 3 or more peaks

			pkht = new double[valley_count+1];
			pkmins = new double[valley_count+1];
			xpkmins = new double[valley_count+1];
			parabarea = new double[valley_count+1];
			pkloc = new int[valley_count+1];
			indextoarea = new int[valley_count+1];

			// j counts accepted segments and is the 1-based slot the next segment is written to.
			j = 0;
			for (i = 1; i <= valley_count; i++)
			{
				tempStr = "" + i + "  loc: " + Valleys[i].loc + "  ht: " + Microsoft.VisualBasic.Strings.Format(Valleys[i].amp, "0") + "    peaks: " + Valleys[i].peak1 + ", " + Valleys[i].peak2;
				if (gotdebug)
				{
					DebugWrite(1, tempStr);
				}

				// A candidate pair is two neighbouring valleys with different peak1 and peak2 of
				// zero on both sides; the last valley has no successor, so the i < valley_count
				// test keeps i + 1 in range.
				if ((i < valley_count) && ( Valleys[i].peak1 != Valleys[i + 1].peak1) && ( Valleys[i].peak2 == 0) && ( Valleys[i + 1].peak2 == 0))
				{
					// Only the first accepted segment must have a baseline point somewhere before
					// its start; later segments skip this test.
					if (j == 0)
					{
						found_bl = false;
						for (h = 1; h <= Valleys[i].loc - 1; h++)
						{
							if (GC_Baseline[h]) { found_bl = true; break; }
						}
						if (!found_bl) continue;
					}
					// Every segment must have a baseline point somewhere after its end valley.
					found_bl = false;
					for (h = Valleys[i + 1].loc + 1; h <= maxCount; h++)
					{
						if (GC_Baseline[h]) { found_bl = true; break; }
					}
					if (!found_bl) continue;
					// A baseline point anywhere between the two valleys, ends included, rejects
					// the pair.
					found_bl = false;
					for (h = Valleys[i].loc; h <= Valleys[i+1].loc; h++)
					{
						if (GC_Baseline[h]) { found_bl = true; break; }
					}
					if (found_bl) continue;
					// Accepted: j advances before the write, so entries start at index 1.
					j = j + 1;
					
					ParabPk_Info[j].startloc = Valleys[i].loc;
					ParabPk_Info[j].endloc = Valleys[i + 1].loc;
					
					xpkmins[j] = ParabPk_Info[j].startloc;
					// Scans backwards from the point before the start for the nearest point in a
					// numbered baseline region. If none is found, near_front_bl and front_bl_index
					// keep the struct defaults.
					for (h = ParabPk_Info[j].startloc - 1; h >= 1; h += -1)
					{
						if (bl_region_id[h] > 0)
						{
							ParabPk_Info[j].near_front_bl = h;
							ParabPk_Info[j].front_bl_index = bl_region_id[h];
							break;
						}
					}

					// Likewise scans forward from the point after the end for the nearest numbered
					// baseline region.
					parabarea[j] = ParabPk_Info[j].endloc;
					for (h = ParabPk_Info[j].endloc + 1; h <= maxCount; h++)
					{
						if (bl_region_id[h] > 0)
						{
							ParabPk_Info[j].near_rear_bl = h;
							ParabPk_Info[j].rear_bl_index = bl_region_id[h];
							break;
						}
					}

					indextoarea[j] = j;
					pkloc[j] = j;
					// Sized for the segment length plus the unused slot 0. For example, startloc
					// 40 and endloc 44 copy Amp[40..44] into region_amp[1..5].
					region_amp = new double[ParabPk_Info[j].endloc - ParabPk_Info[j].startloc + 1 + 1];
					Array.Copy(Amp, Valleys[i].loc, region_amp, 1, ParabPk_Info[j].endloc - ParabPk_Info[j].startloc + 1);
					ParabPk_Info[j].maxamp = Maxval(region_amp);
					pkht[j] = ParabPk_Info[j].maxamp;
					ParabPk_Info[j].minamp = Minval(region_amp);
					pkmins[j] = ParabPk_Info[j].minamp;
					// Maxloc and Minloc work on the 1-based copy, so adding startloc turns them
					// back into scan positions, offset as Maxloc defines it.
					ParabPk_Info[j].maxloc = Maxloc(region_amp) + ParabPk_Info[j].startloc;
					ParabPk_Info[j].minloc = Minloc(region_amp) + ParabPk_Info[j].startloc;
					ParabPk_Info[j].startamp = Valleys[i].amp;
					ParabPk_Info[j].endamp = Valleys[i + 1].amp ;

                }
			}

			// Fewer than three accepted segments means no parabola is attempted, and
			// b_parabolic_fit and best_parab are left as they were.
			if (j >= 3)
			{
                Array.Resize(ref pkht, j + 1);
                Array.Resize(ref ParabPk_Info, j + 1);
                Array.Resize(ref indextoarea, j + 1);
                Array.Resize(ref pkmins, j + 1);
                Array.Resize(ref xpkmins, j + 1);
                Array.Resize(ref parabarea, j + 1);
                Array.Resize(ref pkloc, j + 1);
                if (gotdebug)
				{
					tempStr = "";
					DebugWrite(1, tempStr);
				}

				// Each segment's peak count includes every listed peak whose apex lies strictly
				// between its nearest front and rear baseline points, so overlapping spans can
				// count the same peak.
				for (i=1;i<=j;i++)
				{
					// count the peaks within parabola segment region
					n = 0;
					max_n = peakcount;
					for (h = 1; h <= max_n; h++)
					{
						if (peaklist[h].maxloc > ParabPk_Info[i].near_front_bl)
						{
							if (peaklist[h].maxloc < ParabPk_Info[i].near_rear_bl)
							{
								ParabPk_Info[i].adjacent_peaks = ParabPk_Info[i].adjacent_peaks + 1;
								n = n + 1;
							}
						}
					}
					// Segments with fewer than three such peaks get zero bounds. In the later
					// totalpts sum each of them adds 0 - 0 + 1 = 1.
					if (n < 3)
					{
						ParabPk_Info[i].startloc = 0;
						ParabPk_Info[i].endloc = 0;
					}
				}

				k = 0;

				max_n = j;

				// Picks the segment with the largest peak count above two. Because the comparison
				// is strict, the earliest segment wins a tie; k stays 0 if none qualifies.
				for (i = 1; i <= max_n; i++)
				{
					if (ParabPk_Info[i].adjacent_peaks > 2)
					{
						if (k == 0)
						{
							k = i;
						}
						else if (ParabPk_Info[i].adjacent_peaks > ParabPk_Info[k].adjacent_peaks)
						{
							k = i;
						}
					}
				}

				if (k >= 1)
				{

					{
						// The baseline level at each end comes from that baseline region's
						// straight line, intercept + position × slope. It is used only when the
						// region index is within 1..bl_reg_index; otherwise the amplitude stays
						// 0.0.
						i = ParabPk_Info[k].front_bl_index;

						if (i > 0)
                        {
                            if (i <= bl_reg_index)
                            {
                                near_start_bl = ParabPk_Info[k].near_front_bl;
                                FrontBlAmp = bl_region[i].intercept + near_start_bl * bl_region[i].slope;
                            }
                        }

                        i = ParabPk_Info[k].rear_bl_index;
						if (i > 0)
                        {
                            if (i <= bl_reg_index)
                            {
                                near_end_bl = ParabPk_Info[k].near_rear_bl;
                                EndBlAmp = bl_region[i].intercept + near_end_bl * bl_region[i].slope;
                            }
                        }
						if (gotdebug)
						{
						tempStr = "\r\nBest fitregion: " + k + " adjacent_pks: " + ParabPk_Info[k].adjacent_peaks + " front_bl_loc: " + near_start_bl + " rear_bl_loc: " + near_end_bl + " front_bl_fit: " + Microsoft.VisualBasic.Strings.Format(FrontBlAmp, "0.0") + " rear_bl_fit: " + Microsoft.VisualBasic.Strings.Format(EndBlAmp, "0.0");
						DebugWrite(1, tempStr);
						tempStr = " ";
						DebugWrite(1, tempStr);

						for (i = 1; i <= j; i++)
						{
							tempStr = "" + i + "  fitrgn [ " + ParabPk_Info[i].startloc + " : " + ParabPk_Info[i].endloc + " ]  maxHT: " + Microsoft.VisualBasic.Strings.Format(ParabPk_Info[i].maxamp, "0") + "  maxloc: " + ParabPk_Info[i].maxloc + "  len : " + (ParabPk_Info[i].endloc - ParabPk_Info[i].startloc + 1) + "  minHT:  " + Microsoft.VisualBasic.Strings.Format(ParabPk_Info[i].minamp, "0") + "  minloc: " + ParabPk_Info[i].minloc;
							DebugWrite(1, tempStr);
						}
						DebugWrite(1);
						}
					}

				    // Reorders indextoarea by segment height. The loop below walks from position j
				    // down, and the entry met first sets maxmax.
				    Area_Sort(ref j, ref pkht, ref indextoarea);

					for (i = j; i >= 1; i += -1)
					{
						h = indextoarea[i];
						if (i == j)
						{
							maxmax = ParabPk_Info[h].maxamp;
						}
						tempStr = "" + i + "  maxHT: " + Microsoft.VisualBasic.Strings.Format(ParabPk_Info[h].maxamp, "0") + "  maxloc: " + ParabPk_Info[h].maxloc + "  fitrgn [ " + ParabPk_Info[h].startloc + " : " + ParabPk_Info[h].endloc + " ]  len : " + (ParabPk_Info[h].endloc - ParabPk_Info[h].startloc + 1) + "  minHT:  " + Microsoft.VisualBasic.Strings.Format(ParabPk_Info[h].minamp, "0");
						if (gotdebug)
						{
							DebugWrite(1, tempStr);
						}
						// Sums the lengths of all segments, not just the chosen one; the fit later
						// needs more than 7.
						totalpts = totalpts + (ParabPk_Info[h].endloc - ParabPk_Info[h].startloc + 1);
					}

					if (gotdebug)
					{
						tempStr = "";
                        DebugWrite(1, tempStr);
					}

					if (j >= 3)
					{
						// Sorts the segment minima the same way; pkloc[1] then names the segment
						// whose minimum is taken as Minimum.
						Area_Sort(ref j, ref pkmins, ref pkloc);
						i = pkloc[1];  // now find minimum of minimums
						Minimum = ParabPk_Info[i].minamp;
						if (gotdebug)
						{
							tempStr = "totalpts = " + totalpts + "  min in fitregion: " + i + ";  minimum: " + Microsoft.VisualBasic.Strings.Format(ParabPk_Info[i].minamp, "0") + "  minloc: " + ParabPk_Info[i].minloc + "\r\n";
							DebugWrite(1, tempStr);
						}

						// now locate minimum-samples only from min to the minimum of the minimums

						n = (near_end_bl - near_start_bl) / z;
						regstats = new Statistics[2];
						// n is the block width from integer division. For example, near_start_bl
						// 100 and near_end_bl 250 give n = 150 / 30 = 5, so the span must cover at
						// least 90 points. The 30 blocks then read Amp[100..249].
						if (n >= 3)
						{
							h = near_start_bl;
							Sampled_Rtn = new double[z+1];
							Sampled_Area = new double[z + 1];
							q = 0;
							startval = 1;
							// h keeps advancing across blocks, so the blocks are contiguous and
							// never overlap.
							for (i = 1; i <= z; i++)
							{
								X = new double[n + 1];
								Y = new double[n + 1];
								for (t = 1; t <= n; t++)
								{    // identify peak values
									X[t] = h;
									Y[t] = Amp[h];
									h = h + 1;
								}
								// t is the scan position of the block's lowest amplitude.
								t = (int)System.Math.Round(X[Minloc(Y)]);
								// Block minima on baseline or zeroed-out points are dropped.
								if (!(GC_Baseline[t] || Zeroed_Out[t]))
								{
									is_peak = false;
									// j is reused here as a cursor into Valleys. A valley at t
									// with both peak1 and peak2 set is treated as a peak and
									// skipped. The scan stops once valleys pass t.
									for (j = startval; j <= valley_count; j++)
									{
										if ((Valleys[j].loc == t) && (Valleys[j].peak1 > 0) && (Valleys[j].peak2 > 0))
										{
											// peak is not min, it is a peak
											is_peak = true;  // so skip it
											break;
										}
										// search valleys version
										if (Valleys[j].loc > t)
										{
											break;  // no point iterating through the rest
										}
									}
									if (!is_peak)
									{
										// Block minima rise with each block, so the next search
										// can resume at this valley instead of at 1.
										startval = j;
										q = q + 1;
										Sampled_Rtn[q] = t;  
										Sampled_Area[q] = Minval(Y);
									}
								}
							}
							// At least four kept minima are needed before any statistics or fits.
							if (q >= 4)
							{
                            Array.Resize(ref Sampled_Rtn, q + 1);
                            Array.Resize(ref Sampled_Area, q + 1);
                            if (gotdebug)
								{
									for (n = 1; n <= q; n++)
									{
										tempStr = "" + n + "," + (int)System.Math.Round(Sampled_Rtn[n]) + "," + Microsoft.VisualBasic.Strings.Format(Sampled_Area[n], "0");
										DebugWrite(1, tempStr);
									}
								}
                            regstats[0].maximum = -1e+15;
							regstats[0].minimum = 1e+15;
							n = 1;
							o = 0;
							// StatMe gets 1 and q as the range, filling regstats[0] with the
							// minimum, maximum, mean, stddev and their locations over
							// Sampled_Area[1..q].
							StatMe(ref Sampled_Area, ref regstats, ref n, ref q, ref o, ref q);
							// Zero spread means all sampled minima are equal, and nothing is
							// fitted.
							if ((regstats[0].stddev > 0) && (totalpts > 7))
							{
								if (gotdebug)
								{
									DebugWrite(1);
									tempStr = "Here comes the sampled minimum points \r\n" + " min: " + (int)System.Math.Round(regstats[0].minimum) + " minloc: " + (int)System.Math.Round(Sampled_Rtn[regstats[0].minloc]) + " max: " + (int)System.Math.Round(regstats[0].maximum) + " maxloc: " + (int)System.Math.Round(Sampled_Rtn[regstats[0].maxloc]);
									DebugWrite(1, tempStr);
                                    DebugWrite(1);
									for (i = 1; i <= q; i++)
									{
										tempStr = "" + (int)System.Math.Round(Sampled_Rtn[i]) + "," + (int)System.Math.Round(Sampled_Area[i]);
										DebugWrite(1, tempStr);
									}
								}

								// The straight-line fit is kept in regstats[0] only for the debug
								// report.
								LSF(ref Sampled_Rtn, ref Sampled_Area, ref q, ref intcpt, ref slope, ref R_Squared, ref fit_sd);
								regstats[0].slope = slope;
								regstats[0].intercept = intcpt;

								regstats[0].rr = R_Squared;
								regstats[0].fitstd = fit_sd;
								zamp = new double[4];
								k = 0;
								poly_order = 2;
								// The quadratic over all q samples is reported only; zamp[0..2]
								// hold the constant, X and X² terms.
								regresspoly(ref Sampled_Rtn, ref Sampled_Area, ref q, ref zamp, ref poly_order, ref R_Squared, ref k);
                            if (gotdebug)
								{
									tempStr = "\r\nsampled PARABOLIC fit  from: " + (int)System.Math.Round(Sampled_Rtn[1]) + "  to: " + (int)System.Math.Round(Sampled_Rtn[Microsoft.VisualBasic.Information.UBound(Sampled_Rtn, 1)]) + "\r\nlinear fit R^2 = " + Microsoft.VisualBasic.Strings.Format(regstats[0].rr, "0.0000") +

										"slope: " + Microsoft.VisualBasic.Strings.Format(slope, "0.0000") + "  excludes peaks,baselines and contains: " + q + "  points\r\nREGION  min: " + Microsoft.VisualBasic.Strings.Format(regstats[0].minimum, "0") + "  max: " + Microsoft.VisualBasic.Strings.Format(regstats[0].maximum, "0") + "  mean: " + Microsoft.VisualBasic.Strings.Format(regstats[0].mean, "0.00") + "  %sd: " + Microsoft.VisualBasic.Strings.Format(100 * regstats[0].stddev / regstats[0].mean, "0.00") + "\r\nY  =  " + Microsoft.VisualBasic.Strings.Format(zamp[0], "0.000000E+0") + " + " + Microsoft.VisualBasic.Strings.Format(zamp[1], "0.000000E+0") + " X + " + Microsoft.VisualBasic.Strings.Format(zamp[2], "0.000000E+0") + " X^2 ;  R^2 = " + Microsoft.VisualBasic.Strings.Format(R_Squared, "0.0000") + "\r\n";

									DebugWrite(1, tempStr);

								}
								{
									// look for alternative solutions centered on the sampled maximum
									// This should reduce the chance of a single bad value destroying a good fit
									i = Maxloc(Sampled_Area);
									// Needs eight samples on each side of the highest sampled
									// minimum, so q must be at least 18 for any subset to be
									// fitted.
									if ((i > 8) && (i < q - 8))
									{
										// p = 2..8 fits windows of 5, 7, ..., 17 points centred on
										// i.
										for (p = 2; p <= 8; p++)
										{
											// set up subset +- p points centered on i
											X = new double[2 * p + 1 + 1];
											Y = new double[2 * p + 1 + 1];
                                        j = 0;
                                        // j ends as the window size 2p + 1.
                                        for (k = i - p; k <= i + p; k++)
											{
                                        j = j + 1;
                                        X[j] = Sampled_Rtn[k];
                                        Y[j] = Sampled_Area[k];

                                }

                                poly_order = 2;
                                // k is passed in again after serving as the window loop variable.
                                regresspoly(ref X, ref Y, ref j, ref zamp, ref poly_order, ref R_Squared, ref k);
											Rsq_arr[p] = R_Squared;

											// all the calc was prep to do this
											if (R_Squared > best_parab[analysis_pass].rsquared)
											{
												// The 5-point window (p = 2) can never be stored. A
												// better window stores its own coefficients but
												// takes start and end indices from the whole sampled
												// range, Sampled_Rtn[1] and Sampled_Rtn[q].
												if (j > 5)
												{
												best_parab[analysis_pass].start_index = (int)System.Math.Round(Sampled_Rtn[1]);
												best_parab[analysis_pass].end_index = (int)System.Math.Round(Sampled_Rtn[q]);
												best_parab[analysis_pass].rsquared = R_Squared;
												best_parab[analysis_pass].const_coef = zamp[0];
												best_parab[analysis_pass].x_coef = zamp[1];
												best_parab[analysis_pass].xsquared_coef = zamp[2];
												   }
                                        }
											if (gotdebug)
											{
												tempStr = "\r\nsampled PARABOLIC using " + j + "  points from:  " + (int)System.Math.Round(X[1]) + "  to: " + (int)System.Math.Round(X[j]) + "\r\nY  =  " + Microsoft.VisualBasic.Strings.Format(zamp[0], "0.000000E+0") + " + " + Microsoft.VisualBasic.Strings.Format(zamp[1], "0.000000E+0") + " X + " + Microsoft.VisualBasic.Strings.Format(zamp[2], "0.000000E+0") + " X^2 ;  R^2 = " + Microsoft.VisualBasic.Strings.Format(R_Squared, "0.0000");
												DebugWrite(1, tempStr);
											}
                                    }
									}
								}
									
									// The test reads whatever best_parab[analysis_pass] holds,
									// including a fit stored before this call.
									if(best_parab[analysis_pass].rsquared>0.7)
                                {
											b_parabolic_fit = true;
											if (gotdebug)
											{
												DebugWrite(1);
												tempStr = "Here comes the final parabola data points ";
												DebugWrite(1, tempStr);
												DebugWrite(1);

												for (i = 1; i <= q; i++)
												{
													tempStr = "" + (int)System.Math.Round(Sampled_Rtn[i]) + "," + (int)System.Math.Round(Sampled_Area[i]);
													DebugWrite(1, tempStr);
												}
											}
											{
												double c, b, a;
												double xpt, ypt, r;
												c = best_parab[analysis_pass].xsquared_coef;
												b = best_parab[analysis_pass].x_coef;
												a = best_parab[analysis_pass].const_coef;
												// move front and rear func points IF front or rear parabola equation point is inside one of the fit valleys and the rt for that valley
												// is outside the calc'd rt for the peak...
												r = -(b / (2 * c));
												// The vertex of Y = a + bX + cX² is at X = −b /
												// (2c), with height a − b² / (4c).
												ypt = a - b * b / (4 * c);
												tempStr = "\r\n Vertex of parabola near Y = " + (int)System.Math.Round(ypt) + "  X = " + (int)System.Math.Round(r);
												if (gotdebug)
												{
													DebugWrite(1, tempStr);
												}
												// if there is a hole in the baseline make sure the point added is in the hole
												if (FrontBlAmp > EndBlAmp)
												{
													ypt = 0;
													if ((int)System.Math.Round(r) < near_end_bl)
													{
														// The baseline level at the vertex comes from a
														// straight line between the front and rear baseline
														// amplitudes. For example, 500 at 100 and 200 at 250
														// with r = 175 give 200 + 75/150 × 300 = 350. A
														// vertex outside the span gives 0.
														ypt = EndBlAmp + (double)(near_end_bl - (int)System.Math.Round(r)) / (near_end_bl - near_start_bl) * (FrontBlAmp - EndBlAmp);
													}
												}
												else if (EndBlAmp > FrontBlAmp)
												{
													ypt = 0;
													if ((int)System.Math.Round(r) > near_start_bl)
													{
														ypt = FrontBlAmp + (double)((int)System.Math.Round(r) - near_start_bl) / (near_end_bl - near_start_bl) * (EndBlAmp - FrontBlAmp);
													}
												}
												else
												{
													ypt = FrontBlAmp;
												}
												// A baseline level of zero or less leaves the
												// indices unchanged.
												if (ypt > 0)
												{
													// Shifting the constant term down by the baseline
													// level makes the roots below the X positions where
													// the parabola meets that baseline.
													a = a - ypt;
													// xpt is the intermediate of the quadratic root
													// formula that avoids cancellation; the two roots
													// are then xpt / c and a / xpt.
													xpt = -(b + Math.Sign(b) * Math.Sqrt(b * b - 4 * c * a)) / 2;

													parabola_mincut_pt = xpt / c;
													parabola_maxcut_pt = a / xpt;
													// The roots are ordered so mincut is the smaller X.
													if (parabola_mincut_pt > parabola_maxcut_pt)
													{
														xpt = parabola_mincut_pt; //swap vars
														parabola_mincut_pt = parabola_maxcut_pt;
														parabola_maxcut_pt = xpt;
													}
													tempStr = "";
													// The start index moves only forward, and only to a
													// crossing that lies before the vertex.
													if (((int)System.Math.Round(parabola_mincut_pt) > best_parab[analysis_pass].start_index) && ((int)System.Math.Round(parabola_mincut_pt) < (int)System.Math.Round(r)))
													{
														tempStr = "Move parab.start_index from: " + best_parab[analysis_pass].start_index + "  to: " + (int)System.Math.Round(parabola_mincut_pt) + "\r\n";

														best_parab[analysis_pass].start_index = (int)System.Math.Round(parabola_mincut_pt);
													}
													// The end index moves only backward, and only to a
													// crossing that lies after the vertex.
													if (((int)System.Math.Round(parabola_maxcut_pt) < best_parab[analysis_pass].end_index) && ((int)System.Math.Round(parabola_maxcut_pt) > (int)System.Math.Round(r)))
													{
														tempStr = "" + tempStr + "Move parab.end_index from: " + best_parab[analysis_pass].end_index + "  to: " + (int)System.Math.Round(parabola_maxcut_pt);

														best_parab[analysis_pass].end_index = (int)System.Math.Round(parabola_maxcut_pt);
													}
													// tempStr stays empty unless an index moved, so the
													// length test writes only when something changed.
													if (gotdebug && Microsoft.VisualBasic.Strings.Len(tempStr) > 20)
													{
														DebugWrite(1, tempStr);
													}
												}
											}
										}
										else
										{
											string debuginfo;
											// Below the 0.7 threshold b_parabolic_fit is left
											// unchanged.
											debuginfo = "Aborting parabola; R^2 > 0.7 not obtained";
											if (gotdebug)
											{
												DebugWrite(1, debuginfo);
											}
									}
								}

							}
						}
					}
				}
			}
		}
		

	}
}

/*
 * Scores synthetic peptide candidates against their MS/MS spectra and writes the passing spectrum
 * matches back onto each candidate. For each candidate that has no links and has spectra, it
 * builds a sequence from the candidate's synthetic locations and modifications, computes its
 * monoisotopic mass and, per spectrum, a precursor m/z. A spectrum goes on only if its nearest
 * selected ion lies inside the MS/MS window. Predicted fragment ions are then matched against the
 * most intense peaks, and CalculateMSMSMatchRates turns the matched peak indices into a
 * matched-ion rate and an SPI. These two values are blended into one score that is checked against
 * a threshold. A separate routine merges each isotope cluster's heights into its lowest-m/z peak.
 */
namespace Agilent.ProteinTools.PeptideServer
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Linq;
	using System.Text.RegularExpressions;
    using System.Xml.Serialization;
	using Agilent.MassSpectrometry.DataAnalysis;
	using Agilent.ProteinTools.DataDictionary_Sequence;


	public partial class PeptideMatch : IMatchMgr
	{
#region "MSMS Match"
		/// <summary>
		/// Works in place on the elements of the passed collection: each candidate's
		/// BioMatchMsMsDetails list only gains entries, and nothing is cleared first, so running it
		/// twice on the same list adds duplicates.
		/// </summary>
		private void DoSyntheticMSMSMatch(ref SyntheticMatchInformationCollection arrIntactSynMatchList, MatchParameters matchParams)
		{
			Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
			try
			{
				if ((arrIntactSynMatchList == null) || (matchParams == null))
				{
					Trace.WriteLineIf(ts.TraceVerbose, "Error - DoSyntheticMatch input argument is null");
					throw (new ArgumentNullException("Error - DoSyntheticMatch input argument is null"));
				}

				int arraycount = arrIntactSynMatchList.Count;
				for (int x = 0; x < arraycount; x++)
				{
					SyntheticMatchInformation tempSyntheticMatch = arrIntactSynMatchList[x];
					// Candidates carrying links are logged and skipped, so they never get MS/MS
					// details.
					if (tempSyntheticMatch.Links.Count > 0)
					{
						Trace.WriteLineIf(ts.TraceError, "Error - DoSyntheticMatch not support links for MSMS sequence matching.");
						continue;
					}

					if (tempSyntheticMatch.cpdMSMSSpectra == null)
					{
						continue;
					}

					// The temporary sequence has one chain/sub-sequence pair per synthetic
					// location plus all candidate modifications; its computed mono mass is the
					// neutral M used for every spectrum of this candidate.
					SequenceInformation tmpSeqInfoforMass = new SequenceInformation();

					int totalPos = tempSyntheticMatch.SyntheticLocations.Count;
					tmpSeqInfoforMass.Chains = new string[totalPos];
					tmpSeqInfoforMass.Sequences = new string[totalPos];
					for (int p = 0; p < totalPos; p++)
					{
						tmpSeqInfoforMass.Chains[p] = tempSyntheticMatch.SyntheticLocations[p].ChainName;
						tmpSeqInfoforMass.Sequences[p] = tempSyntheticMatch.SyntheticLocations[p].SubSequence;
					}

					foreach (SequenceModification mod in tempSyntheticMatch.Modifications)
					{
						tmpSeqInfoforMass.Modifications.Add(mod);
					}

					string seqFormula;
					double seqMono, seqAvg, seqMostAbundant;
					ComputeAllSequenceInfo(tmpSeqInfoforMass, out seqFormula, out seqMono, out seqAvg, out seqMostAbundant);
					tmpSeqInfoforMass.SequenceMonoMass = seqMono;
					tmpSeqInfoforMass.SequenceAvgMass = seqAvg;
					tmpSeqInfoforMass.SequenceFormula = seqFormula;

					#region "Get SequenceMonoMass"
					tmpSeqInfoforMass.SequenceMonoMass = tmpSeqInfoforMass.SequenceMonoMass;

					// Only PosIons are considered now
					string protonFormula = "H";

					double protonMonoMass = 0;
					double protonAvgMass = 0;
					double protonApexMass = 0;
					IChemDataDictionary dd = _dataDictionary;
					// Positive ions only: the proton mass is taken as the monoisotopic mass of the
					// formula "H" from the data dictionary, looked up once per candidate.
					dd.GetFormulaMass(protonFormula, out protonMonoMass, out protonAvgMass, out protonApexMass);
					#endregion

					int Count = tempSyntheticMatch.cpdMSMSSpectra.Count;
					for (int i = 0; i < Count; i++)
					{
						// A fresh details object per spectrum collects fragment hits; it is kept
						// only if at least one fragment matches and the score passes the
						// threshold.
						BioMatchMsMsDetails matchedMsMsDetails = new BioMatchMsMsDetails();
						// msms match
						if (tempSyntheticMatch.cpdMSMSSpectra[i] == null)
						{
							continue;
						}

						#region "Get precursor ion M+ZH mass"

						int TempSpectraChargeState = (int)tempSyntheticMatch.cpdMSMSSpectra[i].Description.MSDetails.ChargeState;
						double precursorMZ;
						if (TempSpectraChargeState != 0)
						{
							// Precursor m/z for positive ions is (M + z·H) / |z|, with protonMonoMass as the
							// mono mass of "H". Example: M = 1000.0, z = 2, H ≈ 1.0078 gives
							// (1000.0 + 2.0156) / 2 ≈ 501.008.
							precursorMZ = (tmpSeqInfoforMass.SequenceMonoMass + TempSpectraChargeState * protonMonoMass) / Math.Abs(TempSpectraChargeState); ;
						}
						else
						{
							// With charge 0 there is no division, so the neutral mono mass itself
							// is compared with the selected ions.
							precursorMZ = tmpSeqInfoforMass.SequenceMonoMass;
						}
						#endregion

						#region "Get nearest spectra m/z"
						// If the spectrum has no m/z of interest, nearestMSMSmz stays 0 and the
						// window test below rejects the spectrum unless the precursor window
						// reaches down to 0.
						double nearestMSMSmz = 0;
						double deltaMSMSmz = 0;

						int SelectedNumOfIons = ((CollectionBase)tempSyntheticMatch.cpdMSMSSpectra[i].Description.MSDetails.MZOfInterest).Count;

						// Seeding the delta with the first range's distance and then using <=
						// makes the loop settle on the closest center; on equal distances the
						// later range wins.
						if (SelectedNumOfIons >= 1)
						{
							CenterWidthRange pp = tempSyntheticMatch.cpdMSMSSpectra[i].Description.MSDetails.MZOfInterest[0] as CenterWidthRange;
							deltaMSMSmz = Math.Abs(precursorMZ - pp.Center);
						}

						foreach (IRange ele in tempSyntheticMatch.cpdMSMSSpectra[i].Description.MSDetails.MZOfInterest)
						{

							CenterWidthRange pp = ele as CenterWidthRange;

							double newDif = Math.Abs(precursorMZ - pp.Center);
							if (newDif <= deltaMSMSmz)
							{
								deltaMSMSmz = newDif;
								nearestMSMSmz = pp.Center;
							}
						}
						#endregion

						// Window is either absolute in Da or relative in ppm of the computed
						// precursor m/z; for example 10 ppm at 501.008 gives 10 / 1e6 × 501.008 ≈
						// 0.0050.
						double precursorWindowMZ = 0;
						if (matchParams.WindowTypeMSMS == E_MASSWINDOWTYPE.Da)
						{
							precursorWindowMZ = matchParams.WindowMSMS;
						}
						else
						{
							if (precursorMZ != 0.0)
							{
								precursorWindowMZ = (matchParams.WindowMSMS / 1000000) * precursorMZ;
							}
						}

						// The spectrum is dropped unless the nearest selected ion lies within
						// precursorMZ ± window, bounds included.
						if ((nearestMSMSmz < precursorMZ - precursorWindowMZ) || (nearestMSMSmz > precursorMZ + precursorWindowMZ))
						{
							continue;
						}

						#region "Get fragment ion information"
						FragmentIonInformationCollection newIncompleteIons;
						// Fragments are predicted using the spectrum's precursor charge, so the
						// same candidate can yield different ion sets for different spectra.
						GetPredictedMSMSFragmentIonsForSyntheticPeptide(tmpSeqInfoforMass, TempSpectraChargeState, out newIncompleteIons);
						#endregion

						IPeakList cpdMSMSPeaks = ((IFXData)tempSyntheticMatch.cpdMSMSSpectra[i]).PeakList;
						IPeakList msmsPeaks = cpdMSMSPeaks;

						List<int> PeakIDList = new List<int>();
						List<int> IndexList = new List<int>();
						List<int> IndexInTop25PeaksList = new List<int>();

						// UseTopPeak sets how many peaks are requested, ranked by height; only
						// those peaks take part in matching and scoring.
						int SPtoUse = (int)matchParams.UseTopPeak;
						PeakIDList = msmsPeaks.MostSignificantPeaks(ResultAttribute.Height, SignificantPeaks.Select, SPtoUse);

						// loop the ID first, if no this ID, use the index array.
						if (PeakIDList.Count > 0)
						{
							// Peak IDs are converted to list indices, dropping duplicate indices.
							foreach (int peakid in PeakIDList)
							{
								int Index = msmsPeaks.IndexFromID(peakid);

								if (!IndexList.Contains(Index))
								{
									IndexList.Add(Index);
								}
							}
						}

						// Clones of the chosen peaks are copied in their original index order into
						// a new list, so edits to it leave the spectrum's own peak list untouched.
						IPeakList top25msmsPeakList = new MsPeakList<MsPeak>();
						for (int p = 0; p < msmsPeaks.Count(); p++)
						{
							if (IndexList.Contains(p))
							{
								IMsPeak tcp = msmsPeaks[p].Clone() as IMsPeak;
								if (!top25msmsPeakList.Contains(tcp))
								{
									top25msmsPeakList.Add(tcp);
								}
							}
						}

						int FragCount = newIncompleteIons.Count;
						foreach (FragmentIonInformation curIon in newIncompleteIons)
						{

							foreach (FragmentIonInfoDetails Eachdetails in curIon.FragmentIonDetails)
							{
								double ProductIonMZ = Eachdetails.FragmentIonMZ;
								int ProductIonZ = Eachdetails.FragmentIonZ;

								// The fragment window uses the same Da/ppm rule as the precursor
								// but relative to this fragment's m/z.
								double windowMSMSmz = 0;

								if (matchParams.WindowTypeMSMS == E_MASSWINDOWTYPE.Da)
								{
									windowMSMSmz = matchParams.WindowMSMS;
								}
								else
								{
									if (ProductIonMZ != 0.0)
									{
										windowMSMSmz = (matchParams.WindowMSMS / 1000000) * ProductIonMZ;
									}
								}

								// Every peak in the window is a hit, so one peak can match several
								// fragments and one fragment several peaks; each hit adds a
								// product ion, while the peak index is recorded only once for
								// scoring.
								for (int q = 0; q < top25msmsPeakList.Count(); q++)
								{

									if (top25msmsPeakList[q] == null)
									{
										continue;
									}

									IMsPeak cp = top25msmsPeakList[q] as IMsPeak;
									double cpFragmentMZ = cp.CenterX;

									if (Math.Abs(cpFragmentMZ - ProductIonMZ) <= windowMSMSmz)
									{
										#region "Make sure the charge state is correct"
										// A peak with a known charge state must equal the fragment
										// charge; a peak with no charge state is accepted on m/z
										// alone.
										if (cp.HasValue(ResultAttribute.ChargeState))
										{
											int TempChargeState = cp.ChargeState;
											if (TempChargeState == ProductIonZ)
											{
												BioMatchProductIon thisFragment = new BioMatchProductIon(_emptyBioMatchProductIon);

												thisFragment.ProductIonName = curIon.FragmentIonName;
												thisFragment.ProductIonSequence = curIon.FragmentIonSequence;
												thisFragment.AAonCTerm = curIon.AAonCTerm;
												thisFragment.AAonNTerm = curIon.AAonNTerm;

												thisFragment.ProductIonSequence = curIon.FragmentIonSequence;

												thisFragment.ProductIonMeasuredMZ = cpFragmentMZ;
												thisFragment.ProductIonMeasuredAbundance = cp.Height;
												thisFragment.ProductIonMZ = ProductIonMZ;
												thisFragment.ProductIonZ = Eachdetails.FragmentIonZ;
												matchedMsMsDetails.Fragments.Add(thisFragment);

												if (!IndexInTop25PeaksList.Contains(q))
												{
													IndexInTop25PeaksList.Add(q);
												}
											}
										}
										else
										{
											BioMatchProductIon thisFragment = new BioMatchProductIon(_emptyBioMatchProductIon);

											thisFragment.ProductIonName = curIon.FragmentIonName;
											thisFragment.ProductIonSequence = curIon.FragmentIonSequence;
											thisFragment.AAonCTerm = curIon.AAonCTerm;
											thisFragment.AAonNTerm = curIon.AAonNTerm;

											thisFragment.ProductIonSequence = curIon.FragmentIonSequence;

											thisFragment.ProductIonMeasuredMZ = cpFragmentMZ;
											thisFragment.ProductIonMeasuredAbundance = cp.Height;
											thisFragment.ProductIonMZ = ProductIonMZ;
											thisFragment.ProductIonZ = Eachdetails.FragmentIonZ;
											matchedMsMsDetails.Fragments.Add(thisFragment);

											if (!IndexInTop25PeaksList.Contains(q))
											{
												IndexInTop25PeaksList.Add(q);
											}
										}
										#endregion
									}
								}



							}
						}

						// PrecursorMZ records the measured nearest selected ion, not the computed
						// precursor m/z.
						if (matchedMsMsDetails.Fragments.Count > 0)
						{
							matchedMsMsDetails.PrecursorZ = TempSpectraChargeState;
							matchedMsMsDetails.PrecursorMZ = nearestMSMSmz;
							matchedMsMsDetails.CollisionEnergy = tempSyntheticMatch.cpdMSMSSpectra[i].Description.MSDetails.CollisionEnergy;
							matchedMsMsDetails.FragmentorVoltage = tempSyntheticMatch.cpdMSMSSpectra[i].Description.MSDetails.FragmentorVoltage;
							double tempMatchedRate = 0;
							double tempSPI = 0;

							// Rates are computed over the selected peak list, and each matched
							// peak index is counted once.
							CalculateMSMSMatchRates(top25msmsPeakList, IndexInTop25PeaksList, out tempMatchedRate, out tempSPI);
							matchedMsMsDetails.SPI = tempSPI;

							matchedMsMsDetails.MatchedIonScore = tempMatchedRate;

							// The two contributions are normalised into weights; for example
							// contributions 2 and 1 give weights 2/3 and 1/3, so MatchedIonScore
							// 50 and SPI 80 yield 50×2/3 + 80×1/3 = 60.
							double averageContribution = matchParams.MSMSScoreMatchedIonContribution + matchParams.MSMSScoreSPIContribution;
							double matchedIonRate = matchParams.MSMSScoreMatchedIonContribution / averageContribution;
							double SPIDistribution = matchParams.MSMSScoreSPIContribution / averageContribution;
							matchedMsMsDetails.BioMSMSScore = (matchedMsMsDetails.MatchedIonScore * matchedIonRate) + (matchedMsMsDetails.SPI * SPIDistribution);

							double MSMSScoreThreshold = matchParams.MSMSScoreThreshold;

							// Only spectra scoring at or above MSMSScoreThreshold are attached to
							// the candidate.
							if (matchedMsMsDetails.BioMSMSScore >= MSMSScoreThreshold)
							{
								tempSyntheticMatch.BioMatchMsMsDetails.Add(matchedMsMsDetails);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				throw (ex);
			}
			finally
			{
				Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
			}
		}


		/// <summary>
		/// Produces a cloned peak list in which each isotope cluster is reduced to its lowest-m/z
		/// peak, whose height becomes the sum of the cluster's heights; peaks without a cluster
		/// value are kept as they are.
		/// </summary>
		void DeIsotopingMSMSPeakList(IPeakList msmsPeakListOriginal, out IPeakList msmsPeakListDeisotope)
		{
			Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
			try
			{
				if (msmsPeakListOriginal == null)
				{
					Trace.WriteLineIf(ts.TraceVerbose, "Error - DeIsotopingMSMSPeakList input argument is null");
					throw new ArgumentNullException("Error - DeIsotopingMSMSPeakList input argument is null");
				}

				// clusterProcesseds ensures each cluster number is merged once, when its first
				// peak in index order is reached; removeClusters defers removals so indices stay
				// stable during the scan.
				List<int> clusterProcesseds = new List<int>();
				List<IMsPeak> removeClusters = new List<IMsPeak>();
				msmsPeakListDeisotope = msmsPeakListOriginal.Clone();
				int numOrgPeaks = msmsPeakListOriginal.Count();
				for (int i = 0; i < numOrgPeaks; i++)
				{
					if (msmsPeakListDeisotope[i] == null)
					{
						continue;
					}

					List<IMsPeak> clusterPeaks = new List<IMsPeak>();

					IMsPeak currentPeak = msmsPeakListDeisotope[i] as IMsPeak;
					if (!currentPeak.HasValue(ResultAttribute.IsotopeCluster))
					{
						continue;
					}

					int currentCluster = currentPeak.IsotopeCluster;
					if (clusterProcesseds.Contains(currentCluster))
					{
						continue;
					}

					clusterPeaks.Add(currentPeak);
					// Only later indices are scanned, which is enough because the cluster is
					// handled at its first occurrence.
					for (int j = i + 1; j < numOrgPeaks; j++)
					{
						IMsPeak nextPeak = msmsPeakListDeisotope[j] as IMsPeak;
						if ((nextPeak.HasValue(ResultAttribute.IsotopeCluster)) && (!clusterProcesseds.Contains(nextPeak.IsotopeCluster)) &&
							(nextPeak.IsotopeCluster == currentCluster))
						{
							clusterPeaks.Add(nextPeak);
						}
					}

					clusterProcesseds.Add(currentCluster);
					int numOfPeaks = clusterPeaks.Count();
					double lowestMZ = clusterPeaks[0].CenterX;
					// Because of <=, if several peaks share the lowest m/z the last of them is
					// preserved.
					IMsPeak preservePeak = clusterPeaks[0]; //make the lowest m/z peak the preserved peak
					for (int k = 0; k < numOfPeaks; k++)
					{
						if (clusterPeaks[k].CenterX <= lowestMZ)
						{
							lowestMZ = clusterPeaks[k].CenterX;
							preservePeak = clusterPeaks[k];
						}
					}

					for (int x = 0; x < numOfPeaks; x++)
					{
						// Peaks are compared by m/z, so any peak sharing the lowest m/z is neither
						// summed nor removed. For example, a cluster with peaks 500.0 (height
						// 100), 500.5 (height 60) and 501.0 (height 20) becomes a single peak at
						// 500.0 with height 180.
						if (clusterPeaks[x].CenterX != lowestMZ)
						{
							preservePeak.Height = preservePeak.Height + clusterPeaks[x].Height;
							removeClusters.Add(clusterPeaks[x]);
						}
					}
				}

				// Removals happen after all clusters are merged, by peak reference, skipping any
				// peak no longer present.
				for (int x = 0; x < removeClusters.Count(); x++)
				{
					if (msmsPeakListDeisotope.Contains(removeClusters[x]))
					{
						msmsPeakListDeisotope.Remove(removeClusters[x]);
					}
				}
			}
			catch (Exception ex)
			{
				throw (ex);
			}
			finally
			{
				Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
			}
		}

		/// <summary>
		/// Returns two percentages over the selected peaks: matchedRate is matched index count /
		/// peak count × 100, and SPI is matched height / total height × 100. For example, 5 of 25
		/// peaks matched, holding 400 of a total height of 2000, gives 20 and 20.
		/// </summary>
		void CalculateMSMSMatchRates(IPeakList top25msmsPeakList, List<int> matchedInTop25PeaksIndexList, out double matchedRate, out double SPI)
		{
			Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
			try
			{
				if ((top25msmsPeakList == null) || (matchedInTop25PeaksIndexList == null))
				{
					Trace.WriteLineIf(ts.TraceVerbose, "Error - CalculateMSMSMatchRates input argument is null");
					throw new ArgumentNullException("Error - CalculateMSMSMatchRates input argument is null");
				}

				matchedRate = 0;
				SPI = 0;
				double matchedPeakTotalAbundance = 0;
				double top25PeaksTotalAbundance = 0;

				int matchedNumber = 0;
				int top25PeakNumber = 0;

				// Null entries add no height, but they still count in top25PeakNumber below.
				for (int i = 0; i < top25msmsPeakList.Count(); i++)
				{
					if (top25msmsPeakList[i] == null)
					{
						continue;
					}

					IMsPeak peakTemp = top25msmsPeakList[i] as IMsPeak;
					top25PeaksTotalAbundance = top25PeaksTotalAbundance + peakTemp.Height;

					// A height is added once for each time its index appears in the list, so the
					// list is expected to hold distinct indices, as the caller ensures.
					for (int j = 0; j < matchedInTop25PeaksIndexList.Count(); j++)
					{
						if (i == matchedInTop25PeaksIndexList[j])
						{
							matchedPeakTotalAbundance = matchedPeakTotalAbundance + peakTemp.Height;
						}
					}

				}

				top25PeakNumber = top25msmsPeakList.Count();
				matchedNumber = matchedInTop25PeaksIndexList.Count();

				if (top25PeakNumber != 0)
				{
					// An empty peak list leaves matchedRate at 0 instead of dividing by zero.
					matchedRate = (((double)matchedNumber / (double)top25PeakNumber)) * 100;
				}

				if (top25PeaksTotalAbundance != 0)
				{
					// SPI stays 0 when the total height is 0.
					SPI = ((matchedPeakTotalAbundance / top25PeaksTotalAbundance)) * 100;
				}
			}
			catch (Exception ex)
			{
				throw (ex);
			}
			finally
			{
				Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
			}
		}

#endregion		
	}
}

/*
 * Scores the MS/MS spectra attached to peptide digest matches against predicted fragment ions, and
 * splits artifact matches into one match per distinct placement of their predicted modifications.
 * DoDigestMSMSMatch builds a sequence description for each unlinked match that has spectra. For
 * every spectrum it computes a precursor m/z from the spectrum's charge, and when the spectrum's
 * chosen target m/z falls inside the MS/MS window it matches the strongest peaks against predicted
 * fragments, storing a weighted score if it reaches the threshold. LocatePredictModsByMSMSMatch
 * asks a ModificationAssigner for position sets, removes duplicate sets with TwoListsAreSame,
 * clones the match once for each remaining set, and swaps the clones in for the originals only
 * after the whole collection has been walked. Both methods change the passed collection in place
 * and read modification and formula data from the shared _dataDictionary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;

using Agilent.MassSpectrometry.DataAnalysis;
using Agilent.ProteinTools.DataDictionary_Sequence;

namespace Agilent.ProteinTools.PeptideServer
{
    /// <summary>
    /// .NET implementation of the IMatchMgr Interface.
    /// Results are provided through the IMatchResult Interface.
    /// </summary>
    public partial class PeptideMatch : IMatchMgr
    {
        /// <summary>
        /// Performs an MS/MS spectra match through the provided DigestMatchInformationCollection for all entries in that collection.
        /// </summary>
        /// <param name="arrDigestMatchList">Target matches to be scored against this MSMS match.</param>
        /// <param name="matchParams">MatchParameter</param>
        private void DoDigestMSMSMatch(ref DigestMatchInformationCollection arrDigestMatchList, MatchParameters matchParams)
        {
            // The start marker is traced before the arguments are checked, so the finish marker in
            // the finally block is written even when the null check throws.
            Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
            try
            {
                try
                {
                    // A null collection or null parameters abort the whole run before any match is
                    // touched; individual entries in the collection are not checked here.
                    if (arrDigestMatchList == null || matchParams == null)
                    {
                        Trace.WriteLineIf(ts.TraceVerbose, "Error - DoDigestMSMSMatch input argument is null");
                        throw new ArgumentNullException("Error - DoDigestMSMSMatch input argument is null");
                    }

                    int _numDigestMatches = arrDigestMatchList.Count;

                    // Perform an independent match filter step for features with MS/MS match
                    // Step #1: calculate the MSMS score
                    // Step #2: filter based on MS/MS score

                    // Step #1: calculate the MSMS score
                    // merge all MS/MS spectra for the feature
                    foreach (DigestMatchInformation dmi in arrDigestMatchList)
                    {
                        // Linked matches are skipped with an error trace rather than an exception,
                        // so the remaining entries in the collection are still scored.
                        if (dmi.Links.Count > 0)
                        {
                            //no support for links in new sequence input, only digest matches and artifacts
                            Trace.WriteLineIf(ts.TraceError, "Error - DoDigestMSMSMatch not support links for MSMS sequence matching.");
                            continue;
                        }

                        // Matches without MS/MS spectra are left exactly as they were and receive
                        // no BioMatchMsMsDetails from this pass.
                        if (dmi.cpdMSMSSpectra == null)
                            continue;
                        else
                        {
                            // One chain name and one subsequence are stored per location, in
                            // location order, so index i of both arrays describes the i-th
                            // location of the match.
                            SequenceInformation seqInfo = new SequenceInformation();
                            int ChainNum = dmi.Locations.Count;
                            seqInfo.Chains = new string[ChainNum];
                            seqInfo.Sequences = new string[ChainNum];
                            for (int ChainIndex = 0; ChainIndex < ChainNum; ChainIndex++)
                            {
                                seqInfo.Chains[ChainIndex] = dmi.Locations[ChainIndex].ChainName;
                                seqInfo.Sequences[ChainIndex] = dmi.Locations[ChainIndex].SubSequence;
                            }                            
                            // The Contains check means a modification listed twice on the match
                            // enters seqInfo only once.
                            foreach (SequenceModification sm in dmi.Modifications)
                            {
                                if (!seqInfo.Modifications.Contains(sm))
                                {
                                    seqInfo.Modifications.Add(sm);
                                }
                            }
                            string Formula;
                            double MonoMass = 0.0;
                            double AvgMass = 0.0, AlterationMass = 0.0;
                            // MonoMass and AvgMass returned here are the base masses to which the
                            // predicted modification deltas are added below.
                            ComputeAllSequenceInfo(seqInfo, out Formula, out MonoMass, out AvgMass, out AlterationMass);

                            IChemDataDictionary dictionary = _dataDictionary;

                            //see how much to adjust the total mass by because the user selected a variable modification - just add the deltaMass to the monoMass
                            double deltaMass = 0.0,deltaAvgMass = 0.0;
                            // Predicted modifications are not part of seqInfo.Modifications, so
                            // their mass shifts are looked up by name and summed separately; each
                            // entry counts, so two entries of a modification with a delta of
                            // 15.995 add 31.99.
                            foreach (SequenceModification PM in dmi.PredictedModificationCollection)
                            {
                                IModification dataDictionaryMod = dictionary.GetModification(PM.ModificationName);
                                deltaMass = deltaMass + dataDictionaryMod.ModificationDeltaMass;
                                deltaAvgMass = deltaAvgMass + dataDictionaryMod.ModificationDeltaAvgMass;
                            }

                            // The adjusted monoisotopic mass is the value every spectrum's
                            // precursor m/z is derived from in the loop below.
                            seqInfo.SequenceMonoMass = MonoMass + deltaMass;
                            seqInfo.SequenceAvgMass = AvgMass + deltaAvgMass;
                            string iFormulaHPlus = "H";
                            double iFormulaHPlusMonoMass = 0.0;
                            double iFormulaHPlusAvgMass = 0.0;
                            double iFormulaHPlusPosCharge;
                            // The mass of the formula "H" from the dictionary is used as the mass
                            // added per unit of charge in the precursor m/z formula.
                            dictionary.GetFormulaMass(iFormulaHPlus, out iFormulaHPlusMonoMass, out iFormulaHPlusAvgMass, out iFormulaHPlusPosCharge);

                            int cpdMSMSCount = dmi.cpdMSMSSpectra.Count;
                            for (int index = 0; index < cpdMSMSCount; index++)
                            {
                                // A fresh details object is made per spectrum and is kept only if
                                // it gets at least one matched fragment and its score passes the
                                // threshold.
                                BioMatchMsMsDetails bMatchDetails = new BioMatchMsMsDetails();
                                if (dmi.cpdMSMSSpectra[index] != null)
                                {
                                    //calculate the precursor MZ
                                    int precursorZ = dmi.cpdMSMSSpectra[index].Description.MSDetails.ChargeState;
                                    double curScanPrecursorMZ = 0.0;
                                    // For charge z the precursor m/z is (M + z·H)/|z|; with M =
                                    // 1000 and H ≈ 1.00783 at z = 2 this gives (1000 + 2.01566)/2
                                    // ≈ 501.0078. A negative charge subtracts the H mass, and a
                                    // charge of 0 uses the neutral mass directly as the m/z.
                                    if (precursorZ != 0)
                                    {

                                    curScanPrecursorMZ = (seqInfo.SequenceMonoMass + (double)precursorZ * iFormulaHPlusMonoMass) 
                                        / Math.Abs((double)precursorZ);
                                    }
                                    else
                                    {
                                        curScanPrecursorMZ = seqInfo.SequenceMonoMass;
                                    }

                                    //find the target m/z closest to the precursor m/z
                                    double MZOfInterest = 0;
                                    double distanceToCenter = 0;
                                    // The search is seeded with the distance to the first target
                                    // range; when the spectrum has no target ranges the loop below
                                    // does nothing and MZOfInterest stays 0.
                                    int moiCount = dmi.cpdMSMSSpectra[index].Description.MSDetails.MZOfInterest.Count;
                                    if (moiCount >= 1)
                                    {
                                        CenterWidthRange moiRange = dmi.cpdMSMSSpectra[index].Description.MSDetails.MZOfInterest[0] as CenterWidthRange;
                                        distanceToCenter = Math.Abs(curScanPrecursorMZ - moiRange.Center);
                                    }
                                    foreach (IRange m_iRange in dmi.cpdMSMSSpectra[index].Description.MSDetails.MZOfInterest)
                                    {
                                        CenterWidthRange iRange = m_iRange as CenterWidthRange;
                                        double currentDistance = Math.Abs(curScanPrecursorMZ - iRange.Center);
                                        // The comparison is <=, so the first range always matches
                                        // its own seeded distance and ties are won by the later
                                        // range; with targets 500.9 and 501.1 and a precursor of
                                        // 501.0 the second is chosen.
                                        if (currentDistance <= distanceToCenter)
                                        {
                                            //found a closer target m/z
                                            distanceToCenter = currentDistance;
                                            MZOfInterest = iRange.Center;
                                        }
                                    }
                                    double massTol = 0.0;
                                    // A Daltons window is used as is; any other window type is
                                    // read as parts per million of the precursor m/z, so 20 at
                                    // 501.0078 gives about 0.0100. A zero precursor m/z leaves the
                                    // tolerance at 0.
                                    if (matchParams.WindowTypeMSMS == E_MASSWINDOWTYPE.Daltons)
                                    {
                                        massTol = matchParams.WindowMSMS;
                                    }
                                    else if (curScanPrecursorMZ != 0.0)
                                    {
                                        massTol = (matchParams.WindowMSMS / 1000000) * (curScanPrecursorMZ);
                                    }
                                    //if the target m/z is within mass tolerance then that MS/MS is precursor for the target
                                    if ((MZOfInterest >= (curScanPrecursorMZ - massTol)) && ( MZOfInterest <= (curScanPrecursorMZ + massTol)))
                                    {
                                        // Only spectra whose chosen target m/z lies within the
                                        // window, inclusive at both ends, reach fragment matching;
                                        // the others add nothing to the match.
                                        FragmentIonInformationCollection fragmentIonInfoCol;
                                        // Fragments are predicted for this digest at the precursor
                                        // charge; each item carries one or more charge-state
                                        // details that are each matched separately below.
                                        GetPredictedMSMSFragmentIonsForProteinDigest(dmi, precursorZ, out fragmentIonInfoCol);
                                        int ionCount = fragmentIonInfoCol.Count;

                                        //Now compute the MS/MS match score
                                        IPeakList massSpecPeakList = dmi.cpdMSMSSpectra[index].PeakList;

                                        //Implement "Use Top Peak" to filter peaks used in SPI and SIC
                                        IPeakList unfilteredPeakList = massSpecPeakList; 

                                        // These lists hold, in turn, the IDs of the strongest
                                        // peaks, their positions in the unfiltered list, and the
                                        // positions in filteredPeakList of peaks that matched a
                                        // fragment.
                                        List<int> ArrMostSignificantIDs = new List<int>();
                                        List<int> ArrMostSignificantIndexes = new List<int>();
                                        List<int> peaksUsedInMSMSScoring = new List<int>();

                                        //number of top peaks to retain - in new way to calculate MSMS Score: this is "N" used in 85th Pecentile of abundance of T.R. and use N largest peak to calculate SPI
                                        int numPeaksToUseForMSMSScoring = (int)matchParams.UseTopPeak;
                                        
                                        //returns a list of index ID
                                        ArrMostSignificantIDs = unfilteredPeakList.MostSignificantPeaks(ResultAttribute.Height, SignificantPeaks.HighestPeaks, numPeaksToUseForMSMSScoring);

                                        // MostSignificantPeaks returns peak IDs rather than
                                        // positions, so each ID is mapped through IndexFromID to
                                        // its position in the unfiltered list, and a position seen
                                        // twice is stored once.
                                        if (ArrMostSignificantIDs.Count > 0)
                                        {
                                            //Need to convert the array of indices and convert to the array of indexes because
                                            //we need to iterate through by an index that corresponds to the insertion indexes in the
                                            //IPeakList returned.                                             
                                            foreach (int iID in ArrMostSignificantIDs)
                                            {
                                                int piIndex = unfilteredPeakList.IndexFromID(iID);
                                                if (!ArrMostSignificantIndexes.Contains(piIndex))
                                                {
                                                    ArrMostSignificantIndexes.Add(piIndex);
                                                }
                                            }
                                        }
                                        //retains the peaks used for MS/MS scoring                                        
                                        IPeakList filteredPeakList = new MsPeakList<MsPeak>();

                                        // Walking the unfiltered list by position keeps
                                        // filteredPeakList in the spectrum's own peak order rather
                                        // than height order; clones are added instead of the
                                        // source peaks, and an equal peak is not added twice.
                                        for (int i = 0; i < unfilteredPeakList.Count(); i++)
                                        {
                                            if (ArrMostSignificantIndexes.Contains(i))
                                            {
                                                IMsPeak MostSignificantPeak = unfilteredPeakList[i].Clone() as IMsPeak;
                                                if (!filteredPeakList.Contains(MostSignificantPeak))
                                                {
                                                    filteredPeakList.Add(MostSignificantPeak);
                                                }

                                            }
                                        }

                                        //foreach row of ion info
                                        foreach (FragmentIonInformation fragmentIonInfoItem in fragmentIonInfoCol)
                                            {
                                                //foreach charge state
                                                foreach (FragmentIonInfoDetails fragmentIonInfoDetailItem in fragmentIonInfoItem.FragmentIonDetails)
                                                {
                                                    // The product ion tolerance follows the same rule as
                                                    // the precursor, but the ppm case is relative to the
                                                    // fragment m/z, so 20 ppm at 800.0 gives 0.016.
                                                    double targetMass = fragmentIonInfoDetailItem.FragmentIonMZ;
                                                    int targetCharge = fragmentIonInfoDetailItem.FragmentIonZ;
                                                    double massTolProductIon = 0.0;
                                                    if (matchParams.WindowTypeMSMS == E_MASSWINDOWTYPE.Daltons)
                                                    {
                                                        massTolProductIon = matchParams.WindowMSMS;
                                                    }
                                                    else if (targetMass != 0.0)
                                                    {
                                                        massTolProductIon = (matchParams.WindowMSMS / 1000000) * (targetMass);
                                                    }

                                                    //foreach sample peak
                                                    for (int samplePeaksIndex = 0; samplePeaksIndex < filteredPeakList.Count(); samplePeaksIndex++)
                                                    {

                                                        //if it's not empty peak
                                                        if (filteredPeakList[samplePeaksIndex] != null)
                                                        {
                                                            // Indexes recorded from this loop refer to
                                                            // filteredPeakList, which is also the list handed to
                                                            // CalculateMSMSMatchRates, so the two stay
                                                            // consistent.
                                                            IMsPeak targetPeak_FromInitialPeakList = filteredPeakList[samplePeaksIndex] as IMsPeak;
                                                            double massfromInitialPeakList = targetPeak_FromInitialPeakList.CenterX;

                                                            // The window is inclusive at both ends; every peak
                                                            // inside it counts as a match, so several peaks can
                                                            // match one fragment.
                                                            if (massfromInitialPeakList >= (targetMass - massTolProductIon) && 
                                                                massfromInitialPeakList <= (targetMass + massTolProductIon))
                                                            {
                                                                // A peak with a known charge must carry exactly the
                                                                // fragment's charge, while a peak without one is
                                                                // accepted for any charge, so it may match the same
                                                                // fragment at several charge states.
                                                                if (targetPeak_FromInitialPeakList.HasValue(ResultAttribute.Z))
                                                                {
                                                                    int currentPeakCharge = targetPeak_FromInitialPeakList.ChargeState;
                                                                    if (currentPeakCharge == targetCharge)
                                                                    {
                                                                        // Each match adds its own product ion entry, so one
                                                                        // peak matching two fragments yields two entries in
                                                                        // Fragments.
                                                                        BioMatchProductIon product_Ion = new BioMatchProductIon(_emptyBioMatchProductIon);
                                                                        product_Ion.ProductIonName = fragmentIonInfoItem.FragmentIonName;
                                                                        product_Ion.ProductIonSequence = fragmentIonInfoItem.FragmentIonSequence;
                                                                        product_Ion.AAonCTerm = fragmentIonInfoItem.AAonCTerm;
                                                                        product_Ion.AAonNTerm = fragmentIonInfoItem.AAonNTerm;
                                                                        product_Ion.ProductIonSequence = fragmentIonInfoItem.FragmentIonSequence;
                                                                        product_Ion.ProductIonMeasuredMZ = massfromInitialPeakList;
                                                                        product_Ion.ProductIonMeasuredAbundance = targetPeak_FromInitialPeakList.Height;
                                                                        product_Ion.ProductIonMZ = targetMass;

                                                                        product_Ion.ProductIonZ = fragmentIonInfoDetailItem.FragmentIonZ;

                                                                        bMatchDetails.Fragments.Add(product_Ion);
                                                                        // The peak's index is stored once even if several
                                                                        // fragments match it, so it counts only once in the
                                                                        // scoring.
                                                                        if (!peaksUsedInMSMSScoring.Contains(samplePeaksIndex))
                                                                        {
                                                                            peaksUsedInMSMSScoring.Add(samplePeaksIndex);
                                                                        }

                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // Same product ion record as the charged case, built
                                                                    // for a peak that has no charge value.
                                                                    BioMatchProductIon product_Ion = new BioMatchProductIon(_emptyBioMatchProductIon);
                                                                    product_Ion.ProductIonName = fragmentIonInfoItem.FragmentIonName;
                                                                    product_Ion.ProductIonSequence = fragmentIonInfoItem.FragmentIonSequence;                                                                            
                                                                    product_Ion.AAonCTerm = fragmentIonInfoItem.AAonCTerm;
                                                                    product_Ion.AAonNTerm = fragmentIonInfoItem.AAonNTerm;
                                                                    product_Ion.ProductIonSequence = fragmentIonInfoItem.FragmentIonSequence;
                                                                    product_Ion.ProductIonMeasuredMZ = massfromInitialPeakList;
                                                                    product_Ion.ProductIonMeasuredAbundance = targetPeak_FromInitialPeakList.Height;
                                                                    product_Ion.ProductIonMZ = targetMass;

                                                                    product_Ion.ProductIonZ = fragmentIonInfoDetailItem.FragmentIonZ;

                                                                    bMatchDetails.Fragments.Add(product_Ion);
                                                                    if (!peaksUsedInMSMSScoring.Contains(samplePeaksIndex))
                                                                    {
                                                                        peaksUsedInMSMSScoring.Add(samplePeaksIndex);
                                                                    }
                                                                }

                                                            }// end of if matched ion mass is within targeted mass
                                                        }//check empty peak

                                                    }//end foreach sample peak
                                                }//end foreach ion info
                                            }

                                        //handle no match
                                        if (bMatchDetails.Fragments.Count > 0)
                                        {
                                            // Precursor data and scores are filled only when at
                                            // least one fragment matched; PrecursorMZ is the
                                            // chosen target m/z, not the computed one.
                                            bMatchDetails.PrecursorZ = precursorZ;
                                            bMatchDetails.PrecursorMZ = MZOfInterest;
                                            bMatchDetails.CollisionEnergy = dmi.cpdMSMSSpectra[index].Description.MSDetails.CollisionEnergy;
                                            bMatchDetails.FragmentorVoltage = dmi.cpdMSMSSpectra[index].Description.MSDetails.FragmentorVoltage;

                                            //compute match related scores
                                            double matchedIonScore = 0.0;
                                            double SPI = 0.0;
                                            // The matched-ion score and SPI are computed from the
                                            // filtered top peaks and the indexes of those that
                                            // matched a fragment.
                                            CalculateMSMSMatchRates(filteredPeakList, peaksUsedInMSMSScoring, out matchedIonScore, out SPI);
                                            
                                            bMatchDetails.SPI = SPI;
                                            bMatchDetails.MatchedIonScore = matchedIonScore;
                                            //calculate bio msms score
                                            //Compute weights
                                            double totalWeights = matchParams.MSMSScoreMatchedIonContribution + matchParams.MSMSScoreSPIContribution;
                                            // The two contributions are scaled to sum to 1:
                                            // weights 1 and 3 become 0.25 and 0.75, so a
                                            // matched-ion score of 0.6 and an SPI of 0.8 give 0.15
                                            // + 0.6 = 0.75.
                                            double adjMSMSScoreMatchedIonContribution = matchParams.MSMSScoreMatchedIonContribution / totalWeights;
                                            double adjMSMSScoreSPIContribution = matchParams.MSMSScoreSPIContribution/ totalWeights;

                                            bMatchDetails.BioMSMSScore = matchedIonScore * adjMSMSScoreMatchedIonContribution +
                                                SPI * adjMSMSScoreSPIContribution;

                                            //filter by bio msms score threshold
                                            double bioMSMSScoreThreshold = matchParams.MSMSScoreThreshold;

                                            // The threshold is inclusive; a match can collect
                                            // several details, one for each of its spectra that
                                            // passes, while failing spectra are dropped.
                                            if (bMatchDetails.BioMSMSScore >= bioMSMSScoreThreshold)
                                            {
                                                dmi.BioMatchMsMsDetails.Add(bMatchDetails);
                                            }                                                       
                                        }// end of if there is a match of ion to peak                        

                                    } //end of if precursor is within mass tolerance 
                                }//end of if dmi.cpdMSMSSpectra[index] not null
                            }//end foreach cpdMSMS
                        }
                    }//end of foreach maxQualDigestMatchList - calculate the MSMSScore

                }
                catch (Exception e)
                {
                    throw e;
                }
            }
            finally
            {
                // The finish marker is written whether the method returns normally or an exception
                // propagates to the caller.
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }
        
        /// <summary>
        /// Using MS/MS data to locate predicted modification positions.
        /// </summary>
        /// <param name="arrArtifactMatchList">Matches from Artifact Search defined in DataDictionary,  modifications are all unassinged to this stage</param>
        /// <param name="matchParams">MatchParameters defined in DataDictionary</param>
        /// <param name="seqInfo">The input sequence converted to sequence info collection</param>
        private void LocatePredictModsByMSMSMatch(
            ref DigestMatchInformationCollection arrArtifactMatchList, 
            MatchParameters matchParams, 
            SequenceInformation seqInfo)
        {
            // Same start and finish tracing pattern as DoDigestMSMSMatch, with the finish marker
            // in the finally block.
            Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
            try
            {
                try
                {
                    // seqInfo is not checked here; it is read only when a modification position
                    // ends in "$".
                    if (arrArtifactMatchList == null || matchParams == null)
                    {
                        Trace.WriteLineIf(ts.TraceVerbose, "Error - LocatePredictModsByMSMSMatch input argument is null");
                        throw new ArgumentNullException("Error - LocatePredictModsByMSMSMatch input argument is null");
                    }

                    int _numDigestMatches = arrArtifactMatchList.Count;

                    //initial the collection holding artifact matches
                    DigestMatchInformationCollection artifactIncreasedMatchList = new DigestMatchInformationCollection();
                    //initial the collection holding the artifact matches going to be removed due to newly added artifacts
                    DigestMatchInformationCollection artifactExpendedMatchList = new DigestMatchInformationCollection();

                    // New clones collect in artifactIncreasedMatchList and the originals they
                    // replace in artifactExpendedMatchList, because arrArtifactMatchList is being
                    // enumerated and is changed only after the loop ends.
                    IChemDataDictionary dictionary = _dataDictionary;

                    //foreach one artifact protein match
                    foreach (DigestMatchInformation dmi in arrArtifactMatchList)
                    {
                        // Matches without MS/MS spectra are skipped and stay in the collection
                        // unchanged.
                        if (dmi.cpdMSMSSpectra == null)
                            continue;
                        int nNumLocations = dmi.Locations.Count;

                        // Linked matches only produce an error trace and are left in the
                        // collection unexpanded.
                        if (dmi.Links.Count > 0)
                        {
                            //no support for links in new sequence input, only digest matches and artifacts
                            Trace.WriteLineIf(ts.TraceError, "Error - LocatePredictModsByMSMSMatch not support links for MSMS sequence matching.");
                        }
                        else
                        {
                            //artifact match: one protein match to one query sequence
                            int increasedCountBefore = artifactIncreasedMatchList.Count;

                            //init
                            bool Cterm = false;
                            bool Nterm = false;

                            //the subsequence for the artifact
                            string subSequence = dmi.Locations[0].SubSequence;

                            // Only the first location's subsequence and start and end positions
                            // are used, so each artifact match is treated as one stretch of one
                            // chain.
                            SequenceModificationCollection arrModCollection = dmi.PredictedModificationCollection;

                            //count the user assigned modifications
                            int modsCount = arrModCollection.Count;
                            // A match with no predicted modifications produces no clones and keeps
                            // its place in the collection.
                            if (modsCount > 0)
                            {
                                MSMSPredictedModification[] preModArray = new MSMSPredictedModification[modsCount];

                                for (int m = 0; m < modsCount; m++)
                                {
                                    SequenceModification modInfo = arrModCollection[m];

                                    //modSpeci for user assigned mods
                                    //normally a single character
                                    char[] modSpeci = dictionary.GetModification(modInfo.ModificationName).ModificationSpecificity.ToCharArray();
                                    // Each predicted modification is paired with its allowed
                                    // residue characters from the dictionary; the array keeps the
                                    // order of PredictedModificationCollection, which the later
                                    // AssignDetails[m] lookups depend on.
                                    preModArray[m] = new MSMSPredictedModification(modInfo.ModificationName, modSpeci);
                                }
                                //put all the user assigned modification positions into a list for one artifact protein match
                                List<short> listAssignedModPos_All = new List<short>();

                                //although might be possible to allow multiple locations for PrecursorModification, that implies user is adding **SAME** type
                                //of modification TWICE
                                foreach (SequenceModification sm in dmi.Modifications)
                                {
                                    // Positions are written as a chain letter followed by a
                                    // residue number, "^" or "$", such as "A12". Only the first
                                    // character of the chain name is compared, so chains whose
                                    // names share a first letter are not told apart.
                                    string chainName = dmi.Locations[0].ChainName.Substring(0, 1);

                                    string modPos = sm.ModificationPosition;

                                    string ChainNameFromModPos = modPos.Substring(0, 1);
                                    // After the chain letter is stripped, the remainder is either
                                    // a number, "^" or "$".
                                    modPos = modPos.Substring(1);

                                    if (chainName == ChainNameFromModPos)
                                    {

                                        if (modPos != "$" && modPos != "^")
                                        {
                                            //such as "A2"
                                            int modPosInt = Convert.ToInt32(modPos);
                                            // The absolute position becomes an offset within the
                                            // subsequence: "A12" with a start of 10 gives 2. A
                                            // negative offset is dropped, but no upper bound is
                                            // checked here.
                                            short modPosShort = (short)(modPosInt - dmi.Locations[0].SeqStartPosition);
                                            if (modPosShort >= 0)  //ignore those outside of the SUBsequence
                                            {
                                                listAssignedModPos_All.Add(modPosShort);
                                            }
                                        }
                                        else if (modPos == "^" && dmi.Locations[0].SeqStartPosition == 1)
                                        { //such as *^
                                            // "^" counts only when the subsequence begins at
                                            // residue 1 of its chain; it sets the flag named
                                            // Cterm.
                                            Cterm = true;
                                        }
                                        else if (modPos == "$")
                                        { //such as *$
                                            int CurrChainTotalLength = 0;
                                            // The chain length is read from the first chain in
                                            // seqInfo whose name starts with the same letter; if
                                            // none is found the length stays 0 and the flag stays
                                            // false.
                                            for (int i = 0; i < seqInfo.Chains.Length; i++)
                                            {
                                                if (seqInfo.Chains[i].Substring(0, 1) == chainName)
                                                {
                                                    CurrChainTotalLength = seqInfo.Sequences[i].Length;
                                                    break;
                                                }
                                            }
                                            // With a chain length of 120 and a subsequence ending
                                            // at 120, a "$" position sets the flag named Nterm.
                                            if (CurrChainTotalLength != 0 && dmi.Locations[0].SeqEndPosition == CurrChainTotalLength)
                                                Nterm = true;
                                        }
                                    }
                                }

                                // The assigner receives the subsequence, the offsets already taken
                                // and the two end flags. Below, each returned entry is read as an
                                // offset in the subsequence, with -1 meaning "^" and -2 meaning
                                // "$".
                                ModificationAssigner ml = new ModificationAssigner(preModArray);

                                //get all the possible assignments
                                IList<IList<Int16>> assignments = ml.GetAssignments
                                    (subSequence.ToCharArray(), listAssignedModPos_All, Cterm, Nterm);

                                //As the "null" elements are removed from the assignments, 
                                //getting "duplications" and those assignments need to be filtered out from the assignments
                                //very computational intensive
                                List<IList<Int16>> new_assignments = new List<IList<Int16>>();
                                // ptrArray collects the index of each later duplicate; every pair
                                // is compared once, so the cost grows with the square of the
                                // number of assignments. An index may be recorded more than once,
                                // which is harmless because only membership is tested.
                                List<int> ptrArray = new List<int>();
                                int count = assignments.Count;
                                for (int i = 0; i < count; i++)
                                {
                                    IList<Int16> currentAssignment = assignments[i];
                                    for (int j = i + 1; j < count; j++)
                                    {
                                        bool allTheSame = false;
                                        allTheSame = TwoListsAreSame(currentAssignment, assignments[j]);
                                        if (allTheSame)
                                            ptrArray.Add(j);

                                    }
                                }
                                // Only first occurrences survive: for [2,5], [3,5], [2,5] the pass
                                // above records index 2, and entries 0 and 1 are kept.
                                for (int i = 0; i < count; i++)
                                {
                                    bool ifAlreadyInPtrArray = false;
                                    for (int j = 0; j < ptrArray.Count; j++)
                                    {
                                        if (i == ptrArray[j])
                                        {
                                            ifAlreadyInPtrArray = true;
                                            break;
                                        }
                                    }

                                    if (!ifAlreadyInPtrArray)
                                        new_assignments.Add(assignments[i]);
                                }

                                //For a normal artifact match to proceeed to generate additional match(es) based on all possible assignments
                                int countNum = new_assignments.Count;
                                // With no distinct assignments no clones are made, and the
                                // original stays in the collection.
                                if (countNum > 0)
                                {
                                    for (int nAssignment = 0; nAssignment < countNum; nAssignment++)
                                    {

                                        IList<Int16> AssignDetails = new_assignments[nAssignment];

                                        //for each loop create a new Artifact match instance
                                        DigestMatchInformation digestMatchInfo = new DigestMatchInformation();

                                        //copy the DigestSeqLocation info
                                        foreach (DigestSeqLocation digestSeqLocItem in dmi.Locations)
                                        {
                                            // Each location is rebuilt field by field, so a
                                            // clone's locations are separate objects from the
                                            // original's.
                                            DigestSeqLocation newDigestSeqLoc = new DigestSeqLocation();

                                            newDigestSeqLoc.ChainName = digestSeqLocItem.ChainName;
                                            newDigestSeqLoc.MissCleavage = digestSeqLocItem.MissCleavage;
                                            newDigestSeqLoc.SeqEndPosition = digestSeqLocItem.SeqEndPosition;
                                            newDigestSeqLoc.SeqStartPosition = digestSeqLocItem.SeqStartPosition;
                                            newDigestSeqLoc.SubSequence = digestSeqLocItem.SubSequence;

                                            digestMatchInfo.Locations.Add(newDigestSeqLoc);
                                        }
                                        foreach (SequenceModification sm in dmi.Modifications)
                                        {
                                            // Fixed modifications are copied with their name,
                                            // position and variable flag, so every clone keeps the
                                            // assigned positions of the original.
                                            SequenceModification newSeqModification = new SequenceModification();

                                            newSeqModification.ModificationName = sm.ModificationName;
                                            newSeqModification.ModificationPosition = sm.ModificationPosition;
                                            newSeqModification.IsVariableModification = sm.IsVariableModification;

                                            digestMatchInfo.Modifications.Add(newSeqModification);
                                        }

                                        //In this case, Links are always empty
                                        foreach (SequenceLinks sl in dmi.Links)
                                        {
                                            SequenceLinks newSL = new SequenceLinks();
                                            newSL.LinkName = sl.LinkName;
                                            newSL.LinkStartPosition = sl.LinkStartPosition;
                                            newSL.LinkEndPosition = sl.LinkEndPosition;

                                            digestMatchInfo.Links.Add(newSL);
                                        }

                                        //MSMS data
                                        foreach (BioMatchMsMsDetails bioMatchMsMsDetails in dmi.BioMatchMsMsDetails)
                                        {
                                            // Existing MS/MS details and their product ions are
                                            // rebuilt for each clone, so scores from earlier
                                            // scoring carry over to every generated match.
                                            BioMatchMsMsDetails newBMSDetails = new BioMatchMsMsDetails();
                                            newBMSDetails.BioMSMSScore = bioMatchMsMsDetails.BioMSMSScore;
                                            newBMSDetails.MatchedIonScore = bioMatchMsMsDetails.MatchedIonScore;
                                            newBMSDetails.SPI = bioMatchMsMsDetails.SPI;
                                            newBMSDetails.BIonCount = bioMatchMsMsDetails.BIonCount;
                                            newBMSDetails.CollisionEnergy = bioMatchMsMsDetails.CollisionEnergy;
                                            newBMSDetails.FragmentorVoltage = bioMatchMsMsDetails.FragmentorVoltage;
                                            newBMSDetails.PrecursorMZ = bioMatchMsMsDetails.PrecursorMZ;
                                            newBMSDetails.PrecursorTargetedMZ = bioMatchMsMsDetails.PrecursorTargetedMZ;
                                            newBMSDetails.PrecursorZ = bioMatchMsMsDetails.PrecursorZ;
                                            newBMSDetails.YIonCount = bioMatchMsMsDetails.YIonCount;

                                            foreach (BioMatchProductIon bioMatchProductIon in bioMatchMsMsDetails.Fragments)
                                            {
                                                BioMatchProductIon newBioMatchProductIon = new BioMatchProductIon(_emptyBioMatchProductIon);
                                                newBioMatchProductIon.AAonCTerm = bioMatchProductIon.AAonCTerm;
                                                newBioMatchProductIon.AAonNTerm = bioMatchProductIon.AAonNTerm;
                                                newBioMatchProductIon.ProductIonMeasuredAbundance = bioMatchProductIon.ProductIonMeasuredAbundance;
                                                newBioMatchProductIon.ProductIonMeasuredMZ = bioMatchProductIon.ProductIonMeasuredMZ;
                                                newBioMatchProductIon.ProductIonMZ = bioMatchProductIon.ProductIonMZ;
                                                newBioMatchProductIon.ProductIonName = bioMatchProductIon.ProductIonName;
                                                newBioMatchProductIon.ProductIonSequence = bioMatchProductIon.ProductIonSequence;
                                                newBioMatchProductIon.ProductIonZ = bioMatchProductIon.ProductIonZ;

                                                newBMSDetails.Fragments.Add(newBioMatchProductIon);
                                            }

                                            digestMatchInfo.BioMatchMsMsDetails.Add(newBMSDetails);

                                        }
                                        //copy other info
                                        digestMatchInfo.AreaAbundance = dmi.AreaAbundance;
                                        // The spectra collection and description are assigned
                                        // directly rather than rebuilt like the collections above.
                                        digestMatchInfo.cpdMSMSSpectra = dmi.cpdMSMSSpectra;
                                        digestMatchInfo.Description = dmi.Description;
                                        digestMatchInfo.DeltaPPM = dmi.DeltaPPM;
                                        digestMatchInfo.EnzymeName = dmi.EnzymeName;
                                        digestMatchInfo.MeasuredMass = dmi.MeasuredMass;
                                        digestMatchInfo.RetentionTime = dmi.RetentionTime;
                                        digestMatchInfo.RetentionTimePeakWidth = dmi.RetentionTimePeakWidth;
                                        digestMatchInfo.TheoreticalMass = dmi.TheoreticalMass;
                                        // The PredictedModification text is copied from the
                                        // original, and the loop below appends each new position
                                        // to it.
                                        digestMatchInfo.PredictedModification = dmi.PredictedModification;

                                        //Add the predicted modifications
                                        digestMatchInfo.PredictedModificationCollection = new SequenceModificationCollection();
                                        foreach (SequenceModification sm in dmi.PredictedModificationCollection)
                                        {
                                            // Predicted modifications are copied with their name
                                            // and variable flag only; their positions are filled
                                            // from the current assignment in the next loop.
                                            SequenceModification newPM = new SequenceModification();
                                            newPM.ModificationName = sm.ModificationName;
                                            newPM.IsVariableModification = sm.IsVariableModification;

                                            digestMatchInfo.PredictedModificationCollection.Add(newPM);
                                        }

                                        //populate the predicted modifications: add the real position information                                            
                                        for (int m = 0; m < modsCount; m++)
                                        {
                                            // Entry m of the clone corresponds to entry m of the
                                            // original and of preModArray, so AssignDetails must
                                            // hold at least modsCount entries in that same order.
                                            digestMatchInfo.PredictedModificationCollection[m].ModificationName =
                                                dmi.PredictedModificationCollection[m].ModificationName;

                                            string chainName = digestMatchInfo.Locations[0].ChainName.Substring(0, 1);
                                            string predModPos = "";
                                            // -1 becomes "^" and -2 becomes "$"; any other value
                                            // is turned back into chain numbering by adding the
                                            // start position, so an offset of 3 with a start of 10
                                            // gives "A13", reversing the subtraction made for
                                            // assigned positions.
                                            if (AssignDetails[m] == -1)
                                            {
                                                predModPos = chainName + "^";
                                            }
                                            else if (AssignDetails[m] == -2)
                                            {
                                                predModPos = chainName + "$";
                                            }
                                            else
                                            {
                                                int predModPosInt = AssignDetails[m] + digestMatchInfo.Locations[0].SeqStartPosition;
                                                predModPos = chainName + predModPosInt.ToString();
                                            }

                                            digestMatchInfo.PredictedModificationCollection[m].ModificationPosition = predModPos;
                                            // The positions are concatenated with no separator, so
                                            // an assignment of 3 and -1 on chain A appends "A13A^"
                                            // to the copied text.
                                            digestMatchInfo.PredictedModification = digestMatchInfo.PredictedModification + predModPos;

                                        } //populate all the paramters to be returned for the new additional match to be provided


                                        // Clones are only collected here; arrArtifactMatchList is
                                        // not changed until the enumeration is finished.
                                        artifactIncreasedMatchList.Add(digestMatchInfo);

                                    } //end of each assignment detail and generate match for each one
                                }
                            } //end of if mod count counted

                            // The original is marked for removal only if this iteration added at
                            // least one clone, judged by comparing the count with its value before
                            // the iteration.
                            if (artifactIncreasedMatchList.Count > increasedCountBefore)
                            {
                                artifactExpendedMatchList.Add(dmi);
                            }
                        }
                    }


                    // Originals that produced clones are removed after the loop, since editing the
                    // collection inside its own foreach would change what is being enumerated.
                    foreach (DigestMatchInformation dmi in artifactExpendedMatchList)
                    {
                        if (arrArtifactMatchList.Contains(dmi))
                        {
                            arrArtifactMatchList.Remove(dmi);
                        }
                    }

                    // Clones are appended at the end in assignment order; the Contains check keeps
                    // an entry already present from being added a second time.
                    foreach (DigestMatchInformation dmi in artifactIncreasedMatchList)
                    {
                        if (!arrArtifactMatchList.Contains(dmi))
                        {
                            arrArtifactMatchList.Add(dmi);
                        }
                    }

                }
                catch (Exception e)
                {
                    // Any failure is rethrown to the caller, and the finally block below still
                    // writes the finish marker.
                    throw e;
                }
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        /// <summary>
        /// Determines if two lists are the same and can be used as predicted modification assginment to filter out duplications
        /// </summary>
        /// <param name="list1">The first list</param>
        /// <param name="list2">The second list</param>
        /// <returns>Whether or not two lists are the same</returns>
        private static bool TwoListsAreSame(IList<Int16> list1, IList<Int16> list2)
        {
            // Lists of different length are never treated as the same assignment.
            if (list1.Count != list2.Count)
                return false;
            else
            {
                int count = list1.Count;
                // The comparison is element by element and order sensitive, so [2,5] and [5,2]
                // count as different while two empty lists count as the same.
                for (int i = 0; i < count; i++)
                    if (list1[i] != list2[i])
                        return false;
            }
            return true;
        }
    }// End of class
}// End of namespace

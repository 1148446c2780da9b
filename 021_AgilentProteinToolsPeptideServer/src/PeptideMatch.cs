/*
 * Matches digested peptide pieces against measured compounds by mass and labels each hit by the
 * kind of match set that found it. The parameterless-array MatchDigest overload drives a
 * ProteinDigest in batches and hands each batch to the collection overload. That overload runs the
 * requested match sets in order against a working copy of the compounds. DoDigestMatch, the shared
 * mass-window step, builds one result entry per piece/compound hit and can take matched compounds
 * out of that working copy. Because of this, a compound claimed by an earlier set is unavailable
 * to later sets in the same call, so the order of the match sets matters.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;

using Agilent.MassSpectrometry.DataAnalysis;
using Agilent.ProteinTools.DataDictionary_Sequence;
using Agilent.MassSpectrometry.DataAnalysis.Tools;


namespace Agilent.ProteinTools.PeptideServer
{
    /// <summary>
    /// Class for Match Manager functionalities.
    /// </summary>
    public partial class PeptideMatch : IMatchMgr
    {
        /// <summary>
        /// Rest mass of one electron in daltons, exposed as a public constant.
        /// </summary>
        public const double ELECTRONMASS = 0.000548579909430;

        /// <summary>
        /// Static, so every instance shares it, and each new PeptideMatch reassigns it from
        /// ChemDataDictionaryStore.Dictionary.
        /// </summary>
        private static IChemDataDictionary _dataDictionary;

        private readonly BioMatchProductIon _emptyBioMatchProductIon;

        /// <summary>
        /// Constructor
        /// </summary>
        public PeptideMatch()
        {
            _dataDictionary = ChemDataDictionaryStore.Dictionary;
            _emptyBioMatchProductIon = new BioMatchProductIon();
        }

        /// <summary>
        /// Match the whole digest target list against measured compound list and bOnlyCompleteDigest MSMS spectra list
        /// </summary>
        /// <param name="seqInfo"></param>
        /// <param name="arrCompList"></param>
        /// <param name="matchParams"></param>
        /// <param name="arrEnumMassMatchSets"></param>
        /// <param name="arrDigestPredictedMods"></param>
        /// <param name="maxCompoundMass"></param>
        /// <returns></returns>
        public DigestMatchInformationCollection MatchDigest(SequenceInformation seqInfo, CompoundInformation[] arrCompList,
            MatchParameters matchParams, MatchSetCollection arrEnumMassMatchSets, string[] arrDigestPredictedMods, double maxCompoundMass)
        {
            Trace.WriteLineIf(ts.TraceInfo, Tm.Start);

            DigestMatchInformationCollection digestMatchCollection = new DigestMatchInformationCollection();

            try
            {
                // for non-specific, we want to limit the number of missed cleavages to a couple too much can cause a crash of the PS
                // 10/31/2012: to determine the number of missed cleavages, instead of using a static value, we use
                // [maximum compound mass / 57] which should be the smallest mass for a single amino acid combination
                if (ProteinDigest.IsNonspecificDigest(seqInfo.Reagents))
                {
                    // The cast truncates, e.g. maxCompoundMass 3000 gives 3000 / 57 = 52.63, so 52
                    // missed cleavages are allowed. seqInfo is changed in place, so the caller's
                    // object keeps this value.
                    seqInfo.SequenceMissedCleavage = (long)(maxCompoundMass / 57d);
                }

                // seqInfo is updated above before the digester is built from it.
                ProteinDigest spDigest = new ProteinDigest(seqInfo);

                // Digest hands back the pieces one collection at a time and returns null when no
                // more are left, which ends the loop.
                while (true)
                {
                    DigestInformationCollection digestPcs = spDigest.Digest();
                    if (digestPcs == null)
                    {
                        break;
                    }

                    // Each batch is matched against the full arrCompList from scratch. A compound
                    // matched in one batch is therefore available again to the next batch, and the
                    // same compound can appear in entries from several batches.
                    DigestMatchInformationCollection digestMatchColTmp = MatchDigest(digestPcs, arrCompList,
                        matchParams, arrEnumMassMatchSets, arrDigestPredictedMods, seqInfo);

                    // Only entries whose Description is not UNMATCHEDCOMPOUND are copied, so the
                    // collection built here holds matched entries only.
                    foreach (DigestMatchInformation digestMatchInstanceTmp in digestMatchColTmp)
                    {
                        // Do not return compounds that are unmatched in the initial call to MatchDigest.
                        // We wait until all digest pieces (see while loop above) are matched before returning
                        // unmatched compounds.
                        if (digestMatchInstanceTmp.Description != E_MATCH_MASS_SETS.UNMATCHEDCOMPOUND)
                        {
                            digestMatchCollection.Add(digestMatchInstanceTmp);
                        }
                    }
                }
            }

            catch (System.Exception ae)
            {
                throw ae;
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
            //Return matched compounds.
            return digestMatchCollection;
        }

        /// <summary>
        /// Match a singal proteolytic digest piece collection against measured compound list
        /// </summary>
        /// <param name="arrDigestList"></param>
        /// <param name="arrCompList"></param>
        /// <param name="matchParams"></param>
        /// <param name="arrEnumMassMatchSets"></param>
        /// <param name="arrDigestPredictedMods"></param>
        /// <param name="seqInfo"></param>
        /// <returns></returns>
        /// 
        public DigestMatchInformationCollection MatchDigest(DigestInformationCollection arrDigestList, 
            CompoundInformation[] arrCompList, MatchParameters matchParams, MatchSetCollection arrEnumMassMatchSets,
            string[] arrDigestPredictedMods, SequenceInformation seqInfo)
        {
            Trace.WriteLineIf(ts.TraceInfo, Tm.Start);

            DigestMatchInformationCollection digestMatchCollection = new DigestMatchInformationCollection();

            try
            {
                // arrDigestPredictedMods and seqInfo are not checked here. Only the
                // predicted-modification branch uses them. The exception leaves through the catch
                // below and reaches the caller.
                if (arrDigestList == null || matchParams == null || arrCompList == null || arrEnumMassMatchSets == null)
                {
                    digestMatchCollection = null;
                    Trace.WriteLineIf(ts.TraceVerbose, "Error - input arrDigestList arrCompList matchParams arrEnumMassMatchSets is null");
                    throw new ArgumentNullException("Error - input arrDigestList arrCompList matchParams arrEnumMassMatchSets is null");
                }

                // Working copy of the compounds, so the caller's array is never altered. Sets that
                // pass removeMatchedComp = true shrink this copy as they go. What is left after
                // the loop becomes the unmatched entries.
                CompoundInformationCollection unMatchedCompounds = new CompoundInformationCollection();

                foreach (CompoundInformation compInfo in arrCompList)
                {
                    unMatchedCompounds.Add(compInfo);
                }

                // Sets are processed in the order given. A compound removed by an earlier set,
                // such as FULLDIGEST, cannot be matched by a later one, such as INCOMPLETEDIGEST.
                // If the same set appears twice, it runs twice.
                for (int i = 0, iMax = arrEnumMassMatchSets.Count; i < iMax; i++)
                {
                    if (arrEnumMassMatchSets[i] == E_MATCH_MASS_SETS.FULLDIGEST)
                    {
                        Trace.WriteLineIf(ts.TraceVerbose, "Do match for complete digest");
                        DigestInformationCollection completeDigestList = new DigestInformationCollection();
                        for (int j = 0, count = arrDigestList.Count; j < count; j++)
                        {
                            // A piece counts as a complete digest only if every one of its
                            // locations has zero missed cleavages. A piece with no locations also
                            // counts as complete, since the flag starts true.
                            bool isCompleteDigest = true;
                            for (int x = 0; x < arrDigestList[j].Locations.Count; x++)
                            {
                                int mscleavage = arrDigestList[j].Locations[x].MissCleavage;
                                if (mscleavage != 0)
                                {
                                    isCompleteDigest = false;
                                }
                            }

                            if (isCompleteDigest)
                            {
                                completeDigestList.Add(arrDigestList[j]);
                            }
                        }

                        // Matched compounds are taken out of unMatchedCompounds so later sets and
                        // the final unmatched list no longer see them.
                        bool removeMatchedComp = true;
                        DigestMatchInformationCollection digestMatchCollectionTmp = DoDigestMatch(completeDigestList, ref unMatchedCompounds, matchParams, removeMatchedComp);
                        // MS/MS matching runs on this set's entries before they are labelled. It
                        // works through the ref collection.
                        DoDigestMSMSMatch(ref digestMatchCollectionTmp, matchParams);

                        foreach (DigestMatchInformation digestMatchInforTmp in digestMatchCollectionTmp)
                        {
                            digestMatchInforTmp.Description = E_MATCH_MASS_SETS.FULLDIGEST;
                            digestMatchCollection.Add(digestMatchInforTmp);
                        }
                    }
                    else if (arrEnumMassMatchSets[i] == E_MATCH_MASS_SETS.INCOMPLETEDIGEST)
                    {
                        Trace.WriteLineIf(ts.TraceVerbose, "Do match for incomplete digest");
                        DigestInformationCollection incompleteDigestList = new DigestInformationCollection();
                        for (int j = 0, count = arrDigestList.Count; j < count; j++)
                        {
                            // The complement of the FULLDIGEST test: one location with a non-zero
                            // missed cleavage is enough. Each piece with locations falls into
                            // exactly one of the two lists.
                            bool isIncompleteDigest = false;
                            for (int x = 0, countj = arrDigestList[j].Locations.Count; x < countj; x++)
                            {
                                int mscleavage = arrDigestList[j].Locations[x].MissCleavage;
                                if (mscleavage != 0)
                                {
                                    isIncompleteDigest = true;
                                    break;
                                }
                            }

                            if (isIncompleteDigest)
                            {
                                incompleteDigestList.Add(arrDigestList[j]);
                            }
                        }

                        bool removeMatchedComp = true;
                        DigestMatchInformationCollection digestMatchCollectionTmp = DoDigestMatch(incompleteDigestList, ref unMatchedCompounds, matchParams, removeMatchedComp);
                        DoDigestMSMSMatch(ref digestMatchCollectionTmp, matchParams);

                        foreach (DigestMatchInformation digestMatchInforTmp in digestMatchCollectionTmp)
                        {
                            digestMatchInforTmp.Description = E_MATCH_MASS_SETS.INCOMPLETEDIGEST;
                            digestMatchCollection.Add(digestMatchInforTmp);
                        }
                    }
                    else if (arrEnumMassMatchSets[i] == E_MATCH_MASS_SETS.PREDMODNOSIDE || arrEnumMassMatchSets[i] == E_MATCH_MASS_SETS.PREDMODSIDE)
                    {
                        Trace.WriteLineIf(ts.TraceVerbose, "Do match for predicted modifications");
                        // Built from arrDigestPredictedMods once per pass through this branch and
                        // released by Cleanup after all pieces are decorated.
                        PredictedModDecorator predictedModDecorator = new PredictedModDecorator(arrDigestPredictedMods);
                        DigestInformationCollection decoratedList = new DigestInformationCollection();

                        DigestMatchInformationCollection digestMatchCollectionTmp = new DigestMatchInformationCollection();
                        foreach (DigestInformation digestInforTmp in arrDigestList)
                        {
                            // decoratedList is the same collection for every piece. Whatever
                            // Decorate leaves in it is what the following DoDigestMatch call
                            // matches on this pass.
                            predictedModDecorator.Decorate(digestInforTmp, ref decoratedList);


                            //need to check for each decorated digestInformations
                            //since there are some modifications which are no side chain modifications
                            bool removeMatchedComp = false;
                            // With removal off, compounds stay in unMatchedCompounds. A compound
                            // hit only here can still match later sets and still be listed as
                            // unmatched at the end.
                            DigestMatchInformationCollection digestMatchColTmp = DoDigestMatch(decoratedList,
                                ref unMatchedCompounds, matchParams, removeMatchedComp);
                            foreach (DigestMatchInformation digestMatchInforTmp in digestMatchColTmp)
                            {
                                digestMatchCollectionTmp.Add(digestMatchInforTmp);
                            }
                        }
                        predictedModDecorator.Cleanup();

                        // Positions for the predicted modifications are worked out from MS/MS data
                        // before pruning. DoDigestMatch copies only the modification names, so the
                        // positions come from this call.
                        LocatePredictModsByMSMSMatch(ref digestMatchCollectionTmp, matchParams, seqInfo);

                        //remove the matched digest matched information instance which doesn't have predicted modification postion
                        //meaning it couldn't match any compound during the locatePredictModsByMSMSMatch procedure and
                        //have to remove it from the list, or these PH + residue modified peptides could cause
                        //holes in the protein sequence displayed in the BSA
                        DigestMatchInformationCollection digestMatchTobeRemove = new DigestMatchInformationCollection();
                        foreach (DigestMatchInformation digestMatchInforTmp in digestMatchCollectionTmp)
                        {
                            foreach (SequenceModification dummyModification in digestMatchInforTmp.PredictedModificationCollection)
                            {
                                // An entry is dropped if any of its predicted modifications still
                                // has an empty position. The Contains check stops an entry with
                                // several unplaced modifications from being listed twice.
                                if (dummyModification.ModificationPosition == "" && !digestMatchTobeRemove.Contains(digestMatchInforTmp))
                                {
                                    digestMatchTobeRemove.Add(digestMatchInforTmp);
                                }
                            }
                        }

                        foreach (DigestMatchInformation digestMatchInforTmp in digestMatchTobeRemove)
                        {
                            // Removal runs in a separate loop because the collection being
                            // enumerated above must not be changed during the foreach.
                            if(digestMatchCollectionTmp.Contains(digestMatchInforTmp))
                            {
                                digestMatchCollectionTmp.Remove(digestMatchInforTmp);
                            }
                        }
                        // MS/MS matching runs only on the entries that survived pruning.
                        DoDigestMSMSMatch(ref digestMatchCollectionTmp, matchParams);

                        foreach (DigestMatchInformation digestMatchInforTmp in digestMatchCollectionTmp)
                        {
                            // PREDMODNOSIDE and PREDMODSIDE both end up labelled PREDPTM. If both
                            // are requested, this block runs twice and can add duplicate PREDPTM
                            // entries.
                            digestMatchInforTmp.Description = E_MATCH_MASS_SETS.PREDPTM;
                            digestMatchCollection.Add(digestMatchInforTmp);
                        }

                    }
                    else if (arrEnumMassMatchSets[i] == E_MATCH_MASS_SETS.DNAMUTATION)
                    {
                        Trace.WriteLineIf(ts.TraceVerbose, "Do match for DNA point mutation");
                        DigestInformationCollection dnaMutatedDigestList = new DigestInformationCollection();
                        // The out parameter replaces the empty collection created on the line
                        // above.
                        GetDNAMutationTargetList(arrDigestList, out dnaMutatedDigestList);

                        bool removeMatchedComp = true;
                        // Unlike the other sets, mutation hits get no MS/MS matching, but their
                        // compounds are still removed from the working copy.
                        DigestMatchInformationCollection digestMatchColTmp = DoDigestMatch(dnaMutatedDigestList,
                            ref unMatchedCompounds, matchParams, removeMatchedComp);

                        foreach (DigestMatchInformation digestMatchInforTmp in digestMatchColTmp)
                        {
                            digestMatchInforTmp.Description = E_MATCH_MASS_SETS.DNAMUTATION;
                            digestMatchCollection.Add(digestMatchInforTmp);
                        }
                    }
                }

                // Each compound no set removed becomes an UNMATCHEDCOMPOUND entry. The entry has a
                // measured mass but no theoretical mass. The mono mass is used even for MaxEnt and
                // large-MFE compounds.
                foreach (CompoundInformation compInfo in unMatchedCompounds)
                {
                    DigestMatchInformation digestMatch = new DigestMatchInformation();
                    digestMatch.Description = E_MATCH_MASS_SETS.UNMATCHEDCOMPOUND;
                    digestMatch.RetentionTime = compInfo.CompoundRetentionTime;
                    digestMatch.RetentionTimePeakWidth = compInfo.CompoundRetentionTimePeakWidth;
                    digestMatch.MeasuredMass = compInfo.CompoundMonoMass;
                    digestMatch.AreaAbundance = compInfo.CompoundArea;
                    digestMatchCollection.Add(digestMatch);
                }
            }

            catch (System.Exception ae)
            {
                throw ae;
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }

            // Entries come out grouped by match set in request order, followed by the unmatched
            // compounds.
            return digestMatchCollection;
        }

        /// <summary>
        /// DoDigestMatch
        /// </summary>
        /// <param name="arrDigestList"></param>
        /// <param name="arrCompList"></param>
        /// <param name="matchParams"></param>
        /// <param name="bRemoveMatchedComp"></param>
        /// <returns></returns>
        public DigestMatchInformationCollection DoDigestMatch(
            DigestInformationCollection arrDigestList,
            ref CompoundInformationCollection arrCompList,
            MatchParameters matchParams, bool bRemoveMatchedComp)
        {
            Trace.WriteLineIf(ts.TraceInfo, Tm.Start);

            DigestMatchInformationCollection digestMatchCollection = new DigestMatchInformationCollection();

            try
            {
                // arrCompList is a ref parameter because removals below change the caller's
                // collection itself.
                if (arrDigestList == null || matchParams == null || arrCompList == null)
                {
                    digestMatchCollection = null;
                    Trace.WriteLineIf(ts.TraceVerbose, "Error - input arrDigestList arrCompList matchParams is null");
                    throw new ArgumentNullException("Error - input arrDigestList arrCompList matchParams is null");
                }

                string message = String.Format("Match window type: {0}, delta: {1}.", matchParams.WindowType,
                    matchParams.Window);
                Trace.WriteLineIf(ts.TraceVerbose, message);

                CompoundInformationCollection matchCompList = new CompoundInformationCollection();
                int totalDigestProtSeq = arrDigestList.Count;
                message = String.Format("Number of digest pieces: {0}.", totalDigestProtSeq);
                Trace.WriteLineIf(ts.TraceVerbose, message);

                // fill arrays that will hold data used in the tight loop below
                bool[] containsMonoMass = new bool[arrCompList.Count];
                // These arrays are index-aligned with arrCompList and built once. The inner loop
                // then compares plain doubles instead of repeating the algorithm-name test for
                // every piece/compound pair.
                double[] compoundMasses = new double[arrCompList.Count];
                for (int x = 0; x < arrCompList.Count; x++)
                {
                    // Compounds from the MaxEnt deconvolution (either name) or LARGE_MFE
                    // algorithms are matched on average mass. All others are matched on
                    // monoisotopic mass.
                    if (arrCompList[x].AlgorithmName != MAXENT_DECONVOLUTION && arrCompList[x].AlgorithmName != MAXENT_DECONVOLUTION_OLDNAME
                        && arrCompList[x].AlgorithmName != LARGE_MFE)
                    {
                        containsMonoMass[x] = true;
                        compoundMasses[x] = arrCompList[x].CompoundMonoMass;
                    }
                    else
                    {
                        containsMonoMass[x] = false;
                        compoundMasses[x] = arrCompList[x].CompoundAvgMass;
                    }
                }

                // Each piece is compared with every compound, so the work grows as pieces ×
                // compounds.
                for (int i = 0; i < totalDigestProtSeq; i++)
                {
                    double massMono = arrDigestList[i].TargetMass;
                    double massAvg = arrDigestList[i].TargetAvgMass;

                    //speed up the match process by checking which delta to use first
                    double dMonoMassDelta = 0;
                    double dAvgMassDelta = 0;

                    // In Absolute mode the window is a fixed mass tolerance, the same for mono and
                    // average masses.
                    if (matchParams.WindowType == E_MASSWINDOWTYPE.Absolute)
                    {
                        dMonoMassDelta = matchParams.Window;
                        dAvgMassDelta = matchParams.Window;
                    }

                    else
                    {
                        if (massMono != 0)
                        {
                            // Any window type other than Absolute is treated as ppm, scaled by the
                            // piece's own mass. For example, a 10 ppm window at 1500.0 gives 10 /
                            // 1e6 × 1500 = 0.015, i.e. the range 1499.985 to 1500.015. A zero mass
                            // leaves the delta at 0, so only an exact match would count.
                            dMonoMassDelta = matchParams.Window / 1.0e6 * massMono;
                        }
                        if (massAvg != 0)
                        {
                            dAvgMassDelta = matchParams.Window / 1.0e6 * massAvg;
                        }
                    }

                    bool isMatched = false;
                    CompoundInformationCollection matchedCompList = new CompoundInformationCollection();

                    // match need to be performed against monoisotopic masses unless the
                    // algorithm for a compound was maxent or large mfe
                    isMatched = false;

                    // Both bounds are inclusive. Every compound inside the window is taken, so one
                    // piece can yield several entries and one compound can match several pieces.
                    for (int j = 0, count = arrCompList.Count; j < count; j++)
                    {
                        if (containsMonoMass[j])
                        {
                            if (compoundMasses[j] >= massMono - dMonoMassDelta && compoundMasses[j] <= massMono + dMonoMassDelta)
                            {
                                matchedCompList.Add(arrCompList[j]);
                                isMatched = true;
                            }
                        }
                        //for Max Ent.
                        else
                        {
                            if (compoundMasses[j] >= massAvg - dAvgMassDelta
                                && compoundMasses[j] <= massAvg + dAvgMassDelta)
                            {
                                matchedCompList.Add(arrCompList[j]);
                                isMatched = true;
                            }
                        }
                    }

                    // matchCompList gathers hits from all pieces and can hold the same compound
                    // more than once. It is only used for the removal step at the end.
                    if (isMatched)
                    {
                        foreach (CompoundInformation compInfo in matchedCompList)
                        {
                            matchCompList.Add(compInfo);
                        }

                        // One DigestMatchInformation is built per compound that fell in this
                        // piece's window.
                        for (int j = 0, jMax = matchedCompList.Count; j < jMax; j++)
                        {
                            CompoundInformation matchedComp = new CompoundInformation();

                            matchedComp = matchedCompList[j];

                            //Add Matched information in AEDigestMatchInformation.
                            DigestMatchInformation digestMatch = new DigestMatchInformation();

                            digestMatch.RetentionTime = matchedComp.CompoundRetentionTime;
                            digestMatch.RetentionTimePeakWidth = matchedComp.CompoundRetentionTimePeakWidth;
                            digestMatch.AreaAbundance = matchedComp.CompoundArea;
                            if (matchedComp.AlgorithmName != MAXENT_DECONVOLUTION && matchedComp.AlgorithmName != MAXENT_DECONVOLUTION_OLDNAME
                                && matchedComp.AlgorithmName != LARGE_MFE)
                            {
                                // Monoisotopic hits pair the compound's mono mass with the piece's
                                // TargetMass, and only these entries receive copies of the
                                // compound's MS/MS spectra.
                                digestMatch.MeasuredMass = matchedComp.CompoundMonoMass;
                                digestMatch.TheoreticalMass = arrDigestList[i].TargetMass;

                                for (int jj = 0, jMaxj = matchedComp.cpdMSMSSpectra.Count; jj < jMaxj; jj++)
                                {
                                    digestMatch.cpdMSMSSpectra.Add(matchedComp.cpdMSMSSpectra[jj]);
                                }
                            }
                            else
                            //for Max Ent.
                            {
                                // Average-mass hits pair the compound's and the piece's average
                                // masses and carry no MS/MS spectra.
                                digestMatch.MeasuredMass = matchedComp.CompoundAvgMass;
                                digestMatch.TheoreticalMass = arrDigestList[i].TargetAvgMass;
                            }


                            // this is just for maxent and largemfe, since their theor. mass are avg masses
                            // while their measured masses are mono masses
                            if (matchedComp.AlgorithmName != MAXENT_DECONVOLUTION && matchedComp.AlgorithmName != MAXENT_DECONVOLUTION_OLDNAME
                                && matchedComp.AlgorithmName != LARGE_MFE)
                            {
                                if (matchParams.WindowType == E_MASSWINDOWTYPE.PPM)
                                {
                                    //should be (meas - theor) / theor
                                    digestMatch.DeltaPPM = ((matchedComp.CompoundMonoMass - massMono) / massMono) * 1.0e6;
                                }
                                else if (matchParams.WindowType == E_MASSWINDOWTYPE.Absolute)
                                {
                                    // In Absolute mode DeltaPPM holds the plain signed mass
                                    // difference, e.g. 1500.006 − 1500.0 = 0.006, not a ppm value.
                                    digestMatch.DeltaPPM = matchedComp.CompoundMonoMass - massMono;
                                }
                            }
                            else
                            {
                                if (matchParams.WindowType == E_MASSWINDOWTYPE.PPM)
                                {
                                    // The same ppm formula on average masses, matching the mass
                                    // that was used for the window test.
                                    digestMatch.DeltaPPM = ((matchedComp.CompoundAvgMass - massAvg) / massAvg) * 1.0e6;
                                }
                                else if (matchParams.WindowType == E_MASSWINDOWTYPE.Absolute)
                                {
                                    digestMatch.DeltaPPM = matchedComp.CompoundAvgMass - massAvg;
                                }
                            }

                            digestMatch.EnzymeName = arrDigestList[i].EnzymeName;

                            // set predicted modification
                            foreach (Modification mod in arrDigestList[i].PredictedModificationCollection)
                            {
                                // Only the modification name is carried over. MatchDigest's
                                // predicted-modification branch later drops entries whose
                                // positions remain empty.
                                SequenceModification seqMod = new SequenceModification();
                                seqMod.ModificationName = mod.ModificationName;
                                digestMatch.PredictedModificationCollection.Add(seqMod);
                            }

                            digestMatch.PredictedModification = arrDigestList[i].PredictedModification;

                            // Modifications, links and locations are added item by item from the
                            // piece into the entry's own collections.
                            foreach (SequenceModification seqMod in arrDigestList[i].Modifications)
                            {
                                digestMatch.Modifications.Add(seqMod);
                            }

                            foreach (SequenceLinks seqLinks in arrDigestList[i].Links)
                            {
                                digestMatch.Links.Add(seqLinks);
                            }

                            foreach (DigestSeqLocation digestSeqLoc in arrDigestList[i].Locations)
                            {
                                digestMatch.Locations.Add(digestSeqLoc);
                            }

                            // Entries follow piece order, and within a piece they follow compound
                            // order.
                            digestMatchCollection.Add(digestMatch);
                        }
                    }
                }

                // we pass bRemoveMatchedComp as TRUE when SEARCH(Entire DB) is given. In TRUE case, we remove all the matched compounds
                // in SEARCH(Entire DB) search for later use. When we search for a different thing (SEARCH(immobilized peptides) FOR
                // example, then we pass bRemoveMatchedComp as FALSE and in that particular search we wont remove any elements from
                // compound information collection passed. we pass this collection back remove at the end. This decision to remove 
                // and pass back at the end done to improve performace (~20.5% faster than previous method).
                if (bRemoveMatchedComp)
                {
                    // Removal waits until every piece has been tried, so within one call a
                    // compound can still match many pieces. The Contains check skips duplicates in
                    // matchCompList that were already removed.
                    foreach (CompoundInformation compInfo in matchCompList)
                    {
                        if (arrCompList.Contains(compInfo))
                        {
                            arrCompList.Remove(compInfo);
                        }
                    }
                }
            }

            finally
            {
                // There is no catch here. The finally block only traces the exit, and any
                // exception, including the null-argument one, goes straight to the caller.
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
            return digestMatchCollection;
        }
    }
}

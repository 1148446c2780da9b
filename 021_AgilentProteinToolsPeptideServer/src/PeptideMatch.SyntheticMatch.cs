/*
 * Matches a known synthetic sequence against a table of measured compounds and builds one combined
 * result list. The list holds intact, extra-amino-acid, missing-amino-acid, FMOC and tBOC hits,
 * plus an UNKNOWN entry for each compound still in the working list at the end. MatchSynthetic
 * first asks GetIntactPeptideInfo for the intact targets, which
 * GetIntactInfoWithVariableModifications expands into one target per on/off pattern of the
 * variable modifications; the other match sets build their targets from those intact targets. All
 * match sets share one working compound collection, passed by ref into DoSyntheticMatch, and each
 * set's hits go through the MS/MS step before they are appended. The intact hits also give the
 * purity percentage, peak width and isotope clusters returned through the out parameters.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Agilent.MassSpectrometry.DataAnalysis;
using Agilent.ProteinTools.DataDictionary_Sequence;

namespace Agilent.ProteinTools.PeptideServer
{
    /// <summary>
    /// The class is the implement of the main interface IMatchMgr.
    /// There are some functions in the class and the users can call the functions to match the peptides.
    /// </summary>
    /// 
    public partial class PeptideMatch : IMatchMgr
    {
        #region IMatchMgr Members


        /// <summary>
        /// The method used to match synthetic peptides with the comp table.
        /// </summary>
        /// <param name="seqInfo">A known SequenceInformation.</param>
        /// <param name="arrCompList">The Comp table.</param>
        /// <param name="matchParams">Parameters used in the matching.</param>
        /// <param name="arrEnumMassMatchSets">The enum type used in the matching.</param>
        /// <param name="intactPepPurity">Intact peptide purity.</param>
        /// <param name="intactPepRTPeakWidth">The value of the retention time Peak Width of the intact peptide.</param>
        /// <param name="arrIsotopeClusters">The Isotope Cluster of the intact peptide.</param>
        /// <returns>A match result that contains synthetic match information.</returns>
        public SyntheticMatchInformationCollection MatchSynthetic(
            SequenceInformation seqInfo,
            CompoundInformation[] arrCompList,
            MatchParameters matchParams,
            MatchSetCollection arrEnumMassMatchSets,
            out double intactPepPurity,
            out double intactPepRTPeakWidth,
            out CompIsotopeClusterInfo[] arrIsotopeClusters)
        {
            // Start and finish are traced around the whole method; the finally block below writes
            // the finish line even when an exception is thrown.
            Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
            // The out parameters are given defaults before any work, so a caller that gets a
            // normal return sees 0, 0 and null unless an INTACT match set changes them. The float
            // literals are widened to double.
            intactPepPurity = 0.0f;
            intactPepRTPeakWidth = 0.0f;
            arrIsotopeClusters = null;

            // The result collection is filled in match-set order, and the UNKNOWN entries for
            // compounds left in the working list are appended last.
            SyntheticMatchInformationCollection arrSynInfo = new SyntheticMatchInformationCollection();

            try
            {
                // Only seqInfo and arrCompList are checked here. arrEnumMassMatchSets and
                // matchParams are used below without a check, so arrEnumMassMatchSets must not be
                // null.
                if (seqInfo == null || arrCompList == null)
                {
                    arrSynInfo = null;
                    Trace.WriteLineIf(ts.TraceVerbose, "Error - seqInfo or arrCompList is null");
                    // The exception leaves before any matching is done, and the finally block
                    // still writes the trace finish line.
                    throw new ArgumentNullException("seqInfo or arrCompList object is null");
                }

                // The sum of every compound's area is the denominator for the intact purity. For
                // example, compounds with areas 120, 50 and 30 give 200.
                double dTotalCompArea = 0;

                // A separate working collection is built from the caller's array. DoSyntheticMatch
                // receives this collection by ref, never the array itself, so the compounds still
                // in it after all match sets have run become the UNKNOWN entries.
                CompoundInformationCollection arrCompTotalList = new CompoundInformationCollection();
                foreach (CompoundInformation compInfo in arrCompList)
                {
                    arrCompTotalList.Add(compInfo);
                    dTotalCompArea = dTotalCompArea + compInfo.CompoundArea;
                }

                {
                    SyntheticInformationCollection arrSynIntactInfo;
                    // The intact targets, one for each distinct variable-modification pattern, are
                    // computed once. The INTACT branch matches them directly, and every other
                    // branch uses them as the starting point for its own derived targets.
                    GetIntactPeptideInfo(seqInfo, out arrSynIntactInfo);

                    {
                        // Holds the largest area found among the intact matches. It stays 0 when
                        // no intact match exists, which makes the purity 0.
                        double dMatchedComp = 0.0f;

                        {
                            {
                                {
                                    {
                                        {
                                            {
                                                // Match sets run in the caller's order, and each
                                                // DoSyntheticMatch call receives the working
                                                // compound list as earlier calls left it. If
                                                // DoSyntheticMatch alters that list, reordering the
                                                // sets can change which set claims a compound. A set
                                                // listed twice is matched twice and its hits are
                                                // appended twice.
                                                for (int iLoop = arrEnumMassMatchSets.Count, iMatchSet = 0; iMatchSet < iLoop; iMatchSet++)
                                                {
                                                    if (arrEnumMassMatchSets[iMatchSet] == E_MATCH_MASS_SETS.INTACT)
                                                    {
                                                        Trace.WriteLineIf(ts.TraceVerbose, "Match intact synthetic peptide.");
                                                        bool bExtraAA = true;
                                                        // Every branch passes true for the extra-amino-acid
                                                        // flag, including this intact branch.
                                                        SyntheticMatchInformationCollection arrMatchInfo = DoSyntheticMatch(arrSynIntactInfo, ref arrCompTotalList, matchParams, bExtraAA);

                                                        // The MS/MS step gets the match collection by ref
                                                        // before any abundance or peak width is read from
                                                        // it, so the values below are the ones it leaves.
                                                        DoSyntheticMSMSMatch(ref arrMatchInfo, matchParams);

                                                        // The first intact match seeds the maximum area, the
                                                        // peak width and the isotope clusters. The loop
                                                        // below then replaces them only when another match
                                                        // has a strictly larger area.
                                                        if (arrMatchInfo.Count > 0)
                                                        {
                                                            dMatchedComp = arrMatchInfo[0].AreaAbundance;
                                                            intactPepRTPeakWidth = arrMatchInfo[0].RetentionTimePeakWidth;
                                                            if (arrMatchInfo[0].IsotopeClusters != null)
                                                            {
                                                                int count = arrMatchInfo[0].IsotopeClusters.Length;
                                                                // The isotope clusters are copied into new
                                                                // CompIsotopeClusterInfo objects holding only the
                                                                // charge, mono mass and species fields, rather than
                                                                // handing out the match's own array.
                                                                arrIsotopeClusters = new CompIsotopeClusterInfo[count];
                                                                for (int index = 0; index < count; index++)
                                                                {
                                                                    arrIsotopeClusters[index] = new CompIsotopeClusterInfo();
                                                                    arrIsotopeClusters[index].CompIsotopeClusterZ = arrMatchInfo[0].IsotopeClusters[index].CompIsotopeClusterZ;
                                                                    arrIsotopeClusters[index].CompIsotopeClusterMonoMass = arrMatchInfo[0].IsotopeClusters[index].CompIsotopeClusterMonoMass;
                                                                    arrIsotopeClusters[index].CompIsotopeClusterSpecies = arrMatchInfo[0].IsotopeClusters[index].CompIsotopeClusterSpecies;
                                                                }
                                                            }
                                                        }
                                                        // Every intact match is appended to the result, and
                                                        // the largest-area match wins. Example: areas 30, 50
                                                        // and 20 leave dMatchedComp at 50. The first element
                                                        // is compared with itself and never replaces itself,
                                                        // and on a tie the earlier match is kept.
                                                        foreach (SyntheticMatchInformation matchInfo in arrMatchInfo)
                                                        {
                                                            arrSynInfo.Add(matchInfo);

                                                            if (dMatchedComp < matchInfo.AreaAbundance)
                                                            {
                                                                dMatchedComp = matchInfo.AreaAbundance;
                                                                intactPepRTPeakWidth = matchInfo.RetentionTimePeakWidth;
                                                                // When the winning match has no isotope clusters,
                                                                // arrIsotopeClusters is not reset. It keeps the
                                                                // array copied from an earlier match, or null.
                                                                if (matchInfo.IsotopeClusters != null)
                                                                {
                                                                    int count = matchInfo.IsotopeClusters.Length;
                                                                    arrIsotopeClusters = new CompIsotopeClusterInfo[count];
                                                                    for (int index = 0; index < count; index++)
                                                                    {
                                                                        arrIsotopeClusters[index] = new CompIsotopeClusterInfo();
                                                                        arrIsotopeClusters[index].CompIsotopeClusterZ = matchInfo.IsotopeClusters[index].CompIsotopeClusterZ;
                                                                        arrIsotopeClusters[index].CompIsotopeClusterMonoMass = matchInfo.IsotopeClusters[index].CompIsotopeClusterMonoMass;
                                                                        arrIsotopeClusters[index].CompIsotopeClusterSpecies = matchInfo.IsotopeClusters[index].CompIsotopeClusterSpecies;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        // Purity is the best intact area as a percentage of
                                                        // all compound area. With the example totals, 50 /
                                                        // 200 * 100 gives 25. A zero total area gives a
                                                        // purity of 0 instead of dividing by zero.
                                                        if (dTotalCompArea != 0)
                                                        {
                                                            intactPepPurity = dMatchedComp / dTotalCompArea * 100;
                                                        }
                                                        else
                                                        {
                                                            intactPepPurity = 0.0f;
                                                        }
                                                    }
                                                    else if (arrEnumMassMatchSets[iMatchSet] == E_MATCH_MASS_SETS.EXTRAAA)
                                                    {
                                                        // Extra-amino-acid targets are derived from every
                                                        // intact target, so each variable-modification
                                                        // pattern gets its own set of extra-residue
                                                        // candidates.
                                                        Trace.WriteLineIf(ts.TraceVerbose, "Match extra amino acid for synthetic peptide.");

                                                        // Loop through the target list
                                                        SyntheticInformationCollection arrExtraAATargets = new SyntheticInformationCollection();
                                                        {
                                                            foreach (SyntheticInformation info in arrSynIntactInfo)
                                                            {
                                                                // Build the extra amino acid targets for this target
                                                                SyntheticInformationCollection arrTmpTargets;
                                                                // GetExtraAATargetList builds the candidates for a
                                                                // single intact target.
                                                                GetExtraAATargetList(info, out arrTmpTargets);

                                                                // Add them if they are not already in the collection
                                                                foreach (SyntheticInformation tmpInfo in arrTmpTargets)
                                                                {
                                                                    // Contains removes candidates that several intact
                                                                    // targets produce in common, using whatever equality
                                                                    // SyntheticInformationCollection applies. A
                                                                    // duplicate target therefore gets matched only once.
                                                                    if (!arrExtraAATargets.Contains(tmpInfo))
                                                                    {
                                                                        arrExtraAATargets.Add(tmpInfo);
                                                                    }
                                                                }
                                                            }
                                                        }

                
                                                        // Do the matching
                                                        bool bExtraAA = true;
                                                        // The de-duplicated extra-amino-acid targets are
                                                        // matched against the same working compound list
                                                        // that earlier match sets have already used.
                                                        SyntheticMatchInformationCollection arrMatchInfo = DoSyntheticMatch(arrExtraAATargets, ref arrCompTotalList, matchParams, bExtraAA);

                                                        // Unlike the FMOC and tBOC branches, this branch
                                                        // runs only the MS/MS step, with no
                                                        // modification-locating step before it.
                                                        DoSyntheticMSMSMatch(ref arrMatchInfo, matchParams);
                                                        // Add matching results to the match collection
                                                        foreach (SyntheticMatchInformation matchInfo in arrMatchInfo)
                                                        {
                                                            // These hits are appended without affecting purity,
                                                            // peak width or isotope clusters. Those values come
                                                            // only from the INTACT branch.
                                                            arrSynInfo.Add(matchInfo);
                                                        }
                                                    }
                                                    else if (arrEnumMassMatchSets[iMatchSet] == E_MATCH_MASS_SETS.DELAA)//missing aa
                                                    {
                                                        // Missing-amino-acid targets follow the same derive,
                                                        // de-duplicate, match and MS/MS sequence as the
                                                        // extra-amino-acid branch.
                                                        Trace.WriteLineIf(ts.TraceVerbose, "Match missing amino acid for synthetic peptide.");

                                                        // Loop through the target list
                                                        SyntheticInformationCollection arrMissingAATargets = new SyntheticInformationCollection();
                                                        {
                                                            foreach (SyntheticInformation info in arrSynIntactInfo)
                                                            {
                                                                // Build the missing amino acid targets for this target
                                                                SyntheticInformationCollection arrTmpTargets;
                                                                // Unlike the other target builders,
                                                                // GetMissingAATargetList also receives the full
                                                                // sequence information along with the intact target.
                                                                GetMissingAATargetList(seqInfo, info, out arrTmpTargets);

                                                                // Add them if they are not already in the collection
                                                                foreach (SyntheticInformation tmpInfo in arrTmpTargets)
                                                                {
                                                                    // De-duplication uses the same Contains check, so a
                                                                    // missing-residue candidate produced by two
                                                                    // modification patterns is matched only once.
                                                                    if (!arrMissingAATargets.Contains(tmpInfo))
                                                                    {
                                                                        arrMissingAATargets.Add(tmpInfo);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        // Do the matching
                                                        bool bExtraAA = true;
                                                        // The missing-amino-acid targets are matched against
                                                        // the shared working compound list in its current
                                                        // state.
                                                        SyntheticMatchInformationCollection arrMatchInfo = DoSyntheticMatch(arrMissingAATargets, ref arrCompTotalList, matchParams, bExtraAA);

                                                        // This branch runs only the MS/MS step, the same as
                                                        // the extra-amino-acid branch.
                                                        DoSyntheticMSMSMatch(ref arrMatchInfo, matchParams);
                                                        // Add matching results to the match collection
                                                        foreach (SyntheticMatchInformation matchInfo in arrMatchInfo)
                                                        {
                                                            // These hits are added to the combined result in the
                                                            // order DoSyntheticMatch returned them.
                                                            arrSynInfo.Add(matchInfo);
                                                        }
                                                    }
                                                    else if (arrEnumMassMatchSets[iMatchSet] == E_MATCH_MASS_SETS.FMOC)
                                                    {
                                                        // FMOC targets are derived from each intact target
                                                        // and de-duplicated in the same way as the
                                                        // amino-acid branches.
                                                        Trace.WriteLineIf(ts.TraceVerbose, "Match FMOC for synthetic peptide.");

                                                        // Loop through the target list
                                                        SyntheticInformationCollection arrFmocTargets = new SyntheticInformationCollection();
                                                        foreach (SyntheticInformation info in arrSynIntactInfo)
                                                        {
                                                            // Build the fmoc targets for this target
                                                            SyntheticInformationCollection arrTmpTargets;
                                                            // GetFmocTargetList builds the FMOC candidates for a
                                                            // single intact target.
                                                            GetFmocTargetList(info, out arrTmpTargets);

                                                            // Add them if they are not already in the collection
                                                            foreach (SyntheticInformation tmpInfo in arrTmpTargets)
                                                            {
                                                                // The Contains check keeps only one copy of a
                                                                // candidate that several intact targets share.
                                                                if (!arrFmocTargets.Contains(tmpInfo))
                                                                {
                                                                    arrFmocTargets.Add(tmpInfo);
                                                                }
                                                            }
                                                        }

                
                                                        // Do the matching
                                                        bool bExtraAA = true;
                                                        // The FMOC targets are matched against the shared
                                                        // working compound list as earlier match sets left
                                                        // it.
                                                        SyntheticMatchInformationCollection arrMatchInfo = DoSyntheticMatch(arrFmocTargets, ref arrCompTotalList, matchParams, bExtraAA);

                                                        // The FMOC and tBOC branches run
                                                        // LocatePredictModsByMSMSMatchForSynPep on the
                                                        // matches first and DoSyntheticMSMSMatch second.
                                                        // Both receive the collection by ref, so the second
                                                        // step sees what the first one left.
                                                        LocatePredictModsByMSMSMatchForSynPep(ref arrMatchInfo, matchParams);
                                                        DoSyntheticMSMSMatch(ref arrMatchInfo, matchParams);
                                                        // Add matching results to the match collection
                                                        foreach (SyntheticMatchInformation matchInfo in arrMatchInfo)
                                                        {
                                                            // These hits are appended in the order of the
                                                            // collection after both by-ref steps have run.
                                                            arrSynInfo.Add(matchInfo);
                                                        }
                                                    }
                                                    else if (arrEnumMassMatchSets[iMatchSet] == E_MATCH_MASS_SETS.TBOC)
                                                    {
                                                        // tBOC targets are built, de-duplicated, matched and
                                                        // post-processed in the same way as the FMOC
                                                        // targets.
                                                        Trace.WriteLineIf(ts.TraceVerbose, "Match tBOC for synthetic peptide.");

                                                        // Loop through the target list
                                                        SyntheticInformationCollection arrTbocTargets = new SyntheticInformationCollection();
                                                        foreach (SyntheticInformation info in arrSynIntactInfo)
                                                        {
                                                            // Add tboc to the peptide
                                                            SyntheticInformationCollection arrTmpTargets;
                                                            // GetTbocTargetList builds the tBOC candidates for a
                                                            // single intact target.
                                                            GetTbocTargetList(info, out arrTmpTargets);
                                                            foreach (SyntheticInformation tmpInfo in arrTmpTargets)
                                                            {
                                                                // The Contains check drops a tBOC candidate that is
                                                                // already present from another intact target.
                                                                if (!arrTbocTargets.Contains(tmpInfo))
                                                                {
                                                                    arrTbocTargets.Add(tmpInfo);
                                                                }
                                                            }
                                                        }

                                                        // Do the matching
                                                        bool bExtraAA = true;
                                                        // The tBOC targets are matched against the shared
                                                        // working compound list in its current state.
                                                        SyntheticMatchInformationCollection arrMatchInfo = DoSyntheticMatch(arrTbocTargets, ref arrCompTotalList, matchParams, bExtraAA);

                                                        // The modification-locating step runs before the
                                                        // general MS/MS step, in the same order as in the
                                                        // FMOC branch.
                                                        LocatePredictModsByMSMSMatchForSynPep(ref arrMatchInfo, matchParams);
                                                        DoSyntheticMSMSMatch(ref arrMatchInfo, matchParams);
                                                        // Add matching results to the match collection
                                                        foreach (SyntheticMatchInformation matchInfo in arrMatchInfo)
                                                        {
                                                            // These are the last hits appended by a match set
                                                            // before the UNKNOWN entries.
                                                            arrSynInfo.Add(matchInfo);
                                                        }
                                                    }
                                                }


                                                // If there are any compounds left over that we didn't account for, lets add
                                                // a dummy entry for each one saying what they were
                                                foreach (CompoundInformation compInfo in arrCompTotalList)
                                                {
                                                    // Each compound still in the working list becomes an
                                                    // UNKNOWN entry with only its retention time, peak
                                                    // width, mono mass and area filled in. No
                                                    // theoretical mass or target data is set.
                                                    SyntheticMatchInformation newSyn = new SyntheticMatchInformation();
                                                    newSyn.Description = E_MATCH_MASS_SETS.UNKNOWN;
                                                    newSyn.RetentionTime = compInfo.CompoundRetentionTime;
                                                    newSyn.RetentionTimePeakWidth = compInfo.CompoundRetentionTimePeakWidth;
                                                    newSyn.MeasuredMass = compInfo.CompoundMonoMass;
                                                    newSyn.AreaAbundance = compInfo.CompoundArea;
                                                    arrSynInfo.Add(newSyn);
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
            finally
            {
                // Runs on both normal and exceptional exit, so every start trace has a finish
                // trace.
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }

            // On success the caller gets the hits for each match set in the order they were
            // requested, followed by the UNKNOWN entries.
            return arrSynInfo;
        }


        /// <summary>
        /// Get Variable Modifications.
        /// </summary>
        /// <param name="seqInfo">The sequence information.</param>
        /// <param name="arrSynIntactInfo">Syntheticinformation collection.</param>
        public void GetIntactPeptideInfo(
            SequenceInformation seqInfo,
            out SyntheticInformationCollection arrSynIntactInfo)
        {
            // Start and finish trace lines bracket the call, and the finish line is written from
            // the finally block.
            Trace.WriteLineIf(ts.TraceInfo, Tm.Start);

            // This empty collection is replaced, because the by-ref call below assigns its own new
            // collection before filling it.
            arrSynIntactInfo = new SyntheticInformationCollection();
            try
            {
                // A null sequence is rejected here, before the variable-modification expansion
                // runs, and the out value is left null.
                if (seqInfo == null)
                {
                    arrSynIntactInfo = null;
                    Trace.WriteLineIf(ts.TraceVerbose, "seqInfo is null");
                    throw new ArgumentNullException("seqInfo object is null");
                }

                // Get all targets with each combination of variable modifications
                GetIntactInfoWithVariableModifications(seqInfo, ref arrSynIntactInfo);
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
            // The result reaches the caller only through the out parameter.
            return;
        }

        /// <summary>
        /// Get variable modifications for a particular synthetic sequence.
        /// </summary>
        /// <param name="seqInfo">The sequence information.</param>
        /// <param name="arrIntactInfoWithVarMod">Syntheticinformation collection.</param>
        private void GetIntactInfoWithVariableModifications(
            SequenceInformation seqInfo,
            ref SyntheticInformationCollection arrIntactInfoWithVarMod)
        {

            // Start and finish are traced here too, with the finish line written from the finally
            // block.
            Trace.WriteLineIf(ts.TraceInfo, Tm.Start);

            // The caller's collection is replaced, not appended to, so any targets it already held
            // are dropped.
            arrIntactInfoWithVarMod = new SyntheticInformationCollection();
            try
            {
                if (seqInfo == null)
                {
                    arrIntactInfoWithVarMod = null;
                    Trace.WriteLineIf(ts.TraceVerbose, "seqInfo is null");
                    throw new ArgumentNullException("seqInfo object is null");
                }

                //First, get a list of all modifications associated with the synthetic peptide.
                SequenceModificationCollection arrMod = new SequenceModificationCollection();
                // Only variable modifications are collected, in the order seqInfo lists them.
                // Position x in arrMod is the modification controlled by character x of each bit
                // pattern below.
                foreach (SequenceModification modInfo in seqInfo.Modifications)
                {
                    if (modInfo.IsVariableModification)
                    {
                        arrMod.Add(modInfo);
                    }
                }

                //Get the total number of variable modifications.
                int iTotalModCount = arrMod.Count;

                //Then get all patterns of the variable modification.
                List<string> ListStringBit = new List<string>();

                // Now create the new target list.
                int iCombineMatchSets = Convert.ToInt32(Math.Pow(2, iTotalModCount));
                {
                    {
                        for (int i = 0; i < iCombineMatchSets; i++)
                        {
                            // Convert.ToString(i, 2) drops leading zeros, so PadLeft widens each
                            // pattern to exactly n characters. For n = 3, i = 2 becomes "010", and
                            // the leftmost character always maps to arrMod[0].
                            string strTmpStringBit = Convert.ToString(i, 2);
                            strTmpStringBit = strTmpStringBit.PadLeft(iTotalModCount, '0');
                            ListStringBit.Add(strTmpStringBit);
                        }

                        string[] strCombineBits = new string[iCombineMatchSets];

                        {
                            SyntheticInformationCollection arrSynTemp = new SyntheticInformationCollection();

                            //Create all combinations with the information got above.
                            for (int index = 0; index < iCombineMatchSets; index++)
                            {
                                SyntheticInformation tg = new SyntheticInformation();
                                // The description depends on the sequence type, and only PROTEIN,
                                // UNKNOWN and OLIGONUCLEOTIDE set one. Any other type leaves
                                // Description at SyntheticInformation's default.
                                if (seqInfo.SequenceType == E_SEQUENCE_TYPE.PROTEIN)
                                {
                                    tg.Description = E_MATCH_MASS_SETS.INTACT;
                                }
                                else if (seqInfo.SequenceType == E_SEQUENCE_TYPE.UNKNOWN)
                                {
                                    tg.Description = E_MATCH_MASS_SETS.INTACT_UNKNOWN;
                                }
                                else if (seqInfo.SequenceType == E_SEQUENCE_TYPE.OLIGONUCLEOTIDE)
                                {
                                    tg.Description = E_MATCH_MASS_SETS.INTACT_OLIGO;
                                }
                                // Each target starts from the full sequence mass. Masses are then
                                // only subtracted below, so that mass is taken to include every
                                // variable modification.
                                tg.TheoreticalMass = seqInfo.SequenceMonoMass;
                                tg.TheoreticalAvgMass = seqInfo.SequenceAvgMass;

                                // Chains is indexed with the length of Sequences, so Chains must
                                // have at least as many entries as Sequences.
                                for (int con = 0; con < seqInfo.Sequences.Length; con++)
                                {
                                    SyntheticSeqLocation location = new SyntheticSeqLocation();
                                    location.ChainName = seqInfo.Chains[con];
                                    location.SubSequence = seqInfo.Sequences[con];
                                    tg.SyntheticLocations.Add(location);
                                }

                                // Both fixed and variable modifications are copied into new
                                // SequenceModification objects, carrying only the name, the
                                // variable flag and the position.
                                for (int con = 0; con < seqInfo.Modifications.Count; con++)
                                {
                                    SequenceModification modification = new SequenceModification();
                                    modification.ModificationName = seqInfo.Modifications[con].ModificationName;
                                    modification.IsVariableModification = seqInfo.Modifications[con].IsVariableModification;
                                    modification.ModificationPosition = seqInfo.Modifications[con].ModificationPosition;

                                    tg.Modifications.Add(modification);
                                }

                                // Links are copied as new SequenceLinks objects carrying the name,
                                // start position and end position, so every target has its own
                                // link list.
                                for (int con = seqInfo.Links.Count, k = 0; k < con; k++)
                                {
                                    SequenceLinks newSeqLink = new SequenceLinks();
                                    newSeqLink.LinkName = seqInfo.Links[k].LinkName;
                                    newSeqLink.LinkStartPosition = seqInfo.Links[k].LinkStartPosition;
                                    newSeqLink.LinkEndPosition = seqInfo.Links[k].LinkEndPosition;

                                    tg.Links.Add(newSeqLink);
                                }

                                char[] arrTemp = new char[iTotalModCount];
                                strCombineBits[index] = ListStringBit[index];
                                arrTemp = strCombineBits[index].ToCharArray();
                                for (int x = 0; x < iTotalModCount; x++)
                                {
                                    // A '0' in the pattern means the matching variable
                                    // modification is absent from this target. Its mass is
                                    // subtracted and it is dropped from the target's modification
                                    // list, while a '1' leaves both untouched. Example: pattern
                                    // "01" removes arrMod[0] and keeps arrMod[1].
                                    if (arrTemp[x]== '0')
                                    {
                                       if (seqInfo.SequenceType == E_SEQUENCE_TYPE.OLIGONUCLEOTIDE)
                                        {
                                            // For oligonucleotides the delta of the element list
                                            // "HPO3" is subtracted for each absent modification,
                                            // whatever that modification is named. The nominal
                                            // mass output is not used.
                                            string strElemlist = "HPO3";
                                            double dMassTemp, dAvgTemp, dNominaTemp;
                                            _dataDictionary.ComputeDeltaMass(strElemlist, "", out dMassTemp, out dAvgTemp, out dNominaTemp);
                                            tg.TheoreticalMass = tg.TheoreticalMass - dMassTemp;
                                            tg.TheoreticalAvgMass = tg.TheoreticalAvgMass - dAvgTemp;
                                            // arrMod[x] is the original object from seqInfo, while
                                            // tg holds copies. Whether Contains finds the copy and
                                            // Remove takes it out depends on the equality that
                                            // SequenceModification and its collection define.
                                            if (tg.Modifications.Contains(arrMod[x]))
                                            {
                                                tg.Modifications.Remove(arrMod[x]);
                                            }
                                        }
                                        else
                                        {
                                            string strModName = arrMod[x].ModificationName;

                                            // For other sequence types the modification is looked
                                            // up by name to get its own monoisotopic and average
                                            // deltas.
                                            IModification tmpModInfo = _dataDictionary.GetModification(strModName);
                                            if (tmpModInfo == null)
                                            {
                                                String sErr = String.Format(BaseUtilities.GetResourceString("Cant_Get_Modification", true), strModName);
                                                Trace.WriteLineIf(ts.TraceVerbose, sErr);
                                                // An unknown modification name aborts the whole
                                                // expansion. The catch below rethrows it, so the
                                                // caller gets no partial target list.
                                                throw new ArgumentOutOfRangeException(sErr);
                                            }
                                            double adMass = 0.0;
                                            double adIsomer = 0.0;
                                            adMass = tmpModInfo.ModificationDeltaMass;
                                            adIsomer = tmpModInfo.ModificationDeltaAvgMass;
                                            // Mono and average masses are reduced separately, each
                                            // by the matching delta from the modification
                                            // definition.
                                            tg.TheoreticalMass = tg.TheoreticalMass - adMass;
                                            tg.TheoreticalAvgMass = tg.TheoreticalAvgMass - adIsomer;
                                            if (tg.Modifications.Contains(arrMod[x]))
                                            {
                                                tg.Modifications.Remove(arrMod[x]);
                                            }
                                        }
                                    }
                                }
                                arrSynTemp.Add(tg);
                            }

                            // Only add the variable modification targets that we don't already have
                            foreach (SyntheticInformation info in arrSynTemp)
                            {
                                // Different patterns can yield targets that compare equal under
                                // the collection's Contains, and only the first of each is kept.
                                if (arrIntactInfoWithVarMod.Contains(info) == false)
                                {
                                    arrIntactInfoWithVarMod.Add(info);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                // The exception is rethrown unchanged with its original stack trace, and the
                // finally block still writes the finish trace.
                throw;
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        } // end of method
        #endregion
    }
}

/*
 * Builds candidate target entries from one intact synthetic peptide description for later mass
 * matching. Each candidate is a variant whose theoretical masses shift by a known amount. One
 * public method makes one variant per residue with that residue doubled: it copies the sequences,
 * modifications and links, adds the residue's formula mass, and moves 1-based modification
 * positions past the insertion. A private method counts, for each predicted modification name, how
 * many free sites the intact sequences offer, then emits variants carrying from one copy up to
 * that many. The two remaining public methods only call it with the Fmoc or Tboc rule, and none of
 * these methods edits the input entry's collections.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using System.Timers;
using Agilent.MassSpectrometry.DataAnalysis;
using Agilent.ProteinTools.DataDictionary_Sequence;

namespace Agilent.ProteinTools.PeptideServer
{
    public partial class PeptideMatch : IMatchMgr
    {
        /// <summary>
        /// Produces one entry per residue of every chain, each modelling that residue appearing
        /// twice in a row, so a chain of length n yields n candidates before duplicates are
        /// filtered. A null input throws ArgumentNullException after the out value is cleared.
        /// </summary>
        public void GetExtraAATargetList(SyntheticInformation synInfoIntact, out SyntheticInformationCollection arrSynListExtraAA)
        {
            // The start trace is paired with the finish trace in the finally block, which runs on
            // both normal return and exception.
            Trace.WriteLineIf(ts.TraceInfo, Tm.Start);

            arrSynListExtraAA = new SyntheticInformationCollection();

            try
            {
                if (synInfoIntact == null)
                {
                    arrSynListExtraAA = null;
                    Trace.WriteLineIf(ts.TraceVerbose, "synInfoIntact is null");
                    throw new ArgumentNullException("synInfoIntact object is null");
                }
                // i picks the chain that gets the insertion and j the residue within it; every
                // candidate still carries all chains, with only chain i lengthened.
                for (int i = 0, countL = synInfoIntact.SyntheticLocations.Count; i < countL; i++)
                {
                    var subseq = synInfoIntact.SyntheticLocations[i].SubSequence;
                    for (int j = 0, countS = subseq.Length; j < countS; j++)
                    {
                        var synInfo = new SyntheticInformation();
                        var matchInfo = new SyntheticMatchInformation();

                        // Locations, modifications and links are rebuilt as new objects so that
                        // the sequence and position edits below touch only this candidate and
                        // never the intact entry.
                        foreach (SyntheticSeqLocation seqLocation in synInfoIntact.SyntheticLocations)
                        {
                            var synLoaction = new SyntheticSeqLocation();
                            synLoaction.ChainName = seqLocation.ChainName;
                            synLoaction.SubSequence = seqLocation.SubSequence;
                            synInfo.SyntheticLocations.Add(synLoaction);
                        }

                        foreach (SequenceModification seqModif in synInfoIntact.Modifications)
                        {
                            var tmpModif = new SequenceModification();
                            tmpModif.ModificationName = seqModif.ModificationName;
                            tmpModif.ModificationPosition = seqModif.ModificationPosition;
                            tmpModif.IsVariableModification = seqModif.IsVariableModification;
                            synInfo.Modifications.Add(tmpModif);
                        }

                        foreach (SequenceLinks seqLinks in synInfoIntact.Links)
                        {
                            var tmpLinks = new SequenceLinks();
                            tmpLinks.LinkName = seqLinks.LinkName;
                            tmpLinks.LinkStartPosition = seqLinks.LinkStartPosition;
                            tmpLinks.LinkEndPosition = seqLinks.LinkEndPosition;
                            synInfo.Links.Add(tmpLinks);
                        }

                        synInfo.TheoreticalMass = synInfoIntact.TheoreticalMass;
                        // BypassExtraAA marks the entry as an extra-residue variant, and
                        // PredictedModification below records which single letter was added.
                        synInfo.Description = E_MATCH_MASS_SETS.BypassExtraAA;

                        // Substring(j, 1) takes the one residue at index j, which stays below the
                        // chain length, so it never runs past the end.
                        string strLetter = subseq.Substring(j, 1);

                        synInfo.PredictedModification = strLetter;

                        IAminoAcid amink = _dataDictionary.GetAminoAcid(strLetter);

                        double mass, masso, massh;
                        mass = masso = massh = 0;
                        IChemDataDictionary cd = _dataDictionary;

                        // With an empty formula the masses stay 0 and the candidate keeps the
                        // intact masses.
                        string formula = amink.AminoAcidFormula.Trim();
                        if (formula != string.Empty)
                        {
                            cd.GetFormulaMass(formula, out mass, out masso, out massh);
                        }

                        // Only the first two formula masses are used: the first is added to the
                        // theoretical mass and the second to the average mass. Example: intact
                        // 1000.0 plus a residue mass of 57.0 gives 1057.0.
                        synInfo.TheoreticalMass = synInfoIntact.TheoreticalMass + mass;
                        synInfo.TheoreticalAvgMass = synInfoIntact.TheoreticalAvgMass + masso;
                        string seq = synInfoIntact.SyntheticLocations[i].SubSequence;
                        // The inserted letter goes into the current chain's sequence; inserting
                        // at j + 1 places the
                        // copy right after the residue it duplicates. Example: "ACD" with j = 1
                        // gives "ACCD".
                        synInfo.SyntheticLocations[i].SubSequence =  seq.Insert(j + 1, strLetter);

                        // Looks for a numbered modification on residue j of this chain. Positions
                        // are a one-letter chain tag followed by a 1-based index or by ^ or $ for
                        // the termini, so 'A2' with j = 1 on a chain whose name starts with A is a
                        // hit. Index l reads the intact list and the match is taken from the copy
                        // at the same index; the two line up because the copy was filled in the
                        // same order.
                        bool isExist = false;
                        SequenceModification seqModifition = null;

                        for (int k = synInfo.Modifications.Count, l = 0; l < k; l++)
                        {
                            var id = synInfoIntact.Modifications[l].ModificationPosition;
                            var chId = synInfoIntact.SyntheticLocations[i].ChainName;
                            var seqPos = id.Substring(1);
                            // Terminal positions ^ and $ carry no index and are never matched to a
                            // residue.
                            if (seqPos != "$" && seqPos != "^")
                            {
                                var pos = Convert.ToInt32(seqPos) - 1;
                                if (j == pos && chId.StartsWith(id.Substring(0, 1)))
                                {
                                    isExist = true;
                                    seqModifition = synInfo.Modifications[l];
                                    break;
                                }
                            }
                        }
                         
                        {
                            // Moves every numbered modification on this chain that sits after
                            // residue j one place right. intpos is 0-based, so adding 2 both
                            // shifts it and turns it back to 1-based: 'A5' with j = 1 gives intpos
                            // 4, then 6, so 'A6'. The modification on j itself is not moved, and ^
                            // and $ positions are left as they are.
                            for (int k = 0; k < synInfo.Modifications.Count; k++)
                            {
                                var id = synInfo.Modifications[k].ModificationPosition;
                                var ty = id.Substring(0, 1);
                                var chId = synInfoIntact.SyntheticLocations[i].ChainName;
                                var seqPos = id.Substring(1);
                                if (seqPos != "$" && seqPos != "^")
                                {
                                    var intpos = Convert.ToInt32(seqPos) - 1;
                                    if (intpos > j && chId.StartsWith(ty))
                                    {
                                        intpos = intpos + 1 + 1;
                                        string newpos = ty + intpos.ToString();
                                        synInfo.Modifications[k].ModificationPosition = newpos;
                                    }
                                }
                            }
                           //just offset the position, not change modification
                            if (isExist && seqModifition != null)
                            {
                                // The doubled residue gets its own copy of the modification found
                                // on j, placed one index later: 'A2' becomes 'A3', the inserted
                                // letter's 1-based position.
                                var extraModif = new SequenceModification();
                                extraModif.ModificationName = seqModifition.ModificationName;
                                extraModif.ModificationPosition = seqModifition.ModificationPosition;
                                extraModif.IsVariableModification = seqModifition.IsVariableModification;
                                var position = extraModif.ModificationPosition;
                                var type = position.Substring(0, 1);
                                var seqPos = position.Substring(1);
                                if (seqPos != "$" && seqPos != "^")
                                {
                                    var intpos = Convert.ToInt32(seqPos) + 1;
                                    var newpos = type + intpos.ToString();
                                    extraModif.ModificationPosition = newpos;
                                }
                                
                                // A separate copy for the inserted residue is added to
                                // synInfo.Modifications, and its delta mass is added to the
                                // theoretical mass.
                                synInfo.Modifications.Add(extraModif);
                                
                                // The name is looked up twice, once for the monoisotopic delta and
                                // once for the average delta; both come from the data dictionary
                                // entry, not from the sequence modification itself.
                                var deltaMass = _dataDictionary.GetModification(seqModifition.ModificationName).ModificationDeltaMass;
                                synInfo.TheoreticalMass = synInfo.TheoreticalMass + deltaMass;

                                var deltaMassAvg = _dataDictionary.GetModification(seqModifition.ModificationName).ModificationDeltaAvgMass;
                                synInfo.TheoreticalAvgMass = synInfo.TheoreticalAvgMass + deltaMassAvg;
                            }
                        }
                        // Contains decides what counts as a duplicate; a candidate it reports as
                        // already present is dropped, so the result can hold fewer entries than
                        // there are residues.
                        if (!arrSynListExtraAA.Contains(synInfo))
                        {
                            arrSynListExtraAA.Add(synInfo);
                        }
                    }
                }
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        /// <summary>
        /// Expands one intact entry into candidates carrying 1 to N copies of each predicted
        /// modification, where N is the count of free matching sites. The rule picks where the
        /// names come from: the Fmoc or Tboc lists in the data dictionary, or
        /// arrProteinPredictedMods for the two protein rules, which is only read in that case.
        /// </summary>
        private void GetPredictModificationTargetList(SyntheticInformation synInfoIntact,                                                       
                                  E_MATCH_MASS_SETS enumMatchSetRule,
                                  string[] arrProteinPredictedMods,
                                  out SyntheticInformationCollection arrSynListFmoc)
        {
            Trace.WriteLineIf(ts.TraceInfo, Tm.Start);

            arrSynListFmoc = new SyntheticInformationCollection();

            try
            {
                if (synInfoIntact == null)
                {
                    arrSynListFmoc = null;
                    Trace.WriteLineIf(ts.TraceVerbose, "synInfoIntact is null");
                    throw new ArgumentNullException("synInfoIntact object is null");
                }

                string[] arrPredictMods = null;
                if (enumMatchSetRule == E_MATCH_MASS_SETS.PredictFmoc)
                {
                    arrPredictMods = _dataDictionary.GetAllFmoc();
                }
                else if (enumMatchSetRule == E_MATCH_MASS_SETS.PredictTboc)
                {
                    arrPredictMods = _dataDictionary.GetAllTboc();
                }
                else if (enumMatchSetRule == E_MATCH_MASS_SETS.PredictProteinMods ||
                         enumMatchSetRule == E_MATCH_MASS_SETS.PredictProteinModsWithProteaseCut)
                {
                    var count = arrProteinPredictedMods.Length;
                    arrPredictMods = new string[count];
                    for (int i = 0; i < count; i++)
                    {
                        arrPredictMods[i] = arrProteinPredictedMods[i];
                    }
                }

                var countPred = arrPredictMods.Length;
                string[] arrPredictedMods = new string[countPred];
                for (int i = 0; i < countPred; i++)
                {
                    arrPredictedMods[i] = arrPredictMods[i];
                }

                //////////////////////////////////////////////////////////////////
                // This section checks if the modification in arrPredictedMods    
                // exists in the data dictionary modification table.
                /////////////////////////////////////////////////////////////////
                IModification[] modifs = _dataDictionary.GetAllModification();
                // Names missing from the modification table are only traced. They are still
                // skipped below, where GetModification returns null for that name.
                foreach (string strPredictedMod in arrPredictedMods)
                {
                    // bFoundMod is reset for each name, and the search stops at the first table
                    // entry with the same name.
                    bool bFoundMod = false;
                    foreach (IModification tmpModif in modifs)
                    {
                        // Each table entry is cast to Modification to read its name.
                        Modification ddModification = (Modification)tmpModif;
                        if (strPredictedMod == ddModification.ModificationName)
                        {
                            bFoundMod = true;
                            break;
                        }
                    }

                    if (!bFoundMod)
                    {                        
                        // The warning text names Fmoc for every rule, including Tboc and the
                        // protein rules.
                        Trace.WriteLineIf(ts.TraceVerbose,"Warning - Fmoc modification does not exist.");
                    }
                }

                // Each name is handled on its own: its candidates follow those of earlier names,
                // and site counts are not shared between names.
                for (int i = arrPredictedMods.Length, loop = 0; loop < i; loop++)
                {
                    // ModAATable lists, per modification name, the single-letter sites it may sit
                    // on; ^ and $ in that column are treated below as the amino and carboxyl
                    // terminus.
                    ArrayList fmocAAList = new ArrayList();
                    foreach (System.Data.DataRow row in _dataDictionary.GetDataDictionary().Tables["ModAATable"].Rows)
                    {
                        if ((string)(row["ModName"]) == arrPredictedMods[loop])                        
                        {
                            fmocAAList.Add(row["AASymbolSingleLetter"]);
                        }
                    }
                    // fmocCount sums the free sites over all site letters of this name and sets
                    // how many candidates are made for it.
                    int fmocCount = 0;

                    if (fmocAAList != null)
                    {

                        foreach (string fmocAA in fmocAAList)
                        {
                            //Count how many sequence positions exist in list of sequences
                            //that the Fmoc can be located on.
                            int numSyntheticLocations = synInfoIntact.SyntheticLocations.Count;

                            // Peptide Amino Terminal
                            if (fmocAA == "^")
                            {
                                // intNotCount is subtracted from the chain count, so each chain
                                // offers at most one amino-terminal site.
                                int intNotCount = 0;
                                // Protein
                                if (arrPredictedMods[loop] == MODIFICATION_PYROGLU_STRING)
                                {
                                    // Pyroglu is counted per chain: a chain adds a site only when
                                    // it starts with Q and no modification or link end on that
                                    // chain already uses ^. Example: chains 'QAK' and 'GQK' with
                                    // no modifications give 2 - 1 = 1 site.
                                    for (int j = 0; j < numSyntheticLocations; j++)
                                    {
                                        string strAAHere = synInfoIntact.SyntheticLocations[j].SubSequence.Substring(0, 1);
                                        // "Q" is the only AA to be afected by Pyroglu
                                        // for now.
                                        if (strAAHere != "Q")
                                        {
                                            intNotCount++;
                                        }
                                        else
                                        {
                                            SequenceModificationCollection tmpModifs = synInfoIntact.Modifications;
                                            foreach (SequenceModification tmpMod in tmpModifs)
                                            {
                                                string strPosition = tmpMod.ModificationPosition;
                                                string strType = strPosition.Substring(0, 1);
                                                strPosition = strPosition.Substring(1);
                                                // The chain tag here must equal the chain name
                                                // exactly.
                                                if (strPosition == fmocAA &&
                                                    strType == synInfoIntact.SyntheticLocations[j].ChainName)
                                                {
                                                    intNotCount++;
                                                }
                                            }
                                            SequenceLinkCollection tmpLinks = synInfoIntact.Links;
                                            foreach (SequenceLinks tmpLink in tmpLinks)
                                            {
                                                string strStartPosition = tmpLink.LinkStartPosition;
                                                string strEndPosition = tmpLink.LinkEndPosition;
                                                string strStartType = strStartPosition.Substring(0, 1);
                                                string strEndType = strEndPosition.Substring(0, 1);

                                                strStartPosition = strStartPosition.Substring(1);
                                                strEndPosition = strEndPosition.Substring(1);

                                                if ((strStartPosition == fmocAA &&
                                                     strStartType == synInfoIntact.SyntheticLocations[j].ChainName) ||
                                                    (strEndPosition == fmocAA &&
                                                     strEndType == synInfoIntact.SyntheticLocations[j].ChainName)
                                                    )
                                                {

                                                    intNotCount++;
                                                }
                                            }
                                        }
                                    }


                                }
                                else
                                {
                                    // Other amino-terminal names skip the chain check: any
                                    // modification or link end at ^ on any chain takes away one
                                    // site. Example: two chains and one existing ^ modification
                                    // give 2 - 1 = 1.
                                    SequenceModificationCollection tmpModifs = synInfoIntact.Modifications;
                                    foreach (SequenceModification tmpMod in tmpModifs)
                                    {
                                        string tmpPosition = tmpMod.ModificationPosition;
                                        tmpPosition = tmpPosition.Substring(1);
                                        if (tmpPosition == fmocAA)
                                        {
                                            intNotCount++;
                                        }
                                    }
                                    SequenceLinkCollection tmpLinks = synInfoIntact.Links;
                                    foreach (SequenceLinks tmpLink in tmpLinks)
                                    {
                                        string tmpStartPosition = tmpLink.LinkStartPosition;
                                        string tmpEndPosition = tmpLink.LinkEndPosition;
                                        tmpStartPosition = tmpStartPosition.Substring(1);
                                        tmpEndPosition = tmpEndPosition.Substring(1);
                                        if (tmpStartPosition == fmocAA || tmpEndPosition == fmocAA)
                                        {
                                            intNotCount++;
                                        }
                                    }

                                }

                                fmocCount += numSyntheticLocations - intNotCount;
                            }
                            // Peptide Carboxyl Terminal
                            else if (fmocAA == "$")
                            {

                                // The carboxyl terminus is counted like the non-Pyroglu amino
                                // terminus: one site per chain, less every modification or link
                                // end at $, whatever its chain.
                                int intNotCount = 0;
                                SequenceModificationCollection tmpModifs = synInfoIntact.Modifications;
                                foreach (SequenceModification tmpMod in tmpModifs)
                                {
                                    string strPosition = tmpMod.ModificationPosition;
                                    strPosition = strPosition.Substring(1);
                                    if (strPosition == fmocAA)
                                    {
                                        intNotCount++;
                                    }
                                }
                                SequenceLinkCollection tmpLinks = synInfoIntact.Links;
                                foreach (SequenceLinks tmpLink in tmpLinks)
                                {
                                    string strStartPosition = tmpLink.LinkStartPosition;
                                    string strEndPosition = tmpLink.LinkEndPosition;
                                    strStartPosition = strStartPosition.Substring(1);
                                    strEndPosition = strEndPosition.Substring(1);
                                    if (strStartPosition == fmocAA || strEndPosition == fmocAA)
                                    {
                                        intNotCount++;
                                    }
                                }

                                fmocCount += numSyntheticLocations - intNotCount;

                            }
                            // Peptides
                            else
                            {
                                // For a residue letter, every occurrence in every chain is a
                                // target, and a target already holding a numbered modification or
                                // a link end on the same chain is taken off. Example: 'KAK' on
                                // chain A with a modification at 'A3' gives 2 - 1 = 1.
                                int intLocationTargetCount = 0;
                                int intNotCount = 0;

                                for (int i1 = 0; i1 < numSyntheticLocations; i1++)
                                {
                                    string strType = synInfoIntact.SyntheticLocations[i1].ChainName;
                                    string strSubSequence = synInfoIntact.SyntheticLocations[i1].SubSequence.ToString();
                                    for (int j = strSubSequence.Length, m = 0; m < j; m++)
                                    {
                                        // m is the 0-based residue index, compared below against
                                        // 1-based positions minus one.
                                        string strAAHere = strSubSequence[m].ToString();

                                        if (strAAHere == fmocAA)
                                        {
                                            intLocationTargetCount++;
                                            // Check if this modification already exists at 
                                            // this position.
                                            SequenceModificationCollection tmpModifs = synInfoIntact.Modifications;
                                            foreach (SequenceModification tmpMod in tmpModifs)
                                            {
                                                string strPosition = tmpMod.ModificationPosition;
                                                string strModType = strPosition.Substring(0, 1);
                                                strPosition = strPosition.Substring(1);
                                                if (strPosition != "^" && strPosition != "$")
                                                {
                                                    int intModPos = Convert.ToInt32(strPosition);
                                                    if (strModType == strType && (intModPos - 1) == m)
                                                    {
                                                        intNotCount++;
                                                        // break stops after the first matching modification,
                                                        // so several modifications on one residue remove it
                                                        // only once.
                                                        break;
                                                    }
                                                }
                                            }
                                            SequenceLinkCollection tmpLinks = synInfoIntact.Links;
                                            foreach (SequenceLinks tmpLink in tmpLinks)
                                            {
                                                string tmpStartPosition = tmpLink.LinkStartPosition;
                                                string tmpEndPosition = tmpLink.LinkEndPosition;
                                                string tmpStartType = tmpStartPosition.Substring(0, 1);
                                                string tmpEndType = tmpEndPosition.Substring(0, 1);

                                                tmpStartPosition = tmpStartPosition.Substring(1);
                                                tmpEndPosition = tmpEndPosition.Substring(1);
                                                // A link is checked only when both of its ends are
                                                // numbered; a link with a terminal end is ignored
                                                // here even if its other end sits on this residue.
                                                if (tmpStartPosition != "$" &&
                                                    tmpStartPosition != "^" &&
                                                    tmpEndPosition != "$" && tmpEndPosition != "^")
                                                {
                                                    int intModStartPos = Convert.ToInt32(tmpStartPosition);
                                                    int intModEndPos = Convert.ToInt32(tmpEndPosition);
                                                    if ((tmpStartType == strType && (intModStartPos - 1) == m) ||
                                                        (tmpEndType == strType && (intModEndPos - 1) == m))
                                                    {
                                                        intNotCount++;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                fmocCount += intLocationTargetCount - intNotCount;
                            }
                        }
                    }
                    // A name the dictionary does not know is skipped here, after its sites were
                    // counted, so it adds no candidates.
                    IModification predictedModification = _dataDictionary.GetModification(arrPredictedMods[loop]);
                    if (predictedModification == null)
                        continue;
                    double mass = predictedModification.ModificationDeltaMass;
                    double massAvg = predictedModification.ModificationDeltaAvgMass; 

                    if ((enumMatchSetRule == E_MATCH_MASS_SETS.PredictProteinMods ||
                         enumMatchSetRule == E_MATCH_MASS_SETS.PredictProteinModsWithProteaseCut)
                        )
                    {
                        IPredictedModificationMaxLimit limit = _dataDictionary.GetPredictedModificationMaxLimit();
                        // For the protein rules the count is capped at ProteinMaxLimit, and a
                        // limit of 0 means no cap. Example: 7 free sites and a limit of 3 give
                        // candidates with 1, 2 and 3 copies.
                        if (limit.ProteinMaxLimit != 0 && fmocCount > limit.ProteinMaxLimit)
                        {
                            fmocCount = limit.ProteinMaxLimit;
                        }
                    }

                    // Candidate j carries j + 1 copies, so a count of 0 or less makes no
                    // candidates.
                    for (int j = 0; j < fmocCount; j++)
                    {
                        SyntheticInformation synInfo = new SyntheticInformation();
                        string strPredictionRule = "";

                        if (enumMatchSetRule == E_MATCH_MASS_SETS.PredictFmoc)
                        {
                            synInfo.Description = E_MATCH_MASS_SETS.PredictFmoc;
                            strPredictionRule = mass.ToString();
                        }
                        else if (enumMatchSetRule == E_MATCH_MASS_SETS.PredictTboc)
                        {
                            synInfo.Description = E_MATCH_MASS_SETS.PredictTboc;
                            strPredictionRule = mass.ToString();
                        }
                        else if (enumMatchSetRule == E_MATCH_MASS_SETS.PredictProteinMods ||
                                 enumMatchSetRule == E_MATCH_MASS_SETS.PredictProteinModsWithProteaseCut)
                        {
                            // Both protein rules store PredictProteinModsWithProteaseCut as the
                            // description, so their entries carry the same description.
                            synInfo.Description = E_MATCH_MASS_SETS.PredictProteinModsWithProteaseCut;
                            // Fmoc and Tboc labels show the monoisotopic delta with default
                            // formatting, while the protein rules show the average delta to four
                            // decimals.
                            strPredictionRule = massAvg.ToString("0.0000");
                        }

                        // The label reads count*name(delta), with a plus sign only when both
                        // deltas are positive; a negative delta brings its own minus sign.
                        // Example: j = 1, name X, delta 10.5 gives '2*X(+10.5)'.
                        if (mass > 0 && massAvg > 0)
                        {
                            synInfo.PredictedModification = (j + 1) + "*" + arrPredictedMods[loop] + "(+" + strPredictionRule + ")";
                        }
                        else
                        {
                            synInfo.PredictedModification = (j + 1) + "*" + arrPredictedMods[loop] + "(" + strPredictionRule + ")";
                        }

                        // Masses grow linearly with the copy count: with a delta of 10.5 and j = 1
                        // the intact mass rises by 21.
                        synInfo.TheoreticalMass = synInfoIntact.TheoreticalMass + (j + 1) * mass;
                        synInfo.TheoreticalAvgMass = synInfoIntact.TheoreticalAvgMass + (j + 1) * massAvg;
                        
                        // PredictedModificationCollection holds the same dictionary modification
                        // once per copy, j + 1 times.
                        Modification ddModification = (Modification)_dataDictionary.GetModification(arrPredictedMods[loop]);
                        if (ddModification != null)
                        {
                            for (int i1 = 0; i1 < j + 1; i1++)
                            {
                                synInfo.PredictedModificationCollection.Add(ddModification);
                            }
                        }

                        // Existing modifications and links are added from the intact entry's items
                        // directly, while the locations below are rebuilt as new objects. A
                        // predicted modification leaves the sequences and recorded positions
                        // unchanged.
                        foreach (SequenceModification tmpModifs in synInfoIntact.Modifications)
                        {
                            synInfo.Modifications.Add(tmpModifs);
                        }
                        foreach (SequenceLinks tmpLinks in synInfoIntact.Links)
                        {
                            synInfo.Links.Add(tmpLinks);
                        }

                        synInfo.SyntheticLocations = new SyntheticLocationCollection();
                        for (int i1 = 0; i1 < synInfoIntact.SyntheticLocations.Count; i1++)
                        {
                            SyntheticSeqLocation tmpSynSeqLoc = new SyntheticSeqLocation();
                            tmpSynSeqLoc.ChainName = synInfoIntact.SyntheticLocations[i1].ChainName;
                            tmpSynSeqLoc.SubSequence = synInfoIntact.SyntheticLocations[i1].SubSequence;
                            synInfo.SyntheticLocations.Add(tmpSynSeqLoc);
                        }

                        // Unlike the extra-residue list, entries are added here without a
                        // duplicate check.
                        arrSynListFmoc.Add(synInfo);
                    }
                }

            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        /// <summary>
        /// Fmoc entry point: runs the prediction with the Fmoc rule, passing null for the protein
        /// name list because that rule takes its names from the data dictionary.
        /// </summary>
        public void GetFmocTargetList(SyntheticInformation synInfoIntact, out SyntheticInformationCollection arrSynListFmoc)
        {
            Trace.WriteLineIf(ts.TraceInfo, Tm.Start);

                     
            // This collection is replaced by the one the helper creates through the out argument.
            arrSynListFmoc = new SyntheticInformationCollection();

            try
            {
                if (synInfoIntact == null)
                {
                    arrSynListFmoc = null;
                    Trace.WriteLineIf(ts.TraceVerbose, "synInfoIntact is null");
                    throw new ArgumentNullException("synInfoIntact object is null");
                }

                E_MATCH_MASS_SETS enumMatchSetRule = E_MATCH_MASS_SETS.PredictFmoc;
                string [] arrProteinPredictedMods = null;
                GetPredictModificationTargetList(synInfoIntact, enumMatchSetRule, arrProteinPredictedMods, out arrSynListFmoc);
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        /// <summary>
        /// Tboc counterpart of the Fmoc entry point, identical except for the rule passed.
        /// </summary>
        public void GetTbocTargetList(SyntheticInformation synInfoIntact, out SyntheticInformationCollection arrSynListTboc)
        {
            Trace.WriteLineIf(ts.TraceInfo, Tm.Start);


            arrSynListTboc = new SyntheticInformationCollection();

            try
            {
                if (synInfoIntact == null)
                {
                    arrSynListTboc = null;
                    Trace.WriteLineIf(ts.TraceVerbose, "synInfoIntact is null");
                    throw new ArgumentNullException("synInfoIntact object is null");
                }

                E_MATCH_MASS_SETS enumMatchSetRule = E_MATCH_MASS_SETS.PredictTboc;
                string[] arrProteinPredictedMods = null;
                GetPredictModificationTargetList(synInfoIntact, enumMatchSetRule, arrProteinPredictedMods, out arrSynListTboc);
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

    }
}

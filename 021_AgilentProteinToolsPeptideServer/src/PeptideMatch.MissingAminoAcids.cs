/*
 * Generates, for a synthetic peptide made of one or more chain fragments, every variant that lacks
 * exactly one residue, and works out each variant's monoisotopic and average theoretical mass.
 * GetMissingAATargetList walks each residue of each synthetic location, copies the peptide,
 * removes that residue and subtracts its formula mass, then drops or renumbers the modifications
 * and cross-links that the removal touches. Positions are strings whose first character names a
 * chain, resolved through GetChainName, and whose remainder is a one-based residue number or a "$"
 * or "^" marker. When the removed residue anchors a link between two chains, BreakChainsSynInfo
 * checks whether those chains stay joined through the sequence's other links. If they do not, it
 * returns two fragments whose masses are rebuilt from their sequences, and those fragments take
 * the place of the single variant in the output.
 */
using System;
using System.Diagnostics;
using System.Collections;
using Agilent.MassSpectrometry.DataAnalysis;
using Agilent.ProteinTools.DataDictionary_Sequence;

namespace Agilent.ProteinTools.PeptideServer
{
    public partial class PeptideMatch : IMatchMgr
    {
        /// <summary>
        /// Builds the synthetic peptides that each miss one amino acid of a synthetic location.
        /// </summary>
        /// <param name="seqInfo">The sequence information.</param>
        /// <param name="synInfo">The synthetic information.</param>
        /// <param name="arrSynListMissAA">The list of synthetic peptides with a missing amino acid.</param>
        public void GetMissingAATargetList(SequenceInformation seqInfo, SyntheticInformation synInfo, out SyntheticInformationCollection arrSynListMissAA)
        {
            // The start marker is paired with the finish marker in the finally block, so both are
            // written even when the argument check throws.
            Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
            //check the sequence for prediction of modification
            arrSynListMissAA = new SyntheticInformationCollection();
            try
            {
                // Both arguments are required: seqInfo resolves chain letters and supplies the
                // full sequences used when a link break splits the peptide, and synInfo is the
                // peptide being varied.
                if (seqInfo == null || synInfo == null)
                {
                    arrSynListMissAA = null;
                    Trace.WriteLineIf(ts.TraceVerbose, "seqInfo or synInfo is null");
                    throw new System.ArgumentNullException("seqInfo or synInfo object is null");
                }

                //build the pep list for synthetic peps
                for (int locationIndex = 0; locationIndex < synInfo.SyntheticLocations.Count; locationIndex++)
                {
                    // Every variant copies all locations, but only the one at locationIndex is
                    // shortened.
                    string subSeq = synInfo.SyntheticLocations[locationIndex].SubSequence;
                    int len = subSeq.Length;
                    // A location with zero or one residue is skipped, so removing a residue never
                    // leaves a location empty.
                    if (len <= 1)
                    {
                        continue;
                    }

                    //build the pep list for missing targeted AAs

                    for (int i = 0; i < len; i++)
                    {
                        // Each residue index i yields one candidate; a five-residue location gives
                        // five candidates, unless a link break replaces one of them with two
                        // fragments.
                        SyntheticInformation newSynInfo = new SyntheticInformation();
                        // Masses start at the parent's values and are only reduced below, so a
                        // variant's mass is the parent's mass minus whatever the removal takes
                        // away.
                        newSynInfo.TheoreticalMass = synInfo.TheoreticalMass;
                        newSynInfo.TheoreticalAvgMass = synInfo.TheoreticalAvgMass;
                        newSynInfo.Description = E_MATCH_MASS_SETS.BuildPept;

                        SyntheticSeqLocation ssl;

                        // Locations, modifications and links are rebuilt as new objects, so
                        // shifting positions or removing entries on the variant does not touch
                        // synInfo or the other variants.
                        foreach (SyntheticSeqLocation seqloc in synInfo.SyntheticLocations)
                        {
                            ssl = new SyntheticSeqLocation();
                            ssl.ChainName = seqloc.ChainName;
                            ssl.SubSequence = seqloc.SubSequence;
                            newSynInfo.SyntheticLocations.Add(ssl);
                        }

                        SequenceModification sm;
                        foreach (SequenceModification seqmod in synInfo.Modifications)
                        {
                            sm = new SequenceModification();
                            sm.ModificationName = seqmod.ModificationName;
                            sm.ModificationPosition = seqmod.ModificationPosition;
                            sm.IsVariableModification = seqmod.IsVariableModification;
                            newSynInfo.Modifications.Add(sm);
                        }

                        SequenceLinks sl;

                        foreach (SequenceLinks seqlink in synInfo.Links)
                        {
                            sl = new SequenceLinks();
                            sl.LinkName = seqlink.LinkName;
                            sl.LinkStartPosition = seqlink.LinkStartPosition;
                            sl.LinkEndPosition = seqlink.LinkEndPosition;
                            newSynInfo.Links.Add(sl);
                        }

                        //cal the mass delta
                        string aminoAcidName = subSeq.Substring(i, 1);
                        // The removed residue's one-letter code is stored as the variant's
                        // predicted modification, which records which residue is missing.
                        newSynInfo.PredictedModification = aminoAcidName;
                        IAminoAcid aminoAcid = _dataDictionary.GetAminoAcid(aminoAcidName);
                        double monoiMass = 0;
                        double avgMass = 0;
                        double aveMass = 0;
                        string aminoAcidFormula = aminoAcid.AminoAcidFormula.Trim();
                        // A blank formula leaves both masses at zero, so the variant keeps the
                        // parent's mass for that residue.
                        if (aminoAcidFormula != string.Empty)
                        {
                            _dataDictionary.GetFormulaMass(aminoAcidFormula, out monoiMass, out avgMass, out aveMass);
                        }
                        // Both masses are reduced here. For example, a residue mass
                        // of 71.04 taken from 1000.50 gives 928.46.
                        newSynInfo.TheoreticalMass -= monoiMass;
                        newSynInfo.TheoreticalAvgMass -= avgMass;

                        // Remove uses the zero-based index i; for "PEPTIDE" with i = 2 the new
                        // subsequence is "PETIDE".
                        string newSubSeq = subSeq.Remove(i, 1);
                        newSubSeq = newSubSeq.Trim();
                        // The copies were added in the same order as synInfo.SyntheticLocations,
                        // so locationIndex selects the copy that matches the location being
                        // shortened.
                        newSynInfo.SyntheticLocations[locationIndex].SubSequence = newSubSeq;

                        //keep modification and link which included the first removed AA 

                        bool isFirstRemovedAA = false;
                        SequenceModification firstRemovedAAMod = null;
                        bool findValidLink = false;
                        bool isSameChain = false;

                        SyntheticInformationCollection arrSynListforDelLinkSameChain = null;
                        SequenceLinks firstRemovedAALink = null;


                        // Scans the parent's modifications for one on the removed residue: its
                        // number minus one must equal i, and its chain must match the location's
                        // chain. For example, "A3" with i = 2 on chain A matches. Only the first
                        // match is taken.
                        for (int j = 0; j < synInfo.Modifications.Count; j++)
                        {
                            string tempMod = synInfo.Modifications[j].ModificationPosition;

                            string chain2 = tempMod.Substring(0, 1);
                            string chainName2 = GetChainName(seqInfo, chain2);
                            string pos2 = tempMod.Substring(1);
                            // "$" and "^" are not residue numbers and never match a residue index;
                            // any other non-numeric remainder makes Convert.ToInt32 throw.
                            if (pos2 != "$" && pos2 != "^")
                            {
                                int index2 = Convert.ToInt32(pos2) - 1;
                                if (i == index2 &&
                                    synInfo.SyntheticLocations[locationIndex].ChainName == chainName2)
                                {
                                    isFirstRemovedAA = true;
                                    firstRemovedAAMod = synInfo.Modifications[j];
                                    break;
                                }
                            }
                        }

                        if (isFirstRemovedAA)
                        {
                            // When a match exists, that modification's mono and average delta
                            // masses from the data dictionary are subtracted from both totals, and
                            // Remove is called on the copy's modification list with that entry.
                            if (firstRemovedAAMod != null)
                            {
                                newSynInfo.Modifications.Remove(firstRemovedAAMod);
                                double modMonoMass = _dataDictionary.GetModification(firstRemovedAAMod.ModificationName).ModificationDeltaMass;
                                newSynInfo.TheoreticalMass -= modMonoMass;
                                double modAvgMass = _dataDictionary.GetModification(firstRemovedAAMod.ModificationName).ModificationDeltaAvgMass;
                                newSynInfo.TheoreticalAvgMass -= modAvgMass;
                            }
                        }

                        {
                            //change the pos of rest of modification
                            for (int j = 0; j < newSynInfo.Modifications.Count; j++)
                            {
                                // Modifications after the removed residue on the same chain move
                                // one place left. index2 holds the one-based number minus one, so
                                // writing it back as text lowers the number by one: with i = 2,
                                // "A5" gives index2 = 4 and becomes "A4". Earlier positions and
                                // "$" or "^" markers stay as they are.
                                string tempMod = newSynInfo.Modifications[j].ModificationPosition;

                                string chain2 = tempMod.Substring(0, 1);
                                string chainName2 = GetChainName(seqInfo, chain2);
                                string pos2 = tempMod.Substring(1);
                                if (pos2 != "$" && pos2 != "^")
                                {
                                    int index2 = Convert.ToInt32(pos2) - 1;
                                    if (index2 > i &&
                                        newSynInfo.SyntheticLocations[locationIndex].ChainName == chainName2)
                                    {
                                        index2 = index2 - 1 + 1;
                                        tempMod = chain2 + index2.ToString();
                                        newSynInfo.Modifications[j].ModificationPosition = tempMod;
                                    }
                                }
                            }
                        }
                        // Links are examined only when the removed residue carried no
                        // modification; otherwise the variant keeps every link.
                        if (!isFirstRemovedAA)
                        {
                            for (int j = 0; j < synInfo.Links.Count; j++)
                            {
                                string tempLinkStart = synInfo.Links[j].LinkStartPosition;
                                string tempLinkEnd = synInfo.Links[j].LinkEndPosition;
                                string chain2Start = tempLinkStart.Substring(0, 1);
                                string chainName2Start = GetChainName(seqInfo, chain2Start);

                                tempLinkStart = tempLinkStart.Substring(1);
                                // An endpoint given as "^" or "$" keeps index -1, which never
                                // equals a residue index, so such endpoints never match.
                                int index2Start = -1;
                                if (tempLinkStart != "^" && tempLinkStart != "$")
                                {
                                    index2Start = Convert.ToInt32(tempLinkStart) - 1;
                                }

                                string chain2End = tempLinkEnd.Substring(0, 1);
                                string chainName2End = GetChainName(seqInfo, chain2End);
                                tempLinkEnd = tempLinkEnd.Substring(1);
                                int index2End = -1;
                                if (tempLinkEnd != "^" && tempLinkEnd != "$")
                                {
                                    index2End = Convert.ToInt32(tempLinkEnd) - 1;
                                }

                                // A link matches when either endpoint is the removed residue on
                                // this location's chain; the loop stops at the first match.
                                if ((i == index2Start &&
                                    synInfo.SyntheticLocations[locationIndex].ChainName == chainName2Start) ||
                                    (i == index2End &&
                                    synInfo.SyntheticLocations[locationIndex].ChainName == chainName2End)
                                    )
                                {
                                    findValidLink = true;
                                    firstRemovedAALink = synInfo.Links[j];
                                    // A link with both ends on one chain can be dropped without
                                    // splitting anything, so the search stops here and the link is
                                    // removed below.
                                    if (chainName2Start == chainName2End)
                                    {
                                        break;
                                    }

                                    // For a link between two chains, BreakChainsSynInfo reports
                                    // through isSameChain whether removing the link disconnects
                                    // them; when it does, it also returns the two fragments.
                                    BreakChainsSynInfo(seqInfo, synInfo.SyntheticLocations[locationIndex].ChainName, i, firstRemovedAALink, out isSameChain, out arrSynListforDelLinkSameChain);
                                    break;
                                }

                            }

                            // The link is removed and its delta masses subtracted when it lay
                            // within one chain, or when the chains stay joined through other
                            // links. After a split, this variant is set aside in favor of the
                            // fragments.
                            if (findValidLink && !isSameChain && firstRemovedAALink != null)
                            {
                                newSynInfo.Links.Remove(firstRemovedAALink);
                                double linkMonoMass = _dataDictionary.GetLink(firstRemovedAALink.LinkName).LinkDeltaMass;
                                newSynInfo.TheoreticalMass -= linkMonoMass;
                                double linkAvgMass = _dataDictionary.GetLink(firstRemovedAALink.LinkName).LinkDeltaAvgMass;
                                newSynInfo.TheoreticalAvgMass -= linkAvgMass;
                            }

                        }

                        // After a split, both fragments are added in place of newSynInfo. Contains
                        // skips any entry the collection already reports as present, so duplicate
                        // detection follows the collection's equality.
                        if (isSameChain)
                        {
                            foreach (SyntheticInformation seqSynInfo in arrSynListforDelLinkSameChain)
                            {
                                if (!arrSynListMissAA.Contains(seqSynInfo))
                                {
                                    arrSynListMissAA.Add(seqSynInfo);
                                }
                            }
                        }
                        else
                        {
                            // Without a split, the variant itself is added under the same
                            // duplicate check.
                            if (!arrSynListMissAA.Contains(newSynInfo))
                            {
                                arrSynListMissAA.Add(newSynInfo);
                            }
                        }
                    }
                }
            }
            finally
            {
                // Runs whether the method returns normally or throws, closing the trace pair
                // opened at entry.
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        /// <summary>
        /// Gets the name of the chain.
        /// </summary>
        /// <param name="seqInfo">The sequence information.</param>
        /// <param name="chainIndex">Index of the chain.</param>
        /// <returns>System.String.</returns>
        private string GetChainName(SequenceInformation seqInfo, string chainIndex)
        {
            Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
            // The empty default means an unknown chain letter compares unequal to every real chain
            // name in the callers.
            string ret = "";
            try
            {
                // Returns the first chain in seqInfo.Chains whose name starts with chainIndex;
                // with chains "A" and "B" and prefix "B" it returns "B". When several names share
                // the prefix, the order of Chains decides which one is returned.
                int chainCount = seqInfo.Chains.Length;

                for (int i = 0; i < chainCount; i++)
                {
                    string chainName = seqInfo.Chains[i];
                    if (chainName.StartsWith(chainIndex))
                    {
                        ret = chainName;
                        break;
                    }
                }
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
            return ret;

        }

        /// <summary>
        /// Breaks the chains sequence of the synthetic information.
        /// </summary>
        /// <param name="seqInfo">The sequence information.</param>
        /// <param name="removedAAChainName">Name of the removed aa chain.</param>
        /// <param name="removedAAIndex">Index of the removed aa.</param>
        /// <param name="removedLink">The removed link.</param>
        /// <param name="bBreakChains">if set to <c>true</c> [b break chains].</param>
        /// <param name="arrBreakSynInfo">The arr synthetic list for del link same chain.</param>
        private void BreakChainsSynInfo(SequenceInformation seqInfo, string removedAAChainName, int removedAAIndex, SequenceLinks removedLink, out bool bBreakChains, out SyntheticInformationCollection arrBreakSynInfo)
        {
            Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
            // bBreakChains starts true and is cleared only when the far end of the link is still
            // reachable, so an exception thrown early leaves it true with no fragments.
            bBreakChains = true;
            arrBreakSynInfo = null;
            try
            {
                // The link and the chain of the removed residue are needed to know which
                // connection is lost and which subsequence to shorten.
                if (seqInfo == null || removedLink == null || removedAAChainName == null || removedAAChainName == string.Empty)
                {
                    Trace.WriteLineIf(ts.TraceVerbose, "seqInfo, removedLink or removedAAPos is null");
                    throw new System.ArgumentNullException("seqInfo, removedLink or removedAAPos is null");
                }



                //1. collect the neighbors of every chain
                string chainStart = removedLink.LinkStartPosition.Substring(0, 1);
                // The link's two chains are the start and the target of the reachability search;
                // only the chain letter, the first character of each position, is used.
                string chainStartName = GetChainName(seqInfo, chainStart);
                string chainEnd = removedLink.LinkEndPosition.Substring(0, 1);
                string chainEndName = GetChainName(seqInfo, chainEnd);


                int chainCount = seqInfo.Chains.Length;
                // neighbors[i] lists the chains joined to seqInfo.Chains[i] by any remaining link,
                // forming an adjacency list for the search below.
                ArrayList[] neighbors = new ArrayList[chainCount];

                for (int i = 0; i < chainCount; i++)
                {
                    neighbors[i] = new ArrayList();
                }

                // The links are copied into a separate collection so the removed link can be
                // excluded without changing seqInfo.Links itself.
                SequenceLinkCollection arrLinkTest = new SequenceLinkCollection();
                foreach (SequenceLinks link in seqInfo.Links)
                {
                    arrLinkTest.Add(link);
                }
                arrLinkTest.Remove(removedLink);

                foreach (SequenceLinks link in arrLinkTest)
                {
                    string chainStartTmp = link.LinkStartPosition.Substring(0, 1);
                    string chainStartNameTmp = GetChainName(seqInfo, chainStartTmp);
                    string chainEndTmp = link.LinkEndPosition.Substring(0, 1);
                    string chainEndNameTmp = GetChainName(seqInfo, chainEndTmp);
                    for (int i = 0; i < chainCount; i++)
                    {
                        // A link adds each end chain to the other's list. A link with both ends on
                        // one chain adds nothing, and repeated links between the same pair add
                        // repeated entries, which only cost extra checks.
                        if (chainStartNameTmp == seqInfo.Chains[i] && chainEndNameTmp != seqInfo.Chains[i])
                        {
                            neighbors[i].Add(chainEndNameTmp);
                        }
                        else if (chainStartNameTmp != seqInfo.Chains[i] && chainEndNameTmp == seqInfo.Chains[i])
                        {
                            neighbors[i].Add(chainStartNameTmp);
                        }
                    }
                }

                //2. find the chains which connection to the start chain;
                bool chainCycled = false;
                {
                    // Breadth-first search: chains1 is the current frontier, chains2 gathers
                    // unvisited neighbors for the next round, and alreadChecked holds every chain
                    // reached so far. Example: chains A and B joined only by the removed link
                    // A3–B7; A has no neighbors, the frontier empties and B is never reached, so
                    // the chains split. If a link A10–B2 remains, B appears in the first round.
                    ArrayList chains1 = new ArrayList();
                    chains1.Add(chainStartName);
                    ArrayList chains2 = new ArrayList();

                    {
                        ArrayList alreadChecked = new ArrayList();
                        alreadChecked.Add(chainStartName);

                        SequenceLinkCollection arrLink2 = new SequenceLinkCollection();
                        SequenceModificationCollection arrMod2 = new SequenceModificationCollection();

                        ArrayList restChain = new ArrayList();
                        SequenceLinkCollection arrLink3 = new SequenceLinkCollection();
                        SequenceModificationCollection arrMod3 = new SequenceModificationCollection();

                        int numbLoop2 = chains1.Count;
                        while( numbLoop2 > 0)
                        {
                            for (int i = 0; i < numbLoop2; i++)
                            {
                                // For each frontier chain, its index in seqInfo.Chains is found by
                                // name and its unvisited neighbors are queued; chains2 may hold a
                                // chain twice when two frontier chains share it.
                                string chain = chains1[i] as string;
                                for (int n = 0; n < chainCount; n++)
                                {
                                    if (seqInfo.Chains[n] == chain)
                                    {
                                        foreach (object obj in neighbors[n])
                                        {
                                            if (!alreadChecked.Contains(obj))
                                            {
                                                string strTmp = obj as string;
                                                chains2.Add(strTmp);
                                            }
                                        }
                                    }
                                }
                            }

                            foreach (object obj in chains2)
                            {
                                string str = obj as string;
                                // Reaching the link's other chain means another path still joins
                                // the two chains, so nothing is split and arrBreakSynInfo stays
                                // null.
                                if (str == chainEndName)
                                {
                                    chainCycled = true;
                                    bBreakChains = false;
                                    return;
                                }
                            }

                            // The next frontier becomes chains2 and its chains are marked visited;
                            // the loop ends when a round finds no new chain.
                            chains1.Clear();
                            foreach (object obj in chains2)
                            {
                                chains1.Add(obj);
                            }

                            numbLoop2 = chains1.Count;

                            chains2.Clear();

                            foreach (object obj in chains1)
                            {
                                if (!alreadChecked.Contains(obj))
                                {
                                    alreadChecked.Add(obj);
                                }
                            }
                        }

                        if (chainCycled)
                        {
                            return;
                        }

                        //time to break the seqInfo
                        arrBreakSynInfo = new SyntheticInformationCollection();
                        SyntheticInformation newSynInfo1 = new SyntheticInformation();
                        SyntheticInformation newSynInfo2 = new SyntheticInformation();

                        foreach (SequenceLinks link in arrLinkTest)
                        {
                            // A remaining link goes to the first fragment when either end lies on
                            // one of its chains, else to the second. The search reached every
                            // chain linked to the first fragment, so no remaining link has its two
                            // ends in different fragments.
                            bool isLinkNew1 = false;
                            string chainName1 = GetChainName(seqInfo, link.LinkStartPosition.Substring(0, 1));
                            string chainName2 = GetChainName(seqInfo, link.LinkEndPosition.Substring(0, 1));
                            foreach (string chain in alreadChecked)
                            {
                                if (chain == chainName1 || chain == chainName2)
                                {
                                    isLinkNew1 = true;
                                    break;
                                }
                            }

                            if (isLinkNew1)
                            {
                                arrLink2.Add(link);
                            }
                            else
                            {
                                arrLink3.Add(link);
                            }

                        }

                        //split the modifications by the chains they belong to
                        foreach (SequenceModification seqmod in seqInfo.Modifications)
                        {
                            // Each modification of seqInfo goes to the fragment that holds its
                            // chain; positions are kept exactly as they appear in
                            // seqInfo.Modifications.
                            bool isModsNew1 = false;
                            string chainName1 = GetChainName(seqInfo, seqmod.ModificationPosition.Substring(0, 1));

                            foreach (string chain in alreadChecked)
                            {
                                if (chain == chainName1)
                                {
                                    isModsNew1 = true;
                                    break;
                                }
                            }

                            if (isModsNew1)
                            {
                                arrMod2.Add(seqmod);
                            }
                            else
                            {
                                arrMod3.Add(seqmod);
                            }
                        }


                        // The split collections are assigned directly, so the fragments hold the
                        // same SequenceLinks and SequenceModification objects as seqInfo rather
                        // than copies.
                        newSynInfo1.Links = arrLink2;
                        newSynInfo2.Links = arrLink3;
                        newSynInfo1.Modifications = arrMod2;
                        newSynInfo2.Modifications = arrMod3;
                        newSynInfo1.Description = E_MATCH_MASS_SETS.BuildPept;
                        newSynInfo2.Description = E_MATCH_MASS_SETS.BuildPept;

                        //ADD SEQUECECE
                        newSynInfo1.SyntheticLocations = new SyntheticLocationCollection();
                        // Each chain of the first fragment takes its full sequence from
                        // seqInfo.Sequences, matched by index in seqInfo.Chains. Only the chain
                        // that lost a residue has the residue at removedAAIndex cut out.
                        foreach (string chainName in alreadChecked)
                        {
                            SyntheticSeqLocation newSynLoc1 = new SyntheticSeqLocation();
                            newSynLoc1.ChainName = chainName;
                            for (int i = 0; i < chainCount; i++)
                            {
                                if (seqInfo.Chains[i] == chainName)
                                {
                                    newSynLoc1.SubSequence = seqInfo.Sequences[i];
                                    if (chainName == removedAAChainName)
                                    {
                                        newSynLoc1.SubSequence = newSynLoc1.SubSequence.Remove(removedAAIndex, 1);
                                    }

                                }
                            }
                            newSynInfo1.SyntheticLocations.Add(newSynLoc1);
                        }

                        //collect the remaining chains
                        foreach (string chainName in seqInfo.Chains)
                        {
                            // restChain keeps the order of seqInfo.Chains for the second
                            // fragment's locations.
                            if (!alreadChecked.Contains(chainName))
                            {
                                restChain.Add(chainName);
                            }
                        }

                        newSynInfo2.SyntheticLocations = new SyntheticLocationCollection();
                        foreach (string chainName in restChain)
                        {
                            // The second fragment's locations are built the same way, so the
                            // residue is removed from whichever fragment holds the chain that lost
                            // it.
                            SyntheticSeqLocation newSynLoc2 = new SyntheticSeqLocation();
                            newSynLoc2.ChainName = chainName;
                            for (int i = 0; i < chainCount; i++)
                            {
                                if (seqInfo.Chains[i] == chainName)
                                {
                                    newSynLoc2.SubSequence = seqInfo.Sequences[i];
                                    if (chainName == removedAAChainName)
                                    {
                                        newSynLoc2.SubSequence = newSynLoc2.SubSequence.Remove(removedAAIndex, 1);
                                    }

                                }
                            }
                            newSynInfo2.SyntheticLocations.Add(newSynLoc2);
                        }

                        //calculate mass

                        //for newSynInfo1
                        {
                            // Fragment masses are rebuilt rather than subtracted from the parent:
                            // the peptide formula of the fragment's subsequences gives the base
                            // mass, and every modification and link delta of that fragment is
                            // added on top.
                            int count1 = newSynInfo1.SyntheticLocations.Count;
                            string[] seqs1 = new string[count1];
                            for (int j = 0; j < count1; j++)
                            {
                                seqs1[j] = newSynInfo1.SyntheticLocations[j].SubSequence;
                            }
                            //for newSynInfo2
                            int count2 = newSynInfo2.SyntheticLocations.Count;
                            string[] seqs2 = new string[count2];
                            for (int j = 0; j < count2; j++)
                            {
                                seqs2[j] = newSynInfo2.SyntheticLocations[j].SubSequence;
                            }


                            IChemDataDictionary chemDictionary = _dataDictionary;

                            string formula;
                            double monoiMass = 0, avgMass = 0, aveMass = 0;
                            bool hideSymbol = true;
                            chemDictionary.GetSequenceFormula(E_SEQUENCE_TYPE.PEPTIDE, seqs1, hideSymbol, out formula);
                            chemDictionary.GetFormulaMass(formula, out monoiMass, out avgMass, out aveMass);
                            double modMono = 0;
                            foreach (SequenceModification seqmod in newSynInfo1.Modifications)
                            {
                                double aveMod = _dataDictionary.GetModification(seqmod.ModificationName).ModificationDeltaMass;
                                modMono += aveMod;
                            }
                            double linkMono = 0;
                            foreach (SequenceLinks link in newSynInfo1.Links)
                            {
                                double aveLink = _dataDictionary.GetLink(link.LinkName).LinkDeltaMass;
                                linkMono += aveLink;
                            }
                            // Example: a base mass of 800.40 with one modification of 15.99 and no
                            // links gives 816.39.
                            newSynInfo1.TheoreticalMass = monoiMass + modMono + linkMono;

                            double modAve = 0;
                            foreach (SequenceModification seqmod in newSynInfo1.Modifications)
                            {
                                double avemod = _dataDictionary.GetModification(seqmod.ModificationName).ModificationDeltaAvgMass;
                                modAve += avemod;
                            }
                            double linkAve = 0;
                            foreach (SequenceLinks link in newSynInfo1.Links)
                            {
                                double avelink = _dataDictionary.GetLink(link.LinkName).LinkDeltaAvgMass;
                                linkAve += avelink;
                            }
                            newSynInfo1.TheoreticalAvgMass = avgMass + modAve + linkAve;

                            //for newSynInfo2
                            chemDictionary.GetSequenceFormula(E_SEQUENCE_TYPE.PEPTIDE, seqs2, hideSymbol, out formula);
                            chemDictionary.GetFormulaMass(formula, out monoiMass, out avgMass, out aveMass);

                            double modMono2 = 0;
                            foreach (SequenceModification seqmod in newSynInfo2.Modifications)
                            {
                                double monoMod = _dataDictionary.GetModification(seqmod.ModificationName).ModificationDeltaMass;
                                modMono2 += monoMod;
                            }
                            double linkMono2 = 0;
                            foreach (SequenceLinks link in newSynInfo2.Links)
                            {
                                double monoLink = _dataDictionary.GetLink(link.LinkName).LinkDeltaMass;
                                linkMono2 += monoLink;
                            }
                            newSynInfo2.TheoreticalMass = monoiMass + modMono2 + linkMono2;

                            double modAve2 = 0;
                            foreach (SequenceModification seqmod in newSynInfo2.Modifications)
                            {
                                double aveMod = _dataDictionary.GetModification(seqmod.ModificationName).ModificationDeltaAvgMass;
                                modAve2 += aveMod;
                            }
                            double linkAve2 = 0;
                            foreach (SequenceLinks link in newSynInfo2.Links)
                            {
                                double aveLink = _dataDictionary.GetLink(link.LinkName).LinkDeltaAvgMass;
                                linkAve2 += aveLink;
                            }
                            newSynInfo2.TheoreticalAvgMass = avgMass + modAve2 + linkAve2;
                            // The output always holds the start-chain fragment first, then the
                            // fragment made of the remaining chains.
                            arrBreakSynInfo.Add(newSynInfo1);
                            arrBreakSynInfo.Add(newSynInfo2);

                        }

                        
                    }

                }
            }
            finally
            {
                // Closes the trace pair opened at entry, including on the early return when no
                // split is needed.
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }


    }
}

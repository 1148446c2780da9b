/*
 * Builds mass targets for peptides that may carry sample-artifact modifications, and matches
 * measured compound masses against theoretical peptide and intact-protein masses.
 * GetSampleArtifactTargetList works out, for each digest peptide and each predicted modification,
 * how many candidate sites are still free. It then emits one target per possible count of added
 * modifications. MatchSyntheticMWs compares each theoretical mass with the compound list inside a
 * Da or ppm window, derives purity from the largest matched area, and reports leftover compounds
 * as unused. MatchProtein gets intact-protein targets through GetIntactProteinInfo and runs the
 * normal and predicted-modification passes through DoSyntheticMatch, which share one compound list
 * by reference.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;  // for Trace.
using Agilent.MassSpectrometry.DataAnalysis;
using Agilent.ProteinTools.DataDictionary_Sequence;

namespace Agilent.ProteinTools.PeptideServer
{
    public partial class PeptideMatch : Agilent.ProteinTools.PeptideServer.IMatchMgr
    {
        #region IMatchMgr Members

        /// <summary>
        /// Get Expected Sample Artifact Peptide Target List
        /// </summary>
        /// <param name="arrDigestList">List of peptides from digest</param>
        /// <param name="arrPredictedMods">Sample artifact modification</param>
        /// <param name="arrSampleArtifacts">Return list of sample artifact digests</param>
        public void GetSampleArtifactTargetList(Agilent.ProteinTools.DataDictionary_Sequence.DigestInformationCollection arrDigestList, string[] arrPredictedMods, out Agilent.ProteinTools.DataDictionary_Sequence.DigestInformationCollection arrSampleArtifacts)
        {
            // The Finish trace sits in the finally block, so every Start line is paired with a
            // Finish line even when an argument check throws.
            Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
            arrSampleArtifacts = new Agilent.ProteinTools.DataDictionary_Sequence.DigestInformationCollection();
            try
            {
                // arrPredictedMods is not checked here; a null array fails at the first foreach
                // below.
                if (arrDigestList == null)
                {
                    arrSampleArtifacts = null;
                    Trace.WriteLineIf(ts.TraceVerbose, "arrDigestList is null");       
                    throw new ArgumentNullException("arrDigestList object is null");
                }
                // A predicted modification name that is not in the data dictionary only traces a
                // warning below and then yields no artifacts.
                string[] arrSampleModMap = arrPredictedMods;
                // This pass only checks names against the full modification list and traces a
                // warning; it does not filter, so unknown names still go through the loops below.
                IModification[] arrModifications = _dataDictionary.GetAllModification();
                foreach (string sampleMod in arrSampleModMap){
                    bool isExisting = false;
                    foreach (IModification mod in arrModifications){
                        Modification tmpModif = (Modification)mod;
                        if (sampleMod == tmpModif.ModificationName)
                        {
                            isExisting = true;
                            break;
                        }
                    }
                    if (isExisting == false){
                        Trace.WriteLineIf(ts.TraceVerbose, "Warning - Sample artifact modification does not exist.");
                    }
                }

                // Holds the site symbols and masses per modification name. Dictionary.Add throws
                // ArgumentException on a duplicate key, so each name may appear only once in
                // arrPredictedMods.
                Dictionary<string, PeptideMatch.ModificationInfo> modificationInfos = new Dictionary<string, ModificationInfo>();
                foreach (string sample in arrSampleModMap)
                {
                    ModificationInfo modificationInfo = new ModificationInfo();
                    modificationInfo.AminoAcids = new System.Collections.ArrayList();
                    // Each ModAATable row that names this modification adds one site symbol: a
                    // single-letter residue, or one of the special markers "^" and "$", which are
                    // counted per location rather than by scanning residues.
                    foreach (DataRow dr in _dataDictionary.GetDataDictionary().Tables["ModAATable"].Rows)
                    {
                        if ((string)dr["ModName"] == sample)
                        {
                            modificationInfo.AminoAcids.Add(dr["AASymbolSingleLetter"]);
                        }
                    }
                    // An unknown modification gets its site list cleared and keeps the default
                    // delta masses. Its site count then stays zero, so it produces no artifacts.
                    IModification sampleModification = _dataDictionary.GetModification(sample);
                    if (sampleModification != null)
                    {
                        modificationInfo.DeltaMass = sampleModification.ModificationDeltaMass;
                        modificationInfo.DeltaAvgMass = sampleModification.ModificationDeltaAvgMass;
                    }
                    else
                    {
                        modificationInfo.AminoAcids.Clear();
                    }
                    modificationInfos.Add(sample, modificationInfo);
                }
                // The limit is read once and caps how many copies of a modification a single
                // digest can receive.
                IPredictedModificationMaxLimit predModMaxLim = _dataDictionary.GetPredictedModificationMaxLimit();
                foreach (Agilent.ProteinTools.DataDictionary_Sequence.DigestInformation digest in arrDigestList)
                {
                    foreach (string sample in arrSampleModMap)
                    {
                        // numAAinDigest adds up free sites over all site symbols of this
                        // modification. For example, sites "K" and "^" give free K residues plus
                        // free "^" terminals.
                        ArrayList al = modificationInfos[sample].AminoAcids;
                        int numAAinDigest = 0;
                        if (al != null)
                        {
                            foreach (string aaName in al)
                            {
                                // One terminal site is assumed per location, so the marker
                                // branches start from the location count and subtract occupied
                                // terminals.
                                int numPeptAA = digest.Locations.Count;
                                if (aaName == "^")
                                {
                                    int numModInDigest = 0;
                                    // Pyroglutamate is handled per location, because only the
                                    // first residue of each location decides whether it can form.
                                    if (sample == MODIFICATION_PYROGLU_STRING)
                                    {
                                        // If annotation modifications Modifications of Terminal Glutamine or Glutamic Acids to Pyroglutamic Acid
                                        for (int j = 0; j < numPeptAA; j++) // Per protease location
                                        {
                                            //It is annotated that In bForensics,
                                            //If Glutamine (Q, Glu) is the first residue, the N-term can  form pyroglutamic acid
                                            //If Glutamic Acid (E, Glu) is the first residue, the N-term cannot form pyroglutamic acid

                                            string startChar = digest.Locations[j].SubSequence.Substring(0, 1);
                                            if (startChar != "Q")
                                            {
                                                numModInDigest = numModInDigest + 1;
                                            }
                                            else
                                            {
                                                // Check for modifications
                                                Agilent.ProteinTools.DataDictionary_Sequence.SequenceModificationCollection mods = digest.Modifications;
                                                // For a Q-starting location, any modification at "^"
                                                // whose chain label (the first character of the
                                                // position) equals the location's chain marks that
                                                // terminus as taken.
                                                foreach (SequenceModification mod in mods)
                                                {
                                                    string pos = mod.ModificationPosition;
                                                    string tmpChainName = pos.Substring(0, 1);
                                                    pos = pos.Substring(1); // remove character label of chain name             

                                                    if (pos == aaName && tmpChainName == digest.Locations[j].ChainName)
                                                    {
                                                        numModInDigest = numModInDigest + 1;
                                                    }

                                                }

                                                // A link that starts or ends at "^" on the same
                                                // chain also marks the terminus as taken. Each
                                                // matching link and modification adds one, so one
                                                // location can be subtracted more than once.
                                                Agilent.ProteinTools.DataDictionary_Sequence.SequenceLinkCollection links = digest.Links;
                                                foreach(SequenceLinks link in links)
                                                {
                                                    string lStartPos = link.LinkStartPosition;
                                                    string lEndPos = link.LinkEndPosition;
                                                    string lsChainName = lStartPos.Substring(0, 1);
                                                    string leChainName = lEndPos.Substring(0, 1);

                                                    lStartPos = lStartPos.Substring(1);
                                                    lEndPos = lEndPos.Substring(1);
                                                    if ((lStartPos == aaName && lsChainName == digest.Locations[j].ChainName) ||
                                                        (lEndPos == aaName && leChainName == digest.Locations[j].ChainName))
                                                    {
                                                        numModInDigest = numModInDigest + 1;
                                                    }
                                                }
                                            }
                                        }

                                    }
                                    else
                                    {
                                        // Host Match - selected host not found in digest, if it found then increase it.
                                        Agilent.ProteinTools.DataDictionary_Sequence.SequenceModificationCollection mods = digest.Modifications;
                                        // Outside the pyroglutamate case, chain labels are
                                        // dropped. Every modification at the marker counts once
                                        // against the whole digest, whatever chain it sits on.
                                        foreach (SequenceModification mod in mods)
                                        {
                                            string pos = mod.ModificationPosition;
                                            pos = pos.Substring(1); // remove character label of chain name
                                            if (pos == aaName)
                                            {
                                                numModInDigest = numModInDigest + 1;
                                            }
                                        }

                                        Agilent.ProteinTools.DataDictionary_Sequence.SequenceLinkCollection links = digest.Links;
                                        // Links are counted the same way: one for each link that
                                        // has either end at the marker, on any chain.
                                        foreach (SequenceLinks link in links)
                                        {
                                            string lStartPos = link.LinkStartPosition;
                                            string lEndPos = link.LinkEndPosition;                                            
                                            lStartPos = lStartPos.Substring(1);
                                            lEndPos = lEndPos.Substring(1);
                                            if (lStartPos == aaName || lEndPos == aaName)                                            
                                            {
                                                numModInDigest = numModInDigest + 1;
                                            }
                                        }
                                    }

                                    // Example: 3 locations and 1 modification already at "^" give
                                    // 3 - 1 = 2 free terminals. If occupied markers outnumber
                                    // locations, the result is negative and lowers the running
                                    // total from other sites.
                                    numAAinDigest = numAAinDigest + numPeptAA - numModInDigest;
                                }

                                else if (aaName == "$")
                                {
                                    // Check for modifications
                                    int numModInDigest = 0;
                                    // The "$" marker uses the same chain-agnostic count as the
                                    // non-pyroglutamate "^" branch.
                                    Agilent.ProteinTools.DataDictionary_Sequence.SequenceModificationCollection mods = digest.Modifications;
                                    foreach (SequenceModification mod in mods)
                                    {
                                        string pos = mod.ModificationPosition;
                                        pos = pos.Substring(1); // remove character label of chain name

                                        if (pos == aaName)
                                        {
                                            numModInDigest = numModInDigest + 1;
                                        }

                                    }

                                    Agilent.ProteinTools.DataDictionary_Sequence.SequenceLinkCollection links = digest.Links;
                                    foreach (SequenceLinks link in links)
                                    {
                                        string lStartPos = link.LinkStartPosition;
                                        string lEndPos = link.LinkEndPosition;                                        
                                        lStartPos = lStartPos.Substring(1);
                                        lEndPos = lEndPos.Substring(1);

                                        if (lStartPos == aaName || lEndPos == aaName)
                                        {
                                            numModInDigest = numModInDigest + 1;
                                        }
                                    }

                                    // Free "$" sites are the location count minus every
                                    // modification or link end found at "$".
                                    numAAinDigest = numAAinDigest + numPeptAA - numModInDigest;
                                }
                                else
                                {
                                    // For a residue symbol, numHostInDigest counts every
                                    // occurrence in every location, and numModInDigest counts the
                                    // occurrences that already carry a modification or link end.
                                    int numHostInDigest = 0;
                                    int numModInDigest = 0;
                                                                        
                                    // Check all amino acids digest                                   
                                    for (int j = 0; j < numPeptAA; j++) // Per protease location
                                    {
                                        string tmpChainName = digest.Locations[j].ChainName;
                                        // SeqStartPosition is the absolute position of the
                                        // location's first residue. Subtracting it turns absolute
                                        // modification positions into indexes within SubSequence.
                                        int tmpStartPos = digest.Locations[j].SeqStartPosition;
                                        string tmpSubSequence = digest.Locations[j].SubSequence;
                                        int len = tmpSubSequence.Length;
                                        for (int i = 0; i < len; i++) // Within location
                                        {
                                            string cSym = tmpSubSequence[i].ToString();
                                            // Matching is case-sensitive against the single-letter
                                            // symbol from ModAATable.
                                            if (cSym == aaName)
                                            {
                                                // Host Match - found a match, now see if it is modified
                                                numHostInDigest = numHostInDigest + 1;
                                                
                                                // Check for modifications
                                                Agilent.ProteinTools.DataDictionary_Sequence.SequenceModificationCollection  mods = digest.Modifications;
                                                foreach (SequenceModification mod in mods)
                                                {
                                                    // Example: position "A12" gives chain label "A" and
                                                    // absolute position 12. For a location on chain "A"
                                                    // starting at 10, it hits index i = 2.
                                                    string pos = mod.ModificationPosition;
                                                    string tmpChainName2 = pos.Substring(0, 1);
                                                    pos = pos.Substring(1); // remove character label of chain name                                                    

                                                    // Terminal positions are skipped, because
                                                    // Convert.ToInt32 would throw FormatException on "^"
                                                    // or "$". Any other non-numeric position still
                                                    // throws.
                                                    if (pos != "^" && pos != "$")
                                                    {
                                                        int tInt = Convert.ToInt32(pos);

                                                        if (tmpChainName2 == tmpChainName && tInt - tmpStartPos == i)
                                                        {
                                                            numModInDigest = numModInDigest + 1;
                                                            // The break counts at most one modification per
                                                            // residue occurrence, however many modifications
                                                            // share that position.
                                                            break;
                                                        }
                                                    }
                                                }

                                                Agilent.ProteinTools.DataDictionary_Sequence.SequenceLinkCollection links = digest.Links;
                                                foreach (SequenceLinks link in links)
                                                {
                                                    string lStartPos = link.LinkStartPosition;
                                                    string lEndPos = link.LinkEndPosition;
                                                    string lsChainName = lStartPos.Substring(0, 1);
                                                    string leChainName = lEndPos.Substring(0, 1);

                                                    lStartPos = lStartPos.Substring(1);
                                                    lEndPos = lEndPos.Substring(1);

                                                    // A link with either end at a terminal marker is
                                                    // skipped whole, so its numeric end is not checked
                                                    // against this residue.
                                                    if (lStartPos != "$" && lStartPos != "^" && lEndPos != "$" && lEndPos != "^")
                                                    {
                                                        int tlsInt = Convert.ToInt32(lStartPos);
                                                        int tleInt = Convert.ToInt32(lEndPos);

                                                        // Link chains are compared with StartsWith on the
                                                        // location's chain name, whereas modifications above
                                                        // need an exact chain-label match.
                                                        if ((tmpChainName.StartsWith(lsChainName) && tlsInt - tmpStartPos == i) ||
                                                       (tmpChainName.StartsWith(leChainName) && (tleInt - tmpStartPos == i)))
                                                        {
                                                            numModInDigest = numModInDigest + 1;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Example: 4 K residues, of which 1 is modified and 1 is
                                    // linked, give 4 - 2 = 2 free K sites.
                                    numAAinDigest = numAAinDigest + numHostInDigest - numModInDigest;
                                }
                            }
                        }
                        double deltaMass = modificationInfos[sample].DeltaMass;
                        double deltaAvgMass = modificationInfos[sample].DeltaAvgMass;
                        
                        // A limit of zero means no cap. Otherwise the free-site count is clipped,
                        // for example 7 free sites with a limit of 3 gives 3.
                        if (predModMaxLim.ProteinDigestMaxLimit != 0)
                        {
                            if (numAAinDigest > predModMaxLim.ProteinDigestMaxLimit)
                            {
                                numAAinDigest = predModMaxLim.ProteinDigestMaxLimit;
                            }
                        }
                        // One artifact target is emitted for each count of added modifications
                        // from 1 to numAAinDigest. A zero or negative count emits none.
                        for (int i = 0; i < numAAinDigest; i++) // Maximum number of sample hosts
                        {
                            DigestInformation sampDigest = new DigestInformation();
                            sampDigest.EnzymeName = digest.EnzymeName;
                            // The label has the form count*name(delta). A positive delta gets an
                            // explicit "+". A negative delta keeps its own minus sign from
                            // ToString, and zero is shown as "(0.0000)".
                            string deltaMassString = deltaMass.ToString("0.0000");
                            if (deltaMass > 0)
                            {
                                sampDigest.PredictedModification = (i + 1).ToString() + "*" + sample + "(+" + deltaMassString + ")";
                            }
                            else
                            {
                                sampDigest.PredictedModification = (i + 1).ToString() + "*" + sample + "(" + deltaMassString + ")";
                            }
                            // Masses grow linearly with the count. Example: target 1000.0000 with
                            // delta 15.9949 gives 1015.9949 for i = 0 and 1031.9898 for i = 1.
                            sampDigest.TargetMass = digest.TargetMass + ((i + 1) * deltaMass);
                            sampDigest.TargetAvgMass = digest.TargetAvgMass + ((i + 1) * deltaAvgMass);
                            // The collection receives i + 1 entries of the same modification
                            // object, one per added copy.
                            IModification mod = _dataDictionary.GetModification(sample);
                            if (mod != null)
                            {
                                for (int j = 0; j < (i + 1); j++)
                                {
                                    sampDigest.PredictedModificationCollection.Add((Modification)mod);
                                }
                            }
                            // The parent digest's existing modification and link objects are added
                            // to the artifact as they are, not as new objects.
                            foreach (SequenceModification sm in digest.Modifications)
                            {
                                sampDigest.Modifications.Add(sm);
                            }
                            foreach(SequenceLinks sl in digest.Links)
                            {
                                sampDigest.Links.Add(sl);
                            }

                            // Locations
                            sampDigest.Locations = new DigestLocationCollection();
                            for (int j = 0; j < digest.Locations.Count; j++) // Per location
                            {
                                DigestSeqLocation loc = new DigestSeqLocation();
                                loc.ChainName = digest.Locations[j].ChainName;
                                loc.SubSequence = digest.Locations[j].SubSequence;
                                loc.SeqStartPosition = digest.Locations[j].SeqStartPosition;
                                loc.SeqEndPosition = digest.Locations[j].SeqEndPosition;
                                loc.MissCleavage = digest.Locations[j].MissCleavage;
                                sampDigest.Locations.Add(loc);
                            }
                            arrSampleArtifacts.Add(sampDigest);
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
        /// Matches each theoretical mass in arrMWs against every compound in a mass window and
        /// returns the matches, followed by the unmatched compounds. The out values carry purity,
        /// peak width and isotope clusters from the matched compound with the largest area.
        /// </summary>
        public SyntheticMatchInformationCollection MatchSyntheticMWs(double[] arrMWs, Agilent.ProteinTools.DataDictionary_Sequence.CompoundInformation[] arrCompList, Agilent.ProteinTools.DataDictionary_Sequence.MatchParameters matchParams, Agilent.ProteinTools.DataDictionary_Sequence.MatchSetCollection arrEnumMassMatchSets, out double intactPepPurity, out double intactPepRTPeakWidth, out CompIsotopeClusterInfo[] arrIsotopeClusters)
        {
            Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
            intactPepPurity = 0;
            intactPepRTPeakWidth = 0;
            arrIsotopeClusters = null;
            SyntheticMatchInformationCollection smic = new SyntheticMatchInformationCollection();
            try
            {
                // Both arrays are required; matchParams is dereferenced inside the loop without a
                // check.
                if (arrMWs == null || arrCompList == null)
                {
                    smic = null;
                    Trace.WriteLineIf(ts.TraceVerbose, "Error - arrMWs is null");
                    throw new ArgumentNullException("arrMWs object is null");
                }


                // allPeakArea sums the area of every compound and is the purity denominator. The
                // unused list starts as every compound, and matched ones are removed later.
                double allPeakArea = 0.0;
                Agilent.ProteinTools.DataDictionary_Sequence.CompoundInformationCollection arrCompUnusedList = new Agilent.ProteinTools.DataDictionary_Sequence.CompoundInformationCollection();
                int numComp = arrCompList.Length;                
                foreach (Agilent.ProteinTools.DataDictionary_Sequence.CompoundInformation comp in arrCompList)
                {
                    arrCompUnusedList.Add(comp);
                    allPeakArea = allPeakArea + comp.CompoundArea;
                }

                double matchIntactPeakAbund = 0.0;
                Agilent.ProteinTools.DataDictionary_Sequence.CompoundInformationCollection arrMatchComplist = new Agilent.ProteinTools.DataDictionary_Sequence.CompoundInformationCollection();
                int len = arrMWs.Length;
                for (int i = 0; i < len; i++)
                {
                    double currMW = arrMWs[i];
                    // currMW and currMonoMW hold the same input mass. The first is compared with
                    // compound mono masses and the second with average masses.
                    double currMonoMW = arrMWs[i];
                    double currentWindow = 0;
                    double currentAvgWindow = 0;
                    // In AMU mode the window is absolute. Otherwise it is ppm of the mass, for
                    // example Window 10 at mass 2000 gives 10 / 1e6 * 2000 = 0.02 Da on each side.
                    if (matchParams.WindowType == E_MASSWINDOWTYPE.AMU)
                    {
                        currentWindow = matchParams.Window;
                        currentAvgWindow = matchParams.Window;
                    }
                    else
                    {
                        // For a zero mass the window stays 0, so only a compound mass of exactly 0
                        // can match.
                        if (currMW != 0)
                        {
                            currentWindow = (matchParams.Window / 1.0e6) * currMW;
                        }
                        if (currMonoMW != 0)
                        {
                            currentAvgWindow = (matchParams.Window / 1.0e6) * currMonoMW;
                        }
                    }
                    bool getMinMax = false;                    
                    Agilent.ProteinTools.DataDictionary_Sequence.CompoundInformationCollection arrMinMaxComlist = new Agilent.ProteinTools.DataDictionary_Sequence.CompoundInformationCollection();
                    getMinMax = false;
                    numComp = arrCompList.Length;
                    for (int j = 0; j < numComp; j++)
                    {
                        // Compounds from the two MaxEnt algorithm names and from LARGE_MFE are
                        // compared by average mass. All other compounds are compared by mono mass.
                        if (arrCompList[j].AlgorithmName != MAXENT_DECONVOLUTION && arrCompList[j].AlgorithmName != MAXENT_DECONVOLUTION_OLDNAME && arrCompList[j].AlgorithmName != LARGE_MFE)
                        {
                            // Both bounds are inclusive, so a compound exactly at mass ± window
                            // matches.
                            if (arrCompList[j].CompoundMonoMass >= (currMW - currentWindow) &&  arrCompList[j].CompoundMonoMass <= (currMW + currentWindow))
                            {
                                arrMinMaxComlist.Add(arrCompList[j]);
                                getMinMax = true;                           
                            }
                        }
                        else
                        {
                            if (arrCompList[j].CompoundAvgMass >= (currMonoMW - currentAvgWindow) &&  arrCompList[j].CompoundAvgMass <= (currMonoMW + currentAvgWindow))
                            {
                                arrMinMaxComlist.Add(arrCompList[j]);
                                getMinMax = true;


                            }
                        }                            
                    }      

                    // A compound that falls in the windows of several masses is added, and
                    // reported, once per matching mass.
                    if (getMinMax)
                    {

                        foreach (Agilent.ProteinTools.DataDictionary_Sequence.CompoundInformation comp in arrMinMaxComlist)
                        {
                            arrMatchComplist.Add(comp);
                        }
                        int lenComp = arrMinMaxComlist.Count;
                        for (int j = 0; j < lenComp; j++)
                        {
                            CompoundInformation tmpComp = new CompoundInformation();
                            // tmpComp refers to the compound from the input list, so fields read
                            // from it are that compound's current values.
                            tmpComp = arrMinMaxComlist[j];

                            // Mass Match
                            SyntheticMatchInformation smi = new SyntheticMatchInformation();
                            smi.RetentionTime = tmpComp.CompoundRetentionTime;
                            smi.RetentionTimePeakWidth = tmpComp.CompoundRetentionTimePeakWidth;
                            smi.AreaAbundance = tmpComp.CompoundArea;

                            // if the Isotope Cluster varaible is not null then allocate memory and stores it 
                            if (tmpComp.CompIsotopeClusters != null)
                            {
                                int isotopeClusterSize = tmpComp.CompIsotopeClusters.Length;
                                smi.IsotopeClusters = new CompIsotopeClusterInfo[isotopeClusterSize];
                                for (int k = 0; k < isotopeClusterSize; k++)
                                {
                                    smi.IsotopeClusters[k] = new CompIsotopeClusterInfo();
                                    smi.IsotopeClusters[k].CompIsotopeClusterZ = tmpComp.CompIsotopeClusters[k].CompIsotopeClusterZ;
                                    smi.IsotopeClusters[k].CompIsotopeClusterMonoMass = tmpComp.CompIsotopeClusters[k].CompIsotopeClusterMonoMass;
                                    smi.IsotopeClusters[k].CompIsotopeClusterSpecies = tmpComp.CompIsotopeClusters[k].CompIsotopeClusterSpecies;
                                }
                            }

                            // DeltaPPM holds ppm in PPM mode but a plain Da difference in AMU
                            // mode. Example: measured 1000.01 against theoretical 1000.00 gives 10
                            // ppm, or 0.01 in AMU mode.
                            if (tmpComp.AlgorithmName != MAXENT_DECONVOLUTION && tmpComp.AlgorithmName != MAXENT_DECONVOLUTION_OLDNAME && tmpComp.AlgorithmName != LARGE_MFE)
                            {
                                smi.MeasuredMass = tmpComp.CompoundMonoMass;
                                smi.TheoreticalMass = currMW;
                                if (matchParams.WindowType == E_MASSWINDOWTYPE.PPM)
                                {
                                    smi.DeltaPPM = ((smi.MeasuredMass - smi.TheoreticalMass) / smi.TheoreticalMass) * 1e6;
                                }
                                else if (matchParams.WindowType == E_MASSWINDOWTYPE.AMU)
                                {
                                    smi.DeltaPPM = smi.MeasuredMass - smi.TheoreticalMass;
                                }
                            }
                            else
                            {
                                smi.MeasuredMass = tmpComp.CompoundAvgMass;
                                smi.TheoreticalMass = currMonoMW;
                                if (matchParams.WindowType == E_MASSWINDOWTYPE.PPM)
                                {
                                    smi.DeltaPPM = ((smi.MeasuredMass - smi.TheoreticalMass) / smi.TheoreticalMass) * 1e6;
                                }
                                else if (matchParams.WindowType == E_MASSWINDOWTYPE.AMU)
                                {
                                    smi.DeltaPPM = smi.MeasuredMass - smi.TheoreticalMass;
                                }
                            }

                            // Update info
                            smi.Description = E_MATCH_MASS_SETS.INTACT_MASS_SET;
                            smic.Add(smi);
                        }
                    }                 
                }
                //Find purity
                if (smic.Count > 0)
                {
                    // Seeding from the first match, then replacing only on a strictly larger area,
                    // keeps the earliest entry when several share the largest area.
                    matchIntactPeakAbund = smic[0].AreaAbundance;
                    intactPepRTPeakWidth = smic[0].RetentionTimePeakWidth;

                    // Without a match carrying clusters, arrIsotopeClusters stays null as set at
                    // the start.
                    if (smic[0].IsotopeClusters != null)
                    {
                        int isotopeClusterSize = smic[0].IsotopeClusters.Length;
                        arrIsotopeClusters = new CompIsotopeClusterInfo[isotopeClusterSize];
                        for (int i = 0; i < isotopeClusterSize; i++)
                        {
                            arrIsotopeClusters[i] = new CompIsotopeClusterInfo();
                            arrIsotopeClusters[i].CompIsotopeClusterZ = smic[0].IsotopeClusters[i].CompIsotopeClusterZ;
                            arrIsotopeClusters[i].CompIsotopeClusterMonoMass = smic[0].IsotopeClusters[i].CompIsotopeClusterMonoMass;
                            arrIsotopeClusters[i].CompIsotopeClusterSpecies = smic[0].IsotopeClusters[i].CompIsotopeClusterSpecies;
                        }
                    }
                }
                foreach (SyntheticMatchInformation syntInfo in smic)
                {
                    // The peak width and clusters are taken from the same entry as the largest
                    // area, so the three out values always describe one compound.
                    if (matchIntactPeakAbund < syntInfo.AreaAbundance)
                    {
                        matchIntactPeakAbund = syntInfo.AreaAbundance;
                        intactPepRTPeakWidth = syntInfo.RetentionTimePeakWidth;

                        if (syntInfo.IsotopeClusters != null)
                        {
                            int isotopeClusterSize = syntInfo.IsotopeClusters.Length;
                            arrIsotopeClusters = new CompIsotopeClusterInfo[isotopeClusterSize];
                            for (int i = 0; i < isotopeClusterSize; i++)
                            {
                                arrIsotopeClusters[i] = new CompIsotopeClusterInfo();
                                arrIsotopeClusters[i].CompIsotopeClusterZ = syntInfo.IsotopeClusters[i].CompIsotopeClusterZ;
                                arrIsotopeClusters[i].CompIsotopeClusterMonoMass = syntInfo.IsotopeClusters[i].CompIsotopeClusterMonoMass;
                                arrIsotopeClusters[i].CompIsotopeClusterSpecies = syntInfo.IsotopeClusters[i].CompIsotopeClusterSpecies;
                            }
                        }
                    }
                }
                if (allPeakArea != 0)
                {
                    // Example: matched largest area 60 out of total areas 60 + 30 + 10 = 100 gives
                    // 60.0 percent purity. With no matches, the numerator stays 0.
                    intactPepPurity = matchIntactPeakAbund / allPeakArea * 100.0;
                }
                else
                {
                    intactPepPurity = 0.0;
                }
                // Removal uses the collection's Contains and Remove. A compound listed several
                // times in arrMatchComplist is removed on the first pass and skipped after that.
                foreach (Agilent.ProteinTools.DataDictionary_Sequence.CompoundInformation compMatched in arrMatchComplist)
                {
                    if (arrCompUnusedList.Contains(compMatched))
                    {
                        arrCompUnusedList.Remove(compMatched);
                    }
                }
                // Unused entries are appended after the purity search, so they never affect purity
                // or the chosen peak width.
                foreach (Agilent.ProteinTools.DataDictionary_Sequence.CompoundInformation compUnMatched in arrCompUnusedList)
                {
                    SyntheticMatchInformation smi = new SyntheticMatchInformation();
                    smi.Description = E_MATCH_MASS_SETS.UNUSED_MASS_SET;

                    smi.RetentionTime = compUnMatched.CompoundRetentionTime;
                    smi.RetentionTimePeakWidth = compUnMatched.CompoundRetentionTimePeakWidth;

                    // Unused entries record mono mass whatever the algorithm, and they leave
                    // TheoreticalMass and DeltaPPM unset.
                    smi.MeasuredMass = compUnMatched.CompoundMonoMass;
                    smi.AreaAbundance = compUnMatched.CompoundArea;
                    smic.Add(smi);
                }                
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);               
            }
            return smic;
        }

        /// <summary>
        /// Matches an intact protein and its predicted-modification variants against the compound
        /// list. It runs one pass for each requested match set, in the order of
        /// arrEnumMassMatchSets, and tags each result with its set.
        /// </summary>
        public SyntheticMatchInformationCollection MatchProtein(SequenceInformation seqInfo, CompoundInformation[] arrCompList, MatchParameters matchParams, MatchSetCollection arrEnumMassMatchSets, string[] arrProteinPredictedMods)
        {
            Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
            SyntheticMatchInformationCollection smic = new SyntheticMatchInformationCollection();
            try{
                if (seqInfo == null || arrCompList == null)
                {
                    smic = null;
                    Trace.WriteLineIf(ts.TraceVerbose, "Error - seqInfo or arrCompList is null");
                    throw new ArgumentNullException("seqInfo or arrCompList object is null");
                }

                // arrCompListRun is a copy of the input array that is passed by ref to every
                // DoSyntheticMatch call. Whatever one pass leaves in it, or replaces it with, is
                // what the next pass receives.
                CompoundInformationCollection arrCompListRun = new CompoundInformationCollection();
                int compListLen = arrCompList.Length;                
                foreach (CompoundInformation comp in arrCompList)
                {
                    arrCompListRun.Add(comp);
                }

                SyntheticInformationCollection arrIntactProteinInfo;
                // Intact-protein targets are built once and reused by every pass below.
                GetIntactProteinInfo(seqInfo, out arrIntactProteinInfo);
                int numMatchTypes = arrEnumMassMatchSets.Count;
                for (int i = 0; i < numMatchTypes; i++)
                {
                   // A NORMAL_MASS_SET entry matches the intact targets directly, and its results
                   // are tagged NORMAL_MASS_SET.
                   if (arrEnumMassMatchSets[i] == E_MATCH_MASS_SETS.NORMAL_MASS_SET)
                   {
                       System.Diagnostics.Trace.WriteLineIf(ts.TraceVerbose, "Match intact protein.");
                       bool getVariableModifications = true;
                       SyntheticMatchInformationCollection smicPredModInSeq = DoSyntheticMatch(arrIntactProteinInfo, ref arrCompListRun, matchParams, getVariableModifications);
                       foreach (SyntheticMatchInformation smi in smicPredModInSeq)
                       {
                           smi.Description = E_MATCH_MASS_SETS.NORMAL_MASS_SET;
                           smic.Add(smi);
                       }
                   }
                    // UNFRAG_MOD_MASS_SET and PREDICTED_MOD_MASS_SET take the same path, and both
                    // tag results as PREDICTED_MOD_MASS_SET. If both appear in the set, this pass
                    // runs twice.
                    if (arrEnumMassMatchSets[i] == E_MATCH_MASS_SETS.UNFRAG_MOD_MASS_SET || arrEnumMassMatchSets[i] == E_MATCH_MASS_SETS.PREDICTED_MOD_MASS_SET)
                     {
                       System.Diagnostics.Trace.WriteLineIf(ts.TraceVerbose, "Match predicted modifications.");
                       SyntheticInformationCollection targetList = new SyntheticInformationCollection();
                       foreach (SyntheticInformation synInfoIntact in arrIntactProteinInfo)
                       {                          
                           SyntheticInformationCollection arrSyntTargetList;
                           // Each intact target contributes its own variable-modification targets,
                           // built from the same predicted modification names.
                           GetIntactProteinVariableModificationTargetList(synInfoIntact, arrProteinPredictedMods, out arrSyntTargetList);

                           foreach (SyntheticInformation synInfo in arrSyntTargetList)
                           {
                               // Targets that Contains already finds in the list are skipped, so
                               // targets produced by several intact entries are matched once per
                               // pass.
                               if (!targetList.Contains(synInfo))
                               {
                                   targetList.Add(synInfo);
                               }
                           }
                       }
                       bool getVariableModifications = true;
                       SyntheticMatchInformationCollection smicPredMod = DoSyntheticMatch(targetList, ref arrCompListRun, matchParams, getVariableModifications);
                       foreach (SyntheticMatchInformation smi in smicPredMod)
                       {
                           smi.Description = E_MATCH_MASS_SETS.PREDICTED_MOD_MASS_SET;
                           smic.Add(smi);
                       }
                   }
               }
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
            return smic;
        }


        /// <summary>
        /// Builds the intact-protein target collection for a sequence. It starts a new collection
        /// and fills it through GetIntactInfoWithVariableModifications.
        /// </summary>
        public void GetIntactProteinInfo(SequenceInformation seqInfo, out SyntheticInformationCollection arrIntactProteinInfo)
        {
            Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
            arrIntactProteinInfo = new SyntheticInformationCollection();
            try
            {
                if (seqInfo == null)
                {
                    arrIntactProteinInfo = null;
                    Trace.WriteLineIf(ts.TraceVerbose, "seqInfo is null");                    
                    throw new ArgumentNullException("seqInfo object is null");
                }
                // The collection is passed by ref, so the callee fills, or replaces, the same
                // object that the out parameter returns.
                GetIntactInfoWithVariableModifications(seqInfo, ref arrIntactProteinInfo);
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        /// <summary>
        /// Builds the predicted-modification targets for one intact-protein target, always under
        /// PREDICTED_MOD_MASS_SET.
        /// </summary>
        public void GetIntactProteinVariableModificationTargetList(SyntheticInformation synInfoIntact, string[] arrProteinPredictedMods, out SyntheticInformationCollection arrSynTargetList)
        {
            Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
            // The out collection is assigned before any check, as the compiler requires on every
            // path; GetPredictModificationTargetList then replaces it through its own out
            // parameter.
            arrSynTargetList = new SyntheticInformationCollection();
            try
            {
                try
                {
                    if (synInfoIntact == null)
                    {
                        synInfoIntact = null;                        
                        Trace.WriteLineIf(ts.TraceVerbose, "synInfoIntact is null");
                        throw new ArgumentNullException("synInfoIntact object is null");
                    }
                    // The match set is fixed here, so callers cannot request targets for another
                    // set through this method.
                    GetPredictModificationTargetList(synInfoIntact, E_MATCH_MASS_SETS.PREDICTED_MOD_MASS_SET, arrProteinPredictedMods, out arrSynTargetList);
                }
                catch (Exception exc)
                {
                    // Any exception from the check or the callee goes back to the caller, and the
                    // outer finally still writes the Finish trace.
                    throw exc;
                }
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }
        #endregion
    }

}

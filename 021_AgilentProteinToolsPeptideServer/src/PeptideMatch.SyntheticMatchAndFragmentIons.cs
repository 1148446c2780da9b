/*
 * Matches predicted synthetic peptides against measured compounds by mass, and predicts MS/MS
 * fragment ions for a synthetic peptide. DoSyntheticMatch checks every compound against each
 * synthetic entry. It compares average or monoisotopic mass depending on the compound's algorithm,
 * builds one match record per hit, and can then remove the matched compounds from the caller's
 * list. GetPredictedMSMSFragmentIonsForSyntheticPeptide computes the precursor mass and m/z,
 * builds cumulative b-ion masses and derives y ions from them. It then passes the list to the
 * neutral-loss, detail and immonium steps, in that order. The immonium helpers build singly
 * charged ions from the data dictionary's residue formulas, minus CO plus the proton adduct, for a
 * fixed set of residue letters.
 */
namespace Agilent.ProteinTools.PeptideServer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Diagnostics;

    using Agilent.MassSpectrometry.DataAnalysis;
    using Agilent.ProteinTools.DataDictionary_Sequence;

    public partial class PeptideMatch : IMatchMgr
    {
        // ----------------------------------------------------------------------------
        // DoSyntheticMatch
        #region synthetic Match
            public SyntheticMatchInformationCollection DoSyntheticMatch(SyntheticInformationCollection arrSynList, ref CompoundInformationCollection arrCompList, MatchParameters matchParams, bool bRemoveMatchedComp)
        {
            Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
            // Starts empty and gains one record for each pairing of a synthetic entry with a
            // compound inside that entry's window.
            SyntheticMatchInformationCollection arrSynMatchInfo = new SyntheticMatchInformationCollection();

            try
            {
                // If any of the three inputs is null, the whole match aborts with
                // ArgumentNullException, and the finally block still writes the finish trace.
                if (arrSynList == null || arrCompList == null || matchParams == null)
                {
                    arrSynMatchInfo = null;
                    Trace.WriteLineIf(ts.TraceVerbose, "Error - DoSyntheticMatch input argument is null");
                    throw new ArgumentNullException("Error - DoSyntheticMatch input argument is null");
                }
                string str = string.Format("Match window type: {0}, delta: {1}.",matchParams.WindowType, matchParams.Window);
                Trace.WriteLineIf(ts.TraceVerbose, str);

                // Gathers every compound that matched any synthetic entry. It is used only for the
                // optional removal after all entries are done, so a compound that matches several
                // entries appears here once per entry.
                CompoundInformationCollection matchedCompoundInfo = new CompoundInformationCollection();

                int iSyncCount = arrSynList.Count;
                str = String.Format("Number of predicted synthetic peptides {0}.", iSyncCount);
                Trace.WriteLineIf(ts.TraceVerbose, str);
                // Entries are processed in list order and their records are appended in that
                // order, so the result is grouped by synthetic entry.
                for (int i = 0; i < iSyncCount; i++)
                {
                    // Both theoretical masses are read up front because the compound's algorithm,
                    // not the synthetic entry, decides which one is compared.
                    double dblTheoMass = arrSynList[i].TheoreticalMass;
                    double dblTheoAvgMass = arrSynList[i].TheoreticalAvgMass;
                    double dLowMatchWindow = 0;
                    double dLowMatchWindowAvg = 0;
                    // MatchAbs uses Window as a fixed half-width in mass units for both masses;
                    // every other window type is treated as parts per million of the respective
                    // theoretical mass.
                    if (matchParams.WindowType == E_MASSWINDOWTYPE.MatchAbs)
                    {
                        dLowMatchWindow = matchParams.Window;
                        dLowMatchWindowAvg = matchParams.Window;
                    }
                    else
                    {
                        // A zero theoretical mass leaves the ppm half-width at 0, so only a
                        // compound of exactly that mass could match.
                        if (dblTheoMass != 0)
                            dLowMatchWindow = matchParams.Window / 1000000 * dblTheoMass;
                        if (dblTheoAvgMass != 0)
                            dLowMatchWindowAvg = matchParams.Window / 1000000 * dblTheoAvgMass;
                    }
                    // The flag and the per-entry list are reset for every synthetic entry, and the
                    // list keeps every compound inside the window, not just the closest one.
                    bool bHaveMatched = false;
                    CompoundInformationCollection mcolectedCompoundInfo = new CompoundInformationCollection();
                    bHaveMatched = false;
                    // The window is inclusive at both ends. Example: a theoretical mono mass of
                    // 1000.0 with an absolute window of 0.02 accepts compound mono masses from
                    // 999.98 through 1000.02.
                    for (int j = 0, jCount = arrCompList.Count; j < jCount; j++)
                    {
                        //for large molecules (MFE or ALGORITHM), match theoretical avg mass to avg mass of MFE
                        if ((arrCompList[j].AlgorithmName == MAXENT_DECONVOLUTION) || 
							(arrCompList[j].AlgorithmName == MAXENT_DECONVOLUTION_OLDNAME) ||
							(arrCompList[j].AlgorithmName == LARGE_MFE))
                        {
                            // Compounds whose AlgorithmName is MAXENT_DECONVOLUTION,
                            // MAXENT_DECONVOLUTION_OLDNAME or LARGE_MFE are compared on average
                            // mass against the average-mass window.
                            if (arrCompList[j].CompoundAvgMass >= dblTheoAvgMass - dLowMatchWindowAvg &&
                                arrCompList[j].CompoundAvgMass <= dblTheoAvgMass + dLowMatchWindowAvg)
                            {
                                mcolectedCompoundInfo.Add(arrCompList[j]);
                                bHaveMatched = true;
                            }
                        }
                        else
                        {
                            // Every other compound is compared on monoisotopic mass against the
                            // monoisotopic window.
                            if (arrCompList[j].CompoundMonoMass >= dblTheoMass - dLowMatchWindow &&
                                arrCompList[j].CompoundMonoMass <= dblTheoMass + dLowMatchWindow)
                            {
                                mcolectedCompoundInfo.Add(arrCompList[j]);
                                bHaveMatched = true;
                            }
                        }

                    } // for


                   // Each hit is recorded for possible removal and gets its own match record, so
                   // one synthetic entry with three compounds in its window yields three records.
                   if (bHaveMatched == true)
                   {
                       foreach (CompoundInformation col in mcolectedCompoundInfo)
                       {
                           matchedCompoundInfo.Add(col);
                       }

                       // Records for this entry are created in the order their compounds appear in
                       // arrCompList.
                       int iCount1 = mcolectedCompoundInfo.Count;
                       for (int j = 0; j < iCount1; j++)
                       {
                           CompoundInformation col = new CompoundInformation();


                           // col ends up referring to the compound object from the caller's list,
                           // so the values below are read straight from it.
                           col = mcolectedCompoundInfo[j];
                           SyntheticMatchInformation syncMatchInfo = new SyntheticMatchInformation();
                           // Retention time, peak width and area are copied for every hit,
                           // whichever mass type matched.
                           syncMatchInfo.RetentionTime = col.CompoundRetentionTime;
                           syncMatchInfo.RetentionTimePeakWidth = col.CompoundRetentionTimePeakWidth;
                           syncMatchInfo.AreaAbundance = col.CompoundArea;

                           // Uses the same three algorithm names as the matching loop, so the
                           // reported measured and theoretical masses are the same kind that was
                           // compared.
                           if (!((col.AlgorithmName == MAXENT_DECONVOLUTION) ||
                                 (col.AlgorithmName == MAXENT_DECONVOLUTION_OLDNAME) ||
							     (col.AlgorithmName == LARGE_MFE)))
                           {
                               syncMatchInfo.MeasuredMass = col.CompoundMonoMass;
                               // Isotope clusters are copied field by field into newly created
                               // cluster objects; when the compound has no cluster array,
                               // IsotopeClusters is not assigned here.
                               if(col.CompIsotopeClusters != null)
                               {
                                   int iIsoitopeClustersCount = col.CompIsotopeClusters.Length;
                                    syncMatchInfo.IsotopeClusters = new CompIsotopeClusterInfo[iIsoitopeClustersCount];

                                    for (int ic = 0; ic < iIsoitopeClustersCount; ic++)
                                    {
                                            syncMatchInfo.IsotopeClusters[ic] = new CompIsotopeClusterInfo();
                                            syncMatchInfo.IsotopeClusters[ic].CompIsotopeClusterZ = col.CompIsotopeClusters[ic].CompIsotopeClusterZ;
                                            syncMatchInfo.IsotopeClusters[ic].CompIsotopeClusterMonoMass = col.CompIsotopeClusters[ic].CompIsotopeClusterMonoMass;
                                            syncMatchInfo.IsotopeClusters[ic].CompIsotopeClusterSpecies = col.CompIsotopeClusters[ic].CompIsotopeClusterSpecies;
                                    }
                               }
                               syncMatchInfo.TheoreticalMass = arrSynList[i].TheoreticalMass;
                               // DeltaPPM holds a ppm error in MatchPPM mode but a plain mass
                               // difference in MatchAbs mode, and is not assigned for any other
                               // window type. Example: measured 1000.005 against theoretical
                               // 1000.0 gives 5 ppm, or 0.005 in absolute mode.
                               if (matchParams.WindowType == E_MASSWINDOWTYPE.MatchPPM)
                               {
                                   syncMatchInfo.DeltaPPM = (col.CompoundMonoMass - dblTheoMass) / dblTheoMass * 1000000;
                               }
                               else if (matchParams.WindowType == E_MASSWINDOWTYPE.MatchAbs)
                               {
                                   syncMatchInfo.DeltaPPM = col.CompoundMonoMass - dblTheoMass;
                               }
                               // fragment ions
                               int MScount = col.cpdMSMSSpectra.Count;
                               // The compound's MS/MS spectra are appended only for monoisotopic
                               // matches; average-mass matches carry no spectra and no isotope
                               // clusters.
                               for (int kk = 0; kk < MScount; kk++)
                               {
                                   syncMatchInfo.cpdMSMSSpectra.Add(col.cpdMSMSSpectra[kk]);
                               }
                           }
                           else
                           {
                               // Average-mass matches report average masses and derive DeltaPPM
                               // from them, following the same window-type rules as the
                               // monoisotopic branch.
                               syncMatchInfo.MeasuredMass = col.CompoundAvgMass;
                               syncMatchInfo.TheoreticalMass = arrSynList[i].TheoreticalAvgMass;
                               if (matchParams.WindowType == E_MASSWINDOWTYPE.MatchPPM)
                               {
                                   syncMatchInfo.DeltaPPM = (col.CompoundAvgMass - dblTheoAvgMass) / dblTheoAvgMass * 1000000;
                               }
                               else if (matchParams.WindowType == E_MASSWINDOWTYPE.MatchAbs)
                               {
                                   syncMatchInfo.DeltaPPM = col.CompoundAvgMass - dblTheoAvgMass;
                               }
                           }
                           // Entry-level annotations are repeated on every record made from this
                           // synthetic entry.
                           syncMatchInfo.PredictedModification = arrSynList[i].PredictedModification;
                           syncMatchInfo.Description = arrSynList[i].Description;
                           // Only the name of each predicted Modification is carried over, placed
                           // into a new SequenceModification; no other Modification fields are
                           // copied.
                           foreach (Modification mod in arrSynList[i].PredictedModificationCollection)
                           {
                               SequenceModification seqMod;
                               seqMod = new SequenceModification();
                               seqMod.ModificationName = mod.ModificationName;

                               syncMatchInfo.PredictedModificationCollection.Add(seqMod);
                           }

                           // copy modifications
                           foreach (SequenceModification seqMod in arrSynList[i].Modifications)
                           {
                               syncMatchInfo.Modifications.Add(seqMod);
                           }

                           // copy Links
                           foreach (SequenceLinks seqLink in arrSynList[i].Links)
                           {
                               syncMatchInfo.Links.Add(seqLink);
                           }
                           // copy SyntheticSeqLocation
                           foreach (SyntheticSeqLocation seqLoc in arrSynList[i].SyntheticLocations)
                           {
                               syncMatchInfo.SyntheticLocations.Add(seqLoc);
                           }
                           arrSynMatchInfo.Add(syncMatchInfo);
                       }
                   }
                } // for i

                // Removal runs only after all entries have been matched, so removing a compound
                // never hides it from a later entry in the same call. The Contains check skips
                // compounds already removed because they matched more than one entry, and the
                // caller's collection is changed in place.
                if (bRemoveMatchedComp == true)
                {
                    foreach (CompoundInformation cpdInfo in matchedCompoundInfo)
                    {
                        if (arrCompList.Contains(cpdInfo))
                        {
                            arrCompList.Remove(cpdInfo);
                        }
                    }
                }
            }
            finally  // executed nomatter exception is threw or not
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
            // Returns an empty collection when nothing matched.
            return arrSynMatchInfo;
        }

        /// <summary>
        /// Fills arrFragmentIonInfo with b and y ions of the first sequence string, then lets the
        /// neutral-loss, detail and immonium steps extend the same collection.
        /// </summary>
        public void GetPredictedMSMSFragmentIonsForSyntheticPeptide(SequenceInformation precursorSeqInfo, int precursorCharge, out FragmentIonInformationCollection arrFragmentIonInfo)
        {
            Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
            arrFragmentIonInfo = new FragmentIonInformationCollection();
            // Only precursorSeqInfo itself is null-checked; Sequences[0] and Chains[0] are read
            // below, so both need at least one element.
            if (precursorSeqInfo == null)
            {
                Trace.WriteLineIf(ts.TraceVerbose, "precursorSeqInfo is null");
                throw new ArgumentNullException("GetPredictedMSMSFragmentIons input object is null or empty");
            }

            try
            {

                double adductMonoMass = 0;
                PrecursorIonInformation precursorIon = new PrecursorIonInformation();
                precursorIon.PrecursorZ = precursorCharge;
                precursorIon.SequenceName = precursorSeqInfo.SequenceName;
                // Only the first sequence string is fragmented.
                precursorIon.Sequence = precursorSeqInfo.Sequences[0];

                String strSequenceFormula;
                double dblMonoMass;
                double dblAvgMass;
                double dblAmbMass;
                // The computed formula and masses are written back into the caller's
                // precursorSeqInfo, so this call changes its input.
                ComputeAllSequenceInfo(precursorSeqInfo, out strSequenceFormula, out dblMonoMass, out dblAvgMass, out dblAmbMass);
                precursorSeqInfo.SequenceMonoMass = dblMonoMass;
                precursorSeqInfo.SequenceAvgMass = dblAvgMass;
                precursorSeqInfo.SequenceFormula = strSequenceFormula;

                precursorIon.PrecursorMonoMass = precursorSeqInfo.SequenceMonoMass;

                string strProtonFormula = "H";
                double protondblMonoMass = 0;
                double protondblAvgMass = 0;
                double protondblAmbMass = 0;

                _dataDictionary.GetFormulaMass(strProtonFormula, out protondblMonoMass, out protondblAvgMass, out protondblAmbMass);

                // adductMonoMass is a hydrogen atom minus an electron, which is the proton mass;
                // it is passed to the detail and immonium steps.
                adductMonoMass = protondblMonoMass - ELECTRONMASS;

                double dblPrecursorMZ;
                // The precursor m/z adds the charge times the hydrogen atom mass and divides by
                // the absolute charge; zero charge leaves the neutral mass. Example: mono mass
                // 1000.0 at charge 2, with hydrogen near 1.00783, gives (1000.0 + 2.01566) / 2,
                // about 501.008.
                if (precursorCharge != 0)
                    dblPrecursorMZ = (precursorIon.PrecursorMonoMass + precursorCharge * protondblMonoMass) / Math.Abs(precursorCharge);
                else
                    dblPrecursorMZ = precursorIon.PrecursorMonoMass;
                precursorIon.PrecursorMZ = dblPrecursorMZ;

 
                FragmentIonInformationCollection tempArrFragmentIonInfo = new FragmentIonInformationCollection();
                string strPrefixNterm = "b";
                string strPrefixCterm = "y";

                string strSeq = precursorIon.Sequence;
                int seqLen = strSeq.Length;

                // Holds cumulative b-ion masses, where element k is b(k+1), and the y loop reads
                // them back. A one-residue sequence gives an empty array and no b or y ions; an
                // empty sequence gives a negative array size and throws.
                double[] m_seqbIonMasses = new double[seqLen - 1];

                // b(i+1) covers residues 0 through i. AAonNTerm is its last residue and AAonCTerm
                // is the residue just after the cleavage.
                for (int i = 0; i < seqLen - 1; i++)
                {
                    FragmentIonInformation tempFragmentIonInfo = new FragmentIonInformation();
                    tempFragmentIonInfo.FragmentIonName = strPrefixNterm + (i + 1).ToString();
                    tempFragmentIonInfo.FragmentIonSequence = strSeq.Substring(0, (i + 1));
                    tempFragmentIonInfo.AAonNTerm = strSeq.Substring(i, 1);
                    tempFragmentIonInfo.AAonCTerm = strSeq.Substring(i + 1, 1);

                    string aaon = tempFragmentIonInfo.AAonNTerm;
                    AminoAcid AAon = (AminoAcid)_dataDictionary.GetAminoAcid(aaon);
                    double AamonodblMonoMass = 0;
                    double AadblAvgMass = 0;
                    double AadbldblonoblAmbMass = 0;
                    // The residue mass is the mono mass of the amino acid's formula from the data
                    // dictionary; the average and other outputs are not used.
                    _dataDictionary.GetFormulaMass(AAon.AminoAcidFormula, out AamonodblMonoMass, out AadblAvgMass, out AadbldblonoblAmbMass);

                    double modonMonodblDeltaMass = 0;
                    string modname = "";
                    string tmppossearch = (i + 1).ToString();
                    // seqn is the first character of the first chain. A modification applies to
                    // residue i only if its position string starts with that character and the
                    // rest equals i+1, so positions are a chain letter followed by a 1-based
                    // residue number, ^ or $.
                    string seqn = precursorSeqInfo.Chains[0].Substring(0, 1);
                    foreach (SequenceModification seqmodp in precursorSeqInfo.Modifications)
                    {
                        string seqpos = seqmodp.ModificationPosition.Substring(0, 1);
                        string tpos = seqmodp.ModificationPosition.Substring(1);
                        int posit = 0;
                        // For ^ and $ the position stays 0, which never equals i+1, so terminal
                        // modifications are skipped in this search; any other non-numeric text
                        // makes Convert.ToInt32 throw.
                        if (tpos != "^" && tpos != "$")
                            posit = Convert.ToInt32(tpos);

                        // The first matching modification wins; later ones on the same residue are
                        // ignored.
                        if (seqpos == seqn && posit.ToString() == tmppossearch)
                        {
                            modname = seqmodp.ModificationName;
                            break;
                        }
                    }

                    // An empty name means the residue is unmodified and adds no delta; only the
                    // monoisotopic delta mass of a found modification is used.
                    if (modname != "")
                    {
                        Modification modon = (Modification)_dataDictionary.GetModification(modname);
                        modonMonodblDeltaMass = modon.ModificationDeltaMass;
                    }
                    // The first b ion also includes the N-terminal group looked up under ^ and the
                    // first modification whose position text after its first character is ^, on
                    // any chain, minus one hydrogen atom.
                    if (i == 0)
                    {
                        string seqM = "^";
                        AminoAcid M = (AminoAcid)_dataDictionary.GetAminoAcid(seqM);
                        double MblDeltaMass = 0;
                        double MdbldblonoblAmbMass = 0;
                        double MdbldblonodblAvgMass = 0;
                        _dataDictionary.GetFormulaMass(M.AminoAcidFormula, out MblDeltaMass, out MdbldblonoblAmbMass, out MdbldblonodblAvgMass);

                        double modMonodblDeltaMass = 0;
                        string modMname = "";
                        string tmppossearchM = seqM;
                        foreach (SequenceModification seqmod in precursorSeqInfo.Modifications)
                        {
                            string modpos = seqmod.ModificationPosition.Substring(1);
                            if (modpos == tmppossearchM)
                            {
                                modMname = seqmod.ModificationName;
                                break;
                            }
                        }
                        if (modMname != "")
                        {
                            Modification modM = (Modification)_dataDictionary.GetModification(modMname);
                            modMonodblDeltaMass = modM.ModificationDeltaMass;
                        }

                        string strProtonFormulaL = "H";
                        double protondblMonoMassL = 0;
                        double protondblAvgMassL = 0;
                        double protondblAmbMassL = 0;

                        _dataDictionary.GetFormulaMass(strProtonFormulaL, out protondblMonoMassL, out protondblAvgMassL, out protondblAmbMassL);

                        // b1 is residue 0 plus its modification, plus the N-terminal group and its
                        // modification, minus H. Each later b ion adds only its own residue and
                        // modification, so b3 = b2 + residue 2 + its modification.
                        m_seqbIonMasses[i] = AamonodblMonoMass + modonMonodblDeltaMass + MblDeltaMass + modMonodblDeltaMass- protondblMonoMassL ;

                    }
                    else
                        m_seqbIonMasses[i] = m_seqbIonMasses[i - 1] + AamonodblMonoMass + modonMonodblDeltaMass;

                    tempFragmentIonInfo.FragmentIonMass = m_seqbIonMasses[i];
                    // The precursor fields are copied one by one into each fragment's own
                    // precursorIon rather than sharing the precursorIon object built above.
                    tempFragmentIonInfo.precursorIon.SequenceName = precursorIon.SequenceName;
                    tempFragmentIonInfo.precursorIon.Sequence = precursorIon.Sequence;
                    tempFragmentIonInfo.precursorIon.PrecursorMonoMass = precursorIon.PrecursorMonoMass;
                    tempFragmentIonInfo.precursorIon.PrecursorZ = precursorIon.PrecursorZ;
                    tempFragmentIonInfo.precursorIon.PrecursorMZ = precursorIon.PrecursorMZ;
                    tempArrFragmentIonInfo.Add(tempFragmentIonInfo);
                }

                // create ybx ions informaiton

                for (int i = 0; i < seqLen - 1; i++)
                {
                    // y(i+1) is the last i+1 residues, and its mass is the precursor mono mass
                    // minus the complementary b mass. Example: for a 5-residue peptide, y1 = M -
                    // b4 (index 3) and y4 = M - b1 (index 0).
                    FragmentIonInformation tempFragmentIonInfo = new FragmentIonInformation();
                    tempFragmentIonInfo.FragmentIonName = strPrefixCterm + (i + 1).ToString();
                    tempFragmentIonInfo.FragmentIonSequence = strSeq.Substring(seqLen - (i + 1));
                    // AAonNTerm is the residue just before the suffix and AAonCTerm is the
                    // suffix's first residue, the same cleavage pair as the complementary b ion.
                    tempFragmentIonInfo.AAonNTerm = strSeq.Substring(seqLen - (i + 1) - 1, 1);
                    tempFragmentIonInfo.AAonCTerm = strSeq.Substring(seqLen - (i + 1), 1);
                    tempFragmentIonInfo.FragmentIonMass =
                        (precursorIon.PrecursorMonoMass - m_seqbIonMasses[seqLen - (i) - 1 - 1]);
                    tempFragmentIonInfo.precursorIon.SequenceName = precursorIon.SequenceName;
                    tempFragmentIonInfo.precursorIon.Sequence = precursorIon.Sequence;
                    tempFragmentIonInfo.precursorIon.PrecursorMonoMass = precursorIon.PrecursorMonoMass;
                    tempFragmentIonInfo.precursorIon.PrecursorZ = precursorIon.PrecursorZ;
                    tempFragmentIonInfo.precursorIon.PrecursorMZ = precursorIon.PrecursorMZ;
                    tempArrFragmentIonInfo.Add(tempFragmentIonInfo);
                }
                // remove duplicated false values
                foreach (FragmentIonInformation fIonInfo in tempArrFragmentIonInfo)
                {
                    // Fragments go into the output in b-then-y order, skipping any that Contains
                    // already finds in it.
                    if (!arrFragmentIonInfo.Contains(fIonInfo))
                    {
                        arrFragmentIonInfo.Add(fIonInfo);
                    }
                }
                // These three steps run in this order on the same collection. Immonium entries are
                // appended last, so the neutral-loss and detail steps never see them, and the
                // immonium entries set their own details.
                GetFragmentIonNeutralLoss(ref arrFragmentIonInfo);
                GetFragmentIonInfoDetails(adductMonoMass, ref arrFragmentIonInfo);
                GetFragmentImmoniumIons(precursorIon, adductMonoMass, ref arrFragmentIonInfo);
            }
            catch
            {
                // Rethrows unchanged; the finally block still writes the finish trace.
                throw;
            }
            finally  // executed nomatter exception is threw or not
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        /// <summary>
        /// Builds one singly charged ion per value in immoniumIonMasses, using each value directly
        /// as its m/z and the residue letter as its name; FragmentIonMass is not set. All entries
        /// refer to the caller's precursorIon object.
        /// </summary>
        private FragmentIonInformationCollection GetFragmentImmoniumIonsForSeqAA(string seqAA, double[] immoniumIonMasses, PrecursorIonInformation precursorIon)
        {
            Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
            try
            {
                FragmentIonInformationCollection tempArrFragmentIonInfo = new FragmentIonInformationCollection();
                foreach (double dblIonMass in immoniumIonMasses)
                {
                    double dblMass = dblIonMass;
                    FragmentIonInformation tempFragmentIonInfo = new FragmentIonInformation();
                    tempFragmentIonInfo.AAonCTerm = "";
                    tempFragmentIonInfo.AAonNTerm = "";
                    tempFragmentIonInfo.FragmentIonName = seqAA;
                    tempFragmentIonInfo.FragmentIonSequence = "";
                    tempFragmentIonInfo.precursorIon = precursorIon;
                    FragmentIonInfoDetails tempFragmentIonInfoDetails = new FragmentIonInfoDetails();
                    tempFragmentIonInfoDetails.FragmentIonZ = 1;
                    tempFragmentIonInfoDetails.Comments = "";
                    tempFragmentIonInfoDetails.FragmentIonMZ = dblMass;
                    tempFragmentIonInfo.FragmentIonDetails.Add(tempFragmentIonInfoDetails);
                    tempArrFragmentIonInfo.Add(tempFragmentIonInfo);
                }
                return tempArrFragmentIonInfo;
            }
            catch
            {
                throw;
            }
            finally // executed nomatter exception is threw or not
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        /// <summary>
        /// Builds a single immonium ion for one residue from the data dictionary. Its neutral mass
        /// is the residue's peptide formula mass minus CO, and its m/z adds one adductMonoMass.
        /// With X as the formula mass, m/z = X - CO + adductMonoMass.
        /// </summary>
        private FragmentIonInformationCollection GetFragmentImmoniumIonsForSeqAAByFormula(string immoniumIonAA, PrecursorIonInformation precursorIon, double adductMonoMass)
        {
            Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
            try
            {
                FragmentIonInformationCollection tempArrFragmentIonInfo = new FragmentIonInformationCollection();

                string strImmoniumIonFormula;
                string[] immoniumIonAAStr = new string[1];
                immoniumIonAAStr[0] = immoniumIonAA;
                // The residue letter is passed as a one-element sequence array, so the formula is
                // whatever the dictionary returns for that one-residue peptide.
                _dataDictionary.GetSequenceFormula(E_SEQUENCE_TYPE.peptide, immoniumIonAAStr, false, out strImmoniumIonFormula);
                string _formulaRemovedMolecule = "CO";
                double _formulaRemovedMonoMass, _formulaRemovedAvgMass, _formulaRemovedAmbMass;
                _dataDictionary.GetFormulaMass(_formulaRemovedMolecule, out _formulaRemovedMonoMass, out _formulaRemovedAvgMass, out _formulaRemovedAmbMass);
                double dblMonoMass, dblAvgMass, dblAmbMass;
                _dataDictionary.GetFormulaMass(strImmoniumIonFormula, out dblMonoMass, out dblAvgMass, out dblAmbMass);
                double dblImmoniumIonMonoMass = dblMonoMass - _formulaRemovedMonoMass;

                FragmentIonInformation tempFragmentIonInfo = new FragmentIonInformation();
                tempFragmentIonInfo.AAonCTerm = "";
                tempFragmentIonInfo.AAonNTerm = "";
                tempFragmentIonInfo.FragmentIonName = immoniumIonAA;
                tempFragmentIonInfo.FragmentIonSequence = "";
                // The ion refers to the caller's precursorIon object rather than a copy of its
                // fields.
                tempFragmentIonInfo.precursorIon = precursorIon;
                FragmentIonInfoDetails tempFragmentIonInfoDetails = new FragmentIonInfoDetails();
                tempFragmentIonInfoDetails.FragmentIonZ = 1;
                tempFragmentIonInfoDetails.Comments = "";
                tempFragmentIonInfo.FragmentIonMass = dblImmoniumIonMonoMass;
                // With the charge fixed at 1, this reduces to the neutral mass plus one
                // adductMonoMass.
                tempFragmentIonInfoDetails.FragmentIonMZ = (tempFragmentIonInfo.FragmentIonMass + tempFragmentIonInfoDetails.FragmentIonZ * adductMonoMass) / tempFragmentIonInfoDetails.FragmentIonZ;
                tempFragmentIonInfo.FragmentIonDetails.Add(tempFragmentIonInfoDetails);

                tempArrFragmentIonInfo.Add(tempFragmentIonInfo);
                return tempArrFragmentIonInfo;
            }
            catch
            {
                throw;
            }
            finally // executed nomatter exception is threw or not
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        /// <summary>
        /// Adds immonium ions for the distinct residue letters of precursorIon.Sequence to
        /// arrFragmentIonInfo; letters without a branch below add nothing.
        /// </summary>
        private void GetFragmentImmoniumIons(PrecursorIonInformation precursorIon, double adductMonoMass, ref FragmentIonInformationCollection arrFragmentIonInfo)
        {
            Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
            // A null precursor or list throws before any work is done; a null Sequence would throw
            // later, at ToCharArray.
            if (precursorIon == null || arrFragmentIonInfo == null)
            {
                Trace.WriteLineIf(ts.TraceVerbose, "precursorIon or arrFragmentIonInfo is null");
                throw new ArgumentNullException("GetFragmentImmoniumIons input object is null or empty");
            }

            try
            {
            
                FragmentIonInformationCollection tempArrFragmentIonInfo = new FragmentIonInformationCollection();

                // get individual aa in precursor sequence
                char[] precursorCharSplitedSeq = precursorIon.Sequence.ToCharArray();
                List<string> listdiffaa = new List<string>();

                // Keeps each residue letter once, in order of first appearance, so a repeated
                // residue yields only one immonium ion.
                foreach (char c in precursorCharSplitedSeq)
                {
                    string diffaa = c.ToString();
                    if (!listdiffaa.Contains(diffaa))
                    {
                        listdiffaa.Add(diffaa);
                    }
                }

                // Each listed letter calls the formula-based builder, which returns one ion for
                // that letter; letters with no branch, such as A or F, reach continue and are
                // skipped.
                foreach (string seqAA in listdiffaa)
                {
                    FragmentIonInformationCollection _tempArrFragmentIonInfo = new FragmentIonInformationCollection();
                    if (seqAA == "C")
                    {
                        // immonium ions of [H2C=SH]+ 76;
                        double[] immoniumIonMasses = { 76 };
                        _tempArrFragmentIonInfo = GetFragmentImmoniumIonsForSeqAAByFormula(seqAA, precursorIon, adductMonoMass);

                    }
                    else if (seqAA == "D")
                    {
                        // immonium ions of [H2C=CH-CO2H + H]+ 88;
                        double[] immoniumIonMasses = { 88 };
                        _tempArrFragmentIonInfo = GetFragmentImmoniumIonsForSeqAAByFormula(seqAA, precursorIon, adductMonoMass);

                    }
                    else if (seqAA == "E")
                    {
                        // immonium ions of [CH3CH=C(NH2)OH - H]+ 84& [H2NCO-CH=CH-CO2H + H]+ 102;
                        double[] immoniumIonMasses = { 84, 102 };
                        _tempArrFragmentIonInfo = GetFragmentImmoniumIonsForSeqAAByFormula(seqAA, precursorIon, adductMonoMass);

                    }
                    else if (seqAA == "G")
                    {
                        // immonium ion of [H2C=CH-NH3]+ 30;
                        double[] immoniumIonMasses = { 120 };
                        _tempArrFragmentIonInfo = GetFragmentImmoniumIonsForSeqAAByFormula(seqAA, precursorIon, adductMonoMass);

                    }
                    else if (seqAA == "H")
                    {
                        // immonium ion of [C5H6N3]+ 110 ; [C5H8N3]+ 138;
                        double[] immoniumIonMasses = { 110, 138 };
                        _tempArrFragmentIonInfo = GetFragmentImmoniumIonsForSeqAAByFormula(seqAA, precursorIon, adductMonoMass);

                    }
                    else if (seqAA == "I")
                    {
                        // immonium ion of [H2C=NH-C(CH3)=C(CH3)OH]+ - H2O 86
                        double[] immoniumIonMasses = { 86 };
                        _tempArrFragmentIonInfo = GetFragmentImmoniumIonsForSeqAAByFormula(seqAA, precursorIon, adductMonoMass);

                    }
                    else if (seqAA == "L")
                    {
                        // immonium ion of [H2C=NH-C(CH3)=C(CH3)OH]+ - H2O 86
                        double[] immoniumIonMasses = { 86 };
                        _tempArrFragmentIonInfo = GetFragmentImmoniumIonsForSeqAAByFormula(seqAA, precursorIon, adductMonoMass);

                    }
                    else if (seqAA == "K")
                    {
                        // immonium ion of [H2NCH2CH=NH CH2CH2CH2CH2]+ - NH3 84
                        // NH3C=NHCH2CH2CH2CH2]+ - N3H7 101
                        // immonium ion of [H2NCH2CH=NH CH2CH2CH2CH2]+ 101 ; [NH2=C=NHCH2CH2CH2CH2CH2OH]+ 129;
                        double[] immoniumIonMasses = { 84, 101, 129 };
                        _tempArrFragmentIonInfo = GetFragmentImmoniumIonsForSeqAAByFormula(seqAA, precursorIon, adductMonoMass);

                    }
                    else if (seqAA == "Q")
                    {
                        // immonium ion of [H2NCH2CH=NH CH2CH2CO]+ - NH3 84
                        // NH3C=NHCH2CH2CH2CO]+ - N3H7 101
                        // immonium ion of [H2NCH2CH=NH CH2CH2CO]+ 101 ; [NH2=C=NHCH2CH2CH2COH]+ 129;
                        double[] immoniumIonMasses = { 84, 101, 129 };
                        _tempArrFragmentIonInfo = GetFragmentImmoniumIonsForSeqAAByFormula(seqAA, precursorIon, adductMonoMass);

                    }
                    else if (seqAA == "R")
                    {
                        // immonium ion of [129, 87, 42, 60, 70, 73, 100]+
                        double[] immoniumIonMasses = { 129, 87, 42, 60, 70, 73, 100 };
                        _tempArrFragmentIonInfo = GetFragmentImmoniumIonsForSeqAAByFormula(seqAA, precursorIon, adductMonoMass);

                    }
                    else if (seqAA == "M")
                    {
                        // immonium ion of [H2NCH2CH=NHCH2CH2CH2SH]+ - NH3 & [CH3SCH2 CH=NH CH2CH2OH - H2O]+ 104;
                        // [CH3SCHCH-NHCHCH2CH2HSH]+ & [CH3SCHCH-NHCHCH2CH2HSH - H2O]+ - H2O 104
                        double[] immoniumIonMasses = { 104 };
                        _tempArrFragmentIonInfo = GetFragmentImmoniumIonsForSeqAAByFormula(seqAA, precursorIon, adductMonoMass);

                    }
                    else if (seqAA == "N")
                    {
                        // immonium ions of [H2C=CH-NH-CO-NH2 - H]+ 87
                        double[] immoniumIonMasses = { 87 };
                        _tempArrFragmentIonInfo = GetFragmentImmoniumIonsForSeqAAByFormula(seqAA, precursorIon, adductMonoMass);

                    }
                    else if (seqAA == "P")
                    {
                        // immonium ions of [94 - H2O - H & 94 - H]+ 70 & 126
                        double[] immoniumIonMasses = { 70, 126 };
                        _tempArrFragmentIonInfo = GetFragmentImmoniumIonsForSeqAAByFormula(seqAA, precursorIon, adductMonoMass);

                    }
                    else if (seqAA == "S")
                    {
                        // immonium ions of [H2C=CH-OH - H]+ 60
                        double[] immoniumIonMasses = { 60 };
                        _tempArrFragmentIonInfo = GetFragmentImmoniumIonsForSeqAAByFormula(seqAA, precursorIon, adductMonoMass);

                    }
                    else if (seqAA == "T")
                    {
                        // immonium ions of [CH3CH=NH-C(+) H-OH - H]+ 74
                        double[] immoniumIonMasses = { 74 };
                        _tempArrFragmentIonInfo = GetFragmentImmoniumIonsForSeqAAByFormula(seqAA, precursorIon, adductMonoMass);

                    }
                    else if (seqAA == "V")
                    {
                        // immonium ions of [CH3CH=NH-C(+) H-OH ]+ 72
                        double[] immoniumIonMasses = { 72 };
                        _tempArrFragmentIonInfo = GetFragmentImmoniumIonsForSeqAAByFormula(seqAA, precursorIon, adductMonoMass);

                    }
                    else if (seqAA == "W")
                    {
                        // immonium ions of [C2H3-indole - 2H]+ 130 & [C9H7CH-NH2 - H]+ 159
                        double[] immoniumIonMasses = { 130, 159 };
                        _tempArrFragmentIonInfo = GetFragmentImmoniumIonsForSeqAAByFormula(seqAA, precursorIon, adductMonoMass);

                    }
                    else if (seqAA == "Y")
                    {
                        // immonium ions of [CH2-p-phenyl OH - H]+ 136
                        double[] immoniumIonMasses = { 136 };
                        _tempArrFragmentIonInfo = GetFragmentImmoniumIonsForSeqAAByFormula(seqAA, precursorIon, adductMonoMass);

                    }
                    else
                    {
                        continue;
                    }
                    // remove duplicated false values

                    foreach (FragmentIonInformation fIonInfo in _tempArrFragmentIonInfo)
                    {
                        // Merges this letter's ions into the per-call list, skipping entries that
                        // Contains already finds.
                        if (!tempArrFragmentIonInfo.Contains(fIonInfo))
                        {
                            tempArrFragmentIonInfo.Add(fIonInfo);
                        }
                    }
                }

                // The merged immonium ions are appended after the b, y and other entries already
                // in arrFragmentIonInfo, again skipping entries already present.
                foreach (FragmentIonInformation fIonInfo in tempArrFragmentIonInfo)
                {
                    if (!arrFragmentIonInfo.Contains(fIonInfo))
                    {
                        arrFragmentIonInfo.Add(fIonInfo);
                    }
                }
            }
            catch
            {
                throw;
            }
            finally // executed nomatter exception is threw or not
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }
        #endregion synthetic Match
    }
}

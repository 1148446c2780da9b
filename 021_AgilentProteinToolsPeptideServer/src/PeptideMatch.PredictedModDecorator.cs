/*
 * Expands peptide matches and digest pieces into distinct placements of predicted modifications.
 * LocatePredictModsByMSMSMatchForSynPep takes synthetic matches that carry MS/MS spectra, asks a
 * ModificationAssigner for possible sites of their predicted mods, and replaces each such match in
 * the caller's list with one deep copy per distinct site assignment. PredictedModDecorator is
 * built once from a list of predicted mod names, then Decorate is called per digest piece: it maps
 * every free site to the mods allowed there (optionally peeling off N-terminal pyroGlu first),
 * collects distinct ModSets, and emits one cloned, mass-adjusted piece per set. Cleanup should
 * follow the last Decorate call.
 */
#define TRACE

using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Agilent.MassSpectrometry.DataAnalysis;
using Agilent.ProteinTools.DataDictionary_Sequence;


namespace Agilent.ProteinTools.PeptideServer
{
    /// <summary>
    /// MatchManager
    /// </summary>
    public partial class PeptideMatch : IMatchMgr
    {
        /// <summary>
        /// Shared by every Trace call in this class; the level that each ts.TraceInfo,
        /// TraceVerbose, TraceError or TraceWarning test passes is set by the switch named
        /// "PeptideServer".
        /// </summary>
        protected static TraceSwitch ts = new TraceSwitch("PeptideServer", "");

        /// <summary>
        /// Works in place on the caller's collection: a match is only replaced when at least one
        /// derived copy was produced, so matches without spectra, with links or without predicted
        /// mods stay as they are.
        /// </summary>
        private void LocatePredictModsByMSMSMatchForSynPep(ref SyntheticMatchInformationCollection arrArtifactMatchList, MatchParameters matchParams)
        {
            Trace.WriteLineIf(ts.TraceInfo, Tm.Start);

            try
            {
                // Both arguments are required; a null throws before any work, and the finally
                // block still writes the finish trace.
                if (arrArtifactMatchList == null || matchParams == null)
                {
                    Trace.WriteLineIf(ts.TraceVerbose, "Error - LocatePredictModsByMSMSMatchForSynPep input argument is null");
                    throw new ArgumentNullException(@"Error - LocatePredictModsByMSMSMatchForSynPep input argument is null");
                }

                int matchCount = arrArtifactMatchList.Count;

                // Removals and additions are gathered here and applied after the loop, so
                // arrArtifactMatchList is not changed while the foreach below walks it.
                SyntheticMatchInformationCollection artifactListTobeDeleted =
                    new SyntheticMatchInformationCollection();
                SyntheticMatchInformationCollection artifactListToBeAdded =
                        new SyntheticMatchInformationCollection();

                IChemDataDictionary dataDictionary = _dataDictionary;
                foreach (SyntheticMatchInformation syntheticMatchInfo in arrArtifactMatchList)
                {
                    // Only matches with MS/MS spectra are expanded; the others are left untouched.
                    if (syntheticMatchInfo.cpdMSMSSpectra != null)
                    {
                        int subSequenceCount = syntheticMatchInfo.SyntheticLocations.Count;

                        // links are not considered for match w/predicted mods
                        if (syntheticMatchInfo.Links.Count > 0)
                        {
                            Trace.WriteLineIf(ts.TraceError, "Error - LocatePredictModsByMSMSMatchForSynPep not support links for MSMS sequence matching.");
                        }
                        else
                        {
                            bool hasPreviousResidue = false;
                            bool hasNextResidue = false;
                            // Precondition: at least one synthetic location; only the first
                            // location's subsequence is handed to the assigner.
                            string subSequence = syntheticMatchInfo.SyntheticLocations[0].SubSequence;
                            // Count before this match, so the check after the expansion can tell
                            // whether this match produced any derived copies.
                            int addedCountBefore = artifactListToBeAdded.Count;

                            SequenceModificationCollection artifactModificationList = syntheticMatchInfo.PredictedModificationCollection;
                            int artifactModCount = artifactModificationList.Count;
                            if (artifactModCount > 0)
                            {
                                // One entry per predicted mod, in the same order as
                                // PredictedModificationCollection; entry i of every assignment
                                // returned later is read as the site of predicted mod i.
                                MSMSPredictedModification[] assignmentsList =
                                    new MSMSPredictedModification[artifactModCount];
                                for (int i = 0; i < artifactModCount; i++)
                                {
                                    SequenceModification artifactmodification = artifactModificationList[i];
                                    IModification modification = dataDictionary.GetModification(artifactmodification.ModificationName);
                                    // Each character of the mod's specificity string becomes one
                                    // allowed site symbol for the assigner.
                                    char[] specificSites = modification.ModificationSpecificity.ToCharArray();
                                    assignmentsList[i] = new MSMSPredictedModification(artifactmodification.ModificationName, specificSites);
                                }

                                // Sites already taken by fixed modifications, passed to the
                                // assigner together with the terminal flags.
                                List<short> chainlocations = new List<short>();
                                foreach (SequenceModification modification in syntheticMatchInfo.Modifications)
                                {
                                    string modlocation = modification.ModificationPosition;
                                    modlocation.Substring(0, 1);
                                    // Drops the leading chain letter, so "A12" becomes "12" and
                                    // "A^" becomes "^".
                                    modlocation = modlocation.Substring(1); //Afraid of other chain peptide added in the future. Trim one chain!

                                    if (modlocation != "$" && modlocation != "^")
                                    {
                                        // Convert.ToInt32 throws FormatException on a non-numeric
                                        // remainder, which aborts the whole call.
                                        int pos = Convert.ToInt32(modlocation);
                                        chainlocations.Add((short)pos);
                                    }
                                    else
                                    {
                                        // A fixed mod on "^" or "$" marks that terminus as
                                        // occupied instead of adding a numeric position.
                                        if (modlocation == "^") hasPreviousResidue = true;
                                        if (modlocation == "$") hasNextResidue = true;

                                    }
                                }

                                // Assigment list: it is a list of predicted modifications possibilities
                                ModificationAssigner phosphorylationAssigner = new ModificationAssigner(assignmentsList);
                                
                                IList<IList<short>> assignments = phosphorylationAssigner.GetAssignments(
                                    subSequence.ToCharArray(), chainlocations, hasPreviousResidue, hasNextResidue);
                                
                                
                                // Despite the names, keptList gathers indexes of later duplicates
                                // and deletedAssginments ends up with the first occurrence of each
                                // distinct assignment; for assignments [A, B, A] keptList is [2]
                                // and deletedAssginments is [A, B].
                                List<IList<short>> deletedAssginments = new List<IList<short>>();
                                List<int> keptList = new List<int>();
                                int assignmentCount = assignments.Count;
                                for (int i = 0; i < assignmentCount; i++)
                                {
                                    IList<short> currAssignment = assignments[i];
                                    // Compares each assignment only with those after it, so for
                                    // every duplicate pair the later index is the one recorded; an
                                    // index can be recorded more than once, which is harmless for
                                    // the membership test below.
                                    for (int j = i + 1; j < assignmentCount; j++)
                                    {
                                        bool isSame = false;
                                        isSame = TwoListsAreSame(currAssignment, assignments[j]);

                                        if (isSame)
                                        {
                                            keptList.Add(j);
                                        }
                                    }
                                }
                                for (int i = 0; i < assignmentCount; i++)
                                {
                                    bool isSame = false;
                                    for (int j = 0; j < keptList.Count; j++)
                                    {
                                        if (i == keptList[j])
                                        {
                                            isSame = true;
                                            break;
                                        }

                                    }
                                    // An index is added only if no earlier assignment equals it.
                                    if (!isSame){   deletedAssginments.Add(assignments[i]);}
                                }
                                
                                int numofAssignments = deletedAssginments.Count;

                                for (int j = 0; j < deletedAssginments.Count; j++) // Go thought each possibilities.
                                {
                                    IList<short> currAssignment = deletedAssginments[j];
                                    // Builds a deep copy of the match: locations, fixed mods,
                                    // links and MS/MS details are rebuilt field by field so that
                                    // changes to the copy do not reach the original.
                                    SyntheticMatchInformation derivedSynMatchInfo = new SyntheticMatchInformation();
                                    foreach (SyntheticSeqLocation seqLocation in syntheticMatchInfo.SyntheticLocations)
                                    {
                                        SyntheticSeqLocation derivedLocations = new SyntheticSeqLocation();
                                        derivedLocations.ChainName = seqLocation.ChainName;
                                        derivedLocations.SubSequence = seqLocation.SubSequence;
                                        derivedSynMatchInfo.SyntheticLocations.Add(derivedLocations);
                                    }
                                    foreach (SequenceModification mod in syntheticMatchInfo.Modifications)
                                    {
                                        SequenceModification derivedMod = new SequenceModification();
                                        derivedMod.ModificationName = mod.ModificationName;
                                        derivedMod.ModificationPosition = mod.ModificationPosition;
                                        derivedMod.IsVariableModification = mod.IsVariableModification;
                                        derivedSynMatchInfo.Modifications.Add(derivedMod);
                                    }
                                    foreach (SequenceLinks links in syntheticMatchInfo.Links)
                                    {
                                        SequenceLinks derivedLink = new SequenceLinks();
                                        derivedLink.LinkName = links.LinkName;
                                        derivedLink.LinkStartPosition = links.LinkStartPosition;
                                        derivedLink.LinkEndPosition = links.LinkEndPosition;
                                        derivedSynMatchInfo.Links.Add(derivedLink);
                                    }

                                    foreach (var bioMatchMsMsDetailse in syntheticMatchInfo.BioMatchMsMsDetails)
                                    {
                                        var mr = new BioMatchMsMsDetails();
                                        mr.BioMSMSScore = bioMatchMsMsDetailse.BioMSMSScore;
                                        mr.MatchedIonScore = bioMatchMsMsDetailse.MatchedIonScore;
                                        mr.SPI = bioMatchMsMsDetailse.SPI;
                                        mr.BIonCount = bioMatchMsMsDetailse.BIonCount;
                                        mr.CollisionEnergy = bioMatchMsMsDetailse.CollisionEnergy;
                                        mr.FragmentorVoltage = bioMatchMsMsDetailse.FragmentorVoltage;
                                        mr.PrecursorMZ = bioMatchMsMsDetailse.PrecursorMZ;
                                        mr.PrecursorTargetedMZ = bioMatchMsMsDetailse.PrecursorTargetedMZ;
                                        mr.PrecursorZ = bioMatchMsMsDetailse.PrecursorZ;
                                        mr.YIonCount = bioMatchMsMsDetailse.YIonCount;
                                        foreach (var bioMatchProductIon in bioMatchMsMsDetailse.Fragments)
                                        {
                                            // Starts from _emptyBioMatchProductIon and then sets
                                            // every field the copy needs from the source fragment.
                                            var frag = new BioMatchProductIon(_emptyBioMatchProductIon)
                                                {
                                                    AAonCTerm = bioMatchProductIon.AAonCTerm,
                                                    AAonNTerm = bioMatchProductIon.AAonNTerm,
                                                    ProductIonMeasuredAbundance = bioMatchProductIon.ProductIonMeasuredAbundance,
                                                    ProductIonMeasuredMZ = bioMatchProductIon.ProductIonMeasuredMZ,
                                                    ProductIonMZ = bioMatchProductIon.ProductIonMZ,
                                                    ProductIonName = bioMatchProductIon.ProductIonName,
                                                    ProductIonSequence = bioMatchProductIon.ProductIonSequence,
                                                    ProductIonZ = bioMatchProductIon.ProductIonZ,
                                                };
                                            mr.Fragments.Add(frag);
                                        }
                                        derivedSynMatchInfo.BioMatchMsMsDetails.Add(mr);
                                    }

                                    derivedSynMatchInfo.AreaAbundance = syntheticMatchInfo.AreaAbundance;
                                    // The spectra are assigned directly rather than rebuilt like
                                    // the collections above.
                                    derivedSynMatchInfo.cpdMSMSSpectra = syntheticMatchInfo.cpdMSMSSpectra;
                                    derivedSynMatchInfo.Description = syntheticMatchInfo.Description;
                                    derivedSynMatchInfo.DeltaPPM = syntheticMatchInfo.DeltaPPM;
                                    derivedSynMatchInfo.MeasuredMass = syntheticMatchInfo.MeasuredMass;
                                    derivedSynMatchInfo.RetentionTime = syntheticMatchInfo.RetentionTime;
                                    derivedSynMatchInfo.RetentionTimePeakWidth = syntheticMatchInfo.RetentionTimePeakWidth;
                                    derivedSynMatchInfo.TheoreticalMass = syntheticMatchInfo.TheoreticalMass;
                                    // Starts from the original string; the site of each predicted
                                    // mod is appended to it below.
                                    derivedSynMatchInfo.PredictedModification = syntheticMatchInfo.PredictedModification;
                                    // Predicted mods are copied by name and variability only;
                                    // their positions are filled from the current assignment in
                                    // the loop below.
                                    derivedSynMatchInfo.PredictedModificationCollection = new SequenceModificationCollection();
                                    foreach (SequenceModification mod in syntheticMatchInfo.PredictedModificationCollection)
                                    {
                                        SequenceModification derivedMod = new SequenceModification();
                                        derivedMod.ModificationName = mod.ModificationName;
                                        derivedMod.IsVariableModification = mod.IsVariableModification;
                                        derivedSynMatchInfo.PredictedModificationCollection.Add(derivedMod);
                                    }
                                    // Maps each assignment value to a position string on the first
                                    // location's chain, using its first letter.
                                    for (int i = 0; i < artifactModCount; i++)
                                    {
                                        derivedSynMatchInfo.PredictedModificationCollection[i].ModificationName =
                                            syntheticMatchInfo.PredictedModificationCollection[i].ModificationName;
                                        char locationChainName = derivedSynMatchInfo.SyntheticLocations[0].ChainName.Substring(0, 1)[0];
                                        string curPostition = "";
                                        // -1 means the N-terminus and -2 the C-terminus; for chain
                                        // "A...", -1 gives "A^" and -2 gives "A$".
                                        if (currAssignment[i] == -1)
                                        {
                                            curPostition = locationChainName + "^";
                                        }
                                        else if (currAssignment[i] == -2)
                                        {
                                            curPostition = locationChainName + "$";
                                        }
                                        else
                                        {
                                            // Other values are 0-based residue indexes, written
                                            // 1-based: a value of 3 on chain "A..." gives "A4".
                                            int j1 = currAssignment[i] + 1;
                                            curPostition = locationChainName + j1.ToString();
                                        }
                                        derivedSynMatchInfo.PredictedModificationCollection[i].ModificationPosition = curPostition;
                                        // Positions are appended without a separator, so two mods
                                        // at "A4" and "A^" add "A4A^".
                                        derivedSynMatchInfo.PredictedModification += curPostition;
                                    }
                                    artifactListToBeAdded.Add(derivedSynMatchInfo);
                                }
                            }
                            // The original is dropped only when it was replaced by at least one
                            // derived copy.
                            if (artifactListToBeAdded.Count > addedCountBefore)
                            {
                                artifactListTobeDeleted.Add(syntheticMatchInfo);
                            }
                        }
                    }
                }

                // Remove syntheticMatchInfo Deleted, add all info into ArtifactList
                foreach (SyntheticMatchInformation info in artifactListTobeDeleted)
                {
                    // Removes before adding, and adds only those not already present.
                    if (arrArtifactMatchList.Contains(info))
                        arrArtifactMatchList.Remove(info);
                }
                foreach (SyntheticMatchInformation info in artifactListToBeAdded)
                {
                    if (!arrArtifactMatchList.Contains(info))
                        arrArtifactMatchList.Add(info);
                }
            }
            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                // Runs on success and on error, so each start trace has a matching finish trace.
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        #region MaxEnt Deconvolution and Large MFE algorithm names
        /// <summary>
        /// Both the current and the old name of the deconvolution algorithm are kept as public
        /// constants.
        /// </summary>
        public static string MAXENT_DECONVOLUTION = "Maximum Entropy Deconvolution";
        public static string MAXENT_DECONVOLUTION_OLDNAME = "MaxEnt Deconvolution";

        public static string LARGE_MFE = "Large Molecular Feature Extractor";
        #endregion

        #region predicted modifications

        /// <summary>
        /// A predicted mod with exactly this name is handled as N-terminal pyroGlu on a Q residue
        /// rather than through the site-type table.
        /// </summary>
        private static string MODIFICATION_PYROGLU_STRING = "pyroGlu";

        /// <summary>
        /// Carries a predicted mod's looked-up definition and masses; instances are compared by
        /// reference in AreEqual, so one instance per name is created in the constructor and shared
        /// across all sites.
        /// </summary>
        private class ModificationInfo
        {
            public ModificationInfo()
            {
                Hash = 0;
            }

            public string Name
            {
                get { return _name; }
                set
                {
                    _name = value;
                    Hash = 0;
                    // Hash is rebuilt on each Name set as the sum of the name's character codes,
                    // so "ab" gives 97 + 98 = 195.
                    foreach (char c in Name) { Hash += c; } // to guarantee uniqueness later
                }
            }
            private string _name;

            public ArrayList AminoAcids { get; set; }

            public double DeltaMass { get; set; }

            public double DeltaAvgMass { get; set; }

            public IModification Mod { get; set; }

            public int Hash { get; private set; }
        }

        private partial class PredictedModDecorator
        {
            /// <summary>
            /// Cap on distinct mod sets per digest piece; once the count passes it, enumeration for
            /// that piece stops.
            /// </summary>
            private const int MaxNumPredictedModSets = 1000;

            /// <summary>
            /// Names with no definition in the data dictionary are skipped; pyroGlu is held apart,
            /// and each other mod is registered under every residue symbol the ModAATable pairs it
            /// with.
            /// </summary>
            public PredictedModDecorator(IEnumerable<string> arrPredictedMods)
            {
                // convert predicted mods from object type into text format
                _allowedPredictedModsForEachSiteType = new SiteTypeToModificationsDictionary();
                // Each row pairs a mod name with a residue symbol; only the first character of
                // AASymbolSingleLetter is used as the site type key.
                DataTable modAaltbl = _dataDictionary.GetDataDictionary().Tables["ModAATable"];
                foreach (string mod in arrPredictedMods)
                {
                    var modInfo = new ModificationInfo();
                    modInfo.Name = mod;
                    modInfo.Mod = _dataDictionary.GetModification(mod);
                    if (modInfo.Mod == null)
                        continue;
                    modInfo.DeltaMass = modInfo.Mod.ModificationDeltaMass;
                    modInfo.DeltaAvgMass = modInfo.Mod.ModificationDeltaAvgMass;
                    // PyroGlu is never added to the per-residue table; the private Decorate places
                    // it itself.
                    if (mod == MODIFICATION_PYROGLU_STRING)
                    {
                        _pyroGluAsPredictedMod = modInfo;
                    }
                    else
                    {
                        foreach (DataRow modAaRow in modAaltbl.Rows)
                        {
                            if ((string)modAaRow["ModName"] == mod) // only interested in mods that are allowed
                            {
                                string aa = (string)modAaRow["AASymbolSingleLetter"];
                                _allowedPredictedModsForEachSiteType.AddMod(aa[0], modInfo);
                            }
                        }
                    }
                }

                // When _textWriter is set, writes the CSV header whose seven columns match the row
                // each public Decorate call writes.
                if (_textWriter != null)
                {
                    _textWriter.Write("DigestName" + ',');
                    _textWriter.Write("Chain1_SubSequence" + ',');
                    _textWriter.Write("NumEnumerated" + ',');
                    _textWriter.Write("NumPermutations" + ',');
                    _textWriter.Write("NumPermutationsDetails" + ',');
                    _textWriter.Write("PredictedModSetsSize" + ',');
                    _textWriter.Write("PredictedModification" + ',');

                    _textWriter.WriteLine();
                }

                // Enumerations are printed to _textWriter2 only during the first Decorate call;
                // the public Decorate clears this flag after it.
                _first = true;

                _allowedPredictedModsForEachSite = new SiteToModificationsDictionary();
                // Used as a set: the comparer makes equal mod sets one key, and the bool value is
                // always true.
                _predictedModSets = new Dictionary<ModSet, bool>(new ModSetEqualityComparer()); // to guarantee each def can only ENUMERATE one val
                _modSet = new ModSet();
                _modEnumerator = new ModEnumerator();
                _tooManyPredictedModSets = new List<DigestInformation>();
            }

            /// <summary>
            /// Fills arrSampleArtifacts with one clone of digestPiece per distinct predicted mod
            /// set found; a null reference is replaced by a new collection and an existing one is
            /// cleared first.
            /// </summary>
            public void Decorate(DigestInformation digestPiece,
                                ref DigestInformationCollection arrSampleArtifacts)
            {
                // Sets are collected per digest piece, so the previous piece's results must not
                // carry over.
                _predictedModSets.Clear();

                // Do the predicted mod decoration
                Decorate(digestPiece, new List<ModificationInfo>());

                // take the predicted mod sets found in Decorate(), and map them to the req structures

                if (arrSampleArtifacts == null)
                    arrSampleArtifacts = new DigestInformationCollection();
                else arrSampleArtifacts.Clear();

                // If the cap was hit, the sets gathered before stopping are still emitted here.
                foreach (ModSet mods in _predictedModSets.Keys)
                {
                    // Each decorated piece is a clone, so the input digestPiece keeps its masses
                    // and mods.
                    DigestInformation decoratedDigestPiece = (DigestInformation)digestPiece.Clone();
                    decoratedDigestPiece.PredictedModification = mods.GetString();
                    // Adds the set's combined mono and average delta masses to the clone's target
                    // masses.
                    decoratedDigestPiece.TargetMass += mods.GetDeltaMass();
                    decoratedDigestPiece.TargetAvgMass += mods.GetDeltaAvgMass();
                    // Each entry pairs a mod with its count in the set; a mod counted twice is
                    // added twice to PredictedModificationCollection.
                    foreach (var chosenMod in mods)
                    {
                        ModificationInfo predmod = chosenMod.Key;
                        int cnt = chosenMod.Value;
                        for (int i = 0; i < cnt; i++)
                        {
                            decoratedDigestPiece.PredictedModificationCollection.Add((Modification)predmod.Mod);
                        }
                    }
                    arrSampleArtifacts.Add(decoratedDigestPiece);
                }

                _first = false;

                // Writes one statistics row per piece and keeps running totals for Cleanup; the
                // PredictedModification column is left empty.
                if (_textWriter != null)
                {
                    _textWriter.Write(digestPiece.DigestLocationName + ',');
                    _textWriter.Write(digestPiece.Locations[0].SubSequence + ',');
                    _textWriter.Write((_modEnumerator.NumEnumerated).ToString() + ',');
                    _textWriter.Write((_modEnumerator.GetNumPermutations()).ToString() + ',');
                    _textWriter.Write((_modEnumerator.GetNumPermutationsDetails()) + ',');
                    _textWriter.Write((_predictedModSets.Keys.Count).ToString() + ',');
                    _textWriter.Write(',');
                    _textWriter.WriteLine();

                    _totalNumberPermutations += _modEnumerator.GetNumPermutations();
                    _totalEnumerated += _modEnumerator.NumEnumerated;
                }
            }

            /// <summary>
            /// Recursive worker: pyroGlus holds one entry per location already decided, null for
            /// "no pyroGlu" and the shared pyroGlu info for "pyroGlu here", and every call ends by
            /// enumerating mods for its own choice of pyroGlu locations.
            /// </summary>
            private void Decorate(DigestInformation digestPiece, List<ModificationInfo> pyroGlus)
            {
                // By peeling off a set of preceding pyroglutamines first,
                // we simplify the reasoning about the candidate predicted mods at each site from
                // (a) 2-variable case: 
                //      some number of consequtive pyroglutamines, and
                //      non-pyroglutamines
                // to (b) a (simpler) 1-variable case: 
                //      a single set of pyroglutamines
                // resulting in a set of predictedMod/pyroMod combinations for each site that is
                // the union of all such site/predictedMod combinations for the non-pyroglutamine 
                // and pyroglutamine cases for (a) -- i.e. zero or more pyroglutamines as unit -- 
                // since they are mutually exclusive as combinations in a real digest.
                if (_pyroGluAsPredictedMod != null)
                {
                    // Branches over every eligible location: for two Q-starting locations the
                    // calls enumerate the choices [P, P], [P, null], [null, P] and [null, null].
                    for (int i = pyroGlus.Count; i < digestPiece.Locations.Count; i++)
                    {
                        DigestSeqLocation loc = digestPiece.Locations[i];
                        string chain = GetChainID(loc.ChainName);
                        string siteNTerm = chain + '^';
                        // The first residue's site is the chain letter plus SeqStartPosition, e.g.
                        // "A10" for chain "A..." starting at 10.
                        string siteFirstAminoAcid = chain + (loc.SeqStartPosition);
                        // PyroGlu is only offered on a location whose subsequence starts with Q
                        // and whose N-terminus and first residue carry no fixed mod or link end.
                        if (loc.SubSequence.Length > 0 && (loc.SubSequence[0] == 'Q'))
                        {
                            bool siteHasOtherMod =
                                digestPiece.Modifications.Cast<SequenceModification>().Any(
                                    existingMod => existingMod.ModificationPosition == siteNTerm || existingMod.ModificationPosition == siteFirstAminoAcid) ||
                                digestPiece.Links.Cast<SequenceLinks>().Any(existingLink => 
                                    existingLink.LinkStartPosition == siteNTerm || existingLink.LinkStartPosition == siteFirstAminoAcid ||
                                    existingLink.LinkEndPosition == siteNTerm || existingLink.LinkEndPosition == siteFirstAminoAcid);

                            if (!siteHasOtherMod)
                            {
                                // Recurses with a copy so that the entries the callee appends
                                // never reach this call's list.
                                Decorate(digestPiece, new List<ModificationInfo>(pyroGlus) { _pyroGluAsPredictedMod });
                            }
                        }
                        // This location is then explored without pyroGlu; the list is not
                        // restored, so the loop advances one location per iteration.
                        pyroGlus.Add(null);
                    }
                }

                // Site keys are rebuilt for each pyroGlu choice, since a pyroGlu location loses
                // its N-terminal and first-residue sites.
                _allowedPredictedModsForEachSite.Clear();
                for (int i = 0; i < digestPiece.Locations.Count; i++)
                {
                    DigestSeqLocation loc = digestPiece.Locations[i];
                    // Suffix for terminal site keys: empty for location 0 and the location index
                    // otherwise, so location 1 on chain "B..." gives "B^1" and "B$1".
                    string jjj = i > 0 ? i.ToString() : "";
                    string chain = GetChainID(loc.ChainName);
                    // add the NTerm and CTerm sites
                    if (i > pyroGlus.Count - 1 || pyroGlus[i] == null)
                    {
                        // Keys residues by chain and absolute position; chain "A...", start 10,
                        // "QSK" gives "A10", "A11", "A12", then "A^" and "A$".
                        for (int j = 0; j < loc.SubSequence.Length; j++)
                        {
                            _allowedPredictedModsForEachSite.Add(chain + (loc.SeqStartPosition + j), _allowedPredictedModsForEachSiteType.GetModList(loc.SubSequence[j]));
                        }
                        _allowedPredictedModsForEachSite.Add(chain + '^' + jjj, _allowedPredictedModsForEachSiteType.GetModList('^'));
                        _allowedPredictedModsForEachSite.Add(chain + '$' + jjj, _allowedPredictedModsForEachSiteType.GetModList('$'));
                    }
                    else
                    {
                        // Starts at j = 1 and skips the N-terminal site because pyroGlu already
                        // occupies the first residue and N-terminus.
                        for (int j = 1; j < loc.SubSequence.Length; j++)
                        {
                            _allowedPredictedModsForEachSite.Add(chain + (loc.SeqStartPosition + j), _allowedPredictedModsForEachSiteType.GetModList(loc.SubSequence[j]));
                        }
                        _allowedPredictedModsForEachSite.Add(chain + '$' + jjj, _allowedPredictedModsForEachSiteType.GetModList('$'));
                    }
                }

                // Sites holding a fixed mod or either end of a link are set to null so that no
                // predicted mod can be placed there.
                foreach (SequenceModification mod in digestPiece.Modifications)
                {
                    _allowedPredictedModsForEachSite.SetNull(mod.ModificationPosition);
                }
                foreach (SequenceLinks links in digestPiece.Links)
                {
                    _allowedPredictedModsForEachSite.SetNull(links.LinkStartPosition);
                    _allowedPredictedModsForEachSite.SetNull(links.LinkEndPosition);
                }

                // Hands the enumerator one list of allowed mods per site, in the order the site
                // dictionary returns them.
                _modEnumerator.AllowedPredictedModsList = _allowedPredictedModsForEachSite.Values.ToList();
                _modEnumerator.NextEquivalentSite.Clear();
                // Every site starts with -1, meaning no later site has the same allowed-mod list.
                _modEnumerator.NextEquivalentSite.AddRange(_modEnumerator.AllowedPredictedModsList.Select(t => -1));
                // Links each site to the next later site with an equal list; for lists [L1, L2,
                // L1, L1] the result is [2, -1, 3, -1], and null sites stay -1.
                for (int i = 0; i < _modEnumerator.NextEquivalentSite.Count; i++)
                {
                    if (_modEnumerator.AllowedPredictedModsList[i] != null)
                    {
                        for (int j = i + 1; j < _modEnumerator.NextEquivalentSite.Count; j++)
                        {
                            if (AreEqual(_modEnumerator.AllowedPredictedModsList[i], _modEnumerator.AllowedPredictedModsList[j]))
                            {
                                _modEnumerator.NextEquivalentSite[i] = j;
                                break;
                            }
                        }
                    }
                }

                // construct and add predicted mod set if possible
                int numPyroGlus = pyroGlus.Count(x => !(x == null));
                // The pyroGlu-only set is added before enumeration so that this choice is recorded
                // even if no other mod is placed.
                if (numPyroGlus > 0)
                {
                    _modSet.Clear();

                    for (int i = 0; i < numPyroGlus; i++)
                    {
                        _modSet.AddMod(_pyroGluAsPredictedMod);
                    }
                    if (!_predictedModSets.ContainsKey(_modSet))
                    {
                        // Stores a clone because _modSet is cleared and reused for every
                        // candidate.
                        _predictedModSets.Add(_modSet.Clone(), true);
                    }
                }

                // Each step's CurrentEnumeration holds one value per site: 0 for no mod, k > 0 for
                // the k-th mod in that site's list.
                _modEnumerator.Init();
                while (_modEnumerator.AdvanceToNext())
                {
                    if (_first && (_textWriter2 != null))
                        _modEnumerator.PrintCurrentEnumeration(_textWriter2);

                    _modSet.Clear();

                    for (int i = 0; i < numPyroGlus; i++)
                    {
                        _modSet.AddMod(_pyroGluAsPredictedMod);
                    }

                    for (int i = 0; i < _modEnumerator.CurrentEnumeration.Count; i++)
                    {
                        int eval = _modEnumerator.CurrentEnumeration[i];
                        if (eval > 0)
                        {
                            // eval 2 picks the second mod in the site's allowed list.
                            _modSet.AddMod(_modEnumerator.AllowedPredictedModsList[i][eval - 1]);
                        }
                    }

                    if (!_predictedModSets.ContainsKey(_modSet))
                    {
                        _predictedModSets.Add(_modSet.Clone(), true);
                    }

                    // Hitting the cap stops only this call; sets already collected are kept, and
                    // the calling levels of the recursion continue with their own choices.
                    if (_predictedModSets.Count > MaxNumPredictedModSets)
                    {
                        // abandon decoration for & add digestPiece to the tooManyPredictedModSets from this seq loc ...
                        _tooManyPredictedModSets.Add(digestPiece);
                        return;
                    }
                }
            }

            /// <summary>
            /// Writes the run totals, closes both optional writers, then logs every abandoned
            /// digest piece as a warning.
            /// </summary>
            public void Cleanup()
            {
                if (_textWriter != null)
                {
                    _textWriter.WriteLine("Total number of permutations = " + _totalNumberPermutations.ToString());
                    _textWriter.WriteLine("Total enumerated = " + _totalEnumerated.ToString());
                    _textWriter.Close();
                }

                if (_textWriter2 != null)
                {
                    _textWriter2.Close();
                }

                if (_tooManyPredictedModSets.Count > 0)
                {
                    TextWriter tw = new StringWriter();
                    tw.WriteLine("Too many combinations of modifications to enumerate:");
                    foreach (DigestInformation digestPiece in _tooManyPredictedModSets)
                    {
                        tw.Write(digestPiece.DigestLocationName + ": ");
                        for (int i = 0; i < digestPiece.Locations.Count; i++)
                        {
                            DigestSeqLocation loc = digestPiece.Locations[i];
                            if (i > 0) tw.Write(";");
                            // Each location is written as subsequence and range, e.g.
                            // "QSK(10-12)", with ";" between locations.
                            tw.Write(loc.SubSequence + "(" + loc.SeqStartPosition + "-" + loc.SeqEndPosition + ")");
                        }
                        tw.WriteLine();
                    }
                    Trace.WriteLineIf(ts.TraceWarning, tw.ToString());
                }
            }

            /// <summary>
            /// True only when both lists are non-null, of the same length and hold the same
            /// ModificationInfo instances in the same order; a null site list never matches, even
            /// another null.
            /// </summary>
            private static bool AreEqual(List<ModificationInfo> list1, List<ModificationInfo> list2)
            {
                if (list1 == null || list2 == null)
                {
                    return false;
                }
                if (list1.Count != list2.Count)
                {
                    return false;
                }
                for (int i = 0; i < list1.Count; i++)
                {
                    // Reference comparison: two ModificationInfo objects with the same name but
                    // created separately count as different.
                    if (list1[i] != list2[i])
                    {
                        return false;
                    }
                }
                return true;
            }

            /// <summary>
            /// Uses the first character of the chain name as its ID; an empty name makes Substring
            /// throw ArgumentOutOfRangeException.
            /// </summary>
            private static string GetChainID(string chainName)
            {
                return chainName.Substring(0, 1);
            }

            /// <summary>
            /// Residue or terminus symbol to the predicted mods allowed there, built once in the
            /// constructor.
            /// </summary>
            private PeptideMatch.PredictedModDecorator.SiteTypeToModificationsDictionary _allowedPredictedModsForEachSiteType;
            /// <summary>
            /// Site key such as "A10" or "A^" to its allowed mods, rebuilt for every pyroGlu choice
            /// in the private Decorate.
            /// </summary>
            private SiteToModificationsDictionary _allowedPredictedModsForEachSite;
            /// <summary>
            /// Distinct mod sets found for the current digest piece; cleared at the start of each
            /// public Decorate call.
            /// </summary>
            private Dictionary<ModSet, bool> _predictedModSets;
            private ModSet _modSet;
            private ModEnumerator _modEnumerator;
            private List<DigestInformation> _tooManyPredictedModSets;
            /// <summary>
            /// Null when pyroGlu was not among the predicted mods, which turns off the pyroGlu
            /// branching.
            /// </summary>
            private ModificationInfo _pyroGluAsPredictedMod;
            private TextWriter _textWriter;
            private int _totalNumberPermutations;
            private int _totalEnumerated;
            private TextWriter _textWriter2;
            /// <summary>
            /// True until the first public Decorate call finishes; gates the enumeration dump to
            /// _textWriter2.
            /// </summary>
            private bool _first;
        }
        #endregion //predicted modifications
    }
}

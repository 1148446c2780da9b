using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Agilent.MassSpectrometry.DataAnalysis;
using Agilent.ProteinTools.DataDictionary_Sequence;

namespace Agilent.ProteinTools.PeptideServer
{
    public partial class PeptideMatch
    {
        /// <summary>
        /// Adds the water and ammonia losses of the b and y ions: -H2O where the fragment holds S, T, E
        /// or D, -NH3 where it holds R, K, N or Q. The loss ions follow the ions they come from.
        /// </summary>
        private void GetFragmentIonNeutralLoss(ref FragmentIonInformationCollection arrFragmentIonInfo)
        {
            double waterMass, ammoniaMass, avg, apex;
            _dataDictionary.GetFormulaMass("H2O", out waterMass, out avg, out apex);
            _dataDictionary.GetFormulaMass("NH3", out ammoniaMass, out avg, out apex);
            var losses = new FragmentIonInformationCollection();
            foreach (FragmentIonInformation ion in arrFragmentIonInfo)
            {
                string sequence = ion.FragmentIonSequence ?? "";
                if (sequence.IndexOfAny(new[] { 'S', 'T', 'E', 'D' }) >= 0)
                    losses.Add(LossOf(ion, "-H2O", waterMass));
                if (sequence.IndexOfAny(new[] { 'R', 'K', 'N', 'Q' }) >= 0)
                    losses.Add(LossOf(ion, "-NH3", ammoniaMass));
            }
            arrFragmentIonInfo.AddRange(losses);
        }

        private static FragmentIonInformation LossOf(FragmentIonInformation ion, string suffix, double lossMass)
        {
            return new FragmentIonInformation
            {
                FragmentIonName = ion.FragmentIonName + suffix,
                FragmentIonSequence = ion.FragmentIonSequence,
                AAonNTerm = ion.AAonNTerm,
                AAonCTerm = ion.AAonCTerm,
                FragmentIonMass = ion.FragmentIonMass - lossMass,
                precursorIon = ion.precursorIon
            };
        }

        /// <summary>
        /// Gives each fragment ion its m/z at every charge from 1 up to the precursor's (at least 1):
        /// (mass + z * adduct mass) / z.
        /// </summary>
        private void GetFragmentIonInfoDetails(double adductMonoMass, ref FragmentIonInformationCollection arrFragmentIonInfo)
        {
            foreach (FragmentIonInformation ion in arrFragmentIonInfo)
            {
                int maxZ = Math.Max(1, Math.Abs(ion.precursorIon.PrecursorZ));
                for (int z = 1; z <= maxZ; z++)
                {
                    ion.FragmentIonDetails.Add(new FragmentIonInfoDetails
                    {
                        FragmentIonZ = z,
                        FragmentIonMZ = (ion.FragmentIonMass + z * adductMonoMass) / z,
                        Comments = ""
                    });
                }
            }
        }

        /// <summary>
        /// The fragment ions of a matched digest piece: its first location's subsequence as a peptide,
        /// with the piece's fixed modifications moved to positions within the subsequence (a terminal
        /// modification counts only where the piece starts the chain).
        /// </summary>
        private void GetPredictedMSMSFragmentIonsForProteinDigest(DigestMatchInformation dmi, int precursorZ, out FragmentIonInformationCollection arrFragmentIonInfo)
        {
            DigestSeqLocation location = dmi.Locations[0];
            string chain = location.ChainName.Substring(0, 1);
            var peptide = new SequenceInformation
            {
                SequenceName = dmi.EnzymeName + ":" + location.SubSequence,
                SequenceType = E_SEQUENCE_TYPE.PEPTIDE,
                Chains = new[] { location.ChainName },
                Sequences = new[] { location.SubSequence }
            };
            foreach (SequenceModification mod in dmi.Modifications)
            {
                if (mod.ModificationPosition.Substring(0, 1) != chain) continue;
                string site = mod.ModificationPosition.Substring(1);
                string position;
                if (site == "^") { if (location.SeqStartPosition != 1) continue; position = site; }
                else if (site == "$") position = site;
                else
                {
                    int residue = Convert.ToInt32(site) - location.SeqStartPosition + 1;
                    if (residue < 1 || residue > location.SubSequence.Length) continue;
                    position = residue.ToString();
                }
                peptide.Modifications.Add(new SequenceModification(mod.ModificationName, chain + position, mod.IsVariableModification));
            }
            GetPredictedMSMSFragmentIonsForSyntheticPeptide(peptide, precursorZ, out arrFragmentIonInfo);
        }

        /// <summary>
        /// The digest pieces with one DNA point mutation each: for every mutation of the dictionary and
        /// every residue of a piece that it changes, a copy of the piece with that residue replaced and
        /// its target masses shifted by the residue mass difference.
        /// </summary>
        private void GetDNAMutationTargetList(DigestInformationCollection arrDigestList, out DigestInformationCollection dnaMutatedDigestList)
        {
            dnaMutatedDigestList = new DigestInformationCollection();
            IDNAPointMutation[] mutations = _dataDictionary.GetAllDNAMutation();
            if (mutations == null) return;
            foreach (DigestInformation digest in arrDigestList)
            {
                for (int l = 0; l < digest.Locations.Count; l++)
                {
                    DigestSeqLocation location = digest.Locations[l];
                    foreach (IDNAPointMutation mutation in mutations)
                    {
                        double fromMono, fromAvg, toMono, toAvg, apex;
                        _dataDictionary.GetFormulaMass(_dataDictionary.GetAminoAcid(mutation.FromAA).AminoAcidFormula, out fromMono, out fromAvg, out apex);
                        _dataDictionary.GetFormulaMass(_dataDictionary.GetAminoAcid(mutation.ToAA).AminoAcidFormula, out toMono, out toAvg, out apex);
                        for (int i = 0; i < location.SubSequence.Length; i++)
                        {
                            if (location.SubSequence[i].ToString() != mutation.FromAA) continue;
                            var mutated = (DigestInformation)digest.Clone();
                            var mutatedLocation = new DigestSeqLocation
                            {
                                ChainName = location.ChainName,
                                SubSequence = location.SubSequence.Substring(0, i) + mutation.ToAA + location.SubSequence.Substring(i + 1),
                                SeqStartPosition = location.SeqStartPosition,
                                SeqEndPosition = location.SeqEndPosition,
                                MissCleavage = location.MissCleavage
                            };
                            mutated.Locations[l] = mutatedLocation;
                            mutated.TargetMass += toMono - fromMono;
                            mutated.TargetAvgMass += toAvg - fromAvg;
                            mutated.PredictedModification = mutation.FromAA + (location.SeqStartPosition + i) + mutation.ToAA;
                            dnaMutatedDigestList.Add(mutated);
                        }
                    }
                }
            }
        }

        private partial class PredictedModDecorator
        {
            /// <summary>The predicted modifications allowed on each kind of site: a residue letter, '^' or '$'.</summary>
            private class SiteTypeToModificationsDictionary : Dictionary<char, List<ModificationInfo>>
            {
                public void AddMod(char siteType, ModificationInfo mod)
                {
                    List<ModificationInfo> list;
                    if (!TryGetValue(siteType, out list)) Add(siteType, list = new List<ModificationInfo>());
                    if (!list.Contains(mod)) list.Add(mod);
                }

                /// <summary>The list for a site type; null when none is allowed there.</summary>
                public List<ModificationInfo> GetModList(char siteType)
                {
                    List<ModificationInfo> list;
                    return TryGetValue(siteType, out list) ? list : null;
                }
            }

            /// <summary>The predicted modifications allowed on each site ("A12", "A^", "A$1"), in site order; null where none may go.</summary>
            private class SiteToModificationsDictionary : Dictionary<string, List<ModificationInfo>>
            {
                readonly List<string> order = new List<string>();

                public new void Add(string site, List<ModificationInfo> mods)
                {
                    base.Add(site, mods);
                    order.Add(site);
                }

                public new void Clear()
                {
                    base.Clear();
                    order.Clear();
                }

                /// <summary>Takes a site out of the choice (it holds a fixed modification or a link end); unknown sites are ignored.</summary>
                public void SetNull(string site)
                {
                    if (ContainsKey(site)) this[site] = null;
                }

                public new IEnumerable<List<ModificationInfo>> Values
                {
                    get { return order.Select(site => this[site]); }
                }
            }

            /// <summary>A multiset of predicted modifications: how many times each is chosen.</summary>
            private class ModSet : Dictionary<ModificationInfo, int>
            {
                public void AddMod(ModificationInfo mod)
                {
                    int n;
                    TryGetValue(mod, out n);
                    this[mod] = n + 1;
                }

                public ModSet Clone()
                {
                    var copy = new ModSet();
                    foreach (var pair in this) copy.Add(pair.Key, pair.Value);
                    return copy;
                }

                public double GetDeltaMass() { return this.Sum(p => p.Key.DeltaMass * p.Value); }

                public double GetDeltaAvgMass() { return this.Sum(p => p.Key.DeltaAvgMass * p.Value); }

                /// <summary>"2 Oxidation; 1 Phosphorylation": count and name, by name.</summary>
                public string GetString()
                {
                    return string.Join("; ", this.OrderBy(p => p.Key.Name, StringComparer.Ordinal).Select(p => p.Value + " " + p.Key.Name).ToArray());
                }
            }

            /// <summary>Two sets are equal when they choose the same modifications the same number of times.</summary>
            private class ModSetEqualityComparer : IEqualityComparer<ModSet>
            {
                public bool Equals(ModSet x, ModSet y)
                {
                    if (x.Count != y.Count) return false;
                    foreach (var pair in x)
                    {
                        int n;
                        if (!y.TryGetValue(pair.Key, out n) || n != pair.Value) return false;
                    }
                    return true;
                }

                public int GetHashCode(ModSet set)
                {
                    int hash = 0;
                    foreach (var pair in set) hash += pair.Key.Hash * 31 + pair.Value;
                    return hash;
                }
            }

            /// <summary>
            /// Walks every choice of predicted modifications over the sites: CurrentEnumeration holds, per
            /// site, 0 for none or k for entry k-1 of the site's allowed list. Sites with equal allowed
            /// lists (NextEquivalentSite) are interchangeable, so only choices that do not increase along
            /// such a chain are produced.
            /// </summary>
            private class ModEnumerator
            {
                public List<List<ModificationInfo>> AllowedPredictedModsList { get; set; }
                public List<int> NextEquivalentSite { get; private set; }
                public List<int> CurrentEnumeration { get; private set; }
                public int NumEnumerated { get; private set; }
                bool started;

                public ModEnumerator()
                {
                    AllowedPredictedModsList = new List<List<ModificationInfo>>();
                    NextEquivalentSite = new List<int>();
                    CurrentEnumeration = new List<int>();
                }

                int Choices(int site)
                {
                    var list = AllowedPredictedModsList[site];
                    return list == null ? 0 : list.Count;
                }

                public void Init()
                {
                    CurrentEnumeration = AllowedPredictedModsList.Select(x => 0).ToList();
                    NumEnumerated = 0;
                    started = false;
                }

                bool Canonical()
                {
                    for (int i = 0; i < CurrentEnumeration.Count; i++)
                    {
                        int next = i < NextEquivalentSite.Count ? NextEquivalentSite[i] : -1;
                        if (next >= 0 && CurrentEnumeration[next] > CurrentEnumeration[i]) return false;
                    }
                    return true;
                }

                bool Step()
                {
                    for (int i = CurrentEnumeration.Count - 1; i >= 0; i--)
                    {
                        if (CurrentEnumeration[i] < Choices(i)) { CurrentEnumeration[i]++; return true; }
                        CurrentEnumeration[i] = 0;
                    }
                    return false;
                }

                /// <summary>Moves to the next choice with at least one modification; false when there is none left.</summary>
                public bool AdvanceToNext()
                {
                    if (!started) started = true;
                    while (Step())
                    {
                        if (Canonical()) { NumEnumerated++; return true; }
                    }
                    return false;
                }

                /// <summary>All choices over the sites, equivalent ones counted apart, the empty one included.</summary>
                public int GetNumPermutations()
                {
                    long n = 1;
                    for (int i = 0; i < AllowedPredictedModsList.Count; i++)
                    {
                        n *= Choices(i) + 1;
                        if (n > int.MaxValue) return int.MaxValue;
                    }
                    return (int)n;
                }

                /// <summary>The choice count per site, as "a*b*c".</summary>
                public string GetNumPermutationsDetails()
                {
                    return string.Join("*", Enumerable.Range(0, AllowedPredictedModsList.Count).Select(i => (Choices(i) + 1).ToString()).ToArray());
                }

                public void PrintCurrentEnumeration(TextWriter writer)
                {
                    writer.WriteLine(string.Join(",", CurrentEnumeration.Select(v => v.ToString()).ToArray()));
                }
            }
        }
    }
}

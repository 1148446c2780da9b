// Stand-in for the data-analysis tools library (outside code): in-silico digestion of a protein by its reagents' cleavage rules.
using System;
using System.Collections.Generic;
using System.Linq;
using Agilent.ProteinTools.DataDictionary_Sequence;

namespace Agilent.MassSpectrometry.DataAnalysis.Tools
{
    /// <summary>
    /// Cuts each chain where a reagent's cleavage rule (from the chemical data dictionary, e.g.
    /// "[KR][^P]": after K or R, not before P) matches, and joins neighbouring pieces up to the
    /// sequence's missed-cleavage count. Each piece carries the fixed modifications and the links that
    /// lie within it, and its target masses: the peptide formula's mass plus their mass changes.
    /// </summary>
    public class ProteinDigest
    {
        private readonly SequenceInformation sequence;
        private bool done;

        public ProteinDigest(SequenceInformation sequence)
        {
            this.sequence = sequence;
        }

        /// <summary>A reagent that cuts everywhere: named non-specific.</summary>
        public static bool IsNonspecificDigest(string[] reagents)
        {
            return reagents != null && reagents.Any(r => r != null && r.Replace("-", "").Replace(" ", "").Equals("nonspecific", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>All pieces on the first call, null afterwards.</summary>
        public DigestInformationCollection Digest()
        {
            if (done) return null;
            done = true;
            var dictionary = (ChemDataDictionary)ChemDataDictionaryStore.Dictionary;
            bool everywhere = IsNonspecificDigest(sequence.Reagents);
            var rules = everywhere ? new List<Rule>() : sequence.Reagents.Select(r => Rule.Parse(dictionary.GetReagent(r).ReagentCleavageRule)).ToList();
            string enzyme = string.Join(",", sequence.Reagents);
            var pieces = new DigestInformationCollection();
            for (int c = 0; c < sequence.Sequences.Length; c++)
            {
                string residues = sequence.Sequences[c];
                string chainName = sequence.Chains[c];
                var cuts = new List<int> { 0 };
                for (int i = 1; i < residues.Length; i++)
                    if (everywhere || rules.Any(r => r.CutsBetween(residues[i - 1], residues[i]))) cuts.Add(i);
                cuts.Add(residues.Length);
                for (int first = 0; first + 1 < cuts.Count; first++)
                {
                    for (int missed = 0; missed <= sequence.SequenceMissedCleavage && first + missed + 1 < cuts.Count; missed++)
                    {
                        int start = cuts[first], end = cuts[first + missed + 1];
                        pieces.Add(Piece(dictionary, enzyme, chainName, residues, start + 1, end, missed));
                    }
                }
            }
            return pieces;
        }

        private DigestInformation Piece(ChemDataDictionary dictionary, string enzyme, string chainName, string residues, int start, int end, int missed)
        {
            string sub = residues.Substring(start - 1, end - start + 1);
            string chain = chainName.Substring(0, 1);
            var piece = new DigestInformation
            {
                EnzymeName = enzyme,
                DigestLocationName = chainName + ":" + start + "-" + end
            };
            piece.Locations.Add(new DigestSeqLocation { ChainName = chainName, SubSequence = sub, SeqStartPosition = start, SeqEndPosition = end, MissCleavage = missed });
            Func<string, bool> inside = position =>
            {
                if (position == null || position.Length < 2 || position.Substring(0, 1) != chain) return false;
                string site = position.Substring(1);
                if (site == "^") return start == 1;
                if (site == "$") return end == residues.Length;
                int n;
                return int.TryParse(site, out n) && n >= start && n <= end;
            };
            string formula;
            dictionary.GetSequenceFormula(E_SEQUENCE_TYPE.PEPTIDE, new[] { sub }, true, out formula);
            double mono, avg, apex;
            dictionary.GetFormulaMass(formula, out mono, out avg, out apex);
            foreach (SequenceModification mod in sequence.Modifications)
            {
                if (!inside(mod.ModificationPosition)) continue;
                piece.Modifications.Add(mod);
                IModification m = dictionary.GetModification(mod.ModificationName);
                mono += m.ModificationDeltaMass;
                avg += m.ModificationDeltaAvgMass;
            }
            foreach (SequenceLinks link in sequence.Links)
            {
                if (!inside(link.LinkStartPosition) || !inside(link.LinkEndPosition)) continue;
                piece.Links.Add(link);
                ILink l = dictionary.GetLink(link.LinkName);
                mono += l.LinkDeltaMass;
                avg += l.LinkDeltaAvgMass;
            }
            piece.TargetMass = mono;
            piece.TargetAvgMass = avg;
            return piece;
        }

        /// <summary>A cleavage rule of two bracketed residue sets, before and after the cut; "[^P]" excludes.</summary>
        private sealed class Rule
        {
            string before, after;
            bool beforeExcludes, afterExcludes;

            public static Rule Parse(string text)
            {
                var groups = new List<string>();
                int i = 0;
                while ((i = text.IndexOf('[', i)) >= 0)
                {
                    int close = text.IndexOf(']', i);
                    groups.Add(text.Substring(i + 1, close - i - 1));
                    i = close + 1;
                }
                var rule = new Rule();
                rule.before = groups.Count > 0 ? groups[0] : "";
                rule.after = groups.Count > 1 ? groups[1] : "^";
                rule.beforeExcludes = rule.before.StartsWith("^");
                rule.afterExcludes = rule.after.StartsWith("^");
                rule.before = rule.before.TrimStart('^');
                rule.after = rule.after.TrimStart('^');
                return rule;
            }

            public bool CutsBetween(char left, char right)
            {
                return (before.IndexOf(left) >= 0) != beforeExcludes && (after.IndexOf(right) >= 0) != afterExcludes;
            }
        }
    }
}

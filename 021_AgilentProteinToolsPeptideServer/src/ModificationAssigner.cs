using System.Collections.Generic;

namespace Agilent.ProteinTools.PeptideServer
{
    /// <summary>
    /// Places predicted modifications on a sequence: every way of giving each modification its own
    /// site among those its specificity allows.
    /// </summary>
    public class ModificationAssigner
    {
        private readonly MSMSPredictedModification[] modifications;

        public ModificationAssigner(MSMSPredictedModification[] modifications)
        {
            this.modifications = modifications;
        }

        /// <summary>
        /// Each assignment holds one position per modification, in the given order: a zero-based residue
        /// index, -1 for the N-terminus ('^' in a specificity) or -2 for the C-terminus ('$'). Occupied
        /// residues and an occupied terminus take no predicted modification.
        /// </summary>
        public IList<IList<short>> GetAssignments(char[] sequence, IList<short> occupiedResidues, bool nTerminusOccupied, bool cTerminusOccupied)
        {
            var result = new List<IList<short>>();
            var used = new HashSet<short>(occupiedResidues);
            if (nTerminusOccupied) used.Add(-1);
            if (cTerminusOccupied) used.Add(-2);
            Place(0, sequence, used, new List<short>(), result);
            return result;
        }

        private void Place(int index, char[] sequence, HashSet<short> used, List<short> current, List<IList<short>> result)
        {
            if (index == modifications.Length)
            {
                result.Add(new List<short>(current));
                return;
            }
            char[] sites = modifications[index].SpecificSites;
            var candidates = new List<short>();
            if (System.Array.IndexOf(sites, '^') >= 0) candidates.Add(-1);
            for (short i = 0; i < sequence.Length; i++)
                if (System.Array.IndexOf(sites, sequence[i]) >= 0) candidates.Add(i);
            if (System.Array.IndexOf(sites, '$') >= 0) candidates.Add(-2);
            foreach (short site in candidates)
            {
                if (used.Contains(site)) continue;
                used.Add(site);
                current.Add(site);
                Place(index + 1, sequence, used, current, result);
                current.RemoveAt(current.Count - 1);
                used.Remove(site);
            }
        }
    }
}

namespace Agilent.ProteinTools.PeptideServer
{
    /// <summary>A predicted modification to place by MS/MS: its name and the sites it may take.</summary>
    public class MSMSPredictedModification
    {
        public MSMSPredictedModification(string name, char[] specificSites)
        {
            Name = name;
            SpecificSites = specificSites;
        }

        public string Name { get; private set; }

        /// <summary>Residue letters, '^' for the N-terminus, '$' for the C-terminus.</summary>
        public char[] SpecificSites { get; private set; }
    }
}

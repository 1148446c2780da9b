// Stand-in for the protein tools' sequence data dictionary (outside code): a fixed modification at a site ("A12": chain letter and residue number, or "A^", "A$" for the termini).
using System;
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.ProteinTools.DataDictionary_Sequence
{
    /// <summary>A fixed modification at a site ("A12": chain letter and residue number, or "A^", "A$" for the termini).</summary>
    public class SequenceModification
    {
        public SequenceModification() { }

        public SequenceModification(string modificationName, string modificationPosition, bool isVariableModification)
        {
            ModificationName = modificationName;
            ModificationPosition = modificationPosition;
            IsVariableModification = isVariableModification;
        }

        public string ModificationName { get; set; }
        public string ModificationPosition { get; set; }
        public bool IsVariableModification { get; set; }
    }
}

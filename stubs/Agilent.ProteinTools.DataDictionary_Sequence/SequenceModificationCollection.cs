// Stand-in for the protein tools' sequence data dictionary (outside code): the modifications of a sequence.
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.ProteinTools.DataDictionary_Sequence
{
    public class SequenceModificationCollection : List<SequenceModification>
    {
    }
}

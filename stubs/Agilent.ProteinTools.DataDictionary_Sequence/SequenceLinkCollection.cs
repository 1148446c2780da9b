// Stand-in for the protein tools' sequence data dictionary (outside code): the links of a sequence.
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.ProteinTools.DataDictionary_Sequence
{
    public class SequenceLinkCollection : List<SequenceLinks>
    {
    }
}

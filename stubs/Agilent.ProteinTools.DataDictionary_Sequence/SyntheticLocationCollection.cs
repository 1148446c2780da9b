// Stand-in for the protein tools' sequence data dictionary (outside code): locations of a synthetic target.
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.ProteinTools.DataDictionary_Sequence
{
    public class SyntheticLocationCollection : List<SyntheticSeqLocation>
    {
    }
}

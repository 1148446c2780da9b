// Stand-in for the protein tools' sequence data dictionary (outside code): synthetic targets.
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.ProteinTools.DataDictionary_Sequence
{
    public class SyntheticInformationCollection : List<SyntheticInformation>
    {
    }
}

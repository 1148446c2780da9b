// Stand-in for the protein tools' sequence data dictionary (outside code): matched synthetic targets.
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.ProteinTools.DataDictionary_Sequence
{
    public class SyntheticMatchInformationCollection : List<SyntheticMatchInformation>
    {
    }
}

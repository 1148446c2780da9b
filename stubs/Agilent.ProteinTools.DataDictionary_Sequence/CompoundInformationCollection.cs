// Stand-in for the protein tools' sequence data dictionary (outside code): measured compounds.
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.ProteinTools.DataDictionary_Sequence
{
    public class CompoundInformationCollection : List<CompoundInformation>
    {
    }
}

// Stand-in for the protein tools' sequence data dictionary (outside code): matched digest pieces.
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.ProteinTools.DataDictionary_Sequence
{
    public class DigestMatchInformationCollection : List<DigestMatchInformation>
    {
    }
}

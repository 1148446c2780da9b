// Stand-in for the protein tools' sequence data dictionary (outside code): a fragment ion at its charges.
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.ProteinTools.DataDictionary_Sequence
{
    public class FragmentIonInfoDetailsCollection : List<FragmentIonInfoDetails>
    {
    }
}

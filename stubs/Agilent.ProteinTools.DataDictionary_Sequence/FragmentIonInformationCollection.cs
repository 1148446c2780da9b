// Stand-in for the protein tools' sequence data dictionary (outside code): predicted fragment ions.
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.ProteinTools.DataDictionary_Sequence
{
    public class FragmentIonInformationCollection : List<FragmentIonInformation>
    {
    }
}

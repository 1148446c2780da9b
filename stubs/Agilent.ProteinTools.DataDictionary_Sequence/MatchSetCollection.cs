// Stand-in for the protein tools' sequence data dictionary (outside code): the mass sets a match uses.
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.ProteinTools.DataDictionary_Sequence
{
    public class MatchSetCollection : List<E_MATCH_MASS_SETS>
    {
    }
}

// Stand-in for the protein tools' sequence data dictionary (outside code): a fragment ion at one charge: its m/z.
using System;
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.ProteinTools.DataDictionary_Sequence
{
    /// <summary>A fragment ion at one charge: its m/z.</summary>
    public class FragmentIonInfoDetails
    {
        public int FragmentIonZ { get; set; }
        public double FragmentIonMZ { get; set; }
        public string Comments { get; set; }
    }
}

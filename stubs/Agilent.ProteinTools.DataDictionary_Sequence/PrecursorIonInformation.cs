// Stand-in for the protein tools' sequence data dictionary (outside code): the precursor of predicted fragment ions.
using System;
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.ProteinTools.DataDictionary_Sequence
{
    /// <summary>The precursor of predicted fragment ions.</summary>
    public class PrecursorIonInformation
    {
        public string SequenceName { get; set; }
        public string Sequence { get; set; }
        public double PrecursorMonoMass { get; set; }
        public int PrecursorZ { get; set; }
        public double PrecursorMZ { get; set; }
    }
}

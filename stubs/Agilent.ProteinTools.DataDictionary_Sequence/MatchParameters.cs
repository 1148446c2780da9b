// Stand-in for the protein tools' sequence data dictionary (outside code): the mass windows and MS/MS scoring settings of a match.
using System;
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.ProteinTools.DataDictionary_Sequence
{
    /// <summary>The mass windows and MS/MS scoring settings of a match.</summary>
    public class MatchParameters
    {
        public double Window { get; set; }
        public E_MASSWINDOWTYPE WindowType { get; set; }
        public double WindowMSMS { get; set; }
        public E_MASSWINDOWTYPE WindowTypeMSMS { get; set; }
        public double UseTopPeak { get; set; }
        public double MSMSScoreThreshold { get; set; }
        public double MSMSScoreMatchedIonContribution { get; set; }
        public double MSMSScoreSPIContribution { get; set; }
    }
}

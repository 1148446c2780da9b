using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix.RdlReports
{
    //a constant class to group all report tokens
    static class ReportConstants
    {
        /// <summary>
        /// Token names that must match the node names in the report xml.
        /// </summary>
        public const string Parameter = "Parameter";
        public const string SectionParameter = "SectionParameter";
        public const string SectionSection = "SectionSection";
    }

    //used to determine the kind of xml node is recieved when converting the acq method xml 
    //to acq report xml
    enum ReportXmlNodeType
    {
        /// <summary>
        /// Values are powers of two so kinds can be combined and tested as bit flags.
        /// </summary>
        Unknown = 0,
        Table = 1,
        SingleNode = 2,
        SectionNode = 4,
        ParentSectionNode = 8,
        ParameterNode = 16,
    }
}

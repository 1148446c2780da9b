/*
 * Configures the shared name-value XML handling for actual info. Beyond DalvoZoBase, it only names
 * the generated root element ActualInfoList, so parsing, lookup and schema checks are inherited
 * unchanged.
 */
using System;
using System.Xml.Schema;
using System.Runtime.InteropServices;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using DalvoZo.DalvoZo.Properties;

namespace Agilent.MassSpectrometry.LCMSAcquisition.DalvoZo
{
    [Guid("32D4C1E8-E668-4688-A803-385904931FA2")]
    [ComVisible(true)]
    public class TallalorVoyActualInfoXMLHelper : DalvoZo.DalvoZoBase
    {
        private const string ActualInfoListKeyWord = "ActualInfoList";
        private string m_schemaPath = string.Empty;

        public TallalorVoyActualInfoXMLHelper()
        {
            TraceMe.TR_SET_MODULE("NameValueRW");
            this.TitleKeyWord = ActualInfoListKeyWord;
        }
    }    
}

/*
 * Configures the shared name-value XML handling for plate info. Beyond DalvoZoBase, it only names
 * the generated root element PlateInfoList in its constructor, leaving parsing, lookup and schema
 * lookup, which defaults to PlateInfo_schema.xsd, inherited.
 */
using System;
using System.Xml.Schema;
using DalvoZo.DalvoZo.Properties;
using System.Runtime.InteropServices;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.DalvoZo
{
    [Guid("2E949D5D-6A5A-4520-8EA2-B67105652D22")]
    [ComVisible(true)]
    public class TallalorVoyPlateInfoXMLHelper : DalvoZoBase
    {
        private string m_schemaPath = string.Empty;

        #region Methods
        /// <summary>
        /// Constructor
        /// </summary>
        public TallalorVoyPlateInfoXMLHelper()
        {
            TraceMe.TR_SET_MODULE("NameValueRW");
            TitleKeyWord = "PlateInfoList";
        }

        #endregion
    }
}

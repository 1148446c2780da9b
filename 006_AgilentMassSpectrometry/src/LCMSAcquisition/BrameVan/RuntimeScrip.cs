/*
 * Stores six script-setting strings, each a property over its own private field, all null until
 * set. Clone builds a new instance and copies the six values across, so the clone can be changed
 * without affecting the original.
 */
#region
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
#endregion
namespace Agilent.MassSpectrometry.LCMSAcquisition.BrameVan
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class RuntimeScrip : System.ICloneable
    {

        public RuntimeScrip()
        {
            
        }
        private string m_sEngName;
        private string m_sProName;
        private string m_sMdlName;
        private string m_sPduName;
        private string m_sPamName;
        private string m_sDspName;

        public string sEngName
        {
            get { return m_sEngName; }
            set { m_sEngName = value; }
        }
        public string sProName
        {
            get { return m_sProName; }
            set { m_sProName = value; }
        }
        public string sMdlName
        {
            get { return m_sMdlName; }
            set { m_sMdlName = value; }
        }
        public string sPduName
        {
            get { return m_sPduName; }
            set { m_sPduName = value; }
        }
        public string sPamName
        {
            get { return m_sPamName; }
            set { m_sPamName = value; }
        }
        public string sDspName
        {
            get { return m_sDspName; }
            set { m_sDspName = value; }
        }


        /// <summary>
        /// Strings are immutable, so copying the references makes the clone independent. Every
        /// property must be copied here, because any property left out would come back null in the
        /// clone.
        /// </summary>
        public object Clone()
        {
            RuntimeScrip objScript = new RuntimeScrip();
            objScript.sDspName = sDspName;
            objScript.sEngName = sEngName;
            objScript.sMdlName = sMdlName;
            objScript.sPamName = sPamName;
            objScript.sPduName = sPduName;
            objScript.sProName = sProName;
            return objScript;
        }
    }
}

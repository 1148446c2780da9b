/*
 * A settable implementation of IRCDownloadInfo with two field-backed properties. A new instance
 * has DownloadOnly false and InjectionLocation set to an empty string rather than null.
 */
#region using
using Agilent.RapidControl;
using Agilent.RapidControl.DataInterfaces;

#endregion
namespace Agilent.MassSpectrometry.LCMSAcquisition.BrameVan
{
     [System.Runtime.InteropServices.ComVisible(false)]
     class IRCDownloadInfoDataObject : IRCDownloadInfo
    {
        public bool DownloadOnly
        {
            get { return m_DownloadOnly; }
            set { m_DownloadOnly = value; }
        }
        
        public string InjectionLocation
        {
            get { return m_InjectionLocation; }
            set { m_InjectionLocation = value; }
        }

        bool m_DownloadOnly = false;
        string m_InjectionLocation = string.Empty;
    }
}

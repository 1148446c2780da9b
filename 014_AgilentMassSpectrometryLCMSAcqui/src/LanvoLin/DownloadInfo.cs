/*
 * Holds the two settings of a download request, a download-only flag and an injection location, as
 * plain stored values behind the IRCDownloadInfo interface.
 */
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl;

namespace Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin
{
    public class DownloadInfo : IRCDownloadInfo, IRCIFBase
    {
        public DownloadInfo()
        {
        }
        /// <summary>
        /// Implemented explicitly, so both properties are reachable only through an IRCDownloadInfo
        /// reference, not through a DownloadInfo variable.
        /// </summary>
        bool IRCDownloadInfo.DownloadOnly
        {
            get
            {
                return m_downloadOnly;
            }
            set
            {
                m_downloadOnly = value;
            }
        }
        string IRCDownloadInfo.InjectionLocation
        {
            get
            {
                return m_injectionLocation;
            }
            set
            {
                m_injectionLocation = value;
            }
        }
        /// <summary>
        /// Stays false until set.
        /// </summary>
        private bool m_downloadOnly;
        /// <summary>
        /// Stays null until set.
        /// </summary>
        private string m_injectionLocation;
    }
}

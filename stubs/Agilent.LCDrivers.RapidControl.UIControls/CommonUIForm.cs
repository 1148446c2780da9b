// Stand-in for the LC drivers' shared UI controls (outside code): the base of a driver's dialogs, with its help file and topic.
using System.Windows.Forms;

namespace Agilent.LCDrivers.RapidControl.UIControls
{
    public class CommonUIForm : Form
    {
        private HelpProvider m_helpProvider;
        private string m_topic;

        protected void InitHelp(HelpProvider helpProvider, string helpFile, string topic)
        {
            m_helpProvider = helpProvider;
            m_topic = topic;
            if (helpProvider != null)
                helpProvider.HelpNamespace = helpFile;
        }

        /// <summary>Opens the help topic (the help file is not shipped here).</summary>
        protected void ShowHelp()
        {
            if (m_helpProvider != null && System.IO.File.Exists(m_helpProvider.HelpNamespace))
                Help.ShowHelp(this, m_helpProvider.HelpNamespace, HelpNavigator.Topic, m_topic);
        }
    }
}

/*
 * Holds the description of a command as plain settable values (ID, owner, requester and an
 * argument array) behind IVoyCommandInfo, with no validation, so any of them may be null.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.FenroMex
{
    public class CommandInfo : IVoyCommandInfo
    {
        private string m_commandID;
        private string m_commandOwner;
        private object[] m_parameters;
        private string m_requester;

       public string CommandID
        {
            get { return m_commandID; }
            set { m_commandID = value; }
        }

        public string CommandOwner
        {
            get { return m_commandOwner; }
            set { m_commandOwner = value; }
        }

        /// <summary>
        /// The array reference is stored as given, so later changes the caller makes to its
        /// elements show through this property.
        /// </summary>
        public object[] Parameters
        {
            get { return m_parameters; }
            set { m_parameters = value; }
        }

        public string Requester
        {
            get { return m_requester; }
            set { m_requester = value; }
        }
    }
}

using System;
using System.Linq;

namespace Agilent.MassSpectrometry.LCMSAcquisition.CybeVo
{
    /// <summary>
    /// Event method arguments
    /// </summary>
    class MigrationCompletionArgs : EventArgs
    {
        /// <summary> Detail message </summary>
        private readonly string m_Details;

        /// <summary> Migration status </summary>
        private readonly bool m_Status;

        /// <summary> Creates the arguments from a status and a detail message </summary>
        public MigrationCompletionArgs(bool status, string msg)
        {
            // Both fields are readonly and set only here, so a handler sees the same status and
            // message for the life of the arguments; a null msg is stored as is and Details then
            // returns null.
            m_Details = msg;
            m_Status = status;
        }

        #region Properties
        /// <summary> Gets the details </summary>
        public string Details
        {
            get { return m_Details; }
        }

        /// <summary> Gets the status </summary>
        public bool Status
        {
            // True means the migration succeeded.
            get { return m_Status; }
        }

        #endregion
    }
}

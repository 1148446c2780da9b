using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyContextInfo
{

    #region ContextActionInfo Class

    /// <summary>
    /// Holds Action details of a given Context
    /// </summary>
    [ComVisible(true)]
    [Guid("F551D2A3-379B-4170-9DC1-382208125038")]
    public class ContextActionInfo : IContextActionInfo
    {
        #region Privates

        /// <summary>
        /// Action ID of a given action
        /// </summary>
        private string m_ActionID;

        /// <summary>
        /// Context ID
        /// </summary>
        private string m_ContextID;

        /// <summary>
        /// Is the operation Asynchoronous
        /// </summary>
        private bool m_IsASynchronous;

        /// <summary>
        /// ID used to uniquely identify the owner of the action
        /// </summary>
        private string m_OwnerID;

        #endregion


        #region IContextActionInfo Members

        /// <summary>
        /// Gets or sets the action ID.
        /// </summary>
        /// <value>The action ID.</value>
        public string ActionID
        {
            get
            {
                return m_ActionID;
            }
            set
            {
                m_ActionID = value;
            }
        }

        /// <summary>
        /// Gets or sets the context ID.
        /// </summary>
        /// <value>The context ID.</value>
        public string ContextID
        {
            get
            {
                return m_ContextID;
            }
            set
            {
                m_ContextID = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this action is a Asynchronous.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is a Asynchronous; otherwise, <c>false</c>.
        /// </value>
        public bool IsASynchronous
        {
            get
            {
                return m_IsASynchronous;
            }
            set
            {
                m_IsASynchronous = value;
            }
        }

        /// <summary>
        /// Gets or sets the owner ID.
        /// </summary>
        /// <value>The owner ID.</value>
        public string OwnerID
        {
            get
            {
                return m_OwnerID;
            }
            set
            {
                m_OwnerID = value;
            }
        }

        #endregion IContextActionInfo Members
    }//End of ContextActionInfo
    #endregion
}

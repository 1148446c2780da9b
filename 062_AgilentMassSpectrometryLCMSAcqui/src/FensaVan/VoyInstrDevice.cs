using System;

using System.Runtime.InteropServices;
namespace Agilent.MassSpectrometry.LCMSAcquisition.FensaVan
{
    /// <summary>
    /// This structure is used for all the modules that are defined.
    /// </summary>
    [ComVisibleAttribute(false)]
    [Serializable]
    public struct VoyInstrDevice : IVoyInstrDevice
    {
        #region Private
        /// <summary>
        /// A struct: list indexers return copies, so any change must be written back to the list
        /// slot to take effect.
        /// </summary>
        private string m_DevName;
        private int m_TypeID;
        private bool m_Configured;
        /// <summary>
        /// Left null in default(VoyInstrDevice); only the Set* helpers in VoyInstrInfo fill in a
        /// placeholder address.
        /// </summary>
        private string m_ConnectionInfo;  //the IP for Rapidcontrol device
        private string m_ConnectionMode;
        
        private string m_DevID;
        /// <summary>
        /// A default struct holds 0 here, so code relying on the 1-based start must set it
        /// explicitly.
        /// </summary>
        private int m_OrdinalNumber; //  m_OrdinalNumber start from 1
        private string m_ModelNumber;
        /// <summary>
        /// False by default.
        /// </summary>
        private bool m_isClusterController;
        #endregion //Private

        #region Properties
        /// <summary>
        /// Device ID
        /// </summary>
        public string DevID
        {
            get
            {
                return m_DevID;
            }
            set
            {
                m_DevID = value;
            }
        }
        /// <summary>
        /// Device Name
        /// </summary>
        public string DevName
        {
            get
            {
                return m_DevName;
            }
            set
            {
                m_DevName  = value;
            }
        }
        /// <summary>
        /// Device type ID
        /// </summary>
        public int TypeID
        {
            get
            {
                return m_TypeID;
            }
            set
            {
                m_TypeID  = value;
            }
        }
        /// <summary>
        /// Device is configured or not.
        /// </summary>
        public bool Configured
        {
            get
            {
                return m_Configured;
            }
            set
            {
                m_Configured  = value;
            }
        }
        /// <summary>
        /// Device IP address.
        /// </summary>
        public string ConnectionInfo
        {
            get
            {
                return m_ConnectionInfo;
            }
            set
            {
                m_ConnectionInfo  = value;
            }
        }
        /// <summary>
        /// TCPIP, COM, USB
        /// </summary>
        public string ConnectionMode
        {
            get
            {
                return m_ConnectionMode;
            }
            set
            {
                m_ConnectionMode  = value;
            }
        }
        /// <summary>
        /// Device ordinal number
        /// </summary>
        public int OrdinalNumber
        {
            get
            {
                return m_OrdinalNumber;
            }
            set
            {
                m_OrdinalNumber  = value;
            }
        }
        /// <summary>
        /// The model number
        /// </summary>
        public string ModelNumber
        {
            get
            {
                return m_ModelNumber;
            }
            set
            {
                m_ModelNumber  = value;
            }
        }
        /// <summary>
        /// Determines if the device is cluster controller, such as DLA, BCD, etc..
        /// </summary>
        public bool isClusterController
        {
            get
            {
                return m_isClusterController;
            }
            set
            {
                m_isClusterController = value;
            }
        }
        #endregion //Properties



    }
}

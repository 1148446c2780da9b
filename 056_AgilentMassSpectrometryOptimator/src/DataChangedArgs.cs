using System;
using System.Data;

namespace Agilent.MassSpectrometry.Optimator.DataSourceManager
{
    /// <summary>
    /// class that defines the arguments for the clients to use if registered to for AfterDataChanged event.
    /// </summary>
    public class DataChangedArgs : EventArgs
    {
        /// <summary>
        /// Immutable once built, because only getters are exposed. Handlers see the mode, both view
        /// ends and the dataset exactly as the raiser passed them.
        /// </summary>
        COMMUNICATION_MODE m_CommMode;
        TABLE_VIEW_OBJECT m_sourceTableViewObject;
        TABLE_VIEW_OBJECT m_targetTableViewObject;
        DataSet m_dataSet;
        /// <summary>
        /// No argument is checked, so a null dataset reaches handlers as null.
        /// </summary>
        public DataChangedArgs(COMMUNICATION_MODE communicationMode, TABLE_VIEW_OBJECT sourceTableViewObject, TABLE_VIEW_OBJECT targetTableViewObject, DataSet dataSet)
        {
            m_CommMode = communicationMode;
            m_dataSet = dataSet;
            m_sourceTableViewObject = sourceTableViewObject;
            m_targetTableViewObject = targetTableViewObject;
        }
        /// <summary>
        /// gets the dataset contained in the viewer
        /// </summary>
        public DataSet DataSet
        {
            get
            {
                return m_dataSet;
            }
        }
        /// <summary>
        /// gets the source table view object from which the request is issued.
        /// </summary>
        public TABLE_VIEW_OBJECT SourceTableObject
        {
            // NONE is a valid value here, so handlers must not assume a concrete source view.
            get
            {
                return m_sourceTableViewObject;
            }
        }
        /// <summary>
        /// gets the target table view object where the data is synchronized
        /// </summary>
        public TABLE_VIEW_OBJECT TargetTableObject
        {
            // The view the data is to be synchronized into. It may equal the source or be NONE.
            get
            {
                return m_targetTableViewObject;
            }
        }
        /// <summary>
        /// gets the communication mode
        /// </summary>
        public COMMUNICATION_MODE CommunicationMode
        {
            get
            {
                return m_CommMode;
            }
        }

    }
}

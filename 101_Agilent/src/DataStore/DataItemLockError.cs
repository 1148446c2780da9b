/*
 * Carries the id of a data item whose lock blocked an operation; DataStoreBase throws it as the
 * detail of a FaultException when an item is already locked, not locked, or given a non-matching
 * cookie.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace Agilent.DataStore
{
    [Serializable]
    [DataContract]
    [ComVisible(false)]    
    public sealed class DataItemLockError : DataStoreError
    {
        [DataMember]
        private string _dataItemID = null;

        public string DataItemId
        {
            get
            {
                return _dataItemID;
            }
        }

        public DataItemLockError(string dataItemId) : base(string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.DS_DataStoreException_ItemLocked, dataItemId))
        {
            _dataItemID = dataItemId;
        }

        public DataItemLockError(string dataItemId, string customMessage) : base(customMessage)
        {
            _dataItemID = dataItemId;
        }

        /// <summary>
        /// Leaves the item id null, so DataItemId returns null for errors built through this
        /// constructor.
        /// </summary>
        public DataItemLockError(string message, Exception innerException): base(message, innerException)
        {
        }
    }
}

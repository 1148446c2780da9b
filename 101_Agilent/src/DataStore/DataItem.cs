using System;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace Agilent.DataStore {
    // A repeat of IDataItem, whose other copy in DataStoreInternal.cs (with ILockableDataItem, without the cycle) is built.
#if REPEAT_OF_DATASTOREINTERNAL_IDATAITEM
    # region "IDataItem"
    /// <summary>
    /// Describes a stored data item together with its audit information.
    /// </summary>
    public interface IDataItem: ILockableDataItem {

        string Id {
            get;
        }

        DateTime CreationDate {
            get;
            set;
        }

        DateTime LastModificationDate {
            get;
            set;
        }

        string CreatedBy {
            get;
            set;
        }

        string LastModifiedBy {
            get;
            set;
        }
    }
    #endregion
#endif

    #region "DataItem"
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DataItem: ICloneable, ILockableDataItem, IDataItem, IEquatable<DataItem> {
        #region private data members
        private string _id;
        private string _dataString;
        private int? _cookie;
        private DateTime? _lockTime;
        private Guid _dataStoreID;
        private DateTime _creationDate;
        private DateTime _lastModificationDate;
        private string _createdBy;
        private string _lastModifiedBy;
        #endregion

        #region "Constructors"

        public DataItem(string dataItemId) {
            // An empty Id is rejected here because Equals and GetHashCode rely on the Id to
            // identify the item.
            if (string.IsNullOrEmpty(dataItemId)) {
                throw new ArgumentException(Resources.DS_DataStoreException_ItemIdNullOrEmpty, "dataItemId");
            }
            _id = dataItemId;
        }

        public DataItem(string dataItemId, string dataString) {
            // The same Id rule applies here; the data string may be null.
            if (string.IsNullOrEmpty(dataItemId)) {
                throw new ArgumentException(Resources.DS_DataStoreException_ItemIdNullOrEmpty, "dataItemId");
            }
            _id = dataItemId;
            _dataString = dataString;
        }

        #endregion

        #region Properties

        ///<summary>
        /// This property is read only. It returns the identifier of this item.
        ///</summary>
        public string Id {
            get { return _id; }
        }

        ///<summary>
        /// Gets or sets the data held by this item as a string.
        ///</summary>
        public string DataString {
            get { return _dataString; }
            set { _dataString = value; }
        }

        /// <summary>
        /// This property is used to specify a Lock
        /// </summary>
        /// <value>
        /// If this property has a value, then the item is locked using that cookie and no
        /// other user is allowed to access this item until the lock is released.
        /// Setting it also records the lock time.
        /// </value>
        public int? Cookie {
            get { return _cookie; }
            set {
                _cookie = value;
                // Setting a cookie stamps the lock time with local time, and clearing it to null
                // also clears the lock time, so the two stay in step. Setting the same cookie
                // again moves the lock time forward.
                _lockTime = _cookie != null
                            ? DateTime.Now
                            : (DateTime?) null;
            }

        }

        /// <summary>
        /// Returns the current locked state of this item
        /// </summary>
        /// <value>
        /// If this property is true, then the item holds a cookie and no
        /// other user is allowed to access this item until the lock is released
        /// </value>
        public bool IsLocked {
            // Locked means only that a cookie is held; the lock time plays no part here.
            get { return _cookie != null; }
        }

        /// <summary>
        /// Represents the date/time when this <see cref="DataItem"/> was created.
        /// </summary>
        public DateTime CreationDate {
            get {
                return _creationDate;
            }
            set {
                _creationDate = value;
            }
        }

        /// <summary>
        /// Represents the date/time when this <see cref="DataItem"/> was last modified.
        /// </summary>
        public DateTime LastModificationDate {
            get {
                return _lastModificationDate;
            }
            set {
                _lastModificationDate = value;
            }
        }

        /// <summary>
        /// Represents the name of the person who created this <see cref="DataItem"/>.
        /// </summary>
        public string CreatedBy {
            get {
                return _createdBy;
            }
            set {
                _createdBy = value;
            }
        }

        /// <summary>
        /// Represents the name of the person who last modified this <see cref="DataItem"/>.
        /// </summary>
        public string LastModifiedBy {
            get {
                return _lastModifiedBy;
            }
            set {
                _lastModifiedBy = value;
            }
        }

        #endregion

        #region Internal Properties
        /// <summary>
        /// This is set only through Cookie, so it stays null whenever the item is unlocked.
        /// </summary>
        internal DateTime? LockTime {
            get {
                return _lockTime;
            }
        }

        /// <summary>
        /// This defaults to Guid.Empty until a store assigns it. Items with the same Id count as
        /// equal only when this value also matches.
        /// </summary>
        internal Guid DataStoreID {
            get {
                return _dataStoreID;
            }
            set {
                _dataStoreID = value;
            }
        }
        #endregion

        #region Overrides from Object

        public Object Clone() {
            // The copy is shallow. The strings and nullable values are immutable, so the clone
            // shares nothing that can change under it, and it keeps the lock cookie, lock time and
            // store ID.
            DataItem result = (DataItem) MemberwiseClone();
            return (result);
        }

        public override int GetHashCode() {
            // The hash comes from the Id with case ignored, as in Equals, so two items that Equals
            // treats as equal because only their Id case differs hash alike.
            var result = StringComparer.OrdinalIgnoreCase.GetHashCode(_id ?? string.Empty);
            return (result);
        }

        #endregion

        #region ToString

        public override string ToString() {
            // Lock time is formatted with the invariant culture so the text does not depend on the
            // machine's regional settings. It is left out when no lock is held.
            return "{ID: " + _id + ", IsLocked: " + IsLocked +
                   (_lockTime != null
                        ? ", LockTime: " + _lockTime.Value.ToString(CultureInfo.InvariantCulture)
                        : string.Empty) +
                   "}";
        }

        #endregion

        #region IEquatable<DataItem> Members

        /// <summary>
        /// Determines whether the specified <paramref name="other" />,
        /// <seealso cref="DataItem"/> is equal to the current <seealso cref="DataItem"/>.
        /// </summary>
        /// <param name="other">The <seealso cref="DataItem"/> to compare with the current <seealso cref="DataItem"/>.</param>
        /// <returns>
        /// <c>true</c> if the <paramref name="other" /> is same <seealso cref="DataItem"/> <see cref="DataItem"/>; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(DataItem other) {
            if (other == null) {
                return false;
            }
            // Equality requires the same store and an Id match that ignores case, so "Sample1" and
            // "SAMPLE1" in one store are equal, while the same Id in two stores is not.
            // DataString, lock and audit fields play no part.
            return _dataStoreID == other._dataStoreID && string.Equals(_id, other._id, StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }
    #endregion
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.ServiceModel;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

namespace Agilent.DataStore
{
    /// <summary>
    /// Provides abstract base for all data store implementations such as file, memory or database stores. 
    /// </summary>
    /// <remarks>
    /// In order to use the data-store, a client must create a specialized store such as file-store, memory-store or database-store
    /// which is responsible for handling the creation, storage, asynchronous access to data items. 
    /// 
    /// As a stateful service, we track the context in which these methods are invoked so that we can impose some simple conditions such
    /// as to dis-allow the the client from overwriting an existing id if he does not want to acquire a lock. Another condition is to
    /// require the client to acquire a lock before it can save a data-item. These simple conditions can help us not to blindly consume data
    /// but rather think about the data-item lifetime and utility. 
    /// </remarks>
    [Guid("4A358F0D-08F7-4ef3-A6B8-D78D968993C1")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(false)]
    public abstract class DataStoreBase: MarshalByRefObject, IEquatable<DataStoreBase>
    {
        #region Fields
        /// <summary>
        /// Fixed at construction and never changed; it is stamped onto every cached item as
        /// DataStoreID and is the sole basis of equality and hashing.
        /// </summary>
        private Guid _instanceID;
        private IDataStoreInfo _storeInfo;
        /// <summary>
        /// Built lazily on first access through DataItemCache; never read this field directly,
        /// since it stays null until then.
        /// </summary>
        private Dictionary<string, DataItem> _dataItemCache;		
        #endregion

        #region Abstract functions

        /// <summary>
        /// Decides key matching for the cache, so a case-insensitive comparer makes ids that differ
        /// only in case refer to the same item.
        /// </summary>
        protected abstract StringComparer GetStringComparer();
        /// <summary>
        /// Called once, on first cache access. Returning null makes the cache fail to build; null
        /// entries are skipped, and a repeated id keeps the last one.
        /// </summary>
        protected abstract IEnumerable<DataItem> CreateDataItems();
        /// <summary>
        /// Always receives clones of every cached item, so the back end can keep or change them
        /// without touching cache state.
        /// </summary>
        protected abstract void StoreDataItems(IEnumerable<DataItem> dataItems);

        #endregion

        #region Constructor
        /// <summary>
        /// To be inherited only by datastore assembly
        /// </summary>
        /// <param name="storeInfo">type of store</param>
        protected DataStoreBase(IDataStoreInfo storeInfo)
        {
            // The trace module is set before the first Entry call so that all construction tracing
            // lands under this store's key.
            TraceMe.TR_SET_MODULE(Constants.TraceKey);

            TraceMe.Entry(TraceLevel.Low, "DataStoreBase..ctor");

            try
            {
                if (storeInfo == null)
                {
                    throw new ArgumentNullException("storeInfo", Resources.DS_DSB_NullStoreInfo);
                }

                _storeInfo = storeInfo;
                // Each instance gets a new id, so two stores built from the same info still
                // compare as unequal.
                _instanceID = Guid.NewGuid();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Err, "DataStoreBase..ctor", "Exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Low, "DataStoreBase..ctor");
            }
        }

        #endregion
        /// <summary>
        /// Id can be checked for equality because it is unique to each instance.
        /// </summary>
        public Guid InstanceID
        {
            get
            {
                return _instanceID;
            }
        }

        #region Methods
        /// <summary>
        /// Locks the item
        /// </summary>
        /// <param name="dataItemId">data item to be locked exclusively for editing</param>
        public int AcquireLock(string dataItemId)
        {
            TraceMe.Entry(TraceLevel.Low, "DataStoreBase.AcquireLock");

            try
            {
                ThrowHelper.ThrowIfNullOrEmpty(dataItemId, Resources.DS_DataStoreException_ItemIdNullOrEmpty);

                // Locking an id that is not in the cache throws DataItemNotFound; an item must be
                // stored once before it can be locked.
                DataItem item = GetDataItem(dataItemId);

                // Only one holder at a time; a second acquire fails until the lock is released,
                // even for the caller who already holds it.
                if(item.IsLocked)
                {
                    DataItemLockError err = new DataItemLockError(dataItemId);
                    throw new FaultException<DataItemLockError>(err, new FaultReason(err.Message));
                }

                // The cookie is an int derived from a fresh Guid hash, so it is hard to guess, but
                // two locks can still get the same value by chance.
                item.Cookie = Guid.NewGuid().GetHashCode();
                return item.Cookie.Value;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Err, "DataStoreBase.AcquireLock", "Exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Low, "DataStoreBase.AcquireLock");
            }
        }

        /// <summary>
        /// Stores the data for which a lock was previously acquired
        /// </summary>
        /// <param name="item">Data to be stored</param>
        /// <param name="cookie">Cookie from AcquireLock result</param>
        public void StoreData(DataItem item, int cookie)
        {
            TraceMe.Entry(TraceLevel.Low, "DataStoreBase.StoreData(2 args)");

            try
            {
                // Both checks use the same id resource message, so a null item and an empty id
                // report the same text.
                ThrowHelper.ThrowIf(item == null, Resources.DS_DataStoreException_ItemIdNullOrEmpty);
                ThrowHelper.ThrowIfNullOrEmpty(item.Id, Resources.DS_DataStoreException_ItemIdNullOrEmpty);

                DataItem currentItem;
                // Three paths: locked (the cookie must match), unlocked (falls through to the
                // cookie-less overload), and new (that overload creates it).
                if(TryGetDataItem(item.Id, out currentItem))
                {
                    if(currentItem.IsLocked)
                    {
                        // A wrong cookie is rejected before any field changes, so a failed call
                        // leaves the cached item untouched.
                        if (currentItem.Cookie != cookie)
                        {
                            throw new FaultException<DataItemLockError>(new DataItemLockError(currentItem.Id, Resources.DS_DataStoreException_StoreDataInvalidCookie), new FaultReason(Resources.DS_DataStoreException_StoreDataInvalidCookie));
                        }

                        // update only changeable info
                        currentItem.DataString = item.DataString;
                        // Id, creation date, store id and cookie are kept as they are, so the lock
                        // stays held after a save and must be released separately.
                        currentItem.LastModifiedBy = item.LastModifiedBy;

                        // last modification
                        currentItem.LastModificationDate = DateTime.Now.ToUniversalTime();                        

                        // The whole cache is written, not just this item, so each save rewrites
                        // every entry through the back end.
                        StoreDataItems(DataItemCache.Select(d => (DataItem)d.Value.Clone()));
                    }
                    else
                    {
                        // last modification occured
                        item.LastModificationDate = DateTime.Now.ToUniversalTime();

                        // not locked but item available. so looks like we're updating this item now
                        StoreData(item);
                    }
                }
                else
                {
                    // item not available, so looks like we're saving it for the first time
                    item.LastModificationDate = DateTime.Now.ToUniversalTime();

                    // The one-argument overload stamps CreationDate and LastModificationDate
                    // itself, so the stamp set just before is overwritten on the cached copy.
                    StoreData(item);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Err, "DataStoreBase.StoreData(2 args)", "Exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Low, "DataStoreBase.StoreData(2 args)");
            }
        }

        /// <summary>
        /// Release the lock on the item to let others modify it
        /// </summary>
        /// <param name="dataItemId">Id of item to unlock</param>
        /// <param name="cookie">Cookie from AcquireLock result</param>
        public void ReleaseLock(string dataItemId, int cookie)
        {
            TraceMe.Entry(TraceLevel.Low, "DataStoreBase.ReleaseLock");

            try
            {
                ThrowHelper.ThrowIfNullOrEmpty(dataItemId, Resources.DS_DataStoreException_ItemIdNullOrEmpty);
                // Releasing an unknown id throws DataItemNotFound instead of a lock error.
                DataItem item = GetDataItem(dataItemId);

                if(!item.IsLocked)
                {
                    string msg = string.Format(Resources.DS_DataStoreException_ReleaseLock_NoLock, dataItemId);
                    throw new FaultException<DataItemLockError>(new DataItemLockError(dataItemId, msg), new FaultReason(msg));
                }

                // Cookie.Value is safe here only because the IsLocked check above has already
                // ruled out a released item.
                if (item.Cookie.Value != cookie)
                {
                    throw new FaultException<DataItemLockError>(new DataItemLockError(dataItemId, Resources.DS_DataStoreException_StoreDataInvalidCookie), new FaultReason(Resources.DS_DataStoreException_StoreDataInvalidCookie));
                }

                // Clearing the cookie is what unlocks the item; release changes only the cache and
                // does not call StoreDataItems.
                item.Cookie = null;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Err, "DataStoreBase.ReleaseLock", "Exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Low, "DataStoreBase.ReleaseLock");
            }
        }

        /// <summary>
        /// store the data iff it is not locked. If it is locked, throw exception.
        /// </summary>
        /// <param name="item">Data to store</param>
        public void StoreData(DataItem item)
        {
            TraceMe.Entry(TraceLevel.Low, "DataStoreBase.StoreData(1 args)");

            try
            {
                ThrowHelper.ThrowIf(item == null, Resources.DS_DataStoreException_ItemIdNullOrEmpty);
                ThrowHelper.ThrowIfNullOrEmpty(item.Id, Resources.DS_DataStoreException_ItemIdNullOrEmpty);

                DataItem currentItem;

                if(!DataItemCache.TryGetValue(item.Id, out currentItem))
                {
                    // The caller's object is cloned, so later changes made by the caller do not
                    // reach the cache without another store call.
                    currentItem = item.Clone() as DataItem;
                    currentItem.DataStoreID = _instanceID;
                    currentItem.CreationDate = DateTime.Now.ToUniversalTime();
                    currentItem.LastModificationDate = currentItem.CreationDate;
                    currentItem.DataStoreID = _instanceID;
                    DataItemCache[item.Id] = currentItem;
                }
                else
                {
                    // cannot modify locked item without correct cookie.		
                    if(currentItem.IsLocked)
                    {
                        // A locked item can be changed only through the overload that takes the
                        // cookie; this one always refuses it.
                        throw new FaultException<DataItemLockError>(new DataItemLockError(item.Id, Resources.DS_DataStoreException_StoreDataCookieNeeded), new FaultReason(Resources.DS_DataStoreException_StoreDataCookieNeeded));
                    }						

                    // Only DataString and LastModifiedBy are copied from the caller; the other
                    // fields of an existing item stay as they were.
                    currentItem.LastModifiedBy = item.LastModifiedBy;
                    currentItem.LastModificationDate = DateTime.Now.ToUniversalTime();
                    currentItem.DataString = item.DataString;
                }

                // The new or changed entry is already in the cache before persisting, so if
                // StoreDataItems throws, the cache keeps the change that was not persisted.
                StoreDataItems(DataItemCache.Select(d => (DataItem)d.Value.Clone()));
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Err, "DataStoreBase.StoreData(1 args)", "Exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Low, "DataStoreBase.StoreData(1 args)");
            }
        }

        /// <summary>
        /// Returns a clone, so editing the result does not change the store; changes have to go
        /// back through StoreData.
        /// </summary>
        public DataItem GetData(string dataItemId)
        {
            TraceMe.Entry(TraceLevel.Low, "DataStoreBase.GetData");

            try
            {
                // A null or empty id throws inside GetDataItem, and a missing id throws
                // DataItemNotFound.
                DataItem item = GetDataItem(dataItemId);
                return item.Clone() as DataItem;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Err, "DataStoreBase.GetData", "Exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Low, "DataStoreBase.GetData");
            }
        }

        /// <summary>
        /// The name and scope of the store
        /// </summary>
        public IDataStoreInfo GetStoreInfo()
        {
            TraceMe.Entry(TraceLevel.Low, "DataStoreBase.GetStoreInfo");
            TraceMe.Exit(TraceLevel.Low, "DataStoreBase.GetStoreInfo");
            return _storeInfo;
        }

        #endregion

        #region Private members
        /// <summary>
        /// Retrieve item by Id
        /// </summary>
        /// <param name="dataItemId">Id of item to retrieve</param>
        /// <param name="item">Item to output</param>
        /// <returns></returns>
        private bool TryGetDataItem(string dataItemId, out DataItem item)
        {
            TraceMe.Entry(TraceLevel.Register, "DataStoreBase.TryGetDataItem");
            try
            {
                ThrowHelper.ThrowIfNullOrEmpty(dataItemId, Resources.DS_DataStoreException_ItemIdNullOrEmpty);

                // An id mapped to null counts as not found, but the null entry is still left in
                // the dictionary.
                bool found = DataItemCache.TryGetValue(dataItemId, out item) && (item != null);
                return(found);                
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Err, "DataStoreBase.TryGetDataItem", "Exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Register, "DataStoreBase.TryGetDataItem");
            }
        }

        /// <summary>
        /// Retrieve item by key.
        /// </summary>
        /// <param name="dataItemId">Id to retrieve</param>
        /// <returns>the named item</returns>
        /// <exception cref="DataItemNotFound" /> if no item exists with the given key
        private DataItem GetDataItem(string dataItemId)
        {
            TraceMe.Entry(TraceLevel.Register, "DataStoreBase.GetDataItem");
            try
            {
                ThrowHelper.ThrowIfNullOrEmpty(dataItemId, Resources.DS_DataStoreException_ItemIdNullOrEmpty);

                DataItem dataItem;
                if (!TryGetDataItem(dataItemId, out dataItem) ||
                     dataItem == null)
                {                    
                    // The exception is thrown through ThrowHelper, so the return below is reached
                    // only when an item was found.
                    ThrowHelper.Throw<DataItemNotFound>(Resources.DS_DataStoreException_DataIDNotPresent, dataItemId);
                }

                return dataItem;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.Err, "DataStoreBase.GetDataItem", "Exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Register, "DataStoreBase.GetDataItem");
            }
        }
        #endregion

        #region Protected members
        /// <summary>
        /// Cache containing Id and the corresponding item that is returned.
        /// </summary>
        /// <remarks>Assume that only standard get/set property accessors will used on the item objects</remarks>
        private Dictionary<string, DataItem> DataItemCache
        {
            get
            {
                TraceMe.Entry(TraceLevel.Register, "DataStoreBase.DataItemCache");
                try
                {
                    if (_dataItemCache != null)
                    {
                        return _dataItemCache;
                    }

                    TraceMe.TracePrint(TraceLevel.Notice, "DataStoreBase.DataItemCache", "#INFO: Creating DataItemCache since it is unavailable.");

                    // If CreateDataItems throws or yields null, _dataItemCache stays null and the
                    // next access tries the build again.
                    var items = CreateDataItems();

                    if (items == null)
                    {
                        TraceMe.TracePrint(TraceLevel.Err, "DataStoreBase.DataItemCache", "#ERROR: base class failed to create DataItemCache.");
                        ThrowHelper.ThrowDataStoreException(Resources.DS_DataStoreException_FailedToCreateCache);

                    }

                    var comparer = GetStringComparer();
                    // The field is assigned before it is filled; if the loop throws, the catch
                    // below clears it so the next access rebuilds the cache.
                    _dataItemCache = new Dictionary<string, DataItem>(comparer);
                    foreach (var item in items)
                    {
                        if(item == null)
                        {
                            TraceMe.TracePrint(TraceLevel.Err, "DataStoreBase.DataItemCache", "#WARNING: Base class created null DataItem.");
                            continue;   // weird
                        }

                        // Loaded items are claimed by this instance, replacing any DataStoreID
                        // they came with.
                        item.DataStoreID = this._instanceID; // associate every new cache item
                        
                        // With a duplicate id the later item replaces the earlier one, following
                        // the order CreateDataItems yields them in.
                        if(_dataItemCache.ContainsKey(item.Id))
                        {
                            TraceMe.TracePrint(TraceLevel.Err, "DataStoreBase.DataItemCache", "#WARNING: Base class created duplicate DataItem overriting old DataItem with new one.");
                            _dataItemCache[item.Id] = item;
                        }
                        else
                        {
                            _dataItemCache.Add(item.Id, item);
                        }
                    }

                    return _dataItemCache;
                }
                catch (Exception ex)
                {
                    TraceMe.TracePrint(TraceLevel.Err, "DataStoreBase.DataItemCache", "Exception: " + ex.Message);
                    _dataItemCache = null;
                    throw;
                }
                finally
                {
                    TraceMe.Exit(TraceLevel.Register, "DataStoreBase.DataItemCache");
                }
            }
        }
        #endregion

        #region Equality
        public bool Equals(DataStoreBase other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Equality is by instance id only; store info and cache contents are ignored.
            return other.InstanceID == _instanceID;
        }

        public override int GetHashCode()
        {
            // Matches Equals: equal stores share an instance id and so share a hash.
            return _instanceID.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            DataStoreBase o = obj as DataStoreBase;
            return Equals(o);
        }

        #endregion

        public override string ToString()
        {
            // Store info was checked for null in the constructor, so only a null Name or Scope
            // value can make this text incomplete.
            return "{DataStore:" + _storeInfo.Name + ", Scope:" + _storeInfo.Scope + "}";
        }
    }
}

namespace Agilent.DataStore
{
    using System;
    using System.Runtime.InteropServices;
    using System.ServiceModel;
    using Agilent.DataStore.Xml;

    /// <summary>
    /// Data store scope.
    /// </summary>
    [Guid("4DF85D01-F425-4fbc-B434-FEE2C2C8F8E9")]
    [ComVisible(true)]
    [Flags]
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public enum DataStoreScope 
    {
        /// <summary>
        /// Stored to be accessible to any user.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Global = 0x000000001,

        /// <summary>
        /// Stored to be accessible to a given user for any instruments they are logged into.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        UserLocal = 0x000000002,

        /// <summary>
        /// Stored to be accessible to all users of an instrument.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        InstrumentLocal = 0x000000004,

        /// <summary>
        /// Stored for the methods run on an instrument: the scope the driver data store of part 034 uses.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Method = 0x000000008,

        /// <summary>
        /// Stored to be accessible on this machine only.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        StrictlyLocal = 0x000000010,
    }

    /// <summary>
    /// This interface defines a base interface for all the data items
    /// which are stored using DataStore.
    /// </summary>
    public interface IDataItem
    {
        /// <summary>
        /// This method should return the unique id of the dataItem.
        /// Once the data item is created, the id should always be the same.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// This get/set property provides an access to data directly as string.
        /// This can help us to provide better performance when data is very big or
        /// more than one connection tries to access and modify it.
        /// </summary>
        string DataString { get; set; }

        /// <summary>
        /// Gets creation date of the data item.
        /// </summary>
        DateTime CreationDate { get; }

        /// <summary>
        /// Gets lasting modification date of the data item.
        /// </summary>
        DateTime LastModificationDate { get; }

        /// <summary>
        /// Represents the id of the user who has originally created data item.
        /// </summary>
        string CreatedBy { get; }

        /// <summary>
        /// Represents the id of the user who has recently modified the data item.
        /// </summary>
        string LastModifiedBy { get; }   
    }
    
    /// <summary>
    /// This interface defines the services provided by
    /// a data item. Whenever a data item is stored in
    /// data sotre will get a new cookie associated to it.
    /// </summary>
    public interface ILockableDataItem : IDataItem
    {
        /// <summary>
        /// Gets the cookie.
        /// </summary>
        int? Cookie { get; }

        /// <summary>
        /// Returns true if the data item is locked.
        /// </summary>
        bool IsLocked { get; }
    }

    /// <summary>
    /// This interface defines the required services provided
    /// by the data store. A data store can have more than one 
    /// data items. These can be stored or retrived under this data store.
    /// </summary>
    [Guid("8841E8F4-2EF7-4ddf-9498-9E650C510AF5")]
    [ComVisible(true)]
    [ServiceContract]
    public interface IDataStore
    {
        /// <summary>
        /// Stores the data into the data store.
        /// </summary>
        /// <param name="storeScope">
        /// DataStoreScope to be used for the data item store.
        /// </param>
        /// <param name="dataItemId">
        /// data item id.
        /// </param>
        /// <param name="dataItem">
        /// Data to be stored. It can be the JSON string, XML string or an encrypted string
        /// representing the data.
        /// </param>
        [OperationContract]
        [FaultContract(typeof(DataStoreError))]
        [FaultContract(typeof(DataItemLockError))]
        void StoreData(DataStoreScope storeScope, string dataItemId, string dataItem);

        /// <summary>
        /// Retrieve the data for the given data item.
        /// </summary>
        /// <param name="storeScope">
        /// DataStoreScope to be used for the data item store.
        /// </param>
        /// <param name="dataItemId">
        /// data item id.
        /// </param>
        /// <returns>
        /// Requested data. It can be a JSON string, XML string or an encrypted string
        /// representing the data.
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(DataItemNotFound))]        
        [FaultContract(typeof(DataStoreError))]
        string GetData(DataStoreScope storeScope, string dataItemId);

        /// <summary>
        /// Gets the name of the data store.
        /// </summary>
        /// <returns>
        /// name of the data store.
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(DataStoreError))]
        string GetStoreName();
    }

    /// <summary>
    /// This interface defines the required services provided by the lockable data store. 
    /// A data store can have more than one data items. 
    /// These can be stored or retrieved under this data store.
    /// A lockable data store can associate a unique lock to the data item.
    /// To access the data store and modify the data item securely one must provide
    /// the cookie for it.
    /// </summary>
    [Guid("90D76008-DED7-445e-B3BB-53C14E260CEB")]
    [ComVisible(true)]
    [ServiceContract]
    public interface ILockableDataStore : IDataStore
    {
        /// <summary>
        /// Acquire lock on the instance of the data item with the specified id.
        /// </summary>
        /// <param name="storeScope">
        /// DataStoreScope to be used for the data item store.
        /// </param>
        /// <param name="dataItemId">
        /// data item id.
        /// </param>
        /// <returns>
        /// A unique lock id.
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(DataItemNotFound))]
        [FaultContract(typeof(DataItemLockError))]
        [FaultContract(typeof(DataStoreError))]
        int AcquireLock(DataStoreScope storeScope, string dataItemId);

        /// <summary>
        /// Stores the data into the data store.
        /// </summary>
        /// <param name="storeScope">
        /// DataStoreScope to be used for the data item store.
        /// </param>
        /// <param name="dataItemId">
        /// data item id.
        /// </param>
        /// <param name="dataItem">
        /// Data to be stored. It can be the JSON string, XML string or an encrypted string
        /// representing the data.
        /// </param>
        /// <param name="cookie">
        /// The cookie to access a data item securely.
        /// </param>
        [OperationContract(Name = "LockableStoreData")]
        [FaultContract(typeof(DataItemLockError))]
        [FaultContract(typeof(DataStoreError))]
        void StoreData(DataStoreScope storeScope, string dataItemId, string dataItem, int cookie);

        /// <summary>
        /// Releases the lock on the data item.
        /// </summary>
        /// <param name="storeScope">
        /// DataStoreScope to be used for the data item store.
        /// </param>
        /// <param name="dataItemId">
        /// data item id.
        /// </param>
        /// <param name="cookie">
        /// A unique lock id.
        /// </param>
        [OperationContract]
        [FaultContract(typeof(DataItemLockError))]
        [FaultContract(typeof(DataItemNotFound))]        
        [FaultContract(typeof(DataStoreError))]
        void ReleaseLock(DataStoreScope storeScope, string dataItemId, int cookie);
    }

    /// <summary>
    /// This interface would be implemented by all the data store info classes.
    /// data store info class provides additional information about the store.
    /// </summary>
    [Guid("C9C2CF2A-7A8F-4c6e-8140-8EB3148B816D")]
    [ComVisible(true)]
    public interface IDataStoreInfo
    {
        /// <summary>
        /// Gets the name of the data store.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        string Name { get; }

        /// <summary>
        /// Gets the scope of the data store.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        DataStoreScope Scope { get; }

        /// <summary>
        /// Gets the location of the data store.
        /// depending on the underlying implementation.
        /// It may mean file path etc.
        /// </summary>
        string Location { get; }
      
        /// <summary>
        /// Gets the additional data store details if any.
        /// Each concrete implementation may populate this 
        /// differently.
        /// </summary>
        string ExtraInfo { get; }
    }
}

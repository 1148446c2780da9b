/*------------------------------------------------------------------------------
* This class is a façade service to make the XML store WCF compatible.
*------------------------------------------------------------------------------*/
namespace Agilent.DataStore.Xml
{
    using System.Collections.Generic;
    using System.ServiceModel;
    using System;
    using System.IO;
    using System.Text;
    using Agilent.Communication;
    using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

    /// <summary>
    /// Faade service for XML data store services.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class XmlDataStoreService : MarshalByRefObject,  ILockableDataStore
    {
        /// <summary>
        /// Data store info.
        /// </summary>
        private IDataStoreInfo _storeInfo;

        /// <summary>
        /// Data stores represented by corresponding XmlDataStore indexed by scope. 
        /// </summary>
        private Dictionary<DataStoreScope, XmlDataStore> _dataStores;

        /// <summary>
        /// User local data stores.
        /// </summary>
        private Dictionary<string, XmlDataStore> _userStores;

        /// <summary>
        /// Initializes a new instance of the XmlDataStoreService class from given IDataStoreInfo.
        /// </summary>
        /// <param name="storeInfo">
        /// IDataStoreInfo instance
        /// </param>
        public XmlDataStoreService(IDataStoreInfo storeInfo)
        {
            TraceMe.TR_SET_MODULE(Constants.TraceKey);
            TraceMe.Entry(5, "XmlDataStoreService..ctor");

            try
            {
                // Check storeInfo argument before using it
                ThrowHelper.ThrowArgumentNullIfNull(storeInfo, "storeInfo", Resources.XmlDataStoreService_StoreInfoNull);
               
                // Assign the valid store info.
                _storeInfo = storeInfo;
                // The capacity of three matches the three scope flags; UserLocal is never put here
                // and lives in _userStores instead.
                _dataStores = new Dictionary<DataStoreScope, XmlDataStore>(3);

                // Create the multiple instance of the XmlDataStore, indexed by its respective scope.
                foreach (DataStoreScope scope in Enum.GetValues(typeof(DataStoreScope)))
                {
                    // Scope is a flag set, so each enum value that is switched on in the
                    // configured scope gets its own store. UserLocal is skipped because its file
                    // depends on the caller and is made on demand.
                    if ((storeInfo.Scope & scope) != 0 && scope != DataStoreScope.UserLocal)
                    {
                        // Create a new DataStoreInfo, according to the scope.
                        DataStoreInfo info = new DataStoreInfo();
                        info.Name = storeInfo.Name;
                        info.Scope = scope;

                        // Calculate the directory path on the basis of scope, than append the start look up store name to create 
                        // complete store file location for the scope.
                        string dirPath = Path.Combine(storeInfo.Location, scope.ToString());
                        // For example, a location of C:\Data with scope Global gives
                        // C:\Data\Global\GlobalXmlDataStore.xml.
                        info.Location = Path.Combine(dirPath, scope.ToString() + "XmlDataStore.xml");

                        // instantiate the appropriate instance of the XmlDataStore according to the scope.
                        XmlDataStore xmlStore = new XmlDataStore(info);
                        // Any failure in a child constructor, such as an empty location, leaves
                        // the service unconstructed.
                        _dataStores[scope] = xmlStore;
                    }
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "XmlDataStoreService..ctor", "Exception: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "XmlDataStoreService..ctor");
            }
        }

        #region IDataStore Members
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
        public int  AcquireLock(DataStoreScope storeScope, string dataItemId)
        {
            TraceMe.Entry(5, "XmlDataStoreService.AcquireLock");

            try
            {
                // Locks and cookies belong to the per-scope store, so the same id locked under one
                // scope is unrelated to that id under another.
                XmlDataStore dataStore = GetDataStoreFromScope(storeScope);
                return dataStore.AcquireLock(dataItemId);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "XmlDataStoreService.AcquireLock", "Exception: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "XmlDataStoreService.AcquireLock");
            }
        }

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
        public void StoreData(DataStoreScope storeScope, string dataItemId, string dataItem, int cookie)
        {
            TraceMe.Entry(5, "XmlDataStoreService.StoreData(4 args)");

            try
            {
                XmlDataStore dataStore = GetDataStoreFromScope(storeScope);
                // The creating and modifying user are both set to the caller, and the shared store
                // decides how an existing item is updated.
                DataItem diData = CreateDataItem(dataItemId, dataItem);
                dataStore.StoreData(diData, cookie);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "XmlDataStoreService.StoreData(4 args)", "Exception: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "XmlDataStoreService.StoreData(4 args)");
            }
        }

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
        public void ReleaseLock(DataStoreScope storeScope, string dataItemId, int cookie)
        {
            TraceMe.Entry(5, "XmlDataStoreService.ReleaseLock");
            try
            {
                XmlDataStore dataStore = GetDataStoreFromScope(storeScope);
                dataStore.ReleaseLock(dataItemId, cookie);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "XmlDataStoreService.ReleaseLock", "Exception: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "XmlDataStoreService.ReleaseLock");
            }
        }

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
        public void StoreData(DataStoreScope storeScope, string dataItemId, string dataItem)
        {
            TraceMe.Entry(5, "XmlDataStoreService.StoreData(3 args)");
            try
            {
                XmlDataStore dataStore = GetDataStoreFromScope(storeScope);
                DataItem diData = CreateDataItem(dataItemId, dataItem);
                dataStore.StoreData(diData);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "XmlDataStoreService.StoreData(3 args)", "Exception: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "XmlDataStoreService.StoreData(3 args)");
            }
        }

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
        public string GetData(DataStoreScope storeScope, string dataItemId)
        {
            TraceMe.Entry(5, "XmlDataStoreService.GetData");

            try
            {
                XmlDataStore dataStore = GetDataStoreFromScope(storeScope);
                // A missing item is reported by the store itself, not by this method, which only
                // takes its DataString.
                return dataStore.GetData(dataItemId).DataString;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "XmlDataStoreService.GetData", "Exception: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "XmlDataStoreService.GetData");
            }
        }

        /// <summary>
        /// Gets the name of the data store.
        /// </summary>
        /// <returns>
        /// name of the data store.
        /// </returns>
        public string GetStoreName()
        {
            TraceMe.Entry(5, "XmlDataStoreService.GetStoreName");

            try
            {
                return _storeInfo.Name;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "XmlDataStoreService.GetStoreName", "Exception: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "XmlDataStoreService.GetStoreName");
            }
        }

        /// <summary>
        /// Gets the store info.
        /// </summary>
        /// <returns>
        /// store information.
        /// </returns>
        public IDataStoreInfo GetSoreInfo()
        {
            // This is the configured info holding the base folder and combined scopes, not the
            // info of any single per-scope store.
            return _storeInfo;
        } 
        #endregion

        /// <summary>
        /// Gets the name of the user on the basis of DataStoreScope used.
        /// </summary>
        /// <param name="scope">
        /// datastore scope.
        /// </param>
        /// <returns>
        /// user name.
        /// </returns>
        private string GetUserName(DataStoreScope scope)
        {
            string userName = string.Empty;

            // If the scope is not configured, an empty name is returned rather than an error.
            // GetDataStoreFromScope checks the scope first, so it does not reach this path.
            if ((_storeInfo.Scope & scope) == 0)
            {
                return userName;
            }

            // Get the credentials which needs to be used for the current operation.
            System.ServiceModel.ServiceSecurityContext serviceContext = System.ServiceModel.ServiceSecurityContext.Current;

            if (serviceContext == null)
            {
                // ThrowDataStoreException is relied on to throw, since the null context is used on
                // the very next line.
                ThrowHelper.ThrowDataStoreException("Failed to obtain user name from ServiceSecurityContext.");
            }

            if (serviceContext.PrimaryIdentity == null)
            {
                ThrowHelper.ThrowDataStoreException("Failed to obtain user name from ServiceSecurityContext.");
            }

            // The PrimaryIdentity.Name returns the form like "domain\userName"
            return serviceContext.PrimaryIdentity.Name;
        }

        /// <summary>
        /// Creates data item object.
        /// </summary>
        /// <param name="dataItemId">
        /// Id of the data item.
        /// </param>
        /// <param name="dataItemString">
        /// Data.
        /// </param>
        /// <returns>
        /// An instance of DataItem class.
        /// </returns>
        private static DataItem CreateDataItem(string dataItemId, string dataItemString)
        {
            TraceMe.Entry(5, "XmlDataStoreService.CreateDataItem");
            try
            {
                ThrowHelper.ThrowIfNullOrEmpty(dataItemId, Resources.DS_DataStoreException_ItemIdNullOrEmpty);

                DataItem dataItem = new DataItem(dataItemId, dataItemString);

                string userName = null;

                // Unlike GetUserName, a missing security context is tolerated here, and the item
                // is saved with null user fields.
                if (System.ServiceModel.ServiceSecurityContext.Current != null && System.ServiceModel.ServiceSecurityContext.Current.PrimaryIdentity != null)
                {
                    // Get user name from the current security context.
                    userName = System.ServiceModel.ServiceSecurityContext.Current.PrimaryIdentity.Name;
                }
                else
                {
                    TraceMe.TracePrint(1, "XmlDataStoreService.CreateDataItem", "User credentials not supplied, it will not be stored.");
                }
                dataItem.CreatedBy = userName;
                dataItem.LastModifiedBy = userName;

                return dataItem;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "XmlDataStoreService.CreateDataItem", "Exception: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "XmlDataStoreService.CreateDataItem");
            }
        }

        /// <summary>
        /// Gets the XmlDataStore appropriate instance, indexed by a scope. The XmlDataStore instances
        /// are assumed to have been created for each scope supported by the XmlDataStoreService instance
        /// in its constructor. The XmlDataStore file would normally be located in a different folder for each scope.
        /// If the additional scope of contexts is to be supported, the _dataStores dictionary would have to 
        /// be updated in the constructor.
        /// </summary>
        /// <param name="scope">
        /// scope.
        /// </param>
        /// <returns>
        /// An instance of appropriate data store.
        /// </returns>
        private XmlDataStore GetDataStoreFromScope(DataStoreScope scope)
        {
            TraceMe.Entry(5, "XmlDataStoreService.GetDataStoreFromScope");
            try
            {
                XmlDataStore dataStore;

                // Check if the specified data store scope is supported.
                if ((scope & _storeInfo.Scope) == 0)
                {
                    // The trace label names CreateDataItem even though the message comes from this
                    // method.
                    TraceMe.TracePrint(1, "XmlDataStoreService.CreateDataItem", "DataStoreScope '" + scope.ToString() + "' is not supported.");
                    ThrowHelper.ThrowDataStoreException(Resources.XmlDataStoreService_DataStoreScopeNotSupported, scope.ToString());
                }

                // Non-UserLocal scopes have a single instance from the table indexed by scope.
                if (scope != DataStoreScope.UserLocal)
                {
                    // Try to get dataStore instance of XmlDataStore from store table, indexed by scope.
                    if (!_dataStores.TryGetValue(scope, out dataStore))
                    {
                        // This must never happen.
                        ThrowHelper.ThrowDataStoreException("DataStoreScope '" + scope.ToString() + "' is not supported.");
                    }
                }
                else
                {       
                    // UserLocal scope: each username maps to an instance which is created on demand.                    
                    StringBuilder userName = new StringBuilder(GetUserName(scope));
                    // Get the invalid file name chars and replace if any in the user name.
                    foreach (char fileNameCahrToBeReplaced in Path.GetInvalidFileNameChars())
                    {
                        userName.Replace(fileNameCahrToBeReplaced, '_');
                    }

                    // The dictionary is created lazily and used without locking. With a single
                    // service instance, concurrent calls could race on it, depending on the host's
                    // concurrency setting.
                    if (_userStores == null)
                    {
                        // Lookups ignore case so that names which differ only in letter case share
                        // one store and one file, as the Windows file system would anyway.
                        _userStores = new Dictionary<string, XmlDataStore>(StringComparer.OrdinalIgnoreCase);
                    }

                    // Try to get dataStore instance of XmlDataStore from local user stores dictionary.
                    if (!_userStores.TryGetValue(userName.ToString(), out dataStore))
                    {
                        // We haven't one for the given user, create a new one and put it in the dictionary.

                        TraceMe.TracePrint(3, "XmlDataStoreService.GetDataStoreFromScope",
                            "Created UserLocal DataStore for user '" + userName.ToString() + "'");

                        // Create a new DataStoreInfo, according to the scope.
                        DataStoreInfo info = new DataStoreInfo();
                        info.Name = _storeInfo.Name;
                        info.Scope = scope;

                        // Calculate the directory path on the basis of scope, than append the start look up store name to create 
                        // complete store file location for the scope.
                        string scopeDirPath = scope.ToString();
                        string dirPath = Path.Combine(_storeInfo.Location, scopeDirPath);
                        // For example, a location of C:\Data and user DOMAIN_jdoe give
                        // C:\Data\UserLocal\DOMAIN_jdoe.xml.
                        info.Location = Path.Combine(dirPath, userName.ToString() + ".xml");

                        dataStore = new XmlDataStore(info);
                        // Save this UserLocal store in local user store dictionary for later retrievals.
                        _userStores[userName.ToString()] = dataStore;
                    }
                }

                // Every path that leaves dataStore unassigned throws first, so a null is never
                // returned.
                return dataStore;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "XmlDataStoreService.GetDataStoreFromScope", "Exception: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "XmlDataStoreService.GetDataStoreFromScope");
            }
        }
    }
}

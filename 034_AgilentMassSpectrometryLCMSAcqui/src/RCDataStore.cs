/*
 * Exposes a COM-visible client for a remote lockable data store reached over WCF, with a
 * driver-data API layered over the plain store operations. Each public method gets a proxy from
 * GetDataStore, gets a scope from GetDataStoreScope, forwards the call, and traces entry and
 * failures. GetDataStore keeps one channel factory and one proxy in fields and rebuilds them when
 * they fault or close. Most failures are turned into RCDataStoreException through ThrowHelper,
 * which always throws. In read-write mode RequestDriverData returns a lock cookie, and
 * StoreDriverData and UnlockDriverData pass that cookie back to the server.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.TormeZa
{
    #region Using Directives

    using Agilent.DataStore;
    using System;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using TormeZa.Properties;
    using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
    using Agilent.RapidControl.DataInterfaces;

    #endregion

    /// <summary>
    /// RCDataStore class.
    /// </summary>
    [Guid("77188EB1-78B8-42ac-9CA7-1FE1F6501AB4")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class RCDataStore : ITormeZa, ILockableDataStore, IDataStore
    {
        /// <summary>
        /// Data store object.
        /// </summary>
        private ILockableDataStore _store;

        /// <summary>
        /// Channel factory for accessing data store server.
        /// </summary>
        private ChannelFactory<ILockableDataStore> _storeChannel;
        /// <summary>
        /// Module name that the constructor hands to TraceMe.TR_SET_MODULE before it writes its own
        /// entry trace.
        /// </summary>
        internal string c_TraceKey = "RCDriverDataStorage";


        #region Public methods

        /// <summary>
        /// Constructor.
        /// </summary>
        public RCDataStore()
        {
            TraceMe.TR_SET_MODULE(c_TraceKey);
            TraceMe.Entry(0x5, "TormeZa..ctor");
            TraceMe.Exit(0x5, "TormeZa..ctor");
        }

        #endregion

        #region ITormeZa implementation

        /// <summary>
        /// Unlock (release) driver data.
        /// </summary>
        /// <param name="sKey">Key to lock driver data.</param>
        /// <param name="options"><see cref="IRCDriverDataOptions"/> for driver data.</param>
        /// <param name="cookie">Return value of the data lock.</param>
        public void UnlockDriverData(String sKey, IRCDriverDataOptions options, Int32 cookie)
        {
            TraceMe.Entry(0x5, "TormeZa.UnlockDriverData");
            // There are two try levels. The inner one handles errors from the server call itself.
            // The outer one turns whatever escapes, including the inner rethrows, into
            // RCDataStoreException.
            try
            {
                // The proxy is fetched on every call so that a faulted or closed proxy is replaced
                // before it is used.
                ILockableDataStore store = GetDataStore();

                // A null options makes this throw ArgumentNullException, and the outer catch
                // (Exception) wraps that in RCDataStoreException.
                DataStoreScope scope = GetDataStoreScope(options);
                try
                {
                    store.ReleaseLock(scope, sKey, cookie);
                }
                catch (FaultException<DataItemNotFound> ex)
                {
                    // Typed server faults are only traced here and rethrown. They then reach the
                    // outer catch (Exception) and leave as RCDataStoreException, with the unlock
                    // message and the fault as inner exception.
                    TraceMe.TraceException(1, "TormeZa.UnlockDriverData", ex);
                    throw;
                }
                catch (FaultException<DataItemLockError> ex)
                {
                    TraceMe.TraceException(1, "TormeZa.UnlockDriverData", ex);
                    throw;
                }
                catch (FaultException<DataStoreError> ex)
                {
                    TraceMe.TraceException(1, "TormeZa.UnlockDriverData", ex);
                    throw;
                }
                catch (EndpointNotFoundException ex)
                {
                    TraceMe.TraceException(1, "TormeZa.UnlockDriverData", ex);
                    // sKey is formatted into the unlock message, and that whole text then becomes
                    // the argument of DataStoreUnavailable.
                    string msg = string.Format(CultureInfo.CurrentCulture, Resources.DataStoreUnlockItemError, sKey);
                    msg = string.Format(CultureInfo.CurrentCulture, Resources.DataStoreUnavailable, msg);
                    // The RCDataStoreException thrown here is caught by the outer
                    // RCDataStoreException handler, which comes before catch (Exception) and
                    // rethrows it unchanged, so it is not wrapped a second time.
                    ThrowHelper.ThrowRCStoreException(msg, ex);
                }
            }
            catch (RCDataStoreException ex)
            {
                TraceMe.TraceException(1, "TormeZa.UnlockDriverData", ex);
                throw;
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                TraceMe.TraceException(1, "TormeZa.UnlockDriverData", ex);
                // The new message names the key. The exception that caused it stays reachable as
                // the inner exception.
                msg = string.Format(CultureInfo.CurrentCulture, Resources.DataStoreUnlockItemError, sKey);
                ThrowHelper.ThrowRCStoreException(msg, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(0x5, "TormeZa.UnlockDriverData");
            }
        }

        /// <summary>
        /// Store driver data.
        /// </summary>
        /// <param name="KeyID">Key to locked driver data.</param>
        /// <param name="options"><see cref="IRCDriverDataOptions"/> for driver data.</param>
        /// <param name="indata"><see cref="IRCDriverData"/> to be stored.</param>
        /// <param name="incookie">Return value of the data lock.</param>
        public void StoreDriverData(String KeyID, IRCDriverDataOptions options, IRCDriverData indata, Int32 incookie)
        {
            TraceMe.Entry(0x5, "TormeZa.StoreDriverData");
            try
            {
                ILockableDataStore store = GetDataStore();

                DataStoreScope scope = GetDataStoreScope(options);

                try
                {
                    // indata.DriverData is read before the call, so a null indata fails with
                    // NullReferenceException, which the outer catch wraps. incookie is forwarded
                    // unchanged as the lock cookie.
                    store.StoreData(scope, KeyID, indata.DriverData, incookie);
                }
                catch (EndpointNotFoundException ex)
                {
                    TraceMe.TraceException(1, "TormeZa.StoreDriverData", ex);
                    string msg = string.Format(CultureInfo.CurrentCulture, Resources.DataStoreDataItemStoreError, KeyID);
                    msg = string.Format(CultureInfo.CurrentCulture, Resources.DataStoreUnavailable, msg);
                    ThrowHelper.ThrowRCStoreException(msg, ex);
                }
            }
            catch (RCDataStoreException ex)
            {
                TraceMe.TraceException(1, "TormeZa.StoreDriverData", ex);
                throw;
            }
            catch (Exception ex)
            {
                // Every failure other than an unreachable endpoint ends here, including server
                // faults and a null options or indata. It leaves as RCDataStoreException with the
                // store-error message naming KeyID.
                TraceMe.TraceException(1, "TormeZa.StoreDriverData", ex);
                string msg = string.Format(CultureInfo.CurrentCulture, Resources.DataStoreDataItemStoreError, KeyID);
                ThrowHelper.ThrowRCStoreException(msg, ex);
            }
            finally
            {
                TraceMe.Exit(0x5, "TormeZa.StoreDriverData");
            }
        }

        /// <summary>
        /// Request driver data.
        /// </summary>
        /// <param name="sKey">Key to store retrieved driver data.</param>
        /// <param name="options"><see cref="IRCDriverDataOptions"/> for driver data.</param>
        /// <param name="drvData"><see cref="IRCDriverData"/> to store retrieved driver data.</param>
        /// <param name="nCookie">Cookie for data access.</param>
        public void RequestDriverData(String sKey, IRCDriverDataOptions options, ref IRCDriverData drvData, ref Int32 nCookie)
        {
            TraceMe.Entry(0x5, "TormeZa.RequestDriverData");
            try
            {
                ILockableDataStore store = GetDataStore();

                DataStoreScope scope = GetDataStoreScope(options);

                // Stays null when the item did not exist, so drvData then receives null driver
                // data.
                String data = null;
                try
                {
                    data = store.GetData(scope, sKey);
                }
                catch (FaultException<DataItemNotFound>)
                {
                    // A missing item is not reported as an error. It is created on the server with
                    // a null value, and data stays null. This call has no inner handler, so its
                    // failures go to the outer catch and are wrapped.
                    store.StoreData(scope, sKey, null);
                }
                catch (EndpointNotFoundException ex)
                {
                    TraceMe.TraceException(1, "TormeZa.RequestDriverData", ex);
                    // Here the message argument is the exception's own text, not the key.
                    string msg = string.Format(CultureInfo.CurrentCulture, Resources.DataStoreUnavailable, ex.Message);
                    ThrowHelper.ThrowRCStoreException(msg, ex);
                    throw;
                }

                // With a null drvData nothing is locked or returned, and the call only reads the
                // item, or creates it if it is missing.
                if (drvData != null)
                {
                    // Only read-write mode takes a lock. The cookie written to nCookie is the
                    // value that StoreDriverData and UnlockDriverData later forward. In any other
                    // mode nCookie keeps whatever the caller passed.
                    if (options.Mode == EDriverDataMode.DDM_READWRITE)
                    {
                        try
                        {
                            nCookie = store.AcquireLock(scope, sKey);
                        }
                        catch (FaultException<DataItemLockError> ex)
                        {
                            TraceMe.TraceException(1, "TormeZa.RequestDriverData", ex);
                            string msg = string.Format(CultureInfo.CurrentCulture, Resources.DataStoreUnlockItemError, ex.Message);
                            // A failed lock surfaces as RCDataStoreException carrying the server
                            // fault as inner exception. The outer RCDataStoreException catch
                            // passes it on unchanged.
                            ThrowHelper.ThrowRCStoreException(msg, ex);
                            throw;
                        }
                    }

                    // This assignment comes after the lock, so a failed lock in read-write mode
                    // leaves drvData untouched.
                    drvData.DriverData = data;
                }
            }
            catch (RCDataStoreException ex)
            {
                TraceMe.TraceException(1, "TormeZa.RequestDriverData", ex);
                throw;
            }
            catch (Exception ex)
            {
                // Unexpected failures, such as ArgumentNullException for a null options, are
                // wrapped with the store-error message naming sKey.
                TraceMe.TraceException(1, "TormeZa.RequestDriverData", ex);
                string msg = string.Format(CultureInfo.CurrentCulture, Resources.DataStoreDataItemStoreError, sKey);
                ThrowHelper.ThrowRCStoreException(msg, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(0x5, "TormeZa.RequestDriverData");
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Get data store scope object.
        /// </summary>
        private static DataStoreScope GetDataStoreScope(IRCDriverDataOptions options)
        {
            TraceMe.Entry(0x7, "TormeZa.GetDataStoreScope");
            try
            {
                if (options == null)
                {
                    // The first catch below lets this exception through without the extra error
                    // trace. The public callers then wrap it.
                    throw new ArgumentNullException("options", Resources.DataStoreIRCDriverDataOptionsNull);
                }

                Int32 currScope = options.Scope;
                // The result is DataStoreScope.Method in every case. The only requirement on
                // options is that it is non-null.
                DataStoreScope storeScope = DataStoreScope.Method;
                return storeScope;
            }
            catch (ArgumentNullException)
            {
                throw;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, "TormeZa.GetDataStoreScope", ex);
                TraceMe.TraceError(1, "TormeZa.GetDataStoreScope", "Failed to get DataStoreScope.");
                throw;
            }
            finally
            {
                TraceMe.Exit(0x7, "TormeZa.GetDataStoreScope");
            }
        }

        /// <summary>
        /// Get data store scope object.
        /// </summary>
        private static DataStoreScope GetDataStoreScope()
        {
            TraceMe.Entry(0x7, "TormeZa.GetDataStoreScope");
            try
            {
                // This overload serves the ILockableDataStore and IDataStore members, so every one
                // of them sends DataStoreScope.Method to the server.
                DataStoreScope storeScope = DataStoreScope.Method;
                return storeScope;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, "TormeZa.GetDataStoreScope", ex);
                TraceMe.TraceError(1, "TormeZa.GetDataStoreScope", "Failed to get DataStoreScope.");
                throw;
            }
            finally
            {
                TraceMe.Exit(0x7, "TormeZa.GetDataStoreScope");
            }
        }

        /// <summary>
        /// Get data store object.
        /// </summary>
        private ILockableDataStore GetDataStore()
        {
            TraceMe.Entry(0x7, "TormeZa.GetDataStore");
            try
            {
                // Use the singleton store object as much as possible
                if (_storeChannel == null ||
                    (_storeChannel != null && _storeChannel.State == CommunicationState.Faulted))
                {
                    // The factory reads the endpoint configuration named RCDataStore. A new
                    // factory needs a new proxy, so both fields are replaced together on first use
                    // or after the factory has faulted.
                    _storeChannel = new ChannelFactory<ILockableDataStore>("RCDataStore");
                    _store = _storeChannel.CreateChannel();
                }
                else
                {

                    // When the factory is healthy it is reused and only the proxy is checked. If
                    // the proxy is not an IClientChannel, the cast yields null and the proxy is
                    // returned as it is.
                    IClientChannel channel = _store as IClientChannel;
                    if (channel != null)
                    {
                        // A proxy in the Faulted, Closed or Closing state cannot carry further
                        // calls, so a fresh one is made from the existing factory. A proxy in any
                        // other state is reused.
                        if ((channel.State == CommunicationState.Faulted) ||
                            (channel.State == CommunicationState.Closed) ||
                            (channel.State == CommunicationState.Closing))
                        {
                            TraceMe.TraceInfo(0x7, "TormeZa.GetDataStore", "Created new channel. Channel state: " + channel.State.ToString());
                            _store = _storeChannel.CreateChannel();
                        }
                    }
                }
                // The same proxy instance is shared by every call on this object until one of the
                // checks above replaces it.
                return _store;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, "TormeZa.GetDataStore", ex);
                // Any failure here, such as a missing endpoint configuration, becomes
                // RCDataStoreException with DataStoreCanNotBeObtained. The callers'
                // RCDataStoreException handlers pass it on unchanged.
                ThrowHelper.ThrowRCStoreException(Resources.DataStoreCanNotBeObtained, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(0x7, "TormeZa.GetDataStore");
            }
        }
        #endregion

        #region ILockableDataStore Members

        /// <summary>
        /// Unlike the driver-data methods, this method lets typed faults and unexpected exceptions
        /// leave unchanged. Only an unreachable endpoint, or a failure inside GetDataStore, arrives
        /// as RCDataStoreException.
        /// </summary>
        public int AcquireLock(DataStoreScope storeScope, string dataItemId)
        {
            TraceMe.Entry(0x1, "TormeZa.AcquireLock");
            try
            {
                ILockableDataStore store = GetDataStore();

                DataStoreScope scope = GetDataStoreScope();

                return store.AcquireLock(scope, dataItemId);
            }
            catch (FaultException<DataItemNotFound> ex)
            {
                TraceMe.TraceException(1, "TormeZa.AcquireLock", ex);
                throw;
            }
            catch (FaultException<DataItemLockError> ex)
            {
                TraceMe.TraceException(1, "TormeZa.AcquireLock", ex);
                throw;
            }
            catch (FaultException<DataStoreError> ex)
            {
                TraceMe.TraceException(1, "TormeZa.AcquireLock", ex);
                throw;
            }
            catch (EndpointNotFoundException ex)
            {
                TraceMe.TraceException(1, "TormeZa.AcquireLock", ex);
                // The unreachable-endpoint message is built the same way as in UnlockDriverData:
                // first the item text with the key, then that text wrapped in
                // DataStoreUnavailable.
                string msg = string.Format(CultureInfo.CurrentCulture, Resources.DataStoreUnlockItemError, dataItemId);
                msg = string.Format(CultureInfo.CurrentCulture, Resources.DataStoreUnavailable, msg);
                ThrowHelper.ThrowRCStoreException(msg, ex);
                throw;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, "TormeZa.AcquireLock", ex);
                throw;
            }
        }

        /// <summary>
        /// Errors are handled as in UnlockDriverData, so every failure leaves as
        /// RCDataStoreException. The only difference is that the fallback message below is
        /// formatted with an empty item name instead of the key.
        /// </summary>
        public void ReleaseLock(DataStoreScope storeScope, string dataItemId, int cookie)
        {
            TraceMe.Entry(0x1, "TormeZa.ReleaseLock");
            try
            {
                ILockableDataStore store = GetDataStore();

                DataStoreScope scope = GetDataStoreScope();

                try
                {
                    // cookie is forwarded unchanged. It is the value that AcquireLock or
                    // RequestDriverData returned for the same item.
                    store.ReleaseLock(scope, dataItemId, cookie);
                }
                catch (FaultException<DataItemNotFound> ex)
                {
                    TraceMe.TraceException(1, "TormeZa.ReleaseLock", ex);
                    throw;
                }
                catch (FaultException<DataItemLockError> ex)
                {
                    TraceMe.TraceException(1, "TormeZa.ReleaseLock", ex);
                    throw;
                }
                catch (FaultException<DataStoreError> ex)
                {
                    TraceMe.TraceException(1, "TormeZa.ReleaseLock", ex);
                    throw;
                }
                catch (EndpointNotFoundException ex)
                {
                    TraceMe.TraceException(1, "TormeZa.ReleaseLock", ex);
                    string msg = string.Format(CultureInfo.CurrentCulture, Resources.DataStoreUnlockItemError, dataItemId);
                    msg = string.Format(CultureInfo.CurrentCulture, Resources.DataStoreUnavailable, msg);
                    ThrowHelper.ThrowRCStoreException(msg, ex);
                }
            }
            catch (RCDataStoreException ex)
            {
                TraceMe.TraceException(1, "TormeZa.ReleaseLock", ex);
                throw;
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                TraceMe.TraceException(1, "TormeZa.ReleaseLock", ex);
                msg = string.Format(CultureInfo.CurrentCulture, Resources.DataStoreUnlockItemError, string.Empty);
                ThrowHelper.ThrowRCStoreException(msg, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(0x1, "TormeZa.ReleaseLock");
            }
        }

        /// <summary>
        /// This lock-aware write forwards the caller's cookie. Errors are handled as in
        /// StoreDriverData, so an unreachable endpoint and any other failure both end as
        /// RCDataStoreException naming dataItemId.
        /// </summary>
        public void StoreData(DataStoreScope storeScope, string dataItemId, string dataItem, int cookie)
        {
            TraceMe.Entry(0x1, "TormeZa.StoreData");
            try
            {
                ILockableDataStore store = GetDataStore();

                DataStoreScope scope = GetDataStoreScope();

                try
                {
                    // If the server rejects the cookie, the resulting fault is not matched by the
                    // inner handler. It falls to the outer catch (Exception) and is wrapped there.
                    store.StoreData(scope, dataItemId, dataItem, cookie);
                }
                catch (EndpointNotFoundException ex)
                {
                    TraceMe.TraceException(1, "TormeZa.StoreData", ex);
                    string msg = string.Format(CultureInfo.CurrentCulture, Resources.DataStoreDataItemStoreError, dataItemId);
                    msg = string.Format(CultureInfo.CurrentCulture, Resources.DataStoreUnavailable, msg);
                    ThrowHelper.ThrowRCStoreException(msg, ex);
                }
            }
            catch (RCDataStoreException ex)
            {
                TraceMe.TraceException(1, "TormeZa.StoreData", ex);
                throw;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, "TormeZa.StoreData", ex);
                string msg = string.Format(CultureInfo.CurrentCulture, Resources.DataStoreDataItemStoreError, dataItemId);
                ThrowHelper.ThrowRCStoreException(msg, ex);
            }
            finally
            {
                TraceMe.Exit(0x1, "TormeZa.StoreData");
            }
        }

        #endregion

        #region IDataStore Members

        /// <summary>
        /// Every failure is passed on unchanged, so a missing item reaches the caller as
        /// FaultException&lt;DataItemNotFound&gt;, where RequestDriverData would create it instead.
        /// Only a failure inside GetDataStore arrives as RCDataStoreException.
        /// </summary>
        public string GetData(DataStoreScope storeScope, string dataItemId)
        {
            TraceMe.Entry(0x1, "TormeZa.GetData");
            try
            {
                ILockableDataStore dataStore = GetDataStore();

                DataStoreScope scope = GetDataStoreScope();

                return dataStore.GetData(scope, dataItemId);
            }
            catch (FaultException<DataItemNotFound> ex)
            {
                // DataItemNotFound is traced here and rethrown as is. Catching it separately only
                // gives it its own trace entry before the general handler.
                TraceMe.TraceException(1, "TormeZa.GetData", ex);
                throw;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, "TormeZa.GetData", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(0x1, "TormeZa.GetData");
            }
        }

        /// <summary>
        /// No scope is involved here. Errors from the server call are traced and rethrown
        /// unchanged, while a failure to obtain the proxy comes out of GetDataStore already
        /// wrapped.
        /// </summary>
        public string GetStoreName()
        {
            TraceMe.Entry(0x1, "TormeZa.GetStoreName");
            try
            {
                ILockableDataStore dataStore = GetDataStore();
                return dataStore.GetStoreName();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, "TormeZa.GetStoreName", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(0x1, "TormeZa.GetStoreName");
            }
        }

        /// <summary>
        /// This write takes no lock cookie. RequestDriverData uses the same server overload to
        /// create a missing item with a null value. Failures end as RCDataStoreException naming
        /// dataItemId.
        /// </summary>
        public void StoreData(DataStoreScope storeScope, string dataItemId, string dataItem)
        {
            TraceMe.Entry(0x1, "TormeZa.StoreData");
            try
            {
                ILockableDataStore store = GetDataStore();

                DataStoreScope scope = GetDataStoreScope();

                try
                {
                    store.StoreData(scope, dataItemId, dataItem);
                }
                catch (EndpointNotFoundException ex)
                {
                    TraceMe.TraceException(1, "TormeZa.StoreData", ex);
                    string msg = string.Format(CultureInfo.CurrentCulture, Resources.DataStoreDataItemStoreError, dataItemId);
                    msg = string.Format(CultureInfo.CurrentCulture, Resources.DataStoreUnavailable, msg);
                    ThrowHelper.ThrowRCStoreException(msg, ex);
                }

            }
            catch (RCDataStoreException ex)
            {
                TraceMe.TraceException(1, "TormeZa.StoreData", ex);
                throw;
            }
            catch (Exception ex)
            {
                // This catch receives server faults and any other unexpected error, and wraps them
                // with the store-error message. An unreachable endpoint is already wrapped by the
                // inner catch and skips this handler.
                TraceMe.TraceException(1, "TormeZa.StoreData", ex);
                string msg = string.Format(CultureInfo.CurrentCulture, Resources.DataStoreDataItemStoreError, dataItemId);
                ThrowHelper.ThrowRCStoreException(msg, ex);
            }
            finally
            {
                TraceMe.Exit(0x1, "TormeZa.StoreData");
            }
        }

        #endregion
    }
}

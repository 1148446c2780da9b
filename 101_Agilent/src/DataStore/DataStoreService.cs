/*
 * Builds and hosts one data store from a DSStoreProviders set that must describe exactly one
 * store. The constructor checks the set and keeps its own copy of it. Hosting then runs through
 * GetServiceHost, GetHost and CreateDataStore. CreateDataStore loads the named assembly and finds
 * the named type. It then creates the store through a constructor that takes the settings
 * CreateDataStoreInfo built (name, scope flags and resolved location), or else through a
 * parameterless one. Dispose releases the copy. Every step traces its failures and rethrows them,
 * most of them wrapped as DataStoreServiceException through ThrowHelper.
 */
using System;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using Agilent.Communication;
using Agilent.Config;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.DataStore {
    /// <summary>
    /// Contains logic to return an <seealso cref="IDataStore"/> implementation instance from the provided <seealso cref="DataStoreInfoRow"/>.
    /// </summary>
    public class DataStoreService: WCFServiceBase {
        #region Private Data Members
        /// <summary>
        /// Owned by this service: filled in the constructor, read by GetHost, and disposed and
        /// cleared in Dispose.
        /// </summary>
        private DSStoreProviders _storeData;
        #endregion

        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of <see cref="DataStoreService"/> class.
        /// </summary>
        /// <param name="storeData"><seealso cref="DSStoreProviders"/> instance containing <seealso cref="DataStoreProviderRow"/> and the associated list of <seealso cref="DataStoreInfoRow"/>.</param>
        /// <exception cref="ArgumentException"><paramref name="storeData"/> is incomplete. The <see cref="DSStoreProviders"/> object must contain a valid <see cref="DSStoreProviders.DataStoreProviderInfo"/> object, a valid <see cref="DSStoreProviders.DataStoreInfo"/> table with one row and a valid <see cref="DSStoreProviders.DataStoreInfoRow.DataStoreProviderRow"/></exception>
        /// <exception cref="ArgumentNullException"><paramref name="storeData"/> is null.</exception>
        /// <exception cref="WCFServiceException">Copying <paramref name="storeData"/> fails due to any reason.</exception>
        public DataStoreService(DSStoreProviders storeData)
            : base(GetServiceProviderName(storeData), storeData.DataStoreInfo[0].DataStoreName) {
            // The base constructor arguments are evaluated left to right before this body runs.
            // GetServiceProviderName, and with it ValidateServiceData, therefore runs before the
            // second argument reads DataStoreInfo[0].
            TraceMe.TR_SET_MODULE(Constants.TraceKey);
            TraceMe.Entry(1, "DataStoreService..ctor");
            try {
                // Working on a copy means later changes to, or disposal of, the caller's set do
                // not reach the settings this service builds its store from.
                _storeData = storeData.Copy() as DSStoreProviders;
            } catch (WCFServiceException we) {
                TraceMe.TracePrint(1, "DataStoreService..ctor", "Exception: " + we.Message);
                throw;
            } catch (Exception ex) {
                TraceMe.TracePrint(1, "DataStoreService..ctor", "Exception: " + ex.Message);
                ThrowHelper.ThrowServiceException(ex, ex.Message);
                throw;
            } finally {
                TraceMe.Exit(1, "DataStoreService..ctor");
            }
        }
        #endregion

        #region Service Host

        /// <summary>
        /// Retrieves the Service host.
        /// </summary>
        /// <returns>
        /// A <see cref="ServiceHost"/> object that represents a WCF service host.
        /// </returns>
        protected override ServiceHost GetServiceHost() {
            TraceMe.Entry(3, "DataStoreService.GetServiceHost");
            try {
                // The store itself is created here, on each call, and not in the constructor, so a
                // faulty store configuration surfaces only when the host is requested.
                return GetHost();
            } catch (Exception ex) {
                TraceMe.TracePrint(1, "DataStoreService.GetServiceHost", ex.Message);
                TraceMe.TracePrint(1, "DataStoreService.GetServiceHost", "#ERROR: Failed to get the ServiceHost object.");
                throw;
            } finally {
                TraceMe.Exit(3, "DataStoreService.GetServiceHost");
            }
        }

        /// <summary>
        /// Dispose the service stored resources
        /// </summary>
        /// <param name="disposing">Specifies if called from Dispose.</param>
        protected override void Dispose(bool disposing) {
            TraceMe.Entry(3, "DataStoreService.Dispose");
            try {
                // The data set is released only on an explicit Dispose. Clearing the field lets a
                // second call skip it, and the base class is disposed in either case.
                if (disposing) {
                    if (_storeData != null) {
                        _storeData.Dispose();
                        _storeData = null;
                    }
                }
                base.Dispose(disposing);
            } catch (Exception ex) {
                TraceMe.TracePrint(1, "DataStoreService.Dispose", ex.Message);
                throw;
            } finally {
                TraceMe.Exit(3, "DataStoreService.Dispose");
            }
        }
        #endregion

        #region Private Methods

        private ServiceHost GetHost() {
            TraceMe.Entry(3, "DataStoreService.GetHost");
            try {
                //create our data store.
                var dataStore = CreateDataStore(_storeData.DataStoreInfo[0]);
                // This ServiceHost overload hosts the single object passed in, so every call goes
                // to this one store instance.
                return new ServiceHost(dataStore);
            } catch (Exception ex) {
                TraceMe.TracePrint(1, "DataStoreService.GetHost", ex.Message);
                ThrowHelper.ThrowServiceException<DataStoreServiceException>(ex, ex.Message);
                throw;
            } finally {
                TraceMe.Exit(3, "DataStoreService.GetHost");
            }
        }

        private IDataStore CreateDataStore(DSStoreProviders.DataStoreInfoRow storeInfoRow) {
            IDataStore storeType = null;
            Assembly assembly = null;
            TraceMe.Entry(5, "DataStoreService.CreateDataStore");
            try {

                try {
                    // Assembly.Load takes an assembly name, not a file path, so AssemblyName must
                    // be a name the runtime can resolve.
                    assembly = Assembly.Load(storeInfoRow.AssemblyName);
                } catch (Exception ex) {
                    TraceMe.TracePrint(1, "DataStoreService.CreateDataStore", "Exception: " + ex.Message);
                    TraceMe.TracePrint(1, "", "#ERROR: DataStore: '" + storeInfoRow.DataStoreName + "': Failed to create IDataStore instance. Unable to load assembly '" + storeInfoRow.AssemblyName + "'.");
                    ThrowHelper.ThrowServiceException<DataStoreServiceException>(ex, Resources.DataStoreService_IDataStoreAssemblyLoadFailed, storeInfoRow.DataStoreName, storeInfoRow.AssemblyName, ex.Message);
                }
                // Passing false makes a missing type return null instead of throwing, which leads
                // to the specific error below. ClassName must be the namespace-qualified type
                // name.
                var type = assembly.GetType(storeInfoRow.ClassName, false);
                if (type == null) {
                    TraceMe.TracePrint(1, "DataStoreService.CreateDataStore", "#ERROR: DataStore: '" + storeInfoRow.DataStoreName + "': Failed to create IDataStore instance. Type: '" + storeInfoRow.ClassName + "' not found in assembly '" + storeInfoRow.AssemblyName + "'");
                    ThrowHelper.ThrowServiceException<DataStoreServiceException>(Resources.DataStoreService_IDataStoreTypeLoadFailed, storeInfoRow.DataStoreName, storeInfoRow.ClassName, storeInfoRow.AssemblyName);
                }
                // The settings are built before any constructor is looked at, so a bad scope or
                // location is reported even for a type that could not be constructed.
                var storeInfo = CreateDataStoreInfo(storeInfoRow);
                //get the constructors
                var constructors = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);
                if (constructors.Length < 1) {
                    ThrowHelper.ThrowServiceException<DataStoreServiceException>(Resources.DataStoreService_IDataStore_NoConstructorError, storeInfoRow.DataStoreName, type.FullName, assembly.FullName);
                }
                // A constructor taking exactly one IDataStoreInfo is preferred over a
                // parameterless one whenever both exist.
                var paramConstructor = type.GetConstructor(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(IDataStoreInfo) }, null);
                if (paramConstructor != null) {
                    try {
                        // The binding flags let a non-public constructor be reached. The cast
                        // through "as" yields null if the created type does not implement
                        // IDataStore.
                        storeType = Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { storeInfo }, null) as IDataStore;
                    } catch (Exception ex) {
                        ThrowHelper.ThrowServiceException<DataStoreServiceException>(ex, Resources.DataStoreService_FailedToCreateDataStore, storeInfoRow.DataStoreName, type.FullName, assembly.FullName);
                    }
                } else {
                    // The parameterless constructor is taken from the list fetched above, which
                    // also holds non-public ones.
                    var defaultConstructor = constructors.Where(c => c.GetParameters().Length < 1).FirstOrDefault();
                    if (defaultConstructor == null) {
                        ThrowHelper.ThrowServiceException<DataStoreServiceException>(Resources.DataStoreService_NoDefaultConstructor, storeInfoRow.DataStoreName, type.FullName, assembly.FullName);
                    }
                    try {
                        // Passing true lets Activator use a non-public parameterless constructor.
                        storeType = Activator.CreateInstance(type, true) as IDataStore;
                    } catch (Exception ex) {
                        ThrowHelper.ThrowServiceException<DataStoreServiceException>(ex, Resources.DataStoreService_FailedToCreateDataStore, storeInfoRow.DataStoreName, type.FullName, assembly.FullName);
                    }
                }
                return storeType;
            } catch (DataStoreServiceException dse) {
                TraceMe.TracePrint(1, "DataStoreService.CreateDataStore", "Exception: " + dse.Message);
                TraceMe.TracePrint(1, "DataStoreService.CreateDataStore", "#ERROR: Failed to create CreateDataStore from the provided DataStoreInfoRow. Please check the configuration file.");                
                throw;
            } catch (Exception ex) {
                TraceMe.TracePrint(1, "DataStoreService.CreateDataStore", "Exception: " + ex.Message);
                ThrowHelper.ThrowServiceException<DataStoreServiceException>(ex, Resources.DataStoreService_DataStoreCreationFailed);
                // The compiler cannot tell that the helper always throws. Without this throw the
                // catch could fall through to the end of a method that must return a value.
                throw;
            } finally {
                TraceMe.Exit(5, "DataStoreService.CreateDataStore");
            }
        }

        private DataStoreInfo CreateDataStoreInfo(DSStoreProviders.DataStoreInfoRow storeInfoRow) {
            TraceMe.Entry(5, "DataStoreService.CreateDataStoreInfo");
            try {
                var storeInfo = new DataStoreInfo();

                // An empty or null Location on the store row falls back to the provider row's
                // DefaultStoreLocation.
                var location = string.IsNullOrEmpty(storeInfoRow.Location)
                                    ? storeInfoRow.DataStoreProviderRow.DefaultStoreLocation
                                    : storeInfoRow.Location;

                storeInfo.Name = storeInfoRow.DataStoreName;
                if (string.IsNullOrEmpty(storeInfoRow.DataStoreScope)) {
                    TraceMe.TracePrint(1, "DataStoreService.CreateDataStoreInfo", "#ERROR: DataStore: '" + storeInfoRow.DataStoreName + "': DataStoreScope contained in DataStoreInfoRow is null or empty. Please check the configuration file.");
                    ThrowHelper.ThrowServiceException<DataStoreServiceException>(Resources.DataStoreService_DataStoreScopeInvalid, storeInfoRow.DataStoreName);
                }
                // Scope holds flag names joined by '|', and empty entries are dropped, so "X||Y"
                // yields X and Y. A value of just "|" yields no entries and leaves the scope at
                // zero.
                var scopes = storeInfoRow.DataStoreScope.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                // Starts with no flags set; each parsed name is ORed in.
                var theScope = (DataStoreScope) 0;
                foreach (var scopeString in scopes) {
                    try {
                        // Enum.Parse matches names case-sensitively and also accepts numeric text.
                        // A number too large for the enum raises OverflowException, which reaches
                        // the general catch below instead of the ArgumentException handler.
                        theScope |= (DataStoreScope) Enum.Parse(typeof (DataStoreScope), scopeString);
                    } catch (ArgumentException ae) {
                        ThrowHelper.ThrowServiceException<DataStoreServiceException>(ae, Resources.DataStoreService_DataStoreScopeInvalid, storeInfoRow.DataStoreName);
                    }

                }
                storeInfo.Scope = theScope;

                // The path resolver name falls back to the provider default in the same way as the
                // location.
                var resolver = string.IsNullOrEmpty(storeInfoRow.PathResolverName)
                    ? storeInfoRow.DataStoreProviderRow.DefaultPathResolverName
                    : storeInfoRow.PathResolverName;
                // The stored location is the resolver's result, not the raw configured text.
                storeInfo.Location = PathResolver.ResolvePath(resolver, location);

                return storeInfo;
            } catch (DataStoreServiceException dse) {
                TraceMe.TracePrint(1, "DataStoreService.CreateDataStoreInfo", "Exception: " + dse.Message);
                throw;
            } catch (Exception ex) {
                TraceMe.TracePrint(1, "DataStoreService.CreateDataStoreInfo", "Exception: " + ex.Message);
                ThrowHelper.ThrowServiceException<DataStoreServiceException>(ex, Resources.DataStoreService_DataStoreInfoCreationFailed, storeInfoRow.DataStoreName);
                throw;
            } finally {
                TraceMe.Exit(5, "DataStoreService.CreateDataStoreInfo");
            }
        }

        private static string GetServiceProviderName(DSStoreProviders storeData) {
            TraceMe.Entry(3, "DataStoreService.GetServiceProviderName");
            try {
                // Validation happens here because this method runs from the constructor's base
                // argument list, before the constructor body can check anything.
                ValidateServiceData(storeData);
                var serviceProviderName = storeData.DataStoreInfo[0].DataStoreProviderName;
                return serviceProviderName;
            } catch (Exception ex) {
                TraceMe.TracePrint(1, "DataStoreService.GetServiceProviderName", "Exception: " + ex.Message);
                throw;
            } finally {
                TraceMe.Exit(3, "DataStoreService.GetServiceProviderName");
            }
        }

        private static void ValidateServiceData(DSStoreProviders storeData) {
            TraceMe.Entry(4, "DataStoreService.ValidateServiceData");
            try {
                // The checks run in dependency order: null set, then each table, then exactly one
                // store row, then its provider row. Each later check reads what the earlier one
                // confirmed.
                ThrowHelper.ThrowArgumentNullIfNull(storeData, "storeData", Resources.DataStoreService_StoreDataNull);
                ThrowHelper.ThrowArgumentExceptionIf(storeData.DataStoreProviderInfo == null, "storeData", Resources.DataStoreService_StoreProviderInfoInvalid);
                ThrowHelper.ThrowArgumentExceptionIf(storeData.DataStoreInfo == null, "storeData", Resources.DataStoreService_StoreInfoInvalid);
                ThrowHelper.ThrowArgumentExceptionIf(storeData.DataStoreInfo.Count != 1, "storeData", Resources.DataStoreService_StoreInfoInvalidRowCount);
                // The store row must map to a provider row, because CreateDataStoreInfo reads that
                // row's default location and resolver name.
                ThrowHelper.ThrowArgumentExceptionIf(storeData.DataStoreInfo[0].DataStoreProviderRow == null, "storeData", Resources.DataStoreService_StoreInfoInvalidMappedStoreProviderRow);
            } catch (Exception ex) {
                TraceMe.TracePrint(1, "DataStoreService.ValidateServiceData", "Exception: " + ex.Message);
                throw;
            } finally {
                TraceMe.Exit(4, "DataStoreService.ValidateServiceData");
            }
        }
        #endregion
    }
}

namespace Agilent.DataStore
{
  using System;
  using System.Collections.Generic;
  using System.Configuration;
  using System.Linq;
  using Agilent.Communication;
  using Agilent.Config; 
  using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

  /// <summary>
  /// Data store service provider implementation that reads configured data store service provider information
  /// and populates a list of WCFService services.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public class DataStoreServiceProvider : IWCFServiceProvider
  {
    /// <summary>
    /// Default data store provider name.
    /// </summary>
    private const string c_defaultProviderName = "DataStoreServiceProvider";

    /// <summary>
    /// Default storage type used for data storage.
    /// </summary>
    private const string c_defaultStoreType    = "XML";

    /// <summary>
    /// List of data store service objects.
    /// </summary>
    private List<Agilent.Communication.WCFServiceBase> _storeServices = null;

    /// <summary>
    /// Data store service provider name.
    /// </summary>
    private string _storeProviderName = null;

    /// <summary>
    /// Instance of DSStoreProviders that contains data store service provider information for the given
    /// data store service provider name. 
    /// </summary>
    private DSStoreProviders _storeProviderDS = null;


    /// <summary>
    /// Creates instance of DataStoreServiceProvider with the default service provider name.
    /// </summary>
    public DataStoreServiceProvider() : this("DataStoreServiceProvider")
    {
      TraceMe.Entry(Trace.Level5, "DataStoreServiceProvider..ctor");
      TraceMe.Exit(Trace.Level5, "DataStoreServiceProvider..ctor");
    }


    /// <summary>
    /// Creates instance of data store service provider.
    /// </summary>
    /// <param name="storeProviderName">Name of the data store service provider that exists in configuration file.</param>
    public DataStoreServiceProvider(string storeProviderName)
    {
      TraceMe.TR_SET_MODULE(Constants.TraceKey);
      TraceMe.Entry(Trace.Level5, "DataStoreServiceProvider..ctor(1 args)");
      try
      {
        // The name is checked here, but it is resolved against the configuration only later, when
        // DefaultStoreLocation or GetWCFServices first runs. An unknown name therefore fails on
        // first use and not during construction.
        ThrowHelper.ThrowArgumentExceptionIf(String.IsNullOrEmpty(storeProviderName), "storeProviderName", "storeProviderName can not be null or empty.");
        _storeProviderName = storeProviderName;
      }
      catch (Exception e)
      {
        TraceMe.TracePrint(Trace.Level1, "DataStoreServiceProvider..ctor(1 args)", "Exception: " + e.Message);
        throw;
      }
      finally
      {
        TraceMe.Exit(Trace.Level5, "DataStoreServiceProvider..ctor(1 args)");
      }
    }


    /// <summary>
    /// Creates instance of data store service provider.
    /// </summary>
    /// <param name="storeProviderName">Name of the data store service provider.</param>
    /// <param name="storeProviderDS">Data store service provider information dataset.</param>
    public DataStoreServiceProvider(string storeProviderName, DSStoreProviders storeProviderDS)
    {
      TraceMe.TR_SET_MODULE(Constants.TraceKey);
      TraceMe.Entry(Trace.Level5, "DataStoreServiceProvider..ctor(2 args)");
      try
      {
        ThrowHelper.ThrowArgumentExceptionIf(String.IsNullOrEmpty(storeProviderName), "storeProviderName", "storeProviderName can not be null or empty.");
        _storeProviderName = storeProviderName;

        // A null dataset is rejected, because a null _storeProviderDS would make
        // GetStoreProvidersDataSet fall back to reading the configuration file.
        ThrowHelper.ThrowArgumentNullIfNull(storeProviderDS, "storeProviderDS", "StoreProvider data set can not be null.");
        _storeProviderDS = storeProviderDS;
      }
      catch (Exception e)
      {
        TraceMe.TracePrint(Trace.Level1, "DataStoreServiceProvider..ctor(2 args)", "Exception: " + e.Message);
        throw;
      }
      finally
      {
        TraceMe.Exit(Trace.Level5, "DataStoreServiceProvider..ctor(2 args)");
      }
    }



    /// <summary>
    /// Data store service provider name.
    /// </summary>
    public string ServiceProviderName
    {
      get 
      {
        TraceMe.Entry(Trace.Level5, "DataStoreServiceProvider.DataStoreProviderName"); 
        TraceMe.Exit(Trace.Level5, "DataStoreServiceProvider.DataStoreProviderName"); 
        return _storeProviderName; 
      }
    }

    /// <summary>
    /// Default data store location from @_storeProviderName
    /// </summary>
    public string DefaultStoreLocation
    {
      get 
      {
        TraceMe.Entry(Trace.Level5, "DataStoreServiceProvider.DefaultStoreLocation");
        try
        {
          DSStoreProviders.DataStoreProviderInfoRow row = GetStoreProvidersRow(GetStoreProvidersDataSet());
          return row.DefaultStoreLocation;
        }
        catch (StoreProviderException e)
        {
          TraceMe.TracePrint(Trace.Level1, "DataStoreServiceProvider.DataStoreType", "Exception: " + e.Message);
          throw;
        }
        catch (Exception e)
        {
          TraceMe.TracePrint(Trace.Level1, "DataStoreServiceProvider.DefaultStoreLocation", "Exception: " + e.Message);
          // ThrowProviderException is expected to throw. The throw that follows only keeps the
          // compiler satisfied that every path ends.
          ThrowHelper.ThrowProviderException(e, Resources.DataStoreServiceProvider_DefaultStoreLocationGetError, e.Message);
          throw;
        }
        finally
        {
          TraceMe.Exit(Trace.Level5, "DataStoreServiceProvider.DefaultStoreLocation"); 
        }
      }
    }

    
    /// <summary>
    /// Gets list of read-only list of configured data store services.
    /// </summary>
    /// <returns>
    /// Gets list of read-only list of configured data store services.
    /// </returns>
    public IList<Agilent.Communication.WCFServiceBase> GetWCFServices()
    {
      TraceMe.Entry(Trace.Level5, "DataStoreServiceProvider.GetWCFServices");
      try
      {
        // The list is built once, on the first call, and kept. Later calls return a fresh
        // read-only view over the same list, so settings changed after that are never picked up.
        if (_storeServices != null) // Return cahed data
        {
          return _storeServices.AsReadOnly();
        }

        // The list is filled in a local first and kept only when every store was created, so a
        // failure partway through the loop leaves nothing cached and a later call tries again.
        List<WCFServiceBase> services = new List<WCFServiceBase>(2);

        DSStoreProviders.DataStoreProviderInfoRow row = GetStoreProvidersRow(GetStoreProvidersDataSet());
        foreach (DSStoreProviders.DataStoreInfoRow storeRow in row.GetDataStoreInfoRows())
        {
          services.Add(CreateStoreService(storeRow));
        }

        // The list starts with room for two stores. TrimExcess shrinks it to the actual count,
        // which can be zero when the provider lists no stores.
        services.TrimExcess();
        _storeServices = services;
        return _storeServices.AsReadOnly();
      }
      catch (StoreProviderException e)
      {
        TraceMe.TracePrint(Trace.Level1, "DataStoreServiceProvider.GetWCFServices", "Exception: " + e.Message);
        throw;
      }
      catch (Exception e)
      {
        TraceMe.TracePrint(Trace.Level1, "DataStoreServiceProvider.GetWCFServices", "Exception: " + e.Message);
        ThrowHelper.ThrowProviderException(e, Resources.DataStoreServiceProvider_ServiceCreationFailed, e.Message);
        throw;
      }
      finally
      {
        TraceMe.Exit(Trace.Level5, "DataStoreServiceProvider.GetWCFServices");
      }
    }


    /// <summary>
    /// Reads configured information for given data store service provider. 
    /// </summary>
    /// <param name="wcfServiceProviderName">Name of the data store service provider for which data store service provider information is required.</param>
    /// <remarks>
    /// Application configuration file must have DataStoreProviders data. Application code. Config XML section as follows. i.e. <![CDATA[ <DataStoreProviders />]]>.
    /// </remarks>
    /// <returns>List of data store service information for given @param DPCName data store service provider name.</returns>
    internal static DSStoreProviders GetServiceProviderSpecificInfo(string wcfServiceProviderName)
    {
      TraceMe.Entry(Trace.Level5, "DataStoreServiceProvider.GetServiceProviderSpecificInfo");
      try
      {
        DSStoreProviders providerSpecificInfo = GetRegisteredServiceProviders();
        // GetSection returns null when the DataStoreProviders section is absent, and the as cast
        // also gives null when the section holds some other type. Both cases end here.
        if (providerSpecificInfo == null)
        {
          TraceMe.TracePrint(Trace.Level1, "DataStoreServiceProvider.GetServiceProviderSpecificInfo",
            "#ERROR: Please check whether application configuration file '" + AppDomain.CurrentDomain.SetupInformation.ConfigurationFile +
            "' is present or not. Make sure that it should contain custom config sections-DataStoreProviders and optionally PathProviders. " +
            "PathProviders section is needed for dynamic path resolution.");
          ThrowHelper.ThrowProviderException(Resources.DataStoreServiceProvider_AppConfigMissing, AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
        }

        // This lookup on the primary key compares names with the table's case setting; the trace
        // message below warns that the config entries are case sensitive. GetStoreProvidersRow
        // later matches names ignoring case, so the two lookups can disagree on case.
        DSStoreProviders.DataStoreProviderInfoRow serviceProviderConfig = providerSpecificInfo.DataStoreProviderInfo.FindByDataStoreProviderName(wcfServiceProviderName);
        if (serviceProviderConfig == null)
        {
          TraceMe.TracePrint(Trace.Level1, "DataStoreServiceProvider.GetRegisteredServiceProviders",
              "DataStoreProvider:'" + wcfServiceProviderName + "': DataStoreProviderInfo XML node missing in configuration file '" + AppDomain.CurrentDomain.SetupInformation.ConfigurationFile + "'. Config file entries are case sensitive.");
        }
        // This throws an ArgumentException, so callers see a bad name as an argument fault and not
        // as a missing config file. In the general catch below it is then wrapped as a provider
        // exception.
        ThrowHelper.ThrowArgumentExceptionIf(serviceProviderConfig == null, "storeProviderName", Resources.DataStoreServiceProvider_ConfigProviderNotFound,
          wcfServiceProviderName, AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);

        // The whole dataset is cloned, so this copy has the same tables and relations but no rows.
        // Only the one matching provider row and its store rows are copied in, which keeps the
        // settings of other providers out of the result.
        DSStoreProviders clonedStoreProviders = (DSStoreProviders)providerSpecificInfo.Clone();
        DSStoreProviders.DataStoreProviderInfoRow providerRow = clonedStoreProviders.DataStoreProviderInfo.NewDataStoreProviderInfoRow();
        // The ItemArray copy has to come before the add, so the row is added with its key value
        // already set. The store rows added below find their parent through this key.
        providerRow.ItemArray = serviceProviderConfig.ItemArray;
        clonedStoreProviders.DataStoreProviderInfo.AddDataStoreProviderInfoRow(providerRow);

        //add store info row
        foreach (DSStoreProviders.DataStoreInfoRow storeRow in serviceProviderConfig.GetDataStoreInfoRows())
        {
          DSStoreProviders.DataStoreInfoRow newRow = clonedStoreProviders.DataStoreInfo.NewDataStoreInfoRow();
          newRow.ItemArray = storeRow.ItemArray;
          clonedStoreProviders.DataStoreInfo.AddDataStoreInfoRow(newRow);
        }

        return clonedStoreProviders;
      }
      catch (StoreProviderException)
      {
        // A provider exception is already traced and wrapped, so it passes through untouched and
        // is never wrapped twice.
        throw;
      }
      catch (Exception e)
      {
        TraceMe.TracePrint(Trace.Level1, "DataStoreServiceProvider.GetServiceProviderSpecificInfo", "Exception: " + e.Message);
        TraceMe.TracePrint(Trace.Level1, "DataStoreServiceProvider.GetServiceProviderSpecificInfo",
          "#ERROR: Failed to read application configuration file '" + AppDomain.CurrentDomain.SetupInformation.ConfigurationFile + "'. Unable to get data store and service provider information.");
        ThrowHelper.ThrowProviderException(e, Resources.DataStoreServiceProvider_AppConfigError, e.Message);
        throw; //not reachable.
      }
      finally
      {
        TraceMe.Exit(Trace.Level5, "DataStoreServiceProvider.GetServiceProviderSpecificInfo");
      }
    }


    /// <summary>
    /// Gets given set of data store service providers from configuration file.
    /// </summary>
    /// <returns>Retursn DSStoreProviders dataset.</returns>
    internal static DSStoreProviders GetRegisteredServiceProviders()
    {
      TraceMe.Entry(Trace.Level5, "DataStoreServiceProvider.GetRegisteredServiceProviders");
      try
      {
        // The section handler builds a DSStoreProviders from the DataStoreProviders XML section.
        // Any load or parse error is turned into a provider exception below.
        DSStoreProviders providerSpecificInfo = ConfigurationManager.GetSection("DataStoreProviders") as DSStoreProviders;
        return providerSpecificInfo;
      }
      catch (Exception e)
      {
        TraceMe.TracePrint(Trace.Level1, "DataStoreServiceProvider.GetRegisteredServiceProviders", "Exception: " + e.Message);
        TraceMe.TracePrint(Trace.Level1, "DataStoreServiceProvider.GetRegisteredServiceProviders",
          "#ERROR: Failed to read application configuration file. Unable to get data store and service provider information.");
        ThrowHelper.ThrowProviderException(e, Resources.DataStoreServiceProvider_AppConfigError, e.Message);
        throw;
      }
      finally
      {
        TraceMe.Exit(Trace.Level5, "DataStoreServiceProvider.GetRegisteredServiceProviders");
      }
    }


    /// <summary>
    /// Creates data store service. The caller is expected to handle SEH.
    /// </summary>
    /// <param name="rowStore">Data store row that exists in configuration file.</param>
    /// <returns>Data store service base object.</returns>
    private Agilent.Communication.WCFServiceBase CreateStoreService(DSStoreProviders.DataStoreInfoRow rowStore)
    {
      TraceMe.Entry(Trace.Level5, "DataStoreServiceProvider.CreateStoreService");
      try
      {
        // Each service gets its own one-provider, one-store dataset. The new domain then receives
        // only the settings of its own store, and the rows are copied so that no DataRow is shared
        // with this domain's dataset.
        DSStoreProviders clonedStoreProviders = rowStore.Table.DataSet.Clone() as DSStoreProviders;
        DSStoreProviders.DataStoreProviderInfoRow providerRow = clonedStoreProviders.DataStoreProviderInfo.NewDataStoreProviderInfoRow();
        // The parent provider row must be added before the store row so that the store row's
        // relation to its provider resolves inside the clone.
        providerRow.ItemArray = rowStore.DataStoreProviderRow.ItemArray;
        clonedStoreProviders.DataStoreProviderInfo.AddDataStoreProviderInfoRow(providerRow);

        DSStoreProviders.DataStoreInfoRow newStoreRow = clonedStoreProviders.DataStoreInfo.NewDataStoreInfoRow();
        newStoreRow.ItemArray = rowStore.ItemArray;
        clonedStoreProviders.DataStoreInfo.AddDataStoreInfoRow(newStoreRow);

        // Each store runs in its own AppDomain, named after the store. Any path the store row
        // leaves null is taken from the current domain.
        AppDomainSetup appDomainSetup = new AppDomainSetup();
        appDomainSetup.ApplicationName = rowStore.DataStoreName;

        if (!rowStore.IsApplicationBaseNull())
        {
          // Relative or symbolic paths in the store row are resolved by the resolver named on the
          // provider row. That is why the provider row is read here and not the store row.
          appDomainSetup.ApplicationBase = PathResolver.ResolvePath(providerRow.DefaultPathResolverName, rowStore.ApplicationBase);
        }
        else
        {
          appDomainSetup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
        }

        if (!rowStore.IsConfigFilePathNull())
        {
          appDomainSetup.ConfigurationFile = PathResolver.ResolvePath(providerRow.DefaultPathResolverName, rowStore.ConfigFilePath);
        }
        else
        {
          appDomainSetup.ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
        }

        if (!rowStore.IsPrivateBinPathNull())
        {
          appDomainSetup.PrivateBinPath = PathResolver.ResolvePath(providerRow.DefaultPathResolverName, rowStore.PrivateBinPath);
        }
        else
        {
          appDomainSetup.PrivateBinPath = AppDomain.CurrentDomain.SetupInformation.PrivateBinPath;
        }

        AppDomain appDomain = AppDomain.CreateDomain(rowStore.DataStoreName, null, appDomainSetup);

        // The constructor may be non-public, so NonPublic is in the binding flags. The dataset
        // crosses the domain boundary as the single constructor argument.
        DataStoreService storeService = appDomain.CreateInstanceAndUnwrap(
            typeof(DataStoreService).Assembly.FullName,
            typeof(DataStoreService).FullName, false, System.Reflection.BindingFlags.Instance |
            System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null,
            new object[] { clonedStoreProviders }, null, null, null) as DataStoreService;

        return storeService;
      }
      catch (StoreProviderException e)
      {
        TraceMe.TracePrint(Trace.Level1, "DataStoreServiceProvider.GetStoreProvidersDataSet", "Exception: " + e.Message);
        throw;
      }
      catch (Exception e)
      {
        TraceMe.TracePrint(Trace.Level1, "DataStoreServiceProvider.CreateStoreService", "Exception: " + e.Message);
        TraceMe.TracePrint(Trace.Level1, "DataStoreServiceProvider.CreateStoreService", "#ERROR: DataStoreService creation failed.");
        ThrowHelper.ThrowProviderException(e, Resources.DataStoreServiceProvider_ServiceCreationFailed, e.Message);
        throw;
      }
      finally
      {
        TraceMe.Exit(Trace.Level5, "DataStoreServiceProvider.CreateStoreService");
      }
    }

    
    /// <summary>
    /// Loads and validates data store service provider information into DSStoreProviders dataset.
    /// </summary>
    /// <remarks>
    /// The caller is expected to handle SEH.
    /// </remarks>
    /// <returns>data store service provider information dataset.</returns>
    private DSStoreProviders GetStoreProvidersDataSet()
    {
      TraceMe.Entry(Trace.Level5, "DataStoreServiceProvider.GetStoreProvidersDataSet");
      try
      {
        // The dataset is cached after the first read. The two-argument constructor puts a caller
        // dataset here directly, so the configuration file is never read in that case.
        if (_storeProviderDS != null)
        {
          return _storeProviderDS; 
        }

        _storeProviderDS = GetServiceProviderSpecificInfo(_storeProviderName);
        return _storeProviderDS;
      }
      catch (StoreProviderException e)
      {
        TraceMe.TracePrint(Trace.Level1, "DataStoreServiceProvider.GetStoreProvidersDataSet", "Exception: " + e.Message);
        throw;
      }
      catch (Exception e)
      {
        TraceMe.TracePrint(Trace.Level1, "DataStoreServiceProvider.GetStoreProvidersDataSet", "Exception: " + e.Message);
        TraceMe.TracePrint(Trace.Level1, "DataStoreServiceProvider.GetStoreProvidersDataSet",
          "Failed to create DSStoreProviders dataset from configuration file.");

        ThrowHelper.ThrowProviderException<StoreProviderException>(e, Resources.DataStoreServiceProvider_FailedToCreateDataSet);  
        throw;
      }
      finally
      {
        TraceMe.Exit(Trace.Level5, "DataStoreServiceProvider.GetStoreProvidersDataSet");
      }
    }

    /// <summary>
    /// Gets _storeProviderName specific row such that  _storeProviderDS.DataStoreProviderInfoRow.DataStoreProviderName == _storeProviderName.
    /// </summary>
    /// <remarks>
    /// The caller is expected to handle SEH.
    /// </remarks>
    /// <param name="storeProviderDS"> DSStoreProviders dataset containing _storeProviderName specific providers.</param>
    /// <returns>Data store provider row matching _storeProviderName.</returns>
    private DSStoreProviders.DataStoreProviderInfoRow GetStoreProvidersRow(DSStoreProviders storeProviderDS)
    {
      TraceMe.Entry(Trace.Level5, "DataStoreServiceProvider.GetStoreProvidersRow");
      try
      {
        // Names match ignoring case, so "xml" and "XML" count as the same provider. Only the first
        // matching row is used.
        DSStoreProviders.DataStoreProviderInfoRow row = storeProviderDS.DataStoreProviderInfo.
          FirstOrDefault(r => string.Equals(r.DataStoreProviderName, this._storeProviderName, StringComparison.OrdinalIgnoreCase));

        if (row == null)
        {
          TraceMe.TracePrint(Trace.Level1, "DataStoreServiceProvider.GetStoreProvidersDataSet",
            "#ERROR: DataStoreProvider: '" + _storeProviderName + "': Configuration settings file has no entry for this provider.");
          // StoreProviderException is thrown directly so that the catch just below rethrows it
          // unchanged and does not wrap it a second time.
          ThrowHelper.ThrowProviderException<StoreProviderException>(Resources.DataStoreServiceProvider_ConfigEntryNotFound,
            _storeProviderName, AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
        }

        return row;
      }
      catch (StoreProviderException e)
      {
        TraceMe.TracePrint(Trace.Level1, "DataStoreServiceProvider.GetStoreProvidersRow", "Exception: " + e.Message);
        throw;
      }
      catch (Exception e)
      {
        TraceMe.TracePrint(Trace.Level1, "DataStoreServiceProvider.GetStoreProvidersRow", "Exception: " + e.Message);
        ThrowHelper.ThrowProviderException(e, Resources.DataStoreServiceProvider_ConfigError, e.Message);
        throw;
      }
      finally
      {
        TraceMe.Exit(Trace.Level5, "DataStoreServiceProvider.GetStoreProvidersRow"); 
      }
    }
  }
}

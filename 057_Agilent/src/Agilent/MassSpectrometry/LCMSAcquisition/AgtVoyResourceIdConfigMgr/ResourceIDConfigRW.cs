using System;
using System.IO;
using System.Linq;
using System.Data;
using System.Xml;
using AgtVoyResourceIdConfig.MassSpectrometry.LCMSAcquisition.AgtVoyResourceIdConfigMgr;
using System.ComponentModel;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using AgtVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyResourceIdConfigMgr
{
  ///<Summary>
  ///This Class defines members for initializing and providing Resource Id config information  
  ///</Summary>
  public class ResourceIDConfigRW : IResourceIDConfigRW
  {
    #region Private fields

    /// <summary>
    /// Holds the merged rows of every config file read by LoadResourceIDConfigXml; it stays null
    /// until that method runs, so every lookup must come after the load.
    /// </summary>
    private DSResourceIDConfig m_resourceIdConfigData;
    /// <summary>
    /// Cached list of config file paths, filled on the first read of ResourceIDConfigXmlFile and
    /// never rebuilt after that.
    /// </summary>
    private string[] m_resourceConfigFiles;

    #endregion

    #region public properties

    public DSResourceIDConfig ResourceIdConfigData
    {
      get { return m_resourceIdConfigData; }
    }
    #endregion

    #region Constructor

    public ResourceIDConfigRW()
    {
      // Registers the trace module before any tracing runs; if registration fails, tracing in this
      // module quietly does nothing.
      TraceMe.TR_SET_MODULE(Globals.TraceKey);
      const string MethodName = "ResourceIDConfig.ResourceIDConfigRW";
      TraceMe.Entry((int)TraceLevels.Initialization, MethodName);
      try
      {
      }
      finally
      {
        TraceMe.Exit((int)TraceLevels.Initialization, MethodName);
      }
    }
    #endregion

    #region Public methods

    /// <summary>
    /// This method will load data into member variable DSResourceIDConfig
    /// from the ResourceIDConfig.xml file
    /// This method needs to be called Before getting any parameter details 
    /// </summary>
    /// <example>This sample shows how to call IResourceIDConfig.LoadResourceIDConfigXml</example>
    /// <code>
    /// IResourceIDConfigRW resourceObj = new ResourceIDConfigRW();
    /// resourceObj.LoadResourceIDConfigXml();
    /// </code>
    public void LoadResourceIDConfigXml()
    {
      const string MethodName = "ResourceIDConfig.LoadResourceIDConfigXml";
      TraceMe.Entry((int)TraceLevels.Initialization, MethodName);
      try
      {
        // Starts from an empty dataset on each call, so a reload drops rows from any earlier load
        // rather than adding to them.
        m_resourceIdConfigData = new DSResourceIDConfig();
        // The core file comes first and the technique file second, so merged rows from the
        // technique file are applied on top of the core file.
        foreach (string AResourceIDConfigXmlFile in ResourceIDConfigXmlFile)
        {
          // A missing file is only traced as a warning; loading continues with the other files,
          // and with no files the dataset stays empty.
          if (File.Exists(AResourceIDConfigXmlFile) == true)
          {
            DataSet newDataSet = new DataSet();
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            // DTDs are refused and no resolver is set, so the config file cannot pull in external
            // entities or other files.
            readerSettings.DtdProcessing = DtdProcessing.Prohibit;
            readerSettings.XmlResolver = null;
            using (XmlReader reader = XmlReader.Create(AResourceIDConfigXmlFile, readerSettings))
            {
              newDataSet.ReadXml(reader);
            }
            // preserveChanges is false, so matching rows take the incoming values; tables or
            // columns not in the typed schema are ignored instead of being added.
            m_resourceIdConfigData.Merge(newDataSet, false, MissingSchemaAction.Ignore);
          }
          else
          {
            TraceMe.TraceWarning((int)TraceLevels.Initialization, MethodName, "Resource ID Configuration file not found. File:" + AResourceIDConfigXmlFile);
          }
        }
      }
      catch (Exception ex)
      {
        TraceMe.TraceException((int)TraceLevels.Initialization, MethodName, ex.ToString());
        // Rethrows after tracing, so a malformed file stops the whole load and the caller sees the
        // original exception.
        throw;
      }
      finally
      {
        TraceMe.Exit((int)TraceLevels.Initialization, MethodName);
      }
    }

    /// <summary>
    /// This method will get the parameter Details for a deviceName and resourceID given.
    /// This method calls the overloaded private function - GetParameter with 2 strings as parameters
    /// </summary>
    /// <param name="deviceName">Device Name String</param>
    /// <param name="resourceID">ResourceID String</param>
    /// <returns>ResourceIdConfigParameter object containing config information for 
    /// the device Name and ResourceID given filled in</returns>
    public ResourceIdConfigXmlParameter GetParameterDetails(string deviceName, string resourceID)
    {
      const string MethodName = "ResourceIDConfig.GetParameterDetails";
      TraceMe.Entry((int)TraceLevels.Initialization, MethodName);
      try
      {
        return GetParameter(deviceName, resourceID);
      }
      catch (Exception ex)
      {
        TraceMe.TraceException((int)TraceLevels.Initialization, MethodName, ex.ToString());
        throw;
      }
      finally
      {
        TraceMe.Exit((int)TraceLevels.Initialization, MethodName);
      }
    }

    /// <summary>
    /// This method will get the parameter Details for a deviceName and resourceID given.
    /// This method calls the overloaded private function - GetParameter with 3 strings as parameters
    /// </summary>
    /// <param name="deviceName">Device Name String</param>
    /// <param name="resourceID">ResourceID String</param>
    /// <param name="resourceName">Resource Name String</param>
    /// <returns>ResourceIdConfigParameter object containing config information for 
    /// the device Name and ResourceID given filled in</returns>
    public ResourceIdConfigXmlParameter GetParameterDetailsByResourceName(string deviceName, string resourceID, string resourceName)
    {
      const string MethodName = "ResourceIDConfig.GetParameterDetailsByResourceName";
      TraceMe.Entry((int)TraceLevels.Initialization, MethodName);
      try
      {
        return GetParameter(deviceName, resourceID, resourceName);
      }
      catch (Exception ex)
      {
        TraceMe.TraceException((int)TraceLevels.Initialization, MethodName, ex.ToString());
        throw;
      }
      finally
      {
        TraceMe.Exit((int)TraceLevels.Initialization, MethodName);
      }
    }
    /// <summary>
    /// This method will get the list of parameters with the  corresponding device name
    /// Then it will Fill the ResourceIdConfigParameter object and return it in an array
    /// </summary>
    /// <param name="deviceName">Device Name String</param>
    /// <returns>ResourceIdConfigParameter object array containing config information for 
    /// the device Name and ResourceID given filled in</returns>
    /// <example>This sample shows how to call IResourceIDConfig.GetParameters</example>
    /// <code>
    /// IResourceIDConfigRW resourceObj = new ResourceIDConfigRW();
    /// ResourceIdConfigXmlParameter[] configPara;
    /// configPara = resourceObj.GetParameters(deviceName);
    /// </code>
    public ResourceIdConfigXmlParameter[] GetParameters(string deviceName)
    {
      ResourceIdConfigXmlParameter[] configParaArray = null;
      const string MethodName = "ResourceIDConfig.GetParameters";
      TraceMe.Entry((int)TraceLevels.Initialization, MethodName);
      try
      {
        // An empty table returns null, not an empty array; a device with no matching rows also
        // returns null.
        if (m_resourceIdConfigData.Parameter.Rows.Count > 0)
        {
          // Only rows with a device name, resource ID and resource name are kept; the device match
          // ignores case.
          var parameters = (from resPara in m_resourceIdConfigData.Parameter
                            where ((resPara.IsDeviceNameNull() == false) &&
                            (resPara.IsResourceIDNull() == false) &&
                            (resPara.IsResourceNameNull() == false) &&
                            (string.Equals(resPara.DeviceName, deviceName, StringComparison.OrdinalIgnoreCase) == true))
                            select resPara).ToArray();
          // ToArray never returns null, so this branch is never taken.
          if (parameters == null)
          {
            return configParaArray;
          }

          if (parameters.Length > 0)
          {
            configParaArray = new ResourceIdConfigXmlParameter[parameters.Length];
            int i = 0;
            foreach (DSResourceIDConfig.ParameterRow row in parameters)
            {
              ResourceIdConfigXmlParameter configPara = new ResourceIdConfigXmlParameter();
              // FillParameter can return null for a blank device name or resource ID, so entries
              // in the array may be null.
              configPara = FillParameter(row);
              configParaArray[i] = configPara;
              i++;
            }
          }
        }
        return configParaArray;
      }
      catch (Exception ex)
      {
        TraceMe.TraceException((int)TraceLevels.Initialization, MethodName, ex.ToString());
        throw;
      }
      finally
      {
        TraceMe.Exit((int)TraceLevels.Initialization, MethodName);
      }
    }

    /// <summary>
    /// This method returns list of Device Names for a given Resource Name
    /// </summary>
    /// <param name="resourceName">resource name for which Device Name is to be found.</param>
    /// <returns>Array of device names</returns>
    public string[] GetDeviceNames(string resourceName)
    {
      string[] deviceArray = null;
      const string MethodName = "ResourceIDConfig.GetDeviceNames";
      TraceMe.Entry((int)TraceLevels.Initialization, MethodName);
      try
      {
        // An empty table gives null; if the table has rows but none match, the result is an empty
        // array.
        if (m_resourceIdConfigData.Parameter.Rows.Count > 0)
        {
          var deviceNames = (from row in m_resourceIdConfigData.Parameter
                             where (row.IsDeviceNameNull() == false &&
                                    row.IsResourceNameNull() == false &&
                                    row.IsResourceIDNull() == false &&
                                    string.Equals(row.ResourceName, resourceName, StringComparison.OrdinalIgnoreCase) == true)
                             select row.DeviceName).Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
          deviceArray = new string[deviceNames.Length];
          int count = 0;
          foreach (string deviceName in deviceNames)
          {
            deviceArray[count] = deviceName;
            count++;
          }
        }
      }
      catch (Exception ex)
      {
        TraceMe.TraceException((int)TraceLevels.Initialization, MethodName, ex.ToString());
        throw;
      }
      finally
      {
        TraceMe.Exit((int)TraceLevels.Initialization, MethodName);
      }
      return deviceArray;
    }

    /// <summary>
    /// This method returns list of resource IDs for a given device name
    /// </summary>
    /// <param name="deviceName">device name for which resource IDs are  to be found.</param>
    /// <returns>Array of resource IDs</returns>
    public string[] GetResourseIDs(string deviceName)
    {
      string[] resourceIDArray = null;
      const string MethodName = "ResourceIDConfig.GetResourseIDs";
      TraceMe.Entry((int)TraceLevels.Initialization, MethodName);
      try
      {
        // Same rule as GetDeviceNames: null for an empty table, an empty array when nothing
        // matches.
        if (m_resourceIdConfigData.Parameter.Rows.Count > 0)
        {
          var ResourceIDs = (from row in m_resourceIdConfigData.Parameter
                             where ((row.IsDeviceNameNull() == false) &&
                                    (row.IsResourceIDNull() == false) &&
                                    (row.IsResourceNameNull() == false) &&
                                    (string.Equals(row.DeviceName, deviceName, StringComparison.OrdinalIgnoreCase) == true))
                             select row.ResourceID).Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
          resourceIDArray = new string[ResourceIDs.Length];
          int count = 0;
          foreach (string resourceID in ResourceIDs)
          {
            resourceIDArray[count] = resourceID;
            count++;
          }
        }
      }
      catch (Exception ex)
      {
        TraceMe.TraceException((int)TraceLevels.Initialization, MethodName, ex.ToString());
        throw;
      }
      finally
      {
        TraceMe.Exit((int)TraceLevels.Initialization, MethodName);
      }
      return resourceIDArray;
    }

    /// <summary>
    /// Builds at most two paths: the core file, plus the technique file when an MS technique is
    /// reported. For example, technique "QQQ" gives
    /// &lt;home&gt;\Configuration\System\Core\ResourceIDConfig.xml and
    /// &lt;home&gt;\Configuration\System\QQQ\ResourceIDConfig.xml.
    /// </summary>
    public String[] ResourceIDConfigXmlFile
    {
      get
      {
        const string MethodName = "ResourceIDConfig.ResourceIDConfigXmlFile";
        TraceMe.Entry((int)TraceLevels.Initialization, MethodName);
        try
        {
          //If the ResourceIdConfig File Name is already fetched then return it
          if (m_resourceConfigFiles != null)
            return m_resourceConfigFiles;

          // Reached only on the first read; later reads return the cached array without asking the
          // system helper again.
          AgtVoySystemHelper system = new AgtVoySystemHelper();
          string instalHome = system.GetAcqHome();
          string configFilePath = Path.Combine(instalHome, Globals.InstallHomeConfigSystemPath);
          string coreConfigFilePath =  Path.Combine(configFilePath, Globals.ResourceConfigCoreFilePath);

          string MSTechnique = system.GetMSTechnique();
          // A null or empty technique gives only the core file.
          if (string.IsNullOrEmpty(MSTechnique))
          {
            m_resourceConfigFiles = new string[1];
            m_resourceConfigFiles[0] = coreConfigFilePath;  
          }
          else
          {
            m_resourceConfigFiles = new string[2];
            m_resourceConfigFiles[0] = coreConfigFilePath;
            string configMSTechniqFilePath =  Path.Combine(configFilePath, MSTechnique);
            m_resourceConfigFiles[1] = Path.Combine(configMSTechniqFilePath, Globals.ResourceConfigFileName);
          }
          return m_resourceConfigFiles;
        }
        catch (Exception ex)
        {
          TraceMe.TraceException((int)TraceLevels.Initialization, MethodName, ex);
          throw;
        }
        finally
        {
          TraceMe.Exit((int)TraceLevels.Initialization, MethodName);
        }
      }
    }
    #endregion

    #region Private methods
    /// <summary>
    /// This method will get parameter details from the ResourceIDConfig datatable
    /// for a given deviceName and ResourceID
    /// </summary>
    /// <param name="deviceName">Device Name String</param>
    /// <param name="resourceID">ResourceID String</param>
    /// <returns>ResourceIdConfigXmlParameter object containing config information for 
    /// the device Name and ResourceID given filled in. If corresponding entry is not found 
    /// returns null.</returns>
    private ResourceIdConfigXmlParameter GetParameter(string deviceName, string resourceID)
    {
      ResourceIdConfigXmlParameter configPara = null;
      const string MethodName = "ResourceIDConfig.GetParameter1";
      TraceMe.Entry((int)TraceLevels.Initialization, MethodName);
      try
      {
        if (m_resourceIdConfigData.Parameter.Rows.Count > 0)
        {
          // Takes the first match in table order when several rows share the same device and
          // resource ID, ignoring case.
          DSResourceIDConfig.ParameterRow row = (from resPara in m_resourceIdConfigData.Parameter
                                                 where ((resPara.IsDeviceNameNull() == false) &&
                                                 (resPara.IsResourceIDNull() == false) &&
                                                 (resPara.IsResourceNameNull() == false) &&
                                                 (string.Equals(resPara.DeviceName, deviceName, StringComparison.OrdinalIgnoreCase) == true) &&
                                                 (string.Equals(resPara.ResourceID, resourceID, StringComparison.OrdinalIgnoreCase)== true))
                                                 select resPara).FirstOrDefault();
          // No match returns null instead of throwing.
          if (row != null)
          {
            configPara = FillParameter(row);
          }
        }
      }
      catch (Exception ex)
      {
        TraceMe.TraceException((int)TraceLevels.Initialization, MethodName, ex.ToString());
        throw;
      }
      finally
      {
        TraceMe.Exit((int)TraceLevels.Initialization, MethodName);
      }
      return configPara;
    }

    /// <summary>
    ///  This method will get parameter details from the ResourceIDConfig datatable
    /// for a given deviceName, ResourceID  and Resource Name
    /// </summary>
    /// <param name="deviceName">Device Name String</param>
    /// <param name="resourceID">ResourceID String</param>
    /// <param name="resourceName">Resource Name String</param>
    /// <returns>ResourceIdConfigXmlParameter object containing config information for 
    /// the device Name and ResourceID given filled in. If corresponding entry is not found 
    /// returns null.</returns>
    private ResourceIdConfigXmlParameter GetParameter(string deviceName, string resourceID, string resourceName)
    {
      ResourceIdConfigXmlParameter configPara =null;
      const string MethodName = "ResourceIDConfig.GetParameter2";
      TraceMe.Entry((int)TraceLevels.Initialization, MethodName);
      try
      {
        if (m_resourceIdConfigData.Parameter.Rows.Count > 0)
        {
          // Same as the two-key lookup, with the resource name also required to match, ignoring
          // case.
          DSResourceIDConfig.ParameterRow row = (from resPara in m_resourceIdConfigData.Parameter
                                                 where ((resPara.IsDeviceNameNull() == false) &&
                                                 (resPara.IsResourceIDNull() == false) &&
                                                 (resPara.IsResourceNameNull() == false) &&
                                                 (string.Equals(resPara.DeviceName, deviceName, StringComparison.OrdinalIgnoreCase) == true) &&
                                                 (string.Equals(resPara.ResourceID, resourceID, StringComparison.OrdinalIgnoreCase)== true) &&
                                                 (string.Equals(resPara.ResourceName, resourceName, StringComparison.OrdinalIgnoreCase) == true))
                                                 select resPara).FirstOrDefault();
          if(row != null)
          {
            configPara = FillParameter(row);
          }
        }
      }
      catch (Exception ex)
      {
        TraceMe.TraceException((int)TraceLevels.Initialization, MethodName, ex.ToString());
        throw;
      }
      finally
      {
        TraceMe.Exit((int)TraceLevels.Initialization, MethodName);
      }
      return configPara;
    }
    /// <summary>
    /// This method will Fill the  parameter configuration with
    /// information retrievered from resourceIDConfig xml file
    /// </summary>
    /// <param name="row">ResourceIDConfig.ParameterRow Object</param>
    /// <returns>ResourceIdConfigXmlParameter Object with information from ResourceIDConfig.xml file</returns>
    private ResourceIdConfigXmlParameter FillParameter(DSResourceIDConfig.ParameterRow row)
    {
      const string MethodName = "ResourceIDConfig.fillParameter";
      TraceMe.Entry((int)TraceLevels.Initialization, MethodName);
      try
      {
        // A row without a device name or resource ID cannot be used, so null is returned and no
        // defaults are written.
        if (row.IsDeviceNameNull() || string.IsNullOrEmpty(row.DeviceName))
        {  
          // entry for device name not found in the config file. Return null.
          TraceMe.TraceError((int)TraceLevels.Initialization, MethodName, "Device Name is Null or blank in ResourceIDConfig.xml");
          return null;
        }
        if (row.IsResourceIDNull() || string.IsNullOrEmpty(row.ResourceID))
        {
          // entry for resource ID not found in the config file. Return null.
          TraceMe.TraceError((int)TraceLevels.Initialization, MethodName, "ResourceID is Null or blank in ResourceIDConfig.xml for Device:" + row.DeviceName);
          return null;
        }
        if (row.IsDisplayNameNull() || string.IsNullOrEmpty(row.DisplayName))
        {  
          //entry for display name not found in the config. Display Name will be same as resource id
          TraceMe.TraceWarning((int)TraceLevels.Initialization, MethodName, "Display Name is Null or blank in ResourceIDConfig.xml for Device:"+ row.DeviceName +", ResourceID:" + row.ResourceID);
          // The display name falls back to the resource ID, so "Pressure" with no display name is
          // shown as "Pressure".
          row.DisplayName = row.ResourceID;
        }
        if (row.IsResourceNameNull() || string.IsNullOrEmpty(row.ResourceName))
        {
          //entry for resource name not found in the config. Set default as status
          TraceMe.TraceError((int)TraceLevels.Initialization, MethodName, "Resource Name is Null or blank in ResourceIDConfig.xml for Device:" + row.DeviceName+", ResourceID:" + row.ResourceID);
          // Rows found by lookup already have a resource name, because every query filters out
          // null ones; only an empty name reaches this default.
          row.ResourceName = Globals.ResourceNameStatus;
        }
        if (row.IsActualsHiddenNull())
        {  
          //entry for actual hidden not found in the config. Set default as false
          TraceMe.TraceWarning((int)TraceLevels.Initialization, MethodName, "Actuals Hidden is Null in ResourceIDConfig.xml for Device:" + row.DeviceName + ", ResourceID:" + row.ResourceID);
          // Missing ActualsHidden means the readings are shown.
          row.ActualsHidden = false;
        }

        if (row.IsActualsAllowLimitNull())
        {
          //entry for actual allow limit not found in the config. Set default as true
          TraceMe.TraceWarning((int)TraceLevels.Initialization, MethodName, "Actuals Allow Limit is Null in ResourceIDConfig.xml for Device:" + row.DeviceName + ", ResourceID:" + row.ResourceID);
          // Missing ActualsAllowLimit means limits apply.
          row.ActualsAllowLimit = true;
        }

        // Returns a new object copied from the row, so changing it does not change the dataset.
        return new ResourceIdConfigXmlParameter()
        {
          DeviceName = row.DeviceName,
          ResourceID = row.ResourceID,
          ResourceName = row.ResourceName,
          DisplayName = row.DisplayName,
          ActualsHidden = row.ActualsHidden,
          ActualsAllowLimit = row.ActualsAllowLimit
        };
        
      }
      catch (Exception ex)
      {
        TraceMe.TraceException((int)TraceLevels.Initialization, MethodName, ex.ToString());
        throw;
      }
      finally
      {
        TraceMe.Exit((int)TraceLevels.Initialization, MethodName);
      }
    }
    #endregion
  }
}

/*
 * Keeps the set of device-specific worklist columns (sample extensions) that a
 * DeviceColumnProvider supplies and adds them to a worklist data manager. The column list is
 * loaded once, on the first read of the DeviceCustomColumns property. That read also fills a
 * case-insensitive map from name to column, and GetColumn, IsConfiguredColumn and
 * ValidateColumnValue all look columns up in that map. AddConfiguredColumns appends each column
 * that is not yet present as a text attribute and records the system name the manager actually
 * assigned, both on the column and in the map. It then gives the new UI entries an order slot and
 * hides them, while validation of a cell value is handed to the column's own validator when it has
 * one.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.Worklist.Extensions
{
    using AgtVoyTrace;

    using Agilent.MassSpectrometry.Configuration;
    using Agilent.MassSpectrometry.LCMSAcquisition.Worklist.Extensions.Configuration;
    using Agilent.MassSpectrometry.LCMSAcquisition.Worklist.Extensions.Properties;
    using Agilent.RapidControl.SampleExtensionInterfaces;

    using AGTPICWORKLISTLib;

    using System;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Manages commandline and data import device specific custom columns.
    /// </summary>
    [Guid("F0B08ACC-10DC-4bbf-9DB8-9D0A04658B55")]
    [ComVisible(true)]
    public class DeviceColumnManager : IDeviceColumnManager
    {
        #region Constants and Statics

        /// <summary>
        /// Installation directory environment key
        /// </summary>
        private const string InstallHome = "InstallHome";

        /// <summary>
        /// Relative path to the worklist column provider configuration 
        /// </summary>
        private const string RelativeConfigFilePath = @"Configuration\System\Core\WorklistColumnProviderConfig.xml";

        #endregion Constants and Statics

        #region Fields

        /// <summary>
        /// The internal configuration data
        /// </summary>
        private WorklistColumnProviderConfig _configData;

        /// <summary>
        /// The device columns
        /// </summary>
        private IDeviceColumn[] _deviceCustomColumns;

        /// <summary>
        /// The column provider
        /// </summary>
        private DeviceColumnProvider _columnProvider;
        
        /// <summary>
        /// The configured columns map
        /// </summary>
        private Dictionary<string, IDeviceColumn> _configuredColumnsMap;

        #endregion Fields

        #region Constructors 

        /// <summary>
        /// Initializes a new instance of the DeviceColumnManager class.
        /// </summary>
        public DeviceColumnManager()
        {
            TraceMe.TR_SET_MODULE("DeviceCustomColumn");
            // Case-insensitive keys make "Temp" and "TEMP" the same column: the column loader
            // throws on such a pair, and GetColumn matches either spelling. The map holds each
            // column under its provider name and, after AddConfiguredColumns, also under the
            // system name the worklist manager gave it.
            _configuredColumnsMap = new Dictionary<string, IDeviceColumn>(StringComparer.OrdinalIgnoreCase);
        }

        #endregion Constructors

        #region IDeviceColumQManager Members

        /// <summary>
        /// Adds the device custom columns to specified instance of worklist data manager (WDM).
        /// </summary>
        /// <param name="wdm">The worklist data manager instance.</param>
        /// <returns>
        /// Number of columns (sample extension's) successfully added.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">wdm cannot be null.</exception>
        /// <exception cref="System.Exception">Something went wrong exception.</exception>
        public int AddConfiguredColumns(IAgtPicWklDataManager wdm)
        {
            string methodName = "DeviceCustomColumnManager.AddDeviceCustomColumns";
            TraceMe.Entry(TraceMe.TR_MEDIUM, methodName);
            try
            {
                // The argument check runs inside the try, so anything it throws is traced by the
                // catch block below and then rethrown.
                ThrowHelper.ThrowArgumentNullIfNull(wdm, nameof(wdm), "Worklist data manager instance cannot be null or empty.");
                // In DA_ONLY processing mode no columns are added and 0 is returned, before the
                // column list is even read.
                if (wdm.ProcessingMode == EnumProcessingMode.DA_ONLY)
                {
                    TraceMe.TraceWarning(TraceMe.TR_MEDIUM, methodName, "Skipped addition of device specific sample extension's (columns) because wdm.ProcessingMode mode is DA_ONLY and these columns are not supported in this mode.");
                    return 0;
                }

                // Reading this property loads and caches the column list on first use and fills
                // the name map that GetColumn relies on below; an empty list means there is
                // nothing to add.
                var devCustomColumns = this.DeviceCustomColumns;
                if (devCustomColumns == null || devCustomColumns.Length < 1)
                {
                    TraceMe.TraceInfo(TraceMe.TR_MEDIUM, methodName, "Device specific sample extension's (Custom columns) are not present.");
                    return 0;
                }

                // The boxed 0 is passed as the first argument of every manager call in this
                // method.
                var missingParam = (object)0;
                var attributes = wdm.GetAttributeHeaderArray(missingParam) as SWkl_AttributeInfo[];
                var attributeHeaders = attributes;
                // A header counts as already added when its system name resolves through the name
                // map, which covers provider names and names assigned by earlier calls to this
                // method; headers without a system name are skipped.
                var alreadyAddedDevCustomColumns = attributeHeaders.Where(h => h.m_bstrAttrSystemName != null && GetColumn(h.m_bstrAttrSystemName) != null).ToList();
                TraceMe.TraceInfo(TraceMe.TR_MEDIUM, methodName, "Total device specific sample extension's (Custom columns) count:{0}, already added columns {1}", devCustomColumns.Length.ToString(), alreadyAddedDevCustomColumns.Count.ToString());
                var lastColIndex = attributes.Max(a => a.m_lAttributeID); 
                
                var addedColumns = new List<IDeviceColumn>();
                // Maps the matching headers back to their column objects; the filter below
                // compares these with the list entries, which works because the map and the list
                // hold the same instances.
                var alreadyAddedCustomColumns = alreadyAddedDevCustomColumns.Select(x => GetColumn(x.m_bstrAttrSystemName)).ToArray();
                foreach (var column in devCustomColumns.OfType<IDeviceColumn>().Where(c => !alreadyAddedCustomColumns.Contains(c)))
                {
                    // The new attribute ID is the attribute count as it stands when this column is
                    // added, read again on each pass; with 12 attributes the first new column gets
                    // ID 12.
                    int newIndex = wdm.GetTotalAttributes(missingParam);
                    string newSystemName = string.Empty;
                    SWkl_AttributeInfo info = default(SWkl_AttributeInfo);
                    // Every device column is added as a normal text attribute holding a string
                    // with an empty default, whatever the column's own value type; typed
                    // conversion only happens during validation.
                    info.m_enumAttrFieldType = EnumFieldType.TEXT_TYPE;
                    info.m_enumAttrType = EnumAttributeType.NORMAL_ATTR;
                    info.m_enumVarDataType = EnumVarDataType.BSTR_VAR;
                    info.m_lAttributeID = newIndex;
                    info.m_varDefaultDataValue = string.Empty;
                    info.m_bstrAttrSystemName = column.Name;
                    info.m_bstrAttrHeaderName = column.DisplayName;

                    // The manager reports the system name it actually used through newSystemName,
                    // which can differ from column.Name.
                    wdm.AddAttribute(missingParam, ref info, out newSystemName);
                    //we need to track actual attribute internal name set by the WDM.
                    //some of those internal names maybe changed by the WDM. 
                    column.SystemName = newSystemName;
                    // Registering the assigned name lets GetColumn and IsConfiguredColumn find the
                    // column under it; an empty name, or one already in the map, is not added, so
                    // the first registration wins.
                    if (!string.IsNullOrEmpty(newSystemName) && !_configuredColumnsMap.ContainsKey(newSystemName))
                    {
                        _configuredColumnsMap.Add(newSystemName, column);
                    }
                    // The column counts as added whether or not its assigned name was registered.
                    addedColumns.Add(column);
                    TraceMe.TraceInfo(TraceMe.TR_MEDIUM, methodName, "Attempting to add device specific sample extension (Custom column): '{0}'", column);
                }

                // With nothing new added, the UI attribute data is left untouched.
                if (addedColumns.Count < 1)
                {
                    return addedColumns.Count;
                }

                Array propertiesArray = null;
                Array orders = null;
                Array widths = null;

                // The three arrays come back in parallel, holding a reorder ID, a show/hide flag
                // and a width for each attribute at the same index.
                wdm.GetUIAttributeInfo(missingParam, ref propertiesArray, ref orders, ref widths);
                var properties = propertiesArray as int[];
                var showHideStatus = orders as bool[];
                var uiWidths = widths as int[];

                // The loop below writes to two of these arrays at the same index, so a missing
                // array, a wrong element type or a length mismatch is raised as an error instead.
                if (properties == null || showHideStatus == null || uiWidths == null || properties.Length != showHideStatus.Length || properties.Length != uiWidths.Length)
                {
                    throw new InvalidOperationException("wdm.GetUIAttributeInfo call returned invalid data. Worklist column UI attributes ReorderID array, ShowHideStatus array and UI column width array are either null, not of expected type or their array length do not match.");
                }

                // Each entry with a negative reorder ID gets the next ID after the current maximum
                // and is hidden. Example: reorder IDs [0, 2, 1, -1, -1] become [0, 2, 1, 3, 4],
                // with the last two hidden.
                int lastIndex = properties.Max();
                for (int i = properties.GetLowerBound(0); i < properties.Length; i++)
                {
                    if (properties[i] < 0)
                    {
                        properties[i] = ++lastIndex;
                        showHideStatus[i] = false;
                    }
                }

                // The as casts above did not copy the arrays, so the changes made through
                // properties and showHideStatus are what gets written back through propertiesArray
                // and orders.
                wdm.SetUIAttributeInfo(missingParam, ref propertiesArray, ref orders, ref widths);

                var worklist = wdm.GetWorklistTable();

                if (worklist.m_pAtrributeInfoArray == null
                    || worklist.m_pJobDataArray == null
                    || worklist.m_pAtrributeInfoArray.Length < 1
                    || worklist.m_pJobDataArray.Length < 1)
                {
                    return addedColumns.Count;
                }

                return addedColumns.Count;
            }
            catch (Exception e)
            {
                // Every failure is traced with its exception and rethrown unchanged, so callers
                // see the original exception type and stack.
                TraceMe.TraceException(TraceMe.TR_MEDIUM, methodName, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_MEDIUM, methodName);
            }
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <exception cref="System.Exception">Something went wrong exception.</exception>
        public void Initialize()
        {
            string methodName = "DeviceCustomColumnManager.Initialize";
            TraceMe.Entry(TraceMe.TR_MEDIUM, methodName);
            try
            {
                // Replaces the provider, then reads DeviceCustomColumns so the column list is
                // loaded now. Once that list is cached, a later call only replaces the provider
                // and does not reload the list.
                _columnProvider = new DeviceColumnProvider();
                var columns = this.DeviceCustomColumns ?? new IDeviceColumn[0];

                TraceMe.TraceInfo(
                    TraceMe.TR_MEDIUM,
                    methodName,
                    "Device specific configured columns (sample extensions) - configured={0}, Count={1}",
                    (columns.Length > 0).ToString(CultureInfo.InvariantCulture),
                    columns.Length.ToString(CultureInfo.InvariantCulture));
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceMe.TR_MEDIUM, methodName, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_MEDIUM, methodName);
            }
        }

        /// <summary>
        /// Determines whether the attribute (column) is a device specific custom column (sample extension).
        /// </summary>
        /// <param name="attributeSystemName">Name of the attribute.</param>
        /// <returns>
        ///   <c>true</c> if the attribute (column) is a device specific custom column (sample extension); otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="System.Exception">Something went wrong exception.</exception>
        public bool IsConfiguredColumn(string attributeSystemName)
        {
            string methodName = "DeviceCustomColumnManager.IsDeviceCustomColumn";
            TraceMe.Entry(TraceMe.TR_MEDIUM, methodName);
            try
            {
                // Also true for names assigned by AddConfiguredColumns, since they are in the same
                // map; whatever GetColumn's argument check throws for a null or empty name is
                // traced and rethrown here.
                return this.GetColumn(attributeSystemName) != null;
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceMe.TR_MEDIUM, methodName, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_MEDIUM, methodName);
            }
        }


        public bool ValidateColumnValue(string attributeSystemName, string rowValue, out string errorMessage)
        {
            string methodName = "DeviceCustomColumnManager.IsDeviceCustomColumn";
            TraceMe.Entry(TraceMe.TR_MEDIUM, methodName);
            try
            {
                IDeviceColumn column = this.GetColumn(attributeSystemName) as IDeviceColumn;
                // A name that is not a device column is an argument error, not a failed
                // validation.
                ThrowHelper.ThrowArgumentExceptionIf(column == null, nameof(attributeSystemName), @"Column '{0}' is not a device specific sample extension column.", attributeSystemName);

                // A column without a validator accepts every value, with an empty error message.
                var validator = column.GetValueValidator();
                if (validator == null)
                {
                    errorMessage = string.Empty;
                    TraceMe.TraceInfo(TraceMe.TR_VERBOSE, methodName, "Column '{0}' does not support validation. IColumnValueValidator instance is null.", column.Name);
                    return true;
                }

                // The validator sets errorMessage; only failures are traced, and a null message is
                // traced as empty.
                bool validationResult = validator.Validate(rowValue, out errorMessage);
                if (!validationResult)
                {
                    TraceMe.TraceInfo(TraceMe.TR_VERBOSE, methodName, @"Device colum '{0}' Validation result: IsValidValue{1}, ErrorMessage:{2}.",
                        column.Name, validationResult.ToString(), errorMessage ?? string.Empty);
                }

                return validationResult;
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceMe.TR_MEDIUM, methodName, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_MEDIUM, methodName);
            }
        } 

        /// <summary>
        /// Gets the configured columns.
        /// </summary>
        /// <returns>An array of device custom columns (sample extensions) configured and supported by this instance of DeviceColumnManager.</returns>
        /// <exception cref="System.Exception">Something went wrong exception.</exception>
        public IWorklistColumn[] GetColumns()
        {
            string methodName = "DeviceCustomColumnManager.GetColumns";
            TraceMe.Entry(TraceMe.TR_MEDIUM, methodName);
            try
            {
                // Builds a new array on every call from the IDeviceColumn entries only, so callers
                // can change it without touching the cached list.
                var columns = (DeviceCustomColumns ?? new IDeviceColumn[0]).OfType<IDeviceColumn>().ToArray();
                TraceMe.TraceInfo(TraceMe.TR_VERBOSE, methodName, @"Total configured RC sample extension columns = '{0}'.", (columns != null ? columns.Length : 0).ToString());
                return columns != null ? columns.ToArray() : new IDeviceColumn[0];
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceMe.TR_MEDIUM, methodName, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_MEDIUM, methodName);
            }
        }

        /// <summary>
        /// Gets the column.
        /// </summary>
        /// <param name="attributeSystemName">Name of the attribute system.</param>
        /// <returns>A device specific IWorklistColumn (sample extension).</returns>
        /// <exception cref="System.InvalidOperationException">Duplicate column(s) returned. Named column is not unique. This is an error condition.</exception>
        public IWorklistColumn GetColumn(string attributeSystemName)
        {
            // Null and empty names are rejected before the lazy column load below is triggered.
            ThrowHelper.ThrowIfNullOrEmpty(attributeSystemName, nameof(attributeSystemName), "Worklist column name (or system name) cannot be null or empty.");
            var deviceColumns = this.DeviceCustomColumns;
            // Reading DeviceCustomColumns here fills the name map on first use, so the lookup
            // below runs against a loaded list.
            if (deviceColumns == null || deviceColumns.Length < 1)
            {
                TraceMe.TraceInfo(TraceMe.TR_VERBOSE, "DeviceCustomColumnManager.GetColumn", "Column {0} found=False. No device sample extensions column(s) found.", attributeSystemName);
                return null;
            }

            IDeviceColumn column;
            // The lookup ignores case; an unknown name is traced as a warning and null is
            // returned.
            if (!_configuredColumnsMap.TryGetValue(attributeSystemName, out column))
            {
                TraceMe.TraceWarning(TraceMe.TR_MEDIUM, "DeviceCustomColumnManager.GetColumn", "Device column '{0}' (sample extension) not found.", attributeSystemName);
            }

            return column;
        }

        #endregion

        #region PrivateMembers

        /// <summary>
        /// Gets the device configuration data from Configuration\System\Core\WorklistColumnProviderConfig.xml
        /// </summary>
        /// <value>
        /// The configuration data.
        /// </value>
        private WorklistColumnProviderConfig ConfigData
        {
            get
            {
                // Loaded once and cached; later reads return the same object.
                if (_configData != null)
                {
                    return _configData;
                }

                // The file path is the InstallHome configuration value joined with the fixed
                // relative path.
                string baseLocation = Agilent.MassSpectrometry.Configuration.ConfigurationManager.GetConfigValue(InstallHome);
                string path = Path.Combine(baseLocation, RelativeConfigFilePath);

                // A missing file is reported as an InvalidOperationException that carries the full
                // path.
                if (!File.Exists(path))
                {
                    ThrowHelper.ThrowException<InvalidOperationException>("Worklist columns configuration file '{0}' either does not exists or not accessible.", path);
                }

                _configData = new WorklistColumnProviderConfig();
                // Opened read-only with shared read, so other readers can hold the file open at
                // the same time; the typed schema is inferred from the XML itself.
                using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    _configData.ReadXml(stream, XmlReadMode.InferTypedSchema);
                }

                return _configData;
            }
        }

        /// <summary>
        /// Gets the column provider.
        /// </summary>
        /// <value>
        /// The column provider.
        /// </value>
        private DeviceColumnProvider ColumnProvider
        {
            get
            {
                if (_columnProvider != null)
                {
                    return _columnProvider;
                }

                // Created on first use when Initialize has not already set it.
                return _columnProvider = new DeviceColumnProvider();
            }
        }

        /// <summary>
        /// Injected addin persists data using XML file. 
        /// It is default design of the provider to allow UI and other operation in isolation. 
        /// </summary>
        /// <value>
        /// The device custom columns.
        /// </value>
        private IDeviceColumn[] DeviceCustomColumns
        {
            get
            {
                // Later reads return a copy of the cached array, so callers cannot replace its
                // entries; the column objects themselves are shared.
                if (_deviceCustomColumns != null)
                {
                    return _deviceCustomColumns.ToArray();
                }

                // Only the provider results that implement IDeviceColumn are kept.
                _deviceCustomColumns = this.ColumnProvider.GetColumns(string.Empty).OfType<IDeviceColumn>().ToArray();
                _deviceCustomColumns = _deviceCustomColumns ?? new IDeviceColumn[0];

                foreach (var column in _deviceCustomColumns)
                {
                    // Names are compared without case because the map uses OrdinalIgnoreCase, so a
                    // second column whose name differs only in case counts as a duplicate.
                    if (!_configuredColumnsMap.ContainsKey(column.Name))
                    {
                        _configuredColumnsMap.Add(column.Name, column);
                    }
                    else
                    {
                        string duplicateColumnMessage = string.Format(@"Duplicate column '{0}' returned by device column provider. Multiple sample extensions (or device specific columns) with identical names are not allowed. Ensure that column names are case insensitive.", column.Name);
                        TraceMe.TraceError(TraceMe.TR_MEDIUM, "DeviceCustomColumnManager.DeviceCustomColumns", duplicateColumnMessage);
                        // A duplicate name stops loading with an exception, since a lookup by name
                        // could not tell the two columns apart.
                        throw new InvalidOperationException(duplicateColumnMessage);
                    }
                }

                // The first read returns the cached array itself rather than a copy.
                return _deviceCustomColumns;
            }
        }

        #endregion
    }
}

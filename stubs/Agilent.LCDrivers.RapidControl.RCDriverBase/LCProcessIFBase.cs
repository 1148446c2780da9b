// Stand-in for the RC driver framework's process interface of an LC driver (outside code): holds the configuration and the method under a data
// lock, gives the default method and takes the host's method settings; the method's run time is its stop time. It formats the method as report
// XML (as the key-value drivers do), each property named and valued by the driver's method business object. A method whose values lie outside
// their limits is not consistent (the driver's messages say which) and resolves to the default method.
using System.Collections;
using System.Threading;
using System.Xml.Linq;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.LCBaseBO;
using Agilent.RapidControl.ProcessInterfaces;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public abstract class LCProcessIFBase<TConfigBO, TMethodBO> : DriverIFBase, IRCProcessIFMethod, IRCProcessDeviceGroupRuntime, IRCProcessIFFormatMethodSettingsXML,
        IRCProcessIFMethodResolution
        where TConfigBO : class, IGenericLCConfigBO
        where TMethodBO : class, IGenericLCMethodBO
    {
        private readonly ReaderWriterLockSlim m_dataLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        protected LCProcessIFBase()
            : base(null)
        {
        }

        protected ReaderWriterLockSlim DataLock
        {
            get { return m_dataLock; }
        }

        public TConfigBO ConfigBO { get; private set; }

        public TMethodBO MethodBO { get; private set; }

        protected ConfigBaseType Config
        {
            get { return (ConfigBaseType)ConfigBO.Config; }
        }

        public void SetConfigSettings(string configSettings)
        {
            m_dataLock.EnterWriteLock();
            bool first;
            try
            {
                first = ConfigBO == null;
                var configBO = (TConfigBO)((IConfigBOService)BOService).Create(ServiceProvider);
                configBO.Deserialize(configSettings);
                ConfigBO = configBO;
                MethodBO = (TMethodBO)((IMethodBOService)BOService).Create(ConfigBO.Config);
            }
            finally
            {
                m_dataLock.ExitWriteLock();
            }
            OnConfigChanged(first);
        }

        protected virtual void OnConfigChanged(bool firstSetConfigSettings)
        {
        }

        public void GetDefaultMethodSettings(out string methodSettings)
        {
            using (new Agilent.DriverBase.DriverLibrary.LockedReadAccess(m_dataLock))
                methodSettings = ((TMethodBO)((IMethodBOService)BOService).Create(ConfigBO.Config)).Serialize();
        }

        public void SetMethodSettings(string methodSettings)
        {
            m_dataLock.EnterWriteLock();
            try
            {
                MethodBO.Deserialize(methodSettings);
            }
            finally
            {
                m_dataLock.ExitWriteLock();
            }
        }

        public EConsistentMethod IsConsistentMethod(string methodSettings, out string inconsistencies)
        {
            TMethodBO method;
            using (new Agilent.DriverBase.DriverLibrary.LockedReadAccess(m_dataLock))
                method = (TMethodBO)((IMethodBOService)BOService).Create(ConfigBO.Config);
            method.Deserialize(methodSettings);
            // A loop, not a lambda: in this generic class one crashed Mono in a later AppDomain once the one that ran it was unloaded.
            var messages = new System.Collections.Generic.List<string>();
            foreach (var error in method.CheckPlausibility(null))
                messages.Add(error.Message);
            inconsistencies = string.Join(System.Environment.NewLine, messages.ToArray());
            return inconsistencies.Length == 0 ? EConsistentMethod.Consistent : EConsistentMethod.INCONSISTENT;
        }

        public void AutomaticallyResolveMethod(string methodSettings, out string resolvedSettings)
        {
            GetDefaultMethodSettings(out resolvedSettings);
        }

        /// <summary>The method's stop time in seconds; 0 when it sets none (no limit).</summary>
        public void GetDeviceRuntime(out double runtime, out string errorMessage)
        {
            using (new Agilent.DriverBase.DriverLibrary.LockedReadAccess(m_dataLock))
            {
                var stopTime = ((LCMethodBaseType)MethodBO.Method).StopTime;
                runtime = stopTime.StopTimeValueSpecified ? stopTime.StopTimeValue * 60 : 0;
            }
            errorMessage = string.Empty;
        }

        /// <summary>
        /// The method as report XML: the module's name (its display name, else its kind and serial number) and type, a parameter a value
        /// of the method and of the parts it holds (its path, e.g. "StopTime_StopTimeValue", as ID, its "..._Unit"), a table a list (the
        /// timetable's entries: their function, then their values); a property marked IncludeIntoReport(false), or whose "...Specified" is
        /// false, is left out, as is one the driver excludes.
        /// </summary>
        public string FormatMethodSettingsXML()
        {
            using (new Agilent.DriverBase.DriverLibrary.LockedReadAccess(m_dataLock))
            {
                string name = GetType().Namespace.Substring(GetType().Namespace.LastIndexOf('.') + 1);
                var items = new System.Collections.Generic.List<XElement> {
                    new XElement("ModuleDisplayName", string.IsNullOrEmpty(Config.DisplayName) ? (name + " " + Config.SerialNumber).Trim() : Config.DisplayName),
                    new XElement("ModuleType", Config.ModuleType) };
                AddReportItems(items, MethodBO.Method, string.Empty);
                return new XElement(name, items).ToString();
            }
        }

        private void AddReportItems(System.Collections.Generic.List<XElement> items, object part, string path)
        {
            var type = part.GetType();
            foreach (var property in type.GetProperties())
            {
                var include = (IncludeIntoReportAttribute)System.Attribute.GetCustomAttribute(property, typeof(IncludeIntoReportAttribute));
                var specified = type.GetProperty(property.Name + "Specified");
                if (property.GetIndexParameters().Length > 0 || (include != null && !include.Include) || property.Name.EndsWith("Specified")
                    || property.DeclaringType == typeof(MethodPart) || property.DeclaringType == typeof(BusinessObject)
                    || (specified != null && !(bool)specified.GetValue(part, null)))
                    continue;
                string id = path + property.Name, localizedName;
                bool exclude;
                object value = property.GetValue(part, null);
                if (value is MethodPart)
                    AddReportItems(items, value, id + "_");
                else if (value is IEnumerable && !(value is string))
                {
                    MethodBO.GetReportPropertyName(id, out localizedName, out exclude);
                    if (exclude)
                        continue;
                    var table = new XElement("Table", new XElement("Name", localizedName), new XElement("ID", id));
                    int index = 0;
                    foreach (object entry in (IEnumerable)value)
                    {
                        var row = new System.Collections.Generic.List<XElement> { new XElement("RowIndex", index++) };
                        if (entry is TimeTableEntryBaseType)
                            row.Add(ReportParameter(id + "_Function", entry.GetType().Name, null, null));
                        AddReportItems(row, entry, id + "_");
                        table.Add(new XElement("Row", row));
                    }
                    items.Add(table);
                }
                else if (value == null || value is string || value.GetType().IsPrimitive || value is System.Enum)
                {
                    var unit = type.GetProperty(property.Name + "_Unit");
                    var format = type.GetProperty(property.Name + "_FormatString");
                    items.Add(ReportParameter(id, value, format == null ? null : (string)format.GetValue(part, null), unit == null ? null : (string)unit.GetValue(part, null)));
                }
            }
        }

        private XElement ReportParameter(string id, object value, string formatString, string unit)
        {
            string localizedName, localizedValue = null;
            bool exclude;
            MethodBO.GetReportPropertyName(id, out localizedName, out exclude);
            if (!exclude)
                MethodBO.GetReportPropertyAttributes(id, value, formatString, out localizedName, out localizedValue, out exclude);
            return exclude ? null : new XElement("Parameter", new XElement("Name", localizedName), new XElement("ID", id),
                string.IsNullOrEmpty(unit) ? null : new XElement("Unit", unit), new XElement("Value", localizedValue));
        }
    }
}

// Stand-in for the RC driver framework's process interface of a module driver (outside code): takes the configuration, then holds the
// "method" (and, for a sampler, "pretreatment") container; the method's run time is its stop time, a sample's values are checked by the
// driver against its configuration, and its traces are all acquired. It formats its method keys (name, value, the unit of the trace that
// records the key) as report XML, and lists the keys two method settings set differently as audit-trail entries.
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.ProcessInterfaces;
using Agilent.RapidControl.SampleExtensionInterfaces;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public abstract class RCKeyValueProcessIF : RCKeyValueDriverIF, IRCProcessIFMethod, IRCProcessIFSettings, IRCProcessDeviceGroupRuntime,
        IRCProcessIFSampleExtension, IRCProcessIFChromTrace, IRCProcessIFFormatMethodSettingsXML, IRCProcessIFMethodSettingsAuditTrailXML
    {
        public void SetConfigSettings(string configSettings)
        {
            Container(ConfigContainer).Load(configSettings);
        }

        public void GetDefaultMethodSettings(out string methodSettings)
        {
            methodSettings = NewContainer(MethodContainer).Save();
        }

        public void SetMethodSettings(string methodSettings)
        {
            Container(MethodContainer).Load(methodSettings);
        }

        public void GetMethodSettings(out string methodSettings)
        {
            methodSettings = Container(MethodContainer).Save();
        }

        public void GetDefaultPretreatSettings(out string pretreatSettings)
        {
            pretreatSettings = NewContainer(PretreatmentContainer).Save();
        }

        public void SetPretreatSettings(string pretreatSettings)
        {
            Container(PretreatmentContainer).Load(pretreatSettings);
        }

        public void GetPretreatSettings(out string pretreatSettings)
        {
            pretreatSettings = Container(PretreatmentContainer).Save();
        }

        /// <summary>The method's stop time in seconds; 0 when it sets none (no limit).</summary>
        public void GetDeviceRuntime(out double runtime, out string errorMessage)
        {
            RCKeyValueContainer method = Container(MethodContainer);
            IRCKeyValue mode, minutes;
            method.GetResourceProperty("StopTime_Mode", out mode);
            method.GetResourceProperty("StopTime_Time", out minutes);
            runtime = mode == null || ((IRCKeyValueString)mode).Value == "NoLimit" ? 0 : ((IRCKeyValueDouble)minutes).Value * 60;
            errorMessage = string.Empty;
        }

        /// <summary>Each value must be one of the module's sample keys and pass the driver's check; the first failure is the overall result.</summary>
        public IRCSampleExtensionValidationResult ValidateSampleExtensionValues(IRCKeyValue[] values, out IRCSampleExtensionValidationResult[] resultDetails)
        {
            RCKeyValueBase[] keys = DefineKeys(SampleContainer) ?? new RCKeyValueBase[0];
            resultDetails = values.Select(v => (IRCSampleExtensionValidationResult)new RCSampleExtensionResult(
                !keys.Any(k => k.ID == v.ID) ? "Not a sample key of this module: " + v.ID
                : v is IRCKeyValueDouble ? CheckSampleValue(v.ID, ((IRCKeyValueDouble)v).Value) : "Not a number: " + v.ID)).ToArray();
            return resultDetails.FirstOrDefault(r => r.Result != ESampleExtensionValidationResult.ESEVR_VALID) ?? new RCSampleExtensionResult(null);
        }

        /// <summary>The driver's check of a sample's value against its configuration: the error, or an empty string when it is good.</summary>
        protected virtual string CheckSampleValue(string keyID, double value)
        {
            return string.Empty;
        }

        /// <summary>A number of the module's configuration.</summary>
        protected double ConfigValue(string keyID)
        {
            IRCKeyValue value;
            Container(ConfigContainer).GetResourceProperty(keyID, out value);
            return double.Parse(((RCKeyValueBase)value).Text, CultureInfo.InvariantCulture);
        }

        public void GetChromTraceRunInfo(int traceNumber, out IRCChromTraceRunInfo traceRunInfo)
        {
            traceRunInfo = DefineTraces()[traceNumber - 1];
        }

        /// <summary>The module's name: the last word of its driver's namespace.</summary>
        string ModuleName
        {
            get { return GetType().Namespace.Substring(GetType().Namespace.LastIndexOf('.') + 1); }
        }

        /// <summary>The method's keys as report XML: a parameter a key (a table's rows: their kind, then their columns).</summary>
        public string FormatMethodSettingsXML()
        {
            IRCKeyValue type;
            Container(ConfigContainer).GetResourceProperty("ModuleType", out type);
            return new XElement(ModuleName, new XElement("ModuleDisplayName", ModuleName),
                new XElement("ModuleType", type == null || ((RCKeyValueBase)type).Text.Length == 0 ? ModuleName : ((RCKeyValueBase)type).Text),
                Container(MethodContainer).Keys.Select(key => key is RCKeyValueCollection
                    ? new XElement("Table", new XElement("Name", key.ID), new XElement("ID", key.ID), ((RCKeyValueCollection)key).EntryList.Select((entry, i) =>
                        new XElement("Row", new XElement("RowIndex", i), ReportParameter("Function", entry.ID), ((RCKeyValueCollection)entry).EntryList.Select(c => ReportParameter(c.ID, c.Text)))))
                    : ReportParameter(key.ID, key.Text))).ToString();
        }

        XElement ReportParameter(string id, string value)
        {
            string unit = DefineTraces().Where(t => t.KeyID == id).Select(t => t.Unit).FirstOrDefault();
            return new XElement("Parameter", new XElement("Name", id), new XElement("ID", id), unit == null ? null : new XElement("Unit", unit), new XElement("Value", value));
        }

        /// <summary>An entry "Changed &lt;key&gt; from &lt;first&gt; to &lt;second&gt;" for each method key the two settings set differently.</summary>
        public string GetMethodSettingsAuditTrailXML(string firstMethodSettings, string secondMethodSettings)
        {
            RCKeyValueContainer first = NewContainer(MethodContainer), second = NewContainer(MethodContainer);
            first.Load(firstMethodSettings);
            second.Load(secondMethodSettings);
            return new XElement("ArrayOfAuditTrailEntryType", first.Keys.Zip(second.Keys, (a, b) => new[] { a.ID, AuditText(a), AuditText(b) }).Where(k => k[1] != k[2])
                .Select(k => new XElement("AuditTrailEntryType", new XElement("Operation", "Changed"),
                    new XElement("AuditTrailText", string.Format(CultureInfo.InvariantCulture, "Changed {0} from {1} to {2}", k))))).ToString();
        }

        /// <summary>A key's value; a table's, its rows (kind, then columns).</summary>
        static string AuditText(RCKeyValueBase key)
        {
            var table = key as RCKeyValueCollection;
            return table == null ? key.Text : "(" + string.Join("; ", table.EntryList.Select(e => e.ID + " " +
                string.Join(", ", ((RCKeyValueCollection)e).EntryList.Select(c => c.ID + " = " + c.Text)))) + ")";
        }
    }
}

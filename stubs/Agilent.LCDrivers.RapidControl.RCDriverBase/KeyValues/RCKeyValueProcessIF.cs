// Stand-in for the RC driver framework's process interface of a module driver (outside code): takes the configuration, then holds the
// "method" (and, for a sampler, "pretreatment") container; the method's run time is its stop time, a sample's values are checked by the
// driver against its configuration, and its traces are all acquired.
using System.Globalization;
using System.Linq;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.ProcessInterfaces;
using Agilent.RapidControl.SampleExtensionInterfaces;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public abstract class RCKeyValueProcessIF : RCKeyValueDriverIF, IRCProcessIFMethod, IRCProcessIFSettings, IRCProcessDeviceGroupRuntime,
        IRCProcessIFSampleExtension, IRCProcessIFChromTrace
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
    }
}

// Stand-in for the LC autosampler driver's process interface (outside code): its configuration and method resources (see SamplerKeys);
// a method is consistent when it names only the sampler's keys; a position ("P<plate>-<row letter><column>") must lie on its configured plates
// and an injection volume within its limits (a bad one is refused with its limits' text, a malformed position with a FormatException).
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Agilent.LCDrivers.RapidControl.RCDriverBase;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.ProcessInterfaces;

namespace Agilent.LCDrivers.RapidControl.Sampler
{
    public class ProcessIF : RCKeyValueProcessIF, IRCProcessIFPretreat, IRCProcessIFMethodResolution, IRCProcessIFAutosampler
    {
        protected override RCKeyValueBase[] DefineKeys(string containerID)
        {
            return SamplerKeys.Define(containerID, null);
        }

        public bool ValidateVial(string deviceId, string vial, out string errorString)
        {
            Match position = Regex.Match(vial ?? string.Empty, "^P([0-9]+)-([A-Z])([0-9]+)$");
            if (!position.Success)
                throw new FormatException("Not a sample position: " + vial);
            int plate = int.Parse(position.Groups[1].Value, CultureInfo.InvariantCulture), row = position.Groups[2].Value[0] - 'A' + 1,
                column = int.Parse(position.Groups[3].Value, CultureInfo.InvariantCulture);
            errorString = string.Empty;
            // Its plates: the well plates its tray holds, numbered in the order they are present.
            string[] plates = new[] { "Tray_Wellplate", "Tray_Wellplate2" }.Where(p => { IRCKeyValue id; Container(ConfigContainer).GetResourceProperty(p + "_Identifier", out id); return ((RCKeyValueBase)id).Text.Length > 0; }).ToArray();
            return plate >= 1 && plate <= plates.Length && row <= ConfigValue(plates[plate - 1] + "_NumberOfRows") && column >= 1 && column <= ConfigValue(plates[plate - 1] + "_NumberOfColumns");
        }

        public bool ValidateInjectionVolume(string deviceId, double volume, string vial, out string errorString)
        {
            errorString = CheckSampleValue("InjectionVolume", volume);
            return errorString.Length == 0;
        }

        /// <summary>An injection volume lies within the sampler's limits.</summary>
        protected override string CheckSampleValue(string keyID, double value)
        {
            double minimum = ConfigValue("Capabilities_MinimumInjectionVolume"), maximum = ConfigValue("Capabilities_MaximumInjectionVolume");
            return value >= minimum && value <= maximum ? string.Empty : string.Format(CultureInfo.InvariantCulture, "The injection volume must lie between {0} and {1} µL.", minimum, maximum);
        }

        public EConsistentMethod IsConsistentMethod(string methodSettings, out string inconsistencies)
        {
            try
            {
                NewContainer(MethodContainer).Load(methodSettings);
                inconsistencies = string.Empty;
                return EConsistentMethod.Consistent;
            }
            catch (ArgumentException e)
            {
                inconsistencies = e.Message;
                return EConsistentMethod.INCONSISTENT;
            }
        }

        /// <summary>A method that cannot be taken as it stands is resolved to the sampler's defaults.</summary>
        public void AutomaticallyResolveMethod(string methodSettings, out string resolvedSettings)
        {
            resolvedSettings = NewContainer(MethodContainer).Save();
        }
    }
}

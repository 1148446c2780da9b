// Stand-in for the RC driver framework's key declarations (outside code): how a module driver lists its keys and their defaults, and the
// entry kinds of its tables.
using System.Collections.Generic;
using System.Linq;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public static class RCKeys
    {
        public static RCKeyValueBase Bool(string id, bool value) { return new RCKeyValueBool(id, value); }

        public static RCKeyValueBase Int(string id, int value) { return new RCKeyValueInt(id, value); }

        public static RCKeyValueBase Double(string id, double value) { return new RCKeyValueDouble(id, value); }

        public static RCKeyValueBase String(string id, string value) { return new RCKeyValueString(id, value); }

        /// <summary>A table whose entries are of the given kinds (each a name and its columns).</summary>
        public static RCKeyValueBase Table(string id, params KeyValuePair<string, RCKeyValueBase[]>[] kinds)
        {
            return new RCKeyValueCollection(id, kinds.ToDictionary(k => k.Key, k => k.Value));
        }

        public static KeyValuePair<string, RCKeyValueBase[]> Kind(string name, params RCKeyValueBase[] columns)
        {
            return new KeyValuePair<string, RCKeyValueBase[]>(name, columns);
        }

        /// <summary>The stop and post time keys every LC module's method holds.</summary>
        public static RCKeyValueBase[] MethodTimes()
        {
            return new[] { String("StopTime_Mode", "NoLimit"), Double("StopTime_Time", 0), String("PostTime_Mode", "Off"), Double("PostTime_Time", 0) };
        }

        /// <summary>The keys every LC module's configuration holds.</summary>
        public static RCKeyValueBase[] ModuleConfig(string moduleType)
        {
            return new[] { String("ModuleType", moduleType ?? string.Empty), Bool("Capabilities_IsExternalContactsBoardSupported", false), Bool("IsExternalContactsBoardInstalled", false) };
        }
    }
}

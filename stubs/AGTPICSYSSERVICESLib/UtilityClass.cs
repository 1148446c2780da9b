// Stand-in for the system services COM type library's utility object (outside code): reads the workstation homes from the registry.
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace AGTPICSYSSERVICESLib
{
    public class UtilityClass : IUtility
    {
        /// <summary>A string constant of the embedded constants file (key paths and value names as the parts name them).</summary>
        static string Constant(string name)
        {
            using (var reader = new StreamReader(typeof(UtilityClass).Assembly.GetManifestResourceStream("GlobalConstants.cs")))
                return Regex.Match(reader.ReadToEnd(), @"\b" + name + @"\s*=\s*@?""([^""]*)""").Groups[1].Value;
        }

        /// <summary>A home folder value under HKLM, with a directory separator appended; null when unset.</summary>
        static string Home(string keyConstant, string valueConstant)
        {
            string home = Registry.GetValue(@"HKEY_LOCAL_MACHINE\" + Constant(keyConstant), Constant(valueConstant), null) as string;
            if (string.IsNullOrEmpty(home)) return null;
            return home.EndsWith("\\") || home.EndsWith("/") ? home : home + Path.DirectorySeparatorChar;
        }

        public string GetPicardCustomerHome()
        {
            return Home("AGTPIC_AGILENT_MASSHUNTER", "AGTPIC_CUSTOMER_HOME");
        }

        public string GetPicardHome()
        {
            return Home("AGTPIC_MASSHUNTER_WORKSTATION_ACQ", "AGTPIC_HOME");
        }

        /// <summary>Whether compliance is on: the ComplianceOn value of the acquisition key is 1.</summary>
        public bool IsComplianceOn()
        {
            return System.Convert.ToInt32(Registry.GetValue(@"HKEY_LOCAL_MACHINE\" + Constant("AGTPIC_MASSHUNTER_WORKSTATION_ACQ"), "ComplianceOn", 0) ?? 0) == 1;
        }

        /// <summary>The configured MS technique (ConfiguredMSDevice key of the default instrument's info file); empty when none is configured.</summary>
        public string GetMSTechnique()
        {
            string home = GetPicardCustomerHome();
            string file = home == null ? null : Path.Combine(Path.Combine(Path.Combine(home, "Instr"), "default"), "InstrumentInfo.xml");
            if (file == null || !File.Exists(file)) return string.Empty;
            var value = System.Xml.Linq.XElement.Load(file).Elements("Key").FirstOrDefault(k => (string)k.Element("Name") == "ConfiguredMSDevice");
            return value == null ? string.Empty : (string)value.Element("Value") ?? string.Empty;
        }
    }
}

using System;
using Microsoft.Win32;

namespace Agilent.MassSpectrometry.Workflow.Utility
{
    /// <summary>
    /// Reads a string value from the 64-bit or the 32-bit view of a registry hive given by its
    /// predefined handle (RegHive); null when the key or the value is absent.
    /// </summary>
    public static class RegistryWOW6432
    {
        public static string GetRegKey64(UIntPtr inHive, string inKeyName, string inPropertyName)
        {
            return GetRegKey(inHive, RegistryView.Registry64, inKeyName, inPropertyName);
        }

        public static string GetRegKey32(UIntPtr inHive, string inKeyName, string inPropertyName)
        {
            return GetRegKey(inHive, RegistryView.Registry32, inKeyName, inPropertyName);
        }

        private static string GetRegKey(UIntPtr inHive, RegistryView view, string inKeyName, string inPropertyName)
        {
            RegistryHive hive = inHive == RegHive.HKEY_CURRENT_USER ? RegistryHive.CurrentUser : RegistryHive.LocalMachine;
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, view))
            using (RegistryKey key = baseKey.OpenSubKey(inKeyName))
            {
                object value = key == null ? null : key.GetValue(inPropertyName);
                return value == null ? null : value.ToString();
            }
        }
    }
}

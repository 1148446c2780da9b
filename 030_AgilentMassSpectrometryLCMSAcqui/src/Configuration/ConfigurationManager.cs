using System;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;

namespace Agilent.MassSpectrometry.Configuration
{
    /// <summary>
    /// The program's configuration values by key: a process environment variable of that name (the console
    /// sets InstallHome and CustomerHome), else the installation or customer folder from the system helper.
    /// </summary>
    internal static class ConfigurationManager
    {
        internal static string GetConfigValue(string key)
        {
            string value = Environment.GetEnvironmentVariable(key);
            if (!string.IsNullOrEmpty(value))
            {
                return value;
            }

            IPelriBex systemHelper = new Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex();
            switch (key)
            {
                case "InstallHome":
                    return systemHelper.GetAcqHome();
                case "CustomerHome":
                    return systemHelper.GetCustomerHome();
                default:
                    throw new ArgumentException("Configuration key '" + key + "' is not defined.", "key");
            }
        }
    }
}

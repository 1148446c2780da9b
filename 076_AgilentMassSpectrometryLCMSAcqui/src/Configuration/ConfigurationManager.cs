using System;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;

namespace Agilent.MassSpectrometry.Configuration
{
    /// <summary>
    /// Sets the process environment variables that name the installation and customer folders
    /// (InstallHome, CustomerHome), from which the instrument configuration is read.
    /// </summary>
    internal static class ConfigurationManager
    {
        internal static void SetVariables()
        {
            IPelriBex systemHelper = new Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex();
            Environment.SetEnvironmentVariable("InstallHome", systemHelper.GetAcqHome(), EnvironmentVariableTarget.Process);
            Environment.SetEnvironmentVariable("CustomerHome", systemHelper.GetCustomerHome(), EnvironmentVariableTarget.Process);
        }
    }
}

/*
 * Keeps a two-way lookup between string device IDs and integer device numbers, and records for
 * each device number which dashboard plug-in provider serves it. Add fills both maps and uses the
 * instrument configuration reader given to the constructor to pick a provider: RC devices keep the
 * caller's provider, and other devices get one created from an assembly beside the host. The
 * configuration calls then fan out to the providers. BeginConfiguration and EndConfiguration reach
 * each distinct provider once, while SetConfigSettings, UpdateConfigSettings and SetDeviceStatus
 * go only to the provider of one device number. Add must therefore come first for every number
 * used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.WellaVel.Properties;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;

namespace Agilent.MassSpectrometry.LCMSAcquisition.WellaVel
{
    internal class DeviceIDAndDeviceNumMapper
    {
        /// <summary>
        /// Equality comparer used by Distinct. It handles nulls on either side and otherwise defers
        /// to PluginProviderInfo.Equals and GetHashCode.
        /// </summary>
        class PluginProviderInfoComparer : IEqualityComparer<PluginProviderInfo>
        {
            #region IEqualityComparer<PluginProviderInfo> Members

            /// <summary>
            /// Two nulls are equal and one null is unequal. Two non-null values compare by their
            /// name pair and by provider reference.
            /// </summary>
            public bool Equals(PluginProviderInfo x, PluginProviderInfo y)
            {
                if (x == null && y == null)
                    return true;
                else
                    if (x == null && y != null || x != null && y == null)
                        return false;
                    else
                        return x.Equals(y);
            }

            public int GetHashCode(PluginProviderInfo obj)
            {
                return obj.GetHashCode();
            }

            #endregion
        }
        /// <summary>
        /// Describes a provider by the assembly and class names read from the module type, plus the
        /// object supplied or created for it.
        /// </summary>
        class PluginProviderInfo : IEquatable<PluginProviderInfo>
        {
            public readonly string AssemblyName;
            public readonly string ClassName;
            /// <summary>
            /// Left mutable because Add sets it after construction. It takes part in Equals, so two
            /// entries with equal names but different instances stay distinct.
            /// </summary>
            public IRCStatusDashboardPlugInProviderPlugInAccess Instance;

            public PluginProviderInfo(string assemblyName, string className)
            {
                AssemblyName = assemblyName;
                ClassName = className;
            }

            #region IEquatable<PluginProviderInfo> Members

            /// <summary>
            /// Names compare ordinally, so a difference only in case makes entries unequal, and the
            /// instance must be the very same object.
            /// </summary>
            public bool Equals(PluginProviderInfo other)
            {
                if (other == null)
                    return false;
                else
                    return string.Equals(AssemblyName, other.AssemblyName, StringComparison.Ordinal) &&
                        string.Equals(ClassName, other.ClassName, StringComparison.Ordinal) &&
                        object.ReferenceEquals(Instance, other.Instance);

            }

            /// <summary>
            /// Hashes only the names, which agrees with Equals because equal entries always share
            /// names. Null names hash like empty strings.
            /// </summary>
            public override int GetHashCode()
            {
                return (AssemblyName ?? string.Empty).GetHashCode() ^ (ClassName ?? string.Empty).GetHashCode();
            }

            /// <summary>
            /// An argument that is not a PluginProviderInfo becomes null through the as cast, so
            /// the typed Equals returns false.
            /// </summary>
            public override bool Equals(object obj)
            {
                PluginProviderInfo otherobj = obj as PluginProviderInfo;
                return Equals(otherobj);
            }

            #endregion
        }
        /// <summary>
        /// Forward map from device ID to number, which Add keeps in step with the reverse map.
        /// </summary>
        System.Collections.Generic.Dictionary<string, int> m_DeviceIDToDeviceNum;
        System.Collections.Generic.Dictionary<int, string> m_DeviceNumToDeviceID;
        /// <summary>
        /// Holds one entry per device number. Several numbers may point at entries that are equal
        /// under the comparer, which is how a shared provider is visited only once.
        /// </summary>
        Dictionary<int, PluginProviderInfo> m_PluginProviderMap;
        /// <summary>
        /// Source of each device's module type, which Add queries.
        /// </summary>
        IFensaVanRW m_InstrConfigRW;

        public DeviceIDAndDeviceNumMapper(IFensaVanRW instrConfigRw)
        {
            try
            {
                TraceMe.Entry(TraceLevel.Debug, "DeviceIDAndDeviceNumMapper.DeviceIDAndDeviceNumMapper");

                m_DeviceIDToDeviceNum = new System.Collections.Generic.Dictionary<string, int>();
                m_DeviceNumToDeviceID = new System.Collections.Generic.Dictionary<int, string>();
                m_PluginProviderMap = new Dictionary<int, PluginProviderInfo>();

                m_InstrConfigRW = instrConfigRw;
            }
            catch (System.Exception e)
            {
                TraceMe.TraceException(TraceLevel.Debug, "DeviceIDAndDeviceNumMapper.DeviceIDAndDeviceNumMapper", e);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Debug, "DeviceIDAndDeviceNumMapper.DeviceIDAndDeviceNumMapper");
            }
        }

        /// <summary>
        /// Registers a device under both keys and attaches its provider. A null DeviceID throws
        /// ArgumentNullException, and a DeviceID or DeviceNum already present makes Dictionary.Add
        /// throw ArgumentException. Every failure is traced and rethrown.
        /// </summary>
        public void Add(string DeviceID, int DeviceNum, IRCStatusDashboardPlugInProviderPlugInAccess pluginProvider1 )
        {
            try
            {
                TraceMe.Entry(TraceLevel.Debug, "DeviceIDAndDeviceNumMapper.Add");

                if (DeviceID != null)
                {
                    m_DeviceIDToDeviceNum.Add(DeviceID, DeviceNum);
                    m_DeviceNumToDeviceID.Add(DeviceNum, DeviceID);


                    // The module type decides which branch builds the provider entry.
                    var mt = m_InstrConfigRW.GetModuleType(DeviceID);

                    // RC devices use the provider passed in by the caller instead of creating one
                    // here.
                    if (mt.isRcDevice)
                    {
                        var rcm = mt as IVoyRCModuleType;
                        var asmName = rcm.DashboardPluginProviderAsm;
                        // Falls back to the calling assembly, then the executing assembly, when
                        // there is no entry assembly, and takes that assembly's directory.
                        // Provider assemblies are therefore expected beside the host: with the
                        // host at D\Host.exe and an assembly name of P.dll, the path becomes
                        // D\P.dll.
                        string mainAsmDir = (Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly() ?? Assembly.GetExecutingAssembly()).Location;
                        mainAsmDir = Path.GetDirectoryName(mainAsmDir);
                        var asdPath = Path.Combine( mainAsmDir, asmName);

                        var classNm = rcm.DashboardPluginProviderObj;

                        var newInfo = new PluginProviderInfo(asmName, classNm);
                        var existingInfo = m_PluginProviderMap.FirstOrDefault( p => p.Value != null && p.Value.Equals(newInfo)).Value;
                        {
                            newInfo.Instance = pluginProvider1;
                            // The indexer assignment replaces any earlier entry for this number
                            // instead of throwing.
                            m_PluginProviderMap[DeviceNum] = newInfo;
                        }
                    }
                    else
                    {
                        // Non-RC devices get a provider built from the configured assembly and
                        // class names.
                        var scm = mt as IVoySCICModuleType;
                        var asmName = scm.DashboardPluginProviderAsm;
                        string mainAsmDir = (Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly() ?? Assembly.GetExecutingAssembly()).Location;
                        mainAsmDir = Path.GetDirectoryName(mainAsmDir);
                        var asdPath = Path.Combine(mainAsmDir, asmName);

                        var classNm = scm.DashboardPluginProviderObj;

                        var newInfo = new PluginProviderInfo(asmName, classNm);
                        var existingInfo = m_PluginProviderMap.FirstOrDefault(p => p.Value != null && p.Value.Equals(newInfo)).Value;
                        {

                            // CreateInstanceFrom loads the assembly file and runs the class's
                            // parameterless constructor. Each Add creates a new object, so these
                            // entries never collapse under Distinct.
                            var instance = System.Activator.CreateInstanceFrom(asdPath, classNm).Unwrap();
                            // If the created object lacks the interface, Instance becomes null,
                            // and the later configuration and status calls skip it.
                            var plugin = instance as IRCStatusDashboardPlugInProviderPlugInAccess;

                            newInfo.Instance = plugin;
                            m_PluginProviderMap[DeviceNum] = newInfo;
                        }
                    }
                }
                else
                {
                    string errorMsg = Resources.IDS_DEVICEID_CANNOT_BE_NULL;
                    TraceMe.TraceError(TraceLevel.Debug, "DeviceIDAndDeviceNumMapper.Add", errorMsg);
                    throw new System.ArgumentNullException(errorMsg);
                }
            }
            catch (System.Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Debug, "DeviceIDAndDeviceNumMapper.Add", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Debug, "DeviceIDAndDeviceNumMapper.Add");
            }
        }

        public void BeginConfiguration()
        {
            // Distinct with the comparer keeps one entry per name pair and instance, so a provider
            // shared by several device numbers receives BeginConfiguration once.
            var distinctPlugInProvidersConfig = this.m_PluginProviderMap.Values.Distinct(new PluginProviderInfoComparer()).ToArray();
            foreach (var pluginInstanceInfo in distinctPlugInProvidersConfig)
            {
                var pI = pluginInstanceInfo.Instance as IRCStatusDashboardPlugInProviderBase;
                // Providers that are null or lack the base interface are skipped.
                if (pI != null)
                {
                    pI.BeginConfiguration();
                }
            }
        }

        /// <summary>
        /// Direct indexing throws KeyNotFoundException when deviceNum was never added.
        /// </summary>
        public void SetConfigSettings(int deviceNum, string configSettingsXml)
        {
            var pI = this.m_PluginProviderMap[deviceNum].Instance as IRCStatusDashboardPlugInProviderBase;
            if (pI != null)
            {
                pI.SetConfigSettings(deviceNum, configSettingsXml);
            }
        }

        /// <summary>
        /// Uses the same lookup as SetConfigSettings. The device number is forwarded so a shared
        /// provider knows which device the XML is for.
        /// </summary>
        public void UpdateConfigSettings(int deviceNum, string configSettingsXml)
        {
            var pI = this.m_PluginProviderMap[deviceNum].Instance as IRCStatusDashboardPlugInProviderBase;
            if( pI != null)
            {
                pI.UpdateConfigSettings(deviceNum, configSettingsXml);
            }
        }

        /// <summary>
        /// Walks the same distinct set as BeginConfiguration, so each distinct provider gets
        /// exactly one EndConfiguration call.
        /// </summary>
        public void EndConfiguration()
        {
            var distinctPlugInProvidersConfig = this.m_PluginProviderMap.Values.Distinct(new PluginProviderInfoComparer()).ToArray();

            foreach (var pluginInstanceInfo in distinctPlugInProvidersConfig)
            {
                var pI = pluginInstanceInfo.Instance as IRCStatusDashboardPlugInProviderBase;
                if (pI != null)
                {
                    pI.EndConfiguration();
                }
            }
                
        }

        /// <summary>
        /// Routes a status XML to the device's own provider. An unknown number throws, as in
        /// SetConfigSettings.
        /// </summary>
        public void SetDeviceStatus(int deviceNum, string statusXml)
        {
            var pI = this.m_PluginProviderMap[deviceNum].Instance as IRCStatusDashboardPlugInProviderBase;
            if (pI != null)
            {
                pI.SetDeviceStatus(deviceNum, statusXml);
            }
        }

        /// <summary>
        /// Returns null when the stored instance lacks the base interface. An unknown number throws
        /// KeyNotFoundException.
        /// </summary>
        public IRCStatusDashboardPlugInProviderBase GetPluginProvider(int deviceNum)
        {
            return this.m_PluginProviderMap[deviceNum].Instance as IRCStatusDashboardPlugInProviderBase;
        }

        /// <summary>
        /// Returns each distinct provider once, dropping any that are null or lack the base
        /// interface.
        /// </summary>
        public IRCStatusDashboardPlugInProviderBase[] GetPluginProviders()
        {
            var providers = this.m_PluginProviderMap.Values.Distinct(new PluginProviderInfoComparer()).
                Select(p => p.Instance as IRCStatusDashboardPlugInProviderBase).
                Where( pv => pv != null).ToArray();
            return providers;
        }
        /// <summary>
        /// Returns 0 for an unknown ID. It also returns 0 through the catch for a null ID, because
        /// TryGetValue throws on a null key.
        /// </summary>
        public int GetDeviceNum(string DeviceID)
        {
            try
            {
                TraceMe.Entry(TraceLevel.Debug, "DeviceIDAndDeviceNumMapper.GetDeviceNum");

                int DeviceNum = 0;
                m_DeviceIDToDeviceNum.TryGetValue(DeviceID, out DeviceNum);

                return DeviceNum;
            }
            catch (System.Exception te)
            {
                TraceMe.TraceException(TraceLevel.Debug, "DeviceIDAndDeviceNumMapper.GetDeviceNum", te);
                return 0;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Debug, "DeviceIDAndDeviceNumMapper.GetDeviceNum");
            }
        }

        public string GetDeviceID(int DeviceNum)
        {
            try
            {
                TraceMe.Entry(TraceLevel.Debug, "DeviceIDAndDeviceNumMapper.GetDeviceID");

                // On a miss, TryGetValue overwrites this initial value with null, so an unknown
                // number yields null rather than an empty string.
                string DeviceID = string.Empty;
                m_DeviceNumToDeviceID.TryGetValue(DeviceNum, out DeviceID);

                return DeviceID;
            }
            catch (System.Exception exception)
            {
                TraceMe.TraceException(TraceLevel.Debug, "DeviceIDAndDeviceNumMapper.GetDeviceID", exception.Message);
                // Any failure is traced by its message and also yields null.
                return null;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Debug, "DeviceIDAndDeviceNumMapper.GetDeviceID");
            }
        }
    }
}

/*
 * Builds worklist columns from the instrument configuration: for each configured module flagged
 * isRCDevice, a configuration interface loaded from the module type's assembly lists its sample
 * extension keys, and each key becomes a DeviceColumn. A process interface loaded the same way
 * backs the columns' value validators. The configuration reader is created on first use and shared
 * by every step for the life of the provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.RapidControl.SampleExtensionInterfaces;
using Agilent.RapidControl.KeyValueIdentificationInterfaces;


namespace Agilent.MassSpectrometry.LCMSAcquisition.Worklist.Extensions
{
    [Guid("A0608650-AC50-45ad-810F-80D9A9B81F10")]
    [ComVisible(true)]
    public class DeviceColumnProvider : ColumnProvider
    {
        IFensaVanRW _instrConfigRW = null;

        public DeviceColumnProvider()
        { }
        protected override IWorklistColumn[] GetCustomColumnsCore(string settings)
        {
            List<IWorklistColumn> deviceColumns = new List<IWorklistColumn>();

            var instrConfigRW = this.InstrConfigRW;
            var configuredModules = instrConfigRW.GetConfiguredModule();
            // A null or empty module list yields an empty array rather than null.
            if (configuredModules == null || configuredModules.Length < 1)
            {
                return deviceColumns.ToArray();
            }

            foreach (var module in configuredModules)
            {
                if (module.isRCDevice)
                {
                    var configIF = this.GetConfigIF(module);
                    // A module type whose configuration class doesn't implement the sample
                    // extension interface gives null here and contributes no columns.
                    if (configIF != null)
                    {
                        var sampleExtensions = configIF.GetSampleExtensions();
                        if (sampleExtensions != null && sampleExtensions.Length >= 1)
                        {
                            // The process interface is loaded once per module, and only when the
                            // module has at least one sample extension; it may be null, which
                            // leaves that module's columns without a validator.
                            var processIF = this.GetProcessIF(module);
                            foreach (var kI in sampleExtensions)
                            {
                                // Null entries in the extension array are skipped, so the result
                                // can hold fewer columns than keys.
                                if (kI != null)
                                {
                                    var deviceColumn = CreateCustomColum(module, kI, configIF, processIF);
                                    deviceColumns.Add(deviceColumn);
                                }
                            }
                        }
                    }
                }
            }
            return deviceColumns.ToArray();
        }

        private DeviceColumn CreateCustomColum(IVoyModule module, IRCKeyIdentification keyIdentification, IRCConfigIFSampleExtension sampleExtension, IRCProcessIFSampleExtension processIF)
        {
            // type
            var dataType = ColumnDataType.String;
            // Int and Double key identifications map to Numeric; every other kind stays String.
            if (keyIdentification is IRCKeyIdentificationInt ||
                keyIdentification is IRCKeyIdentificationDouble)
            {
                dataType = ColumnDataType.Numeric;
            }

            // name, displayname
            var name = module.DevID + ":" + keyIdentification.ID;
            // The column name joins device id and key id with a colon, e.g. device Pump1 and key
            // Flow give Pump1:Flow; the display name falls back to the key id when the key has no
            // name.
            var displayName = keyIdentification.Name ?? keyIdentification.ID;

            var customColumn = new DeviceColumn(module.DevID, name, displayName, dataType);
            customColumn.KeyIdentification = keyIdentification;

            // A default is copied only for keys that can create one: double, int and bool values
            // become text through ToString, so true becomes True, strings are taken as they are,
            // and any other value kind leaves DefaultDataValue null.
            if(keyIdentification is IRCKeyIdentificationDefault)
            {
                var ikd = (IRCKeyIdentificationDefault)keyIdentification;
                var defValue = ikd.CreateDefaultValue();
                if(defValue != null)
                {
                    if(defValue is RapidControl.KeyValueInterfaces.IRCKeyValueDouble)
                    {
                        customColumn.DefaultDataValue = ((RapidControl.KeyValueInterfaces.IRCKeyValueDouble)defValue).Value.ToString();
                    }
                    else if(defValue is RapidControl.KeyValueInterfaces.IRCKeyValueInt)
                    {
                        customColumn.DefaultDataValue = ((RapidControl.KeyValueInterfaces.IRCKeyValueInt)defValue).Value.ToString();
                    }
                    else if(defValue is RapidControl.KeyValueInterfaces.IRCKeyValueBool)
                    {
                        customColumn.DefaultDataValue = ((RapidControl.KeyValueInterfaces.IRCKeyValueBool)defValue).Value.ToString();
                    }
                    else if (defValue is RapidControl.KeyValueInterfaces.IRCKeyValueString)
                    {
                        customColumn.DefaultDataValue = ((RapidControl.KeyValueInterfaces.IRCKeyValueString)defValue).Value;
                    }
                }
            }
            
            this.InstrConfigRW.GetModuleType(module.DevID);
            // Without a process interface the column keeps the null validator it was constructed
            // with.
            if (processIF != null)
            {
                customColumn.ValueValidator = new ValueValidator(customColumn, processIF);
            }

			return customColumn;
		}

        #region Helper methods

        /// <summary>
        /// Creates the configuration reader from ConfigHelper's default instrument XML on the first
        /// read and returns that same instance afterwards.
        /// </summary>
        private IFensaVanRW InstrConfigRW
        {
            get
            {

                if (_instrConfigRW != null)
                {
                    return _instrConfigRW;
                }

                string initInstrConfigXml = ConfigHelper.GetDefaultInstrConfigXml();
                _instrConfigRW = new FensaVanRW(initInstrConfigXml);
                return _instrConfigRW;
            }
        }
        /// <summary>
        /// Loads the module type's configuration class from its assembly and, if it also implements
        /// IRCConfigIFBase, hands it the module's configuration XML before it is queried.
        /// </summary>
        private IRCConfigIFSampleExtension GetConfigIF(IVoyModule module)
        {
            var instrConfigRW = this.InstrConfigRW;
            var moduleType = instrConfigRW.GetModuleType(module.DevID) as IVoyRCModuleType;
            var configIF = CreateInstanceFrom(moduleType.ConfigIFAsm, moduleType.ConfigIFObj) as IRCConfigIFSampleExtension;
            if (configIF != null)
            {
                var configIFBase = configIF as Agilent.RapidControl.ConfigInterfaces.IRCConfigIFBase;
                if (configIFBase != null)
                {
                    configIFBase.SetConfigSettings(module.ConfigXML);
                }
            }
            return configIF;
        }
        /// <summary>
        /// Same loading steps as GetConfigIF, but for the process interface; a loaded object is
        /// given the module's configuration XML through IRCProcessIFBase.
        /// </summary>
        private IRCProcessIFSampleExtension GetProcessIF(IVoyModule module)
        {
            var instrConfigRW = this.InstrConfigRW;
            var moduleType = instrConfigRW.GetModuleType(module.DevID) as IVoyRCModuleType;
            var processIF = CreateInstanceFrom(moduleType.ProcessIFAsm, moduleType.ProcessIFObj) as IRCProcessIFSampleExtension;
            if (processIF != null)
            {
                var processIFBase = processIF as RapidControl.ProcessInterfaces.IRCProcessIFBase;
                processIFBase.SetConfigSettings(module.ConfigXML);
            }
            return processIF;
        }
        /// <summary>
        /// Creates an object of the named type from an assembly file through
        /// Activator.CreateInstanceFrom, which uses the type's parameterless constructor, then
        /// unwraps the returned handle.
        /// </summary>
        private static object CreateInstanceFrom(string assemblyFile, string typeName)
        {
            string fileName = assemblyFile;
            // A relative file name is resolved against the directory of the entry assembly, or of
            // the calling or executing assembly when there is none; for example Device.dll becomes
            // that directory joined with Device.dll, while a rooted path is used as given.
            if (!System.IO.Path.IsPathRooted(fileName))
            {
                // create a full file path
                var curAssembly = System.Reflection.Assembly.GetEntryAssembly() ?? System.Reflection.Assembly.GetCallingAssembly() ?? System.Reflection.Assembly.GetExecutingAssembly();
                var curAssemblyPath = System.IO.Path.GetDirectoryName(curAssembly.Location);
                fileName = System.IO.Path.Combine(curAssemblyPath, fileName);
            }
            return (System.Activator.CreateInstanceFrom(fileName, typeName)).Unwrap();
        }
        #endregion        
    }
}

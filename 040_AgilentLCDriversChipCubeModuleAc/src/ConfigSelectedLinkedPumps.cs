/*
 * Shared base for the instructions that read and write which pump module is linked. A subclass
 * supplies the command key and picks the device from the config. This class moves that device's
 * ModuleIdentifier between the command and the config in both directions.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.FWInstructionBuilder;
using Agilent.LCDrivers.LCBaseBO;
using Agilent.Shared.CustomEnterpriseLogging;

namespace Agilent.LCDrivers.ChipCube.ModuleAccess
{
    internal abstract class ConfigSelectedLinkedPumps : ComplexInstructionsBase<ChipCubeConfig>
    {
        protected abstract string SelectedPumpCmd { get; }
      
        protected abstract ILCDeviceType GetSelectedPumpDevice(IChipCubeConfiguration config);

        protected override void ProcessF2M(ChipCubeConfig configObj, NameValueCollection fwCmds)
        {
            string parameters = fwCmds[SelectedPumpCmd];
            // A missing or empty value is logged at low priority and leaves the identifier as it
            // was.
            if (string.IsNullOrEmpty(parameters))
            {
                CustomLogger.AddDebugLog(string.Format("Module[ChipCube:{0}]: ComplexCommand {1} not found in fwCmds", configObj.SerialNumber,SelectedPumpCmd), LoggingPriorities.Low);
                return;
            }
            parameters = parameters.Trim('"');
            string[] parts = parameters.Split(',', ';');
            GetSelectedPumpDevice(configObj).ModuleIdentifier = parts[0];
        }

        protected override void ProcessM2F(ChipCubeConfig configObj, List<string> FWCmds)
        {
            // The identifier is written in double quotes, as in GRP "X", which matches the quote
            // trimming on the read side.
            string outMsg = SelectedPumpCmd + " \"" + GetSelectedPumpDevice(configObj).ModuleIdentifier  + "\"";
            FWCmds.Add(outMsg);
        }
    }
}

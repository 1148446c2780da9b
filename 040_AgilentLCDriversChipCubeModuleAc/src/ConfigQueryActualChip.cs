/*
 * Reads the ACT:ACHP value from the collected commands and hands its first field to the config's
 * SetNewChip. ProcessM2F adds no command, so this works in one direction only.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.FWInstructionBuilder;

namespace Agilent.LCDrivers.ChipCube.ModuleAccess
{
   internal class ConfigQueryActualChip : ComplexInstructionsBase<ChipCubeConfig>
    {
        private const string QUERY_ACTUAL_CHIP_CMD = "ACT:ACHP";

        protected override void ProcessF2M(ChipCubeConfig configObj, NameValueCollection fwCmds)
        {
            string parameters = fwCmds[QUERY_ACTUAL_CHIP_CMD];
            if (!string.IsNullOrEmpty(parameters))
            {
                // Surrounding double quotes are removed and the rest is split on commas or
                // semicolons, so "A;B" yields A. An empty first field leaves the chip unchanged.
                parameters = parameters.Trim('"');
                string[] actionParameters = parameters.Split(',', ';');
                if (actionParameters.Length > 0 && !string.IsNullOrEmpty(actionParameters[0]))
                {
                    configObj.SetNewChip(actionParameters[0]);
                }
            }
        }

        protected override void ProcessM2F(ChipCubeConfig configObj, List<string> fwCmds)
        {
        }
    }

}

/*
 * Follows the same flow as the analytical pump query, but for trapping pumps. The PTRP value, with
 * its quotes removed, is split on commas or semicolons, and each identifier is added through
 * AddTrappingPump.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.FWInstructionBuilder;

namespace Agilent.LCDrivers.ChipCube.ModuleAccess
{
    public class ConfigQueryPossibleTrappingPumps : ComplexInstructionsBase<ChipCubeConfig>
    {
        private const string QUERY_TRAPPING_PUMPS_CMD = "PTRP";

        protected override void ProcessF2M(ChipCubeConfig configObj, NameValueCollection fwCmds)
        {
            string parameters = fwCmds[QUERY_TRAPPING_PUMPS_CMD];
            if (!string.IsNullOrEmpty(parameters))
            {
                parameters = parameters.Trim('"');
                string[] pumpsIds = parameters.Split(',', ';');
                // Clearing first makes the value replace the old list. When PTRP is missing or
                // empty, the list keeps its previous contents.
                configObj.AvailableTrappingPumps.Clear();
                foreach (string pumpId in pumpsIds)
                {
                    configObj.AddTrappingPump(pumpId);
                }
            }
        }

        protected override void ProcessM2F(ChipCubeConfig configObj, List<string> fwCmds)
        {
        }
    }
}

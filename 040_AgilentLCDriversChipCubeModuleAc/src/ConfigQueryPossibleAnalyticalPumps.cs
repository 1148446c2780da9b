/*
 * Rebuilds the config's list of available analytical pumps from the PGRP value, a quoted list of
 * pump identifiers separated by commas or semicolons. ProcessM2F adds no command.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.FWInstructionBuilder;

namespace Agilent.LCDrivers.ChipCube.ModuleAccess
{
    public class ConfigQueryPossibleAnalyticalPumps : ComplexInstructionsBase<ChipCubeConfig>
    {
        private const string QUERY_ANALYTICAL_PUMPS_CMD = "PGRP";

        protected override void ProcessF2M(ChipCubeConfig configObj, NameValueCollection fwCmds)
        {
            string parameters = fwCmds[QUERY_ANALYTICAL_PUMPS_CMD];
            if (!string.IsNullOrEmpty(parameters))
            {
                parameters = parameters.Trim('"');
                string[] pumpsIds = parameters.Split(',', ';');
                // The list is cleared first, so the value replaces it rather than adding to it. A
                // missing or empty value leaves the list untouched. Empty fields, as in "A,,B",
                // are still added.
                configObj.AvailableAnalyticalPumps.Clear();
                foreach (string pumpId in pumpsIds)
                {
                    configObj.AddAnalyticalPump(pumpId);
                }
            }
        }

        protected override void ProcessM2F(ChipCubeConfig configObj, List<string> fwCmds)
        {
        }
    }
}

/*
 * Reads the CORT value and passes its two numbers to SetCarryOverReductionTime through the
 * IChipCubeConfiguration interface. ProcessM2F adds no command.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.FWInstructionBuilder;

namespace Agilent.LCDrivers.ChipCube.ModuleAccess
{
    public class ConfigQueryCarryOverReductionTime : ComplexInstructionsBase<ChipCubeConfig>
    {
        private const string QUERY_COR_TIME_PUMPS_CMD = "CORT";

        protected override void ProcessF2M(ChipCubeConfig configObj, NameValueCollection fwCmds)
        {
            string parameters = fwCmds[QUERY_COR_TIME_PUMPS_CMD];
            if (!string.IsNullOrEmpty(parameters))
            {
                parameters = parameters.Trim('"');
                string[] actionParameters = parameters.Split(',',';');
                // Only a value with exactly two fields is used, and any other count is ignored
                // without logging. Both fields are parsed with the invariant culture, so "1.5,2.0"
                // sets 1.5 and 2.0, and a non-numeric field throws FormatException.
                if (actionParameters.Length == 2)
                {
                    ((IChipCubeConfiguration)configObj).SetCarryOverReductionTime(
                        Convert.ToDouble(actionParameters[0],System.Globalization.CultureInfo.InvariantCulture),
                        Convert.ToDouble(actionParameters[1],System.Globalization.CultureInfo.InvariantCulture));
                }
            }
        }

        protected override void ProcessM2F(ChipCubeConfig configObj, List<string> fwCmds)
        {
        }
    }
}

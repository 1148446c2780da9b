/*
 * Translates the carry-over reduction solvent composition of a ChipCubeMethod to and from one CORS
 * command string with three comma-separated fields: the percentage of composition entry 1, the
 * solvent channel of entry 0 and the solvent channel of entry 1. ProcessM2F builds that string and
 * ProcessF2M parses it back in the same field order, so the two methods must change together.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.Common.ModuleAccess;
using Agilent.LCDrivers.FWInstructionBuilder;

namespace Agilent.LCDrivers.ChipCube.ModuleAccess
{
    internal class CarryOverReductionSolventCompositionInstruction : ComplexInstructionsBase<ChipCubeMethod>
    {
        private const string COR_SOLVENT_COMPOSITION = "CORS";

        protected override void ProcessF2M(ChipCubeMethod methodObj, NameValueCollection fwCmds)
        {
            var values = fwCmds[COR_SOLVENT_COMPOSITION];
            // Nothing is written when the CORS key is absent or the method has no carry-over
            // reduction. Otherwise the value needs at least three fields, or indexing parts
            // throws.
            if (values == null || methodObj.CarryOverReductionSpecified == false)
                return;
            var parts = values.Split(',');
            methodObj.CarryOverReduction.SolventComposition[1].Percentage = Convert.ToDouble(parts[0], System.Globalization.CultureInfo.InvariantCulture);
            methodObj.CarryOverReduction.SolventComposition[0].SelectedSolventChannel = Convert.ToInt32(parts[1], System.Globalization.CultureInfo.InvariantCulture);
            methodObj.CarryOverReduction.SolventComposition[1].SelectedSolventChannel = Convert.ToInt32(parts[2], System.Globalization.CultureInfo.InvariantCulture);
        }

        protected override void ProcessM2F(ChipCubeMethod methodObj, List<string> fWCmds)
        {
            if (methodObj.CarryOverReductionSpecified)
            {
                var parameters = new[] {"-1.0", "-1", "-1"};
                parameters[0] = methodObj.CarryOverReduction.SolventComposition[1].Percentage.ToString("f1", System.Globalization.CultureInfo.InvariantCulture);
                parameters[1] = methodObj.CarryOverReduction.SolventComposition[0].SelectedSolventChannel.ToString("d", System.Globalization.CultureInfo.InvariantCulture);
                parameters[2] = methodObj.CarryOverReduction.SolventComposition[1].SelectedSolventChannel.ToString("d", System.Globalization.CultureInfo.InvariantCulture);

                // Example: percentage 25 with channels 1 and 2 gives "CORS 25.0,1,2". The
                // percentage is always written with one decimal in the invariant culture.
                fWCmds.Add(COR_SOLVENT_COMPOSITION + " " +parameters[0]+","+parameters[1]+","+parameters[2]);
            }
        }
    }
}

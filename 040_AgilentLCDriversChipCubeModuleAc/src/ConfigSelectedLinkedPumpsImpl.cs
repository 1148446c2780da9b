/*
 * Binds the linked-pump base to concrete commands. GRP reads and writes the selected analytical
 * pump, and TRP the selected trapping pump.
 */
using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.FWInstructionBuilder;
using Agilent.LCDrivers.LCBaseBO;

namespace Agilent.LCDrivers.ChipCube.ModuleAccess
{
    internal class ConfigSelectedAnalyticalLinkedPump : ConfigSelectedLinkedPumps
    {
        private const string QUERY_ANALYTICAL_PUMP_CMD = "GRP";

        protected override string SelectedPumpCmd
        {
            get
            {
                return QUERY_ANALYTICAL_PUMP_CMD;
            }
        }

        /// <summary>
        /// The base class reads and assigns ModuleIdentifier on the device returned here, in both
        /// directions.
        /// </summary>
        protected override ILCDeviceType GetSelectedPumpDevice(IChipCubeConfiguration config)
        {
            return config.SelectedAnalyticalPump;
        }

    }

    internal class ConfigSelectedTrappingLinkedPump : ConfigSelectedLinkedPumps
    {
        private const string QUERY_TRAPPING_PUMP_CMD = "TRP";

        protected override string SelectedPumpCmd
        {
            get
            {
                return QUERY_TRAPPING_PUMP_CMD;
            }
        }

        /// <summary>
        /// Same role for trapping: the TRP key pairs with SelectedTrappingPump.
        /// </summary>
        protected override ILCDeviceType GetSelectedPumpDevice(IChipCubeConfiguration config)
        {
            return config.SelectedTrappingPump;
        }
    }
}

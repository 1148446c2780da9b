using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    /// <summary>
    /// Supported Chip Cube extended capabilities from Chip Cube firmware (Chip Load)
    /// </summary>
    public interface ISupportedChipCubeCapabilities : IDeviceCapabilitiesPart
	{
		 
		/// <summary>
		/// TRUE: the Chip Cube firmware supports an external contact board (requires upgraded FPGA firmware.)
		/// </summary>
		bool IsExternalContactsBoardSupported 
		{
			// Also depends on the upgraded FPGA firmware.
			get;
		}

		
        /// <summary>
		/// maximum number of adjustable outer  valve positions.
        /// The outer valve further convert the oven air to the target tempertarure 
        /// </summary>
		int MaxNumberOfOuterValvePositions 
		{
			// Upper limit for ITTChangeOuterValvePositionType.Position.
			get;
		}

		/// <summary>
        /// maximum number of adjustable inner valve positions
        /// The inner valve purges the capillary lines
		/// </summary>
        int MaxNumberOfInnerValvePositions
        {
			// Upper limit for ITTChangeInnerValvePositionType.Position.
			get;
		}
	}
}

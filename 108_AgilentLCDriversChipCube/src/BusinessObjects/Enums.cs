namespace Agilent.LCDrivers.ChipCube.BusinessObjects 
{
	
	// Summary:
	//		Selects the direction for the adjust chip movement.
	public enum MovingModeEnum
	{
		// Summary:
		//		Moves the heater block a number of steps back or fortward.
		Relative = 0,
		
		// Summary:
		//		Moves the heater block from one limit to the opposite limit.
		Stepwise = 1,
		// Summary:
		//		Name the module access uses for Stepwise.
		Simple = Stepwise,
	}
	
	/// <summary>
	/// Values are zero-based: Channel1 is 0.
	/// </summary>
	public enum SelectedSolventChannelEnum
	{
		Channel1 = 0,
		Channel2 = 1,
	}

	/// <summary>
	/// Same names and values as the serializer's ChipLoadStateEnum; keep both in step so converting
	/// by value stays correct.
	/// </summary>
	public enum StatusChipLoadStateEnum
	{
		// Summary:
		//		Chip Cube ready to set chip state to standby.
		Unload = 0,

		// Summary:
		//		Chip Cube is in standby position
		Standby = 1,
		
		// Summary:
		//		Chip Cube is in operate position ready to set chip state to Unload.
		Operate = 2,
		// Summary:
		//		Names the module access uses for the same states: no chip (Unload), chip loaded
		//		(Standby) and chip tag upload in progress (Operate).
		No_chip = Unload,
		Chip_Loaded = Standby,
		Chip_Tag_Upload_in_progress = Operate,
	}
}

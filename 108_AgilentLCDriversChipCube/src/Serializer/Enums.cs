namespace Agilent.LCDrivers.ChipCube.Serializer
{
	/// <summary>
	/// Selects cell tag use.
	/// </summary>
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCode("ZalraLio", "1.0.2788.25655")]
	public enum ChipCubeCellTagEnum
	{
		/// <summary>
		/// No cell tag reporting.
		/// </summary>
		AlwaysUseCell = 0,

		/// <summary>
		/// Report cell tag.
		/// </summary>
		OnlyUseTaggedCell = 1,
	}

	/// <summary>
	/// Selects lamp tag use.
	/// </summary>
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCode("ZalraLio", "1.0.2788.25655")]
	public enum ChipCubeLampTagEnum
	{
		/// <summary>
		/// No lamp tag reporting. Internal interpretation of DAD lamp.
		/// </summary>
		AlwaysUseLampAndTreatAsDadLamp = 0,

		/// <summary>
		/// No tag reporting lamp is interpreted as ChipCube lamp.
		/// </summary>
		AlwaysUseLampAndTreatAsChipCubeLamp = 1,

		/// <summary>
		/// Report lamp tag.
		/// </summary>
		OnlyUseTaggedLamp = 2,
	}

	/// <summary>
	/// Selects type of lamp tag use.
	/// </summary>
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCode("ZalraLio", "1.0.2788.25655")]
	public enum ChipCubeLampTypeEnum
	{
		/// <summary>
		/// UV Lamp.
		/// </summary>
		[System.Xml.Serialization.XmlEnumAttribute("G1314-60100")]
		G131460100 = 0,

		/// <summary>
		/// Vis Lamp.
		/// </summary>
		[System.Xml.Serialization.XmlEnumAttribute("2140-0590")]
		Item21400590 = 1,
	}


	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCode("ZalraLio", "1.0.2788.25655")]
	public enum ChipLoadStateEnum
	{
		/// <summary>
		/// Chip Cube ready to set chip state to standby.
		/// </summary>
		Unload = 0,

		/// <summary>
		/// Chip Cube is in standby position
		/// </summary>
		Standby = 1,

		/// <summary>
		/// Chip Cube is in operate position ready to set chip state to Unload.
		/// </summary>
		Operate = 2,
	}

	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCode("ZalraLio", "1.0.2788.25655")]
	public enum ChipLoadStateCommandEnum
	{
		/// <summary>
		/// Chip Cube ready to set chip state to standby.
		/// </summary>
		Unload = 0,

		/// <summary>
		/// Chip Cube is in standby position
		/// </summary>
		Standby = 1,

		/// <summary>
		/// Chip Cube is in operate position ready to set chip state to Unload.
		/// </summary>
		Operate = 2,
	}

    /// <summary>
    /// Selects the direction for the adjust chip movement.
    /// </summary>
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("ZalraLio", "1.0.2788.25655")]
    public enum MovingModeEnum
    {
        /// <summary>
        /// Moves the heater block a number of steps back or fortward.
        /// </summary>
        Relative = 0,

        /// <summary>
        /// Moves the heater block from one limit to the opposite limit.
        /// </summary>
        Stepwise = 1,
    }
}

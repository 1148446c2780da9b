using System;
using Agilent.DriverBase.DriverBaseBO;


namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    /// <summary>
    /// Defines a command which can be sent after sending a pre-file to prepare the ChipCube for the run.
    /// </summary>
    /// <remarks>This is used only internally by Agilent Lab Advisor.</remarks>
    /// <conditions>No conditions</conditions>
    /// <effects>The ChipCube will be prepared for the run.</effects>
	public interface IRunStartStop : IDiagPart
	{
		#region ChipId (String)
		/// <summary>
		/// Settable so the chip id can be supplied when preparing the run after the pre-file.
		/// </summary>
		string ChipId
		{
			get;
            set;
		}
		#endregion
	}
}

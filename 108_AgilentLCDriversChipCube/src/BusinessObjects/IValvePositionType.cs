/*
 * Business object pairing a settable integer valve position with a settable name.
 */
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
	public interface IValvePositionType : IBusinessObject
	{
		int Position
		{
			get;
			set;
		}

		string Name
		{
			get;
			set;
		}
	}
}

/*
 * A read-only method part giving chip name, chip ID and type of use.
 */
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    public interface IMethodChipTypeInformation : IMethodPart
	{
		string ChipName
		{ 
			get;
		}
		
		string ChipId 
		{ 
			get;
		}

		int TypeOfUse 
		{ 
			get;
		}
	}
}

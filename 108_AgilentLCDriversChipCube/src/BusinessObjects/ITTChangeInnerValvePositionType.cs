namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
	/// <summary>
	/// Not derived from IBusinessObject, unlike IValvePositionType.
	/// </summary>
	public interface ITTChangeInnerValvePositionType
	{
		//
		// Summary:
		//		wanted new valve position.
		// Remarks:
		//		Keep this value within the limit given by "MaxNumberOfInnerValvePositions".
		int Position 
		{ 
			// The interface does not enforce the limit; callers must.
			get;
            set;
        }
	}
}

namespace INSTIFACETYPELIBLib
{
	/// <summary>
	/// Return codes of a device operation (IChemInstrumentComponent.DoOperation); no error is zero.
	/// </summary>
	public enum ACQ_Errors
	{
		ACQ_OPERATION_NOERROR = 0,
	}
}

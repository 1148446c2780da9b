/*
 * Raw-data states a device reports: not acquiring (0), acquiring (1), or pending (2).
 */
namespace INSTIFACETYPELIBLib
{
	public enum ACQ_RawDataState
	{
		RAWDATA_NOTACQUIRING = 0,
		RAWDATA_ACQUIRING = 1,
		RAWDATA_PENDING = 2,
	}
}

/*
 * Result codes for copying a configuration into set points, carried unchanged across COM.
 */
namespace INSTIFACETYPELIBLib
{
	public enum ENUM_COPYCONFIG_RESULTCODE
	{
		COPYCONFIG_LIMIT_VIOLATION = 1074005249,
		COPYCONFIG_WRONG_TYPEID = -2147220222,
	}
}

/*
 * Holds named COM error codes, consecutive integers from -2147217503 up to -2147217498, for
 * unhandled, generic, connection, configuration and method failures.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyComErrorCodes
{
	internal class ComErrorCodes
	{
		public const int Error_Unhandled_Exception = -2147217503;
		public const int Error_Generic_User = -2147217502;
		public const int Error_Specific_User_Instr_Connect_Fail = -2147217501;
		public const int Error_Specific_User_No_Instr_Config = -2147217500;
		public const int Error_Specific_User_Method_Not_Resolvable = -2147217499;
		public const int Error_Specific_User_Method_Load_Failed = -2147217498;
	}
}

/*
 * Defines the HRESULT values the exceptions report. Each has the failure bit set and needs
 * unchecked because, for example, 0x80040FA1 exceeds int.MaxValue and becomes -2147217503.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyComErrorCodes
{
	internal class ComErrorCodes
	{
		public ComErrorCodes()
		{
		}

		public const int Error_Unhandled_Exception = unchecked((int)0x80040FA1);

		public const int Error_Generic_User		= unchecked((int)0x80040FA2);

		public const int Error_Specific_User_Instr_Connect_Fail		= unchecked((int)0x80040FA3);

		public const int Error_Specific_User_No_Instr_Config		= unchecked((int)0x80040FA4);

		public const int Error_Specific_User_Method_Not_Resolvable   = unchecked((int)0x80040FA5);

		public const int Error_Specific_User_Method_Load_Failed			= unchecked((int)0x80040FA6);
	}
}

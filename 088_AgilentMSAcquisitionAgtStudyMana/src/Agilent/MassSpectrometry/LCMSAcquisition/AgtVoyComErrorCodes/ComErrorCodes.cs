/*
 * Groups six consecutive negative integer codes, one for each failure kind: unhandled exception,
 * user error, failed instrument connection, missing configuration, unresolvable method, and failed
 * method load.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyComErrorCodes
{
    class ComErrorCodes
    {
        public const int Error_Unhandled_Exception = -2147217503;
        public const int Error_Generic_User = -2147217502;
        public const int Error_Specific_User_Instr_Connect_Fail = -2147217501;
        public const int Error_Specific_User_No_Instr_Config = -2147217500;
        public const int Error_Specific_User_Method_Not_Resolvable = -2147217499;
        public const int Error_Specific_User_Method_Load_Failed = -2147217498;

        public ComErrorCodes()
        {
        }
    }
}

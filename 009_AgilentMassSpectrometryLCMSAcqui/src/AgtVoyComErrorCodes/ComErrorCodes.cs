using System.Runtime;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyComErrorCodes
{
    //
    // Summary:
    //     This class handles the common error codes returned by the server component related
    //     to unhandled exceptions and user errors.
    internal class ComErrorCodes
    {
        //
        // Summary:
        //     Error indicating an unhandled exception in the server component.
        public const int Error_Unhandled_Exception = -2147217503;

        //
        // Summary:
        //     Generic user error.
        //     Useful if the server component cannot find a suitable matching error code in AgtVoyCoreDefinitions.dll
        public const int Error_Generic_User = -2147217502;

        //
        // Summary:
        //     Error indicating that an exception occurred while connecting to the instrument. Derived.
        public const int Error_Specific_User_Instr_Connect_Fail = -2147217501;

        //
        // Summary:
        //     Error indicating that an exception occurred while configuring the instrument. Derived.
        public const int Error_Specific_User_No_Instr_Config = -2147217500;

        //
        // Summary:
        //     Error indicating that an exception occurred while resolving a method. Derived.
        public const int Error_Specific_User_Method_Not_Resolvable = -2147217499;

        //
        // Summary:
        //     Error indicating that an exception occurred while loading a method [not
        //     resolving]. Derived.
        public const int Error_Specific_User_Method_Load_Failed = -2147217498;
    }
}

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyComErrorCodes
{
    /// <summary>
    /// HRESULT-style codes whose values are shared with the engine side; the comparisons in
    /// DisplayErrorMessage depend on them being exact.
    /// </summary>
    internal class ComErrorCodes
    {

        //Generic unhandled exception
        public const int Error_Unhandled_Exception = unchecked((int)0x80040FA1);

        //Generic user exception
        public const int Error_Generic_User = unchecked((int)0x80040FA2);

        //Instrument connect fail
        public const int Error_Specific_User_Instr_Connect_Fail = unchecked((int)0x80040FA3);

        //No instrument configuration
        public const int Error_Specific_User_No_Instr_Config = unchecked((int)0x80040FA4);

        //Method not resolvable
        public const int Error_Specific_User_Method_Not_Resolvable = unchecked((int)0x80040FA5);

        //Method loading failed
        public const int Error_Specific_User_Method_Load_Failed = unchecked((int)0x80040FA6);
    }
}

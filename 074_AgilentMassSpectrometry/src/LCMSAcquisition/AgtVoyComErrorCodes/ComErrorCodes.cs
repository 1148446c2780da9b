namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyComErrorCodes
{
    #region Description
    // This file contains the codes that were defined for user and their
    // equivalents errors described in the IDL. The codes are also 
    // stored in the voy_err.cpp file.
    #endregion


    // Equivalent error codes for above errors    

    internal class ComErrorCodes
    {
        /// <summary>
        /// Negative values are HRESULTs with the failure bit set, numbered consecutively upward
        /// from this one.
        /// </summary>
        public const int Error_Unhandled_Exception = -2147217503;
        public const int Error_Generic_User = -2147217502;
        public const int Error_Specific_User_Instr_Connect_Fail = -2147217501;
        public const int Error_Specific_User_No_Instr_Config = -2147217500;
        public const int Error_Specific_User_Method_Not_Resolvable = -2147217499;
        /// <summary>
        /// The next code added should be one higher than this to keep the run unbroken.
        /// </summary>
        public const int Error_Specific_User_Method_Load_Failed = -2147217498;
    }
}

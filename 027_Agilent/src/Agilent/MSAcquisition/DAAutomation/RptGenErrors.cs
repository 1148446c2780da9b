namespace Agilent.MSAcquisition.DAAutomation
{
    /// <summary>
    /// Exit codes of the quantitative analysis console that the automation tells apart: the login
    /// failed, the console needs no login (compliance off there), or it needs one (compliance on
    /// there). Any other non-zero code is a plain failure.
    /// </summary>
    internal enum RptGenErrors
    {
        DA_USER_LOGIN_FAILED = 3,
        USER_LOG_ON = 4,
        USER_LOG_OFF = 5
    }
}

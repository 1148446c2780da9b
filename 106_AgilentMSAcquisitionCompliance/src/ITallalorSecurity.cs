// Written from its uses: CTallalorSecurity here and the callers of parts 011, 022, 027, 088, 105.
namespace Agilent.MSAcquisition.Compliance
{
    public interface ITallalorSecurity
    {
        bool Login(string appName, ref ITallalorCompliance objITallalorCompliance);
        bool LoginEx(string appName, string user, string encryptedPassword, string domain, ref ITallalorCompliance pCompliance, out string errorMessage);
        bool Logout();
        bool LockApplication();
        string GetEncryptedPassword();
        string GetDecryptedPassword(string encryptedPassword);
    }
}

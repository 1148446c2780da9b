// Written from its uses: CTallalorCompliance here and the callers of parts 011, 022, 027, 074, 088, 105, 120.
namespace Agilent.MSAcquisition.Compliance
{
    public interface ITallalorCompliance
    {
        void HasPrivileges(ref string[] Privileges, ref bool[] AssignedPrivileges);
        void HasPrivilege(string Privilege, ref bool AssignedPrivilege);
        bool ReAuthenticate(string Privilege, ref string Reason);
        string GetUserName();
    }
}

// Stand-in for the compliance-support COM type library (outside code): how a host hands its compliance and security objects to a plug-in.
namespace AgtPicComplianceSupportIfcLib
{
    public interface IAgtPicComplianceSupport
    {
        void SetComplianceObjects(ref object pCompliance, ref object pSecurity);

        void LaunchAuditTrailViewer(string bstrObjectPath);
    }
}

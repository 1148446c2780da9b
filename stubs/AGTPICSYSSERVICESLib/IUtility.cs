// Stand-in for the system services COM type library's utility interface (outside code): homes and settings of the workstation.
namespace AGTPICSYSSERVICESLib
{
    public interface IUtility
    {
        /// <summary>The customer home folder, ending in a directory separator; null when it is not set.</summary>
        string GetPicardCustomerHome();

        /// <summary>The installation (acquisition) home folder, ending in a directory separator; null when it is not set.</summary>
        string GetPicardHome();

        /// <summary>Whether the workstation runs with compliance on.</summary>
        bool IsComplianceOn();
    }
}

// Stand-in for the compliance library's licence manager: it answers whether a device's serial numbers hold a valid
// licence. This machine holds no licence store, so no serial number is licensed.
namespace agtpiccompliance.Security
{
    public sealed class LicenseManager
    {
        static readonly LicenseManager instance = new LicenseManager();

        LicenseManager()
        {
        }

        public static LicenseManager Instance { get { return instance; } }

        /// <summary>Whether the device of these (duplicated) serial numbers is licensed: never here.</summary>
        public bool IsValidLicense(string duplicatedSerialNumbers)
        {
            return false;
        }
    }
}

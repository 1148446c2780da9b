// Stand-in for the LC driver framework's validation helpers (outside code).
namespace Agilent.DriverBase.DriverLibrary
{
    public static class ValidationHelper
    {
        public static bool ContainsOnlyASCII(string text)
        {
            if (text == null)
                return true;
            foreach (char c in text)
            {
                if (c > 127)
                    return false;
            }
            return true;
        }
    }
}

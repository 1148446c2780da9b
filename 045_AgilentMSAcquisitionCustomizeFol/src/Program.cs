using Agilent.MSAcquisition.CustomizeFolderUtility;

namespace Agilent.MSAcquisition.CustomizeFolderUtility
{
    class CustomizeFolderUtilityProgram
    {
        static void Main(string[] args)
        {
            // All work and error reporting happen inside ExecuteUtility, so the process exits
            // normally even when it fails.
            CustomizeFolderUtility customizeFolder = new CustomizeFolderUtility();
            customizeFolder.ExecuteUtility(args);
        }
    }
}

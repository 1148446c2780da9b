// Stand-in for the third-party UI suite's application styling: loads a style library file (the style is not applied here).
using System.IO;

namespace Infragistics.Win.AppStyling
{
    public static class StyleManager
    {
        public static string LoadedLibrary { get; private set; }

        public static void Load(string fileName)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException("Style library not found", fileName);
            LoadedLibrary = fileName;
        }
    }
}

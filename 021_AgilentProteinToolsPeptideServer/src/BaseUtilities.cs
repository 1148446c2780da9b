using System.Resources;

namespace Agilent.ProteinTools.PeptideServer
{
    /// <summary>The part's user messages, read from its string resources.</summary>
    internal static class BaseUtilities
    {
        private static readonly ResourceManager resources =
            new ResourceManager("Agilent.ProteinTools.PeptideServer.Strings", typeof(BaseUtilities).Assembly);

        /// <summary>The message of that name; its name itself when it is missing and useName is true.</summary>
        public static string GetResourceString(string name, bool useName)
        {
            string text = resources.GetString(name);
            return text ?? (useName ? name : null);
        }
    }
}

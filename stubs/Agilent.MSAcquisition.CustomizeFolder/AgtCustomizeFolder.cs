// Stand-in for the suite's folder-customizing library (outside code): gives a folder its icon through the desktop.ini the shell reads.
using System;
using System.Collections.Generic;
using System.IO;

namespace Agilent.MSAcquisition.CustomizeFolder
{
    public class AgtCustomizeFolder : IAgtCustomizeFolder
    {
        private const string DESKTOP_INI = "desktop.ini";
        private const string SECTION = "[.ShellClassInfo]";
        private const string ICON_ENTRY = "IconResource=";

        // A data-file folder gets the icon this library carries as its own icon resource.
        public void SetMassHunterDataFolderIcon(string folderPath)
        {
            SetFolderIcon(folderPath, typeof(AgtCustomizeFolder).Assembly.Location, 0);
        }

        // Writes IconResource=<file>,<index> under [.ShellClassInfo] of the folder's desktop.ini (other lines kept),
        // then marks desktop.ini hidden+system and the folder system, so the shell reads it (Mono keeps no such flags).
        public void SetFolderIcon(string folderPath, string iconFile, int iconIndex)
        {
            string iniPath = Path.Combine(folderPath, DESKTOP_INI);
            List<string> lines = new List<string>();
            if (File.Exists(iniPath))
            {
                File.SetAttributes(iniPath, FileAttributes.Normal);
                lines.AddRange(File.ReadAllLines(iniPath));
            }
            lines.RemoveAll(l => l.TrimStart().StartsWith(ICON_ENTRY, StringComparison.OrdinalIgnoreCase));
            int section = lines.FindIndex(l => l.Trim().Equals(SECTION, StringComparison.OrdinalIgnoreCase));
            if (section < 0)
            {
                lines.Insert(0, SECTION);
                section = 0;
            }
            lines.Insert(section + 1, ICON_ENTRY + iconFile + "," + iconIndex);
            File.WriteAllLines(iniPath, lines);
            File.SetAttributes(iniPath, FileAttributes.Hidden | FileAttributes.System);
            DirectoryInfo folder = new DirectoryInfo(folderPath);
            folder.Attributes |= FileAttributes.System;
        }
    }
}

/*
 * Native shell and kernel declarations plus GetVolumeInfo, which builds one display entry per
 * logical drive. Each entry holds a readable label, with backslashes removed, followed by "$" and
 * the raw drive root, so callers can split the label from the path. Labels are chosen from the
 * DriveInfo drive type and, for fixed drives, the volume label.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections;
using System.IO;

namespace Agilent.MassSpectrometry.CommonControls.AgtFolderSelectionDialog
{
    class Win32
    {
        /// <summary>
        /// Flags for SHGetFileInfo's uFlags: return an icon handle, in large or small size.
        /// </summary>
        public const int SHGFI_ICON = 0x000000100;
        public const int SHGFI_LARGEICON = 0x000000000;
        public const int SHGFI_SMALLICON = 0x000000001;

        [DllImport("shell32.dll")]
        internal static extern IntPtr SHGetFileInfo(string pszPath,
                                                    int dwFileAttributes,
                                                    ref SHFILEINFO psfi,
                                                    int cbSizeFileInfo,
                                                    int uFlags);

        [DllImport("Shell32.dll")]  
        internal static extern int ExtractIconEx(string libName, int iconIndex, IntPtr[] largeIcon, IntPtr[] smallIcon, int nIcons);

        [DllImport("Shell32.DLL")]
        internal static extern int SHGetSpecialFolderLocation(IntPtr hwndOwner, int nFolder, out IntPtr ppidl);

        [DllImport("Shell32.DLL")]
        internal static extern int SHGetPathFromIDList(IntPtr pidl, System.Text.StringBuilder FolderPath);

        /// <summary>
        /// Sequential layout with fixed 260- and 80-character text buffers, matching the native
        /// SHFILEINFO layout that SHGetFileInfo fills.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public IntPtr iIcon;
            public int dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        };  

        [StructLayout(LayoutKind.Sequential)]
        internal struct ITEMIDLIST
        {
            public SHITEMID mkid;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct SHITEMID
        {
            public IntPtr cb;
            public byte abID;
        }
        [DllImport("Kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        internal static extern bool GetVolumeInformation(string Volume,
                                                System.Text.StringBuilder VolumeName,
                                                uint VolumeNameSize,
                                                out uint SerialNumber,
                                                out uint SerialNumberLength,
                                                out uint flags,
                                                System.Text.StringBuilder fs,
                                                uint fs_size);

        [DllImport("kernel32.dll")]
        internal static extern long GetDriveType(string driveLetter);

        /// <summary>
        /// Drives that match no branch do not assign volNames, so their entry repeats the text left
        /// from the previous drive.
        /// </summary>
        internal static ArrayList GetVolumeInfo()
        {
            uint serial, maxcomplen, flags;
            System.Text.StringBuilder volname, fsname;
            string volNames = string.Empty;
            long DriveType = long.MinValue;
            ArrayList names = new ArrayList();
            string[] logdrives = Environment.GetLogicalDrives();
            foreach (string drive in logdrives)
            {

                volname = new System.Text.StringBuilder(256);
                fsname = new System.Text.StringBuilder(256);
                // A drive that is not ready leaves volname empty, so a fixed drive falls back to
                // "Local Disk". DriveInfo reads the same volume label and drive type codes.
                DriveInfo driveInfo = new DriveInfo(drive);
                if (driveInfo.IsReady)
                    volname.Append(driveInfo.VolumeLabel);

                // The DriveType enum values are tested as bit masks, so test order matters: Fixed
                // (3) is checked before Removable (2) because 3 & 2 equals 2 and would otherwise
                // match as removable.
                DriveType = (long)driveInfo.DriveType;
                if ( (DriveType & 0x05) == 0x05)//CD Drive
                {
                    volNames = "CD Drive (" + drive + ")";
                }
                else if ((DriveType &0x03) == 0x03)//LocalDrive
                {
                    if (volname.Length>0)
                        volNames = volname + " (" + drive + ")";
                    else
                        volNames = "Local Disk (" + drive + ")";
                }
                else if ((DriveType & 0x02) == 0x02)//Removable Drive
                {
                    // A removable drive is called a floppy only when its root is exactly A:\.
                    if (drive == @"A:\") // Check if floppy drive (A:) 
                        volNames = "3.5 Floppy (" + drive + ")";                 
                    else
                        volNames = "Removable disk (" + drive + ")";
                }
                else if ((DriveType & 0x04) == 0x04)
                {
                    volNames = "Network Drive (" + drive + ")";
                }

                // Backslashes are stripped only from the label; the drive appended after "$" keeps
                // its own. A fixed drive C:\ labelled Data becomes "Data (C:)$C:\".
                volNames = volNames.Replace("\\", "");
                volNames = volNames + "$" + drive; 
                names.Add(volNames);

            }
            return names;
        }

    }
}

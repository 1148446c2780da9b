// Stand-in for the shell automation library's Folder: a directory of this machine, or one of the shell's virtual places
// (Desktop on top, then Computer listing the drives, Network, Recycle Bin), chained up through ParentFolder.
using System;
using System.Collections.Generic;
using System.IO;

namespace Shell32
{
    public class Folder
    {
        internal const int Desktop = 0x00, Recent = 0x08, RecycleBin = 0x0a, Computer = 0x11, Network = 0x12, NetHood = 0x13;

        /// <summary>Directory path; "::{Title}" for a virtual place.</summary>
        internal readonly string FsPath;
        private readonly int m_csidl;

        internal Folder(string path, string title, int csidl)
        {
            FsPath = path;
            Title = title;
            m_csidl = csidl;
        }

        public string Title { get; private set; }

        internal bool IsFileSystem
        {
            get { return !FsPath.StartsWith("::", StringComparison.Ordinal); }
        }

        internal static Folder2 FromPath(string path)
        {
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
                return null;
            string full = Path.GetFullPath(path);
            if (full.Length > 1 && Path.GetPathRoot(full) != full)
                full = full.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string name = Path.GetFileName(full);
            return new Folder2(full, string.IsNullOrEmpty(name) ? full : name, -1);
        }

        internal static Folder2 FromSpecial(int csidl)
        {
            switch (csidl)
            {
                case Desktop:
                    string desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                    return new Folder2(Directory.Exists(desktop) ? desktop : Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Desktop", Desktop);
                // These paths are built from the title in this stub, while the shell's own parsing
                // names for Computer, Network and Recycle Bin are "::" followed by a class ID in
                // braces. So FolderItem.Path for these places never matches what the shell gives.
                case Computer: return new Folder2("::{Computer}", "Computer", Computer);
                case Network: return new Folder2("::{Network}", "Network", Network);
                case NetHood: return new Folder2("::{NetHood}", "NetHood", NetHood);
                case RecycleBin: return new Folder2("::{Recycle Bin}", "Recycle Bin", RecycleBin);
            }
            string path = Enum.IsDefined(typeof(Environment.SpecialFolder), csidl) ? Environment.GetFolderPath((Environment.SpecialFolder)csidl) : null;
            Folder2 folder = FromPath(path);
            if (folder == null && csidl == Recent)
                return new Folder2("::{Recent}", "Recent", Recent);
            return folder;
        }

        public Folder ParentFolder
        {
            get
            {
                if (m_csidl == Desktop)
                    return null;
                if (!IsFileSystem)
                    return FromSpecial(Desktop);
                DirectoryInfo parent = Directory.GetParent(FsPath);
                return parent == null ? FromSpecial(Computer) : FromPath(parent.FullName);
            }
        }

        public FolderItems Items()
        {
            List<FolderItem> items = new List<FolderItem>();
            if (m_csidl == Computer)
            {
                foreach (DriveInfo drive in DriveInfo.GetDrives())
                    if (drive.DriveType == DriveType.Fixed || drive.DriveType == DriveType.Removable || drive.DriveType == DriveType.CDRom || drive.DriveType == DriveType.Network)
                        items.Add(new FolderItem(this, drive.Name, FromPath(drive.Name)));
                return new FolderItems(items);
            }
            if (m_csidl == Desktop)
                foreach (int place in new[] { Computer, Network, RecycleBin })
                    items.Add(new FolderItem(this, null, FromSpecial(place)));
            if (IsFileSystem)
            {
                foreach (FileSystemInfo info in new DirectoryInfo(FsPath).GetFileSystemInfos())
                {
                    if ((info.Attributes & (FileAttributes.Hidden | FileAttributes.System)) != 0)
                        continue;
                    items.Add(info is DirectoryInfo ? new FolderItem(this, info.FullName, FromPath(info.FullName)) : new FolderItem(this, info.FullName, null));
                }
            }
            return new FolderItems(items);
        }

        /// <summary>Creates the directory bName inside this folder.</summary>
        public void NewFolder(string bName, object vOptions)
        {
            if (!IsFileSystem)
                throw new InvalidOperationException(Title + " holds no folders.");
            Directory.CreateDirectory(Path.Combine(FsPath, bName));
        }

        /// <summary>The item called bName in this folder, or null.</summary>
        public FolderItem ParseName(string bName)
        {
            if (!IsFileSystem)
                return null;
            string path = Path.Combine(FsPath, bName);
            if (Directory.Exists(path))
                return new FolderItem(this, path, FromPath(path));
            return File.Exists(path) ? new FolderItem(this, path, null) : null;
        }
    }
}

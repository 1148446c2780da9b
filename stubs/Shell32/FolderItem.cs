// Stand-in for the shell automation library's FolderItem: one file, directory or virtual place, read from this file system.
using System;
using System.IO;

namespace Shell32
{
    public class FolderItem
    {
        private readonly Folder m_parent;
        private readonly string m_path;
        private readonly Folder m_folder;

        /// <summary>folder is the item opened as a folder; null for a file.</summary>
        internal FolderItem(Folder parent, string path, Folder folder)
        {
            m_parent = parent;
            m_folder = folder;
            m_path = folder != null ? folder.FsPath : path;
        }

        public string Name
        {
            get { return m_folder != null ? m_folder.Title : System.IO.Path.GetFileName(m_path); }
        }

        public string Path
        {
            get { return m_path; }
        }

        public bool IsFolder
        {
            get { return m_folder != null; }
        }

        public bool IsFileSystem
        {
            get { return m_folder == null || m_folder.IsFileSystem; }
        }

        /// <summary>
        /// Always false here, and GetLink always gives null, even for shortcuts, which the shell
        /// reports as links.
        /// </summary>
        public bool IsLink
        {
            get { return false; }
        }

        public bool IsBrowsable
        {
            get { return false; }
        }

        /// <summary>Last write time; the shell's zero date (30 Dec 1899) for a virtual place.</summary>
        public DateTime ModifyDate
        {
            get
            {
                if (!IsFileSystem)
                    return DateTime.FromOADate(0);
                return IsFolder ? Directory.GetLastWriteTime(m_path) : File.GetLastWriteTime(m_path);
            }
        }

        public long Size
        {
            get { return IsFolder ? 0 : new FileInfo(m_path).Length; }
        }

        public string Type
        {
            get
            {
                if (IsFolder)
                    return IsFileSystem ? "File folder" : "System Folder";
                // The shell gives the registered type description, but this stub upper-cases the
                // extension instead, so a.txt gives "TXT File".
                string ext = System.IO.Path.GetExtension(m_path).TrimStart('.');
                return ext.Length > 0 ? ext.ToUpperInvariant() + " File" : "File";
            }
        }

        public object GetFolder
        {
            get { return m_folder; }
        }

        public object GetLink
        {
            get { return null; }
        }

        public object Parent
        {
            get { return m_parent; }
        }
    }
}

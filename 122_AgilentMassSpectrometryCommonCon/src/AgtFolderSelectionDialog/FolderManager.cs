using System;
using System.Collections.Generic;
using Shell32;
using Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog;

namespace Agilent.MassSpectrometry.CommonControls.AgtFolderSelectionDialog
{
    /// <summary>
    /// A class that encapsulate special folder handling mechanism.
    /// </summary>
    /// <remarks>
    /// The special shell folders handled here are My Computer, Recent and Network Neighborhood.
    /// Each of them is mapped by its shell path to a method that lists its child items;
    /// all other folders are listed through Folder2.Items.
    /// This class encapsulates 
    /// <list type="bullet">
    /// <item>
    /// Convert Win32API windows special folder constant into shell folders,
    /// </item>    
    /// <item>
    /// Get current special folde's localized display name
    /// </item>
    /// <item>
    /// Different methods to walk these special folder trees to get desired folders.
    /// </item>
    /// </list>
    /// </remarks>  
    class FolderManager
    {
        Shell32.Folder2 m_MyComputer;
        Shell32.Folder2 m_RecentFiles;
        Shell32.Folder2 m_NetworkNeighborhood;

        /// <summary>
        /// Keyed by each special folder's Self.Path; lookups use the default ordinal,
        /// case-sensitive string comparison.
        /// </summary>
        Dictionary<string, KeyValuePair<Shell32.Folder2, FolderItemDelegate>> m_SpecialFolderMapping;
      
        public FolderManager() : base()
        {
            m_SpecialFolderMapping = new Dictionary<string, KeyValuePair<Shell32.Folder2, FolderItemDelegate>>();
            Shell32.Shell shell = new Shell32.Shell();
            // If NameSpace yields nothing or an object that is not a Folder2, the field is null
            // and the Self lookups below throw.
            m_MyComputer = shell.NameSpace(Win32API.ShellFolder.MyComputer) as Shell32.Folder2;            
            m_RecentFiles = shell.NameSpace(Win32API.ShellFolder.RecentFiles) as Shell32.Folder2;
            m_NetworkNeighborhood = shell.NameSpace(Win32API.ShellFolder.NetworkNeighborhood) as Shell32.Folder2;
            
            //Mapping the special folder path to the delegate methods.
            m_SpecialFolderMapping.Add(m_MyComputer.Self.Path, new KeyValuePair<Shell32.Folder2, FolderItemDelegate>(m_MyComputer, GetMyComputerItems));
            // All three entries map to GetMyComputerItems; Add throws ArgumentException if any of
            // these paths repeats.
            m_SpecialFolderMapping.Add(m_RecentFiles.Self.Path, new KeyValuePair<Shell32.Folder2, FolderItemDelegate>(m_RecentFiles, GetMyComputerItems));
            m_SpecialFolderMapping.Add(m_NetworkNeighborhood.Self.Path, new KeyValuePair<Shell32.Folder2, FolderItemDelegate>(m_NetworkNeighborhood, GetMyComputerItems));
        }

        /// <summary>
        /// Determine if the given folder is a special folder.
        /// </summary>
        /// <param name="folder">FolderItem to be tested</param>
        /// <returns>True if it is among the 3 listed special folders; false othrewise.</returns>
        public bool IsSpecialFolder(Shell32.FolderItem folder)
        {           
            // Non-folder items are never special, and GetFolder is not read for them.
            if (!folder.IsFolder)
                return false;
            Shell32.Folder2 folder2 = folder.GetFolder as Shell32.Folder2;
            return this.IsSpecialFolder(folder2);
        }

        /// <summary>
        /// Determine if the given folder is a special folder.
        /// </summary>
        /// <param name="folder">Folder to be tested.</param>
        /// <returns>True if it is among the 3 listed special folders; false othrewise.</returns>
        public bool IsSpecialFolder(Shell32.Folder folder)
        {
            // Callers must pass a Folder2; anything else becomes null and the overload below
            // throws on folder.Self.
            Shell32.Folder2 folder2 = folder as Shell32.Folder2;
            return this.IsSpecialFolder(folder2);
        }

        /// <summary>
        /// Determine if the given folder is a special folder.
        /// </summary>
        /// <param name="folder">Folder to be tested.</param>
        /// <returns>True if it is among the 3 listed special folders; false othrewise.</returns>
        public bool IsSpecialFolder(Shell32.Folder2 folder)
        {            
            string Path = folder.Self.Path;
            return m_SpecialFolderMapping.ContainsKey(Path);
        }

        /// <summary>
        /// Get all items (subfolder items and/or items) in the given folder.
        /// </summary>
        /// <param name="parentFolder">Specified folder to get its child items</param>
        /// <returns>An array containing child items under the given folder.</returns>
        public Shell32.FolderItem[] GetFolders(Shell32.Folder parentFolder)
        {
            Shell32.Folder2 folder2 = parentFolder as Shell32.Folder2;
            return this.GetFolders(folder2);
        }

        /// <summary>
        /// Get all items (subfolder items and/or items) in the given folder.
        /// </summary>
        /// <param name="parentFolder">Specified folder to get its child items</param>
        /// <returns>An array containing child items under the given folder.</returns>
        public Shell32.FolderItem[] GetFolders(Shell32.Folder2 parentFolder)
        {
            // Special folders are listed through their mapped delegate; all others go through
            // Items.
            if (this.IsSpecialFolder(parentFolder))
                return m_SpecialFolderMapping[parentFolder.Self.Path].Value(parentFolder);
            else
                return GetFoderItems(parentFolder);
        }

        private delegate Shell32.FolderItem[] FolderItemDelegate(Shell32.Folder2 parentFolder);

        /// <summary>
        /// Get all the child items of the given special folder.
        /// </summary>
        /// <param name="parentFolder">Special folder to get its child items</param>
        /// <returns>Child items of the given special folder</returns>
        private Shell32.FolderItem[] GetMyComputerItems(Shell32.Folder2 parentFolder)
        {            
            Shell32.FolderItems myComputerSubItems = parentFolder.Items();          
            // The array is sized from Count before enumerating; i starts at -1 and increments
            // before each store, so the first item lands at index 0. Fewer items than Count leave
            // trailing nulls; more throw IndexOutOfRangeException.
            Shell32.FolderItem[] items = new Shell32.FolderItem[myComputerSubItems.Count];            
            int i = -1;
            foreach (Shell32.FolderItem item in myComputerSubItems)
            {
                i++;
                items[i] = item;
            }
            return items;
        }

        /// <summary>
        /// Get all child items of an ordinary (non special shell) folder.
        /// </summary>
        /// <param name="parentFolder">Folder to get its child items</param>
        /// <returns>Child items under the given parent folder.</returns>
        static Shell32.FolderItem[] GetFoderItems(Shell32.Folder2 parentFolder)
        {               
            Shell32.FolderItems folderItems = parentFolder.Items();
            // Same sizing rule as GetMyComputerItems: the array length is the Count read before
            // enumeration.
            Shell32.FolderItem[] items = new Shell32.FolderItem[folderItems.Count];
            int i = -1;
            foreach (Shell32.FolderItem item in folderItems)
            {
                i++;
                items[i] = item;
            }
            return items;
        }

        /// <summary>
        /// Get the special folder title of the given Windows shell folder constant.
        /// </summary>
        /// <param name="folder">One of the three listed Windows shell folders.</param>
        /// <returns>Given folder's localized title in current Windows user's UI language.</returns>
        public static string GetSpecialFolderTitle(Win32API.ShellFolder folder)
        {
            // A new Shell is created per call; a folder that NameSpace cannot resolve, or that is
            // not a Folder2, surfaces as a NullReferenceException. Clearing the locals in finally
            // does not change the returned title.
            Shell32.Shell shell = null;
            Shell32.Folder2 folder2 = null;
            try
            {
                shell = new Shell32.Shell();
                folder2 = shell.NameSpace(folder) as Shell32.Folder2;
                return folder2.Title;               
            }
            finally
            {
                shell = null;
                folder2 = null;
            }
        }
    }

}

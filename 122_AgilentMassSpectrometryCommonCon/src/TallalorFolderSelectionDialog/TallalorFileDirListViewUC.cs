/*
 * Shows the contents of a Shell32 folder as a Windows Forms list, letting an IFileFilter plugin
 * decide which files appear and which can be chosen, and tracking navigation for the back and up
 * buttons. SetListViewItems is the hub: it records the folder on the back stack and asks the
 * plugin for the allowed file paths under the folder's path. It then sorts the shell items
 * folders-first, adds the permitted ones with icons, and raises events that tell the host which
 * buttons to enable. Double-click and Enter go through ProcessSelectedFolder, which either reports
 * a chosen file through FileSelected or opens the selected folder or link by calling
 * SetListViewItems again. The filtered path list is shared state: every folder load refreshes it,
 * and IsFile, the name comparers and selection read it. The host calls setPluginObject and
 * subscribes to BackButtonEnabled, UpButtonEnabled and NewFolderButtonEnabled before the first
 * load, because loading calls the plugin and invokes those events directly.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Shell32;
using Microsoft.Win32;
using Agilent.MassSpectrometry.CommonControls.AgtFolderSelectionDialog;
using System.Collections.Generic;
using System.Drawing;

namespace Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog
{
    /// <summary>
    /// List view control that shows one shell folder at a time and raises selection and navigation
    /// events for a surrounding folder dialog.
    /// </summary>
    [ToolboxItem(true)]
    internal class TallalorFileDirListViewUC : System.Windows.Forms.ListView
    {
        /// <summary>
        /// Shell helper used to enumerate a folder's items, to test for special folders and to look
        /// up special folder titles.
        /// </summary>
        private FolderManager m_folderManager = new FolderManager();
        protected ColumnHeader columnHeaderName;
        protected ColumnHeader columnHeaderSize;
        protected ColumnHeader columnType;
        protected ColumnHeader columnHeaderDateModified;
        private System.ComponentModel.Container components;
        protected ImageList m_smallImageList = new ImageList();
        /// <summary>
        /// Remembers the row that was opened by ProcessSelectedFolder just before navigating into
        /// it.
        /// </summary>
        private FileDirListViewItemBase m_parentListViewItem;
        /// <summary>
        /// Filter plugin; its GetFilteredFiles(directory) returns the full paths allowed under that
        /// directory, and only those files are listed or can be selected.
        /// </summary>
        private IFileFilter m_AppPlugin;
        /// <summary>
        /// List form of m_FilteredFilePath, used for Contains and Find lookups; null means no file
        /// passes the filter.
        /// </summary>
        private List<string> m_FilteredFilePathArray = null;
        /// <summary>
        /// Raw array last returned by the plugin, also exposed through FilteredFiles.
        /// </summary>
        private string[] m_FilteredFilePath = null;
        /// <summary>
        /// Path of the folder most recently given to the plugin; empty or null for special folders,
        /// which have no file-system path to filter.
        /// </summary>
        private string m_BaseDirPath = null;
        /// <summary>
        /// Parent of the folder on display, used as the target of NavigateUpward.
        /// </summary>
        protected Folder m_parentFolder;
        protected Folder m_CurrentFolder;
        protected bool m_enableParentFolderSelection = false;
        /// <summary>
        /// Back history as a stack of (path, folder) pairs with the displayed folder on top;
        /// AddFolderInBackItemListIfNotAdded keeps each path in it only once.
        /// </summary>
        protected Stack<KeyValuePair<string, Folder2>> m_bkfwdList = new Stack<KeyValuePair<string, Folder2>>();
        /// <summary>
        /// Set after the first load that leaves more than one entry in the back history and enables
        /// the back button.
        /// </summary>
        protected bool m_bFirstTime = false;
        protected string m_ItemFilterString = Properties.Resources.IDS_STR_DEFAULT_FILTER;
        /// <summary>
        /// In Open mode a folder is always opened; in any other mode ProcessSelectedFolder may
        /// report a folder as the selection when the filter lists it.
        /// </summary>
        protected DialogMode m_dlgMode = DialogMode.Open;
        bool m_bAddLinks = false;
        /// <summary>
        /// Column index of the last sort, so a second click on the same header flips the order.
        /// </summary>
        private int m_SortColumn = -1;

        /// <summary>
        /// Signature of FileSelected and FileClicked; the args carry the chosen item's name and
        /// full path.
        /// </summary>
        [Category("Action"), Description("Occures whenever a file is selected by a double click on the control")]
        internal delegate void FileSelectedEventHandler(object sender, FileSelectEventArgs fse);
        /// <summary>
        /// Receives true to enable a toolbar button and false to disable it.
        /// </summary>
        internal delegate void ButtonEnableDisableEventHandler(bool bEnable);
        /// <summary>
        /// Raised after the list has been refilled for a folder.
        /// </summary>
        internal delegate void ListViewUpdatedEventHandler(object sender, ListViewUpdateEventArgs lvargs);
        // 
        // Events
        //

        public event FileSelectedEventHandler FileSelected;

        /// <summary>
        /// Raised on a single click on an item, and after a load that preselected files, with the
        /// first selected item.
        /// </summary>
        public event FileSelectedEventHandler FileClicked;

        /// <summary>
        /// Raised with the back-button state; SetListViewItems only ever enables it,
        /// NavigateBackward enables or disables it by history depth.
        /// </summary>
        public event ButtonEnableDisableEventHandler BackButtonEnabled;

        /// <summary>
        /// Raised with whether the displayed folder has a parent.
        /// </summary>
        public event ButtonEnableDisableEventHandler UpButtonEnabled;

        /// <summary>
        /// Raised with whether the displayed folder is a file-system folder, where new folders can
        /// be made.
        /// </summary>
        public event ButtonEnableDisableEventHandler NewFolderButtonEnabled;

        /// <summary>
        /// Raised once per folder load, after the items have been added and before the button
        /// events.
        /// </summary>
        public event ListViewUpdatedEventHandler ListViewUpdated;

        /// <summary>
        /// Builds the four detail columns (name, size, type, date modified), attaches the
        /// small-icon list and starts in List view with name as the sort column.
        /// </summary>
        public TallalorFileDirListViewUC()
        {
            // Hooks the mouse-click handler before the columns are set up.
            InitializeComponent();
            this.columnHeaderName = new ColumnHeader();
            this.columnHeaderSize = new ColumnHeader();
            this.columnType = new ColumnHeader();
            this.columnHeaderDateModified = new ColumnHeader();

            this.Columns.Add(this.columnHeaderName);
            this.Columns.Add(this.columnHeaderSize);
            this.Columns.Add(this.columnType);
            this.Columns.Add(this.columnHeaderDateModified);

            this.columnHeaderName.Text = Properties.Resources.IDS_STR_NAME;
            // The name column is sized from the control's starting width: a width of 150 gives 150
            // * 10 / 3 = 500 pixels.
            this.columnHeaderName.Width = this.Width * 10 / 3;

            this.columnHeaderSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.columnHeaderSize.Text = Properties.Resources.IDS_STR_SIZE;
            this.columnHeaderSize.Width = 100;
            // Sizes read right-aligned; this later assignment is the alignment the column keeps.
            this.columnHeaderSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            this.columnType.Text = Properties.Resources.IDS_STR_TYPE;
            this.columnHeaderDateModified.Width = 100;

            this.columnHeaderDateModified.Text = Properties.Resources.IDS_STR_DATE_MODIFIED;
            // The date column ends at 200 pixels; the earlier width of 100 is replaced.
            this.columnHeaderDateModified.Width = 200;

            this.m_smallImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_smallImageList.TransparentColor = System.Drawing.Color.White;
            this.SmallImageList = m_smallImageList;
            // Icons are drawn at 16 by 16, matching the small icons AddItem fetches.
            m_smallImageList.ImageSize = new Size(16, 16);

            // List view shows only names; the columns matter when the host switches to Details.
            this.View = System.Windows.Forms.View.List;
            // Name is treated as the current sort column, so the first click on the name header
            // flips the order rather than starting a new column.
            m_SortColumn = 0;
            this.OwnerDraw = false;
            m_bkfwdList.Clear();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TallalorFileDirListViewUC
            // 
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TallalorFileDirListViewUC_MouseClick);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Casts the plugin to IDefaultBehaviour and keeps the result in a local that goes nowhere.
        /// </summary>
        private void PreSelectFiles()
        {
            IDefaultBehaviour idefplugin = m_AppPlugin as IDefaultBehaviour;
        }
        /// <summary>
        /// Opens a special shell location, such as the desktop, by resolving it through the Shell
        /// namespace and loading it; if the shell cannot resolve it the list is just emptied.
        /// </summary>
        public void SetListViewItems(Win32API.ShellFolder folderLocation)
        {
            Shell32.Shell sh = new Shell32.ShellClass();
            Shell32.Folder f = sh.NameSpace(folderLocation);
            if (f != null)
            {
                SetListViewItems(f);
            }
            else
            {
                this.Items.Clear();
            }
        }

        /// <summary>
        /// Changes the selection mode of the selected files
        /// </summary>
        /// <param name="dialogMode">new dialog mode</param>
        public void SetDialogMode(DialogMode dialogMode)
        {
            m_dlgMode = dialogMode;
        }

        /// <summary>
        /// Must be called before any file-system folder is loaded, since loading and validation
        /// call the plugin.
        /// </summary>
        public void setPluginObject(IFileFilter AppPlugin)
        {
            m_AppPlugin = AppPlugin;
        }

        /// <summary>
        /// Refreshes the filter list for the folder under the first selected row, not for the
        /// displayed folder, and also overwrites m_BaseDirPath with that folder's path. Leaves the
        /// list null when nothing is selected, the row is not a folder, the folder is special, or
        /// the plugin returns null.
        /// </summary>
        public void GetFilteredFilePathArray()
        {
            SelectedListViewItemCollection selectedItems = this.SelectedItems;
            if (selectedItems == null || selectedItems.Count < 1)
            {
                m_FilteredFilePathArray = null;
                return;
            }

            // Only the first selected row is considered, even in a multi-select.
            FileDirListViewItemBase selectedItem = (FileDirListViewItemBase)selectedItems[0];
            Folder selectedFolder = null;
            if (selectedItem != null && selectedItem.FolderItem != null)
            {
                selectedFolder = selectedItem.FolderItem.GetFolder as Folder;
            }

            if (selectedFolder == null)
            {
                m_FilteredFilePathArray = null;
                return;
            }

            m_BaseDirPath = String.Empty;
            // Special folders keep an empty base path, so the plugin is never asked about them.
            if (!m_folderManager.IsSpecialFolder(selectedFolder))
            {
                m_BaseDirPath = GetBasePath(selectedFolder);
            }

            if (!string.IsNullOrEmpty(m_BaseDirPath))
            {
                m_FilteredFilePathArray = null;
                m_FilteredFilePath = m_AppPlugin.GetFilteredFiles(m_BaseDirPath);
                if (m_FilteredFilePath != null)
                {
                    m_FilteredFilePathArray = new List<string>(m_FilteredFilePath);
                    return;
                }
                else
                {
                    m_FilteredFilePathArray = null;
                }
            }
            else
            {
                m_FilteredFilePathArray = null;
            }
        }

        /// <summary>
        /// Returns the file-system path of the folder's own item, or null when the object does not
        /// support Folder2.
        /// </summary>
        public string GetBasePath(Folder folder)
        {
            string basePath = null;
            Folder2 folder2 = folder as Folder2;
            if (folder2 != null)
            {
                basePath = folder2.Self.Path;
            }
            return basePath;
        }

        /// <summary>
        /// Loads the folder without preselecting any rows.
        /// </summary>
        public void SetListViewItems(Folder folder)
        {
            SetListViewItems(folder, null);
        }

        /// <summary>
        /// Main load routine: records navigation, refreshes the filter list, then repopulates the
        /// rows and updates the buttons. filesToPreSelect holds item names, matched ignoring case,
        /// whose rows are selected and scrolled into view. A null folder clears the rows, the
        /// filter state and the current folder, and raises no events.
        /// </summary>
        public void SetListViewItems(Folder folder, List<string> filesToPreSelect)
        {
            if (folder == null)
            {
                Items.Clear();
                m_FilteredFilePath = null;
                m_FilteredFilePathArray = null;
                m_CurrentFolder = null;
                return;
            }
            // Initialized stays false while the list is rebuilt, so readers can tell a half-filled
            // list from a finished one.
            this.Initialized = false;
            
            m_CurrentFolder = folder;
            m_parentFolder = folder.ParentFolder;
            // The cast means the folder object must support Folder2.
            Folder2 f2Folder = (Folder2)folder;
            // Pushes this folder onto the back history unless its path is already in it, so
            // reloading a folder does not grow the stack.
            AddFolderInBackItemListIfNotAdded(f2Folder);

            // The back button is only ever enabled here, once at least two folders are in the
            // history; disabling is left to NavigateBackward.
            if (m_bkfwdList != null && m_bkfwdList.Count > 0) {
                if (!m_bFirstTime && m_bkfwdList.Count > 1) {
                    this.BackButtonEnabled.Invoke(true);
                    m_bFirstTime = true;
                } else if (m_bkfwdList.Count >= 2) {
                    this.BackButtonEnabled.Invoke(true);
                }
            }

            //Clear the List view item
            Items.Clear();

            //Clear and reset the image references
            m_smallImageList = new ImageList();
            // A fresh image list is attached for each folder, so icon keys from the previous
            // folder do not carry over.
            SmallImageList = m_smallImageList;
            
            // Reset to null so a special folder ends with no base path and an empty filter.
            m_BaseDirPath = null;
            if (!m_folderManager.IsSpecialFolder(folder))
            {
                m_BaseDirPath = GetBasePath(folder);
            }

            //Get the list of allowed files
            if (!string.IsNullOrEmpty(m_BaseDirPath))
            {
                m_FilteredFilePath = this.m_AppPlugin.GetFilteredFiles(m_BaseDirPath);
                if (m_FilteredFilePath != null)
                {
                    m_FilteredFilePathArray = new List<string>(m_FilteredFilePath);
                }
                else
                {
                    m_FilteredFilePathArray = null;
                }
            }
            else
            {
                m_FilteredFilePathArray = null;
            }

            //Get the folder items
            Shell32.FolderItem[] folderItems = m_folderManager.GetFolders(folder);

            // Orders folders before files, both by name in the current culture, before they are
            // added, so the initial order follows ShellFolderItemComparer rather than the list
            // view's sorting.
            Array.Sort(folderItems, new ShellFolderItemComparer(m_FilteredFilePathArray));

            // suspend painting
            BeginUpdate();
            // BeginUpdate suspends painting while rows are added; the finally makes sure painting
            // resumes even if adding throws.
            try
            {
                foreach (FolderItem folderItem in folderItems)
                {
                    // Items with no name are skipped, and so are items that are neither
                    // file-system, folder nor link.
                    if (folderItem != null && !string.IsNullOrEmpty(folderItem.Name))
                        if (folderItem.IsFileSystem || folderItem.IsFolder || folderItem.IsLink)
                        {
                            // A path the plugin listed is added first, and is the only kind of row
                            // that can be preselected; any other plain file is left out.
                            if (m_FilteredFilePathArray != null && m_FilteredFilePathArray.Contains(folderItem.Path))
                            {
                                FileDirListViewItemBase listItem = AddItem(folderItem);
                                // Preselection compares the item's Name, not its Path, ignoring
                                // case in the current culture.
                                if (filesToPreSelect != null && listItem != null && filesToPreSelect.Exists(f => string.Equals(f, folderItem.Name, StringComparison.CurrentCultureIgnoreCase)))
                                {
                                    listItem.Selected = true;
                                    listItem.EnsureVisible();
                                }
                            }
                            else if( m_folderManager.IsSpecialFolder(folderItem))
                            {
                                this.AddItem(folderItem);
                            }
                            else if (folderItem.IsFolder && (folderItem.Name.Contains(":") || Directory.Exists(folderItem.Path)))
                            {
                                this.AddItem(folderItem);
                            }
                            else if (folderItem.IsLink && m_bAddLinks)
                            {
                                this.AddItem(folderItem);
                            }
                        }
                }
            }
            finally
            {
                EndUpdate();
            }
            // The host hears about the new folder before the preselection and button events below.
            if (ListViewUpdated != null)
            {
                ListViewUpdated(this, new ListViewUpdateEventArgs(folder));
            }
            // Raises FileClicked for the first preselected row, so the host sees the preselection
            // as if it had been clicked.
            if (filesToPreSelect != null && filesToPreSelect.Count > 0)
            {
                OnFileClick();
            }
            // New folders can only be made in real file-system folders.
            if (((Shell32.Folder2)m_CurrentFolder).Self.IsFileSystem == false)
                this.NewFolderButtonEnabled.Invoke(false);
            else
                this.NewFolderButtonEnabled.Invoke(true);

            // Up is offered only when the folder has a parent; the shell root has none.
            if (((Shell32.Folder2)m_CurrentFolder).ParentFolder == null)
                this.UpButtonEnabled.Invoke(false);
            else
                this.UpButtonEnabled.Invoke(true);
            
            // The list is complete; handlers reacting to Initialized can now read the rows.
            this.Initialized = true;
        }

        /// <summary>
        /// Pushes the folder onto the back history unless an entry with the same path, compared by
        /// ordinal, is already there. Returns true when it was already present and nothing was
        /// pushed.
        /// </summary>
        private bool AddFolderInBackItemListIfNotAdded(Folder2 folderToAddInBackList)
        {
            string pathToFolder = folderToAddInBackList.Self.Path;
            bool found = false;
            foreach (KeyValuePair<string, Folder2> listItem in m_bkfwdList)
            {
                if (string.Equals(listItem.Key, pathToFolder, StringComparison.Ordinal))
                {
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                m_bkfwdList.Push(
                    new KeyValuePair<string, Folder2>(pathToFolder, folderToAddInBackList)
                );
            }
            return found;
        }

        /// <summary>
        /// Goes back one step: pops the displayed folder, then pops the previous one and loads it,
        /// and the load pushes it back on top. With history [A, B, C] and C on top, C and B are
        /// popped, B is loaded and pushed again, leaving [A, B]: two entries, so back stays
        /// enabled.
        /// </summary>
        public void NavigateBackward()
        {
            try
            {
                if (m_bkfwdList != null && m_bkfwdList.Count > 0)
                {
                    m_bkfwdList.Pop();
                    // When only the displayed folder was in the history, popping leaves it empty
                    // and nothing is loaded.
                    if (m_bkfwdList.Count > 0)
                    {
                        SetListViewItems(m_bkfwdList.Pop().Value);
                    }
                    if (m_bkfwdList.Count > 1)
                    {
                        this.BackButtonEnabled.Invoke(true);
                    }
                    else
                    {
                        this.BackButtonEnabled.Invoke(false);
                    }
                    // The up button is refreshed from the folder now displayed; it is only enabled
                    // here, never disabled.
                    if (this.m_CurrentFolder.ParentFolder != null)
                    {
                        this.UpButtonEnabled.Invoke(true);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads the parent of the displayed folder; the load pushes the parent onto the back
        /// history, so back is enabled afterwards.
        /// </summary>
        public void NavigateUpward()
        {
            try
            {
                if (m_parentFolder != null)
                {
                    SetListViewItems(m_parentFolder);
                    this.BackButtonEnabled.Invoke(true);
                    if (m_parentFolder != null)
                    {
                        this.UpButtonEnabled.Invoke(true);
                    }
                    else
                    {
                        this.UpButtonEnabled.Invoke(false);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Path last handed to the plugin, either by a folder load or by GetFilteredFilePathArray.
        /// </summary>
        public string BaseDirPath
        {
            get { return m_BaseDirPath; }
            set { m_BaseDirPath = value; }
        }

        /// <summary>
        /// Never returns null: when no filter list exists, an empty list is created, stored and
        /// returned.
        /// </summary>
        public List<string> FilteredFilePaths
        {
            get
            {
                if (m_FilteredFilePathArray == null)
                    return m_FilteredFilePathArray = new List<string>();

                return m_FilteredFilePathArray;
            }
        }

        /// <summary>
        /// Controls whether shortcuts are listed; takes effect on the next folder load.
        /// </summary>
        public bool ShowLinks
        {
            get { return m_bAddLinks; }
            set { m_bAddLinks = value; }
        }

        public string[] FilteredFiles
        {
            get { return m_FilteredFilePath; }
            set { m_FilteredFilePath = value; }
        }
        
        /// <summary>
        /// Acts on the first selected row, as on double-click or Enter. A path in the current
        /// filter list is reported through FileSelected. A drive root whose directory does not
        /// exist prompts for a disk. Otherwise the item's parent is pushed onto the back history
        /// and the item is either reported as the selection or opened.
        /// </summary>
        public void ProcessSelectedFolder()
        {
            bool selected = false;
            if (this.SelectedItems.Count > 0)
            {
                FolderItem folderItem = ((FileDirListViewItemBase)this.SelectedItems[0]).ShellFolderItem;
                // A file allowed by the filter is reported with its full path in the array form,
                // and FileName stays null.
                if (IsFile(folderItem))
                {
                    if (FileSelected != null)
                    {
                        FileSelected(this, new FileSelectEventArgs(new []{folderItem.Path}));
                    }
                    return;
                }
                // A missing root, for example a drive with no media, has no parent directory,
                // which is how the prompt case is detected; a missing non-root path falls through.
                if (folderItem.IsFileSystem) {
                    DirectoryInfo drives = new DirectoryInfo(folderItem.Path);
                    if ((drives == null) || (!drives.Exists)) {
                        // Check if its root directory i.e the root does not have the  parent
                        if (drives.Parent == null) {
                            MessageBox.Show(Properties.Resources.IDS_STR_INSERTDISK_MSG + " " + drives.Name + ".", Properties.Resources.IDS_STR_INSERT_DISK, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                }
                // The item's parent folder is pushed onto the back history before any navigation,
                // so back returns to the folder the user was in.
                Folder fd = (Folder)folderItem.Parent;
                Folder2 fold2 = (Folder2)fd;
                AddFolderInBackItemListIfNotAdded(fold2);

                if (folderItem.IsFolder || folderItem.IsFileSystem || folderItem.IsLink) {
                    // Outside Open mode, a folder is reported as the selection when the plugin's
                    // list for that folder contains the folder's own path.
                    if (this.m_dlgMode != DialogMode.Open) {
                        GetFilteredFilePathArray();
                        if (m_FilteredFilePathArray != null && m_FilteredFilePathArray.Contains(folderItem.Path)) {
                            if (FileSelected != null) {
                                selected = true;
                            }
                        }
                    }
                    if (selected) {
                        // Reported with both name and path, unlike the file case above.
                        FileSelected(this, new FileSelectEventArgs(folderItem.Name, folderItem.Path));
                    } else {
                        Cursor.Current = Cursors.WaitCursor;
                        m_parentListViewItem = ((FileDirListViewItemBase)this.SelectedItems[0]);
                        Folder currentFolder = null;
                        // Get the folder item
                        if (folderItem.IsFolder || folderItem.IsLink) {
                            // Determines if this folder item is a folder
                            if (folderItem.IsFolder) {
                                // Get the folderitem for the currentiterator item
                                currentFolder = (Folder)folderItem.GetFolder;
                            } else if (folderItem.IsLink) {
                                // Check if the item is link
                                ShellLinkObject lnk = (ShellLinkObject)folderItem.GetLink;
                                Shell32.Shell sh = new Shell32.ShellClass();
                                currentFolder = sh.NameSpace(lnk.Path);
                            }
                        }
                        this.SetListViewItems(currentFolder);
                        // Restores the cursor after a successful load; if the load throws, the
                        // exception reaches the caller with the wait cursor still set.
                        Cursor.Current = Cursors.Default;
                    }
                }
            }
        }
        
        /// <summary>
        /// Adds the Items in the FolderItem to the Listview
        /// </summary>
        /// <param name="folderItem">Reference to the FolderItem</param>
        public FileDirListViewItemBase AddItem( FolderItem folderItem )
        {
            // Returns the added row, or null for the recycle bin, for items that match neither
            // branch, or when adding fails before the row is created.
            FileDirListViewItemBase lvItem = null;
            try
            {
        		//Get the large icon for the file and add it to the Image List
				Icon fileIcon = null;
				// The recycle bin is recognised by its display title and never listed.
				if (folderItem.Name == FolderManager.GetSpecialFolderTitle(Win32API.ShellFolder.RecycleBin))
				{
					return null;
				}
				else if (folderItem.IsFolder && !folderItem.IsFileSystem)
				{
					Win32API.ShellFolder currentSpecialFolderType = GetSpecialFolderType(folderItem);
					fileIcon = Win32API.GetSpecialFolderIcons((int)currentSpecialFolderType, true);
					lvItem = this.Items.Add(new SpecialFolderListViewItem(folderItem)) as FileDirListViewItemBase;
				}
				else if( folderItem.IsFolder && !folderItem.IsBrowsable || folderItem.IsFileSystem )
				{
					lvItem = this.Items.Add(new FolderListViewItem(folderItem)) as FileDirListViewItemBase;
					fileIcon = Win32API.GetFileIcon(folderItem.Path, 1);
				}
        		if( lvItem != null && fileIcon != null )
        		{
                    // The icon is stored under the item's path, which also serves as the row's
                    // image key.
                    m_smallImageList.Images.Add(folderItem.Path, fileIcon);
                    // The row just added is assumed to be the last one in Items.
                    Items[ Items.Count - 1 ].ImageKey = folderItem.Path;
                    Items[ Items.Count - 1 ].ToolTipText = folderItem.Name;
                    // The native icon handle is released once the icon has been added to the image
                    // list.
                    Win32API.DestroyIcon(fileIcon.Handle);
        		}
            }
            catch
            {
            }
            return lvItem;
        }

        public void RefreshListView()
        {
        }

        /// <summary>
        /// Retrieves the Special folders
        /// </summary>
        /// <param name="folderItem">existing folderitem which is a special folder</param>
        /// <returns>Returns the Win32API.ShellFolder (CSIDL) representing the special folder</returns>
        /// <seealso cref="Win32API.ShellFolder"/>
        private Win32API.ShellFolder GetSpecialFolderType(FolderItem folderItem)
        {
            Win32API.ShellFolder specialFolderType = (Win32API.ShellFolder)(-1);
            if (String.Equals(folderItem.Name, FolderManager.GetSpecialFolderTitle(Win32API.ShellFolder.MyComputer), StringComparison.OrdinalIgnoreCase))
            {
                return Win32API.ShellFolder.MyComputer;
            }
            else if (string.Equals(folderItem.Name, FolderManager.GetSpecialFolderTitle(Win32API.ShellFolder.MyNetworkPlaces), StringComparison.OrdinalIgnoreCase))
            {
                return Win32API.ShellFolder.MyNetworkPlaces;
            }
            else if (string.Equals(folderItem.Name, FolderManager.GetSpecialFolderTitle(Win32API.ShellFolder.RecycleBin), StringComparison.OrdinalIgnoreCase))
            {
                return Win32API.ShellFolder.RecycleBin;
            }
            else if (string.Equals(folderItem.Name, FolderManager.GetSpecialFolderTitle(Win32API.ShellFolder.NetworkNeighborhood), StringComparison.OrdinalIgnoreCase))
            {
                return Win32API.ShellFolder.NetworkNeighborhood;
            }
            else if (string.Equals(folderItem.Name, FolderManager.GetSpecialFolderTitle(Win32API.ShellFolder.Desktop), StringComparison.OrdinalIgnoreCase))
            {
                return Win32API.ShellFolder.Desktop;
            }
            else
            {
                return specialFolderType;
            }
        }

        /// <summary>
        /// True when the path is in the current filter list, ignoring case; always false when there
        /// is no list.
        /// </summary>
        public bool IsFile(string filePath)
        {
            return m_FilteredFilePathArray != null && m_FilteredFilePathArray.Find(path => string.Equals(path, filePath, StringComparison.OrdinalIgnoreCase)) != null;
        }

        /// <summary>
        /// A null item counts as not a file.
        /// </summary>
        private bool IsFile(FolderItem folderItem)
        {
            return folderItem != null && IsFile(folderItem.Path);
        }

        /// <summary>
        /// Decides whether a typed path names an allowed file. A path already in the current filter
        /// list passes. Otherwise the path is made absolute, and its containing directory is found
        /// whether the path is an existing file or an existing directory. The plugin is then asked
        /// for that directory's allowed files, and the full path must appear among them, ignoring
        /// case. For example, an existing directory D:\data\sample is checked against the plugin's
        /// list for D:\data.
        /// </summary>
        public bool IsValidFilePath(string filePath)
        {
            if (!Utils.IsValidPathString(filePath))
            {
                return false;
            }
            if (IsFile(filePath))
            {
                return true;
            }
            string fullFilePath = System.IO.Path.GetFullPath(filePath);
            string fileDirectory = null;
            if (!System.IO.Directory.Exists(fullFilePath))
            {
                if (System.IO.File.Exists(fullFilePath))
                {
                    fileDirectory = System.IO.Path.GetDirectoryName(fullFilePath);
                }
            }
            else
            {
                fileDirectory = System.IO.Path.GetDirectoryName(fullFilePath);
            }
            // Paths that exist neither as a file nor as a directory, and roots whose directory
            // name is null, are rejected here.
            if (String.IsNullOrEmpty(fileDirectory))
            {
                return false;
            }
            string[] allowedFilePaths = this.m_AppPlugin.GetFilteredFiles(fileDirectory);
            if (allowedFilePaths == null || allowedFilePaths.Length < 1)
            {
                return false;
            }
            foreach (string allowedFilePath in allowedFilePaths)
            {
                if (String.Equals(allowedFilePath, fullFilePath, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            
            return false;
        }

        /// <summary>
        /// Exceptions from opening or selecting are swallowed, and the base handler still raises
        /// DoubleClick.
        /// </summary>
        protected override void OnDoubleClick( EventArgs e )
        {
            try
            {
                this.ProcessSelectedFolder();
            }
            catch
            {
            }
            base.OnDoubleClick( e );
        }
        

        private void TallalorFileDirListViewUC_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Only clicks that land on an item count; clicks on empty space raise nothing.
            ListViewItem clickedItem = this.GetItemAt(e.X, e.Y);
            if (clickedItem != null)
            {
                this.OnFileClick();
            }
        }

        /// <summary>
        /// Reports the first selected row's text and full path through FileClicked; nothing happens
        /// when there is no subscriber or no selection.
        /// </summary>
        private void OnFileClick()
        {
            if (this.FileClicked != null && this.SelectedItems != null && this.SelectedItems.Count > 0)
            {
                FileDirListViewItemBase selectedItem = (FileDirListViewItemBase)this.SelectedItems[0];
                this.FileClicked(this, new FileSelectEventArgs(selectedItem.Text, selectedItem.FolderItem.Path));
            }
        }

        /// <summary>
        /// Enter opens or selects like a double-click, and Backspace goes up one folder; errors are
        /// swallowed before the base handler runs.
        /// </summary>
        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)//Enter was pressed
                    this.ProcessSelectedFolder();
                if (e.KeyCode == Keys.Back)
                    this.NavigateUpward();
            }
            catch
            {
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Chooses the sort order and a comparer for the clicked column, then sorts. A new column
        /// starts ascending; the same column flips. From None the two checks run in turn,
        /// Descending then Ascending, so it ends ascending. Columns 0 and 2 sort folders first by
        /// name, column 1 by size, and any other column by parsed date.
        /// </summary>
        protected override void OnColumnClick(System.Windows.Forms.ColumnClickEventArgs e)
        {
            try
            {
                if (e.Column != m_SortColumn)
                {
                    m_SortColumn = e.Column;
                    this.Sorting = SortOrder.Ascending;
                }
                else
                {
                    if (this.Sorting == SortOrder.None)
                        this.Sorting = SortOrder.Descending;
                    if (this.Sorting == SortOrder.Ascending)
                        this.Sorting = SortOrder.Descending;
                    else
                        this.Sorting = SortOrder.Ascending;
                }
                // Name and type both use the name comparer, so clicking the type column also
                // orders by name.
                if (e.Column == 0)
                {
                    this.ListViewItemSorter = new ListViewItemComparer(0, Sorting, m_FilteredFilePathArray);
                }
                else if (e.Column == 1)
                {
                    this.ListViewItemSorter = new ListViewItemSizeComparer(1, Sorting);
                }
                else if (e.Column == 2)
                {
                    this.ListViewItemSorter = new ListViewItemComparer(2, Sorting, m_FilteredFilePathArray);
                }
                else
                {
                    this.ListViewItemSorter = new ListViewItemDateComparer(3, Sorting);
                }
                this.Sort();
            }
            catch
            {
            }
            base.OnColumnClick(e);
        }

        public string ItemFilter
        {
            get { return m_ItemFilterString; }
            set { m_ItemFilterString = value; }
        }

        /// <summary>
        /// Retrieves current FolderItem
        /// </summary>
        public FolderItem CurrentFolderItem
        {
            // Returns the shell item of the displayed folder; it needs a current folder, which is
            // null after SetListViewItems(null).
            get
            {
                return ((Folder2)m_CurrentFolder).Self;
            }
        }
        bool m_Initialized = false;
        /// <summary>
        /// False while SetListViewItems is rebuilding the list, true once it has finished.
        /// </summary>
        public bool Initialized
        {
            set
            {
                m_Initialized = value;
            }
            get
            {
                return m_Initialized;
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
    }

    /// <summary>
    /// Carries a selection to FileSelected and FileClicked handlers: one or more full paths, plus a
    /// display name when one item was chosen.
    /// </summary>
    class FileSelectEventArgs : System.EventArgs
    {
        private string[] m_fileFullNames;
        private string m_FileName;

        /// <summary>
        /// Copies the paths into an array of its own; an empty array leaves FileFullName null, and
        /// FileName is always null.
        /// </summary>
        public FileSelectEventArgs(string[] selectedFiles)
        {
            if (selectedFiles.Length > 0)
            {
                this.m_fileFullNames = new string[selectedFiles.Length];
                selectedFiles.CopyTo(this.m_fileFullNames, 0);
            }
        }

        public FileSelectEventArgs(string fileName, string selectedFile)
        {
            m_FileName = fileName;
            // An empty path leaves FileFullName null; any other value, including null, becomes a
            // one-element array.
            if (string.Empty != selectedFile)
            {
                m_fileFullNames = new string[1];
                m_fileFullNames[0] = selectedFile;
            }
        }

        public string[] FileFullName
        {
            get
            {
                return this.m_fileFullNames;
            }
        }

        public string FileName
        {
            get
            {
                return m_FileName;
            }
        }
    }

    /// <summary>
    /// Carries the folder that was just loaded to ListViewUpdated handlers.
    /// </summary>
    class ListViewUpdateEventArgs : System.EventArgs
    {
        private Folder m_folder;
        public ListViewUpdateEventArgs(Folder folder)
        {
            m_folder = folder;
        }
        public Folder Folder
        {
            get { return m_folder; }
        }
    }

    /// <summary>
    /// Sorts rows by their shell items through ShellFolderItemComparer: folders first, then by name
    /// in the current culture, reversed for descending. Rows must be FileDirListViewItemBase.
    /// </summary>
    class ListViewItemComparer : IComparer<System.Windows.Forms.ListViewItem>, System.Collections.IComparer
    {
        private ShellFolderItemComparer _foderComparer;
        private int m_col;
        private SortOrder m_sortOrder = SortOrder.Ascending;

        public ListViewItemComparer(int column, SortOrder sortOrder, List<string> filteredFiles)
        {
            m_col = column; m_sortOrder = sortOrder;
            _foderComparer = new ShellFolderItemComparer(filteredFiles, sortOrder);
        }

        public int Compare(object x, object y)
        {
            return Compare((ListViewItem) x, (ListViewItem) y);
        }

        public int Compare(ListViewItem x, ListViewItem y)
        {
            FileDirListViewItemBase lx = (FileDirListViewItemBase)x;
            FileDirListViewItemBase ly = (FileDirListViewItemBase)y;
            return _foderComparer.Compare(lx != null ? lx.FolderItem : null, ly != null ? ly.FolderItem : null);
        }
    }

    /// <summary>
    /// Orders rows by DataSize; both rows must be FolderListViewItem. Equal sizes give 1 when
    /// ascending and -1 when descending.
    /// </summary>
    class ListViewItemSizeComparer : System.Collections.IComparer
    {
        private int m_col;
        private SortOrder m_sortOrder = SortOrder.Ascending;

        public ListViewItemSizeComparer(int column, SortOrder sortOrder)
        {
            m_col=column;       m_sortOrder = sortOrder;
        }

        public int Compare(object x, object y)
        {
            int returnVal = -1;
            returnVal = ((FolderListViewItem) x).DataSize >= ((FolderListViewItem) y).DataSize? 1:-1;
            if (m_sortOrder == SortOrder.Descending)
                returnVal *= -1;

            return returnVal;
        }
    }
    /// <summary>
    /// Orders rows by the date text in column m_col, parsed with the current culture's date format;
    /// descending negates the result.
    /// </summary>
    class ListViewItemDateComparer : System.Collections.IComparer
    {
        private int m_col;
        private SortOrder m_sortOrder = SortOrder.Ascending;

        public ListViewItemDateComparer(int column, SortOrder sortOrder)
        {
            m_col=column;       m_sortOrder = sortOrder;
        }

        public int Compare(object x, object y)
        {
            int returnVal= -1;
            DateTime dx = DateTime.Parse(((ListViewItem)x).SubItems[m_col].Text);
            DateTime dy = DateTime.Parse(((ListViewItem)y).SubItems[m_col].Text);

            returnVal = DateTime.Compare(dx,dy);
            if (m_sortOrder == SortOrder.Descending)
                returnVal *= -1;
            return returnVal;
        }
    }

    /// <summary>
    /// Orders shell items folders first, then by name in the current culture, with the whole order
    /// reversed for any order other than ascending.
    /// </summary>
    class ShellFolderItemComparer : IComparer<Shell32.FolderItem>
    {
        private Dictionary<string, string> m_filteredFilePathArray;
        SortOrder m_SortingOrder;

        public ShellFolderItemComparer(List<string> filteredFilePathArray):this(filteredFilePathArray, SortOrder.Ascending)
        {
        }

        /// <summary>
        /// A null list is treated as empty. Paths are kept in a dictionary that ignores case in the
        /// current culture, so duplicates collapse into one key.
        /// </summary>
        public ShellFolderItemComparer( List<string> filteredFilePathArray, SortOrder sortingOrder)
        {
            if (null == filteredFilePathArray) {
                filteredFilePathArray = new List<string>(0);
            }
            this.m_filteredFilePathArray = new Dictionary<string, string>(filteredFilePathArray.Count, StringComparer.CurrentCultureIgnoreCase);
            foreach (string filteredPath in filteredFilePathArray) {
                this.m_filteredFilePathArray[filteredPath] = null;
            }
            this.m_SortingOrder = sortingOrder;
        }

        /// <summary>
        /// Nulls sort first when ascending and last otherwise. Two folders compare by name; a
        /// folder comes before a file-system item, and a file-system item after a folder. Anything
        /// else compares by name. For folder B against file a, ascending gives -1, so the folder
        /// comes first; descending gives 1.
        /// </summary>
        public int Compare(FolderItem x, FolderItem y)
        {
            if (null == x && null == y)
                return GetReturnValue(m_SortingOrder, 0);
            else if (null == x)
                return GetReturnValue(m_SortingOrder, -1);
            else if (null == y)
                return GetReturnValue(m_SortingOrder, 1);

            if (x.IsFolder && y.IsFolder)
            {
                return GetReturnValue(m_SortingOrder, string.Compare(x.Name, y.Name, StringComparison.CurrentCulture));
            }
            else if (x.IsFolder && y.IsFileSystem)
            {
                return GetReturnValue(m_SortingOrder, -1);
            }
            else if (x.IsFileSystem && y.IsFolder)
            {
                return GetReturnValue(m_SortingOrder, 1);
            }
            else if (x.IsFileSystem && y.IsFileSystem)
            {
                return GetReturnValue(m_SortingOrder, string.Compare(x.Name, y.Name, StringComparison.CurrentCulture));
            }
            else
            {
                return GetReturnValue(m_SortingOrder, string.Compare(x.Name, y.Name, StringComparison.CurrentCulture));
            }
        }

        /// <summary>
        /// Keeps the ascending result for Ascending and negates it for Descending or None.
        /// </summary>
        private static int GetReturnValue(SortOrder sortingOrder, int ascendingCompareValue)
        {
            return (sortingOrder == SortOrder.Ascending ? ascendingCompareValue : ascendingCompareValue * -1);
        }   
    }
}

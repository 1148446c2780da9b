/*
 * Runs the body of a file open or save dialog: a column of five place buttons, a tree combo that
 * shows where the user is, a list view of folders and files filtered by a plug-in, a file name
 * combo and an Open or Save button. The host sets AppPlugIn, ShowSampleInformation and the other
 * properties, then calls Initialize with the mode and the owning form. Initialize must run before
 * Load, because Load selects index 0 of the file-type combo, which Initialize fills. Every
 * navigation ends in the list view's ListViewUpdated event, which redraws the tree combo; the
 * FireSelectEvent switch on cmbTreePath stops that redraw from navigating again. Double-click, the
 * Open button and Enter all go through GetSelectedFilePaths and CloseDialog, which check the
 * paths, store them for SelectedFilePaths and close DialogOwner with a result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Shell32;
using Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog.Properties;
using Agilent.MassSpectrometry.CommonControls.AgtFolderSelectionDialog;
using TallalorComboBoxTree = Agilent.MassSpectrometry.CommonControls.AgtFolderSelectionDialog.AgtComboBoxTree;
using TallalorTreeNode = Agilent.MassSpectrometry.CommonControls.AgtFolderSelectionDialog.AgtTreeNode;
using TallalorInputBox = Agilent.MassSpectrometry.CommonControls.AgtFolderSelectionDialog.AgtInputBox;

namespace Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog
{
    internal partial class TallalorFileDlgUC : UserControl
    {
        #region Member_Varaibles
        /// <summary>
        /// Set only through ShowSampleInformation. When true, Open mode shows and fills the sample
        /// group box, and the owner form is made taller to hold it.
        /// </summary>
        bool m_ShowsampleInfo;
        ArrayList m_ArrLstCustomPlaces = new ArrayList();
        /// <summary>
        /// Starting folder for the first listing in Load. GetFilesToPreSelect can overwrite it with
        /// the plug-in's folder, and SetValidInitialDirectory replaces any value that fails
        /// validation with the user's Personal folder.
        /// </summary>
        private string m_InitialDirectory = "C:\\";
        /// <summary>
        /// Chain of Shell folders from the shell root down to the folder being shown.
        /// ShowSelectedFolderInTopCombo rebuilds it on every navigation, and ClearPrevSubdirNodes
        /// hands the old chain to cmbTreePath before clearing it.
        /// </summary>
        ArrayList m_ArrLstSubDirNodes = new ArrayList();
        /// <summary>
        /// The plug-in gives the filter string and default extension. Casts test whether it is also
        /// an IOptionsControl, IDisplayOptions or IDefaultBehaviour, and that turns on the extra
        /// features.
        /// </summary>
        private IFileFilter m_AppPlugIn;
        string m_StrSelectedOptions = String.Empty;
        /// <summary>
        /// Open mode requires that each chosen path exists. Save mode accepts new paths, adds the
        /// default extension and asks before overwriting.
        /// </summary>
        private DialogMode m_DialogMode = DialogMode.Open;
        /// <summary>
        /// Holds the plug-in as an options panel, but only when it is both a Control and an
        /// IOptionsControl. It is told about every click through LoadFileOptions and must pass
        /// Validate before the dialog can close.
        /// </summary>
        private IOptionsControl m_OptionControl;
        /// <summary>
        /// Result list. It is replaced in CloseDialog and copied out by SelectedFilePaths.
        /// </summary>
        List<string> m_selectedFilesList = new List<string>();
        /// <summary>
        /// The place button that is highlighted now, so the next highlight can reset its colours
        /// and border.
        /// </summary>
        private Button m_LastSelectedButton;
        /// <summary>
        /// Used as the caption of the new-folder input box and its error message.
        /// </summary>
        private string m_ApplicationName;
        private string m_DialogTitle;
        /// <summary>
        /// This and the next field are recorded right after InitializeComponent; Int32.MinValue
        /// means no height has been recorded yet.
        /// </summary>
        int m_OrigPanelHeight = Int32.MinValue;
        int m_OrigFormHeight = Int32.MinValue;
        /// <summary>
        /// True once the user has typed into the file name combo. GetSelectedFilePaths then parses
        /// the typed text instead of reading the list view selection.
        /// </summary>
        private bool m_bPathEdited;
        /// <summary>
        /// Form that receives the dialog result and is closed. Its Text is the caption of every
        /// error box, so it must be set, by Initialize or the property, before any of those paths
        /// run.
        /// </summary>
        private Form m_DlgOwner;
        private string m_HelpFile = string.Empty;
        private string m_HelpTopic = string.Empty;
        /// <summary>
        /// Columns are auto-sized only the first time Details view is chosen, so later width
        /// changes made by the user are kept.
        /// </summary>
        private bool m_IsViewChangingFirstTime = true;
        #endregion

        /// <summary>
        /// Wires the list view events and tooltips in code, in addition to the handlers the
        /// designer file attaches.
        /// </summary>
        public TallalorFileDlgUC()
        {
            InitializeComponent();
            // Read right after InitializeComponent, so these are the designer heights, before
            // Initialize resizes the owner form.
            m_OrigPanelHeight = pnlOpenFile.Height;
            m_OrigFormHeight = Height;

            // Load needs AppPlugIn, the file-type items and m_InitialDirectory in place, so
            // Initialize has to be called before the control is first shown.
            Load += new EventHandler(TallalorFileDlgUC_Load);

            // FileSelected takes the same path as the Open button and can close the dialog.
            // FileClicked, below, only updates the name box, the sample fields and the options
            // panel.
            tallalorFileDirListViewUC1.FileSelected += new TallalorFileDirListViewUC.FileSelectedEventHandler(tallalorFileDirListViewUC1_FileSelected);

            //*** Raised to indicate that a file item has been clicked on the listview.
            tallalorFileDirListViewUC1.FileClicked += new TallalorFileDirListViewUC.FileSelectedEventHandler(tallalorFileDirListViewUC1_FileClicked);

            // Raised after each listing, so the tree combo and place-button highlight follow
            // navigation from any source.
            tallalorFileDirListViewUC1.ListViewUpdated += new TallalorFileDirListViewUC.ListViewUpdatedEventHandler(tallalorFileDirListViewUC1_ListViewUpdated);
            // The list view decides whether up and back moves are possible; these handlers copy
            // its answer to the buttons.
            tallalorFileDirListViewUC1.UpButtonEnabled += new TallalorFileDirListViewUC.ButtonEnableDisableEventHandler(tallalorFileDirListViewUC1_UpButtonEnabled);
            tallalorFileDirListViewUC1.BackButtonEnabled += new TallalorFileDirListViewUC.ButtonEnableDisableEventHandler(tallalorFileDirListViewUC1_BackButtonEnabled);

            // Tooltip texts come from the resources, so they follow the resource culture.
            toolTip.SetToolTip(btnBack, Resources.IDS_STR_GOTO_LAST_FOLDER_VISITED);
            toolTip.SetToolTip(btnNewFolder, Resources.IDS_STR_CREATE_NEW_FOLDER);
            toolTip.SetToolTip(btnParent, Resources.IDS_STR_UP_ONE_LEVEL);
            toolTip.SetToolTip(chkboxViews, Resources.IDS_STR_VIEWS);
        }

        #region Public_Variables
        /// <summary>
        /// Every close and every error box goes through this form, so it must not be null once the
        /// user can act.
        /// </summary>
        public Form DialogOwner
        {
            get { return m_DlgOwner; }
            set { m_DlgOwner = value; }
        }

        /// <summary>
        /// Enables btnBack exactly when the list view says there is history to go back to.
        /// </summary>
        void tallalorFileDirListViewUC1_BackButtonEnabled(bool bEnable)
        {
            if (bEnable)
            {
                btnBack.Enabled = true;
            }
            else
            {
                btnBack.Enabled = false;
            }
        }

        /// <summary>
        /// Enables btnParent exactly when the list view says the current folder has a parent.
        /// </summary>
        void tallalorFileDirListViewUC1_UpButtonEnabled(bool bEnable)
        {
            if (bEnable)
            {
                btnParent.Enabled = true;
            }
            else
            {
                btnParent.Enabled = false;
            }
        }
        #endregion

        
        
        /// <summary>
        /// Event raised when listview is updated.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="lvargs"></param>
        void tallalorFileDirListViewUC1_ListViewUpdated(object sender, ListViewUpdateEventArgs lvargs)
        {
            // Any exception while redrawing the tree combo is swallowed, so a failed redraw never
            // stops the list view from showing the folder.
            try
            {
                if (lvargs != null)
                {
                    // Passes the newly listed folder so the combo tree shows its full chain from
                    // the root.
                    ShowSelectedFolderInTopCombo(lvargs.Folder);
                    // Passing -1 clears the place-button highlight, because the new folder may not
                    // be one of the five places.
                    HighLightButtons(-1);
                    // Clears the name box, so a name left over from the previous folder cannot be
                    // opened by mistake.
                    cmbFileName.Text = String.Empty;
                }
                
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Event raised when a file is clicked on the Listview.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="fse"></param>
        void tallalorFileDirListViewUC1_FileClicked(object sender, FileSelectEventArgs fse)
        {
            // Assume  no selection
            bool wasSelection = false;
            // Only selected items whose path is in FilteredFilePaths count as files here; folders
            // and entries the filter rejects are left out.
            List<string> actualFiles = new List<string>();
            // Items are read from the list view itself instead of the event args, so a
            // multi-selection is seen as a whole.
            ListView.SelectedListViewItemCollection items = tallalorFileDirListViewUC1.SelectedItems;
            // This object can be used fort multiple names in case multpile selection
            StringBuilder fileNamesToUpdate = (this.AllowMultiSelect) ? new StringBuilder() : null;

            // Builds the quoted-name text while collecting paths. With a.d and b.d selected it
            // yields "a.d" "b.d", which ParseTextAndGetFilePaths later splits on the quote marks.
            foreach (FileDirListViewItemBase item in items)
            {
                if (tallalorFileDirListViewUC1.FilteredFilePaths != null && 
                    tallalorFileDirListViewUC1.FilteredFilePaths.Contains(item.FolderItem.Path))
                {
                    actualFiles.Add(item.FolderItem.Path);
                    if (this.AllowMultiSelect)
                    {
                        if(fileNamesToUpdate.Length > 0)
                        {
                            fileNamesToUpdate.Append(" \"");
                        }
                        else
                        {
                            fileNamesToUpdate.Append("\"");
                        }
                        fileNamesToUpdate.Append(item.FolderItem.Name).Append("\"");
                    }
                    
                }
            }

            // If no selected item is a filtered file, the name box keeps its text and wasSelection
            // stays false.
            if (actualFiles.Count > 0)
            {
                wasSelection = true;

                // One file shows the event's plain name. Several files show the quoted list when
                // multi-select is on, and otherwise the event's name.
                this.cmbFileName.Text = (actualFiles.Count == 1) ?
                    fse.FileName : (this.AllowMultiSelect) ? fileNamesToUpdate.ToString() : fse.FileName;
            }

            // In this case we have to fire the event
            switch (m_DialogMode)
            {
                // Open mode clears the sample boxes on every click and fills them again only for a
                // single selected data file. Any other selection passes null, which blanks them.
                case DialogMode.Open:
                    ClearSampleInformation();
                    if (m_ShowsampleInfo)
                    {
                        if (tallalorFileDirListViewUC1.SelectedItems != null &&
                            tallalorFileDirListViewUC1.SelectedItems.Count == 1 &&
                            wasSelection != false)
                        {
                            ShowSampleInforamtion(fse);
                        }
                        else
                        {
                            ShowSampleInforamtion(null);
                        }
                    } break;
                // Save mode shows no sample information.
                case DialogMode.Save:
                    break;
            }

            // When an item is clicked then base on the selection/de-selection then we have to update the list
            if (m_OptionControl != null)
            {
                // The options panel receives the current file paths, or null when nothing usable
                // is selected, so it can reset itself.
                if (wasSelection)
                {
                    string[] strArray = new string[actualFiles.Count];
                    strArray = actualFiles.ToArray();
                    m_OptionControl.LoadFileOptions(strArray);
                }
                else
                {
                    m_OptionControl.LoadFileOptions(null);
                }
            }
        }

        /// <summary>
        /// Clears sample information.
        /// </summary>
        private void ClearSampleInformation()
        {
            // Leaves the boxes empty, so a later failed read shows nothing instead of the previous
            // file's values.
            this.txt_SampleName.Text = string.Empty;
            this.txt_SamplePosition.Text = string.Empty;
            this.txt_UserName.Text = string.Empty;
            this.txt_Description.Text = string.Empty;
        }

        /// <summary>
        /// Shows the sample information.
        /// </summary>
        /// <param name="fse"></param>
        private void ShowSampleInforamtion(FileSelectEventArgs fse)
        {
            // A null argument blanks all four boxes. Otherwise it reads sample fields only for
            // names that end with the data-file extension resource (case-insensitive), and only
            // while the group box is visible.
            try
            {
                if (fse == null)
                {
                    txt_SampleName.Text = null;
                    txt_SamplePosition.Text = null;
                    txt_UserName.Text = null;
                    txt_Description.Text = null;
                    return;
                }
                if (fse.FileName != string.Empty && fse.FileName.EndsWith(Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog.Properties.Resources.IDS_STR_DATA_FILE_EXTENSION, StringComparison.OrdinalIgnoreCase) && this.grpboxSampleInfo.Visible)
                {
                    string[] fieldNames;
                    string[] fieldDescriptions;
                    string[] fieldValues;
                    int[] FieldSize;
                    string[] fieldCategories;

                    // The reader returns parallel arrays, so each value is found at the index of
                    // its field name in fieldNames.
                    Agilent.MSAcquisition.SampleInfoRW.ITallalorSampleInfoReader obj = new Agilent.MSAcquisition.SampleInfoRW.TallalorSampleInfo();
                    obj.GetSampleInfo(fse.FileFullName[0], "", out fieldNames, out fieldDescriptions, out fieldValues,
                        out FieldSize, out fieldCategories);

                    Array fieldArr = fieldNames;
                    // If a field name is missing, IndexOf gives -1 and the indexing throws. The
                    // catch below then ends the method silently, and boxes set so far keep their
                    // values.
                    int index = Array.IndexOf(fieldArr, Resources.IDS_STR_SAMPLENAME);
                    txt_SampleName.Text = fieldValues[index];
                    int index1 = Array.IndexOf(fieldArr, Resources.IDS_STR_SAMPLEPOSITION);
                    txt_SamplePosition.Text = fieldValues[index1];
                    int index2 = Array.IndexOf(fieldArr, Resources.IDS_STR_OPERATORNAME);
                    txt_UserName.Text = fieldValues[index2];
                    int index3 = Array.IndexOf(fieldArr, Resources.IDS_STR_COMMENT);
                    txt_Description.Text = fieldValues[index3];

                    fieldNames = null;
                    fieldDescriptions = null;
                    fieldValues = null;
                    FieldSize = null;
                    fieldCategories = null;
                    obj = null;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Event raised when a selection is changed on the listview.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="fse"></param>
        void tallalorFileDirListViewUC1_FileSelected(object sender, FileSelectEventArgs fse)
        {
            // Same flow as btnOpen_Click: resolve the paths, report an error only when nothing
            // resolved, then try to close. Exceptions are shown with the owner's caption.
            try
            {
                string errMsg;
                List<string> actualFiles = GetSelectedFilePaths(out errMsg);
                // A null result with no message means the call navigated into a folder or had
                // nothing to do, so nothing is shown.
                if ((actualFiles == null || actualFiles.Count < 1) &&
                    !string.IsNullOrEmpty(errMsg))
                {
                    MessageBox.Show(errMsg, DialogOwner.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (actualFiles != null && actualFiles.Count > 0)
                {
                    // CloseDialog can refuse without a message, for example when the user declines
                    // to overwrite or the options panel fails validation. In that case the dialog
                    // simply stays open.
                    bool isFileClosed = CloseDialog(actualFiles, DialogResult.OK, out errMsg);

                    if (!isFileClosed && !string.IsNullOrEmpty(errMsg))
                    {
                        MessageBox.Show(errMsg, DialogOwner.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, DialogOwner.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Event raised when the control is completely initialized.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TallalorFileDlgUC_Load(object sender, EventArgs e)
        {
            // The order matters. Place buttons and the tree combo must exist before the first
            // listing, because the listing raises ListViewUpdated, which looks up tree nodes and
            // highlights buttons.
            AddCustomPlaces();
            // Raises cmbFileType_SelectedIndexChanged, which sets the list filter. It throws if
            // Initialize has not added the filter entry.
            cmbFileType.SelectedIndex = 0;

            LoadTopCombo();
            // Must run before NameSpace below, because it may change m_InitialDirectory to the
            // plug-in's folder.
            List<string> filePathsToSelect = GetFilesToPreSelect();

            Shell32.Shell shell = new ShellClass();
            Shell32.Folder folder = shell.NameSpace(m_InitialDirectory);
            
            // Lists the starting folder and pre-selects any paths the plug-in supplied.
            tallalorFileDirListViewUC1.SetListViewItems(folder, filePathsToSelect);
            // Subscribed after the first listing, so the tree selection made during setup does not
            // start a second listing.
            cmbTreePath.PathSelected += new TallalorComboBoxTree.PathSelectedEventHandler(cmbTreePath_PathSelected);
            // The tree combo's height is forced to 21 pixels, whatever the designer resources set.
            cmbTreePath.Height = 21;
            // The icon next to the tree combo shows the starting folder.
            Icon iconForPath = Win32API.GetFileIcon(m_InitialDirectory, 1);

            if (iconForPath != null)
            {
                PicBox.Image = iconForPath.ToBitmap();
            }

            cmbTreePath.Invalidate();
            tallalorFileDirListViewUC1.Focus();
        }

        /// <summary>
        /// Gets the file for selection
        /// </summary>
        /// <returns></returns>
        private List<string> GetFilesToPreSelect()
        {
            // Pre-selection works only when the plug-in implements IDefaultBehaviour; otherwise
            // nothing is pre-selected and the initial directory is left as it was.
            IDefaultBehaviour plugin = AppPlugIn as IDefaultBehaviour;
            if (plugin == null)
            {
                return null;
            }

            string path;
            var plPath = plugin.GetFilesForSelection(out path);
            // The plug-in's folder replaces the initial directory even when it is null or empty;
            // the next line then falls back to the Personal folder.
            m_InitialDirectory = path;
            SetValidInitialDirectory();
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            if (plPath == null || plPath.Length < 1)
            {
                return null;
            }
            
            List<string> filePaths = new List<string>();

            // Drops null or empty entries, so {"x.d", "", "y.d"} gives [x.d, y.d].
            foreach (string file in plPath)
            {
                if(!string.IsNullOrEmpty(file))
                filePaths.Add(file);
            }

            return filePaths;
        }
        
        /// <summary>
        /// Event handler which shows the path selected in the top combo.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="nse"></param>
        void cmbTreePath_PathSelected(object sender, TallalorComboBoxTree.PathSelectEventArgs nse)
        {
            // Lists the node chosen in the tree combo. Special places are matched by PlaceID, and
            // any other node is treated as a real folder.
            try
            {
                Icon smallIcon = null;

                TallalorTreeNode atn = (TallalorTreeNode)nse.SelectNode;
                tallalorFileDirListViewUC1.ShowLinks = false;
                //Helps preventing jump back and forth functionality
                cmbTreePath.FireSelectEvent = false;

                // The five special places are listed by their shell id instead of a path. Network
                // places also turn on ShowLinks and use the NetworkComputers icon.
                if (atn.PlaceID == (int)Win32API.ShellFolder.MyComputer)
                {
                    tallalorFileDirListViewUC1.SetListViewItems(Win32API.ShellFolder.MyComputer);
                    smallIcon = Win32API.GetSpecialFolderIcons((int)Win32API.ShellFolder.MyComputer, true);
                }
                else if (atn.PlaceID == (int)Win32API.ShellFolder.RecentFiles)
                {
                    tallalorFileDirListViewUC1.SetListViewItems(Win32API.ShellFolder.RecentFiles);
                    smallIcon = Win32API.GetSpecialFolderIcons((int)Win32API.ShellFolder.RecentFiles, true);
                }
                else if (atn.PlaceID == (int)Win32API.ShellFolder.MyDocuments)
                {
                    tallalorFileDirListViewUC1.SetListViewItems(Win32API.ShellFolder.MyDocuments);
                    smallIcon = Win32API.GetSpecialFolderIcons((int)Win32API.ShellFolder.MyDocuments, true);
                }
                else if (atn.PlaceID == (int)Win32API.ShellFolder.Desktop)
                {
                    tallalorFileDirListViewUC1.SetListViewItems(Win32API.ShellFolder.Desktop);
                    smallIcon = Win32API.GetSpecialFolderIcons((int)Win32API.ShellFolder.Desktop, true);
                }
                else if (atn.PlaceID == (int)Win32API.ShellFolder.NetworkNeighborhood)
                {
                    tallalorFileDirListViewUC1.ShowLinks = true;
                    tallalorFileDirListViewUC1.SetListViewItems(Win32API.ShellFolder.NetworkNeighborhood);
                    smallIcon = Win32API.GetSpecialFolderIcons((int)Win32API.ShellFolder.NetworkComputers, true);
                }
                else
                {
                    // For an ordinary node, the folder's file-system path is read through
                    // Folder2.Self.
                    DirectoryInfo info = new DirectoryInfo(((Shell32.Folder2)atn.Folder).Self.Path);
                    if (info == null || !info.Exists)
                    {
                        // A missing directory with no parent is a drive root, for example an empty
                        // removable drive. The user is asked to insert a disk, events are turned
                        // back on and nothing is listed. A missing directory that has a parent is
                        // still listed.
                        if (info.Parent == null)
                        {
                            MessageBox.Show(Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog.Properties.Resources.IDS_STR_INSERTDISK_MSG + " " + info.Name + ".", Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog.Properties.Resources.IDS_STR_INSERT_DISK,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                            cmbTreePath.FireSelectEvent = true;
                            return;
                        }
                    }
                    smallIcon = Win32API.GetFileIcon(((Shell32.Folder2)atn.Folder).Self.Path, 1);
                    tallalorFileDirListViewUC1.SetListViewItems(atn.Folder);
                }

                // The icon is kept only when the shell supplied one, so a failed lookup leaves the
                // previous picture.
                if (smallIcon != null)
                {
                    PicBox.Image = smallIcon.ToBitmap();
                }
                //releases holding of treeview preventing jump back and forth functionality
                cmbTreePath.FireSelectEvent = true;

                // Lights the place button whose PlaceID matches the chosen node. Ordinary folders
                // use -1, which only clears the highlight.
                HighLightButtons(atn.PlaceID);
            }
            catch
            {
            }
            finally
            {
            }
        }

        /// <summary>
        /// This method highlights buttons if pressed
        /// </summary>
        /// <param name="placeID">placeID of button which is to be highlighted, pass value -1 to remove highlight from all buttons</param>
        private void HighLightButtons(int placeID)
        {
            // Pass -1 to clear the highlight; any other id lights the matching place button. Every
            // control in pnlSearchPlaces must be a Button tagged with a TallalorTreeNode, as
            // AddCustomPlaces creates them.
            try
            {                
                // m_LastSelectedButton is set only by this method and PlaceButton_Click.
                if (m_LastSelectedButton != null || placeID == -1)
                {
                    m_LastSelectedButton.BackColor = SystemColors.Control;
                    m_LastSelectedButton.FlatAppearance.BorderSize = 0;
                    m_LastSelectedButton.FlatAppearance.BorderColor = SystemColors.Control;
                }
                // Each panel control is cast to Button and its Tag to TallalorTreeNode, so
                // anything else in pnlSearchPlaces makes the catch end the loop silently.
                foreach (Button btn in pnlSearchPlaces.Controls)
                {
                    if (placeID > -1 && (((TallalorTreeNode)btn.Tag).PlaceID == placeID))
                    {
                        m_LastSelectedButton = btn;
                        btn.BackColor = SystemColors.ControlLightLight;
                        btn.FlatAppearance.BorderSize = 1;
                        btn.FlatAppearance.BorderColor = SystemColors.ControlDark;
                    }
                }
            }
            catch
            {

            }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Triggers select event when any of the buttons on the left top panel is pressed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void PlaceButton_Click(object sender, EventArgs e)
        {
            // Moves the highlight to the clicked button before listing, so the button stays lit
            // even if the listing fails and the catch swallows the error.
            try
            {
                Button btn = (Button)sender;
                btn.FlatStyle = FlatStyle.Flat;
                tallalorFileDirListViewUC1.ShowLinks = false;

                if (m_LastSelectedButton != null)
                {
                    m_LastSelectedButton.BackColor = SystemColors.Control;
                    m_LastSelectedButton.FlatAppearance.BorderSize = 0;
                    m_LastSelectedButton.FlatAppearance.BorderColor = SystemColors.Control;
                }
                m_LastSelectedButton = null;
                // The button is remembered, so the next click or HighLightButtons call can reset
                // its look.
                m_LastSelectedButton = btn;
                btn.BackColor = SystemColors.ControlLightLight;
                btn.FlatAppearance.BorderSize = 1;
                btn.FlatAppearance.BorderColor = SystemColors.ControlDark;


                //Helps preventing jump back and forth functionality
                cmbTreePath.FireSelectEvent = false;

                // The button's Tag node, set in AddCustomPlaces, chooses what to list. Any PlaceID
                // not matched by the first four tests falls to the Recent Files branch, which is
                // where the Recent Files button goes.
                if (((TallalorTreeNode)btn.Tag).PlaceID == (int)Win32API.ShellFolder.MyComputer)
                {
                    tallalorFileDirListViewUC1.SetListViewItems(Win32API.ShellFolder.MyComputer);
                    Icon myCompIcon = Win32API.GetSpecialFolderIcons((int)Win32API.ShellFolder.MyComputer, true);
                    if (myCompIcon != null)
                    {
                        PicBox.Image = myCompIcon.ToBitmap();
                    }
                }
                else if (((TallalorTreeNode)btn.Tag).PlaceID == (int)Win32API.ShellFolder.NetworkNeighborhood)
                {
                    // Network places need ShowLinks, so the list view shows the link items it
                    // holds.
                    tallalorFileDirListViewUC1.ShowLinks = true;
                    tallalorFileDirListViewUC1.SetListViewItems(Win32API.ShellFolder.NetworkNeighborhood);
                    Icon networkIcon = Win32API.GetSpecialFolderIcons((int)Win32API.ShellFolder.NetworkComputers, true);
                    if (networkIcon != null)
                    {
                        PicBox.Image = networkIcon.ToBitmap();
                    }
                }
                else if (((TallalorTreeNode)btn.Tag).PlaceID == (int)Win32API.ShellFolder.Desktop)
                {
                    tallalorFileDirListViewUC1.SetListViewItems(Win32API.ShellFolder.Desktop);
                    Icon desktopIcon = Win32API.GetSpecialFolderIcons((int)Win32API.ShellFolder.Desktop, true);
                    if (desktopIcon != null)
                    {
                        PicBox.Image = desktopIcon.ToBitmap();
                    }
                }
                else if (((TallalorTreeNode)btn.Tag).PlaceID == (int)Win32API.ShellFolder.MyDocuments)
                {
                    tallalorFileDirListViewUC1.SetListViewItems(Win32API.ShellFolder.MyDocuments);
                    Icon myDocumentsIcon = Win32API.GetSpecialFolderIcons((int)Win32API.ShellFolder.MyDocuments, true);
                    if (myDocumentsIcon != null)
                    {
                        PicBox.Image = myDocumentsIcon.ToBitmap();
                    }
                }
                else
                {
                    tallalorFileDirListViewUC1.SetListViewItems(Win32API.ShellFolder.RecentFiles);
                    Icon recentFilesIcon = Win32API.GetSpecialFolderIcons((int)Win32API.ShellFolder.RecentFiles, true);
                    if (recentFilesIcon != null)
                    {
                        PicBox.Image = recentFilesIcon.ToBitmap();
                    }
                }

                //releases holding of treeview preventing jump back and forth functionality
                cmbTreePath.FireSelectEvent = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Closes the Dialog Box.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel leaves m_selectedFilesList unchanged, so SelectedFilePaths returns whatever a
            // previous close stored, initially an empty array.
            DialogOwner.DialogResult = DialogResult.Cancel;
            DialogOwner.Close();
        }

        /// <summary>
        /// Returns null both after navigating into a folder and on error; only errMsg tells the two
        /// apart. A list means files ready for CloseDialog.
        /// </summary>
        private List<string> GetSelectedFilePaths(out string errMsg)
        {
            ListView.SelectedListViewItemCollection listViewCollectionItems = this.tallalorFileDirListViewUC1.SelectedItems;
            errMsg = string.Empty;

            string fileName = string.Empty;

            fileName = this.cmbFileName.Text.Trim();
            // With no selection and an empty name box there is nothing to do: null, with no
            // message.
            if (listViewCollectionItems == null || listViewCollectionItems.Count < 1)
            {
                if (string.IsNullOrEmpty(fileName))
                {
                    return null;
                }
            }

            // Without typing, the first selected item's path becomes the name, but the branch
            // below reads the whole selection anyway.
            if (!m_bPathEdited)
            {
                if (listViewCollectionItems != null && listViewCollectionItems.Count > 0)
                {
                    fileName = ((FileDirListViewItemBase)listViewCollectionItems[0]).FolderItem.Path;
                }
            }

            if (m_bPathEdited)
            {
                fileName = this.cmbFileName.Text.Trim();
            }

            // Selection branch: keep only items that are files. If exactly one item is selected
            // and it is a folder, open that folder in the list and return null.
            if (!m_bPathEdited && listViewCollectionItems.Count > 0)
            {
                List<string> actualFiles = new List<string>();
                // For folders we have to navigate to the subfolder
                foreach (FileDirListViewItemBase fileItem in listViewCollectionItems)
                {
                    if (this.tallalorFileDirListViewUC1.IsFile(fileItem.FolderItem.Path))
                    {
                        actualFiles.Add(fileItem.FolderItem.Path);
                    }
                }

                // Pressing Open or Enter on a single folder opens it instead of returning it, much
                // like the standard Windows dialog.
                if (actualFiles.Count < 1 && listViewCollectionItems.Count == 1)
                {
                    FolderItem itemSelected = ((FileDirListViewItemBase)listViewCollectionItems[0]).FolderItem;
                    if (itemSelected.IsFolder)
                    {
                        this.tallalorFileDirListViewUC1.SetListViewItems(itemSelected.GetFolder as Folder);
                    }
                    return null;
                }
                return actualFiles;
            }
            else
            {
                // Typed-text branch. The text is split into paths made absolute against the list
                // view's current folder.
                if (!string.IsNullOrEmpty(fileName))
                {
                    List<string> actualFiles;
                    if (!this.ParseTextAndGetFilePaths(this.tallalorFileDirListViewUC1.BaseDirPath, fileName, out actualFiles, out errMsg))
                    {
                        return null;
                    }
                    if (actualFiles != null && actualFiles.Count > 0)
                    {
                        Shell32.Shell objShell = new ShellClass();
                        // For a single typed path: an existing valid file returns at once; an
                        // existing path that is not a valid file is opened as a folder; anything
                        // else is an error in Open mode and a new file in Save mode.
                        if (actualFiles.Count == 1)
                        {
                            if (this.tallalorFileDirListViewUC1.IsValidFilePath(actualFiles[0]))
                            {
                                return actualFiles;
                            }
                            else if (Utils.CheckPathExists(actualFiles[0]))
                            {
                                Folder newFolder = objShell.NameSpace(actualFiles[0]);
                                if (newFolder != null)
                                {
                                    this.tallalorFileDirListViewUC1.SetListViewItems(newFolder);
                                }
                                return null;
                            }
                            else
                            {
                                if (this.OpenOrSave == DialogMode.Open)
                                {
                                    errMsg = string.Format(Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog.Properties.Resources.FileNotFound, Path.GetFileName(actualFiles[0]));
                                    return null;
                                }
                                else
                                {
                                    return actualFiles;
                                }
                            }
                        }
                        else
                        {
                            // With several typed paths, the first invalid one stops the check.
                            // Open mode reports it; Save mode returns null with an empty message,
                            // so the caller shows nothing.
                            bool hasInvalidFiles = false;
                            foreach (string file in actualFiles)
                            {
                                if (!this.tallalorFileDirListViewUC1.IsValidFilePath(file))
                                {
                                    if (this.OpenOrSave == DialogMode.Open)
                                    {
                                        errMsg = string.Format(Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog.Properties.Resources.FileNotFound, Path.GetFileName(file));
                                    }
                                    hasInvalidFiles = true;
                                    break;
                                }
                            }
                            if (hasInvalidFiles)
                            {
                                return null;
                            }
                            return actualFiles;
                        }
                    }
                    else
                    {
                        return actualFiles;
                    }
                }
                else
                {
                    // Typed flag set but text empty: falls back to the selection and returns a
                    // list that may be empty, after opening a single selected folder.
                    List<string> actualFiles = new List<string>();
                    if (listViewCollectionItems != null)
                    {
                        foreach (FileDirListViewItemBase fileItem in listViewCollectionItems)
                        {
                            if (this.tallalorFileDirListViewUC1.IsFile(fileItem.FolderItem.Path))
                            {
                                actualFiles.Add(fileItem.FolderItem.Path);
                            }
                        }
                    }

                    if (actualFiles.Count < 1 && listViewCollectionItems != null && listViewCollectionItems.Count == 1)
                    {
                        FolderItem itemSelected = ((FileDirListViewItemBase)listViewCollectionItems[0]).FolderItem;
                        if (itemSelected.IsFolder)
                        {
                            this.tallalorFileDirListViewUC1.SetListViewItems(itemSelected.GetFolder as Folder);
                        }
                    }
                    return actualFiles;
                }
            }
        }

        /// <summary>
        /// Attempts to open the selected files.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            // Also called by ProcessCmdKey with null arguments, so it must not use sender or e.
            try
            {
                string errMsg;
                List<string> actualFiles = GetSelectedFilePaths(out errMsg);
                // An error box appears only when no paths came back and a message was set. A null
                // result with no message means navigation happened.
                if ((actualFiles == null || actualFiles.Count < 1) && 
                    !string.IsNullOrEmpty(errMsg))
                {
                    MessageBox.Show(errMsg, DialogOwner.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (actualFiles != null && actualFiles.Count > 0)
                {
                    bool isFileClosed = CloseDialog(actualFiles, DialogResult.OK, out errMsg);

                    if (!isFileClosed && !string.IsNullOrEmpty(errMsg))
                    {
                        MessageBox.Show(errMsg, DialogOwner.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, DialogOwner.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        
        /// <summary>
        /// Parses the text and gets the file paths.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private bool ParseTextAndGetFilePaths(string basePath, string text,out List<string> selectedFiles, out string errMsg)
        {
            // Returns false with an empty message for empty text, and false with a message for a
            // name with invalid characters; in that case the list is emptied.
            selectedFiles = new List<string>();
            errMsg = string.Empty;

            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            string trimmedText = text.Trim();
            // Splitting on quote marks handles the multi-select form. For "a.d" "b.d" the pieces
            // are a.d, a space, and b.d; the space trims to empty and is skipped. An unquoted name
            // such as my run.d stays one piece.
            string[] allFiles = trimmedText.Split(new char[] { '\"' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string file in allFiles)
            {
                string trimmedFile = (file != null) ? file.Trim() : file;
                if (!string.IsNullOrEmpty(trimmedFile))
                {
                    if (!Utils.IsValidPathString(trimmedFile))
                    {
                        errMsg = string.Format(Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog.Properties.Resources.FileNameContainsInvalidCharacters, trimmedFile);
                        selectedFiles.Clear();
                        return false;
                    }
                    // Relative names are joined to basePath; rooted names are kept as they are.
                    trimmedFile = Path.IsPathRooted(trimmedFile) ? trimmedFile : Path.Combine(basePath, trimmedFile);
                    selectedFiles.Add(trimmedFile);
                    // In single-select mode only the first non-empty name is kept, so "a.d" "b.d"
                    // gives just a.d.
                    if (!this.AllowMultiSelect)
                    {
                        // Break after adding the first file
                        if (selectedFiles.Count > 0)
                        {
                            break;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Closes the dialog and sets the dialog result.
        /// </summary>
        /// <param name="result"></param>
        private bool CloseDialog(List<string> selectedFiles,DialogResult result, out string errMsg)
        {
            // Returns false with an empty message for an empty list, a declined overwrite or a
            // failed options check; a message is set only for a missing path in Open mode.
            errMsg = string.Empty;
            if (selectedFiles == null || selectedFiles.Count < 1)
            {
                return false;
            }
            // In case of Opening a file validate it exists.
            // In case of saving, allow paths for new files which does not exist currently.
            if (this.OpenOrSave == DialogMode.Open)
            {
                // Open mode: the first path that does not exist stops the close and is named in
                // the message.
                foreach (string file in selectedFiles)
                {
                    if (!Utils.CheckPathExists(file))
                    {
                        errMsg = string.Format(Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog.Properties.Resources.FileNotFound, Path.GetFileName(file));
                        return false;
                    }
                }
            }
            else
            {
                List<string> files = new List<string>();
                foreach (string str in selectedFiles)
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        string source = str;
                        // Save mode: a name that does not end with the plug-in's default extension
                        // gets a dot and the validated extension added, so "sample" becomes
                        // "sample." followed by that extension.
                        if (!(source.EndsWith(m_AppPlugIn.DefaultExtension, StringComparison.OrdinalIgnoreCase)))
                        {
                            source = source + "." + Utils.GetValidatedFileExtension(m_AppPlugIn.DefaultExtension);
                        }
                        files.Add(source);
                        // Asks once for each file that already exists; answering No aborts the
                        // whole close with no message.
                        if (Utils.CheckPathExists(source))
                        {
                            if (MessageBox.Show(string.Format(Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog.Properties.Resources.FileAlreadyExists, Path.GetFileName(source)), this.DialogOwner.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                return false;
                            }
                        }
                    }
                }
                // The list with extensions added replaces the caller's paths, so SelectedFilePaths
                // returns the names that were really checked.
                selectedFiles = files;
            }
            // Stored before the options check, so if Validate fails, SelectedFilePaths still holds
            // these paths while the dialog stays open.
            m_selectedFilesList = selectedFiles;
            if (m_OptionControl != null)
            {
                if (!m_OptionControl.Validate())
                {
                    return false;
                }
            }
            // The result is set on the owner before Close, so whoever shows the form reads the
            // right DialogResult.
            this.DialogOwner.DialogResult = result;
            this.DialogOwner.Close();
            return true;
        }

        /// <summary>
        /// Displays the previously visited folder.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBack_Click(object sender, EventArgs e)
        {
            // Navigation errors are swallowed; the list view stays on its current folder.
            try
            {
                tallalorFileDirListViewUC1.NavigateBackward();
            }
            catch
            {
            }
            finally
            {
            }
        }
                   
        /// <summary>
        /// Navigates to the parent folder
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnParent_Click(object sender, EventArgs e)
        {
            // Navigation errors are swallowed; the list view stays on its current folder.
            try
            {
                tallalorFileDirListViewUC1.NavigateUpward();
            }
            catch
            {
            }
            finally
            {
            }
        }

        #region LEFT_TOP_PANEL_METHOD's
        /// <summary>
        /// Gets the custom places.
        /// </summary>
        private void GetCustomPlaces()
        {
            // Calling this adds five more buttons each time, since AddCustomPlaces never clears
            // the panel.
            AddCustomPlaces();
        }

        /// <summary>
        /// Gets the folder details.
        /// </summary>
        /// <param name="FolderId">The folder id.</param>
        /// <param name="PlaceDet">The place det.</param>
        private void GetFolderDetails(int FolderId, ref PlaceDetails PlaceDet)
        {
            // Fills PlaceDet for one of the five special places. Any other id only sets PlaceName
            // to the unknown-place text and leaves PlaceID and PlacePath as they were.
            switch (FolderId)
            {
                case (int)Win32API.ShellFolder.RecentFiles:
                    PlaceDet.PlaceID = FolderId;
                    PlaceDet.PlaceName = FolderManager.GetSpecialFolderTitle(Win32API.ShellFolder.RecentFiles);
                    PlaceDet.PlacePath = Environment.GetFolderPath(Environment.SpecialFolder.Recent);
                    break;
                case (int)Win32API.ShellFolder.MyComputer:
                    PlaceDet.PlaceID = FolderId;
                    PlaceDet.PlaceName = FolderManager.GetSpecialFolderTitle(Win32API.ShellFolder.MyComputer);
                    PlaceDet.PlacePath = Environment.GetFolderPath(Environment.SpecialFolder.MyComputer);
                    break;
                case (int)Win32API.ShellFolder.Desktop:
                    PlaceDet.PlaceID = FolderId;
                    PlaceDet.PlaceName = FolderManager.GetSpecialFolderTitle(Win32API.ShellFolder.Desktop);
                    PlaceDet.PlacePath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                    break;
                case (int)Win32API.ShellFolder.MyDocuments:
                    PlaceDet.PlaceID = FolderId;
                    PlaceDet.PlaceName = FolderManager.GetSpecialFolderTitle(Win32API.ShellFolder.MyDocuments);
                    PlaceDet.PlacePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    break;
                case (int)Win32API.ShellFolder.NetworkNeighborhood:
                    // The network place is stored under the NetworkComputers id with an empty
                    // path, so it is opened as a shell location rather than a file-system path.
                    PlaceDet.PlaceID = (int)Win32API.ShellFolder.NetworkComputers;
                    PlaceDet.PlaceName = FolderManager.GetSpecialFolderTitle(Win32API.ShellFolder.NetworkNeighborhood);
                    // This is done to invoke the network computers functionality since it does not take the absolute path.
                    // Need to provide with the path for the network location
                    PlaceDet.PlacePath = string.Empty;
                    break;
                default:
                    PlaceDet.PlaceName = Resources.IDS_STR_UNKNOWN;
                    break;
            }
        }

        /// <summary>
        /// Adds the custom places to the left top panel.
        /// </summary>
        private void AddCustomPlaces()
        {
            try
            {
                // Five equal-height buttons fill the panel; a 300-pixel panel gives buttons 60
                // pixels high, each 5 pixels narrower than the panel.
                int btnWidth = pnlSearchPlaces.Height / 5;
                Button[] btnCollection = new Button[5];

                for (int i = 0; i < 5; i++)
                {
                    btnCollection[i] = new Button();
                    btnCollection[i].FlatStyle = FlatStyle.Flat;
                    btnCollection[i].Margin = new Padding(0, 0, 0, 0);
                    btnCollection[i].Height = btnWidth;
                    btnCollection[i].Width = pnlSearchPlaces.Width - 5;
                    btnCollection[i].BackColor = SystemColors.Control;
                    btnCollection[i].FlatAppearance.MouseOverBackColor = SystemColors.ControlLightLight;
                    btnCollection[i].FlatAppearance.BorderSize = 0;
                    btnCollection[i].FlatAppearance.BorderColor = SystemColors.Control;
                    btnCollection[i].TextAlign = ContentAlignment.BottomCenter;
                    // Every button shares PlaceButton_Click and is told apart by the
                    // TallalorTreeNode in its Tag.
                    btnCollection[i].Click += new EventHandler(PlaceButton_Click);
                    pnlSearchPlaces.Controls.Add(btnCollection[i]);
                }
                
                //Recent Files
                Shell32.Shell shell = new Shell32.ShellClass();
                // Buttons are filled in a fixed order: Recent Files, My Documents, Desktop, My
                // Computer, network places. The same order is used by the index of btnCollection.
                Shell32.Folder folder = shell.NameSpace(Win32API.ShellFolder.RecentFiles);
                TallalorTreeNode atn = new TallalorTreeNode(FolderManager.GetSpecialFolderTitle(Win32API.ShellFolder.RecentFiles), (int)Win32API.ShellFolder.RecentFiles, folder, false);
                Icon icoSmall = Win32API.GetSpecialFolderIcons((int)Win32API.ShellFolder.RecentFiles, false);

                btnCollection[0].Text = FolderManager.GetSpecialFolderTitle(Win32API.ShellFolder.RecentFiles);
                btnCollection[0].Name = folder.Title;
                btnCollection[0].Tag = atn;
                // The bitmap is made before the icon handle is destroyed, so the button keeps the
                // image after the handle is freed.
                btnCollection[0].Image = icoSmall?.ToBitmap();
                folder = null;
                atn = null;
                // Each native icon handle is freed once its bitmap is made, so repeated calls do
                // not leak handles.
                if (icoSmall != null) Win32API.DestroyIcon(icoSmall.Handle);

                //My Documents
                folder = shell.NameSpace((Win32API.ShellFolder.MyDocuments));
                atn = new TallalorTreeNode(FolderManager.GetSpecialFolderTitle(Win32API.ShellFolder.MyDocuments), (int)Win32API.ShellFolder.MyDocuments, folder, false);
                icoSmall = Win32API.GetSpecialFolderIcons((int)Win32API.ShellFolder.MyDocuments, false);

                btnCollection[1].Text = FolderManager.GetSpecialFolderTitle(Win32API.ShellFolder.MyDocuments);
                btnCollection[1].Name = folder.Title;
                btnCollection[1].Tag = atn;
                btnCollection[1].Image = icoSmall?.ToBitmap();
                folder = null;
                atn = null;
                if (icoSmall != null) Win32API.DestroyIcon(icoSmall.Handle);

                //Desktop
                folder = shell.NameSpace((Win32API.ShellFolder.Desktop));
                atn = new TallalorTreeNode(FolderManager.GetSpecialFolderTitle(Win32API.ShellFolder.Desktop), (int)Win32API.ShellFolder.Desktop, folder, false);
                icoSmall = Win32API.GetSpecialFolderIcons((int)Win32API.ShellFolder.Desktop, false);

                btnCollection[2].Text = FolderManager.GetSpecialFolderTitle(Win32API.ShellFolder.Desktop);
                btnCollection[2].Name = folder.Title;
                btnCollection[2].Tag = atn;
                btnCollection[2].Image = icoSmall?.ToBitmap();
                folder = null;
                atn = null;
                if (icoSmall != null) Win32API.DestroyIcon(icoSmall.Handle);

                //My computer
                folder = shell.NameSpace((Win32API.ShellFolder.MyComputer));
                atn = new TallalorTreeNode(FolderManager.GetSpecialFolderTitle(Win32API.ShellFolder.MyComputer), (int)Win32API.ShellFolder.MyComputer, folder, false);
                icoSmall = Win32API.GetSpecialFolderIcons((int)Win32API.ShellFolder.MyComputer, false);

                btnCollection[3].Text = FolderManager.GetSpecialFolderTitle(Win32API.ShellFolder.MyComputer);
                btnCollection[3].Name = folder.Title;
                btnCollection[3].Tag = atn;
                btnCollection[3].Image = icoSmall?.ToBitmap();
                folder = null;
                atn = null;
                if (icoSmall != null) Win32API.DestroyIcon(icoSmall.Handle);

                //Network Neighbourhood
                folder = shell.NameSpace(Win32API.ShellFolder.MyNetworkPlaces);
                // The network button's Tag holds the NetworkNeighborhood id, which
                // PlaceButton_Click and HighLightButtons match; its folder comes from
                // MyNetworkPlaces and its icon from NetworkComputers.
                atn = new TallalorTreeNode(FolderManager.GetSpecialFolderTitle(Win32API.ShellFolder.NetworkNeighborhood), (int)Win32API.ShellFolder.NetworkNeighborhood, folder, false);
                icoSmall = Win32API.GetSpecialFolderIcons((int)Win32API.ShellFolder.NetworkComputers, false);

                btnCollection[4].Text = FolderManager.GetSpecialFolderTitle(Win32API.ShellFolder.NetworkNeighborhood);
                btnCollection[4].Name = folder.Title;
                btnCollection[4].Tag = atn;
                btnCollection[4].Image = icoSmall?.ToBitmap();
                folder = null;
                atn = null;
                if (icoSmall != null) Win32API.DestroyIcon(icoSmall.Handle);
            }
            catch
            {
            }

        }
        #endregion
        
        /// <summary>
        /// Clears the arraylist which holds the target folders where AddItem/Fires remove event
        /// </summary>
        private void ClearPrevSubdirNodes()
        {
            // cmbTreePath gets the old chain before the list is cleared, so it can remove the
            // nodes that were added for it.
            cmbTreePath.ClearPrevSubdirNodes(m_ArrLstSubDirNodes);
            m_ArrLstSubDirNodes.Clear();
        }

        /// <summary>
        /// Shows up the currently browsed folder in the top combo
        /// </summary>
        /// <param name="folder">The current folder to browse</param>
        private void ShowSelectedFolderInTopCombo(Folder folder)
        {
            // Redraws the tree combo for the folder just listed. The tree view is toggled around
            // the update and select events are off, so selecting the node does not list the folder
            // again.
            try
            {
                TallalorTreeNode atn = null;
                TallalorTreeNode atn_parent = null;
                Icon icoForPath = null;

                cmbTreePath.ToggleTreeView();
                cmbTreePath.FireSelectEvent = false;
                ClearPrevSubdirNodes();
                if (folder != null)
                {
                    // Walks ParentFolder up to the shell root and then reverses, so the loop below
                    // goes from the root down to the current folder.
                    m_ArrLstSubDirNodes.Add(folder);
                    while (folder.ParentFolder != null)
                    {
                        m_ArrLstSubDirNodes.Add(folder.ParentFolder);
                        folder = folder.ParentFolder;
                    }
                    m_ArrLstSubDirNodes.Reverse();
                    foreach (Shell32.Folder f in m_ArrLstSubDirNodes)
                    {
                        try
                        {
                            // Each folder is looked up by a node key equal to its title. The
                            // network place's title is mapped to the key "NetHood".
                            if (f.Title == FolderManager.GetSpecialFolderTitle(Win32API.ShellFolder.NetworkNeighborhood))
                            {
                                atn_parent = (TallalorTreeNode)cmbTreePath.Nodes.Find("NetHood", true)[0];
                            }
                            else
                            {
                                atn_parent = (TallalorTreeNode)cmbTreePath.Nodes.Find(f.Title, true)[0];
                            }
                        }
                        catch // Since title change and path may not change
                        {
                            atn_parent = null;
                            if (f.ParentFolder.Title == FolderManager.GetSpecialFolderTitle(Win32API.ShellFolder.NetworkNeighborhood))
                            {
                                atn_parent = (TallalorTreeNode)cmbTreePath.Nodes.Find("NetHood", true)[0];
                            }
                            else
                            {
                                atn_parent = (TallalorTreeNode)cmbTreePath.Nodes.Find(f.ParentFolder.Title, true)[0];
                            }

                            icoForPath = Win32API.GetFileIcon(((Shell32.Folder2)f).Self.Path, 1);
                            if (icoForPath == null)
                            {
                                icoForPath = Win32API.GetSpecialFolderIcons(-1, true);
                            }
                            if (icoForPath != null)
                            {
                                // Each added node's icon is appended to img, and the node points
                                // at the last index, so node and picture line up.
                                img.Images.Add(icoForPath);
                            }

                            atn = new TallalorTreeNode(f.Title, -1, f, false);
                            atn.ImageIndex = img.Images.Count - 1;
                            atn.SelectedImageIndex = img.Images.Count - 1;
                            atn_parent.Nodes.Add(atn);
                            // TotalNodes is kept in step with every node added from outside
                            // cmbTreePath.
                            cmbTreePath.TotalNodes += 1;
                            atn_parent.Expand();
                            atn_parent = atn;
                        }
                    }
                    if (atn_parent != null)
                    {
                        // The deepest node found or added becomes the selection and the combo
                        // text, so the combo shows the current folder.
                        cmbTreePath.SelectedNode = atn_parent;
                        cmbTreePath.LastSelectedNode = atn_parent;
                        cmbTreePath.Text = atn_parent.Text;
                        // The node's image is turned into an icon for PicBox. The clone's handle
                        // is destroyed after SetIcon, which keeps only a bitmap copy.
                        Icon ico = (Icon)Icon.FromHandle(((Bitmap)cmbTreePath.Imagelist.Images[atn_parent.ImageIndex]).GetHicon()).Clone();
                        if (ico.Handle != IntPtr.Zero)
                        {
                            SetIcon(ico);
                            Win32API.DestroyIcon(ico.Handle);
                        }
                    }
                    cmbTreePath.ToggleTreeView();
                    cmbTreePath.FireSelectEvent = true;

                    atn_parent = null;
                    atn = null;
                    icoForPath = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads the list of drives in the top combo.
        /// </summary>
        private void LoadTopCombo()
        {
            // Rebuilds the tree combo from scratch: Recent Files and Desktop at the top; under
            // Desktop, My Documents, My Computer with one node per volume, and network places.
            try
            {
                PlaceDetails PlaceDet = new PlaceDetails();
                // img is cleared first because each node's image index is taken as
                // img.Images.Count - 1 right after its icon is added. With all icons present,
                // Recent is 0, Desktop 1, My Documents 2, My Computer 3, the drives 4 onward, and
                // network places last.
                img.Images.Clear();
                cmbTreePath.Imagelist = img;
                cmbTreePath.Imagelist.TransparentColor = Color.Transparent;
                cmbTreePath.Nodes.Clear();
                TreeNode atn;
                Icon icoSmall;

                Shell32.Shell shell = new Shell32.ShellClass();

                Folder folder = shell.NameSpace((Win32API.ShellFolder.RecentFiles));
                atn = new TallalorTreeNode(FolderManager.GetSpecialFolderTitle(Win32API.ShellFolder.RecentFiles), (int)Win32API.ShellFolder.RecentFiles, folder, true);
                icoSmall = Win32API.GetSpecialFolderIcons((int)Win32API.ShellFolder.RecentFiles, true);
                // If the shell returns no icon, nothing is added, and the node points at the
                // previous image; for the first node that is index -1.
                if (icoSmall != null)
                {
                    img.Images.Add(icoSmall.ToBitmap());
                }
                atn.ImageIndex = img.Images.Count - 1;
                atn.SelectedImageIndex = img.Images.Count - 1;
                AddComboTreeNode(atn);
                folder = null;
                if (icoSmall != null) Win32API.DestroyIcon(icoSmall.Handle);

                folder = shell.NameSpace((Win32API.ShellFolder.Desktop));
                TallalorTreeNode atn1 = new TallalorTreeNode(FolderManager.GetSpecialFolderTitle(Win32API.ShellFolder.Desktop), (int)Win32API.ShellFolder.Desktop, folder, true);
                icoSmall = Win32API.GetSpecialFolderIcons((int)Win32API.ShellFolder.Desktop, true);
                if (icoSmall != null)
                {
                    img.Images.Add(icoSmall.ToBitmap());
                }
                atn1.ImageIndex = img.Images.Count - 1;
                atn1.SelectedImageIndex = img.Images.Count - 1;
                AddComboTreeNode(atn1);
                if (icoSmall != null) Win32API.DestroyIcon(icoSmall.Handle);

                folder = shell.NameSpace((Win32API.ShellFolder.MyDocuments));
                atn = new TallalorTreeNode(FolderManager.GetSpecialFolderTitle(Win32API.ShellFolder.MyDocuments), (int)Win32API.ShellFolder.MyDocuments, folder, true);
                icoSmall = Win32API.GetSpecialFolderIcons((int)Win32API.ShellFolder.MyDocuments, true);
                if (icoSmall != null)
                {
                    img.Images.Add(icoSmall.ToBitmap());
                }
                atn.ImageIndex = img.Images.Count - 1;
                atn.SelectedImageIndex = img.Images.Count - 1;
                atn1.Nodes.Add(atn);
                if (icoSmall != null) Win32API.DestroyIcon(icoSmall.Handle);


                folder = shell.NameSpace((Win32API.ShellFolder.MyComputer));
                atn = new TallalorTreeNode(FolderManager.GetSpecialFolderTitle(Win32API.ShellFolder.MyComputer), (int)Win32API.ShellFolder.MyComputer, folder, true);
                icoSmall = Win32API.GetSpecialFolderIcons((int)Win32API.ShellFolder.MyComputer, true);
                if (icoSmall != null)
                {
                    img.Images.Add(icoSmall.ToBitmap());
                }
                atn.ImageIndex = img.Images.Count - 1;
                atn.SelectedImageIndex = img.Images.Count - 1;
                atn1.Nodes.Add(atn);
                folder = null;
                if (icoSmall != null) Win32API.DestroyIcon(icoSmall.Handle);

                // Drives are added under the My Computer node before the network node, so their
                // images come before the network image in img.
                AddAllDrives(ref atn);

                cmbTreePath.Expand();

                folder = shell.NameSpace((Win32API.ShellFolder.MyNetworkPlaces));
                atn = new TallalorTreeNode(FolderManager.GetSpecialFolderTitle(Win32API.ShellFolder.NetworkNeighborhood), (int)Win32API.ShellFolder.NetworkNeighborhood, folder, true);
                icoSmall = Win32API.GetSpecialFolderIcons((int)Win32API.ShellFolder.NetworkComputers, true);
                if (icoSmall != null)
                {
                    img.Images.Add(icoSmall.ToBitmap());
                }
                atn.ImageIndex = img.Images.Count - 1;
                atn.SelectedImageIndex = img.Images.Count - 1;
                atn1.Nodes.Add(atn);
                folder = null;
                if (icoSmall != null) Win32API.DestroyIcon(icoSmall.Handle);


                atn = null;

                if (icoSmall != null) Win32API.DestroyIcon(icoSmall.Handle);
            }
            catch
            {
            }


        }

        /// <summary>
        /// This method calls Win32 api and gets the list of drives which are to be shown in the taskbar
        /// </summary>
        /// <param name="AddNode">The node to which the drives are to be added</param>        
        private void AddAllDrives(ref TreeNode AddNode)
        {
            try
            {
                // Each volume entry's text is split on '$' and its second part is used as the
                // path; an entry of the form X$Y gives Y.
                ArrayList arrLstVolInfo = Win32.GetVolumeInfo();
                TallalorTreeNode atnChildFolder;
                Icon icoSmall;
                Shell32.Shell shell = new Shell32.ShellClass();
                Folder folder;
                for (int i = 0; i < arrLstVolInfo.Count; i++)
                {
                    //Addnode is the newly added RecentFiles,MyComputer and MyDocuments
                    string volumePath = (arrLstVolInfo[i].ToString().Split('$'))[1];
                    folder = shell.NameSpace(volumePath);
                    // Drive nodes use PlaceID -1, so choosing one lists it as an ordinary folder
                    // in cmbTreePath_PathSelected.
                    atnChildFolder = new TallalorTreeNode(folder.Title, -1, folder, true);

                    icoSmall = Win32API.GetFileIcon(volumePath, 1);
                    if (icoSmall != null)
                    {
                        img.Images.Add(icoSmall.ToBitmap());
                    }
                    atnChildFolder.ImageIndex = img.Images.Count - 1;
                    atnChildFolder.SelectedImageIndex = img.Images.Count - 1;
                    AddNode.Nodes.Add(atnChildFolder);
                    // Keeps cmbTreePath's node count in step with nodes added here.
                    cmbTreePath.TotalNodes += 1;
                    if (icoSmall != null) Win32API.DestroyIcon(icoSmall.Handle);
                }
                AddNode.Expand();
                arrLstVolInfo = null;
                atnChildFolder = null;
                icoSmall = null;
            }
            catch
            {
                // Rethrown so that LoadTopCombo's catch ends the whole tree build.
                throw;
            }
        }

        /// <summary>
        /// This method Adds a node to node collection of TreeView
        /// </summary>
        /// <param name="AddNode">The node to Add</param>
        /// <returns>Returns void</returns>
        private void AddComboTreeNode(System.Windows.Forms.TreeNode AddNode)
        {
            // Adds a top-level node through cmbTreePath instead of its Nodes collection directly.
            cmbTreePath.AddComboTreeNode(AddNode);
        }

        /// <summary>
        /// Sets appropriate icon for the selected drive based on the path passed
        /// </summary>
        /// <returns>Nothing is returned. This method just decorates the dialog based on the selected drive</returns>
        private void SetIcon(string path)
        {
            // The shell icon is drawn into PicBox only when one is found; otherwise the old
            // picture stays.
            Icon myComp = Win32API.GetFileIcon(path, 1);
            if (myComp != null)
            {
                PicBox.Image = myComp.ToBitmap();
            }
        }
        private void SetIcon(Icon ico)
        {
            // Only the bitmap copy is kept, so the caller may destroy the icon's handle
            // afterwards.
            PicBox.Image = ico.ToBitmap();
        }

        #region Initialize
        /// <summary>
        /// Initializes the control in the specified Dialog mode.
        /// </summary>
        /// <param name="dlgMode"></param>
        /// <param name="owner"></param>
        public void Initialize(DialogMode dlgMode, Form owner)
        {
            // Must follow setting AppPlugIn, ShowSampleInformation and AllowMultiSelect, and must
            // come before the control is first shown. The plug-in is validated first, and any
            // exception is rethrown to the caller.
            try
            {
                // Check for plugin
                Utils.ValidatePlugin(AppPlugIn);

                this.m_DialogMode = dlgMode;
                this.m_DlgOwner = owner;
                // Set the Application Object in the Listview which is used to filter the files in the list.
                tallalorFileDirListViewUC1.setPluginObject(this.AppPlugIn);

                // Initialize the options control panel with the Controls
                Control cntrl = this.m_AppPlugIn as Control;
                // The options panel is used only when the plug-in is both a Control and an
                // IOptionsControl. Its Initialize, Load and LoadFileOptions(null) are called in
                // that order after it is added to panelOption.
                m_OptionControl = this.m_AppPlugIn as IOptionsControl;
                if(cntrl != null && m_OptionControl != null)
                {
                    m_OptionControl.Initialize();
                    panelOption.Controls.Add(cntrl);
                    m_OptionControl.Load();
                    // Put with null since no file selection is done at this time.
                    m_OptionControl.LoadFileOptions(null);
                }

                // Check for initial directory. If not a valid directory use the My Documents folder as the intial directory.
                SetValidInitialDirectory();

                string tempExt = Utils.GetValidatedFileExtension(m_AppPlugIn.DefaultExtension);
                this.Visible = true;
                this.tallalorFileDirListViewUC1.Focus();
                // The button text is reset from the resources on every call, so a control first
                // used for Save and then for Open does not keep the Save text.
                this.btnOpen.Text = Utils.GetResourceString(
                    "btnOpen.Text",
                    "Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog.TallalorFileDlgUC",
                    this.GetType().Assembly);
                // The sample group starts hidden; only InitializeOpenfileDialog shows it again,
                // and only when sample info is on.
                this.grpboxSampleInfo.Visible = false;
                switch (dlgMode)
                {
                    case DialogMode.Open:
                        InitializeOpenfileDialog(m_DialogMode);
                        break;
                    case DialogMode.Save:
                        btnOpen.Text = Resources.IDS_STR_SAVE;
                        lbLookIn.Text = Resources.IDS_STR_SAVE_IN;
                        InitializeSavefileDialog(m_DialogMode);
                        break;
                }
                this.Show();
            }
            catch
            {
                throw;
            }
        }
        #endregion
        #region Public_Variables
        /// <summary>
        /// Gets or sets the dialog mode as open or save.
        /// </summary>
        public DialogMode OpenOrSave
        {
            // Changing this after Initialize affects the checks in GetSelectedFilePaths and
            // CloseDialog, but not the layout or the button text.
            get
            {
                return this.m_DialogMode;
            }
            set
            {
                this.m_DialogMode = value;
            }
        }

        /// <summary>
        /// Sets the value indiciting whether to show the 
        /// sample information groupbox or not.
        /// </summary>
        public bool ShowSampleInformation
        {
            // Write-only. It must be set before Initialize, which reads it to size the owner form.
            set
            {
                m_ShowsampleInfo = value;
            }
        }

        /// <summary>
        /// Gets or sets the plug in object.
        /// </summary>
        public IFileFilter AppPlugIn
        {
            get
            {
                return this.m_AppPlugIn;
            }
            // Setting the plug-in also titles the options group when the plug-in implements
            // IDisplayOptions. A plug-in without that interface leaves the old title.
            set
            {
                this.m_AppPlugIn = value;

                IDisplayOptions displayOpt = m_AppPlugIn as IDisplayOptions;
                if (displayOpt != null)
                {
                    grpboxPlugin.Text = displayOpt.Title;
                }
            }
        }

        /// <summary>
        /// Gets or sets the value indicating whether multiselection is allowed.
        /// </summary>
        public bool AllowMultiSelect
        {
            // Stored on the list view. It also controls quoted-name building in FileClicked and
            // the one-name limit in ParseTextAndGetFilePaths.
            get
            {
                return this.tallalorFileDirListViewUC1.MultiSelect;
            }
            set
            {
                this.tallalorFileDirListViewUC1.MultiSelect = value;
            }
        }

        /// <summary>
        /// Gets or sets the InitialDirectory.
        /// </summary>
        public string InitialDirectory
        {
            // May be replaced during Load by the plug-in's folder or the Personal-folder fallback.
            get
            {
                return this.m_InitialDirectory;
            }
            set
            {
                this.m_InitialDirectory = value;
            }
        }

        /// <summary>
        /// Gets or sets the dialog title.
        /// </summary>
        public string DialogTitle
        {
            get
            {
                return m_DialogTitle;
            }
            set
            {
                m_DialogTitle = value;
            }
        }

        /// <summary>
        /// Gets or sets the help file path.
        /// </summary>
        public string HelpFile
        {
            get
            {
                return m_HelpFile;
            }
            set
            {
                m_HelpFile = value;
            }
        }

        /// <summary>
        /// Gets or sets the help id.
        /// </summary>
        public string HelpId
        {
            get
            {
                return m_HelpTopic;
            }
            set
            {
                m_HelpTopic = value;
            }
        }

        /// <summary>
        /// Gets the selected file paths. This returns an empty array when there are no files provided by user.
        /// </summary>
        public string[] SelectedFilePaths
        {
            // Returns a copy, so callers cannot change the stored list; it is filled only when
            // CloseDialog gets past its path checks.
            get
            {
                if(m_selectedFilesList == null)
                {
                    return new string[0];
                }
                return m_selectedFilesList.ToArray();
            }
        }
        #endregion
        #region Public_Methods
        /// <summary>
        /// Navigates to the previous visited folder
        /// </summary>
        public void NavigateBackward()
        {
            // Public entry to the same list view call the back button uses; errors are swallowed.
            try
            {
                tallalorFileDirListViewUC1.NavigateBackward();
            }
            catch
            {
            }
            finally
            {
            }
        }

        /// <summary>
        /// Navigates Upward in the tree.
        /// </summary>
        public void NavigateUpward()
        {
            // Public entry to the same list view call the up button uses; errors are swallowed.
            try
            {
                tallalorFileDirListViewUC1.NavigateUpward();
            }
            catch
            {
            }
            finally
            {
            }
        }
        public void ShowHelp()
        {
            try
            {
                // Help opens with a new, unparented Control as its parent and HelpId as the topic
                // id; any failure, such as an empty HelpFile, is swallowed.
                var hwnd = new Control();
                Help.ShowHelp(hwnd, HelpFile, HelpNavigator.TopicId, HelpId);
            }
            catch
            {
            }
        }
        #endregion
        #region Private_Methods
        /// <summary>
        /// Sets the initial dirctory path. Sets the Default Location if the initial directory passed is incorrect.
        /// </summary>
        private void SetValidInitialDirectory()
        {
            // A path that fails Utils.IsValidDirectoryPath is replaced with the Personal folder,
            // so the first listing always has a folder to show.
            if (!Utils.IsValidDirectoryPath(this.m_InitialDirectory))
            {
                m_InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
        }

        /// <summary>
        /// Initializes the controls when the dialog mode is Save.
        /// </summary>
        /// <param name="mode"></param>
        private void InitializeSavefileDialog(DialogMode mode)
        {
            // The options group is sized from the plug-in control: a 100-pixel control gives a
            // 120-pixel group and a 450 + 120 + 10 = 580-pixel owner form. Without an options
            // control the form is 450.
            Control cntrl = this.m_AppPlugIn as Control;

            // Initialize the options control panel with the Controls
            IOptionsControl objOptions = this.AppPlugIn as IOptionsControl;

            if (AppPlugIn != null && objOptions != null)
            {
                grpboxPlugin.Height = cntrl.Height + 20;
                DialogOwner.Height = 450 + grpboxPlugin.Height + 10; 
            }
            else
            {
                DialogOwner.Height = 450;
            }

            if (AppPlugIn != null && objOptions != null)
            {
                grpboxPlugin.Visible = true;
                grpboxPlugin.BringToFront();
                panelOption.Visible = true;
            }
            else
            {
                grpboxPlugin.Visible = false;
                panelOption.Visible = false;
            }

            // The list view is told the mode, and the file-type combo gets the plug-in's filter
            // string as its only entry.
            tallalorFileDirListViewUC1.SetDialogMode(mode);
            this.cmbFileType.Items.Clear();
            this.cmbFileType.Items.Add(AppPlugIn.FilterString);
            this.tallalorFileDirListViewUC1.ItemFilter = AppPlugIn.FilterString;
        }

        /// <summary>
        /// Initializes the controls when the dialog mode is Open.
        /// </summary>
        /// <param name="mode"></param>
        private void InitializeOpenfileDialog(DialogMode mode)
        {
            // Sizes the owner form for Open mode. With sample info on and a 100-pixel options
            // control: group 120, form 610 + 120 = 730. Options without sample info: group 100,
            // form 560. Neither: 450. Sample info without options: 450 plus the sample group
            // height plus 10.
            try
            {
                IOptionsControl objOptions = null;

                Control cntrl = this.m_AppPlugIn as Control;
                objOptions = AppPlugIn as IOptionsControl;
                // Position the controls with respect to check boxs
                if (m_ShowsampleInfo && AppPlugIn != null && objOptions != null)
                {
                    grpboxPlugin.Height = cntrl.Height + 20;
                    DialogOwner.Height = 610 + grpboxPlugin.Height;
                }
                else if (!m_ShowsampleInfo && AppPlugIn != null && objOptions != null)
                {
                    grpboxPlugin.Height = cntrl.Height;
                    DialogOwner.Height = 450 + grpboxPlugin.Height + 10; 
                }
                else if (!m_ShowsampleInfo && AppPlugIn != null && objOptions == null)
                {
                    DialogOwner.Height = 450;
                }
                else
                {
                    DialogOwner.Height = 450 + grpboxSampleInfo.Height + 10; 
                }
                this.btnOpen.Text = Utils.GetResourceString(
                    "btnOpen.Text",
                    "Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog.TallalorFileDlgUC",
                    this.GetType().Assembly);

                // The sample group is shown here and filled later on each click.
                if (m_ShowsampleInfo)
                {
                    grpboxSampleInfo.Visible = true;
                }
                else
                {
                    grpboxSampleInfo.Visible = false;
                }

                if (AppPlugIn != null && objOptions != null)
                {
                    grpboxPlugin.Visible = true;
                    grpboxPlugin.BringToFront();
                    panelOption.Visible = true;
                }
                else
                {
                    grpboxPlugin.Visible = false;
                    panelOption.Visible = false;
                }

                // The plug-in's filter string is the only file-type entry, which Load then selects
                // as index 0.
                cmbFileType.Items.Clear();
                cmbFileType.Items.Add(AppPlugIn.FilterString);
                tallalorFileDirListViewUC1.ItemFilter = AppPlugIn.FilterString;
                tallalorFileDirListViewUC1.SetDialogMode(mode);
            }
            catch
            {
                // Rethrown so Initialize, and the caller after it, see the failure.
                throw;
            }
        }
        #endregion
    
        /// <summary>
        /// Handles the KeyPress when ESC is pressed to close the form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TallalorFileDlgUC_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Escape cancels the dialog in the same way as btnCancel_Click.
            if (e.KeyChar == ((char)Keys.Escape))
            {
                DialogOwner.DialogResult = DialogResult.Cancel;
                DialogOwner.Close();
            }
        }

        /// <summary>
        /// Shows the selected folder in File Name text box when Enter key is pressed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbFileName_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Enter tries the typed text as a Shell location and lists it if one resolves;
                // otherwise nothing happens here.
                if (e.KeyCode == Keys.Return)
                {
                    Shell32.Shell shell = new ShellClass();
                    string path = this.cmbFileName.Text.Trim();
                    Folder folder = shell.NameSpace(path);
                    if (folder != null)
                    {
                        tallalorFileDirListViewUC1.SetListViewItems(folder);
                    }
                }
                else
                {
                    // Other keys set the typed flag from the combo's text, which at KeyDown is the
                    // text before this key takes effect.
                    if (!string.IsNullOrEmpty(this.cmbFileName.Text.Trim()))
                    {
                        m_bPathEdited = true;
                    }
                    else
                    {
                        m_bPathEdited = false;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The handler the designer wires to the help button; it does the same as ShowHelp.
        /// </summary>
        private void btnHelp_Click_1(object sender, EventArgs e)
        {
            try
            {
                var hwnd = new Control();
                Help.ShowHelp(hwnd, HelpFile, HelpNavigator.TopicId, HelpId);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Create a new folder at the current location.
        /// </summary>
        private void CreateNewFolder()
        {
            // Cancelling the input box does nothing. On OK the folder is created in the list
            // view's current folder.
            try
            {
                string newFolder = string.Empty;
                DialogResult dlgResult = TallalorInputBox.InputBox(Resources.IDS_STR_NEW_FOLDER_NAME, Resources.IDS_STR_NEW_FOLDER,
                                     m_ApplicationName, out newFolder);

                if (dlgResult == DialogResult.OK)
                {
                    Folder tempFolder = (Folder)tallalorFileDirListViewUC1.CurrentFolderItem.GetFolder;
                    try
                    {
                        tempFolder.NewFolder(newFolder, new object());
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(Resources.IDS_ERR_ACCESS_DENIED_1 +
                                        newFolder + Resources.IDS_ERR_ACCESS_DENIED_2,
                                         m_ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    // The new folder is looked up by name and added to the list directly instead
                    // of re-listing the whole folder.
                    FolderItem objNewFolder = tempFolder.ParseName(newFolder);
                    tallalorFileDirListViewUC1.AddItem(objNewFolder);
                }
            }
            catch
            {
            }
            finally
            { }
        }

        /// <summary>
        /// Creates a new folder at the current location.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNewFolder_Click(object sender, EventArgs e)
        {
            // Errors are already swallowed inside CreateNewFolder; this catch covers anything left
            // over.
            try
            {
                CreateNewFolder();
            }
            catch
            {
            }
        }

        /// <summary>
        /// The handler the designer wires to btnBack.
        /// </summary>
        private void btnBack_Click_1(object sender, EventArgs e)
        {
            try
            {
                tallalorFileDirListViewUC1.NavigateBackward();
            }
            catch
            {
            }
            finally
            {
            }
        }

        /// <summary>
        /// The handler the designer wires to btnParent.
        /// </summary>
        private void btnParent_Click_1(object sender, EventArgs e)
        {
            try
            {
                tallalorFileDirListViewUC1.NavigateUpward();
            }
            catch
            {
            }
            finally
            {
            }
        }


        /// <summary>
        /// Processes the command key.
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Enter anywhere inside the control acts like the Open button and is marked handled.
            // Every other key returns false without calling the base method.
            if (keyData == Keys.Return)
            {
                btnOpen_Click(null, null);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Enables or disables the New folder button.
        /// </summary>
        /// <param name="bEnable"></param>
        void tallalorFileDirListViewUC1_NewFolderButtonEnabled(bool bEnable)
        {
            // The list view decides when a folder can be created in the current location.
            btnNewFolder.Enabled = bEnable;
        }

        /// <summary>
        /// Sets m_bPathEdited to indicate if user changed the path 
        /// edited in file name textbox by just typing in instead of making selection from the same.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbFileName_TextUpdate(object sender, EventArgs e)
        {
            // Fires for user edits to the combo text, switching GetSelectedFilePaths to the typed
            // text; only cmbFileName_KeyDown with an empty box sets it back to false.
            m_bPathEdited = true;
        }

        private void TallalorFileDlgUC_KeyPress_1(object sender, KeyPressEventArgs e)
        {
            // Compares the hash codes of the typed character and of Keys.Return, and on a match
            // moves focus to the Open button.
            if (e.KeyChar.GetHashCode() == Keys.Return.GetHashCode())
            {
                btnOpen.Focus();
            }
        }

        /// <summary>
        /// Filters the items in the Listview.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbFileType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The plug-in's filter string is applied again whichever entry was chosen, since it is
            // the only entry.
            if (AppPlugIn != null)
            {
                tallalorFileDirListViewUC1.ItemFilter = AppPlugIn.FilterString;
            }
            // During Load the list view is not yet initialized, so the filter is set without
            // listing; after that the current folder is listed again with the filter.
            if (tallalorFileDirListViewUC1.Initialized == true)
            {
                FolderItem current = tallalorFileDirListViewUC1.CurrentFolderItem;
                tallalorFileDirListViewUC1.SetListViewItems(current.GetFolder as Folder);
            }
        }

        /// <summary>
        /// Event Handler for Views check box change.  
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkboxViews_CheckedChanged(object sender, EventArgs e)
        {
            // Checked means Details view. The first switch auto-sizes the columns to their content
            // and then column 1 to its header.
            if (chkboxViews.Checked)
            {
                tallalorFileDirListViewUC1.View = View.Details;
                if (m_IsViewChangingFirstTime)
                {
                    tallalorFileDirListViewUC1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                    tallalorFileDirListViewUC1.AutoResizeColumn(1, ColumnHeaderAutoResizeStyle.HeaderSize);
                    m_IsViewChangingFirstTime = false;
                }
            }
            else
            {
                // If the view has never been switched to Details, column 0 is set to 150 pixels
                // before going back to List view.
                if (m_IsViewChangingFirstTime)
                {
                    tallalorFileDirListViewUC1.Columns[0].Width = 150;
                }
                tallalorFileDirListViewUC1.View = View.List;
            }
        }

    }
}

using System;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.IO;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
using System.Text;
using System.Resources;
using System.Reflection;
using Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog.Properties;
using Agilent.MassSpectrometry.CommonControls.AgtFolderSelectionDialog;

#pragma warning disable 1591

namespace Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog
{
    #region Interfaces

    /// <summary>
    /// Filter that supplies the files shown by the file selection dialog
    /// </summary>
    [Guid("FF2F20E9-45F0-4e28-BEA9-05C92A83D6C9"),
     ComVisible(true)]
    public interface IFileFilter
    {
        string DefaultExtension { get; }
        string FilterString { get; }
        string[] GetFilteredFiles(string baseDirPath);
    }

    /// <summary>
    /// This interface provides the default behaviour for the Folder selection control. <see cref=" IFileFilter"/>
    /// </summary>
    [Guid("AA8BEE12-A594-4f88-890B-AC0A1EDE141E"),
     ComVisible(true)]
    public interface IDefaultBehaviour : IFileFilter
    {
        /// <summary>
        /// Returns a set of files which are delivered to the control to filter and display
        /// </summary>
        /// <returns>set of files</returns>
        string[] GetFilesForSelection(out string initialDirectory);
    }

    /// <summary>
    /// Intrface that provides custom file options to the folder selection control
    /// </summary>
    [Guid("1FD0C92C-E3DD-498a-8D78-55E5DF30A1DB"),
     ComVisible(true)]
    public interface IFileSaveOptions : IFileFilter
    {
        bool ShowOverwritePrompt { get; }
    }

    /// <summary>
    /// Presentation layer display option interface.
    /// </summary>
    [Guid("1285DF78-0683-4812-A54E-5178B39D6F61"),
     ComVisible(true)]
    public interface IOptionsControl
    {
        void Initialize();
        string OptionsFilePath { get; }
        void Load();
        void Save();
        bool Validate();
        void LoadFileOptions(string[] selectedFilePath);
    }

    /// <summary>
    /// Displays user controlable display options 
    /// </summary>
    [Guid("EEAE09E7-389B-44b2-9A63-10A467F2DD8E"),
     ComVisible(true)]
    public interface IDisplayOptions : IOptionsControl
    {
        string Title { get; }
    }

    /// <summary>
    /// CoClass names TallalorDialog as the class behind this interface. Registered COM clients bind
    /// to these GUIDs and the ProgId, so changing them breaks those clients.
    /// </summary>
    [Guid("493BD699-838C-4811-A254-434B1956FC68"),
     CoClass(typeof(TallalorDialog)),
     ComVisible(true)]
    public interface IBrilaVia
    {
        DialogMode OpenOrSave
        {
            get;
            set;
        }

        bool AllowMultiSelect
        {
            get;
            set;
        }

        /// <summary>
        /// Write-only; callers cannot read the value back.
        /// </summary>
        bool ShowSampleInformation
        {
            set;
        }

        string InitialDirectory
        {
            get;
            set;
        }

        string DialogTitle
        {
            get;
            set;
        }

        void Initialize(DialogMode dlgMode);

        bool ShowDialog();

        IFileFilter AppPlugIn
        {
            get;
            set;
        }

        string HelpFile
        {
            get;
            set;
        }

        string HelpId
        {
            get;
            set;
        }

        string[] SelectedFilePaths
        {
            get;
        }
    }

    /// <summary>
    /// To determine whether file dialog should be used for "Open" or "Save" mode
    /// </summary>
    [Guid("3C8456A4-1D63-4ab3-B845-29A0539974C3"),
     ComVisible(true)]
    public enum DialogMode
    {
        /// <summary>
        /// There is no zero member, so default(DialogMode) is not a valid mode and
        /// TallalorDialog.Initialize rejects it.
        /// </summary>
        Open = 1,
        Save = 2,
    }

    #endregion

    #region Utility functions

    /// <summary>
    /// Values coincide with ShellFolder IDs (CP_MYCOMPUTER and ShellFolder.MyComputer are both
    /// 0x11), so either can be cast through int to the other.
    /// </summary>
    internal enum CustomPlaces
    {
        CP_DESKTOP = 0x0000,
        CP_MYDOCUMENTS = 0x0005,
        CP_RECENT = 0x0008,
        CP_MYCOMPUTER = 0x0011,
        CP_NETWORKPLACES = 0x0012,
    }

    /// <summary>
    /// General utility functions for file selection dialog
    /// </summary>
    internal static class Utils
    {
        /// <summary>
        /// True for an existing directory or file. A null, empty or malformed path gives false
        /// because both Exists calls return false for it.
        /// </summary>
        public static bool CheckPathExists(string path)
        {
            bool result;

            if (Directory.Exists(path))
            {
                result = true;
                return result;
            }

            result = File.Exists(path);
            return result;
        }

        public static bool IsValidPathString(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            // The whole path is checked first because Path.GetFileName throws on invalid path
            // characters in .NET Framework.
            char[] invalidPathChars = System.IO.Path.GetInvalidPathChars();
            bool containsInvalid = false;
            foreach (char c in path)
            {
                containsInvalid = (Array.IndexOf(invalidPathChars, c) > -1);
                if (containsInvalid)
                {
                    return false;
                }
            }

            // The file-name set is stricter and includes separators and ':', so it is applied only
            // to the last segment, never to the whole path.
            invalidPathChars = System.IO.Path.GetInvalidFileNameChars();
            string fileName = System.IO.Path.GetFileName(path);
            if (string.IsNullOrEmpty(fileName))
            {
                // return success if there is no file in the path, assume this is just a directory
                // directory existence validation is handled elsewhere
                return true;
            }

            // ensure no invalid chars in the file name
            foreach (char c in fileName)
            {
                containsInvalid = (Array.IndexOf(invalidPathChars, c) > -1);
                if (containsInvalid)
                {
                    return false;
                }
            }
            return true;
        }

        public static bool IsValidDirectoryPath(string directoryPath)
        {
            if (string.IsNullOrEmpty(directoryPath))
            {
                return false;
            }
            char[] invalidPathChars = System.IO.Path.GetInvalidPathChars();
            bool containsInvalid = false;
            foreach (char c in directoryPath)
            {
                containsInvalid = (Array.BinarySearch(invalidPathChars, c) > -1);
                if (containsInvalid)
                {
                    break;
                }
            }
            if (containsInvalid)
            {
                return false;
            }

            // A well-formed path still gives false unless the directory exists at the time of the
            // call.
            return System.IO.Directory.Exists(directoryPath);
        }

        public static void ValidatePlugin(IFileFilter pluginInstance)
        {
            // validate
            if (pluginInstance == null)
            {
                // Throws instead of returning a result; null is the only value rejected.
                throw new FileSelectionDialogException(Resources.AppPluginObjectNotSet);
            }
        }

        public static string GetValidatedFileExtension(string fileExtension)
        {
            // validate
            if (string.IsNullOrEmpty(fileExtension))
            {
                // Null or empty input throws rather than falling back to a default extension.
                throw new FileSelectionDialogException(Resources.FileExtensionNullOrEmpty);
            }

            // sanitize the fileExtension string if needed and re-validate
            string validExtension = fileExtension;
            // Only one leading dot is stripped, compared ordinally: ".d" becomes "d", "..d"
            // becomes ".d", and "." alone is rejected below.
            if (validExtension.StartsWith(".", StringComparison.Ordinal))
            {
                validExtension = validExtension.Remove(0, 1);
            }
            if (string.IsNullOrEmpty(validExtension))
            {
                string error = string.Format(Resources.FileExtenstionInvalid, fileExtension);
                throw new FileSelectionDialogException(error);
            }

            return validExtension;
        }

        public static void ReleaseComObject(object comObject)
        {
            if (comObject == null)
            {
                return;
            }

            // Objects that are not runtime callable wrappers are ignored; for a COM object this
            // releases one reference.
            if (Marshal.IsComObject(comObject))
            {
                Marshal.ReleaseComObject(comObject);
            }
        }

        /// <summary>
        /// Gets the class resource string from the given assembly.
        /// </summary>
        /// <param name="key">Key you're trying to retrieve.</param>
        /// <param name="className">Base name of the resource, for example "MyNamespace.Resources".</param>
        /// <param name="assembly">Assambly where the resource is located.</param>
        /// <returns>String with key value or null if not found.</returns>
        public static string GetResourceString(string key, string className, Assembly assembly)
        {
            ResourceManager resourceManager = null;
            try
            {
                // A new ResourceManager is built on every call. GetString returns null for a
                // missing key, while a base name with no resources throws.
                resourceManager = new ResourceManager(className, assembly);
                return resourceManager.GetString(key);
            }
            finally
            {
                resourceManager = null;
            }
        }
    }

    internal enum ShellItemType
    {
        FileSystemFolder = 0,
        File = 1,
        SpecialFolder = 2,
    }

    /// <summary>
    /// Specialized IconSize enumerator
    /// </summary>
    internal enum IconSize
    {
        Small = 0,
        Large = 1,
    }

    /// <summary>
    /// Win32 shell functions and constants used by the file selection dialog.
    /// </summary>
    internal class Win32API
    {
        #region Constants

        public const int FILE_ATTRIBUTE_NORMAL = 0X80;
        public const int FILE_ATTRIBUTE_READONLY = 0X1;
        public const int FILE_ATTRIBUTE_HIDDEN = 0X2;
        public const int FILE_ATTRIBUTE_SYSTEM = 0X4;
        public const int FILE_ATTRIBUTE_DIRECTORY = 0X10;

        public const int ILD_TRANSPARENT = 0x1;
        public const int SHGFI_ICON = 0X100;
        public const int SHGFI_DISPLAYNAME = 0X200;
        public const int SHGFI_TYPENAME = 0X400;
        public const int SHGFI_ATTRIBUTES = 0X800;
        public const int SHGFI_SMALLICON = 0X1;
        /// <summary>
        /// SHGFI_LARGEICON is 0, so OR-ing it in changes nothing; leaving out SHGFI_SMALLICON is
        /// what gives the large icon.
        /// </summary>
        public const int SHGFI_LARGEICON = 0X0;
        public const int SHGFI_USEFILEATTRIBUTES = 0X10;
        public const int SHGFI_SYSICONINDEX = 0X4000;
        public const int SHGFI_SHELLICONSIZE = 0X4;
        public const int SHGFI_EXETYPE = 0X2000;
        public const int SHGFI_LINKOVERLAY = 0X8000;
        public const int SHGFI_ATTR_SPECIFIED = 0X20000;
        public const int SHGFI_OPENICON = 0X2;

        #endregion

        #region Public enumerators

        /// <summary>
        /// Values are CSIDL numbers, the nFolder codes taken by SHGetSpecialFolderLocation and
        /// SHGetSpecialFolderPath.
        /// </summary>
        internal enum ShellFolder
        {
            Desktop = 0x0,
            DesktopDirectory = 0x10,
            MyComputer = 0x11,
            MyDocuments = 0x05,
            MyPictures = 0x27,
            History = 0x22,
            Favorites = 0x06,
            Fonts = 0x14,
            ControlPanel = 0x03,
            TemporaryInternetFiles = 0x20,
            MyNetworkPlaces = 0x13,
            NetworkNeighborhood = 0x12,
            ProgramFiles = 0x26,
            RecentFiles = 0x08,
            StartMenu = 0x0b,
            Windows = 0x24,
            Printers = 0x04,
            RecycleBin = 0x0a,
            Cookies = 0x21,
            ApplicationData = 0x1a,
            SendTo = 0x09,
            NetworkComputers = 0x3d,
            StartUp = 0x07,
        }

        #endregion

        #region Structures

        /// <summary>
        /// Field order, sizes and CharSet must match the native SHFILEINFO, because Marshal.SizeOf
        /// of this struct is passed as cbFileInfo. Both strings are fixed buffers of 260 and 80
        /// characters.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        internal struct SHFILEINFO
        {
            private const int MAX_PATH = 260;
            public IntPtr hIcon;
            public int iIcon;
            public int dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        #endregion

        #region Platform invokes functions

        [DllImport("shell32.dll", EntryPoint = "SHGetFileInfo", CharSet = CharSet.Auto)]
        internal static extern IntPtr SHGetFileInfo(
            string pszPath,             //type of PIDL
            int dwFileAttributes,
            out SHFILEINFO psfi,
            int cbFileInfo,
            int uFlags
            );

        /// <summary>
        /// Same entry point, taking an unmanaged pointer instead of a string path.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "SHGetFileInfo", CharSet = CharSet.Auto)]
        internal static extern IntPtr SHGetFileInfo(
            IntPtr pszPath,             //type of pointer
            int dwFileAttributes,
            out SHFILEINFO psfi,
            int cbFileInfo,
            int uFlags
            );


        /// <summary>
        /// Retrieves full pidl for a special folder
        /// </summary>
        /// <param name="hwndOwner">Owner for display messages</param>
        /// <param name="nFolder">Special folder type</param>
        /// <param name="ppidl">PIDL pointer</param>
        /// <returns>Success/failure state</returns>
        [DllImport("Shell32.DLL")]
        internal static extern int SHGetSpecialFolderLocation(
            IntPtr hwndOwner,
            int nFolder,
            out IntPtr ppidl);

        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error report the cause when this returns false.
        /// </summary>
        [DllImport("Shell32.DLL", SetLastError = true)]
        internal static extern bool SHGetSpecialFolderPath(
            int hwndOwner,
            System.Text.StringBuilder lpszPath,
            int nFolder,
            bool fCreate
            );

        [DllImport("Shell32.dll")]
        internal static extern int ExtractIconEx(
            string libName,
            int iconIndex,
            IntPtr[] largeIcon,
            IntPtr[] smallIcon,
            int nIcons);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern bool DestroyIcon(IntPtr handle);

        #endregion

        #region Public support functions (wrappers)

        /// <summary>
        /// Returns icons for files (non-special) system folders
        /// </summary>
        /// <param name="fileName">Name of the file for which the icon is required</param>
        /// <param name="_iconSize">Small or Large icon size</param>
        /// <returns></returns>
        internal static System.Drawing.Icon GetFileIcon(string fileName, int _iconSize)
        {
            try
            {
                System.Drawing.Icon fileIcon = null;

                SHFILEINFO shellInfo = new SHFILEINFO();
                // Only a value equal to SHGFI_SMALLICON selects the small icon; every other
                // _iconSize requests the large one.
                SHGetFileInfo(
                    fileName, 0, out shellInfo,
                    Marshal.SizeOf(shellInfo), SHGFI_ICON | (_iconSize == SHGFI_SMALLICON ? SHGFI_SMALLICON : SHGFI_LARGEICON));

                // To ensure we don't leak a handle,
                //     see http://support.microsoft.com/?id=Q124716
                fileIcon = (System.Drawing.Icon)(System.Drawing.Icon.FromHandle(shellInfo.hIcon)).Clone();
                // Icon.FromHandle does not take ownership of the handle, so the image is cloned
                // before the shell's handle is destroyed. Any exception yields null.
                DestroyIcon(shellInfo.hIcon);

                return fileIcon;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns icons for special system folders
        /// </summary>
        /// <param name="SpecialFolderID"></param>
        /// <param name="SmallIcon"></param>
        /// <returns></returns>
        internal static System.Drawing.Icon GetSpecialFolderIcons(int SpecialFolderID, bool SmallIcon)
        {
            try
            {
                int iconCount = int.MinValue;
                String ICON_SOURCE = string.Empty;

                // iconCount sets how many icons are extracted from index 0, and iconCount - 1 is
                // the index of the icon returned. Unlisted folder IDs fall to the default case.
                switch (SpecialFolderID)
                {
                    case (int)ShellFolder.Desktop:
                        iconCount = 4;
                        ICON_SOURCE = "explorer.exe";
                        break;
                    case (int)ShellFolder.MyDocuments:
                        iconCount = 128;
                        ICON_SOURCE = "shell32.dll";
                        break;
                    case (int)ShellFolder.MyComputer:
                        iconCount = 1;
                        ICON_SOURCE = "explorer.exe";
                        break;
                    case (int)ShellFolder.RecentFiles:
                        iconCount = 21;
                        ICON_SOURCE = "shell32.dll";
                        break;
                    case (int)ShellFolder.MyNetworkPlaces:
                        iconCount = 18;
                        ICON_SOURCE = "shell32.dll";
                        break;
                    case (int)ShellFolder.RecycleBin:
                        iconCount = 1;
                        ICON_SOURCE = "shell32.dll";
                        break;
                    case (int)ShellFolder.NetworkNeighborhood:
                        iconCount = 19;
                        ICON_SOURCE = "shell32.dll";
                        break;
                    default:
                        iconCount = 14;
                        ICON_SOURCE = "shell32.dll";
                        break;
                }

                if (iconCount > 0)
                {
                    IntPtr[] largeIcons = new IntPtr[iconCount];
                    IntPtr[] smallIcons = new IntPtr[iconCount];

                    System.Drawing.Icon desiredIcon = null;

                    // ExtractIconEx takes the large-icon array before the small one, so largeIcons
                    // here receives the small icons and smallIcons the large ones. That is why the
                    // SmallIcon branch below reads largeIcons.
                    ExtractIconEx(ICON_SOURCE, 0, smallIcons, largeIcons, iconCount);

                    if (SmallIcon == true)
                    {
                        // Example: Desktop extracts 4 icons from explorer.exe and takes index 3.
                        // Clone copies the image so the handle can be destroyed in the loop below.
                        desiredIcon = (System.Drawing.Icon)(System.Drawing.Icon.FromHandle(largeIcons[iconCount - 1])).Clone();
                    }
                    else
                    {
                        desiredIcon = (System.Drawing.Icon)(System.Drawing.Icon.FromHandle(smallIcons[iconCount - 1])).Clone();
                    }

                    // Every slot goes to DestroyIcon, including the one just cloned and any left
                    // at IntPtr.Zero.
                    for (int i = 0; i < iconCount; i++)
                    {
                        // When we don't need the largeIcons/smallIcons icons anymore, we have to destroy them to avoid GDI leaks
                        Win32API.DestroyIcon(largeIcons[i]);
                        Win32API.DestroyIcon(smallIcons[i]);
                    }

                    largeIcons = null;
                    smallIcons = null;

                    return desiredIcon;
                }
            }
            catch
            {
            }

            return null;
        }
        #endregion
    }

    internal delegate void NodeSelectEventHandler();

    #endregion
}

#pragma warning restore 1591

/*
 * Builds the rows of a four-column file list (name, size, type, modified date) from Shell32
 * FolderItem objects. The base constructor fills every column once and sorts the item into an item
 * kind. The three subclasses only add accessors for folders, special folders and files, each read
 * from the wrapped FolderItem. If anything fails while the row is being filled, the row keeps the
 * columns set so far and no error is raised.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Shell32;

namespace Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog
{
  internal abstract class FileDirListViewItemBase : ListViewItem
  {
    /// <summary>
    /// Index of the name column
    /// </summary>
    protected const int NameColumnIndex = 0;
    /// <summary>
    /// Index of the size column
    /// </summary>
    protected const int SizeColumnIndex = 1;
    /// <summary>
    /// Index of the type column
    /// </summary>
    protected const int TypeColumnIndex = 2;
    /// <summary>
    /// Index of the modification date column
    /// </summary>
    protected const int DateColumnIndex = 3;

    protected const long One_GB = 1024L * 1024L * 1024L; //1073741824
    protected const long One_MB = 1024L * 1024L; //1048576
    protected const long One_KB = 1024L;

    private ShellItemType m_itemType;
    private FolderItem m_folderItem;

    /// <summary>
    /// Starting with four empty sub-items makes the four column index constants valid before the
    /// sub-item properties write through them. An image index of -1 means the row has no icon.
    /// </summary>
    protected internal FileDirListViewItemBase(FolderItem folderItem)
      : base(new string[] { "", "", "", "" }, -1)
    {
      // Any exception other than the drive-size IOException ends up in the empty catch at the end.
      // The row then keeps whichever columns were already set, and the item kind stays at its
      // default value.
      try
      {
        m_folderItem = folderItem;
        this.BackColor = Color.Transparent;

        this.SubItemName = folderItem.Name;

        // Year 1899 is the OLE Automation zero date (day 0). Here it is taken as "no real
        // modification date".
        int yearMod = folderItem.ModifyDate.Year; // 1899年12月30日
        // Non-file-system folders count as special. A file-system item (file or folder) with a
        // real date counts as a file-system item and gets its date text. An item matching neither
        // branch keeps the default item kind and an empty date column.
        if (folderItem.IsFolder && (false == folderItem.IsFileSystem))
        {
          m_itemType = ShellItemType.SpecialFolder;
        }
        else if (folderItem.IsFileSystem && (1899 != yearMod))
        {
          this.m_itemType = ShellItemType.FileSystemFolder;
          this.SubItemModifiedDate =
            folderItem.ModifyDate.ToShortDateString() + " " + folderItem.ModifyDate.ToLongTimeString();
        }

        long szSize = folderItem.Size;
        // Only files show their own byte size. A name with a colon is treated as a drive and shows
        // the drive's total capacity. Other folders leave the size column empty.
        if (false == folderItem.IsFolder && folderItem.IsFileSystem)
        {
          this.SubItemSize = GetSizeText(folderItem.Size);
        }
        else if (folderItem.Name.Contains(":"))    //计算盘符的空间大小    
        {
          DriveInfo di = new DriveInfo(folderItem.Path);
          // A drive that is not ready, such as an empty removable drive, is skipped so that
          // TotalSize is never called on it.
          if (di.IsReady)
          {
            try
            {
              this.SubItemSize = GetSizeText(di.TotalSize);//替代直接使用 di.VolumeLabel
              System.Diagnostics.Trace.Write(di.ToString() + ": " + folderItem.Type + ": " + this.SubItemSize);
            }
            catch (IOException ex)
            {
              System.Diagnostics.Trace.Write("#Warning: " + di.ToString() + ": Failed to get drive size. Error: " + ex.Message);
            }
          }
        }

        if (!string.IsNullOrEmpty(folderItem.Type))
          this.SubItemType = folderItem.Type;
      }
      catch { }
    }

    /// <summary>
    /// Holds the kind chosen in the constructor. It is never recomputed.
    /// </summary>
    public ShellItemType ShellItemType
    {
      get { return m_itemType; }
    }

    /// <summary>
    /// Gets or sets the size text of the item
    /// </summary>
    [Browsable(false)]
    public string SubItemSize
    {
      get { return this.SubItems[SizeColumnIndex].Text; }
      set { this.SubItems[SizeColumnIndex].Text = value; }
    }

    /// <summary>
    /// Gets or sets the name sub-item
    /// </summary>
    [Browsable(false)]
    public string SubItemName
    {
      get { return this.SubItems[NameColumnIndex].Text; }
      set { this.SubItems[NameColumnIndex].Text = value; }
    }

    /// <summary>
    /// Gets or sets the modification date sub-item
    /// </summary>
    [Browsable(false)]
    public string SubItemModifiedDate
    {
      get { return this.SubItems[DateColumnIndex].Text; }
      set { this.SubItems[DateColumnIndex].Text = value; }
    }

    public string SubItemType
    {
      get { return SubItems[TypeColumnIndex].Text; }
      set { SubItems[TypeColumnIndex].Text = value; }
    }

    public FolderItem FolderItem
    {
      get { return m_folderItem; }
    }

    protected internal FolderItem ShellFolderItem
    {
      get { return m_folderItem; }
    }

    /// <summary>
    /// Picks the largest unit the value exceeds. Values that fall exactly on a boundary drop to the
    /// lower unit: 1048576 bytes is not above One_MB, so it shows as 1024 KB. KB values are rounded
    /// up, so 1536 bytes (1.5 KB) shows as 2 KB. Negative sizes return null.
    /// </summary>
    private static string GetSizeText(long sizeInBytes)
    {
      string szSize;
      double dblBytes = sizeInBytes;

      if (sizeInBytes < 0)
      {
        szSize = null;
      }
      else if (sizeInBytes < One_KB) // < 1K
      {
        szSize = string.Format(Properties.Resources.SizeString_Bytes, sizeInBytes.ToString());
      }
      else if (sizeInBytes > One_GB) // > 1G
      {
        // A GB value is shown with at most one decimal, so 1610612736 bytes (1.5 GB) shows as 1.5.
        szSize = string.Format(Properties.Resources.SizeString_GB,
          (dblBytes / One_GB).ToString("#.#"));
      }
      else if (sizeInBytes > One_MB) // > 1M
      {
        szSize = string.Format(Properties.Resources.SizeString_MB,
          (dblBytes / One_MB).ToString("#.##"));
      }
      else if (sizeInBytes >= One_KB) // >= 1K
      {
        szSize = string.Format(Properties.Resources.SizeString_KB,
          Math.Ceiling(dblBytes / One_KB).ToString());
      }
      else
      {
        szSize = null;
      }

      return szSize;
    }
  }

  internal class FolderListViewItem : FileDirListViewItemBase
  {
    long m_DataSize;
    string m_sampleName = string.Empty;
    string m_userName = string.Empty;
    string m_samplePosition = string.Empty;
    string m_sampleDescription = string.Empty;
    string m_sampleDate = string.Empty;

    protected internal FolderListViewItem(FolderItem folderItem)
      : base(folderItem)
    { m_DataSize = folderItem.Size; }

    public DirectoryInfo DirectoryInfo
    {
      // A new DirectoryInfo is created on each access from the shell path, so its state reflects
      // the path at the moment of the call.
      get { return new DirectoryInfo(this.ShellFolderItem.Path); }
    }

    public long DataSize
    {
      get { return m_DataSize; }
    }

    private string GetFileSize(long Bytes)
    {
      if (Bytes >= One_GB)
      {
        decimal GB = decimal.Divide(Bytes, new Decimal(1073741824));
        return string.Format("{0:##.##} GB", GB);
      }
      else if (Bytes >= One_MB)
      {
        decimal MB = decimal.Divide(Bytes, new Decimal(1048576));
        return string.Format("{0:##.##} MB", MB);
      }
      else if (Bytes >= One_KB)
      {
        decimal KB = decimal.Divide(Bytes, new Decimal(1024));
        return string.Format("{0:##.##} KB", KB);
      }
      else if (Bytes > 0 & Bytes < One_KB)
      {
        decimal Byte = Bytes;
        return string.Format("{0:##.##} Bytes", Byte);
      }
      else
        return "0 Bytes";
    }
  }

  internal class SpecialFolderListViewItem : FileDirListViewItemBase
  {
    protected internal SpecialFolderListViewItem(FolderItem folderItem)
      : base(folderItem)
    {

    }

    /// <summary>
    /// Both accessors read the wrapped FolderItem on each call rather than the name shown in the
    /// row's text.
    /// </summary>
    public string InternalPath
    {
      get { return this.ShellFolderItem.Path; }
    }

    public string InternalName
    {
      get { return this.ShellFolderItem.Name; }
    }
  }

  internal class FileListViewItem : FileDirListViewItemBase
  {
    protected internal FileListViewItem(FolderItem folderItem)
      : base(folderItem)
    {
    }

    public FileInfo FileInfo
    {
      // A new FileInfo is created on each access, so its cached attributes belong to that call
      // only.
      get { return new FileInfo(this.ShellFolderItem.Path); }
    }
  }
}

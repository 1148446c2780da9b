/*
 * Turns a worklist import file and an XML map file into study data for one wizard page. The host
 * calls Initialize with a shared study data accessor before the Load handler, which reads study
 * info through it; Validate, WriteData and Output follow. WriteData loads the map into the
 * columnMappings and m_arrDataValueMapping arrays. It then parses an Excel workbook (ADME,
 * OptimizerOnly) or a delimited file (PKwithLIMS) into CompoundList and SampleList XML for the
 * accessor and writes the study info. Output saves the study and copies both input files into it.
 * Two study name combos share option IDs and the bUpdating guard, and page settings persist in an
 * appstore XML file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

using AgtPicComplianceSupportIfcLib;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW;
using TelriVio;
using IAgtStudyEng = TelriVio.ITallalorStudyEng;
using AGTPICSYSSERVICESLib;

using Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties;

using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtStudySystemWizardDefinitions;
using AgtVoyEngLauncherLib;
using ObjectCompliance = Agilent.MSAcquisition.Compliance.ITallalorCompliance;
using ObjectSecurity = Agilent.MSAcquisition.Compliance.ITallalorSecurity;
namespace Agilent.MassSpectrometry.LCMSAcquisition.SolveRia
{
  /// <summary>
  /// The implementation of the IAgtStudyWizardPage interface
  /// </summary>
  public class ImportWizardPage : UserControl
    , IAgtStudyWizardPage
    , IAgtPicComplianceSupport
  {
    #region Member Variables

    /// <summary>
    /// Raised while the page itself rewrites the study name combos (in the Load handler and the
    /// SelectedIndexChanged handlers). While it is set, the TextChanged and SelectedIndexChanged
    /// handlers do nothing, because rebuilding a combo's items raises those events again and would
    /// otherwise re-enter UpdateStudyNameCombos.
    /// </summary>
    private bool bUpdating;
    /// <summary>
    /// Comma-joined captions of the four naming options, built in Init in the fixed order blank,
    /// date, second date, custom. UpdateStudyNameCombos pairs these captions with the ID list
    /// "BLK,DAT,DT2,CTM" by position, so the two orders must stay the same.
    /// </summary>
    private string cnstStudyNamingOptions;
    /// <summary>
    /// Captions split from cnstStudyNamingOptions. Index 0 is the blank option, which
    /// UpdateStudyNameCombos handles apart from indexes 1 to 3.
    /// </summary>
    private string[] sArrStudyNameItems;
    /// <summary>
    /// Header tokens of the delimited input file, set by ReadCSVImportFile from the first
    /// non-comment line. GetDefaultSampleInfoXMLString and ValidateISTDColumns read it afterwards.
    /// It is reset to null at the start of each CSV read.
    /// </summary>
    private string[] columnNanmes;
    /// <summary>
    /// Number of leading input rows treated as comments, from the map file's First_lines_as_comment
    /// setting. Zero means the provider's header row supplies the column names. ReadExcelImportFile
    /// applies this one value to both the compound and the sample worksheet.
    /// </summary>
    private int m_SampleListInputFileCommentedLines;
    private int m_CompoundListInputFileCommentedLines;
    /// <summary>
    /// Every ColumnMapping entry of the map file, compound-list entries first and then sample-list
    /// entries. Each name lookup scans it from the start and takes the first match, so an earlier
    /// entry shadows a later one with the same worksheet and column.
    /// </summary>
    private ColumnMappingInfo[] columnMappings;
    /// <summary>
    /// Value translations from the map file's DataValueMapping entries, compound-list entries
    /// first. GetMappedColumnValue scans it in order and uses the first exact match.
    /// </summary>
    private DataValueMappingInfo[] m_arrDataValueMapping;
    /// <summary>
    /// Shared store between wizard pages, used through string keys: StudyInfo, StudyCompoundList
    /// and StudySampleList. It is set by Initialize and must be set before Init runs in the Load
    /// handler.
    /// </summary>
    private IAgtStudyDataAccessor m_pStudyDataAccessor;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.GroupBox gbImportFile;
    private System.Windows.Forms.Button btnImportFilePathBrowse;
    private System.Windows.Forms.TextBox txtImportFilePath;
    private System.Windows.Forms.Label lblImportFilePath;
    private System.Windows.Forms.ComboBox cboImportFile;
    private System.Windows.Forms.Label lblImportFile;
    private System.Windows.Forms.Label lblSubmitter;
    private System.Windows.Forms.GroupBox gbStudyFile;
    private System.Windows.Forms.Label lblStudyName;
    private System.Windows.Forms.ComboBox cboStudyNameItem1;
    private System.Windows.Forms.Label lblStudyFilePath;
    private System.Windows.Forms.ComboBox cboStudyNameItem2;
    private System.Windows.Forms.TextBox txtStudyFilePath;
    private System.Windows.Forms.Button btnStudyFilePathBrowse;
    private System.Windows.Forms.CheckBox chkUseSeparator;
    private System.Windows.Forms.TextBox txtSeparator;
    private System.Windows.Forms.Label lblSeparator;
    private System.Windows.Forms.GroupBox gbMapFile;
    private System.Windows.Forms.Button btnMapFilePathBrowse;
    private System.Windows.Forms.TextBox txtMapFilePath;
    private System.Windows.Forms.Label lblMapFilePath;
    private System.Windows.Forms.ComboBox cboMapFile;
    private System.Windows.Forms.Label lblMapFile;
    private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
    private System.Windows.Forms.ComboBox cboSubmitter;
    /// <summary>
    /// Root folder returned by the system utility object in Init. The default import folder, the
    /// studies folder and the worklist system column file are all built beneath it.
    /// </summary>
    private string m_PicardCustomerHome = string.Empty;
    /// <summary>
    /// Folder read from the StudyCreatorPath study info field. The default map folder and the
    /// appstore settings folder are built under it.
    /// </summary>
    private string m_StudyCreatorPath = string.Empty;
    /// <summary>
    /// Study type read from study info. It selects the parse path: ADME and OptimizerOnly accept
    /// only Excel workbooks, PKwithLIMS goes through the delimited reader, and ReadCSVImportFile
    /// rejects any other type.
    /// </summary>
    private string m_StudyType = string.Empty;
    private string m_HelpFilePath = string.Empty;
    /// <summary>
    /// Option ID (BLK, DAT, DT2 or CTM) of the first study name part. It is kept apart from the
    /// combo text because a custom (CTM) entry replaces the combo text with the user's own name.
    /// </summary>
    private string STUDYNAME_ITEM1_ID = string.Empty;
    private string STUDYNAME_ITEM2_ID = string.Empty;
    /// <summary>
    /// Study folder path that UpdateStudyDataAccessor last checked. A repeated WriteData for the
    /// same path skips the pending-queue check and the overwrite prompt.
    /// </summary>
    private string m_LastStudyChecked = string.Empty;
    /// <summary>
    /// Marker that flags a comment row or line. The map file's Character_to_mark_as_comment setting
    /// replaces it when that setting is present and non-empty.
    /// </summary>
    private string m_CommentLineCharacter = "//";
    /// <summary>
    /// Worksheet name defaults. LoadMappingInformation replaces each with the Worksheet value of
    /// the first mapping entry in the matching section.
    /// </summary>
    private string m_SampleListWorksheetName = "Sample List";
    private string m_CompoundListWorksheetName = "Compound List";
    /// <summary>
    /// Set by WriteData from the import file extension. Unknown makes WriteData fail before the map
    /// file is read.
    /// </summary>
    private ImportFileFormat m_ImportFileFormat = ImportFileFormat.Unknown;
    /// <summary>
    /// User name taken from the compliance object. When it is set, the Load handler locks the
    /// submitter combo to this name, and submitter validation is skipped in Validate and on text
    /// change.
    /// </summary>
    private string m_UserName = string.Empty;
    /// <summary>
    /// Value obtained from the security object in SetComplianceObjects. UpdateStudyDataAccessor
    /// writes it unchanged into the Codex study info field; it stays empty when no security object
    /// was supplied.
    /// </summary>
    private string m_Password = string.Empty;
    /// <summary>
    /// Full target study folder, set by WriteData as study path plus generated name plus ".s".
    /// Relative Data File values in the sample list are resolved against it.
    /// </summary>
    private string m_StudyPath = string.Empty;

    #endregion

    #region Constructor Implementation

    /// <summary>
    /// Default constructor definition.
    /// </summary>
    public ImportWizardPage()
    {
      try
      {
        TraceMe.TR_SET_MODULE("CoreWizardPages");
        TraceMe.Entry((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::ImportWizardPage");

        // Must run before the event wiring below, because that wiring dereferences the controls it
        // creates. InitializeComponent attaches the TextChanged, Click and Load handlers itself;
        // the LostFocus and SelectedIndexChanged handlers are attached here.
        InitializeComponent();

        ////Assign events
         txtImportFilePath.LostFocus +=
           new EventHandler(this.txtImportFilePath_LostFocus);
         txtStudyFilePath.LostFocus +=
           new EventHandler(this.txtStudyFilePath_LostFocus);
         txtMapFilePath.LostFocus +=
           new EventHandler(this.txtMapFilePath_LostFocus);
         txtSeparator.LostFocus +=
           new EventHandler(this.txtSeparator_LostFocus);

         cboStudyNameItem1.SelectedIndexChanged +=
           new EventHandler(cboStudyNameItem1_SelectedIndexChanged);
         cboStudyNameItem2.SelectedIndexChanged +=
           new EventHandler(cboStudyNameItem2_SelectedIndexChanged);
      }
      catch (System.Exception e)
      {
        // A constructor failure is traced and rethrown unchanged, so no page object reaches the
        // caller.
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::ImportWizardPage", "Error: " + e.Message);
        throw;
      }
      finally { TraceMe.Exit((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::ImportWizardPage"); }
    }
    #endregion

    #region IAgtStudyWizardPage interface Implementation
    //IAgtStudyWizardPage interface implementation
    /// <summary>
    /// Hides this instance.
    /// </summary>
    /// <param name="errorMessage">It contains any error information.</param>
    /// <returns> Method returns true as success otherwise false.</returns>
    bool IAgtStudyWizardPage.Hide(out System.String errorMessage)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::IAgtStudyWizardPage.Hide");

        errorMessage = string.Empty;
        // Calls the inherited Control.Hide. The explicit interface method of the same name can
        // only be reached through the interface, so this call does not recurse.
        this.Hide();
        return true;
      }
      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::IAgtStudyWizardPage.Hide", "Error: " + e.Message);
        throw;
      }
      finally { TraceMe.Exit((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::IAgtStudyWizardPage.Hide"); }
    }

    /// <summary>
    /// Initializes the specified p study data accessor.
    /// </summary>
    /// <param name="pStudyDataAccessor">It is interface pointer to the study data accessor.</param>
    void IAgtStudyWizardPage.Initialize(ref IAgtStudyDataAccessor pStudyDataAccessor)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::IAgtStudyWizardPage.Initialize");
        // Only stores the accessor. Init dereferences it when the Load event fires, so Initialize
        // must be called before the control is first loaded.
        m_pStudyDataAccessor = pStudyDataAccessor;
      }
      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::IAgtStudyWizardPage.Initialize", "Error: " + e.Message);
        throw;
      }
      finally { TraceMe.Exit((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::IAgtStudyWizardPage.Initialize"); }
    }


    /// <summary>
    /// Runs after WriteData has stored study info. It reloads study info from the accessor, saves
    /// the study at StudyPath joined with StudyName, then copies the chosen import file and map
    /// file into the study's system subfolder. Finally it stores the page settings. Unlike Validate
    /// and WriteData, any exception here is traced and rethrown rather than returned as a message.
    /// </summary>
    bool IAgtStudyWizardPage.Output(out System.String errorMessage)
    {
      string functionName = "ImportWizardPage.IAgtStudyWizardPage.Output()";
      TraceMe.Entry((int)TryMe.TraceLevel.ID_LOW_LEVEL, functionName);

      try
      {
        errorMessage = string.Empty;
        string studyPath = string.Empty;
        string STUDY_NAME = string.Empty;
        string studyPathWFileName = string.Empty;

        string studyInfoXML = string.Empty;
        // StudyInfo already holds the name and path written by UpdateStudyDataAccessor during
        // WriteData, so this reads back what that method stored.
        m_pStudyDataAccessor.Get("StudyInfo", ref studyInfoXML);
        IAgtStudyInfoRW iScreateStudy = new AgtStudyInfoRW.AgtStudyInfoRW();
        iScreateStudy.LoadStudyXML(studyInfoXML);
        iScreateStudy.GetStudyInfoField("StudyName", out STUDY_NAME);
        iScreateStudy.GetStudyInfoField("StudyPath", out studyPath);
        // StudyName already carries the ".s" suffix added by UpdateStudyDataAccessor. For example,
        // path C:\studies and name Run1.s give C:\studies\Run1.s.
        studyPathWFileName = Path.Combine(studyPath, STUDY_NAME);
        iScreateStudy.SaveStudy(studyPathWFileName);
        iScreateStudy = null;

        string outDirPath = string.Empty;
        // The copies go to a "system" folder inside the study folder. File.Copy needs that folder
        // to exist, and it is expected to exist after the SaveStudy call above.
        outDirPath = Path.Combine(studyPathWFileName, "system");
        string importFilePath = Path.Combine(txtImportFilePath.Text,
          cboImportFile.Text);
        string destCopyFile = string.Empty;
        destCopyFile = Path.Combine(outDirPath, cboImportFile.Text);
        // An existing copy is set to Normal attributes before deletion, because both File.Delete
        // and File.Copy with overwrite fail on a read-only target.
        if (File.Exists(destCopyFile))
        {
          File.SetAttributes(destCopyFile, FileAttributes.Normal);
          File.Delete(destCopyFile);
        }
        File.Copy(importFilePath, destCopyFile, true);

        // Same replace-then-copy sequence for the map file, using the map folder and the map file
        // combo.
        string mapFile = Path.Combine(txtMapFilePath.Text, cboMapFile.Text);
        destCopyFile = Path.Combine(outDirPath, cboMapFile.Text);
        if (File.Exists(destCopyFile))
        {
          File.SetAttributes(destCopyFile, FileAttributes.Normal);
          File.Delete(destCopyFile);
        }
        File.Copy(mapFile, destCopyFile, true);

        // Persists the current field values to the appstore file. SaveAppFile traces and swallows
        // its own errors, so a settings failure does not fail Output.
        SaveAppFile();
        return true;
      }
      catch (System.Exception e)
      {
        TraceMe.TraceException((int)TryMe.TraceLevel.ID_LOW_LEVEL, functionName, e.ToString());
        throw;
      }
      finally
      {
        TraceMe.Exit((int)TryMe.TraceLevel.ID_LOW_LEVEL, functionName);
      }
    }

    /// <summary>
    /// Reads the data.
    /// </summary>
    /// <param name="errorMessage">It contains any error information.</param>
    /// <returns> Method returns true as success otherwise false.</returns>
    bool IAgtStudyWizardPage.ReadData(out System.String errorMessage)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::IAgtStudyWizardPage.ReadData");
        // Nothing is read back into the page; the call always reports success with an empty
        // message.
        errorMessage = string.Empty;
        return true;
      }
      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::IAgtStudyWizardPage.ReadData", "Error: " + e.Message);
        throw;
      }
      finally { TraceMe.Exit((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::IAgtStudyWizardPage.ReadData"); }
    }

    //IAgtStudyWizardPage interface implementation
    void IAgtStudyWizardPage.Release()
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::IAgtStudyWizardPage.Release");
      }
      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::IAgtStudyWizardPage.Release", "Error: " + e.Message);
        throw;
      }
      finally { TraceMe.Exit((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::IAgtStudyWizardPage.Release"); }
    }

    //IAgtStudyWizardPage interface implementation
    /// <summary>
    /// Sets the name of the help file.
    /// </summary>
    /// <param name="helpFilePath">Path of the help file.</param>
    void IAgtStudyWizardPage.SetHelpFile(string helpFilePath)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::IAgtStudyWizardPage.SetHelpFile");
        // Stored only. ProcessCmdKey opens this file on F1 and shows an error message when the
        // file does not exist.
        m_HelpFilePath = helpFilePath;
      }
      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::IAgtStudyWizardPage.SetHelpFile", "Error: " + e.Message);
        throw;
      }
      finally { TraceMe.Exit((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::IAgtStudyWizardPage.SetHelpFile"); }
    }

    //IAgtStudyWizardPage interface implementation
    /// <summary>
    /// Shows this instance.
    /// </summary>
    /// <param name="errorMessage">It contains any error information.</param>
    /// <returns> Method returns true as success otherwise false.</returns>
    bool IAgtStudyWizardPage.Show(out System.String errorMessage)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::IAgtStudyWizardPage.Show");
        errorMessage = string.Empty;
        // Calls the inherited Control.Show; this does not recurse into the interface method.
        this.Show();
        return true;
      }
      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::IAgtStudyWizardPage.Show", "Error: " + e.Message);
        throw;
      }
      finally { TraceMe.Exit((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::IAgtStudyWizardPage.Show"); }
    }

    /// <summary>
    /// Validates this instance.
    /// </summary>
    /// <param name="errorMessage">It contains any error information.</param>
    /// <returns> Method returns true as success otherwise false.</returns>
    bool IAgtStudyWizardPage.Validate(out System.String errorMessage)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::IAgtStudyWizardPage.Validate");
        errorMessage = string.Empty;
        // Each Validate* call only sets its control's back colour. IsWizardPageInErrorState then
        // reads those colours, so all these calls must come before that check.
        ValidateImportFilePath();
        ValidateStudyFilePath();
        ValidateMapFilePath();
        // With a compliance user name the submitter combo is locked to that name, so its text is
        // not checked.
        if (string.IsNullOrEmpty(m_UserName))
        {
          ValidateSubmitterName();
        }
        ValidateSepartorChar();

        // Any exception thrown in this block, including these deliberate ones, is caught below. It
        // is returned as errorMessage with false rather than propagated.
        if (IsWizardPageInErrorState() == true)
        {
          throw new System.Exception(Resource.IDS_ERR_INVALID_INPUT_FIELDS);
        }

        // The import file is checked before the map file, so when both are empty only the import
        // file message is returned.
        if (IsMissingInputFields(out errorMessage) == true)
        {
          throw new System.Exception(errorMessage);
        }
        return true;
      }
      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::IAgtStudyWizardPage.Validate", "Error: " + e.Message);
        errorMessage = e.Message;
        return false;
      }
      finally { TraceMe.Exit((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::IAgtStudyWizardPage.Validate"); }
    }

    //IAgtStudyWizardPage interface implementation
    /// <summary>
    /// Writes the data.
    /// </summary>
    /// <param name="errorMessage">It contains any error information.</param>
    /// <returns> Method returns true as success otherwise false.</returns>
    /// <exception cref="System.Exception">if any unknown file format is used.</exception>
    bool IAgtStudyWizardPage.WriteData(out System.String errorMessage)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::IAgtStudyWizardPage.WriteData");
        errorMessage = string.Empty;
        string inputFilePath = string.Empty;
        // Records whether an Excel workbook was converted to a temporary CSV, so the temporary
        // file can be deleted once the data is published.
        bool bTempFileCreated = false;

        string importFile = Path.Combine(txtImportFilePath.Text,
          cboImportFile.Text);
        // The extension decides the reader. For example, "list.XLSX" gives Excel and "list.txt"
        // gives CSV. A file with no extension gives Unknown and fails here.
        string fileExtn = Path.GetExtension(importFile);
        m_ImportFileFormat = GetFileFormat(fileExtn);
        if (m_ImportFileFormat == ImportFileFormat.Unknown)
        {
          throw new System.Exception(Resource.IDS_ERR_UNKN_FILE_FORMAT);
        }

        // Must run before any parsing: it fills the mapping arrays and sets the worksheet names,
        // the commented-line count and the comment marker that the readers depend on.
        LoadMappingInformation();

        string strStudyName = string.Empty;
        string strStudyPath = string.Empty;
        // GetStudyName throws when both name parts resolve to empty. The ".s" suffix here matches
        // the one UpdateStudyDataAccessor adds, so m_StudyPath names the same folder that is later
        // created.
        strStudyName = GetStudyName();
        strStudyName = strStudyName + ".s";
        strStudyPath = txtStudyFilePath.Text;

        m_StudyPath = Path.Combine(strStudyPath, strStudyName);

        // ADME and OptimizerOnly studies need sheet-level reading through the ACE provider, so any
        // non-Excel file is rejected for them. For all other types an Excel workbook is first
        // flattened to a CSV, and the CSV reader then decides whether the study type is supported.
        if (m_StudyType.Equals("ADME") || m_StudyType.Equals("OptimizerOnly"))
        {
          if (m_ImportFileFormat == ImportFileFormat.Excel)
          {
            inputFilePath = Path.Combine(txtImportFilePath.Text,
              cboImportFile.Text);
            ReadExcelImportFile(inputFilePath);
          }
          else
          {
            throw new System.Exception(string.Format(
              Resource.IDS_ERR_FILEFORMAT__NOTSUPPORTED));
          }
        }
        else
        {
          inputFilePath = Path.Combine(txtImportFilePath.Text,
            cboImportFile.Text);
          // Path.GetFullPath inside CreateTempCSVFromExcel puts the temporary file in the import
          // folder, next to the workbook.
          if (m_ImportFileFormat == ImportFileFormat.Excel)
          {
            inputFilePath = CreateTempCSVFromExcel(inputFilePath);
            bTempFileCreated = true;
          }
          ReadCSVImportFile(inputFilePath);
        }

        // Runs only after the input parsed without errors. The overwrite prompt and the deletion
        // of an existing study folder therefore never happen for an import that fails.
        UpdateStudyDataAccessor();
        // Removes the temporary CSV once the data has been published; an original CSV or TXT input
        // is never deleted here.
        if (bTempFileCreated && File.Exists(inputFilePath))
        {
          File.Delete(inputFilePath);
        }

        return true;
      }
      catch (System.Exception e)
      {
        TraceMe.TraceException((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::IAgtStudyWizardPage.WriteData", e.ToString());
        // Returning false with the message lets the host show it and stay on this page. An empty
        // message comes from UpdateStudyDataAccessor when the user declines to overwrite an
        // existing study.
        errorMessage = e.Message;
        return false;
      }
      finally
      {
        TraceMe.Exit((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::IAgtStudyWizardPage.WriteData");
      }
    }

    /// <summary>
    /// Creates the temp CSV from excel.
    /// </summary>
    /// <param name="filePath">The file path.</param>
    /// <returns></returns>
    private string CreateTempCSVFromExcel(string filePath)
    {
      string functionName = "ImportWizardPage.CreateTempCSVFromExcel()";
      TraceMe.Entry((int)TryMe.TraceLevel.ID_HIGH_LEVEL, functionName);
      // Ends up holding the path of the written temporary CSV, which is returned.
      string csvFilename = string.Empty;
      Microsoft.Office.Interop.Excel.ApplicationClass appClass = null;

      try
      {
        //Get full path of fileName
        csvFilename = Path.GetFullPath(filePath);
        // Starts a separate spreadsheet application instance through COM interop. It must be quit
        // and released on every path, or its process keeps running.
        appClass = new Microsoft.Office.Interop.Excel.ApplicationClass();

        Microsoft.Office.Interop.Excel.Workbook workbook;
        // Opens the workbook read-only (third argument true), so the source file is not changed by
        // the conversion.
        workbook = appClass.Workbooks.Open(filePath, 0, true, 5, "", "", true,
          Microsoft.Office.Interop.Excel.XlPlatform.xlWindows, "\t", false,
          false, 0, true, 1, 0);

        // Cuts the file name off the full path, leaving the folder. For example, C:\imp\list.xlsx
        // becomes C:\imp.
        int index = csvFilename.LastIndexOf("\\");
        if (index != -1)
        {
          csvFilename = csvFilename.Substring(0, index);
        }
        // Probes ~Temp0.csv, ~Temp1.csv and so on, and uses the first name not already present, so
        // an existing file is never overwritten.
        int count = 0;
        string csvTempFileName = csvFilename + "\\" + "~Temp" +
          count.ToString() + ".csv";
        while (File.Exists(csvTempFileName))
        {
          count++;
          csvTempFileName = csvFilename + "\\" + "~Temp" + count.ToString() +
            ".csv";
        }
        csvFilename = csvTempFileName;

        // Saving as CSV writes only the worksheet that is active in the workbook, so only that
        // sheet reaches the CSV reader.
        workbook.SaveAs(csvFilename,
          Microsoft.Office.Interop.Excel.XlFileFormat.xlCSVWindows, Type.Missing,
          Type.Missing, Type.Missing, Type.Missing,
          Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange,
          Type.Missing, Type.Missing, Type.Missing, Type.Missing,
          Type.Missing);
        // Closes without saving changes, so the workbook is not written again in its original
        // format.
        workbook.Close(false, csvFilename, Type.Missing);

        // Normal path: quits and releases the application, then clears the reference so the
        // finally block does not quit it a second time.
        appClass.UserControl = false;
        appClass.Workbooks.Close();
        appClass.Quit();
        if (Marshal.IsComObject(appClass)) Marshal.ReleaseComObject(appClass);
        appClass = null;
      }
      catch (System.Exception e)
      {
        TraceMe.TraceException((int)TryMe.TraceLevel.ID_HIGH_LEVEL, functionName,
          e.ToString());
        throw;
      }
      finally
      {
        // Reached with a live reference only when an exception occurred before the normal shutdown
        // above.
        if (appClass != null)
        {
          appClass.Quit();
          if (Marshal.IsComObject(appClass)) Marshal.ReleaseComObject(appClass);
          appClass = null;
        }
        TraceMe.Exit((int)TryMe.TraceLevel.ID_HIGH_LEVEL, functionName);
      }
      return csvFilename;
    }
    /// <summary>
    /// Gets the file format.
    /// </summary>
    /// <param name="fileExtension">The file extension.</param>
    /// <returns></returns>
    private ImportFileFormat GetFileFormat(string fileExtension)
    {
      // Matches case-insensitively by upper-casing the extension. .xls, .xlsx and .xlsm are Excel;
      // .csv and .txt both go to the delimited reader; anything else, including an empty
      // extension, stays Unknown.
      ImportFileFormat fileFormat = ImportFileFormat.Unknown;
      if (fileExtension.ToUpper().Equals(".XLS") ||
        fileExtension.ToUpper().Equals(".XLSX") ||
        fileExtension.ToUpper().Equals(".XLSM"))
      {
        fileFormat = ImportFileFormat.Excel;
      }
      else if (fileExtension.ToUpper().Equals(".CSV") ||
        fileExtension.ToUpper().Equals(".TXT"))
      {
        fileFormat = ImportFileFormat.CSV;
      }
      else
      {
        fileFormat = ImportFileFormat.Unknown;
      }
      return fileFormat;
    }

    /// <summary>
    /// Assign captions
    /// </summary>
    private void AssignCaptions()
    {
      try
      {
        // Caption failures are traced but not rethrown. An exception leaves the remaining controls
        // with their designer texts.
        TraceMe.Entry((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::AssignCaptions");

        //=================
        // Group Boxes
        //=================
        gbImportFile.Text = Resource.IDS_GB_IMPORT_FILE;
        lblImportFile.Text = Resource.IDS_LBL_IMPORT_FILE;
        lblImportFilePath.Text = Resource.IDS_LBL_IMPORT_FILE_PATH;

        gbStudyFile.Text = Resource.IDS_GB_STUDY_FILE;
        lblStudyName.Text = Resource.IDS_LBL_STUDY_NAME;
        chkUseSeparator.Text = Resource.IDS_CHK_USE_SEPARATOR;
        lblSeparator.Text = Resource.IDS_LBL_SEPARATOR;
        lblStudyFilePath.Text = Resource.IDS_LBL_STUDY_FILE_PATH;

        gbMapFile.Text = Resource.IDS_GB_MAP_FILE;
        lblMapFile.Text = Resource.IDS_LBL_MAP_FILE;
        lblMapFilePath.Text = Resource.IDS_LBL_MAP_FILE_PATH;

        lblSubmitter.Text = Resource.IDS_LBL_SUBMITTER;
      }
      catch (System.Exception e)
      {
        // Swallowed, so a caption problem never stops the page from loading.
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::AssignCaptions", "Error: " + e.Message);
      }
      finally { TraceMe.Exit((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::AssignCaptions"); }
    }

    /// <summary>
    /// Called first by the Load handler. It reads the customer home folder from the system utility
    /// object, reads StudyCreatorPath and StudyType from the accessor's study info, and builds the
    /// naming option captions. The accessor must already be set by Initialize.
    /// </summary>
    private void Init()
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::Init");
        // The COM utility object is released as soon as the home folder has been read.
        AGTPICSYSSERVICESLib.IUtility pUtil = new AGTPICSYSSERVICESLib.Utility();
        m_PicardCustomerHome = pUtil.GetPicardCustomerHome();
        if (pUtil != null)
        {
          if (Marshal.IsComObject(pUtil)) Marshal.ReleaseComObject(pUtil);
          pUtil = null;
        }

        string strStudyInfo = string.Empty;
        // Reads the same StudyInfo XML that UpdateStudyDataAccessor later rewrites.
        m_pStudyDataAccessor.Get("StudyInfo", ref strStudyInfo);
        IAgtStudyInfoRW pStudyInfo = new AgtStudyInfoRW.AgtStudyInfoRW();
        pStudyInfo.LoadStudyXML(strStudyInfo);
        pStudyInfo.GetStudyInfoField("StudyCreatorPath", out
          m_StudyCreatorPath);
        pStudyInfo.GetStudyInfoField("StudyType", out m_StudyType);
        pStudyInfo = null;

        // The caption order here must match the ID order "BLK,DAT,DT2,CTM" in
        // UpdateStudyNameCombos, because the two lists are paired by index.
        cnstStudyNamingOptions = Resource.IDS_SUBFOLDER_BLANK
          + "," + Resource.IDS_SUBFOLDER_DATE
          + "," + Resource.IDS_SUBFOLDER_DATE_2
          + "," + Resource.IDS_SUBFOLDER_CUSTOM;
      }
      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::Init", "Error: " + e.Message);
        throw;
      }
      finally { TraceMe.Exit((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::Init"); }
    }

    /// <summary>
    /// Adds every naming option caption to both combos. UpdateStudyNameCombos later rebuilds both
    /// lists from sArrStudyNameItems whenever a selection changes.
    /// </summary>
    private void InitializeStudyNameItemCombos()
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::InitializeStudyNameItemCombos");

        // Requires Init to have built cnstStudyNamingOptions; with the four captions this yields
        // four items.
        sArrStudyNameItems = cnstStudyNamingOptions.Split(',');
        if (sArrStudyNameItems != null)
        {
          for (int i = 0; i < sArrStudyNameItems.Length; i++)
          {
            cboStudyNameItem1.Items.Add(sArrStudyNameItems[i]);
            cboStudyNameItem2.Items.Add(sArrStudyNameItems[i]);
          }
        }
      }
      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::InitializeStudyNameItemCombos", "Error: " + e.Message);
        throw;
      }
      finally { TraceMe.Exit((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::InitializeStudyNameItemCombos"); }
    }

    /// <summary>
    /// Rebuilds both lists so that an option selected in one combo is not offered in the other. For
    /// example, with item 1 on date (DAT) and item 2 blank (BLK), combo 1 lists date, second date
    /// and custom, and combo 2 lists blank, second date and custom. Two blank parts, which
    /// GetStudyName rejects, cannot be chosen from the lists. Errors are traced and swallowed.
    /// </summary>
    private void UpdateStudyNameCombos()
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::UpdateStudyNameCombos");

        string[] sArrStudyNameItemIDs = null;
        // IDs parallel to sArrStudyNameItems by index; index 0 is blank.
        string csvStudyNameItemIDs = "BLK,DAT,DT2,CTM";
        sArrStudyNameItemIDs = csvStudyNameItemIDs.Split(',');

        // Counts how many combos currently hold blank. The blank option is offered to both when
        // neither holds it, and otherwise only to the combo or combos that already hold it.
        int nBLKAlreadySelectedCnt = 0;
        string sCBO1Txt = string.Empty;
        string sCBO2Txt = string.Empty;
        sCBO1Txt = cboStudyNameItem1.Text;
        sCBO2Txt = cboStudyNameItem2.Text;

        string cbo1ID = STUDYNAME_ITEM1_ID;
        string cbo2ID = STUDYNAME_ITEM2_ID;

        if (cbo1ID == "BLK")
        {
          nBLKAlreadySelectedCnt += 1;
        }

        if (cbo2ID == "BLK")
        {
          nBLKAlreadySelectedCnt += 1;
        }

        // Clearing the items raises SelectedIndexChanged; callers set bUpdating first so those
        // handlers do nothing.
        cboStudyNameItem1.Items.Clear();
        cboStudyNameItem2.Items.Clear();

        int iLBnd = sArrStudyNameItems.GetLowerBound(0);
        int iUBnd = sArrStudyNameItems.GetUpperBound(0);

        // Blank is free, so both combos get it at the top.
        if (nBLKAlreadySelectedCnt < 1)
        {
          cboStudyNameItem2.Items.Add(sArrStudyNameItems[iLBnd]);
          cboStudyNameItem1.Items.Add(sArrStudyNameItems[iLBnd]);
        }
        else
        {
          if (cbo2ID == "BLK")
          {
            cboStudyNameItem2.Items.Add(sArrStudyNameItems[iLBnd]);
          }
          if (cbo1ID == "BLK")
          {
            cboStudyNameItem1.Items.Add(sArrStudyNameItems[iLBnd]);
          }
        }

        // Options 1 to 3 are added to a combo unless the other combo's ID equals them, so each
        // combo keeps its own selection available.
        for (int i = iLBnd + 1; i <= iUBnd; ++i)
        {
          if (sArrStudyNameItemIDs[i] != cbo1ID)
          {
            cboStudyNameItem2.Items.Add(sArrStudyNameItems[i]);
          }
          if (sArrStudyNameItemIDs[i] != cbo2ID)
          {
            cboStudyNameItem1.Items.Add(sArrStudyNameItems[i]);
          }
        }

        // Restores each combo's previous text by finding the item whose ID equals the saved ID. A
        // custom name maps to CTM, so the custom caption is found and the typed name is put back.
        for (int i = 0; i <= cboStudyNameItem1.Items.Count - 1; ++i)
        {
          string sCurWhatIsThere = cboStudyNameItem1.Items[i] as string;
          string sWhichIDIsThat = GetStudyNameItemID(sCurWhatIsThere);
          if (sWhichIDIsThat == cbo1ID)
          {
            cboStudyNameItem1.Text = sCBO1Txt;
            break;
          }
        }

        for (int i = 0; i <= cboStudyNameItem2.Items.Count - 1; ++i)
        {
          string sCurWhatIsThere = cboStudyNameItem2.Items[i] as string;
          string sWhichIDIsThat = GetStudyNameItemID(sCurWhatIsThere);
          if (sWhichIDIsThat == cbo2ID)
          {
            cboStudyNameItem2.Text = sCBO2Txt;
            break;
          }
        }
      }
      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::UpdateStudyNameCombos", "Error: " + e.Message);
      }
      finally { TraceMe.Exit((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::UpdateStudyNameCombos"); }
    }

    /// <summary>
    /// Maps an option caption to its ID by exact comparison with the resource captions.
    /// </summary>
    private string GetStudyNameItemID(string studyNameItem)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_HIGH_LEVEL, "ImportWizardPage::GetStudyNameItemID");
        string studyNameItemID = string.Empty;
        if (studyNameItem.Equals(Resource.IDS_SUBFOLDER_BLANK))
        {
          studyNameItemID = "BLK";
        }
        else if (studyNameItem.Equals(Resource.IDS_SUBFOLDER_DATE))
        {
          studyNameItemID = "DAT";
        }
        else if (studyNameItem.Equals(Resource.IDS_SUBFOLDER_DATE_2))
        {
          studyNameItemID = "DT2";
        }
        else if (studyNameItem.Equals(Resource.IDS_SUBFOLDER_CUSTOM))
        {
          studyNameItemID = "CTM";
        }
        else
        {
          // Any text that is not one of the four captions, such as a typed custom name, is treated
          // as CTM.
          studyNameItemID = "CTM";
        }
        return studyNameItemID;
      }
      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_HIGH_LEVEL, "ImportWizardPage::GetStudyNameItemID", "Error: " + e.Message);
        throw;
      }
      finally { TraceMe.Exit((int)TryMe.TraceLevel.ID_HIGH_LEVEL, "ImportWizardPage::GetStudyNameItemID"); }
    }

    /// <summary>
    /// Returns true for any text other than the four option captions, including empty text. The
    /// custom caption itself therefore returns false, and only a typed custom name returns true.
    /// </summary>
    private bool IsSubFolderCustomeNameDataItem(string studyNameItem)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::IsSubFolderCustomeNameDataItem");
        bool bIs = true;
        if (studyNameItem == Resource.IDS_SUBFOLDER_BLANK ||
          studyNameItem == Resource.IDS_SUBFOLDER_DATE ||
          studyNameItem == Resource.IDS_SUBFOLDER_DATE_2 ||
          studyNameItem == Resource.IDS_SUBFOLDER_CUSTOM)
        {
          bIs = false;
        }
        return bIs;
      }
      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::IsSubFolderCustomeNameDataItem", "Error: " + e.Message);
        throw;
      }
      finally { TraceMe.Exit((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::IsSubFolderCustomeNameDataItem"); }
    }

    /// <summary>
    /// Reads the XML map file: it sets the comment settings from MapInfo/Settings, then fills
    /// columnMappings from the Compound and SampleList ColumnMappings sections, then fills
    /// m_arrDataValueMapping from the DataValueMappings sections. The first entry of each section
    /// also sets that section's worksheet name. Any failure is traced and rethrown to WriteData.
    /// </summary>
    private void LoadMappingInformation()
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::LoadMappingInformation");
        bool boolCompoundlistWorkSheetRead = false;
        bool boolSampleListWorkSheetRead = false;
        string mapFilePath = Path.Combine(txtMapFilePath.Text, cboMapFile.Text);
        XmlNodeList mappingNodeListCL;
        XmlNodeList mappingNodeListSL;

        // Only a path ending in ".xml" (case-sensitive) is accepted. For example, "map.csv" fails
        // with "csv" in the message, although the map file combo also lists CSV files.
        if (!mapFilePath.EndsWith(".xml"))
        {
          string[] arrayOfTokens = cboMapFile.Text.Split('.');
          string sExtension = arrayOfTokens[arrayOfTokens.Length - 1];
          throw new System.Exception(string.Format(
            Resource.IDS_ERR_MAPTYPE_NOT_SUPPORTED, sExtension));
        }

        XmlDocument xmlDocMapping = new XmlDocument();
        // With no resolver, external DTDs or entities referenced by the map file are not fetched.
        xmlDocMapping.XmlResolver = null;
        xmlDocMapping.Load(mapFilePath);
        mappingNodeListCL = xmlDocMapping.SelectNodes(
          "//MapInfo/Compound/ColumnMappings/ColumnMapping");
        mappingNodeListSL = xmlDocMapping.SelectNodes(
          "//MapInfo/SampleList/ColumnMappings/ColumnMapping");

        //Reading for number of lines that will be treated as comment
        {
          // Non-numeric text leaves the previous count unchanged; a missing or empty node does the
          // same.
          XmlNode commentedLinesNode = xmlDocMapping.SelectSingleNode(
            "//MapInfo/Settings/First_lines_as_comment");
          if (commentedLinesNode != null && !string.IsNullOrEmpty
            (commentedLinesNode.InnerText))
          {
            int iVal = 0;
            if (int.TryParse(commentedLinesNode.InnerText, out iVal))
            {
              m_SampleListInputFileCommentedLines = iVal;
            }
          }
        }
        //Reading for the character that defines Comment like //, %, #
        XmlNode commentCharNode = xmlDocMapping.SelectSingleNode(
          "//MapInfo/Settings/Character_to_mark_as_comment");
        // A present, non-empty marker replaces the "//" default; otherwise the value from an
        // earlier load stays.
        if (commentCharNode != null && !string.IsNullOrEmpty
          (commentCharNode.InnerText))
        {
          m_CommentLineCharacter = commentCharNode.InnerText;
        }

        // One array for both sections, compound entries at indexes 0 to CL-1 and sample entries
        // after them.
        columnMappings = new ColumnMappingInfo[mappingNodeListCL.Count +
          mappingNodeListSL.Count];

        int i = 0;
        ColumnMappingInfo columnMapping;

        foreach (XmlNode mappingNode in mappingNodeListCL)
        {
          columnMapping = new ColumnMappingInfo();
          // Worksheet, InputColumn, MapColumnName and MapColumnDefaultValue are required in each
          // compound entry. A missing element makes SelectSingleNode return null and the InnerText
          // access throw.
          columnMapping.m_WorksheetName =
            mappingNode.SelectSingleNode("Worksheet").InnerText;
          columnMapping.m_InputColumnName =
            mappingNode.SelectSingleNode("InputColumn").InnerText;
          columnMapping.m_MappedColumnName =
            mappingNode.SelectSingleNode("MapColumnName").InnerText;
          columnMapping.m_MapColumnDefaultValue =
            mappingNode.SelectSingleNode("MapColumnDefaultValue").InnerText;
          // The first compound entry's Worksheet becomes the compound sheet name; later entries
          // are matched against it, so they are expected to name the same sheet.
          if (!boolCompoundlistWorkSheetRead)
          {
            m_CompoundListWorksheetName = columnMapping.m_WorksheetName;
            boolCompoundlistWorkSheetRead = true;
          }
          columnMappings[i++] = columnMapping;
        }

        foreach (XmlNode mappingNode in mappingNodeListSL)
        {
          columnMapping = new ColumnMappingInfo();
          columnMapping.m_WorksheetName =
            mappingNode.SelectSingleNode("Worksheet").InnerText;
          columnMapping.m_InputColumnName =
            mappingNode.SelectSingleNode("InputColumn").InnerText;
          columnMapping.m_MappedColumnName =
            mappingNode.SelectSingleNode("MapColumnName").InnerText;
          columnMapping.m_MapColumnDefaultValue =
            mappingNode.SelectSingleNode("MapColumnDefaultValue").InnerText;

          // Display name, data type, units and field type are optional for sample entries; an
          // absent element leaves the ColumnMappingInfo default.
          System.Xml.XmlNode nodeMapColumnDisplayName =
            mappingNode.SelectSingleNode("MapColumnDisplayName");
          if (nodeMapColumnDisplayName != null)
          {
            columnMapping.m_MapColumnDisplayName =
              nodeMapColumnDisplayName.InnerText;
          }

          System.Xml.XmlNode nodeMapColumnDataType =
            mappingNode.SelectSingleNode("MapColumnDataType");
          if (nodeMapColumnDataType != null)
          {
            columnMapping.m_MapColumnDataType =
              nodeMapColumnDataType.InnerText;
          }

          System.Xml.XmlNode nodeMapColumnUnits =
            mappingNode.SelectSingleNode("MapColumnUnits");
          if (nodeMapColumnUnits != null)
          {
            columnMapping.m_MapColumnUnits = nodeMapColumnUnits.InnerText;
          }

          System.Xml.XmlNode nodeMapColumnFieldType =
            mappingNode.SelectSingleNode("MapColumnFieldType");
          if (nodeMapColumnFieldType != null)
          {
            columnMapping.m_MapColumnFieldType =
              nodeMapColumnFieldType.InnerText;

            // A field type of "Partial Sample Information" (any case) redirects the entry to the
            // SampleInformation target, whatever MapColumnName said.
            if (nodeMapColumnFieldType.InnerText.Equals(
              "Partial Sample Information",
              System.StringComparison.CurrentCultureIgnoreCase))
            {
              columnMapping.m_MappedColumnName = "SampleInformation";
            }
          }

          System.Xml.XmlNode nodeMapColumnDefaultValue =
            mappingNode.SelectSingleNode("MapColumnDefaultValue");
          if (nodeMapColumnDefaultValue != null)
          {
            columnMapping.m_MapColumnDefaultValue =
              nodeMapColumnDefaultValue.InnerText;
          }

          columnMappings[i++] = columnMapping;

          // The first sample entry's Worksheet becomes the sample sheet name, also used by the CSV
          // path for its lookups.
          if (!boolSampleListWorkSheetRead)
          {
            m_SampleListWorksheetName = columnMapping.m_WorksheetName;
            boolSampleListWorkSheetRead = true;
          }
        }

        {
          XmlNodeList dataValueMappingNodeListCL;
          XmlNodeList dataValueMappingNodeListSL;
          dataValueMappingNodeListCL = xmlDocMapping.SelectNodes(
            "//MapInfo/Compound/DataValueMappings/DataValueMapping");
          dataValueMappingNodeListSL = xmlDocMapping.SelectNodes(
            "//MapInfo/SampleList/DataValueMappings/DataValueMapping");
          {
            // Sized to both sections, compound entries first. MapCategory, InputColumn,
            // ImportDataString and MapTo are all required in each entry.
            m_arrDataValueMapping = new DataValueMappingInfo[
              dataValueMappingNodeListCL.Count +
              dataValueMappingNodeListSL.Count];
            {
              int count = 0;

              foreach (XmlNode dataValueMappingNode in
                dataValueMappingNodeListCL)
              {
                DataValueMappingInfo dataValueMapping =
                  new DataValueMappingInfo();
                dataValueMapping.MapCategory = dataValueMappingNode.
                  SelectSingleNode("MapCategory").InnerText;
                dataValueMapping.InputColumn = dataValueMappingNode.
                  SelectSingleNode("InputColumn").InnerText;
                dataValueMapping.ImportDataString = dataValueMappingNode.
                  SelectSingleNode("ImportDataString").InnerText;
                dataValueMapping.MappedString =
                  dataValueMappingNode.SelectSingleNode("MapTo").InnerText;
                m_arrDataValueMapping[count++] = dataValueMapping;
              }

              foreach (XmlNode dataValueMappingNode in
                dataValueMappingNodeListSL)
              {
                DataValueMappingInfo dataValueMapping =
                  new DataValueMappingInfo();
                dataValueMapping.MapCategory =
                  dataValueMappingNode.SelectSingleNode("MapCategory").InnerText;
                dataValueMapping.InputColumn = dataValueMappingNode.
                  SelectSingleNode("InputColumn").InnerText;
                dataValueMapping.ImportDataString = dataValueMappingNode.
                  SelectSingleNode("ImportDataString").InnerText;
                dataValueMapping.MappedString =
                  dataValueMappingNode.SelectSingleNode("MapTo").InnerText;
                m_arrDataValueMapping[count++] = dataValueMapping;
              }
            }
          }
        }
      }
      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::LoadMappingInformation", "Error: " + e.Message);
        throw;
      }
      finally { TraceMe.Exit((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::LoadMappingInformation"); }
    }

    /// <summary>
    /// Returns the target column name for a worksheet and input header, plus its display name and
    /// default value, by first exact, case-sensitive match in columnMappings. No match returns
    /// empty strings, and callers treat an empty name as "column not imported".
    /// </summary>
    private string GetMappedColumnName(string worksheetName, string
      inputColumnName, out string columnDisplayName, out string
      columnDefaultValue)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_HIGH_LEVEL,
          "ImportWizardPage::GetMappedColumnName");
        string mappedColumnName = string.Empty;
        columnDisplayName = string.Empty;
        columnDefaultValue = string.Empty;

        // For PKwithLIMS, headers starting with ~peaknam or ~peakcon pass through as their own
        // name and display name without any mapping entry.
        if (m_StudyType == "PKwithLIMS")
        {
          if (inputColumnName.StartsWith("~peaknam") ||
            inputColumnName.StartsWith("~peakcon"))
          {
            mappedColumnName = inputColumnName;
            columnDisplayName = inputColumnName;
            return mappedColumnName;
          }
        }

        // Needs LoadMappingInformation to have filled columnMappings; the loop stops at the first
        // matching entry.
        foreach (ColumnMappingInfo columnMapping in columnMappings)
        {
          if (columnMapping.m_WorksheetName.Equals(worksheetName) &&
            columnMapping.m_InputColumnName.Equals(inputColumnName))
          {
            mappedColumnName = columnMapping.m_MappedColumnName;
            columnDisplayName = columnMapping.m_MapColumnDisplayName;
            columnDefaultValue = columnMapping.m_MapColumnDefaultValue;
            break;
          }
        }
        return mappedColumnName;
      }
      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_HIGH_LEVEL,
          "ImportWizardPage::GetMappedColumnName", "Error: " + e.Message);
        throw;
      }
      finally
      {
        TraceMe.Exit((int)TryMe.TraceLevel.ID_HIGH_LEVEL,
          "ImportWizardPage::GetMappedColumnName");
      }
    }

    /// <summary>
    /// Despite the parameter name, this matches the target column (m_MappedColumnName), not the
    /// input header. UpdateSampleInfoForSystemColumns uses it to skip system columns that the map
    /// file already supplies.
    /// </summary>
    private bool IsWorklistSystemColumnMapped(string worksheetName, string
      inputColumnName)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_HIGH_LEVEL,
          "ImportWizardPage::IsWorklistSystemColumnMapped");
        bool isMapped = false;
        foreach (ColumnMappingInfo columnMapping in columnMappings)
        {
          // Comparison is exact and case-sensitive on both the worksheet and the target name.
          if (columnMapping.m_WorksheetName.Equals(worksheetName) &&
            columnMapping.m_MappedColumnName.Equals(inputColumnName))
          {
            isMapped = true;
            break;
          }
        }
        return isMapped;
      }
      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_HIGH_LEVEL,
          "ImportWizardPage::IsWorklistSystemColumnMapped", "Error: " +
          e.Message);
        throw;
      }
      finally
      {
        TraceMe.Exit((int)TryMe.TraceLevel.ID_HIGH_LEVEL,
          "ImportWizardPage::IsWorklistSystemColumnMapped");
      }
    }

    /// <summary>
    /// Example: an entry with MapCategory SampleList, InputColumn Type, ImportDataString "Cal" and
    /// MapTo "Calibration" turns "Cal" in the Type column into "Calibration", while "cal" passes
    /// through unchanged.
    /// </summary>
    private string GetMappedColumnValue(string worksheetName, string
      inputColumnName, string inputColumnValue)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_HIGH_LEVEL,
          "ImportWizardPage::GetMappedColumnValue");
        // A value with no matching mapping is returned unchanged. The category is compared with
        // the literal passed in, such as "SampleList", and the input column with the value's own.
        string mappedColumnValue = inputColumnValue;
        // First match wins; all three comparisons are exact and case-sensitive.
        foreach (DataValueMappingInfo dataValueMapping in
          m_arrDataValueMapping)
        {
          if (dataValueMapping.MapCategory.Equals(worksheetName) &&
            dataValueMapping.InputColumn.Equals(inputColumnName) &&
            dataValueMapping.ImportDataString.Equals(inputColumnValue))
          {
            mappedColumnValue = dataValueMapping.MappedString;
            break;
          }
        }
        return mappedColumnValue;
      }
      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_HIGH_LEVEL,
          "ImportWizardPage::GetMappedColumnValue", "Error: " + e.Message);
        throw;
      }
      finally
      {
        TraceMe.Exit((int)TryMe.TraceLevel.ID_HIGH_LEVEL,
          "ImportWizardPage::GetMappedColumnValue");
      }
    }

    /// <summary>
    /// Reads the workbook through the ACE OLE DB provider in stages. It first checks that the map
    /// defines exactly one input column per required target and no input column twice. It then
    /// turns the compound sheet (OptimizerOnly, ADME) and the sample sheet (ADME) into XML while
    /// collecting per-row errors, and cross-checks groups. The XML is stored in the accessor only
    /// when no data error was collected; otherwise all messages are thrown together.
    /// </summary>
    private void ReadExcelImportFile(string FileName)
    {
      string functionName = "ImportWizardPage.ReadImportFile()";
      TraceMe.Entry((int)TryMe.TraceLevel.ID_DETAILED, functionName);
      try
      {
        bool boolCalibrationOrQCSampleTypeAvailable = false;
        string errMsg = string.Empty;
        string dataErrMsg = string.Empty;

        // HDR=YES makes the first sheet row the column names; IMEX=1 makes the provider return
        // mixed-type columns as text.
        string connString = @"Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + FileName + @";Extended Properties=""Excel 12.0;HDR=YES;IMEX=1;MAXSCANROWS=0""";
        OleDbConnection conn = new OleDbConnection(connString);
        conn.Open();
        try
        {
          // The schema table lists worksheets as tables. Their names are matched in the quoted
          // form built below.
          DataTable allTables = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
          int tablesCount = allTables.Rows.Count;
          int compoundListWorkSheetIdx = -1;
          int sampleListWorkSheetIdx = -1;

          // Example: worksheet "Sample List" is searched for as "'Sample List$'".
          string sCLWSheetName = @"'" + m_CompoundListWorksheetName + @"$'";
          string sSLWSheetName = @"'" + m_SampleListWorksheetName + @"$'";

          for (int i = 0; i < tablesCount; i++)
          {
            string sSheetTableName = allTables.Rows[i][@"TABLE_NAME"].ToString();
            if (sSheetTableName.Equals(sCLWSheetName))
            {
              compoundListWorkSheetIdx = i;
            }
            if (sSheetTableName.Equals(sSLWSheetName))
            {
              sampleListWorkSheetIdx = i;
            }
          }
          // A missing compound sheet is fatal only for OptimizerOnly and ADME, the types that read
          // it below.
          if (compoundListWorkSheetIdx == -1)
          {
            if (m_StudyType.Equals("OptimizerOnly") || m_StudyType.Equals("ADME"))
            {
              throw new System.Exception(string.Format(Resource.IDS_ERR_COMPOUNDLISTWRKSHT_NOT_FOUND, m_CompoundListWorksheetName));
            }
          }

          // A missing sample sheet is fatal only for ADME, the only type that reads it.
          if (sampleListWorkSheetIdx == -1 && m_StudyType.Equals("ADME"))
          {
            throw new System.Exception(string.Format(Resource.IDS_ERR_SAMPLELISTWORKSHEET_NOT_FOUND, m_SampleListWorksheetName));
          }

          ArrayList alCompoundGrpFromCompoundList = null;
          ArrayList alSampleGrpFromSampleList = null;
          ArrayList alSampleName = null;
          ArrayList alSampleType = null;
          ArrayList alSampleGroup = null;
          ArrayList alQuantRefFlag = null;
          ArrayList alCompoundName = null;
          ArrayList alSamplePosition = null;
          ArrayList alCompoundGroup = null;
          ArrayList alFormula = null;
          ArrayList alMass = null;
          ArrayList alCompNameDupCheckKeeper = null;
          ArrayList alSampleConcentration = null;

          // Stage one checks the mapping itself, before any sheet data is read.
          if (columnMappings != null)
          {
            Hashtable htMappedColumns = null;

            // For ADME, each list collects the input columns mapped to one sample target. Null
            // means none was mapped and Count above 1 means several were; both are errors.
            // Concentration is collected for later use but is not required here.
            if (m_StudyType.Equals("ADME"))
            {
              for (int i = 0; i < columnMappings.Length; i++)
              {
                if (m_SampleListWorksheetName.Equals(columnMappings[i].m_WorksheetName))
                {
                  if (@"Sample Name".Equals(columnMappings[i].m_MappedColumnName))
                  {
                    if (alSampleName == null)
                    {
                      alSampleName = new ArrayList();
                    }
                    alSampleName.Add(columnMappings[i].m_InputColumnName);
                  }
                  if (@"Sample Type".Equals(columnMappings[i].m_MappedColumnName))
                  {
                    if (alSampleType == null)
                    {
                      alSampleType = new ArrayList();
                    }
                    alSampleType.Add(columnMappings[i].m_InputColumnName);
                  }
                  if (@"SampleGroup".Equals(columnMappings[i].m_MappedColumnName))
                  {
                    if (alSampleGroup == null)
                    {
                      alSampleGroup = new ArrayList();
                    }
                    alSampleGroup.Add(columnMappings[i].m_InputColumnName);
                  }
                  if (@"Quant Reference Flag".Equals(columnMappings[i].m_MappedColumnName))
                  {
                    if (alQuantRefFlag == null)
                    {
                      alQuantRefFlag = new ArrayList();
                    }
                    alQuantRefFlag.Add(columnMappings[i].m_InputColumnName);
                  }
                  if (@"Concentration".Equals(columnMappings[i].m_MappedColumnName))
                  {
                    if (alSampleConcentration == null)
                    {
                      alSampleConcentration = new ArrayList();
                    }
                    alSampleConcentration.Add(columnMappings[i].m_InputColumnName);
                  }
                }
              }
              // Sample Name, Sample Type, SampleGroup and Quant Reference Flag are the required
              // sample targets.
              if (alSampleName == null)
              {
                errMsg += string.Format(Resource.IDS_ERR_NO_MAPCOLUMN_SPECIFIED, "Sample Name") + Environment.NewLine;
              }
              if (alSampleType == null)
              {
                errMsg += string.Format(Resource.IDS_ERR_NO_MAPCOLUMN_SPECIFIED, "Sample Type") + Environment.NewLine;
              }
              if (alSampleGroup == null)
              {
                errMsg += string.Format(Resource.IDS_ERR_NO_MAPCOLUMN_SPECIFIED, "SampleGroup") + Environment.NewLine;
              }
              if (alQuantRefFlag == null)
              {
                errMsg += string.Format(Resource.IDS_ERR_NO_MAPCOLUMN_SPECIFIED, "Quant Reference Flag") + Environment.NewLine;
              }

              // Several input columns for one target would be ambiguous, because later lookups use
              // only the first ([0]).
              if (alSampleName != null && alSampleName.Count > 1)
              {
                errMsg += string.Format(Resource.IDS_ERR_MORE_MAPCOLUMN_SPECIFIED, "Sample Name") + Environment.NewLine;
              }
              if (alSampleType != null && alSampleType.Count > 1)
              {
                errMsg += string.Format(Resource.IDS_ERR_MORE_MAPCOLUMN_SPECIFIED, "Sample Type") + Environment.NewLine;
              }
              if (alSampleGroup != null && alSampleGroup.Count > 1)
              {
                errMsg += string.Format(Resource.IDS_ERR_MORE_MAPCOLUMN_SPECIFIED, "SampleGroup") + Environment.NewLine;
              }
              if (alQuantRefFlag != null && alQuantRefFlag.Count > 1)
              {
                errMsg += string.Format(Resource.IDS_ERR_MORE_MAPCOLUMN_SPECIFIED, "Quant Reference Flag") + Environment.NewLine;
              }

              // The Hashtable is used only as a set, to report an input column mapped more than
              // once on the sample sheet.
              for (int i = 0; i < columnMappings.Length; i++)
              {
                if (columnMappings[i].m_WorksheetName.Equals(m_SampleListWorksheetName))
                {
                  if (htMappedColumns == null)
                  {
                    htMappedColumns = new Hashtable();
                  }
                  if (!htMappedColumns.Contains(columnMappings[i].m_InputColumnName))
                  {
                    htMappedColumns.Add(columnMappings[i].m_InputColumnName, null);
                  }
                  else
                  {
                    errMsg += string.Format(Resource.IDS_ERR_MORE_INPUTCOLUMN_SPECIFIED, columnMappings[i].m_InputColumnName) + Environment.NewLine;
                  }
                }
              }
              htMappedColumns = null;
            }

            // The compound targets CompoundName, SamplePosition and CompoundGroup are required,
            // along with at least one of Formula or NominalMass.
            if (m_StudyType.Equals("OptimizerOnly") || m_StudyType.Equals("ADME"))
            {
              for (int i = 0; i < columnMappings.Length; i++)
              {
                if (m_CompoundListWorksheetName.Equals(columnMappings[i].m_WorksheetName))
                {
                  if (@"CompoundName".Equals(columnMappings[i].m_MappedColumnName))
                  {
                    if (alCompoundName == null)
                    {
                      alCompoundName = new ArrayList();
                    }
                    alCompoundName.Add(columnMappings[i].m_InputColumnName);
                  }
                  if (@"SamplePosition".Equals(columnMappings[i].m_MappedColumnName))
                  {
                    if (alSamplePosition == null)
                    {
                      alSamplePosition = new ArrayList();
                    }
                    alSamplePosition.Add(columnMappings[i].m_InputColumnName);
                  }
                  if (@"CompoundGroup".Equals(columnMappings[i].m_MappedColumnName))
                  {
                    if (alCompoundGroup == null)
                    {
                      alCompoundGroup = new ArrayList();
                    }
                    alCompoundGroup.Add(columnMappings[i].m_InputColumnName);
                  }
                  if (@"Formula".Equals(columnMappings[i].m_MappedColumnName))
                  {
                    if (alFormula == null)
                    {
                      alFormula = new ArrayList();
                    }
                    alFormula.Add(columnMappings[i].m_InputColumnName);
                  }
                  if (@"NominalMass".Equals(columnMappings[i].m_MappedColumnName))
                  {
                    if (alMass == null)
                    {
                      alMass = new ArrayList();
                    }
                    alMass.Add(columnMappings[i].m_InputColumnName);
                  }
                }
              }

              if (alCompoundName == null)
              {
                errMsg += string.Format(Resource.IDS_ERR_NO_MAPCOLUMN_SPECIFIED, "CompoundName") + Environment.NewLine;
              }
              if (alSamplePosition == null)
              {
                errMsg += string.Format(Resource.IDS_ERR_NO_MAPCOLUMN_SPECIFIED, "SamplePosition") + Environment.NewLine;
              }
              if (alCompoundGroup == null)
              {
                errMsg += string.Format(Resource.IDS_ERR_NO_MAPCOLUMN_SPECIFIED, "CompoundGroup") + Environment.NewLine;
              }

              // Only when both are unmapped; either one alone is enough.
              if (alFormula == null && alMass == null)
              {
                errMsg += Resource.IDS_ERR_NO_FORMULAANDMASS_SPECIFIED;
              }

              if (alCompoundName != null && alCompoundName.Count > 1)
              {
                errMsg += string.Format(Resource.IDS_ERR_MORE_MAPCOLUMN_SPECIFIED, "CompoundName") + Environment.NewLine;
              }
              if (alSamplePosition != null && alSamplePosition.Count > 1)
              {
                errMsg += string.Format(Resource.IDS_ERR_MORE_MAPCOLUMN_SPECIFIED, "SamplePosition") + Environment.NewLine;
              }
              if (alCompoundGroup != null && alCompoundGroup.Count > 1)
              {
                errMsg += string.Format(Resource.IDS_ERR_MORE_MAPCOLUMN_SPECIFIED, "CompoundGroup") + Environment.NewLine;
              }
              if (alFormula != null && alFormula.Count > 1)
              {
                errMsg += string.Format(Resource.IDS_ERR_MORE_MAPCOLUMN_SPECIFIED, "Formula") + Environment.NewLine;
              }
              if (alMass != null && alMass.Count > 1)
              {
                errMsg += string.Format(Resource.IDS_ERR_MORE_MAPCOLUMN_SPECIFIED, "NominalMass") + Environment.NewLine;
              }

              for (int i = 0; i < columnMappings.Length; i++)
              {
                if (columnMappings[i].m_WorksheetName.Equals(m_CompoundListWorksheetName))
                {
                  if (htMappedColumns == null)
                  {
                    htMappedColumns = new Hashtable();
                  }
                  if (!htMappedColumns.Contains(columnMappings[i].m_InputColumnName))
                  {
                    htMappedColumns.Add(columnMappings[i].m_InputColumnName, null);
                  }
                  else
                  {
                    errMsg += string.Format(Resource.IDS_ERR_MORE_INPUTCOLUMN_SPECIFIED, columnMappings[i].m_InputColumnName) + Environment.NewLine;
                  }
                }
              }
              htMappedColumns = null;
            }

            // All mapping problems from both sheets are reported together in one exception.
            if (!errMsg.Equals(string.Empty))
            {
              throw new System.Exception(errMsg);
            }
          }

          #region "Compound List Worksheet Reading"
          // Stage two: each compound row becomes a Compound element whose children are named after
          // the mapped target columns.
          System.Xml.XmlDocument xmlDocCompoundListWorksheet = null;
          if (m_StudyType.Equals("OptimizerOnly") || m_StudyType.Equals("ADME"))
          {
            xmlDocCompoundListWorksheet = new XmlDocument();
            DataSet myDataSet = new DataSet();

            // The index is valid here because a missing compound sheet already threw for these
            // study types. SELECT * fills a single DataTable.
            string sCLSheetTableName = allTables.Rows[compoundListWorkSheetIdx][@"TABLE_NAME"].ToString();
            OleDbDataAdapter myOleDbDataAdapter = new OleDbDataAdapter(@" SELECT * FROM [" + sCLSheetTableName + @"]", conn);
            myOleDbDataAdapter.Fill(myDataSet);
            int countOfTables = myDataSet.Tables.Count;

            bool boolOptimizerFlagErrorShown = false;
            xmlDocCompoundListWorksheet.LoadXml(@"<?xml version=""1.0"" encoding=""UTF-8"" ?><CompoundList></CompoundList>");
            XmlNode compoundListNode = xmlDocCompoundListWorksheet.SelectSingleNode("//CompoundList");
            string[] fieldNamesInOrder = null;
            foreach (System.Data.DataTable workSheetTable in myDataSet.Tables)
            {
              bool boolAssignedFieldNames = false;
              bool boolAssignedFieldValues = false;
              // Column names come either from the provider's header row, when there are no
              // commented lines, or from the first non-empty row found below.
              fieldNamesInOrder = new string[workSheetTable.Columns.Count];

              // With no commented lines the HDR=YES header row already supplies the names.
              if (m_SampleListInputFileCommentedLines == 0)
              {
                int count = 0;
                foreach (DataColumn dc in workSheetTable.Columns)
                {
                  fieldNamesInOrder[count++] = dc.ColumnName;
                }
                boolAssignedFieldNames = true;
              }
              else if (m_SampleListInputFileCommentedLines > 0 && workSheetTable.Rows[m_SampleListInputFileCommentedLines - 1].ItemArray != null)
              {
                // The provider consumed sheet row 1 as headers, so with N = 3 the search starts at
                // table row 2, which is sheet row 4. The first row that is neither empty nor a
                // comment supplies the names.
                for (int rowCount = m_SampleListInputFileCommentedLines - 1; rowCount < workSheetTable.Rows.Count; rowCount++)
                {
                  object[] fieldValues = workSheetTable.Rows[rowCount].ItemArray;
                  if (!AllFieldsEmpty(fieldValues))
                  {
                    if (!boolAssignedFieldValues)
                    {
                      int count = 0;
                      foreach (object workSheetField in workSheetTable.Rows[rowCount].ItemArray)
                      {
                        string fieldValue = workSheetField.ToString();
                        fieldNamesInOrder[count++] = fieldValue;
                      }
                      boolAssignedFieldValues = true;
                      break;
                    }
                  }
                }
              }

              bool bSamplePositionFound = false;
              bool bCompoundListGrpFromCompoundListFound = false;
              bool bCompoundNameFound = false;
              int compoundNameIndex = -1;
              int masskIndex = -1;
              int formulakIndex = -1;
              bool bFormulaOrMassFound = false;
              bool bFormulaOrMassFound_Value = false;
              // Header validation: records the positions of the name, formula and mass columns and
              // checks that the required headers exist in the sheet.
              if (boolAssignedFieldValues || boolAssignedFieldNames)
              {
                for (int index = 0; index < fieldNamesInOrder.Length; index++)
                {
                  if (alCompoundName != null && !bCompoundNameFound)
                  {
                    if (fieldNamesInOrder[index].Equals(alCompoundName[0].ToString()))
                    {
                      bCompoundNameFound = true;
                      compoundNameIndex = index;
                    }
                  }
                  if (alSamplePosition != null && !bSamplePositionFound)
                  {
                    if (fieldNamesInOrder[index].Equals(alSamplePosition[0].ToString()))
                    {
                      bSamplePositionFound = true;
                    }
                  }
                  if (alCompoundGroup != null && !bCompoundListGrpFromCompoundListFound)
                  {
                    if (fieldNamesInOrder[index].Equals(alCompoundGroup[0].ToString()))
                    {
                      bCompoundListGrpFromCompoundListFound = true;
                    }
                  }
                  if (alFormula != null && !bFormulaOrMassFound)
                  {
                    if (fieldNamesInOrder[index].Equals(alFormula[0].ToString()))
                    {
                      bFormulaOrMassFound = true;
                      formulakIndex = index;
                    }
                  }
                  if (alMass != null && !bFormulaOrMassFound_Value)
                  {
                    if (fieldNamesInOrder[index].Equals(alMass[0].ToString()))
                    {
                      bFormulaOrMassFound_Value = true;
                      masskIndex = index;
                    }
                  }
                }

                // A header named in the map but missing from the sheet is collected for every
                // required compound column before the throw below.
                if (alCompoundName != null && !bCompoundNameFound)
                {
                  errMsg += string.Format(Resource.IDS_ERR_NO_INPUTFILE_COLUMN_SPECIFIED, alCompoundName[0].ToString()) + Environment.NewLine;
                }

                if (alSamplePosition != null && !bSamplePositionFound)
                {
                  errMsg += string.Format(Resource.IDS_ERR_NO_INPUTFILE_COLUMN_SPECIFIED, alSamplePosition[0].ToString()) + Environment.NewLine;
                }

                if (alCompoundGroup != null && !bCompoundListGrpFromCompoundListFound)
                {
                  errMsg += string.Format(Resource.IDS_ERR_NO_INPUTFILE_COLUMN_SPECIFIED, alCompoundGroup[0].ToString()) + Environment.NewLine;
                }

                // At least one of the mass or formula headers must be present in the sheet.
                if (!bFormulaOrMassFound && !bFormulaOrMassFound_Value)
                {
                  errMsg += string.Format(Resource.IDS_ERR_NO_INPUTFILE_FORMULAMASS_SPECIFIED, "Compound Mass", "Compound Formula") + Environment.NewLine;
                }

                if (!errMsg.Equals(string.Empty))
                {
                  throw new System.Exception(errMsg);
                }
              }

              // A non-empty default for the mass column, or else for the formula column, turns off
              // the per-row check that each compound has a formula or a mass.
              bool bFormulaIDAvailableinCLWS = false;
              string strColumnDefaultValue = string.Empty;
              string strColumnDisplayName = string.Empty;
              if (masskIndex != -1)
              {
                GetMappedColumnName(m_CompoundListWorksheetName, fieldNamesInOrder[masskIndex], out strColumnDisplayName, out strColumnDefaultValue);
                if (!string.IsNullOrEmpty(strColumnDefaultValue))
                {
                  bFormulaIDAvailableinCLWS = true;
                }
              }
              if (formulakIndex != -1 && !bFormulaIDAvailableinCLWS)
              {
                GetMappedColumnName(m_CompoundListWorksheetName, fieldNamesInOrder[formulakIndex], out strColumnDisplayName, out strColumnDefaultValue);
                if (!string.IsNullOrEmpty(strColumnDefaultValue))
                {
                  bFormulaIDAvailableinCLWS = true;
                }
              }

              // rowcount is 1-based, so rows before table index N-1 are skipped. Table index N-1
              // is the same start as the header search above. Empty rows and rows whose first cell
              // starts with the comment marker are also skipped.
              int rowcount = 0;
              foreach (DataRow dr in workSheetTable.Rows)
              {
                rowcount = rowcount + 1;
                object[] fieldValues = dr.ItemArray;
                if (AllFieldsEmpty(fieldValues))
                {
                }
                else if (rowcount < m_SampleListInputFileCommentedLines)
                {
                }
                else
                {
                  // When headers came from the row search, the first accepted row is that header
                  // row again; it resets the names instead of becoming a compound.
                  if (!boolAssignedFieldNames)
                  {
                    int count = 0;
                    foreach (object workSheetField in dr.ItemArray)
                    {
                      string fieldValue = workSheetField.ToString();
                      fieldNamesInOrder[count++] = fieldValue;
                    }
                    boolAssignedFieldNames = true;
                  }
                  else
                  {
                    bool boolCalculateFormulaOrMassErrorShown = false;
                    // One Compound element per data row; unmapped columns add nothing to it.
                    XmlNode node = xmlDocCompoundListWorksheet.CreateNode(XmlNodeType.Element, @"Compound", "");
                    for (int index = 0; index < fieldNamesInOrder.Length; index++)
                    {
                      string sColumnDisplayName = string.Empty;
                      string sColumnDefaultValue = string.Empty;
                      // An empty target name means the header is not mapped, so the cell is
                      // ignored.
                      string strMappedColumnName = GetMappedColumnName(m_CompoundListWorksheetName, fieldNamesInOrder[index], out sColumnDisplayName, out sColumnDefaultValue);
                      if (!string.IsNullOrEmpty(strMappedColumnName))
                      {
                        string sFieldValue = dr.ItemArray[index].ToString();
                        // The mapping default stands in for an empty cell in the checks below.
                        if (string.IsNullOrEmpty(sFieldValue) && !string.IsNullOrEmpty(sColumnDefaultValue))
                        {
                          sFieldValue = sColumnDefaultValue;
                        }

                        // Compound names must be unique; raw cell values are compared with Equals.
                        // For example, "Caffeine" on two rows reports the second one. An empty
                        // name is reported only once per sheet.
                        if (strMappedColumnName.Equals(@"CompoundName"))
                        {
                          if (alCompNameDupCheckKeeper == null)
                          {
                            alCompNameDupCheckKeeper = new ArrayList();
                          }
                          if (!string.IsNullOrEmpty(sFieldValue))
                          {
                            if (alCompNameDupCheckKeeper.Contains(dr.ItemArray[index]))
                            {
                              dataErrMsg += string.Format(Resource.IDS_ERR_DUPLICATE_COMPOUNDNAME, dr.ItemArray[index]) + Environment.NewLine;
                            }
                            else
                            {
                              alCompNameDupCheckKeeper.Add(dr.ItemArray[index]);
                            }
                          }
                          else
                          {
                            // boolOptimizerFlagErrorShown keeps a sheet with many unnamed
                            // compounds from repeating the same message.
                            if (!boolOptimizerFlagErrorShown)
                            {
                              boolOptimizerFlagErrorShown = true;
                              dataErrMsg += string.Format(Resource.IDS_ERR_NO_VALUE_SPECIFICATION, fieldNamesInOrder[index]) + Environment.NewLine;

                            }
                          }
                        }
                        // Each compound needs a sample position; the message names the compound
                        // through compoundNameIndex.
                        if (strMappedColumnName.Equals(@"SamplePosition") && string.IsNullOrEmpty(sFieldValue))
                        {
                          dataErrMsg += string.Format(Resource.IDS_ERR_NO_VALUE_COMPOUNDLIST_SPECIFICATION,
                            fieldNamesInOrder[index], dr.ItemArray[compoundNameIndex].ToString()) + Environment.NewLine;
                        }
                        // A group cell may hold several comma-separated groups. Each distinct
                        // group is collected for the cross-check against sample groups at the end.
                        if (strMappedColumnName.Equals(@"CompoundGroup"))
                        {
                          if (alCompoundGrpFromCompoundList == null)
                          {
                            alCompoundGrpFromCompoundList = new ArrayList();
                          }
                          if (!string.IsNullOrEmpty(sFieldValue))
                          {
                            // Example: "A,B,A" fails the repeat check; "A,B" passes.
                            if (!ValidateDuplicates(sFieldValue))
                            {
                              dataErrMsg += string.Format(Resource.IDS_ERR_DUPLICATE_COMPOUND_GROUP_VALUE,
                                fieldNamesInOrder[index], dr.ItemArray[compoundNameIndex].ToString()) + Environment.NewLine;
                            }
                            string[] splitCompoundGrp = sFieldValue.Split(',');
                            foreach (string sCompoundGrp in splitCompoundGrp)
                            {
                              if (!alCompoundGrpFromCompoundList.Contains(sCompoundGrp))
                              {
                                alCompoundGrpFromCompoundList.Add(sCompoundGrp);
                              }
                            }
                          }
                          else
                          {
                            dataErrMsg += string.Format(Resource.IDS_ERR_NO_VALUE_COMPOUNDLIST_SPECIFICATION,
                              fieldNamesInOrder[index], dr.ItemArray[compoundNameIndex].ToString()) + Environment.NewLine;
                          }
                        }
                        // Whichever of formula and mass comes first in column order runs the
                        // either-or check, and boolCalculateFormulaOrMassErrorShown stops the
                        // other column repeating it for the same row. For example, an empty
                        // formula with mass "180" passes, while both empty give one error naming
                        // the compound.
                        if (!boolCalculateFormulaOrMassErrorShown && !bFormulaIDAvailableinCLWS && strMappedColumnName.Equals(@"Formula"))
                        {
                          if (string.IsNullOrEmpty(sFieldValue))
                          {
                            if (!bFormulaOrMassFound_Value || (bFormulaOrMassFound_Value && string.IsNullOrEmpty(dr.ItemArray[masskIndex].ToString())))
                            {
                              dataErrMsg += string.Format(Resource.IDS_ERR_EITHERCOMPOUNDMASSFORMULA_VALUE, dr.ItemArray[compoundNameIndex].ToString()) + Environment.NewLine;
                              boolCalculateFormulaOrMassErrorShown = true;
                            }
                            else
                            {
                              boolCalculateFormulaOrMassErrorShown = true;
                            }
                          }
                          else
                          {
                            boolCalculateFormulaOrMassErrorShown = true;
                          }
                        }
                        if (!boolCalculateFormulaOrMassErrorShown && !bFormulaIDAvailableinCLWS && strMappedColumnName.Equals(@"NominalMass"))
                        {
                          if (string.IsNullOrEmpty(sFieldValue))
                          {
                            if (!bFormulaOrMassFound || (bFormulaOrMassFound && string.IsNullOrEmpty(dr.ItemArray[formulakIndex].ToString())))
                            {
                              dataErrMsg += string.Format(Resource.IDS_ERR_EITHERCOMPOUNDMASSFORMULA_VALUE, dr.ItemArray[compoundNameIndex].ToString()) + Environment.NewLine;
                              boolCalculateFormulaOrMassErrorShown = true;
                            }
                            else
                            {
                              boolCalculateFormulaOrMassErrorShown = true;
                            }
                          }
                          else
                          {
                            boolCalculateFormulaOrMassErrorShown = true;
                          }
                        }
                        // The element text is the trimmed cell value.
                        XmlNode childNode = xmlDocCompoundListWorksheet.CreateNode(XmlNodeType.Element, strMappedColumnName, "");
                        childNode.InnerText = dr.ItemArray[index].ToString().Trim();
                        node.AppendChild(childNode);
                      }
                    }
                    compoundListNode.AppendChild(node);
                  }
                }
              }
            }
          }

          #endregion
          #region "Sample List Worksheet Reading"
          // Stage three, ADME only: each sample row becomes a SampleInfo element built from a
          // template of Field nodes.
          System.Xml.XmlDocument xmlDocSampleListWorksheet = null;

          if (m_StudyType.Equals("ADME"))
          {
            xmlDocSampleListWorksheet = new XmlDocument();
            DataSet myDataSet = new DataSet();

            // Valid because a missing sample sheet already threw for ADME.
            string sSLSheetTableName = allTables.Rows[sampleListWorkSheetIdx][@"TABLE_NAME"].ToString();
            OleDbDataAdapter myOleDbDataAdapter = new OleDbDataAdapter(@" SELECT * FROM [" + sSLSheetTableName + @"]", conn);
            myOleDbDataAdapter.Fill(myDataSet);
            int countOfTables = myDataSet.Tables.Count;

            bool boolSampleNameError = false;
            xmlDocSampleListWorksheet.LoadXml(@"<?xml version=""1.0"" encoding=""UTF-8"" ?><SampleList></SampleList>");

            XmlNode sampleListNode = xmlDocSampleListWorksheet.SelectSingleNode("//SampleList");
            string[] fieldNamesInOrder = null;
            foreach (System.Data.DataTable workSheetTable in myDataSet.Tables)
            {
              bool boolAssignedFieldNames = false;
              bool boolAssignedFieldValues = false;
              // Same header resolution as the compound sheet, using the same commented-line count.
              fieldNamesInOrder = new string[workSheetTable.Columns.Count];

              if (m_SampleListInputFileCommentedLines == 0)
              {
                int count = 0;
                foreach (DataColumn dc in workSheetTable.Columns)
                {
                  fieldNamesInOrder[count++] = dc.ColumnName;
                }
                boolAssignedFieldNames = true;
              }
              else if (m_SampleListInputFileCommentedLines > 0 && workSheetTable.Rows[m_SampleListInputFileCommentedLines - 1].ItemArray != null)
              {
                for (int rowCount = m_SampleListInputFileCommentedLines - 1; rowCount < workSheetTable.Rows.Count; rowCount++)
                {
                  object[] fieldValues = workSheetTable.Rows[rowCount].ItemArray;
                  if (!AllFieldsEmpty(fieldValues))
                  {
                    if (!boolAssignedFieldValues)
                    {
                      int count = 0;
                      foreach (object workSheetField in workSheetTable.Rows[rowCount].ItemArray)
                      {
                        string fieldValue = workSheetField.ToString();
                        fieldNamesInOrder[count++] = fieldValue;
                      }
                      boolAssignedFieldValues = true;
                      break;
                    }
                  }
                }
              }

              // Name, type and group columns record the first header match; the quant reference
              // flag and concentration columns keep the last match.
              bool bSampleNameFound = false;
              bool bSampleTypeValueFound = false;
              bool bSampleGrpFromSampleListFound = false;
              int iSampleTypeColIdx = -1;
              int iSampleGrpFromSampleListColIdx = -1;
              int iQuantRefFlagColIdx = -1;
              int iConcentrationColIdx = -1;
              int iSampleNameColIdx = -1;
              bool boolSampleTypeErrorShown = false;
              ArrayList alQuantRefFlagDupCheckKeeper = null;

              if (boolAssignedFieldValues || boolAssignedFieldNames)
              {
                for (int index = 0; index < fieldNamesInOrder.Length; index++)
                {
                  if (alSampleName != null && !bSampleNameFound &&
                    fieldNamesInOrder[index].Equals(alSampleName[0].ToString()))
                  {
                    bSampleNameFound = true;
                    iSampleNameColIdx = index;
                  }
                  if (alSampleType != null && !bSampleTypeValueFound &&
                    fieldNamesInOrder[index].Equals(alSampleType[0].ToString()))
                  {
                    bSampleTypeValueFound = true;
                    iSampleTypeColIdx = index;
                  }
                  if (alSampleGroup != null && !bSampleGrpFromSampleListFound &&
                    fieldNamesInOrder[index].Equals(alSampleGroup[0].ToString()))
                  {
                    bSampleGrpFromSampleListFound = true;
                    iSampleGrpFromSampleListColIdx = index;
                  }
                  // No found flag here, so a later header with the same text overrides an earlier
                  // one.
                  if (alQuantRefFlag != null &&
                    fieldNamesInOrder[index].Equals(alQuantRefFlag[0].ToString()))
                  {
                    iQuantRefFlagColIdx = index;
                  }
                  if (alSampleConcentration != null &&
                    fieldNamesInOrder[index].Equals(alSampleConcentration[0].ToString()))
                  {
                    iConcentrationColIdx = index;
                  }
                }

                if (alSampleName != null && !bSampleNameFound)
                {
                  errMsg += string.Format(Resource.IDS_ERR_NO_INPUTFILE_COLUMN_SPECIFIED, alSampleName[0].ToString()) + Environment.NewLine;
                }
                if (alSampleType != null && !bSampleTypeValueFound)
                {
                  errMsg += string.Format(Resource.IDS_ERR_NO_INPUTFILE_COLUMN_SPECIFIED, alSampleType[0].ToString()) + Environment.NewLine;
                }
                if (alSampleGroup != null && !bSampleGrpFromSampleListFound)
                {
                  errMsg += string.Format(Resource.IDS_ERR_NO_INPUTFILE_COLUMN_SPECIFIED, alSampleGroup[0].ToString()) + Environment.NewLine;
                }
                // The quant reference flag header is required even though the other checks depend
                // on their mapping lists.
                if (iQuantRefFlagColIdx == -1)
                {
                  errMsg += string.Format(Resource.IDS_ERR_NO_INPUTFILE_COLUMN_SPECIFIED, "Quant Reference Flag") + Environment.NewLine;
                }
                if (!errMsg.Equals(string.Empty))
                {
                  throw new System.Exception(errMsg);
                }
              }

              // The template is built once per sheet and updated in place for each row; every
              // row's SampleInfo is copied from its state at that moment.
              string strFirstPageInformationNodes = GetDefaultSampleInfoXMLString();
              int rowcount = 0;
              {
                // Maps each sample group to the quant reference flag of the one row that flagged
                // it.
                Hashtable htSampleGrpAndCorrespoingValue = null;
                foreach (DataRow dr in workSheetTable.Rows)
                {
                  rowcount = rowcount + 1;
                  object[] fieldValues = dr.ItemArray;
                  if (AllFieldsEmpty(fieldValues))
                  {
                  }
                  else if (rowcount < m_SampleListInputFileCommentedLines)
                  {
                  }
                  else
                  {
                    if (!boolAssignedFieldNames)
                    {
                      int count = 0;
                      foreach (object workSheetField in dr.ItemArray)
                      {
                        string fieldValue = workSheetField.ToString();
                        fieldNamesInOrder[count++] = fieldValue;
                      }
                      boolAssignedFieldNames = true;
                    }
                    else
                    {
                      for (int index = 0; index < fieldNamesInOrder.Length; index++)
                      {
                        string sColumnDisplayName = string.Empty;
                        string sColumnDefaultValue = string.Empty;

                        string strMappedColumnName = GetMappedColumnName(m_SampleListWorksheetName, fieldNamesInOrder[index], out sColumnDisplayName, out sColumnDefaultValue);
                        if (!string.IsNullOrEmpty(strMappedColumnName))
                        {
                          // Order matters: the cell is trimmed, then translated through the value
                          // mappings, then replaced by the default only if it is still empty.
                          string sFieldValue = dr.ItemArray[index].ToString().Trim();
                          sFieldValue = GetMappedColumnValue(@"SampleList", fieldNamesInOrder[index], sFieldValue);
                          if (string.IsNullOrEmpty(sFieldValue) && !string.IsNullOrEmpty(sColumnDefaultValue))
                          {
                            sFieldValue = sColumnDefaultValue;
                          }

                          // Example: "run1.d" passes validation and is kept as is; "sub\run1.d"
                          // becomes the study path plus "sub\run1.d"; "D:\data\run1.d" stays
                          // itself, because Path.Combine keeps a rooted second argument. Any
                          // exception in validation becomes a bad file name message.
                          if (strMappedColumnName.Equals(@"Data File"))
                          {
                            //Check for data file path for full path
                            try
                            {
                              bool boolDataFileNameIsIncorrect = false;
                              string strTemp = sFieldValue;
                              strTemp = Path.Combine(m_StudyPath, sFieldValue);
                              ValidateFileName(ref strTemp, ref boolDataFileNameIsIncorrect);
                              if (boolDataFileNameIsIncorrect == true)
                              {
                                dataErrMsg += string.Format(Resource.IDS_ERR_NO_DATAFILENAME_INCORRECT,
                                  sFieldValue) + Environment.NewLine;
                              }
                              else
                              {
                                if (sFieldValue.Contains(System.IO.Path.DirectorySeparatorChar.ToString()))
                                {
                                  sFieldValue = strTemp;
                                }
                              }
                            }
                            catch
                            {
                              dataErrMsg += string.Format(Resource.IDS_ERR_NO_DATAFILENAME_INCORRECT,
                                  sFieldValue) + Environment.NewLine;
                            }
                          }
                          // A missing sample name is reported once per sheet.
                          if (strMappedColumnName.Equals(@"Sample Name"))
                          {
                            if (string.IsNullOrEmpty(sFieldValue))
                            {
                              if (!boolSampleNameError)
                              {
                                boolSampleNameError = true;
                                dataErrMsg += string.Format(Resource.IDS_ERR_NO_VALUE_SPECIFICATION, fieldNamesInOrder[index]) + Environment.NewLine;
                              }
                            }
                          }
                          // Accepted flag values are X, YES and TRUE in any case, or empty. Any
                          // other value is reported with the sample name.
                          if (strMappedColumnName.Equals(@"Quant Reference Flag"))
                          {
                            if (!sFieldValue.Equals(@"X", StringComparison.OrdinalIgnoreCase) &&
                                !sFieldValue.Equals(@"YES", StringComparison.OrdinalIgnoreCase) &&
                                !sFieldValue.Equals(@"TRUE", StringComparison.OrdinalIgnoreCase) &&
                                !string.IsNullOrEmpty(sFieldValue))
                            {
                              dataErrMsg += string.Format(Resource.IDS_ERR_INVALIDVALUE_QUANTREFERENCEFLAG, sFieldValue, dr.ItemArray[iSampleNameColIdx]) + Environment.NewLine;
                            }
                            if (alQuantRefFlagDupCheckKeeper == null)
                            {
                              alQuantRefFlagDupCheckKeeper = new ArrayList();
                            }
                            if (!string.IsNullOrEmpty(sFieldValue))
                            {
                              alQuantRefFlagDupCheckKeeper.Add(sFieldValue);
                            }
                          }
                          // Each comma-separated group is collected. When the row's mapped flag is
                          // non-empty, the group is registered with that flag. For example, rows
                          // (A, X) and (A, X) report a duplicate flag for A, while rows (A, X) and
                          // (B, empty) later report B as unflagged.
                          if (strMappedColumnName.Equals(@"SampleGroup"))
                          {
                            if (alSampleGrpFromSampleList == null)
                            {
                              alSampleGrpFromSampleList = new ArrayList();
                            }
                            if (!string.IsNullOrEmpty(sFieldValue))
                            {
                              string[] splitSampleGrp = sFieldValue.Split(',');
                              foreach (string sSampleGrp in splitSampleGrp)
                              {
                                if (!alSampleGrpFromSampleList.Contains(sSampleGrp))
                                {
                                  alSampleGrpFromSampleList.Add(sSampleGrp);
                                }
                                // Re-reads the flag cell through the value mappings, so only a
                                // flag that is still non-empty after translation counts.
                                if (iQuantRefFlagColIdx != -1 &&
                                  !string.IsNullOrEmpty(GetMappedColumnValue(@"SampleList", fieldNamesInOrder[iQuantRefFlagColIdx], dr.ItemArray[iQuantRefFlagColIdx].ToString())))
                                {
                                  //Only a filled quant reference flag registers the group
                                  //for further validation.
                                  if (htSampleGrpAndCorrespoingValue == null)
                                  {
                                    htSampleGrpAndCorrespoingValue = new Hashtable();
                                  }
                                  if (!htSampleGrpAndCorrespoingValue.ContainsKey(sSampleGrp))
                                  {
                                    string strMappedQuantRefFlag = GetMappedColumnValue(@"SampleList", fieldNamesInOrder[iQuantRefFlagColIdx], dr.ItemArray[iQuantRefFlagColIdx].ToString());
                                    htSampleGrpAndCorrespoingValue.Add(sSampleGrp, strMappedQuantRefFlag);
                                  }
                                  else
                                  {
                                    dataErrMsg += string.Format(Resource.IDS_ERR_DUPLICATE_QUANTREFERENCEFLAG_SPECIFICATION, sSampleGrp) + Environment.NewLine;
                                  }
                                }
                              }
                            }
                            else
                            {
                              dataErrMsg += string.Format(Resource.IDS_ERR_NO_VALUE_SAMPLELIST_SPECIFICATION,
                                fieldNamesInOrder[index], dr.ItemArray[iSampleNameColIdx]) + Environment.NewLine;
                            }
                          }
                          // A non-empty type is required on each row. Calibration and QC rows also
                          // need a concentration: either the cell holds one or the concentration
                          // mapping has a default.
                          if (strMappedColumnName.Equals(@"Sample Type"))
                          {
                            if (!string.IsNullOrEmpty(sFieldValue))
                            {
                              if (sFieldValue.Equals(@"Calibration") || sFieldValue.Equals(@"QC"))
                              {
                                //This section takes care if there is any concentration column specified with/without value in column.
                                if (sFieldValue.Equals(@"Calibration"))
                                {
                                  if (!boolCalibrationOrQCSampleTypeAvailable)
                                  {
                                    boolCalibrationOrQCSampleTypeAvailable = true;
                                  }
                                }
                                // A concentration column is present in the sheet, so only this
                                // row's cell and the mapping default are checked.
                                if (iConcentrationColIdx != -1)
                                {
                                  if (string.IsNullOrEmpty(dr.ItemArray[iConcentrationColIdx].ToString()))
                                  {
                                    string sStrColDisplayName = string.Empty;
                                    string sStrColDefaultValue = string.Empty;
                                    GetMappedColumnName(m_SampleListWorksheetName, alSampleConcentration[0].ToString(), out sStrColDisplayName, out sStrColDefaultValue);
                                    if (string.IsNullOrEmpty(sStrColDefaultValue))
                                    {
                                      dataErrMsg += string.Format(Resource.IDS_ERR_NO_CONCENTRATION_SPECIFICATION,
                                        dr.ItemArray[iSampleTypeColIdx], dr.ItemArray[iSampleNameColIdx]) + Environment.NewLine;
                                    }
                                  }
                                }
                                else if (!boolSampleTypeErrorShown)
                                {
                                  // No concentration column in the sheet: reported once per sheet,
                                  // distinguishing "not mapped" from "mapped but not in the
                                  // sheet".
                                  if (alSampleConcentration == null)
                                  {
                                    dataErrMsg += string.Format(Resource.IDS_ERR_NO_MAPCOLUMN_SPECIFIED, "Concentration") + Environment.NewLine;
                                  }
                                  else
                                  {
                                    dataErrMsg += string.Format(Resource.IDS_ERR_NO_INPUTFILE_COLUMN_SPECIFIED,
                                      "Concentration") + Environment.NewLine;
                                  }
                                  boolSampleTypeErrorShown = true;
                                }
                              }
                            }
                            else
                            {
                              dataErrMsg += string.Format(Resource.IDS_ERR_NO_VALUE_SAMPLELIST_SPECIFICATION,
                                fieldNamesInOrder[index], dr.ItemArray[iSampleNameColIdx]) + Environment.NewLine;
                            }
                          }

                          // Writes the value into the Field whose Name and DisplayName match this
                          // mapping.
                          UpdateSampleInfoXMLString(strMappedColumnName, sColumnDisplayName, sFieldValue, ref strFirstPageInformationNodes);
                        }
                      }

                      //Update the Xml document to add the FirstPage tag
                      XmlNode node = xmlDocSampleListWorksheet.CreateNode(XmlNodeType.Element, @"SampleInfo", "");
                      // The template is a separate XmlDocument, so its inner XML is copied as text
                      // into a node of the sample list document.
                      XmlDocument xmlDoc = new XmlDocument();
                      xmlDoc.LoadXml(strFirstPageInformationNodes);
                      node.InnerXml = xmlDoc.SelectSingleNode("SampleInfo").InnerXml;
                      sampleListNode.AppendChild(node);
                    }
                  }
                }

                // Only Calibration rows, not QC rows, require at least one compound marked as an
                // internal standard. The compound document exists because ADME also reads the
                // compound sheet.
                if (boolCalibrationOrQCSampleTypeAvailable)
                {
                  if (!ValidateISTDValues(xmlDocCompoundListWorksheet))
                  {
                    dataErrMsg += Resource.IDS_ERR_NO_ISDT_VALUE;
                  }
                }

                // Every collected sample group needs a flagged row; each group without one is
                // reported.
                if ((iQuantRefFlagColIdx != -1) && (htSampleGrpAndCorrespoingValue != null))
                {
                  for (int index = 0; index < alSampleGrpFromSampleList.Count; index++)
                  {
                    if (!htSampleGrpAndCorrespoingValue.ContainsKey(alSampleGrpFromSampleList[index]))
                    {
                      dataErrMsg += string.Format(Resource.IDS_ERR_NO_QUANTREFERENCEFLAG_SPECIFICATION,
                      alSampleGrpFromSampleList[index].ToString()) + Environment.NewLine;
                    }
                  }
                }
                // When no row flagged any group, one general message replaces the per-group
                // messages.
                if ((iQuantRefFlagColIdx != -1) && (htSampleGrpAndCorrespoingValue == null) &&
                  (iSampleGrpFromSampleListColIdx != -1) && (alSampleGrpFromSampleList != null) &&
                  (alSampleGrpFromSampleList.Count != 0))
                {
                  dataErrMsg += string.Format(Resource.IDS_ERR_NO_QUANTREFERENCEFLAG_ANYGROUP_SPECIFICATION) + Environment.NewLine;
                }
              }
            }
          }
          #endregion

          // Compound groups and sample groups must match as sets. Each direction reports only its
          // first mismatch.
          if (m_StudyType.Equals("ADME"))
          {
            if ((alCompoundGrpFromCompoundList != null) && (alSampleGrpFromSampleList != null))
            {
              for (int index = 0; index < alCompoundGrpFromCompoundList.Count; index++)
              {
                if (!alSampleGrpFromSampleList.Contains(alCompoundGrpFromCompoundList[index]))
                {
                  dataErrMsg += string.Format(Resource.IDS_ERR_MISMATCH_COMPOUNDSAMPLEGROUP, alCompoundGrpFromCompoundList[index].ToString()) + Environment.NewLine;
                  break;
                }
              }
              for (int index = 0; index < alSampleGrpFromSampleList.Count; index++)
              {
                if (!alCompoundGrpFromCompoundList.Contains(alSampleGrpFromSampleList[index]))
                {
                  dataErrMsg += string.Format(Resource.IDS_ERR_MISMATCH_SAMPLECOMPOUNDGROUP, alSampleGrpFromSampleList[index].ToString()) + Environment.NewLine;
                  break;
                }
              }
            }
          }

          // Partial results are never published: both lists are stored only when no data error was
          // found.
          if (string.IsNullOrEmpty(dataErrMsg))
          {
            if (m_StudyType.Equals("OptimizerOnly") || m_StudyType.Equals("ADME"))
            {
              m_pStudyDataAccessor.Set(@"StudyCompoundList", xmlDocCompoundListWorksheet.InnerXml);
            }
            if (m_StudyType.Equals("ADME"))
            {
              m_pStudyDataAccessor.Set(@"StudySampleList", xmlDocSampleListWorksheet.InnerXml);
            }
          }
          else
          {
            throw new System.Exception(dataErrMsg);
          }
        }
        catch
        {
          throw;
        }
        finally
        {
          // The OLE DB connection is closed on success and on failure.
          conn.Close();
        }
      }
      catch (System.Exception e)
      {
        TraceMe.TraceException((int)TryMe.TraceLevel.ID_DETAILED, functionName, e.ToString());
        throw;
      }
      finally
      {
        TraceMe.Exit((int)TryMe.TraceLevel.ID_DETAILED, functionName);
      }
    }


    /// <summary>
    /// Returns true for rows to skip: a null or empty array, a row whose first cell starts with the
    /// comment marker, or a row whose every cell prints as empty. DBNull prints as an empty string,
    /// so blank worksheet cells count as empty.
    /// </summary>
    private bool AllFieldsEmpty(object[] fieldValues)
    {
      bool bAllFieldsEmpty = true;
      if (fieldValues != null && fieldValues.Length > 0)
      {
        // With the default marker, a row starting "//notes" is skipped even if later cells hold
        // values.
        if (fieldValues.GetValue(0).ToString().StartsWith(m_CommentLineCharacter))
        {
          bAllFieldsEmpty = true;
        }
        else
        {
          foreach (object firstLineValue in fieldValues)
          {
            string sFLvalue = firstLineValue.ToString();

            if (!string.IsNullOrEmpty(sFLvalue))
            {
              bAllFieldsEmpty = false;
              break;
            }
          }
        }
      }
      return bAllFieldsEmpty;
    }

    /// <summary>
    /// PKwithLIMS only: the first non-comment line gives the headers, and each later line becomes a
    /// SampleInfo element. The result must pass the internal standard check before it is stored as
    /// StudySampleList. Any other study type is rejected.
    /// </summary>
    private void ReadCSVImportFile(string FileName)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::ReadCSVImportFile");
        // Cleared first because GetDefaultSampleInfoXMLString reads it, and it must reflect only
        // this file.
        columnNanmes = null;
        StreamReader sr = null;
        string line = null;
        string[] arrayOfTokens;
        bool bSampleInfoRead = false;

        try
        {
          // Excel input for this type arrives here as the temporary CSV made by
          // CreateTempCSVFromExcel.
          if (m_StudyType.Equals(@"PKwithLIMS"))
          {
            //Assign node and create document
            XmlDocument xmlDocSampleList = new XmlDocument();
            xmlDocSampleList.LoadXml(@"<?xml version=""1.0"" encoding=""UTF-8"" ?><SampleList></SampleList>");
            XmlNode sampleListNode = xmlDocSampleList.SelectSingleNode("//SampleList");
            sr = new StreamReader(FileName);

            if (sr == null)
            {
              throw new System.Exception((Resource.IDS_STR_FILE_READ_FAILED + FileName));
            }

            while (!sr.EndOfStream)
            {
              line = sr.ReadLine();
              // Empty lines are skipped, and a line counts as a comment only when it is longer
              // than two characters and starts with the marker.
              if (!string.IsNullOrEmpty(line))
              {
                //Ignore Comment lines
                if (!(line.Length > 2 && line.StartsWith(m_CommentLineCharacter)))
                {
                  // Tabs and commas both split fields. CheckForDoubleQuotes then strips one
                  // leading and one trailing quote from each token.
                  arrayOfTokens = line.Split(new char[] { '\t', ',' });
                  CheckForDoubleQuotes(ref arrayOfTokens);

                  if ((arrayOfTokens.GetUpperBound(0) -
                    arrayOfTokens.GetLowerBound(0) + 1) > 0)
                  {
                    // The first non-comment line holds the headers; every line after it is data.
                    if (!bSampleInfoRead)
                    {
                      columnNanmes = arrayOfTokens;
                      bSampleInfoRead = true;
                    }
                    else if (arrayOfTokens.Length > 0)
                    {
                      string sFirstPageInformationNodes, sStrMappedColumnName, sColumnDisplayName, sColumnDefaultValue, sFieldValue;
                      // Unlike the Excel path, the template is rebuilt for each row, so no value
                      // carries over from the previous line.
                      sFirstPageInformationNodes = GetDefaultSampleInfoXMLString();

                      // Iterates headers, not tokens. A short line gives empty values for its
                      // missing trailing fields, and extra tokens beyond the headers are ignored.
                      for (int index = columnNanmes.GetLowerBound(0); index <= columnNanmes.GetUpperBound(0); index++)
                      {
                        sStrMappedColumnName = columnNanmes[index];
                        sFieldValue = index < arrayOfTokens.Length ? arrayOfTokens[index] : string.Empty;

                        sColumnDisplayName = string.Empty;
                        sColumnDefaultValue = string.Empty;
                        // ~peaknam and ~peakcon headers come back as their own names, matching the
                        // Fields that GetDefaultSampleInfoXMLString added for them.
                        string indexStrMappedColumnName = GetMappedColumnName(m_SampleListWorksheetName, sStrMappedColumnName, out sColumnDisplayName, out sColumnDefaultValue);
                        string sStrColumnValue = GetMappedColumnValue(@"SampleList", sStrMappedColumnName, sFieldValue);

                        UpdateSampleInfoXMLString(indexStrMappedColumnName, sColumnDisplayName, sStrColumnValue, ref sFirstPageInformationNodes);
                      }

                      //Update the Xml document to add the FirstPage tag
                      XmlNode node = xmlDocSampleList.CreateNode(XmlNodeType.Element, @"SampleInfo", "");
                      XmlDocument xmlDoc = new XmlDocument();
                      xmlDoc.LoadXml(sFirstPageInformationNodes);
                      node.InnerXml = xmlDoc.SelectSingleNode("SampleInfo").InnerXml;
                      sampleListNode.AppendChild(node);
                    }
                  }
                }
              }
            }

            // At least one ~peakcon column must hold "1" on every sample for the list to be
            // accepted.
            if (!ValidateISTDColumns(sampleListNode))
            {
              throw new System.Exception(Resource.IDS_ERR_NO_ISTD_COLUMN);
            }
            m_pStudyDataAccessor.Set(@"StudySampleList", xmlDocSampleList.InnerXml);
          }
          else
          {
            // Any other type ends here, including types that came through the Excel-to-CSV
            // conversion.
            throw new System.Exception(string.Format(Resource.IDS_ERR_UNKN_STUDY_TYPE, m_StudyType));
          }
        }
        catch
        {
          throw;
        }
        finally
        {
          //Close the file
          if (sr != null)
          {
            sr.Close();
          }
        }

      }
      catch (System.Exception e)
      {
        TraceMe.TraceException((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::ReadCSVImportFile", e.ToString());
        throw;
      }
      finally
      {
        TraceMe.Exit((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::ReadCSVImportFile");
      }
    }

    /// <summary>
    /// Trims one quote at each end of every token in place. For example, "\"Sample 1\"" becomes
    /// Sample 1, and a lone quote becomes empty.
    /// </summary>
    private void CheckForDoubleQuotes(ref string[] arrTokens)
    {
      for (int counter = arrTokens.GetLowerBound(0);
        counter <= arrTokens.GetUpperBound(0); counter++)
      {
        string sTempVal = arrTokens[counter];
        if (sTempVal.StartsWith(@""""))
        {
          sTempVal = sTempVal.Remove(0, 1);
        }
        if (sTempVal.EndsWith(@""""))
        {
          sTempVal = sTempVal.Remove(sTempVal.LastIndexOf(@""""));
        }
        arrTokens[counter] = sTempVal;
      }
    }

    /// <summary>
    /// Parses the template, sets Value on the first Field whose Name and DisplayName both match,
    /// and writes the document back to the string. A mapping with a display name therefore updates
    /// only its own Field. With no match the string is re-serialised unchanged.
    /// </summary>
    private void UpdateSampleInfoXMLString(string mappedColumnName,
      string columnDisplayName, string columnValue,
      ref string sampleInfoXMLString)
    {
      XmlDocument xmlDoc = new XmlDocument();
      xmlDoc.LoadXml(sampleInfoXMLString);
      XmlNodeList xmlNodeList = xmlDoc.SelectNodes("//Field");
      foreach (XmlNode xmlNode in xmlNodeList)
      {
        XmlNode val;
        XmlNode name = xmlNode.SelectSingleNode("Name");
        XmlNode dispName = xmlNode.SelectSingleNode("DisplayName");

        // Every Field built by GetDefaultSampleInfoXMLString has Name and DisplayName children,
        // which this lookup depends on.
        if (name.InnerText.Equals(mappedColumnName) &&
          dispName.InnerText.Equals(columnDisplayName))
        {
          val = name.ParentNode.SelectSingleNode("Value");
          val.InnerText = columnValue;
          break;
        }
      }
      // The caller's string is replaced with the re-serialised document.
      sampleInfoXMLString = xmlDoc.InnerXml;
    }

    /// <summary>
    /// Builds the SampleInfo template: a Version element, then one Field per sample-sheet mapping,
    /// then system columns that are not mapped, then, for PKwithLIMS, one Field per ~peak CSV
    /// header. Each Field carries Name, DisplayName, Value (the default), DataType, Units and
    /// FieldType. It requires LoadMappingInformation to have run first.
    /// </summary>
    private string GetDefaultSampleInfoXMLString()
    {
      string sampleInfoXMLString = string.Empty;
      XmlDocument xmlDocSampleInfo = new XmlDocument();
      xmlDocSampleInfo.LoadXml(@"<SampleInfo><Version>1.0</Version></SampleInfo>");
      XmlNode nodeSampleInfo = xmlDocSampleInfo.SelectSingleNode(@"//SampleInfo");

      // Mappings whose input column contains ~peaknam or ~peakcon are left out; the CSV headers
      // add those Fields below instead.
      foreach (ColumnMappingInfo columnMapping in columnMappings)
      {
        if (columnMapping.m_WorksheetName.Equals(m_SampleListWorksheetName)
          && !columnMapping.m_InputColumnName.Contains("~peaknam")
          && !columnMapping.m_InputColumnName.Contains("~peakcon"))
        {
          XmlNode nodeField = xmlDocSampleInfo.CreateNode(
            XmlNodeType.Element, @"Field", "");

          XmlNode nodeName = xmlDocSampleInfo.CreateNode(
            XmlNodeType.Element, @"Name", "");
          nodeName.InnerText = columnMapping.m_MappedColumnName;
          nodeField.AppendChild(nodeName);

          XmlNode nodeDisplayName = xmlDocSampleInfo.CreateNode(
            XmlNodeType.Element, @"DisplayName", "");
          nodeDisplayName.InnerText = columnMapping.m_MapColumnDisplayName;
          nodeField.AppendChild(nodeDisplayName);

          XmlNode nodeValue = xmlDocSampleInfo.CreateNode(
            XmlNodeType.Element, @"Value", "");
          nodeValue.InnerText = columnMapping.m_MapColumnDefaultValue;
          nodeField.AppendChild(nodeValue);

          XmlNode nodeDataType = xmlDocSampleInfo.CreateNode(
            XmlNodeType.Element, @"DataType", "");
          nodeDataType.InnerText = columnMapping.m_MapColumnDataType;
          nodeField.AppendChild(nodeDataType);

          XmlNode nodeUnits = xmlDocSampleInfo.CreateNode(
            XmlNodeType.Element, @"Units", "");
          nodeUnits.InnerText = columnMapping.m_MapColumnUnits;
          nodeField.AppendChild(nodeUnits);

          XmlNode nodeFieldType = xmlDocSampleInfo.CreateNode(
            XmlNodeType.Element, @"FieldType", "");
          nodeFieldType.InnerText = columnMapping.m_MapColumnFieldType;
          nodeField.AppendChild(nodeFieldType);

          nodeSampleInfo.AppendChild(nodeField);
        }
      }

      //Adding System columns - if not mapped from the user inputs.
      UpdateSampleInfoForSystemColumns(ref xmlDocSampleInfo, ref nodeSampleInfo);

      // columnNanmes is non-null only during a CSV read, so the Excel path never adds these
      // Fields.
      if ((m_StudyType == "PKwithLIMS") && (columnNanmes != null))
      {
          foreach (String columnName in columnNanmes)
          {
              if (columnName.StartsWith("~peak"))
              {
                  XmlNode nodeField = xmlDocSampleInfo.CreateNode(XmlNodeType.Element, @"Field", "");

                  XmlNode nodeName = xmlDocSampleInfo.CreateNode(XmlNodeType.Element, @"Name", "");
                  nodeName.InnerText = columnName;
                  nodeField.AppendChild(nodeName);

                  XmlNode nodeDisplayName = xmlDocSampleInfo.CreateNode(XmlNodeType.Element, @"DisplayName", "");
                  nodeDisplayName.InnerText = columnName;
                  nodeField.AppendChild(nodeDisplayName);

                  XmlNode nodeValue = xmlDocSampleInfo.CreateNode(XmlNodeType.Element, @"Value", "");
                  nodeValue.InnerText = string.Empty;
                  nodeField.AppendChild(nodeValue);

                  //Valid for PKWithLIMS study type. 
                  Int32 nColumnDataType = 8;
                  XmlNode nodeDataType = xmlDocSampleInfo.CreateNode(XmlNodeType.Element, @"DataType", "");
                  nodeDataType.InnerText = nColumnDataType.ToString();
                  nodeField.AppendChild(nodeDataType);

                  XmlNode nodeUnits = xmlDocSampleInfo.CreateNode(XmlNodeType.Element, @"Units", "");
                  nodeUnits.InnerText = string.Empty;
                  nodeField.AppendChild(nodeUnits);

                  XmlNode nodeFieldType = xmlDocSampleInfo.CreateNode(XmlNodeType.Element, @"FieldType", "");
                  nodeFieldType.InnerText = "User Defined";
                  nodeField.AppendChild(nodeFieldType);

                  nodeSampleInfo.AppendChild(nodeField);
              }
          }
      }
      
      sampleInfoXMLString = xmlDocSampleInfo.InnerXml;
      return sampleInfoXMLString;
    }

    /// <summary>
    /// Adds one Field per StaticColumn in the customer home's WklsColumns.xml that no sample-sheet
    /// mapping targets. Each gets FieldType System and its default from
    /// GetWorklistColumnDefaultValue. A missing file adds nothing, and any error is swallowed,
    /// leaving the Fields added so far.
    /// </summary>
    private void UpdateSampleInfoForSystemColumns(
      ref XmlDocument xmlSampleInfoDocument, ref XmlNode nodeSampleInfo)
    {
      try
      {
        string strWorklistSystemXML = string.Empty;
        // Example: a home folder of C:\home gives
        // C:\home\Configuration\system\default\WklsColumns.xml.
        strWorklistSystemXML = Path.Combine(m_PicardCustomerHome,
          @"Configuration\system\default\WklsColumns.xml");
        if (File.Exists(strWorklistSystemXML))
        {
          XmlDocument xmlDocWklsSystemColumns = new XmlDocument();
          xmlDocWklsSystemColumns.XmlResolver = null;
          xmlDocWklsSystemColumns.Load(strWorklistSystemXML);
          XmlNodeList nodeList = xmlDocWklsSystemColumns.SelectNodes("//WorklistColumns/StaticColumns/StaticColumn");
          if (nodeList.Count > 0)
          {
            foreach (XmlNode node in nodeList)
            {
              string wklsSystemColumnName = node.SelectSingleNode("Name").InnerText;
              // A column the map file already targets is skipped, so it is not listed twice.
              bool boolWklsSystemColumnMapped = true;
              boolWklsSystemColumnMapped = IsWorklistSystemColumnMapped(
                m_SampleListWorksheetName, wklsSystemColumnName);
              if (!boolWklsSystemColumnMapped)
              {
                XmlNode nodeField = xmlSampleInfoDocument.CreateNode(
                  XmlNodeType.Element, @"Field", "");

                XmlNode nodeName = xmlSampleInfoDocument.CreateNode(
                  XmlNodeType.Element, @"Name", "");
                nodeName.InnerText = wklsSystemColumnName;
                nodeField.AppendChild(nodeName);

                XmlNode nodeDisplayName = xmlSampleInfoDocument.CreateNode(
                  XmlNodeType.Element, @"DisplayName", "");
                nodeDisplayName.InnerText = wklsSystemColumnName;
                nodeField.AppendChild(nodeDisplayName);

                XmlNode nodeValue = xmlSampleInfoDocument.CreateNode(
                  XmlNodeType.Element, @"Value", "");
                nodeValue.InnerText = GetWorklistColumnDefaultValue(
                  wklsSystemColumnName);
                nodeField.AppendChild(nodeValue);

                XmlNode nodeDataType = xmlSampleInfoDocument.CreateNode(
                  XmlNodeType.Element, @"DataType", "");
                nodeDataType.InnerText = string.Empty;
                nodeField.AppendChild(nodeDataType);

                XmlNode nodeUnits = xmlSampleInfoDocument.CreateNode(
                  XmlNodeType.Element, @"Units", "");
                nodeUnits.InnerText = string.Empty;
                nodeField.AppendChild(nodeUnits);

                XmlNode nodeFieldType = xmlSampleInfoDocument.CreateNode(
                  XmlNodeType.Element, @"FieldType", "");
                nodeFieldType.InnerText = @"System";
                nodeField.AppendChild(nodeFieldType);

                nodeSampleInfo.AppendChild(nodeField);
              }
            }
          }
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Fixed defaults for known system column names; any other name, or an empty name, gives an
    /// empty value.
    /// </summary>
    private string GetWorklistColumnDefaultValue(string wklsSystemColName)
    {
      string value = string.Empty;

      if (!string.IsNullOrEmpty(wklsSystemColName))
      {
        switch (wklsSystemColName)
        {
          case "Plate Code":
            value = @"PlateOrVial";
            break;
          case "Sample Type":
            value = @"Sample";
            break;
          case "Method Type":
            value = @"Method No Override";
            break;
          case "Balance Override":
            value = @"No Override";
            break;
          case "Inj Vol (µl)":
            value = @"-1";
            break;
          case "Equilib Time (min)":
            value = @"0";
            break;
          case "Dilution":
            value = @"1";
            break;
          case "Wt/Vol":
            value = @"0";
            break;
        }
      }
      return value;
    }

    /// <summary>
    /// Turns each part's ID into text: BLK becomes empty, DAT becomes the date as MMddyy, DT2
    /// becomes the date as yyyyMMdd, and CTM becomes the trimmed combo text. The parts are joined
    /// with the separator only when the box is checked and both parts are non-empty. For example,
    /// DAT and a custom part "Run" with "_" give "&lt;MMddyy&gt;_Run".
    /// </summary>
    private string GetStudyName()
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_HIGH_LEVEL, "ImportWizardPage::GetStudyName");

        string strStudyName = string.Empty;
        string strTmpItem1 = STUDYNAME_ITEM1_ID;
        string strTmpItem2 = STUDYNAME_ITEM2_ID;

        // An ID outside the four known ones is used as the text unchanged.
        if ("BLK".Equals(strTmpItem1))
        {
          strTmpItem1 = string.Empty;
        }
        else if ("DAT".Equals(strTmpItem1))
        {
          strTmpItem1 = DateTime.Now.ToString("MMddyy");
        }
        else if ("DT2".Equals(strTmpItem1))
        {
          strTmpItem1 = DateTime.Now.ToString("yyyyMMdd");
        }
        else if ("CTM".Equals(strTmpItem1))
        {
          strTmpItem1 = cboStudyNameItem1.Text.Trim();
        }

        if ("BLK".Equals(strTmpItem2))
        {
          strTmpItem2 = string.Empty;
        }
        else if ("DAT".Equals(strTmpItem2))
        {
          strTmpItem2 = DateTime.Now.ToString("MMddyy");
        }
        else if ("DT2".Equals(strTmpItem2))
        {
          strTmpItem2 = DateTime.Now.ToString("yyyyMMdd");
        }
        else if ("CTM".Equals(strTmpItem2))
        {
          strTmpItem2 = cboStudyNameItem2.Text.Trim();
        }

        // Both parts empty would leave no folder name, so this is an error.
        if (string.IsNullOrEmpty(strTmpItem1) && string.IsNullOrEmpty(strTmpItem2))
        {
          throw new System.Exception(Resource.IDS_ERR_BLANK_STUDYNAME);
        }

        strStudyName = strTmpItem1;

        // With one part empty the separator is left out. For example, DAT plus BLK gives just the
        // date.
        if (!string.IsNullOrEmpty(strTmpItem1) && !string.IsNullOrEmpty(strTmpItem2)
          && chkUseSeparator.Checked)
        {
          strStudyName += txtSeparator.Text;
        }

        strStudyName += strTmpItem2;

        return strStudyName;
      }
      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_HIGH_LEVEL, "ImportWizardPage::GetStudyName", "Error: " + e.Message);
        throw;
      }
      finally
      {
        TraceMe.Exit((int)TryMe.TraceLevel.ID_HIGH_LEVEL, "ImportWizardPage::GetStudyName");
      }
    }

    /// <summary>
    /// Resolves the target folder as study path plus name plus ".s". For a path not checked before,
    /// it refuses a study still in the pending queue and asks before deleting an existing folder.
    /// It then writes StudyName, StudyPath, Submitter and Codex into study info, saves the study
    /// there, and puts the updated XML back into the accessor.
    /// </summary>
    private void UpdateStudyDataAccessor()
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::UpdateStudyDataAccessor");

        string strStudyName = string.Empty;
        string strSubmitterName = string.Empty;
        string strStudyPath = string.Empty;
        string strTempStudypath = string.Empty;

        strStudyName = GetStudyName();
        strStudyName = strStudyName + ".s";
        strSubmitterName = cboSubmitter.Text;
        strStudyPath = txtStudyFilePath.Text;
        strTempStudypath = Path.Combine(strStudyPath, strStudyName);

        // Skipping a path already confirmed avoids a second prompt when WriteData runs again for
        // the same study.
        if (!m_LastStudyChecked.Equals(strTempStudypath))
        {
          bool bpresent = IsStudyPresentInPendingQueue(strTempStudypath);
          if (bpresent)
          {
            throw new System.Exception(Resource.IDS_STUDY_PRESENT_AS_PENDING_CURRENT);
          }
          else
          {
            if (Directory.Exists(strTempStudypath))
            {
              // Yes deletes the whole existing study folder tree before the new one is saved.
              DialogResult dlgResult = MessageBox.Show(@"Study already exists. Do you want to override?",
                                "Study Wizard", MessageBoxButtons.YesNo);

              if (dlgResult == DialogResult.Yes)
              {
                DirectoryInfo dir = new DirectoryInfo(strTempStudypath);
                DeleteDirectory(dir);
              }
              else
              {
                // An empty message makes WriteData return false with no text, so declining ends
                // the step without an error message.
                throw new System.Exception(string.Empty);
              }
            }
          }
        }
        // Recorded after the checks pass, so a refused or declined path is checked again next
        // time.
        m_LastStudyChecked = strTempStudypath;

        string strStudyInfo = string.Empty;
        m_pStudyDataAccessor.Get("StudyInfo", ref strStudyInfo);
        IAgtStudyInfoRW pStudyInfo;
        pStudyInfo = new AgtStudyInfoRW.AgtStudyInfoRW();
        pStudyInfo.LoadStudyXML(strStudyInfo);

        // StudyName includes the ".s" suffix, which Output relies on when it rebuilds the folder
        // path.
        pStudyInfo.SetStudyInfoField("StudyName", strStudyName);
        pStudyInfo.SetStudyInfoField("StudyPath", strStudyPath);
        pStudyInfo.SetStudyInfoField("Submitter", strSubmitterName);
        pStudyInfo.SetStudyInfoField("Codex", m_Password);
        pStudyInfo.SaveStudy(strTempStudypath);

        pStudyInfo.GetStudyXML(out strStudyInfo);
        pStudyInfo = null;

        // Later readers of StudyInfo, including Output, see the saved name and path.
        m_pStudyDataAccessor.Set("StudyInfo", strStudyInfo);
      }
      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::UpdateStudyDataAccessor", "Error: " + e.Message);
        throw;
      }
      finally
      {
        TraceMe.Exit((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::UpdateStudyDataAccessor");
      }
    }

    /// <summary>
    /// Derives the error state from back colours set by the Validate* methods and the combo
    /// handlers; the study path box is not part of this check.
    /// </summary>
    private bool IsWizardPageInErrorState()
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::IsWizardPageInErrorState");
        bool bIsInErrorState = false;
        // Any one of the listed controls showing the error colour puts the page in error.
        if (txtImportFilePath.BackColor == Globals.ERROR_COLOR ||
          cboStudyNameItem1.BackColor == Globals.ERROR_COLOR ||
          cboStudyNameItem2.BackColor == Globals.ERROR_COLOR ||
          txtSeparator.BackColor == Globals.ERROR_COLOR ||
          txtMapFilePath.BackColor == Globals.ERROR_COLOR ||
          cboSubmitter.BackColor == Globals.ERROR_COLOR)
        {
          bIsInErrorState = true;
        }
        return bIsInErrorState;
      }
      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::IsWizardPageInErrorState", "Error: " + e.Message);
        throw;
      }
      finally
      {
        TraceMe.Exit((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::IsWizardPageInErrorState");
      }
    }

    /// <summary>
    /// Returns true with a message for the first empty file selection, checking the import file
    /// before the map file.
    /// </summary>
    private bool IsMissingInputFields(out string errorMessage)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::IsMissingInputFields");
        bool bIsMissingInputFields = false;
        errorMessage = string.Empty;
        if (string.IsNullOrEmpty(cboImportFile.Text))
        {
          bIsMissingInputFields = true;
          errorMessage = Resource.IDS_ERR_NO_IMPORT_FILE_SPECIFIED;
        }
        else if (string.IsNullOrEmpty(cboMapFile.Text))
        {
          bIsMissingInputFields = true;
          errorMessage = Resource.IDS_ERR_NO_MAP_FILE_SPECIFIED;
        }
        return bIsMissingInputFields;
      }
      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::IsMissingInputFields", "Error: " + e.Message);
        throw;
      }
      finally
      {
        TraceMe.Exit((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::IsMissingInputFields");
      }
    }

    /// <summary>
    /// Asks the study engine, obtained through the engine launcher, whether the path is still
    /// queued. Any failure is traced and gives false, so the study is then treated as not pending.
    /// </summary>
    private bool IsStudyPresentInPendingQueue(string studyPath)
    {
      bool bpresent = false;
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_HIGH_LEVEL, "ImportWizardPage::IsStudyPresentInPendingQueue");
        IAgtStudyEng oStudyEng = null;
        AgtVoyEngLauncher cVoyEngLauncher = new AgtVoyEngLauncher();
        object ocVoyEngLauncherObject = null;
        // The launcher returns the engine as an object, which the cast below narrows to the engine
        // interface.
        cVoyEngLauncher.GetEngine(@"StudyEng", ref ocVoyEngLauncherObject);
        oStudyEng = ocVoyEngLauncherObject as IAgtStudyEng;
        bpresent = oStudyEng.IsStudyInPendingQueue(studyPath);
        if (cVoyEngLauncher != null)
        {
          if (Marshal.IsComObject(cVoyEngLauncher)) Marshal.ReleaseComObject(cVoyEngLauncher);
          cVoyEngLauncher = null;
        }
        if (oStudyEng != null)
        {
          if (Marshal.IsComObject(oStudyEng)) Marshal.ReleaseComObject(oStudyEng);
          oStudyEng = null;
        }
      }
      catch (System.Exception e)
      {
        // Swallowed, so an unavailable engine does not stop the import.
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_HIGH_LEVEL, "ImportWizardPage::IsStudyPresentInPendingQueue", "Error: " + e.Message);
      }
      finally
      {
        TraceMe.Exit((int)TryMe.TraceLevel.ID_HIGH_LEVEL, "ImportWizardPage::IsStudyPresentInPendingQueue");
      }
      return bpresent;
    }

    /// <summary>
    /// Deletes a file or a whole directory tree depth-first: children are deleted before the
    /// directory that holds them.
    /// </summary>
    private void DeleteDirectory(FileSystemInfo fileSystemObject)
    {
      try
      {
        // Attributes are reset first because Delete fails on read-only files and folders.
        fileSystemObject.Attributes = FileAttributes.Normal;
        DirectoryInfo directoryInfo = fileSystemObject as DirectoryInfo;
        if (directoryInfo != null)
        {
          FileSystemInfo[] fileSystemInfo = directoryInfo.GetFileSystemInfos();
          foreach (FileSystemInfo fsi in fileSystemInfo)
          {
            DeleteDirectory(fsi);
          }
        }
        fileSystemObject.Delete();
      }
      catch (System.Exception)
      {
        throw;
      }
    }

    /// <summary>
    /// Restores page fields from appstore Field Name/Value pairs, in document order. StudyName1
    /// must come before CustomName1, because the custom name is applied only when the ID is already
    /// CTM. The MapFile value is applied after the loop. Errors are traced and rethrown to the Load
    /// handler.
    /// </summary>
    private void LoadSettings(string appstorefilename)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::LoadSettings");
        XmlDocument xmldoc = null;
        xmldoc = new XmlDocument();
        xmldoc.XmlResolver = null;
        xmldoc.Load(appstorefilename);
        XmlNodeList worklistchildnodelist = xmldoc.SelectNodes("//Field");
        string mapfile = string.Empty;

        foreach (XmlNode childnode in worklistchildnodelist)
        {
          XmlNode node = childnode.SelectSingleNode("Name");
          XmlNode node1 = childnode.SelectSingleNode("Value");

          // Unknown names are ignored, so extra Fields in the file do no harm.
          switch (node.InnerText)
          {
            case "ImportFilePath":
              txtImportFilePath.Text = node1.InnerText;
              break;
            case "StudyName1":
              {
                // CTM makes the combo editable, so the custom name restored from CustomName1 can
                // be shown and changed.
                if (node1.InnerText.Equals("CTM"))
                {
                  STUDYNAME_ITEM1_ID = node1.InnerText;
                  cboStudyNameItem1.Text = Resource.IDS_SUBFOLDER_CUSTOM;
                  cboStudyNameItem1.DropDownStyle = ComboBoxStyle.DropDown;
                }
                else
                {
                  // Any other ID gets a fixed list; an ID outside BLK, DAT and DT2 keeps the
                  // combo's current text.
                  STUDYNAME_ITEM1_ID = node1.InnerText;
                  cboStudyNameItem1.DropDownStyle = ComboBoxStyle.DropDownList;
                  if (STUDYNAME_ITEM1_ID == "BLK")
                  {
                    cboStudyNameItem1.Text = Resource.IDS_SUBFOLDER_BLANK;
                  }
                  else if (STUDYNAME_ITEM1_ID == "DAT")
                  {
                    cboStudyNameItem1.Text = Resource.IDS_SUBFOLDER_DATE;
                  }
                  else if (STUDYNAME_ITEM1_ID == "DT2")
                  {
                    cboStudyNameItem1.Text = Resource.IDS_SUBFOLDER_DATE_2;
                  }
                }
              }
              break;
            case "StudyName2":
              {
                if (node1.InnerText.Equals("CTM"))
                {
                  STUDYNAME_ITEM2_ID = node1.InnerText;
                  cboStudyNameItem2.Text = Resource.IDS_SUBFOLDER_CUSTOM;
                  cboStudyNameItem2.DropDownStyle = ComboBoxStyle.DropDown;
                }
                else
                {
                  STUDYNAME_ITEM2_ID = node1.InnerText;
                  cboStudyNameItem2.DropDownStyle = ComboBoxStyle.DropDownList;
                  if (STUDYNAME_ITEM2_ID == "BLK")
                  {
                    cboStudyNameItem2.Text = Resource.IDS_SUBFOLDER_BLANK;
                  }
                  else if (STUDYNAME_ITEM2_ID == "DAT")
                  {
                    cboStudyNameItem2.Text = Resource.IDS_SUBFOLDER_DATE;
                  }
                  else if (STUDYNAME_ITEM2_ID == "DT2")
                  {
                    cboStudyNameItem2.Text = Resource.IDS_SUBFOLDER_DATE_2;
                  }
                }
              }
              break;
            // Applied only when the matching item ID is CTM; otherwise the stored custom name is
            // ignored.
            case "CustomName1":
              {
                if (STUDYNAME_ITEM1_ID.Equals("CTM"))
                {
                  cboStudyNameItem1.Text = node1.InnerText;
                }
              }
              break;
            case "CustomName2":
              {
                if (STUDYNAME_ITEM2_ID.Equals("CTM"))
                {
                  cboStudyNameItem2.Text = node1.InnerText;
                }
              }
              break;
            case "UseSeperatorBetweenNameItems":
              {
                // Convert.ToBoolean accepts only True or False text (any case); other text throws
                // and aborts loading.
                chkUseSeparator.Checked = Convert.ToBoolean(node1.InnerText);
              }
              break;
            case "Seperator":
              {
                txtSeparator.Text = node1.InnerText;
              }
              break;
            case "StudyFilePath":
              txtStudyFilePath.Text = node1.InnerText;
              break;
            case "MapFile":
              // Restored after the loop, as MapFilePath, which refills the list, comes after it.
              mapfile = node1.InnerText;
              break;
            case "MapFilePath":
              txtMapFilePath.Text = node1.InnerText;
              break;
            case "Submitter":
              {
                if (!string.IsNullOrEmpty(node1.InnerText))
                {
                  // The stored value is a colon-separated history. Every entry is offered in the
                  // combo, and the first one is selected.
                  string[] arrayOfTokens = node1.InnerText.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                  for (int counter = 0; counter < arrayOfTokens.Length; counter++)
                  {
                    cboSubmitter.Items.Add(arrayOfTokens[counter].Trim());
                  }
                  cboSubmitter.Text = arrayOfTokens[0].Trim();

                }
              }
              break;
          }
        }
        // Setting MapFilePath refilled the map list through its TextChanged handler, so the saved
        // name is selected only if that folder still holds it.
        if (cboMapFile.Items.Contains(mapfile))
        {
          cboMapFile.Text = mapfile;
        }
        xmldoc = null;
      }
      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::LoadSettings", "Error: " + e.Message);
        throw;
      }
      finally { TraceMe.Exit((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::LoadSettings"); }
    }

    /// <summary>
    /// Builds &lt;StudyCreatorPath&gt;\appstore\&lt;StudyType&gt;_&lt;control Name&gt;.xml, for
    /// example ADME_ImportWizardPage.xml. Passing false creates the appstore folder when needed;
    /// true only computes the path. It returns empty when both fields are empty or on error.
    /// </summary>
    private string GetAppFileName(bool isSavedFile)
    {
      string strFileName = string.Empty;
      string strAppFileName = string.Empty;
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::GetAppFileName");
        if (!string.IsNullOrEmpty(m_StudyCreatorPath) ||
          !string.IsNullOrEmpty(m_StudyType))
        {
          // The trailing backslash makes the folder part explicit before the file name is
          // combined.
          strFileName = Path.Combine(m_StudyCreatorPath, "appstore\\");

          // Only the saving path creates the folder; the Load handler passes true and never
          // creates it.
          if (!isSavedFile && !Directory.Exists(strFileName))
          {
            Directory.CreateDirectory(strFileName);
          }

          // Including the control Name keeps each page's settings in its own file within the same
          // appstore folder.
          strAppFileName = m_StudyType + "_" + this.Name;
          strAppFileName = strAppFileName + ".xml";
          strFileName = Path.Combine(strFileName, strAppFileName);
        }
      }
      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::GetAppFileName", "Error: " + e.Message);
      }
      finally
      {
        TraceMe.Exit((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::GetAppFileName");
      }

      return strFileName;
    }

    /// <summary>
    /// Writes the page settings into the appstore file, updating an existing file in place or
    /// creating a new one. Errors are traced and swallowed.
    /// </summary>
    private void SaveAppFile()
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::SaveAppFile");

        string filename = string.Empty;
        filename = GetAppFileName(false);
        if (!string.IsNullOrEmpty(filename))
        {
          // Updating in place keeps the stored submitter history, which SaveAppNodeValue extends.
          if (File.Exists(filename))
          {
            SaveAppFileSettings(filename, true);
          }
          else
          {
            SaveAppFileSettings(filename, false);
          }
        }
        else return;
      }
      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::SaveAppFile", "Error: " + e.Message);
      }
      finally
      {
        TraceMe.Exit((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::SaveAppFile");
      }
    }

    /// <summary>
    /// With bToFile false, a new document with the eleven named Fields is built and filled; with
    /// true, the existing file is loaded and its values refreshed. In both cases the result is
    /// saved to the same path.
    /// </summary>
    private void SaveAppFileSettings(string settingsXMLOrFile, bool bToFile)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_HIGH_LEVEL, "ImportWizardPage::SaveAppFileSettings");

        System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
        xmldoc.XmlResolver = null;
        // A new document starts with empty values, so the submitter history begins with just the
        // current name.
        if (bToFile == false)
        {
          xmldoc.LoadXml(@"<?xml version=""1.0"" encoding=""utf-8""?><ImportWizardInputParameter></ImportWizardInputParameter>");
          SaveAppNode(xmldoc, "ImportFilePath");
          SaveAppNode(xmldoc, "StudyName1");
          SaveAppNode(xmldoc, "StudyName2");
          SaveAppNode(xmldoc, "CustomName1");
          SaveAppNode(xmldoc, "CustomName2");
          SaveAppNode(xmldoc, "UseSeperatorBetweenNameItems");
          SaveAppNode(xmldoc, "Seperator");
          SaveAppNode(xmldoc, "StudyFilePath");
          SaveAppNode(xmldoc, "MapFile");
          SaveAppNode(xmldoc, "MapFilePath");
          SaveAppNode(xmldoc, "Submitter");
          SaveAppNodeValue(xmldoc);
        }
        else
        {
          // Fields present in the file but unknown to SaveAppNodeValue are kept unchanged.
          xmldoc.Load(settingsXMLOrFile);
          SaveAppNodeValue(xmldoc);
        }
        xmldoc.Save(settingsXMLOrFile);
        xmldoc = null;
      }
      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_HIGH_LEVEL, "ImportWizardPage::SaveAppFileSettings", "Error: " + e.Message);
      }
      finally
      {
        TraceMe.Exit((int)TryMe.TraceLevel.ID_HIGH_LEVEL, "ImportWizardPage::SaveAppFileSettings");
      }
    }

    /// <summary>
    /// Appends &lt;Field&gt;&lt;Name&gt;nodename&lt;/Name&gt;&lt;Value/&gt;&lt;/Field&gt; to the
    /// root element, which SaveAppNodeValue later fills.
    /// </summary>
    private void SaveAppNode(System.Xml.XmlDocument xmldoc, string nodename)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_VERBOSE, "WorklistOnlyWizardPage::SaveAppNode");

        System.Xml.XmlNode node = xmldoc.CreateElement("Field");
        System.Xml.XmlNode nodeName = xmldoc.CreateElement("Name");
        System.Xml.XmlNode nodeValue = xmldoc.CreateElement("Value");

        System.Xml.XmlText xmltext = xmldoc.CreateTextNode(nodename);
        nodeName.AppendChild(xmltext);

        xmltext = xmldoc.CreateTextNode(string.Empty);
        nodeValue.AppendChild(xmltext);

        node.AppendChild(nodeName);
        node.AppendChild(nodeValue);

        xmldoc.DocumentElement.AppendChild(node);
      }
      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_VERBOSE, "ImportWizardPage::SaveAppNode", "Error: " + e.Message);
      }
      finally
      {
        TraceMe.Exit((int)TryMe.TraceLevel.ID_VERBOSE, "ImportWizardPage::SaveAppNode");
      }
    }

    /// <summary>
    /// Writes the current control values into each Field by name; unknown names are left as they
    /// are.
    /// </summary>
    private void SaveAppNodeValue(System.Xml.XmlDocument xmldoc)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_VERBOSE, "ImportWizardPage::SaveAppNodeValue");

        System.Xml.XmlNodeList nodeList = xmldoc.SelectNodes("//Field");
        foreach (System.Xml.XmlNode node in nodeList)
        {
          System.Xml.XmlNode nameNode = node.SelectSingleNode("Name");
          System.Xml.XmlNode valNode = node.SelectSingleNode("Value");

          // StudyName values are IDs, not captions, which lets LoadSettings rebuild the combos
          // whatever the resource language.
          switch (nameNode.InnerText)
          {
            case "ImportFilePath":
              valNode.InnerText = txtImportFilePath.Text;
              break;
            case "StudyName1":
              valNode.InnerText = STUDYNAME_ITEM1_ID;
              break;
            case "StudyName2":
              valNode.InnerText = STUDYNAME_ITEM2_ID;
              break;
            case "CustomName1":
              {
                if (STUDYNAME_ITEM1_ID.Equals("CTM"))
                {
                  valNode.InnerText = cboStudyNameItem1.Text.Trim();
                }
                else
                {
                  valNode.InnerText = string.Empty;
                }
              }
              break;
            case "CustomName2":
              {
                if (STUDYNAME_ITEM2_ID.Equals("CTM"))
                {
                  valNode.InnerText = cboStudyNameItem2.Text.Trim();
                }
                else
                {
                  valNode.InnerText = string.Empty;
                }
              }
              break;
            case "UseSeperatorBetweenNameItems":
              {
                valNode.InnerText = chkUseSeparator.Checked.ToString();
              }
              break;
            case "Seperator":
              {
                valNode.InnerText = txtSeparator.Text;
              }
              break;
            case "StudyFilePath":
              valNode.InnerText = txtStudyFilePath.Text;
              break;
            case "MapFile":
              valNode.InnerText = cboMapFile.Text;
              break;
            case "MapFilePath":
              valNode.InnerText = txtMapFilePath.Text;
              break;

            case "Submitter":
              {
                // The history changes only when the submitter text is non-empty and not already
                // one of the combo items, so a name chosen from the list leaves it unchanged.
                if (!(string.IsNullOrEmpty(cboSubmitter.Text) ||
                  cboSubmitter.Items.Contains(cboSubmitter.Text)))
                {
                  // With fewer than five known names, the new one is put in front of the stored
                  // string. Otherwise the list is rebuilt from the new name plus the first Count-1
                  // items; for example, items A to E plus new F store "F:A:B:C:D".
                  if (cboSubmitter.Items.Count < 5)
                  {
                    valNode.InnerText = cboSubmitter.Text.Trim()
                      + ':' + valNode.InnerText;
                  }
                  else
                  {
                    valNode.InnerText = cboSubmitter.Text.Trim();
                    for (int i = 0; i < cboSubmitter.Items.Count - 1; i++)
                    {
                      valNode.InnerText = valNode.InnerText + ':'
                        + cboSubmitter.Items[i].ToString().Trim();
                    }
                  }
                }
              }
              break;
          }
        }
      }
      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_VERBOSE, "ImportWizardPage::SaveAppNodeValue", "Error: " + e.Message);
      }
      finally { TraceMe.Exit((int)TryMe.TraceLevel.ID_VERBOSE, "ImportWizardPage::SaveAppNodeValue"); }
    }

    #endregion

    #region Overriding procedures

    /// <summary>
    /// F1 opens the help topic with the fixed ID in m_HelpFilePath, or reports that help is
    /// missing. Returning true marks the key as handled, so the base class does not process it.
    /// Other keys go to the base class.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::ProcessCmdKey");
        if (keyData == Keys.F1)
        {
          string strHelpId = string.Empty;
          // The help path comes from SetHelpFile; an unset or missing file gives the message box
          // instead.
          if (!File.Exists(m_HelpFilePath))
          {
            MessageBox.Show(Resource.IDS_ERR_HELP_NOT_INSTALLED, this.Name);
            return (true);
          }
          else
          {
            strHelpId = (57110).ToString();
            Help.ShowHelp(this, m_HelpFilePath,
                HelpNavigator.TopicId, strHelpId);
          }
          return (true);
        }
      }
      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::ProcessCmdKey", "Error: " + e.Message);
      }
      finally
      {
        TraceMe.Exit((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::ProcessCmdKey");
      }

      // Also reached when an exception was traced and swallowed above.
      return base.ProcessCmdKey(ref msg, keyData);
    }

    /// <summary>
    /// Releases designer components before the base class disposes the controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Marks the import folder box with the error colour when the folder does not exist.
    /// txtImportFilePath_TextChanged and the browse button read that colour.
    /// </summary>
    private void ValidateImportFilePath()
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::ValidateImportFilePath");
        if (!Directory.Exists(txtImportFilePath.Text))
        {
          txtImportFilePath.BackColor = Globals.ERROR_COLOR;
        }
        else
        {
          txtImportFilePath.BackColor = SystemColors.Window;
        }
      }
      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::ValidateImportFilePath", "Error: " + e.Message);
        throw;
      }
      finally { TraceMe.Exit((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::ValidateImportFilePath"); }
    }

    /// <summary>
    /// Same existence check for the study folder. This colour is not read by
    /// IsWizardPageInErrorState, only by the browse button's default folder choice.
    /// </summary>
    private void ValidateStudyFilePath()
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::ValidateStudyFilePath");
        if (!Directory.Exists(txtStudyFilePath.Text))
        {
          txtStudyFilePath.BackColor = Globals.ERROR_COLOR;
        }
        else
        {
          txtStudyFilePath.BackColor = SystemColors.Window;
        }
      }
      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::ValidateStudyFilePath", "Error: " + e.Message);
        throw;
      }
      finally { TraceMe.Exit((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::ValidateStudyFilePath"); }
    }

    /// <summary>
    /// Same existence check for the map folder. txtMapFilePath_TextChanged then skips listing files
    /// while the colour shows an error.
    /// </summary>
    private void ValidateMapFilePath()
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::ValidateMapFilePath");
        if (!Directory.Exists(txtMapFilePath.Text))
        {
          txtMapFilePath.BackColor = Globals.ERROR_COLOR;
        }
        else
        {
          txtMapFilePath.BackColor = SystemColors.Window;
        }
      }
      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::ValidateMapFilePath", "Error: " + e.Message);
        throw;
      }
      finally { TraceMe.Exit((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::ValidateMapFilePath"); }
    }

    /// <summary>
    /// An empty submitter is accepted. Otherwise any character from Path.GetInvalidFileNameChars
    /// marks the combo as in error.
    /// </summary>
    private void ValidateSubmitterName()
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::ValidateSubmitterName");
        char[] badChars = Path.GetInvalidFileNameChars();
        bool boolValidSubmitter = true;
        if (string.IsNullOrEmpty(cboSubmitter.Text))
        {
          boolValidSubmitter = true;
        }
        else
        {
          for (int i = badChars.GetLowerBound(0); i <= badChars.
            GetUpperBound(0); i++)
          {
            if (cboSubmitter.Text.Contains(badChars[i].ToString()))
            {
              boolValidSubmitter = false;
              break;
            }
          }
        }

        if (!boolValidSubmitter)
        {
          cboSubmitter.BackColor = Globals.ERROR_COLOR;
        }
        else
        {
          cboSubmitter.BackColor = SystemColors.Window;
        }
      }
      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::ValidateSubmitterName", "Error: " + e.Message);
        throw;
      }
      finally { TraceMe.Exit((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::ValidateSubmitterName"); }
    }

    /// <summary>
    /// The separator box holds at most one character (MaxLength 1). These nine characters cannot
    /// appear in a Windows file name, so they are marked as errors; an empty separator is accepted.
    /// </summary>
    private void ValidateSepartorChar()
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::ValidateSepartorChar");
        if ((txtSeparator.Text == @"/") ||
        (txtSeparator.Text == @"\") ||
        (txtSeparator.Text == @":") ||
        (txtSeparator.Text == @"*") ||
        (txtSeparator.Text == @"?") ||
        (txtSeparator.Text == @"""") ||
        (txtSeparator.Text == @"<") ||
        (txtSeparator.Text == @">") ||
        (txtSeparator.Text == @"|"))
        {
          txtSeparator.BackColor = Globals.ERROR_COLOR;
        }
        else
        {
          txtSeparator.BackColor = SystemColors.Window;
        }
      }
      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::ValidateSepartorChar", "Error: " + e.Message);
        throw;
      }
      finally { TraceMe.Exit((int)TryMe.TraceLevel.ID_DETAILED, "ImportWizardPage::ValidateSepartorChar"); }
    }


    /// <summary>
    /// Sets bBadData for a path that is empty, shorter than three characters, on a missing or
    /// unwritable drive, or with a bad segment. The drive part is removed, the rest is split on
    /// backslashes, and each segment is checked. szPath is restored before returning normally. For
    /// example, "C:\st\run1.d" leaves "\st\run1.d", which gives the segments "", "st" and "run1.d".
    /// </summary>
    private void ValidateFileName(ref string szPath, ref bool bBadData)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_HIGH_LEVEL, "ImportWizardPage::ValidateFileName");
        bool bDriverStatus;
        string szDrvName = null;
        bDriverStatus = false;
        string[] oTokens;
        int lIndex;
        string szOrgPath = szPath;
        // No check is made that the file or folders exist; only the drive and the segment text are
        // tested.
        if (!string.IsNullOrEmpty(szOrgPath))
        {
          //No Checks for actual existence of file path as
          //of now would be done, as we might need to handle
          //hypothetical path names in windows's explorer style,
          //that is, the user might type up a file path and
          //file name that does not exist just to navigate to that
          //directory.
          if (3 <= szPath.Length)
          {
            // A path of at least three characters still needs "X:" at the start and an existing,
            // writable drive.
            CheckForDrive(ref szDrvName, ref szPath, true, ref bDriverStatus);
            if (!bDriverStatus)
            {
              bBadData = true;
              return;
            }
          }
          else
          {
            bBadData = true;
            return;
          }

          // The leading empty segment left after the drive is accepted by CheckForFileName,
          // because an empty string fails none of its tests.
          oTokens = szPath.Split('\\');
          //Handle size of Individual Path Element lesser than or
          //equal to 64 characters.
          for (lIndex = 0; lIndex < oTokens.Length; lIndex++)
          {
            // Only the last segment is checked as a file, which gives it the shorter length limit
            // when it does not end in ".d".
            if ((oTokens.Length - 1) == lIndex)
            {
              CheckForFileName(ref bBadData, oTokens[lIndex], true);
            }
            else
            {
              // Folder segments may not start or end with a space; the flag is then checked by the
              // break below.
              if (oTokens[lIndex].Length > 0)
              {
                if (oTokens[lIndex].StartsWith(" ") ||
                  oTokens[lIndex].EndsWith(" "))
                {
                  bBadData = true;
                }
              }
              CheckForFileName(ref bBadData, oTokens[lIndex], false);
            }
            if (bBadData) break;
          }
        }
        else
        {
          bBadData = true;
        }
        // On the normal path the caller's string is restored, undoing the drive removal done by
        // CheckForDrive.
        szPath = szOrgPath;
      }

      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)
            TryMe.TraceLevel.ID_HIGH_LEVEL, "ImportWizardPage::ValidateFileName", "Error: " + e.Message);
        throw;
      }
      finally { TraceMe.Exit((int)TryMe.TraceLevel.ID_HIGH_LEVEL, "ImportWizardPage::ValidateFileName"); }
    }

    /// <summary>
    /// Returns true when one ~peakcon column holds "1" in the Value of every SampleInfo Field whose
    /// Name contains that column's header. It returns false when there is no such column, when
    /// every such column has another value somewhere, or on any exception.
    /// </summary>
    private bool ValidateISTDColumns(System.Xml.XmlNode sampleListNode)
    {
      string functionName = "ImportWizardPage.ValidateSTDColumns()";
      TraceMe.Entry((int)TryMe.TraceLevel.ID_HIGH_LEVEL, functionName);

      ArrayList colList = new ArrayList();
      try
      {
        // Requires columnNanmes from the current CSV read; a null list throws and the catch
        // returns false.
        foreach (string colName in columnNanmes)
        {
          if (colName.Contains("~peakcon"))
          {
            colList.Add(colName);
          }
        }

        foreach (string s in colList)
        {
          bool isConcStd = true;
          // Name contains the header text, so a header such as ~peakcon1 also matches Fields named
          // ~peakcon10.
          XmlNodeList xmlNodeList = sampleListNode.SelectNodes(@"SampleInfo/Field[Name[contains(.,'" + s + "')]]");
          foreach (XmlNode sampleInfoField in xmlNodeList)
          {
            foreach (XmlNode fieldChild in sampleInfoField.ChildNodes)
            {
              if (fieldChild.Name == @"Value")
              {
                if ((fieldChild.InnerText == null) || (fieldChild.InnerText != @"1"))
                {
                  isConcStd = false;
                  break;
                }
              }
            }
            if (!isConcStd) break;
          }

          // The first column that qualifies ends the search with true.
          if (isConcStd)
          {
            return true;
          }
        }
      }
      catch (System.Exception e)
      {
        TraceMe.TraceException((int)TryMe.TraceLevel.ID_HIGH_LEVEL, functionName, e.ToString());
      }
      finally
      {
        TraceMe.Exit((int)TryMe.TraceLevel.ID_HIGH_LEVEL, functionName);
      }
      return false;
    }

    /// <summary>
    /// Returns true as soon as any compound's ISTDFlag element holds X, YES or TRUE in any case. It
    /// returns false when none does, when there is no such element, or on error.
    /// </summary>
    private bool ValidateISTDValues(XmlDocument xmlDocCompoundListWorksheet)
    {
      string functionName = "ImportWizardPage.ValidateISTDValues()";
      TraceMe.Entry((int)TryMe.TraceLevel.ID_HIGH_LEVEL, functionName);
      try
      {
        // ISTDFlag elements exist only when the map file targets a compound column named ISTDFlag.
        XmlNodeList istdList = xmlDocCompoundListWorksheet.SelectNodes(@"CompoundList/Compound/ISTDFlag");
        if (istdList != null)
        {
          foreach (XmlNode istd in istdList)
          {
            if (istd.InnerText.Equals(@"X", StringComparison.OrdinalIgnoreCase) ||
                istd.InnerText.Equals(@"YES", StringComparison.OrdinalIgnoreCase) ||
                istd.InnerText.Equals(@"TRUE", StringComparison.OrdinalIgnoreCase))
            {
              return true;
            }
          }
        }
        return false;
      }
      catch (System.Exception e)
      {
        TraceMe.TraceException((int)TryMe.TraceLevel.ID_HIGH_LEVEL, functionName, e.ToString());
        return false;
      }
      finally
      {
        TraceMe.Exit((int)TryMe.TraceLevel.ID_HIGH_LEVEL, functionName);
      }
    }

    /// <summary>
    /// Returns true when the comma-separated parts contain no repeat. Parts are compared as they
    /// are, without trimming: "A,B,A" gives false, while "A, A" gives true because " A" differs
    /// from "A".
    /// </summary>
    private bool ValidateDuplicates(string cValue)
    {
      string functionName = "ImportWizardPage.ValidateDuplicates()";
      TraceMe.Entry((int)TryMe.TraceLevel.ID_HIGH_LEVEL, functionName);

      ArrayList dupCheck = new ArrayList();
      bool boolDup = true;
      try
      {
        // Split on an empty string gives one empty part, so an empty value passes.
        foreach (string s in cValue.Split(','))
        {
          if (!dupCheck.Contains(s))
          {
            dupCheck.Add(s);
          }
          else
          {
            boolDup = false;
            break;
          }
        }
      }
      catch (System.Exception e)
      {
        TraceMe.TraceException((int)TryMe.TraceLevel.ID_HIGH_LEVEL, functionName, e.ToString());
      }
      finally
      {
        TraceMe.Exit((int)TryMe.TraceLevel.ID_HIGH_LEVEL, functionName);
      }
      return boolDup;
    }

    /// <summary>
    /// Requires ':' as the second character. When bCheckExist is true, the drive must also exist
    /// and be writable. On success it sets bDriveStatus, stores the root, and removes the first two
    /// characters. For example, "C:\x" gives szDrvName "C:\" and szPath "\x".
    /// </summary>
    private void CheckForDrive(ref string szDrvName, ref string szPath,
      bool bCheckExist, ref bool bDriveStatus)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_VERBOSE, "ImportWizardPage::CheckForDrive");
        bDriveStatus = false;
        // Paths without a drive letter, such as UNC paths, leave bDriveStatus false.
        if ((2 <= szPath.Length) && (":" == szPath.Substring(1, 1)))
        {
          szDrvName = Path.GetPathRoot(szPath);
          if (bCheckExist)
          {
            if (DriveExists(szDrvName) && IfWritable(szDrvName))
            {
              bDriveStatus = true;
              // Only "X:" is removed, so the leading backslash stays and produces the empty first
              // segment in ValidateFileName.
              szPath = szPath.Substring(2, szPath.Length - 2);
            }
          }
          else
          {
            if (!string.IsNullOrEmpty(szDrvName))
            {
              bDriveStatus = true;
              szPath = szPath.Substring(2, szPath.Length - 2);
            }
          }
        }
      }
      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_VERBOSE, "ImportWizardPage::CheckForDrive", "Error: " + e.Message);
        throw;
      }
      finally { TraceMe.Exit((int)TryMe.TraceLevel.ID_VERBOSE, "ImportWizardPage::CheckForDrive"); }
    }

    /// <summary>
    /// Flags a segment that contains a character Windows file names cannot hold, equals one of the
    /// listed device names (any case, trimmed), is non-empty but all spaces, or is too long. The
    /// limit is 64 characters, or 61 for a last segment that does not end in ".d".
    /// </summary>
    private void CheckForFileName(ref bool bBadData, string szFileName,
      bool bIfFile)
    {
      try
      {
        if (szFileName.Contains(@":") ||
            szFileName.Contains(@">") ||
            szFileName.Contains(@"<") ||
            szFileName.Contains(@"|") ||
            szFileName.Contains(@"?") ||
            szFileName.Contains(@"""") ||
            szFileName.Contains(@"\") ||
            szFileName.Contains(@"/") ||
            szFileName.Contains(@"*"))
        {
          bBadData = true;
        }
        else
        {
          // Device names are compared after upper-casing and trimming, so " con " is also
          // rejected.
          if ((szFileName.ToUpper().Trim() == "CON") ||
            (szFileName.ToUpper().Trim() == "AUX") ||
            (szFileName.ToUpper().Trim() == "COM1") ||
            (szFileName.ToUpper().Trim() == "COM2") ||
            (szFileName.ToUpper().Trim() == "COM3") ||
            (szFileName.ToUpper().Trim() == "COM4") ||
            (szFileName.ToUpper().Trim() == "LPT1") ||
            (szFileName.ToUpper().Trim() == "LPT2") ||
            (szFileName.ToUpper().Trim() == "LPT3") ||
            (szFileName.ToUpper().Trim() == "PRN") ||
            (szFileName.ToUpper().Trim() == "NUL"))
          {
            bBadData = true;
          }
          else
          {
            int fileNameLength, iExtnLength;
            const string CSTR_EXTN = ".d";
            iExtnLength = CSTR_EXTN.Length;
            // 64 minus the length of ".d" plus one gives 61. For example, a 62-character file name
            // without ".d" is rejected, while the same name with ".d" is accepted.
            if (bIfFile && !szFileName.EndsWith(@".d"))
            {
              fileNameLength = 64 - (iExtnLength + 1);
            }
            else
            {
              fileNameLength = 64;
            }
            iExtnLength = szFileName.Length;

            // iExtnLength now holds the segment length; the first test catches segments made only
            // of whitespace.
            if ((0 < iExtnLength && szFileName.Trim().Length == 0) ||
              ((fileNameLength < iExtnLength)))
            {
              bBadData = true;
            }
          }
        }
      }
      catch (System.Exception)
      {
        throw;
      }
    }

    /// <summary>
    /// Compares the DriveInfo name of the given root with each system drive name, ignoring case.
    /// </summary>
    private bool DriveExists(string driveName)
    {
      bool bDriveExists = false;
      // The DriveInfo constructor throws for a name that is not a valid drive. The exception is
      // rethrown by CheckForDrive and ValidateFileName, and the Data File check catches it as a
      // bad file name.
      DriveInfo checkDrive = new DriveInfo(driveName);
      DriveInfo[] arrayOfDrives = DriveInfo.GetDrives();
      foreach (DriveInfo drive in arrayOfDrives)
      {
        if (drive.Name.Equals(checkDrive.Name.ToString(),
          StringComparison.OrdinalIgnoreCase))
        {
          bDriveExists = true;
          break;
        }
      }
      return bDriveExists;
    }

    /// <summary>
    /// Tests write access by creating and deleting an empty probe folder in the drive root. Any
    /// exception, or a root that does not exist, gives false.
    /// </summary>
    private bool IfWritable(string driveName)
    {
      bool bIfWritable = false;
      {
        try
        {
          Int32 offset = 1;
          string tempPath;
          Random rGen = new Random();
          tempPath = driveName;
          // The first probe name is "1"; if a folder of that name exists, random numbers are tried
          // until a free name is found.
          if (Directory.Exists(tempPath))
          {
            //Continuing to loop until we create a garabage folder garantee
            //content free, unused folder.
            tempPath = Path.Combine(driveName, offset.ToString());
            while (Directory.Exists(tempPath))
            {
              offset = (100 * rGen.Next() + 1);
              tempPath = Path.Combine(driveName, offset.ToString());
            }

            //No exception here, so we could create a folder.
            Directory.CreateDirectory(tempPath);
            //Now deleting that empty folder.
            Directory.Delete(tempPath);

            //No exception here, so we could actually delete the folder - so
            //we have write permissions to the drive.
            bIfWritable = true;
          }
          else
          {
            //Unknown Drive, could be a Network Drive for a Network Study
            //Situation.
            bIfWritable = false;
          }
          return bIfWritable;
        }
        catch (System.Exception)
        {
          bIfWritable = false;
          return bIfWritable;
        }
      }
    }

    #endregion

    #region Events Handling

    /// <summary>
    /// Init runs first and needs the accessor from Initialize. The handler then sets default
    /// folders, fills the study name combos, fixes the map file for PKwithLIMS, and restores saved
    /// settings or applies default name parts. Last, it locks the submitter to the compliance user.
    /// Errors are traced and rethrown.
    /// </summary>
    private void ImportWizardPage_Load(object sender, EventArgs e)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::ImportWizardPage_Load");

        // Everything below reads m_StudyType, m_StudyCreatorPath or m_PicardCustomerHome, which
        // Init sets.
        Init();

        // Set UI accordingly
        bUpdating = false;
        cboImportFile.Enabled = true;
        btnImportFilePathBrowse.Enabled = true;

        cboStudyNameItem1.Enabled = true;
        cboStudyNameItem2.Enabled = true;
        chkUseSeparator.Enabled = true;
        txtSeparator.Enabled = true;
        btnStudyFilePathBrowse.Enabled = true;

        cboMapFile.Enabled = true;
        btnMapFilePathBrowse.Enabled = true;

        // The path boxes cannot be typed into, so their folders change only through the browse
        // buttons or saved settings.
        txtImportFilePath.Enabled = false;
        txtStudyFilePath.Enabled = false;
        txtMapFilePath.Enabled = false;

        txtImportFilePath.BackColor = SystemColors.Window;
        txtStudyFilePath.BackColor = SystemColors.Window;
        txtMapFilePath.BackColor = SystemColors.Window;
        txtSeparator.BackColor = SystemColors.Window;
        cboSubmitter.BackColor = SystemColors.Window;

        chkUseSeparator.Checked = true;
        txtSeparator.Text =
          Resource.IDS_STR_STUDYNAME_SEPARATOR_CHAR;
        // Setting these texts raises TextChanged, which lists the import files found in the
        // folder.
        txtImportFilePath.Text = Path.Combine(m_PicardCustomerHome,
          @"worklist_import\");
        txtStudyFilePath.Text = Path.Combine(m_PicardCustomerHome,
          @"studies");
        // The map folder defaults to a worklist_import folder under the study creator path when
        // one exists, and otherwise to that path itself; setting it lists the map files.
        string sWorklist_ImportFolder = Path.Combine(m_StudyCreatorPath,
          @"worklist_import\");
        if (Directory.Exists(sWorklist_ImportFolder))
        {
          txtMapFilePath.Text = sWorklist_ImportFolder;
        }
        else
        {
          txtMapFilePath.Text = m_StudyCreatorPath;
        }

        // Must come before LoadSettings, because restoring the custom name parts sets combo text
        // that relies on the option items being present.
        InitializeStudyNameItemCombos();
        // For PKwithLIMS, Bioanalysis.xml is selected automatically when listed, and the map group
        // is hidden so the user cannot change it.
        if (m_StudyType.Equals(@"PKwithLIMS"))
        {
          if (cboMapFile.Items.Contains(@"Bioanalysis.xml"))
          {
            cboMapFile.Text = @"Bioanalysis.xml";
            gbMapFile.Visible = false;
          }
        }

        // GetAppFileName(true) only builds the path, so loading never creates the appstore folder.
        if (!string.IsNullOrEmpty(m_StudyCreatorPath) ||
          !string.IsNullOrEmpty(m_StudyType))
        {
          string filename = string.Empty;
          filename = GetAppFileName(true);
          if (File.Exists(filename))
          {
            LoadSettings(filename);
          }
          else
          {
            cboStudyNameItem1.Text = Resource.IDS_SUBFOLDER_DATE;
            STUDYNAME_ITEM1_ID = "DAT";
            cboStudyNameItem2.Text = Resource.IDS_SUBFOLDER_BLANK;
            STUDYNAME_ITEM2_ID = "BLK";
            // bUpdating stops the combo handlers from reacting while the lists are rebuilt around
            // the defaults of date plus blank.
            bUpdating = true;
            UpdateStudyNameCombos();
            bUpdating = false;
          }
        }
        else
        {
          cboStudyNameItem1.Text = Resource.IDS_SUBFOLDER_DATE;
          STUDYNAME_ITEM1_ID = "DAT";
          cboStudyNameItem2.Text = Resource.IDS_SUBFOLDER_BLANK;
          STUDYNAME_ITEM2_ID = "BLK";
          bUpdating = true;
          UpdateStudyNameCombos();
          bUpdating = false;
        }

        // SetComplianceObjects must have run before Load for this lock to apply.
        if (!string.IsNullOrEmpty(m_UserName))
        {
          cboSubmitter.Items.Add(m_UserName);
          cboSubmitter.Text = m_UserName;
          cboSubmitter.Enabled = false;
          cboSubmitter.DropDownStyle = ComboBoxStyle.DropDownList;
        }
      }
      catch (System.Exception ex)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::ImportWizardPage_Load", "Error: " + ex.Message);
        throw;
      }
      finally
      {
        TraceMe.Exit((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::ImportWizardPage_Load");
      }
    }

    /// <summary>
    /// Lists the import folder's .txt, .csv and .xls* files, in that order, and selects the first
    /// one. A folder already marked in error clears the list instead. Errors such as a missing
    /// folder are traced, leaving the cleared list empty.
    /// </summary>
    private void txtImportFilePath_TextChanged(object sender, EventArgs e)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::txtImportFilePath_TextChanged");

        // The colour is the one set by the last validation, which ran before this text change.
        if (txtImportFilePath.BackColor != Globals.ERROR_COLOR)
        {
          cboImportFile.Items.Clear();
          DirectoryInfo myDirInfo = new DirectoryInfo(txtImportFilePath.Text);
          FileInfo[] fileNames = myDirInfo.GetFiles(@"*.txt");
          FileInfo[] fileNames2 = myDirInfo.GetFiles(@"*.csv");
          // The pattern "*.xls*" matches .xls, .xlsx and .xlsm, the three Excel extensions
          // GetFileFormat accepts.
          FileInfo[] fileNames3 = myDirInfo.GetFiles(@"*.xls*");
          foreach (FileInfo fileName in fileNames)
          {
            cboImportFile.Items.Add(fileName.Name);
          }
          foreach (FileInfo fileName2 in fileNames2)
          {
            cboImportFile.Items.Add(fileName2.Name);
          }
          foreach (FileInfo fileName3 in fileNames3)
          {
            cboImportFile.Items.Add(fileName3.Name);
          }
          if (cboImportFile.Items.Count > 0)
          {
            cboImportFile.Text = cboImportFile.Items[0] as string;
          }
        }
        else
        {
          cboImportFile.Items.Clear();
        }
      }
      catch (System.Exception ex)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::txtImportFilePath_TextChanged", "Error: " + ex.Message);
      }
      finally
      {
        TraceMe.Exit((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::txtImportFilePath_TextChanged");
      }
    }

    /// <summary>
    /// Lets the user pick the import folder, starting from the current folder, or from the default
    /// worklist_import folder when the box is empty or marked in error.
    /// </summary>
    private void btnImportFilePathBrowse_Click(object sender, EventArgs e)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::btnImportFilePathBrowse_Click");
        folderBrowserDialog.Description =
          Resource.IDS_STR_IMPORTFILE_DIR_SELECTION;
        // Starting from a folder marked invalid is avoided by falling back to the default.
        if (string.IsNullOrEmpty(txtImportFilePath.Text) ||
            txtImportFilePath.BackColor == Globals.ERROR_COLOR)
        {
          folderBrowserDialog.SelectedPath = Path.Combine(m_PicardCustomerHome,
            @"worklist_import\");
        }
        else
        {
          folderBrowserDialog.SelectedPath = txtImportFilePath.Text;
        }
        if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
        {
          txtImportFilePath.Text = folderBrowserDialog.SelectedPath;
          ValidateImportFilePath();
        }
      }
      catch (System.Exception ex)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::btnImportFilePathBrowse_Click", "Error: " + ex.Message);
      }
      finally
      {
        TraceMe.Exit((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::btnImportFilePathBrowse_Click");
      }
    }

    /// <summary>
    /// Same pattern for the study folder, with the studies folder under the customer home as the
    /// fallback.
    /// </summary>
    private void btnStudyFilePathBrowse_Click(object sender, EventArgs e)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::btnStudyFilePathBrowse_Click");
        folderBrowserDialog.Description =
          Resource.IDS_STR_STUDYFILE_DIR_SELECTION;
        if (string.IsNullOrEmpty(txtStudyFilePath.Text) ||
          txtStudyFilePath.BackColor == Globals.ERROR_COLOR)
        {
          folderBrowserDialog.SelectedPath = Path.Combine(m_PicardCustomerHome,
            @"studies");
        }
        else
        {
          folderBrowserDialog.SelectedPath = txtStudyFilePath.Text;
        }
        if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
        {
          txtStudyFilePath.Text = folderBrowserDialog.SelectedPath;
          ValidateStudyFilePath();
        }
      }
      catch (System.Exception ex)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::btnStudyFilePathBrowse_Click", "Error: " + ex.Message);
      }
      finally
      {
        TraceMe.Exit((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::btnStudyFilePathBrowse_Click");
      }
    }

    /// <summary>
    /// Same pattern for the map folder. The fallback joins the customer home with
    /// m_StudyCreatorPath; Path.Combine returns m_StudyCreatorPath alone when it is rooted.
    /// </summary>
    private void btnMapFilePathBrowse_Click(object sender, EventArgs e)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::btnMapFilePathBrowse_Click");
        folderBrowserDialog.Description = Resource.IDS_STR_MAPFILE_DIR_SELECTION;
        if (string.IsNullOrEmpty(txtMapFilePath.Text) ||
          txtMapFilePath.BackColor == Globals.ERROR_COLOR)
        {
          // For example, a rooted creator path C:\creator is used as is, whatever the home folder
          // is.
          folderBrowserDialog.SelectedPath = Path.Combine(m_PicardCustomerHome,
            m_StudyCreatorPath);
        }
        else
        {
          folderBrowserDialog.SelectedPath = txtMapFilePath.Text;
        }
        if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
        {
          txtMapFilePath.Text = folderBrowserDialog.SelectedPath;
          ValidateMapFilePath();
        }
      }
      catch (System.Exception ex)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::btnMapFilePathBrowse_Click", "Error: " + ex.Message);
      }
      finally { TraceMe.Exit((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::btnMapFilePathBrowse_Click"); }
    }

    /// <summary>
    /// Checks a typed custom name for the first part while it is being edited. Empty or
    /// whitespace-only text, or text with a character not allowed in file names, gets the error
    /// colour. Option captions and page-driven changes are ignored.
    /// </summary>
    private void cboStudyNameItem1_TextChanged(object sender, EventArgs e)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::cboStudyNameItem1_TextChanged");

        // IsSubFolderCustomeNameDataItem is false for the four captions, so choosing an option
        // from the list is not validated here.
        if (!bUpdating && IsSubFolderCustomeNameDataItem(
          cboStudyNameItem1.Text))
        {
          char[] badChars = Path.GetInvalidFileNameChars();
          bool boolValidCustomInput = true;
          if (string.IsNullOrEmpty(cboStudyNameItem1.Text.Trim()))
          {
            boolValidCustomInput = false;
          }
          else
          {
            for (int i = badChars.GetLowerBound(0); i <= badChars.
              GetUpperBound(0); i++)
            {
              if (cboStudyNameItem1.Text.Contains(badChars[i].ToString()))
              {
                boolValidCustomInput = false;
                break;
              }
            }
          }

          if (!boolValidCustomInput)
          {
            cboStudyNameItem1.BackColor = Globals.ERROR_COLOR;
          }
          else
          {
            cboStudyNameItem1.BackColor = SystemColors.Window;
          }
        }
      }
      catch (System.Exception ex)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::cboStudyNameItem1_TextChanged", "Error: " + ex.Message);
      }
      finally
      {
        TraceMe.Exit((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::cboStudyNameItem1_TextChanged");
      }
    }

    /// <summary>
    /// Same live check for a custom name in the second part.
    /// </summary>
    private void cboStudyNameItem2_TextChanged(object sender, EventArgs e)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::cboStudyNameItem2_TextChanged");

        if (!bUpdating && IsSubFolderCustomeNameDataItem(
          cboStudyNameItem2.Text))
        {
          char[] badChars = Path.GetInvalidFileNameChars();
          bool boolValidCustomInput = true;
          if (string.IsNullOrEmpty(cboStudyNameItem2.Text.Trim()))
          {
            boolValidCustomInput = false;
          }
          else
          {
            for (int i = badChars.GetLowerBound(0);
              i <= badChars.GetUpperBound(0); i++)
            {
              if (cboStudyNameItem2.Text.Contains(badChars[i].ToString()))
              {
                boolValidCustomInput = false;
                break;
              }
            }
          }

          if (!boolValidCustomInput)
          {
            cboStudyNameItem2.BackColor = Globals.ERROR_COLOR;
          }
          else
          {
            cboStudyNameItem2.BackColor = SystemColors.Window;
          }
        }
      }
      catch (System.Exception ex)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::cboStudyNameItem2_TextChanged", "Error: " + ex.Message);
      }
      finally
      {
        TraceMe.Exit((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::cboStudyNameItem2_TextChanged");
      }
    }

    /// <summary>
    /// When an option is picked, this stores its ID, rebuilds both lists, and makes the combo
    /// editable only for the custom option. A typed custom name is instead checked for emptiness
    /// and invalid file name characters.
    /// </summary>
    private void cboStudyNameItem1_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::cboStudyNameItem1_SelectedIndexChanged");

        if (!bUpdating)
        {
          // Set before the rebuild because clearing and refilling the items raises this event
          // again.
          bUpdating = true;
          // Picking the custom caption yields CTM, which switches the combo to DropDown so a name
          // can be typed over the caption.
          if (!IsSubFolderCustomeNameDataItem(cboStudyNameItem1.Text))
          {
            STUDYNAME_ITEM1_ID = GetStudyNameItemID(cboStudyNameItem1.Text);
            UpdateStudyNameCombos();

            if (STUDYNAME_ITEM1_ID == "CTM")
            {
              cboStudyNameItem1.DropDownStyle = ComboBoxStyle.DropDown;
            }
            else
            {
              cboStudyNameItem1.DropDownStyle = ComboBoxStyle.DropDownList;
            }
            cboStudyNameItem1.BackColor = SystemColors.Window;
          }
          else
          {
            // Here only null or empty text counts as empty, unlike the TextChanged check, which
            // also rejects whitespace-only text.
            char[] badChars = Path.GetInvalidFileNameChars();
            bool boolValidCustomInput = true;
            if (string.IsNullOrEmpty(cboStudyNameItem1.Text))
            {
              boolValidCustomInput = false;
            }
            else
            {
              for (int i = badChars.GetLowerBound(0); i <= badChars.
                GetUpperBound(0); i++)
              {
                if (cboStudyNameItem1.Text.Contains(badChars[i].ToString()))
                {
                  boolValidCustomInput = false;
                  break;
                }
              }
            }

            if (!boolValidCustomInput)
            {
              cboStudyNameItem1.BackColor = Globals.ERROR_COLOR;
            }
            else
            {
              cboStudyNameItem1.BackColor = SystemColors.Window;
            }
          }
          // Cleared only at the end, after every change to the combos is done.
          bUpdating = false;
        }
      }
      catch (System.Exception ex)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::cboStudyNameItem1_SelectedIndexChanged", "Error: " + ex.Message);
      }
      finally
      {
        TraceMe.Exit((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::cboStudyNameItem1_SelectedIndexChanged");
      }
    }

    /// <summary>
    /// Mirror of the first part's handler for the second study name part.
    /// </summary>
    private void cboStudyNameItem2_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::cboStudyNameItem2_SelectedIndexChanged");

        if (!bUpdating)
        {
          bUpdating = true;
          if (!IsSubFolderCustomeNameDataItem(cboStudyNameItem2.Text))
          {
            STUDYNAME_ITEM2_ID = GetStudyNameItemID(cboStudyNameItem2.Text);
            UpdateStudyNameCombos();

            if (STUDYNAME_ITEM2_ID == "CTM")
            {
              cboStudyNameItem2.DropDownStyle = ComboBoxStyle.DropDown;
            }
            else
            {
              cboStudyNameItem2.DropDownStyle = ComboBoxStyle.DropDownList;
            }
            cboStudyNameItem2.BackColor = SystemColors.Window;
          }
          else
          {
            char[] badChars = Path.GetInvalidFileNameChars();
            bool boolValidCustomInput = true;
            if (string.IsNullOrEmpty(cboStudyNameItem2.Text))
            {
              boolValidCustomInput = false;
            }
            else
            {
              for (int i = badChars.GetLowerBound(0);
                i <= badChars.GetUpperBound(0); i++)
              {
                if (cboStudyNameItem2.Text.Contains(badChars[i].ToString()))
                {
                  boolValidCustomInput = false;
                  break;
                }
              }
            }

            if (!boolValidCustomInput)
            {
              cboStudyNameItem2.BackColor = Globals.ERROR_COLOR;
            }
            else
            {
              cboStudyNameItem2.BackColor = SystemColors.Window;
            }
          }
          bUpdating = false;
        }
      }
      catch (System.Exception ex)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::cboStudyNameItem2_SelectedIndexChanged", "Error: " + ex.Message);
      }
      finally
      {
        TraceMe.Exit((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::cboStudyNameItem2_SelectedIndexChanged");
      }
    }

    /// <summary>
    /// Unchecking disables the separator box; GetStudyName then joins the name parts without it.
    /// Checking re-enables the box and validates its character.
    /// </summary>
    private void chkUseSeparator_CheckStateChanged(object sender, EventArgs e)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::chkUseSeparator_CheckStateChanged");

        if (chkUseSeparator.Checked)
        {
          txtSeparator.Enabled = true;
          txtSeparator.BackColor = SystemColors.Window;
          ValidateSepartorChar();
        }
        else
        {
          txtSeparator.Enabled = false;
          // The disabled box gets the ButtonFace colour, which clears any error colour, so a bad
          // separator no longer blocks Validate.
          txtSeparator.BackColor = SystemColors.ButtonFace;
        }
      }
      catch (System.Exception ex)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::chkUseSeparator_CheckStateChanged", "Error: " + ex.Message);
      }
      finally
      {
        TraceMe.Exit((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::chkUseSeparator_CheckStateChanged");
      }
    }

    /// <summary>
    /// Lists the map folder's .csv files, then its .xml files, and selects the first entry; a
    /// folder marked in error clears the list. LoadMappingInformation accepts only names ending in
    /// ".xml".
    /// </summary>
    private void txtMapFilePath_TextChanged(object sender, EventArgs e)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::txtMapFilePath_TextChanged");

        if (txtMapFilePath.BackColor != Globals.ERROR_COLOR)
        {
          cboMapFile.Items.Clear();
          DirectoryInfo myDirInfo = new DirectoryInfo(txtMapFilePath.Text);
          FileInfo[] fileNames = myDirInfo.GetFiles(@"*.csv");
          // XML files are listed after CSV files, so a folder containing both auto-selects a CSV
          // file.
          FileInfo[] fileNames2 = myDirInfo.GetFiles(@"*.xml");
          foreach (FileInfo fileName in fileNames)
          {
            cboMapFile.Items.Add(fileName.Name);
          }
          foreach (FileInfo fileName2 in fileNames2)
          {
            cboMapFile.Items.Add(fileName2.Name);
          }
          if (cboMapFile.Items.Count > 0)
          {
            cboMapFile.Text = cboMapFile.Items[0] as string;
          }
        }
        else
        {
          cboMapFile.Items.Clear();
        }
      }
      catch (System.Exception ex)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::txtMapFilePath_TextChanged", "Error: " + ex.Message);
      }
      finally { TraceMe.Exit((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::txtMapFilePath_TextChanged"); }
    }

    /// <summary>
    /// Revalidates on each edit unless a compliance user has locked the combo.
    /// </summary>
    private void cboSubmitter_TextChanged(object sender, EventArgs e)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::cboSubmitter_TextChanged");
        if (string.IsNullOrEmpty(m_UserName))
        {
          ValidateSubmitterName();
        }
      }
      catch (System.Exception ex)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::cboSubmitter_TextChanged", "Error: " + ex.Message);
      }
      finally { TraceMe.Exit((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::cboSubmitter_TextChanged"); }
    }

    /// <summary>
    /// Revalidates the separator whenever the user leaves the box.
    /// </summary>
    private void txtSeparator_LostFocus(object sender, EventArgs e)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::txtSeparator_LostFocus");
        ValidateSepartorChar();
      }
      catch (System.Exception ex)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::txtSeparator_LostFocus", "Error: " + ex.Message);
      }
      finally { TraceMe.Exit((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::txtSeparator_LostFocus"); }
    }

    /// <summary>
    /// The path boxes are disabled, so this mostly matters for any focus change the control still
    /// receives.
    /// </summary>
    private void txtMapFilePath_LostFocus(object sender, EventArgs e)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::txtMapFilePath_LostFocus");
        ValidateMapFilePath();
      }
      catch (System.Exception ex)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::txtMapFilePath_LostFocus", "Error: " + ex.Message);
      }
      finally { TraceMe.Exit((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::txtMapFilePath_LostFocus"); }
    }

    /// <summary>
    /// Keeps the study folder colour current when focus leaves the box.
    /// </summary>
    private void txtStudyFilePath_LostFocus(object sender, EventArgs e)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::txtStudyFilePath_LostFocus");
        ValidateStudyFilePath();
      }
      catch (System.Exception ex)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::txtStudyFilePath_LostFocus", "Error: " + ex.Message);
      }
      finally
      {
        TraceMe.Exit((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::txtStudyFilePath_LostFocus");
      }
    }

    /// <summary>
    /// Keeps the import folder colour current when focus leaves the box.
    /// </summary>
    private void txtImportFilePath_LostFocus(object sender, EventArgs e)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::txtImportFilePath_LostFocus");
        ValidateImportFilePath();
      }
      catch (System.Exception ex)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::txtImportFilePath_LostFocus", "Error: " + ex.Message);
      }
      finally
      {
        TraceMe.Exit((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::txtImportFilePath_LostFocus");
      }
    }

    #endregion

    #region IAgtPicComplianceSupport Members

    /// <summary>
    /// Part of the compliance interface; this page opens no audit trail viewer.
    /// </summary>
    public void LaunchAuditTrailViewer(string bstrObjectPath)
    {
    }

    /// <summary>
    /// Takes the user name and the value returned by GetEncryptedPassword from the compliance and
    /// security objects. The Load handler, Validate and UpdateStudyDataAccessor read these fields
    /// later. An argument of another type is ignored, leaving the matching field unchanged.
    /// </summary>
    public void SetComplianceObjects(ref object pCompliance, ref object pSecurity)
    {
      try
      {
        TraceMe.Entry((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::SetComplianceObjects");
        // The "as" cast gives null for an object of another type, so that value is not read.
        ObjectCompliance iObjectCompliance = pCompliance as ObjectCompliance;
        if (iObjectCompliance != null)
        {
          m_UserName = iObjectCompliance.GetUserName();
        }
        // Stored only; UpdateStudyDataAccessor writes it to the Codex field of study info.
        ObjectSecurity iObjectSecurity = pSecurity as ObjectSecurity;
        if (iObjectSecurity != null)
        {
          m_Password = iObjectSecurity.GetEncryptedPassword();
        }
      }
      catch (System.Exception e)
      {
        TraceMe.TracePrint((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::SetComplianceObjects", "Error: " + e.Message);
        throw;
      }
      finally { TraceMe.Exit((int)TryMe.TraceLevel.ID_LOW_LEVEL, "ImportWizardPage::SetComplianceObjects"); }
    }

    #endregion

    #region Component Designer generated code

    /// <summary>
    /// Designer layout: builds the three group boxes and the submitter combo and attaches the
    /// TextChanged, Click, CheckStateChanged and Load handlers. It limits the separator box to one
    /// character and starts the path boxes disabled and the file and name combos as fixed lists.
    /// </summary>
    private void InitializeComponent()
    {
      this.gbImportFile = new System.Windows.Forms.GroupBox();
      this.btnImportFilePathBrowse = new System.Windows.Forms.Button();
      this.txtImportFilePath = new System.Windows.Forms.TextBox();
      this.lblImportFilePath = new System.Windows.Forms.Label();
      this.cboImportFile = new System.Windows.Forms.ComboBox();
      this.lblImportFile = new System.Windows.Forms.Label();
      this.lblSubmitter = new System.Windows.Forms.Label();
      this.gbStudyFile = new System.Windows.Forms.GroupBox();
      this.txtSeparator = new System.Windows.Forms.TextBox();
      this.lblSeparator = new System.Windows.Forms.Label();
      this.chkUseSeparator = new System.Windows.Forms.CheckBox();
      this.btnStudyFilePathBrowse = new System.Windows.Forms.Button();
      this.txtStudyFilePath = new System.Windows.Forms.TextBox();
      this.lblStudyFilePath = new System.Windows.Forms.Label();
      this.cboStudyNameItem2 = new System.Windows.Forms.ComboBox();
      this.cboStudyNameItem1 = new System.Windows.Forms.ComboBox();
      this.lblStudyName = new System.Windows.Forms.Label();
      this.gbMapFile = new System.Windows.Forms.GroupBox();
      this.btnMapFilePathBrowse = new System.Windows.Forms.Button();
      this.txtMapFilePath = new System.Windows.Forms.TextBox();
      this.lblMapFilePath = new System.Windows.Forms.Label();
      this.cboMapFile = new System.Windows.Forms.ComboBox();
      this.lblMapFile = new System.Windows.Forms.Label();
      this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
      this.cboSubmitter = new System.Windows.Forms.ComboBox();
      this.gbImportFile.SuspendLayout();
      this.gbStudyFile.SuspendLayout();
      this.gbMapFile.SuspendLayout();
      this.SuspendLayout();
      // 
      // gbImportFile
      // 
      this.gbImportFile.Controls.Add(this.btnImportFilePathBrowse);
      this.gbImportFile.Controls.Add(this.txtImportFilePath);
      this.gbImportFile.Controls.Add(this.lblImportFilePath);
      this.gbImportFile.Controls.Add(this.cboImportFile);
      this.gbImportFile.Controls.Add(this.lblImportFile);
      this.gbImportFile.Location = new System.Drawing.Point(65, 6);
      this.gbImportFile.Name = "gbImportFile";
      this.gbImportFile.Size = new System.Drawing.Size(464, 78);
      this.gbImportFile.TabIndex = 7;
      this.gbImportFile.TabStop = false;
      this.gbImportFile.Text = "Import File";
      // 
      // btnImportFilePathBrowse
      // 
      this.btnImportFilePathBrowse.Location = new System.Drawing.Point(421, 46);
      this.btnImportFilePathBrowse.Name = "btnImportFilePathBrowse";
      this.btnImportFilePathBrowse.Size = new System.Drawing.Size(26, 23);
      this.btnImportFilePathBrowse.TabIndex = 2;
      this.btnImportFilePathBrowse.Text = "...";
      this.btnImportFilePathBrowse.UseVisualStyleBackColor = true;
      this.btnImportFilePathBrowse.Click += new System.EventHandler(this.btnImportFilePathBrowse_Click);
      // 
      // txtImportFilePath
      // 
      this.txtImportFilePath.Enabled = false;
      this.txtImportFilePath.Location = new System.Drawing.Point(106, 49);
      this.txtImportFilePath.Name = "txtImportFilePath";
      this.txtImportFilePath.Size = new System.Drawing.Size(309, 20);
      this.txtImportFilePath.TabIndex = 1;
      this.txtImportFilePath.TextChanged += new System.EventHandler(this.txtImportFilePath_TextChanged);
      // 
      // lblImportFilePath
      // 
      this.lblImportFilePath.AutoSize = true;
      this.lblImportFilePath.Location = new System.Drawing.Point(15, 52);
      this.lblImportFilePath.Name = "lblImportFilePath";
      this.lblImportFilePath.Size = new System.Drawing.Size(83, 13);
      this.lblImportFilePath.TabIndex = 3;
      this.lblImportFilePath.Text = "Import File Path:";
      // 
      // cboImportFile
      // 
      this.cboImportFile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cboImportFile.FormattingEnabled = true;
      this.cboImportFile.Location = new System.Drawing.Point(106, 18);
      this.cboImportFile.Name = "cboImportFile";
      this.cboImportFile.Size = new System.Drawing.Size(239, 21);
      this.cboImportFile.TabIndex = 0;
      // 
      // lblImportFile
      // 
      this.lblImportFile.AutoSize = true;
      this.lblImportFile.Location = new System.Drawing.Point(15, 24);
      this.lblImportFile.Name = "lblImportFile";
      this.lblImportFile.Size = new System.Drawing.Size(58, 13);
      this.lblImportFile.TabIndex = 3;
      this.lblImportFile.Text = "Import File:";
      // 
      // lblSubmitter
      // 
      this.lblSubmitter.AutoSize = true;
      this.lblSubmitter.Location = new System.Drawing.Point(81, 338);
      this.lblSubmitter.Name = "lblSubmitter";
      this.lblSubmitter.Size = new System.Drawing.Size(54, 13);
      this.lblSubmitter.TabIndex = 8;
      this.lblSubmitter.Text = "Submitter:";
      // 
      // gbStudyFile
      // 
      this.gbStudyFile.Controls.Add(this.txtSeparator);
      this.gbStudyFile.Controls.Add(this.lblSeparator);
      this.gbStudyFile.Controls.Add(this.chkUseSeparator);
      this.gbStudyFile.Controls.Add(this.btnStudyFilePathBrowse);
      this.gbStudyFile.Controls.Add(this.txtStudyFilePath);
      this.gbStudyFile.Controls.Add(this.lblStudyFilePath);
      this.gbStudyFile.Controls.Add(this.cboStudyNameItem2);
      this.gbStudyFile.Controls.Add(this.cboStudyNameItem1);
      this.gbStudyFile.Controls.Add(this.lblStudyName);
      this.gbStudyFile.Location = new System.Drawing.Point(65, 104);
      this.gbStudyFile.Name = "gbStudyFile";
      this.gbStudyFile.Size = new System.Drawing.Size(464, 109);
      this.gbStudyFile.TabIndex = 10;
      this.gbStudyFile.TabStop = false;
      this.gbStudyFile.Text = "Study File";
      // 
      // txtSeparator
      // 
      this.txtSeparator.Location = new System.Drawing.Point(381, 48);
      this.txtSeparator.MaxLength = 1;
      this.txtSeparator.Name = "txtSeparator";
      this.txtSeparator.Size = new System.Drawing.Size(34, 20);
      this.txtSeparator.TabIndex = 6;
      // 
      // lblSeparator
      // 
      this.lblSeparator.AutoSize = true;
      this.lblSeparator.Location = new System.Drawing.Point(316, 51);
      this.lblSeparator.Name = "lblSeparator";
      this.lblSeparator.Size = new System.Drawing.Size(56, 13);
      this.lblSeparator.TabIndex = 12;
      this.lblSeparator.Text = "Separator:";
      // 
      // chkUseSeparator
      // 
      this.chkUseSeparator.AutoSize = true;
      this.chkUseSeparator.Location = new System.Drawing.Point(106, 50);
      this.chkUseSeparator.Name = "chkUseSeparator";
      this.chkUseSeparator.Size = new System.Drawing.Size(192, 17);
      this.chkUseSeparator.TabIndex = 5;
      this.chkUseSeparator.Text = "Use separator between name items";
      this.chkUseSeparator.UseVisualStyleBackColor = true;
      this.chkUseSeparator.CheckStateChanged += new System.EventHandler(this.chkUseSeparator_CheckStateChanged);
      // 
      // btnStudyFilePathBrowse
      // 
      this.btnStudyFilePathBrowse.Location = new System.Drawing.Point(421, 77);
      this.btnStudyFilePathBrowse.Name = "btnStudyFilePathBrowse";
      this.btnStudyFilePathBrowse.Size = new System.Drawing.Size(26, 23);
      this.btnStudyFilePathBrowse.TabIndex = 8;
      this.btnStudyFilePathBrowse.Text = "...";
      this.btnStudyFilePathBrowse.UseVisualStyleBackColor = true;
      this.btnStudyFilePathBrowse.Click += new System.EventHandler(this.btnStudyFilePathBrowse_Click);
      // 
      // txtStudyFilePath
      // 
      this.txtStudyFilePath.Enabled = false;
      this.txtStudyFilePath.Location = new System.Drawing.Point(106, 79);
      this.txtStudyFilePath.Name = "txtStudyFilePath";
      this.txtStudyFilePath.Size = new System.Drawing.Size(309, 20);
      this.txtStudyFilePath.TabIndex = 7;
      // 
      // lblStudyFilePath
      // 
      this.lblStudyFilePath.AutoSize = true;
      this.lblStudyFilePath.Location = new System.Drawing.Point(15, 84);
      this.lblStudyFilePath.Name = "lblStudyFilePath";
      this.lblStudyFilePath.Size = new System.Drawing.Size(81, 13);
      this.lblStudyFilePath.TabIndex = 11;
      this.lblStudyFilePath.Text = "Study File Path:";
      // 
      // cboStudyNameItem2
      // 
      this.cboStudyNameItem2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cboStudyNameItem2.FormattingEnabled = true;
      this.cboStudyNameItem2.Location = new System.Drawing.Point(266, 21);
      this.cboStudyNameItem2.Name = "cboStudyNameItem2";
      this.cboStudyNameItem2.Size = new System.Drawing.Size(149, 21);
      this.cboStudyNameItem2.TabIndex = 4;
      this.cboStudyNameItem2.TextChanged += new System.EventHandler(this.cboStudyNameItem2_TextChanged);
      // 
      // cboStudyNameItem1
      // 
      this.cboStudyNameItem1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cboStudyNameItem1.FormattingEnabled = true;
      this.cboStudyNameItem1.Location = new System.Drawing.Point(106, 20);
      this.cboStudyNameItem1.Name = "cboStudyNameItem1";
      this.cboStudyNameItem1.Size = new System.Drawing.Size(149, 21);
      this.cboStudyNameItem1.TabIndex = 3;
      this.cboStudyNameItem1.TextChanged += new System.EventHandler(this.cboStudyNameItem1_TextChanged);
      // 
      // lblStudyName
      // 
      this.lblStudyName.AutoSize = true;
      this.lblStudyName.Location = new System.Drawing.Point(15, 23);
      this.lblStudyName.Name = "lblStudyName";
      this.lblStudyName.Size = new System.Drawing.Size(68, 13);
      this.lblStudyName.TabIndex = 11;
      this.lblStudyName.Text = "Study Name:";
      // 
      // gbMapFile
      // 
      this.gbMapFile.Controls.Add(this.btnMapFilePathBrowse);
      this.gbMapFile.Controls.Add(this.txtMapFilePath);
      this.gbMapFile.Controls.Add(this.lblMapFilePath);
      this.gbMapFile.Controls.Add(this.cboMapFile);
      this.gbMapFile.Controls.Add(this.lblMapFile);
      this.gbMapFile.Location = new System.Drawing.Point(65, 233);
      this.gbMapFile.Name = "gbMapFile";
      this.gbMapFile.Size = new System.Drawing.Size(464, 90);
      this.gbMapFile.TabIndex = 11;
      this.gbMapFile.TabStop = false;
      this.gbMapFile.Text = "Map File";
      // 
      // btnMapFilePathBrowse
      // 
      this.btnMapFilePathBrowse.Location = new System.Drawing.Point(422, 48);
      this.btnMapFilePathBrowse.Name = "btnMapFilePathBrowse";
      this.btnMapFilePathBrowse.Size = new System.Drawing.Size(26, 23);
      this.btnMapFilePathBrowse.TabIndex = 11;
      this.btnMapFilePathBrowse.Text = "...";
      this.btnMapFilePathBrowse.UseVisualStyleBackColor = true;
      this.btnMapFilePathBrowse.Click += new System.EventHandler(this.btnMapFilePathBrowse_Click);
      // 
      // txtMapFilePath
      // 
      this.txtMapFilePath.Enabled = false;
      this.txtMapFilePath.Location = new System.Drawing.Point(107, 51);
      this.txtMapFilePath.Name = "txtMapFilePath";
      this.txtMapFilePath.Size = new System.Drawing.Size(309, 20);
      this.txtMapFilePath.TabIndex = 10;
      this.txtMapFilePath.TextChanged += new System.EventHandler(this.txtMapFilePath_TextChanged);
      // 
      // lblMapFilePath
      // 
      this.lblMapFilePath.AutoSize = true;
      this.lblMapFilePath.Location = new System.Drawing.Point(16, 54);
      this.lblMapFilePath.Name = "lblMapFilePath";
      this.lblMapFilePath.Size = new System.Drawing.Size(75, 13);
      this.lblMapFilePath.TabIndex = 6;
      this.lblMapFilePath.Text = "Map File Path:";
      // 
      // cboMapFile
      // 
      this.cboMapFile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cboMapFile.FormattingEnabled = true;
      this.cboMapFile.Location = new System.Drawing.Point(107, 20);
      this.cboMapFile.Name = "cboMapFile";
      this.cboMapFile.Size = new System.Drawing.Size(239, 21);
      this.cboMapFile.TabIndex = 9;
      // 
      // lblMapFile
      // 
      this.lblMapFile.AutoSize = true;
      this.lblMapFile.Location = new System.Drawing.Point(16, 26);
      this.lblMapFile.Name = "lblMapFile";
      this.lblMapFile.Size = new System.Drawing.Size(50, 13);
      this.lblMapFile.TabIndex = 7;
      this.lblMapFile.Text = "Map File:";
      // 
      // cboSubmitter
      // 
      this.cboSubmitter.FormattingEnabled = true;
      this.cboSubmitter.Location = new System.Drawing.Point(171, 335);
      this.cboSubmitter.Name = "cboSubmitter";
      this.cboSubmitter.Size = new System.Drawing.Size(240, 21);
      this.cboSubmitter.TabIndex = 12;
      this.cboSubmitter.TextChanged += new System.EventHandler(this.cboSubmitter_TextChanged);
      // 
      // ImportWizardPage
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.cboSubmitter);
      this.Controls.Add(this.gbMapFile);
      this.Controls.Add(this.gbStudyFile);
      this.Controls.Add(this.lblSubmitter);
      this.Controls.Add(this.gbImportFile);
      this.Name = "ImportWizardPage";
      this.Size = new System.Drawing.Size(594, 368);
      this.Load += new System.EventHandler(this.ImportWizardPage_Load);
      this.gbImportFile.ResumeLayout(false);
      this.gbImportFile.PerformLayout();
      this.gbStudyFile.ResumeLayout(false);
      this.gbStudyFile.PerformLayout();
      this.gbMapFile.ResumeLayout(false);
      this.gbMapFile.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}

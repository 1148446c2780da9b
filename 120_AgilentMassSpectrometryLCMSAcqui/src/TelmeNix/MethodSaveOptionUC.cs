/*
 * A user control with two radio buttons for choosing between saving only the application method
 * part and saving both the application and unified parts; it also supplies a folder selection
 * dialog with its default behaviour and file filter. Through GetFilesForSelection the dialog gets
 * the starting folder and a suggested name, through DefaultExtension the ".m" extension, and
 * through GetFilteredFiles the candidate method folders. A folder counts as a method only when its
 * name ends in ".m" and it contains an info.xml file. InitialDirectory and CurrentMethod are read
 * at the moment the dialog calls in.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.CommonControls.AgtFolderSelectionDialog;
using IFileFilter = Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog.IFileFilter;
using IDefaultBehaviour = Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog.IDefaultBehaviour;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix
{
    public class MethodSaveOptionUC : UserControl, IDefaultBehaviour, IFileFilter
    {
        private const string MethodExtension = ".m";
        private const string InfoXmlName = "info.xml";
        /// <summary>
        /// Filter text from Initialize, returned unchanged by FilterString; it is null until
        /// Initialize runs.
        /// </summary>
        private string m_filterString;
        private IContainer components;
        private RadioButton radbtnSaveApplicationAndUnified;
        private RadioButton radbtnSaveApplicationMethod;

        /// <summary>
        /// Passed back unchanged as the dialog's starting folder by GetFilesForSelection.
        /// </summary>
        internal string InitialDirectory { get; set; }

        /// <summary>
        /// A method name or a full path; GetFilesForSelection cuts a rooted path down to its last
        /// segment.
        /// </summary>
        internal string CurrentMethod { get; set; }

        public MethodSaveOptionUC()
        {
            try
            {
                TraceMe.Entry(LCLCTDetails.nTraceFlag, "MethodSaveOptionUC..ctor");
                InitializeComponent();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(LCLCTDetails.nTraceFlag, "MethodSaveOptionUC..ctor", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(LCLCTDetails.nTraceFlag, "MethodSaveOptionUC..ctor");
            }
        }

        public void Initialize(string filterString)
        {
            try
            {
                TraceMe.Entry(LCLCTDetails.nTraceFlag, "MethodSaveOptionUC.Initialize");
                m_filterString = filterString;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(LCLCTDetails.nTraceFlag, "MethodSaveOptionUC.Initialize", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(LCLCTDetails.nTraceFlag, "MethodSaveOptionUC.Initialize");
            }
        }

        /// <summary>
        /// A path qualifies only if it ends in ".m" in any letter case and contains info.xml.
        /// Example: "C:\Methods\Test.M" passes when "C:\Methods\Test.M\info.xml" exists, while
        /// "C:\Methods\Test" fails without any disk access.
        /// </summary>
        private bool HasACQMethod(string filePath)
        {
            string methodName = "MethodSaveOptionUC.HasACQMethod";

            TraceMe.Entry(3, methodName);
            bool retValue = false;
            string infoXml = InfoXmlName;
            try
            {
                if (filePath.EndsWith(MethodExtension, StringComparison.OrdinalIgnoreCase))
                {
                    string infoPath = Path.Combine(filePath, infoXml);
                    if (File.Exists(infoPath))
                    {
                        retValue = true;
                    }
                }
                return retValue;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(LCLCTDetails.nTraceFlag, methodName, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, methodName);
            }
        }

        /// <summary>
        /// Both radio buttons sit in this control, so Windows Forms keeps at most one of them
        /// checked; setting one of these properties to true clears the other, while setting one to
        /// false can leave both unchecked.
        /// </summary>
        public bool SaveApplicationMethodPartOnly
        {
            get { return radbtnSaveApplicationMethod.Checked; }
            set { radbtnSaveApplicationMethod.Checked = value; }
        }

        public bool SaveApplicationAndUnifiedMethodPart
        {
            get { return radbtnSaveApplicationAndUnified.Checked; }
            set { radbtnSaveApplicationAndUnified.Checked = value; }
        }

        public string FilterString
        {
            get { return m_filterString; }
        }

        /// <summary>
        /// filter all the sub directories that have acq method in it.
        /// </summary>
        public string[] GetFilteredFiles(string baseDirPath)
        {
            string methodName = "MethodSaveOptionUC.GetFilteredFiles";
            TraceMe.Entry(LCLCTDetails.nTraceFlag, methodName);

            try
            {
                // Only direct subfolders of baseDirPath whose names match "*.m" are listed, so the
                // result holds folder paths and never plain files.
                string[] directories = Directory.GetDirectories(baseDirPath, "*" + DefaultExtension, SearchOption.TopDirectoryOnly);
                // Each candidate is then checked for info.xml; an exception from that check
                // propagates and aborts the whole listing.
                string[] filteredFiles = directories.Where(f => !string.IsNullOrEmpty(f) && HasACQMethod(f)).ToArray();
                return filteredFiles;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(LCLCTDetails.nTraceFlag, methodName, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(LCLCTDetails.nTraceFlag, methodName);
            }
        }

        #region IDefaultBehaviour Members

        public string DefaultExtension
        {
            get { return MethodExtension; }
        }

        /// <summary>
        /// we have to suggest the path and filename for method creation.
        /// </summary>
        public string[] GetFilesForSelection(out string initialDirectory)
        {
            string methodName = "MethodSaveOptionUC.GetFilesForSelection";
            TraceMe.Entry(LCLCTDetails.nTraceFlag, methodName);
            try
            {
                // The out parameter is set first, so it is set on both return paths.
                initialDirectory = InitialDirectory;
                // With no current method the dialog gets an empty array and no suggested name.
                if (String.IsNullOrEmpty(CurrentMethod))
                {
                    return new string[0];
                }
                // Example: "D:\Data\Run1.m" becomes "Run1.m", while a relative "Sub\Run1.m" is
                // passed through unchanged.
                string returnVal = Path.IsPathRooted(CurrentMethod) ? Path.GetFileName(CurrentMethod) : CurrentMethod;
                return new string[] { returnVal };
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(LCLCTDetails.nTraceFlag, methodName, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(LCLCTDetails.nTraceFlag, methodName);
            }
        }
        #endregion

        /// <summary>
        /// Disposes the components container when disposing; the radio buttons sit in Controls and
        /// are disposed by base.Dispose.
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
        /// Creates the two radio buttons and applies their text, layout and the control's own
        /// settings from this type's localized resources, with layout suspended while they are
        /// added.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MethodSaveOptionUC));
            radbtnSaveApplicationAndUnified = new RadioButton();
            radbtnSaveApplicationMethod = new RadioButton();
            this.SuspendLayout();
            resources.ApplyResources(radbtnSaveApplicationAndUnified, "radbtnSaveApplicationAndUnified");
            radbtnSaveApplicationAndUnified.Name = "radbtnSaveApplicationAndUnified";
            radbtnSaveApplicationAndUnified.UseVisualStyleBackColor = true;
            resources.ApplyResources(radbtnSaveApplicationMethod, "radbtnSaveApplicationMethod");
            radbtnSaveApplicationMethod.Name = "radbtnSaveApplicationMethod";
            radbtnSaveApplicationMethod.UseVisualStyleBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(radbtnSaveApplicationAndUnified);
            this.Controls.Add(radbtnSaveApplicationMethod);
            this.Name = "MethodSaveOptionUC";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

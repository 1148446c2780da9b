/*
 * Builds or updates a dynamic MRM acquisition method from an acquired data folder. Data2DMRMJob
 * first runs an external quantitation console script and a report generator over the data file. It
 * then either updates the method it was given, or copies the method stored inside the data folder
 * to a new folder and updates that copy, in both cases from the reports just produced. The batch
 * path and name sit in fields that the private path properties combine, so CreateQuantReport has
 * to run before either method step. The helper classes run external tools and capture their
 * output, copy and delete directory trees, read and write XML values, and keep settings in an XML
 * file. Others compute a value from coefficients loaded from a hardware parameter file, localize
 * property-grid attributes and option lists, and build string keys from compound values.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.ComponentModel;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using Infragistics.Win.UltraWinGrid;
using System.Threading;
using System.Reflection;

namespace Agilent.MassSpectrometry.Workflow.Utility
{
    /// <summary>
    /// Summary description for Data2DMRMJob.
    /// </summary>
    public class Data2DMRMJob : DMRMJobBase
    {
        /// <summary>
        /// Path of the acquired data folder. The method name and the AcqData subfolder are read
        /// from inside it, and its parent directory becomes the batch path.
        /// </summary>
        private string _datafile;
        private string _quantBatchPath;
        /// <summary>
        /// Set by _newBatchName during CreateQuantReport, possibly with a numeric suffix.
        /// QuantReportPath, QuantResultName and QuantBatchFullPath all depend on it and on
        /// _quantBatchPath, so they only hold usable paths after that call.
        /// </summary>
        private string _quantBatchName;
        /// <summary>
        /// False updates the method named by MethodPathOrXML. True copies the method found in the
        /// data folder to a new folder and updates that copy instead.
        /// </summary>
        private bool _bCreateNewMethod;

        /// <summary>
        /// For a data file C:\Data\Run1.d, the batch path is C:\Data and the batch name is Run1.
        /// This property then gives C:\Data\QuantReports\Run1, which is the folder both method
        /// steps read the reports from.
        /// </summary>
        private string QuantReportPath
        {
            get { return _quantBatchPath + @"\QuantReports\" + _quantBatchName; }
        }

        private string QuantResultPath
        {
            get { return _quantBatchPath + @"\QuantResults"; }
        }

        private string QuantResultName
        {
            get { return _quantBatchName + ".batch.bin"; }
        }

        private string QuantScriptFile
        {
            get { return MSEnvironment.CustomerHome + @"Scripts\Acq\IntegrateSampleAndReport.script"; }
        }

        /// <summary>
        /// Continuing the same example, this gives C:\Data\QuantResults\Run1.batch.bin.
        /// </summary>
        private string QuantBatchFullPath
        {
            get { return QuantResultPath + System.IO.Path.DirectorySeparatorChar + QuantResultName; }
        }

        /// <summary>
        /// Leaves _bCreateNewMethod false, so Execute updates the method passed as path or XML and
        /// creates no new folder.
        /// </summary>
        public Data2DMRMJob(string datafile, string methodXml)
        {
            _datafile = datafile;
            MethodPathOrXML = methodXml;
            _bCreateNewMethod = false;
            JobDescription = "Update Dynamic MRM method using data file";
        }

        public Data2DMRMJob(string datafile, string methodPath, bool bCreateNew)
        {
            _datafile = datafile;
            MethodPathOrXML = methodPath;
            _bCreateNewMethod = bCreateNew;
            JobDescription = "Update Dynamic MRM method using data file";
        }

        /// <summary>
        /// Fails before doing any work when the installed quantitation build or version is too old.
        /// Otherwise it produces the reports and then runs one of the two method steps. Exceptions
        /// from any step are turned into a false result.
        /// </summary>
        public override bool Execute()
        {
            // Either number falling below its minimum stops the job. It logs, shows a message box
            // and returns before any file is touched.
            if ((MSEnvironment.QuantBuild < MSEnvironment.BuildLongValue(170, 21)) || (MSEnvironment.QuantVersion < MSEnvironment.VersionLongValue("B", 3, 2)))
            {
                this.Logging("Minimum system requirements: Agilent Quantitative Analysis B170.21 or later.");
                MessageBox.Show("Please install Agilent Quantitative Analysis B.03.02 build 170.21 or later.", "Error");
                return false;
            }

            bool bOk = true;
            try
            {
                // Must come first, because it fixes the batch name and writes the reports under
                // QuantReportPath that both method steps read.
                CreateQuantReport();

                if (_bCreateNewMethod == false)
                    bOk = UpdateDMRMMethod();
                else
                    bOk = CreateDMRMMethod();

                JobPercentage = 100;
            }
            catch
            {
                // Any exception from report generation or the method step ends here. JobPercentage
                // then stays at the last value reached instead of 100.
                bOk = false;
            }

            return bOk;
        }
        public override bool Validate()
        {
            string acqDataPath = _datafile + @"\AcqData";

            return true;
        }

        /// <summary>
        /// Picks a free batch name, removes leftovers from an earlier run and runs the two external
        /// tools one after the other. Progress moves through 5, 7, 30 and 70. It always returns
        /// true, because tool failures only show up in the logged output.
        /// </summary>
        protected bool CreateQuantReport()
        {
            Logging();
            Logging(@"--------------------------------------------------------------------------");
            _quantBatchPath = Path.GetDirectoryName(_datafile);
            // _quantBatchPath must already be set on the line above, since _newBatchName throws
            // when it is null. Passing true makes it delete an existing batch of the same name and
            // fall back to a numbered suffix only when that delete fails.
            _quantBatchName = _newBatchName(Path.GetFileNameWithoutExtension(_datafile), true);
            string datafilename = Path.GetFileName(_datafile);
            string batchFile = QuantBatchFullPath;
            
            // These are set on the current process before the tools start, so the child processes
            // launched by RunExternalTool inherit them.
            Environment.SetEnvironmentVariable("BATCHPATH", _quantBatchPath);
            Environment.SetEnvironmentVariable("BATCHNAME", _quantBatchName);
            Environment.SetEnvironmentVariable("DATAFILENAME", datafilename);
            Logging("set BATCHPATH = " + _quantBatchPath);
            Logging("set BATCHNAME = " + _quantBatchName);
            Logging("set DATAFILENAME = " + datafilename);
            Logging("REPORT PATH = " + QuantReportPath);
            Logging("SCRIPT FILE = " + QuantScriptFile);

            JobPercentage = 5;

            try
            {
                // Removes the batch file and report folder for the chosen name if they still
                // exist. Failures are ignored so the tools still run.
                if (File.Exists(batchFile))
                {
                    Logging("DELETE BATCH FILE = " + batchFile);
                    File.Delete(batchFile);
                }

                if (Directory.Exists(QuantReportPath))
                {
                    Logging("DELETE REPORT FILES = " + QuantReportPath);
                    Directory.Delete(QuantReportPath, true);
                }
            }
            catch 
            { 
            }

            JobPercentage = 7;
            Logging();
            Logging(@"--------------------------------------------------------------------------");
            Logging(@"Analyzing Acquisition results using Quantitative Analysis application...");
            Logging(@"--------------------------------------------------------------------------");

            string exe = MSEnvironment.QuantHome + @"bin\QuantConsole.exe";
            Logging(exe + " -script=" + QuantScriptFile);
            // RunExternalTool blocks until the console tool exits. Its captured standard output is
            // written to the log.
            Logging(ProcessManager.RunExternalTool(exe, "-script=" + QuantScriptFile));

            JobPercentage = 30;

            Logging();
            Logging(@"--------------------------------------------------------------------------");
            Logging(@"Generating Report and PrintOut using Excel-based reporting...");
            Logging(@"--------------------------------------------------------------------------");

            exe = MSEnvironment.QuantHome + @"bin\QuantReportGenerator.exe";
            Logging(exe + " /BatchPath=" + _quantBatchPath + " /BatchFile=" + QuantResultName + " /OutputPath=" + QuantReportPath);
            // The arguments are quoted here so that paths containing spaces reach the generator
            // intact. The logged line above shows them unquoted.
            Logging(ProcessManager.RunExternalTool(exe, "/BatchPath=\"" + _quantBatchPath + "\" /BatchFile=\"" + QuantResultName + "\" /OutputPath=\"" + QuantReportPath + "\""));

            Logging();
            Logging(@"--------------------------------------------------------------------------");
            Logging(@"Finished Generating Report and PrintOut using Excel-based reporting...");
            Logging(@"--------------------------------------------------------------------------");

            JobPercentage = 70;
            return true;
        }

        /// <summary>
        /// Lets the base update report progress within the range from the current percentage (70
        /// after the report step) to 100. The returned string replaces MethodPathOrXML, and an
        /// empty result counts as failure.
        /// </summary>
        protected bool UpdateDMRMMethod()
        {
            jobPercentMin = JobPercentage;
            jobPercentMax = 100;

            MethodPathOrXML = base.UpdateDMRMMethod(MethodPathOrXML, QuantReportPath);
            return (MethodPathOrXML.Length>0);
        }

        /// <summary>
        /// Copies the method referenced by the data file into a new numbered folder beside
        /// MethodPathOrXML, then updates that copy from the reports.
        /// </summary>
        protected bool CreateDMRMMethod()
        {
            string newMethodPath = _newMethodName(MethodPathOrXML, false);
            // The job log is redirected into the new method folder.
            LogFilePath = newMethodPath + @"\mstools.log";

            // Returns an empty name when neither XML file gives one. The copy below then uses
            // AcqData itself as its source.
            string methodName = MassHunterDataHelper.GetMethodNameFromData(_datafile);

            string srcAcqData = _datafile + @"\AcqData";

            Logging();
            Logging(@"--------------------------------------------------------------------------");
            Logging(" Copy method from data file: " + srcAcqData + Path.DirectorySeparatorChar + methodName);
            Logging("              New data file: " + newMethodPath);
            Logging(@"--------------------------------------------------------------------------");
            // Existing files in the target are overwritten. Subfolders are copied recursively.
            Filesystem.CopyDirectory(srcAcqData + Path.DirectorySeparatorChar + methodName, newMethodPath);

            Logging();
            Logging(@"--------------------------------------------------------------------------");
            Logging(@" Update method : " + newMethodPath + @"\192_1.xml");
            Logging(@"--------------------------------------------------------------------------");
            JobPercentage = 80;

            jobPercentMin = 80;
            jobPercentMax = 100;
            // The two-argument call resolves to the base class method, not to the parameterless
            // UpdateDMRMMethod of this class. It writes into the new copy, and MethodPathOrXML
            // keeps pointing at the original method.
            return (UpdateDMRMMethod(newMethodPath, QuantReportPath).Length > 0);
        }

        /// <summary>
        /// Deletes the report folder and then the batch file for the current name. Any exception
        /// stops the remaining step silently.
        /// </summary>
        private void _cleanUp()
        {
            try
            {
                Filesystem.DeleteDirectory(QuantReportPath);
                File.Delete(QuantBatchFullPath);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Tries batchName, then batchName-01, batchName-02 and so on up to -99, stopping at the
        /// first name with neither a batch file nor a report folder. With bDeleteOld, an existing
        /// name is reused once its files are deleted. It stores the chosen name in _quantBatchName
        /// as well as returning it.
        /// </summary>
        private string _newBatchName(string batchName, bool bDeleteOld)
        {
            if (this._quantBatchPath == null) 
                throw new Exception("The method or operation is not implemented.");

            bool bLock = false;
            int copyN = 0;

            while (!bLock && copyN<100)
            {
                // The custom format "-0#" pads to two digits, so copyN 1 gives "-01" and 12 gives
                // "-12".
                if (copyN > 0)
                    _quantBatchName = batchName + copyN.ToString("-0#");
                else
                    _quantBatchName = batchName;

                string quantBatchFile = this.QuantBatchFullPath;
                try
                {

                    if (File.Exists(quantBatchFile) || Directory.Exists(QuantReportPath))
                    {
                        if (bDeleteOld)
                        {
                            Logging("DELETE BATCH FILE = " + quantBatchFile);
                            // Both deletes sit in one try, so a failure of either moves on to the
                            // next suffix instead of reusing this name.
                            try
                            {
                                File.Delete(quantBatchFile);
                                Directory.Delete(QuantReportPath, true);
                            }
                            catch
                            {
                                copyN++; //In use
                                continue;
                            }

                        }
                        else
                        {
                            copyN++;
                            continue;
                        }
                    }
                    bLock = true;
                }
                catch
                {
                    bLock = false;
                    copyN++;
                }
            }


            // If all 100 candidates were taken, the last one tried (the -99 name) is returned even
            // though it is still in use.
            return _quantBatchName;
        }

        /// <summary>
        /// Inserts a numbered folder just above the last path segment and returns the first
        /// candidate that does not exist yet. When bDeleteOld is set, an existing candidate is
        /// deleted and reused instead.
        /// </summary>
        private string _newMethodName(string methodPath, bool bDeleteOld)
        {
            bool bLock = false;
            int copyN = 1;
            // The path must contain a backslash; otherwise pos is -1 and Insert throws.
            int pos = methodPath.LastIndexOf('\\');
            
            string newPath;
            string amString = "\\AUTOMEHTOD-";

            do
            {
                // The format "0##-" pads to three digits. For C:\Methods\M1.m and copyN 1, the
                // result is C:\Methods\AUTOMEHTOD-001-\M1.m.
                newPath = methodPath.Insert(pos, amString + copyN.ToString("0##-"));

                if (Directory.Exists(newPath))
                {
                    if (bDeleteOld == false)
                    {
                        copyN++;
                    }
                    else
                    {
                        try
                        {
                            Directory.Delete(newPath, true);
                            // Waits until the deleted folder is really gone, so that the later
                            // copy does not run into a folder that is still being removed.
                            while (Directory.Exists(newPath))
                                Thread.Sleep(100);

                            bLock = true;
                        }
                        catch
                        {
                            copyN++;
                        }
                    }
                }
                else
                {
                    bLock = true;
                }
            } while (!bLock && copyN < 100);

            // After 99 occupied candidates, the loop ends and returns the last path tried even if
            // it exists.
            return newPath;
        }
    }
    //................................................

    public class WindowWrapper : System.Windows.Forms.IWin32Window
    {
        /// <summary>
        /// Wraps a raw window handle as an IWin32Window, for example to pass as the owner of a
        /// dialog.
        /// </summary>
        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }

        public IntPtr Handle
        {
            get { return _hwnd; }
        }

        private IntPtr _hwnd;
    }

    public class ProcessManager
    {
        /// <summary>
        /// Starts the tool without a shell or window and returns everything it wrote to standard
        /// output. Standard error is not captured.
        /// </summary>
        public static string RunExternalTool(string cmd, string arg)
        {
            Process program = new Process();

            program.EnableRaisingEvents = false;
            program.StartInfo.FileName = cmd;
            program.StartInfo.Arguments = arg;
            program.StartInfo.UseShellExecute = false;

            program.StartInfo.RedirectStandardOutput = true;
            program.StartInfo.CreateNoWindow = true;

            program.Start();
            // Output is read to the end before WaitForExit. This way a child that fills the
            // redirected pipe cannot block while this process waits for it to exit.
            string result = program.StandardOutput.ReadToEnd();

            program.WaitForExit();
            return result;
        }
    }
    //................................................

    public class Filesystem
    {
        /// <summary>
        /// Returns true when the folder was deleted or never existed. Only an IOException is turned
        /// into false; other exceptions reach the caller.
        /// </summary>
        public static bool DeleteDirectory(string Path)
        {
            if (Directory.Exists(Path))
            {
                try
                {
                    // Read-only files would make the recursive delete fail, so every file below
                    // Path is reset to Normal first.
                    ClearAttributes(Path);
                    Directory.Delete(Path, true);
                }
                catch (IOException)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Recurses depth-first and resets file attributes only. Directory attributes are left as
        /// they are.
        /// </summary>
        public static void ClearAttributes(string currentDir)
        {
            if (Directory.Exists(currentDir))
            {
                string[] files;
                string[] subDirs;

                subDirs = Directory.GetDirectories(currentDir);
                foreach (string dir in subDirs)
                {
                    ClearAttributes(dir);
                }

                files = Directory.GetFiles(currentDir);
                foreach (string file in files)
                {
                    File.SetAttributes(file, FileAttributes.Normal);
                }
            }
        }

        /// <summary>
        /// Copies src recursively into dst, creating dst if needed and overwriting files of the
        /// same name. dst must be non-empty, since its last character is read.
        /// </summary>
        public static void CopyDirectory(string src, string dst)
        {
            if (dst[dst.Length - 1] != Path.DirectorySeparatorChar)
                dst += Path.DirectorySeparatorChar;
            if (!Directory.Exists(dst))
            {
                Directory.CreateDirectory(dst);

                // Polls until the new folder is visible before copying into it.
                while (!Directory.Exists(dst))
                    Thread.Sleep(100);
            }

            String[] fileslist = Directory.GetFileSystemEntries(src);
            foreach (String file in fileslist)
            {
                // Entries that are directories recurse into a matching subfolder of dst. Files are
                // copied flat into dst.
                if (Directory.Exists(file))
                    CopyDirectory(file, dst + Path.GetFileName(file));
                else
                    File.Copy(file, dst + Path.GetFileName(file), true);
            }
        }

    }

    //................................................
    public class MassHunterDataHelper
    {
        /// <summary>
        /// Returns only the last path segment of the method name recorded in the data folder, or an
        /// empty string when no name is found. Load or XPath errors in either file are swallowed.
        /// </summary>
        public static string GetMethodNameFromData(string dataPath)
        {
            string methodName = "";

            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                // The first source is the MethodName element of AcqData\acqmethod.xml.
                xmlDoc.Load(dataPath + @"\AcqData\acqmethod.xml");
                XmlNode methodNameNode = xmlDoc.SelectSingleNode("//AcqMethod/MethodName");
                if (methodNameNode != null)
                {
                    methodName = methodNameNode.InnerText;
                }
            }
            catch
            {
            }

            // The fallback is sample_info.xml, where the name is the Value sibling of a Field
            // whose Name is Method.
            if (methodName.Length < 1)
            {
                try
                {
                    xmlDoc.Load(dataPath + @"\AcqData\sample_info.xml");
                    XmlNode methodNameNode = xmlDoc.SelectSingleNode("//Field/Name[. ='Method']");
                    if (methodNameNode != null)
                    {
                        methodNameNode = methodNameNode.ParentNode.SelectSingleNode("Value");
                        methodName = methodNameNode.InnerText;
                    }
                }
                catch
                {
                }
            }

            // A stored full path such as D:\Methods\A.m is reduced to A.m.
            return System.IO.Path.GetFileName(methodName);
        }
    }
    //................................................

    public class XmlSetting
    {
        /// <summary>
        /// Settings are stored as Setting, then a section element, then a key element whose text is
        /// the value.
        /// </summary>
        private XmlDocument _settingXml;
        private string _settingXmlFile;

        public string SettingXmlFile
        {
            set
            {
                this._settingXmlFile = value;
            }
            get
            {
                return this._settingXmlFile;
            }
        }

        /// <summary>
        /// Uses instr\default under the customer home when that folder exists. Otherwise it creates
        /// and uses a per-user application data folder. A missing or unreadable file leaves an
        /// empty document, so every getter returns its default.
        /// </summary>
        public XmlSetting()
        {
            _settingXml = new XmlDocument();

            try
            {
                _settingXmlFile = MSEnvironment.CustomerHome + @"instr\default\";
                if (!Directory.Exists(_settingXmlFile))
                {
                    _settingXmlFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Agilent\MassHunter";
                    if (!Directory.Exists(_settingXmlFile))
                        Directory.CreateDirectory(_settingXmlFile);
                }

                _settingXmlFile += @"\methodtools.xml";

                if (File.Exists(_settingXmlFile))
                    _settingXml.Load(_settingXmlFile);
            }
            catch
            {
            }

        }

        /// <summary>
        /// Uses the given file path. If the file is absent or unreadable, the document stays empty
        /// until values are set and saved.
        /// </summary>
        public XmlSetting(string xmlFile)
        {
            _settingXmlFile = xmlFile;
            _settingXml = new XmlDocument();

            try
            {

                if (File.Exists(_settingXmlFile))
                    _settingXml.Load(_settingXmlFile);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Write errors are ignored, so the caller cannot tell whether the settings reached disk.
        /// </summary>
        public void Save()
        {
            try
            {
                _settingXml.Save(_settingXmlFile);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Looks for the section anywhere under a Setting element. A missing section or key, or an
        /// XPath error from an odd name, returns def.
        /// </summary>
        public string GetStringValue(string section, string key, string def)
        {
            try
            {
                XmlNode nSection = _settingXml.SelectSingleNode("//Setting/" + section);
                if (nSection != null)
                {
                    XmlNode nKey = nSection.SelectSingleNode(key);
                    if (nKey != null)
                    {
                        return nKey.InnerText;
                    }
                }
            }
            catch
            {

            }

            return def;
        }

        /// <summary>
        /// The default's own text is used when the key is missing, so that case converts straight
        /// back to def. Text that is not "True" or "False" (case-insensitive) also falls back to
        /// def.
        /// </summary>
        public bool GetBoolValue(string section, string key, bool def)
        {
            string ret = GetStringValue(section, key, def.ToString());

            try
            {
                return Convert.ToBoolean(ret);
            }
            catch
            {

            }

            return def;
        }

        public int GetIntValue(string section, string key, int def)
        {
            string ret = GetStringValue(section, key, def.ToString());

            try
            {
                return Convert.ToInt32(ret);
            }
            catch
            {

            }

            return def;
        }

        /// <summary>
        /// The double is formatted and parsed with the current culture, so a value saved under one
        /// decimal separator may not parse under another and then yields def.
        /// </summary>
        public double GetDoubleValue(string section, string key, double def)
        {
            string ret = GetStringValue(section, key, def.ToString());

            try
            {
                return Convert.ToDouble(ret);
            }
            catch
            {

            }

            return def;
        }


        /// <summary>
        /// Creates the Setting root, the section and the key as needed, then stores the text. A
        /// name that is not a valid XML element name throws, and the method returns false. Changes
        /// live only in memory until Save.
        /// </summary>
        public bool SetValue(string section, string key, string value)
        {
            try
            {
                // Only a Setting element at the document root is found here, unlike the descendant
                // search in GetStringValue.
                XmlNode nSetting = _settingXml.SelectSingleNode("Setting");
                if (nSetting == null)
                {
                    XmlElement element = _settingXml.CreateElement("Setting");
                    _settingXml.AppendChild(element);
                    nSetting = _settingXml.SelectSingleNode("Setting");
                }

                XmlNode nSection = nSetting.SelectSingleNode(section);
                if (nSection == null)
                {
                    XmlElement element = _settingXml.CreateElement(section);
                    nSetting.AppendChild(element);
                    nSection = nSetting.SelectSingleNode(section);
                }

                XmlNode nKey = nSection.SelectSingleNode(key);
                if (nKey == null)
                {
                    XmlElement elemKey = _settingXml.CreateElement(key);
                    XmlText text = _settingXml.CreateTextNode(value);
                    elemKey.AppendChild(text);
                    nSection.AppendChild(elemKey);
                }
                else
                {
                    nKey.InnerText = value;
                }

                return true;
            }
            catch
            {

            }

            return false;
        }

        public bool SetValue(string section, string key, int value)
        {
            return SetValue(section, key, value.ToString());
        }

        public bool SetValue(string section, string key, double value)
        {
            return SetValue(section, key, value.ToString());
        }

        public bool SetValue(string section, string key, bool value)
        {
            return SetValue(section, key, value.ToString());
        }

    }

    //................................................

    public class QQQMADLY
    {
        /// <summary>
        /// Defaults used until Load finds usable values: offset 3500 and gain 0.
        /// </summary>
        private class MADLY_COEFF
        {
            public double offset = 3500;
            public double gain = 0;
        }

        private class QUAD_MADLY_COEFF
        {
            public MADLY_COEFF up = new MADLY_COEFF();
            public MADLY_COEFF down = new MADLY_COEFF();
        }


        /// <summary>
        /// Shared by all callers. Load overwrites them and Calculate reads them, with separate
        /// coefficients for upward and downward moves.
        /// </summary>
        private static QUAD_MADLY_COEFF ms1 = new QUAD_MADLY_COEFF();
        private static QUAD_MADLY_COEFF ms2 = new QUAD_MADLY_COEFF();

        /// <summary>
        /// Reads eight coefficients from the hardware parameter file. Each missing or unparsable
        /// value keeps the default given to ReadCoeff, and any exception resets all eight to the
        /// defaults.
        /// </summary>
        public static void Load()
        {
            try
            {
                string hwParamPath = MSEnvironment.GetHWParamFilePath();
                if (hwParamPath.Length == 0)
                    return;

                XmlDocument xmlDoc = new XmlDocument();

                xmlDoc.Load(hwParamPath);

                // GetNodeInt returns -1 when the node is missing or its text is not an integer.
                // That stops loading here and keeps the current coefficients.
                double v = XmlHelper.GetNodeInt(xmlDoc, "//QQQHWParams/MADLY/ms1/upwards/offset");

                if (v < double.Epsilon)
                    return;//ignore this 

                QQQMADLY.ms1.up.offset = ReadCoeff(xmlDoc, "//QQQHWParams/MADLY/ms1/upwards/offset", 3500);
                QQQMADLY.ms1.up.gain = ReadCoeff(xmlDoc, "//QQQHWParams/MADLY/ms1/upwards/gain", 0);
                QQQMADLY.ms1.down.offset = ReadCoeff(xmlDoc, "//QQQHWParams/MADLY/ms1/downwards/offset", 3500);
                QQQMADLY.ms1.down.gain = ReadCoeff(xmlDoc, "//QQQHWParams/MADLY/ms1/downwards/gain", 0);

                QQQMADLY.ms2.up.offset = ReadCoeff(xmlDoc, "//QQQHWParams/MADLY/ms2/upwards/offset", 3500);
                QQQMADLY.ms2.up.gain = ReadCoeff(xmlDoc, "//QQQHWParams/MADLY/ms2/upwards/gain", 0);
                QQQMADLY.ms2.down.offset = ReadCoeff(xmlDoc, "//QQQHWParams/MADLY/ms2/downwards/offset", 3500);
                QQQMADLY.ms2.down.gain = ReadCoeff(xmlDoc, "//QQQHWParams/MADLY/ms2/downwards/gain", 0);
            }
            catch
            {
                QQQMADLY.ms1.up.offset = 3500; QQQMADLY.ms1.up.gain = 0;
                QQQMADLY.ms1.down.offset = 3500; QQQMADLY.ms1.down.gain = 0;

                QQQMADLY.ms2.up.offset = 3500; QQQMADLY.ms2.up.gain = 0;
                QQQMADLY.ms2.down.offset = 3500; QQQMADLY.ms2.down.gain = 0;
            } 
        }

        /// <summary>
        /// Returns def for an empty or non-numeric node, so one bad entry does not affect the other
        /// coefficients.
        /// </summary>
        private static double ReadCoeff(XmlDocument xmlDoc, string xpath, double def)
        {
            string s = XmlHelper.GetNodeString(xmlDoc, xpath);
            double d;
            if (s.Length > 0 && Double.TryParse(s, out d))
                return d;
            return def;
        }

        /// <summary>
        /// Computes a value for each quad from the signed change To - From, using the up
        /// coefficients for increases and the down coefficients for decreases, and returns the
        /// larger value divided by 1000. With the defaults and both changes non-zero, the result is
        /// 3500/1000 = 3.5.
        /// </summary>
        public static double Calculate(double ms1From, double ms1To, double ms2From, double ms2To)
        {
            double minMsDT, ms2DT;

            double ms1DM = ms1To - ms1From;
            double ms2DM = ms2To - ms2From;

            if (Math.Abs(ms1DM) < double.Epsilon)
            {
                minMsDT = 0;
            }
            else if (ms1DM < 0)
            {
                // The change is negative here, so subtracting gain times the change adds to the
                // offset. For example, gain 2 and a change of -50 give 3500 + 100 = 3600.
                minMsDT = ms1.down.offset - (ms1.down.gain * ms1DM);
            }
            else
            {
                minMsDT = ms1.up.offset + (ms1.up.gain * ms1DM);
            }

            // The ms2 term is zero only when ms2 is unchanged and ms1 did change. When neither
            // changes, the ms2 up branch still applies, giving 3500/1000 = 3.5 with the defaults.
            if ((Math.Abs(ms2DM) < double.Epsilon) && Math.Abs(ms1DM) > double.Epsilon)
            {
                ms2DT = 0;
            }
            else if (ms2DM < 0)
            {
                ms2DT = ms2.down.offset - (ms2.down.gain * ms2DM);
            }
            else
            {
                ms2DT = ms2.up.offset + (ms2.up.gain * ms2DM);
            }

            return Math.Max(minMsDT, ms2DT)/1000.0;
        }
    };

    /// <summary>
    /// Summary description for localDescriptionAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public class localDescriptionAttribute : System.ComponentModel.DescriptionAttribute
    {
        /// <summary>
        /// Ensures the resource lookup runs only on the first read of Description.
        /// </summary>
        private bool _localized;
        public localDescriptionAttribute(String text)
            : base(text)
        {
            _localized = false;
        }
        /// <summary>
        /// Treats the constructor text as a resource key. When the resource exists, its text
        /// replaces the stored description; otherwise the key itself is shown.
        /// </summary>
        public override String Description
        {
            get
            {
                if (!_localized)
                {
                    _localized = true;
                    String s = Resource.ResourceManager.GetString(DescriptionValue);
                    if (s != null)
                        DescriptionValue = s;
                }
                return base.Description;
            }
        }
    }
    /// <summary>
    /// Summary description for localCategoryAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public class localCategoryAttribute : CategoryAttribute
    {
        /// <summary>
        /// CategoryAttribute calls GetLocalizedString once. A null result, meaning no resource with
        /// that key, keeps the name given here as the category.
        /// </summary>
        public localCategoryAttribute(String name) : base(name) { }
        protected override String GetLocalizedString(String value)
        {
            return Resource.ResourceManager.GetString(value);
        }
    }

    /// <summary>
    /// Summary description for localDisplayNameAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public class localDisplayNameAttribute : System.ComponentModel.DisplayNameAttribute
    {
        private bool _localized;
        public localDisplayNameAttribute(String name) : base(name) { _localized = false; }
        /// <summary>
        /// Same one-time lookup as localDescriptionAttribute: the display name is a resource key,
        /// and the key itself is kept when no resource is found.
        /// </summary>
        public override String DisplayName
        {
            get
            {
                if (!_localized)
                {
                    _localized = true;
                    String s = Resource.ResourceManager.GetString(DisplayNameValue);
                    if (s != null)
                        DisplayNameValue = s;

                }
                return base.DisplayName;
            }
        }
    }

    public class PropertyGridManipulator
    {
        /// <summary>
        /// Reaches the non-public gridView field of PropertyGrid and calls its non-public
        /// MoveSplitterTo through reflection. If those members are not present, InvokeMember throws
        /// to the caller.
        /// </summary>
        public static void MoveSplitter(PropertyGrid propertyGrid, Int32 x)
        {
            Object gridView = typeof(PropertyGrid).InvokeMember("gridView", System.Reflection.BindingFlags.GetField | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, propertyGrid, null);

            gridView.GetType().InvokeMember("MoveSplitterTo", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, gridView, new Object[] { x });
        }

        /// <summary>
        /// Places the splitter at the rendered width of the longest display name in the grid's
        /// font, plus iPadding and 10 pixels. Any failure, including having no selected object,
        /// leaves the splitter where it is.
        /// </summary>
        public static void MoveSplitterToLongestDisplayName(PropertyGrid propertyGrid, Int32 iPadding)
        {
            try
            {
                Type gridType = propertyGrid.SelectedObject.GetType();
                string sLongest = "";

                foreach (PropertyInfo pi in gridType.GetProperties())
                {
                    foreach (Attribute att in pi.GetCustomAttributes(typeof(DisplayNameAttribute), false))
                    {
                        // Only attributes of exactly these two types count. Other subclasses of
                        // DisplayNameAttribute are skipped.
                        if (att.GetType() == typeof(DisplayNameAttribute) || att.GetType() == typeof(localDisplayNameAttribute))
                        {
                            DisplayNameAttribute dna = (DisplayNameAttribute)att;
                            if (dna.DisplayName.Length > sLongest.Length)
                                sLongest = dna.DisplayName;
                        }
                    }
                }

                Size proposedSize = TextRenderer.MeasureText(sLongest, propertyGrid.Font);
                MoveSplitter(propertyGrid, proposedSize.Width + iPadding + 10);
            }
            catch
            {
            }
        }

    }

    public class OptionsConverter : StringConverter
    {
        /// <summary>
        /// Shared option lists keyed by property name. GetStandardValues looks them up through the
        /// property descriptor's name.
        /// </summary>
        public static Dictionary<string, StandardValuesCollection> OptionsMap;

        /// <summary>
        /// Creates the map on first use and replaces any list already registered under the same id.
        /// </summary>
        public static void AddOptions(string id, StandardValuesCollection svc)
        {
            if (OptionsMap == null)
                OptionsMap = new Dictionary<string, StandardValuesCollection>();

            OptionsMap.Remove(id);
            OptionsMap.Add(id, svc);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Returning true limits editing to the listed values, so the grid shows a drop-down
        /// instead of free text.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Maps text back to an option, matching either the option's localized resource text or its
        /// plain ToString. Text that matches nothing yields a new plain object.
        /// </summary>
        public override object ConvertFrom(
            ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture,
            object value)
        {
            StandardValuesCollection svc = GetStandardValues(context);
            foreach (object o in svc)
            {
                if (((string)value) == Resource.ResourceManager.GetString(o.ToString(), culture))
                    return o;
                else if (value.ToString() == o.ToString())
                    return o;
            }
            return new object();

        }
        //Converts the given value object to the specified destination type.
        public override object ConvertTo(
            ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture,
            object value,
            Type destinationType)
        {
            // Without a context, it returns the localized text for the value when a resource
            // exists, and the value itself otherwise.
            if (context == null)
            {
                string str = Resource.ResourceManager.GetString(value.ToString(), culture);
                if (str != null)
                    return str;
                else
                    return value;
            }

            // For non-string properties shown as text, it returns the localized text when
            // available and falls back to ToString.
            if ((context.PropertyDescriptor.PropertyType != typeof(string)) && (destinationType == typeof(string)))
            {
                try
                {
                    string str = Resource.ResourceManager.GetString(value.ToString(), culture);
                    if (str != null)
                        return str;
                }
                catch
                {
                }
                return value.ToString();
            }
            // Any other case returns ShowSplitMethod values unchanged. For all other properties,
            // destinationType is constructed with a one-element char array as its only argument.
            if (context.PropertyDescriptor.Name == "ShowSplitMethod")
                return value;
            else
                return Activator.CreateInstance(destinationType, new object[] { new char[1] });

        }

        //Gets a collection of standard values for the data type this validator is designed for.
        public override StandardValuesCollection GetStandardValues(
            ITypeDescriptorContext context)
        {
            StandardValuesCollection svc;
            // Unregistered properties get a single UNDEFINED entry. OptionsMap must have been
            // created by AddOptions before this is called.
            if (OptionsMap.TryGetValue(context.PropertyDescriptor.Name, out svc))
            {
                return svc;
            }
            return new StandardValuesCollection(new string[] { "UNDEFINED" });
        }

    }

    public class Compound
    {
        /// <summary>
        /// Builds a key by truncating each ion value times 20 and the retention time times 60, then
        /// concatenating them after the name with no separators. For example, "A" with 500.27,
        /// 200.04 and 2.5 gives "A100054000150".
        /// </summary>
        public static string HashString(string compName, double preIon, double proIon, double retentionTime)
        {
            return compName + ((int)(preIon * 20)).ToString()
                                + ((int)(proIon * 20)).ToString()
                                + ((int)(retentionTime * 60)).ToString();
        }

        public static string HashString(string compName, double preIon, double proIon)
        {
            return compName + ((int)(preIon * 20)).ToString()
                                + ((int)(proIon * 20)).ToString() ;
        }


        /// <summary>
        /// The same key without the compound name, so it depends only on the two truncated ion
        /// values.
        /// </summary>
        public static string HashString( double preIon, double proIon)
        {
            int ip = (int)(preIon * 20);

            return ip.ToString()
                                + ((int)(proIon * 20)).ToString();
        }
    }

    public class XmlHelper
    {
        public static bool xmlHasNode(
    XmlNode parentNode,
    string xpath)
        {
            return (HasNode(parentNode, null, xpath));
        }

        public static bool HasNode(
            XmlNode parentNode,
            XmlNamespaceManager nsmgr,
            string xpath)
        {
            XmlNode tempNode = null;
            if (parentNode != null)
            {
                if (nsmgr != null)
                {
                    tempNode = parentNode.SelectSingleNode(xpath, nsmgr);
                }
                else
                {
                    tempNode = parentNode.SelectSingleNode(xpath);
                }
            }

            return (tempNode != null);
        }

        /// <summary>
        /// Returns -1 when the node is missing or its text is not an integer. Callers cannot tell
        /// that from a stored -1.
        /// </summary>
        public static int GetNodeInt(
            XmlNode parentNode,
            string xpath)
        {
            return GetNodeInt(
                parentNode,
                null,
                xpath);
        }

        public static int GetNodeInt(
            XmlNode parentNode,
            XmlNamespaceManager nsmgr,
            string xpath)
        {
            string value = GetNodeString(
                parentNode,
                nsmgr,
                xpath);


            int i;
            if (value.Length > 0 && Int32.TryParse(value, out i))
                return i;

            return -1;
        }

        /// <summary>
        /// Returns 0 for a missing or non-numeric node.
        /// </summary>
        public static double GetNodeDouble(
            XmlNode parentNode,
            string xpath)
        {
            return GetNodeDouble(
                parentNode,
                null,
                xpath);
        }

        public static double GetNodeDouble(
            XmlNode parentNode,
            XmlNamespaceManager nsmgr,
            string xpath)
        {
            string value = GetNodeString(
                parentNode,
                nsmgr,
                xpath);

            double d;
            if (value.Length > 0 && Double.TryParse(value, out d))
                return d;

            return 0;
        }

        /// <summary>
        /// Returns false for a missing node or text other than "True" or "False".
        /// </summary>
        public static bool GetNodeBool(
            XmlNode parentNode,
            string xpath)
        {
            return GetNodeBool(
                parentNode,
                null,
                xpath);
        }

        public static bool GetNodeBool(
            XmlNode parentNode,
            XmlNamespaceManager nsmgr,
            string xpath)
        {
            string value = GetNodeString(
                parentNode,
                nsmgr,
                xpath);

            bool b;
            if (value.Length > 0 && Boolean.TryParse(value, out b))
                return b;

            return false;
        }

        public static string GetNodeString(
            XmlNode parentNode,
            string xpath)
        {
            return GetNodeString(
                parentNode,
                null,
                xpath);
        }

        /// <summary>
        /// Returns the inner text of the first match, or an empty string when the parent is null or
        /// nothing matches. The namespace manager is used only when one is given.
        /// </summary>
        public static string GetNodeString(
            XmlNode parentNode,
            XmlNamespaceManager nsmgr,
            string xpath)
        {
            if (parentNode != null)
            {
                XmlNode tempNode = null;
                if (nsmgr != null)
                {
                    tempNode = parentNode.SelectSingleNode(xpath, nsmgr);
                }
                else
                {
                    tempNode = parentNode.SelectSingleNode(xpath);
                }
                if (tempNode != null)
                {
                    return tempNode.InnerText;
                }
            }

            return String.Empty;
        }

        public static bool SetNode(
            XmlNode parentNode,
            string xpath,
            int value)
        {
            return SetNode(
                parentNode,
                xpath,
                value.ToString());
        }

        public static bool SetNode(
            XmlNode parentNode,
            string xpath,
            double value)
        {
            return SetNode(
                parentNode,
                xpath,
                value.ToString());
        }

        /// <summary>
        /// Zero is written with the default formatting, so it appears as "0" whatever format is
        /// given. Other values use the format.
        /// </summary>
        public static bool SetNode(
            XmlNode parentNode,
            string xpath,
            double value,
            string format)
        {
            if (value == 0.0)
                return SetNode(parentNode,xpath,value.ToString());
            else
                return SetNode(
                    parentNode,
                    xpath,
                    value.ToString(format));
        }

        /// <summary>
        /// Only updates a node that already exists, and returns false when it cannot be found. A
        /// null value clears the text.
        /// </summary>
        public static bool SetNode(
            XmlNode parentNode,
            string xpath,
            string value)
        {
            if (parentNode != null)
            {

                XmlNode tempNode = parentNode.SelectSingleNode(xpath);
                if (tempNode != null)
                {
                    if (value != null)
                    {
                        tempNode.InnerText = value;
                    }
                    else
                    {
                        tempNode.InnerText = String.Empty;
                    }


                    return true;
                }
            }

            return false;
        }

    }

}

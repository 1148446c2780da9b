/*
 * Moves optimizer parameter rows between a DataGridView and lists of ParamSettingInfo, and keeps
 * related settings on disk. Grid rows are read and written by fixed column position (0 checkbox, 1
 * type, 2 pre-wait, 3 repeats, 4 wait, 5 start, 6 end, 7 steps), so both conversions depend on the
 * same eight-column layout. GetLogicAndParameters merges two parameter lists by type and falls
 * back to a fixed order of known types when their counts differ. Configuration objects are stored
 * with XML serialization, while a small comma-separated text file under the customer home
 * directory records which configuration file was used last. Two helpers read the scan type and
 * version from an XML file inside a method directory.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace WinFormGrid
{
    public class MainFormAccessor
    {
        private static string sConfigFileName = string.Empty;

        /// <summary>
        /// Filled by intView with clones of another grid's columns.
        /// </summary>
        private DataGridView newView;
        public MainFormAccessor()
        {
        }
        /// <summary>
        /// Builds one ParamSettingInfo per grid row, reading cells by index. Every cell must hold a
        /// non-null Value, column 0 must hold a boxed bool, and columns 2 and 4 must parse as
        /// double under the current culture; otherwise the cast, ToString or double.Parse throws
        /// and the partly built list is lost to the caller.
        /// </summary>
        public static void GridViewToParameterList(out List<ParamSettingInfo> pramsList, DataGridView createdView)
        {
            pramsList = new List<ParamSettingInfo>();
            for (int i = 0; i < createdView.Rows.Count; i++)
            {
                ParamSettingInfo pramsSettingInfo = new ParamSettingInfo();
                pramsSettingInfo.bChecked = (bool)(createdView.Rows[i].Cells[0]).Value;
                pramsSettingInfo.sType = (createdView.Rows[i].Cells[1]).Value.ToString();
                pramsSettingInfo.dPreWait = double.Parse((createdView.Rows[i].Cells[2]).Value.ToString());
                pramsSettingInfo.sRepeats = (createdView.Rows[i].Cells[3]).Value.ToString();
                pramsSettingInfo.dWait = double.Parse((createdView.Rows[i].Cells[4]).Value.ToString());
                pramsSettingInfo.sStartVal = (createdView.Rows[i].Cells[5]).Value.ToString();
                pramsSettingInfo.sEndVal = (createdView.Rows[i].Cells[6]).Value.ToString();
                pramsSettingInfo.sSteps = (createdView.Rows[i].Cells[7]).Value.ToString();
                pramsList.Add(pramsSettingInfo);
            }
        }

        /// <summary>
        /// Appends one row per list entry after any rows already in the grid; the grid is not
        /// cleared first. Cells are added in the same order GridViewToParameterList reads them, so
        /// a list written here and read back gives the same fields. Pre-wait is stored as a double
        /// and wait as its string; the reader turns both back with ToString and double.Parse.
        /// </summary>
        public static void ParameterListToGridView(List<ParamSettingInfo> pramsList, ref DataGridView createdView)
        {
            DataGridViewTextBoxCell txtBoxCell = new DataGridViewTextBoxCell();
            DataGridViewComboBoxCell comBoxCell = new DataGridViewComboBoxCell();
            DataGridViewCheckBoxCell chkCell = new DataGridViewCheckBoxCell();
            for (int i = 0; i < pramsList.Count; i++)
            {
                ParamSettingInfo pramInfo = pramsList[i];
                DataGridViewRow newRow = new DataGridViewRow();

                DataGridViewCheckBoxCell cell = new DataGridViewCheckBoxCell();
                cell.Value = pramInfo.bChecked;
                newRow.Cells.Add(cell);

                DataGridViewTextBoxCell cell1 = new DataGridViewTextBoxCell();
                cell1.Value = pramInfo.sType;
                newRow.Cells.Add(cell1);

                DataGridViewTextBoxCell cell2 = new DataGridViewTextBoxCell();
                cell2.Value = pramInfo.dPreWait;
                newRow.Cells.Add(cell2);

                DataGridViewTextBoxCell cell3 = new DataGridViewTextBoxCell();
                cell3.Value = pramInfo.sRepeats;
                newRow.Cells.Add(cell3);

                DataGridViewTextBoxCell cell4 = new DataGridViewTextBoxCell();
                cell4.Value = pramInfo.dWait.ToString();
                newRow.Cells.Add(cell4);

                DataGridViewTextBoxCell cell5 = new DataGridViewTextBoxCell();
                cell5.Value = pramInfo.sStartVal;
                newRow.Cells.Add(cell5);

                DataGridViewTextBoxCell cell6 = new DataGridViewTextBoxCell();
                cell6.Value = pramInfo.sEndVal;
                newRow.Cells.Add(cell6);

                DataGridViewTextBoxCell cell7 = new DataGridViewTextBoxCell();
                cell7.Value = pramInfo.sSteps;
                newRow.Cells.Add(cell7);

                createdView.Rows.Add(newRow);
            }
        }

        /// <summary>
        /// Merges two lists keyed by sType and modifies pramsList2 in place. Each first-list entry
        /// whose type also appears in the second list is kept, in first-list order, and the
        /// matching second-list entry is removed; first-list entries with no match are dropped, and
        /// whatever is left in the second list is appended. Example: types [Gas Temp, Nebulizer]
        /// and [Nebulizer, Capillary]: Gas Temp finds no match, Nebulizer from the first list is
        /// taken and removed from the second, Capillary is appended, giving [Nebulizer, Capillary].
        /// </summary>
        public static List<ParamSettingInfo> GetLogicAndParameters(List<ParamSettingInfo> pramsList1, List<ParamSettingInfo> pramsList2)
        {
            string sParam1 = string.Empty;
            string sParam2 = string.Empty;
            // Only a difference in counts triggers the reorder below; equal counts with different
            // types still return the merged order.
            bool bIsEqual = true;
            //compare row count
            if (pramsList1.Count != pramsList2.Count)
            {
                bIsEqual = false;
            }
            List<ParamSettingInfo> pramsList = new List<ParamSettingInfo>();
            for (int i = 0; i < pramsList1.Count; i++)
            {
                for (int j = 0; j < pramsList2.Count; j++)
                {
                    sParam1 = pramsList1[i].sType;
                    sParam2 = pramsList2[j].sType;
                    if (sParam1.Equals(sParam2))
                    {
                        pramsList.Add(pramsList1[i]);
                        // Removing the match stops a later first-list entry of the same type from
                        // pairing with it again, and break ends the scan before j moves past the
                        // shifted elements.
                        pramsList2.RemoveAt(j);
                        break;
                    }
                }
            }
            for (int i = 0; i < pramsList2.Count; i++)
            {
                pramsList.Add(pramsList2[i]);
            }
            // With differing counts the merged list passes through GetDefaultOrderParameters,
            // which keeps only the nine known types, in their fixed order.
            if (!bIsEqual)
            {
                List<ParamSettingInfo> newpramsList=GetDefaultOrderParameters(pramsList);

                return newpramsList;
            }

            return pramsList;

        }

        /// <summary>
        /// Deserializes a SourceOptimizerSetting from an XML file and returns null when the file
        /// does not exist. Any read or parse failure is rethrown as a plain Exception carrying only
        /// the message, and the reader is closed in either case.
        /// </summary>
        public static SourceOptimizerSetting GetConfigObjFromFile(string sFileName)
        {
            SourceOptimizerSetting configObj = null;
            TextReader reader = null;
            if (File.Exists(sFileName))
            {
                try
                {
                    System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(SourceOptimizerSetting));
                    reader = new StreamReader(sFileName);
                    configObj = (SourceOptimizerSetting)xmlSerializer.Deserialize(reader);
                }
                catch (Exception exp)
                {
                    throw new Exception(exp.Message);
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }
            }
            return configObj;
        }

        /// <summary>
        /// Serializes configObj as XML into sFileName, creating an empty file first when none
        /// exists. StreamWriter overwrites any earlier content; failures are rethrown as a plain
        /// Exception with the message only, and the writer is closed either way.
        /// </summary>
        public static void SaveConfigObjToFile(SourceOptimizerSetting configObj, string sFileName)
        {
            StreamWriter writer = null;
            try
            {
                if (!File.Exists(sFileName))
                {
                    FileStream fStream = File.Create(sFileName);
                    fStream.Close();
                }
                if (File.Exists(sFileName))
                {
                    System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(SourceOptimizerSetting));
                    writer = new StreamWriter(sFileName);
                    xmlSerializer.Serialize(writer, configObj);
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message);
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
            }
        }

        /// <summary>
        /// Rebuilds newView with clones of createdView's columns, choosing the column type by
        /// index; indexes above 7 are ignored. The casts throw when the source column at that index
        /// is of another type, for example a text column at index 4.
        /// </summary>
        private void intView(DataGridView createdView)
        {
            DataGridViewCheckBoxColumn cell = new DataGridViewCheckBoxColumn();
            DataGridViewTextBoxColumn cell1 = new DataGridViewTextBoxColumn();
            newView = new DataGridView();

            for (int x = 0; x < createdView.ColumnCount; x++)
            {
                switch (x)
                {
                    case 0:
                    case 4:
                        cell = (DataGridViewCheckBoxColumn)createdView.Columns[x].Clone();
                        newView.Columns.Add(cell);
                        break;
                    case 1:
                    case 2:
                    case 3:
                    case 5:
                    case 6:
                    case 7:
                        cell1 = (DataGridViewTextBoxColumn)createdView.Columns[x].Clone();
                        newView.Columns.Add(cell1);
                        break;
                }
            }
        }

        /// <summary>
        /// Returns the configuration path stored under the key SettingFileName in the text file, or
        /// the default .opt path under custHomeDir when that key is absent. GetSettingFromFile
        /// throws when the text file cannot be opened, so a missing file is not treated like a
        /// missing key.
        /// </summary>
        public static string GetLastSettingFileName(string custHomeDir)
        {
            string sFileName = string.Empty;
            string sLastSettingFileName = Path.Combine(custHomeDir, @"Configuration\Optimizer\SourceOpt.txt");
            string sDefaultSettingFileName = Path.Combine(custHomeDir, @"Configuration\Optimizer\SourceOptConfig.opt");

            Dictionary<string, string> iSetting = GetSettingFromFile(sLastSettingFileName);
            if (iSetting.ContainsKey("SettingFileName"))
            {
                sFileName = iSetting["SettingFileName"];
            }
            else
            {
                sFileName = sDefaultSettingFileName;
            }

            return sFileName;
        }

        /// <summary>
        /// Records fileName as the last-used configuration and keeps every other key/value line.
        /// Nothing is written when fileName does not exist.
        /// </summary>
        public static void SetSettingToFile(string custHomeDir, string fileName)
        {
            string sFileName = string.Empty;
            StreamWriter writer = null;
            string sLastSettingFileName = Path.Combine(custHomeDir, @"Configuration\Optimizer\SourceOpt.txt");

            try
            {
                if (File.Exists(fileName))
                {
                    // The old entries must be read before the writer below opens the file with
                    // append false, because opening truncates it; the text file must already
                    // exist, as GetSettingFromFile throws otherwise.
                    Dictionary<string, string> iSetting = GetSettingFromFile(sLastSettingFileName);
                    if (iSetting.ContainsKey("SettingFileName"))
                    {
                        iSetting["SettingFileName"] = fileName;
                    }
                    else
                    {
                        iSetting.Add("SettingFileName", fileName);
                    }

                    writer = new StreamWriter(sLastSettingFileName, false);
                    foreach (KeyValuePair<string, string> iValue in iSetting)
                    {
                        writer.WriteLine(string.Format("{0},{1}", iValue.Key, iValue.Value));
                    }
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message);
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
            }
        }

        /// <summary>
        /// Parses lines of the form key,value into a dictionary. Blank lines and lines without a
        /// comma are skipped, and only the first two fields are kept, so a,b,c gives a mapped to b.
        /// </summary>
        private static Dictionary<string, string> GetSettingFromFile(string settingFileName)
        {
            Dictionary<string, string> iSetting = new Dictionary<string, string>();
            string sFileName = settingFileName;

            StreamReader reader = null;
            try
            {
                reader = new StreamReader(sFileName);
                char[] delimiter = { ',' };

                while (reader.Peek() >= 0)
                {
                    string sLine = reader.ReadLine();
                    if (!string.IsNullOrEmpty(sLine))
                    {
                        string[] arrInfo = sLine.Split(delimiter);
                        if (arrInfo.Length > 1)
                        {
                            // A repeated key makes Add throw; the catch below rethrows it with a
                            // prefix, as it does for open and read failures.
                            iSetting.Add(arrInfo[0], arrInfo[1]);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                throw new Exception("Get Setting From File: " + exp.Message);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader = null;
                }
            }

            return iSetting;
        }

        /// <summary>
        /// Finds the customer home directory in the registry under HKLM, trying the first key path
        /// and then its Wow6432Node counterpart, and uses a fixed D: path when the value is empty.
        /// If neither key exists a message box is shown and custHome stays empty, so the file path
        /// below becomes relative.
        /// </summary>
        public static bool IsEmptySettingFile()
        {
            bool bEmpty = false;

            string custHome = string.Empty;
            //To read the registry to get MassHunter Home directory
            Microsoft.Win32.RegistryKey key;
            key = Microsoft.Win32.Registry.LocalMachine;
            key = key.OpenSubKey("SOFTWARE\\Agilent\\MassHunter");
            if (key == null)
            {
                key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\Agilent\\MassHunter");
            }
            if (key == null)
            {//To avoid there isn't information in the register file
                MessageBox.Show("Failed to get CustomerHome from Registry.", "Loading default failed");
            }
            else
            {
                custHome = (string)key.GetValue("CustomerHome");
                key.Close();
                if (String.IsNullOrEmpty(custHome))
                {
                    custHome = @"D:\MassHunter\";
                }
            }

            string sFileName = Path.Combine(custHome, @"Configuration\Optimizer\SourceOpt.txt");
            // File.ReadAllLines throws when the file is missing.
            string[] arrLine = File.ReadAllLines(sFileName);
            int iLineCnt = arrLine.GetLength(0);
            // True only when the file has at least one line and the first one is empty; a file
            // with no lines returns false, and a file whose text starts with a line break followed
            // by SettingFileName,x returns true.
            if (iLineCnt > 0 && string.IsNullOrEmpty(arrLine[0]) == true)
            {
                bEmpty = true;
            }

            return bEmpty;
        }

        // For MH capacity project: let App cover the method scan type
        public static string GetMethodScanType(string methodName) 
        {
            // Reads the scanType text of the first scan segment in the method directory's XML
            // file, and returns an empty string when the directory or the file is missing. A
            // document without that node throws, and the exception is rethrown with this method's
            // prefix.
            string scanType = string.Empty;
            string baseProFile = string.Empty; 
            try
            {
                if (true == Directory.Exists(methodName))
                {
                    System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
                    // With no resolver, Load does not fetch external DTDs or entities.
                    xmldoc.XmlResolver = null;
                    DataGridViewComboBoxCell comBoxCell = new DataGridViewComboBoxCell();
                    baseProFile = Path.Combine(methodName, "192_1.xml");
                    if (File.Exists(baseProFile))
                    {
                        xmldoc.Load(baseProFile);

                        // The leading * matches whatever the root element is named.
                        System.Xml.XmlNode checkedNode = xmldoc.SelectSingleNode("*/timeSegments/timeSegment/scanSegments/scanSegment/scanType");
                        scanType = checkedNode.InnerText.ToString();
                    }
                }
            }
            catch (Exception exp)
            {
                throw new Exception("Get Method Scan Type: " + exp.Message);
            }
            return scanType;
        }
        // For MH capacity project: let App cover the method version
        public static int GetMethodVersion(string methodName)
        {
            // Returns the integer in MSAcqMethod/version of the same XML file, or 0 when the
            // directory, file or node is missing or the text is not an integer; for example 3
            // gives 3 and 3.1 gives 0, since a failed TryParse sets the out value to 0.
            string methodString = string.Empty;
            int methodVersion = 0;
            try
            {
                if (true == Directory.Exists(methodName))
                {
                    string baseProFile = string.Empty;
                    System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
                    xmldoc.XmlResolver = null;
                    DataGridViewComboBoxCell comBoxCell = new DataGridViewComboBoxCell();
                    baseProFile = Path.Combine(methodName, "192_1.xml");
                    if (File.Exists(baseProFile))
                    {
                        xmldoc.Load(baseProFile);

                        System.Xml.XmlNode checkedNode = xmldoc.SelectSingleNode("MSAcqMethod/version");
                        if (checkedNode != null)
                        {
                            methodString = checkedNode.InnerText.ToString();
                            if (string.IsNullOrEmpty(methodString) == false)
                            {
                                if (int.TryParse(methodString, out methodVersion))
                                {
                                    methodVersion = int.Parse(methodString);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                throw new Exception("Get Method Version: " + exp.Message);
            }

            return methodVersion;
        }

        /// <summary>
        /// Sorts parameters by a fixed list of nine type names, working on a copy so the caller's
        /// list is left unchanged. Entries whose type is not one of those names are left out of the
        /// result. Example: [Nebulizer, Gas Temp, Foo] gives [Gas Temp, Nebulizer], because Gas
        /// Temp is index 4 and Nebulizer index 6.
        /// </summary>
        public static List<ParamSettingInfo> GetDefaultOrderParameters(List<ParamSettingInfo> pramsList)
        {
            List<ParamSettingInfo> newpramsList=new List<ParamSettingInfo>(pramsList);
            Dictionary<int, string> iListIndex = new Dictionary<int, string>();
            iListIndex.Add(0, "High Pressure RF");
            iListIndex.Add(1, "Low Pressure RF");
            iListIndex.Add(2, "Sheath Gas Temp");
            iListIndex.Add(3, "Sheath Gas Flow");
            iListIndex.Add(4, "Gas Temp");
            iListIndex.Add(5, "Gas Flow");
            iListIndex.Add(6, "Nebulizer");
            iListIndex.Add(7, "Capillary");
            iListIndex.Add(8, "Nozzle Voltage");

            List<ParamSettingInfo> sortedPramInfo = new List<ParamSettingInfo>();
            for (int x = 0; x < iListIndex.Count; x++)
            {
                for (int y = 0; y < newpramsList.Count; y++)
                {
                    if (iListIndex[x].Equals(newpramsList[y].sType))
                    {
                        sortedPramInfo.Add(newpramsList[y]);
                        // Each matched entry is removed from the copy so a later name cannot add
                        // it again.
                        newpramsList.RemoveAt(y);
                    }
                }
            }
            return sortedPramInfo;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Agilent.MSAcquisition.CustomizeFolder;
using Agilent.MSAcquisition.CustomizeFolderUtility;
using Microsoft.Win32;
using System.Collections;
using System.Security;

namespace Agilent.MSAcquisition.CustomizeFolderUtility
{
    //This utility can be used for changing the icon under Win7 x64 operating systems
    //where the dll doesnot have access on the refreshing icon.
    //This utility should have administrator priviliage to run.
    public class CustomizeFolderUtility
    {
        private StreamWriter m_streamWriter;

        public CustomizeFolderUtility()
        {
        }

        /// <summary>
        /// Accepts at most one of /f, /all or /?, compared case-insensitively. With no switch, the
        /// registry data folder is scanned.
        /// </summary>
        public void ExecuteUtility(string[] args)
        {
            // For an empty args array this is -1, so the loop body never runs.
            int upperBoundOfArguments = args.GetUpperBound(0);
            int argumentIndex = 0;
            string arrFolderToCustomize = "";
            Int64 InputValue = 0;

            try
            {
                for (argumentIndex = 0; argumentIndex <= upperBoundOfArguments; argumentIndex++)
                {
                    switch (args[argumentIndex].ToLower())
                    {
                        case Globals.SWITCH_FOLDERPATH:
                            if (!((InputValue & Globals.ARG_FOLDERPATH) == Globals.ARG_FOLDERPATH))
                            {
                                // A different switch was already seen; mixing switches is
                                // rejected.
                                if (InputValue != 0)
                                {
                                    throw new ArgumentException(Agilent.MSAcquisition.CustomizeFolderUtility.Properties.Resource.MANY_PARAMETERS);
                                }
                                InputValue |= Globals.ARG_FOLDERPATH;

                                // The next argument is taken as the path only if it exists and has
                                // no "/", so "/f /all" reports a missing value rather than
                                // scanning "/all".
                                if (upperBoundOfArguments > argumentIndex && !args[argumentIndex + 1].Contains("/"))
                                {
                                    arrFolderToCustomize = args[argumentIndex + 1];
                                    // Skip the consumed path so it is not parsed as a switch.
                                    argumentIndex++;
                                }
                                else
                                {
                                    throw new ArgumentException(Agilent.MSAcquisition.CustomizeFolderUtility.Properties.Resource.REQ_PARAM_VAL);
                                }
                            }
                            else
                            {
                                throw new ArgumentException(Agilent.MSAcquisition.CustomizeFolderUtility.Properties.Resource.MANY_PARAMETERS);
                            }
                            break;
                        case Globals.SWITCH_LOCALDRIVESEARCH:
                            if (!((InputValue & Globals.ARG_LOCALDRIVE_SEARCH) == Globals.ARG_LOCALDRIVE_SEARCH))
                            {
                                if (InputValue != 0)
                                {
                                    throw new ArgumentException(Agilent.MSAcquisition.CustomizeFolderUtility.Properties.Resource.MANY_PARAMETERS);
                                }
                                InputValue |= Globals.ARG_LOCALDRIVE_SEARCH;
                                // The switch text itself marks a whole-drive search;
                                // SetMassHunterDataFileIcon compares against it.
                                arrFolderToCustomize = Globals.SWITCH_LOCALDRIVESEARCH;
                            }
                            else
                            {
                                throw new ArgumentException(Agilent.MSAcquisition.CustomizeFolderUtility.Properties.Resource.MANY_PARAMETERS);
                            }
                            break;
                        case Globals.SWITCH_HELP:
                            if (!((InputValue & Globals.ARG_HELP) == Globals.ARG_HELP))
                            {
                                if (InputValue != 0)
                                {
                                    throw new ArgumentException(Agilent.MSAcquisition.CustomizeFolderUtility.Properties.Resource.MANY_PARAMETERS);
                                }
                                InputValue |= Globals.ARG_HELP;
                            }
                            else
                            {
                                throw new ArgumentException(Agilent.MSAcquisition.CustomizeFolderUtility.Properties.Resource.MANY_PARAMETERS);
                            }
                            break;

                        default:
                            throw new ArgumentException(Agilent.MSAcquisition.CustomizeFolderUtility.Properties.Resource.INVALID_PARAM);
                    }
                }

                arrFolderToCustomize = arrFolderToCustomize.Trim();

                // Help prints and then falls through, so "/?" alone also scans the registry folder
                // afterwards.
                if (Globals.ARG_HELP == InputValue)
                {
                    PrintHelpInfo();
                }

                if ((InputValue & (Globals.ARG_FOLDERPATH | Globals.ARG_LOCALDRIVE_SEARCH)) == 0)
                {
                    // Returns an empty string if the registry read fails, and the scan is then
                    // skipped.
                    arrFolderToCustomize = GetCustomerHomeFromReg();
                }

                if (arrFolderToCustomize.Length != 0)
                {
                    SetMassHunterDataFileIcon(arrFolderToCustomize);
                }

                // Only created when some folder was denied or too long, so a clean run writes no
                // log file. If an exception escapes first, the writer is not closed here.
                if (m_streamWriter != null) m_streamWriter.Close();
            }
            catch (DirectoryNotFoundException dnfException)
            {
                System.Console.WriteLine("Error : " + dnfException.Message);
            }
            catch (IndexOutOfRangeException indexOfOutOfRangeException)
            {
                System.Console.WriteLine("Error : " + indexOfOutOfRangeException.Message);
            }
            catch (ArgumentException argException)
            {
                System.Console.WriteLine("Error : " + argException.Message);
            }
            catch (Exception exc)
            {
                System.Console.WriteLine("Error : " + exc.Message);
            }
            
        }

        /// <summary>
        /// folderPath is either a real directory or the "/all" marker. A missing directory throws
        /// DirectoryNotFoundException to the caller.
        /// </summary>
        private void SetMassHunterDataFileIcon(string folderPath)
        {
            ArrayList arrListPathsOfAllDataFiles = new ArrayList();

            try
            {
                IAgtCustomizeFolder objAgtCustomizeFolder = new AgtCustomizeFolder();

                if (folderPath.CompareTo(Globals.SWITCH_LOCALDRIVESEARCH) == 0)
                {
                    arrListPathsOfAllDataFiles = SearchLocalDrives(Globals.DATAFILE_EXTENSION);
                }
                else
                {
                    // AllDirectories stops the whole scan at the first inaccessible subfolder,
                    // unlike SearchDirs, which skips it.
                    arrListPathsOfAllDataFiles.AddRange(Directory.GetDirectories(folderPath, "*" + Globals.DATAFILE_EXTENSION, SearchOption.AllDirectories));
                }
                foreach (string path in arrListPathsOfAllDataFiles)
                {
                    // Each ".d" folder is handed over one at a time; a failure on one ends the
                    // loop for the rest.
                    objAgtCustomizeFolder.SetMassHunterDataFolderIcon(path);
                }
            }
            catch (DirectoryNotFoundException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        //Serch all local drives for Mass Hunter Data files
        private ArrayList SearchLocalDrives(string endWith)
        {
            ArrayList nestedFoldersList = new ArrayList();
            try
            {
                DriveInfo[] arrLocalDrives = System.IO.DriveInfo.GetDrives();

                ArrayList serchDirsResults;

                foreach (DriveInfo drive in arrLocalDrives)
                {
                    try
                    {
                        if (drive.DriveType == DriveType.Fixed)
                        {
                            serchDirsResults = SearchDirs(drive.Name, endWith);
                            nestedFoldersList.AddRange(serchDirsResults);
                        }
                    }
                    catch (UnauthorizedAccessException unauthorizedException)
                    {
                        // The log file is opened lazily in the working directory and overwritten
                        // on each run.
                        if (null == m_streamWriter)
                        {
                            m_streamWriter = new StreamWriter(Globals.LOG_FILE);
                        }

                        if (null != m_streamWriter)
                        {
                            m_streamWriter.WriteLine(Agilent.MSAcquisition.CustomizeFolderUtility.Properties.Resource.ACCESS_DENIED + " - " + drive.Name);
                        }
                        //Ignore the local drive path, where access is denied
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other failure ends the search but keeps the results already gathered.
                System.Console.WriteLine(Agilent.MSAcquisition.CustomizeFolderUtility.Properties.Resource.ACCESS_DENIED);
            }
            return nestedFoldersList;
        }

        //Recursively serch all nested folders with .d extension starting from the specified folder
        private ArrayList SearchDirs(string dirPath, string endWith)
        {
            string[] allDirInDir = null;
            ArrayList nestedFoldersList = new ArrayList();

            try
            {
                allDirInDir = Directory.GetDirectories(dirPath);

                ArrayList serchDirsResults;

                foreach (string subDir in allDirInDir)
                {
                    try
                    {
                        serchDirsResults = SearchDirs(subDir, endWith);
                        nestedFoldersList.AddRange(serchDirsResults);

                        // The suffix check is case-insensitive, so ".D" folders match too.
                        if (subDir.EndsWith(endWith, StringComparison.CurrentCultureIgnoreCase))
                        {
                            nestedFoldersList.Add(subDir);
                        }
                    }
                    catch (UnauthorizedAccessException unauthorizedException)
                    {
                        // The whole subtree is skipped when access is denied, and the path is
                        // logged so a run can continue.
                        if (null == m_streamWriter)
                        {
                            m_streamWriter = new StreamWriter(Globals.LOG_FILE);
                        }

                        if (null != m_streamWriter)
                        {
                            m_streamWriter.WriteLine(Agilent.MSAcquisition.CustomizeFolderUtility.Properties.Resource.ACCESS_DENIED + " - " + subDir);
                        }
                        //Ignore the folder path, where access is denied
                    }
                    catch (PathTooLongException pathTooLongException)
                    {
                        // Paths past the platform length limit are logged and skipped rather than
                        // ending the search.
                        if (null == m_streamWriter)
                        {
                            m_streamWriter = new StreamWriter(Globals.LOG_FILE);
                        }

                        if (null != m_streamWriter)
                        {
                            m_streamWriter.WriteLine(Agilent.MSAcquisition.CustomizeFolderUtility.Properties.Resource.LONG_PATH + " - " + subDir);
                        }
                        //Ignore the folder path, where pathlength is too long
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return nestedFoldersList;
        }

        //Get the path of datafiles from registry
        private string GetCustomerHomeFromReg()
        {
            string strSoftwareHome = "";
            try
            {
                // The local HKLM hive (Mono has no OpenRemoteBaseKey, which gave it for an empty machine name).
                RegistryKey key = Registry.LocalMachine;
                RegistryKey subkey = key.OpenSubKey(Globals.AGTPIC_CUST_HOME_REGISTRY_SUBKEY);
                // A missing key or value makes subkey or the cast fail and lands in the catch,
                // which leaves the result empty. Example: a value of "C:\MassHunter\" gives
                // "C:\MassHunter\Data".
                strSoftwareHome = (string)subkey.GetValue("CustomerHome") + "Data";
            }
            catch (SecurityException secError)
            {
                System.Console.WriteLine("Error : " + secError.Message);
            }
            catch (Exception exc)
            {
                System.Console.WriteLine("Error : " + exc.Message);
            }
            return strSoftwareHome;
        }

        //Print the help info
        private void PrintHelpInfo()
        {
            System.Console.WriteLine("");
            System.Console.WriteLine("agtCustomizeFolderUtility [/f folderpath] | [/all]");
            System.Console.WriteLine("");
            System.Console.WriteLine("     /f           Switch to specify folderpath");
            System.Console.WriteLine("     folderpath   full path of the folder");
            System.Console.WriteLine("     /all         specifies all local drives to be searched out for required type of folders( e.g. .d folders)");
        }
    }
}

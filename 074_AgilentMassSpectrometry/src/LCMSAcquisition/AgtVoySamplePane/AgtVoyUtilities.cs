/*
 * Static helpers for the sample pane: listing entries under a folder filtered by extension,
 * checking text as a plain decimal number, and asking DravoViaRW whether a method is valid. They
 * also delegate a cell check to an AgtVoyCustomColumn, build file-dialog filter strings, pull
 * trailing digits off a value and make short random strings. The two listing methods and
 * BrowserColumnValidate share ExtensionAllowed for their extension test. GetRandom draws from one
 * shared Random through RandomString and RandomNumber, each of which locks it. Most public helpers
 * trace entry and exit and turn exceptions into a false, empty or partial result;
 * CreateDirectoryIfNotExist, GetFilterInFormat and ExtractLastNumberFromValue rethrow instead.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using System.Text;
using Agilent.MassSpectrometry.LCMSAcquisition.DravoVia;
using AgtCustomColumn;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane
{
    public static class AgtVoyUtilities
    {
        /// <summary>
        /// Shared by RandomString and RandomNumber; both lock on it because a Random instance is
        /// not safe for concurrent use.
        /// </summary>
        private static readonly Random s_random = new Random();

        #region public methods

        /// <summary>
        /// Returns the names, without path, of the files directly inside basePath whose extension
        /// passes ExtensionAllowed, then appends the IDS_STR_OTHER_METHOD resource string as the
        /// last entry. A missing folder yields only that entry; an exception returns whatever was
        /// collected, without the appended entry.
        /// </summary>
        public static string[] ListFoldersInPath(string basePath, string[] allowedExtensions)
        {
            TraceMe.Entry(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyUtilities::ListFoldersInPath");
            List<string> folderList = new List<string>();

            try
            {
                if (Directory.Exists(basePath))
                {
                    foreach (string strFolder in Directory.GetFiles(basePath))
                    {
                        if (ExtensionAllowed(Path.GetExtension(strFolder), allowedExtensions))
                        {
                            folderList.Add(Path.GetFileName(strFolder));
                        }
                    }
                }

                folderList.Add(AgtVoySamplePane.Properties.Resources.IDS_STR_OTHER_METHOD);
                return folderList.ToArray();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyUtilities::ListFoldersInPath", "Excepction:-" + ex.ToString());
                return folderList.ToArray();
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyUtilities::ListFoldersInPath");
            }
        }

        /// <summary>
        /// Works like ListFoldersInPath but over the subdirectories of basePath, so a folder named
        /// run1.d is matched by its ".d" extension.
        /// </summary>
        public static string[] ListFilesInPath(string basePath, string[] allowedExtensions)
        {
            TraceMe.Entry(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyUtilities::ListFilesInPath");
            List<string> folderList = new List<string>();
            try
            {
                if (Directory.Exists(basePath))
                {
                    foreach (string strFolder in Directory.GetDirectories(basePath))
                    {
                        if (ExtensionAllowed(Path.GetExtension(strFolder), allowedExtensions))
                        {
                            folderList.Add(Path.GetFileName(strFolder));
                        }
                    }
                }

                folderList.Add(AgtVoySamplePane.Properties.Resources.IDS_STR_OTHER_METHOD);
                return folderList.ToArray();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyUtilities::ListFilesInPath", "Excepction:-" + ex.ToString());
                return folderList.ToArray();
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyUtilities::ListFilesInPath");
            }
        }

        /// <summary>
        /// Path.GetExtension results carry the leading dot, so the entries must too: extension
        /// ".TXT" with {".txt"} gives true because case is ignored, while with {"txt"} it gives
        /// false.
        /// </summary>
        public static bool ExtensionAllowed(string extension, string[] allowedExtensions)
        {
            TraceMe.Entry(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyUtilities::ExtensionAllowed");
            try
            {
                bool bRetVal = false;

                // A "*" in the first slot allows every extension; elsewhere in the array it only
                // matches the literal "*". A null or empty array throws here and the catch returns
                // false.
                if (allowedExtensions[0].Equals("*"))
                {
                    bRetVal = true;
                    return bRetVal;
                }

                foreach (string str in allowedExtensions)
                {
                    // A null entry in the array throws and also ends in false.
                    if (str.Equals(extension, StringComparison.OrdinalIgnoreCase))
                    {
                        bRetVal = true;
                        break;
                    }
                }

                return bRetVal;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyUtilities:: ExtensionAllowed", "Excepction:-" + ex.ToString());
                return false;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyUtilities::ExtensionAllowed");
            }
        }

        /// <summary>
        /// True only for digits with at most one dot that end in a digit: "12.5" and ".5" pass,
        /// while "12.", "1.2.3", "-3" and "" fail; null throws inside and returns false.
        /// </summary>
        public static bool CheckForNumericOnly(string value)
        {
            TraceMe.Entry(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyUtilities::CheckForNumericOnly");

            try
            {
                // Any character other than a digit or a dot rejects the value.
                Regex rg1 = new Regex(@"[^0-9.]");
                // Requires the value to end in a digit; the second alternative is not anchored at
                // the start, so once rg1 passes, any value whose last character is a digit
                // matches.
                Regex rg = new Regex(@"^[.][0-9]+$|[0-9]*[.]*[0-9]+$");
                // Two dots anywhere reject the value.
                Regex rg2 = new Regex(@"[0-9]*[.][0-9]*[.][0-9]*");
                return (!rg1.IsMatch(value) && rg.IsMatch(value) && !rg2.IsMatch(value));
            }

            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyUtilities::CheckForNumericOnly", "Excepction:-" + ex.ToString());
                return false;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyUtilities::CheckForNumericOnly");
            }
        }

        /// <summary>
        /// Asks a new DravoViaRW instance whether value is valid for the MU_MTYPE_DA method type;
        /// any exception from that component is reported as false.
        /// </summary>
        public static bool IsValidDAMethod(string value)
        {
            TraceMe.Entry(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyUtilities::IsValidDAMethod");

            try
            {
                IDravoViaRW cMethodInfoRW = new DravoViaRW();
                bool bRetVal = cMethodInfoRW.IsMethodValid(value, EnumMethodType.MU_MTYPE_DA);
                return bRetVal;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyUtilities::IsValidDAMethod", "Excepction:-" + ex.ToString());
                return false;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyUtilities::IsValidDAMethod");
            }
        }

        /// <summary>
        /// A null column means no rule applies, so the value is accepted; otherwise
        /// AgtVoyCustomColumn.Validate decides, and it also accepts empty values.
        /// </summary>
        public static bool ValidateCustomColumn(string selectedColumnValue, AgtVoyCustomColumn customColumn)
        {
            TraceMe.Entry(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyUtilities::ValidateCustomColumn");
            try
            {
                bool bRetVal = false;

                if (null != customColumn)
                {
                    string szInput = selectedColumnValue;
                    bRetVal = customColumn.Validate(szInput);
                }
                else
                {
                    bRetVal = true;
                }

                return bRetVal;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyUtilities::ValidateCustomColumn", "Excepction:-" + ex.ToString());
                return false;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyUtilities::ValidateCustomColumn");
            }
        }

        /// <summary>
        /// Unlike most helpers here, failures are traced and rethrown, so the caller learns that
        /// the folder could not be made.
        /// </summary>
        public static void CreateDirectoryIfNotExist(string dirPath)
        {
            TraceMe.Entry(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyUtilities::CreateDirectoryIfNotExist");
            try
            {
                if (!Directory.Exists(dirPath))
                {
                    Directory.CreateDirectory(dirPath);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyUtilities::CreateDirectoryIfNotExist", "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyUtilities::CreateDirectoryIfNotExist");
            }
        }

        /// <summary>
        /// Builds a file-dialog filter of the form description(patterns)|patterns: ("Text files",
        /// "txt;csv") gives "Text files(*.txt;*.csv)|*.txt;*.csv". An empty filterText gives the
        /// pattern "*."; a null one throws, and exceptions are rethrown.
        /// </summary>
        public static string GetFilterInFormat(string filterDescription, string filterText)
        {
            TraceMe.Entry(TraceMe.TraceGroup.SAMPLE_PANE, "SampleRunControl::GetFilterInFormat");
            try
            {
                string[] filterTypeArray = null;
                string strFilterText = filterDescription + "(";
                string strTempFilter = String.Empty;

                filterTypeArray = filterText.Split(';');
                for (int i = 0; i < filterTypeArray.GetLength(0); i++)
                {
                    strTempFilter = strTempFilter + "*." + filterTypeArray[i];
                    if (i < filterTypeArray.GetLength(0) - 1)
                        strTempFilter += ';';
                }
                strFilterText = strFilterText + strTempFilter + ")|" + strTempFilter;

                return strFilterText;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TraceGroup.SAMPLE_PANE, "SampleRunControl::GetFilterInFormat", "Exception:-" + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceGroup.SAMPLE_PANE, "SampleRunControl::GetFilterInFormat");
            }
        }

        /// <summary>
        /// Splits on every non-digit character and returns the last piece, so only digits at the
        /// very end come back: "Sample_012" gives "012" with leading zeros kept, "run12a" gives an
        /// empty string, and null throws and is rethrown.
        /// </summary>
        public static string ExtractLastNumberFromValue(string valueWithNumber)
        {
            TraceMe.Entry(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyUtilities::ExtractLastNumberFromValue");
            try
            {
                string[] sArray = Regex.Split(valueWithNumber, "[^\\d]");
                return sArray[sArray.GetLength(0) - 1];
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyUtilities::ExtractLastNumberFromValue", "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyUtilities::ExtractLastNumberFromValue");
            }
        }

        /// <summary>
        /// Builds four lowercase letters, then a number from 1000 to 9998, then two uppercase
        /// letters, for example "kqzb4821XY". If anything throws, the result is an empty string.
        /// </summary>
        public static string GetRandom()
        {
            TraceMe.Entry(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyUtilities::GetRandom");
            try
            {
                StringBuilder builder = new StringBuilder();
                builder.Append(RandomString(4, true));
                builder.Append(RandomNumber(1000, 9999));
                builder.Append(RandomString(2, false));
                return builder.ToString();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyUtilities::GetRandom", "Exception:- " + ex.ToString());
                return string.Empty;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyUtilities::GetRandom()");
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Returns a value from min up to max - 1, since Random.Next excludes its upper bound;
        /// exceptions are rethrown to GetRandom, which turns them into an empty result.
        /// </summary>
        private static int RandomNumber(int min, int max)
        {
            TraceMe.Entry(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyUtilities::RandomNumber");
            try
            {
                // One shared generator is used so that calls made close together give different values.
                lock (s_random)
                {
                    return s_random.Next(min, max);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyUtilities::RandomNumber", "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyUtilities::RandomNumber");
            }
        }

        private static string RandomString(int size, bool lowerCase)
        {
            TraceMe.Entry(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyUtilities::RandomString");
            try
            {
                StringBuilder builder = new StringBuilder();
                Random random = s_random;
                lock (random)
                {
                    for (int i = 0; i < size; i++)
                    {
                        // NextDouble is in [0, 1), so 26 * x + 65 floors to 65..90, the codes of
                        // 'A' through 'Z'; for example 0.5 gives 78, which is 'N'.
                        char ch = Convert.ToChar(Convert.ToInt32(Math.Floor(26 * random.NextDouble() + 65)));
                        builder.Append(ch);
                    }
                }
                // Lowercase output is made by lowering the uppercase letters with the invariant
                // culture.
                if (lowerCase)
                    return builder.ToString().ToLowerInvariant();
                return builder.ToString();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyUtilities::RandomString", "Exception:- " + ex.ToString());
                return string.Empty;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyUtilities::RandomString");
            }
        }

        #endregion
    }
}

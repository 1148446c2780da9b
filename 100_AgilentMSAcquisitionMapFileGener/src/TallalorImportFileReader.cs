/*
 * Reads an import file's list of worksheets and the column headers of one of them, for plain text
 * files (CSV, TXT) or Excel workbooks (XLS, XLSX, XLSM). The write-only properties store the
 * comment prefix, lines to skip and file format in fields that the reading methods use later, so
 * they must be set before GetWorksheets or GetColumnHeaders is called. The file format picks the
 * branch in both public methods. Text files are scanned line by line, and SetFlags tracks section
 * markers so that the header line is taken only from outside a configuration section. Each Excel
 * call starts its own Excel instance through COM, reads what it needs and then quits and releases
 * it, with CloseExcel as the fallback in a finally block when an earlier step throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MSAcquisition.MapFileGenerator
{
    /// <summary>
    /// This class implements the ITallalorImportFileReader interface.
    /// It provides methods to determine a list of Excel or delimiter-spe- cific worksheets
    /// in a given Excel or delimiter-specific file and to determine the column
    /// headers for a given Excel worksheet or delimiter-specific file.
    /// </summary>
    public class TallalorImportFileReader : ITallalorImportFileReader
    {
        /// <summary>
        /// This class implements the ITallalorImportFileReader interface. 
        /// It provides methods to determine a list of Excel or delimiter-spe-
        /// cific worksheets in a given Excel or delimiter-specific file and to determine the column
        /// headers for a given Excel worksheet or delimiter-specific file. 
        /// </summary>
        public TallalorImportFileReader()
        {
            TraceMe.Entry(1, "TallalorImportFileReader::TallalorImportFileReader()");

            // Defaults are the "//" comment prefix, no skipped lines, CSV format and a comma; each
            // can be replaced through the write-only properties before reading.
            m_CommentChar = @"//";
            m_SkipNLines = 0;
            m_FileFormat = FileFormat.CSV;
            m_Separator = ',';

            TraceMe.Exit(1, "TallalorImportFileReader::TallalorImportFileReader()");
        }

        /// <summary>
        /// Set comment character to skip one or more lines in file
        /// </summary>
        public string CommentCharacter
        {
            set 
            {
                TraceMe.Entry(1, "TallalorImportFileReader::set_CommentCharacter()");

                // Despite its name this can be a prefix of any length; text files also always skip
                // lines starting with "//", and a null or empty value turns off only this extra
                // check.
                m_CommentChar = value;

                TraceMe.Exit(1, "TallalorImportFileReader::set_CommentCharacter()");
            }
        }

        /// <summary>
        /// Set to skip N number of lines
        /// </summary>
        public int SkipNLines
        {
            set
            {
                TraceMe.Entry(1, "TallalorImportFileReader::set_SkipNLines()");

                // For text files this counts physical lines from the top, markers included; for
                // Excel it moves the header row down, so 2 makes row 3 the header row.
                m_SkipNLines = value;

                TraceMe.Exit(1, "TallalorImportFileReader::set_SkipNLines()");
            }
        }

        /// <summary>
        /// Specifies the file format of input file
        /// </summary>
        public FileFormat FileFormat
        {
            set
            {
                TraceMe.Entry(1, "TallalorImportFileReader::set_FileFormat()");

                // Neither public method takes the format as an argument, so it must be set to
                // match the file before they are called.
                m_FileFormat = value;

                TraceMe.Exit(1, "TallalorImportFileReader::set_FileFormat()");
            }
        }

        /// <summary>
        /// Specify the character to be used as separator, using the acceptable seperators setting.
        /// </summary>
        public char Separator
        {
            set
            {
                TraceMe.Entry(1, "TallalorImportFileReader::set_Separator()");

                m_Separator = value;

                TraceMe.Exit(1, "TallalorImportFileReader::set_Separator()");
            }
        }

        /// <summary>
        /// Get list of one or more worksheets.
        /// </summary>
        /// <param name="excelFile">Full path name of input or import file</param>
        /// <param name="worksheets">List of worksheets in input file</param>
        /// <returns>Number of worksheets in input file, 0 if there are none</returns>
        public int GetWorksheets(string excelFile, out string[] worksheets)
        {
            TraceMe.Entry(1, "TallalorImportFileReader::GetWorksheets()");

            try
            {
                // The count comes from whatever array the chosen branch produces, so the branches
                // only need to fill worksheets.
                int iCount = 0;
                worksheets = null;

                switch (m_FileFormat)
                {
                    case FileFormat.CSV:
                        {
                            // CSV, TXT and XML have no sheets, so each gets a one-element array
                            // holding a placeholder name in angle brackets.
                            worksheets = new string[1];
                            worksheets[0] = "<CSV>";
                            break;
                        };
                    case FileFormat.TXT:
                        {
                            worksheets = new string[1];
                            worksheets[0] = "<TXT>";
                            break;
                        };
                    case FileFormat.XLS:
                        {
                            // Only sheets with at least one non-empty cell are listed; if none
                            // qualify the helper returns null and the method returns 0, not a
                            // placeholder.
                            worksheets = GetExcelSheetNamesUsingExcel(excelFile);
                            break;
                        };

                    case FileFormat.XLSX:
                        {
                            worksheets = GetExcelSheetNamesUsingExcel(excelFile);
                            break;
                        };

                    case FileFormat.XLSM:
                        {
                            worksheets = GetExcelSheetNamesUsingExcel(excelFile);
                            break;
                        };

                    case FileFormat.XML:
                        {
                            worksheets = new string[1];
                            worksheets[0] = @"<XML>";
                            break;
                        };

                    // Any other format leaves worksheets null, giving a count of 0.
                    default:
                        {
                            break;
                        };
                }

                if (worksheets != null)
                {
                    // For a one-dimensional array GetLength(0) is its length: 1 for a placeholder,
                    // N for N sheets with data.
                    iCount = worksheets.GetLength(0);
                }

                return iCount;

            }

            catch (Exception e)
            {
                // The error is traced and rethrown unchanged; the finally block still writes the
                // exit trace.
                TraceMe.TracePrint(1, "GetWorksheets", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "TallalorImportFileReader::GetWorksheets()");
            }
        }

        /// <summary>
        /// Get list of columns from set of one or more worksheets.
        /// </summary>
        /// <param name="filePath">Full path name of input or import file</param>
        /// <param name="worksheet">Name of worksheet</param>
        /// <param name="arrHeaders">List of columns in worksheet</param>
        public void GetColumnHeaders(string filePath, string worksheet, out string[] arrHeaders)
        {

            TraceMe.Entry(1, "TallalorImportFileReader::GetColumnHeaders()");
            // Assigned before the try so the out parameter is set on every path; XML and any
            // format not listed below leave it null.
            arrHeaders = null;

            try
            {
                switch (m_FileFormat)
                {
                    case FileFormat.CSV:
                        {
                            // For CSV and TXT the worksheet argument is not used; the file is
                            // scanned for its header line instead.
                            arrHeaders = GetColumnsHeaderFromCSVOrTXT(filePath);
                            break;
                        };
                    case FileFormat.TXT:
                        {
                            arrHeaders = GetColumnsHeaderFromCSVOrTXT(filePath);
                            break;
                        };
                    case FileFormat.XLS:
                        {
                            // Excel formats read the header row of the named sheet, as chosen by
                            // SkipNLines.
                            arrHeaders = GetColumnsHeaderFromExcel(filePath, worksheet);
                            break;
                        }
                    case FileFormat.XLSX:
                        {
                            arrHeaders = GetColumnsHeaderFromExcel(filePath, worksheet);
                            break;
                        }
                    case FileFormat.XLSM:
                        {
                            arrHeaders = GetColumnsHeaderFromExcel(filePath, worksheet);
                            break;
                        }
                    
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "GetColumnHeaders", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "TallalorImportFileReader::GetColumnHeaders()");
            }
        }

        /// <summary>
        /// Find an Excel file's worksheets by using Microsoft.Office.Interop.Excel
        /// </summary>
        /// <param name="excelFile">Full path name of input or import file</param>
        private string[] GetExcelSheetNamesUsingExcel(string excelFile)
        {
            TraceMe.Entry(3, "TallalorImportFileReader::GetExcelSheetNamesUsingExcel()");

            Microsoft.Office.Interop.Excel.ApplicationClass excelManager = null;
            Microsoft.Office.Interop.Excel.Workbook workbook = null;
            try
            {
                // Each call starts its own Excel instance, which is quit and released either in
                // the normal path below or by CloseExcel in the finally block.
                excelManager = new Microsoft.Office.Interop.Excel.ApplicationClass();
                List<string> worksheetsList = new List<string>();

                // Only the file name and platform are given; Type.Missing leaves every other Open
                // option at Excel's default.
                workbook = excelManager.Workbooks.Open(excelFile, Type.Missing, Type.Missing,
                                            Type.Missing, Type.Missing, Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlPlatform.xlWindows, Type.Missing,
                                            Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                Microsoft.Office.Interop.Excel.Sheets sheets = workbook.Worksheets;

                // Each worksheet's COM wrapper is released right after it is checked, so only one
                // is held at a time.
                foreach (Microsoft.Office.Interop.Excel.Worksheet worksheet in sheets)
                {
                    if (WorksheetHasData(worksheet))
                        worksheetsList.Add(worksheet.Name);
                    if (System.Runtime.InteropServices.Marshal.IsComObject(worksheet)) System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheet);
                }
                if (System.Runtime.InteropServices.Marshal.IsComObject(sheets)) System.Runtime.InteropServices.Marshal.ReleaseComObject(sheets);

                // The workbook is closed without saving, then the Excel instance is quit and
                // released. If an exception occurs first, the finally block does this instead.
                workbook.Close(false, excelFile, Type.Missing);
                if (System.Runtime.InteropServices.Marshal.IsComObject(workbook)) System.Runtime.InteropServices.Marshal.ReleaseComObject(workbook);
                // Clearing workbook keeps CloseExcel in the finally block from closing it a second
                // time.
                workbook = null;
                excelManager.UserControl = false;
                excelManager.Workbooks.Close();
                excelManager.Quit();
                if (System.Runtime.InteropServices.Marshal.IsComObject(excelManager)) System.Runtime.InteropServices.Marshal.ReleaseComObject(excelManager);
                // With excelManager null the finally block skips CloseExcel, since Excel has
                // already been quit.
                excelManager = null;

                // An empty list becomes null rather than an empty array, which GetWorksheets turns
                // into a count of 0.
                if (worksheetsList.Count > 0)
                    return worksheetsList.ToArray();


                return null;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(3, "GetExcelSheetNamesUsingExcel", e.Message);
                throw;
            }
            finally
            {
                // Non-null only when something threw before Excel was quit above, so the cleanup
                // runs once.
                if (excelManager != null)
                    CloseExcel(excelManager, workbook);
                TraceMe.Exit(3, "TallalorImportFileReader::GetExcelSheetNamesUsingExcel()");
            }
        }

        /// <summary>
        /// Closes the workbook without saving, quits Excel and releases both objects.
        /// </summary>
        private static void CloseExcel(Microsoft.Office.Interop.Excel.ApplicationClass excelManager, Microsoft.Office.Interop.Excel.Workbook workbook)
        {
            // The two steps have separate try blocks so a failure while closing the workbook still
            // lets Excel be quit and released; errors are only traced, so cleanup called from a
            // finally block does not replace the exception already in flight.
            try
            {
                // workbook is null when opening failed or when the caller already closed and
                // cleared it.
                if (workbook != null)
                {
                    workbook.Close(false, Type.Missing, Type.Missing);
                    if (System.Runtime.InteropServices.Marshal.IsComObject(workbook)) System.Runtime.InteropServices.Marshal.ReleaseComObject(workbook);
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(5, "CloseExcel", e.Message);
            }
            try
            {
                excelManager.Quit();
                if (System.Runtime.InteropServices.Marshal.IsComObject(excelManager)) System.Runtime.InteropServices.Marshal.ReleaseComObject(excelManager);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(5, "CloseExcel", e.Message);
            }
        }

        /// <summary>
        /// Returns true if specified worksheet has data
        /// </summary>
        /// <param name="worksheet">Worksheet</param>
        /// <returns>true if specified worksheet has data or false if not.</returns>
        private bool WorksheetHasData(Microsoft.Office.Interop.Excel.Worksheet worksheet)
        {
            TraceMe.Entry(5, "TallalorImportFileReader::WorksheetHasData()");

            try
            {
                // The last cell is the bottom-right corner of the range Excel treats as used,
                // which bounds the scan below.
                int iRow = worksheet.Cells.SpecialCells(Microsoft.Office.Interop.Excel.XlCellType.xlCellTypeLastCell, Type.Missing).Row;
                int iCol = worksheet.Cells.SpecialCells(Microsoft.Office.Interop.Excel.XlCellType.xlCellTypeLastCell, Type.Missing).Column;

                bool bExit = false;

                // Cells are read row by row, left to right, stopping at the first with text; a
                // last cell of C2 means at most 2 rows by 3 columns, 6 reads, while an all-empty
                // sheet reads every cell and returns false.
                for (int rowindex = 1; rowindex <= iRow; rowindex++)
                {
                    for (int colIndex = 1; colIndex <= iCol; colIndex++)
                    {
                        object cell = worksheet.Cells[rowindex, colIndex];
                        Microsoft.Office.Interop.Excel.Range xlRange = cell as Microsoft.Office.Interop.Excel.Range; 

                        // Text is the displayed string, so a cell showing only spaces counts as
                        // data here, unlike in RemoveBlankColumnNames.
                        if (!string.IsNullOrEmpty(xlRange.Text.ToString()))
                        {
                            bExit = true;
                            break;
                        }
                    }

                    if (bExit)
                        break;
                }

                return bExit;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(5, "WorksheetHasData", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "TallalorImportFileReader::WorksheetHasData()");
            }
        }

        /// <summary>
        /// Find an Excel file's column headers by using Microsoft.Office.Interop.Excel
        /// </summary>
        /// <param name="excelFile">Full path name Excel input or import file</param>
        /// <param name="worksheetName">Name of worksheet</param>
        /// <returns>Column headers</returns>
        private string[] GetColumnsHeaderFromExcel(string excelFile, string worksheetName)
        {
            TraceMe.Entry(3, "TallalorImportFileReader::GetColumnsHeaderFromExcel()");

            Microsoft.Office.Interop.Excel.ApplicationClass excelManager = null;
            Microsoft.Office.Interop.Excel.Workbook workbook = null;
            try
            {
                excelManager = new Microsoft.Office.Interop.Excel.ApplicationClass();
                // Collects the header row's non-empty cell texts in column order.
                List<string> worksheetsList = new List<string>();

                workbook = excelManager.Workbooks.Open(excelFile, Type.Missing, Type.Missing,
                                            Type.Missing, Type.Missing, Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlPlatform.xlWindows, Type.Missing,
                                            Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                
                // The sheet is looked up by name in the workbook's Worksheets collection.
                object obWorkSheet = workbook.Worksheets[worksheetName];

                Microsoft.Office.Interop.Excel.Worksheet worksheet = obWorkSheet as Microsoft.Office.Interop.Excel.Worksheet;
                // Only the last used column is needed, since just one row is read.
                int iCol = worksheet.Cells.SpecialCells(Microsoft.Office.Interop.Excel.XlCellType.xlCellTypeLastCell, Type.Missing).Column;

                // Excel rows start at 1, so skipping N lines makes row N + 1 the header row:
                // SkipNLines = 0 reads row 1.
                int RowValue = m_SkipNLines + 1;
                for (int colIndex = 1; colIndex <= iCol; colIndex++)
                {
                    object cell = worksheet.Cells[RowValue, colIndex]; 
                    Microsoft.Office.Interop.Excel.Range xlRange = cell as Microsoft.Office.Interop.Excel.Range; 

                    // Empty cells are dropped, not kept as placeholders, so A1 "Sample", B1 empty,
                    // C1 "Vial" gives {Sample, Vial}, and list positions no longer match column
                    // letters.
                    if (!string.IsNullOrEmpty(xlRange.Text.ToString()))
                    {
                        worksheetsList.Add( xlRange.Text.ToString());
                    }

                    // Each cell's wrapper is released inside the loop, so one wide row does not
                    // pile up COM references.
                    if (System.Runtime.InteropServices.Marshal.IsComObject(xlRange)) System.Runtime.InteropServices.Marshal.ReleaseComObject(xlRange);
                }

                // The workbook is closed and Excel quit before the COM wrappers are released.
                workbook.Close(false, excelFile, Type.Missing);
                excelManager.UserControl = false;
                excelManager.Workbooks.Close();
                excelManager.Quit();
                if (System.Runtime.InteropServices.Marshal.IsComObject(excelManager)) System.Runtime.InteropServices.Marshal.ReleaseComObject(excelManager);
                if (System.Runtime.InteropServices.Marshal.IsComObject(workbook)) System.Runtime.InteropServices.Marshal.ReleaseComObject(workbook);
                if (System.Runtime.InteropServices.Marshal.IsComObject(worksheet)) System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheet); 
                // Clearing excelManager makes the finally block skip CloseExcel; only an exception
                // before this point leads to that fallback.
                excelManager = null;

                // Cells showing only whitespace passed the check above and are removed here.
                return RemoveBlankColumnNames(worksheetsList);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(3, "GetColumnsHeaderFromExcel", e.Message);
                throw;
            }
            finally
            {
                if (excelManager != null)
                    CloseExcel(excelManager, workbook);
                TraceMe.Exit(3, "TallalorImportFileReader::GetColumnsHeaderFromExcel()");
            }
        }

        /// <summary>
        /// Removes list items which are white space(S) or empty.
        /// removes tab chars.
        /// </summary>
        /// <param name="colHeaderList">List of Column headers</param>
        private static string[] RemoveBlankColumnNames(List<string> colHeaderList)
        {
            try
            {
                TraceMe.Entry(5, "TallalorImportFileReader::RemoveBlankColumnNames()");

                // A null list gives null, not an empty array.
                if (colHeaderList == null)
                    return null;

                // This changes the caller's list in place; Trim is used only for the test, so kept
                // entries keep their own spaces and tabs: {"Sample", " ", "", "Vial "} gives
                // {"Sample", "Vial "}.
                colHeaderList.RemoveAll( str => string.IsNullOrEmpty(str != null ? str.Trim() : null));
                return colHeaderList.ToArray();
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(5, "TallalorImportFileReader::RemoveBlankColumnNames()",
                    "Error: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "TallalorImportFileReader::RemoveBlankColumnNames()");
            }
        }

        /// <summary>
        /// Find CSV file's column headers.
        /// </summary>
        /// <param name="myFile">Input or import file</param>
        /// <returns>Column headers for specified file</returns>
        private string[] GetColumnsHeaderFromCSVOrTXT(string myFile)
        {
            TraceMe.Entry(3, "TallalorImportFileReader::GetColumnsHeaderFromCSVOrTXT()");
            // The reader is opened before the try, and the finally block closes it on every exit,
            // including the early return of headers.
            StreamReader sr = new StreamReader(myFile);
            string line = null;

            string[] columnHeaders = null;
            string strFirstToken = null;
            // Holds either the last marker written by SetFlags or the last non-marker line with a
            // non-empty first token; empty means neither has been seen yet.
            string prevLine = string.Empty;
            
            // These two flags, changed only by SetFlags, tell whether the scan is inside a
            // configuration section, where no header is accepted.
            bool bConfigurationMapEnded = false;
            bool bConfigurationMapStarted = false;
            bool breakWhile = false;
            bool continueWhile = false;
            int iRowLoop = 0;

            try
            {
                // Peek returns -1 at the end of the stream, so every remaining line is read and
                // null is returned if none qualifies.
                while (sr.Peek() != -1)
                {
                    line = sr.ReadLine();
                    
                    // Lines are counted from 1, so with SkipNLines = 2 the first two lines are
                    // ignored whatever they hold, markers included.
                    iRowLoop++;
                    if (iRowLoop > m_SkipNLines)
                    {
                        // Lines starting with "//" are skipped even after CommentCharacter was
                        // changed; the configured prefix is a second test.
                        if (!line.StartsWith(@"//"))
                        {
                            if (string.IsNullOrEmpty(m_CommentChar) || (!line.StartsWith(m_CommentChar)))
                            {
                                // Commas and tabs both split, so either delimiter works for CSV
                                // and TXT alike: "a\tb,c" gives three tokens.
                                columnHeaders = line.Split(new char[]{',', '\t'});
                                if (columnHeaders != null && columnHeaders.Length > 0)
                                {
                                    strFirstToken = columnHeaders[0];

                                    // A line with an empty first token, such as a blank line or
                                    // one starting with a separator, is ignored entirely and
                                    // leaves prevLine and the flags unchanged.
                                    if (!string.IsNullOrEmpty(strFirstToken))
                                    {
                                        SetFlags(strFirstToken, ref prevLine, ref bConfigurationMapEnded, ref bConfigurationMapStarted, ref breakWhile, ref continueWhile);

                                        // "File End" stops the scan, and the method returns null.
                                        if (breakWhile)
                                            break;

                                        // Marker lines are consumed here and never become headers.
                                        // They set prevLine only where SetFlags assigns it, and
                                        // only "[Sample Table]" and "[Batch Start]" do.
                                        if (continueWhile)
                                            continue;

                                        //Check if configuration map started/ended and there is no other lines inbetween, for valid file only blank line would be valid value, if not valid then we don't have valid header
                                        if (string.IsNullOrEmpty(prevLine) ||
                                            prevLine.Equals(@"[Batch Start]", StringComparison.OrdinalIgnoreCase) ||
                                            prevLine.Equals(@"[Sample Table]", StringComparison.OrdinalIgnoreCase) ||
                                            prevLine.Equals(@"[Batch End]", StringComparison.OrdinalIgnoreCase))
                                        {
                                            // Accepted after a section has ended or before any has
                                            // started; e.g. "[Batch Parameters]" sets started,
                                            // "Name,Value" fails here and becomes prevLine,
                                            // "[Sample Table]" sets ended and prevLine, and the
                                            // next "Sample,Vial" passes and returns {Sample,
                                            // Vial}, while a plain file starting with
                                            // "Sample,Vial" returns it at once.
                                            if ((bConfigurationMapEnded == true) ||
                                                    (bConfigurationMapEnded == false && bConfigurationMapStarted == false))
                                            {
                                                List<string> columns = new List<string>();
                                                columns.AddRange(columnHeaders);
                                                return  RemoveBlankColumnNames(columns);
                                            }
                                                
                                        }
                                        
                                        // Once a non-header line is stored here, later lines fail
                                        // the check above until SetFlags writes a marker into
                                        // prevLine.
                                        prevLine = line;
                                        
                                    }

                                }
                            }
                        }
                    }
                }
                return null;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(3, "GetColumnsHeaderFromCSVOrTXT", e.Message);
                throw;
            }
            finally
            {
                if (sr != null)
                    sr.Close();
                TraceMe.Exit(3, "TallalorImportFileReader::GetColumnsHeaderFromCSVOrTXT()");
            }
        }

        /// <summary>
        /// Classifies a line by its first token and updates the caller's scan state through the ref
        /// parameters; matching is exact and case-sensitive, while the caller compares prevLine
        /// ignoring case, and a token that matches no case only clears the two loop signals.
        /// </summary>
        private static void SetFlags(string strFirstToken, ref string prevLine, ref bool bConfigurationMapEnded, ref bool bConfigurationMapStarted, ref bool breakWhile, ref bool continueWhile)
        {
            TraceMe.Entry(5, "TallalorImportFileReader::SetFlags()");
            try
            {
                switch (strFirstToken)
                {
                    // "[Sample Table]" and "[Batch Start]" are the markers written to prevLine. This lets the
                    // caller's blank-or-marker check pass for the line that follows it.
                    case @"[Sample Table]":
                        bConfigurationMapEnded = true;
                        prevLine = strFirstToken;
                        continueWhile = true;
                        break;

                    // This is the only marker that clears ended, so headers are refused after it
                    // until a later "[Sample Table]" or "[Batch Start]" sets ended again.
                    case @"[Batch Parameters]":
                        bConfigurationMapEnded = false;
                        bConfigurationMapStarted = true;
                        continueWhile = true;
                        break;

                    case @"[Batch Start]":
                        bConfigurationMapEnded = true;
                        prevLine = strFirstToken;
                        continueWhile = true;
                        break;

                    // Only skips its own line; no flag or prevLine changes.
                    case @"[Batch End]":
                        continueWhile = true;
                        break;

                    case @"File End":
                        // Written without brackets; setting ended has no effect on the result,
                        // since the caller breaks at once and returns null.
                        bConfigurationMapEnded = true;
                        breakWhile = true;
                        break;

                    // The mapping and comment markers set started but leave ended as it is, so
                    // after a "[Sample Table]" or "[Batch Start]" headers are still accepted.
                    case "[Static Mapping]":
                        bConfigurationMapStarted = true;
                        continueWhile = true;
                        break;

                    case "[Dynamic Mapping]":
                        bConfigurationMapStarted = true;
                        continueWhile = true;
                        break;

                    case "[DataValue Mapping]":
                        bConfigurationMapStarted = true;
                        continueWhile = true;
                        break;

                    case "[Comment]":
                        bConfigurationMapStarted = true;
                        continueWhile = true;
                        break;

                    default:
                        // Clearing both signals stops a marker on the previous line from skipping
                        // or ending the scan at this one; the section flags and prevLine keep
                        // their values.
                        breakWhile = false;
                        continueWhile = false;
                        break;
                }
            }
            catch (Exception e)
            {
                // Errors are traced and not rethrown, so the caller goes on with whatever flags
                // were set before the failure.
                TraceMe.TracePrint(5, "SetFlags", e.Message);
            }
            finally
            {
                TraceMe.Exit(5, "TallalorImportFileReader::SetFlags()");
            }
        }

        /// <summary>
        /// Comment character
        /// </summary>
        private string m_CommentChar;
        /// <summary>
        /// Skip N number of lines
        /// </summary>
        private int m_SkipNLines;
        /// <summary>
        /// File Format
        /// </summary>
        private FileFormat m_FileFormat;
        /// <summary>
        /// Separator
        /// </summary>
        private Char m_Separator;
    }
}

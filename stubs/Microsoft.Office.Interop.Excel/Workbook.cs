// Stand-in for a workbook of the spreadsheet program: reads the worksheets of an Open XML workbook (.xlsx/.xlsm; shared
// strings, inline strings and numbers) or a comma-separated text file (one sheet), and saves the first as comma-separated text.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbook
    {
        static readonly XNamespace Main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
        static readonly XNamespace Rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        static readonly XNamespace PackageRel = "http://schemas.openxmlformats.org/package/2006/relationships";
        readonly Workbooks owner;
        readonly List<List<string>> rows = new List<List<string>>();

        internal Workbook(Workbooks owner, string fileName)
        {
            this.owner = owner;
            FullName = fileName;
            if (!File.Exists(fileName))
            {
                // A missing file throws FileNotFoundException in this stub, unlike Excel, which
                // reports a COMException when it cannot open a workbook.
                throw new FileNotFoundException("The workbook is not found.", fileName);
            }
            using (FileStream stream = File.OpenRead(fileName))
            {
                bool zip = stream.ReadByte() == 'P' && stream.ReadByte() == 'K';
                stream.Position = 0;
                if (zip)
                {
                    using (ZipArchive archive = new ZipArchive(stream, ZipArchiveMode.Read))
                    {
                        ReadSheets(archive);
                    }
                }
                else
                {
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            // Each line is split at every comma, so a quoted field that holds a
                            // comma becomes several cells and keeps its quotes in this stub,
                            // unlike Excel, which reads a quoted field as one cell without the
                            // quotes.
                            rows.Add(line.Split(',').ToList());
                        }
                    }
                }
            }
        }

        public string FullName { get; private set; }

        public Sheets Worksheets { get; } = new Sheets();

        static XDocument Load(ZipArchive archive, string path)
        {
            ZipArchiveEntry entry = archive.GetEntry(path);
            if (entry == null)
            {
                return null;
            }
            using (Stream s = entry.Open())
            {
                return XDocument.Load(s);
            }
        }

        void ReadSheets(ZipArchive archive)
        {
            XDocument book = Load(archive, "xl/workbook.xml");
            XDocument bookRels = Load(archive, "xl/_rels/workbook.xml.rels");
            if (book == null || bookRels == null)
            {
                throw new InvalidDataException("The file is not a workbook.");
            }
            XDocument shared = Load(archive, "xl/sharedStrings.xml");
            List<string> strings = shared == null ? new List<string>()
                : shared.Root.Elements(Main + "si").Select(si => string.Concat(si.Descendants(Main + "t").Select(t => t.Value))).ToList();
            foreach (XElement sheet in book.Descendants(Main + "sheet"))
            {
                string relId = (string)sheet.Attribute(Rel + "id");
                string target = (string)bookRels.Descendants(PackageRel + "Relationship").First(r => (string)r.Attribute("Id") == relId).Attribute("Target");
                string sheetPath = target.StartsWith("/") ? target.TrimStart('/') : "xl/" + target;
                List<List<string>> sheetRows = Worksheets.Count == 0 ? rows : new List<List<string>>();
                foreach (XElement row in Load(archive, sheetPath).Descendants(Main + "row"))
                {
                    List<string> cells = new List<string>();
                    foreach (XElement c in row.Elements(Main + "c"))
                    {
                        int column = ColumnIndex((string)c.Attribute("r"), cells.Count);
                        while (cells.Count < column)
                        {
                            cells.Add(string.Empty);
                        }
                        string type = (string)c.Attribute("t");
                        string value = (string)c.Element(Main + "v") ?? string.Empty;
                        if (type == "s")
                        {
                            value = strings[int.Parse(value)];
                        }
                        else if (type == "inlineStr")
                        {
                            value = string.Concat(c.Descendants(Main + "t").Select(t => t.Value));
                        }
                        cells.Add(value);
                    }
                    sheetRows.Add(cells);
                }
                Worksheets.Add(new Worksheet((string)sheet.Attribute("name"), sheetRows));
            }
        }

        /// <summary>The zero-based column of a cell reference such as "C7" (the next column when there is none).</summary>
        static int ColumnIndex(string reference, int next)
        {
            if (string.IsNullOrEmpty(reference))
            {
                return next;
            }
            int index = 0;
            foreach (char ch in reference.TakeWhile(char.IsLetter))
            {
                index = index * 26 + (char.ToUpperInvariant(ch) - 'A' + 1);
            }
            return index - 1;
        }

        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution,
            object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            // Only the two comma-separated formats are accepted and any other format throws
            // NotSupportedException in this stub, unlike Excel, which saves in any XlFileFormat.
            if (!(FileFormat is XlFileFormat) || ((XlFileFormat)FileFormat != XlFileFormat.xlCSV && (XlFileFormat)FileFormat != XlFileFormat.xlCSVWindows))
            {
                throw new NotSupportedException("Only comma-separated text is written.");
            }
            int width = rows.Count == 0 ? 0 : rows.Max(r => r.Count);
            StringBuilder text = new StringBuilder();
            // The rows written are always those of the first worksheet read, while Excel writes
            // the active sheet when it saves as comma-separated text.
            foreach (List<string> row in rows)
            {
                text.Append(string.Join(",", row.Concat(Enumerable.Repeat(string.Empty, width - row.Count)).Select(Quote))).Append("\r\n");
            }
            File.WriteAllText((string)Filename, text.ToString(), Encoding.Default);
            FullName = (string)Filename;
        }

        static string Quote(string value)
        {
            return value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? value : "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            // SaveChanges and Filename are ignored and nothing is saved in this stub, unlike
            // Excel, which saves the workbook on close when SaveChanges is true.
            owner.Remove(this);
        }
    }
}

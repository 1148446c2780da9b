// Stand-in for the report viewer's local report processor: takes the report definition (RDL/RDLC), its parameters,
// data sources and subreports, and writes them out as text lines: on screen, as a PDF, an Excel (SpreadsheetML) sheet or EMF pages.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    public class LocalReport
    {
        private const int LinesPerPage = 60;
        private readonly Dictionary<string, string> _subreports = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, string[]> _parameters = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
        private string _definition;
        private string _embedded;
        private Assembly _embeddedAssembly;

        public LocalReport()
        {
            DataSources = new Collection<ReportDataSource>();
        }

        public event EventHandler<SubreportProcessingEventArgs> SubreportProcessing;

        /// <summary>
        /// This and EnableHyperlinks are stored but never read here, so no image or hyperlink ever
        /// reaches the output, unlike the real LocalReport, which uses both settings while
        /// rendering.
        /// </summary>
        public bool EnableExternalImages { get; set; }

        public bool EnableHyperlinks { get; set; }

        public Collection<ReportDataSource> DataSources { get; private set; }

        /// <summary>Name of a definition embedded in the assembly that sets it.</summary>
        public string ReportEmbeddedResource
        {
            get { return _embedded; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _embedded = value;
                _embeddedAssembly = Assembly.GetCallingAssembly();
                _definition = null;
            }
        }

        public void LoadReportDefinition(Stream definition)
        {
            _definition = Read(definition);
            _embedded = null;
        }

        public void LoadSubreportDefinition(string reportName, Stream definition)
        {
            _subreports[reportName] = Read(definition);
        }

        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            // Any name is stored here, whether or not the definition declares it; the real
            // LocalReport throws for a parameter that the report does not define.
            foreach (ReportParameter parameter in parameters)
            {
                _parameters[parameter.Name] = parameter.Values;
            }
        }

        /// <summary>
        /// This overload renders only PDF and Excel and ignores deviceInfo, so page size, margins
        /// and StartPage have no effect; the real LocalReport also renders Word, Image and the Open
        /// XML formats, and it lays the report out rather than writing text lines.
        /// </summary>
        public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding, out string fileNameExtension, out string[] streams, out Warning[] warnings)
        {
            List<string> lines = Process();
            encoding = null;
            streams = new string[0];
            warnings = new Warning[0];
            switch (format.ToUpperInvariant())
            {
                case "PDF":
                    mimeType = "application/pdf";
                    fileNameExtension = "pdf";
                    return Pdf(lines);
                // Excel output here is a SpreadsheetML XML file with one string cell for each
                // tab-separated field, whereas the real Excel extension writes a binary .xls
                // workbook under the same MIME type and extension.
                case "EXCEL":
                    mimeType = "application/vnd.ms-excel";
                    fileNameExtension = "xls";
                    return Excel(lines);
                default:
                    throw new ArgumentOutOfRangeException("format", format, "Rendering extension not supported.");
            }
        }

        /// <summary>Renders "Image" output: one EMF page a stream, asked for through the callback.</summary>
        public void Render(string format, string deviceInfo, CreateStreamCallback createStream, out Warning[] warnings)
        {
            // This stub always writes EMF pages of 60 lines and ignores deviceInfo; the real Image
            // extension takes OutputFormat from deviceInfo and gives TIFF by default.
            if (!string.Equals(format, "Image", StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentOutOfRangeException("format", format, "Rendering extension not supported.");
            }

            List<string> lines = Process();
            warnings = new Warning[0];
            for (int page = 0; page == 0 || page * LinesPerPage < lines.Count; page++)
            {
                byte[] emf = Emf(lines.Skip(page * LinesPerPage).Take(LinesPerPage).ToList());
                createStream("Page" + (page + 1), "emf", null, "image/x-emf", true).Write(emf, 0, emf.Length);
            }
        }

        /// <summary>The report as text lines: text boxes (literals and parameter values), each data set's rows, then subreports.</summary>
        internal List<string> Process()
        {
            string definition = _definition;
            if (definition == null && _embedded != null)
            {
                using (Stream stream = _embeddedAssembly.GetManifestResourceStream(_embedded))
                {
                    definition = stream == null ? null : Read(stream);
                }
            }

            if (definition == null)
            {
                throw new InvalidOperationException("The report definition for report 'Main Report' has not been specified.");
            }

            var lines = new List<string>();
            Write(XDocument.Parse(definition), DataSources, string.Empty, lines);
            return lines;
        }

        private void Write(XDocument report, IList<ReportDataSource> sources, string indent, List<string> lines)
        {
            foreach (XElement box in Named(report.Root, "Textbox").Where(b => !b.Ancestors().Any(a => a.Name.LocalName == "Tablix" || a.Name.LocalName == "Table")))
            {
                string text = string.Concat(Named(box, "Value").Select(v => Expand(v.Value)));
                if (text.Length > 0)
                {
                    lines.Add(indent + text);
                }
            }

            foreach (XElement set in Named(report.Root, "DataSet"))
            {
                string name = (string)set.Attribute("Name");
                ReportDataSource source = sources.FirstOrDefault(s => s.Name == name);
                if (source == null)
                {
                    throw new InvalidOperationException("A data source instance has not been supplied for the data source '" + name + "'.");
                }

                // Only a DataTable works as a data source value here, and anything else throws an
                // InvalidCastException; the real LocalReport also takes any IEnumerable of
                // objects.
                var table = (DataTable)source.Value;
                string[] fields = Named(set, "DataField").Select(f => f.Value).ToArray();
                if (fields.Length == 0)
                {
                    fields = table.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray();
                }

                lines.Add(indent + name);
                lines.Add(indent + string.Join("\t", fields));
                foreach (DataRow row in table.Rows)
                {
                    lines.Add(indent + string.Join("\t", fields.Select(f => table.Columns.Contains(f) ? Convert.ToString(row[f]) : string.Empty)));
                }
            }

            foreach (XElement subreport in Named(report.Root, "Subreport"))
            {
                string name = Named(subreport, "ReportName").Select(n => n.Value).FirstOrDefault();
                string definition;
                if (name == null || !_subreports.TryGetValue(name, out definition))
                {
                    lines.Add(indent + "Error: Subreport could not be shown.");
                    continue;
                }

                XDocument sub = XDocument.Parse(definition);
                var args = new SubreportProcessingEventArgs(Named(sub.Root, "DataSet").Select(d => (string)d.Attribute("Name")).ToList());
                SubreportProcessing?.Invoke(this, args);
                Write(sub, args.DataSources, indent + "  ", lines);
            }
        }

        /// <summary>
        /// Only an expression of the form =Parameters!Name.Value gives text here, and every other
        /// expression gives an empty string; the real LocalReport evaluates full Visual Basic
        /// expressions, including fields and functions.
        /// </summary>
        private string Expand(string value)
        {
            if (!value.StartsWith("="))
            {
                return value;
            }

            Match parameter = Regex.Match(value, @"^=Parameters!(\w+)\.Value$");
            string[] values;
            return parameter.Success && _parameters.TryGetValue(parameter.Groups[1].Value, out values) ? string.Join(", ", values) : string.Empty;
        }

        private static IEnumerable<XElement> Named(XElement element, string localName)
        {
            return element.Descendants().Where(d => d.Name.LocalName == localName);
        }

        private static string Read(Stream stream)
        {
            return new StreamReader(stream, Encoding.UTF8, true, 4096, true).ReadToEnd();
        }

        private static byte[] Pdf(List<string> lines)
        {
            var objects = new List<string> { "<</Type/Catalog/Pages 2 0 R>>", null, "<</Type/Font/Subtype/Type1/BaseFont/Courier>>" };
            var kids = new List<string>();
            for (int page = 0; page == 0 || page * LinesPerPage < lines.Count; page++)
            {
                var text = new StringBuilder("BT /F1 9 Tf 11 TL 36 806 Td");
                foreach (string line in lines.Skip(page * LinesPerPage).Take(LinesPerPage))
                {
                    string ascii = new string(line.Replace("\t", "  ").Select(c => c < 32 || c > 126 ? '?' : c).ToArray());
                    text.Append(" (").Append(ascii.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj T*");
                }

                text.Append(" ET");
                objects.Add("<</Length " + text.Length + ">>stream\n" + text + "\nendstream");
                objects.Add("<</Type/Page/Parent 2 0 R/MediaBox[0 0 595 842]/Resources<</Font<</F1 3 0 R>>>>/Contents " + objects.Count + " 0 R>>");
                kids.Add(objects.Count + " 0 R");
            }

            objects[1] = "<</Type/Pages/Kids[" + string.Join(" ", kids) + "]/Count " + kids.Count + ">>";
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }

            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets)
            {
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            }

            pdf.Append("trailer\n<</Size ").Append(objects.Count + 1).Append("/Root 1 0 R>>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }

        private static byte[] Excel(List<string> lines)
        {
            XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
            var workbook = new XElement(ss + "Workbook", new XAttribute(XNamespace.Xmlns + "ss", ss),
                new XElement(ss + "Worksheet", new XAttribute(ss + "Name", "Report"),
                    new XElement(ss + "Table", lines.Select(line => new XElement(ss + "Row",
                        line.Split('\t').Select(cell => new XElement(ss + "Cell",
                            new XElement(ss + "Data", new XAttribute(ss + "Type", "String"), cell))))))));
            var document = new XDocument(new XDeclaration("1.0", "utf-8", null), new XProcessingInstruction("mso-application", "progid=\"Excel.Sheet\""), workbook);
            using (var stream = new MemoryStream())
            {
                document.Save(stream);
                return stream.ToArray();
            }
        }

        /// <summary>One A4 page as an enhanced metafile: a header, one text record a line, the end record.</summary>
        private static byte[] Emf(List<string> lines)
        {
            const int Width = 2480, Height = 3508;
            var records = new BinaryWriter(new MemoryStream());
            for (int i = 0; i < lines.Count; i++)
            {
                string text = lines[i].Replace('\t', ' ');
                int textBytes = (text.Length * 2 + 3) & ~3;
                Ints(records, 84, 76 + textBytes + text.Length * 4, 0, 0, -1, -1, 1); // EMR_EXTTEXTOUTW, bounds, graphics mode
                records.Write(1f);
                records.Write(1f);
                Ints(records, 100, 100 + i * 48, text.Length, 76, 0, 0, 0, -1, -1, 76 + textBytes); // origin, string, clip, widths
                records.Write(Encoding.Unicode.GetBytes(text.PadRight(textBytes / 2, '\0')));
                Ints(records, Enumerable.Repeat(24, text.Length).ToArray());
            }

            Ints(records, 14, 20, 0, 16, 20); // EMR_EOF
            byte[] body = ((MemoryStream)records.BaseStream).ToArray();
            var page = new BinaryWriter(new MemoryStream());
            Ints(page, 1, 88, 0, 0, Width - 1, Height - 1, 0, 0, 21000, 29700, 0x464D4520, 0x10000, 88 + body.Length, lines.Count + 2);
            page.Write((short)1);
            page.Write((short)0);
            Ints(page, 0, 0, 0, Width, Height, 210, 297);
            page.Write(body);
            return ((MemoryStream)page.BaseStream).ToArray();
        }

        private static void Ints(BinaryWriter writer, params int[] values)
        {
            foreach (int value in values)
            {
                writer.Write(value);
            }
        }
    }
}

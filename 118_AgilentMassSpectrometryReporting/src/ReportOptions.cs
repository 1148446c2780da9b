using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Agilent.MassSpectrometry.Reporting
{
	/// <summary>
	/// Report options.
	/// </summary>
	internal class ReportOptions : IMuiltiSourceXmlReportOptions, IReportOptions
	{
		/// <summary>
		/// The keys are compared by path and the values are always null, so the dictionary works as
		/// a path-keyed set.
		/// </summary>
		private Dictionary<ISourceXmlInfo, object> _souceXmlInfoMap;
		private ISourceXmlInfo _defaultSourceXml;
		private IRdlReport _report;

		/// <summary>
		/// Initializes a new instance of the <see cref="ReportOptions"/> class.
		/// </summary>
		/// <param name="report">The report.</param>
		public ReportOptions(IRdlReport report)
		{
			Utility.ValidateReportObject(report);
			_report = report;
			_souceXmlInfoMap = new Dictionary<ISourceXmlInfo, object>(new SourceXmlInfoComparer());
		}

		/// <summary>
		/// Gets o sets the output option.
		/// </summary>
		/// <value>
		/// The report output option.
		/// </value>
		public ReportOutput ReportOutputOption { get; set; }

		/// <summary>
		/// Gets or sets the destination file path.
		/// </summary>
		/// <value>
		/// The destination file path.
		/// </value>
		public string DestinationFilePath { get; set; }

		/// <summary>
		/// Gets or sets the selected report template.
		/// </summary>
		/// <value>
		/// The selected report template.
		/// </value>
		public IRdlReportTemplate SelectedReportTemplate { get; set; }

		/// <summary>
		/// Gets or sets the default source XML file path.
		/// </summary>
		/// <value>
		/// The associated xml source.
		/// </value>
		public string XmlSourceFilePath
		{
			get
			{
				if (_defaultSourceXml != null)
					return _defaultSourceXml.XmlSourceFilePath;

				return null;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					if (_defaultSourceXml == null)
						return;

					// Clearing the default removes only that entry; any other sources stay in the
					// map.
					if (_souceXmlInfoMap.ContainsKey(_defaultSourceXml))
						_souceXmlInfoMap.Remove(_defaultSourceXml);

					_defaultSourceXml = null;
				}
				else
				{
					// The default source takes its XSD from the selected template, so the template
					// has to be set first.
					if (SelectedReportTemplate == null)
						throw new InvalidOperationException(
							"Default source XML file path cannot be set until SelectedReportTemplate is set.");

					var sourceXmlInfo = new SourceXmlInfo()
					{
						XmlSourceFilePath = value,
						XsdFilePath = SelectedReportTemplate.RdlXsdPath
					};

					// If the path pair is already present, the call returns before the map is
					// cleared and before _defaultSourceXml is reassigned.
					if (_souceXmlInfoMap.ContainsKey(sourceXmlInfo))
						return;

					// Setting a new default replaces every source, so afterwards the map holds
					// exactly one entry.
					_souceXmlInfoMap.Clear();
					_defaultSourceXml = sourceXmlInfo;
					_souceXmlInfoMap.Add(sourceXmlInfo, null);
				}
			}
		}

		/// <summary>
		/// Gets or sets the associated report.
		/// </summary>
		/// <value>
		/// The associated report.
		/// </value>
		public IRdlReport AssociatedReport
		{
			get
			{
				return _report;
			}
			set
			{
				_report = value;
			}
		}

		/// <summary>
		/// Creates the print options.
		/// </summary>
		/// <param name="options">The options.</param>
		/// <param name="printDoc">The print document.</param>
		/// <returns></returns>
		public static ReportPrintOptions CreatePrintOptions(IReportOptions options, System.Drawing.Printing.PrintDocument printDoc)
		{
			// XmlSourceFilePath is copied after SelectedReportTemplate in the initializer because
			// its setter throws when no template is set.
			return new ReportPrintOptions(options.AssociatedReport)
			{
				DestinationFilePath = options.DestinationFilePath,
				ReportOutputOption = ReportOutput.Printer,
				SelectedReportTemplate = options.SelectedReportTemplate,
				XmlSourceFilePath = options.XmlSourceFilePath,
				PrintDocument = printDoc
			};
		}

		/// <summary>
		/// Gets or sets the associated source XML.
		/// </summary>
		/// <value>
		/// The associated one or more source XMLs.
		/// </value>
		public ISourceXmlInfo[] SourceXmlInfo
		{
			get
			{
				if (_souceXmlInfoMap.Count > 0)
				{
					// The order of the returned keys is the dictionary's enumeration order, which
					// is not guaranteed to match the order they were set in.
					return _souceXmlInfoMap.Keys.ToArray();
				}

				return new ISourceXmlInfo[] { };
			}
			set
			{
				if (value == null)
				{
					_souceXmlInfoMap.Clear();
				}
				else
				{
					// Every item is checked in a scratch dictionary first, so a bad item throws
					// before the current map is touched.
					var dic = new Dictionary<ISourceXmlInfo, object>(new SourceXmlInfoComparer());

					foreach (var item in value)
					{
						if (item == null)
							throw new ArgumentException("Null ISourceXmlInfo instance passed inside ISourceXmlInfo array.", "value");

						if (string.IsNullOrEmpty(item.XmlSourceFilePath))
							throw new ArgumentException("ISourceXmlInfo instance passed inside ISourceXmlInfo array has null or empty XmlSourceFilePath.", "value");

						if (string.IsNullOrEmpty(item.XsdFilePath))
							throw new ArgumentException("ISourceXmlInfo instance passed inside ISourceXmlInfo array has null or empty XsdFileName.", "value");

						if (dic.ContainsKey(item))
							throw new ArgumentException("Duplicate entry found for source XML {" + item.XmlSourceFilePath + "} inside ISourceXmlInfo array.", "value");

						dic.Add(item, null);
					}

					// The map object itself is reused because it is created with the path
					// comparer.
					_souceXmlInfoMap.Clear();
					foreach (var kv in dic)
						_souceXmlInfoMap.Add(kv.Key, null);

					if (SelectedReportTemplate == null)
					{
						_defaultSourceXml = null;
					}
					else
					{
						var xsdPath = SelectedReportTemplate.RdlXsdPath;
						var xsdFileName = Path.GetFileName(xsdPath);
						// The default is the first entry whose XSD matches either the template's
						// bare file name or its full path; if none matches, Key is null and there
						// is no default.
						var defaultEntry = _souceXmlInfoMap.FirstOrDefault(kv =>
							kv.Key != null &&
							(string.Equals(kv.Key.XsdFilePath, xsdFileName, StringComparison.OrdinalIgnoreCase) ||
							string.Equals(kv.Key.XsdFilePath, xsdPath, StringComparison.OrdinalIgnoreCase)
							));

						_defaultSourceXml = defaultEntry.Key;
					}
				}
			}
		}
	}
}

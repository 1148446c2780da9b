/*
 * Builds an XML optimization report for a run and turns it into an Excel report. A caller sets
 * ReportsParentDirectory and RunData, then calls Init once. Init creates the Reports folder, loads
 * the XML template and cuts its sample Compound out as a prototype. Each AddCompoundResults call
 * clones template nodes, fills them from that compound's XML results and ramp arrays, appends them
 * to the report document and saves it to disk. GenerateReport then registers two Excel add-ins in
 * the registry, writes an options file pointing at the saved XML, and runs Excel on a template to
 * produce the workbook.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Xml;

using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;

using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

namespace Agilent.MassSpectrometry.Optimator.Optimizer
{
    class OptimizerReports
    {
        /// <summary>
        /// Set through ReportsParentDirectory and must be set before Init, because
        /// CreateReportsDirectory combines it with "Reports" and Path.Combine throws on null.
        /// </summary>
        private string parentDir;

        // Constants
        private const string REPORT_FILE        = "MHOptimizer_Report.xml";
        /// <summary>
        /// Workbook file name written into both destination entries of the options file.
        /// </summary>
        private const string REPORT_OUTOUT_FILE = "MHOptimizer_Report.xls";

        // Template
        private string           templateName;
        private XmlDocument      templateDoc;
        /// <summary>
        /// Prototype Compound element cut out of the report document by CreateReportDocument;
        /// AddCompoundResults only clones it and its parts, so every compound starts from the same
        /// template content.
        /// </summary>
        private XmlNode          pCompoundNode;   //XML formatted report for a compound

        // Final Report
        private XmlDocument      pReportsDoc;
        /// <summary>
        /// Optimator_Report root of pReportsDoc; each compound's filled node is appended here.
        /// </summary>
        private XmlNode          pReportParentNode;  // top node of report hierarchy
        private string           reportsDir;
        private string           reportFile;

        /// <summary>
        /// Chooses between the detailed and the plain Excel template in GenerateReport.
        /// </summary>
        private bool             bDetailedReport;


        /// <summary>
        /// Must be set before AddCompoundResults or GenerateReport, since both read method, project
        /// and preview settings from it.
        /// </summary>
        private OptimatorRunData pRunData;

        public string ReportsParentDirectory
        {
            set
            {
                this.parentDir = value;
            }
        }

        public bool PrintDetailedReport
        {
            get { return bDetailedReport; }
            set { bDetailedReport = value; }
        }

        public OptimatorRunData RunData
        {
            set { pRunData = value; }
        }

        /// <summary>
        /// Order matters: the directory must exist before reportFile is formed, and the template
        /// must be loaded before CreateReportDocument copies it. Calling Init again starts a fresh,
        /// empty report document.
        /// </summary>
        internal void Init()
        {
            reportsDir = CreateReportsDirectory();
            reportFile = Path.Combine(reportsDir, REPORT_FILE);
            LoadReportTemplate();
            CreateReportDocument();
        }

        /// <summary>
        /// fragRamp holds precursor m/z down column 0 and fragmentor values across row 0, with
        /// abundances in the other cells; ceRamp holds collision energies across row 0 and one
        /// abundance row per product ion from row 1 on. Any failure propagates to the caller.
        /// </summary>
        internal void AddCompoundResults(CompoundInfo pActiveCmpdInfo, string cmpdResults, float[,] fragRamp, float[,] ceRamp)
        {
            try
            {
                ExtractInfoIntoCompoundNode(pActiveCmpdInfo, cmpdResults, fragRamp, ceRamp);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Releases the reference to COM object.
        /// </summary>
        private static void ReleaseComObject(object obj)
        {
            // Skips null and non-COM objects, so callers can pass whatever they hold, including a
            // null Application when Excel could not be created.
            if (obj != null && Marshal.IsComObject(obj))
            {
                Marshal.ReleaseComObject(obj);
            }
        }

        /// <summary>
        /// Enables the excel add-in to create optimator report.
        /// </summary>
        /// <param name="addIn">Excel AddIn.</param>
        private static void EnableExcelAddIn(AddIn addIn)
        {
            const string MethodName = "OptimizerReports.EnableExcelAddIn";

            TraceMe.Entry(TraceLevel.Error, MethodName);
            try
            {
                try
                {
                    // Excel loads the add-ins listed in string values named OPEN, OPEN1, OPEN2 and
                    // so on under this key, and the key is opened writable so a new entry can be
                    // added. Only the Excel 14.0 key is used, and if it is absent, report
                    // generation ends with an OptimizerException.
                    using (RegistryKey officeKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\14.0\Excel\Options", /*writable*/ true))
                    {
                        if (officeKey == null)
                        {
                            throw new OptimizerException("Unable to generate report for Optimizer as Office 2010 supoort is not available.");
                        }

                        string optionStrFormat = "OPEN";
                        Dictionary<string, string> optionKeyValues = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        string[] valueNames = officeKey.GetValueNames();
                        // Counts usable OPEN entries minus one: -1 means none were found and 0
                        // means one, so numberString + 1 is the next suffix.
                        int numberString = -1;
                        // Excel stores add-in paths in quotes, so the comparison value is quoted
                        // the same way.
                        string addinQuotedFullName = "\"" + addIn.FullName + "\"";

                        if (valueNames != null && valueNames.Length > 0)
                        {
                            foreach (string valueName in valueNames)
                            {
                                // Only names beginning with OPEN (compared case-sensitively here)
                                // are considered; all other option values are skipped.
                                if (string.IsNullOrEmpty(valueName) || !valueName.StartsWith(optionStrFormat))
                                {
                                    continue;
                                }

                                string valueData = officeKey.GetValue(valueName) as string;
                                if (string.Equals(valueName, optionStrFormat, StringComparison.OrdinalIgnoreCase))
                                {
                                    ++numberString;
                                }
                                else
                                {
                                    // For names like OPEN2 the suffix must parse as a number; a
                                    // name such as OPENX is logged, and is neither counted nor
                                    // compared.
                                    string last = valueName.Remove(0, optionStrFormat.Length);
                                    if (int.TryParse(last, NumberStyles.Any, CultureInfo.InvariantCulture, out int num))
                                    {
                                        ++numberString;
                                    }
                                    else
                                    {
                                        TraceMe.TraceInfo(TraceLevel.Warning, MethodName, "Ignoring option key '{0}' because last number portion is missing.", valueName);
                                        continue;
                                    }
                                }

                                // Registry value names are already unique, but the dictionary
                                // ignores case, so for names differing only in case the first one
                                // seen is kept.
                                if (!optionKeyValues.ContainsKey(valueName))
                                {
                                    optionKeyValues[valueName] = valueData;
                                }
                                else
                                {
                                    TraceMe.TraceError(TraceLevel.Warning, MethodName, "Duplicate option key {0}. Ignoring this sub key.", valueName);
                                }
                            }

                            foreach (KeyValuePair<string, string> optionKeyValue in optionKeyValues)
                            {
                                // If any counted entry already points at this add-in, nothing is
                                // written, so repeated runs add no duplicate entries.
                                if (string.Equals(optionKeyValue.Value, addinQuotedFullName, StringComparison.OrdinalIgnoreCase))
                                {
                                    return;
                                }
                            }

                        // Worked example: existing OPEN and OPEN1 give numberString 1, so the new
                        // value is OPEN2, while with no OPEN entries the name stays OPEN. The
                        // suffix comes from the count, not the highest number, so OPEN plus OPEN3
                        // would also yield OPEN2.
                        if (numberString >= 0)
                        {
                                optionStrFormat = optionStrFormat + (numberString + 1).ToString(CultureInfo.InvariantCulture);
                            }

                            TraceMe.TraceInfo(TraceLevel.Warning, MethodName, "Adding option '{0}' in registry key '{1}'.", optionStrFormat, @"HKEY_CURRENT_USER\Software\Microsoft\Office\14.0\Excel\Options");
                            officeKey.SetValue(optionStrFormat, addinQuotedFullName, RegistryValueKind.String);
                        }
                        else
                        {
                            // A key with no values at all has no OPEN entry yet, so the add-in is
                            // written as plain OPEN.
                            officeKey.SetValue(optionStrFormat, addinQuotedFullName, RegistryValueKind.String);
                        }
                    }
                }
                catch (Exception error)
                {
                    // Registry and missing-key failures are traced and rethrown unchanged, so
                    // GenerateReport's own handler sees them.
                    TraceMe.TraceException(TraceLevel.Error, MethodName, error);
                    throw;
                }
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Error, MethodName);
            }
        }

        internal string GenerateReport()
        {
            const string MethodName = "OptimizerReports.GenerateReport";

            TraceMe.Entry(TraceLevel.Error, MethodName);
            try
            {
                string templateFile;
                // The template path is built by plain concatenation, so GetMHInstallHome must
                // return a path ending in a separator.
                if( bDetailedReport)
                {
                    templateFile = Optimizer.pAdapter.GetMHInstallHome() + @"ReportTemplates\QQQ\Optimizer\OptimizerReport_Detailed.xlt";
                }
                else
                {
                    templateFile = Optimizer.pAdapter.GetMHInstallHome() + @"ReportTemplates\QQQ\Optimizer\OptimizerReport.xlt";
                }

                Application pApp = null;
                try
                {
                    // This Excel COM instance is used only to look up the two add-ins by name and
                    // get their full paths; the report itself is produced by a separate Excel
                    // process further down.
                    pApp = new ApplicationClass();
                    AddIns addIns = pApp.AddIns;


                    // First Enable MassHunter Reporting Add-in
                    AddIn addInReports = addIns["MassHunter Reporting Acq"];
                    // The reporting add-in is registered before the loader, and each AddIn
                    // reference is released as soon as its path has been written.
                    EnableExcelAddIn(addInReports);
                    ReleaseComObject(addInReports);

                    // Then Enable MassHunter Add-in Loader
                    AddIn addInLoader = addIns["MassHunter Addin Loader"];
                    // addIns is released once both AddIn references have been taken; addInLoader
                    // stays usable as a separate COM reference.
                    ReleaseComObject(addIns);
                    EnableExcelAddIn(addInLoader);
                    ReleaseComObject(addInLoader);

                    // Now Generate optionally set default doc and disply in Preview
                    bool bPreview = this.pRunData.PrintPreviewReport;
                    this.pRunData.PrintPreviewReport = false;
                    CopyOptionsFile();
                    this.pRunData.PrintPreviewReport = bPreview;

                        Process myProc = new Process();
                        myProc.StartInfo.FileName = "Excel.exe";

                        // Use for report printing (else use th e options file to set default print parameters)
                        myProc.StartInfo.Arguments = "/p \"" + reportsDir + "\" \"" + templateFile + "\"";
                        myProc.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
                        myProc.Start();
                        myProc.WaitForExit();

                    // Restore options file for the next Optimizer run.
                    CopyOptionsFile();

                    // The second CopyOptionsFile call rewrites options.xml with the caller's
                    // preview setting. The returned path is the Reports folder holding the XML
                    // report and the options file.
                    return reportsDir;
                }
                catch (Exception error)
                {
                    TraceMe.TraceException(TraceLevel.Error, MethodName, error);
                    throw;
                }
                finally
                {
                    // Free excel COM object
                    if (pApp != null)
                    {
                        // Quit closes the Excel instance before its reference is released, on
                        // success and on failure alike.
                        pApp.Quit();
                    }
                    ReleaseComObject(pApp);
                }
            }
            catch (Exception error)
            {
                TraceMe.TraceException(TraceLevel.Error, MethodName, error);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Error, MethodName);
            }
        }

        private void ExtractInfoIntoCompoundNode(CompoundInfo pActiveCmpdInfo, string results, float[,] fragRamp, float[,] ceRamp)
        {
            XmlNode        pMethodNode, pPrecIonNode, pFragIonNode, pRunNode, pTempNode, pRunValueNode;
            float          fRunPrecursorIon, fRunFragmentor;

            // A multi-compound, multi-method run takes its method by the stored id; otherwise the
            // currently active method supplies polarity and ion source.
            MethodInfo pActiveMethod = null;
            if (pRunData.MultiCompoundMultiMethodRun)
                pActiveMethod = pRunData.Methods.GetMethodInfo(pRunData.MultiCompoundMethodId);
            else
                pActiveMethod = pRunData.Methods.GetActiveMethodInfo();

            try
            {
                XmlDocument pRunDoc = new XmlDocument();
                pRunDoc.LoadXml(results);

                // results is the XML for one compound's run. The first Compound element under its
                // root gives the chosen precursor m/z and fragmentor, which are used below to mark
                // the selected ramp row, and both are parsed with the current culture.
                XmlNode pNode_MethodOptimatorRun = pRunDoc.ChildNodes[0];
                pTempNode = pNode_MethodOptimatorRun.SelectSingleNode("Compound/PrecursorIon");
                fRunPrecursorIon = System.Convert.ToSingle(pTempNode.InnerText);
                pTempNode = pNode_MethodOptimatorRun.SelectSingleNode("Compound/Fragmentor");
                fRunFragmentor = System.Convert.ToSingle(pTempNode.InnerText);

                // Method, PrecursorIon and ProductIon are cloned from the template compound as
                // prototypes, then filled and re-cloned for each row, so pCompoundNode itself is
                // never changed.
                pMethodNode = pCompoundNode.SelectSingleNode("Method").Clone();
                pPrecIonNode = pCompoundNode.SelectSingleNode("Method/PrecursorIon").Clone();
                pFragIonNode = pCompoundNode.SelectSingleNode("Method/PrecursorIon/ProductIon").Clone();

                // Setup Barebones Compound node
                pRunNode = pCompoundNode.Clone();
                // The compound copy loses its template Method so the filled pMethodNode can be
                // appended in its place at the end.
                pTempNode = pRunNode.SelectSingleNode("Method");
                pRunNode.RemoveChild(pTempNode);

                // Populate data into Compound Node
                pRunValueNode = pNode_MethodOptimatorRun.SelectSingleNode("Compound/CompoundName");
                pTempNode = pRunNode.SelectSingleNode("CompoundName");
                pTempNode.InnerText = pRunValueNode.InnerText;

                pRunValueNode = pNode_MethodOptimatorRun.SelectSingleNode("Compound/Formula");
                pTempNode = pRunNode.SelectSingleNode("Formula");
                pTempNode.InnerText = pRunValueNode.InnerText;

                pRunValueNode = pNode_MethodOptimatorRun.SelectSingleNode("Compound/NominalMass");
                pTempNode = pRunNode.SelectSingleNode("NominalMass");
                pTempNode.InnerText = pRunValueNode.InnerText;

                pRunValueNode = pNode_MethodOptimatorRun.SelectSingleNode("Compound/VialNumber");
                pTempNode = pRunNode.SelectSingleNode("VialNumber");
                pTempNode.InnerText = pRunValueNode.InnerText;

                // Now do Method specific data
                pTempNode = pMethodNode.SelectSingleNode("MethodName");
                // The method name comes from the run data, not from the MethodInfo chosen above.
                pTempNode.InnerText = pRunData.OptimatorMethod;

                pTempNode = pMethodNode.SelectSingleNode("Polarity");
                pTempNode.InnerText = pActiveMethod.Method.polarity.ToString();

                pTempNode = pMethodNode.SelectSingleNode("IonSource");
                pTempNode.InnerText = pActiveMethod.Method.ionSource.ToString();

                pTempNode = pMethodNode.SelectSingleNode("RetentionTime");
                pTempNode.InnerText = pActiveCmpdInfo.CompInfo.rTime.ToString();

                pTempNode = pMethodNode.SelectSingleNode("RTWindow");
                pTempNode.InnerText = pActiveCmpdInfo.CompInfo.rtWindow.ToString();

                //If optimator ran successfully, then generate precusors & values
                if ( (pActiveCmpdInfo.CompInfo.bFlagged && pActiveCmpdInfo.CompInfo.flagID != OPT_ERROR_FLAG_ID.NO_PRECURSOR) || !pActiveCmpdInfo.CompInfo.bFlagged)
                {
                    //Identify each precursor ion value in the ramp
                    int internalPrecRampSteps = (fragRamp.GetLength(0) - 1);
                    // Row 0 and column 0 of fragRamp are headers, so both counts exclude them.
                    // Example: a 3 x 5 array gives 2 precursor rows and 4 fragmentor steps.
                    int internalFragRampSteps = (fragRamp.GetLength(1) - 1);

                    // Remove existing node
                    pTempNode = pMethodNode.SelectSingleNode("PrecursorIon");
                    // This branch runs whenever the compound is not flagged NO_PRECURSOR. The
                    // template PrecursorIon is dropped from the method, and one filled copy per
                    // ramp row is appended instead.
                    pMethodNode.RemoveChild(pTempNode);

                    for (int prec_loop = 1; prec_loop <= internalPrecRampSteps; prec_loop++)
                    {
                        //Set the precursor ion value into the XML node of type PrecursorIonType
                        pTempNode = pPrecIonNode.SelectSingleNode("mz");
                        pTempNode.InnerText = fragRamp[prec_loop, 0].ToString();

                        pTempNode = pPrecIonNode.SelectSingleNode("Selected");
                        bool bPrecSelected = false;
                        // A row is selected when its m/z lies within amuWindowPrecIon of the run's
                        // precursor, and several rows can match if the window is wide. Example:
                        // with run precursor 301.2 and window 0.5, a row at 300.9 (difference 0.3)
                        // is selected and a row at 302.0 (difference 0.8) is not.
                        if (Math.Abs(fragRamp[prec_loop, 0] - fRunPrecursorIon) <= Optimizer.pConfig.amuWindowPrecIon )
                        {
                            pTempNode.InnerText = "true";

                            pTempNode = pPrecIonNode.SelectSingleNode("Fragmentor");
                            pTempNode.InnerText = fRunFragmentor.ToString();
                            bPrecSelected = true;
                        }
                        else
                        {
                            pTempNode.InnerText = "false";

                            pTempNode = pPrecIonNode.SelectSingleNode("Fragmentor");
                            // Unselected rows carry -1 as their fragmentor value.
                            pTempNode.InnerText = "-1";
                            bPrecSelected = false;
                        }



                        pTempNode = pPrecIonNode.SelectSingleNode("RampGraphFile");
                        pTempNode.InnerText = "File1";

                        // Setup fragmentor ramp data
                        XmlNode pRampFragNode = pPrecIonNode.SelectSingleNode("Ramps/Fragmentor").Clone();
                        // The prototype ramp elements are cloned before the Ramps element is
                        // cleared, since clearing leaves nothing to copy from.
                        XmlNode pRampAbundNode = pPrecIonNode.SelectSingleNode("Ramps/Abundance").Clone();

                        // Remove existing Frag ramp and signal strength
                        pTempNode = pPrecIonNode.SelectSingleNode("Ramps/" + pRampFragNode.Name);
                        // RemoveAll clears the Ramps element's children and attributes, including
                        // the pairs added for the previous precursor row of this reused node.
                        pTempNode.ParentNode.RemoveAll();
                        pTempNode = pPrecIonNode.SelectSingleNode("Ramps");

                        // Each step appends a fragmentor/abundance pair: fragRamp[0, j] gives the
                        // fragmentor value and fragRamp[prec_loop, j] gives the abundance for this
                        // precursor.
                        for (int j = 1; j <= internalFragRampSteps; j++)
                        {
                            // Fragmentor Ramp
                            pRampFragNode.InnerText = fragRamp[0, j].ToString();
                            pRampAbundNode.InnerText = fragRamp[prec_loop, j].ToString();
                            pTempNode.AppendChild(pRampFragNode);
                            pTempNode.AppendChild(pRampAbundNode);

                            // AppendChild moves a node that is already in the tree, so a fresh
                            // clone is taken before the next step; the last pair is not cloned
                            // because nothing follows it.
                            if (j < internalFragRampSteps)
                            {
                                pRampFragNode = pRampFragNode.Clone();
                                pRampAbundNode = pRampAbundNode.Clone();
                            }
                        }

                        // Product ions are filled in unless the compound is flagged NO_PRODUCT.
                        if( (pActiveCmpdInfo.CompInfo.bFlagged && pActiveCmpdInfo.CompInfo.flagID != OPT_ERROR_FLAG_ID.NO_PRODUCT) || !pActiveCmpdInfo.CompInfo.bFlagged )
                        //Fragmentors with product ions / data CE
                        {
                            int internalDataSteps = ceRamp.GetLength(0);
                            // ceRamp row 0 holds collision energies and column 0 is a header, so
                            // only columns 1 onward are written.
                            int internalDataSlots = ceRamp.GetLength(1) - 1;

                            // Set each product ion value into the XML node of type ProductIonType
                            pTempNode = pPrecIonNode.SelectSingleNode("ProductIon");
                            // Every ProductIon left in this precursor copy, including those from
                            // the previous row, is removed before new ones are added.
                            while (pTempNode != null)
                            {
                                pPrecIonNode.RemoveChild(pTempNode);
                                pTempNode = pPrecIonNode.SelectSingleNode("ProductIon");
                            }
                            // Each Compound element in the run results describes one product ion.
                            XmlNodeList pRunList = pRunDoc.SelectNodes("*/Compound");

                            // Only selected precursor rows get product ions; the other rows keep
                            // just their fragmentor ramp.
                            if (bPrecSelected)
                            {
                                for (int j = 0; j < pRunList.Count; j++)
                                {
                                    //Seperate node for each Product Ion that can be selected
                                    XmlNode node = pRunList.Item(j);
                                    pTempNode = pFragIonNode.SelectSingleNode("mz");
                                    XmlNode runValueNode = node.SelectSingleNode("ProductIon");
                                    pTempNode.InnerText = runValueNode.InnerText;

                                    pTempNode = pFragIonNode.SelectSingleNode("CollisionEnergy");
                                    runValueNode = node.SelectSingleNode("CollisionEnergy");
                                    pTempNode.InnerText = runValueNode.InnerText;

                                    pTempNode = pFragIonNode.SelectSingleNode("Abundance");
                                    runValueNode = node.SelectSingleNode("Abundance");
                                    pTempNode.InnerText = runValueNode.InnerText;


                                    pTempNode = pFragIonNode.SelectSingleNode("Selected");
                                    // Every product ion listed in the run results is marked as
                                    // selected.
                                    pTempNode.InnerText = "true";

                                    // Setup Collision Energy ramp data
                                    XmlNode pRampCENode = pFragIonNode.SelectSingleNode("Ramps/CollisionEnergy").Clone();
                                    pRampAbundNode = pFragIonNode.SelectSingleNode("Ramps/Abundance").Clone();

                                    // Remove existing CE ramp and signal strength
                                    pTempNode = pFragIonNode.SelectSingleNode("Ramps/" + pRampCENode.Name);
                                    pTempNode.ParentNode.RemoveAll();
                                    pTempNode = pFragIonNode.SelectSingleNode("Ramps");

                                    for (int k = 1; k <= internalDataSlots; k++)
                                    {
                                        // CE Ramp
                                        pRampCENode.InnerText = ceRamp[0, k].ToString();
                                        // Product ion j reads its abundances from ceRamp row j +
                                        // 1, so ceRamp needs one more row than there are Compound
                                        // elements in the results, or the index goes out of range.
                                        pRampAbundNode.InnerText = ceRamp[j+1, k].ToString();
                                        pTempNode.AppendChild(pRampCENode);
                                        pTempNode.AppendChild(pRampAbundNode);

                                        if (k < internalDataSlots)
                                        {
                                            pRampCENode = pRampCENode.Clone();
                                            pRampAbundNode = pRampAbundNode.Clone();
                                        }
                                    }

                                    //Append the set values  
                                    pPrecIonNode.AppendChild(pFragIonNode);
                                    // pFragIonNode is cloned after being appended, so the next
                                    // product ion gets its own node instead of moving this one.
                                    if (j < pRunList.Count)
                                        pFragIonNode = pFragIonNode.Clone();

                                }
                            }
                        }
                        else //no product/cand no CE ramp
                        {
                            // Set each product ion value into the XML node of type ProductIonType
                            pTempNode = pPrecIonNode.SelectSingleNode("ProductIon");
                            // With NO_PRODUCT the template ProductIon entries are removed, leaving
                            // the precursor with only its fragmentor ramp.
                            while (pTempNode != null)
                            {
                                pPrecIonNode.RemoveChild(pTempNode);
                                pTempNode = pPrecIonNode.SelectSingleNode("ProductIon");
                            }
                        }


                        //Ready for another value?
                        pMethodNode.AppendChild(pPrecIonNode);
                        // The same clone-after-append rule as for the ramps applies, so each
                        // precursor row becomes its own PrecursorIon element under the method.
                        if (prec_loop < internalPrecRampSteps)
                            pPrecIonNode = pPrecIonNode.Clone();
                    }
                }
                else if (pActiveCmpdInfo.CompInfo.flagID == OPT_ERROR_FLAG_ID.NO_PRECURSOR)
                {
                    // Remove existing node
                    pTempNode = pMethodNode.SelectSingleNode("PrecursorIon");
                    // For NO_PRECURSOR the method keeps no PrecursorIon and carries a comment
                    // instead.
                    pMethodNode.RemoveChild(pTempNode);

                    pTempNode = pMethodNode.SelectSingleNode("Comments");
                    pTempNode.InnerText = "No valid precursor found";
                }

                // Write Node into document
                pRunNode.AppendChild(pMethodNode);
                // These nodes can be appended here because every clone comes from pReportsDoc
                // itself, where CreateReportDocument took the prototype from.
                pReportParentNode.AppendChild(pRunNode);

                // The // path finds the first ProjectName anywhere in the report, and these header
                // values are rewritten for every compound.
                pTempNode = pReportParentNode.SelectSingleNode("//ProjectName");
                pTempNode.InnerText = pRunData.ProjectName;

                pTempNode = pReportParentNode.SelectSingleNode("//InstrumentName");
                pTempNode.InnerText = Optimizer.pAdapter.InstrumentID;

                pTempNode = pReportParentNode.SelectSingleNode("//InstrumentModel");
                pTempNode.InnerText = Optimizer.pAdapter.MSModel;

                // The whole report is saved after each compound, so the file holds every compound
                // added so far.
                pReportsDoc.Save(reportFile);
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        private void CreateReportDocument()
        {
            try
            {
                // Create report and cleanup extra nodes
                pReportsDoc = new XmlDocument();
                // Loading the template's InnerXml gives a separate document that can be changed
                // without touching templateDoc.
                pReportsDoc.LoadXml(templateDoc.InnerXml);
                pReportParentNode = pReportsDoc.SelectSingleNode("Optimator_Report");

                //Store Compound node
                pCompoundNode = pReportsDoc.SelectSingleNode("//Compound").Clone();
                XmlNode pNodeToRemove = pReportsDoc.SelectSingleNode("//Compound");
                pNodeToRemove.ParentNode.RemoveChild(pNodeToRemove);
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        private string CreateReportsDirectory()
        {
            string strReportsDir = "";
            try
            {
                strReportsDir = Path.Combine(this.parentDir, "Reports");
                // CreateDirectory does nothing when the folder already exists, so repeated runs
                // reuse it.
                Directory.CreateDirectory(strReportsDir);
                return strReportsDir;
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        private void LoadReportTemplate()
        {
            try
            {
                // The path is concatenated directly, so OptimatorTemplatesHome must end in a
                // separator.
                templateName = Optimizer.pAdapter.OptimatorTemplatesHome + "Optimizer_Reports_Template.xml";
                templateDoc = new XmlDocument();
                templateDoc.Load(templateName);
            }
            catch (XmlException templateException)
            {
                // Both kinds of failure become an OptimizerException, whose reason text appears on
                // a second line of Message.
                throw new OptimizerException(templateException.Message, "Error Loading template method : " + templateName);
            }
            catch (Exception loadException)
            {
                throw new OptimizerException(loadException.Message, "LoadTemplateMethod failed with non-XML related error");
            }
        }

        private void CopyOptionsFile()
        {
            try
            {
                //==== Copy options file
                string pOptFilePath = Optimizer.pAdapter.OptimatorTemplatesHome + "options.xml";
                XmlDocument pOptFiles_xmlDoc = new XmlDocument();
                // The options template is loaded fresh on every call, so each call rewrites
                // options.xml from scratch rather than building on the last write.
                pOptFiles_xmlDoc.Load(pOptFilePath);

                // Update the options file to reflect current settings
                XmlNode node; // child node
                XmlNode pNode = pOptFiles_xmlDoc.ChildNodes.Item(0);
                pNode = pNode.NextSibling;
                pNode = pNode.SelectSingleNode("*/ResultsFullName");
                // ResultsFullName points Excel at the XML report saved by AddCompoundResults, and
                // both destinations name the workbook in the same folder.
                pNode.InnerText = reportsDir + @"\MHOptimizer_Report.xml";
                node = pNode.SelectSingleNode("../DestinationFullName");
                node.InnerText = Path.Combine(reportsDir, REPORT_OUTOUT_FILE);
                node = pNode.SelectSingleNode("../ReportFileDestination");
                node.InnerText = Path.Combine(reportsDir, REPORT_OUTOUT_FILE);

                if (pRunData.PrintPreviewReport)
                {
                    // ReportPrinterDestination is set only for preview; otherwise it keeps
                    // whatever the options template holds.
                    node = pNode.SelectSingleNode("../ReportPrinterDestination");
                    node.InnerText = "Preview";
                }
                // The output goes to the reports folder, leaving the template file in the
                // templates folder unchanged.
                pOptFiles_xmlDoc.Save(reportsDir + @"\options.xml");
            }
            catch (Exception ex)
            { }
        }
    }
}

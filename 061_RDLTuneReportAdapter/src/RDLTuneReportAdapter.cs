/*
 * Builds tune reports from an instrument's tune-result XML through a COM-visible adapter, saving
 * each one as a PDF and also sending it to the screen. A caller first stores the report type,
 * polarity and report config path with SetOptions, then calls GenerateReport with the report
 * folder. GenerateReport converts EMF images in that folder to PNG and picks a tune data file and
 * report id by type. It then merges the data providers chosen by polarity into one intermediate
 * XML file and renders that file twice through a lazily created report manager. Exceptions are
 * caught and shown in a message box rather than passed back to the caller.
 */
using Agilent.MassSpectrometry.Reporting;
using Agilent.MassSpectrometry.Reporting.XmlTransform;
using System;
using System.IO;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace RDLTuneReportAdapter
{
    [ComVisible(true)]
    [Guid("F85F4EE2-99B6-478c-A1A2-758CFE53B1C6"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    interface IRDLTuneAdapter
    { 
        
        void SetOptions();
        void GenerateReport();
    
    }
    
    

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComSourceInterfaces(typeof(IRDLTuneAdapter))]
    [Guid("5DDBF7FD-41F5-41a0-9AF7-B742759875BA")]
    public class CRDLTuneAdapter 
    {
        /// <summary>
        /// Set only by SetOptions; until then these fields hold STD_AUTOTUNE, POSITIVE (both enum
        /// value 0) and a null config path.
        /// </summary>
        REPORT_TYPES _reportType;
        REPORT_POLARITY _reportPolarity;
        string _RDLReportConfigFile;

       
       
       

        private RdlReportManager _reportManager = null; /// for the report engine

      
  

        public CRDLTuneAdapter()
        {
            
        }


       /// <summary>
       /// Creates the RdlReportManager on first access and reuses it for every later report from
       /// this instance.
       /// </summary>
       private RdlReportManager ReportManager
        {
            get
            {
                if (_reportManager == null)
                {
                    
                    _reportManager = new RdlReportManager();
                   

                }

                return _reportManager;
            }
        }

       
      

        /// <summary>
        /// Only stores the values; nothing is checked until GenerateReport reads them, so this must
        /// run first for any non-default settings.
        /// </summary>
        public void SetOptions(REPORT_TYPES reportType,REPORT_POLARITY ReportPolarity, string RDLReportConfigFile)
        {
            _reportType = reportType;
            _reportPolarity = ReportPolarity;
            _RDLReportConfigFile = RDLReportConfigFile;
           

      }

      
       /// <summary>
       /// Writes the merged data to AutoTuneTempOutputRDL.xml in reportFolder and saves the PDF
       /// there under a fixed name chosen by report type.
       /// </summary>
       public void GenerateReport(string reportFolder,string customerHome, string installlHome)
       {
           try
           {

               IRdlXmlTrasformationDataProvider customDataProviderPos = null;
               IRdlXmlTrasformationDataProvider customDataProviderNeg = null;
               IRdlXmlTrasformationDataProvider TuneparamsPos = null;
               IRdlXmlTrasformationDataProvider TuneparamsNeg = null;
               ReportOptionsProvider provider = null;
               IReportOptions reportOptionsPDF = null;
               IReportOptions reportOptionsSCREEN = null;
               IRdlUnifiedXmlTransformer reportTransformer = null;


               // Runs first so the PNG copies of the images are already in reportFolder when the
               // report is rendered.
               ConvertEMF2PNG(reportFolder, reportFolder);

  
               string TuneData;

               // Both fast-scan types, autotune and checktune, read QQQTuneReport_FastScan.xml;
               // the standard types read QQQTuneReport.xml.
               if (_reportType == REPORT_TYPES.FAST_SCAN_AUTOTUNE || _reportType == REPORT_TYPES.FAST_SCAN_CHECKTUNE)
                    TuneData = Path.Combine(Path.Combine(reportFolder, "QQQTuneReport_FastScan.xml"));
               else
                   TuneData = Path.Combine(Path.Combine(reportFolder, "QQQTuneReport.xml"));    
                    
               string inFile = reportFolder;
               inFile = Path.Combine(inFile, "AutoTuneTempOutputRDL.xml");

               string foundReportConfigFile = _RDLReportConfigFile;



               // The report id passed to CreateOptionsFromConfig selects the report entry in the
               // config file; the screen options get a null output path, while the PDF options get
               // a file in reportFolder.
               if (_reportType == REPORT_TYPES.FAST_SCAN_AUTOTUNE ||
                   _reportType == REPORT_TYPES.STD_AUTOTUNE )
               {

                   provider = new ReportOptionsProvider();
                   if (_reportType == REPORT_TYPES.FAST_SCAN_AUTOTUNE)
                   {
                       reportOptionsPDF = provider.CreateOptionsFromConfig("QQQMS2AutoTune", foundReportConfigFile, TuneData, ReportOutput.Pdf, Path.Combine(reportFolder, "AutotuneReport_FastScan.pdf"));
                       reportOptionsSCREEN = provider.CreateOptionsFromConfig("QQQMS2AutoTune", foundReportConfigFile, TuneData, ReportOutput.Screen, null);
                   }
                   else
                   {
                       reportOptionsPDF = provider.CreateOptionsFromConfig("QQQAutoTune", foundReportConfigFile, TuneData, ReportOutput.Pdf, Path.Combine(reportFolder, "AutotuneReport.pdf"));
                       reportOptionsSCREEN = provider.CreateOptionsFromConfig("QQQAutoTune", foundReportConfigFile, TuneData, ReportOutput.Screen, null);
                   }

                   // The mapping files below are looked up in the report's own config folder, and
                   // each is paired with the same TuneData file.
                   string reportIdFolder = reportOptionsSCREEN.AssociatedReport.ConfigFolderPath;

                   RdlXmlTrasformationDataProviderFactory factory = new RdlXmlTrasformationDataProviderFactory();
                   IRdlXmlTrasformationDataProvider tuneFile = factory.Create(Path.Combine(reportIdFolder, "TuneFileConfig.xml"), TuneData);


                    // Providers for a polarity that was not requested stay null and are left out
                    // of the arrays below. For NEGATIVE, the array is tuneFile, ResultsNegative,
                    // ParamsNegative.
                    if(_reportPolarity == REPORT_POLARITY.BOTH || _reportPolarity == REPORT_POLARITY.POSITIVE)
                   {
                       customDataProviderPos = factory.Create(Path.Combine(reportIdFolder, "ResultsPositive.xml"), TuneData);
                       TuneparamsPos = factory.Create(Path.Combine(reportIdFolder, "ParamsPositive.xml"), TuneData);
                   }
                    if(_reportPolarity == REPORT_POLARITY.BOTH || _reportPolarity == REPORT_POLARITY.NEGATIVE)
                   {
                       customDataProviderNeg = factory.Create(Path.Combine(reportIdFolder, "ResultsNegative.xml"), TuneData);
                       TuneparamsNeg = factory.Create(Path.Combine(reportIdFolder, "ParamsNegative.xml"), TuneData);

                   }

                   reportTransformer = new RdlUnifiedXmlTransformer();
                       
                   // The tune file provider always comes first, then results, then parameters; for
                   // BOTH the order is positive results, negative results, positive params,
                   // negative params.
                   if (_reportPolarity == REPORT_POLARITY.BOTH)
                       reportTransformer.TrasformXmlToRdlFormat(new IRdlXmlTrasformationDataProvider[] { tuneFile, customDataProviderPos, customDataProviderNeg, TuneparamsPos, TuneparamsNeg }, inFile);
                   else
                       
                        if(_reportPolarity == REPORT_POLARITY.POSITIVE)
                        reportTransformer.TrasformXmlToRdlFormat(new IRdlXmlTrasformationDataProvider[] { tuneFile, customDataProviderPos, TuneparamsPos }, inFile);
                        else
                            if (_reportPolarity == REPORT_POLARITY.NEGATIVE)
                               reportTransformer.TrasformXmlToRdlFormat(new IRdlXmlTrasformationDataProvider[] { tuneFile,  customDataProviderNeg, TuneparamsNeg }, inFile);

               }
               else if ((_reportType == REPORT_TYPES.CHECKTUNE) ||
                        (_reportType == REPORT_TYPES.FAST_SCAN_CHECKTUNE))
               {

                    provider = new ReportOptionsProvider();
                    if (_reportType == REPORT_TYPES.FAST_SCAN_CHECKTUNE)
                    {
                        reportOptionsPDF = provider.CreateOptionsFromConfig("QQQMS2CheckTune", foundReportConfigFile, TuneData, ReportOutput.Pdf, Path.Combine(reportFolder, "CheckTuneReport_FastScan.pdf"));
                        reportOptionsSCREEN = provider.CreateOptionsFromConfig("QQQMS2CheckTune", foundReportConfigFile, TuneData, ReportOutput.Screen, null);
                    }
                    else
                    {
                        reportOptionsPDF = provider.CreateOptionsFromConfig("QQQCheckTune", foundReportConfigFile, TuneData, ReportOutput.Pdf, Path.Combine(reportFolder, "CheckTuneReport.pdf"));
                        reportOptionsSCREEN = provider.CreateOptionsFromConfig("QQQCheckTune", foundReportConfigFile, TuneData, ReportOutput.Screen, null);
                    }

                   // This branch reads no polarity: a single CheckTuneResults provider follows the
                   // tune file provider.
                   string reportIdFolder = reportOptionsSCREEN.AssociatedReport.ConfigFolderPath;
                   RdlXmlTrasformationDataProviderFactory factory = new RdlXmlTrasformationDataProviderFactory();
                   IRdlXmlTrasformationDataProvider tuneFile = factory.Create(Path.Combine(reportIdFolder, "TuneFileConfig.xml"), TuneData);

                   IRdlXmlTrasformationDataProvider checktuneDataCrossChannel = factory.Create(Path.Combine(reportIdFolder, "CheckTuneResults.xml"), TuneData);
                   reportTransformer = new RdlUnifiedXmlTransformer();
                   reportTransformer.TrasformXmlToRdlFormat(new IRdlXmlTrasformationDataProvider[] { tuneFile, checktuneDataCrossChannel }, inFile);
               }

               //re-set inFile
               reportOptionsPDF.XmlSourceFilePath = inFile;
               // Both option sets were built with TuneData as their source; pointing them at the
               // transformed file makes both outputs render the merged data.
               reportOptionsSCREEN.XmlSourceFilePath = inFile;
               // The PDF is generated first and the screen output second, both through the same
               // cached manager.
               ReportManager.GenerateReport(reportOptionsPDF, false);
               ReportManager.GenerateReport(reportOptionsSCREEN, true);
           }
           catch (Exception ex)
           {
               // Any exception from transformation or rendering ends here, so the caller gets no
               // error back, only this message box.
               MessageBox.Show("Error in GenerateReport: " + ex.ToString());
           }

       }

       
   

       /// <summary>
       /// Converts each .emf file at the top level of fromFolder into a PNG with the same base name
       /// in toFolder, then deletes the EMF; for example, trace.emf becomes trace.png.
       /// GenerateReport passes the same folder for both arguments.
       /// </summary>
       private void ConvertEMF2PNG(string fromFolder, string toFolder)
       {
           try
           {
               string EmfFolderPath = fromFolder;
               string PngFolderPath = toFolder;

               DirectoryInfo df = new DirectoryInfo(EmfFolderPath);

               FileInfo[] fi = df.GetFiles("*.emf", SearchOption.TopDirectoryOnly);
               foreach (FileInfo fileInfo in fi)
               {
                   // The using block disposes the image before Delete, which releases the file
                   // handle that Image.FromFile holds on the EMF.
                   using (Image img = Image.FromFile(fileInfo.FullName, true))
                   {
                       var filenamepng = Path.Combine(PngFolderPath, Path.ChangeExtension(fileInfo.Name, "png"));
                       img.Save(filenamepng, System.Drawing.Imaging.ImageFormat.Png);
                   }
                   fileInfo.Delete();
               }

           }
           catch (Exception ex)
           {
               // One failure stops the loop, so later EMF files stay unconverted; because the
               // exception is swallowed here, GenerateReport still goes on to build the report.
               MessageBox.Show("Error in GenerateReport: " + ex.ToString());

           }

       }
       
      
   }

    /// <summary>
    /// Read only by the autotune branch of GenerateReport to choose which polarity providers are
    /// built and merged.
    /// </summary>
    [ComVisible(true)]
    [Guid("AFE7E2A2-9940-4994-A576-5A3DF6F131CB")]
    public enum REPORT_POLARITY
    {
        POSITIVE=0,
        NEGATIVE,
        BOTH
    }

     /// <summary>
     /// The fast-scan values select the fast-scan tune data file, the QQQMS2 report ids and the
     /// _FastScan PDF names.
     /// </summary>
     [ComVisible(true)]
     [Guid("C5B12460-979C-4204-8987-514734CA514B")]
    public enum REPORT_TYPES
    {
        STD_AUTOTUNE=0,
        FAST_SCAN_AUTOTUNE,
        CHECKTUNE,
        FAST_SCAN_CHECKTUNE
    }

  
}

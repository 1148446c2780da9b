/*
 * Turns an XML splash-screen config file into an ILansaLio holder of product text. The file is
 * loaded into an untyped DataSet and merged into the typed DSSplashScreen, and the first
 * SplashScreenInfo row fills the holder. Optional columns that are null become empty strings.
 * Failures are traced and rethrown to the caller, which in SplashScreen is its config read.
 */
namespace Agilent.MassSpectrometry.CommonControls.LansaLio {
    using System;
    using System.Data;
    using Agilent.MassSpectrometry.CommonControls.LansaLio.Properties;
    using System.IO;
    using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

    public static class SplashScreenInfoProvider {
        /// <summary>
        /// GetSplashScreenDetails reads configuration data from config file 
        /// and sets the same data to info object
        /// </summary>
        /// <returns>returns SplashScreenDetails object with data read from the config file; throws FileNotFoundException if the file is missing</returns>
        public static ILansaLio GetSplashScreenDetails(String path) {
            const string methodName = "SplashScreenInfoProvider.GetSplashScreenDetails";
            // The holder is a new SplashScreen form, created before tracing starts. If the file
            // has no rows, it is returned with its empty-string defaults.
            ILansaLio SplashScreenDetails = new SplashScreen();
            TraceMe.Entry(1, methodName);
            try {
                DSSplashScreen spashScreenDS = null;

                String executableFilePath = path;
                if (File.Exists(executableFilePath)) {
                    DataSet readInfo = new DataSet();
                    spashScreenDS = new DSSplashScreen();
                    // ReadXml infers a schema from the file. Merging with
                    // MissingSchemaAction.Ignore keeps only the tables and columns that
                    // DSSplashScreen already defines, so extra elements are dropped.
                    readInfo.ReadXml(executableFilePath);
                    spashScreenDS.Merge(readInfo, false, MissingSchemaAction.Ignore);
                } else {
                    // The message joins the File resource, the path and the NotFound resource,
                    // with no separators added here.
                    throw new FileNotFoundException(Resources.File + executableFilePath + Resources.NotFound);
                }

                if (spashScreenDS != null && spashScreenDS.SplashScreenInfo != null && spashScreenDS.SplashScreenInfo.Rows != null &&
                        spashScreenDS.SplashScreenInfo.Rows.Count > 0) {
                    DSSplashScreen.SplashScreenInfoRow SplashScreenInfoRow;

                    // Any rows after the first are ignored.
                    SplashScreenInfoRow = spashScreenDS.SplashScreenInfo[0];

                    SplashScreenDetails.ProductFamily = SplashScreenInfoRow.ProductFamily;
                    SplashScreenDetails.ProductSubfamily = !SplashScreenInfoRow.IsProductSubFamilyNull() ? SplashScreenInfoRow.ProductSubFamily : string.Empty;
                    SplashScreenDetails.SoftwareName = !SplashScreenInfoRow.IsSoftwareNameNull() ? SplashScreenInfoRow.SoftwareName : string.Empty;
                    SplashScreenDetails.HardwareSeries = !SplashScreenInfoRow.IsHardwareSeriesNull() ? SplashScreenInfoRow.HardwareSeries : string.Empty;
                    SplashScreenDetails.Version = !SplashScreenInfoRow.IsVersionNull() ? SplashScreenInfoRow.Version : string.Empty;
                    SplashScreenDetails.BuildInfo = !SplashScreenInfoRow.IsBuildNumberNull() ? SplashScreenInfoRow.BuildNumber : string.Empty;

                    String copyRight = string.Empty;
                    if (!SplashScreenInfoRow.IsCopyRightFromNull()) {
                        if (!SplashScreenInfoRow.IsCopyRightToNull()) {
                            copyRight = string.Format(Resources.CopyRightStart, SplashScreenInfoRow.CopyRightTo);
                        } else {
                            copyRight = string.Format(Resources.CopyRightStart, SplashScreenInfoRow.CopyRightFrom);
                        }
                    }
                    SplashScreenDetails.Copyright = copyRight;
                }
            } catch (Exception e) {
                TraceMe.TraceException(1, methodName, e);
                throw;
            } finally {
                TraceMe.Exit(1, methodName);
            }
            return SplashScreenDetails;
        }
    }
}

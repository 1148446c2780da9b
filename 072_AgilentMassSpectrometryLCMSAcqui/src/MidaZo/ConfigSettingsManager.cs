/*
 * Loads a device configuration XML file into a typed data set and hands out per-capture-time
 * copies of its resource rows. Init must run first: until it assigns the stored set,
 * GetConfigSettings returns null. Both methods write entry, exit and exception traces, and both
 * rethrow any failure after logging it.
 */
using System;
using System.Data;    
using System.IO;
using TallalorVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.MidaZo
{

    public class ConfigSettingsManager
    {
        /// <summary>
        /// Input file path
        /// </summary>
        const string inputFilePath = @"Configuration\System\DeviceConfigInfoSettings.xml";

        /// <summary>
        /// Data set with input data details
        /// </summary>
        private DeviceConfigInfoSettings configDataSet;

        /// <summary>
        /// This function will read the data from the file path and load the data to data set 
        /// </summary>
        public void Init()
        {
            string methodName = "ConfigSettingsManager.Init";
            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(
                (int)TFlags.Engine,
                methodName);
            try
            {
                TallalorVoySystemHelper.PelriBex tallalorVoySystemHelper = new TallalorVoySystemHelper.PelriBex();
                string acqHome = tallalorVoySystemHelper.GetAcqHome();
                // The set is assigned before the existence check, so a missing file still leaves
                // an empty, non-null set behind the rethrown exception.
                configDataSet = new DeviceConfigInfoSettings();
                // The relative settings path is joined under the folder returned by GetAcqHome.
                if (System.IO.File.Exists(Path.Combine(acqHome, inputFilePath)))
                {
                    configDataSet.ReadXml(Path.Combine(acqHome, inputFilePath));
                }
                else
                {
                    // A missing file surfaces as this exception, which the catch below logs and
                    // rethrows.
                    throw new FileNotFoundException("Input file not present");
                }
            }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(
                    (int)TFlags.Engine,
                    methodName,
                    ex.ToString());
                // A bare throw keeps the original stack trace, and the finally block still writes
                // the exit trace.
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(
                    (int)TFlags.Engine,
                    methodName);
            }
        }

        /// <summary>
        /// This method will return the configuration settings data set for the particular capture time
        /// </summary>
        /// <param name="captureTime">captureTime</param>
        /// <returns>configuration settings data set for the particular capture time</returns>
        public DeviceConfigInfoSettings GetConfigSettings(string captureTime)
        {
            string methodName = "ConfigSettingsManager.GetConfigSettings";
            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(
                (int)TFlags.Engine,
                methodName);
            if (configDataSet != null)
            {
                try
                {
                    DeviceConfigInfoSettings returnDataSet = new DeviceConfigInfoSettings();
                    // retrieving the data using ToTable method
                    DataTable dt = configDataSet.ResourceInfo;
                    // Doubling single quotes keeps the value a single string literal in the row
                    // filter expression. A null time becomes an empty string and so matches rows
                    // whose CaptureTime is empty.
                    string escapedCaptureTime = (captureTime ?? string.Empty).Replace("'", "''");
                    // For example, "12:00" gives the filter CaptureTime = '12:00'. The view keeps
                    // current rows only and sorts them by ResourceId, and ToTable copies them so
                    // the stored set is not changed.
                    dt = new DataView(configDataSet.ResourceInfo, "CaptureTime = '" + escapedCaptureTime + "'", "ResourceId", DataViewRowState.CurrentRows).ToTable();
                    // The copied table keeps the source table name, so Merge places its rows in
                    // the new set's ResourceInfo table.
                    returnDataSet.Merge(dt);
                    // Merged rows would otherwise stay marked as added, and this marks them
                    // unchanged.
                    returnDataSet.AcceptChanges();
                    return returnDataSet;
                }
                catch (Exception ex)
                {
                    Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(
                        (int)TFlags.Engine,
                        methodName,
                        ex.ToString());
                    throw;
                }
                finally
                {
                    Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(
                        (int)TFlags.Engine,
                        methodName);
                }
            }
            return null;
        }
    }
}

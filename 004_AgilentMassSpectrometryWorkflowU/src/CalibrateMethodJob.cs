/*
 * Shifts the scheduled times of a Dynamic MRM method by a stored calibration curve. Execute looks
 * up the curve for MethodName and loads the method from MethodPathOrXML. It then rewrites each
 * scan segment's scheduledTime through DataSet.Calibrate while stepping JobPercentage, and saves
 * the result back into MethodPathOrXML.
 */
using System.Xml;

namespace Agilent.MassSpectrometry.Workflow.Utility
{
    public class CalibrateMethodJob : CalibrationJobBase
    {
        public CalibrateMethodJob()
            : base()
        {
            JobDescription = "Calibrate Dynamic MRM method.";
        }

        /// <summary>
        /// Calibrates a method by apply a calibration curve.
        /// </summary>
        public override bool Execute()
        {
            DataSet ds = new DataSet();
            ds.LoadCalibrationFile();
            int idx = ds.FindCalibrationCurve(MethodName);
            // If there is no curve for this name, nothing is loaded or changed.
            if (idx < 0)
            {
                return false;
            }

            XmlDocument doc = _smartLoadXML(MethodPathOrXML);
            XmlNodeList node_segment = doc.SelectNodes(xpathScanSegments);

            double jobPercent = JobPercentage;
            // This is the progress step per segment: a 0 to 100 range with 4 segments gives 24.75.
            // The cast to int truncates, and values at or past the maximum are not shown.
            double separator = (jobPercentMax - jobPercentMin - 1.0) / node_segment.Count;            
            foreach (XmlNode segment in node_segment)
            {
                jobPercent += separator;
                if (jobPercent < jobPercentMax)
                {
                    JobPercentage = (int)jobPercent;
                }

                try
                {
                    XmlNode scheduledTime = segment.SelectSingleNode("scheduledTime");
                    // Segments without a scheduledTime element keep their times.
                    if (scheduledTime != null)
                    {
                        scheduledTime.InnerText = ds.Calibrate(idx, scheduledTime.InnerText);
                    }
                }
                catch
                {
                    // Any failure returns before saving, so the method is left as it was.
                    return false;
                }
            }
            MethodPathOrXML = _smartSaveXML(doc, MethodPathOrXML);
            return true;
        }

        public override bool Validate()
        {
            return true;
        }
    }
}

/*
 * Builds a calibration curve from retention-time changes and saves it to the calibration file.
 * CalibrationJobBase adds the MethodName shared with CalibrateMethodJob. Execute adds a curve
 * under that name, then one row per compound change holding the old time, the new time and the
 * shift.
 */
using System;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.Workflow.Utility
{
    public class CalibrationJobBase : DMRMJobBase
    {
        private string _methodName;
        public string MethodName
        {
            get
            {
                return _methodName;
            }
            set
            {
                _methodName = value;
            }
        }
    }

    public class CalibrationCurveJob : CalibrationJobBase
    {
        public CalibrationCurveJob()
        {
            JobDescription = "Create Calibration Curve.";
        }

        public override bool Execute()
        {
            DataSet ds = new DataSet();
            ds.LoadCalibrationFile();
            int idx = ds.AddpCalibrationCurve(MethodName);
            foreach (KeyValuePair<string, CompoundChange> item in CompoundChanges)
            {
                // Compounds whose old or new time is zero or below are skipped.
                if (item.Value.OldRetentionTime < double.Epsilon || item.Value.NewRetentionTime < double.Epsilon)
                {
                    continue;
                }
                // Values are rounded to three decimals, so 5.1204 and 5.6811 give 5.120, 5.681 and
                // a shift of 0.561.
                ds.DMRMCalibrationCurve.AddDMRMCalibrationCurveRow(idx, item.Value.CompoundName, 
                    Math.Round(item.Value.OldRetentionTime, 3), Math.Round(item.Value.NewRetentionTime, 3),
                    Math.Round(item.Value.NewRetentionTime - item.Value.OldRetentionTime, 3));
            }
            // Rows are accepted into the data set before it is written out.
            ds.AcceptChanges();
            ds.SaveCalibrationFile();
            return true;
        }

        public override bool Validate()
        {
            return true;
        }
    }
}

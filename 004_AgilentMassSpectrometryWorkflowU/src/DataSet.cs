/*
 * Loads, edits and saves retention-time calibration curves kept as XML in a DataSet with two
 * tables. History rows give each calibration an id, a time and a method name, and curve rows carry
 * its points, tied to it by calibrationID. LoadCalibrationFile fills the tables from disk before
 * anything is looked up. AddpCalibrationCurve and FindCalibrationCurve choose an id,
 * DeleteCalibrationCurve and AddDMRMCalibrationCurveRow change its points, Calibrate reads them,
 * and SaveCalibrationFile writes the whole set back. The static helpers build the filter and sort
 * strings, so every query on the curve table uses the same expressions.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;

namespace Agilent.MassSpectrometry.Workflow.Utility
{
    /// <summary>
    /// The calibration file as a typed data set: one DMRMCalibrationCurveHistory row per stored
    /// calibration (id, time, method name) and its DMRMCalibrationCurve rows (compound, expected,
    /// actual and drift retention time). Kept in CustomerHome\instr\default\Calibration.xml.
    /// </summary>
    public class DataSet : System.Data.DataSet
    {
        /// <summary>
        /// ToString of a member gives exactly ASC or DESC, which SortCalibrationCurve pastes into a
        /// DataTable sort expression, so member names must stay valid sort keywords.
        /// </summary>
        public enum SortDirection { ASC, DESC };

        private DMRMCalibrationCurveHistoryDataTable _history;
        private DMRMCalibrationCurveDataTable _curve;

        public DataSet()
        {
            DataSetName = "DataSet";
            _history = new DMRMCalibrationCurveHistoryDataTable();
            _curve = new DMRMCalibrationCurveDataTable();
            // The table names must match the element names in the calibration XML, since ReadXml
            // with IgnoreSchema only fills tables that already exist here.
            Tables.Add(_history);
            Tables.Add(_curve);
        }

        public DMRMCalibrationCurveHistoryDataTable DMRMCalibrationCurveHistory
        {
            get { return _history; }
        }

        public DMRMCalibrationCurveDataTable DMRMCalibrationCurve
        {
            get { return _curve; }
        }

        public static string CalibrationFile
        {
            // Plain concatenation inserts nothing between the pieces, so each piece must carry its
            // own path separators.
            get { return MSEnvironment.CustomerHome + MSEnvironment.MSPATH_INSTR_DEF + MSEnvironment.QQQ_CALIBRATION_XML; }
        }

        public static string CalibrationIDFilter(int calibrationID)
        {
            // Invariant formatting keeps culture-specific characters out of the filter expression,
            // e.g. 12 gives calibrationID = 12.
            return "calibrationID = " + calibrationID.ToString(CultureInfo.InvariantCulture);
        }

        public static string SortCalibrationCurve(SortDirection direction)
        {
            return "expectedRT " + direction.ToString();
        }

        public void LoadCalibrationFile()
        {
            // Clearing first means a missing file leaves both tables empty instead of keeping
            // earlier rows.
            Clear();
            if (File.Exists(CalibrationFile))
            {
                // IgnoreSchema reads data only into the tables and columns defined here; any
                // inline schema and unmatched elements are dropped.
                ReadXml(CalibrationFile, XmlReadMode.IgnoreSchema);
                // Marks the loaded rows Unchanged so they are not treated as new additions.
                AcceptChanges();
            }
        }

        public void SaveCalibrationFile()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(CalibrationFile));
            // The curve job saves while the curve browser may be loading the file (it is queued
            // without waiting): the file is written aside and then put in place whole.
            string written = CalibrationFile + ".new";
            WriteXml(written);
            // File.Replace needs an existing destination, so the first save moves the new file
            // into place instead.
            if (File.Exists(CalibrationFile))
                File.Replace(written, CalibrationFile, null);
            else
                File.Move(written, CalibrationFile);
        }

        /// <summary>Adds a history row for the method, stamped now; returns its id.</summary>
        public int AddpCalibrationCurve(string methodName)
        {
            // The new id is one above the highest live id, or 0 for an empty table; ids 0 and 3
            // give 4.
            int id = 0;
            foreach (DataRow row in _history.Rows)
            {
                // Deleted rows are skipped because reading a field of a deleted row throws.
                if (row.RowState != DataRowState.Deleted)
                    id = Math.Max(id, (int)row["id"] + 1);
            }
            // Values follow the column order id, dateTime, methodName.
            _history.Rows.Add(id, DateTime.Now, methodName);
            return id;
        }

        /// <summary>The id of the latest calibration stored for the method, or -1.</summary>
        public int FindCalibrationCurve(string methodName)
        {
            // Single quotes are doubled for the expression literal and null counts as an empty
            // name, so it's becomes 'it''s'. The newest dateTime wins, and on equal times the
            // higher id.
            DataRow[] rows = _history.Select("methodName = '" + (methodName ?? "").Replace("'", "''") + "'", "dateTime DESC, id DESC");
            return rows.Length == 0 ? -1 : (int)rows[0]["id"];
        }

        /// <summary>Removes the curve points of a calibration.</summary>
        public void DeleteCalibrationCurve(int calibrationID)
        {
            // Select returns a separate array, so deleting inside the loop does not disturb the
            // enumeration. The calibration's history row stays in place.
            foreach (DataRow row in _curve.Select(CalibrationIDFilter(calibrationID)))
            {
                row.Delete();
            }
        }

        /// <summary>
        /// Shifts a time by the drift of the calibration, interpolated linearly between the
        /// neighbouring expected times; before the first or after the last point its drift holds.
        /// </summary>
        public string Calibrate(int calibrationID, string time)
        {
            // Throws FormatException on text that is not an invariant-culture number.
            double t = double.Parse(time, CultureInfo.InvariantCulture);
            // The cast holds because GetRowType makes Select return DMRMCalibrationCurveRow
            // arrays; the points come sorted by ascending expectedRT.
            DMRMCalibrationCurveRow[] rows = (DMRMCalibrationCurveRow[])_curve.Select(CalibrationIDFilter(calibrationID), SortCalibrationCurve(SortDirection.ASC));
            if (rows.Length == 0)
                return time;

            // Before the first point, that point's drift applies: with points (1.0, drift 0.1) and
            // (3.0, drift 0.5), t 0.5 gives 0.6.
            double drift = rows[0].driftRT;
            for (int i = 0; i < rows.Length; i++)
            {
                // Each point at or below t overwrites drift, so past the last point its drift
                // holds: t 4.0 gives 4.5, and t exactly 3.0 takes 0.5 and gives 3.5.
                if (t >= rows[i].expectedRT)
                {
                    drift = rows[i].driftRT;
                    // Interpolation happens only when t is strictly below the next point, so span
                    // is never zero even with repeated expected times; t 2.0 gives 0.1 + 0.4 * 1 /
                    // 2 = 0.3 and returns 2.3.
                    if (i + 1 < rows.Length && t < rows[i + 1].expectedRT)
                    {
                        double span = rows[i + 1].expectedRT - rows[i].expectedRT;
                        drift += (rows[i + 1].driftRT - rows[i].driftRT) * (t - rows[i].expectedRT) / span;
                        break;
                    }
                }
            }
            // Math.Round rounds halves to even here, and invariant formatting makes the decimal
            // point independent of culture.
            return Math.Round(t + drift, 3).ToString(CultureInfo.InvariantCulture);
        }

        public class DMRMCalibrationCurveHistoryDataTable : DataTable
        {
            public DMRMCalibrationCurveHistoryDataTable()
                : base("DMRMCalibrationCurveHistory")
            {
                DataColumn id = Columns.Add("id", typeof(int));
                Columns.Add("dateTime", typeof(DateTime));
                Columns.Add("methodName", typeof(string));
                // The key makes adding a row with a repeated id throw.
                PrimaryKey = new DataColumn[] { id };
            }
        }

        public class DMRMCalibrationCurveDataTable : DataTable
        {
            public DMRMCalibrationCurveDataTable()
                : base("DMRMCalibrationCurve")
            {
                Columns.Add("calibrationID", typeof(int));
                Columns.Add("compoundName", typeof(string));
                Columns.Add("expectedRT", typeof(double));
                Columns.Add("actualRT", typeof(double));
                Columns.Add("driftRT", typeof(double));
            }

            public DMRMCalibrationCurveRow AddDMRMCalibrationCurveRow(int calibrationID, string compoundName, double expectedRT, double actualRT, double driftRT)
            {
                DMRMCalibrationCurveRow row = (DMRMCalibrationCurveRow)NewRow();
                // The array order must match the column order set in the constructor.
                row.ItemArray = new object[] { calibrationID, compoundName, expectedRT, actualRT, driftRT };
                Rows.Add(row);
                return row;
            }

            /// <summary>
            /// Together with NewRowFromBuilder, this makes NewRow and Select produce
            /// DMRMCalibrationCurveRow objects.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(DMRMCalibrationCurveRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new DMRMCalibrationCurveRow(builder);
            }
        }

        public class DMRMCalibrationCurveRow : DataRow
        {
            internal DMRMCalibrationCurveRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            /// <summary>
            /// The getters cast directly, so a null cell in these columns throws
            /// InvalidCastException.
            /// </summary>
            public double expectedRT { get { return (double)this["expectedRT"]; } }
            public double actualRT { get { return (double)this["actualRT"]; } }
            public double driftRT { get { return (double)this["driftRT"]; } }
        }
    }
}

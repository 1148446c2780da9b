/*
 * Builds a typed DataSet of two tables for the Dynamic MRM editor. Both tables are created in the
 * constructor and kept in fields, so the properties return them without a lookup by name. The
 * method table takes its columns from two parallel arrays and is keyed on ID;
 * AddDynamicMRMMethodRow fills a row by position, and FindByID looks a row up by that key. Method
 * rows expose typed getters, with only AverageDwell and MethodID writable. The statistics table
 * holds plain DataRows of three strings.
 */
using System;
using System.Data;

namespace Agilent.MassSpectrometry.QQQ.UI
{
    /// <summary>
    /// The Dynamic MRM editor's typed data set: DynamicMRMMethod holds one row a transition of the
    /// method (and the split method it goes to), DynamicMRMStatistics the schedule's figures
    /// (name, value and an error text, empty when the value is fine).
    /// </summary>
    public class DataSet : System.Data.DataSet
    {
        private DynamicMRMMethodDataTable _method;
        private DynamicMRMStatisticsDataTable _statistics;

        public DataSet()
        {
            DataSetName = "DataSet";
            _method = new DynamicMRMMethodDataTable();
            _statistics = new DynamicMRMStatisticsDataTable();
            Tables.Add(_method);
            Tables.Add(_statistics);
        }

        public DynamicMRMMethodDataTable DynamicMRMMethod
        {
            get { return _method; }
        }

        public DynamicMRMStatisticsDataTable DynamicMRMStatistics
        {
            get { return _statistics; }
        }

        public class DynamicMRMMethodDataTable : DataTable
        {
            /// <summary>
            /// names and types are parallel: entry i of each defines one column. The ItemArray in
            /// AddDynamicMRMMethodRow lists its values in this same order, so a new column must go
            /// in at the same index in all three places.
            /// </summary>
            static readonly string[] names = { "ID", "CompoundGroup", "CompoundName", "ISTD?", "PrecursorIon", "MS1Res", "ProductIon", "MS2Res",
                "RetentionTime", "RetentionTimeWindow", "IsPrimary", "IsTrigger", "TriggerEntrance", "TriggerDelay", "TriggerWindow", "Threshold",
                "Fragmentor", "CollisionEnergy", "CellAccelerator", "FaimsCF", "FaimsDF", "Polarity", "AverageDwell", "MethodID" };
            static readonly Type[] types = { typeof(int), typeof(string), typeof(string), typeof(bool), typeof(double), typeof(string), typeof(double), typeof(string),
                typeof(double), typeof(double), typeof(bool), typeof(bool), typeof(int), typeof(int), typeof(double), typeof(double),
                typeof(double), typeof(double), typeof(double), typeof(double), typeof(double), typeof(string), typeof(double), typeof(int) };

            public DynamicMRMMethodDataTable()
                : base("DynamicMRMMethod")
            {
                for (int i = 0; i < names.Length; i++)
                    Columns.Add(names[i], types[i]);
                // Making ID the primary key lets Rows.Find work and makes ID unique and non-null.
                // For example, adding a second row with ID 7 throws ConstraintException.
                PrimaryKey = new DataColumn[] { Columns["ID"] };
            }

            public int Count
            {
                get { return Rows.Count; }
            }

            public DynamicMRMMethodRow AddDynamicMRMMethodRow(int ID, string CompoundGroup, string CompoundName, bool ISTD, double PrecursorIon, string MS1Res,
                double ProductIon, string MS2Res, double RetentionTime, double RetentionTimeWindow, bool IsPrimary, bool IsTrigger, int TriggerEntrance,
                int TriggerDelay, double TriggerWindow, double Threshold, double Fragmentor, double CollisionEnergy, double CellAccelerator,
                double FaimsCF, double FaimsDF, string Polarity, double AverageDwell, int MethodID)
            {
                DynamicMRMMethodRow row = (DynamicMRMMethodRow)NewRow();
                // Values are matched to columns by position and converted to the column types. A
                // value that cannot be converted makes this assignment throw before the row is
                // added.
                row.ItemArray = new object[] { ID, CompoundGroup, CompoundName, ISTD, PrecursorIon, MS1Res, ProductIon, MS2Res, RetentionTime,
                    RetentionTimeWindow, IsPrimary, IsTrigger, TriggerEntrance, TriggerDelay, TriggerWindow, Threshold, Fragmentor, CollisionEnergy,
                    CellAccelerator, FaimsCF, FaimsDF, Polarity, AverageDwell, MethodID };
                // The row joins the table only here, and this is where the ID key is checked.
                // NewRow alone leaves the row detached.
                Rows.Add(row);
                return row;
            }

            public DynamicMRMMethodRow FindByID(int ID)
            {
                // Returns null when no row has this ID, because Rows.Find gives null and casting
                // null succeeds.
                return (DynamicMRMMethodRow)Rows.Find(ID);
            }

            protected override Type GetRowType()
            {
                return typeof(DynamicMRMMethodRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new DynamicMRMMethodRow(builder);
            }
        }

        public class DynamicMRMMethodRow : DataRow
        {
            internal DynamicMRMMethodRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            /// <summary>
            /// These getters cast the stored object directly, so a DBNull cell makes them throw
            /// InvalidCastException. Rows built by AddDynamicMRMMethodRow have a value in every
            /// value-type column.
            /// </summary>
            public int ID { get { return (int)this["ID"]; } }
            public string CompoundName { get { return (string)this["CompoundName"]; } }
            public double PrecursorIon { get { return (double)this["PrecursorIon"]; } }
            public double ProductIon { get { return (double)this["ProductIon"]; } }
            public double RetentionTime { get { return (double)this["RetentionTime"]; } }
            public double RetentionTimeWindow { get { return (double)this["RetentionTimeWindow"]; } }
            public bool IsPrimary { get { return (bool)this["IsPrimary"]; } }
            public string Polarity { get { return (string)this["Polarity"]; } }
            public double AverageDwell { get { return (double)this["AverageDwell"]; } set { this["AverageDwell"] = value; } }
            public int MethodID { get { return (int)this["MethodID"]; } set { this["MethodID"] = value; } }
        }

        public class DynamicMRMStatisticsDataTable : DataTable
        {
            public DynamicMRMStatisticsDataTable()
                : base("DynamicMRMStatistics")
            {
                Columns.Add("Name", typeof(string));
                Columns.Add("Value", typeof(string));
                Columns.Add("_error", typeof(string));
            }

            public DataRow AddDynamicMRMStatisticsRow(string Name, string Value, string _error)
            {
                // Rows.Add with values creates the row, fills Name, Value and _error in column
                // order, and returns the new row.
                return Rows.Add(Name, Value, _error);
            }
        }
    }
}

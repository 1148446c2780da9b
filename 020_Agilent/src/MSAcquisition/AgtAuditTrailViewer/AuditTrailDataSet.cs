/*
 * Defines a typed data set with one table, AuditTrail, holding version, user, time and reason, all
 * as strings. The table keeps its DataColumn objects in properties, and each AuditTrailRow reads
 * and writes through them instead of looking columns up by name. The two overrides make NewRow and
 * Select produce AuditTrailRow objects.
 */
using System.Data;

namespace Agilent.MSAcquisition.AgtAuditTrailViewer
{
    /// <summary>
    /// Typed data set of the viewer's version grid: one AuditTrail table, a row for each version of a
    /// method's Versions\AuditTrail.xml (columns named as that file's elements).
    /// </summary>
    public class AuditTrailDataSet : DataSet
    {
        /// <summary>
        /// Created once in the constructor; the AuditTrail property always returns this same table.
        /// </summary>
        private readonly AuditTrailDataTable m_AuditTrail;

        public AuditTrailDataSet()
        {
            DataSetName = "AuditTrailDataSet";
            m_AuditTrail = new AuditTrailDataTable();
            Tables.Add(m_AuditTrail);
        }

        public AuditTrailDataTable AuditTrail
        {
            get { return m_AuditTrail; }
        }

        public class AuditTrailDataTable : DataTable
        {
            public AuditTrailDataTable() : base("AuditTrail")
            {
                // The column objects are saved at creation so rows can index by column directly.
                VersionColumn = Columns.Add("Version", typeof(string));
                UserNameColumn = Columns.Add("UserName", typeof(string));
                // DateTime is a string column, so values are kept as text with no parsing or
                // culture conversion.
                DateTimeColumn = Columns.Add("DateTime", typeof(string));
                ReasonColumn = Columns.Add("Reason", typeof(string));
            }

            public DataColumn VersionColumn { get; private set; }

            public DataColumn UserNameColumn { get; private set; }

            public DataColumn DateTimeColumn { get; private set; }

            public DataColumn ReasonColumn { get; private set; }

            public AuditTrailRow NewAuditTrailRow()
            {
                return (AuditTrailRow)NewRow();
            }

            public void AddAuditTrailRow(AuditTrailRow row)
            {
                Rows.Add(row);
            }

            /// <summary>
            /// These two overrides make NewRow, Select and the table's rows produce AuditTrailRow
            /// objects, which the cast in NewAuditTrailRow relies on.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new AuditTrailRow(builder);
            }

            protected override System.Type GetRowType()
            {
                return typeof(AuditTrailRow);
            }
        }

        public class AuditTrailRow : DataRow
        {
            private readonly AuditTrailDataTable m_Table;

            internal AuditTrailRow(DataRowBuilder builder) : base(builder)
            {
                // The cast holds because only AuditTrailDataTable creates AuditTrailRow objects,
                // the constructor being internal.
                m_Table = (AuditTrailDataTable)Table;
            }

            public string Version
            {
                // A direct string cast, so reading a null cell throws InvalidCastException.
                get { return (string)this[m_Table.VersionColumn]; }
                set { this[m_Table.VersionColumn] = value; }
            }

            public string UserName
            {
                get { return (string)this[m_Table.UserNameColumn]; }
                set { this[m_Table.UserNameColumn] = value; }
            }

            public string DateTime
            {
                get { return (string)this[m_Table.DateTimeColumn]; }
                set { this[m_Table.DateTimeColumn] = value; }
            }

            public string Reason
            {
                get { return (string)this[m_Table.ReasonColumn]; }
                set { this[m_Table.ReasonColumn] = value; }
            }
        }
    }
}

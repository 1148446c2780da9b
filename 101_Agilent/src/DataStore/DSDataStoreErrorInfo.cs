/*
 * Holds one ExceptionInfo row for each exception, with its type, message, stack trace and target
 * method as plain strings.
 */
using System.Data;

namespace Agilent.DataStore
{
    /// <summary>
    /// Typed data set carrying a data store error's chain of exceptions, outermost first.
    /// </summary>
    public class DSDataStoreErrorInfo : DataSet
    {
        public DSDataStoreErrorInfo()
        {
            DataSetName = "DSDataStoreErrorInfo";
            // No primary key is set, so rows may repeat, and they come back in the order they were
            // added.
            Tables.Add(new ExceptionInfoDataTable());
        }

        public ExceptionInfoDataTable ExceptionInfo { get { return (ExceptionInfoDataTable)Tables["ExceptionInfo"]; } }

        public override SchemaSerializationMode SchemaSerializationMode { get; set; }

        public class ExceptionInfoDataTable : TypedTable<ExceptionInfoRow>
        {
            /// <summary>
            /// The columns are given as name and type pairs, and the row properties below find them
            /// by these exact names.
            /// </summary>
            public ExceptionInfoDataTable() : base("ExceptionInfo", "ExceptionType", typeof(string), "Message", typeof(string), "StackTrace", typeof(string),
                "TargetSiteMethod", typeof(string)) { }

            public ExceptionInfoRow NewExceptionInfoRow() { return (ExceptionInfoRow)NewRow(); }

            public void AddExceptionInfoRow(ExceptionInfoRow row) { Rows.Add(row); }
        }

        public class ExceptionInfoRow : TypedRow
        {
            internal ExceptionInfoRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// A column left unset, such as a missing stack trace, reads back as null, since Get
            /// turns DBNull into the type's default.
            /// </summary>
            public string ExceptionType { get { return Get<string>(); } set { Set(value); } }

            public string Message { get { return Get<string>(); } set { Set(value); } }

            public string StackTrace { get { return Get<string>(); } set { Set(value); } }

            public string TargetSiteMethod { get { return Get<string>(); } set { Set(value); } }
        }
    }
}

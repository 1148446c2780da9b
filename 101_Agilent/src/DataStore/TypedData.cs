using System;
using System.Data;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace Agilent.DataStore
{
    /// <summary>
    /// Table of the part's typed data sets: made of (name, type) column pairs, its rows are TRow.
    /// </summary>
    [Serializable]
    public class TypedTable<TRow> : TypedTableBase<TRow> where TRow : DataRow
    {
        protected TypedTable(string tableName, params object[] columns)
        {
            TableName = tableName;
            for (int i = 0; i < columns.Length; i += 2)
            {
                Columns.Add((string)columns[i], (Type)columns[i + 1]);
            }
        }

        /// <summary>A table crossing into another application domain is made again from its serialized form.</summary>
        protected TypedTable(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public int Count { get { return Rows.Count; } }

        public TRow this[int index] { get { return (TRow)Rows[index]; } }

        protected override Type GetRowType()
        {
            return typeof(TRow);
        }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            return (DataRow)Activator.CreateInstance(typeof(TRow), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { builder }, null);
        }

        protected override DataTable CreateInstance()
        {
            return (DataTable)Activator.CreateInstance(GetType(), true);
        }
    }

    /// <summary>
    /// Row of the part's typed data sets: a column is read and written under its property's name; DBNull reads as the
    /// type's default, null writes as DBNull.
    /// </summary>
    public class TypedRow : DataRow
    {
        protected TypedRow(DataRowBuilder builder) : base(builder) { }

        protected T Get<T>([CallerMemberName] string column = null)
        {
            return IsNull(column) ? default(T) : (T)this[column];
        }

        protected void Set(object value, [CallerMemberName] string column = null)
        {
            this[column] = value ?? DBNull.Value;
        }
    }
}

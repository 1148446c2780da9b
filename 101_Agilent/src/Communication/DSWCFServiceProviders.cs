/*
 * Holds one row for each WCF service provider in a single table keyed by ServiceProviderName. A
 * caller makes a row with NewWCFServiceProviderInfoRow, fills its three strings and adds it with
 * AddWCFServiceProviderInfoRow.
 */
using System.Data;
using Agilent.DataStore;

namespace Agilent.Communication
{
    /// <summary>
    /// Typed data set of the WCFServiceProviders configuration section: the assembly and class of each WCF service provider.
    /// </summary>
    public class DSWCFServiceProviders : DataSet
    {
        public DSWCFServiceProviders()
        {
            DataSetName = "DSWCFServiceProviders";
            Tables.Add(new WCFServiceProviderInfoDataTable());
            // With this key, adding a second row with an existing ServiceProviderName throws a
            // ConstraintException while constraints are enforced.
            WCFServiceProviderInfo.PrimaryKey = new[] { WCFServiceProviderInfo.Columns["ServiceProviderName"] };
        }

        public WCFServiceProviderInfoDataTable WCFServiceProviderInfo { get { return (WCFServiceProviderInfoDataTable)Tables["WCFServiceProviderInfo"]; } }

        public override SchemaSerializationMode SchemaSerializationMode { get; set; }

        public class WCFServiceProviderInfoDataTable : TypedTable<WCFServiceProviderInfoRow>
        {
            public WCFServiceProviderInfoDataTable() : base("WCFServiceProviderInfo", "ServiceProviderName", typeof(string), "AssemblyName", typeof(string),
                "ClassName", typeof(string)) { }

            public WCFServiceProviderInfoRow NewWCFServiceProviderInfoRow() { return (WCFServiceProviderInfoRow)NewRow(); }

            public void AddWCFServiceProviderInfoRow(WCFServiceProviderInfoRow row) { Rows.Add(row); }
        }

        public class WCFServiceProviderInfoRow : TypedRow
        {
            internal WCFServiceProviderInfoRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// Get and Set take the column name from the property name, so renaming one of these
            /// properties breaks its column; a null written is stored as DBNull and reads back as
            /// null.
            /// </summary>
            public string ServiceProviderName { get { return Get<string>(); } set { Set(value); } }

            public string AssemblyName { get { return Get<string>(); } set { Set(value); } }

            public string ClassName { get { return Get<string>(); } set { Set(value); } }
        }
    }
}

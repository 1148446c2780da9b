/*
 * Declares a typed DataSet with one table, Parameter, built in the constructor: four string
 * columns that identify a device resource and two bool display flags. Rows come back as
 * ParameterRow, whose properties read and write the cells by column name and whose IsXNull methods
 * report empty cells. The Parameter property finds the table by its name, so the constructor must
 * add the table before that property is used.
 */
using System;
using System.Data;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyResourceIdConfigMgr
{
  /// <summary>
  /// Typed data set of the ResourceIDConfig.xml files: one Parameter row a device resource ID.
  /// </summary>
  public class DSResourceIDConfig : DataSet
  {
    public DSResourceIDConfig()
    {
      DataSetName = "DSResourceIDConfig";
      Tables.Add(new ParameterDataTable());
    }

    public ParameterDataTable Parameter
    {
      // The table is found by the name set in ParameterDataTable. If the two names ever differ,
      // the indexer finds no table and this returns null.
      get { return (ParameterDataTable)Tables["Parameter"]; }
    }

    public class ParameterDataTable : TypedTableBase<ParameterRow>
    {
      public ParameterDataTable()
      {
        TableName = "Parameter";
        foreach (string column in new[] { "DeviceName", "ResourceID", "ResourceName", "DisplayName" })
          Columns.Add(column, typeof(string));
        Columns.Add("ActualsHidden", typeof(bool));
        Columns.Add("ActualsAllowLimit", typeof(bool));
      }

      protected override Type GetRowType() { return typeof(ParameterRow); }

      /// <summary>
      /// This makes NewRow and ReadXml create ParameterRow objects, so casting this table's rows to
      /// ParameterRow succeeds.
      /// </summary>
      protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ParameterRow(builder); }
    }

    public class ParameterRow : DataRow
    {
      internal ParameterRow(DataRowBuilder builder) : base(builder) { }

      public string DeviceName { get { return this.Field<string>("DeviceName"); } }
      public string ResourceID { get { return this.Field<string>("ResourceID"); } }
      public string ResourceName { get { return this.Field<string>("ResourceName"); } set { this["ResourceName"] = value; } }
      public string DisplayName { get { return this.Field<string>("DisplayName"); } set { this["DisplayName"] = value; } }
      /// <summary>
      /// Field&lt;bool&gt; throws on an empty cell, so check IsActualsHiddenNull first when a row
      /// may lack the value. The string getters return null instead of throwing.
      /// </summary>
      public bool ActualsHidden { get { return this.Field<bool>("ActualsHidden"); } set { this["ActualsHidden"] = value; } }
      public bool ActualsAllowLimit { get { return this.Field<bool>("ActualsAllowLimit"); } set { this["ActualsAllowLimit"] = value; } }

      public bool IsDeviceNameNull() { return IsNull("DeviceName"); }
      public bool IsResourceIDNull() { return IsNull("ResourceID"); }
      public bool IsResourceNameNull() { return IsNull("ResourceName"); }
      public bool IsDisplayNameNull() { return IsNull("DisplayName"); }
      public bool IsActualsHiddenNull() { return IsNull("ActualsHidden"); }
      public bool IsActualsAllowLimitNull() { return IsNull("ActualsAllowLimit"); }
    }
  }
}

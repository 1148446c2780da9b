/*
 * Maps worklist column names onto fields of SWkl_SampleAttributeInfo and reads those fields as
 * text. The constructor fills three case-insensitive tables: column name to field name, two older
 * column names to current ones, and reserved names. IsSystemColum decides whether a column counts
 * as mapped, first resolving renamed names through GetActualSysColumnName. The two-argument
 * GetStringValue finds the field by name through reflection, reads it from the sample and converts
 * it with the static overload into a culture-invariant string. Each method wraps its work in
 * TraceMe entry and exit calls, and exceptions are traced before being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using AGTPICWORKLISTLib;

namespace Agilent.MassSpectrometry.LCMSAcquisition.MidaZo
{
  /// <summary>
  /// This class defines names of Standard/Fixed/System columns in Agilent Mass Spectrometry worklist.
  /// </summary>
  internal class WklsColumnsMgr
  {
    /// <summary>
    /// These texts are the keys of the constructor's tables; they must match incoming system names
    /// exactly, apart from letter case.
    /// </summary>
    public const string SampleID = "Sample ID";
    public const string SampleName = "Sample Name";
    public const string RackCode = "Rack Code";
    public const string RackPosition = "Rack Position";
    public const string PlateCode = "Plate Code";
    public const string PlatePosition = "Plate Position";
    public const string SamplePosition = "Sample Position";
    public const string AcqMethod = "Method";
    public const string DAMethod = "Override DA Method";
    public const string DataFileName = "Data File";
    public const string SampleType = "Sample Type";
    public const string MethodExecutionType = "Method Type";
    public const string BalanceType = "Balance Override";
    /// <summary>
    /// InjectionPerLocation and Info are not added to _systemNameMap, so IsSystemColum returns
    /// false for them and GetStringValue throws for them.
    /// </summary>
    public const string InjectionPerLocation = "# Inj/Position";
    public const string InjectionVolume = "Inj Vol (µl)";
    public const string EquilibrationTime = "Equilib Time (min)";
    public const string DilutionFactor = "Dilution";
    public const string WeightPerVolume = "Wt/Vol";
    public const string Description = "Comment";
    public const string Barcode = "Barcode";
    public const string Reserved1 = "Reserved1";
    public const string Reserved2 = "Reserved2";
    public const string Reserved3 = "Reserved3";
    public const string Reserved4 = "Reserved4";
    public const string Reserved5 = "Reserved5";
    public const string Reserved6 = "Reserved6";
    public const string CalibLevelName = "Level Name";
    public const string SampleGroup = "SampleGroup";
    public const string SampleInformation = "SampleInformation";
    public const string Info = "Info.";

    /// <summary>
    /// Maps a column name to the public field name on SWkl_SampleAttributeInfo; with
    /// OrdinalIgnoreCase, "sample id" finds "Sample ID".
    /// </summary>
    private Dictionary<string, string> _systemNameMap;
    /// <summary>
    /// Maps older column names to the current constants, so older worklists still resolve.
    /// </summary>
    private Dictionary<string, string> _renamedSysNameColumnMap;
    /// <summary>
    /// Only membership matters here; each key is stored as its own value.
    /// </summary>
    private Dictionary<string, string> _ignoreSysColumns;

    /// <summary>
    /// Read once per instance, so repeated lookups avoid calling GetFields again.
    /// </summary>
    private FieldInfo[] _sampleAttribFields;

    public WklsColumnsMgr()
    {
      _sampleAttribFields = typeof(SWkl_SampleAttributeInfo).GetFields();

      _systemNameMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
      // The field names must match the structure's fields exactly, because GetStringValue compares
      // them case-sensitively; a misspelt name throws there. Dictionary.Add throws on a duplicate
      // key, including keys that differ only in letter case.
      _systemNameMap.Add(SampleID, "m_bstrSampleID");
      _systemNameMap.Add(SampleName, "m_bstrSampleName");
      _systemNameMap.Add(RackCode, "m_bstrRackCode");
      _systemNameMap.Add(RackPosition, "m_bstrRackPosition");
      _systemNameMap.Add(PlateCode, "m_bstrPlateCode");
      _systemNameMap.Add(PlatePosition, "m_bstrPlatePosition");
      _systemNameMap.Add(SamplePosition, "m_bstrSamplePosition");
      _systemNameMap.Add(AcqMethod, "m_bstrAcqMethod");
      _systemNameMap.Add(DAMethod, "m_bstrDAMethod");
      _systemNameMap.Add(DataFileName, "m_bstrDataFileName");
      _systemNameMap.Add(SampleType, "m_bstrSampleType");
      _systemNameMap.Add(MethodExecutionType, "m_bstrMethodExecutionType");      
      _systemNameMap.Add(BalanceType, "m_bstrBalanceType");
      // The m_d fields hold doubles, so the static GetStringValue formats them invariantly; 2.5
      // becomes "2.5" and never "2,5".
      _systemNameMap.Add(InjectionVolume, "m_dInjectionVolume");
      _systemNameMap.Add(EquilibrationTime, "m_dEquilibrationTime");
      _systemNameMap.Add(DilutionFactor, "m_dDilutionFactor");
      _systemNameMap.Add(WeightPerVolume, "m_dWeightPerVolume");
      _systemNameMap.Add(Description, "m_bstrDescription");
      _systemNameMap.Add(Barcode, "m_bstrBarcode");
      _systemNameMap.Add(CalibLevelName, "m_bstrCalibLevelName");
      _systemNameMap.Add(SampleGroup, "m_bstrSampleGroup");
      _systemNameMap.Add(SampleInformation, "m_bstrSampleInformation");

      _renamedSysNameColumnMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
      // Example: "acq method" resolves to "Method", which maps to "m_bstrAcqMethod".
      _renamedSysNameColumnMap.Add("Acq Method", AcqMethod);
      _renamedSysNameColumnMap.Add("DA Method", DAMethod);

      _ignoreSysColumns = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
      _ignoreSysColumns.Add(Reserved1, Reserved1);
      _ignoreSysColumns.Add(Reserved2, Reserved2);
      _ignoreSysColumns.Add(Reserved3, Reserved3);
      _ignoreSysColumns.Add(Reserved4, Reserved4);
      _ignoreSysColumns.Add(Reserved5, Reserved5);
      _ignoreSysColumns.Add(Reserved6, Reserved6);
    }

    /// <summary>
    /// Checks weather the user column is part of system columns or not.
    /// </summary>
    /// <param name="attribInfo"> SWkl_AttributeInfo.</param>
    /// <returns>true if the user column is part of system columns else false.</returns>
    public bool IsSystemColum(SWkl_AttributeInfo attribInfo)
    {
      const string methodName = "WklsColumnsMgr.IsSystemColum";
      TraceMe.Entry(5, methodName);

      try
      {
        // Attributes of acquisition-method type are rejected before any name lookup, whatever
        // their name.
        if (attribInfo.m_enumAttrType == EnumAttributeType.EnumAcqMethodAttribute)
        {
          return false;
        }

        // Resolving old names first lets "DA Method" be accepted as "Override DA Method".
        string sysColumName = GetActualSysColumnName(attribInfo.m_bstrAttrSystemName);

        if (!_systemNameMap.ContainsKey(sysColumName))
        {
          // An unmapped name gives a warning and false instead of an exception, unlike the
          // two-argument GetStringValue.
          TraceMe.TraceWarning(1, methodName, "Ignoring system column '{0}' of EnumAttributeType '{1}' (AttributeID: '{2}') as its mapping is not defeined.", sysColumName, attribInfo.m_enumAttrType, attribInfo.m_lAttributeID.ToString(CultureInfo.InvariantCulture));
          return false;
        }

        if (_ignoreSysColumns.ContainsKey(sysColumName))
        {
          return false;
        }

        return true;
      }
      catch (Exception ex)
      {
        // For example, a null m_bstrAttrSystemName makes the dictionary lookup throw
        // ArgumentNullException; "throw;" keeps the original stack trace.
        TraceMe.TraceException(1, methodName, ex);
        throw;
      }
      finally
      {
        TraceMe.Exit(5, methodName);
      }
    }

    /// <summary>
    /// Gets the actual system column name if it has been renamed in system columns.
    /// </summary>
    /// <param name="oldSysColumnName">Old System Column Name.</param>
    /// <returns>Actual System Column Name defined by WklsColumnsMgr with old name a key.</returns>
    public string GetActualSysColumnName(string oldSysColumnName)
    {
      const string methodName = "WklsColumnsMgr.GetActualSysColumnName";
      TraceMe.Entry(5, methodName);

      try
      {
        string actualSysColName;
        // A name that is not in the renamed map comes back unchanged, so current names pass
        // straight through.
        if (_renamedSysNameColumnMap.TryGetValue(oldSysColumnName, out actualSysColName))
        {
          return actualSysColName;
        }

        return oldSysColumnName;
      }
      catch (Exception ex)
      {
        TraceMe.TraceException(1, methodName, ex);
        throw;
      }
      finally
      {
        TraceMe.Exit(5, methodName);
      }
    }

    /// <summary>
    /// Returns the sample's value for the column as a culture-invariant string, or null when the
    /// field holds null; it throws InvalidOperationException when the column or its field cannot be
    /// resolved.
    /// </summary>
    public string GetStringValue(SWkl_AttributeInfo attribInfo, SWkl_SampleAttributeInfo sampleAttrInfo)
    {
      const string methodName = "WklsColumnsMgr.GetStringValue(2arg)";
      TraceMe.Entry(5, methodName);

      try
      {
        string sysName;
        // Two-step lookup: try the name directly, then through the renamed map. "Acq Method"
        // misses the first table, becomes "Method" and then maps to "m_bstrAcqMethod". Both
        // failure paths report the name that was passed in.
        if (!_systemNameMap.TryGetValue(attribInfo.m_bstrAttrSystemName, out sysName))
        {
          string standardColName;
          if (!_renamedSysNameColumnMap.TryGetValue(attribInfo.m_bstrAttrSystemName, out standardColName))
          {
            string exMsg =
                string.Format(
                    "Failed to map worklist system column '{0}' to SWkl_SampleAttributeInfo member.",
                    attribInfo.m_bstrAttrSystemName);

            throw new InvalidOperationException(exMsg);
          }
          if (!_systemNameMap.TryGetValue(standardColName, out sysName))
          {
            string exMsg =
                string.Format(
                    "Failed to map worklist system column '{0}' to SWkl_SampleAttributeInfo member.",
                    attribInfo.m_bstrAttrSystemName);

            throw new InvalidOperationException(exMsg);
          }
        }

        // Ordinal, case-sensitive comparison, unlike the case-insensitive column tables.
        FieldInfo sysNameField = _sampleAttribFields.FirstOrDefault(f => string.Equals(f.Name, sysName, StringComparison.Ordinal));
        if (sysNameField == null)
        {
          string eMsg =
              string.Format(
                  "Sample info XML creation failed because field '{0}' is not present on SWkl_SampleAttributeInfo structure. Field '{0}' is mapped with worklist column '{1}'.",
                  sysName, attribInfo.m_bstrAttrSystemName);

          throw new InvalidOperationException(eMsg);
        }

        // Reads the named field from the sample passed in; the static overload then converts it.
        object val = sysNameField.GetValue(sampleAttrInfo);
        var str = GetStringValue(val);
        return str;
      }
      catch (Exception ex)
      {
        TraceMe.TraceException(1, methodName, ex);
        throw;
      }
      finally
      {
        TraceMe.Exit(5, methodName);
      }
    }

    /// <summary>
    /// Gets InvaliantCulture sensitive string value.
    /// </summary>
    public static string GetStringValue(object value)
    {
      const string methodName = "WklsColumnsMgr.GetStringValue";
      TraceMe.Entry(5, methodName);

      try
      {
        // Null stays null rather than becoming an empty string.
        if (value == null)
          return null;

        if (value is string)
          return (string)value;

        var valType = value.GetType();

        // The listed numeric types are formatted with InvariantCulture, so 1234.5 gives "1234.5"
        // under any current culture.
        if (valType.IsValueType)
        {
          if (valType.Equals(typeof(double)))
            return ((double)value).ToString(CultureInfo.InvariantCulture);
          if (valType.Equals(typeof(int)))
            return ((int)value).ToString(CultureInfo.InvariantCulture);
          if (valType.Equals(typeof(short)))
            return ((short)value).ToString(CultureInfo.InvariantCulture);
          if (valType.Equals(typeof(long)))
            return ((long)value).ToString(CultureInfo.InvariantCulture);
          if (valType.Equals(typeof(float)))
            return ((float)value).ToString(CultureInfo.InvariantCulture);
          if (valType.Equals(typeof(ushort)))
            return ((ushort)value).ToString(CultureInfo.InvariantCulture);
          if (valType.Equals(typeof(uint)))
            return ((uint)value).ToString(CultureInfo.InvariantCulture);
          if (valType.Equals(typeof(ulong)))
            return ((ulong)value).ToString(CultureInfo.InvariantCulture);
          if (valType.Equals(typeof(decimal)))
            return ((decimal)value).ToString(CultureInfo.InvariantCulture);
        }

        // Values of any other type, such as bool, byte, enums or DateTime, use their own
        // ToString(), which may depend on the current culture.
        return value.ToString();
      }
      catch (Exception ex)
      {
        TraceMe.TraceException(1, methodName, ex);
        throw;
      }
      finally
      {
        TraceMe.Exit(5, methodName);
      }
    }
  }
}

/*
 * Holds the description of an RDL report template (its file, folder and schema paths, nested
 * sub-report templates and named parameters) and defines the parameter type, which carries a name,
 * string values and a visibility flag. The template's collections are created lazily on first
 * access, so a template whose sub-report list was never read reports none through
 * GetSubReportTemplates. Parameters copy their values on construction and again when explicitly
 * cast to the WinForms ReportParameter.
 */
using System;
using System.Collections.Generic;
using Microsoft.Reporting.WinForms;
using System.Linq;

namespace Agilent.MassSpectrometry.Reporting
{
   internal class RdlReportTemplate : IRdlReportTemplate
   {
      #region Data members
      List<IRdlReportTemplate> _subReports;
      List<RdlReportParameter> _parameters;
      #endregion

      /// <summary>
      /// Creates the list on first read with room for two entries; reading this property is what
      /// lets GetSubReportTemplates return an array instead of null.
      /// </summary>
      internal List<IRdlReportTemplate> SubReports
      {
         get
         {
            if (_subReports == null)
            {
               return _subReports = new List<IRdlReportTemplate>(2);
            }
            return _subReports;
         }
      }
      #region IRdlReportTemplate Members
      public string FileName { get; set; }
      public string Description { get; set; }
      public string RdlFolderPath { get; set; }
      public string RdlXsdPath { get; set; }
      public string XslPath { get; set; }
      public IRdlReportTemplate[] GetSubReportTemplates()
      {
         // Returns null, not an empty array, while SubReports has never been read; after that it
         // returns a copy, so changes to the returned array do not reach the template.
         if (_subReports == null)
            return null;
         return _subReports.ToArray();
      }
      public List<RdlReportParameter> Parameters
      {
         get
         {
            if (_parameters == null)
            {
               // Created on first access, so this getter never returns null.
               return _parameters = new List<RdlReportParameter>();
            }
            return _parameters;
         }
      }
      #endregion
      public override string ToString()
      {
         if (!string.IsNullOrEmpty(FileName))
         {
            return string.Format("[Template - {0}]", FileName);
         }
         return "[Invalid Report Template]";
      }
   }
   [Serializable]
   public sealed class RdlReportParameter
   {
      /// <summary>
      /// Starts every parameter with an empty name, no values and visible set to true; the other
      /// constructors chain here before applying their arguments.
      /// </summary>
      public RdlReportParameter()
      {
         _name = string.Empty;
         _values = new string[0];
         _visible = true;
      }
      public RdlReportParameter(string name)
         : this(name, new string[0])
      {
      }
      public RdlReportParameter(string name, string value)
         : this(name, new[] { value })
      {
      }
      public RdlReportParameter(string name, string value, bool visible)
         : this(name, new[] { value }, visible)
      {
      }
      public RdlReportParameter(string name, string[] values)
         : this(name, values, true)
      {
      }
      /// <summary>
      /// Runs the default constructor first, then validates; the values array is copied, so later
      /// edits to the caller's array leave this parameter unchanged.
      /// </summary>
      public RdlReportParameter(string name, string[] values, bool visible)
         : this()
      {
         if (name == null) throw new ArgumentNullException("name");
         if (values == null) throw new ArgumentNullException("values");

         Name = name;
         _values = values.ToArray();
         Visible = visible;
      }

      #region Data members
      private string _name;
      private string[] _values;
      private bool _visible;
      #endregion

      #region Properties
      public string Name
      {
         get
         {
            return _name;
         }
         set
         {
            if (value == null)
               throw new ArgumentNullException("value");
            _name = value;
         }
      }
      public string[] Values
      {
         get
         {
            // Returns the stored array itself, and the setter keeps the caller's array without
            // copying, unlike the constructor.
            return _values;
         }
         set
         {
            if (value == null)
               throw new ArgumentNullException("value");
            _values = value;
         }
      }
      public bool Visible
      {
         get
         {
            return _visible;
         }
         set
         {
            _visible = value;
         }
      }
      #endregion

      // explicit cast between Rdl/WinForms parameters
      public static explicit operator Microsoft.Reporting.WinForms.ReportParameter(RdlReportParameter param)
      {
         // A null parameter casts to a null ReportParameter instead of throwing.
         if (param == null)
         {
            return null;
         }

         // Copies the values so the resulting ReportParameter does not share this parameter's
         // array.
         var valuesCopy = param._values != null ? param._values.ToArray() : new string[0];
         return new ReportParameter(param._name, valuesCopy, param._visible);
      }
   }
}

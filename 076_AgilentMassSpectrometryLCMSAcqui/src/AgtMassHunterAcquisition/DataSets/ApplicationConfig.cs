/*
 * Builds a typed DataSet for an application configuration with five tables. Application is keyed
 * by ApplicationId, and Menu is keyed by MenuId. SupportedPane, SupportedContext and SupportedMenu
 * are tied to Application through named relations on ApplicationId. The generic Table<TRow> makes
 * each table create its own row class, so rows read from any table can be cast to typed rows whose
 * properties wrap the column indexer. Columns that may hold DBNull have Is...Null methods, which
 * must be checked before the casting properties are read, because casting DBNull throws
 * InvalidCastException.
 */
using System;
using System.Data;
using System.Linq;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.DataSets
{
    /// <summary>
    /// Typed data set of an application's .appconfig file: the applications (modes) with the panes,
    /// contexts and menus each supports, and the menu definitions.
    /// </summary>
    public class ApplicationConfig : DataSet
    {
        /// <summary>
        /// Application must be added before the relation loop, because the Application property
        /// looks it up by name. The relations pass createConstraints false, so no foreign-key or
        /// unique constraint is added. A child row whose ApplicationId has no matching Application
        /// row is therefore accepted.
        /// </summary>
        public ApplicationConfig()
        {
            DataSetName = "ApplicationConfig";
            Tables.Add(new ApplicationDataTable());
            Tables.Add(new Table<SupportedPaneRow>("SupportedPane", "ApplicationId", "PaneId"));
            Tables.Add(new Table<SupportedContextRow>("SupportedContext", "ApplicationId"));
            Tables.Add(new Table<SupportedMenuRow>("SupportedMenu", "ApplicationId", "MenuId", "ParentMenuId", "PaneID", "CommandID", "Parameters"));
            // MenuOrder is added here because the Table constructor only creates string columns.
            Tables["SupportedMenu"].Columns.Add("MenuOrder", typeof(int));
            Tables.Add(new MenuDataTable());
            // The relation names built here are the ones ApplicationRow passes to GetChildRows, so
            // renaming one side alone breaks the child lookups.
            foreach (string child in new[] { "SupportedPane", "SupportedContext", "SupportedMenu" })
                Relations.Add("Application_" + child, Application.Columns["ApplicationId"], Tables[child].Columns["ApplicationId"], false);
        }

        /// <summary>
        /// The cast holds because the constructor registered an ApplicationDataTable under this
        /// name. The lookup runs on every access.
        /// </summary>
        public ApplicationDataTable Application { get { return (ApplicationDataTable)Tables["Application"]; } }

        public MenuDataTable Menu { get { return (MenuDataTable)Tables["Menu"]; } }

        /// <summary>A table whose rows are of the typed row class TRow.</summary>
        public class Table<TRow> : DataTable where TRow : DataRow
        {
            /// <summary>
            /// Every listed column is typed string, and no key is set here. The Application and
            /// Menu tables add their own primary keys.
            /// </summary>
            public Table(string name, params string[] stringColumns) : base(name)
            {
                foreach (string column in stringColumns)
                    Columns.Add(column, typeof(string));
            }

            protected override Type GetRowType() { return typeof(TRow); }

            /// <summary>
            /// Every row the table creates goes through this method, whether from NewRow or from
            /// loading data. TRow therefore needs a public constructor taking a DataRowBuilder, as
            /// every row class below has, or Activator throws.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return (DataRow)Activator.CreateInstance(typeof(TRow), builder); }
        }

        public class ApplicationDataTable : Table<ApplicationRow>
        {
            public ApplicationDataTable() : base("Application", "ApplicationId", "ApplicationName", "HelpFile")
            {
                // Flag columns are bool and may be DBNull until set. ApplicationRow pairs each one
                // with an Is...Null check.
                foreach (string flag in new[] { "ComplianceSupported", "ContextSupported", "LayoutSupported", "ConsoleMenusSupported", "ConsoleToolbarSupported", "DisableHwAccelerationOfWPF" })
                    Columns.Add(flag, typeof(bool));
                // The primary key makes ApplicationId unique and non-null. It lets Rows.Find work,
                // and a duplicate id is rejected with a ConstraintException.
                PrimaryKey = new[] { Columns["ApplicationId"] };
            }

            /// <summary>
            /// Returns null when no row has this id.
            /// </summary>
            public ApplicationRow FindByApplicationId(string applicationId) { return (ApplicationRow)Rows.Find(applicationId); }
        }

        public class MenuDataTable : Table<MenuRow>
        {
            public MenuDataTable() : base("Menu", "MenuId", "AssemblyName", "ClassName", "ShortcutKey")
            {
                // MenuId becomes unique and non-null, which FindByMenuId relies on.
                PrimaryKey = new[] { Columns["MenuId"] };
            }

            public MenuRow FindByMenuId(string menuId) { return (MenuRow)Rows.Find(menuId); }
        }

        public class ApplicationRow : DataRow
        {
            public ApplicationRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// There is no IsApplicationIdNull, because the primary key never allows a null id.
            /// </summary>
            public string ApplicationId { get { return (string)this["ApplicationId"]; } }
            public string ApplicationName { get { return (string)this["ApplicationName"]; } }
            public string HelpFile { get { return (string)this["HelpFile"]; } }
            /// <summary>
            /// Unboxing DBNull to bool throws, so call the matching Is...Null method first on rows
            /// where the flag may be unset.
            /// </summary>
            public bool ComplianceSupported { get { return (bool)this["ComplianceSupported"]; } }
            public bool ContextSupported { get { return (bool)this["ContextSupported"]; } }
            public bool LayoutSupported { get { return (bool)this["LayoutSupported"]; } }
            public bool ConsoleMenusSupported { get { return (bool)this["ConsoleMenusSupported"]; } }
            public bool ConsoleToolbarSupported { get { return (bool)this["ConsoleToolbarSupported"]; } }
            public bool DisableHwAccelerationOfWPF { get { return (bool)this["DisableHwAccelerationOfWPF"]; } }

            public bool IsApplicationNameNull() { return IsNull("ApplicationName"); }
            public bool IsHelpFileNull() { return IsNull("HelpFile"); }
            public bool IsComplianceSupportedNull() { return IsNull("ComplianceSupported"); }
            public bool IsContextSupportedNull() { return IsNull("ContextSupported"); }
            public bool IsLayoutSupportedNull() { return IsNull("LayoutSupported"); }
            public bool IsConsoleMenusSupportedNull() { return IsNull("ConsoleMenusSupported"); }
            public bool IsConsoleToolbarSupportedNull() { return IsNull("ConsoleToolbarSupported"); }
            public bool IsDisableHwAccelerationOfWPFNull() { return IsNull("DisableHwAccelerationOfWPF"); }

            /// <summary>
            /// Uses the relation names from the constructor. The Cast succeeds because the child
            /// tables create typed rows. An application with no children gives an empty array.
            /// </summary>
            public SupportedPaneRow[] GetSupportedPaneRows() { return GetChildRows("Application_SupportedPane").Cast<SupportedPaneRow>().ToArray(); }
            public SupportedContextRow[] GetSupportedContextRows() { return GetChildRows("Application_SupportedContext").Cast<SupportedContextRow>().ToArray(); }
            public SupportedMenuRow[] GetSupportedMenuRows() { return GetChildRows("Application_SupportedMenu").Cast<SupportedMenuRow>().ToArray(); }
        }

        public class SupportedPaneRow : DataRow
        {
            public SupportedPaneRow(DataRowBuilder builder) : base(builder) { }

            public string ApplicationId { get { return (string)this["ApplicationId"]; } }
            public string PaneId { get { return (string)this["PaneId"]; } }
        }

        /// <summary>
        /// Defines no typed properties, so its columns are read through the DataRow indexer.
        /// </summary>
        public class SupportedContextRow : DataRow
        {
            public SupportedContextRow(DataRowBuilder builder) : base(builder) { }
        }

        public class SupportedMenuRow : DataRow
        {
            public SupportedMenuRow(DataRowBuilder builder) : base(builder) { }

            public string MenuId { get { return (string)this["MenuId"]; } }
            public string ParentMenuId { get { return (string)this["ParentMenuId"]; } }
            /// <summary>
            /// MenuOrder has no null check, so reading it on a row where it is DBNull throws.
            /// </summary>
            public int MenuOrder { get { return (int)this["MenuOrder"]; } }
            /// <summary>
            /// The as cast returns null for DBNull, so these three optional columns can be read
            /// without checking first.
            /// </summary>
            public string PaneID { get { return this["PaneID"] as string; } }
            public string CommandID { get { return this["CommandID"] as string; } }
            public string Parameters { get { return this["Parameters"] as string; } }
        }

        public class MenuRow : DataRow
        {
            public MenuRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// MenuId is the key and never null. The other three columns need their Is...Null
            /// checks before reading.
            /// </summary>
            public string MenuId { get { return (string)this["MenuId"]; } }
            public string AssemblyName { get { return (string)this["AssemblyName"]; } }
            public string ClassName { get { return (string)this["ClassName"]; } }
            public string ShortcutKey { get { return (string)this["ShortcutKey"]; } }

            public bool IsAssemblyNameNull() { return IsNull("AssemblyName"); }
            public bool IsClassNameNull() { return IsNull("ClassName"); }
            public bool IsShortcutKeyNull() { return IsNull("ShortcutKey"); }
        }
    }
}

namespace Agilent.MassSpectrometry.LCMSAcquisition.CybeVo.Properties {
    using System;

    /// <summary>
    /// The strings, mapping files and images of the method migrator (Resources.resx).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Agilent.MassSpectrometry.LCMSAcquisition.CybeVo.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string APP_TITLE {
            get {
                return ResourceManager.GetString("APP_TITLE", resourceCulture);
            }
        }
        internal static string ChipCube {
            get {
                return ResourceManager.GetString("ChipCube", resourceCulture);
            }
        }
        internal static string ColumnComp {
            get {
                return ResourceManager.GetString("ColumnComp", resourceCulture);
            }
        }
        internal static string CommonSettings {
            get {
                return ResourceManager.GetString("CommonSettings", resourceCulture);
            }
        }
        internal static string DAD {
            get {
                return ResourceManager.GetString("DAD", resourceCulture);
            }
        }
        internal static string ExcludeList {
            get {
                return ResourceManager.GetString("ExcludeList", resourceCulture);
            }
        }
        internal static string IDS_BACKUP_SOURCE_SAMEPATH {
            get {
                return ResourceManager.GetString("IDS_BACKUP_SOURCE_SAMEPATH", resourceCulture);
            }
        }
        internal static string IDS_CANCEL_OPERATION {
            get {
                return ResourceManager.GetString("IDS_CANCEL_OPERATION", resourceCulture);
            }
        }
        internal static string IDS_CANCELLING_MIGRATION {
            get {
                return ResourceManager.GetString("IDS_CANCELLING_MIGRATION", resourceCulture);
            }
        }
        internal static string IDS_CHECKSUM_FAILED {
            get {
                return ResourceManager.GetString("IDS_CHECKSUM_FAILED", resourceCulture);
            }
        }
        internal static string IDS_CONFIGIF_XPATH {
            get {
                return ResourceManager.GetString("IDS_CONFIGIF_XPATH", resourceCulture);
            }
        }
        internal static string IDS_CONFIRM_STOP {
            get {
                return ResourceManager.GetString("IDS_CONFIRM_STOP", resourceCulture);
            }
        }
        internal static string IDS_CORRECT_ERRORS {
            get {
                return ResourceManager.GetString("IDS_CORRECT_ERRORS", resourceCulture);
            }
        }
        internal static string IDS_DEFAULT_METHOD_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_DEFAULT_METHOD_MESSAGE", resourceCulture);
            }
        }
        internal static string IDS_DEVICS_METHODSNAME {
            get {
                return ResourceManager.GetString("IDS_DEVICS_METHODSNAME", resourceCulture);
            }
        }
        internal static string IDS_EXCEPTION {
            get {
                return ResourceManager.GetString("IDS_EXCEPTION", resourceCulture);
            }
        }
        internal static string IDS_FAILED_COMMONSETTINGS {
            get {
                return ResourceManager.GetString("IDS_FAILED_COMMONSETTINGS", resourceCulture);
            }
        }
        internal static string IDS_FAILED_MIGRATEPROPERTY {
            get {
                return ResourceManager.GetString("IDS_FAILED_MIGRATEPROPERTY", resourceCulture);
            }
        }
        internal static string IDS_FAILEDSAVE_INFOXML {
            get {
                return ResourceManager.GetString("IDS_FAILEDSAVE_INFOXML", resourceCulture);
            }
        }
        internal static string IDS_HELP_UNAVAILABLE {
            get {
                return ResourceManager.GetString("IDS_HELP_UNAVAILABLE", resourceCulture);
            }
        }
        internal static string IDS_INVALID_METHOD {
            get {
                return ResourceManager.GetString("IDS_INVALID_METHOD", resourceCulture);
            }
        }
        internal static string IDS_INVALID_PATH {
            get {
                return ResourceManager.GetString("IDS_INVALID_PATH", resourceCulture);
            }
        }
        internal static string IDS_LOGFILE_FILTER {
            get {
                return ResourceManager.GetString("IDS_LOGFILE_FILTER", resourceCulture);
            }
        }
        internal static string IDS_METADATA_FILENAME {
            get {
                return ResourceManager.GetString("IDS_METADATA_FILENAME", resourceCulture);
            }
        }
        internal static string IDS_MIGRATINGMETHOD_NAME {
            get {
                return ResourceManager.GetString("IDS_MIGRATINGMETHOD_NAME", resourceCulture);
            }
        }
        internal static string IDS_MIGRATION_SUCCESSFUL {
            get {
                return ResourceManager.GetString("IDS_MIGRATION_SUCCESSFUL", resourceCulture);
            }
        }
        internal static string IDS_NDR_ABSENT {
            get {
                return ResourceManager.GetString("IDS_NDR_ABSENT", resourceCulture);
            }
        }
        internal static string IDS_NO_DEVICEMETHOD_TO_MIGRATE {
            get {
                return ResourceManager.GetString("IDS_NO_DEVICEMETHOD_TO_MIGRATE", resourceCulture);
            }
        }
        internal static string IDS_OPEN_DIALOG_TITLE {
            get {
                return ResourceManager.GetString("IDS_OPEN_DIALOG_TITLE", resourceCulture);
            }
        }
        internal static string IDS_OUTPUTMETHOD_NAME {
            get {
                return ResourceManager.GetString("IDS_OUTPUTMETHOD_NAME", resourceCulture);
            }
        }
        internal static string IDS_PLEASE_CHECK_LOG {
            get {
                return ResourceManager.GetString("IDS_PLEASE_CHECK_LOG", resourceCulture);
            }
        }
        internal static string IDS_PROCESSIF_XPATH {
            get {
                return ResourceManager.GetString("IDS_PROCESSIF_XPATH", resourceCulture);
            }
        }
        internal static string IDS_QUESTION_CONTINUE {
            get {
                return ResourceManager.GetString("IDS_QUESTION_CONTINUE", resourceCulture);
            }
        }
        internal static string IDS_RES_CONTAINER_ID_CONFIG {
            get {
                return ResourceManager.GetString("IDS_RES_CONTAINER_ID_CONFIG", resourceCulture);
            }
        }
        internal static string IDS_RES_CONTAINER_ID_METHOD {
            get {
                return ResourceManager.GetString("IDS_RES_CONTAINER_ID_METHOD", resourceCulture);
            }
        }
        internal static string IDS_SAVE_DIALOG_TITLE {
            get {
                return ResourceManager.GetString("IDS_SAVE_DIALOG_TITLE", resourceCulture);
            }
        }
        internal static string IDS_SAVE_METHOD_DIALOG_TITLE {
            get {
                return ResourceManager.GetString("IDS_SAVE_METHOD_DIALOG_TITLE", resourceCulture);
            }
        }
        internal static string IDS_SELECT_FOLDER {
            get {
                return ResourceManager.GetString("IDS_SELECT_FOLDER", resourceCulture);
            }
        }
        internal static string IDS_SELECT_SINGLE_METHOD {
            get {
                return ResourceManager.GetString("IDS_SELECT_SINGLE_METHOD", resourceCulture);
            }
        }
        internal static string METHOD_METADATA_XML {
            get {
                return ResourceManager.GetString("METHOD_METADATA_XML", resourceCulture);
            }
        }
        internal static string MethodMigratorControl {
            get {
                return ResourceManager.GetString("MethodMigratorControl", resourceCulture);
            }
        }
        internal static System.Drawing.Bitmap MigrateImage {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("MigrateImage", resourceCulture)));
            }
        }
        internal static string Pump {
            get {
                return ResourceManager.GetString("Pump", resourceCulture);
            }
        }
        internal static string sampler {
            get {
                return ResourceManager.GetString("sampler", resourceCulture);
            }
        }
        internal static System.Drawing.Bitmap StopImage {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("StopImage", resourceCulture)));
            }
        }
        internal static string Valve {
            get {
                return ResourceManager.GetString("Valve", resourceCulture);
            }
        }
        internal static string VWD {
            get {
                return ResourceManager.GetString("VWD", resourceCulture);
            }
        }
    }
}

/*
 * Holds string constants for the migration actions (start, cancel, save, copy and print the log):
 * one set of command names and one set of button names.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.DalriVik
{
	static class Globals
	{
		public const string CmdStartMigration = "StartMigration";
		public const string CmdCancelMigration = "CancelMigration";
		public const string CmdSaveMigrationLog = "SaveMigrationLog";
		public const string CmdCopyMigrationLog = "CopyMigrationLog";
		public const string CmdPrintMigrationLog = "PrintMigrationLog";

		/// <summary>
		/// Each of these has the same constant name as a command above, minus the Cmd prefix.
		/// </summary>
		public const string StartMigration = "btnStartMigration";
		public const string CancelMigration = "btnCancel";
		public const string SaveMigrationLog = "btnSaveLog";
		public const string CopyMigrationLog = "btnCopyLog";
		public const string PrintMigrationLog = "btnPrintLog";
	}
}

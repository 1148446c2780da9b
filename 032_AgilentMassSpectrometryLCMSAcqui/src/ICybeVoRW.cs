using System;

namespace Agilent.MassSpectrometry.LCMSAcquisition.CybeVo
{
    /// <summary>
    /// Method migration: moves methods of the older LC set-point format to the device drivers' method XML.
    /// </summary>
    public interface ICybeVoRW
    {
        void MigrateMultipleMethods(string methodPath, string outputPath, Boolean backup, string backupPath, Boolean bMigrateInplace);

        void MigrateMethod(string methodPath, string outputPath, Boolean backup, string backupPath);

        Boolean MigrateSingleDeviceMethod(string methodPath, string deviceName, string outputPath);

        Boolean IsMethodValid(string methodpath);

        void Cleanup();
    }
}

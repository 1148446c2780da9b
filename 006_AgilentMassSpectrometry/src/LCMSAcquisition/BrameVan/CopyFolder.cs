/*
 * Replaces a target folder with a recursive copy of a source folder. Copy wraps both paths in
 * DirectoryInfo objects and calls CopyAll. CopyAll deletes any existing target, recreates it,
 * copies the files with overwrite, then recurses into each subfolder. DeleteDirectory removes a
 * tree depth-first.
 */
using System;
using System.IO;

using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
namespace Agilent.MassSpectrometry.LCMSAcquisition.BrameVan
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal sealed class CopyFolder
    {
        public static void Copy(string sourceDirectory, string targetDirectory)
        {
            TraceMe.Entry(TraceingEnable.ENABLE_TIME_ENTRY, "CopyFolder::Copy");
 
            var diSource = new DirectoryInfo(sourceDirectory);
            var diTarget = new DirectoryInfo(targetDirectory);

            CopyAll(diSource, diTarget);
            TraceMe.Exit(TraceingEnable.ENABLE_TIME_ENTRY, "CopyFolder::Copy");
        }
        #region "Helper methods"
        private static void CopyAll(DirectoryInfo source, DirectoryInfo target)
        {
            // For a subfolder, CreateSubdirectory has just made the target, so this check is true
            // and the empty folder is deleted and created again before its files are copied.
            if (Directory.Exists(target.FullName))
            {
                DeleteDirectory(target);
            }
            Directory.CreateDirectory(target.FullName);
            // Copy each file into the new directory.
            foreach (FileInfo fi in source.GetFiles())
            {
               fi.CopyTo(Path.Combine(target.ToString(), fi.Name), true);
            }

            // Copy each subdirectory using recursion.
            foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
            {
                var nextTargetSubDir =
                    target.CreateSubdirectory(diSourceSubDir.Name);
                CopyAll(diSourceSubDir, nextTargetSubDir);
            }
        }

        private static void DeleteDirectory(FileSystemInfo fileSystemObject)
        {
            // Attributes are reset to Normal first so that read-only entries can be deleted.
            // Children are removed before their folder because DirectoryInfo.Delete() without
            // recursion fails on a non-empty folder.
            fileSystemObject.Attributes = FileAttributes.Normal;
            var dir = fileSystemObject as DirectoryInfo;
            if (dir != null)
            {
                foreach (FileSystemInfo innerObject in dir.GetFileSystemInfos())
                {
                    DeleteDirectory(innerObject);
                }
            }
            fileSystemObject.Delete();
        }
        #endregion
    }
}

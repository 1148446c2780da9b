/*
 * Validates folder paths and file names with System.IO. ValidatePath accepts only an existing
 * folder. ValidateToCreateDirectory accepts a rooted path on a listed drive, and that folder need
 * not exist yet. CheckForValidFileName screens a single name. Both path checks end in
 * IfDriveWritable, which really creates a probe folder at the drive root and deletes it again, so
 * validating touches the disk. Unexpected exceptions, including DriveNotFoundException from that
 * probe, are traced and rethrown rather than turned into false; top-level checks trace at level 7
 * and helpers at level 9.
 */
using System;
using System.Linq;
using System.IO;

using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;

using Agilent.MassSpectrometry.LCMSAcquisition.TorroVo.Properties;
using System.Globalization;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TorroVo
{
    /// <summary>
    /// File system checks for the dialog. Check methods report rule failures through a false return
    /// and errMsg; a drive that refuses the probe folder is reported as not writable.
    /// </summary>
    static class ValidationUtility
    {
        /// <summary>
        /// Validate given path , if it is null , empty, not existing , exception.
        /// </summary>
        /// <param name="filePath">path string</param>
        /// <param name="errMsg">error description</param>
        /// <returns>returns true if valid</returns>
        internal static bool ValidatePath (string filePath, out string errMsg)
        {
            string methodName = "ValidationUtility::ValidatePath";
            TraceMe.Entry (7, methodName);

            try
            {
                // Cleared first, so a true result always carries an empty message and each false
                // branch overwrites it.
                errMsg = string.Empty;

                // Only null and "" are caught here. A whitespace-only path goes on to
                // Directory.Exists, which returns false, so it gets the does-not-exist message.
                if (string.IsNullOrEmpty (filePath))
                {
                    errMsg = Resources.IDS_PATH_CANNOT_BE_EMPTY;
                    return false;
                }

                // Directory.Exists is also false for a path that names a file or that cannot be
                // accessed, so those paths get the same message.
                if (!Directory.Exists (filePath))
                {
                    errMsg = string.Format (Resources.IDS_PATH_DOES_NOT_EXIST, filePath);
                    return false;
                }

                // Only the root is probed. For C:\Data\Run1 the probe runs on C:\, so the
                // permissions of the folder itself are not tested.
                string driveName = Directory.GetDirectoryRoot (filePath);
                if (!IfDriveWritable (driveName))
                {
                    errMsg = Resources.IDS_DRIVE_IS_NOT_WRITABLE;
                    return false;
                }

                return true;
            }
            catch (System.Exception e)
            {
                TraceMe.TracePrint (7, methodName, "Exception:- " + e.ToString ());
                throw;
            }
            finally
            {
                TraceMe.Exit (7, methodName);
            }
        }

        /// <summary>
        /// Validate FileName , check for null , empty, reserved words and invalid char  
        /// </summary>
        /// <param name="fileName">Filename to be validated</param>
        /// <param name="errMsg">error description</param>
        /// <returns>returns true if valid</returns>
        internal static bool CheckForValidFileName (string fileName, out string errMsg)
        {
            string methodName = "ValidationUtility::CheckForValidFileName";
            TraceMe.Entry (7, methodName);

            try
            {
                errMsg = string.Empty;

                if (string.IsNullOrEmpty (fileName))
                {
                    errMsg = Resources.IDS_FILENAME_CANNOT_BE_EMPTY;
                    return false;
                }

                // The character check runs before the reserved-name check. Separators such as \
                // and / are invalid file-name characters, so a name that holds a sub-path fails
                // here.
                if (HasInvalidFileNameCharacters (fileName))
                {
                    // Trigger invalid name error 
                    errMsg = Resources.ID_INVALID_CHARS_IN_FILENAME;
                    return false;
                }

                // Validate if filename is reserved
                if ((fileName.ToUpper ().Trim () == "CON") ||
                    (fileName.ToUpper ().Trim () == "AUX") ||
                    (fileName.ToUpper ().Trim () == "COM1") ||
                    (fileName.ToUpper ().Trim () == "COM2") ||
                    (fileName.ToUpper ().Trim () == "COM3") ||
                    (fileName.ToUpper ().Trim () == "COM4") ||
                    (fileName.ToUpper ().Trim () == "LPT1") ||
                    (fileName.ToUpper ().Trim () == "LPT2") ||
                    (fileName.ToUpper ().Trim () == "LPT3") ||
                    (fileName.ToUpper ().Trim () == "PRN") ||
                    (fileName.ToUpper ().Trim () == "NUL"))
                {
                    // reserved names trigger an error
                    errMsg = Resources.IDS_RESERVED_NAMES_ARE_NOT_ALLOWED;
                    return false;
                }

                return true;
            }
            catch (System.Exception e)
            {
                TraceMe.TracePrint (7, methodName, "Exception:- " + e.ToString ());
                throw;
            }
            finally
            {
                TraceMe.Exit (7, methodName);
            }
        }

        /// <summary>
        /// Has Invalid Filename Characters
        /// </summary>
        /// <param name="path">path</param>
        /// <returns>flag</returns>
        internal static bool HasInvalidFileNameCharacters (string path)
        {
            string methodName = "ValidationUtility::CheckForValidFileName";
            TraceMe.Entry (9, methodName);

            try
            {
                bool containsChar = false;
                // On Windows this set includes \, / and :, so it rejects anything that is not a
                // bare name. A null argument throws from Contains and is logged and rethrown.
                char[] invalidFileNameChars = Path.GetInvalidFileNameChars ();

                // Check for the char presence in path
                // if char is found then break.
                foreach (char c in invalidFileNameChars)
                {
                    // Stops at the first invalid character found. Only the yes/no result is
                    // returned, not which character it was.
                    if (path.Contains (c))
                    {
                        containsChar = true;
                        break;
                    }
                }

                return containsChar;
            }
            catch (System.Exception e)
            {
                TraceMe.TracePrint (9, methodName, "Exception:- " + e.ToString ());
                throw;
            }
            finally
            {
                TraceMe.Exit (9, methodName);
            }
        }

        /// <summary>
        /// Has Invalid Path Characters
        /// </summary>
        /// <param name="path">path</param>
        /// <returns>flag</returns>
        internal static bool HasInvalidPathCharacters (string path)
        {
            string methodName = "ValidationUtility::HasInvalidPathCharacters";
            TraceMe.Entry (9, methodName);

            try
            {
                bool containsChar = false;
                // The path set leaves out the separators and the drive colon, so a full path like
                // C:\Data\New passes this check.
                char[] invalidPathChars = Path.GetInvalidPathChars ();

                // Check for the char presence in path
                // if char is found then break.
                foreach (char c in invalidPathChars)
                {
                    if (path.Contains (c))
                    {
                        containsChar = true;
                        break;
                    }
                }

                return containsChar;
            }
            catch (System.Exception e)
            {
                TraceMe.TraceException (9, methodName, e.ToString ());
                throw;
            }
            finally
            {
                TraceMe.Exit (9, methodName);
            }
        }

        /// <summary>
        /// Validate Path 
        /// </summary>
        /// <param name="path">path to validate</param>
        /// <param name="errMsg">error description</param>
        /// <returns>returns true if valid</returns>
        internal static bool ValidateToCreateDirectory (string path, out string errMsg)
        {
            string methodName = "ValidationUtility::ValidateToCreateDirectory";
            TraceMe.Entry (9, methodName);

            try
            {
                // Unlike ValidatePath, this does not require the folder to exist. The checks run
                // in the order below, and the first failure decides the message.
                if (string.IsNullOrEmpty (path))
                {
                    errMsg = Resources.IDS_PATH_CANNOT_BE_EMPTY;
                    return false;
                }

                // Check for valid path
                if (HasInvalidPathCharacters (path))
                {
                    // This check comes before GetDirectoryRoot, which can throw ArgumentException
                    // on such characters. This branch reuses the file-name message.
                    errMsg = Resources.ID_INVALID_CHARS_IN_FILENAME;
                    return false;
                }

                // Check for the drive
                string driveName = Directory.GetDirectoryRoot (path);
                // A drive that is listed but not ready passes this check; IfDriveWritable then
                // throws DriveNotFoundException for it.
                if (!DriveExists (driveName))
                {
                    errMsg = string.Format (Resources.IDS_DRIVE_NOT_FOUND, driveName);
                    return false;
                }

                // Make sure that it is a complete path
                if (!Path.IsPathRooted (path))
                {
                    errMsg = Resources.IDS_COMPLETE_PATH;
                    return false;
                }

                // Check for drive is writable
                if (!IfDriveWritable (driveName))
                {
                    errMsg = Resources.IDS_DRIVE_IS_NOT_WRITABLE;
                    return false;
                }

                // Each branch assigns errMsg itself, because this method has no initial assignment
                // as ValidatePath does.
                errMsg = string.Empty;
                return true;
            }
            catch (System.Exception e)
            {
                TraceMe.TraceException (9, methodName, e.ToString ());
                throw;
            }
            finally
            {
                TraceMe.Exit (9, methodName);
            }
        }

        /// <summary>
        /// DriveExists
        /// </summary>
        /// <param name="driveName">driveName</param>
        /// <returns>flag</returns>
        private static bool DriveExists (string driveName)
        {
            string methodName = "ValidationUtility::DriveExists";
            TraceMe.Entry (9, methodName);

            try
            {
                bool doesDriveExist = false;
                // DriveInfo accepts a letter root like C:\ but throws ArgumentException for a UNC
                // root such as \\server\share. A network path therefore raises an exception here
                // instead of returning false.
                DriveInfo driveToBeFound = new DriveInfo (driveName);
                DriveInfo[] driveArray = DriveInfo.GetDrives ();

                foreach (DriveInfo drive in driveArray)
                {
                    // Names are compared as strings in the C:\ form. GetDrives also lists drives
                    // that are not ready, so a match here does not mean the media can be read.
                    if (drive.Name == driveToBeFound.Name)
                    {
                        doesDriveExist = true;
                        break;
                    }
                }

                return doesDriveExist;
            }
            catch (System.Exception e)
            {
                TraceMe.TracePrint (9, methodName, "Exception:- " + e.ToString ());
                throw;
            }
            finally
            {
                TraceMe.Exit (9, methodName);
            }
        }

        /// <summary>
        /// Create and delete a directory on the drive to check that it is writable
        /// </summary>
        /// <param name="driveName">driveName</param>
        /// <returns>flag</returns>
        private static bool IfDriveWritable (string driveName)
        {
            string methodName = "ValidationUtility::IfDriveWritable";
            TraceMe.Entry (9, methodName);

            try
            {
                // A root that Directory.Exists cannot see, such as an empty removable drive,
                // throws here. The outer catch logs and rethrows it, so callers get an exception
                // rather than false.
                if (!Directory.Exists (driveName))
                {
                    throw new DriveNotFoundException (String.Format (CultureInfo.CurrentCulture, Resources.IDS_DRIVE_NOT_FOUND, driveName));
                }

                // The probe folder is first named 1 at the root, for example C:\1. If that exists,
                // random non-negative numbers are tried until a free name turns up, so the probe
                // never deletes a folder that was already there.
                int i = 1;
                string fileName = Path.Combine (driveName, i.ToString ());

                while (Directory.Exists (fileName))
                {
                    Random Rnd = new Random ();
                    i = Rnd.Next ();
                    fileName = Path.Combine (driveName, i.ToString ());
                }

                // Create and delete directory; a drive that refuses them is not writable
                try
                {
                    // A non-recursive Delete works because the probe is created empty. If creation
                    // succeeds but deletion fails, the probe folder stays on the drive and false
                    // is returned.
                    Directory.CreateDirectory (fileName);
                    Directory.Delete (fileName);
                }
                catch (UnauthorizedAccessException)
                {
                    return false;
                }
                catch (IOException)
                {
                    return false;
                }
                // Only the two exception types above become false. Any other exception from the
                // probe reaches the outer catch and is rethrown.
                return true;
            }
            catch (System.Exception e)
            {
                TraceMe.TracePrint (9, methodName, "Exception:- " + e.ToString ());
                throw;
            }
            finally
            {
                TraceMe.Exit (9, methodName);
            }
        }
    }
}

/*
 * Holds constants and helpers shared by the engine core. The string constants are the driver ID,
 * the technique codes, and the names scripts receive for sample columns. AcquireLock and
 * ReleaseLock wrap Monitor, so a true result from AcquireLock must be paired with ReleaseLock on
 * the same thread. IsMsDevice reads the technique from either of two module type interfaces and
 * compares it with the MS code.
 */
#region Using

using System;
using System.Globalization;
using System.Threading;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using BrameVan.Properties;

#endregion
namespace Agilent.MassSpectrometry.LCMSAcquisition.BrameVan
{
    internal static class Globals
    {
        public const string MS_TECHNIQUE = "MS";
        public const string LC_TECHNIQUE = "LC";
        /// <summary>
        /// The script executor passes this to its script manager as the driver ID.
        /// </summary>
        public const string DeviceID = "IMGR";
        /// <summary>
        /// The constants from here through SampleInformation are the script-side names that the
        /// script executor maps sample column labels to.
        /// </summary>
        public const string SampleIdentifier = "Identifier";
        public const string SampleName = "Name";
        public const string SampleRackCode = "RackCode";
        public const string SampleRackPosition = "RackPosition";
        public const string SamplePlateCode = "PlateCode";
        public const string SamplePlatePosition = "PlatePosition";
        public const string SamplePosition = "SamplePosition";
        public const string SampleAcqMethod = "AcqMethod";
        public const string SampleDAMethod = "DAMethod";
        public const string DataFileName = "DataFileName";
        public const string SampleType = "SampleType";
        public const string MethodExecutionType = "MethodExecutionType";
        public const string BalanceType = "BalanceType";
        public const string InjectionVolume = "InjectionVolume";
        public const string EquilibrationTime = "EquilibrationTime";
        public const string DilutionFactor = "DilutionFactor";
        public const string WeightPerVolume = "WeightPerVolume";
        public const string Description = "Description";
        public const string Barcode = "Barcode";
        public const string CalibLevelName = "CalibLevelName";
        public const string SampleGroup = "SampleGroup";
        public const string SampleInformation = "SampleInformation";

        internal static bool AcquireLock(object lockObj)
        {
            // Waits up to 200 ms per attempt. With the retry limit below, a call that never gets
            // the lock waits about 101 × 200 ms, roughly 20 s, before returning false.
            return AcquireLock(lockObj, TimeSpan.FromMilliseconds(200d));
        }

        internal static bool AcquireLock(object lockObj, TimeSpan retryTime)
        {
            const string methodName = "Globals.AcquireLock(2 args)";
            TraceMe.Entry(TraceingEnable.ENABLE_TIME_ENTRY, methodName);

            try
            {
                int iRetries = 0;
                const int MaxRetry = 100;
                // The <= test allows attempts for iRetries 0 through 100, which is 101 calls to
                // TryEnter, each waiting up to retryTime.
                while (iRetries <= MaxRetry)
                {
                    // Monitor is re-entrant, so a thread that already holds lockObj gets true at
                    // once and must release it one extra time.
                    if (Monitor.TryEnter(lockObj, retryTime))
                    {
                        // got the lock
                        return true;
                    }
                    iRetries++;
                    TraceMe.TraceInfo(TraceingEnable.ENABLE_TIME_EXIT, methodName, "Retrying to acquire lock: Retry Count: " +
                                          iRetries.ToString(CultureInfo.InvariantCulture));
                }

                //this indicates that the lock was not acquired
                TraceMe.TraceWarning(TraceingEnable.ENABLE_TIME_EXIT, methodName, "Failed to acquire lock because max retry count: " +
                                     MaxRetry.ToString(CultureInfo.InvariantCulture) + " reached.");
                return false;
            }
            catch (Exception message)
            {
                // A null lockObj makes TryEnter throw ArgumentNullException, which is traced and
                // rethrown.
                TraceMe.TraceException(TraceingEnable.ENABLE_TIME_EXIT, methodName, message.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceingEnable.ENABLE_TIME_ENTRY, methodName);
            }
        }

        internal static bool ReleaseLock(object lockObj)
        {
            const string methodName = "Globals.ReleaseLock";
            TraceMe.Entry(TraceingEnable.ENABLE_TIME_ENTRY, methodName);
            bool status = false;
            try
            {
                // After a successful exit status is true. The SynchronizationLockException case
                // below is swallowed and leaves status false, while other errors, such as a null
                // lockObj, are traced and rethrown.
                Monitor.Exit(lockObj);
                status = true;
            }
            catch (SynchronizationLockException)    // lock is not held by this thread
            {
            }
            catch (Exception message)
            {
                TraceMe.TraceException(TraceingEnable.ENABLE_TIME_EXIT, methodName, message.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceingEnable.ENABLE_TIME_ENTRY, methodName);
            }
            return status;
        }

        internal static bool IsMsDevice(IVoyModuleType moduleType)
        {
            const string methodName = "Globals.IsMsDevice";
            TraceMe.Entry(TraceingEnable.ENABLE_DEBUG_ENTRY, methodName);

            try
            {
                if (moduleType == null)
                {
                    throw new ArgumentException(Resources.Argument_Cannot_Be_Null, "moduleType");
                }

                // If the object implements both interfaces, the SCIC technique is used because it
                // is checked first.
                IVoySCICModuleType voySCICModuleType = moduleType as IVoySCICModuleType;
                IVoyRCModuleType voyRCModuleType = moduleType as IVoyRCModuleType;

                string technique = string.Empty;

                if (voySCICModuleType != null)
                {
                    technique = voySCICModuleType.Technique;
                }
                else if (voyRCModuleType != null)
                {
                    technique = voyRCModuleType.Technique;
                }

                // Any technique other than MS gives false, including the empty string left when
                // neither interface matches.
                bool status = false;//default to LC

                // The comparison ignores case, so "ms" and "Ms" also return true.
                if (string.Equals(technique, MS_TECHNIQUE, StringComparison.OrdinalIgnoreCase))
                {
                    status = true;
                }
                else if (string.Equals(technique, LC_TECHNIQUE, StringComparison.OrdinalIgnoreCase))
                {
                    status = false;
                }
                return status;
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceingEnable.ENABLE_DEBUG_ENTRY, methodName, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceingEnable.ENABLE_DEBUG_ENTRY, methodName);
            }
        }
    }
}

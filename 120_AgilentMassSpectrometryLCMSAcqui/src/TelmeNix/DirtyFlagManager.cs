using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix
{
    // Use: This is a helper class to maintain the DirtyFlags for the 
    //      MethodPane and the Pretreatment Pane
    //
    //  Trace Levels
    //  1: Function Entry/Exit
    //  2: Function input values.
    //  3: TraceInfo - Current commit state
    //  4: Variable values within functions
    //  5: Brief summary states after function ends.
    //  10: Exceptions   
    internal class DirtyFlagManager
    {
        /// <summary>
        /// Method pane flags, keyed by device ID with ordinal (case-sensitive) comparison, so
        /// "Dev1" and "dev1" are separate devices. A device absent from a dictionary reads as not
        /// dirty.
        /// </summary>
        private Dictionary<string, bool> ApplyDirty = new Dictionary<string, bool>(StringComparer.Ordinal);
        /// <summary>
        /// Save flags are kept apart from apply flags, so a device can be applied but unsaved, or
        /// the reverse.
        /// </summary>
        private Dictionary<string, bool> SaveDirty = new Dictionary<string, bool>(StringComparer.Ordinal);

        /// <summary>
        /// Pretreatment pane flags live in their own pair of dictionaries, so one device ID can
        /// carry independent method and pretreatment states.
        /// </summary>
        private Dictionary<string, bool> PTApplyDirty = new Dictionary<string, bool>(StringComparer.Ordinal);
        private Dictionary<string, bool> PTSaveDirty = new Dictionary<string, bool>(StringComparer.Ordinal);

        public DirtyFlagManager()
        {
            // The trace module is set once here so every later Entry/Exit in this class is logged
            // under the method pane key.
            TraceMe.TR_SET_MODULE(Globals.TRACEKEY);
            TraceMe.Entry(1, "DirtyFlagManager::DirtyFlagManager");
            TraceMe.Exit(1, "DirtyFlagManager::DirtyFlagManager");
        }

        //Initializes/Adds check dirty falgs for a device.
        /******************************************************************************************
         * Function     : AddApplyDirty
         * Description  : This methods adds an new entry for methodpane/pretreatment into the apply dirty dictionary.
         * Parameters   : 
         *          [In]: deviceID - DeviceDirectory/DeviceId                   
         *          [In]: isPretreatment - indicates whether Method/pretreatment                  
         *          [In]: applyDirty - indicates apply is dirty or not                  
        *******************************************************************************************/
        public void AddApplyDirty(string deviceID, bool isPretreatment, bool applyDirty)
        {
            TraceMe.Entry(1, "DirtyFlagManager::AddApplyDirty");
            try
            {
                // If isPretreatment then its pretreatment pane device else its methodpane device 
                if (isPretreatment)
                    PTApplyDirty.Add(deviceID, applyDirty);
                else
                    ApplyDirty.Add(deviceID, applyDirty);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "AddApplyDirty", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "DirtyFlagManager::AddApplyDirty");
            }
        }

        /******************************************************************************************
        * Function     : AddSaveDirty
        * Description  : This methods adds an new entry for methodpane/pretreatment into the save dirty dictionary.
        * Parameters   : 
        *          [In]: deviceID - DeviceDirectory/DeviceId                   
        *          [In]: isPretreatment - indicates whether Method/pretreatment                  
        *          [In]: saveDirty - indicates save is dirty or not                  
       *******************************************************************************************/
        public void AddSaveDirty(string deviceID, bool isPretreatment, bool saveDirty)
        {
            TraceMe.Entry(1, "DirtyFlagManager::AddSaveDirty");
            try
            {
                // Same rule as AddApplyDirty: a duplicate or null device ID throws after tracing,
                // and nothing is changed.
                if (isPretreatment)
                    PTSaveDirty.Add(deviceID, saveDirty);
                else
                    SaveDirty.Add(deviceID, saveDirty);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "AddSaveDirty", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "DirtyFlagManager::AddSaveDirty");
            }
        }

        /******************************************************************************************
         * Function     : GetApplyDirty
         * Description  : This methods gets the apply dirty flag for methodpane/pretreatment.
         * Parameters   : 
         *          [In]: deviceID - DeviceDirectory/DeviceId                   
         *          [In]: isPretreatment - indicates whether Method/pretreatment                  
         *          [Out]: applyDirty - returns ApplyDirty for the given device.                 
        *******************************************************************************************/
        public bool GetApplyDirty(string deviceID, bool isPretreatment)
        {
            TraceMe.Entry(1, "DirtyFlagManager::GetApplyDirty");
            bool applyDirty;
            try
            {
                // This will be false if not found
                if (isPretreatment)
                    PTApplyDirty.TryGetValue(deviceID, out applyDirty);
                else
                    ApplyDirty.TryGetValue(deviceID, out applyDirty);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "GetApplyDirty", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "DirtyFlagManager::GetApplyDirty");
            }
            return applyDirty;
        }

        // Set the applydirty
        /******************************************************************************************
         * Function     : SetApplyDirty
         * Description  : This methods sets the applydirty for methodpane/pretreatment.
         * Parameters   : 
         *          [In]: deviceID - DeviceDirectory/DeviceId                   
         *          [In]: isPretreatment - indicates whether Method/pretreatment                  
         *          [In]: applyDirty - ApplyDirty for the given device.                 
        *******************************************************************************************/
        public void SetApplyDirty(string deviceID, bool isPretreatment, bool applyDirty)
        {
            TraceMe.Entry(1, "DirtyFlagManager::SetApplyDirty");
            try
            {
                // The indexer inserts or overwrites, so unlike AddApplyDirty this also registers a
                // device that was never added.
                if (isPretreatment)
                    PTApplyDirty[deviceID] = applyDirty;
                else
                    ApplyDirty[deviceID] = applyDirty;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "SetApplyDirty", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "DirtyFlagManager::SetApplyDirty");
            }
        }

        /******************************************************************************************
     * Function     : GetSaveDirty
     * Description  : This methods gets the save dirty flag for methodpane/pretreatment.
     * Parameters   : 
     *          [In]: deviceID - DeviceDirectory/DeviceId                   
     *          [In]: isPretreatment - indicates whether Method/pretreatment                  
     *          [Out]: saveDirty - returns SaveDirty for the given device.                 
     *******************************************************************************************/
        public bool GetSaveDirty(string deviceID, bool isPretreatment)
        {
            TraceMe.Entry(1, "DirtyFlagManager::GetSaveDirty");
            bool saveDirty;
            try
            {
                // An unknown device reads as false, the same as in GetApplyDirty.
                if (isPretreatment)
                    PTSaveDirty.TryGetValue(deviceID, out saveDirty);
                else
                    SaveDirty.TryGetValue(deviceID, out saveDirty);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "GetSaveDirty", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "DirtyFlagManager::GetSaveDirty");
            }
            return saveDirty;
        }

        // Set the savedirty
        /******************************************************************************************
         * Function     : SetSaveDirty
         * Description  : This methods sets the savedirty for methodpane/pretreatment.
         * Parameters   : 
         *          [In]: deviceID - DeviceDirectory/DeviceId                   
         *          [In]: isPretreatment - indicates whether Method/pretreatment                  
         *          [In]: saveDirty - SaveDirty for the given device.                 
        *******************************************************************************************/
        public void SetSaveDirty(string deviceID, bool isPretreatment, bool saveDirty)
        {
            TraceMe.Entry(1, "DirtyFlagManager::SetSaveDirty");
            try
            {
                // Inserts or overwrites, so calling this on a new device ID is enough to register
                // it.
                if (isPretreatment)
                    PTSaveDirty[deviceID] = saveDirty;
                else
                    SaveDirty[deviceID] = saveDirty;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "SetSaveDirty", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "DirtyFlagManager::SetSaveDirty");
            }
        }

        /******************************************************************************************
        * Function     : ClearApplyDirty
        * Description  : This methods clears the ApplyDirty Dictionary
        * Parameters   : 
        *          [Out]: Void
       *******************************************************************************************/
        public void ClearApplyDirty()
        {
            TraceMe.Entry(1, "DirtyFlagManager::ClearApplyDirty");
            try
            {
                // Update ApplyDirty
                string[] key;
                // The keys are copied to an array before Clear, because the dictionary cannot be
                // changed while its key collection is being enumerated. Every registered device
                // stays registered, now with false.
                Dictionary<string, bool>.KeyCollection keyCollection = this.ApplyDirty.Keys;
                key = new string[keyCollection.Count];
                keyCollection.CopyTo(key, 0);
                this.ApplyDirty.Clear();
                foreach (string k in key)
                {
                    this.ApplyDirty.Add(k, false);
                }
                // Update PTApplyDirty
                keyCollection = this.PTApplyDirty.Keys;
                key = new string[keyCollection.Count];
                keyCollection.CopyTo(key, 0);
                this.PTApplyDirty.Clear();
                foreach (string k in key)
                {
                    this.PTApplyDirty.Add(k, false);
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "ClearApplyDirty", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "DirtyFlagManager::ClearApplyDirty");
            }
        }
        /******************************************************************************************
         * Function     : ClearSaveDirty
         * Description  : Clear SaveDirty
         * Parameters   : 
         *          [In]: Void
        *******************************************************************************************/
        public void ClearSaveDirty()
        {
            TraceMe.Entry(1, "DirtyFlagManager::ClearSaveDirty");
            try
            {
                // Update SaveDirty
                string[] key;
                // Same copy, clear and refill pattern as ClearApplyDirty, keeping the device set
                // and setting every entry to false.
                Dictionary<string, bool>.KeyCollection keyCollection = this.SaveDirty.Keys;
                key = new string[keyCollection.Count];
                keyCollection.CopyTo(key, 0);
                this.SaveDirty.Clear();

                foreach (string k in key)
                {
                    this.SaveDirty.Add(k, false);
                }

                // Update PTSaveDirty
                keyCollection = this.PTSaveDirty.Keys;
                key = new string[keyCollection.Count];
                keyCollection.CopyTo(key, 0);
                this.PTSaveDirty.Clear();
                foreach (string k in key)
                {
                    this.PTSaveDirty.Add(k, false);
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "ClearSaveDirty", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "DirtyFlagManager::ClearSaveDirty");
            }
        }
        /******************************************************************************************
         * Function     : SetSaveDirty
         * Description  : Set Save dirty
         * Parameters   : 
         *          [In]: Void
        *******************************************************************************************/
        internal void SetSaveDirty()
        {
            TraceMe.Entry(1, "DirtyFlagManager::SetSaveDirty");
            try
            {
                // Update SaveDirty
                string[] key;
                // This overload marks every registered device in both panes as save-dirty. A
                // device not yet added stays absent and keeps reading false.
                Dictionary<string, bool>.KeyCollection keyCollection = this.SaveDirty.Keys;
                key = new string[keyCollection.Count];
                keyCollection.CopyTo(key, 0);
                this.SaveDirty.Clear();

                foreach (string k in key)
                {
                    this.SaveDirty.Add(k, true);
                }

                // Update PTSaveDirty
                keyCollection = this.PTSaveDirty.Keys;
                key = new string[keyCollection.Count];
                keyCollection.CopyTo(key, 0);
                this.PTSaveDirty.Clear();
                foreach (string k in key)
                {
                    this.PTSaveDirty.Add(k, true);
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "SetSaveDirty", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "DirtyFlagManager::SetSaveDirty");
            }
        }
    }
}

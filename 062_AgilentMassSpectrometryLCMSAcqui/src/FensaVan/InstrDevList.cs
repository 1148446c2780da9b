/*
 * A device list whose Add allows one entry per TypeID and requires a non-empty DevID on every
 * entry, throwing an Exception with a formatted resource message otherwise.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyComErrorCodes;
namespace Agilent.MassSpectrometry.LCMSAcquisition.FensaVan
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisibleAttribute(false)]
    public class InstrDevList : List<VoyInstrDevice>
    {
        /// <summary>
        /// Hides List.Add rather than overriding it, so the checks run only through an InstrDevList
        /// reference. Calls through List or IList, Insert and the indexer bypass them. The
        /// VoyInstrInfo setters append through this method.
        /// </summary>
        public new void Add(VoyInstrDevice itemin)
        {
            bool bDuplicate = false;
            string sErr;
                       

            // Each existing entry is tested for a matching TypeID before its own DevID, so a
            // duplicate type is reported first. Example: with TypeID 3 and DevID A present, adding
            // TypeID 3 with DevID B throws the duplicate error naming the existing device.
            foreach (VoyInstrDevice dev in this)
            {
                // We don't allow multiple entries for the one with the same type
                if (dev.TypeID == itemin.TypeID)
                {
                    sErr = String.Format(global::FensaVan.Properties.Resource.IDS_ERR_DEVICE_EXISTES, dev.DevName);
                    throw (new Exception(sErr));
                }
                // ONLY ONE OF THE EXISTING DEVICES CAN HAVE AN EMPTY ID
                if (String.IsNullOrEmpty(dev.DevID))
                {
                    sErr = String.Format(global::FensaVan.Properties.Resource.IDS_ERR_DEVICE_NO_ID, dev.DevName);
                    throw (new Exception(sErr));                    
                }
                
            }

            //
            // We must have a valid ID at this stage.
            //
            if (String.IsNullOrEmpty(itemin.DevID))
            {
                sErr = String.Format(global::FensaVan.Properties.Resource.IDS_ERR_DEVICE_NO_ID, itemin.DevName);
                throw (new Exception(sErr));   
                
            }

            if (!bDuplicate)
            {
                base.Add(itemin);
            }
            
        }

    }
}

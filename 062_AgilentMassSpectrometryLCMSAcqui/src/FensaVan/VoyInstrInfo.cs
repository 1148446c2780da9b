/*
 * Holds the instrument-level settings and the instrument's devices, each a VoyInstrDevice value
 * kept in an InstrDevList. The settings are an identifier, a name, who configured it and when, and
 * a virtual flag. Most getters and setters find a device by TypeID and use the first match,
 * returning a default when none matches; SetInstrDevices matches by DevID instead. The setters
 * update a match by copying the struct, changing it and writing it back through the indexer.
 * Otherwise they append through InstrDevList.Add, so that method's type and ID checks apply to
 * every append.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.FensaVan
{
    [Serializable]
    public class VoyInstrInfo : IVoyInstrInfo , ICloneable , IDisposable
    {
        /// <summary>
        /// Defaults for a new object, kept when the XML has no value for them; m_ConfigTime starts
        /// as null.
        /// </summary>
        private string m_InstrtID="LCMS";
        private string m_InstrName="Instrument 1";
        private string m_ConfigBy="user";
        private string m_ConfigTime;
        private bool m_isVirtual;
        #region IVoyInstrInfo Members

        public bool isVirtual
        {
            get
            {
                return m_isVirtual;
            }
            set
            {

                m_isVirtual = value;
            }
        }

        public string ConfiguredBy
        {
            get
            {
                return m_ConfigBy;

            }
            set
            {

                m_ConfigBy = value;
            }
        }

        public string ConfiguredTime
        {
            get
            {

                return m_ConfigTime;
            }
            set
            {

                m_ConfigTime = value;
            }
        }

        public string InstrName
        {
            get
            {
                return m_InstrName;
            }
            set
            {
                m_InstrName = value;
            }
        }

        public string InstrID
        {
            get
            {
                return m_InstrtID;
            }
            set
            {
                m_InstrtID = value;
            }
        }

        #endregion
        /// <summary>
        /// Public field, so XmlSerializer writes the device list along with the properties.
        /// </summary>
        public InstrDevList DevConfigs = new InstrDevList();
        public VoyInstrInfo()
        {
        }

        #region IDisposable Members

        public void Dispose()
        {
            GC.SuppressFinalize(this);
            
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// The new object shares the same InstrDevList instance, so device changes made through
        /// either object show in both.
        /// </summary>
        public object Clone()
        {
            return new VoyInstrInfo
            {
                DevConfigs = this.DevConfigs,
                ConfiguredTime = this.ConfiguredTime,
                InstrID = this.InstrID,
                InstrName = this.InstrName,
                ConfiguredBy = this.ConfiguredBy,
                isVirtual = this.isVirtual
            };
        }

        #endregion
        //Enumerator
        public System.Collections.Generic.IEnumerator<VoyInstrDevice> GetEnumerator()
        {
            // Reads Count on each pass and indexes directly, so there is no version check; each
            // yielded value is a copy, and changing it leaves the list unchanged.
            for (int ii = 0; ii < DevConfigs.Count; ii++)
            {
                yield return DevConfigs[ii];
            }

        }
        //
        // Set or Get the instrument's device objects
        //

        public void SetInstrDevices(string devID, IVoyInstrDevice iInstrDev)
        {
            // Replaces the entry whose DevID equals devID exactly and case-sensitively, unlike the
            // case-insensitive match in InstrConfig; entries with an empty DevID never match. With
            // no match, or an empty list, iInstrDev is appended.
            int nDevices = this.DevConfigs.Count;
            bool bFound = false;
            VoyInstrDevice Dev = new VoyInstrDevice();
            Dev.ConnectionInfo = "203.0.113.10";
            Dev.ConnectionMode = "TCPIP";
            Dev.Configured = false;
            Dev.DevName = "";
            Dev.TypeID = -1;
            if (nDevices > 0)
            {

                for (int ii = 0; ii < nDevices; ii++)
                {
                    Dev = this.DevConfigs[ii];
                    if (!String.IsNullOrEmpty(Dev.DevID) && Dev.DevID.Equals(devID))
                    {
                        // The unboxing cast throws InvalidCastException unless iInstrDev is a
                        // boxed VoyInstrDevice, and NullReferenceException if it is null. The
                        // indexer store bypasses InstrDevList.Add, so a replacement is not checked
                        // for a duplicate TypeID or an empty DevID.
                        Dev = (VoyInstrDevice)iInstrDev;
                        this.DevConfigs[ii] = Dev;
                        bFound = true;
                        break;
                    }

                }
                if (!bFound)
                {
                    Dev = (VoyInstrDevice)iInstrDev;

                    this.DevConfigs.Add(Dev);

                }
            }
            // An empty list skipped the loop, so the device is appended here, with the same result
            // as the no-match branch.
            if (nDevices == 0)
            {
                Dev = (VoyInstrDevice)iInstrDev;

                this.DevConfigs.Add(Dev);

            }

        }
        /// <summary>
        /// Looks up by TypeID, not DevID, and returns the Configured flag of the first match; an
        /// empty list or no match gives false.
        /// </summary>
        public bool IsDeviceConfiged(int deviceID)
        {
            const string FUNC_NAME = "VoyInstrInfo.IsDeviceConfiged";
            TraceMe.Entry((int)TraceTag.clientTracing, FUNC_NAME);

            try
            {
                bool bConfiged = false;
                int nDevices = this.DevConfigs.Count;
                bool bFound = false;

                if (nDevices > 0)
                {
                    for (int ii = 0; ii < nDevices; ii++)
                    {

                        int nDevTypeID = this.DevConfigs[ii].TypeID;
                        if (nDevTypeID == deviceID)
                        {
                            bConfiged = this.DevConfigs[ii].Configured;
                            bFound = true;
                            break;


                        }

                    }

                }
                
                if (bFound)
                {
                    return bConfiged;

                }
                return false;
            }
            catch (Exception e)
            {
                // Traced and rethrown; the finally block traces the exit on every path.
                TraceMe.TraceException((int)TraceTag.clientTracing, FUNC_NAME, e);
                throw;

            }
            finally
            {
                TraceMe.Exit((int)TraceTag.clientTracing, FUNC_NAME);
            }

        }

        /// <summary>
        /// Sets Configured on the first entry with this TypeID. VoyInstrDevice is a struct, so the
        /// list hands out a copy that must be stored back, or the change is lost.
        /// </summary>
        public void SetDeviceConfiged(int deviceID, bool bConfig)
        {
            int nDevices = this.DevConfigs.Count;
            bool bFound = false;
            VoyInstrDevice Dev = new VoyInstrDevice();
            Dev.ConnectionInfo = "203.0.113.10";
            Dev.ConnectionMode = "TCPIP";
            Dev.Configured = false;
            Dev.DevName = "";
            Dev.TypeID = -1;
            if (nDevices > 0)
            {

                for (int ii = 0; ii < nDevices; ii++)
                {
                    VoyInstrDevice tDev = this.DevConfigs[ii];
                    if (tDev.TypeID == deviceID)
                    {
                        tDev.Configured = bConfig;
                        this.DevConfigs[ii] = tDev;
                        bFound = true;
                        break;


                    }

                }
                // The appended entry carries the TypeID, the flag, the fixed default connection
                // values and empty name set above, and no DevID.
                if (!bFound)
                {
                    Dev.TypeID = deviceID;
                    Dev.Configured = bConfig;
                    this.DevConfigs.Add(Dev);

                }
            }
            if (nDevices == 0)
            {
                Dev.TypeID = deviceID;
                Dev.Configured = bConfig;
                this.DevConfigs.Add(Dev);

            }

        }
        /// <summary>
        /// Returns the DevName of the first entry with this TypeID, or null when none matches.
        /// </summary>
        public string GetDevName(int deviceID)
        {
            string sDevName = null;
            int nDevices = this.DevConfigs.Count;
            if (nDevices > 0)
            {
                for (int ii = 0; ii < nDevices; ii++)
                {
                    int nDevTypeID;
                    VoyInstrDevice tDev = this.DevConfigs[ii];
                    nDevTypeID = tDev.TypeID;
                    if (nDevTypeID == deviceID)
                    {
                        sDevName = this.DevConfigs[ii].DevName;
                        break;


                    }

                }

            }
            return sDevName;
        }

        public void SetDeviceName(int deviceID, string sName)
        {
            int nDevices = this.DevConfigs.Count;
            bool bFound = false;
            VoyInstrDevice Dev = new VoyInstrDevice();
            Dev.ConnectionInfo = "203.0.113.10";
            Dev.ConnectionMode = "TCPIP";
            Dev.Configured = false;
            Dev.DevName = "";
            Dev.TypeID = -1;
            if (nDevices > 0)
            {

                for (int ii = 0; ii < nDevices; ii++)
                {
                    VoyInstrDevice tDev = this.DevConfigs[ii];
                    if (tDev.TypeID == deviceID)
                    {
                        tDev.DevName = sName;
                        // An entry without a DevID gets one from its new name: naming it Pump
                        // makes the DevID Pump_1. An entry that already has a DevID keeps it when
                        // renamed.
                        if (String.IsNullOrEmpty(tDev.DevID))
                        {
                            tDev.DevID = tDev.DevName + "_1";
                        }
                        this.DevConfigs[ii] = tDev;
                        bFound = true;
                        break;


                    }

                }
                // An appended entry gets only the TypeID and name; the _1 DevID is derived only
                // for an existing entry.
                if (!bFound)
                {
                    Dev.TypeID = deviceID;
                    Dev.DevName = sName;

                    this.DevConfigs.Add(Dev);

                }

            }
            if (nDevices == 0)
            {
                Dev.TypeID = deviceID;
                Dev.DevName = sName;
                this.DevConfigs.Add(Dev);

            }

        }
        /// <summary>
        /// Returns String.Empty when nothing matches, unlike GetDevName and GetDevIPMode, which
        /// return null; a match whose ConnectionInfo was never set returns null.
        /// </summary>
        public string GetDevIPAddress(int deviceID)
        {
            const string FUNC_NAME = "VoyInstrInfo.GetDevIPAddress";
            TraceMe.Entry((int)TraceTag.clientTracing, FUNC_NAME);
            try
            {
                string sIPAddress = null;
                int nDevices = this.DevConfigs.Count;
                bool bFound = false;
                if (nDevices > 0)
                {

                    for (int ii = 0; ii < nDevices; ii++)
                    {
                        int nDevicID = this.DevConfigs[ii].TypeID;
                        if (nDevicID == deviceID)
                        {
                            sIPAddress = this.DevConfigs[ii].ConnectionInfo;
                            bFound = true;

                            break;


                        }

                    }
                    if (bFound)
                    {
                        return sIPAddress;

                    }

                }
                return String.Empty;
            }
            catch (Exception e)
            {
                TraceMe.TraceException((int)TraceTag.clientTracing, FUNC_NAME, e);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)TraceTag.clientTracing, FUNC_NAME);
            }

        }

        /// <summary>
        /// Same copy, change and store-back steps as SetDeviceConfiged, applied to ConnectionInfo.
        /// </summary>
        public void SetDevIPAddress(int deviceID, string sIPAddress)
        {
            int nDevices = this.DevConfigs.Count;
            bool bFound = false;
            VoyInstrDevice Dev = new VoyInstrDevice();
            Dev.ConnectionInfo = "203.0.113.10";
            Dev.ConnectionMode = "TCPIP";
            Dev.Configured = false;
            Dev.DevName = "";
            Dev.TypeID = -1;
            if (nDevices > 0)
            {

                for (int ii = 0; ii < nDevices; ii++)
                {
                    VoyInstrDevice tDev = this.DevConfigs[ii];
                    if (tDev.TypeID == deviceID)
                    {
                        tDev.ConnectionInfo = sIPAddress;
                        this.DevConfigs[ii] = tDev;
                        bFound = true;
                        break;


                    }

                }
                if (!bFound)
                {
                    Dev.TypeID = deviceID;
                    Dev.ConnectionInfo = sIPAddress;
                    this.DevConfigs.Add(Dev);

                }
            }
            if (nDevices == 0)
            {
                Dev.TypeID = deviceID;
                Dev.ConnectionInfo = sIPAddress;
                this.DevConfigs.Add(Dev);

            }

        }
        /// <summary>
        /// Returns the ConnectionMode of the first TypeID match, or null.
        /// </summary>
        public string GetDevIPMode(int deviceID)
        {
            string sMode = null;
            int nDevices = this.DevConfigs.Count;
            if (nDevices > 0)
            {
                for (int ii = 0; ii < nDevices; ii++)
                {
                    int nDevTypeID;
                    VoyInstrDevice tDev = this.DevConfigs[ii];
                    nDevTypeID = tDev.TypeID;
                    if (nDevTypeID == deviceID)
                    {
                        sMode = this.DevConfigs[ii].ConnectionMode;
                        break;


                    }

                }

            }
            return sMode;
        }

        /// <summary>
        /// As SetDevIPAddress, but for ConnectionMode.
        /// </summary>
        public void SetDevIPMode(int deviceID, string sMode)
        {
            int nDevices = this.DevConfigs.Count;
            bool bFound = false;
            VoyInstrDevice Dev = new VoyInstrDevice();
            Dev.ConnectionInfo = "203.0.113.10";
            Dev.ConnectionMode = "TCPIP";
            Dev.Configured = false;
            Dev.DevName = "";
            Dev.TypeID = -1;
            if (nDevices > 0)
            {

                for (int ii = 0; ii < nDevices; ii++)
                {
                    VoyInstrDevice tDev = this.DevConfigs[ii];
                    if (tDev.TypeID == deviceID)
                    {
                        tDev.ConnectionMode = sMode;
                        this.DevConfigs[ii] = tDev;
                        bFound = true;
                        break;


                    }

                }
                if (!bFound)
                {
                    Dev.TypeID = deviceID;
                    Dev.ConnectionMode = sMode;
                    this.DevConfigs.Add(Dev);

                }
            }
            if (nDevices == 0)
            {
                Dev.TypeID = deviceID;
                Dev.ConnectionMode = sMode;
                this.DevConfigs.Add(Dev);

            }

        }

        /// <summary>
        /// Copies the five scalar settings from another IVoyInstrInfo and leaves DevConfigs
        /// unchanged.
        /// </summary>
        public void SetInstrInfo(IVoyInstrInfo instrInfo)
        {
            this.ConfiguredBy = instrInfo.ConfiguredBy;
            this.ConfiguredTime = instrInfo.ConfiguredTime;
            this.InstrID = instrInfo.InstrID;
            this.InstrName = instrInfo.InstrName;
            this.isVirtual = instrInfo.isVirtual;
        }
    }
}

/*
 * Wraps one device described by a colon-separated string in strTriple, kept alongside a
 * data-access handle. GetTypeID and GetObjID each split that string on ':' and take one field.
 * IsDiscoverable sorts the device by comparing GetTypeID against a fixed set of type ids.
 * strTriple must be set before any of these methods is called.
 */
using System;
using HpChemIfc;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyInstrCfg
{
    internal class CDevice
    {
        const string INSTR_CONFIG_TRACEKEY = "InstrCfg";
        public IChemDataAccess DataAccess;
        public string strTriple = "";
        /// <summary>
        /// The caller fills DataAccess and strTriple after creating the wrapper.
        /// </summary>
        public  CDevice()
        {
            TraceMe.TR_SET_MODULE(INSTR_CONFIG_TRACEKEY);
            TraceMe.TracePrint(TraceMe.TR_FUNCTION, "", "CDevice::CDevice");
            TraceMe.Exit(TraceMe.TR_FUNCTION, "CDevice::CDevice");
        }

        /// <summary>
        /// Returns false when the parsed id equals one of the six listed ids and true for any other
        /// value, including the 0 that GetTypeID gives on failure unless 0 is one of those ids.
        /// </summary>
        public bool IsDiscoverable()
        {
            TraceMe.Entry(TraceMe.TR_FUNCTION, "CDevice::IsDiscoverable");
            
            long nType = GetTypeID();
            if (nType == imo_type_id.LC1100_CLUSTER_DD ||
                nType == imo_type_id.TOF_DD ||
                nType == imo_type_id.QTOF_DD ||
                nType == imo_type_id.QQQ_DD ||
                nType == imo_type_id.ADC35900E_DD ||
                nType == imo_type_id.TELBEZO_PAL_DD)
            {

                TraceMe.TracePrint(TraceMe.TR_FUNCTION, "", "Device is supported device");
                TraceMe.Exit(TraceMe.TR_FUNCTION, "CDevice::IsDiscoverable");

                return false;
            }

            TraceMe.TracePrint(TraceMe.TR_FUNCTION, "", "Device is not supported device");
            TraceMe.Exit(TraceMe.TR_FUNCTION, "CDevice::IsDiscoverable");

            return true;
        }

        /// <summary>
        /// Parses the third ':'-separated field as a 64-bit integer, e.g. "abc:x:42" gives 42.
        /// Fewer than three fields, a non-numeric field or a null strTriple each throw inside the
        /// try and give 0.
        /// </summary>
        public long GetTypeID()
        {
            TraceMe.Entry(TraceMe.TR_FUNCTION, "CDevice::GetTypeID");
            try
            {

                string[] xTripleSttr;
                long nType = 0;

                char[] xDeli = new char[1];
                xDeli = ":".ToCharArray();

                xTripleSttr = strTriple.Split(xDeli);

                nType = Convert.ToInt64(xTripleSttr[2]);

                return nType;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TR_FUNCTION, "", "Exception:- " + ex.Message);
                return 0;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FUNCTION, "CDevice::GetTypeID");
            }
        }

        /// <summary>
        /// Returns the first ':'-separated field, e.g. "abc:x:42" gives "abc". Split always yields
        /// at least one element, so a string with no ':' comes back whole and an empty string gives
        /// "". Only a null strTriple reaches the catch.
        /// </summary>
        public string GetObjID()
        {
            TraceMe.Entry(TraceMe.TR_FUNCTION, "CDevice::GetObjID");
            try
            {

                string[] xTripleSttr;
                char[] xDeli = new char[1];
                xDeli = ":".ToCharArray();

                xTripleSttr = strTriple.Split(xDeli);

                return xTripleSttr[0];
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TR_FUNCTION, "", "Exception:- " + ex.Message);
                return "";
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FUNCTION, "CDevice::GetObjID");
            }
        }
    }
}

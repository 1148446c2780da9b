// Stand-in for a SCIC instrument driver object (a COM object of the instrument, outside code): a connected, idle device that
// records the operations it is told, keeps the values written to it by location (raising OnChange for each) and hands back the
// set-points last loaded when they are read back.
using System;
using System.Collections.Generic;
using AGTPICSYSSERVICESLib;
using HpChemIfc;
using INSTIFACETYPELIBLib;

namespace SCICDeviceDriver
{
    public class SCICDeviceDriver : IChemInstrumentComponent, IChemDataAccess, IChemNotifySink_Event, IChemNotifyDevice_Event
    {
        readonly SetpointIMO values = new SetpointIMO();
        readonly Dictionary<string, object> setpoints = new Dictionary<string, object>();

        /// <summary>The object last handed with ACQO_SetDataFilePath (the sample's data object, or the signal set that an ADC fills during a run).</summary>
        public object DataObject;

        /// <summary>The operations told, as "resource opcode".</summary>
        public readonly List<string> Operations = new List<string>();

        /// <summary>An idle device: ready (no not-ready state, no not-ready text) and without error.</summary>
        public SCICDeviceDriver()
        {
            foreach (var actual in new[] { new KeyValuePair<string, object>("actual.ndr[NRdystate]", 0), new KeyValuePair<string, object>("actual.ndr[NRdyTextLong]", ""), new KeyValuePair<string, object>("actual.ndr[errorstate]", 0) })
            {
                object value = actual.Value;
                values.Set(0, actual.Key, "VARIANT", 0, ref value);
            }
        }

        public event IChemNotifySink_OnChangeEventHandler OnChange;
        public event IChemNotifyDevice_OnErrorEventHandler OnError;
        public event IChemNotifyDevice_OnEventEventHandler OnEvent;
        public event IChemNotifyDevice_OnOpcodeDoneEventHandler OnOpcodeDone;
        public event IChemNotifyDevice_OnDataReadyEventHandler OnDataReady;

        public int DoOperation(string resourceName, ACQ_OpCodes opcode, ref object param1, ref object param2, ref object param3, ref object param4)
        {
            lock (Operations)
                Operations.Add(resourceName + " " + opcode);
            if (opcode == ACQ_OpCodes.ACQO_SetDataFilePath && param1 != null)
                DataObject = param1;
            if (opcode == ACQ_OpCodes.ACQO_LoadSetpoint)
                setpoints[resourceName] = param1;
            else if (opcode == ACQ_OpCodes.ACQO_UpdateSetpoint && setpoints.ContainsKey(resourceName))
                param1 = setpoints[resourceName];
            else if (opcode == ACQ_OpCodes.ACQO_Initialize)
            {
                // Initialized, the device reports its run state: 0, the state the adapter takes for a connected device; and, idle, its
                // not-ready state: none.
                object online = 0;
                Set(0, "actual.ndr[runstate]", "VARIANT", 0, ref online);
                Set(0, "actual.ndr[nrdystate]", "VARIANT", 0, ref online);
            }
            else if (opcode == ACQ_OpCodes.ACQO_InitializeRun)
            {
                // Readied for a run, the idle device reports its not-ready state: none; a plain device, it has no run of its own to
                // acquire, so it reports its run's data done (raw data state 0) at once.
                object ready = 0;
                Set(0, "actual.ndr[nrdystate]", "VARIANT", 0, ref ready);
                Set(0, "actual.ndr[rawdatastate]", "VARIANT", 0, ref ready);
            }
            if (OnOpcodeDone != null)
                OnOpcodeDone(resourceName, opcode);
            return 0;
        }

        public void Abort()
        {
            lock (Operations)
                Operations.Add("Abort");
        }

        public void Reset()
        {
            lock (Operations)
                Operations.Add("Reset");
        }

        public DateTime GetEstimatedDuration(string resourceName, ACQ_OpCodes opcode, out DateTime pOptimistic, out DateTime pPessimistic)
        {
            pOptimistic = pPessimistic = DateTime.Now;
            return DateTime.Now;
        }

        public object Get(string location, string format, int wait)
        {
            return values.Get(location, format, wait);
        }

        public void Set(int cookie, string location, string format, int wait, ref object pValue)
        {
            values.Set(cookie, location, format, wait, ref pValue);
            if (OnChange != null)
                OnChange(cookie, location, format, pValue);
        }

        public void Add(int cookie, string location, string type, int bAfter)
        {
            values.Add(cookie, location, type, bAfter);
        }

        public IChemLocKeywords LocKeywords(string location)
        {
            return values.LocKeywords(location);
        }
    }
}

// Stand-in for the device-driver instrument object of the configured MS (Q-TOF 442, TOF 427) that the acquisition engine hands
// out (GetSCICDDIMO): a connected, idle MS. It answers its data locations (its object type, its set-point type, model and ordinal,
// run state idle) or what it was set, keeps the operations it is told, answers its result (ACQ_GET_RESULT) with the set-point of the
// loaded method, and runs a sample: in the run state for the run's time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace AgtVoyAcgEngLib
{
    public class MSDevice : HpChemIfc.IChemDataAccess, INSTIFACETYPELIBLib.IChemInstrumentComponent
    {
        readonly Dictionary<string, object> locations = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        readonly ManualResetEvent aborted = new ManualResetEvent(false);

        /// <summary>The operations the instrument was told, in order.</summary>
        public readonly List<INSTIFACETYPELIBLib.ACQ_OpCodes> Operations = new List<INSTIFACETYPELIBLib.ACQ_OpCodes>();

        /// <summary>The method the engine has loaded, whose set-point (of the MS's type and ordinal) the MS takes.</summary>
        public Func<string> LoadedMethod = () => null;

        public MSDevice(int objType, string setpointType, string model, string ordinal)
        {
            locations["ObjType"] = objType;
            locations["reg[setpoint].ObjType"] = setpointType;
            locations["configuration.ndr[ComponentModel]"] = model;
            locations["configuration.ndr[ComponentOrdinal]"] = ordinal;
            locations["actual.ndr[RunState]"] = (int)INSTIFACETYPELIBLib.ACQ_ResourceState.ACQRS_IDLE;
        }

        /// <summary>Runs a sample: the run state for the run's time, then idle; false when the run was aborted.</summary>
        public bool Run(TimeSpan runTime)
        {
            aborted.Reset();
            lock (locations)
                locations["actual.ndr[RunState]"] = (int)INSTIFACETYPELIBLib.ACQ_ResourceState.ACQRS_RUN;
            bool ended = !aborted.WaitOne(runTime);
            lock (locations)
                locations["actual.ndr[RunState]"] = (int)INSTIFACETYPELIBLib.ACQ_ResourceState.ACQRS_IDLE;
            return ended;
        }

        /// <summary>Ends a running sample at once.</summary>
        public void Abort() { aborted.Set(); }

        public object Get(string location, string format, int wait)
        {
            object value;
            lock (locations)
                return locations.TryGetValue(location, out value) ? value : null;
        }

        public void Set(int cookie, string location, string format, int wait, ref object pValue)
        {
            lock (locations)
                locations[location] = pValue;
        }

        public int DoOperation(string resourceName, INSTIFACETYPELIBLib.ACQ_OpCodes opcode, ref object param1, ref object param2, ref object param3, ref object param4)
        {
            lock (Operations)
                Operations.Add(opcode);
            if (opcode == INSTIFACETYPELIBLib.ACQ_OpCodes.ACQ_GET_RESULT)
            {
                object setpoints = null;
                new AGTPICSYSSERVICESLib.UtilityClass().GetIMOsOfType(Get("reg[setpoint].ObjType", "VARIANT", 0), LoadedMethod(), AGTPICSYSSERVICESLib.IMO_ACCESS_MODE_ENUM.IMO_ACCESS_READ_ONLY, ref setpoints);
                param1 = ((Array)setpoints).Cast<HpChemIfc.IChemDataAccess>().FirstOrDefault(s => Convert.ToString(s.Get("reg[configuration].obj[1].ndr[ComponentOrdinal]", "VARIANT", 0)) ==
                    Convert.ToString(Get("configuration.ndr[ComponentOrdinal]", "VARIANT", 0))) ?? param1;
            }
            return 0;
        }

        public void Reset() { aborted.Reset(); }

        static NotSupportedException NotCalled() { return new NotSupportedException("Not called by the run's callers."); }

        void HpChemIfc.IChemDataAccess.Add(int cookie, string location, string type, int bAfter) { throw NotCalled(); }
        HpChemIfc.IChemLocKeywords HpChemIfc.IChemDataAccess.LocKeywords(string location) { throw NotCalled(); }
        DateTime INSTIFACETYPELIBLib.IChemInstrumentComponent.GetEstimatedDuration(string resourceName, INSTIFACETYPELIBLib.ACQ_OpCodes opcode, out DateTime pOptimistic, out DateTime pPessimistic) { throw NotCalled(); }
    }
}

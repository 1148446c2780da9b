// Stand-in for the triple quadrupole's device-driver instrument object (the COM server behind 092's TallalorQqQDDIMOClass, device
// 443_1 of the acquisition engine): a connected, idle QQQ. It answers its data locations with what it was set (not-ready 0: ready; its object type 443),
// telling each change, keeps the operations it is told and hands out its driver (QqQDriver) as its supplemental interface. Told to
// acquire a method, it is a plain stand-in producing a synthetic signal: for a few seconds it cycles through the scan segments of
// the method's 192_1.xml, each for its dwell time (until it is aborted), and its driver hands on one scan per segment whose one
// peak, at the segment's ms2LowMz, has an abundance computed from the segment's fragmentor and collision energy (highest at 120 V
// and 20 V). It writes no data file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace QqQInstrument
{
    public class QqQDDIMO : CalveRa.TallalorQqQDDIMO, CalveRa.ISupplementalAccess, INSTIFACETYPELIBLib.IChemInstrumentComponent
    {
        readonly Dictionary<string, object> locations = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<CalveRa.SuppIfcID, object> supplemental = new Dictionary<CalveRa.SuppIfcID, object>();

        /// <summary>The operations the instrument was told, in order.</summary>
        public readonly List<INSTIFACETYPELIBLib.ACQ_OpCodes> Operations = new List<INSTIFACETYPELIBLib.ACQ_OpCodes>();

        readonly QqQDriver driver;

        public event HpChemIfc.IChemNotifySink_OnChangeEventHandler OnChange;

        public QqQDDIMO(string deviceId)
        {
            supplemental[CalveRa.SuppIfcID.TYPEID_QQQDRIVER] = driver = new QqQDriver(deviceId);
            locations["actual.ndr[NRdystate]"] = 0;
            locations["ObjType"] = 443;
        }

        readonly System.Threading.ManualResetEvent aborted = new System.Threading.ManualResetEvent(false);

        /// <summary>Acquires the method (folder) for a few seconds (less when aborted), in the run state; false for a folder of no QQQ method.</summary>
        public bool Acquire(string methodPath, string dataFile)
        {
            aborted.Reset();
            string file = methodPath == null ? null : Path.Combine(methodPath, "192_1.xml");
            if (file == null || !File.Exists(file))
                return false;
            XElement[] segments = XDocument.Load(file).Descendants("scanSegment").ToArray();
            Func<XElement, string, float> value = (segment, name) =>
            {
                XElement e = segment.Descendants(name).FirstOrDefault();
                float v;
                return e != null && float.TryParse(e.Value, NumberStyles.Float, CultureInfo.CurrentCulture, out v) ? v : 0;
            };
            Change(0, "actual.ndr[RunState]", (int)INSTIFACETYPELIBLib.ACQ_ResourceState.ACQRS_RUN);
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (clock.ElapsedMilliseconds < 4000 && segments.Length > 0 && !aborted.WaitOne(0))
                foreach (XElement segment in segments)
                {
                    float mz = value(segment, "ms2LowMz"), fragmentor = value(segment, "fragmentor"), ce = value(segment, "collisionEnergy");
                    int abundance = (int)(1e6 / (1 + Math.Pow((fragmentor - 120) / 40, 2)) / (1 + Math.Pow((ce - 20) / 10, 2)));
                    if (aborted.WaitOne(Math.Max(1, (int)value(segment, "dwell"))))
                        break;
                    driver.Scan((int)value(segment, "index"), clock.ElapsedMilliseconds, mz, abundance, fragmentor, ce);
                }
            Change(0, "actual.ndr[RunState]", (int)INSTIFACETYPELIBLib.ACQ_ResourceState.ACQRS_IDLE);
            return true;
        }

        void Change(int cookie, string location, object value)
        {
            lock (locations)
                locations[location] = value;
            HpChemIfc.IChemNotifySink_OnChangeEventHandler handler = OnChange;
            if (handler != null)
                handler(cookie, location, "VARIANT", value);
        }

        public object Get(string location, string format, int wait)
        {
            object value;
            lock (locations)
                return locations.TryGetValue(location, out value) ? value : null;
        }

        public void Set(int cookie, string location, string format, int wait, ref object pValue) { Change(cookie, location, pValue); }

        public void GetSupplementalInterface(CalveRa.SuppIfcID id, out object ppValue) { supplemental.TryGetValue(id, out ppValue); }

        public void SetSupplementalInterface(CalveRa.SuppIfcID id, object pNewValue) { supplemental[id] = pNewValue; }

        public int DoOperation(string resourceName, INSTIFACETYPELIBLib.ACQ_OpCodes opcode, ref object param1, ref object param2, ref object param3, ref object param4)
        {
            Operations.Add(opcode);
            param1 = param2 = param3 = param4 = null;
            return 0;
        }

        static NotSupportedException NotCalled() { return new NotSupportedException("Not called by the optimizer."); }

        void HpChemIfc.IChemDataAccess.Add(int cookie, string location, string type, int bAfter) { throw NotCalled(); }
        HpChemIfc.IChemLocKeywords HpChemIfc.IChemDataAccess.LocKeywords(string location) { throw NotCalled(); }
        /// <summary>Ends a running acquisition at once.</summary>
        public void Abort() { aborted.Set(); }
        void INSTIFACETYPELIBLib.IChemInstrumentComponent.Reset() { throw NotCalled(); }
        DateTime INSTIFACETYPELIBLib.IChemInstrumentComponent.GetEstimatedDuration(string resourceName, INSTIFACETYPELIBLib.ACQ_OpCodes opcode, out DateTime pOptimistic, out DateTime pPessimistic) { throw NotCalled(); }
    }
}

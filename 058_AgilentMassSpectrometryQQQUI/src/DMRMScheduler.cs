using System;
using System.Collections.Generic;
using System.Linq;

namespace Agilent.MassSpectrometry.QQQ.UI
{
    /// <summary>
    /// One transition of a Dynamic MRM method, or the piece of it that falls in one time range of
    /// the schedule. Times are in seconds, the dwell in milliseconds.
    /// </summary>
    class DMRMTransition
    {
        public long timesegID;
        public long scansegID;
        public string compoundName;
        public double precursorIon;
        public double productIon;
        public string polarity;
        public double timeStart;
        public double timeStop;
        public double dwell;

        public DMRMTransition Piece(double start, double stop)
        {
            DMRMTransition piece = (DMRMTransition)MemberwiseClone();
            piece.timeStart = start;
            piece.timeStop = stop;
            return piece;
        }
    }

    /// <summary>
    /// Schedules Dynamic MRM transitions: each one is measured inside its retention time window.
    /// The run is cut where a window opens or closes; in each time range the transitions measured
    /// together share the cycle time, less the quadrupole settling delay (QQQMADLY) before each of
    /// them, evenly as their dwell time.
    /// </summary>
    class DMRMScheduler : IDMRMScheduler
    {
        readonly List<DMRMTransition> transitions = new List<DMRMTransition>();
        List<List<DMRMTransition>> lookupTables = new List<List<DMRMTransition>>();

        public DMRMScheduler()
        {
            QQQMADLY.Load();
        }

        /// <summary>Cycle time in milliseconds.</summary>
        public double CycleTime { get; set; } = 500;
        public double MinAllowsDwellTime { get; set; } = 5;
        public double MaxAllowsDwellTime { get; set; } = 2000;

        /// <summary>The time ranges of the last GenerateDynamicMRM, each with the transitions measured in it.</summary>
        public List<List<DMRMTransition>> DMRMLookupTables
        {
            get { return lookupTables; }
        }

        public int TotalMRMs
        {
            get { return transitions.Count; }
        }

        public int MinConcurrentMRMs
        {
            get { return lookupTables.Count == 0 ? 0 : lookupTables.Min(t => t.Count); }
        }

        public int MaxConcurrentMRMs
        {
            get { return lookupTables.Count == 0 ? 0 : lookupTables.Max(t => t.Count); }
        }

        public double MinDwell
        {
            get { return lookupTables.Count == 0 ? 0 : lookupTables.Min(t => t[0].dwell); }
        }

        public double MaxDwell
        {
            get { return lookupTables.Count == 0 ? 0 : lookupTables.Max(t => t[0].dwell); }
        }

        /// <summary>The window is centred on the retention time; both are in minutes.</summary>
        public void AddMRM(long timesegID, long scansegID, String compoundName, double precursorIon, double productIon, double retTime, double window, String polarity)
        {
            transitions.Add(new DMRMTransition
            {
                timesegID = timesegID,
                scansegID = scansegID,
                compoundName = compoundName,
                precursorIon = precursorIon,
                productIon = productIon,
                polarity = polarity,
                timeStart = (retTime - window / 2.0) * 60.0,
                timeStop = (retTime + window / 2.0) * 60.0,
            });
        }

        public void RemoveAll()
        {
            transitions.Clear();
            lookupTables = new List<List<DMRMTransition>>();
        }

        public bool GenerateDynamicMRM()
        {
            lookupTables = new List<List<DMRMTransition>>();
            List<double> times = new List<double>();
            foreach (DMRMTransition t in transitions)
            {
                times.Add(t.timeStart);
                times.Add(t.timeStop);
            }
            times.Sort();

            for (int i = 0; i + 1 < times.Count; i++)
            {
                double start = times[i], stop = times[i + 1];
                if (stop <= start)
                    continue;
                List<DMRMTransition> table = new List<DMRMTransition>();
                foreach (DMRMTransition t in transitions)
                {
                    if (t.timeStart <= start && t.timeStop >= stop)
                        table.Add(t.Piece(start, stop));
                }
                if (table.Count == 0)
                    continue;

                // The cycle steps from each transition to the next and from the last back to the first.
                double delay = 0.0;
                for (int j = 0; j < table.Count; j++)
                {
                    DMRMTransition from = table[j == 0 ? table.Count - 1 : j - 1], to = table[j];
                    delay += QQQMADLY.Calculate(from.precursorIon, to.precursorIon, from.productIon, to.productIon);
                }
                double dwell = (CycleTime - delay) / table.Count;
                foreach (DMRMTransition t in table)
                    t.dwell = dwell;
                lookupTables.Add(table);
            }
            return lookupTables.Count > 0;
        }

        /// <summary>The pieces of a transition, one for each time range it is measured in.</summary>
        public List<DMRMTransition> GetScheduledMRMs(long timesegID, long scansegID)
        {
            List<DMRMTransition> pieces = new List<DMRMTransition>();
            foreach (List<DMRMTransition> table in lookupTables)
                pieces.AddRange(table.FindAll(t => t.timesegID == timesegID && t.scansegID == scansegID));
            return pieces;
        }

        /// <summary>A transition over its whole window, or null if it is not scheduled.</summary>
        public DMRMTransition GetScheduledMRM(long timesegID, long scansegID)
        {
            return transitions.Find(t => t.timesegID == timesegID && t.scansegID == scansegID);
        }
    }
}

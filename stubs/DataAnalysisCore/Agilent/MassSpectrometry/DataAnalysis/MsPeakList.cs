// Stand-in for the data-analysis core libraries (outside code): a list of spectrum peaks in insertion order.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    public class MsPeakList<T> : IPeakList where T : IMsPeak
    {
        readonly List<IMsPeak> peaks = new List<IMsPeak>();

        public IMsPeak this[int index] { get { return peaks[index]; } }

        public void Add(IMsPeak peak) { peaks.Add(peak); }

        public bool Remove(IMsPeak peak) { return peaks.Remove(peak); }

        public bool Contains(IMsPeak peak) { return peaks.Contains(peak); }

        public IPeakList Clone()
        {
            var copy = new MsPeakList<T>();
            foreach (var p in peaks) copy.Add((IMsPeak)p.Clone());
            return copy;
        }

        public int IndexFromID(int id) { return peaks.FindIndex(p => p.ID == id); }

        public List<int> MostSignificantPeaks(ResultAttribute attribute, SignificantPeaks how, int count)
        {
            return peaks.OrderByDescending(p => p.Height).Take(count).Select(p => p.ID).ToList();
        }

        public IEnumerator<IMsPeak> GetEnumerator() { return peaks.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}

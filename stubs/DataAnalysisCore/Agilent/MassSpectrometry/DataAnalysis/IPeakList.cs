// Stand-in for the data-analysis core libraries (outside code): a list of spectrum peaks.
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    public interface IPeakList : IEnumerable<IMsPeak>
    {
        IMsPeak this[int index] { get; }
        void Add(IMsPeak peak);
        bool Remove(IMsPeak peak);
        bool Contains(IMsPeak peak);
        IPeakList Clone();
        int IndexFromID(int id);
        /// <summary>IDs of the count most significant peaks by the attribute.</summary>
        List<int> MostSignificantPeaks(ResultAttribute attribute, SignificantPeaks how, int count);
    }
}

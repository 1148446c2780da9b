// Stand-in for the data-analysis core libraries (outside code): a peak of a mass spectrum.
using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    public interface IMsPeak : ICloneable
    {
        int ID { get; }
        double CenterX { get; }
        double Height { get; set; }
        int ChargeState { get; }
        int IsotopeCluster { get; }
        bool HasValue(ResultAttribute attribute);
    }
}

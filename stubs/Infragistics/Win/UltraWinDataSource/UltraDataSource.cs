// Stand-in for the third-party UI suite's data source component: a band of columns, held for a form's grids.
using System.ComponentModel;

namespace Infragistics.Win.UltraWinDataSource
{
    public class UltraDataSource : Component, ISupportInitialize
    {
        public UltraDataSource(IContainer container)
        {
            container.Add(this);
        }

        public UltraDataBand Band { get; private set; } = new UltraDataBand();

        public void BeginInit() { }

        public void EndInit() { }
    }
}

// Stand-in for the LC driver framework's business object contract (outside code).
using System.ComponentModel;

namespace Agilent.DriverBase.DriverBaseBO
{
    public interface IBusinessObject : INotifyPropertyChanged, IDataErrorInfo
    {
        void CopyFrom(IBusinessObject source);
    }
}

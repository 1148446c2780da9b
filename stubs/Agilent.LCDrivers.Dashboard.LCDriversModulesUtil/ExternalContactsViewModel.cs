// Stand-in for the LC dashboard's external contacts view model (outside code): whether the module has a contacts board.
using Agilent.LCDrivers.Dashboard.ModulesUtilInterface;
using Agilent.LCDrivers.LCBaseBO;

namespace Agilent.LCDrivers.Dashboard.LCDriversModulesUtil
{
    public class ExternalContactsViewModel : NotifyPropertyChangedImpl
    {
        private bool m_isInstalled;

        public bool IsInstalled
        {
            get { return m_isInstalled; }
            set { SetProperty(ref m_isInstalled, value, "IsInstalled"); }
        }

        public void UpdateConfiguration(IGenericLCConfigBO configBO)
        {
            var config = configBO.Config as LCConfigBaseType;
            IsInstalled = config != null && config.IsExternalContactsBoardInstalled;
        }
    }
}

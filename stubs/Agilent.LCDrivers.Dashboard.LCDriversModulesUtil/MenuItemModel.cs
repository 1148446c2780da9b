// Stand-in for the LC dashboard's menu item of a module tile (outside code): a header and the command it runs.
using System.Windows.Input;
using Agilent.LCDrivers.Dashboard.ModulesUtilInterface;

namespace Agilent.LCDrivers.Dashboard.LCDriversModulesUtil
{
    public class MenuItemModel : NotifyPropertyChangedImpl
    {
        private string m_header;

        public string Header
        {
            get { return m_header; }
            set { SetProperty(ref m_header, value, "Header"); }
        }

        public virtual ICommand Command
        {
            get { return null; }
        }
    }
}

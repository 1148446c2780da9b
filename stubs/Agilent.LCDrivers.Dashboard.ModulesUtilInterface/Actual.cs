// Stand-in for the LC dashboard's actual value (outside code): one named reading of the actuals table.
namespace Agilent.LCDrivers.Dashboard.ModulesUtilInterface
{
    public class Actual : NotifyPropertyChangedImpl
    {
        private string m_name;
        private string m_value;

        public Actual(string name, string value)
        {
            m_name = name;
            m_value = value;
        }

        public string Name
        {
            get { return m_name; }
            set { SetProperty(ref m_name, value, "Name"); }
        }

        public string Value
        {
            get { return m_value; }
            set { SetProperty(ref m_value, value, "Value"); }
        }
    }
}

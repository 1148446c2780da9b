// Stand-in for the LC drivers' shared UI controls (outside code): the method's external contact settings in a grid.
using System.Windows.Forms;

namespace Agilent.LCDrivers.RapidControl.UIControls
{
    public class ExternalContacts : UserControl, System.ComponentModel.ISupportInitialize
    {
        private readonly DataGridView m_grid = new DataGridView { Dock = DockStyle.Fill };

        public ExternalContacts()
        {
            Controls.Add(m_grid);
        }

        public void SetData(object contacts)
        {
            m_grid.DataSource = contacts;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

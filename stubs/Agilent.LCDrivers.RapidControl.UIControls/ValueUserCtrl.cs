// Stand-in for the LC drivers' shared UI controls (outside code): the base of the controls that show a method value they are handed.
using System.Windows.Forms;

namespace Agilent.LCDrivers.RapidControl.UIControls
{
    public class ValueUserCtrl : UserControl, System.ComponentModel.ISupportInitialize
    {
        private readonly Label m_label = new Label { Dock = DockStyle.Fill, AutoSize = false };

        public ValueUserCtrl()
        {
            Controls.Add(m_label);
        }

        public object Data { get; private set; }

        public void SetData(object data)
        {
            Data = data;
            m_label.Text = data == null ? string.Empty : data.ToString();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

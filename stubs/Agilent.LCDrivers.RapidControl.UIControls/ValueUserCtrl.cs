// Stand-in for the LC drivers' shared UI controls (outside code): the base of the controls that edit a method time they are handed (its stop or
// post time): a caption, the time's mode and its minutes (editable while the mode sets them), bound to the handed object, so an edit changes the method.
using System;
using System.Windows.Forms;

namespace Agilent.LCDrivers.RapidControl.UIControls
{
    public class ValueUserCtrl : UserControl, System.ComponentModel.ISupportInitialize
    {
        private readonly ComboBox m_mode = new ComboBox { Name = "mode", DropDownStyle = ComboBoxStyle.DropDownList, FormattingEnabled = true };
        private readonly TextBox m_value = new TextBox { Name = "value" };
        private readonly BindingSource m_source = new BindingSource();
        private readonly string m_modeProperty, m_valueProperty;

        protected ValueUserCtrl(string caption, string modeProperty, string valueProperty)
        {
            m_modeProperty = modeProperty;
            m_valueProperty = valueProperty;
            // A mode is shown by its last word ("StopTime_NoLimit": NoLimit).
            m_mode.Format += (s, e) => e.Value = e.ListItem.ToString().Substring(e.ListItem.ToString().LastIndexOf('_') + 1);
            // A mode picked is the method's at once (a combo box tells no change of its selected item to its binding); the minutes are
            // editable while the mode sets them.
            m_mode.SelectedIndexChanged += (s, e) => ModeChanged();
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false };
            panel.Controls.AddRange(new Control[] { new Label { Name = "caption", Text = caption, AutoSize = true }, m_mode, m_value });
            Controls.Add(panel);
        }

        public object Data { get; private set; }

        public void SetData(object data)
        {
            if (Data != null)
                ((System.ComponentModel.INotifyPropertyChanged)Data).PropertyChanged -= DataChanged;
            Data = data;
            m_mode.DataBindings.Clear();
            m_value.DataBindings.Clear();
            if (data == null)
                return;
            m_mode.DataSource = Enum.GetValues(data.GetType().GetProperty(m_modeProperty).PropertyType);
            m_source.DataSource = data;
            m_mode.DataBindings.Add("SelectedItem", m_source, m_modeProperty, true, DataSourceUpdateMode.OnPropertyChanged);
            m_value.DataBindings.Add("Text", m_source, m_valueProperty, true, DataSourceUpdateMode.OnPropertyChanged);
            ((System.ComponentModel.INotifyPropertyChanged)data).PropertyChanged += DataChanged;
            ShowMode();
        }

        // The time loaded anew (a method opened or new) is shown, as the binding source passes on no change of the object it holds; minutes
        // being typed (the time's already) are left as typed.
        private void DataChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            double shown;
            m_mode.DataBindings[0].ReadValue();
            if (!double.TryParse(m_value.Text, out shown) || !shown.Equals(Data.GetType().GetProperty(m_valueProperty).GetValue(Data, null)))
                m_value.DataBindings[0].ReadValue();
            ShowMode();
        }

        private void ModeChanged()
        {
            if (m_mode.DataBindings.Count == 0)
                return;
            m_mode.DataBindings[0].WriteValue();
            ShowMode();
        }

        private void ShowMode()
        {
            m_value.Enabled = (bool)Data.GetType().GetProperty(m_valueProperty + "Specified").GetValue(Data, null);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

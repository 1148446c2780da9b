using System.Windows.Forms;
using Agilent.LCDrivers.ChipCube.BusinessObjects;

namespace Agilent.LCDrivers.RapidControl.ChipCube
{
    /// <summary>
    /// Timetable editor of a valve position entry: the entry's position in a numeric box.
    /// </summary>
    public class TTChangeValvePositionControl : UserControl
    {
        private readonly NumericUpDown m_position = new NumericUpDown { Dock = DockStyle.Fill, Minimum = 0, Maximum = 10 };

        public TTChangeValvePositionControl()
        {
            Controls.Add(m_position);
        }

        public void SetData(ChangeValvePosition entry)
        {
            m_position.DataBindings.Clear();
            m_position.DataBindings.Add("Value", entry, "Position", true, DataSourceUpdateMode.OnPropertyChanged);
        }
    }

    /// <summary>
    /// Timetable editor of a change inner valve position entry.
    /// </summary>
    public class TTChangeInnerValvePositionControl : TTChangeValvePositionControl
    {
    }

    /// <summary>
    /// Timetable editor of a change outer valve position entry.
    /// </summary>
    public class TTChangeOuterValvePositionControl : TTChangeValvePositionControl
    {
    }
}

// Stand-in for the LC drivers' shared UI controls (outside code): the method's timetable: its entries in a grid, and the functions (entry types and their editors) a new
// entry may take.
using System.Collections.Generic;
using System.Windows.Forms;
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.RapidControl.UIControls
{
    public class TimeTableUserCtrl : UserControl, System.ComponentModel.ISupportInitialize
    {
        private readonly DataGridView m_grid = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = true };

        public TimeTableUserCtrl()
        {
            Controls.Add(m_grid);
        }

        public MethodBaseTypeTimetable Timetable { get; private set; }

        public List<TimetableFunctionMapping> FunctionList { get; private set; }

        public void SetData(MethodBaseTypeTimetable timetable)
        {
            Timetable = timetable;
            m_grid.DataSource = timetable == null ? null : timetable.TimetableEntry;
        }

        public void SetFunctionList(List<TimetableFunctionMapping> functionMappings)
        {
            FunctionList = functionMappings;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

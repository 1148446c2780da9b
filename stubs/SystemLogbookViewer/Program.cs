// Stand-in for the system logbook viewer (a program of the suite that the console and panes start): a window that lists
// the entries of the system logbook (Logbook/SystemLog.txt under the customer home, where the logbook writer stand-in
// appends them), newest first.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AGTPICSYSSERVICESLib;

namespace SystemLogbookViewer
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            string home = new UtilityClass().GetPicardCustomerHome();
            string file = home == null ? null : Path.Combine(Path.Combine(home, "Logbook"), "SystemLog.txt");
            ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            foreach (string column in new[] { "Time", "Type", "Source", "Category", "Help ID", "User", "Message" })
                list.Columns.Add(column, 120);
            if (file != null && File.Exists(file))
                foreach (string line in File.ReadAllLines(file).Reverse())
                    list.Items.Add(new ListViewItem(line.Split('\t')));
            Form form = new Form { Text = "System Logbook", Width = 900, Height = 500 };
            form.Controls.Add(list);
            Application.Run(form);
        }
    }
}

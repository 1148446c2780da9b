// Stand-in for the report viewer control: shows the rendered text of its local report and raises ReportError when processing fails.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    public class ReportViewer : UserControl
    {
        private readonly TextBox _page = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9f) };

        public ReportViewer()
        {
            LocalReport = new LocalReport();
            Controls.Add(_page);
        }

        public event EventHandler<ReportErrorEventArgs> ReportError;

        public LocalReport LocalReport { get; private set; }

        /// <summary>
        /// This stub processes the report synchronously and shows its lines as plain text, unlike
        /// the report viewer, which processes in the background and renders the page.
        /// </summary>
        public void RefreshReport()
        {
            try
            {
                _page.Text = string.Join(Environment.NewLine, LocalReport.Process());
            }
            catch (Exception ex)
            {
                _page.Text = ex.Message;
                ReportError?.Invoke(this, new ReportErrorEventArgs(ex));
            }
        }
    }
}

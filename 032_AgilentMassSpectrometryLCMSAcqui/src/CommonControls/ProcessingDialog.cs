using System.Drawing;
using System.Windows.Forms;

namespace Agilent.MassSpectrometry.CommonControls
{
    /// <summary>
    /// A small modal window that shows what is being done (e.g. while a migration is cancelled) until its owner hides it.
    /// </summary>
    public class ProcessingDialog : Form
    {
        private readonly Label m_message = new Label();

        public ProcessingDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 80);
            m_message.Dock = DockStyle.Fill;
            m_message.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(m_message);
        }

        /// <summary>The text shown.</summary>
        public string StatusMessage
        {
            get { return m_message.Text; }
            set { m_message.Text = value; }
        }
    }
}

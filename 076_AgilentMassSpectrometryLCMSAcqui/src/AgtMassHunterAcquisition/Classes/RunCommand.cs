using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Classes
{
    /// <summary>
    /// Modal dialog shown while a tool started from a menu runs synchronously: it closes when the
    /// process exits, or after the timeout (milliseconds; 0 waits for the process).
    /// </summary>
    internal class RunCommand : Form
    {
        private readonly Process m_process;

        internal RunCommand(int timeoutPeriod, Process process)
        {
            m_process = process;
            Text = process.StartInfo.FileName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 60);
            Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = System.IO.Path.GetFileName(process.StartInfo.FileName) });
            Shown += (sender, e) =>
            {
                m_process.EnableRaisingEvents = true;
                m_process.Exited += (s, a) => BeginInvoke(new MethodInvoker(Close));
                if (m_process.HasExited)
                    Close();
            };
            if (timeoutPeriod > 0)
            {
                Timer timer = new Timer { Interval = timeoutPeriod };
                timer.Tick += (sender, e) => { timer.Stop(); Close(); };
                Shown += (sender, e) => timer.Start();
            }
        }
    }
}

/*
 * Opens the trace backup form and fills its trace file, backup folder and clear-trace fields. It
 * then calls the Start, timer Tick and Stop handlers by reflection instead of waiting for the
 * timer. One tick must leave one copy of the trace in the backup folder and an emptied trace file.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Tests.P071
{
    public class TraceBackupTests
    {
        [Fact]
        public void StartCopiesTheTraceOnEachTickAndEmptiesItWhenAsked()
        {
            string dir = TestUtil.TempDir(), backup = Path.Combine(dir, "backup");
            Directory.CreateDirectory(backup);
            string trace = Path.Combine(dir, "acq.trc");
            File.WriteAllText(trace, "trace lines");
            using (var form = (Form)Activator.CreateInstance(Type.GetType("TraceBackupUtility.frmTraceBackupUtility, TraceBackupUtility", true)))
            {
                form.Show();
                ((TextBox)TestUtil.Get(form, "txtTraceFile")).Text = trace;
                ((TextBox)TestUtil.Get(form, "txtBackupDir")).Text = backup;
                ((CheckBox)TestUtil.Get(form, "chkClearTrace")).Checked = true;
                TestUtil.Call(form, "btnStart_Click", form, EventArgs.Empty);
                var timer = (Timer)TestUtil.Get(form, "timer");
                Assert.True(timer.Enabled);
                // The interval is five minutes in milliseconds: 5 × 60 × 1000 = 300000.
                Assert.Equal(5 * 60 * 1000, timer.Interval);

                TestUtil.Call(form, "timer_Tick", timer, EventArgs.Empty);
                TestUtil.Call(form, "btnStop_Click", form, EventArgs.Empty);
                Assert.False(timer.Enabled);
            }
            string[] copies = Directory.GetFiles(backup, "acq_*.trc");
            Assert.Single(copies);
            Assert.Equal("trace lines", File.ReadAllText(copies[0]));
            // With chkClearTrace checked, the tick empties the trace after copying it, so the copy
            // keeps the old text.
            Assert.Equal("", File.ReadAllText(trace));
        }
    }
}

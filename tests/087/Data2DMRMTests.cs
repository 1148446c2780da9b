/*
 * Calls the COM wrapper's methods the way a script would, on method XML and quant reports that
 * QqqMethodFiles writes into a fresh customer home. AsUser runs each call on the test thread while
 * a WinForms timer on that same thread ends the modal windows the call opens with OK.
 * ScheduledTime reads one segment's scheduled time from the XML a call returned, and the tests
 * check the updated, converted and drift-calibrated times with it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using Agilent.MassSpectrometry.Workflow.Interface;
using Agilent.MassSpectrometry.Workflow.Utility;
using Tests.P004;
using Xunit;

namespace Tests.P087
{
    /// <summary>The COM wrapper as its script caller uses it: the object, its JobEvent, and the calls, with the user closing the windows.</summary>
    public class Data2DMRMTests
    {
        /// <summary>Runs a call while a timer on this thread plays the user: closes the status window once its Close button is enabled, and any curve browser.</summary>
        static T AsUser<T>(Func<T> call)
        {
            // A WinForms timer ticks inside the message loop of whatever modal window the call
            // shows, so its handler runs on this thread while call() has not returned yet.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // The open forms are copied to a list first, because setting DialogResult
                    // closes a modal form and changes Application.OpenForms during the loop.
                    foreach (Form f in System.Linq.Enumerable.ToList(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                    {
                        var status = f as JobStatus;
                        // The status window is closed only once it is visible and its OK button is
                        // enabled, which is after the job has finished; a curve browser is closed
                        // at once.
                        if ((status != null && status.IsOkButtonEnabled() && status.Visible) || f is DMRMCalibrationCurveBrowser)
                            f.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
                return call();
            }
        }

        static string ScheduledTime(string xml, int segment)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            // Picks the segment by index among the nodes the shared scan-segment XPath selects,
            // then reads its scheduledTime child.
            return doc.SelectNodes(DMRMJobBase.xpathScanSegments)[segment]["scheduledTime"].InnerText;
        }

        [Fact]
        public void UpdateMethod_FromQuantReport_ReturnsUpdatedXml_AndRaisesJobEvents()
        {
            QqqMethodFiles.NewCustomerHome();
            var dmrm = new Data2DMRM();
            var messages = new List<string>();
            // The handler and the assertion share one lock, so the check never reads the list
            // while an event is adding to it.
            dmrm.CurrentJobEvent += (message, percent) => { lock (messages) messages.Add(message); };
            string xml = QqqMethodFiles.MrmMethod;

            Assert.True(AsUser(() => dmrm.UpdateMethod(IntPtr.Zero, QqqMethodFiles.NewQuantReport(), ref xml)));

            // Compound A's time from the report, 4.2, becomes the first segment's scheduled time.
            Assert.Equal("4.2", ScheduledTime(xml, 0));
            lock (messages) Assert.Contains(messages, m => m.StartsWith("Compound Updated: A"));
        }

        [Fact]
        public void ConvertMRM2DMRM_ReturnsDynamicMrmXml()
        {
            QqqMethodFiles.NewCustomerHome();
            var dmrm = new Data2DMRM();
            string xml = QqqMethodFiles.MrmMethod;

            Assert.True(AsUser(() => dmrm.ConvertMRM2DMRM(IntPtr.Zero, ref xml)));

            // After conversion the second segment's scheduled time is 0 and no MRM scan type is
            // left in the XML.
            Assert.Equal("0", ScheduledTime(xml, 1));
            Assert.DoesNotContain(">MRM<", xml);
        }

        [Fact]
        public void UpdateCalibrationCurve_ThenCalibrateDMRMMethod_ShiftsByTheDrift()
        {
            QqqMethodFiles.NewCustomerHome();
            var dmrm = new Data2DMRM();
            string dmrmMethod = QqqMethodFiles.MrmMethod;
            Assert.True(AsUser(() => dmrm.ConvertMRM2DMRM(IntPtr.Zero, ref dmrmMethod)));
            // The stored method sits at 3.0 min; the report finds compound A at 4.2.
            string folder = QqqMethodFiles.NewMethodFolder(dmrmMethod.Replace("<scheduledTime>0</scheduledTime>", "<scheduledTime>3</scheduledTime>"));

            Assert.True(AsUser(() => dmrm.UpdateCalibrationCurve(IntPtr.Zero, folder, QqqMethodFiles.NewQuantReport())));
            System.Threading.Thread.Sleep(500);

            // Calibration adds the drift, 4.2 − 3 = 1.2, to this input's 5, giving 6.2.
            string xml = dmrmMethod.Replace("<scheduledTime>0</scheduledTime>", "<scheduledTime>5</scheduledTime>");
            Assert.True(AsUser(() => dmrm.CalibrateDMRMMethod(IntPtr.Zero, folder, ref xml)));
            Assert.Equal("6.2", ScheduledTime(xml, 0));
        }
    }
}

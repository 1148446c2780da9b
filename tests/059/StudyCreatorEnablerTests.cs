/*
 * Drives the study-creator enabling form against a temporary customer home that holds three
 * creator files, whose Enabled values are Always, No and Yes. The constructor points the registry
 * at that home and writes the files before any form exists, so the form's Load can read them. The
 * test runs the form on its own STA thread and waits for Shown. It then reads and edits both list
 * boxes only through Invoke, presses OK, and reloads each file to check the Enabled value that was
 * written back.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.StudyCreatorEnabler;
using Xunit;

namespace Tests.P059
{
    public class StudyCreatorEnablerTests
    {
        /// <summary>
        /// In this format string, {0} becomes the Enabled attribute and {1} the creator name, which
        /// also yields the display name "{1} Study" that both lists show.
        /// </summary>
        const string Creator = "<StudyCreatorConfiguration><StudyCreators><StudyCreator Enabled=\"{0}\"><Name>{1}</Name><DisplayName>{1} Study</DisplayName>" +
            "<HelpText>Makes {1} studies</HelpText></StudyCreator></StudyCreators></StudyCreatorConfiguration>";
        readonly string home = TestUtil.TempDir();

        public StudyCreatorEnablerTests()
        {
            // The key the form reads the customer home from, as the part names it.
            var key = (string)typeof(Form_study_Creator).Assembly.GetType(typeof(Form_study_Creator).Namespace + ".Globals").GetField("AGTPIC_AGILENT_MASSHUNTER").GetValue(null);
            TestUtil.SetRegistry(key, "CustomerHome", home);
            // Each entry splits into [Enabled, Name]. For example, "No:Qual" writes Enabled="No"
            // to Configuration/study_creators/Qual/enu/StudyCreator.xml. The same split array also
            // serves as string.Format's two arguments.
            foreach (var c in new[] { "Always:Quant", "No:Qual", "Yes:Wizard" })
                TestUtil.Write(Path.Combine(home, "Configuration", "study_creators", c.Split(':')[1], "enu", "StudyCreator.xml"), string.Format(Creator, c.Split(':')));
        }

        static string[] Items(Form form, string list)
        {
            // The ListBox belongs to the UI thread, so its items are copied to display strings
            // inside Invoke.
            return (string[])form.Invoke(new Func<string[]>(() => ((ListBox)TestUtil.Get(form, list)).Items.Cast<object>().Select(o => o.ToString()).ToArray()));
        }

        [Fact]
        public void CreatorsAreListedMovedAndWrittenBackExceptAlwaysEnabledOnes()
        {
            Form form = null;
            bool shown = false;
            // Acted on once shown: Mono lists the form as open and visible while its Load still fills the lists, and a call made
            // then runs on the caller's thread alongside it.
            var ui = new Thread(() => { form = new Form_study_Creator(); form.Shown += (s, e) => shown = true; Application.Run(form); });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // This polls for up to 300 × 100 ms, about 30 seconds. If Shown never fires, the
            // asserts below still run.
            for (int i = 0; i < 300 && !shown; i++) Thread.Sleep(100);

            // The lists are sorted before comparing because only their contents are asserted, not
            // their order.
            Assert.Equal(new[] { "Qual Study", "Quant Study", "Wizard Study" }, Items(form, "lstbox_available_study").OrderBy(s => s));
            Assert.Equal(new[] { "Quant Study", "Wizard Study" }, Items(form, "lst_enabled_study").OrderBy(s => s));

            // Selection and handler run in one Invoke, so the handler sees the item just selected.
            Action<string, string, string> act = (list, item, handler) => form.Invoke(new Action(() =>
            {
                ((ListBox)TestUtil.Get(form, list)).SelectedItem = item;
                TestUtil.Call(form, handler, null, EventArgs.Empty);
            }));
            act("lstbox_available_study", "Qual Study", "button1_Click");
            act("lst_enabled_study", "Wizard Study", "button2_Click");
            // Removing the Always creator raises a message that blocks the Invoke, so the call
            // runs on a separate thread. CloseMessage, on this thread, closes the message and
            // returns its text, which must name Quant Study.
            var quant = new Thread(() => act("lst_enabled_study", "Quant Study", "button2_Click"));
            quant.Start();
            Assert.Contains("Quant Study", Tests.P090.StudyWizardTests.CloseMessage());
            quant.Join();
            // Quant Study is still listed after the refusal, Qual Study was added and Wizard Study
            // was removed.
            Assert.Equal(new[] { "Qual Study", "Quant Study" }, Items(form, "lst_enabled_study").OrderBy(s => s));

            // OK also raises a message, which is closed the same way; the UI thread is then given
            // up to 10 seconds to end.
            var ok = new Thread(() => form.Invoke(new Action(() => TestUtil.Call(form, "btn_Ok_Click", null, EventArgs.Empty))));
            ok.Start();
            Assert.NotNull(Tests.P090.StudyWizardTests.CloseMessage());
            ok.Join();
            ui.Join(10000);
            Func<string, string> enabled = name => System.Xml.Linq.XElement.Load(Path.Combine(home, "Configuration", "study_creators", name, "enu", "StudyCreator.xml"))
                .Descendants("StudyCreator").Single().Attribute("Enabled").Value;
            // Quant keeps Always, Qual becomes Yes after being enabled, and Wizard becomes No
            // after being removed.
            Assert.Equal("Always", enabled("Quant"));
            Assert.Equal("Yes", enabled("Qual"));
            Assert.Equal("No", enabled("Wizard"));
        }
    }
}

/*
 * Drives the column setup dialog end to end across application domains. Each test starts a data
 * store service in one domain, seeds it with two columns and runs Console in another. Console
 * shows the dialog on its own STA thread and acts on it from the form's Shown handler, returning
 * strings read from the grids or from the checks it made. The test then compares those strings, or
 * reads back from the store what OK saved. The constructor points the registry homes at a temp
 * folder and writes an LC instrument with one TCC of serial DE1, so the stored column with
 * DeviceSerialNumber DE1 lists among the TCC's columns.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Agilent.DataStore;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik;
using Infragistics.Win.UltraWinGrid;
using Tests.P101;
using Xunit;

namespace Tests.P019
{
    /// <summary>
    /// The console's side, in a domain whose configuration holds the data store endpoint: the console creates the menu
    /// plug-in by its assembly and class (as its menu table names them) and invokes Tools > Column Setup; the test acts on the
    /// dialog once it is shown, then closes it.
    /// </summary>
    public sealed class Console : MarshalByRefObject
    {
        /// <summary>The TCC (TCC_1) holds an RF tagged column in its first slot, as the acquisition engine reports it.</summary>
        public void TagColumn()
        {
            object engine = null;
            new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass().GetEngine("AcqEng", ref engine);
            // The tags are set on TCC_1's columntags resource as parallel name and value arrays;
            // the list test expects this column, P-900 with serial RF-1, first in the tagged grid.
            Array names = new[] { "Tag_State", "Tag_Content_SerialNumber", "Tag_Content_ProductNumber", "Tag_Content_Length", "Tag_Content_Injections" },
                values = new object[] { "Inserted", "RF-1", "P-900", 150.0, 12 };
            ((AgtVoyAcgEngLib.IAgtVoyAcqEng)engine).SetDeviceResourceProperty("TCC_1", "columntags", ref names, ref values);
        }

        /// <summary>Shows the dialog, hands it to the action, and returns the rows of the instrument's and the available columns' grids.</summary>
        public string[] ColumnSetup(string action)
        {
            // Written by the UI thread and read only after Join, which orders the writes before
            // the reads.
            string[] rows = null;
            Exception error = null;
            // The dialog runs on its own thread, set to STA below as Windows Forms requires; the
            // calling thread only waits for it.
            var ui = new Thread(() =>
            {
                // Created from the assembly file and class name, as the console's menu table names
                // them, then unwrapped; the same object serves as the form and as the menu
                // invoker.
                var menu = (IVoyMenuInvoker)Activator.CreateInstanceFrom(typeof(ColumnSetupControl).Assembly.Location, typeof(ColumnSetupControl).FullName).Unwrap();
                var form = (Form)menu;
                // Acting in Shown means the grids are bound when the test touches them; edit and
                // new return after clicking OK, and every other path, including an error, closes
                // the form at the end.
                form.Shown += (s, e) =>
                {
                    try
                    {
                        if (action == "edit")
                        {
                            // The user column's length typed too long, then corrected; its serial number given; OK saves.
                            UltraGridCell length = Grid(form, "ugNonTaggedColumns").Rows[0].Cells["ColumnLength"];
                            // 350 fails the length check and 250 passes; the row's column error is
                            // read after each, giving the message and then an empty string.
                            length.Value = 350.0;
                            // The column error is kept on the bound DataRow, reached through the
                            // grid row's DataRowView.
                            DataRow row = ((DataRowView)length.Row.ListObject).Row;
                            rows = new[] { row.GetColumnError("ColumnLength") };
                            length.Value = 250.0;
                            rows = rows.Concat(new[] { row.GetColumnError("ColumnLength") }).ToArray();
                            // The serial number 77 typed here is one of the values the store check
                            // expects after OK.
                            Grid(form, "ugNonTaggedColumns").Rows[0].Cells["SerialNumber"].Value = "77";
                            // A click on its increment cell, the drop-down's "valve position 1" picked.
                            UltraGrid grid = Grid(form, "ugNonTaggedColumns");
                            // Refresh brings the layout up to date before the cell's UI element
                            // rectangle is read; that rectangle is reused for the second click on
                            // the same cell.
                            grid.Refresh();
                            System.Drawing.Rectangle place = length.Row.Cells["IncrementCounter"].GetUIElement().Rect;
                            // The click goes straight to the grid's protected OnMouseDown at the
                            // cell's centre, shifted by the scroll position; e.g. a cell at X 200
                            // and 80 wide with scroll 0 is clicked at X 240.
                            TestUtil.Call(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, place.X + place.Width / 2 + grid.AutoScrollPosition.X, place.Y + place.Height / 2 + grid.AutoScrollPosition.Y, 0));
                            // The click opens a combo box as a child control of the grid; Single
                            // fails if there is none or more than one.
                            ComboBox box = grid.Controls.OfType<ComboBox>().Single();
                            // The entry is found by its text rather than a fixed index, and the
                            // commit is raised by hand because setting SelectedIndex from code
                            // does not raise SelectionChangeCommitted.
                            box.SelectedIndex = box.Items.Cast<object>().ToList().FindIndex(i => i.ToString().Contains("'Position on valve 1'"));
                            TestUtil.Call(box, "OnSelectionChangeCommitted", EventArgs.Empty);
                            // DoEvents lets the grid handle the commit before the cell texts are
                            // read.
                            Application.DoEvents();
                            rows = rows.Concat(new[] { length.Row.Cells["IncrementCounter"].Text, length.Row.Cells["Tagged"].Text }).ToArray();
                            // Clicked again: the list offers no "As firmware" for a user column; "Other" picked asks the positions
                            // (shown as they are, then 3 typed and OK).
                            TestUtil.Call(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, place.X + place.Width / 2 + grid.AutoScrollPosition.X, place.Y + place.Height / 2 + grid.AutoScrollPosition.Y, 0));
                            box = grid.Controls.OfType<ComboBox>().Single();
                            // Only the part of each item's text before its first comma, without a
                            // leading [, is kept, and the items are joined with |.
                            rows = rows.Concat(new[] { string.Join("|", box.Items.Cast<object>().Select(i => i.ToString().Split(',')[0].TrimStart('['))) }).ToArray();
                            // Picking Other opens a positions dialog that blocks this thread, so a
                            // second thread looks for it (up to 50 tries 100 ms apart), waits 200
                            // ms more, then on the dialog's thread records the value shown, types
                            // 3 and clicks OK.
                            var answer = new Thread(() =>
                            {
                                Form positions = null;
                                for (int i = 0; i < 50 && positions == null; i++, Thread.Sleep(100))
                                    positions = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is PositionUI && f.Visible);
                                Thread.Sleep(200);
                                positions?.Invoke(new Action(() =>
                                {
                                    rows = rows.Concat(new[] { "asked " + positions.Controls["txtPosition"].Text }).ToArray();
                                    positions.Controls["txtPosition"].Text = "3";
                                    ((Button)positions.Controls["btnOk"]).PerformClick();
                                }));
                            });
                            answer.Start();
                            box.SelectedIndex = box.Items.Cast<object>().ToList().FindIndex(i => i.ToString().Contains("'Other'"));
                            TestUtil.Call(box, "OnSelectionChangeCommitted", EventArgs.Empty);
                            Application.DoEvents();
                            // The answer thread must be done before OK is clicked on the main
                            // dialog.
                            answer.Join();
                            ((Button)form.Controls["btnOk"]).PerformClick();
                            return;
                        }
                        if (action == "new")
                        {
                            // New, then a click on each of the new row's cells and the text typed into the box that opens there; OK saves.
                            UltraGrid grid = Grid(form, "ugNonTaggedColumns");
                            // Rows are captured before New, so the added row is the one not among
                            // them.
                            var before = grid.Rows.Cast<UltraGridRow>().ToList();
                            ((Button)form.Controls["btnNew"]).PerformClick();
                            UltraGridRow added = grid.Rows.Cast<UltraGridRow>().Single(r => !before.Contains(r));
                            foreach (var typed in new[] { "ProductNumber:C18 column A", "Description:150 mm", "SerialNumber:123" })
                            {
                                grid.Refresh();
                                // Each entry holds the cell key before the colon and the typed
                                // text after it; e.g. SerialNumber:123 types 123 into
                                // SerialNumber.
                                System.Drawing.Rectangle place = added.Cells[typed.Split(':')[0]].GetUIElement().Rect;
                                TestUtil.Call(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, place.X + place.Width / 2 + grid.AutoScrollPosition.X, place.Y + place.Height / 2 + grid.AutoScrollPosition.Y, 0));
                                TextBox box = grid.Controls.OfType<TextBox>().Single();
                                box.Text = typed.Split(':')[1];
                                // Enter is sent to the edit box's OnKeyDown to end the edit and
                                // commit the value.
                                TestUtil.Call(box, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                                Application.DoEvents();
                            }
                            ((Button)form.Controls["btnOk"]).PerformClick();
                            return;
                        }
                        if (action == "tag")
                        {
                            // The Tagged cell picked in each grid: the TCC's RF tagged column set to No, the user column set to Yes.
                            UltraGridCell rf = Grid(form, "ugTaggedColumns").Rows.Cast<UltraGridRow>().Single(r => (string)r.Cells["ProductNumber"].Value == "P-900").Cells["Tagged"];
                            rf.Value = false;
                            UltraGridCell user = Grid(form, "ugNonTaggedColumns").Rows[0].Cells["Tagged"];
                            user.Value = true;
                            // Each result pairs the cell text with whether its back colour is red;
                            // the test expects red only for the user column marked by hand.
                            rows = new[] { rf.Text + ":" + (rf.Appearance.BackColor == System.Drawing.Color.Red), user.Text + ":" + (user.Appearance.BackColor == System.Drawing.Color.Red) };
                        }
                        else if (action == "hide")
                        {
                            // Show/Hide Columns: Hide All, then OK in the column chooser; only the columns it does not offer stay.
                            new Thread(() =>
                            {
                                // The chooser is modal, so this thread polls for it (up to 100
                                // tries 100 ms apart), then presses Hide All and OK on its thread
                                // through Invoke; if it never shows, the open forms and any
                                // message box text become the error.
                                Form chooser = null;
                                for (int i = 0; i < 100 && chooser == null; i++, Thread.Sleep(100))
                                    chooser = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is ColumnChooserUI && f.Visible);
                                if (chooser == null)
                                {
                                    error = new InvalidOperationException(string.Join("|", Application.OpenForms.Cast<Form>().Select(f => f.Text + ":" + (f.GetType().Name == "MessageBoxForm" ? (string)TestUtil.Get(f, "msgbox_text") : ""))));
                                    return;
                                }
                                chooser.Invoke(new Action(() => { ((Button)chooser.Controls.Find("btnHideAll", true)[0]).PerformClick(); ((Button)chooser.Controls["btnOk"]).PerformClick(); }));
                            }).Start();
                            ((Button)form.Controls["btnShowHide"]).PerformClick();
                            // Keys of the grid columns still shown once the chooser has closed.
                            rows = Grid(form, "ugNonTaggedColumns").DisplayLayout.Bands[0].Columns.Where(c => !c.Hidden).Select(c => c.Key).ToArray();
                        }
                        else
                        rows = new[] { "ugTaggedColumns", "ugNonTaggedColumns" }.Select(g => string.Join(";", Grid(form, g).Rows.Cast<UltraGridRow>()
                            .Select(r => r.Cells["ProductNumber"].Value + "/" + r.Cells["SerialNumber"].Value + "/" + r.Cells["Tagged"].Value))).ToArray();
                    }
                    catch (Exception ex)
                    {
                        // The error is kept and rethrown from ColumnSetup after Join, so failures
                        // on the UI thread reach the test.
                        error = ex;
                    }
                    form.Close();
                };
                // The tooltip is checked before the menu action opens the dialog.
                Assert.Equal("Column Setup", ((IVoyMenuInfoProvider)menu).GetMenuInfo("ColumnSetup", "Console").ToolTip);
                menu.InvokeMenuAction("ColumnSetup", "Console");
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // After 60 s the wait gives up and reports the open forms and any message box text,
            // such as a dialog left waiting for input.
            if (!ui.Join(60000))
                throw new InvalidOperationException(string.Join("|", Application.OpenForms.Cast<Form>().Select(f => f.Text + ":" + (f.GetType().Name == "MessageBoxForm" ? (string)TestUtil.Get(f, "msgbox_text") : ""))));
            if (error != null)
                throw new InvalidOperationException(error.ToString());
            return rows;
        }

        static UltraGrid Grid(Form form, string name) { return (UltraGrid)form.Controls[name]; }

        /// <summary>Saves a user column through the dialog's provider, as OK does; returns "saved" or the error's type.</summary>
        public string Save(string product)
        {
            // A single new row with only ProductNumber set, saved through the provider directly,
            // without the dialog.
            DSColumnInfo.ColumnInfoDataTable columns = new DSColumnInfo().ColumnInfo;
            DSColumnInfo.ColumnInfoRow row = columns.NewColumnInfoRow();
            row.ProductNumber = product;
            columns.AddColumnInfoRow(row);
            // The error comes back as its type name, a string that crosses the domain boundary.
            try { new ColumnInfoProvider().SaveColumnsDetails(columns); return "saved"; }
            catch (Exception ex) { return ex.GetType().ToString(); }
        }
    }

    [Collection("Registry")]
    public class ColumnSetupTests
    {
        /// <summary>
        /// Globals is looked up by name, and the constructor reads its registry key constants from
        /// static fields by reflection.
        /// </summary>
        static readonly Type G = typeof(PelriBex).Assembly.GetType("Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.Globals");
        readonly string dir = TestUtil.TempDir();

        /// <summary>An instrument of an LC (a TCC with serial DE1) in a temp customer home.</summary>
        public ColumnSetupTests()
        {
            // Three registry values point the customer and acquisition homes at the temp folder,
            // so all the configuration below is read from there.
            TestUtil.SetRegistry((string)G.GetField("MASSHUNTERBASEREGKEY").GetValue(null), "CustomerHome", dir);
            TestUtil.SetRegistry(@"SOFTWARE\Agilent\MassHunter", "CustomerHome", dir);
            TestUtil.SetRegistry((string)G.GetField("MASSHUNTER_WORKSTATION_ACQ").GetValue(null), "Home", dir);
            // One RC module type, TCC, and no SCIC device types.
            TestUtil.WriteBoth(ConfigHelper.GetAllRCDeviceXML(), "<InstrTypes><instrType><Name>LC</Name><DeviceModuleTypes><DeviceModuleType><Name>TCC</Name><ModuleType><Name>TCC</Name>" +
                "<AutoConfigID>TCC</AutoConfigID><Priority>1</Priority><Technique>LC</Technique></ModuleType></DeviceModuleType></DeviceModuleTypes></instrType></InstrTypes>");
            TestUtil.WriteBoth(ConfigHelper.GetAllSCICCDeviceXML(), "<AllSCICDeviceTypes><DeviceTypes /></AllSCICDeviceTypes>");
            // TCC_1 with serial DE1 is the instrument's only module; the stored columns assign
            // P-100 to it by that serial.
            TestUtil.WriteBoth(ConfigHelper.GetDefaultInstrConfigXml(), "<InstrConfig><instrDevice><VoyModuleList>" +
                "<VoyModule><DevID>TCC_1</DevID><DevName>TCC</DevName><DisplayName>Column Comp.</DisplayName><SerialNumber>DE1</SerialNumber></VoyModule>" +
                "</VoyModuleList></instrDevice></InstrConfig>");
        }

        /// <summary>A column assigned to the TCC and a user column, as the dialog stores them.</summary>
        const string Columns = "<DSColumnInfo>" +
            "<ColumnInfo><DeviceSerialNumber>DE1</DeviceSerialNumber><ProductNumber>P-100</ProductNumber><SerialNumber>11</SerialNumber><Tagged>false</Tagged></ColumnInfo>" +
            "<ColumnInfo><ProductNumber>P-200</ProductNumber><SerialNumber>22</SerialNumber><ColumnLength>100</ColumnLength><Tagged>false</Tagged></ColumnInfo>" +
            "</DSColumnInfo>";

        /// <summary>Runs the console against the data store served from the configuration (part 101), holding the columns.</summary>
        static void WithStore(Action<StoreConfig, Console> test)
        {
            var config = new StoreConfig(providers: true);
            // The store service and the console get separate domains built from the same
            // configuration.
            AppDomain server = config.Domain("store"), client = config.Domain("console");
            var manager = (Agilent.Communication.DynamicWCFServiceManager)server.CreateInstanceAndUnwrap(typeof(Agilent.Communication.DynamicWCFServiceManager).Assembly.FullName,
                typeof(Agilent.Communication.DynamicWCFServiceManager).FullName);
            try
            {
                manager.StartServices();
                // The columns are stored through the client only after StartServices.
                config.Client().StoreData(DataStoreScope.Method, "ColumnSetupConfig", Columns);
                // Console is created in the console domain and used through a proxy, being a
                // MarshalByRefObject.
                test(config, (Console)client.CreateInstanceFromAndUnwrap(typeof(Console).Assembly.Location, typeof(Console).FullName));
            }
            finally
            {
                // Services are stopped and both domains unloaded even when the test fails.
                manager.StopServices();
                AppDomain.Unload(client);
                AppDomain.Unload(server);
            }
        }

        [Fact]
        public void TheDialogListsTheTccsTaggedAndAssignedColumnsAboveTheUserColumns()
        {
            WithStore((config, console) =>
            {
                console.TagColumn();
                // After tagging, the tagged grid lists P-900 and then the assigned P-100, and the
                // user grid holds only P-200.
                Assert.Equal(new[] { "P-900/RF-1/True;P-100/11/False", "P-200/22/False" }, console.ColumnSetup("list"));
            });
        }

        [Fact]
        public void ATaggedCellIsRedOnlyWhenAColumnIsMarkedAsTaggedByHand()
        {
            WithStore((config, console) =>
            {
                console.TagColumn();
                Assert.Equal(new[] { "No:False", "Yes:True" }, console.ColumnSetup("tag"));
            });
        }

        [Fact]
        public void TheColumnChooserHidesTheColumnsItOffers()
        {
            // The expected keys are the grid columns still shown after Hide All.
            WithStore((config, console) => Assert.Equal(new[] { "DeviceID", "DeviceName", "DeviceSerialNumber", "Position", "SerialNumber", "IsDirty" },
                console.ColumnSetup("hide")));
        }

        [Fact]
        public void ANewColumnTypedIntoItsClickedCellsIsSavedOnOkAndListedAgain()
        {
            WithStore((config, console) =>
            {
                console.ColumnSetup("new");
                // The new row is read back from the store as raw XML, matched by the product typed
                // into the dialog.
                var saved = XDocument.Parse(config.Client().GetData(DataStoreScope.Method, "ColumnSetupConfig")).Root.Elements("ColumnInfo")
                    .Single(c => (string)c.Element("ProductNumber") == "C18 column A");
                Assert.Equal("150 mm", (string)saved.Element("Description"));
                // No column is tagged here, so the tagged grid holds only P-100, and the new
                // column follows P-200 in the user grid.
                Assert.Equal(new[] { "P-100/11/False", "P-200/22/False;C18 column A/123/False" }, console.ColumnSetup("list"));
            });
        }

        [Fact]
        public void AnEditedColumnIsCheckedThenSavedToTheStoreOnOk()
        {
            WithStore((config, console) =>
            {
                // The strings come in the order the edit action appends them: the error for 350,
                // none for 250, the increment and Tagged texts after picking position 1, the
                // second list's items, then the value the positions dialog showed.
                Assert.Equal(new[] { "Column Length value should be a numeric and should not be greater than 5 characters excluding the decimal point", "",
                    "Increment When Valve Position changes to 'Position on valve 1'", "No", "0|Always|1|2|More", "asked 1" }, console.ColumnSetup("edit"));
                var saved = XDocument.Parse(config.Client().GetData(DataStoreScope.Method, "ColumnSetupConfig")).Root.Elements("ColumnInfo")
                    .Single(c => (string)c.Element("ProductNumber") == "P-200");
                Assert.Equal("250", (string)saved.Element("ColumnLength"));
                Assert.Equal("77", (string)saved.Element("SerialNumber"));
                // Picking Other and typing 3 in the positions dialog is what stores
                // IncrementCounter 3.
                Assert.Equal("3", (string)saved.Element("IncrementCounter"));
            });
        }

        [Fact]
        public void ASaveTheStoreCannotWriteFailsAndLeavesTheColumnsFreeForTheNextSave()
        {
            WithStore((config, console) =>
            {
                // The store's file replaced by a folder: the store cannot write it, until the folder is gone.
                string file = config.ScopeFile(DataStoreScope.Method);
                // A folder at the store file's path makes writing fail.
                File.Delete(file);
                Directory.CreateDirectory(file);
                Assert.EndsWith("RCDataStoreException", console.Save("P-300"));
                // Once the folder is gone the next save succeeds, so the failed save left nothing
                // that blocks it.
                Directory.Delete(file);
                Assert.Equal("saved", console.Save("P-400"));
                Assert.Contains("P-400", File.ReadAllText(file));
            });
        }
    }
}

/*
 * A fixed-size modal dialog lets the user pick which columns to show. The constructor copies the
 * caller's ColumnsDetails list and binds it to a CheckedListBox that displays each Name, then
 * ticks each box from IsVisible. Ticking a box, or pressing the Default, Hide All or Show All
 * buttons, writes the new state straight back into IsVisible on the bound objects, so the bound
 * list itself is the result. OK sets DialogResult to OK and the caller then reads
 * ShowHideColumnsList, while Cancel sets DialogResult to Cancel and closes the form. Every handler
 * traces entry and exit, and the button handlers show failures in an error message box instead of
 * rethrowing them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik.Properties;



namespace Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik
{
    /// <summary>
    /// ColumnChooserUI UI class.
    /// </summary>
    public class ColumnChooserUI : Form
    {
        /// <summary>
        /// Private variable to show hide the columns.
        /// </summary>
        private List<ColumnsDetails> m_showHideColumnsList;

        /// <summary>
        /// Private variable to default column.
        /// </summary>
        private List<string> m_defaultColumnsList;

        /// <summary>
        /// Public constructor to intialize the window and list box.
        /// </summary>
        /// <param name="showHideColumnsList"> It contains list of show hide colums, name and id.</param>
        public ColumnChooserUI(List<ColumnsDetails> showHideColumnsList)
        {
            // The method name is built once and passed to every trace call, so the entry,
            // exception and exit records for the constructor carry the same name.
            string MethodName = ClassName + ".ColumnChooserUI";
            TraceMe.Entry(1, MethodName);
            try
            {
                // InitializeComponent must run first, because it creates checkListBoxColumns and
                // hooks the ItemCheck handler that the binding step below depends on.
                InitializeComponent();

                AssignDataSourceInCheckListBox(showHideColumnsList);

                // The default list is read only by btnDefault_Click, so it has to be filled before
                // the dialog is shown.
                FillDefaultsColumnsList();
            }
            catch (Exception exception)
            {
                TraceMe.TraceException(1, 
                    MethodName, exception.ToString());

                // The exception is rethrown after tracing, so if any step fails no dialog object
                // reaches the caller.
                throw;
            }
            finally
            {
                TraceMe.Exit(1, MethodName);
            }
        }

        /// <summary>
        /// Property to get show hide column list.
        /// </summary>
        public List<ColumnsDetails> ShowHideColumnsList
        {
            get
            {
                // Returns the same list instance that is bound to the check list box, so every
                // tick is already reflected in its IsVisible values, and after OK it holds the
                // user's choice.
                return m_showHideColumnsList;
            }
        }

        /// <summary>
        /// Method to assign the data source to check listbox.
        /// </summary>
        /// <param name="showHideColumnsList"> It contains list of show hide colums, name and id.</param>
        private void AssignDataSourceInCheckListBox(List<ColumnsDetails> showHideColumnsList)
        {
            string MethodName = ClassName + ".AssignDataSourceInCheckListBox";
            TraceMe.Entry(2, MethodName);
            try
            {
                // The copy is a new List, but its items are still the caller's ColumnsDetails
                // objects, so IsVisible changes made in this dialog are seen through the caller's
                // references as well, including after Cancel.
                this.m_showHideColumnsList = showHideColumnsList == null ? null :
                    new List<ColumnsDetails>(showHideColumnsList);

                // A null argument becomes an empty list, so the dialog opens with no entries
                // instead of failing when it binds.
                if (this.m_showHideColumnsList == null)
                {
                    this.m_showHideColumnsList = new List<ColumnsDetails>();
                    
                }

                // After binding, each list item is the ColumnsDetails object itself and
                // DisplayMember shows its Name. The check state is not bound, which is why the
                // loop below sets it.
                this.checkListBoxColumns.DataSource = this.m_showHideColumnsList;
                this.checkListBoxColumns.DisplayMember = "Name";

                for (int i = 0; i < this.checkListBoxColumns.Items.Count; i++)
                {
                    // The as-cast leaves any item that is not a ColumnsDetails unticked instead of
                    // throwing.
                    ColumnsDetails column = this.checkListBoxColumns.Items[i] as ColumnsDetails;
                    if (column != null)
                    {
                        // SetItemChecked raises ItemCheck, whose handler writes the same IsVisible
                        // value back, so loading the dialog changes no column.
                        this.checkListBoxColumns.SetItemChecked(i, column.IsVisible);
                    }
                }
            }
            catch (Exception exception)
            {
                TraceMe.TraceException(2, 
                    MethodName, exception.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(2, MethodName);
            }
        }

        /// <summary>
        /// Fills the default columns list
        /// </summary>
        private void FillDefaultsColumnsList()
        {
            string MethodName = ClassName + ".FillDefaultsColumnsList";
            TraceMe.Entry(2, MethodName);
            try
            {
                // A fresh list is built on each call. Its entries are later compared with
                // ColumnsDetails.ID by exact, case-sensitive string equality through
                // List.Contains.
                m_defaultColumnsList = new List<string>();

                m_defaultColumnsList.Add("SerialNumber");
                m_defaultColumnsList.Add("Tagged");
                m_defaultColumnsList.Add("NoOfInjections");
                m_defaultColumnsList.Add("IncrementCounter");
                m_defaultColumnsList.Add("DeviceName");
                m_defaultColumnsList.Add("SerialNumber");
                m_defaultColumnsList.Add("ProductNumber");
                m_defaultColumnsList.Add("BatchNumber");
                m_defaultColumnsList.Add("ColumnLength");
                m_defaultColumnsList.Add("MaxTemperature");
                m_defaultColumnsList.Add("MaxPressure");

            }
            catch (Exception exception)
            {
                TraceMe.TraceException(2, 
                    MethodName, exception.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(2, MethodName);
            }
        }

        /// <summary>
        /// Handles the Click event of the btnOk control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            string MethodName = ClassName + ".btnOk_Click";
            TraceMe.Entry(1, MethodName);
            try
            {
                // DataSource is the list assigned in AssignDataSourceInCheckListBox, so this keeps
                // the same instance. The cast gives null only if DataSource has been replaced by
                // an object of another type.
                this.m_showHideColumnsList = 
                    this.checkListBoxColumns.DataSource as List<ColumnsDetails>;

                // Setting DialogResult on a form shown modally closes it, and the caller then
                // reads ShowHideColumnsList.
                DialogResult = DialogResult.OK;
            }
            catch (Exception exception)
            {
                TraceMe.TraceException(1, MethodName, exception.ToString());

                // Errors are shown rather than rethrown, so the dialog stays open and DialogResult
                // is left unchanged.
                MessageBox.Show(this, exception.Message,
                    Resources.Title_Column_Chooser, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(1, MethodName);
            }
        }

        /// <summary>
        /// Handles the Click event of the btnCalcel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnCalcel_Click(object sender, EventArgs e)
        {
            string MethodName = ClassName + ".btnCalcel_Click";
            TraceMe.Entry(1, MethodName);
            try
            {
                // The designer also gives btnCalcel DialogResult.Cancel and makes it the form's
                // CancelButton, so pressing Escape takes this same path.
                DialogResult = DialogResult.Cancel;

                Close();
            }
            catch (Exception exception)
            {
                TraceMe.TraceException(1, MethodName, exception.ToString());

                MessageBox.Show(this, exception.Message,
                    Resources.Title_Column_Chooser, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(1, MethodName);
            }        
        }

        /// <summary>
        /// Update the dataset according to the item check event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.ItemCheckEventArgs"/> instance containing the event data.</param>
        private void checkListBoxColumns_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            string MethodName = ClassName + ".checkListBoxColumns_ItemCheck";
            TraceMe.Entry(1, MethodName);
            try
            {
                // The range check skips any event whose index lies outside the current items.
                if (e.Index >= 0 && e.Index < this.checkListBoxColumns.Items.Count)
                {
                    ColumnsDetails column = 
                        this.checkListBoxColumns.Items[e.Index] as ColumnsDetails;
                    
                    if (column != null)
                    {
                        // ItemCheck fires before the box changes, so the new state must be read
                        // from e.NewValue, not from the control. An Indeterminate value counts as
                        // hidden.
                        if (e.NewValue == CheckState.Checked)
                        {
                            column.IsVisible = true;
                        }
                        else
                        {
                            column.IsVisible = false;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Failures are only traced, never shown or rethrown, so the tick can change while
                // IsVisible keeps its old value.
                TraceMe.TraceException(1, 
                    MethodName, exception.ToString());
            }
            finally
            {
                TraceMe.Exit(1, MethodName);
            }
        }                

        /// <summary>
        /// Update the show hide to default.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnDefault_Click(object sender, EventArgs e)
        {
            string MethodName = ClassName + ".btnDefault_Click";
            TraceMe.Entry(1, MethodName);
            try
            {
                // For example, an item whose ID is "Tagged" is ticked and made visible, while an
                // item whose ID is not in the default list is unticked and hidden.
                for (int i = 0; i < checkListBoxColumns.Items.Count; i++)
                {
                    if (this.checkListBoxColumns.Items[i] is ColumnsDetails)
                    {
                        ColumnsDetails columns = this.checkListBoxColumns.Items[i] as ColumnsDetails;

                        // The match uses ID, not Name, so a column still matches the defaults even
                        // when its display name differs from its ID.
                        if (this.m_defaultColumnsList.Contains(columns.ID))
                        {
                            // SetItemChecked already raises ItemCheck, which sets IsVisible; the
                            // explicit assignment keeps the object correct even if that handler
                            // fails.
                            checkListBoxColumns.SetItemChecked(i, true);

                            columns.IsVisible = true;
                        }
                        else
                        {
                            checkListBoxColumns.SetItemChecked(i, false);

                            columns.IsVisible = false;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                TraceMe.TraceException(1, MethodName, exception.ToString());

                MessageBox.Show(this, exception.Message,
                    Resources.Title_Column_Chooser, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(1, MethodName);
            }
        } 

        /// <summary>
        /// Update the show hide to hide all.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnHideAll_Click(object sender, EventArgs e)
        {
            string MethodName = ClassName + ".btnHideAll_Click";
            TraceMe.Entry(1, MethodName);
            try
            {
                for (int i = 0; i < checkListBoxColumns.Items.Count; i++)
                {
                    // Every item is unticked, but only ColumnsDetails items also have IsVisible
                    // cleared directly.
                    checkListBoxColumns.SetItemChecked(i, false);

                    if (this.checkListBoxColumns.Items[i] is ColumnsDetails)
                    {
                        (this.checkListBoxColumns.Items[i] as ColumnsDetails).IsVisible = false;
                    }
                }
            }
            catch (Exception exception)
            {
                TraceMe.TraceException(1, MethodName, exception.ToString());

                MessageBox.Show(this, exception.Message,
                    Resources.Title_Column_Chooser, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(1, MethodName);
            }
        }

        /// <summary>
        /// Update the show hide to show all.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnShowAll_Click(object sender, EventArgs e)
        {
            string MethodName = ClassName + ".btnShowAll_Click";
            TraceMe.Entry(1, MethodName);
            try
            {
                for (int i = 0; i < checkListBoxColumns.Items.Count; i++)
                {
                    // Each tick also raises ItemCheck, which sets IsVisible on the same object
                    // before the assignment below runs.
                    checkListBoxColumns.SetItemChecked(i, true);

                    (this.checkListBoxColumns.Items[i] as ColumnsDetails).IsVisible = true;
                }
            }
            catch (Exception exception)
            {
                TraceMe.TraceException(1, MethodName, exception.ToString());

                MessageBox.Show(this, exception.Message,
                    Resources.Title_Column_Chooser, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(1, MethodName);
            }
        }

        #region Coding tools generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// These controls are created and added in InitializeComponent, and their text, sizes and
        /// positions come from the form's resources.
        /// </summary>
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCalcel;
        private System.Windows.Forms.CheckedListBox checkListBoxColumns;
        private System.Windows.Forms.GroupBox grpBox;
        private System.Windows.Forms.Button btnDefault;
        private System.Windows.Forms.Button btnHideAll;
        private System.Windows.Forms.Button btnShowAll;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and only base.Dispose
            // does any work.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = 
                new System.ComponentModel.ComponentResourceManager(typeof(ColumnChooserUI));
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCalcel = new System.Windows.Forms.Button();
            this.checkListBoxColumns = new System.Windows.Forms.CheckedListBox();
            this.grpBox = new System.Windows.Forms.GroupBox();
            this.btnDefault = new System.Windows.Forms.Button();
            this.btnHideAll = new System.Windows.Forms.Button();
            this.btnShowAll = new System.Windows.Forms.Button();
            this.grpBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCalcel
            // 
            this.btnCalcel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCalcel, "btnCalcel");
            this.btnCalcel.Name = "btnCalcel";
            this.btnCalcel.UseVisualStyleBackColor = true;
            this.btnCalcel.Click += new System.EventHandler(this.btnCalcel_Click);
            // 
            // checkListBoxColumns
            // 
            this.checkListBoxColumns.CheckOnClick = true;
            this.checkListBoxColumns.FormattingEnabled = true;
            resources.ApplyResources(this.checkListBoxColumns, "checkListBoxColumns");
            this.checkListBoxColumns.Name = "checkListBoxColumns";
            this.checkListBoxColumns.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkListBoxColumns_ItemCheck);
            // 
            // grpBox
            // 
            this.grpBox.Controls.Add(this.btnDefault);
            this.grpBox.Controls.Add(this.btnHideAll);
            this.grpBox.Controls.Add(this.btnShowAll);
            this.grpBox.Controls.Add(this.checkListBoxColumns);
            resources.ApplyResources(this.grpBox, "grpBox");
            this.grpBox.Name = "grpBox";
            this.grpBox.TabStop = false;
            // 
            // btnDefault
            // 
            resources.ApplyResources(this.btnDefault, "btnDefault");
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.UseVisualStyleBackColor = true;
            this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
            // 
            // btnHideAll
            // 
            resources.ApplyResources(this.btnHideAll, "btnHideAll");
            this.btnHideAll.Name = "btnHideAll";
            this.btnHideAll.UseVisualStyleBackColor = true;
            this.btnHideAll.Click += new System.EventHandler(this.btnHideAll_Click);
            // 
            // btnShowAll
            // 
            resources.ApplyResources(this.btnShowAll, "btnShowAll");
            this.btnShowAll.Name = "btnShowAll";
            this.btnShowAll.UseVisualStyleBackColor = true;
            this.btnShowAll.Click += new System.EventHandler(this.btnShowAll_Click);
            // 
            // ColumnChooserUI
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCalcel;
            this.Controls.Add(this.grpBox);
            this.Controls.Add(this.btnCalcel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ColumnChooserUI";
            this.grpBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
        /// <summary>
        /// Used for tracing, captures the name of this class.
        /// </summary>
        private const string ClassName = "ColumnChooserUI";
    }
}

/*
 * Hosts a method comparison viewer control in a maximized window. The constructor builds the
 * designer panel, docks the viewer inside it to fill the form and turns method comparison on.
 * Entry, exit and any failure are reported to the native trace.
 */
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MSAcquisition.IxtaRel
{
    public class ComparisonViewerForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Custom_Code
        /* =======================================================
        * Description : (This class is used to display window For Comparison Viewer.)
        =========================================================*/
        public ComparisonViewerForm()
        {

            // Registers this module name for tracing before the Entry call, because the other
            // TraceMe calls do nothing until a module id is held. The id is one static value, so
            // this replaces any id set earlier.
            TraceMe.TR_SET_MODULE("MethodCompViewerHost");

            TraceMe.Entry(1, "ComparisonViewerForm::ComparisonViewerForm");
            try
            {
                InitializeComponent();
                // The viewer comes from the field initializer, which runs before this constructor
                // body, so it already exists here. InitializeComponent must run first because it
                // is what creates panel1.
                panel1.Controls.Add(m_MethodCompViewer);
                m_MethodCompViewer.Dock = System.Windows.Forms.DockStyle.Fill;
                m_MethodCompViewer.AllowMethodComparision = true;
            }
            catch (System.Exception Ex)
            {
#pragma warning disable 612,618
                // The disabled warnings are the ones raised by calling TracePrint, which is marked
                // Obsolete. A failure is logged and shown to the user but not rethrown, so the
                // form is still constructed, possibly without the viewer in place.
                TraceMe.TracePrint(1,
                    "ComparisonViewerForm::ComparisonViewerForm",
                    "Exception :" + Ex.Message);
#pragma warning restore 612,618

                System.Windows.Forms.MessageBox.Show(this, Ex.Message, IxtaRel.Properties.Resources.IDS_APP_TITLE,
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

            }
            finally
            {
                TraceMe.Exit(1, "ComparisonViewerForm::ComparisonViewerForm");

            }

        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ComparisonViewerForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // ComparisonViewerForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "ComparisonViewerForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel panel1;
        private Agilent.MSAcquisition.AgtMethodCompViewer.MethodCompViewer m_MethodCompViewer = new Agilent.MSAcquisition.AgtMethodCompViewer.MethodCompViewer();
    }
}

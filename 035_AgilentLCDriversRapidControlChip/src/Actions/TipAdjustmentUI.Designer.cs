#region Using Directives

using System;
using System.Windows.Forms;
using System.Drawing;

using Infragistics.Win.Misc;

#endregion

namespace Agilent.LCDrivers.RapidControl.ChipCube.Actions
{
    partial class TipAdjustmentUI
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ultraGroupBoxPosition = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabelUnit = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabelOffsetValue = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabelOffset = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBoxMovement = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraButtonDown = new Infragistics.Win.Misc.UltraButton();
            this.ultraButtonUp = new Infragistics.Win.Misc.UltraButton();
            this.ultraButtonOK = new Infragistics.Win.Misc.UltraButton();
            this.ultraButtonCancel = new Infragistics.Win.Misc.UltraButton();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();

            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxPosition)).BeginInit();
            this.ultraGroupBoxPosition.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxMovement)).BeginInit();
			this.ultraGroupBoxMovement.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
			this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();

            // 
            // UltraGroupBox - ultraGroupBoxPosition
            // 
            this.ultraGroupBoxPosition.Location = new System.Drawing.Point(4, 2);
            this.ultraGroupBoxPosition.Size = new System.Drawing.Size(146, 70);
            this.ultraGroupBoxPosition.Text = "Position"; 
            this.ultraGroupBoxPosition.Controls.Add(this.ultraGroupBox1);
            this.ultraGroupBoxPosition.Name = "ultraGroupBoxPosition";
            // 
            // UltraGroupBox - ultraGroupBox1
            // 
            this.ultraGroupBox1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedRaised;
            this.ultraGroupBox1.UseAppStyling = false;

            this.ultraGroupBox1.Controls.Add(this.ultraLabelUnit);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelOffsetValue);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelOffset);

            this.ultraGroupBox1.Location = new System.Drawing.Point(7, 14);
            this.ultraGroupBox1.Size = new System.Drawing.Size(130, 49);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            // 
            // UltraLabel - ultraLabelUnit
            // 
			this.ultraLabelUnit.Appearance.FontData.Name = "Segoe UI";
			this.ultraLabelUnit.Appearance.FontData.SizeInPoints = 10;
            this.ultraLabelUnit.Location = new System.Drawing.Point(64, 25);
            this.ultraLabelUnit.Size = new System.Drawing.Size(37, 19);
            this.ultraLabelUnit.Name = "ultraLabelUnit";
            // 
            // UltraLabel - ultraLabelOffsetValue
            // 
            this.ultraLabelOffsetValue.Appearance.FontData.Name = "Segoe UI";
            this.ultraLabelOffsetValue.Appearance.FontData.SizeInPoints = 10;
            this.ultraLabelOffsetValue.Location = new System.Drawing.Point(8, 25);
            this.ultraLabelOffsetValue.Size = new System.Drawing.Size(50, 19);
            this.ultraLabelOffsetValue.Name = "ultraLabelOffsetValue";
            // 
            // UltraLabel - ultraLabelOffset
            // 
            this.ultraLabelOffset.Appearance.FontData.Name = "Segoe UI";
            this.ultraLabelOffset.Appearance.FontData.SizeInPoints = 10;
            this.ultraLabelOffset.Location = new System.Drawing.Point(8, 6);
            this.ultraLabelOffset.Size = new System.Drawing.Size(50, 19);
            this.ultraLabelOffset.Text = "Offset: ";
            this.ultraLabelOffset.Name = "ultraLabelOffset";
            // 
            // UltraGroupBox - ultraGroupBoxMovement
            // 
            this.ultraGroupBoxMovement.Location = new System.Drawing.Point(4, 76);
            this.ultraGroupBoxMovement.Size = new System.Drawing.Size(146, 54);
            this.ultraGroupBoxMovement.Text = "Movement";
            this.ultraGroupBoxMovement.Controls.Add(this.ultraButtonDown);
            this.ultraGroupBoxMovement.Controls.Add(this.ultraButtonUp);
            this.ultraGroupBoxMovement.Name = "ultraGroupBoxMovement";

            // 
            // UltraButton - ultraButtonDown
            // 
            this.ultraButtonDown.Location = new System.Drawing.Point(74, 22);
            this.ultraButtonDown.Size = new System.Drawing.Size(64, 22);
            this.ultraButtonDown.Text = "Down";
            this.ultraButtonDown.Name = "ultraButtonDown";
            this.ultraButtonDown.Click += new System.EventHandler(ultraButtonDown_Click);
            // 
            // UltraButton - ultraButtonUp
            // 
            this.ultraButtonUp.Location = new System.Drawing.Point(8, 22);
            this.ultraButtonUp.Size = new System.Drawing.Size(60, 22);
            this.ultraButtonUp.Text = "Up";
            this.ultraButtonUp.Name = "ultraButtonUp";
            this.ultraButtonUp.Click += new System.EventHandler(ultraButtonUp_Click);
            // 
            // UltraButton - ultraButtonOK
            // 
            this.ultraButtonOK.Location = new System.Drawing.Point(24, 140);
            this.ultraButtonOK.Size = new System.Drawing.Size(74, 23);
            this.ultraButtonOK.Text = "OK";
            this.ultraButtonOK.Name = "ultraButtonOK";
            this.ultraButtonOK.Click += new System.EventHandler(ultraButtonOK_Click);
            // 
            // UltraButton - ultraButtonCancel
            // 
            this.ultraButtonCancel.Location = new System.Drawing.Point(110, 140);
            this.ultraButtonCancel.Size = new System.Drawing.Size(74, 23);
            this.ultraButtonCancel.Text = "Cancel";
            this.ultraButtonCancel.Name = "ultraButtonCancel";
            this.ultraButtonCancel.Click += new System.EventHandler(ultraButtonCancel_Click);

            // 
            // UltraGroupBox - ultraGroupBox2
            // 

            this.ultraGroupBox2.Controls.Add(this.ultraButtonOK);
            this.ultraGroupBox2.Controls.Add(this.ultraButtonCancel);
            this.ultraGroupBox2.Controls.Add(this.ultraGroupBoxPosition);
            this.ultraGroupBox2.Controls.Add(this.ultraGroupBoxMovement);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            
            // 
            // TipAdjustmentUI
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.ultraGroupBox2);
            this.MinimumSize = new Size(223, 201);
            this.Name = "TipAdjustmentUI";

            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxPosition)).EndInit();
            this.ultraGroupBoxPosition.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxMovement)).EndInit();
            this.ultraGroupBoxMovement.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private UltraGroupBox ultraGroupBoxPosition;
        private UltraGroupBox ultraGroupBoxMovement;
        private UltraButton ultraButtonDown;
        private UltraButton ultraButtonUp;
        private UltraButton ultraButtonOK;
        private UltraLabel ultraLabelUnit;
        private UltraLabel ultraLabelOffsetValue;
        private UltraLabel ultraLabelOffset;
        private UltraButton ultraButtonCancel;
        private UltraGroupBox ultraGroupBox1;
        private UltraGroupBox ultraGroupBox2;
    }
}

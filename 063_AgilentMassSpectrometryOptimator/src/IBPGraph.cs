/*
 * A form that plots per-ion curves of abundance against collision energy and lets the user pick a
 * new collision energy by clicking the graph. Callers construct it, call Init, call AddSeries once
 * per ion, then Display, and read GetResults after the form is hidden. The constructor hands
 * graphControl's event context to a DefaultEventManipulator, whose mouse-up handler sets
 * StatusText and ClickPoint here. The ionSeries array and the grid rows are kept in step: each
 * row's Tag holds its ion's index. The graphCE field is the value that clicks and reset change and
 * that GetResults returns.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

using Agilent.MassSpectrometry.GUI.Plot;
using Agilent.MassSpectrometry.EventManipulating;
using Agilent.MassSpectrometry.EventManipulating.Model;

namespace Agilent.MassSpectrometry.Optimator.Optimizer
{
	public class IBPGraph : System.Windows.Forms.Form
	{
		#region constants

		/// <summary>
		/// Capacity of ionSeries; a 21st AddSeries call indexes past the array and throws
		/// IndexOutOfRangeException, which is traced and rethrown.
		/// </summary>
		private const int MAX_PRODUCT_IONS = 20;
        /// <summary>
        /// Column positions in dataGrid, matching the order colMass, colCE, colAbund, colNewCE is
        /// added in InitializeComponent.
        /// </summary>
        private enum GRID_INDEX
        {
            INDEX_MZ = 0,
            INDEX_CE = 1,
            INDEX_ABUND = 2,
            INDEX_NEW_CE = 3
        }

        #endregion

		/// <summary>
		/// mz, CE and abund hold what AddSeries received, and points is the form's own copy of the
		/// curve. graphCE starts equal to CE and later holds the clicked or reset value.
		/// </summary>
		private struct ION_PLOT_INFO
		{
			public float mz;
			public float CE;
			public float abund;
			public PointF[] points;
			public float graphCE;
		}


		/// <summary>
		/// Allocated by Init; before Init it is null, so AddSeries or an all-ions click would fail.
		/// </summary>
		ION_PLOT_INFO[] ionSeries;
		
        private Pane plotPane;

		private IBPPlotData plotData;
		/// <summary>
		/// Number of ions added; each of the count rows of dataGrid holds in its Tag the index of its
		/// ionSeries entry, whatever order the grid is sorted in.
		/// </summary>
		private int count;
		private int curRowIndex; // to keep track of the current Row;
        /// <summary>
        /// Event context in which graphControl is registered; the DefaultEventManipulator created
        /// in the constructor is built on it.
        /// </summary>
        private EventContext m_context;
		#region System Generated stuff

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        private PlotControl graphControl;
        private System.Windows.Forms.DataGridView dataGrid;
        private System.Windows.Forms.Button cmdReset;
        private Label StatusString;
        private GroupBox groupBox1;
        private RadioButton radioSelectedIon;
        private RadioButton radioAllIons;
        private Button cmdDone;
        private Label label1;
		private System.Windows.Forms.DataGridViewTextBoxColumn colMass;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCE;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAbund;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNewCE;

		#endregion

        #region Constructor

		public IBPGraph() 
		{
            //
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_context=new Agilent.MassSpectrometry.EventManipulating.EventContext();
			m_context.RegisterControl(this.graphControl);

			// The manipulator is not kept in a field; calling Push on it is what the constructor
			// relies on for clicks on the plot to reach ClickPoint.
			DefaultEventManipulator manipulator= new DefaultEventManipulator(m_context);
			manipulator.Push();
            dataGrid.RowEnter += new DataGridViewCellEventHandler(dataGrid_RowEnter);
		}
        #endregion 
		#region Properties

        public string StatusText
        {
            get
            {
                return StatusString.Text;
            }
            set
            {
                StatusString.Text = value;
            }
        }

        /// <summary>
        /// Only X, the collision energy, is used and Y is ignored. Math.Round with no mode rounds
        /// halves to even, so 24.6 becomes 25, 24.5 becomes 24 and 25.5 becomes 26. The rounded
        /// value is written both to the new-CE cell and to graphCE.
        /// </summary>
        public PointF ClickPoint
        {
            set
            {
                int i;
                // round the value to a whole number
                float v1 = (float)Math.Round((double)value.X, 0);
                // With "All ions" checked, every row's new-CE cell and every ion's graphCE get the
                // same value.
                if (this.radioAllIons.Checked)
                {
                    for (i = 0; i < count; i++)
                    {
                        dataGrid.Rows[i].Cells[Convert.ToInt32(GRID_INDEX.INDEX_NEW_CE)].Value = v1.ToString();
                        ionSeries[i].graphCE = v1;
                    }
                }
                else
                {
                    // In "Selected ion" mode with nothing selected, a message is shown and no
                    // value changes.
                    if (dataGrid.SelectedRows.Count <= 0)
                    {
                        MessageBox.Show("No ion selected, new value can not be applied");
                       
                    }
                    else
                    {
                        // Only the first selected row is used; FullRowSelect, set in
                        // SetGridProperies, makes clicking any cell select its whole row.
                        dataGrid.SelectedRows[0].Cells[Convert.ToInt32(GRID_INDEX.INDEX_NEW_CE)].Value = v1.ToString();
                        // The row's Tag holds its ion index, which sorting does not change.
                        ionSeries[(int)dataGrid.SelectedRows[0].Tag].graphCE = v1;  // update the ion as well.
                    }

                }

            }
        }

		#endregion

		#region public functions

		/// <summary>
		/// Must run before AddSeries and Display. It fetches the plot pane, creates fresh plot data
		/// and ion storage, and sets count to zero.
		/// </summary>
		public void Init()
		{
			string strMethodName = "IBPGraph.Init";
        	
			TraceMe.Entry(
				(int)TRACE_LEVEL.LEVEL_APIS, strMethodName); 
			try 
			{
				// graphControl is set to one row and one column per page, so [0,0] is its single
				// pane.
				plotPane = this.graphControl.Panes[0,0];
				plotData = new IBPPlotData();

				plotPane.AxisX.Title.Text = "Collision Energy";
				plotPane.AxisY.Title.Text = "Abundance";

				ionSeries = new ION_PLOT_INFO[MAX_PRODUCT_IONS];

				SetGridProperies();

				count = 0;
			} 
			catch (Exception ex) 
			{
				TraceMe.TraceException(
					(int)TRACE_LEVEL.LEVEL_APIS, strMethodName, 
					ex.Message);  					
				throw;
			}
			finally 
			{
				TraceMe.Exit(
					(int)TRACE_LEVEL.LEVEL_APIS, strMethodName); 
			}
		}

		/// <summary>
		/// Stores one ion, adds its curve to the plot data and appends a grid row for it. A null
		/// pts throws at pts.Length before anything is stored.
		/// </summary>
		public void AddSeries(float mass, float selectedCE, float selectedAbundance, 
								PointF[] pts)
		{
			string strMethodName = "IBPGraph.AddSeries";
        	
			TraceMe.Entry(
				(int)TRACE_LEVEL.LEVEL_APIS, strMethodName); 
			try 
			{
				ionSeries[count].mz = mass;
				ionSeries[count].CE = selectedCE;
				ionSeries[count].graphCE = selectedCE;
				ionSeries[count].abund= selectedAbundance;

				// ionSeries keeps its own copy of the points array.
				ionSeries[count].points = new PointF[pts.Length];
				pts.CopyTo(ionSeries[count].points,0);

				// Colours cycle by ion index, so with N colours in m_colors, the ion at index N
				// reuses the first colour.
				Color colr = IBPPlotData.m_colors[count % IBPPlotData.m_colors.Length];
				// Incremented before the row is added, so count - 1 below is the index of the ion
				// just stored.
				count++;
				plotData.AddSeries(colr, pts);

				// The fourth cell, the new collision energy, starts equal to selectedCE, just as
				// graphCE does.
				string[] data = {mass.ToString(), 
								selectedCE.ToString(), 
								selectedAbundance.ToString(),
								selectedCE.ToString(),
								 };

				this.dataGrid.Rows.Add(data);
				// Colours the m/z text like its curve, so a row can be matched to its line on the
				// plot.
				this.dataGrid.Rows[this.dataGrid.Rows.Count-1].Cells[0].Style.ForeColor = colr;
				// AllowUserToAddRows is false, so the last row is the one just added.
				this.dataGrid.Rows[this.dataGrid.Rows.Count-1].Tag = count - 1;
                
			} 
			catch (Exception ) 
			{
				TraceMe.TraceException(
					(int)TRACE_LEVEL.LEVEL_APIS, strMethodName, 
					"Exception occured while adding series");  					
				throw;
			}
			finally 
			{
				TraceMe.Exit(
					(int)TRACE_LEVEL.LEVEL_APIS, strMethodName); 
			}
		}

		/// <summary>
		/// Sets the axis ranges before attaching the data to the pane, then invalidates the control
		/// so it repaints.
		/// </summary>
		public void Display()
		{
			string strMethodName = "IBPGraph.Display";
        	
			TraceMe.Entry(
				(int)TRACE_LEVEL.LEVEL_APIS, strMethodName); 
			try 
			{
				SetDataRange();

				plotPane.PlotData = plotData;
				graphControl.Invalidate();
			} 
			catch (Exception ex) 
			{
				TraceMe.TraceException(
					(int)TRACE_LEVEL.LEVEL_APIS, strMethodName, 
					ex.Message);  					
				throw;
			}
			finally 
			{
				TraceMe.Exit(
					(int)TRACE_LEVEL.LEVEL_APIS, strMethodName); 
			}
		}

		/// <summary>
		/// Returns arrays of length count in the order ions were added, not the grid's order. The
		/// CE array carries graphCE, the chosen value, rather than the optimizer's CE.
		/// </summary>
		public void GetResults(out float[] arrMZ, out float[] arrCE, out long[] arrAbund)
		{
			string strMethodName = "IBPGraph.GetResults";
        	
			TraceMe.Entry(
				(int)TRACE_LEVEL.LEVEL_APIS, strMethodName); 
			try 
			{
				arrMZ = new float[count];
				arrCE = new float[count];
				arrAbund = new long[count];

				for (int i=0; i< count; i++)
				{
					arrMZ[i] = ionSeries[i].mz;
					arrCE[i] = ionSeries[i].graphCE;
                    // Convert.ToInt64 rounds to the nearest whole number with halves to even, so
                    // an abundance of 1234.5 becomes 1234 and 1235.5 becomes 1236.
                    arrAbund[i] = Convert.ToInt64(ionSeries[i].abund);
				}
			} 
			catch (Exception ex) 
			{
				TraceMe.TraceException(
					(int)TRACE_LEVEL.LEVEL_APIS, strMethodName, 
					ex.Message);  										
				throw ex;
			}
			finally 
			{
				TraceMe.Exit(
					(int)TRACE_LEVEL.LEVEL_APIS, strMethodName); 
			}
		}

		#endregion

		#region private functions

		void SetGridProperies()
		{
            //
			// Default properties only will set at the moment
			//
			string strMethodName = "IBPGraph.SetGridProperties";
        	
			TraceMe.Entry(
				(int)TRACE_LEVEL.LEVEL_APIS_DETAILS, strMethodName); 
			try 
			{
                // Makes SelectedRows hold whole rows, which ClickPoint relies on.
                this.dataGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                // Cells cannot be edited by the user; new-CE values change only through ClickPoint
                // and the reset button.
                this.dataGrid.ReadOnly = true;
            } 
			catch (Exception ex) 
			{
				TraceMe.TraceException(
					(int)TRACE_LEVEL.LEVEL_APIS_DETAILS, strMethodName, 
					ex.Message);  
  					
				throw ex;
			}
			finally 
			{
				TraceMe.Exit(
					(int)TRACE_LEVEL.LEVEL_APIS_DETAILS, strMethodName); 
			}
		}

		/// <summary>
		/// Set plot properties according to the data that have been set
		/// </summary>
		void SetDataRange()
		{
            //
			// sets range for X and Y axis
			//
			string strMethodName = "IBPGraph.SetDataRange";
        	
			TraceMe.Entry(
				(int)TRACE_LEVEL.LEVEL_APIS_DETAILS, strMethodName); 
			try 
			{
				double minX, maxX;

				// Both ranges come from plotData, so this must run after all AddSeries calls.
				plotData.GetXRange(out minX, out maxX);
				// A single-valued or empty range is widened to one unit; for example, all X at 30
				// gives 30 to 31, then the axis runs from 30 to 41.
				if (minX >= maxX) 
				{
					maxX = minX+1;
				}
                plotPane.AxisX.MinValue = minX;
                // Ten units of headroom on the X axis.
                plotPane.AxisX.MaxValue = maxX + 10;

				//again for Y axis
				plotData.GetYRange(out minX, out maxX);
				// The same widening for Y, with 100 units of headroom; for example, Y from 0 to
				// 5000 gives an axis from 0 to 5100.
				if (minX >= maxX) 
				{
					maxX = minX+1;
				}
				plotPane.AxisY.MinValue = minX;
				plotPane.AxisY.MaxValue = maxX + 100;
			} 
			catch (Exception ex) 
			{
				TraceMe.TraceException(
					(int)TRACE_LEVEL.LEVEL_APIS_DETAILS, strMethodName, 
					ex.Message);  
				
				throw ex;
			}
			finally 
			{
				TraceMe.Exit(
					(int)TRACE_LEVEL.LEVEL_APIS_DETAILS, strMethodName); 
			}
		}

		#endregion

		#region event handlers

		/// <summary>
		/// Restores every row's new-CE cell from its collision-energy cell. It also restores the
		/// matching ion's graphCE, found through the row's Tag.
		/// </summary>
		private void cmdReset_Click(object sender, System.EventArgs e)
		{
            string strMethodName = "IBPGraph.cmdReset_Click";
        	
			TraceMe.Entry(
				(int)TRACE_LEVEL.LEVEL_APIS, strMethodName); 
			try 
			{
				int j = Convert.ToInt32(GRID_INDEX.INDEX_NEW_CE),
						i = Convert.ToInt32(GRID_INDEX.INDEX_CE);
				for (int k=0; k< count; k++)
				{
					dataGrid.Rows[k].Cells[j].Value = dataGrid.Rows[k].Cells[i].Value; 
					// Parses the text written by float.ToString in AddSeries back into a float
					// with the current culture.
					ionSeries[(int)dataGrid.Rows[k].Tag].graphCE = Convert.ToSingle(dataGrid.Rows[k].Cells[i].Value);
				}
			} 
			catch (Exception ex) 
			{
				TraceMe.TraceException(
					(int)TRACE_LEVEL.LEVEL_APIS, strMethodName, 
					ex.Message);  		
				throw;
			}
			finally 
			{
				TraceMe.Exit(
					(int)TRACE_LEVEL.LEVEL_APIS, strMethodName); 
			}

		}

        /// <summary>
        /// Hides rather than closes, so the form and its ionSeries stay available for GetResults.
        /// </summary>
        private void cmdDone_Click(object sender, EventArgs e)
        {
            string strMethodName = "IBPGraph.cmdDone_Click";

            TraceMe.Entry(
                (int)TRACE_LEVEL.LEVEL_APIS, strMethodName);
            try
            {
                this.Hide();

            }
            catch (Exception ex)
            {
                TraceMe.TraceException(
                    (int)TRACE_LEVEL.LEVEL_APIS, strMethodName,
                    ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(
                    (int)TRACE_LEVEL.LEVEL_APIS, strMethodName);
            }
        }


        private void dataGrid_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            string strMethodName = "IBPGraph.dataGrid_RowEnter";

            TraceMe.Entry(
                (int)TRACE_LEVEL.LEVEL_APIS, strMethodName);
            try
            {
                // Keeps the index of the row last entered.
                curRowIndex = e.RowIndex;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(
                    (int)TRACE_LEVEL.LEVEL_APIS, strMethodName,
                    ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(
                    (int)TRACE_LEVEL.LEVEL_APIS, strMethodName);
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            string strMethodName = "IBPGraph.button1_Click";

            TraceMe.Entry(
                (int)TRACE_LEVEL.LEVEL_APIS, strMethodName);
            try
            {

                int j = Convert.ToInt32(GRID_INDEX.INDEX_NEW_CE),
                        i = Convert.ToInt32(GRID_INDEX.INDEX_CE);
                for (int k = 0; k < count; k++)
                {
                    dataGrid.Rows[k].Cells[j].Value = dataGrid.Rows[k].Cells[i].Value;
                }
                this.Hide();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(
                    (int)TRACE_LEVEL.LEVEL_APIS, strMethodName,
                    ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(
                    (int)TRACE_LEVEL.LEVEL_APIS, strMethodName);
            }
        }

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.graphControl = new Agilent.MassSpectrometry.GUI.Plot.PlotControl();
            this.dataGrid = new System.Windows.Forms.DataGridView();
            this.colMass = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAbund = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNewCE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmdReset = new System.Windows.Forms.Button();
            this.StatusString = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioSelectedIon = new System.Windows.Forms.RadioButton();
            this.radioAllIons = new System.Windows.Forms.RadioButton();
            this.cmdDone = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.graphControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // graphControl
            // 
            this.graphControl.Location = new System.Drawing.Point(27, 42);
            this.graphControl.Name = "graphControl";
            this.graphControl.NumColumnsPerPage = ((short)(1));
            this.graphControl.NumRowsPerPage = ((short)(1));
            this.graphControl.Size = new System.Drawing.Size(628, 357);
            this.graphControl.TabIndex = 0;
            this.graphControl.Text = "plotControl1";
            // 
            // dataGrid
            // 
            this.dataGrid.AllowUserToAddRows = false;
            this.dataGrid.AllowUserToDeleteRows = false;
            this.dataGrid.AllowUserToResizeColumns = false;
            this.dataGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colMass,
            this.colCE,
            this.colAbund,
            this.colNewCE});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGrid.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGrid.Location = new System.Drawing.Point(27, 435);
            this.dataGrid.Name = "dataGrid";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGrid.Size = new System.Drawing.Size(443, 190);
            this.dataGrid.TabIndex = 1;
            // 
            // colMass
            // 
            this.colMass.HeaderText = "Product m/z";
            this.colMass.Name = "colMass";
            this.colMass.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // colCE
            // 
            this.colCE.HeaderText = "Collision Energy";
            this.colCE.Name = "colCE";
            // 
            // colAbund
            // 
            this.colAbund.HeaderText = "Abundance";
            this.colAbund.Name = "colAbund";
            // 
            // colNewCE
            // 
            this.colNewCE.HeaderText = "Selected Collision Energy";
            this.colNewCE.Name = "colNewCE";
            this.colNewCE.ToolTipText = "Click on the graph to select collision energy";
            // 
            // cmdReset
            // 
            this.cmdReset.Location = new System.Drawing.Point(504, 552);
            this.cmdReset.Name = "cmdReset";
            this.cmdReset.Size = new System.Drawing.Size(150, 30);
            this.cmdReset.TabIndex = 4;
            this.cmdReset.Text = "Load Optimizer Default(s)";
            this.cmdReset.UseVisualStyleBackColor = true;
            this.cmdReset.Click += new System.EventHandler(this.cmdReset_Click);
            // 
            // StatusString
            // 
            this.StatusString.AutoSize = true;
            this.StatusString.Location = new System.Drawing.Point(28, 402);
            this.StatusString.Name = "StatusString";
            this.StatusString.Size = new System.Drawing.Size(35, 13);
            this.StatusString.TabIndex = 5;
            this.StatusString.Text = "label1";
            this.StatusString.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioSelectedIon);
            this.groupBox1.Controls.Add(this.radioAllIons);
            this.groupBox1.Location = new System.Drawing.Point(504, 435);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(150, 71);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Apply manual selection to";
            // 
            // radioSelectedIon
            // 
            this.radioSelectedIon.AutoSize = true;
            this.radioSelectedIon.Location = new System.Drawing.Point(16, 42);
            this.radioSelectedIon.Name = "radioSelectedIon";
            this.radioSelectedIon.Size = new System.Drawing.Size(84, 17);
            this.radioSelectedIon.TabIndex = 5;
            this.radioSelectedIon.Text = "Selected ion";
            this.radioSelectedIon.UseVisualStyleBackColor = true;
            // 
            // radioAllIons
            // 
            this.radioAllIons.AutoSize = true;
            this.radioAllIons.Checked = true;
            this.radioAllIons.Location = new System.Drawing.Point(16, 19);
            this.radioAllIons.Name = "radioAllIons";
            this.radioAllIons.Size = new System.Drawing.Size(58, 17);
            this.radioAllIons.TabIndex = 4;
            this.radioAllIons.TabStop = true;
            this.radioAllIons.Text = "All ions";
            this.radioAllIons.UseVisualStyleBackColor = true;
            // 
            // cmdDone
            // 
            this.cmdDone.Location = new System.Drawing.Point(504, 595);
            this.cmdDone.Name = "cmdDone";
            this.cmdDone.Size = new System.Drawing.Size(89, 30);
            this.cmdDone.TabIndex = 7;
            this.cmdDone.Text = "Save && Exit";
            this.cmdDone.UseVisualStyleBackColor = true;
            this.cmdDone.Click += new System.EventHandler(this.cmdDone_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(28, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(313, 16);
            this.label1.TabIndex = 9;
            this.label1.Text = "Click on the graph to select collision energy.";
            // 
            // IBPGraph
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(685, 637);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmdDone);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.StatusString);
            this.Controls.Add(this.cmdReset);
            this.Controls.Add(this.dataGrid);
            this.Controls.Add(this.graphControl);
            this.Name = "IBPGraph";
            this.Text = "Ion Breakdown Profile";
            ((System.ComponentModel.ISupportInitialize)(this.graphControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}

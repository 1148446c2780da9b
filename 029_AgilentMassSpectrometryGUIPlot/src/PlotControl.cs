namespace Agilent.MassSpectrometry.GUI.Plot
{
    using System;
    using System.Drawing;
    using System.Drawing.Design;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Windows.Forms;

    using Agilent.MassSpectrometry.GUI.Plot.Events;

    /// <summary>
    /// PlotControl class
    /// </summary>
    public class PlotControl : Control, ISupportInitialize
    {
        /// <summary>
        /// Minimum X zoom range.
        /// </summary>
        public const double MinXZoomRange = 0.001;

        /// <summary>
        /// Minimum Y zoom range.
        /// </summary>
        public const double MinYZoomRange = 0.001;

        /// <summary>
        /// Drawing area margin.
        /// </summary>
        internal const int AreaMargin = 1;

        /// <summary>
        /// Vertical scroll bar.
        /// </summary>
        private VScrollBar m_vscroll;

        /// <summary>
        /// Horizontal scroll bar.
        /// </summary>
        private HScrollBar m_hscroll;

        /// <summary>
        /// Flag that indicates vertical scroll bar is visible or not.
        /// </summary>
        private bool m_vscrollVisible;

        /// <summary>
        /// Flag that indicates horizontal scroll bar is visible or not.
        /// </summary>
        private bool m_hscrollVisible;

        /// <summary>
        /// Pane collection object.
        /// </summary>
        private PaneCollection m_panes;

        /// <summary>
        /// Number of Pane row per one screen.
        /// </summary>
        private short m_numRowsPerPage = 1;

        /// <summary>
        /// Number of Pane column per one screen.
        /// </summary>
        private short m_numColsPerPage = 1;

        /// <summary>
        /// Anchor Pane row index.
        /// </summary>
        private short m_anchorRows;

        /// <summary>
        /// Anchor Pane column index.
        /// </summary>
        private short m_anchorCols;

        /// <summary>
        /// Drawing Pane margin.
        /// </summary>
        private int m_paneMargin = AreaMargin;

        /// <summary>
        /// Pane border color.
        /// </summary>
        private Color m_paneBorderColor = Color.Empty;

        /// <summary>
        /// Selected Pane border color. 
        /// </summary>
        private Color m_selectedPaneBorderColor = Color.Empty;

        /// <summary>
        /// Default Pane plot area backcolor.
        /// </summary>
        private Color m_defaultPlotAreaBackColor = Color.Empty;

        /// <summary>
        /// Pane selection mode.
        /// </summary>
        private PaneSelectionMode m_paneSelectionMode = PaneSelectionMode.Single;

        /// <summary>
        /// linked axes on bottom side.
        /// </summary>
        private LinkedAxisCollection m_linkedAxesX;

        /// <summary>
        /// Linked axes on left side.
        /// </summary>
        private LinkedAxisCollection m_linkedAxesY;

        /// <summary>
        /// Linked axes on right side.
        /// </summary>
        private LinkedAxisCollection m_linkedAxesY2;

        /// <summary>
        /// Anchor pane margin.
        /// </summary>
        private int m_anchorPaneMargin = 6;

        /// <summary>
        /// Flag if on-paint or not.
        /// </summary>
        private bool m_painting;

        /// <summary>
        /// Zoom history stack.
        /// </summary>
        private ZoomHistory m_zoomHistory;

        /// <summary>
        /// Indices is initializing or not.
        /// </summary>
        private bool m_initializing;

        #region --- events related ---
        /// <summary>
        /// Event key - PaneDimensionChanged.
        /// </summary>
        private static readonly object EventKeyPaneDimensionChanged = new object();

        /// <summary>
        /// Event key - DrawPane.
        /// </summary>
        private static readonly object EventKeyDrawPane = new object();

        /// <summary>
        /// Event key - DisplayContextMenu.
        /// </summary>
        private static readonly object EventKeyDisplayContextMenu = new object();

        /// <summary>
        /// Event key - FirstVisibleRowChanged.
        /// </summary>
        private static readonly object EventKeyFirstVisibleRowChanged = new object();

        /// <summary>
        /// Event key - FirstVisibleColumnChanged.
        /// </summary>
        private static readonly object EventKeyFirstVisibleColumnChanged = new object();

        /// <summary>
        /// Event key - PaneSelectionChanged.
        /// </summary>
        private static readonly object EventKeyPaneSelectionChanged = new object();

        /// <summary>
        /// Event key - ZoomHistoryChanged.
        /// </summary>
        private static readonly object EventKeyZoomHistoryChanged = new object();
        #endregion

        /// <summary>
        /// Initializes a new instance of the PlotControl class.
        /// </summary>
        public PlotControl()
        {
            // This call is required by the Windows.Forms Designer.
            this.InitializeComponent();

            // Setup control style
            this.ResizeRedraw = true;
            // Double buffering avoids flicker when many panes repaint.
            this.DoubleBuffered = true;

            // Initialize pane collection
            m_panes = new PaneCollection(this);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Owned objects are released only on explicit disposal. Each field is nulled so a
            // later call does not dispose it twice.
            if (disposing)
            {
                // Dispose panes
                if (null != m_panes)
                {
                    m_panes.Dispose();
                    m_panes = null;
                }

                // dispose resouce
                if (null != m_zoomHistory)
                {
                    m_zoomHistory.Dispose();
                    m_zoomHistory = null;
                }

                // dispose linked axes
                if (null != m_linkedAxesX)
                {
                    m_linkedAxesX.Dispose();
                    m_linkedAxesX = null;
                }

                if (null != m_linkedAxesY)
                {
                    m_linkedAxesY.Dispose();
                    m_linkedAxesY = null;
                }

                if (null != m_linkedAxesY2)
                {
                    m_linkedAxesY2.Dispose();
                    m_linkedAxesY2 = null;
                }
            }

            base.Dispose(disposing);
        }

        #region --- Component Designer generated code ---
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_hscroll = new System.Windows.Forms.HScrollBar();
            this.m_vscroll = new System.Windows.Forms.VScrollBar();
            this.SuspendLayout();

            // m_vscroll
            this.m_vscroll.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_vscroll.Visible = false;
            this.m_vscroll.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_vscroll.ValueChanged += this.OnVScrollValueChanged;

            // m_hscroll
            this.m_hscroll.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_hscroll.Visible = false;
            this.m_hscroll.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_hscroll.ValueChanged += this.OnHScrollValueChanged;

            // PlotControl
            this.Controls.Add(this.m_vscroll);
            this.Controls.Add(this.m_hscroll);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Panes collection.
        /// </summary>
        [Category("Plot")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public PaneCollection Panes
        {
            get { return m_panes; }
        }

        /// <summary>
        /// Decide if panes should be serialized.
        /// </summary>
        /// <returns>
        /// true if panes should be serialized, false otherwise.
        /// </returns>
        private bool ShouldSerializePanes()
        {
            // The default 1x1 grid is not written by the designer.
            return (1 != m_panes.ColumnCount || 1 != m_panes.RowCount);
        }

        /// <summary>
        /// Gets or sets number of Pane row.
        /// </summary>
        [DefaultValue(1)]
        [Category("Plot")]
        public short NumRowsPerPage
        {
            get { return m_numRowsPerPage; }
            set
            {
                if (0 >= value)
                {
                    throw new ArgumentException(Agilent.MassSpectrometry.GUI.Plot.Properties.Resources.Exp_ArgumentMustBeGreaterThanZero);
                }

                if (m_numRowsPerPage != value)
                {
                    m_numRowsPerPage = value;
                    this.UpdateScrollBars();
                    this.UpdatePaneSize();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets number of Pane column.
        /// </summary>
        [Category("Plot")]
        [DefaultValue(1)]
        public short NumColumnsPerPage
        {
            get { return m_numColsPerPage; }
            set
            {
                if (0 >= value)
                {
                    throw new ArgumentException(Agilent.MassSpectrometry.GUI.Plot.Properties.Resources.Exp_ArgumentMustBeGreaterThanZero);
                }

                if (m_numColsPerPage != value)
                {
                    m_numColsPerPage = value;
                    this.UpdateScrollBars();
                    this.UpdatePaneSize();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets anchor Pane margin.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int AnchorPaneMargin
        {
            get { return m_anchorPaneMargin; }
            set
            {
                m_anchorPaneMargin = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets anchor Pane rows.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public short AnchorRows
        {
            get { return m_anchorRows; }
            set
            {
                if (0 <= value && value < m_numRowsPerPage)
                {
                    m_anchorRows = value;
                    this.UpdateScrollBars();
                    this.UpdatePaneSize();
                    // Anchor changes move panes on screen, so stored zoom states are cleared.
                    this.ZoomHistory.Clear();
                    this.Invalidate();
                }
                else
                {
                    throw new ArgumentException(Agilent.MassSpectrometry.GUI.Plot.Properties.Resources.Exp_AnchorRows);
                }
            }
        }

        /// <summary>
        /// Gets or sets anchor Pane columns.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public short AnchorColumns
        {
            get { return m_anchorCols; }
            set
            {
                if (0 <= value && value < m_numColsPerPage)
                {
                    m_anchorCols = value;
                    this.UpdateScrollBars();
                    this.UpdatePaneSize();
                    this.ZoomHistory.Clear();
                    this.Invalidate();
                }
                else
                {
                    throw new ArgumentException(Agilent.MassSpectrometry.GUI.Plot.Properties.Resources.Exp_AnchorCols);
                }
            }
        }

        /// <summary>
        /// Gets or sets first visible row index
        /// </summary>
        [DefaultValue(0)]
        [Category("Plot")]
        public int FirstVisibleRow
        {
            get
            {
                // With no scroll bar, every row is visible and the first visible row is 0.
                return (m_vscrollVisible) ? m_vscroll.Value : 0;
            }

            set
            {
                // Without a scroll bar, only 0 is accepted.
                if (m_vscrollVisible)
                {
                    m_vscroll.Value = value;
                    this.Invalidate();
                }
                else if (0 != value)
                {
                    throw new ArgumentException(Agilent.MassSpectrometry.GUI.Plot.Properties.Resources.Exp_InvalidRowIndex);
                }
            }
        }

        /// <summary>
        /// Gets or sets first visible column index.
        /// </summary>
        [DefaultValue(0)]
        [Category("Plot")]
        public int FirstVisibleColumn
        {
            get
            {
                return (m_hscrollVisible) ? m_hscroll.Value : 0;
            }

            set
            {
                if (m_hscrollVisible)
                {
                    m_hscroll.Value = value;
                    this.Invalidate();
                }
                else if (0 != value)
                {
                    throw new ArgumentException(Agilent.MassSpectrometry.GUI.Plot.Properties.Resources.Exp_InvalidColumnIndex);
                }
            }
        }

        /// <summary>
        /// Gets or sets Pane selection mode.
        /// </summary>
        [Category("Plot")]
        [DefaultValue(PaneSelectionMode.Single)]
        public PaneSelectionMode PaneSelectionMode
        {
            get { return m_paneSelectionMode; }
            set { m_paneSelectionMode = value; }
        }

        /// <summary>
        /// Pane border color.
        /// </summary>
        [Category("Plot")]
        public Color PaneBorderColor
        {
            get 
            {
                // Color.Empty stands for the system color. Setting either of them leaves nothing
                // to serialize.
                return (m_paneBorderColor.Equals(Color.Empty)) ? SystemColors.ControlText : m_paneBorderColor;
            }

            set
            {
                m_paneBorderColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Detect whether to serialize Pane border color.
        /// </summary>
        /// <returns>
        /// True if to serialize Pane border color.
        /// </returns>
        private bool ShouldSerializePaneBorderColor()
        {
            return !m_paneBorderColor.Equals(Color.Empty) && !m_paneBorderColor.Equals(SystemColors.ControlText);
        }

        /// <summary>
        /// Selected Pane border color.
        /// </summary>
        [Category("Plot")]
        public Color SelectedPaneBorderColor
        {
            get 
            {
                return (m_selectedPaneBorderColor.Equals(Color.Empty)) ? SystemColors.Highlight : m_selectedPaneBorderColor;
            }

            set
            {
                m_selectedPaneBorderColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Detect whether to serialize selected Pane border color.
        /// </summary>
        /// <returns>
        /// True if to serialize selected Pane border color.
        /// </returns>
        private bool ShouldSerializeSelectedPaneBorderColor()
        {            
            return !m_selectedPaneBorderColor.Equals(Color.Empty) && !m_selectedPaneBorderColor.Equals(SystemColors.Highlight);
        }

        /// <summary>
        /// Default Pane plot area back color.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color DefaultPlotAreaBackColor
        {
            get { return m_defaultPlotAreaBackColor; }
            set
            {
                m_defaultPlotAreaBackColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets assigned rectangle for control displaying.
        /// </summary>
        [Category("Plot")]
        [Browsable(false)]
        public virtual Rectangle DrawingRectangle
        {
            get
            {
                Rectangle r = this.ClientRectangle;

                if (m_vscrollVisible)
                {
                    r.Width -= m_vscroll.Width;
                }

                if (m_hscrollVisible)
                {
                    r.Height -= m_hscroll.Height;
                }

                // Clamped so a small control never gives a negative size.
                if (0 > r.Width)
                {
                    r.Width = 0;
                }

                if (0 > r.Height)
                {
                    r.Height = 0;
                }

                return r;
            }
        }

        /// <summary>
        /// Gets max rectangle for panes drawing.
        /// </summary>
        [Browsable(false)]
        [Category("Plot")]
        public Rectangle PanesRectangle
		{
			get 
            {
                Rectangle r = this.DrawingRectangle;
                // Panes fill the drawing area minus any visible left, right and bottom axis
                // strips.
                if (null != m_linkedAxesY && m_linkedAxesY.Visible)
                {
                    int extent = m_linkedAxesY.OuterExtent;
                    r.X += extent;
                    r.Width -= extent;
                }

                if (null != m_linkedAxesX && m_linkedAxesX.Visible)
                {
                    int extent = m_linkedAxesX.OuterExtent;
                    r.Height -= extent;
                }

                if (null != m_linkedAxesY2 && m_linkedAxesY2.Visible)
                {
                    r.Width -= m_linkedAxesY2.OuterExtent;
                }

                return r;
            }
		}

        /// <summary>
        /// Gets linked axes object on bottom side.
        /// </summary>
        [Category("Plot")]
        public LinkedAxisCollection LinkedAxesX
        {
            get 
            {
                if (null == m_linkedAxesX)
                {
                    // Axes are created on first access, sized to the current grid and given a
                    // default extent.
                    m_linkedAxesX = new LinkedAxisCollection(this, true, false);
                    m_linkedAxesX.SetCount(m_panes.ColumnCount);
                    m_linkedAxesX.Extent = 18;
                }

                return m_linkedAxesX;
            }
        }

        /// <summary>
        /// Gets linked axes object on left side.
        /// </summary>
        [Category("Plot")]
        public LinkedAxisCollection LinkedAxesY
        {
            get 
            {
                if (null == m_linkedAxesY)
                {
                    m_linkedAxesY = new LinkedAxisCollection(this, false, false);
                    m_linkedAxesY.SetCount(m_panes.RowCount);
                    m_linkedAxesY.Extent = 66;
                }

                return m_linkedAxesY;
            }
        }

        /// <summary>
        /// Gets linked axes object on right side.
        /// </summary>
        [Category("Plot")]
        public LinkedAxisCollection LinkedAxesY2
        {
            get 
            {
                if (null == m_linkedAxesY2)
                {
                    m_linkedAxesY2 = new LinkedAxisCollection(this, false, true);
                    m_linkedAxesY2.SetCount(m_panes.RowCount);
                    m_linkedAxesY2.Extent = 66;
                }

                return m_linkedAxesY2; 
            }
        }

        /// <summary>
        /// Gets zoom history object.
        /// </summary>
        public ZoomHistory ZoomHistory
        {
            get
            {
                if (null == m_zoomHistory)
                {
                    m_zoomHistory = new ZoomHistory(this);
                }

                return m_zoomHistory;
            }
        }

        /// <summary>
        /// Begins the initialization.
        /// </summary>
        public void BeginInit()
        {
            // During designer initialization, layout is deferred. EndInit performs one resize and
            // repaint.
            m_initializing = true;
        }

        /// <summary>
        /// Ends the initialization.
        /// </summary>
        public void EndInit()
        {
            m_initializing = false;
            this.UpdatePaneSize();
            this.Invalidate();
        }

        /// <summary>
        /// Returns Pane index from specified coordinates.
        /// </summary>
        /// <param name="point">Coordinates.</param>
        /// <param name="row">Row index.</param>
        /// <param name="column">Column index.</param>
        public void PaneIndexFromPoint(Point point, out int row, out int column)
        {
            int firstVisibleRow = this.FirstVisibleRow;
            int lastVisibleRow = firstVisibleRow + m_numRowsPerPage - 1;
            if (lastVisibleRow >= m_panes.RowCount)
            {
                lastVisibleRow = m_panes.RowCount - 1;
            }

            int firstVisibleColumn = this.FirstVisibleColumn;
            int lastVisibleColumn = firstVisibleColumn + m_numColsPerPage - 1;
            if (lastVisibleColumn >= m_panes.ColumnCount)
            {
                lastVisibleColumn = m_panes.ColumnCount - 1;
            }

            Rectangle rect = this.PanesRectangle;
            if (0 < rect.Width && 0 < rect.Height)
            {
                double w = rect.Width / (double)m_numColsPerPage;
                double h = rect.Height / (double)m_numRowsPerPage;

                // Screen cell index from the point. Cells below the anchor count are shifted by
                // the scroll offset. Example: a width of 400 with 4 columns gives w = 100. A point
                // 250 right of the left edge gives c = 2, and with 1 anchor column that becomes 2
                // + FirstVisibleColumn.
                int r = (int)((point.Y - rect.Top) / h);
                if (m_anchorRows <= r)
                {
                    r += firstVisibleRow;
                }
                
                int c = (int)((point.X - rect.Left) / w);
                if (m_anchorCols <= c)
                {
                    c += firstVisibleColumn;
                }
                
                // Any index outside the grid or past the last visible pane is reported as -1.
                // Callers treat -1 as "not on a pane".
                row = (point.Y <= rect.Bottom && 0 <= r && r < m_panes.RowCount && r <= lastVisibleRow) ? r : -1;
                column = (point.X >= rect.Left && 0 <= c && c < m_panes.ColumnCount && c <= lastVisibleColumn) ? c : -1;
            }
            else
            {
                row = -1;
                column = -1;
            }
        }

        /// <summary>
        /// Returns Pane object from specified coordinates.
        /// </summary>
        /// <param name="point">Coordinates.</param>
        /// <returns>
        /// Pane object.
        /// </returns>
        public Pane PaneFromPoint(Point point)
        {
            int r, c;
            this.PaneIndexFromPoint(point, out r, out c);
            if (0 > r || 0 > c)
            {
                return null;
            }
            return m_panes[r, c];
        }

        /// <summary>
        /// Returns hit-test information by the specified coordinates.
        /// </summary>
        /// <param name="point">Coordinates.</param>
        /// <returns>
        /// Hit-test information.
        /// </returns>
        public HitTestInfo HitTest(Point point)
        {
            HitTestInfo info = null;

            // check coordinates is in Pane or not.
            int r, c;
            this.PaneIndexFromPoint(point, out r, out c);
            if( r < 0 || c < 0 ) // out of Pane area
            {
                // check it is in linked axis or not.
                if( ! this.PanesRectangle.Contains(point) )
                {
                    // A valid row with no valid column means the point lies beside the panes. The
                    // right-side axes are tried before the left-side ones.
                    if( 0<=r )
                    {
                        if( null != m_linkedAxesY2 )
                        {
                            info = m_linkedAxesY2.HitTest(point, r );
                            if( null != info )
                            {
                                return info;
                            }
                        }

                        if( null == m_linkedAxesY )
                        {
                            return null;
                        }

                        return m_linkedAxesY.HitTest( point, r );
                    }

                    if( 0<=c )
                    {
                        if( null == m_linkedAxesX )
                        {
                            return null;
                        }
                        return m_linkedAxesX.HitTest( point, c );
                    }
                }

                return null;
            }

            // check hit-test
            Pane p = m_panes[r, c];
            if (null == p)
            {
                return null;
            }

            HitTestType hitTest = p.HitTest(p.ControlPointToPanePoint(point));
            if (HitTestType.None == hitTest)
            {
                return null;
            }

            info = new HitTestInfo();
            info.Type = hitTest;
            info.Pane = p;
            info.Row = r;
            info.Column = c;
            return info;
        }

        /// <summary>
        /// Unselects all panes.
        /// </summary>
        public void UnselectAllPanes()
        {
            foreach (Pane p in m_panes)
            {
                if (null != p)
                {
                    p.InternalSelect(false);
                }
            }
        }

        /// <summary>
        /// Gets count of selected Panes.
        /// </summary>
        /// <returns>
        /// Count of selected Panes.
        /// </returns>
        public int GetSelectedPanesCount()
        {
            int count = 0;
            foreach (Pane p in m_panes)
            {
                if (null != p && p.Selected)
                {
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// Gets selected Pane object.
        /// </summary>
        /// <returns>
        /// Selected Pane object.
        /// if there is no selected Pane object, function returns null.
        /// </returns>
        public Pane GetSelectedPane()
        {
            foreach (Pane p in m_panes)
            {
                if (null != p && p.Selected)
                {
                    return p;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets selected Pane objects.
        /// </summary>
        /// <returns>
        /// Selected Pane objects.
        /// if there is no selected Pane object, function returns an empty array.
        /// </returns>
        public Pane[] GetSelectedPanes()
        {
            System.Collections.Generic.List<Pane> aList = new System.Collections.Generic.List<Pane>();
            foreach (Pane pane in m_panes)
            {
                if (null != pane && pane.Selected)
                {
                    aList.Add(pane);
                }
            }

            return aList.ToArray();
        }

        /// <summary>
        /// Make specified column visible.
        /// </summary>
        /// <param name="column">Column index.</param>
        public void EnsureColumnVisible(int column)
        {
            // Scrolling forward keeps the target in the last visible column, but never scrolls
            // past the last full page.
            if (0 <= column && column < this.FirstVisibleColumn)
            {
                this.FirstVisibleColumn = column;
            }
            else if (column >= this.FirstVisibleColumn + NumColumnsPerPage)
            {
                int first = column - NumColumnsPerPage + 1;
                if (first > Panes.ColumnCount - NumColumnsPerPage)
                {
                    first = Panes.ColumnCount - NumColumnsPerPage;
                }
                FirstVisibleColumn = first;
            }
        }

        /// <summary>
        /// Make specified row visible.
        /// </summary>
        /// <param name="row">Row index.</param>
        public void EnsureRowVisible(int row)
        {
            if (m_anchorRows <= row && row <= FirstVisibleRow + m_anchorRows)
            {
                FirstVisibleRow = row - m_anchorRows;
            }
            else if (row >= FirstVisibleRow + NumRowsPerPage)
            {
                int first = row - NumRowsPerPage + 1;
                if (first > Panes.RowCount - NumRowsPerPage)
                {
                    first = Panes.RowCount - NumRowsPerPage;
                }
                FirstVisibleRow = first;
            }
        }

        /// <summary>
        /// Automatic scaling by axis.
        /// </summary>
        /// <param name="axis">Axis object.</param>
        public virtual void AutoScaleAxis(Axis axis)
        {
            if (null == axis)
            {
                return;
            }

            PaneAxis pa = axis as PaneAxis;
            LinkedAxis la = axis as LinkedAxis;

            if (null != pa)
            {
                this.AutoScalePaneAxis(pa);
            }
            else if( null != la )
            {
                this.AutoScaleLinkedAxis(la);
            }
        }

        /// <summary>
        /// Automatic scaling for Pane axis.
        /// </summary>
        /// <param name="paneAxis">PaneAxis object to be scaled.</param>
        private void AutoScalePaneAxis(PaneAxis paneAxis)
        {
            if (paneAxis.IsHorizontal)
            {
                PlotRange range = this.GetAutoScaleRangeX(paneAxis.Pane);
                PlotRange limit = this.GetPreferredXRangeLimit(paneAxis.Pane.Row, paneAxis.Pane.Column);
                // The result is clamped to the preferred limit. Derived classes may override that
                // limit.
                if (range.Min < limit.Min)
                {
                    range.Min = limit.Min;
                }
                if (range.Max > limit.Max)
                {
                    range.Max = limit.Max;
                }
                // A new range is applied only when it is non-empty. Equal or inverted bounds leave
                // the axis unchanged.
                if (range.Min < range.Max)
                {
                    paneAxis.MinValue = range.Min;
                    paneAxis.MaxValue = range.Max;
                    this.Invalidate();
                }
            }
            else
            {
                var yRange = (paneAxis.IsSecondary) ?
                    this.GetAutoScaleRangeY2(pane: paneAxis.Pane, minX: paneAxis.Pane.AxisX.MinValue, maxX: paneAxis.Pane.AxisX.MaxValue) :
                    this.GetAutoScaleRangeY(pane: paneAxis.Pane, minX: paneAxis.Pane.AxisX.MinValue, maxX: paneAxis.Pane.AxisX.MaxValue);
                PlotRange limit = this.GetPreferredYRangeLimit(paneAxis.Pane.Row, paneAxis.Pane.Column);
                if (yRange.Min < limit.Min)
                {
                    yRange.Min = limit.Min;
                }
                if (yRange.Max > limit.Max)
                {
                    yRange.Max = limit.Max;
                }
                if (yRange.Min < yRange.Max)
                {
                    paneAxis.MinValue = yRange.Min;
                    paneAxis.MaxValue = yRange.Max;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Automatic scaling for linked axis.
        /// </summary>
        /// <param name="linkedAxis">LinkedAxis object to be scaled.</param>
        private void AutoScaleLinkedAxis(LinkedAxis linkedAxis)
        {
            if (linkedAxis.IsHorizontal)
            {
                int start, end;
                
                // if axis linked collection link all panes
                if (linkedAxis.ParentCollection.LinkAll)
                {
                    start = 0;
                    end = Panes.ColumnCount - 1;
                }
                else
                {
                    start = linkedAxis.Index;
                    end = linkedAxis.Index;
                }

                // Start inverted so that the first contributing pane sets both bounds. The result
                // is the union of every linked pane's clamped range in the covered columns.
                PlotRange range = new PlotRange(double.MaxValue, double.MinValue);
                for (int r = 0; r < Panes.RowCount; r++)
                {
                    for (int c = start; c <= end; c++)
                    {
                        Pane pane = Panes[r, c];
                        if (null != pane && pane.XLinked)
                        {
                            PlotRange rng = this.GetAutoScaleRangeX(pane);
                            PlotRange limit = this.GetPreferredXRangeLimit(pane.Row, pane.Column);
                            if (rng.Min < limit.Min)
                            {
                                rng.Min = limit.Min;
                            }

                            if (rng.Max > limit.Max)
                            {
                                rng.Max = limit.Max;
                            }

                            if (range.Min > rng.Min)
                            {
                                range.Min = rng.Min;
                            }

                            if (range.Max < rng.Max)
                            {
                                range.Max = rng.Max;
                            }
                        }
                    }
                }

                if (range.Min < range.Max)
                {
                    linkedAxis.MinValue = range.Min;
                    linkedAxis.MaxValue = range.Max;
                    this.Invalidate();
                }
            }
            else
            {
                int start, end;

                // if axis linked collection link all panes
                if (linkedAxis.ParentCollection.LinkAll)
                {
                    start = 0;
                    end = Panes.RowCount - 1;
                }
                else
                {
                    start = linkedAxis.Index;
                    end = linkedAxis.Index;
                }

                PlotRange range = new PlotRange(double.MaxValue, double.MinValue);
                // Same union as the horizontal case, taken over the covered rows and all columns.
                // Only panes with YLinked set count.
                for (int r = start; r <= end; r++)
                {
                    for (int c = 0; c < Panes.ColumnCount; c++)
                    {
                        Pane pane = Panes[r, c];
                        if (null != pane && pane.YLinked)
                        {
                            var rng = (linkedAxis.IsSecondary) ?
                                this.GetAutoScaleRangeY2(pane: pane, minX: pane.AxisX.MinValue, maxX: pane.AxisX.MaxValue) :
                                this.GetAutoScaleRangeY(pane: pane, minX: pane.AxisX.MinValue, maxX: pane.AxisX.MaxValue);
                            PlotRange limit = this.GetPreferredYRangeLimit(pane.Row, pane.Column);
                            if (rng.Min < limit.Min)
                            {
                                rng.Min = limit.Min;
                            }

                            if (rng.Max > limit.Max)
                            {
                                rng.Max = limit.Max;
                            }

                            if (range.Min > rng.Min)
                            {
                                range.Min = rng.Min;
                            }

                            if (range.Max < rng.Max)
                            {
                                range.Max = rng.Max;
                            }
                        }
                    }
                }

                if (range.Min < range.Max)
                {
                    linkedAxis.MinValue = range.Min;
                    linkedAxis.MaxValue = range.Max;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Calculates X range for automatic scaling of Pane object.
        /// </summary>
        /// <param name="pane">Pane object.</param>
        /// <returns>
        /// X range for automatic scaling of Pane object.
        /// </returns>
        public virtual PlotRange GetAutoScaleRangeX(Pane pane )
        {
            if (null == pane)
            {
                throw new ArgumentNullException("pane");
            }

            // The range starts inverted, with Min at double.MaxValue and Max at double.MinValue.
            // If no series contributes a point, it stays inverted and callers skip it through
            // their Min < Max check.
            PlotRange r = new PlotRange(double.MaxValue, double.MinValue);
            IPlotData data = pane.PlotData;
            if (null != data)
            {
                for (int j = 0, count = data.GetSeriesCount(); j < count; j++)
                {
                    if (data.DisplaySeries(j))
                    {
                        int ptCount = data.GetPointCount(j);
                        if (0 < ptCount)
                        {
                            double x, y;
                            // Only the first and last points of each series are read. The X extent
                            // is therefore correct only when each series is ordered by X.
                            data.GetPoint(j, 0, out x, out y);
                            if (r.Min > x)
                            {
                                r.Min = x;
                            }

                            if (r.Max < x)
                            {
                                r.Max = x;
                            }

                            if (1 < ptCount)
                            {
                                data.GetPoint(j, ptCount - 1, out x, out y);
                                if (r.Max < x)
                                {
                                    r.Max = x;
                                }
                            }
                        }
                    }
                }
            }

            return r;
        }

        /// <summary>
        /// Calculates Y range for automatic scaling of Pane object.
        /// </summary>
        /// <param name="pane">Pane object.</param>
        /// <param name="minX">Minimum X value.</param>
        /// <param name="maxX">Maximum X value.</param>
        /// <returns>
        /// Y range for automatic scaling of Pane object.
        /// </returns>
        public virtual PlotRange GetAutoScaleRangeY(Pane pane, double minX, double maxX)
        {
            if( null == pane )
            {
                throw new ArgumentNullException("pane");
            }

            PlotRange range = new PlotRange(double.MaxValue, double.MinValue);

			IPlotData innerData = pane.PlotData;
            IPlotDataAxisAssoc innerData2 = innerData as IPlotDataAxisAssoc;

            if( null != innerData ) 
            {
                for (int j = 0, count = innerData.GetSeriesCount(); j < count; j++)
                {
                    // Series assigned to the secondary Y axis are left out here and counted in
                    // GetAutoScaleRangeY2.
                    if (null != innerData2 && innerData2.IsSecondaryY(j))
                    {
                        continue;
                    }

                    if (innerData.DisplaySeries(j))
                    {
                        int ptCount = innerData.GetPointCount(j);
                        if( 1 == ptCount )
                        {
							double x, y;
							innerData.GetPoint( j, 0, out x, out y );
							if( minX <= x && x <= maxX )
							{
								if (range.Min > y)
								{
									range.Min = y;
								}

								if (range.Max < y)
								{
									range.Max = y;
								}
							}
                        }
                        else if (1 < ptCount)
                        {
                            // Step one index back from the first point at or after minX, and one
                            // forward at maxX below, so points just outside the visible X range
                            // are read too. The X check inside the loop still keeps only points
                            // within [minX, maxX]. Start and end are clamped so both stay inside
                            // the point array.
                            int start = PlotRange.FindIndex(data: innerData, s: j, first: 0, last: ptCount - 1, x: minX ) - 1;
                            if (0 > start)
                            {
                                start = 0;
                            }

                            int end = PlotRange.FindIndex(data: innerData, s: j, first: 0, last: ptCount - 1, x: maxX ) + 1;
                            if (ptCount <= end)
                            {
                                end = ptCount - 1;
                            }

                            for (int k = start; k <= end; k++)
                            {
								double x, y;
								innerData.GetPoint( j, k, out x, out y );
                                if (minX <= x && x <= maxX)
                                {
                                    if (range.Min > y)
                                    {
                                        range.Min = y;
                                    }

                                    if (range.Max < y)
                                    {
                                        range.Max = y;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return range;
        }

        /// <summary>
        /// Calculates Y2 range for automatic scaling of Pane object.
        /// </summary>
        /// <param name="pane">Pane object.</param>
        /// <param name="minX">Minimum X value.</param>
        /// <param name="maxX">Maximum X value.</param>
        /// <returns>
        /// Y2 range for automatic scaling of Pane object.
        /// </returns>
        public virtual PlotRange GetAutoScaleRangeY2(Pane pane, double minX, double maxX)
        {
            if (null == pane)
            {
                throw new ArgumentNullException("pane");
            }

            PlotRange range = new PlotRange(double.MaxValue, double.MinValue);

            IPlotData innerData = pane.PlotData;
            if (null != innerData)
            {
                IPlotDataAxisAssoc innerData2 = innerData as IPlotDataAxisAssoc;
                for (int j = 0, count = innerData.GetSeriesCount(); j < count; j++)
                {
                    if (null != innerData2 && innerData2.IsSecondaryY(j) && innerData.DisplaySeries(j))
                    {
                        int ptCount = innerData.GetPointCount(j);
                        if (1 == ptCount)
                        {
                            double x, y;
                            innerData.GetPoint(j, 0, out x, out y);
                            if (minX <= x && x <= maxX)
                            {
                                if (range.Min > y)
                                {
                                    range.Min = y;
                                }

                                if (range.Max < y)
                                {
                                    range.Max = y;
                                }
                            }
                        }
                        else if (1 < ptCount)
                        {
                            int start = PlotRange.FindIndex(data: innerData, s: j, first: 0, last: ptCount - 1, x: minX) - 1;
                            if (0 > start)
                            {
                                start = 0;
                            }

                            int end = PlotRange.FindIndex(data: innerData, s: j, first: 0, last: ptCount - 1, x: maxX) + 1;
                            if (ptCount <= end)
                            {
                                end = ptCount - 1;
                            }

                            for (int k = start; k <= end; k++)
                            {
                                double x, y;
                                innerData.GetPoint(j, k, out x, out y);
                                if (minX <= x && x <= maxX)
                                {
                                    if (range.Min > y)
                                    {
                                        range.Min = y;
                                    }

                                    if (range.Max < y)
                                    {
                                        range.Max = y;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return range;
        }

        /// <summary>
        /// Draw page contents to specified rectanble area.
        /// </summary>
        /// <param name="g">Graphics object.</param>
        /// <param name="rect">Rectangle area.</param>
        public void DrawPageTo(Graphics g, Rectangle rect)
        {
            this.DrawPage(g, rect, rect, -1, -1);
        }

        /// <summary>
        /// Draw page contents to specified rectanble area.
        /// </summary>
        /// <param name="g">Graphics object.</param>
        /// <param name="rect">Rectangle area.</param>
        /// <param name="startRow">Start row index..</param>
        /// <param name="startCol">Start column index.</param>
        public void DrawPageTo(Graphics g, Rectangle rect, int startRow, int startCol)
        {
            this.DrawPageTo(g, rect, startRow, startCol, true);
        }

        /// <summary>
        /// Draw page contents to specified rectanble area.
        /// </summary>
        /// <param name="g">Graphics object.</param>
        /// <param name="rect">Rectangle area.</param>
        /// <param name="startRow">Start row index..</param>
        /// <param name="startCol">Start column index.</param>
        /// <param name="paintBackground">Paint background if true.</param>
        public void DrawPageTo(Graphics g, Rectangle rect, int startRow, int startCol, bool paintBackground)
        {
            // Panes are resized for the target rectangle, drawn, then resized back to the
            // control's own area. This keeps the on-screen layout unaffected.
            this.UpdatePaneSize(rect.Width, rect.Height);
            this.DrawPage(g, rect, rect, startRow, startCol, paintBackground);
            this.UpdatePaneSize();
        }

        /// <summary>
        /// Gets preferrable X range limit.
        /// </summary>
        /// <param name="row">Row index.</param>
        /// <param name="column">Column index.</param>
        /// <returns>Prefferable X range limit.</returns>
        public virtual PlotRange GetPreferredXRangeLimit(int row, int column)
        {
            // Just return Default.
            return PlotRange.Default;
        }

        /// <summary>
        /// Gets preferrable Y range limit.
        /// </summary>
        /// <param name="row">Row index.</param>
        /// <param name="column">Column index.</param>
        /// <returns>Prefferable Y range limit.</returns>
        public virtual PlotRange GetPreferredYRangeLimit(int row, int column)
        {
            // Just return Default.
            return PlotRange.Default;
        }

        #region --- Control overrides ---
        /// <summary>
        /// The OnMouseDown method raises the MouseDown event.
        /// Inherited from Control class.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Selection is updated before the MouseDown event is raised, so handlers see the new
            // state.
            this.ProcessMouseDown(e);
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Raises the OnSizeChanged event.
        /// Inherited from Control class.
        /// </summary>
        /// <param name="e">
        /// Event arguments.
        /// </param>
        protected override void OnSizeChanged(EventArgs e)
        {
            // The base size logic runs first, so DrawingRectangle reflects the new client size.
            base.OnSizeChanged(e);
            this.UpdatePaneSize();
        }

        /// <summary>
        /// Raises the OnPaint event.
        /// Inherited from Control class.
        /// </summary>
        /// <param name="e">
        /// Event arguments.
        /// </param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // paint background
            base.OnPaint(e);

            // While m_painting is set, a nested paint returns at once. DrawPage also reads this
            // flag to choose cached pane sizes.
            if (m_painting)
            {
                // To avoid re-entrant painting.
                return;
            }

            Rectangle clip = e.ClipRectangle;
            Rectangle rect = this.DrawingRectangle;
            if (0 >= rect.Width || 0 >= rect.Height)
            {
                return;
            }

            try
            {
                m_painting = true;
                Graphics g = e.Graphics;
                this.DrawPage(g, rect, clip, -1, -1);
            }
            finally
            {
                m_painting = false;
            }
        }

        /// <summary>
        /// Determines whether the specified key is an input key.
        /// </summary>
        /// <param name="keyData">
        /// One of the System.Windows.Forms.Keys values.
        /// </param>
        /// <returns>
        /// true if the specified key is an input key; otherwise, false.
        /// </returns>
        protected override bool IsInputKey(Keys keyData)
        {
            // Arrow keys are claimed as input keys, so they scroll panes instead of moving focus.
            if(Keys.Down == keyData || Keys.Up == keyData ||Keys.Left == keyData || Keys.Right == keyData)
            {
                return true;
            }

            return base.IsInputKey (keyData);
        }

        /// <summary>
        /// Raises the KeyDown event.
        /// Inherited from Control.
        /// </summary>
        /// <param name="e">Key event arguments.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            int column = this.FirstVisibleColumn;
            int row = this.FirstVisibleRow;

            switch (e.KeyCode)
            {
                case Keys.Left:
                    --column;
                    break;

                case Keys.Right:
                    ++column;
                    break;

                case Keys.Up:
                    --row;
                    break;

                case Keys.Down:
                    ++row;
                    break;

                case Keys.PageUp:
                    row -= this.NumRowsPerPage;
                    break;

                case Keys.PageDown:
                    row += this.NumRowsPerPage;
                    break;

                case Keys.Home:
                    row = 0;
                    column = 0;
                    break;

                case Keys.End:
                    // End jumps past the grid. The clamps below pull it back to the last full
                    // page.
                    row = this.Panes.RowCount;
                    column = this.Panes.ColumnCount;
                    break;
            }

            if (column != this.FirstVisibleColumn)
            {
                // Clamp to the last full page first, then to zero. When the grid is smaller than a
                // page, the result is 0.
                if (column > Panes.ColumnCount - NumColumnsPerPage)
                {
                    column = Panes.ColumnCount - NumColumnsPerPage;
                }

                if (0 > column)
                {
                    column = 0;
                }

                this.FirstVisibleColumn = column;
            }

            if (row != this.FirstVisibleRow)
            {
                if (row > Panes.RowCount - NumRowsPerPage)
                {
                    row = Panes.RowCount - NumRowsPerPage;
                }

                if (0 > row)
                {
                    row = 0;
                }

                this.FirstVisibleRow = row;
            }
        }
        #endregion

        /// <summary>
        /// Destroys Pane object.
        /// This method may be overridden by derived class.
        /// </summary>
        /// <param name="pane">Pane object.</param>
        protected virtual void DisposePane(Pane pane)
        {
            if (null != pane)
            {
                pane.Dispose();
            }
        }

        /// <summary>
        /// Processes Mouse-Down event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void ProcessMouseDown(MouseEventArgs e)
        {
            Pane pane = this.PaneFromPoint(new Point(e.X, e.Y));

            // if hit-test invadle area FOR Pane object, unselect all Panes 
            if (null == pane)
            {
                // A click on empty grid area clears the selection. A click on an axis strip leaves
                // it unchanged.
                if (this.PanesRectangle.Contains(new Point(e.X, e.Y)))
                {
                    this.UnselectAllPanes();
                }
            }
            else
            {
                Keys modifier = ModifierKeys;
                // Ctrl toggles the clicked pane. Shift adds it to the selection. A plain click
                // selects only this pane. In Single mode, any selecting click clears the others.
                if ((Keys.Control & modifier) != 0)
				{
					this.SelectPane( pane, ! pane.Selected, true );
				}
                else if ((Keys.Shift & modifier) != 0 )
				{
					this.SelectPane( pane, true, true );
                }
                else
                {
					this.SelectPane( pane, true, false );
                }
            }
        }

        /// <summary>
        /// Raises AutoScaleButtonClick event.
        /// </summary>
        /// <param name="x">X axis.</param>
        /// <param name="y">Y axis.</param>
        protected virtual void OnAutoScaleButtonClick( bool x, bool y )
        {
            // Zoom state is captured before any axis is rescaled, so the pushed entry returns to
            // the earlier view.
            ZoomInfo z = new ZoomInfo(this);

            if (x)
            {
                bool required = false;

                foreach (Pane p in this.Panes)
                {
                    if (null != p)
                    {
                        // Linked panes are not scaled one by one. Their shared axes are scaled
                        // once afterwards, over all linked panes.
                        if (p.XLinked)
                        {
                            required = true;
                        }
                        else
                        {
                            p.AxisX.AutoScale();
                        }
                    }
                }

                if (required)
                {
                    for (int i = 0; i < this.LinkedAxesX.Count; i++)
                    {
                        Axis a = this.LinkedAxesX[i];
                        if (null != a)
                        {
                            a.AutoScale();
                        }
                    }
                }
            }

            if (y)
            {
                bool required = false;

                foreach (Pane p in this.Panes)
                {
                    if (null != p)
                    {
                        if (p.YLinked)
                        {
                            required = true;
                        }
                        else
                        {
                            p.AxisY.AutoScale();
                        }
                    }
                }

                if (required)
                {
                    for (int i = 0; i < this.LinkedAxesY.Count; i++)
                    {
                        Axis a = this.LinkedAxesY[i];
                        if (null != a)
                        {
                            a.AutoScale();
                        }
                    }
                }
            }

            this.ZoomHistory.Push(z);
        }

        #region --- Internal Members ---
        /// <summary>
        /// Calls Destroy Pane method.
        /// </summary>
        /// <param name="pane">Pane object.</param>
        internal void InternalDisposePane(Pane pane)
        {
            this.DisposePane(pane);
        }

        /// <summary>
        /// Updates scroll bars.
        /// </summary>
        internal void UpdateScrollBars()
        {
            bool sbH = m_numColsPerPage < m_panes.ColumnCount;
            bool sbV = m_numRowsPerPage < m_panes.RowCount;

            m_hscroll.Visible = sbH;
            m_hscrollVisible = sbH;
            if (sbH)
            {
                // LargeChange is the number of scrolling columns on one page. Maximum is the last
                // scrolling column, so the highest Value is Maximum - LargeChange + 1. Example: 10
                // columns, 4 per page and 1 anchor give LargeChange 3, Maximum 8 and highest Value
                // 6. Screen columns 1..3 then show panes 7..9.
                m_hscroll.LargeChange = m_numColsPerPage - m_anchorCols;
                m_hscroll.Minimum = 0;
                m_hscroll.Maximum = m_panes.ColumnCount - m_anchorCols - 1;
                // Pull Value back when a smaller grid or a larger page would leave empty space
                // past the last column.
                if (m_hscroll.Value > m_hscroll.Maximum - m_hscroll.LargeChange + 1)
                {
                    m_hscroll.Value = m_hscroll.Maximum - m_hscroll.LargeChange + 1;
                }
            }
            else
            {
                m_hscroll.Value = 0;
            }

            m_vscrollVisible = sbV;
            m_vscroll.Visible = sbV;
            if (sbV)
            {
                // Same rule as the horizontal bar, applied to rows and anchor rows.
                m_vscroll.LargeChange = m_numRowsPerPage - m_anchorRows;
                m_vscroll.Minimum = 0;
                m_vscroll.Maximum = m_panes.RowCount - m_anchorRows - 1;
                if (m_vscroll.Value > m_vscroll.Maximum - m_vscroll.LargeChange + 1)
                {
                    m_vscroll.Value = m_vscroll.Maximum - m_vscroll.LargeChange + 1;
                }
            }
            else
            {
                m_vscroll.Value = 0;
            }
        }

        /// <summary>
        /// Updates Pane size.
        /// </summary>
        internal void UpdatePaneSize()
        {
            if (null == m_panes)
            {
                return;
            }

            // Skipped while initializing, because properties may still be partly set.
            if (m_initializing)
            {
                return;
            }

            Rectangle rect = this.DrawingRectangle;
            this.UpdatePaneSize(rect.Width, rect.Height);
        }

        /// <summary>
        /// Updates Pane size.
        /// </summary>
        /// <param name="width">Width of the drawing area.</param>
        /// <param name="height">Height of the drawing area.</param>
        private void UpdatePaneSize(int width, int height)
        {
            // calculate Pane size
            width -= m_paneMargin;
            height -= m_paneMargin;

            int linkedAxisHeight = (null != m_linkedAxesX && m_linkedAxesX.Visible) ? m_linkedAxesX.OuterExtent : 0;
            int linkedAxisWidthY = (null != m_linkedAxesY && m_linkedAxesY.Visible) ? m_linkedAxesY.OuterExtent : 0;
            int linkedAxisWidthY2 = (null != m_linkedAxesY2 && m_linkedAxesY2.Visible) ? m_linkedAxesY2.OuterExtent : 0;
            if (0 < linkedAxisWidthY)
            {
                width -= linkedAxisWidthY;
                // One extra pixel separates each visible linked axis from the panes. DrawPage
                // subtracts the same pixel, so the two layouts agree.
                width -= 1;
            }

            if (0 < linkedAxisWidthY2)
            {
                width -= linkedAxisWidthY2;
                width -= 1;
            }

            if (0 < linkedAxisHeight)
            {
                height -= linkedAxisHeight;
                height -= 1;
            }

            if (0 < m_anchorRows)
            {
                height -= m_anchorPaneMargin;
            }
            
            int cols = m_panes.ColumnCount;
            int rows = m_panes.RowCount;

            // Per-pane size is the remaining area divided evenly, minus one margin. Example: a
            // remaining width of 403 with 4 columns and a margin of 1 gives Truncate(100.75) - 1 =
            // 99.
            int pw = (int)Math.Truncate(width / (double)m_numColsPerPage) - m_paneMargin;
            int ph = (int)Math.Truncate(height / (double)m_numRowsPerPage) - m_paneMargin;

            for (int r = 0; r < rows; r++)
            {
                // The last anchor row gives up the anchor gap, which separates anchored panes from
                // scrolling ones. Sizes are clamped to zero, never negative.
                int adjustedPh = r == this.AnchorRows - 1 ? ph - m_anchorPaneMargin : ph;
                if (0 >= adjustedPh)
                {
                    adjustedPh = 0;
                }

                if (null != m_linkedAxesY && m_linkedAxesY.Visible)
                {
                    m_linkedAxesY[r].UpdateSize(linkedAxisWidthY, adjustedPh);
                }

                if (null != m_linkedAxesY2 && m_linkedAxesY2.Visible)
                {
                    m_linkedAxesY2[r].UpdateSize(linkedAxisWidthY2, adjustedPh);
                }

                for (int c = 0; c < cols; c++)
                {
                    Pane pane = m_panes[r, c];
                    int adjustedPw = c == this.AnchorColumns - 1 ? pw - m_anchorPaneMargin : pw;
                    if (0 >= adjustedPw)
                    {
                        adjustedPw = 0;
                    }

                    // Bottom axes are sized once per column, during the first row only.
                    if (r == 0)
                    {
                        if (null != m_linkedAxesX && m_linkedAxesX.Visible)
                        {
                            m_linkedAxesX[c].UpdateSize(adjustedPw, linkedAxisHeight);
                        }
                    }

                    if (null != pane)
                    {
                        pane.UpdateSize(adjustedPw, adjustedPh);
                    }
                }
            }

            // update linked axis size
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < cols; c++)
                {
                    Pane pane = m_panes[r, c];
                    if (null != pane)
                    {
                        if (pane.XLinked || pane.YLinked)
                        {
                            pane.UpdateLinkedSize();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates caching bitmap image.
        /// </summary>
        /// <param name="rect">Bitmap coordinates.</param>
        /// <returns>
        /// Bitmap image.
        /// </returns>
        internal Bitmap CreateCacheImage(Rectangle rect)
        {
            // For creating movable pane with mouse, this method creates caching bitmap image.
            Bitmap bmp = new Bitmap(rect.Width, rect.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // Translate by the rectangle's offset so the region at rect lands at the bitmap's
                // origin.
                g.Transform = new System.Drawing.Drawing2D.Matrix(1, 0, 0, 1, -rect.Left, -rect.Top);

                // Calculate drawing area...
                Rectangle drawingRect = this.DrawingRectangle;
                if (0 >= drawingRect.Width || 0 >= drawingRect.Height)
                {
                    // Returns null when the control has no drawing area.
                    return null;
                }

                // The flag makes DrawPage use cached pane sizes, as on screen. It is reset even if
                // drawing throws.
                try
                {
                    m_painting = true;
                    this.DrawPage(g, drawingRect, rect, -1, -1);
                }
                finally
                {
                    m_painting = false;
                }
            }

            return bmp;
        }

        /// <summary>
        /// Selects Pane.
        /// </summary>
        /// <param name="pane">Pane object.</param>
        /// <param name="select">If true, makes selected.</param>
        /// <param name="add">If true, adds to the existing collection.</param>
        internal void SelectPane(Pane pane, bool select, bool add)
        {
            if (PaneSelectionMode.None == m_paneSelectionMode)
            {
                return;
            }

            // In Single mode, selecting a pane clears all the others. Deselecting affects only the
            // given pane.
            if (PaneSelectionMode.Single == m_paneSelectionMode)
            {
                // in case of only one Pane can be selected each time.
                if (select)
                {
                    // 1) make specified Pane selected
                    // 2) make all the others unselected
                    foreach (Pane p in m_panes)
                    {
                        if (null != p)
                        {
                            if (ReferenceEquals(p, pane))
                            {
                                p.InternalSelect(true);
                            }
                            else
                            {
                                p.InternalSelect(false);
                            }
                        }
                    }

                }
                else
                {
                    // just make specified Pane unselected
                    pane.InternalSelect(false);
                }
            }
            else if (PaneSelectionMode.Multiple == m_paneSelectionMode)
            {
                // in case of multiple Pane can be selected...
                if (add)
                {
                    pane.InternalSelect(select);
                }
                else
                {
                    // 1) make sepecified Pane selected
                    // 2) make all the others unselected
                    foreach (Pane p in m_panes)
                    {
                        if (null != p)
                        {
                            if (ReferenceEquals(p, pane))
                            {
                                p.InternalSelect(true);
                            }
                            else
                            {
                                p.InternalSelect(false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets LinkedAxesX object.
        /// </summary>
        internal LinkedAxisCollection InternalLinkedAxesX
        {
            get { return m_linkedAxesX; }
        }

        /// <summary>
        /// Gets LinkedAxesY object.
        /// </summary>
        internal LinkedAxisCollection InternalLinkedAxesY
        {
            get { return m_linkedAxesY; }
        }

        /// <summary>
        /// Gets LinkedAxesY2 object.
        /// </summary>
        internal LinkedAxisCollection InternalLinkedAxesY2
        {
            get { return m_linkedAxesY2; }
        }
        #endregion

        #region --- Default event handlers ---
        /// <summary>
        /// VScrollBar ValueChanged event handler.
        /// </summary>                
        /// <param name="sender">sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void OnVScrollValueChanged(object sender, EventArgs e)
        {
            this.Invalidate();
            this.OnFirstVisibleRowChanged(e);
        }

        /// <summary>
        /// HScrollBar ValueChanged event handler.
        /// </summary>                
        /// <param name="sender">sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void OnHScrollValueChanged(object sender, EventArgs e)
        {
            this.Invalidate();
            this.OnFirstVisibleColumnChanged(e);
        }

        /// <summary>
        /// Checks if 2 rectangles are intersect.
        /// </summary>
        /// <param name="r1">Check target rectangle.</param>
        /// <param name="r2">Check base rectangle.</param>
        /// <returns>
        /// Return true if r1 is intersect with r2.
        /// </returns>
        public static bool Intersect(Rectangle r1, Rectangle r2)
        {
            return PlotControl.Intersect(r1, r2.Left, r2.Top, r2.Width, r2.Height);
        }

        /// <summary>
        /// Checks if 2 rectangles are intersect.
        /// </summary>
        /// <param name="r">Check target rectangle.</param>
        /// <param name="left">Left area of base rectangle.</param>
        /// <param name="top">Top area of base rectangle.</param>
        /// <param name="width">Width area of base rectangle.</param>
        /// <param name="height">Height area of base rectangle.</param>
        /// <returns>
        /// Return true if r is intersect with the base rectangle.
        /// </returns>
        public static bool Intersect(Rectangle r, int left, int top, int width, int height)
        {
            // Edges count as intersecting. Rectangles that touch return true.
            return (left <= r.Right && left + width >= r.Left && top <= r.Bottom && top + height >= r.Top);
        }

        /// <summary>
        /// Draws page.
        /// </summary>
        /// <param name="g">Graphics object.</param>
        /// <param name="clientRectangle">Client rectangle area.</param>
        /// <param name="clipRectangle">Clip rectangle area.</param>
        /// <param name="startRow">Start row index.</param>
        /// <param name="startCol">Start column index.</param>
        /// <remarks>
        /// If startRow and startCol are both 0 or positive,
        /// contents of the page start with specified Pane element (not Pane index).
        /// </remarks>
        protected void DrawPage(Graphics g, Rectangle clientRectangle, Rectangle clipRectangle, int startRow, int startCol)
        {
            this.DrawPage(g, clientRectangle, clipRectangle, startRow, startCol, true);
        }

        /// <summary>
        /// Draws page.
        /// </summary>
        /// <param name="g">Graphics object.</param>
        /// <param name="clientRectangle">Client rectangle area.</param>
        /// <param name="clipRectangle">Clip rectangle area.</param>
        /// <param name="startRow">Start row index.</param>
        /// <param name="startCol">Start column index.</param>
        /// <param name="paintBackground">Paint background if true.</param>
        /// <remarks>
        /// If startRow and startCol are both 0 or positive,
        /// contents of the page start with specified Pane element (not Pane index).
        /// </remarks>
        protected void DrawPage(Graphics g, Rectangle clientRectangle, Rectangle clipRectangle, int startRow, int startCol, bool paintBackground)
        {
            // ------ check parameter ------
            if (null == g)
            {
                throw new ArgumentNullException("g");
            }

            // ------ define local variables ------
            // offsets of client rectangle
            int clientLeft = clientRectangle.Left;
            int clientTop = clientRectangle.Top;

            // client width/height and pane size
            int clientWidth = clientRectangle.Width - m_paneMargin;
            int clientHeight = clientRectangle.Height - m_paneMargin;

            // extent of linked axes
            int linkedAxesX = (null != m_linkedAxesX && m_linkedAxesX.Visible) ? m_linkedAxesX.OuterExtent : 0;
            int linkedAxesY = (null != m_linkedAxesY && m_linkedAxesY.Visible) ? m_linkedAxesY.OuterExtent : 0;
            int linkedAxesY2 = (null != m_linkedAxesY2 && m_linkedAxesY2.Visible) ? m_linkedAxesY2.OuterExtent : 0;

            // adjust with linked axes
            if (0 < linkedAxesY)
            {
                clientLeft += (linkedAxesY + 1);
                clientWidth -= (linkedAxesY + 1);
            }

            if (0 < linkedAxesY2)
            {
                clientWidth -= (linkedAxesY2 + 1);
            }

            if (0 < linkedAxesX)
            {
                clientHeight -= (linkedAxesX + 1);
            }

            // calculate size of Pane ...
            int paneWidth = (int)Math.Truncate(clientWidth / (double)m_numColsPerPage) - m_paneMargin;
            if (0 > paneWidth)
            {
                paneWidth = 0;
            }

            int paneHeight = (int)Math.Truncate(clientHeight / (double)m_numRowsPerPage) - m_paneMargin;

            // ------ Draw Pane ------
            int top = clientTop;
            int lastTop = clientTop;
            for (int r = 0; r < m_numRowsPerPage; r++)
            {
                // Calculate Pane row index
                int paneR = -1;

                // if Pane row index does not specified,
                // calculate it by current scroll position
                if (0 > startRow)
                {
                    if (r < m_anchorRows)
                    {
                        paneR = r;
                    }
                    else
                    {
                        // Anchor rows always show rows 0..anchor-1. The others are offset by the
                        // scroll position, or by startRow when it is given.
                        paneR = r + (m_vscrollVisible ? m_vscroll.Value : 0);
                    }
                }
                else
                {
                    paneR = r + startRow;
                }

                // Draw Linked axes on left side ...
                if (null != m_linkedAxesY && m_linkedAxesY.Visible)
                {
                    LinkedAxis axis = (0 <= paneR && paneR < m_linkedAxesY.Count) ? m_linkedAxesY[paneR] : null;
                    if (null != axis)
                    {
                        Rectangle axisRect = axis.Bounds;
                        axis.Draw(g, new Rectangle(clientRectangle.Left, top, axisRect.Width, axisRect.Height));
                    }
                }

                // Draw Linked axes on right side ...
                if (null != m_linkedAxesY2 && m_linkedAxesY2.Visible)
                {
                    LinkedAxis axis = (0 <= paneR && paneR < m_linkedAxesY2.Count) ? m_linkedAxesY2[paneR] : null;
                    if (null != axis)
                    {
                        Rectangle axisRect = axis.Bounds;
                        axis.Draw(g, new Rectangle(clientRectangle.Right - axis.OuterExtent, top, axisRect.Width, axisRect.Height));
                    }
                }

                int left = clientLeft;
                for (int c = 0; c < m_numColsPerPage; c++)
                {
                    // Calculate Pane column index
                    int paneC = -1;

                    // if Pane column index does not specified,
                    // calculate it by current scroll position
                    if (0 > startCol)
                    {
                        if (c < m_anchorCols)
                        {
                            paneC = c;
                        }
                        else
                        {
                            paneC = c + (m_hscrollVisible ? m_hscroll.Value : 0);
                        }
                    }
                    else
                    {
                        paneC = c + startCol;
                    }

                    // Draw Pane ...
                    Pane pane = (paneR < m_panes.RowCount && paneC < m_panes.ColumnCount) ? m_panes[paneR, paneC] : null;
                    if (null != pane)
                    {
                        // On screen, each pane paints at its stored size, clipped. Off screen, it
                        // draws at the page's computed size. lastTop records where the bottom axes
                        // begin.
                        if (m_painting)
                        {
                            pane.Paint(g, left, top, pane.Width, pane.Height, clipRectangle);
                            lastTop = top + pane.Height + 1;
                        }
                        else
                        {
                            pane.DrawTo(g, left, top, paneWidth, paneHeight, true, paintBackground);
                            lastTop = top + paneHeight + 1;
                        }
                    }
                    else
                    {
                        if (m_painting)
                        {
                            using (Pen pen = new Pen(ForeColor))
                            {
                                g.DrawRectangle(pen, left, top, paneWidth, paneHeight);
                            }
                            lastTop = top + paneHeight + 1;
                        }
                    }

                    // increment left except the last pane
                    left += paneWidth;
                    left += m_paneMargin;
                    // The anchor gap is added after the last anchor column, matching the reduced
                    // width set in UpdatePaneSize.
                    if (paneC == m_anchorCols - 1)
                    {
                        left += m_anchorPaneMargin;
                    }
                }

                // increment top except the last pane
                top += paneHeight;
                top += m_paneMargin;
                // The anchor gap is added after the last anchor row.
                if (paneR == m_anchorRows - 1)
                {
                    top += m_anchorPaneMargin;
                }
            }

            // ------ Draw bottom axis ------
            if (null != m_linkedAxesX && m_linkedAxesX.Visible)
            {
                int left = clientLeft;
                for (int c = 0; c < m_numColsPerPage; c++)
                {
                    // Calculate Pane column index
                    int paneC = -1;

                    // if Pane column index does not specified,
                    // calculate it by current scroll position
                    if (0 > startCol)
                    {
                        if (c < m_anchorCols)
                        {
                            paneC = c;
                        }
                        else
                        {
                            paneC = c + (m_hscrollVisible ? m_hscroll.Value : 0);
                        }
                    }
                    else
                    {
                        paneC = c + startCol;
                    }

                    // Draw X-axis
                    LinkedAxis axis = (0 <= paneC && paneC < m_linkedAxesX.Count) ? m_linkedAxesX[paneC] : null;
                    if (null != axis)
                    {
                        Rectangle axisRect = axis.Bounds;
                        axis.Draw(g, new Rectangle(left, lastTop, axisRect.Width, axisRect.Height));

                        // increment left except the last pane
                        left += paneWidth;
                        left += m_paneMargin;
                        if (paneC == m_anchorCols - 1)
                        {
                            left += m_anchorPaneMargin;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Prints page.
        /// </summary>
        /// <param name="g">Graphics object.</param>
        /// <param name="clientRectangle">Clinet rectangle.</param>
        /// <param name="startRow">Start row index.</param>
        /// <param name="startCol">Start column index.</param>
        /// <remarks>
        /// Can be called at PrintDocument.PrintPage event handler.
        /// </remarks>
        public void PrintPage(Graphics g, Rectangle clientRectangle, int startRow, int startCol)
        {
            this.DrawPage(g, clientRectangle, clientRectangle, startRow, startCol);
        }

        /// <summary>
        /// Raises specified event.
        /// </summary>
        /// <param name="eventKey">Event key.</param>
        /// <param name="sender">sender object.</param>
        /// <param name="e">Event arguments.</param>
        protected void FireEvent(object eventKey, object sender, EventArgs e)
        {
            Delegate del = this.Events[eventKey];
            if (del != null)
            {
                // DynamicInvoke calls every handler combined in the delegate, whatever its
                // event-args type.
                del.DynamicInvoke(sender, e);
            }
        }

        /// <summary>
        /// Occurs when the size of Panes are changed.
        /// </summary>
        public event EventHandler PaneDimensionChanged
        {
            add
            {
                this.Events.AddHandler(PlotControl.EventKeyPaneDimensionChanged, value);
            }

            remove
            {
                this.Events.RemoveHandler(PlotControl.EventKeyPaneDimensionChanged, value);
            }
        }

        /// <summary>
        /// Occurs when the Pane object is going to be updated.
        /// </summary>
        public event EventHandler<DrawPaneEventArgs> DrawPane
        {
            add
            {
                this.Events.AddHandler(PlotControl.EventKeyDrawPane, value);
            }

            remove
            {
                this.Events.RemoveHandler(PlotControl.EventKeyDrawPane, value);
            }
        }

        /// <summary>
        /// Occurs when to display context menu.
        /// </summary>
        public event EventHandler DisplayContextMenu
        {
            add
            {
                this.Events.AddHandler(PlotControl.EventKeyDisplayContextMenu, value);
            }
            
            remove
            {
                this.Events.RemoveHandler(PlotControl.EventKeyDisplayContextMenu, value);
            }
        }

        /// <summary>
        /// Occurs when the first visible row position is changed.
        /// </summary>
        public event EventHandler FirstVisibleRowChanged
        {
            add
            {
                this.Events.AddHandler(PlotControl.EventKeyFirstVisibleRowChanged, value);
            }

            remove
            {
                this.Events.RemoveHandler(PlotControl.EventKeyFirstVisibleRowChanged, value);
            }
        }

        /// <summary>
        /// Occurs when the first visible column position is changed.
        /// </summary>
        public event EventHandler FirstVisibleColumnChanged
        {
            add
            {
                this.Events.AddHandler(PlotControl.EventKeyFirstVisibleColumnChanged, value);
            }

            remove
            {
                this.Events.RemoveHandler(PlotControl.EventKeyFirstVisibleColumnChanged, value);
            }
        }

        /// <summary>
        /// Occurs when Pane selection is changed.
        /// </summary>
        public event EventHandler PaneSelectionChanged
        {
            add
            {
                this.Events.AddHandler(PlotControl.EventKeyPaneSelectionChanged, value);
            }

            remove
            {
                this.Events.RemoveHandler(PlotControl.EventKeyPaneSelectionChanged, value);
            }
        }

        /// <summary>
        /// Occurs when the zoom inforamtion is updated.
        /// </summary>
        public event EventHandler<ZoomHistoryEventArgs> ZoomHistoryChanged
        {
            add
            {
                this.Events.AddHandler(PlotControl.EventKeyZoomHistoryChanged, value);
            }

            remove
            {
                this.Events.RemoveHandler(PlotControl.EventKeyZoomHistoryChanged, value);
            }
        }

        /// <summary>
        /// Raises DrawPane event.
        /// </summary>
        /// <param name="pane">Pane object.</param>
        /// <param name="left">Left position of Pane area.</param>
        /// <param name="top">Top position of Pane area.</param>
        /// <param name="width">Width of Pane area.</param>
        /// <param name="height">Height of Pane area.</param>
        /// <param name="g">Graphics object.</param>
        internal void FireDrawPane(Pane pane, int left, int top, int width, int height, Graphics g)
        {
            this.OnDrawPane(new DrawPaneEventArgs(pane, new Rectangle(left, top, width, height), g));
        }

        /// <summary>
        /// Raises DisplayContextMenu event.
        /// </summary>
        public void ShowContextMenu()
        {
            this.OnDisplayContextMenu(EventArgs.Empty);
        }

        /// <summary>
        /// Raise PaneSelectionChanged event.
        /// </summary>
        /// <param name="e">Event argument.</param>
        internal void FirePaneSelectionChange(PaneEventArgs e)
        {
            this.OnPaneSelectionChanged(e);
        }

        /// <summary>
        /// Raises PaneDimensionChanged event.
        /// </summary>
        internal void FirePaneDimensionChanged()
        {
            // To avoid view inconsistency, just clear the zoom history.
            if (null != m_zoomHistory)
            {
                // Zoom history is cleared whenever the grid dimensions change, before listeners
                // are notified.
                m_zoomHistory.Clear();
            }

            // and now fire event.
            this.OnPaneDimensionChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Raises ZoomHistoryChanged event.
        /// </summary>
        /// <param name="e">Event argument.</param>
        internal void FireZoomHistoryChanged(ZoomHistoryEventArgs e)
        {
            this.OnZoomHistoryChanged(e);
        }

        /// <summary>
        /// Raises the DrawPane event.
        /// </summary>
        /// <param name="e">Event argument.</param>
        protected virtual void OnDrawPane(DrawPaneEventArgs e)
        {
            Delegate del = this.Events[EventKeyDrawPane];
            if (del != null)
            {
                del.DynamicInvoke(new object[] { this, e });
            }
        }

        /// <summary>
        /// Raises the DisplayContextMenu event.
        /// </summary>
        /// <param name="e">Event argument.</param>
        protected virtual void OnDisplayContextMenu(EventArgs e)
        {
            Delegate del = this.Events[EventKeyDisplayContextMenu];
            if (del != null)
            {
                del.DynamicInvoke(new object[] { this, e });
            }
        }

        /// <summary>
        /// Raises the FirstVisibleRowChanged event.
        /// </summary>
        /// <param name="e">Event argument.</param>
        protected virtual void OnFirstVisibleRowChanged(EventArgs e)
        {
            Delegate del = this.Events[EventKeyFirstVisibleRowChanged];
            if (del != null)
            {
                del.DynamicInvoke(new object[] { this, e });
            }
        }

        /// <summary>
        /// Raises the FirstVisibleColumnChanged event.
        /// </summary>
        /// <param name="e">Event argument.</param>
        protected virtual void OnFirstVisibleColumnChanged(EventArgs e)
        {
            Delegate del = this.Events[EventKeyFirstVisibleColumnChanged];
            if (del != null)
            {
                del.DynamicInvoke(new object[] { this, e });
            }
        }

        /// <summary>
        /// Raises the PaneSelectionChanged event.
        /// </summary>
        /// <param name="e">Event argument.</param>
        protected virtual void OnPaneSelectionChanged(PaneEventArgs e)
        {
            Delegate del = this.Events[EventKeyPaneSelectionChanged];
            if (del != null)
            {
                del.DynamicInvoke(new object[] { this, e });
            }
        }

        /// <summary>
        /// Raise PaneDimensionChanged event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnPaneDimensionChanged(EventArgs e)
        {
            // Axis counts must match the new grid before scroll bars and sizes are recomputed.
            if (null != m_linkedAxesX)
            {
                m_linkedAxesX.SetCount(m_panes.ColumnCount);
            }

            if (null != m_linkedAxesY)
            {
                m_linkedAxesY.SetCount(m_panes.RowCount);
            }

            if (null != m_linkedAxesY2)
            {
                m_linkedAxesY2.SetCount(m_panes.RowCount);
            }

            this.UpdateScrollBars();
            this.UpdatePaneSize();

            // update screen
            this.Invalidate();

            // fire event
            this.FireEvent(EventKeyPaneDimensionChanged, this, e);
        }

        /// <summary>
        /// Raises ZoomHistoryChanged event.
        /// </summary>
        /// <param name="e">Event argument.</param>
        protected virtual void OnZoomHistoryChanged(ZoomHistoryEventArgs e)
        {
            this.FireEvent(EventKeyZoomHistoryChanged, this, e);
        }
        #endregion
    }
}

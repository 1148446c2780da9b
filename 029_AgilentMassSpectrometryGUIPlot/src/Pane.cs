using System;
using System.Drawing;
using System.ComponentModel;

namespace Agilent.MassSpectrometry.GUI.Plot
{
	/// <summary>
	/// This class represents the display of a plot in this container.
	/// </summary>
	public sealed class Pane : IDisposable
	{
		private PlotControl			m_plotControl;
		/// <summary>
		/// Both stay -1 until SetIndices is called, and they go back to -1 on Dispose.
		/// </summary>
		private int					m_row = -1;					// saved row, column _internal_ to the PlotControl
		private int					m_column = -1;
		private Point				m_location;
		private PaneTitle			m_title;
		private PaneAxis			m_axisX;
		private PaneAxis			m_axisY;
		private PaneAxis			m_axisY2;
		private PlotArea			m_plotArea;
		private System.Drawing.Color		m_backColor = SystemColors.Window;
		private IPlotData			m_plotData;
		private IPeakData			m_peakData;
		private IMarkerData			m_markerData;
		private PeakLabels			m_peakLabels;
		private bool				m_drawMarkers = false;
		private bool				m_drawPeakMarkers = false;
		private bool				m_fillPeaks = false;
		private int					m_borderWidth = 1;
		private int					m_rightMargin = 0;
		private bool				m_xlinked = false;
		private bool				m_ylinked = false;
		private bool				m_selected = false;

		private Size m_size;
		
		internal Pane(PlotControl plotControl)
		{
			m_plotControl = plotControl;
			m_location = new Point();
			m_title = new PaneTitle(this);
			m_axisX = new PaneAxis(this, AxisType.X);
			m_axisY = new PaneAxis(this, AxisType.Y);
			// 2nd Y axis is created upon request
			m_plotArea = new PlotArea(this);
			// This is only a starting size. The real one arrives through UpdateSize.
			m_size = new Size(10, 10);
			m_axisX.Visible = true;
			m_axisY.Visible = true;
		}

		~Pane()
		{
		    // Do not re-create Dispose clean-up code here.
		    // Calling Dispose(false) is optimal in terms of
		    // readability and maintainability.
		    Dispose(false);
		}

		public void Dispose() 
		{
			 // Take yourself off of the Finalization queue 
			 // to prevent finalization code for this object
			 // from executing a second time.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		// Dispose(bool disposing) executes in two distinct scenarios.

		// If disposing equals true, the method has been called directly
		// or indirectly by a user's code. Managed and unmanaged resources
		// can be disposed.
		
		// If disposing equals false, the method has been called by the runtime
		// from inside the finalizer and you should not reference other objects.
		// Only unmanaged resources can be disposed.
		private void Dispose(bool disposing)
		{
		    if (disposing)
			{
				// After disposal m_plotControl is null, so Invalidate, Selected and the linking
				// and size setters must not be used afterwards.
				m_plotControl	= null;
				m_title			= null;
				if (m_axisX != null) { m_axisX.Dispose(); m_axisX = null; }
				if (m_axisY != null) { m_axisY.Dispose(); m_axisY = null; }
				if (m_axisY2 != null) { m_axisY2.Dispose(); m_axisY2 = null; }
				m_plotArea		= null;
				m_plotData		= null;
				m_peakData		= null;
				m_markerData	= null;
				m_peakLabels	= null;
				m_row			= -1;
				m_column		= -1;
		    }
		}
		
		public int							Row							{ get { return m_row; } }
		public int							Column						{ get { return m_column; } }

		[Browsable(false)]
		public IPlotData					PlotData					{ get { return m_plotData; } set { m_plotData = value; Invalidate(); } }

		[Browsable(false)]
		public IPeakData					PeakData					{ get { return m_peakData; } set { m_peakData = value; Invalidate(); } }

		[Browsable(false)]
		public IMarkerData					MarkerData					{ get { return m_markerData; } set { m_markerData = value; Invalidate(); } }

		[Browsable(false)]
		public PlotControl					PlotControl					{ get { return m_plotControl; } }
		public System.Drawing.Color			BackColor					{ get { return m_backColor; } set { m_backColor = value; Invalidate(); } }
		public PaneTitle					Title						{ get { return m_title; } }
		public PaneAxis						AxisX						{ get { return m_axisX; } }
		public PaneAxis						AxisY						{ get { return m_axisY; } }
		
		/// <summary>
		/// Reading this property creates the second Y axis. From then on it takes part in layout
		/// and drawing whenever it is Visible. Code in this class uses m_axisY2 directly so that it
		/// does not create one.
		/// </summary>
		public PaneAxis						AxisY2						{ get { if (m_axisY2 == null) { m_axisY2 = new PaneAxis(this, AxisType.Y2); } return m_axisY2; } }
		
		public PlotArea						PlotArea					{ get { return m_plotArea; } }

		public Point						Location					{ get { return m_location; } }
		public int							Width						{ get { return m_size.Width; } }
		public int							Height						{ get { return m_size.Height; } }
		public Rectangle					Bounds						{ get { return new Rectangle(m_location, m_size); } }

		[DefaultValue(false)]
		public bool							DrawPeakMarkers				{ get { return m_drawPeakMarkers; } set { m_drawPeakMarkers = value; Invalidate(); } }

		[DefaultValue(false)]
		public bool							FillPeaks					{ get { return m_fillPeaks; } set { m_fillPeaks = value; Invalidate(); } }

		/// <summary>
		/// Created on first read. InternalGetPeakLabels returns the field without creating it, so
		/// it can return null.
		/// </summary>
		public PeakLabels					PeakLabels					{ get { if (m_peakLabels == null) { m_peakLabels = new PeakLabels(this); } return m_peakLabels; } }

		[DefaultValue(false)]
		public bool							DrawMarkers					{ get { return m_drawMarkers; } set { m_drawMarkers = value; Invalidate(); } }

		[ReadOnly(true)]
		public bool							Selected					{ get { return m_selected; } set { m_plotControl.SelectPane(this, value, true); } }
		
		[Obsolete("Please use XLinked, YLinked properties")]
		[DefaultValue(false)]
		public bool							Linked							{ get { return m_xlinked && m_ylinked; } set { m_xlinked = m_ylinked = value; m_plotControl.UpdatePaneSize(); Invalidate(); } }

		[DefaultValue(false)]
		public bool							XLinked						{ get { return m_xlinked; } set { m_xlinked = value; m_plotControl.UpdatePaneSize(); Invalidate(); } }

		[DefaultValue(false)]
		public bool							YLinked						{ get { return m_ylinked; } set { m_ylinked = value; m_plotControl.UpdatePaneSize(); Invalidate(); } }
		
		public int BorderWidth
		{
			get
			{
				return m_borderWidth;
			}
			set
			{
				m_borderWidth = value;
				// Changing the border changes the layout computed in UpdatePaneSize, so the whole
				// control is redrawn instead of only this pane.
				PlotControl.UpdatePaneSize();
				PlotControl.Invalidate();	// Redraw the Plot Control with the designated border width
			}
		}

		public int RightMargin
		{
			get
			{
				return m_rightMargin;
			}
			set
			{
				m_rightMargin = value;
				PlotControl.UpdatePaneSize();
				PlotControl.Invalidate();	// Redraw the Plot Control with the designated right margin
			}
		}

		/// <summary>
		/// With a zero border width the outline drawn by DrawRectangle in Draw reaches one pixel
		/// past Bounds on the right and bottom, so the invalidated region is grown by one pixel.
		/// </summary>
		public void Invalidate()
		{
			Rectangle rect = Bounds;
			if (m_borderWidth == 0)
			{
				rect.Width++;
				rect.Height++;
			}
			m_plotControl.Invalidate(rect);
		}

		// return values are immediate child components, not grandchildren
		public HitTestType HitTest(Point p)
		{
			Rectangle rect = m_plotArea.Bounds;

			// The plot area is tested first and wins over anything overlapping it. An axis title
			// is reported only when the point is also inside that axis's bounds.
			if (rect.Contains(p)) { return HitTestType.PlotArea; }	// so if you're IN the plot area, but ALSO on a peak label, you still return PlotArea, and not the peak label

			if (m_title.Visible)
			{
				Rectangle titleRect = m_title.Bounds;
				if (titleRect.Contains(p)) { return HitTestType.TopTitle; }
			}

			if (m_axisX.Visible)
			{
				Rectangle axisXRect = m_axisX.Bounds;
				if (axisXRect.Contains(p))
				{
					if (m_axisX.Title.Visible)
					{
						Rectangle axisXTitleRect = m_axisX.Title.Bounds;
						if (axisXTitleRect.Contains(p)) { return HitTestType.XAxisTitle; }
					}
					return HitTestType.XAxis;
				}
			}

			if (m_axisY.Visible)
			{
				Rectangle axisYRect = m_axisY.Bounds;
				if (axisYRect.Contains(p))
				{
					if (m_axisY.Title.Visible)
					{
						Rectangle axisYTitleRect = m_axisY.Title.Bounds;
						if (axisYTitleRect.Contains(p)) { return HitTestType.YAxisTitle; }
					}
					return HitTestType.YAxis;
				}
			}

			if (m_axisY2 != null)
			{
				if (m_axisY2.Visible)
				{
					Rectangle axisY2Rect = m_axisY2.Bounds;
					if (axisY2Rect.Contains(p))
					{
						if (m_axisY2.Title.Visible)
						{
							if (m_axisY2.Title.Bounds.Contains(p)) { return HitTestType.Y2AxisTitle; }
						}
						return HitTestType.Y2Axis;
					}
				}
			}
			
			return HitTestType.None;
		}
		
		public Point ControlPointToPanePoint(Point p)
		{
			// Point is a value type, so this changes only the local copy, and the caller's point
			// is unchanged.
			p.X -= m_location.X;
			p.Y -= m_location.Y;
			return p;
		}

		public Point PanePointToControlPoint(Point p)
		{
			p.X += m_location.X;
			p.Y += m_location.Y;
			return p;
		}

		/// <summary>
		/// Only the primary Y axis is used, never the second Y axis.
		/// </summary>
		public Point DataToPoint(double x, double y)
		{
			return new Point(
				m_axisX.DataToCoordinate(x),
				m_axisY.DataToCoordinate(y)
				);
		}

		public void PointToData(Point point, out double x, out double y)
		{
			x = m_axisX.CoordinateToData(point.X);
			y = m_axisY.CoordinateToData(point.Y);
		}
		
		////////////////////////////// D O   D R A W I N G ////////////////////////
		
		// Draws this pane when it intersects the clip rectangle.
		public void Paint(Graphics g, int left, int top, int width, int height, Rectangle clipRectangle)
		{
			// The location is stored before the clip test, so hit testing and point conversion use
			// the current position even when this pane is not redrawn.
			m_location.X = left;
			m_location.Y = top;

			// The comparisons are strict, so a pane whose edge only touches the clip rectangle is
			// still drawn.
			if (left > clipRectangle.Right || left + width < clipRectangle.Left || top > clipRectangle.Bottom || top + height < clipRectangle.Top)
			{
				return;
			}

			Draw(g, left, top, width, height, true);
		}
		
		// Main call to draw a Pane.
		private void Draw(Graphics g, int left, int top, int width, int height, bool paintBackground)
		{
			Rectangle rect = new Rectangle(left, top, width, height);
			// Inset by the border on every side plus one more pixel. Example: left 0, width 200,
			// border 2 gives X 2 and width 195.
			Rectangle paneRect = new Rectangle(left + m_borderWidth, top + m_borderWidth, width - m_borderWidth * 2 - 1, height - m_borderWidth * 2 - 1);
			
			// Draw the background of the pane itself.
			System.Drawing.Color color = BackColor;
			if (paintBackground && Color.Empty != color && Color.Transparent != color)
			{
				using (Brush brush = new SolidBrush(color))
					g.FillRectangle(brush, rect);
			}

			{ // Draw the plot area.
				Rectangle innerPlotArea = m_plotArea.InnerBounds;
				innerPlotArea.Offset(left, top);
				// The axes are given the plot area plus its bottom margin, which is the area they
				// are drawn against.
				Rectangle innerPlotAreaAndBottomMargin = innerPlotArea;
				innerPlotAreaAndBottomMargin.Height += m_plotArea.BottomMargin;
				
				color = m_plotArea.BackColor;
				if (Color.Empty == color) color = m_plotControl.DefaultPlotAreaBackColor;	// use default color if not set
				if (Color.Empty != color && Color.Transparent != color)	// don't bother drawing in this case
				{
					using (Brush brush = new SolidBrush(color))
						g.FillRectangle(brush, innerPlotArea);
				}

				if (m_title.Visible)
				{
					innerPlotArea = m_title.Bounds;	// Reuse existing parameter for size of m_title
					innerPlotArea.Offset(left, top);
					m_title.Draw(g, innerPlotArea, rect);
				}
			
				innerPlotArea = m_axisX.Bounds;	// Reuse existing parameter for size of m_axisX
				innerPlotArea.Offset(left, top);
				m_axisX.Draw(g, innerPlotArea, paneRect, innerPlotAreaAndBottomMargin);

				innerPlotArea = m_axisY.Bounds;	// Reuse existing parameter for size of m_axisY
				innerPlotArea.Offset(left, top);
				m_axisY.Draw(g, innerPlotArea, paneRect, innerPlotAreaAndBottomMargin);

				if (m_axisY2 != null)
				{
					if (m_axisY2.Visible)
					{
						innerPlotArea = m_axisY2.Bounds;	// Reuse existing parameter for size of m_axisY2
						innerPlotArea.Offset(left, top);
						m_axisY2.Draw(g, innerPlotArea, paneRect, innerPlotAreaAndBottomMargin);
					}
				}

				innerPlotArea = m_plotArea.InnerBounds;	// Reuse existing parameter for size of the plot area
				innerPlotArea.Offset(left, top);

				// Drawn after the background, title and axes, so the data lies on top of the plot
				// area fill.
				PlotPane plotPane = new PlotPane(this, g, innerPlotArea);
				plotPane.Draw();
				
				{
					Color borderColor = m_selected ? m_plotControl.SelectedPaneBorderColor : m_plotControl.PaneBorderColor;
					using (Pen pen = new Pen(borderColor, (float)m_borderWidth))
					{
						// The pen is centred on the rectangle's edge, so it is shifted in by half
						// its width to keep the stroke inside the pane. Example: border 3 gives an
						// offset of 1 and a width of width - 3.
						int halfBorderWidth = m_borderWidth / 2;
						g.DrawRectangle(pen, left + halfBorderWidth, top + halfBorderWidth, width - m_borderWidth, height - m_borderWidth);
					}
					// Raised after the border is drawn, so handlers draw over everything else in
					// the pane.
					m_plotControl.FireDrawPane(this, left, top, width, height, g);
				}
			}
		}
	
		// This is NOT to be used to paint the entire plot control.
		public void DrawTo(Graphics g, int left, int top, int width, int height)
		{
			DrawTo(g, left, top, width, height, false, true);
		}

		// This is NOT to be used to paint the entire plot control.
		public void DrawTo(Graphics g, int left, int top, int width, int height, bool ignoreLinkedAxes, bool paintBackground)
		{
			DrawTo(g, left, top, width, height, ignoreLinkedAxes, ignoreLinkedAxes, ignoreLinkedAxes, paintBackground);
		}

		// This is NOT to be used to paint the entire plot control.  This is for PLOTTING IMAGES!  It's NOT for program drawing.
		public void DrawTo(Graphics g, int left, int top, int width, int height, bool ignoreLinkedAxisX, bool ignoreLinkedAxisY, bool ignoreLinkedAxisY2, bool paintBackground)
		{
			// I have to save these 2 values now, because DrawTo() alters the Size!
			Point pt = m_location;
			Size sz = m_size;

			_DrawTo(g, left, top, width, height, ignoreLinkedAxisX, ignoreLinkedAxisY, ignoreLinkedAxisY2, paintBackground);

			// _DrawTo overwrote the size and location with the image's dimensions. Going through
			// UpdateSize rather than assigning m_size also recomputes every child's bounds for the
			// on-screen size.
			UpdateSize(sz.Width, sz.Height);	// Make sure to Reset the size!
			m_location = pt;
		}

		private void _DrawTo(Graphics g, int left, int top, int width, int height, bool ignoreLinkedAxisX, bool ignoreLinkedAxisY, bool ignoreLinkedAxisY2, bool paintBackground)
		{
			UpdateSize(width, height);		// We need to reset Size for the PlotPanel of this pane.  If it's linked with other Panes, the height may have changed after the initial Size change done in PlotControl::UpdatePaneSize()!
			m_location.X = left;
			m_location.Y = top;

			// The whole area is filled with the control's BackColor when either X or Y linking is
			// in use, because the linked axes are drawn outside this pane's own rectangle.
			if (!ignoreLinkedAxisX || !ignoreLinkedAxisY)
			{
				// Even though we ignore the this PlotControl's BackColor for linked axes (to allow for only X linking, or only Y linking), if any linking exists, we will revert to drawing the background color of the PlotControl here).
				if (paintBackground) { using (Brush brush = new SolidBrush(this.PlotControl.BackColor)) { g.FillRectangle(brush, left, top, width, height); } }
			}
			
			{
				int paneLeft = left;
				int paneWidth = width;
				int paneHeight = height;

				LinkedAxisCollection linkedAxisX = this.PlotControl.InternalLinkedAxesX;
				LinkedAxisCollection linkedAxisY = this.PlotControl.InternalLinkedAxesY;
				LinkedAxisCollection linkedAxisY2 = this.PlotControl.InternalLinkedAxesY2;

				// if the axis is being ignored, we should still be able to use this pane's BackColor.
				if (!ignoreLinkedAxisX && linkedAxisX != null && linkedAxisX.Visible)
				{
					paneHeight -= linkedAxisX.OuterExtent;
				}
				if (!ignoreLinkedAxisY && linkedAxisY != null && linkedAxisY.Visible)
				{
					paneLeft += linkedAxisY.OuterExtent;
					paneWidth -= linkedAxisY.OuterExtent;
				}
				if (!ignoreLinkedAxisY2 && linkedAxisY2 != null && linkedAxisY2.Visible)
				{
					paneWidth -= linkedAxisY2.OuterExtent;
				}

				// Example: height 300 with a visible linked X axis of extent 40 leaves paneHeight
				// 260, and a linked Y axis of extent 50 with width 400 gives paneLeft = left + 50
				// and paneWidth 350. The pane itself is drawn only in what remains.
				UpdateSize(paneWidth, paneHeight);	// Now reset the size having reserved room for the linked axes.  The width & height values set earlier were just not the final size!
				// Without this, the plot area and axes keep the layout UpdateSize just produced
				// and do not line up with the shared linked axes.
				UpdateLinkedSize();			// This updates the size of the inner-part of the plots!

				linkedAxisX = this.PlotControl.InternalLinkedAxesX;
				linkedAxisY = this.PlotControl.InternalLinkedAxesY;
				linkedAxisY2 = this.PlotControl.InternalLinkedAxesY2;

				// This is the part that draws the pertinent pane's full axis for X and Y
				if (!ignoreLinkedAxisY && linkedAxisY != null && linkedAxisY.Visible) { linkedAxisY.GetLinkedAxis(this.Row).Draw(g, new Rectangle(left, top, linkedAxisY.OuterExtent, paneHeight)); }
				if (!ignoreLinkedAxisY2 && linkedAxisY2 != null && linkedAxisY2.Visible) { linkedAxisY2.GetLinkedAxis(this.Row).Draw(g, new Rectangle(paneLeft + paneWidth, top, linkedAxisY2.OuterExtent, paneHeight)); }
				if (!ignoreLinkedAxisX && linkedAxisX != null && linkedAxisX.Visible) { linkedAxisX.GetLinkedAxis(this.Column).Draw(g, new Rectangle(paneLeft, top + paneHeight, paneWidth, linkedAxisX.OuterExtent)); }
				
				Draw(g, paneLeft, top, paneWidth, paneHeight, paintBackground);
			}			
		}
		
		///////////////////////////// D O   S E L E C T I O N /////////////////////
		
		public void EnsureVisible()
		{
			m_plotControl.EnsureRowVisible(m_row);
			m_plotControl.EnsureColumnVisible(m_column);
		}

		////////////////////////////// I N T E R N A L S///////////////////////////
		
		internal void SetIndices(int row, int column)
		{
			m_row = row;
			m_column = column;
		}

		// don't fire PaneSelectionChange, since that's fired externally from SelectPane
		internal void InternalSelect(bool selected)
		{
			// The event is raised and the pane repainted only when the state actually changes.
			if (m_selected != selected)
			{
				m_selected = selected;
				m_plotControl.FirePaneSelectionChange(new Events.PaneEventArgs(this));
				Invalidate();
			}
		}
		
		/// <summary>
		/// Returns null if PeakLabels has never been read.
		/// </summary>
		internal PeakLabels InternalGetPeakLabels()
		{
			return m_peakLabels;
		}

		///////////////////////////////////////D E P R E C A T E D //////////////////////////////////
		// we don't do anything, since we need to be updating controls elsewhere.  this might mean that only
		// the relevant rows of controls are updated, for example.
		[Obsolete("Obsolete. Please do not use.")]
		public void SetDirty()
		{
		}

		//////////////////////////////////////S I Z E   U P D A T E S////////////
		
		internal void UpdateLinkedSize()
		{
			// With neither X nor Y linking, the layout from UpdateSize stands as is.
			if (m_xlinked == false && m_ylinked == false) { return; }

			int left, top, width, height;
			Rectangle rect;
			
			LinkedAxisCollection linkedAxisX = m_plotControl.InternalLinkedAxesX;
			if (linkedAxisX != null && linkedAxisX.Visible)
			{
				// m_column and m_row must have been set by SetIndices. They are -1 until then.
				LinkedAxis axis = linkedAxisX[m_column];
				rect = axis.Bounds;
				// X is reset to 0 so the computed left is measured from this pane's origin, like
				// the other child bounds, and not from where the linked axis sits in the control.
				rect.X = 0;
				rect = axis.CalcInnerBounds(rect);
				left = rect.Left;
				width = rect.Width;
			}
			else
			{
				left = m_borderWidth;
				// Without a visible linked axis, the inner area is computed the same way as in
				// UpdatePlotAreaBounds.
				if (m_axisY.Visible) { left += m_axisY.OuterExtent; left += 1; }	// the "1" is for the 1-pixel axis line
				width = m_size.Width - m_borderWidth - left - 1;	// the "1" is for the 1-pixel axis line
				if (m_axisY2 != null && m_axisY2.Visible) { width -= m_axisY2.OuterExtent; width -= 1; }				// the "1" is for the 1-pixel axis line
				if (0 > width) { width = 0; }
			}
			
			LinkedAxisCollection linkedAxisY = m_plotControl.InternalLinkedAxesY;
			if (linkedAxisY != null && linkedAxisY.Visible)
			{
				LinkedAxis axis = linkedAxisY[m_row];
				rect = axis.Bounds;
				rect.Y = 0;
				rect = axis.CalcInnerBounds(rect);
				top = rect.Top;
				height = rect.Height;
			}
			else
			{
				top = m_borderWidth;
				if (m_title.Visible) { top += m_title.OuterExtent; top += 1; }		// the "1" is for the 1-pixel axis line
				height = m_size.Height - m_borderWidth - top - 1;	// the "1" is for the 1-pixel axis line
				if (m_axisX.Visible) { height -= m_axisX.OuterExtent; height -= 1; }	// the "1" is for the 1-pixel axis line
				if (0 > height) { height = 0; }
			}
			
			m_plotArea.UpdateBounds(left, top, width, height);

			rect = m_axisX.Bounds;
			m_axisX.UpdateBounds(left, rect.Top, width, rect.Height);
			rect = m_axisY.Bounds;
			m_axisY.UpdateBounds(rect.Left, top, rect.Width, height);
			if (m_axisY2 != null)
			{
				rect = m_axisY2.Bounds;
				m_axisY2.UpdateBounds(rect.Left, top, rect.Width, height);
			}
		}

		/// <summary>
		/// The order matters: the plot area must be laid out before the X axis and second Y axis,
		/// because both of those read m_plotArea.InnerBounds to push themselves clear of it. Title
		/// and Y axis depend only on visibility and extents, so they can go first.
		/// </summary>
		internal void UpdateSize(int width, int height)
		{
			m_size.Width = width;
			m_size.Height = height;
			UpdateTitleBounds();
			UpdateYAxisBounds();
			UpdatePlotAreaBounds();
			UpdateXAxisBounds();
			UpdateY2AxisBounds();
		}
		
		private void UpdateTitleBounds()
		{
			int left = m_borderWidth;
			int top = m_borderWidth;
			// Example: width 300 and border 1 give a title width of 297, less the second Y axis
			// and its line when that axis is visible.
			int width = m_size.Width - m_borderWidth - left - 1;
			if (m_axisY2 != null && m_axisY2.Visible) { width -= m_axisY2.OuterExtent; width -= 1; }
			if (0 > width) { width = 0; }
			m_title.UpdateBounds(left, top, width, m_title.Visible ? m_title.OuterExtent : 0);
		}

		private void UpdateYAxisBounds()
		{
			int left = m_borderWidth;
			int top = m_borderWidth;
			if (m_title.Visible) { top += m_title.OuterExtent; top += 1; }		// the "1" is for the 1-pixel axis line
			int height = m_size.Height - m_borderWidth - top - 1;
			if (m_axisX.Visible) { height -= m_axisX.OuterExtent; height -= 1; }	// the "1" is for the 1-pixel axis line
			// The Y axis stops above the plot area's bottom margin, while the plot area itself
			// extends into it.
			height -= m_plotArea.BottomMargin;
			if (0 > height) { height = 0; }
			m_axisY.UpdateBounds(left, top, m_axisY.Visible ? m_axisY.OuterExtent : 0, height);
		}

		private void UpdatePlotAreaBounds()
		{
			int left = m_borderWidth;
			if (m_axisY.Visible) { left += m_axisY.OuterExtent; left += 1; }	// the "1" is for the 1-pixel axis line
			int top = m_borderWidth;
			if (m_title.Visible) { top += m_title.OuterExtent; top += 1; }		// the "1" is for the 1-pixel axis line
			// Example: size 300x200, border 1, visible Y axis extent 40, title extent 20, X axis
			// extent 30, no right margin and no Y2. That gives left 42, top 22, width 256 and
			// height 145.
			int width = m_size.Width - m_borderWidth - left - m_rightMargin - 1;	// the "1" is for the 1-pixel axis line
			if (m_axisY2 != null && m_axisY2.Visible) { width -= m_axisY2.OuterExtent; width -= 1; }			// the "1" is for the 1-pixel axis line
			// Each extent is clamped at zero so a pane too small for its axes never gets a
			// negative size.
			if (0 > width) { width = 0; }
			int height = m_size.Height - m_borderWidth - top - 1;
			if (m_axisX.Visible) { height -= m_axisX.OuterExtent; height -= 1; }	// the "1" is for the 1-pixel axis line
			if (0 > height) { height = 0; }
			m_plotArea.UpdateBounds(left, top, width, height);
		}

		private void UpdateXAxisBounds()
		{
			int left = m_borderWidth;
			if (m_axisY.Visible) { left += m_axisY.OuterExtent; left += 1; }		// the "1" is for the 1-pixel axis line
			int top = m_size.Height - m_borderWidth - m_axisX.OuterExtent - 1;		// the "1" is for the 1-pixel axis line
			Rectangle rect = m_plotArea.InnerBounds;
			// If the plot area reaches below the computed top, the X axis is moved down to start
			// at its bottom so the two never overlap.
			if (rect.Bottom > top) { top = m_plotArea.InnerBounds.Bottom; }
			int width = m_size.Width - m_borderWidth - left - m_rightMargin - 1;	// the "1" is for the 1-pixel axis line
			if (m_axisY2 != null && m_axisY2.Visible) { width -= m_axisY2.OuterExtent; width -= 1; }				// the "1" is for the 1-pixel axis line
			if (0 > width) { width = 0; }
			m_axisX.UpdateBounds(left, top, width, m_axisX.Visible ? m_axisX.OuterExtent : 0);
		}

		private void UpdateY2AxisBounds()
		{
			if (m_axisY2 != null)
			{
				int left = m_size.Width - m_borderWidth - m_axisY2.OuterExtent - m_rightMargin - 1;	// the "1" is for the 1-pixel axis line
				Rectangle rect = m_plotArea.InnerBounds;
				// The second Y axis is likewise pushed right so it never starts inside the plot
				// area.
				if (rect.Right > left) { left = m_plotArea.InnerBounds.Right; }
				int top = m_borderWidth;
				if (m_title.Visible) { top += m_title.OuterExtent; top += 1; }		// the "1" is for the 1-pixel axis
				int height = m_size.Height - m_borderWidth - top - 1;
				if (m_axisX.Visible) { height -= m_axisX.OuterExtent; height -= 1; }	// the "1" is for the 1-pixel axis
				height -= m_plotArea.BottomMargin;
				if (0 > height) { height = 0; }
				m_axisY2.UpdateBounds(left, top, m_axisY2.Visible ? m_axisY2.OuterExtent : 0, height);
			}
		}

	}
}

namespace Agilent.MassSpectrometry.GUI.Plot {
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.ComponentModel;

	/// <summary>
	/// Specifies the area in which the plot is drawn.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class PlotArea {
		Pane m_pane;

		Rectangle m_bounds;
		int m_bottomMargin;
		Color m_backColor = Color.Empty;

		internal PlotArea(Pane pane) {
			m_pane = pane;
		}

		/// <summary>
		/// Gets or sets the background color.  If it is <see cref="Color.Empty"/> (returned value is not <see cref="Color.Empty"/>),
		/// the background color of the plot control (see <see cref="Control.BackColor"/>) is used.
		/// </summary>
		public Color BackColor {
			get { return m_backColor; }
			set {
				m_backColor = value;
				m_pane.Invalidate();
			}
		}

		/// <summary>
		/// Returns a rectangle structure that represents the inner coordinates for the area.
		/// </summary>
		public Rectangle InnerBounds {
			get { return m_bounds; }
		}

		/// <summary>
		/// Returns a rectangle structure that represents the coordinates for the area.
		/// </summary>
		public Rectangle Bounds {
			get {
				// Bounds extends the inner area downward by the bottom margin; InnerBounds leaves
				// it out.
				Rectangle rect = m_bounds;
				rect.Height += m_bottomMargin;
				return rect;
			}
		}

		/// <summary>
		/// Gets or sets a bottom margin.
		/// </summary>
		public int BottomMargin {
			get { return m_bottomMargin; }
			set {
				m_bottomMargin = value;
				// The margin changes the pane layout, so sizes are recomputed before repainting.
				m_pane.PlotControl.UpdatePaneSize();
				m_pane.PlotControl.Invalidate();
			}
		}

		/// <summary>
		/// Only the inner area is stored; the bottom margin is added when Bounds is read.
		/// </summary>
		internal void UpdateBounds(int left, int top, int width, int height) {
			m_bounds = new Rectangle(left, top, width, height);
		}
	}
}

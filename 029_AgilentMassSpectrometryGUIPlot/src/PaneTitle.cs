/*
 * Holds title text for either a pane or an axis. Each constructor sets one owner and leaves the
 * other null, and the owning PlotControl is reached through whichever is set. Changes to Text,
 * Font or Visible change the layout, so they call UpdatePaneSize and Invalidate; Color and
 * Alignment only repaint. The layout supplies Bounds through UpdateBounds. Draw renders the text
 * on a single line, vertically centred and clipped, and draws it bottom-up when the title belongs
 * to a vertical axis.
 */
namespace Agilent.MassSpectrometry.GUI.Plot
{
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// Title text of a pane (top) or of an axis (outer edge; drawn bottom-up on vertical axes).
    /// </summary>
    public class PaneTitle
    {
        private readonly Pane m_pane;
        private readonly Axis m_axis;
        private readonly bool m_vertical;
        /// <summary>
        /// The Text setter turns null into empty, so this field is never null and Draw can test
        /// Length directly.
        /// </summary>
        private string m_text = string.Empty;
        private Font m_font;
        /// <summary>
        /// Color.Empty means unset; the getter then returns SystemColors.ControlText, so assigning
        /// Color.Empty restores the default.
        /// </summary>
        private Color m_color = Color.Empty;
        private StringAlignment m_alignment = StringAlignment.Center;
        private bool m_visible = true;
        private Rectangle m_bounds;

        internal PaneTitle(Pane pane)
        {
            m_pane = pane;
        }

        internal PaneTitle(Axis axis, bool vertical)
        {
            m_axis = axis;
            m_vertical = vertical;
        }

        public string Text
        {
            get { return m_text; }
            set { m_text = value ?? string.Empty; UpdateLayout(); }
        }

        public Font Font
        {
            // Here PlotControl is the private property below, not the type; with no font set, the
            // title follows the control's font.
            get { return m_font ?? PlotControl.Font; }
            set { m_font = value; UpdateLayout(); }
        }

        public Color Color
        {
            get { return m_color.IsEmpty ? SystemColors.ControlText : m_color; }
            set { m_color = value; Invalidate(); }
        }

        public StringAlignment Alignment
        {
            get { return m_alignment; }
            set { m_alignment = value; Invalidate(); }
        }

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; UpdateLayout(); }
        }

        public Rectangle Bounds
        {
            get { return m_bounds; }
        }

        /// <summary>
        /// Height a pane title takes above the plot area.
        /// </summary>
        public int OuterExtent
        {
            // Example: a font whose Height is 13 gives an extent of 15.
            get { return Font.Height + 2; }
        }

        private PlotControl PlotControl
        {
            // Exactly one owner is set, depending on which constructor ran.
            get { return (m_pane != null) ? m_pane.PlotControl : m_axis.PlotControl; }
        }

        internal void UpdateBounds(int left, int top, int width, int height)
        {
            m_bounds = new Rectangle(left, top, width, height);
        }

        internal void Draw(Graphics g, Rectangle rect, Rectangle clipRectangle)
        {
            // Empty text or a rectangle with no width or height draws nothing and leaves the
            // Graphics untouched.
            if (0 == m_text.Length || 0 >= rect.Width || 0 >= rect.Height)
            {
                return;
            }

            // Saving the state lets Restore undo the clip; Intersect only narrows the existing
            // clip and never widens it.
            GraphicsState state = g.Save();
            g.SetClip(clipRectangle, CombineMode.Intersect);
            using (Brush brush = new SolidBrush(Color))
            using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
            {
                format.Alignment = m_alignment;
                format.LineAlignment = StringAlignment.Center;
                if (m_vertical)
                {
                    GraphicsHelper.DrawStringBottomUp(g, m_text, Font, brush, rect, format);
                }
                else
                {
                    g.DrawString(m_text, Font, brush, rect, format);
                }
            }
            g.Restore(state);
        }

        private void Invalidate()
        {
            PlotControl control = PlotControl;
            if (control != null)
            {
                control.Invalidate();
            }
        }

        /// <summary>
        /// Used for changes that can alter the title's size; Invalidate alone covers changes that
        /// only affect appearance.
        /// </summary>
        private void UpdateLayout()
        {
            PlotControl control = PlotControl;
            if (control != null)
            {
                control.UpdatePaneSize();
                control.Invalidate();
            }
        }
    }
}

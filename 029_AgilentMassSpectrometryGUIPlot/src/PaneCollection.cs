/*
 * Holds the panes in a two-dimensional array indexed [row, column]. The collection starts as a 1
 * by 1 grid without raising any event. Setting RowCount or ColumnCount calls Resize, which keeps
 * the panes that still fit, creates new ones, and renumbers every pane with SetIndices. It then
 * disposes the dropped panes through the control and fires PaneDimensionChanged. Dispose also
 * routes every pane through the control's InternalDisposePane and then detaches from the control.
 */
namespace Agilent.MassSpectrometry.GUI.Plot
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// The grid of panes of a plot control; starts with one pane.
    /// </summary>
    public class PaneCollection : IEnumerable<Pane>, IDisposable
    {
        private PlotControl m_control;
        private Pane[,] m_panes;

        internal PaneCollection(PlotControl control)
        {
            m_control = control;
            m_panes = new Pane[0, 0];
            // Passing notify false means construction never fires PaneDimensionChanged.
            Resize(1, 1, false);
        }

        public int RowCount
        {
            get { return m_panes.GetLength(0); }
            set { Resize(value, ColumnCount, true); }
        }

        public int ColumnCount
        {
            get { return m_panes.GetLength(1); }
            set { Resize(RowCount, value, true); }
        }

        public Pane this[int row, int column]
        {
            get { return m_panes[row, column]; }
        }

        public IEnumerator<Pane> GetEnumerator()
        {
            // A foreach over a rectangular array runs row by row: (0,0), (0,1), and so on, then
            // (1,0).
            foreach (Pane pane in m_panes)
            {
                yield return pane;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
            // The null check makes a second Dispose a no-op.
            if (m_control != null)
            {
                foreach (Pane pane in m_panes)
                {
                    m_control.InternalDisposePane(pane);
                }
                m_panes = new Pane[0, 0];
                m_control = null;
            }
        }

        /// <summary>
        /// Keeps the panes that stay inside the new grid, creates the new ones and disposes the rest.
        /// </summary>
        private void Resize(int rows, int columns, bool notify)
        {
            // Zero rows or columns is allowed and yields an empty grid; only negative values
            // throw.
            if (0 > rows || 0 > columns)
            {
                throw new ArgumentOutOfRangeException(0 > rows ? "rows" : "columns");
            }
            int oldRows = RowCount, oldColumns = ColumnCount;
            // An unchanged size creates no panes and fires no event.
            if (rows == oldRows && columns == oldColumns)
            {
                return;
            }

            Pane[,] panes = new Pane[rows, columns];
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < columns; c++)
                {
                    // Example: going from 2 by 3 to 3 by 2 keeps the panes at rows 0 to 1 and
                    // columns 0 to 1, creates row 2 anew, and leaves old column 2 to be disposed
                    // below.
                    Pane pane = (r < oldRows && c < oldColumns) ? m_panes[r, c] : new Pane(m_control);
                    pane.SetIndices(r, c);
                    panes[r, c] = pane;
                }
            }
            Pane[,] old = m_panes;
            // The new grid is installed before the old panes are disposed, so the control never
            // sees them in m_panes while disposing them.
            m_panes = panes;
            for (int r = 0; r < oldRows; r++)
            {
                for (int c = 0; c < oldColumns; c++)
                {
                    if (r >= rows || c >= columns)
                    {
                        m_control.InternalDisposePane(old[r, c]);
                    }
                }
            }

            if (notify)
            {
                // The event fires only after the dropped panes are disposed.
                m_control.FirePaneDimensionChanged();
            }
        }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Linq.Expressions;
using System.Linq;
using System.Windows.Input;


namespace Agilent.RapidControl.StatusDashboard
{
    #region DashboardPanel

    /// <summary>
    /// This panel arranges the layouted modules in a grid.
    /// </summary>
    public class DashboardPanel : Panel
    {
        /// <summary>
        /// Caches the highest calculated m_Height so far
        /// </summary>
        private double mMaxHeight;

        protected override Size MeasureOverride(Size availableSize)
        {
            // A throwaway grid built on each pass. Its constructor also writes grid-corrected Row
            // and Col values back into the modules.
            IDashboardGrid tempGrid = new DashboardGrid(this.InternalChildren);

            // returns the available space for one cell
            Size availableCellSize = GetGridRaster(availableSize, tempGrid);

            // Caches the accumulated single columns width
            var singleRowHeights = new Dictionary<int, double>();
            var singleColumnWidths = new Dictionary<int, double>();
            var singleCompletedRowWidths = new Dictionary<int, double>();

            this.mMaxHeight = 0;
            foreach (UIElement item in this.InternalChildren)
            {
                IModuleLayout module = ((PluginViewModel)((ListBoxItem)item).Content).LayoutInformation;

                // Every child is measured with the full panel size rather than the cell size, so
                // DesiredSize is its natural size.
                item.Measure(availableSize); // always / automatically measure all children

                if (!singleRowHeights.ContainsKey(module.Col))
                {
                    singleRowHeights[module.Col] = 0;
                }
                // Keyed by column: this adds up the heights of the modules stacked in that column.
                singleRowHeights[module.Col] = singleRowHeights[module.Col] + item.DesiredSize.Height;

                if (!singleColumnWidths.ContainsKey(module.Col))
                {
                    singleColumnWidths[module.Col] = 0;
                }
                singleColumnWidths[module.Col] = Math.Max(singleColumnWidths[module.Col], item.DesiredSize.Width);

                if (!singleCompletedRowWidths.ContainsKey(module.Row))
                {
                    singleCompletedRowWidths[module.Row] = 0;
                }
                // This per-row width total is computed but never read.
                singleCompletedRowWidths[module.Row] = singleCompletedRowWidths[module.Row] + item.DesiredSize.Width;
            }

            // sum the accumulated single widths
            double measuredWidth = 0;
            foreach (var singleColumnWidth in singleColumnWidths)
            {
                measuredWidth += singleColumnWidth.Value;
            }

            double measuredHeight = 0;
            // find the biggest sum of heights to determine the control's total height
            foreach (var singleRowHeight in singleRowHeights)
            {
                // The panel's height is the tallest column stack, and its width is the sum of the
                // widest module in each column.
                measuredHeight = Math.Max(measuredHeight, singleRowHeight.Value);
            }

            // mMaxHeight is reset above on every pass, so this only records the height of the
            // current measure.
            mMaxHeight = Math.Max(mMaxHeight, measuredHeight);
            return new Size(measuredWidth, measuredHeight);
        }

        /// <summary>
        /// Uses the DesiredSize values from the last MeasureOverride. Arrange always follows
        /// Measure in WPF, so they are current.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            // Create a virtual grid used to calc the available size for each cell of the virtual grid array
            IDashboardGrid tempGrid = new DashboardGrid(this.InternalChildren);

            // Caches the accumulated single columns width
            Dictionary<int, double> singleColumnWidths = new Dictionary<int, double>();

            // Caches the desired size of each cell per row
            Dictionary<int, Dictionary<int, Size>> singleRowWidths = new Dictionary<int, Dictionary<int, Size>>();

            // evaluate the desired size of each module to determine:
            // 1. The maximum width of each column
            foreach (UIElement child in this.InternalChildren)
            {
                IModuleLayout module = ((PluginViewModel)((ListBoxItem)child).Content).LayoutInformation;

                if (!singleColumnWidths.ContainsKey(module.Col))
                {
                    singleColumnWidths[module.Col] = 0;
                }

                // measure max width
                singleColumnWidths[module.Col] = Math.Max(singleColumnWidths[module.Col], child.DesiredSize.Width);

                // 2. The desired size of each cell
                if (!singleRowWidths.ContainsKey(module.Row))
                {
                    singleRowWidths[module.Row] = new Dictionary<int, Size>();
                }
                singleRowWidths[module.Row][module.Col] = child.DesiredSize;
            }

            // recalc each module's size and offset, measured relatively to the module's height, width and spacing between other modules
            foreach (UIElement child in this.InternalChildren)
            {
                IModuleLayout module = ((PluginViewModel)((ListBoxItem)child).Content).LayoutInformation;

                double childXOffset = this.CalcChildXOffset(module, singleColumnWidths);
                double childYOffset = 0;
                // arrange every child so that it is aligned on the grid

                double currWidth = child.DesiredSize.Width;
                // Compares the count of distinct columns with the column index. Where columns are
                // sparse, a present key may be skipped and the child keeps its own width.
                if (singleColumnWidths.Count > module.Col)
                {
                    currWidth = singleColumnWidths[module.Col];
                }

                // A child's Y offset is the sum of the heights of the modules above it in the same
                // column. Rows are not aligned across columns.
                for (var row = 0; row < module.Row; row++)
                {
                    if (!singleRowWidths.ContainsKey(row))
                    {
                        continue;
                    }
                    if (!singleRowWidths[row].ContainsKey(module.Col))
                    {
                        continue;
                    }
                    childYOffset += singleRowWidths[row][module.Col].Height;
                }

                var desiredSize = new Size(currWidth, child.DesiredSize.Height);
                child.Arrange(
                new Rect(new Point(childXOffset, childYOffset), desiredSize)
                );
            }

            // The panel claims all of the final size, whatever the arranged extent.
            return finalSize;
        }

        #region dependency properties

        public static readonly DependencyProperty PluginsProperty =
            DependencyProperty.Register("Plugins", typeof(IEnumerable<PlugInContainer>), typeof(DashboardPanel), new UIPropertyMetadata(null));

        public IEnumerable<PlugInContainer> Plugins
        {
            get { return (IEnumerable<PlugInContainer>)GetValue(PluginsProperty); }
            set { SetValue(PluginsProperty, value); }
        }

        #endregion

        /// <summary>
        /// Gets the width of a column.
        /// </summary>
        /// <param name="col">column index.</param>
        /// <returns>The calculated width</returns>
        private double GetColumnWidth(int col)
        {
            var maxWidth = 0.0;
            foreach (UIElement item in this.InternalChildren)
            {
                // A UIElement cast with "as" to IModuleLayout. When the child is a ListBoxItem,
                // the result is null and reading Col throws.
                var itemVm = item as IModuleLayout;
                if (itemVm.Col == col)
                {
                    maxWidth = Math.Max(maxWidth, item.DesiredSize.Height);
                }

            }

            return maxWidth;
        }

        /// <summary>
        /// Gets the width of a Row.
        /// </summary>
        /// <param name="row">Row index.</param>
        /// <returns>The calculated width</returns>
        private double GetRowHeight(int row)
        {
            var maxHeight = 0.0;
            foreach (UIElement item in this.InternalChildren)
            {
                var itemVm = item as IModuleLayout;
                if (itemVm.Row == row)
                {
                    maxHeight = Math.Max(maxHeight, item.DesiredSize.Width);
                }

            }

            return maxHeight;
        }

        /// <summary>
        /// A module moved out of a column pulls the modules below it up one row. Only if none
        /// existed below does the column to its right close the gap.
        /// </summary>
        private void RemoveCell(PlugInContainer movedPlugIn)
        {
            // update rows
            bool removeRow = false;
            foreach (var item in this.InternalChildren)
            {
                IModuleLayout module = ((PluginViewModel)((ListBoxItem)item).Content).LayoutInformation;
                if (module != null && module.Col == movedPlugIn.Col && module.Row > movedPlugIn.Row)
                {
                    module.Row -= 1;
                    removeRow = true;
                }
            }
            // update columns
            if (!removeRow)
            {
                foreach (var item in this.InternalChildren)
                {
                    IModuleLayout module = ((PluginViewModel)((ListBoxItem)item).Content).LayoutInformation;
                    if (module != null && module.Col > movedPlugIn.Col)
                    {
                        module.Col -= 1;
                    }
                }
            }
        }

        /// <summary>
        /// Inserts m_Module to be dragged at the Place below the drop target.
        /// </summary>
        /// <param name="dropTarget">VisibleModuleViewModel that was hovered during drop action.</param>
        /// <param name="dropSource">VisibleModuleViewModel that is to be dragged.</param>
        private void InsertModuleBelow(PlugInContainer dropTarget, PlugInContainer dropSource)
        {
            dropSource.Col = dropTarget.Col;
            dropSource.Row = dropTarget.Row + 1;

            foreach (var item in this.InternalChildren)
            {
                IModuleLayout module = ((PluginViewModel)((ListBoxItem)item).Content).LayoutInformation;

                // Reference comparison, so the dragged module is never shifted itself.
                if ((object)dropSource != module)
                {
                    if (module.Col == dropTarget.Col)
                    {
                        if (module.Row > dropTarget.Row)
                        {
                            module.Row += 1;
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Inserts m_Module to be dragged at the Place above the drop target.
        /// </summary>
        /// <param name="dropTarget">VisibleModuleViewModel that was hovered during drop action.</param>
        /// <param name="dropSource">VisibleModuleViewModel that is to be dragged.</param>
        private void InsertModuleAbove(PlugInContainer dropTarget, PlugInContainer dropSource)
        {
            dropSource.Col = dropTarget.Col;
            dropSource.Row = dropTarget.Row;
            foreach (var item in this.InternalChildren)
            {
                IModuleLayout module = ((PluginViewModel)((ListBoxItem)item).Content).LayoutInformation;

                if ((object)dropSource != module)
                {
                    if (module.Col == dropTarget.Col)
                    {
                        // Uses >= so that the target itself moves down and the source takes its
                        // old row.
                        if (module.Row >= dropTarget.Row)
                        {
                            module.Row += 1;
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Inserts m_Module to be dragged at the Place next the drop target.
        /// </summary>
        /// <param name="dropTarget">VisibleModuleViewModel that was hovered during drop action.</param>
        /// <param name="dropSource">VisibleModuleViewModel that is to be dragged.</param>
        private void InsertModuleAtRight(PlugInContainer dropTarget, PlugInContainer dropSource)
        {
            dropSource.Col = dropTarget.Col + 1;
            int maxRow = -1;
            foreach (var item in this.InternalChildren)
            {
                IModuleLayout module = ((PluginViewModel)((ListBoxItem)item).Content).LayoutInformation;

                if ((object)dropSource != module)
                {
                    // Shifts every column at or right of the new column by one. After the shift,
                    // no other module can have Col equal to dropSource.Col, so maxRow stays -1 and
                    // Row becomes 0.
                    if (module.Col >= dropSource.Col)
                    {
                        module.Col += 1;
                        if (module.Col == dropSource.Col)
                        {
                            maxRow = Math.Max(maxRow, module.Row);
                        }
                    }
                }
            }
            dropSource.Row = maxRow + 1;
        }

        /// <summary>
        /// Inserts m_Module to be dragged at the Place next the drop target.
        /// </summary>
        /// <param name="dropTarget">VisibleModuleViewModel that was hovered during drop action.</param>
        /// <param name="dropSource">VisibleModuleViewModel that is to be dragged.</param>
        private void InsertModuleAtLeft(PlugInContainer dropTarget, PlugInContainer dropSource)
        {
            dropSource.Col = dropTarget.Col;
            int maxRow = -1;
            foreach (var item in this.InternalChildren)
            {
                IModuleLayout module = ((PluginViewModel)((ListBoxItem)item).Content).LayoutInformation;

                if ((object)dropSource != module)
                {
                    if (module.Col >= dropSource.Col)
                    {
                        module.Col += 1;
                        if (module.Col == dropSource.Col)
                        {
                            maxRow = Math.Max(maxRow, module.Row);
                        }
                    }
                }
            }
            dropSource.Row = maxRow + 1;
        }

        /// <summary>
        /// Calculates the size of one grid cell.
        /// </summary>
        /// <param name="availableSize">size this control has for all modules.</param>
        /// <param name="virtualGrid">virtual grid</param>
        /// <returns>the size which is available for one cell of all potential grid cells.</returns>
        private Size GetGridRaster(Size availableSize, IDashboardGrid virtualGrid)
        {
            int colCount = virtualGrid.GetMaxColumnsCount();
            int rowsCount = virtualGrid.GetMaxRowCount();

            double cellWidth = availableSize.Width / colCount;
            double cellHeight = availableSize.Height / rowsCount;

            return new Size(cellWidth, cellHeight);
        }

        /// <summary>
        /// Sums the widths of all columns with a lower key. Missing column indices add nothing, so
        /// gaps collapse.
        /// </summary>
        private double CalcChildXOffset(IModuleLayout module, Dictionary<int, double> singleColWidths)
        {
            double resultXOffset = 0;

            foreach (var colWidth in singleColWidths)
            {
                if (colWidth.Key < module.Col)
                {
                    resultXOffset += colWidth.Value;
                }
            }
            return resultXOffset;
        }
    }

    #endregion
}

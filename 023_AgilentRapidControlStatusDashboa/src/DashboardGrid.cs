using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Agilent.RapidControl.DataInterfaces;
using System.Windows.Controls;

namespace Agilent.RapidControl.StatusDashboard
{
    #region IDashboardGrid

    internal interface IDashboardGrid
    {
        int GetMaxRowCount();
        int GetMaxColumnsCount();
    }

    #endregion

    #region DashboardGrid

    /// <summary/>
    class DashboardGrid : IDashboardGrid
    {
        /// <summary>
        /// Rows of cells, where row 0 is the top. A null cell is a gap that keeps later entries in
        /// their column.
        /// </summary>
        private List<List<IModuleLayout>> mModuleGrid;

        #region Public members

        /// <summary>
        /// Builds the grid from the children, then writes each module's final cell back into its
        /// Row and Col. Placement can shift modules, so a second pass is needed.
        /// </summary>
        public DashboardGrid(ICollection configuredModules)
        {
            CreateModuleGrid(configuredModules);
            UpdateModules(configuredModules);
        }

        /// <summary>
        /// Gets the number of currently used Rows.
        /// </summary>
        /// <returns>Number of currently used Rows.</returns>
        public int GetMaxRowCount()
        {
            return this.mModuleGrid.Count;
        }

        /// <summary>
        /// Gets the number of currently used columns.
        /// </summary>
        /// <returns>Number of currently used columns.</returns>
        public int GetMaxColumnsCount()
        {
            // Row 0 is the widest row, since new columns are only appended to it. With no modules,
            // row 0 is absent when the collection is null, so this call then throws.
            return this.mModuleGrid[0].Count;
        }

        #endregion

        #region Private members

        /// <summary>
        /// Pads the row with nulls until colIndex is a valid index. For example, a row of length 1
        /// with colIndex 3 gets 3 nulls, ending at length 4.
        /// </summary>
        private void FillUpRow(IList<IModuleLayout> row, int colIndex)
        {
            // fill up one row when it is shorter than the column the module should appear in
            if (row.Count - 1 < colIndex)
            {
                // fill up shorter rows with dummy "space holders" so that the child at index 0 in the shorter rows
                // is also the left most child of other/longer rows
                for (int i = 0, n = (colIndex + 1) - row.Count; i < n; i++)
                {
                    row.Add(null);
                }
            }
        }

        private void InsertModule(IModuleLayout module)
        {
            InsertModule(module.Row, module.Col, module);
        }

        private void InsertModule(int rowIndex, int colIndex, IModuleLayout module)
        {
            // Adds only the missing rows. For example, from 1 row with rowIndex 2 the grid grows
            // to 3 rows.
            if (rowIndex > this.mModuleGrid.Count - 1)
            {
                // resize the row list so that the specified row can be set
                for (int i = this.mModuleGrid.Count; i <= rowIndex; i++)
                {
                    this.mModuleGrid.Add(new List<IModuleLayout>(colIndex));
                }
            }

            for (int currentRowIndex = 0; currentRowIndex < this.mModuleGrid.Count; currentRowIndex++)
            {
                // fill up shorter rows with dummy "space holders" so that the child at index 0 in the shorter rows
                // is also the left most child of other/longer rows
                if (colIndex > this.mModuleGrid[currentRowIndex].Count - 1)
                {
                    FillUpRow(this.mModuleGrid[currentRowIndex], colIndex);
                } // end if

                // Rows below rowIndex are never padded, because the loop breaks once the module is
                // placed.
                if (currentRowIndex == rowIndex)
                {
                    // If column is already used => create a new column for this position
                    if (this.mModuleGrid[currentRowIndex][colIndex] != null)
                    {
                        InsertColumn(colIndex);
                    }

                    this.mModuleGrid[currentRowIndex][colIndex] = module;
                    break; // break out of for
                }
            } // end for
        }

        private void InsertColumn(int colIndex)
        {
            foreach (List<IModuleLayout> row in this.mModuleGrid)
            {
                // fill up shorter rows with dummy "space holders" so that the child at index 0 in the shorter rows
                // is also the left most child of other/longer rows
                FillUpRow(row, colIndex);
                // Insert moves the existing entry from colIndex to colIndex+1 and leaves a null at
                // colIndex for the caller to fill.
                row.Insert(colIndex, null); // create a gap in the specified column
            }
        }

        /// <summary>
        /// Simply update all <see cref="IModuleLayout"/> properties based on their actual index within 
        /// this grid based array (row and column) 
        /// (which may have been changed in between by dynamic layouting).
        /// </summary>
        /// <param name="configuredModules"></param>
        private void UpdateModules(ICollection configuredModules)
        {
            // Written positions come from the grid index and may differ from the stored ones. They
            // shift after a column insert.
            if (this.mModuleGrid.Count == 0) return;

            for (int end = this.mModuleGrid.Count, currentRowIndex = 0; currentRowIndex < end; currentRowIndex++)
            {
                List<IModuleLayout> currentRow = this.mModuleGrid[currentRowIndex];
                for (int end2 = currentRow.Count, currentColIndex = 0; currentColIndex < end2; currentColIndex++)
                {
                    if (currentRow[currentColIndex] != null)
                    {
                        if (currentRow[currentColIndex] != null)
                            currentRow[currentColIndex].Row = currentRowIndex;
                        if (currentRow[currentColIndex] != null)
                            currentRow[currentColIndex].Col = currentColIndex;
                    }
                }
            }
        }

        /// <summary>
        /// Creates the <see cref="mModuleGrid"/> from the layout information of the <paramref name="configuredModules"/>.
        /// </summary>
        /// <param name="configuredModules"></param>
        private void CreateModuleGrid(ICollection configuredModules)
        {
            List<IModuleLayout> firstRow = new List<IModuleLayout>();
            this.mModuleGrid = new List<List<IModuleLayout>>();

            // A null collection leaves the grid with no rows. The methods that read row 0 then
            // fail.
            if (configuredModules == null) return;

            this.mModuleGrid.Add(firstRow);

            foreach (UIElement item in configuredModules)
            {
                // Children must be ListBoxItems whose Content is a PluginViewModel. Any other
                // child throws an InvalidCastException.
                PluginViewModel pluginViewModel = ((ListBoxItem)item).Content as PluginViewModel;

                if (pluginViewModel == null)
                {
                    throw new InvalidCastException("The plug-ins used within the DashboardPanel must implement the IModuleLayout interface");
                }

                // initial layout or last state layout?
                if (pluginViewModel.LayoutInformation.IsLayouted)
                {
                    InsertLayoutedModule(pluginViewModel.LayoutInformation);
                }
                else
                {
                    InsertNewModule(pluginViewModel.LayoutInformation);
                }
            } // end foreach / add child
        }

        private void InsertLayoutedModule(IModuleLayout newModule)
        {
            // module was layouted last state => set the cell from the last state
            InsertModule(newModule);
        }

        private void InsertNewModule(IModuleLayout newModule)
        {
            List<IModuleLayout> firstRow = this.mModuleGrid[0];

            // no module is in the model, add it to the current layout
            if (firstRow.Count == 0)
            {
                InsertInNewColumn(newModule);
                return;
            }

            // Set the position based on the column weights
            for (int e = firstRow.Count, i = 0; i < e; i++)
            {
                IModuleLayout firstRowEntry = firstRow[i];
                if (firstRowEntry == null)
                {
                    if (i == firstRow.Count - 1)
                        InsertInNewColumn(newModule);
                    continue;
                }

                // Row 0 is kept in ascending ColumnWeight order. A lighter module takes the first
                // column that holds a heavier entry.
                if (firstRowEntry.ColumnWeight > newModule.ColumnWeight)
                {
                    InsertModule(0, i, newModule);
                    break;
                }

                // Equal weight means the same column, so the module is stacked under that column's
                // first free cell.
                if (firstRowEntry.ColumnWeight == newModule.ColumnWeight)
                {
                    InsertBelow(i, newModule);
                    break;
                }

                // The check sits after the comparisons. A null in the last cell is handled above.
                if (i == firstRow.Count - 1)
                { // last entry in row and nobody has a higher weight than we do
                    InsertInNewColumn(newModule);
                    break;
                }
            }
        }

        private void InsertInNewColumn(IModuleLayout newModule)
        {
            // add the new module as last module in list
            this.mModuleGrid[0].Add(newModule);
        }

        /// <summary>
        /// Fills the first null cell from the top in the column. If every row is occupied, it adds
        /// a new row at the bottom.
        /// </summary>
        private void InsertBelow(int colIndex, IModuleLayout newModule)
        {
            int occupiedRows = -1;
            foreach (List<IModuleLayout> row in this.mModuleGrid)
            {
                occupiedRows++;
                FillUpRow(row, colIndex);

                bool inserted = false;
                if (row[colIndex] == null)
                {
                    row[colIndex] = newModule;
                    inserted = true;
                }

                if (!inserted && occupiedRows == this.GetMaxRowCount() - 1)
                { // no unoccupied cell found => create a new row 
                    // The new row is added while the grid is being enumerated. The break that
                    // follows stops foreach before the modified list would throw.
                    List<IModuleLayout> moduleRow = new List<IModuleLayout>(row.Count);
                    this.mModuleGrid.Add(moduleRow);
                    occupiedRows++;
                    FillUpRow(moduleRow, colIndex);
                    moduleRow[colIndex] = newModule;
                    inserted = true;
                }

                if (inserted) break;
            } // end foreach grid row
        }

        #endregion
    }

    #endregion
}

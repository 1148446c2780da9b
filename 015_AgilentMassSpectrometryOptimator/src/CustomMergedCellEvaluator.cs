/*
 * Decides for UltraGrid cell merging whether a column's cells in two rows show as one merged cell.
 * Each column key chooses which cells must match in both rows: the compound name alone, the method
 * and compound, or longer chains that add precursor ion, fragmentor or product ion. Columns not
 * listed are never merged. Every comparison uses the cells' displayed Text, so values that format
 * the same are treated as equal even when the underlying values differ. The nesting keeps a merged
 * block inside its method and compound, so a merged cell never spans two compounds.
 */
using Infragistics.Win.UltraWinGrid;

namespace Agilent.MassSpectrometry.Optimator.Shared
{
    public class CustomMergedCellEvaluator : IMergedCellEvaluator
    {
        /// <summary>
        /// Returns true only when every cell checked for this column key has the same Text in both
        /// rows.
        /// </summary>
        public bool ShouldCellsBeMerged(UltraGridRow row1, UltraGridRow row2, UltraGridColumn column)
        {
            string cellValue1 = "";
            string cellValue2 = "";

            switch (column.Key)
            {
                // Compound names merge on their own value alone, making the compound the outermost
                // group the other columns nest inside.
                case "CompoundName":
                    cellValue1 = row1.Cells["CompoundName"].Text;
                    cellValue2 = row2.Cells["CompoundName"].Text;
                    return (cellValue1 == cellValue2);
                // These compound-level columns leave the switch after their own value matches and
                // then also need the same CompoundName below; rows (A, C6H6) and (B, C6H6)
                // therefore stay split in Formula.
                case "Formula":
                case "NominalMass":
                case "MolecularWeight":
                case "GroupName":
                case "CASNumber":
                case "ChemicalClass":
                case "Synonym":
                case "UserDefinedList":
                case "UserNote":
                case "TradeName":
                case "OtherNames":
                case "Reference":
                case "ChemSpider":
                case "IUPAC Name":
                case "Agilent ID":
                    //If the column is Formula, NominalMass etc., then only compare it does not have different CompoundName
                    if (row1.Cells[column.Key].Text != row2.Cells[column.Key].Text)
                    {
                        return false;
                    }
                    break;
                // The row selector column follows the MethodName rule, so selectors merge over the
                // same rows as the method cells.
                case "MethodRowSelector":
                case "MethodName":
                    // A method merges only within one compound: rows with method M under compounds
                    // A and B stay separate.
                    if (row1.Cells["MethodName"].Text != row2.Cells["MethodName"].Text)
                    {
                        return false;
                    }
                    cellValue1 = row1.Cells["CompoundName"].Text;
                    cellValue2 = row2.Cells["CompoundName"].Text;
                    return (cellValue1 == cellValue2);
                // Method-level columns need their own value, MethodName and CompoundName all to
                // match.
                case "Polarity":
                case "IonSource":
                case "DateOptimized":
                case "RetentionTime":
                case "RTWindow":
                case "Flagged":
                case "InstrumentID":
                case "InstrumentModel":
                case "Amount":
                case "RegMethod":
                    //If the column is Fragmentor, PrecursorIon etc., then only compare it does not have different CompoundName & MethodName
                    if (row1.Cells[column.Key].Text != row2.Cells[column.Key].Text)
                    {
                        return false;
                    }
                    if (row1.Cells["MethodName"].Text != row2.Cells["MethodName"].Text)
                    {
                        return false;
                    }
                    cellValue1 = row1.Cells["CompoundName"].Text;
                    cellValue2 = row2.Cells["CompoundName"].Text;
                    return (cellValue1 == cellValue2);
                // Precursor ion follows the same method-level rule as the columns above.
                case "PrecursorIon":
                    //If the column is Fragmentor, PrecursorIon etc., then only compare it does not have different CompoundName & MethodName
                    if (row1.Cells[column.Key].Text != row2.Cells[column.Key].Text)
                    {
                        return false;
                    }
                    if (row1.Cells["MethodName"].Text != row2.Cells["MethodName"].Text)
                    {
                        return false;
                    }
                    cellValue1 = row1.Cells["CompoundName"].Text;
                    cellValue2 = row2.Cells["CompoundName"].Text;
                    return (cellValue1 == cellValue2);
                // Ion species must also share the precursor ion, so one species splits where the
                // precursor changes inside a method.
                case "IonSpecies":
                    //If the column is Fragmentor, PrecursorIon etc., then only compare it does not have different CompoundName & MethodName
                    if (row1.Cells[column.Key].Text != row2.Cells[column.Key].Text)
                    {
                        return false;
                    }
                    if (row1.Cells["PrecursorIon"].Text != row2.Cells["PrecursorIon"].Text)
                    {
                        return false;
                    }
                    if (row1.Cells["MethodName"].Text != row2.Cells["MethodName"].Text)
                    {
                        return false;
                    }
                    cellValue1 = row1.Cells["CompoundName"].Text;
                    cellValue2 = row2.Cells["CompoundName"].Text;
                    return (cellValue1 == cellValue2);
                // Fragmentor cells merge only under the same method, compound and precursor ion.
                case "Fragmentor":
                    //If the column is Fragmentor, PrecursorIon etc., then only compare it does not have different CompoundName & MethodName
                    if (row1.Cells[column.Key].Text != row2.Cells[column.Key].Text)
                    {
                        return false;
                    }
                    if (row1.Cells["MethodName"].Text != row2.Cells["MethodName"].Text)
                    {
                        return false;
                    }
                    if (row1.Cells["CompoundName"].Text != row2.Cells["CompoundName"].Text)
                    {
                        return false;
                    }
                    cellValue1 = row1.Cells["PrecursorIon"].Text;
                    cellValue2 = row2.Cells["PrecursorIon"].Text;
                    return (cellValue1 == cellValue2);
                // Product ion cells also need the same fragmentor; once all four tests pass, the
                // closing fragmentor comparison yields true.
                case "ProductIon":
                    if (row1.Cells["MethodName"].Text != row2.Cells["MethodName"].Text)
                    {
                        return false;
                    }
                    if (row1.Cells["Fragmentor"].Text != row2.Cells["Fragmentor"].Text)
                    {
                        return false;
                    }
                    if (row1.Cells["CompoundName"].Text != row2.Cells["CompoundName"].Text)
                    {
                        return false;
                    }
                    if (row1.Cells["ProductIon"].Text != row2.Cells["ProductIon"].Text)
                    {
                        return false;
                    }
                    cellValue1 = row1.Cells["Fragmentor"].Text;
                    cellValue2 = row2.Cells["Fragmentor"].Text;
                    return (cellValue1 == cellValue2);
                // Columns not named above, including unknown keys, always show one cell per row.
                default: //The rest of the Columns will be treated as NOT to be merged
                    return false;
            }

            // Reached only by the compound-level keys, after their own values have already
            // matched.
            if (row1.Cells["CompoundName"].Text != row2.Cells["CompoundName"].Text)
            {
                return false;
            }
            cellValue1 = row1.Cells[column.Key].Text;
            cellValue2 = row2.Cells[column.Key].Text;
            return (cellValue1 == cellValue2);
        }
    }
}

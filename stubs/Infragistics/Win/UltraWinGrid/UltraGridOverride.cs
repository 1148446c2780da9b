// Stand-in for the third-party UI suite's grid display settings of a layout or band: row, cell and header appearances,
// borders, selection and click behaviour.
namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGridOverride
    {
        public SupportDataErrorInfo SupportDataErrorInfo { get; set; }
        public ColumnAutoSizeMode ColumnAutoSizeMode { get; set; }
        public DefaultableBoolean AllowUpdate { get; set; }
        /// <summary>
        /// Unlike the other appearances here, this one starts out null. The real override creates
        /// each appearance on first read, so code that reads this one here gets null until it is
        /// set.
        /// </summary>
        public Appearance ReadOnlyCellAppearance { get; set; }
        public int MinRowHeight { get; set; }
        public DefaultableBoolean AllowDelete { get; set; }
        public DefaultableBoolean AllowRowFiltering { get; set; }
        public DefaultableBoolean AllowGroupBy { get; set; }
        public RowSizing RowSizing { get; set; }
        public SelectType SelectTypeGroupByRow { get; set; }
        public DefaultableBoolean WrapHeaderText { get; set; }
        public AllowAddNew AllowAddNew { get; set; }
        public Appearance ActiveCellAppearance { get; set; } = new Appearance();
        public Appearance ActiveRowAppearance { get; set; } = new Appearance();
        public Appearance CardAreaAppearance { get; set; } = new Appearance();
        public Appearance CellAppearance { get; set; } = new Appearance();
        public Appearance GroupByRowAppearance { get; set; } = new Appearance();
        public Appearance HeaderAppearance { get; set; } = new Appearance();
        public Appearance MergedCellAppearance { get; set; } = new Appearance();
        public Appearance RowAppearance { get; set; } = new Appearance();
        public Appearance RowSelectorHeaderAppearance { get; set; } = new Appearance();
        public Appearance SelectedCellAppearance { get; set; } = new Appearance();
        public Appearance SelectedRowAppearance { get; set; } = new Appearance();
        public Appearance TemplateAddRowAppearance { get; set; } = new Appearance();
        public AllowColMoving AllowColMoving { get; set; }
        public AllowColSwapping AllowColSwapping { get; set; }
        public RowSelectorHeaderStyle RowSelectorHeaderStyle { get; set; }
        public RowSelectorNumberStyle RowSelectorNumberStyle { get; set; }
        public AllowRowSummaries AllowRowSummaries { get; set; }
        public UIElementBorderStyle BorderStyleCell { get; set; }
        public UIElementBorderStyle BorderStyleFilterCell { get; set; }
        public UIElementBorderStyle BorderStyleRow { get; set; }
        public CellClickAction CellClickAction { get; set; }
        public int CellPadding { get; set; }
        public ColumnSizingArea ColumnSizingArea { get; set; }
        public HeaderClickAction HeaderClickAction { get; set; }
        public HeaderStyle HeaderStyle { get; set; }
        public DefaultableBoolean RowSelectors { get; set; }
        public HeaderStyle RowSelectorStyle { get; set; }
        public int RowSpacingBefore { get; set; }
        public SelectType SelectTypeCell { get; set; }
        public SelectType SelectTypeCol { get; set; }
        public SelectType SelectTypeRow { get; set; }
        public ShowInkButton ShowInkButton { get; set; }
        public int SummaryFooterSpacingAfter { get; set; }
        public int SummaryFooterSpacingBefore { get; set; }
        public RowFilterAction RowFilterAction { get; set; }
        public FilterEvaluationTrigger FilterEvaluationTrigger { get; set; }
        public UIElementBorderStyle BorderStyleHeader { get; set; }
        public AllowMultiCellOperation AllowMultiCellOperations { get; set; }
        public AllowColSizing AllowColSizing { get; set; }
        public Appearance RowAlternateAppearance { get; set; } = new Appearance();
    }
}

// Stand-in for the third-party UI suite's conditions of a column filter; a change filters the grid's rows again.
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
    public class FilterConditionsCollection
    {
        readonly ColumnFilter filter;
        readonly List<FilterCondition> items = new List<FilterCondition>();

        internal FilterConditionsCollection(ColumnFilter filter) { this.filter = filter; }

        public int Count { get { return items.Count; } }

        public FilterCondition this[int index] { get { return items[index]; } }

        public FilterCondition Add(FilterComparisionOperator comparisionOperator, object compareValue)
        {
            var condition = new FilterCondition(comparisionOperator, compareValue);
            items.Add(condition);
            filter.Changed();
            return condition;
        }

        public void Clear()
        {
            items.Clear();
            filter.Changed();
        }

        /// <summary>A value passes when there is no condition or when one of them holds.</summary>
        internal bool Passes(object value)
        {
            return items.Count == 0 || items.Exists(c => c.Passes(value));
        }
    }
}

// Stand-in for the third-party UI suite's grid filter condition: a row passes when its cell's value compares to CompareValue.
using System;

namespace Infragistics.Win.UltraWinGrid
{
    public class FilterCondition
    {
        /// <summary>The callers' one operator, Equals.</summary>
        public FilterCondition(FilterComparisionOperator comparisionOperator, object compareValue) { CompareValue = compareValue; }

        public object CompareValue { get; private set; }

        internal bool Passes(object value)
        {
            return Convert.ToString(value) == Convert.ToString(CompareValue);
        }
    }
}

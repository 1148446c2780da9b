// Stand-in for the third-party UI suite's grid filter condition: a row passes when its cell's value compares to CompareValue.
using System;

namespace Infragistics.Win.UltraWinGrid
{
    public class FilterCondition
    {
        public FilterCondition(FilterComparisionOperator comparisionOperator, object compareValue)
        {
            ComparisionOperator = comparisionOperator;
            CompareValue = compareValue;
        }

        public FilterComparisionOperator ComparisionOperator { get; private set; }
        public object CompareValue { get; private set; }

        internal bool Passes(object value)
        {
            return Convert.ToString(value) == Convert.ToString(CompareValue);
        }
    }
}

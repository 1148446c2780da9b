using System.Collections.Generic;

namespace Agilent.MassSpectrometry.Optimator
{
    /// <summary>
    /// ReverseComparer to sort from Large to Smaller
    /// 
    /// Used in OptTransitionFinderBase to sort fragments from large to small
    /// 
    /// </summary>
    /// <typeparam name="T">ReverseComparer</typeparam>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal sealed class ReverseComparer<T> : IComparer<T>
    {
        /// <summary>
        /// Ordering that gets reversed.
        /// </summary>
        readonly IComparer<T> inner; // Comparer defaulted following
        public ReverseComparer() : this(null) { }
        public ReverseComparer(IComparer<T> inner)
        {
            // A null argument falls back to the default ordering of T, so the parameterless
            // constructor sorts in descending natural order.
            this.inner = inner ?? Comparer<T>.Default;
        }
        /// <summary>
        /// Passing y before x flips the sign of the result, which turns an ascending order into a
        /// descending one, for example 5 sorting before 3.
        /// </summary>
        int IComparer<T>.Compare(T x, T y) { return inner.Compare(y, x); }
    }
}

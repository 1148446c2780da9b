namespace Agilent.MassSpectrometry.DataAnalysis
{
	using Mathematics;

	using System;
    using System.Collections.Generic;


    /// <summary>
    /// Defines elemental compositional limits based on counts.
    ///
    /// </summary>
    public class ElementBounds
    {
        /// <summary>
        /// Converts the specified IDictionary&lt;&gt; string to IsotopePatternPredictor.ElementBounds[].
        ///
        /// </summary>
        /// <param name="elementLimits">The element limits.</param>
        /// <returns>
        ///
        /// </returns>
        public static ElementBounds[] Convert(IDictionary<string, RangeInt> elementLimits)
        {
            int elementCount = elementLimits.Count;
            ElementBounds[] limits = new ElementBounds[elementCount];

            int i = 0;
            foreach (string symbol in elementLimits.Keys)
            {
                RangeInt countRange = elementLimits[symbol];
                // Range limits are checked before narrowing to short, so a cast cannot overflow. A
                // Min greater than Max is rejected by the constructor.
                if (countRange.Min < 0 || countRange.Max > short.MaxValue)
                    throw new Exception();
                short min = (short)countRange.Min;
                short max = (short)countRange.Max;
                limits[i++] = new ElementBounds(symbol, min, max);
            }
            return limits;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public ElementBounds(ElementBounds another)
        {
            Element = another.Element;
            MinCount = another.MinCount;
            MaxCount = another.MaxCount;
        }

        /// <summary>
        /// Creates an instance; check for parameter validtity
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="min">The min.</param>
        /// <param name="max">The max.</param>
        public ElementBounds(string element, short min, short max)
        {
            // Ranges must be non-negative and not inverted; the parameterless constructor and the
            // public fields skip this check.
            if (min > max || min < 0)
                throw new Exception();
            Element = element;
            MinCount = min;
            MaxCount = max;
        }

        /// <summary>
        /// We need this to pass checking in CanOle Automation
        /// </summary>
        public ElementBounds()
        {
        }

        /// <summary>
        /// The element
        /// </summary>
        public string Element;
        /// <summary>
        /// The min count
        /// </summary>
        public short MinCount;
        /// <summary>
        /// The max count
        /// </summary>
        public short MaxCount;
    }
}

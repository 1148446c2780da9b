// Stand-in for a keyword parameter of a set-point IMO of the system services: the values it takes in the set-point (indexed from 1).
using System.Collections.Generic;
using HpChemIfc;

namespace AGTPICSYSSERVICESLib
{
    public class ParamDesc : IChemParamDesc
    {
        readonly List<ParamVal> values = new List<ParamVal>();

        internal void Add(string value)
        {
            if (!values.Exists(v => v.FormattedParameter == value)) values.Add(new ParamVal(value));
        }

        public int Count { get { return values.Count; } }

        public IChemParamVal this[object index] { get { return values[System.Convert.ToInt32(index) - 1]; } }
    }
}

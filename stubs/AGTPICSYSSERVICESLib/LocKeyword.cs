// Stand-in for one keyword of a location of a set-point IMO of the system services: its parameters (indexed from 1), each with the values held.
using System.Collections.Generic;
using HpChemIfc;

namespace AGTPICSYSSERVICESLib
{
    public class LocKeyword : IChemLocKeyword
    {
        readonly List<ParamDesc> parameters = new List<ParamDesc>();

        internal LocKeyword(string location, string keyword)
        {
            this.location = location;
            Keyword = keyword;
        }

        internal void AddValues(string[] values)
        {
            for (int i = 0; i < values.Length; i++)
            {
                if (parameters.Count <= i) parameters.Add(new ParamDesc());
                parameters[i].Add(values[i]);
            }
        }

        public int Count { get { return parameters.Count; } }

        public string Keyword { get; private set; }

        public string location { get; private set; }

        public IChemParamDesc this[object index] { get { return parameters[System.Convert.ToInt32(index) - 1]; } }
    }
}

// Stand-in for the keyword collection a set-point IMO of the system services hands out for a location (indexed from 1 or by keyword).
using System.Collections.Generic;
using HpChemIfc;

namespace AGTPICSYSSERVICESLib
{
    public class LocKeywords : IChemLocKeywords
    {
        readonly List<LocKeyword> keywords;

        internal LocKeywords(string location, List<LocKeyword> keywords)
        {
            this.location = location;
            this.keywords = keywords;
        }

        public int Count { get { return keywords.Count; } }

        public string location { get; private set; }

        public IChemLocKeyword this[object index]
        {
            get { return index is string ? keywords.Find(k => k.Keyword == (string)index) : keywords[System.Convert.ToInt32(index) - 1]; }
        }
    }
}

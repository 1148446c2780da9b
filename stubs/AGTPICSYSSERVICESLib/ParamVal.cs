// Stand-in for one value of a keyword parameter of a set-point IMO of the system services.
using HpChemIfc;

namespace AGTPICSYSSERVICESLib
{
    public class ParamVal : IChemParamVal
    {
        internal ParamVal(string value) { FormattedParameter = value; }

        public string FormattedParameter { get; private set; }
    }
}

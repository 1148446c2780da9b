/*
 * Two configuration interfaces that reuse ConfigIF unchanged and differ from it only in the module
 * type string each one passes to its base constructor.
 */
#region Using Directives

using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.LCBaseBO;

#endregion

namespace Agilent.LCDrivers.RapidControl.ChipCube
{
    public class CompactLCConfigIF : ConfigIF
    {
        #region Constructors

        public CompactLCConfigIF()
            : base("G4284A")
        {}

        #endregion
    }


    public class CompactLC1220ConfigIF : ConfigIF
    {

        #region Constructors

        public CompactLC1220ConfigIF()
            : base("G4284B")
        {
        }

        #endregion

    }

}

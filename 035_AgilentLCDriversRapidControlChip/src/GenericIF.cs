/*
 * Builds the generic interface for the module, passing the same fixed identifier as the control
 * interface. It also gives the base a list of the action item types to offer.
 */
using System;
using System.Collections.Generic;

using Agilent.LCDrivers.RapidControl.ChipCube.Actions;
using Agilent.LCDrivers.RapidControl.RCDriverBase;

namespace Agilent.LCDrivers.RapidControl.ChipCube
{
    public class GenericIF :
         GenericIFBase
    {
        public GenericIF()
            : base("G4240A")
        {
        }


        protected override Agilent.DriverBase.DriverBaseBO.IBOService BOService
        {
            get { return Agilent.LCDrivers.ChipCube.BusinessObjects.Services.Service; }
        }

        protected override List<Type> OnGetItemTypeList()
        {
            // A fresh list is built on every call and holds exactly five item types, added in the
            // order shown.
            List<Type> itemTypes = new List<Type>();

            //special
            itemTypes.Add(typeof(MoveChipToStandbyPositionItem));
            itemTypes.Add(typeof(MoveChipToOperatePositionItem));
            itemTypes.Add(typeof(MoveChipToUnloadPositionItem));
            itemTypes.Add(typeof(ResetChipCubeItem));
            itemTypes.Add(typeof(ChipDetailsItem));
           
            return itemTypes;
        }
    }
}

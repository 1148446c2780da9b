/*
 * A plain record whose Clone copies every field into a new instance.
 */
using System;
using System.Runtime.InteropServices;


using HpChemIfc;
using System.Runtime.Versioning;

namespace Agilent.MassSpectrometry.LCMSAcquisition.BrameVan
{
    /// <summary>
    /// This class holds an IChemDataAccess interface together with its name, resource name, ordinal and type.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    class IChemDDIMO : System.ICloneable
    {
        public IChemDataAccess chemDataAccess;
        public string sName;
        public string sResourceName;
        public int iOrdinalNum;
        public int typeID;

        public object Clone()
        {
            IChemDDIMO devDDIclone = new IChemDDIMO();

            // The clone shares the same chemDataAccess object as the original. Only the reference
            // is copied, so anything done through that interface is seen from both instances.
            devDDIclone.chemDataAccess = chemDataAccess;
            devDDIclone.sName = sName;
            devDDIclone.sResourceName = sResourceName;
            devDDIclone.iOrdinalNum = iOrdinalNum;
            devDDIclone.typeID = typeID;

            return devDDIclone;
        }
    }
}

/*
 * Adds nothing to TallalorVoyInfoItemBase; it gives the actual info item its own COM-visible class
 * and Guid.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.DalvoZo
{
    [Guid("BF55D1D2-CDB1-4097-B098-1FC9B36B674B")]
    [ComVisible(true)]
    public class TallalorVoyActualInfoItem : DalvoZo.TallalorVoyInfoItemBase
    {
    }
}

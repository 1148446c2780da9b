/*
 * Adds nothing to TallalorVoyInfoItemBase; it gives the plate info item its own COM-visible class
 * and Guid.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.DalvoZo
{
    [Guid("E0C9235F-44E8-4b69-92A9-F2A266F25097")]
    [ComVisible(true)]
    public class TallalorVoyPlateInfoItem : DalvoZo.TallalorVoyInfoItemBase
    {
    }
}

/*
 * A COM-visible set of readable and writable properties describing one plate or tray position.
 * Tray, Unit, row and column counts and Volume are declared as double, and the rest are strings or
 * flags.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.DrabeNia
{
    [ComVisible(true)]
    [Guid("8860C89A-7C86-468d-B3CE-09A3870CBB0C")]
    public interface IPlateData
    {
        double Tray { get; set; }
        double Unit { get; set; }
        string UnitID { get; set; }
        /// <summary>
        /// Counts are doubles, so COM clients read and write them as floating-point values.
        /// </summary>
        double NumRows { get; set; }
        double NumCols { get; set; }
        double Volume { get; set; }
        bool IsWellPlate { get; set; }
        bool IsTELBEZOPlate { get; set; }
        string TrayType { get; set; }
        string Stack { get; set; }
        string Plate { get; set; }
        string TrayName { get; set; }
        /// <summary>
        /// IsWellPlate, IsTELBEZOPlate and IsVial are separate flags; nothing here forces them to
        /// agree.
        /// </summary>
        bool IsVial {get; set;}
    }
}

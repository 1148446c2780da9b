/*
 * Contract for a pretreatment control with metadata, separate apply and save dirty flags, and a
 * write-only read-only switch.
 */
using Agilent.RapidControl.UI;
using Agilent.RapidControl.UI.PretreatInterfaces;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix
{
    public interface ITallalorVoyPretreatmentControl
    {
        string Metadata { get; set; }
        IRCUIPretreatBase PretreatmentControl { get; }
        bool IsApplyDirty { get; set; }
        bool IsSaveDirty { get; set; }
        bool ReadOnlyMode { set; }
    }
}

// Stand-in for the device set-point editor type library (COM): the contract of a device's set-point editor control, which the method pane hosts on a device's tab.
namespace AgtPicDeviceSetpointUIControl
{
    public interface IAgtPicDeviceSetpointUI
    {
        void Activate(bool bActivate);
        bool ApplyDirty { get; set; }
        bool SaveDirty { get; set; }
        int GetCurrentHelpTopicId();
        void Init();
        bool IsConsistent();
        void NotifyLockedRunState(bool bLockedRunState);
        void NotifyRunState(bool bRunState);
        void SetDeviceDriver(INSTIFACETYPELIBLib.IChemInstrumentComponent pICIC);
        void ReadFromSPIMOToUI(HpChemIfc._ComstubDLL pICDA);
        void WriteUISPToSPIMO(HpChemIfc._ComstubDLL pICDA);
    }
}

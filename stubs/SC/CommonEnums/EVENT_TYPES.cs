// Stand-in for the SCIC driver manager's event kinds, the slots of an instrument status array (outside code).
namespace SC.CommonEnums
{
    public enum EVENT_TYPES
    {
        ET_AQDEV_ERROR_STATE = 3,
        ET_AQDEV_RUN_STATE = 5,
        ET_RAWDATAMGR_STATUS = 6
    }
}

/*
 * Declares two enumerations whose members are numbered from 1, so the value 0 matches no named
 * member.
 */
namespace WinFormGrid
{
    public enum eValidateType
    {
        eSameProjectNmae=1,
        eTemplateMethod,
        eSampleName,
        eSamplePosition,
        eAsCalibrator,
        eParameterSetting
    };

    public enum eShowAgainType
    {
        eAskOnMethodChange=1,
        eAskOnDeleteParameter
    }
}

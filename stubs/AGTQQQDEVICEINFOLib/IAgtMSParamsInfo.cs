// Stand-in for the device information type library's (COM) parameter information: the range of each settable parameter.
namespace AGTQQQDEVICEINFOLib
{
    public interface IAgtMSParamsInfo
    {
        AGTQQQSHAREDTYPESLib.SteppedRange get_Range(AGTQQQSHAREDTYPESLib.MSParameterType paramID);
    }
}

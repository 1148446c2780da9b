// Stand-in for the device information type library's (COM) instrument information: its mass range and its parameter and source information objects.
namespace AGTQQQDEVICEINFOLib
{
    public interface IAgtQqQInfo
    {
        /// <summary>The parameter information (an IAgtMSParamsInfo).</summary>
        object IAgtMSParamsInfo { get; }

        /// <summary>The source information (an IAgtMSSourcesInfo).</summary>
        object IAgtMSSourcesInfo { get; }

        AGTQQQSHAREDTYPESLib.SteppedRange MzRange { get; }
    }
}

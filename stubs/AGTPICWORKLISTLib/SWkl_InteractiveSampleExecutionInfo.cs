// Stand-in for the worklist type library's (COM) run settings of a single (interactive) sample.
namespace AGTPICWORKLISTLib
{
    public struct SWkl_InteractiveSampleExecutionInfo
    {
        public string m_bstrUserName;
        public EnumRunType m_enumRunType;
        public short m_bAutoIncr;
        public int m_lNReadyTimeOut;
    }
}

// Stand-in for the worklist type library's (COM) script of a worklist (a script job, or the script run after each sample's analysis): its file (project), the script in it (procedure) and its parameters.
namespace AGTPICWORKLISTLib
{
    public struct SWkl_ScriptInfo
    {
        public string m_bstrProjectName;
        public string m_bstrProcedureName;
        public string m_bstrInParameter;
        public string m_bstrDisplayString;
    }
}

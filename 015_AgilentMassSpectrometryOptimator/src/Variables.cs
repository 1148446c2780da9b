namespace Agilent.MassSpectrometry.Optimator.Shared
{
    /// <summary>
    /// Column names of the optimizer's project, compound and result views, and of the study's compound
    /// list (StudyGroups, ISTDFlag, as the study wizard's optimizer page writes them).
    /// </summary>
    public static class Variables
    {
        public const string COL_PROJECT_NAME = "ProjectName";
        public const string COL_PROJECT_TYPE = "ProjectType";
        public const string COL_PROJECT_METHOD_ID = "ProjectMethodID";
        public const string COL_METHOD_NAME = "MethodName";
        public const string COL_COMPOUND_ID = "CompoundID";
        public const string COL_COMPOUND_NAME = "CompoundName";
        public const string COL_ADDUCTNAME = "AdductName";
        public const string COL_FLAGGED = "Flagged";
        public const string COL_STUDY_GROUPS = "StudyGroups";
        public const string COL_ISTD_FLAG = "ISTDFlag";
    }
}

namespace Agilent.MassSpectrometry.Optimator.DataAccessManager
{
    /// <summary>
    /// The tables that GetDataAccess opens, by the upper-case names of Globals (the callers pass
    /// ToString() of a member).
    /// </summary>
    public enum TABLE_DATA_OBJECT
    {
        COMPOUND,
        COMPOUNDRESULT,
        MSRESULTS,
        MSMSRESULTS,
        ADDUCTS,
        PROJECTCOMPOUND,
        METHOD
    }
}

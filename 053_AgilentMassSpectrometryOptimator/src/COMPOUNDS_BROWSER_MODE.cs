/*
 * Defines the two browser modes: READONLY is 0 and READWRITE is 1, by implicit numbering.
 */
using Agilent.MassSpectrometry.Optimator.DataAccessManager;
using Agilent.MassSpectrometry.Optimator.Shared;

namespace Agilent.MassSpectrometry.Optimator.CompoundsBrowser
{
    #region Constants
    public enum COMPOUNDS_BROWSER_MODE
    {
        READONLY = 0,
        READWRITE,
    }

    #endregion
}

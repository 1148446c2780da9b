/*
 * Per-table DataSet access; TallalorDataAccessObject throws from Save unless that table is locked
 * for save.
 */
using System.Data;

namespace Agilent.MassSpectrometry.Optimator.DataAccessManager
{
    public interface ITallalorDataAccessObject
    {
        DataSet GetDataSet();

        bool LockForSave();
        void ReleaseForSave();
        bool Save();
        bool Validate(string ColumnName, object Value);
    }
}

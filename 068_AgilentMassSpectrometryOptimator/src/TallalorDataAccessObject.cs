/*
 * TallalorDataAccessObject is a thin wrapper that maps a table name to a per-table data access
 * object and forwards calls to it. The constructor upper-cases the name and picks the matching
 * Instance() through a switch on the Globals keys. It throws ArgumentException for a null, empty
 * or unknown name. TallalorDataAccessManager caches one of these wrappers per requested name.
 * GetDataSet, LockForSave and ReleaseForSave pass straight through to the underlying object, while
 * Save first checks that the lock is held.
 */
using System;
using System.Data;

namespace Agilent.MassSpectrometry.Optimator.DataAccessManager
{
    internal sealed class TallalorDataAccessObject : ITallalorDataAccessObject
    {
        /// <summary>
        /// This is set exactly once, by the constructor, and every interface method forwards to it.
        /// </summary>
        private TallalorBaseDataAccessObject m_dataAccessObject;



        private string m_tableName;

        public TallalorDataAccessObject(String tableName)
        {
            try
            {
                if (string.IsNullOrEmpty(tableName))
                {
                    throw new ArgumentException(Resources.IDS_APPLICATION_INVALID_TABLENAME);
                }

                // The switch compares the upper-case form with the Globals keys. For example,
                // "compoundResult" becomes "COMPOUNDRESULT" and selects
                // CompoundsResultDataAccessObject.
                m_tableName = tableName.ToUpper();
                switch (m_tableName)
                {
                    case Globals.TABLE_PROJECT:
                        m_dataAccessObject = ProjectDataAccessObject.Instance();
                        break;
                    case Globals.TABLE_COMPOUND:
                        m_dataAccessObject = CompoundsDataAccessObject.Instance();
                        break;
                    case Globals.TABLE_COMPOUNDRESULT:
                        m_dataAccessObject = CompoundsResultDataAccessObject.Instance();
                        break;
                    case Globals.TABLE_METHOD:
                        m_dataAccessObject = MethodDataAccessObject.Instance();
                        break;
                    case Globals.TABLE_MSRESULTS:
                        m_dataAccessObject = MSResultDataAccessObject.Instance();
                        break;
                    case Globals.TABLE_MSMSRESULTS:
                        m_dataAccessObject = MSMSResultDataAccessObject.Instance();
                        break;
                    case Globals.TABLE_EXCLUSION:
                        m_dataAccessObject = ExclusionDataAccessObject.Instance();
                        break;
                    case Globals.TABLE_ADDUCTS:
                        m_dataAccessObject = AdductsDataAccessObject.Instance();
                        break;
                    case Globals.TABLE_PROJECTCOMPOUND:
                        m_dataAccessObject = ProjectCompoundDataAccessObject.Instance();
                        break;
                    case Globals.TABLE_MSFRAGMENTOR:
                        m_dataAccessObject = MSFragmentor.Instance();
                        break;
                    case Globals.TABLE_MSMSCOLLISIONENERGY:
                        m_dataAccessObject = MSMSCollisionEnergy.Instance();
                        break;
                    // A name that matches no key ends up here. For example, "MSResult" becomes
                    // "MSRESULT", which differs from "MSRESULTS", so it throws.
                    default:
                        throw new ArgumentException(Resources.IDS_APPLICATION_INVALID_TABLENAME);
                }
            }
            catch (System.IO.FileNotFoundException)
            {
                throw;
            }
            catch (SystemException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        DataSet ITallalorDataAccessObject.GetDataSet()
        {
            return m_dataAccessObject.GetDataSet();
        }

        bool ITallalorDataAccessObject.LockForSave()
        {
            return m_dataAccessObject.LockForSave();
        }

        void ITallalorDataAccessObject.ReleaseForSave()
        {
            // The interface method ReleaseForSave maps to ReleaseLock on the underlying object.
            m_dataAccessObject.ReleaseLock();
        }

        bool ITallalorDataAccessObject.Save()
        {
            bool result = false;
            // The underlying Save runs only while IsLockedForSave reports true. Otherwise a plain
            // Exception is thrown with the locked-for-save message. Callers must call LockForSave
            // before Save and ReleaseForSave after it, and a false result from the underlying Save
            // is returned as is.
            if (m_dataAccessObject.IsLockedForSave())
            {
                result = m_dataAccessObject.Save();
            }
            else
            {
                throw new Exception(Resources.IDS_APPLICATION_LOCKED_FOR_SAVE);
            }
            return result;
        }

        bool ITallalorDataAccessObject.Validate(string ColumnName, object Value)
        {
            // Every column and value is accepted without being checked.
            return true;
        }
    }
}

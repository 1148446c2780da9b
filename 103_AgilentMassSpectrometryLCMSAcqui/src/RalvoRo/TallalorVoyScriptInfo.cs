/*
 * A serializable, COM-visible holder for six strings describing a chosen script: engine, project,
 * module, procedure, input parameter and display text. Each string is backed by a private field
 * that starts as null. No checking or conversion is done, so every getter returns exactly what its
 * setter last stored, or null if it was never set.
 */
#region

using System;
using System.Runtime.InteropServices;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;


#endregion


namespace Agilent.MassSpectrometry.LCMSAcquisition.RalvoRo
{
    /// <summary>
    /// TallalorVoyScript Info class
    /// </summary>
    [Serializable, ComVisible(true), Guid("E12B2B48-8400-49bf-8B44-A6A13B5B8579")]
    public class TallalorVoyScriptInfo: ITallalorVoyScriptInfo
    {
        #region "Interface members"
        /// <summary>
        /// Every member is implemented explicitly, so the values can only be reached through
        /// ITallalorVoyScriptInfo, not through the class type.
        /// </summary>
        private string m_EngineName;

        /// <summary>
        /// The getter and setter pass straight through to the backing field, and every property
        /// below follows the same pattern.
        /// </summary>
        string ITallalorVoyScriptInfo.EngineName
        {
            get { return m_EngineName; }
            set { m_EngineName = value; }
        }


        private string m_ProjectName;

        string ITallalorVoyScriptInfo.ProjectName
        {
            get { return m_ProjectName; }
            set { m_ProjectName = value; }
        }

        private string m_ModuleName;

        string ITallalorVoyScriptInfo.ModuleName
        {
            get { return m_ModuleName; }
            set { m_ModuleName = value; }
        }

        /// <summary>
        /// The explicit null initializer gives the same value the fields above get by default, so
        /// all six fields start out null.
        /// </summary>
        private string m_ProcedureName = null;

        string ITallalorVoyScriptInfo.ProcedureName
        {
            get { return m_ProcedureName; }
            set { m_ProcedureName = value; }
        }

        private string m_InParameter = null;

        string ITallalorVoyScriptInfo.InParameter
        {
            get { return m_InParameter; }
            set { m_InParameter = value; }
        }

        private string m_DisplayString = null;
        /// <summary>
        /// Gets the Display String
        /// </summary>
        string ITallalorVoyScriptInfo.DisplayString
        {
            get { return m_DisplayString; }
            set { m_DisplayString = value; }
        }
        #endregion

    }
}

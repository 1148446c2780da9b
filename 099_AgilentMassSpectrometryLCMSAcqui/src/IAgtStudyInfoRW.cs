using System;
using System.Linq;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW
{
    using System.Runtime.InteropServices;


    #region Agilent AgtStudyInfoRW class interface

    /// <summary>
    /// Provides methods to read/write study information to study xml.
    /// </summary>
    [ComVisible(true), Guid("78A13737-48EF-4fac-B40A-299D265EADA1")]
    public interface IAgtStudyInfoRW
    {
        #region Public methods

        /// <summary>
        /// Creates m_StudyInfoRWDoc by loading an empty Study document
        /// from the embedded resource.
        /// </summary>
        /// <returns></returns>
        void CreateStudy();

        /// <summary>
        /// Loads the specified Study from file.
        /// </summary>
        /// <param name="studyFilePath"> Study Path </param>
        void LoadStudy(string studyFilePath);

        /// <summary>
        /// Loads the specified Study from xml string.
        /// </summary>
        /// <param name="studyXMLString"> Study xml string </param>
        void LoadStudyXML(string studyXMLString);
        /// <summary>
        ///returns the Study from m_StudyInfoRWDoc
        /// </summary>
        /// <param name="studyXMLString"> Study xml string </param>
        void GetStudyXML(out string studyXMLString);
        /// <summary>
        /// Saves Study information from m_StudyInfoRWDoc to the specified Study in the file.
        /// </summary>
        /// <param name="studyFilePath"> Study Path </param>
        void SaveStudy(string studyFilePath);

        /// <summary>
        /// Saves Study information from m_StudyInfoRWDoc to xml
        /// </summary>
        /// <param name="studyFilePath"></param>
        void SaveStudyXML(string studyFilePath);

        /// <summary>
        /// Gets the specified study info field.
        /// </summary>
        void GetStudyInfoField(string fieldName, out string fieldValue);

        /// <summary>
        /// Gets all the study info fields.
        /// </summary>
        void GetStudyInfoFields(out string[] fieldNames, out string[] fieldValues);

        /// <summary>
        /// Sets the specified study info field.
        /// </summary>
        void SetStudyInfoField(string fieldName, string fieldValue);

        /// <summary>
        /// Adds a new study operation under the 
        /// StudyOperations section in the Study file.
        /// </summary>
        void AddStudyOperation(string studyOperationName, string inputFilePath, double estRunTime, double timeout);

        /// <summary>
        /// Gets all the study operations from the Study.
        /// </summary>
        void GetStudyOperations(out string[] studyOperationNames, out string[] inputFilePaths, out double[] estRunTimes, out double[] timeouts);

        /// <summary>
        /// Updates the value of a study operation's specified child node
        /// </summary>
        /// <param name="studyOperation">Name of the Study Operation</param>
        /// <param name="key">Tag of the node to update</param>
        /// <param name="value">New value to give to the node</param>
        void UpdateStudyOperation(string studyOperation, string key, string value);

        /// <summary>
        /// Create the Study Chechsum
        /// </summary>
        void CreateStudyChecksum();
        #endregion
    }

    #endregion
}

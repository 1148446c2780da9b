/*
 * Carries one plate's assignment as six plain strings held in backing fields. The constructor
 * copies its arguments into those fields inside a traced block. Every property can be read or
 * replaced afterwards with no checks.
 */
using System;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TELBEZODevImg
{
    public class PlateAssignmentInfo
    {

        private string _plateNumber;
        private string _stackName;
        private string _trayName;
        private string _plateType;
        /// <summary>
        /// Rows and columns are kept as strings and never parsed here, so values such as "8" or an
        /// empty string are stored unchanged and any numeric meaning is up to the reader.
        /// </summary>
        private string _rows;
        private string _columns;

        public string PlateNumber
        {
            get { return _plateNumber; }
            set { _plateNumber = value; }
        }
        public string StackName
        {
            get { return _stackName; }
            set { _stackName = value;}
        }
        public string TrayName
        {
            get { return _trayName; }
            set { _trayName = value; }
        }
        public string PlateType
        {
            get { return _plateType; }
            set { _plateType = value; }
        }
        public string Rows
        {
            get { return _rows; }
            set { _rows = value; }
        }
        public string Columns
        {
            get { return _columns; }
            set { _columns = value; }
        }

        /// <summary>
        /// Arguments are stored as given, nulls included. The try block brackets the assignments so
        /// the entry and exit traces pair up, and any exception is traced and rethrown.
        /// </summary>
        public PlateAssignmentInfo(string plateNumber, string stackName, string trayName,string plateType,string rows,string columns)
        {
            const string methodName = "PlateAssignmentInfo.PlateAssignmentInfo";
            const int traceLevel = 3;
            TraceMe.Entry(traceLevel, methodName);

            try
            {
                _plateNumber = plateNumber;
                _stackName = stackName;
                _trayName = trayName;
                _plateType = plateType;
                _rows = rows;
                _columns = columns;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(traceLevel, methodName, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }
    }
}

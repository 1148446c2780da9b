using System;
using System.Runtime.Serialization;

namespace Agilent.MassSpectrometry.CommonControls.AgtFolderSelectionDialog
{
    /// <summary>
    /// This exception indicates any type of exception
    /// that occured from inside the SelectionDialog.
    /// </summary>
    [Serializable]
    public sealed class FileSelectionDialogException: Exception
    {
        /// <summary>
        /// Creates an instance of the FileSelectionDialogException
        /// class.
        /// </summary>
        public FileSelectionDialogException()
        {
        }

        /// <summary>
        /// Creates an instance of the FileSelectionDialogException
        /// class.
        /// </summary>
        /// <param name="message">
        /// The message string that describes the nature of
        /// the exception and is human readable.
        /// </param>
        public FileSelectionDialogException(string message) :
            base(message)
        {
        }

        /// <summary>
        /// Creates an instance of the FileSelectionDialogException
        /// class.
        /// </summary>
        /// <param name="message">
        /// The message string that describes the nature of
        /// the exception and is human readable.
        /// </param>
        /// <param name="inner">
        /// The inner exception that cause the current exception
        /// to be thrown.
        /// </param>
        public FileSelectionDialogException(string message, Exception inner) :
            base(message, inner)
        {
        }

        /// <summary>
        /// Inherited constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        private FileSelectionDialogException(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
        }
    }
}

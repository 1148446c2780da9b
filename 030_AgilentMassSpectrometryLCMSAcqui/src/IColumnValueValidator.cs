using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.Worklist.Extensions
{
    /// <summary>
    /// This interface is implemented by objects used to validate values that are entered by the user in the worklist's input control.
    /// </summary>
    [Guid("5AFA01A9-0281-4bf5-9AE4-694A63BD01A2")]
    [ComVisible(true)]
    public interface IColumnValueValidator
    {
        /// <summary>
        /// Called by the worklist application after each user input.
        /// </summary>
        /// <param name="value">contents of the worklist input control.</param>
        /// <param name="errorMessage">
        /// Variable in which you should return the string that will be displayed to the user in the worklist application as an error message.
        /// </param>
        bool Validate(string value, out string errorMessage);
    }
}

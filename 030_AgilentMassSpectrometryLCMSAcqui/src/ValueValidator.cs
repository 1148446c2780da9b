/*
 * Checks one string cell value of a device column in two stages. Helper.TryCreateValue first turns
 * the text into a typed key value matching the column's key identification, and the
 * sample-extension process interface then validates that value. An empty input produces no key
 * value and is accepted without asking the process. For a failure, the error message comes from
 * the first detailed result, then from the overall result text, then from a resource string for an
 * unknown reason.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.Worklist.Extensions
{
    using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
    using Agilent.MassSpectrometry.LCMSAcquisition.Worklist.Extensions.Properties;
    using Agilent.RapidControl.KeyValueInterfaces;
    using Agilent.RapidControl.SampleExtensionInterfaces;
    using System;

    /// <summary>
    /// Derives from MarshalByRefObject, so callers in another application domain get a proxy and
    /// Validate runs in this object's domain.
    /// </summary>
    internal class ValueValidator : MarshalByRefObject, IColumnValueValidator
    {
        #region Fields

        /// <summary>
        /// The column
        /// </summary>
        private DeviceColumn _column;

        /// <summary>
        /// The process interface
        /// </summary>
        private IRCProcessIFSampleExtension _processIF;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ValueValidator"/> class.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <param name="processIF">The process interface.</param>
        public ValueValidator(DeviceColumn column, IRCProcessIFSampleExtension processIF)
        {
            // Validate reads the column's KeyIdentification and Name, and calls the process
            // interface for values that are not empty.
            _column = column;
            _processIF = processIF;
        }

        #endregion Constructors

        #region IColumnValueValidator implementation

        /// <summary>
        /// Validates the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="errorMessage">The error message.</param>
        /// <returns>true is value is valid; otherwise, false.</returns>
        public bool Validate(string value, out string errorMessage)
        {
            string methodName = "ValueValidator.Validate";
            TraceMe.Entry(TraceMe.TR_MEDIUM, methodName);
            try
            {
                IRCKeyValue rcKeyValue;
                // A conversion failure, such as "abc" for an integer column, returns false with
                // the message Helper set, and the process is never called.
                if (!Helper.TryCreateValue(_column.KeyIdentification, value, out rcKeyValue, out errorMessage))
                {
                    TraceMe.TraceWarning(TraceMe.TR_MEDIUM, methodName, @"IRCKeyValue creation failed. Column: '{0}', Value: {1}.", _column.Name, value);
                    return false;
                }

                // Helper leaves the value null only for a null or empty string, which counts as
                // valid.
                if (rcKeyValue == null)
                {
                    return true;
                }

                IRCSampleExtensionValidationResult[] resultDetails;
                // The value is sent as a one-element array, so resultDetails, when present, is
                // read at index 0 only.
                var overallValidationResult = _processIF.ValidateSampleExtensionValues(new IRCKeyValue[] { rcKeyValue }, out resultDetails);
                switch (overallValidationResult.Result)
                {
                    case ESampleExtensionValidationResult.ESEVR_VALID:
                        errorMessage = string.Empty;
                        return true;

                    // All three results are failures. The message prefers the first detail's text,
                    // then the overall text even when it is empty, and uses the unknown-reason
                    // resource only when the overall text is null.
                    case ESampleExtensionValidationResult.ESEVR_NOT_SUPPORTED:
                    case ESampleExtensionValidationResult.ESEVR_INVALID:
                    case ESampleExtensionValidationResult.ESEVR_NO_VALIDATION_CONDITIONS:

                        TraceMe.TraceInfo(TraceMe.TR_MEDIUM, methodName, @"Validation failed. Column: '{0}', Value: {1}, OverallResult validation result: {2}, Error response string: {3}.", _column.Name, value, overallValidationResult.Result.ToString(), (overallValidationResult.ResultString ?? (resultDetails != null && resultDetails.Length > 0 && resultDetails[0] != null ? resultDetails[0].ResultString : "")));
                        if (resultDetails == null || resultDetails.Length < 1 || resultDetails[0] == null || string.IsNullOrEmpty(resultDetails[0].ResultString))
                        {
                            errorMessage = overallValidationResult.ResultString ?? Resources.UserMsg_ValidationFailed_UnknownReason;
                            return false;
                        }

                        errorMessage = resultDetails[0].ResultString;
                        return false;
                    // Any other result is traced as an error and also fails; here an empty overall
                    // text, not only a null one, falls back to the unknown-reason resource.
                    default:
                        TraceMe.TraceError(TraceMe.TR_MEDIUM, methodName, @"Validation failed. Column: '{0}', Value: {1}, OverallResult validation result: {2}, Error response string: {3}.", _column.Name, value, overallValidationResult.Result.ToString(), (overallValidationResult.ResultString ?? (resultDetails != null && resultDetails.Length > 0 && resultDetails[0] != null ? resultDetails[0].ResultString : "")));
                        errorMessage = string.IsNullOrEmpty(overallValidationResult.ResultString) ? Resources.UserMsg_ValidationFailed_UnknownReason : overallValidationResult.ResultString;
                        return false;
                }
            }
            catch (Exception e)
            {
                // Exceptions from the conversion or from the process call are traced and rethrown
                // unchanged.
                TraceMe.TraceException(TraceMe.TR_MEDIUM, methodName, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_MEDIUM, "ValueValidator.Validate");
            }
        }

        #endregion IColumnValueValidator implementation
    }
}

using System;
using System.Reflection;
using System.Globalization;
using System.Diagnostics;

namespace Agilent
{
    /// <summary>
    /// Helper class for custom exception and argument null, empty exception.
    /// </summary>
    public static class ThrowHelper
    {
        /// <summary>
        /// Checks for null or empty for a param and throws ArgumentException if it is null or empty.
        /// </summary>
        /// <param name="stringToCheck">String to check for empty or null value</param>
        /// <param name="paramName">Name of the param to be passed when throwing the exception.</param>
        /// <param name="errorMessage">Error message, can be formatted string.</param>
        /// <param name="arguments">List of arguments for error message.</param>
        public static void ThrowIfNullOrEmpty(string stringToCheck, string paramName, string errorMessage, params string[] arguments)
        {
            // Both null and "" fail the check. Whitespace-only strings pass.
            if (string.IsNullOrEmpty(stringToCheck))
            {
                string message = GetFormattedMessage(errorMessage, arguments);
                throw new ArgumentException(message);
            }
        }

        /// <summary>
        /// Throws a custom exception when an error occurs.
        /// </summary>
        /// <typeparam name="T">Exception type. Need to pass Agilent.PublicResources.Exception type.</typeparam>
        /// <param name="message">Error message.</param>
        /// <param name="arguments">List of arguments for error message.</param>
        public static void ThrowException<T>(string message, params string[] arguments) where T : System.Exception
        {
            // default is no inner exception
            ThrowHelper.ThrowException<T>(null, message, arguments);
        }

        /// <summary>
        /// Throws a custom exception when an error occurs.
        /// </summary>
        /// <typeparam name="T">Exception type. Need to pass Agilent.PublicResources.Exception type.</typeparam>
        /// <param name="rootException">The reason behind the exception if any.</param>
        /// <param name="message">Error message.</param>
        /// <param name="arguments">List of arguments for error message.</param>
        public static void ThrowException<T>(System.Exception rootException, string message, params string[] arguments) where T : System.Exception 
        {
            // Formatting happens before the type lookup, so a format error in the message never
            // prevents the throw. The raw text is used instead.
            string errorMessage = GetFormattedMessage(message, arguments);

            // Get the type of the exception to throw
            Type exceptionType = typeof(T);

            // in case we have an inner exception (not null) use constructor with additional sys exception parameter 
            // Constructors of R3dException need to be declared Internal for CreateInstance to find these constructors
            object[] parameters = rootException != null ? new object[] { errorMessage, rootException } : new object[] { errorMessage };
            // NonPublic is included so that internal constructors are found as well as public
            // ones. T must declare a constructor taking (string) when rootException is null, or
            // (string, Exception) otherwise. If not, CreateInstance throws MissingMethodException
            // instead of the intended exception.
            T exception = Activator.CreateInstance(exceptionType, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public, null, parameters, null) as T;
            throw exception;
        }

        /// <summary>
        /// Throws a ArgumentNullException if object is null
        /// </summary>
        /// <param name="anyObject">Any object to be checked for null.</param>
        /// <param name="paramName">Param name.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="arguments">Arguments in the exception message.</param>
        public static void ThrowArgumentNullIfNull(object anyObject, String paramName, String message, params string[] arguments)
        {
            // Only a null reference fails. Empty strings and default values pass.
            if (anyObject == null)
            {
                string exceptionMessage = GetFormattedMessage(message, arguments);
                throw new ArgumentNullException(paramName, exceptionMessage);
            }
        }

        /// <summary>
        /// Throws an ArgumentException if condition is true
        /// </summary>
        /// <param name="condition">Condition to be checked.</param>
        /// <param name="paramName">Param name.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="arguments">Arguments in the exception message.</param>
        public static void ThrowArgumentExceptionIf(bool condition, String paramName, String message, params string[] arguments)
        {
            // The exception is thrown when the condition is true, so callers pass the failure
            // test, not the expected state.
            if (condition)
            {
                string exceptionMessage = GetFormattedMessage(message, arguments);
                throw new ArgumentException(exceptionMessage, paramName);
            }
        }

        /// <summary>
        /// Private helper method to format the message and catch errors.
        /// </summary>
        /// <param name="message">Throw errors custom message, can be a formattable string.</param>
        /// <param name="arguments">List of args for inserting in message.</param>
        private static string GetFormattedMessage(string message, params string[] arguments)
        {
            // A null message falls back to the default message text of a new
            // InvalidOperationException, so the thrown exception never carries a null message.
            string messageTemp = message ?? new InvalidOperationException().Message;
            string messageFormatted = messageTemp;

            // With no arguments the message is returned as is. Braces in it are then never
            // interpreted, so a literal "{0}" survives unchanged.
            if (arguments != null && arguments.Length > 0)
            {
                try
                {
                    // format the message only if there are arguments
                    messageFormatted = string.Format(CultureInfo.CurrentCulture, messageTemp, arguments);
                }
                catch (FormatException e)
                {
                    // A format error, such as "{1}" with only one argument, is traced and
                    // swallowed. The unformatted template is returned so the caller still throws
                    // its own exception rather than a FormatException.
                    System.Diagnostics.Trace.Write("ThrowHelper.GetFormattedMessage: Failed to format message because of an exception - " + e.ToString());
                }
            }
            return messageFormatted;
        }
    }
}

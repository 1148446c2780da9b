using System;
using System.Globalization;
using System.Linq;

namespace Agilent.MassSpectrometry.Reporting
{
    /// <summary>
    /// Provide helper method to throw exceptions.
    /// </summary>
    internal static class ThrowHelper
    {
        /// <summary>
        /// Throws the ArgumentException if given stringToCheck is null or empty.
        /// </summary>
        /// <param name="stringToCheck">The string to check.</param>
        /// <param name="errorMessage">The error message to format for the exception.</param>
        /// <param name="arguments">The format arguments for a given error message.</param>
        public static void ThrowIfNullOrEmpty(string stringToCheck, string errorMessage, params string[] arguments)
        {
            // Empty strings are rejected along with null.
            if (String.IsNullOrEmpty(stringToCheck))
            {
                string message = GetFormattedMessage(errorMessage, arguments);
                // The parameter name is always "stringToCheck", not the caller's own argument
                // name.
                throw new ArgumentException(message, "stringToCheck");
            }
        }

        /// <summary>
        /// Creates and throws the exception of the specified type on whenever the specified condition is true. 
        /// </summary>
        /// <typeparam name="T"> The type of the exception to throw, it must derive from System.Exception</typeparam>
        /// <param name="condition">The error condition.</param>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The arguments to use for formating method.</param>
        public static void ThrowExceptionIf<T>(bool condition, string message, params string[] arguments) where T: Exception
        {
            if (condition)
            {
                // This call always throws, so nothing after it runs when the condition is true.
                ThrowException<T>(message, arguments);
            }
        }

        /// <summary>
        /// Creates and throws the exception of the specified type.
        /// </summary>
        /// <typeparam name="T">The type of the exception to throw, it must derive from System.Exception.</typeparam>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The format arguments for a given error message.</param>
        public static void ThrowException<T>(string message, params string[] arguments) where T: Exception
        {
            // A null root exception selects the constructor that takes only the message.
            ThrowException<T>(null, message, arguments);
        }

        /// <summary>
        /// Creates and throws the exception of the specified type.
        /// </summary>
        /// <typeparam name="T">The type of the exception to throw, it must derive from System.Exception.</typeparam>
        /// <param name="rootException">The root exception, which is the direct or indirect cause for this exception..</param>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The format arguments for a given error message.</param>
        public static void ThrowException<T>(Exception rootException, string message, params string[] arguments) where T : Exception
        {
            string realMessage = GetFormattedMessage(message, arguments);
            Type type = typeof(T);

            object[] constructorArgs;

            // With a root exception T needs a (string, Exception) constructor; otherwise a single
            // string constructor must exist or CreateInstance throws.
            if (rootException != null)
            {
                constructorArgs = new object[2];
                constructorArgs[0] = realMessage;
                constructorArgs[1] = rootException;
            }
            else
            {
                constructorArgs = new object[1];
                constructorArgs[0] = realMessage;
            }
            // Non-public constructors are included so internal exception types can also be
            // created.
            var ex = Activator.CreateInstance(type, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, constructorArgs, null, null) as T;
            throw ex;
        }

        /// <summary>
        /// Throws the ArgumentNullException if given anyObject is null.
        /// </summary>
        /// <param name="anyObject">The object to check.</param>
        /// <param name="paramName">The parameter name to throw if anyObject is null.</param>
        /// <param name="message">The error message to format for the exception.</param>
        /// <param name="arguments">The format arguments for a given error message.</param>
        public static void ThrowArgumentNullIfNull(Object anyObject, string paramName, string message, params string[] arguments)
        {
            if (anyObject == null)
            {
                string actualMessage = GetFormattedMessage(message, arguments);
                throw new ArgumentNullException(paramName, actualMessage);
            }
        }

        /// <summary>
        /// Throws the ArgumentException if given condition fails.
        /// </summary>
        /// <param name="condition">
        /// The boolian condition to check. 
        /// If the condition is true the exception will be thrown.
        /// </param>
        /// <param name="paramName">The parameter name to throw if condition is true.</param>
        /// <param name="message">The error message to format for the exception.</param>        
        public static void ThrowArgumentExceptionIf(bool condition, string paramName, string message, params string[] arguments)
        {
            if (condition)
            {
                string actualMessage = GetFormattedMessage(message, arguments);
                throw new ArgumentException(actualMessage, paramName);
            }
        }
             
        /// <summary>
        /// Gets the formatted message. Helper method to format error messages.
        /// </summary>
        /// <param name="message">The error message to format for the exception.</param>
        /// <param name="arguments">The format arguments for a given error message.</param>
        /// <returns>Formatted message.</returns>
        private static string GetFormattedMessage(string message, params string[] arguments)
        {
            // With no arguments the message is returned unformatted, so literal braces in it do
            // not break string.Format.
            return arguments == null || arguments.Length < 1 ? message : string.Format(CultureInfo.CurrentCulture, message, arguments);
        }
    }
}

using System;
using System.ServiceModel;
using System.Globalization;
using System.Reflection;
using Agilent.Communication;

namespace Agilent.DataStore
{
    /// <summary>
    /// Wrapper over Common Message Exception framework.
    /// </summary>
    internal static class ThrowHelper
    {
        /// <summary>
        /// Validates the specified parameters like this - (stringToCheck == null) || (stringToCheck.Length == 0).
        /// </summary>
        /// <param name="stringToCheck">The string to check.</param>
        /// <param name="errorMessage">The error message.</param>
        /// <param name="arguments">The arguments.</param>
        public static void ThrowIfNullOrEmpty(string stringToCheck, string errorMessage, params string[] arguments)
        {
            // Both null and a zero-length string fail; whitespace-only text such as " " passes.
            if (string.IsNullOrEmpty(stringToCheck))
            {
                string exceptionMessage = GetFormattedMessage(errorMessage, arguments);
                // The error is raised as a typed WCF fault so the DataStoreError detail reaches
                // the client instead of a generic fault.
                throw new FaultException<DataStoreError>(new DataStoreError(exceptionMessage), new FaultReason(exceptionMessage));
            }
        }

        /// <summary>
        /// Throws the data store exception.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The arguments.</param>
        public static void ThrowDataStoreException(string message, params string[] arguments)
        {
            string exceptionMessage = GetFormattedMessage(message, arguments);
            throw new FaultException<DataStoreError>(new DataStoreError(exceptionMessage), new FaultReason(exceptionMessage));
        }

        /// <summary>
        /// Throws the data store exception.
        /// </summary>
        /// <param name="rootException">The root exception.</param>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The arguments.</param>
        public static void ThrowDataStoreException(Exception rootException, string message, params string[] arguments)
        {
            string exceptionMessage = GetFormattedMessage(message, arguments);
            // The root exception is kept inside the DataStoreError detail, while the FaultReason
            // carries only the formatted message.
            throw new FaultException<DataStoreError>(new DataStoreError(exceptionMessage, rootException), new FaultReason(exceptionMessage));
        }

        /// <summary>
        /// Throws the specified message.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The arguments.</param>
        public static void Throw<T>(string message, params string[] arguments) where T : DataStoreError
        {
            string exceptionMessage = GetFormattedMessage(message, arguments);
            Type exceptionType = typeof(T);
            // T must have a public constructor taking one string; Activator.CreateInstance throws
            // MissingMethodException otherwise.
            var exception = Activator.CreateInstance(exceptionType, exceptionMessage) as DataStoreError;
            // The fault detail and the FaultReason carry the same text, so clients reading either
            // one see the same message.
            throw new FaultException<T>((T)exception, new FaultReason(exceptionMessage));
        }

        /// <summary>
        /// Throws the specified root exception.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="rootException">The root exception.</param>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The arguments.</param>
        public static void Throw<T>(Exception rootException, string message, params string[] arguments) where T : DataStoreError
        {
            string exceptionMessage = GetFormattedMessage(message, arguments);
            Type exceptionType = typeof(T);
            // T must have a public constructor taking a string and an Exception in that order, or
            // creation fails before anything is thrown.
            var exception = Activator.CreateInstance(exceptionType, exceptionMessage, rootException) as DataStoreError;
            throw new FaultException<T>((T)exception, new FaultReason(exceptionMessage));
        }

        /// <summary>
        /// Throws if.
        /// </summary>
        /// <param name="condition">if set to <c>true</c> [condition].</param>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The arguments.</param>
        public static void ThrowIf(bool condition, string message, params string[] arguments)
        {
            if (condition)
            {
                // The message is formatted only when the condition holds, so building the call
                // costs no formatting on the passing path.
                ThrowDataStoreException(message, arguments);
            }
        }

        /// <summary>
        /// Throws the provider exception.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The arguments.</param>
        public static void ThrowProviderException(string message, params string[] arguments)
        {
            // StoreProviderException is the default type; a null root selects its single-string
            // constructor.
            ThrowProviderException<StoreProviderException>(null, message, arguments);
        }

        /// <summary>
        /// Throws the provider exception.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The arguments.</param>
        public static void ThrowProviderException<T>(string message, params string[] arguments) where T : StoreProviderException
        {
            ThrowProviderException<T>(null, message, arguments);
        }

        /// <summary>
        /// Throws the provider exception.
        /// </summary>
        /// <param name="rootException">The root exception.</param>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The arguments.</param>
        public static void ThrowProviderException(Exception rootException, string message, params string[] arguments)
        {
            ThrowProviderException<StoreProviderException>(rootException, message, arguments);
        }

        /// <summary>
        /// Throws the provider exception.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="rootException">The root exception.</param>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The arguments.</param>
        public static void ThrowProviderException<T>(Exception rootException, string message, params string[] arguments) where T : StoreProviderException
        {
            string exceptionMessage = GetFormattedMessage(message, arguments);
            // The unformatted message and arguments are passed on because ThrowException formats
            // them itself; exceptionMessage above is not used.
            ThrowException<T>(rootException, message, arguments);
        }

        /// <summary>
        /// Throws the service exception.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The arguments.</param>
        public static void ThrowServiceException(string message, params string[] arguments)
        {
            // WCFServiceException is the default type; a null root selects its single-string
            // constructor.
            ThrowServiceException<Agilent.Communication.WCFServiceException>(null, message, arguments);
        }

        /// <summary>
        /// Throws the service exception if.
        /// </summary>
        /// <param name="condition">if set to <c>true</c> [condition].</param>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The arguments.</param>
        public static void ThrowServiceExceptionIf(bool condition, string message, params string[] arguments)
        {
            if (condition)
            {
                // The message is formatted only when the condition holds.
                ThrowServiceException<Agilent.Communication.WCFServiceException>(null, message, arguments);
            }
        }

        /// <summary>
        /// Throws the service exception.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The arguments.</param>
        public static void ThrowServiceException<T>(string message, params string[] arguments) where T : Agilent.Communication.WCFServiceException
        {
            ThrowServiceException<T>(null, message, arguments);
        }

        /// <summary>
        /// Throws the service exception.
        /// </summary>
        /// <param name="rootException">The root exception.</param>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The arguments.</param>
        public static void ThrowServiceException(Exception rootException, string message, params string[] arguments)
        {
            ThrowServiceException<Agilent.Communication.WCFServiceException>(rootException, message, arguments);
        }

        /// <summary>
        /// Throws the service exception.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="rootException">The root exception.</param>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The arguments.</param>
        public static void ThrowServiceException<T>(Exception rootException, string message, params string[] arguments) where T : Agilent.Communication.WCFServiceException
        {
            string exceptionMessage = GetFormattedMessage(message, arguments);
            // The unformatted message and arguments are passed on because ThrowException formats
            // them itself; exceptionMessage above is not used.
            ThrowException<T>(rootException, message, arguments);
        }

        /// <summary>
        /// Throws the exception.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The arguments.</param>
        public static void ThrowException<T>(string message, params string[] arguments) where T : Exception
        {
            ThrowException<T>(null, message, arguments);
        }

        /// <summary>
        /// Throws the exception.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="rootException">The root exception.</param>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The arguments.</param>
        public static void ThrowException<T>(Exception rootException, string message, params string[] arguments) where T : Exception
        {
            string exceptionMessage = GetFormattedMessage(message, arguments);
            Type exceptionType = typeof(T);
            // A null root exception selects the one-argument constructor, so T needs no
            // constructor taking an inner exception unless a cause is passed.
            object[] parameter = rootException != null ? new object[] { exceptionMessage, rootException } : new object[] { exceptionMessage };
            // NonPublic is included so T may expose only an internal or protected constructor; the
            // constructor must take (string) or (string, Exception) to match the parameter array,
            // or creation throws MissingMethodException.
            T exception = Activator.CreateInstance(exceptionType, BindingFlags.CreateInstance | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, parameter, null) as T;
            // The created instance is thrown directly, not wrapped in a FaultException, so over
            // WCF it reaches the client only as the service's fault handling allows.
            throw exception;
        }

        /// <summary>
        /// Throws if null.
        /// </summary>
        /// <param name="anyObject">The any object.</param>
        /// <param name="paramName">Name of the param.</param>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The arguments.</param>
        public static void ThrowArgumentNullIfNull(object anyObject, string paramName, string message, params string[] arguments)
        {
            // Only a null reference fails; empty strings and default values pass.
            if (anyObject == null)
            {
                string exceptionMessage = GetFormattedMessage(message, arguments);
                // ArgumentNullException takes the parameter name first and the message second, the
                // reverse of ArgumentException below.
                throw new ArgumentNullException(paramName, exceptionMessage);
            }
        }

        /// <summary>
        /// Throws if <paramref name="condition"/> is true.
        /// </summary>
        /// <param name="condition">if set to <c>true</c> [condition].</param>
        /// <param name="paramName">Name of the param.</param>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The arguments.</param>
        public static void ThrowArgumentExceptionIf(bool condition, string paramName, string message, params string[] arguments)
        {
            if (condition)
            {
                string exceptionMessage = GetFormattedMessage(message, arguments);
                // ArgumentException takes the message first and the parameter name second.
                throw new ArgumentException(exceptionMessage, paramName);
            }
        }

        /// <summary>
        /// Gets the formatted message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The arguments.</param>
        /// <returns></returns>
        private static string GetFormattedMessage(string message, params string[] arguments)
        {
            // With no arguments the message is returned as is, so braces in it are not parsed as
            // placeholders; with arguments, string.Format uses the current culture and throws
            // FormatException if a placeholder index exceeds the argument count, e.g. "{2}" with
            // two arguments.
            string exceptionMessage = (arguments == null) || (arguments.Length < 1) ? message : string.Format(CultureInfo.CurrentCulture, message, arguments);
            return exceptionMessage;
        }
    }
}

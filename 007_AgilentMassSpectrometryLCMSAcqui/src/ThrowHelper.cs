using System;
using System.Globalization;

namespace Agilent.MassSpectrometry.LCMSAcquisition.MethodReportPlugin
{
    /// <summary>
    /// Throws argument exceptions with formatted messages (this part's own copy of the helper that several parts hold).
    /// </summary>
    internal static class ThrowHelper
    {
        /// <summary>Throws an ArgumentException for paramName when the condition is true.</summary>
        public static void ThrowArgExceptionIf(bool condition, string paramName, string message, params string[] arguments)
        {
            if (condition)
            {
                throw new ArgumentException(GetFormattedMessage(message, arguments), paramName);
            }
        }

        /// <summary>Throws an argument exception of type T for paramName, with the exception that caused it.</summary>
        public static void ThrowArgException<T>(string paramName, string message, Exception innerException, params string[] arguments) where T : ArgumentException
        {
            throw (T)Activator.CreateInstance(typeof(T), GetFormattedMessage(message, arguments), paramName, innerException);
        }

        private static string GetFormattedMessage(string message, string[] arguments)
        {
            return arguments == null || arguments.Length < 1 ? message : string.Format(CultureInfo.CurrentCulture, message, arguments);
        }
    }
}

using System;

namespace Agilent.MassSpectrometry.Configuration
{
    /// <summary>
    /// Thrown when a configured key cannot be resolved.
    /// </summary>
    [Serializable]
    public class KeyResolutionException : Exception
    {
        internal KeyResolutionException(string message) : base(message) { }

        internal KeyResolutionException(string message, Exception inner) : base(message, inner) { }
    }
}

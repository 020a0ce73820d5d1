using System;

namespace CyvaNix.Api
{
    /// <summary>
    ///  Verbose log level.
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// No output.
        /// </summary>
        None = 0,

        /// <summary>
        /// Error.
        /// </summary>
        Error = 1,

        /// <summary>
        /// Warning.
        /// </summary>
        Warning = 2,

        /// <summary>
        /// Debug.
        /// </summary>
        Debug = 3,
    }
}

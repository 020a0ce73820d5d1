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

    /// <summary>
    /// Custom boolean value type to allow extra explicit value assignment.
    /// </summary>
    [Serializable]
    public enum OptionalBool
    {
        /// <summary>
        /// Zero is NotAssigned, so a default or newly deserialized field means no value was given
        /// rather than false.
        /// </summary>
        NotAssigned = 0,
        False = 1,
        True = 2,
    }
}

/*
 * Maps the managed log level enum to and from the Java SDK's log level enum through one shared
 * JavaEnum instance, with two extension methods handing each direction to it.
 */
using UnityEngine;

namespace CyvaNix.Android
{
    internal static class LogLevelExtensions
    {
        /// <summary>
        /// The $ marks a nested Java class. Warning maps to WARN, so the Java names do not simply
        /// mirror the managed ones; any value not listed gets no name.
        /// </summary>
        public static readonly JavaEnum<CyvaNix.Api.LogLevel> JavaLogLevel =
            new JavaEnum<CyvaNix.Api.LogLevel>(
                "com.dorralix.sdk.api.Dorralix$LogLevel",
                logLevel =>
                    logLevel switch {
                        CyvaNix.Api.LogLevel.None => "NONE",
                        CyvaNix.Api.LogLevel.Error => "ERROR",
                        CyvaNix.Api.LogLevel.Warning => "WARN",
                        CyvaNix.Api.LogLevel.Debug => "DEBUG",
                        _ => null
                    });

        public static AndroidJavaObject ToJavaObject(this CyvaNix.Api.LogLevel logLevel)
        {
            return JavaLogLevel.ToJavaObject(logLevel);
        }

        public static CyvaNix.Api.LogLevel? ToLogLevel(this AndroidJavaObject androidJavaObject)
        {
            return JavaLogLevel.ToManagedValue(androidJavaObject);
        }
    }
}

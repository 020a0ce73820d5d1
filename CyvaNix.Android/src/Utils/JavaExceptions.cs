/*
 * Converts a Java throwable into an AdError whose message lists the exception text, its stack
 * frames and then each cause in turn.
 */
using System.Text;
using CyvaNix.Api;
using UnityEngine;

namespace CyvaNix.Android.Utils
{
    internal static class JavaExceptions
    {
        public static AdError? ToAdError(this AndroidJavaObject javaException)
        {
            if (javaException is null)
            {
                return null;
            }

            return new AdError()
            {
                Message = Describe(javaException)
            };
        }

        private static string Describe(AndroidJavaObject javaException)
        {
            StringBuilder s = new StringBuilder();
            DescribeException(javaException, s);

            return s.ToString();
        }

        /// <summary>
        /// Appends the message line, then one " - frame" line per stack element, then a separator
        /// and the cause described the same way, recursing until getCause returns null.
        /// </summary>
        private static void DescribeException(AndroidJavaObject javaException, StringBuilder s)
        {
            string message = javaException.Call<string>("getMessage");
            if (message is not null)
            {
                s.AppendLine(message);
            }

            AndroidJavaObject[] stackTrace = javaException.Call<AndroidJavaObject[]>("getStackTrace");
            if (stackTrace is not null)
            {
                // Each stack element reference is disposed after its text is read, and all
                // disposal failures are reported together.
                using (new DisposerForEnumerable(stackTrace))
                {
                    foreach (var st in stackTrace)
                    {
                        s.Append(" - ").AppendLine(st.Call<string>("toString"));
                    }
                }
            }

            // cause
            AndroidJavaObject cause = javaException.Call<AndroidJavaObject>("getCause");
            try
            {
                if (cause is not null)
                {
                    s.AppendLine("----- ----- caused by ----- -----");
                    DescribeException(cause, s);
                }
            }
            finally
            {
                // The cause reference is released even if describing it throws.
                cause?.Dispose();
            }
        }
    }
}

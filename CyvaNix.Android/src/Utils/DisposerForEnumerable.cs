/*
 * Disposes every item of a sequence through one IDisposable, so a collection can sit in a using
 * block. Each item is disposed even if earlier ones throw. The failures are gathered and rethrown
 * together as an AggregateException that names the file and line where the disposer was created,
 * taken from the caller-info attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace CyvaNix.Android.Utils
{
    internal readonly struct DisposerForEnumerable : IDisposable
    {
        private readonly IEnumerable<IDisposable> _enumerable;
        /// <summary>
        /// The caller location is used only in the aggregate error message.
        /// </summary>
        private readonly string _filePath;
        private readonly int _lineNumber;

        public DisposerForEnumerable(
            IEnumerable<IDisposable> enumerableOfDisposables,
            [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0)
        {
            _enumerable = enumerableOfDisposables;
            _filePath = filePath;
            _lineNumber = lineNumber;
        }

        public void Dispose()
        {
            // ToList forces the lazy DisposeAll to run to the end, disposing every item before any
            // exception is thrown.
            List<Exception> exceptions = DisposeAll().ToList();
            if (exceptions.Count > 0)
            {
                throw new AggregateException($"Failed to dispose of {GetType().Name} created at {_filePath}:{_lineNumber}", exceptions);
            }
        }

        private IEnumerable<Exception> DisposeAll()
        {
            foreach (IDisposable disposable in _enumerable)
            {
                Exception exception = null;
                try
                {
                    // A null item throws NullReferenceException here, which is collected like any
                    // other failure.
                    disposable.Dispose();
                }
                catch (Exception e)
                {
                    exception = e;
                }

                if (exception is not null)
                {
                    yield return exception;
                }
            }
        }
    }

    internal static class DisposerForEnumerableExtensions
    {
        /// <summary>
        /// A null sequence has nothing to dispose, so it gives no disposer.
        /// </summary>
        public static DisposerForEnumerable? AsDisposableEnumerable(
            this IEnumerable<IDisposable> enumerableOfDisposables,
            [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0)
            => enumerableOfDisposables is null
                ? null
                : new DisposerForEnumerable(enumerableOfDisposables, filePath, lineNumber);
    }
}

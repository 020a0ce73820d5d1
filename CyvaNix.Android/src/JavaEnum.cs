/*
 * Maps a managed enum to the constants of a Java enum class and back, using a name function
 * supplied by the caller. The constructor builds a reverse name-to-value table from every enum
 * value whose name is non-null. Forward conversion reads the static constant of that name from the
 * held Java class, and reverse conversion looks up the Java constant's name(). Values whose name
 * function returns null are unsupported, except for one optional value that converts to a Java
 * null. Dispose releases the Java class handle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyvaNix.Android
{
    internal sealed class JavaEnum<TEnum> : IJavaEnum, IDisposable
        where TEnum : struct, Enum
    {
        private readonly AndroidJavaClass _javaClass;
        private readonly Func<TEnum, string> _toJavaName;
        private readonly IReadOnlyDictionary<string, TEnum> _toManagedValue;

        /// <summary>
        /// When this is null, which is the default, every unmapped value throws in ToJavaObject.
        /// </summary>
        private readonly TEnum? _allowedNoneValue;

        public AndroidJavaClass JavaClass => _javaClass;

        public JavaEnum(
            string javaEnumClassName,
            Func<TEnum, string> toJavaName,
            TEnum? allowedNoneValue = default)
        {
            _toJavaName = toJavaName;
            // Two enum values mapped to the same Java name make this constructor throw, because
            // the dictionary rejects duplicate keys.
            _toManagedValue = new Dictionary<string, TEnum>(InvertedJavaNames(toJavaName));
            _allowedNoneValue = allowedNoneValue;
            _javaClass = new AndroidJavaClass(javaEnumClassName);
        }

        private static IEnumerable<KeyValuePair<string, TEnum>> InvertedJavaNames(Func<TEnum, string> toJavaName)
        {
            foreach (TEnum enumValue in Enum.GetValues(typeof(TEnum)))
            {
                string name = toJavaName(enumValue);
                if (name is null)
                {
                    continue;
                }

                yield return new KeyValuePair<string, TEnum>(name, enumValue);
            }
        }

        public AndroidJavaObject ToJavaObject(TEnum enumValue)
        {
            string javaName = _toJavaName(enumValue);
            if (javaName is null)
            {
                if (_allowedNoneValue.HasValue && _allowedNoneValue.Value.Equals(enumValue))
                {
                    return null;
                }

                throw new ArgumentException($"{typeof(TEnum)}.{enumValue} is not supported on Android in this version.", nameof(enumValue));
            }

            return _javaClass.GetStatic<AndroidJavaObject>(javaName);
        }

        /// <summary>
        /// Expects a non-null Java enum constant; a Java constant with no managed counterpart gives
        /// null.
        /// </summary>
        public TEnum? ToManagedValue(AndroidJavaObject androidJavaObject)
        {
            string javaName = androidJavaObject.Call<string>("name");
            if (javaName is null || !_toManagedValue.TryGetValue(javaName, out TEnum managedValue))
            {
                return null;
            }

            return managedValue;
        }

        public Type EnumType => typeof(TEnum);

        public IEnumerable<object> ConvertibleEnumValues
        {
            get
            {
                foreach (object x in Enum.GetValues(typeof(TEnum)))
                {
                    TEnum enumValue = (TEnum)x;
                    if (_toJavaName(enumValue) is not null)
                    {
                        yield return enumValue;
                    }
                }
            }
        }

        /// <summary>
        /// Casts the boxed value back to TEnum, so passing any other type throws
        /// InvalidCastException.
        /// </summary>
        public Func<object, AndroidJavaObject> Converter => (object x) => ToJavaObject((TEnum)x);

        public Func<AndroidJavaObject, object> Reverter => (AndroidJavaObject x) => ToManagedValue(x);

        public void Dispose() => _javaClass.Dispose();
    }
}

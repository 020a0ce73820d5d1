/*
 * Describes a managed enum type, which of its values convert, and the functions mapping them to
 * and from Java objects.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace CyvaNix.Android
{
    public interface IJavaEnum
    {
        Type EnumType { get; }

        IEnumerable<object> ConvertibleEnumValues { get; }

        Func<object, AndroidJavaObject> Converter { get; }

        Func<AndroidJavaObject, object> Reverter { get; }
    }
}

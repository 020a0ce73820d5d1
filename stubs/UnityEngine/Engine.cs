// Stand-in for the Unity engine that hosts CyvaNix: the player, its log, its objects and the
// attributes the code carries. Only the members that CyvaNix calls.
using System;

namespace UnityEngine
{
    /// <summary>Unity's numbers for the platforms that CyvaNix tells apart.</summary>
    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11,
        LinuxEditor = 16,
    }

    public static class Application
    {
        /// <summary>
        /// A player is built for one platform; here the launcher sets it before CyvaNix is first used.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxEditor;
    }

    public static class Debug
    {
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    /// <summary>
    /// Unity's null rules: a destroyed object compares equal to null and converts to false.
    /// </summary>
    public class Object
    {
        private bool _destroyed;

        public static void DestroyImmediate(Object obj)
        {
            if (obj is not null) obj._destroyed = true;
        }

        private static bool IsAlive(Object obj) => obj is not null && !obj._destroyed;

        public static implicit operator bool(Object obj) => IsAlive(obj);

        public static bool operator ==(Object lhs, Object rhs) =>
            IsAlive(lhs) || IsAlive(rhs) ? ReferenceEquals(lhs, rhs) : true;

        public static bool operator !=(Object lhs, Object rhs) => !(lhs == rhs);

        public override bool Equals(object other) => other is Object obj && this == obj;
        public override int GetHashCode() => base.GetHashCode();
    }

    public class ScriptableObject : Object
    {
    }

    public sealed class GameObject : Object
    {
    }

    [Serializable]
    public struct Vector2 : IEquatable<Vector2>
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public bool Equals(Vector2 other) => x.Equals(other.x) && y.Equals(other.y);
        public override bool Equals(object other) => other is Vector2 v && Equals(v);
        public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() << 2);
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2})");
    }

    [Serializable]
    public struct Vector2Int : IEquatable<Vector2Int>
    {
        public int x;
        public int y;

        public Vector2Int(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public bool Equals(Vector2Int other) => x == other.x && y == other.y;
        public override bool Equals(object other) => other is Vector2Int v && Equals(v);
        public override int GetHashCode() => x ^ (y << 2);
        public override string ToString() => $"({x}, {y})";
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class TooltipAttribute : Attribute
    {
        public readonly string tooltip;
        public TooltipAttribute(string tooltip) => this.tooltip = tooltip;
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) => this.header = header;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TextAreaAttribute : Attribute
    {
    }
}

namespace UnityEngine.Scripting
{
    /// <summary>Keeps a member from being stripped by the player build.</summary>
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class PreserveAttribute : Attribute
    {
    }
}

namespace AOT
{
    /// <summary>Marks a static method that native code calls back through a delegate of the given type.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }
}

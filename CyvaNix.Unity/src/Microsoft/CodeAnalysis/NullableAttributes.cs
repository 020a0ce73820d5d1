/*
 * Defines, as internal types, the attributes that C# nullable reference annotations are recorded
 * with, plus the EmbeddedAttribute marker.
 */
namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// Empty marker attribute that carries no data.
    /// </summary>
    internal sealed class EmbeddedAttribute : System.Attribute { }
}

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Class 
                    | AttributeTargets.Event 
                    | AttributeTargets.Field 
                    | AttributeTargets.GenericParameter 
                    | AttributeTargets.Parameter 
                    | AttributeTargets.Property 
                    | AttributeTargets.ReturnValue, AllowMultiple = false, Inherited = false)]
    internal sealed partial class NullableAttribute : Attribute
    {
        /// <summary>
        /// Holds one flag per type position in the annotated signature, for example 1 for not-null
        /// and 2 for nullable. The single-byte constructor stores a one-element array, which
        /// applies to every position.
        /// </summary>
        public readonly byte[] NullableFlags;
        public NullableAttribute(byte i) { NullableFlags = new byte[] { i }; }
        public NullableAttribute(byte[] i) { NullableFlags = i; }
    }

    [AttributeUsage(AttributeTargets.Class
                    | AttributeTargets.Delegate
                    | AttributeTargets.Interface
                    | AttributeTargets.Method
                    | AttributeTargets.Struct, AllowMultiple = false, Inherited = false)]
    internal sealed partial class NullableContextAttribute : Attribute
    {
        /// <summary>
        /// Gives the default flag for members inside the annotated scope that have no
        /// NullableAttribute of their own.
        /// </summary>
        public readonly byte Flag;
        public NullableContextAttribute(byte i) { Flag = i; }
    }
}

// Stand-in for an Android device's java.lang classes (the boxes, Throwable), reached through the
// engine stand-in's Java bridge.
using System.Diagnostics;
using System.Linq;

namespace java.lang
{
    public sealed class Boolean
    {
        public static readonly Boolean TRUE = new Boolean(true);
        public static readonly Boolean FALSE = new Boolean(false);
        private readonly bool _value;
        private Boolean(bool value) => _value = value;
        public bool booleanValue() => _value;
        public override string ToString() => _value ? "true" : "false";
    }

    /// <summary>Base of the boxed numbers; Java narrows or widens on each xxxValue call.</summary>
    public abstract class Number
    {
        /// <summary>
        /// Every box keeps a double, unlike Java: a Long beyond 2^53 loses precision, and a Double
        /// of 5.0 prints as 5 here, not Java's 5.0.
        /// </summary>
        internal readonly double Value;
        protected Number(double value) => Value = value;
        public byte byteValue() => unchecked((byte)(long)Value);
        public short shortValue() => unchecked((short)(long)Value);
        public int intValue() => unchecked((int)(long)Value);
        public long longValue() => (long)Value;
        public float floatValue() => (float)Value;
        public double doubleValue() => Value;
        public override string ToString() => Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public sealed class Byte : Number { public Byte(byte value) : base(value) { } }
    public sealed class Short : Number { public Short(short value) : base(value) { } }
    public sealed class Integer : Number { public Integer(int value) : base(value) { } }
    public sealed class Long : Number { public Long(long value) : base(value) { } }
    public sealed class Float : Number { public Float(float value) : base(value) { } }
    public sealed class Double : Number { public Double(double value) : base(value) { } }

    public sealed class StackTraceElement
    {
        private readonly string _text;
        internal StackTraceElement(string text) => _text = text;
        public override string ToString() => _text;
    }

    /// <summary>A Java exception; its stack trace is where it was made.</summary>
    public class Throwable
    {
        private readonly string _message;
        private readonly Throwable _cause;
        private readonly StackTraceElement[] _stackTrace;

        public Throwable(string message, Throwable cause = null)
        {
            _message = message;
            _cause = cause;
            // Elements carry only the type and method name, not the file and line Java's
            // StackTraceElement shows.
            _stackTrace = new StackTrace(1).GetFrames()
                .Select(f => f.GetMethod())
                .Where(m => m?.DeclaringType != null)
                .Select(m => new StackTraceElement($"{m.DeclaringType.FullName}.{m.Name}"))
                .ToArray();
        }

        public string getMessage() => _message;
        public StackTraceElement[] getStackTrace() => _stackTrace;
        public Throwable getCause() => _cause;
    }
}

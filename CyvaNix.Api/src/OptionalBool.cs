using System;

namespace CyvaNix.Api
{
	/// <summary>
	/// Provides a <see href="https://en.wikipedia.org/wiki/Three-valued_logic">three-valued Boolean logic</see>.
	/// </summary>
	/// <remarks><p>Using this enumeration instead of the standard <c>Nullable&lt;Boolean></c> improves
	/// the Inspector's behaviour because the <see cref="Nullable{T}"/> will show its content without
	/// a <c>[+]</c> provided by the <see cref="SerializableAttribute"/> by default.
	/// You'd need to create a <c>PropertyDrawer</c> for each affected use case.</p>
	/// </remarks>
	public enum OptionalBool
	{
		/// <summary>
		/// No Boolean value.
		/// </summary>
		NotAssigned,

		/// <summary>
		/// A <c>false</c> value.
		/// </summary>
		False,

		/// <summary>
		/// A <c>true</c> value.
		/// </summary>
		True
	}

	/// <summary>
	/// Provides helper methods for type conversions from and to <see cref="OptionalBool"/>, and a simple
	/// <see cref="IsTrue"/> convenience method.
	/// </summary>
	public static class OptionalBoolExtensions
	{
		/// <summary>
		/// Returns a <c>true</c> value only when <c>this</c> is <see cref="OptionalBool.True"/>.  
		/// </summary>
		/// <param name="value">This instance.</param>
		/// <returns>A value if this instance is <see cref="OptionalBool.True"/>.</returns>
		public static bool IsTrue(this OptionalBool value)
		{
			// NotAssigned and False both give false here; use ToNullableBool to tell them apart.
			return value == OptionalBool.True;
		}

		/// <summary>
		/// Converts <c>this</c> into a <c>bool?</c>.
		/// </summary>
		/// <param name="value">This instance.</param>
		/// <returns><c>null</c>, <c>true</c> or <c>false</c>, when <paramref name="value"/> is
		/// <see cref="OptionalBool.NotAssigned"/>, <see cref="OptionalBool.True"/> or
		/// <see cref="OptionalBool.False"/> respectively. </returns>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="value"/> is not one of defined
		/// <see cref="OptionalBool"/> states.</exception>
		public static bool? ToNullableBool(this OptionalBool value)
		{
			// A number cast into the enum outside its three values throws instead of being mapped
			// to a state.
			return value switch
			{
				OptionalBool.NotAssigned => null,
				OptionalBool.False => false,
				OptionalBool.True => true,
				_ =>
					throw new ArgumentOutOfRangeException(
						nameof(value),
						value,
						$"{value} is not a valid value for {nameof(OptionalBool)}.")
			};
		}

		/// <summary>
		/// Converts <c>this</c> into a <see cref="OptionalBool"/>.
		/// </summary>
		/// <param name="value">This instance.</param>
		/// <returns><see cref="OptionalBool.NotAssigned"/>, <see cref="OptionalBool.True"/> or
		/// <see cref="OptionalBool.False"/> , when <paramref name="value"/> is <c>null</c>, <c>true</c>,
		/// or <c>false</c> respectively.</returns>
		public static OptionalBool ToOptionalBool(this bool? value)
		{
			// The discard arm can only receive true, since null and false are matched first.
			return value switch
			{
				null => OptionalBool.NotAssigned,
				false => OptionalBool.False,
				_ => OptionalBool.True
			};
		}
	}
}

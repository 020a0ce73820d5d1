using System;
using System.Collections.Generic;

namespace CyvaNix.Api
{
	/// <summary>
	/// This struct mimics a <c>Nullable</c> JSON type.
	/// </summary>
	/// <typeparam name="T">Any simple, non-null type.</typeparam>
	[Serializable]
	public struct SerializableOptional<T> : IEquatable<SerializableOptional<T>> where T : struct
	{
		/// <summary>
		/// If <c>true</c>, a <see cref="value"/> is used and can be unassigned.
		/// If <c>false</c>, a <see cref="value"/> is not used.
		/// </summary>
		public bool enabled;

		/// <summary>
		/// Any generic value where the <c>type</c> is specified in the struct definition with the generic type
		/// parameter. It will be ignored if <see cref="enabled"/> is <c>false</c>.
		/// </summary>
		public T value;
		
		/// <summary>
		/// Converts the given nullable value into a serializable, optional struct.
		/// </summary>
		/// <param name="nullableValue">Can be <c>null</c> if no value is assigned.</param>
		/// <returns>A new serializable optional object. <see cref="enabled"/> will be <c>false</c>
		/// if the given nullable value is <c>null</c>, or <c>true</c> if it has a value.</returns>
		public static implicit operator SerializableOptional<T>(T? nullableValue)
		{
			// HasValue is checked first, so GetValueOrDefault returns the stored value, never a
			// default.
			return nullableValue.HasValue ?
				new SerializableOptional<T>
				{
					enabled = true, value = nullableValue.GetValueOrDefault()
				} :
				new SerializableOptional<T> {enabled = false, value = default};
		}

		/// <summary>
		/// Converts the given serializable, optional struct into a nullable type.
		/// </summary>
		/// <param name="optional">A serializable optional object, which will be converted or
		/// discarded if <see cref="enabled"/> is <c>false</c>.</param>
		/// <returns>A new nullable instance. Its <c>value</c> will be <c>null</c> if the given serializable
		/// optional object's <see cref="enabled"/> is <c>false</c>.</returns>
		public static implicit operator T?(SerializableOptional<T> optional)
		{
			// When disabled, any leftover value in the field is ignored and null is returned.
			return optional.enabled ? optional.value : (T?) null;
		}

		/// <summary>
		/// Checks if this instance is identical to an another one by comparing <see cref="enabled"/> and,
		/// when enabled, <see cref="value"/>.
		/// </summary>
		/// <param name="other">The other instance to compare with.</param>
		/// <returns><c>true</c> if the instances are the same, or <c>false</c> otherwise.</returns>
		public readonly bool Equals(SerializableOptional<T> other)
		{
			// The values are compared only when enabled. Two disabled instances holding different
			// leftover values are equal.
			return enabled == other.enabled && (!enabled || value.Equals(other.value));
		}

		/// <inheritdoc />
		public override readonly bool Equals(object obj)
		{
			return obj is SerializableOptional<T> other && Equals(other);
		}

		/// <inheritdoc />
		public override readonly int GetHashCode()
		{
			// Disabled instances all hash to 0, matching Equals, which ignores their values.
			return enabled ? HashCode.Combine(enabled, value) : 0;
		}
	}

	internal static class SerializableOptionalExtensions
	{
		/// <summary>
		/// Disabled values are not sent, so they have nothing to report. Counts, lengths, sizes
		/// and the 0-based sequence all accept zero; only a negative value is flagged.
		/// </summary>
		internal static string Warning(this SerializableOptional<int> optional)
			=> optional.enabled && optional.value < 0 ? $"Negative value ({optional.value})." : null;
	}
}

using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CyvaNix.Api
{
	/// <summary>
	/// This struct encapsulates a single or multiple <see cref="ScriptableObject"/> bundles of properties
	/// that can be serialized into a JSON object or array respectively.
	/// It can also be explicitly <c>null</c> and/or datatype independent JSON-string.
	/// </summary>
	/// <remarks>JSON serialization is performed by the <c>UnityEngine.JSONSerializeModule</c>.
	/// It places additional limits on a serializable class:
	/// <ul>
	/// <li>It needs to be marked with the <see cref="SerializableAttribute"/>.</li>
	/// <li>It cannot be abstract.</li>
	/// <li>It cannot contain constants, properties, indexers, events, normal methods and operators
	/// (fields are allowed).</li>
	/// </ul>
	/// </remarks>
	[Serializable]
	public struct ExtSlot : IEquatable<ExtSlot>
	{
		/// <summary>
		/// Controls how this struct will be serialized.
		/// </summary>
		[Serializable]
		public enum Mode
		{
			/// <summary>
			/// This struct's contents are cleared, making it ready to accept another content type.
			/// </summary>
			None,

			/// <summary>
			/// This struct's content is a <see cref="value"/>. It will be serialized as a
			/// <a href="https://tools.ietf.org/html/rfc8259#section-4">JSON object</a>.
			/// </summary>
			Single,

			/// <summary>
			/// This struct's contents are an <see cref="elements"/>'s array. They will be serialized as a
			/// <a href="https://tools.ietf.org/html/rfc8259#section-5">JSON array</a> of JSON objects.
			/// </summary>
			Multiple,

			/// <summary>
			/// This struct's contents are a <see cref="customJsonString"/>. It will be serialized as is
			/// and passed directly to the application. The content shouldn't contain a <c>\n</c> (LF) or
			/// <c>\r</c> (CR) characters.
			/// </summary>
			InlineString
		}
		
		/// <summary>
		/// Controls how this struct will be serialized. 
		/// </summary>
		public Mode mode;

		/// <summary>
		/// A generic <see cref="ScriptableObject"/> (described below), which can be any type.
		/// If <c>null</c>, no value will be sent. To send an explicit <c>null</c> (supported in only some cases),
		/// create a <see cref="ScriptableObject"/> where necessary properties are set to <c>null</c>.
		/// </summary>
		public ScriptableObject value;

		/// <summary>
		/// An array of <see cref="ScriptableObject"/>s, which can be of any type.
		/// If <c>null</c>, the array will be sent as an empty array.
		/// To send an array with explicit <c>nulls</c> (supported in only some cases),
		/// create a <see cref="ScriptableObject"/> where necessary properties are set to <c>null</c>.
		/// </summary>
		public ScriptableObject[] elements;

		/// <summary>
		/// JSON-formatted custom content. It'll be passed directly to an application as is.
		/// You cannot set it with a whitespace-only (or an empty) value.
		/// </summary>
		[TextArea]
		public string customJsonString;

		/// <summary>
		/// Converts the given <see cref="ScriptableObject"/> into an <see cref="ExtSlot"/> single object.
		/// </summary>
		/// <param name="scriptableObject">A <see cref="ScriptableObject"/> bundle of data that can be serialized
		/// into a JSON object.</param>
		/// <returns>A new <see cref="ExtSlot"/> single object with a single custom data.</returns>
		public static implicit operator ExtSlot(ScriptableObject scriptableObject)
		{
			// Unity's overloaded equality treats a destroyed object as null, so it also produces a
			// None slot.
			return scriptableObject != null ?
				new ExtSlot {mode = Mode.Single, value = scriptableObject} :
				new ExtSlot {mode = Mode.None};
		}

		/// <summary>
		/// Converts the given <see cref="ScriptableObject"/>s into an <see cref="ExtSlot"/> multiple object.
		/// </summary>
		/// <param name="scriptableObjects">A list of <see cref="ScriptableObject"/> bundles of data that can be
		/// serialized into a JSON array of JSON objects.</param>
		/// <returns>A new <see cref="ExtSlot"/> multiple object with a list of custom data.</returns>
		public static implicit operator ExtSlot(ScriptableObject[] scriptableObjects)
		{
			// Only a null array becomes None; an empty array stays Multiple and serializes to
			// "[]".
			return scriptableObjects != null ?
				new ExtSlot {mode = Mode.Multiple, elements = scriptableObjects} :
				new ExtSlot {mode = Mode.None};
		}

		/// <summary>
		/// Converts the given JSON-formatted <c>string</c> into an <see cref="ExtSlot"/> inline object.
		/// </summary>
		/// <param name="customJsonString">Any JSON-formatted <c>string</c>, which will be passed without
		/// any conversions to an actual proprietary protocol,
		/// e.g. a full <see href="https://www.prebid.org/dev-docs/publisher-api-reference/openRtbConfig.html">
		/// openRtbConfig</see> object for Prebid.</param>
		/// <returns>A new <see cref="ExtSlot"/> inline object with a JSON-formatted <c>string</c>.</returns>
		public static implicit operator ExtSlot(string customJsonString)
		{
			// Only null maps to None. An empty or whitespace string becomes InlineString, for
			// which JsonString returns null and Warnings reports a problem.
			return customJsonString != null ?
				new ExtSlot {mode = Mode.InlineString, customJsonString = customJsonString} :
				new ExtSlot {mode = Mode.None};
		}

		/// <summary>
		/// Formats an array of <see cref="ScriptableObject"/> bundles into a JSON-formatted <c>string</c>.
		/// </summary>
		/// <param name="scriptableObjects">A list of <see cref="ScriptableObject"/> bundles of data that can be
		/// serialized into a JSON array of JSON objects.</param>
		/// <param name="prettyPrint">If <c>true</c>, the output will be formal, human readable.
		/// Otherwise, it will be as compact as possible.</param>
		/// <returns>A formatted JSON array of JSON objects in a <c>string</c> form.
		/// If <paramref name="scriptableObjects"/> is empty, returns <c>[]</c>.</returns>
		public static string ToJsonArrayString(IEnumerable<ScriptableObject> scriptableObjects, bool prettyPrint)
		{
			// Builds the array text by hand because JsonUtility cannot serialize a bare array. Two
			// objects in compact mode give "[{...},{...}]". With prettyPrint, elements are
			// separated by ",\n" and the brackets sit on their own lines. An empty sequence gives
			// "[]" compact or "[\n\n]" pretty. Null or destroyed entries are written as the
			// literal null, and a null sequence throws from Select.
			return "[" +
				(prettyPrint ? "\n" : "") +
				string.Join(
					"," + (prettyPrint ? "\n" : ""),
					scriptableObjects.Select(x => x ? JsonUtility.ToJson(x, prettyPrint) : "null")) +
				(prettyPrint ? "\n" : "") +
				"]";
		}

		/// <summary>
		/// Serializes <see cref="value"/>, <see cref="elements"/>, or <see cref="customJsonString"/> into a
		/// compact JSON-formatted <c>string</c>.
		/// </summary>
		/// <returns>A serialized JSON-formatted <c>string</c>, or <c>null</c> if <see cref="mode"/> is
		/// <see cref="Mode.None"/> or the data for the current <see cref="mode"/> is not set.</returns>
		/// <seealso cref="mode"/>
		/// <seealso cref="value"/>
		/// <seealso cref="elements"/>
		/// <seealso cref="customJsonString"/>
		public string JsonString
		{
			get
			{
				// Any mode outside the four defined values falls through to null. Single with no
				// object yields null, not the text "null". Multiple always uses the compact form,
				// and a whitespace-only inline string also yields null.
				return
					mode == Mode.None ? null :
					mode == Mode.Single ? (value ? JsonUtility.ToJson(value) : null) :
					mode == Mode.Multiple ? elements != null ? ToJsonArrayString(elements, false) : null :
					mode == Mode.InlineString ? !string.IsNullOrWhiteSpace(customJsonString) ? customJsonString : null :
					null;
			}
		}

		/// <summary>
		/// A lazy iterator: nothing is checked until it is enumerated, and each enumeration
		/// serializes the objects again.
		/// </summary>
		internal IEnumerable<string> Warnings
		{
			get
			{
				if (mode == Mode.None)
				{
					// Empty object, we're done.
				}
				else if (mode == Mode.Single)
				{
					// The implicit bool conversion also counts a destroyed object as missing.
					if (!value)
					{
						yield return nameof(value) + " -- Explicit null might be not sent.";
					}
					else
					{
						var warning = WarningFor(value);
						if (warning != null)
						{
							yield return $"{nameof(value)} -- {warning}";
						}
					}
				}
				else if (mode == Mode.Multiple)
				{
					if (elements != null)
					{
						for (var i = 0; i < elements.Length; ++i)
						{
							var element = elements[i];
							// Null or destroyed entries are skipped here; ToJsonArrayString writes
							// them as null.
							if (!element) continue;

							var warning = WarningFor(element);
							if (warning != null)
							{
								yield return $"{nameof(elements)}[{i}] -- {warning}";
							}
						}
					}
				}
				else if (mode == Mode.InlineString)
				{
					// Matches JsonString, which drops whitespace-only content and sends nothing.
					if (string.IsNullOrWhiteSpace(customJsonString))
					{
						yield return $"{nameof(customJsonString)} -- empty string is not a valid JSON.";
					}
				}
				else
				{
					// Reached when mode holds a number outside the enum, so the numeric value is
					// reported.
					yield return $"{nameof(mode)} -- {(int) mode} is not a valid value.";
				}
			}
		}
		

		/// <summary>
		/// Serializes only to find out whether JsonUtility throws. The output is discarded, and the
		/// exception becomes a message instead of escaping.
		/// </summary>
		private static string WarningFor(ScriptableObject scriptableObject)
		{
			// Uses Unity equality, so a destroyed object yields no warning.
			if (scriptableObject == null)
			{
				return null;
			}

			try
			{
				JsonUtility.ToJson(scriptableObject);
			}
			catch (Exception e)
			{
				return $"Failed to serialize asset: {e.Message}";
			}

			return null;
		}

		/// <summary>
		/// Checks another <see cref="ExtSlot"/>'s <see cref="JsonString"/> returning <c>null</c> when they're identical, or
		/// for any recognized difference, a standard message containing both <see cref="JsonString"/>s JSON:
		/// <c>"{this.JsonString} != {other.JsonString}"</c>
		/// </summary>
		/// <param name="other">the <see cref="ExtSlot"/> this one to compare with</param>
		/// <returns><c>null</c> if both instances are identical or a simple diff info for any recognized difference.</returns>
		public string GetDiffMessage(ExtSlot other)
		{
			// Slots are compared by their serialized text, not by mode or object identity. So a
			// None slot equals a Single slot whose value is null, since both give null. Two inline
			// strings that differ only in whitespace are different.
			var @this = this.JsonString;
			var that = other.JsonString;
			return @this == that ? null : $"{@this} != {that}";
		}

		/// <summary>
		/// Checks if another <see cref="ExtSlot"/> object has the same <see cref="JsonString"/> value using
		/// <see cref="GetDiffMessage"/>.
		/// </summary>
		/// <param name="other">The other object to compare with.</param>
		/// <returns><c>true</c> if the objects are the same, or <c>false</c> otherwise.</returns>
		public bool Equals(ExtSlot other)
		{
			// Serializes both slots on every call, so the cost grows with the size of the
			// contents.
			var result = GetDiffMessage(other);
			return result == null;
		}

		/// <inheritdoc />
		public override bool Equals(object obj)
		{
			return obj is ExtSlot other && Equals(other);
		}

		/// <inheritdoc />
		public override int GetHashCode()
		{
			// Hashes the same text Equals compares, keeping equal slots on equal hashes; null text
			// hashes to 0.
			return JsonString?.GetHashCode() ?? 0;
		}
	}
}

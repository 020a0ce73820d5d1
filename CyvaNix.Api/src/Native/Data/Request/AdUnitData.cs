using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyvaNix.Api.Native.Data.Request
{
	/// <summary>
	/// This struct defines an ad placement or an ad network endpoint.
	/// </summary>
	/// <remarks><p>Either <see cref="placementID"/> or <see cref="endpointID"/> should be specified, but not both,
	/// to specify the ad placement or the explicit, custom ad endpoint.</p></remarks>
	[Serializable]
	public struct AdUnitData
	{
		/// <summary>
		/// Unique placement identifier generated on the Dorralix platform’s UI.
		/// If unassigned, the <see cref="endpointID"/> should be assigned instead.
		/// </summary>
		[Tooltip("Unique placement identifier generated on the Dorralix platform’s UI.")]
		public string placementID;

		/// <summary>
		/// Unique endpoint identifier generated on the Dorralix platform’s UI.
		/// If unassigned, the <see cref="placementID"/> should be assigned instead.
		/// </summary>
		[Tooltip("Unique endpoint identifier generated on the Dorralix platform’s UI.")]
		public string endpointID;

		/// <summary>
		/// Additional parameters as defined in <a href="https://github.com/InteractiveAdvertisingBureau/openrtb/issues/87">
		/// openRTB specification</a>.
		/// </summary>
		public Parameters parameters;

		/// <summary>
		/// Lazy; the checks run each time the sequence is enumerated.
		/// </summary>
		public readonly IEnumerable<string> Warnings
		{
			get
			{
				// Warns when both IDs are empty or both are filled. A whitespace-only ID counts as
				// filled.
				if (string.IsNullOrEmpty(placementID) == string.IsNullOrEmpty(endpointID))
				{
					yield return $"{nameof(placementID)}/{nameof(endpointID)} -- " +
						$"Either (but not both) should be filled.";
				}

				// Each nested warning gets the field name and a dot as prefix, so the path reads
				// like "parameters.x".
				foreach (var warning in parameters.Warnings)
				{
					yield return $"{nameof(parameters)}.{warning}";
				}
			}
		}
	}
}

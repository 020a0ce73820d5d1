/*
 * Converts a native-ad request's AdUnitData and its Parameters into serializable structs for the
 * native SDK. Title, image and data assets are flattened into one Asset array in that order, and
 * event trackers are converted to EventTrackerInSDK. Enum, optional and flag fields are copied
 * across, with marshalling widths set by attributes.
 */
using System.Linq;
using System.Runtime.InteropServices;
using CyvaNix.Api.Native.Data;

namespace CyvaNix.iOS.Interop.Data.Native
{
	[System.Serializable]
	internal struct AdUnitDataInSDK
	{
		public string placementID;
		public string endpointID;
		public AdUnitParameters parameters;

		public static implicit operator AdUnitDataInSDK(Api.Native.Data.Request.AdUnitData parameters) => new AdUnitDataInSDK
		{
			placementID = string.IsNullOrWhiteSpace(parameters.placementID) ? null : parameters.placementID,
			endpointID = string.IsNullOrWhiteSpace(parameters.endpointID) ? null : parameters.endpointID,
			parameters = parameters.parameters
		};
    }
	
	[System.Serializable]
	internal struct AdUnitParameters
	{
		public Asset[] assets;
		public int assetsCount;
		public EventTrackerInSDK[] eventTrackers;
		public int eventTrackersCount;
		/// <summary>
		/// The enum fields are marshalled as 4-byte integers; the OptionalBool fields below are
		/// marshalled as single bytes.
		/// </summary>
		[MarshalAs(UnmanagedType.I4)] public Api.Native.Data.Request.Parameters.ContextType contextType;
		[MarshalAs(UnmanagedType.I4)] public Api.Native.Data.Request.Parameters.ContextSubType contextSubType;
		[MarshalAs(UnmanagedType.I4)] public Api.Native.Data.Request.Parameters.PlacementType placementType;
		public NullableInt placementCount;
		public NullableInt sequence;

		[MarshalAs(UnmanagedType.I1)] public Api.OptionalBool assetUrlSupport;
		[MarshalAs(UnmanagedType.I1)] public Api.OptionalBool dUrlSupport;
		[MarshalAs(UnmanagedType.I1)] public Api.OptionalBool privacy;
		public string ext;

		public static implicit operator AdUnitParameters(Api.Native.Data.Request.Parameters parameters)
		{
			// A null titles, images or data list adds nothing instead of throwing, so assets is
			// never null, though it may be empty.
			var assets = (parameters.assets.titles?
				         .Select(x => (Asset)x) ?? Enumerable.Empty<Asset>())
			            .Concat(parameters.assets.images?
			                              .Select(x => (Asset)x) ?? Enumerable.Empty<Asset>())
			            .Concat(parameters.assets.data?
			                              .Select(x => (Asset)x) ?? Enumerable.Empty<Asset>())
			            .ToArray();
			// Unlike assets, eventTrackers stays null when elements is null.
			var eventTrackers = parameters.eventTrackers.elements?
			                              .Select(x => (EventTrackerInSDK)x)
			                              .ToArray();
			return new AdUnitParameters
			{
				assets = parameters.assets.allowEmpty || assets.Length != 0
					         ? assets
					         : null,
				assetsCount = assets.Length,
				eventTrackers = eventTrackers is not null &&
				                (parameters.eventTrackers.allowEmpty || eventTrackers.Length != 0)
					                ? eventTrackers
					                : null,
				eventTrackersCount = eventTrackers is null
					                   ? 0
					                   : eventTrackers.Length,
				contextType = parameters.contextType,
				contextSubType = parameters.contextSubType,
				placementType = parameters.placementType,
				placementCount = parameters.placementCount,
				sequence = parameters.sequence,
				
				assetUrlSupport = parameters.assetUrlSupport,
				dUrlSupport = parameters.dUrlSupport,
				privacy = parameters.privacy,
				ext = parameters.ext.JsonString,
			};
		}
	}
}

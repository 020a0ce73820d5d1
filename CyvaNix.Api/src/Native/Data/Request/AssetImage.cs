using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using UnityEngine;

namespace CyvaNix.Api.Native.Data.Request
{
	/// <summary>
	/// This asset object defines a single image asset (e.g. the app icon or a creative image) included as a
	/// part of the BidData.assets array.
	/// </summary>
	/// <remarks><p>Width, height or MIME types can be either ignored, or required and multiple possibilities,
	/// all opposed to the <see cref="Data.Native.ORTB.Response.BidData"/></p></remarks>
	/// <seealso href="https://www.iab.com/wp-content/uploads/2019/07/OpenRTB-Native-Ads-Specification-Final-1.2.pdf#page=24">
	/// Page 24, OpenRTB-Native-Ads-Specification-Final-1.2.pdf</seealso>
	[Serializable]
	public struct AssetImage
	{
		/// <summary>
		/// Types of images supported.
		/// </summary>
		[SuppressMessage("ReSharper", "CA1069")]
		[Serializable]
		public enum ImageType
		{
			/// <summary>
			/// Unassigned <see cref="AssetImage.ImageType"/>, disallowed in a <see cref="Native"/> request
			/// </summary>
			None = 0,

			/// <summary>
			/// App icon.
			/// </summary>
			Icon = 1,

			/// <summary>
			/// Main image (e.g. large image in a content stream Ad).
			/// </summary>
			Main = 3,

			/// <summary>
			/// This value and greater are custom data types.
			///
			/// Custom values are defined with agreement between the bidder and publisher.
			/// </summary>
			Custom = 500,
		}

		/// <summary>
		/// If <c>true</c>, exchange will not accept a bid without this asset.
		/// </summary>
		/// <remarks><p>ORTB: <c>assets[i].required</c></p></remarks>
		[Tooltip("If checked, exchange will not accept a bid without this asset.\nORTB: assets[i].required")]
		public bool required;

		/// <summary>
		/// Type of the image element supported by the publisher.
		/// The publisher can display this information in an appropriate format.
		/// </summary>
		/// <remarks><p>ORTB: <c>assets[i].img.type</c></p></remarks>
		[Tooltip("Type of the image element supported by the publisher.\n" +
			"The publisher can display this information in an appropriate format.\n" +
			"ORTB: assets[i].img.type")]
		public ImageType imageType;

		/// <summary>
		/// The minimum requested width and height of the image in pixels.
		/// This option should be used for any rescaling of images by the client.
		/// </summary>
		/// <remarks><p>ORTB: <c>assets[i].img.wmin</c>, <c>assets[i].img.hmin</c></p></remarks>
		[Tooltip("The minimum requested width and height of the image in pixels.\n" +
			"This option should be used for any rescaling of images by the client.\n" +
			"ORTB: assets[i].img.wmin, assets[i].img.hmin")]
		public Vector2Int minSize;

		/// <summary>
		/// Width of the image in pixels.
		/// </summary>
		/// <remarks><p>ORTB: <c>assets[i].img.w</c></p></remarks>
		[Tooltip("Width of the image in pixels.\nORTB: assets[i].img.w")]
		public SerializableOptional<int> width;


		/// <summary>
		/// Height of the image in pixels.
		/// </summary>
		/// <remarks><p>ORTB: <c>assets[i].img.h</c></p></remarks>
		[Tooltip("Height of the image in pixels.\nORTB: assets[i].img.h")]
		public SerializableOptional<int> height;

		/// <summary>
		/// Whitelist of content MIME types supported.
		/// </summary>
		/// <remarks><p>ORTB: <c>assets[i].img.mimes</c></p></remarks>
		[Tooltip("Whitelist of content MIME types supported.\nORTB: assets[i].img.mimes")]
		public string[] mimeTypes;

		/// <summary>
		/// An optional extension for additional data.
		/// </summary>
		/// <remarks><p>ORTB: <c>assets[i].ext</c></p></remarks>
		[Tooltip("An optional extension for additional data.\nORTB: assets[i].ext")]
		public ExtSlot ext;

		/// <summary>
		/// An optional extension for additional data.
		/// </summary>
		/// <remarks><p>ORTB: <c>assets[i].img.ext</c></p></remarks>
		[Tooltip("An optional extension for additional data.\nORTB: assets[i].img.ext")]
		public ExtSlot imageExt;

		internal readonly IEnumerable<string> Warnings
		{
			get
			{
				// Same rule as AssetData.dataType: None and any unlisted number below Custom are
				// reported, and the unlisted case uses the raw integer.
				switch (imageType)
				{
					case ImageType.None:
						yield return $"{nameof(imageType)} -- {imageType} is not a valid value.";
						break;
					
					case ImageType.Icon:
					case ImageType.Main:
					// 500 and above pass as custom types; 2 and other unlisted numbers fall to
					// default.
					case >= ImageType.Custom:
						break;
					
					default:
						yield return $"{nameof(imageType)} -- {(int) imageType} is not a valid value.";
						break;
				}
				
				// Zero is accepted; only negative sizes are reported. x and y are checked
				// separately, so both can warn.
				if (minSize.x < 0)
				{
					yield return $"{nameof(minSize)}.x -- Negative value ({minSize.x}).";
				}

				if (minSize.y < 0)
				{
					yield return $"{nameof(minSize)}.y -- Negative value ({minSize.y}).";
				}

				// Width and height are checked independently, and each non-null result is prefixed
				// with its field name.
				var widthWarning = width.Warning();
				if (widthWarning != null)
				{
					yield return $"{nameof(width)} -- {widthWarning}";
				}

				var heightWarning = height.Warning();
				if (heightWarning != null)
				{
					yield return $"{nameof(height)} -- {heightWarning}";
				}

				// With a null array, the lifted comparison against a null length is false, so the
				// loop never runs. An empty array also produces no warnings.
				for (var i = 0; i < mimeTypes?.Length; ++i)
				{
					// Empty and whitespace-only entries are reported with their index so the entry
					// can be found in the Inspector.
					if (string.IsNullOrWhiteSpace(mimeTypes?[i]))
					{
						yield return $"{nameof(mimeTypes)}[{i}] -- empty string is not a valid value.";
					}
				}

				// Both extension slots are reported separately under their own field names.
				foreach (var warning in ext.Warnings)
				{
					yield return $"{nameof(ext)} -- {warning}";
				}

				foreach (var warning in imageExt.Warnings)
				{
					yield return $"{nameof(imageExt)} -- {warning}";
				}
			}
		}
	}
}

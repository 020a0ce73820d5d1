using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using UnityEngine;

namespace CyvaNix.Api.Native.Data.Request
{
	/// <summary>
	/// This struct describes a textual asset. To enable <see cref="length"/>, enable whole
	/// <see cref="SerializableOptional{T}"/> struct.
	/// </summary>
	/// <remarks>Will be serialized as an asset for <see cref="Data.Native.ORTB.Response.BidData"/>'s
	/// <c>assets</c> array.</remarks>
	/// <seealso href="https://www.iab.com/wp-content/uploads/2019/07/OpenRTB-Native-Ads-Specification-Final-1.2.pdf#page=24">
	/// Page 24, OpenRTB-Native-Ads-Specification-Final-1.2.pdf</seealso>
	[SuppressMessage("ReSharper", "InconsistentNaming")]
	[Serializable]
	public struct AssetData
	{
		/// <summary>
		/// Type of the data element supported by the publisher.
		/// The publisher can display this information in an appropriate format.
		/// </summary>
		/// <remarks><p>ORTB: <c>assets[i].data.type</c></p></remarks>
		[SuppressMessage("ReSharper", "CA1069")]
		[Serializable]
		public enum DataType
		{
			/// <summary>
			/// Unassigned <see cref="AssetData.DataType"/>, disallowed in a <see cref="Native"/> request.
			/// </summary>
			None = 0,

			/// <summary>
			/// Sponsored By message where response should contain the brand name of the sponsor.
			/// </summary>
			Sponsored =	1,

			/// <summary>
			/// Descriptive text associated with the product or service being advertised.
			///
			/// If the response contains more than one, the first instance will be used as the Description.
			/// </summary>
			Description =	2,

			/// <summary>
			/// Rating of the product being offered to the user.
			///
			/// For example an app’s rating in an app store from 0-5.
			/// </summary>
			Rating = 3,

			/// <summary>
			/// The number of social ratings or “likes” of the product being offered to the user.
			/// </summary>
			Likes = 4,

			/// <summary>
			/// The number of downloads/installs of this product.
			/// </summary>
			Downloads = 5,

			/// <summary>
			/// Price for product / app / in-app purchase.
			///
			/// Value should include currency symbol in localised format. Not mandatory.
			/// </summary>
			Price = 6 ,

			/// <summary>
			/// The sale price that can be used together with Price to indicate a discounted price
			/// compared to a regular price.
			///
			/// Value should include currency symbol in a localised format.
			/// </summary>
			SalePrice =	7,

			/// <summary>
			/// Phone number.
			/// </summary>
			Phone = 8,

			/// <summary>
			/// Address.
			/// </summary>
			Address = 9,

			/// <summary>
			/// Additional descriptive text associated with the product or service being advertised.
			/// </summary>
			Description2 = 10,

			/// <summary>
			/// The display URL for the ad.
			///
			/// Can be used as an alternative to sending the URL itself in the Link object if
			/// there are restrictions associated with passing the URL itself.
			/// This URL is intended for display only and is not intended to be a navigation URL
			/// (this is what the link object is for)
			/// and does not need to align to it other than being from the same domain.
			/// </summary>
			DisplayURL = 11,

			/// <summary>
			/// The CTA description - appropriate for the ad type.
			///
			/// If the context is around ad install, use typical values such as “Install” or
			/// “Play Now”. The Data label may be used to provide alternative text if desired
			/// and this value is not equivalent e.g. “Download now”.
			/// </summary>
			CallToAction = 12,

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
		/// Type of the data element supported by the publisher.
		/// The publisher can display this information in an appropriate format.
		/// </summary>
		/// <remarks><p>ORTB: <c>assets[i].data.type</c></p></remarks>
		[Tooltip("Type of the data element supported by the publisher.\n" +
			"The publisher can display this information in an appropriate format.\n" +
			"ORTB: assets[i].data.type")]
		public DataType dataType;


		/// <summary>
		/// Maximum length of the text in the element’s response.
		/// </summary>
		/// <remarks><p>ORTB: <c>assets[i].data.len</c></p></remarks>
		[Tooltip("Maximum length of the text in the element’s response.\nORTB: assets[i].data.len")]
		public SerializableOptional<int> length;

		/// <summary>
		/// An optional extension for additional data.
		/// </summary>
		/// <remarks><p>ORTB: <c>assets[i].ext</c></p></remarks>
		[Tooltip("An optional extension for additional data.\nORTB: assets[i].ext")]
		public ExtSlot ext;

		/// <summary>
		/// An optional extension for additional data.
		/// </summary>
		/// <remarks><p>ORTB: <c>assets[i].data.ext</c></p></remarks>
		[Tooltip("An optional extension for additional data.\nORTB: assets[i].data.ext")]
		public ExtSlot dataExt;

		internal readonly IEnumerable<string> Warnings
		{
			get
			{
				// None is named in the message. Any other number outside the enum and below Custom
				// reaches the default arm, which prints the raw integer.
				switch (dataType)
				{
					case DataType.None:
						yield return $"{nameof(dataType)} -- {dataType} is not a valid value.";
						break;
					
					case DataType.Sponsored:
					case DataType.Description:
					case DataType.Rating:
					case DataType.Likes:
					case DataType.Downloads:
					case DataType.Price:
					case DataType.SalePrice:
					case DataType.Phone:
					case DataType.Address:
					case DataType.Description2:
					case DataType.DisplayURL:
					case DataType.CallToAction:
					// Only the listed values and the custom range from Custom on pass. Any other
					// number, including ones between CallToAction and Custom, goes to the default arm.
					case >= DataType.Custom:
						break;
					
					default:
						yield return $"{nameof(dataType)} -- {(int) dataType} is not a valid value.";
						break;
				}
				
				// A null result means length has nothing to report.
				var lenWarning = length.Warning();
				if (lenWarning != null)
				{
					yield return lenWarning;
				}

				// The field name prefix separates messages from ext and dataExt, which otherwise
				// share the same ExtSlot text.
				foreach (var warning in ext.Warnings)
				{
					yield return $"{nameof(ext)} -- {warning}";
				}

				foreach (var warning in dataExt.Warnings)
				{
					yield return $"{nameof(dataExt)} -- {warning}";
				}
			}
		}
	}
}

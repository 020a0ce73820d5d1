using System;
namespace CyvaNix.Api.Native.Data.Response
{
    [Serializable]
    public enum DataContentType
    {
        Undefined = 0,
        /// <summary>
        /// Numbering follows the OpenRTB native data asset types used by the request tooltips, so
        /// the values must not be renumbered.
        /// </summary>
        Sponsored = 1, // sponsored By message where ‘sponsored’ can be replaced by any arbitrary string.
        Description = 2, // Description
        Rating = 3, // Rating of the product

        /// <summary>
        /// Number of social ratings or "likes“ for the product being advertised.
        /// </summary>
        Likes = 4,

        /// <summary>
        /// Number downloads/installs/subscriptions/views/plays for the product being advertised.
        /// </summary>
        Downloads = 5,
        /// <summary>
        /// Price and SalePrice are both text values, formatted with currency as the server sends
        /// them.
        /// </summary>
        Price = 6,
        SalePrice = 7,
        Phone = 8,
        Address = 9,
        Description2 = 10,
        DisplayURL = 11, // The text displayed as a simplified version of an advertising URL.
        CallToAction = 12,
        /// <summary>
        /// Custom sits well above the standard range, matching the other enums in this kit.
        /// </summary>
        Custom = 500,
    }
}

namespace CyvaNix.Api
{
    /// <summary>
    /// Ad unit properties needed for native ads.
    /// </summary>
    public interface IAdUnit
    {
        /// <summary>
        /// Placement ID used to correspond ad loading request and the ad.
        /// </summary>
        string PlacementID { set; }

        /// <summary>
        /// Endpoint ID assigned for placement. Required for server-to-server ad placement definition.
        /// </summary>
        string EndpointID { set; }
    }
}

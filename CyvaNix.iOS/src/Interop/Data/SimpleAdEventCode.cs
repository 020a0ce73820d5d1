/*
 * Numbers the simple ad events, starting at one rather than zero.
 */
namespace CyvaNix.iOS.Interop.Data
{
    enum SimpleAdEventCode
    {
        Clicked = 1,
        Closed = 2,
        Displayed = 3,
        WillLeaveApp = 4,
        Impression = 5,
        Expired = 6
    }
}

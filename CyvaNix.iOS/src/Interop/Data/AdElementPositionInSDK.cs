/*
 * Lists the on-screen ad placements as consecutive int values 0 through 7, with -1 meaning no
 * placement. The binary literals are plain counts, not bit flags that combine.
 */
namespace CyvaNix.iOS.Interop.Data
{
    enum AdElementPositionInSDK : int
    {
        Undefined = -1,
        TopLeft = 0b0000_0000_0000_0000_0000_0000_0000_0000,
        TopCenter = 0b0000_0000_0000_0000_0000_0000_0000_0001,
        TopRight = 0b0000_0000_0000_0000_0000_0000_0000_0010,
        Center = 0b0000_0000_0000_0000_0000_0000_0000_0011,
        BottomLeft = 0b0000_0000_0000_0000_0000_0000_0000_0100,
        BottomCenter = 0b0000_0000_0000_0000_0000_0000_0000_0101,
        BottomRight = 0b0000_0000_0000_0000_0000_0000_0000_0110,
        Custom = 0b0000_0000_0000_0000_0000_0000_0000_0111,
    }
}

/*
 * Internal deflate variant chosen among Store, Fast and Slow.
 */
namespace Ionic.Zlib
{
    internal enum DeflateFlavor
    {
        Store,
        Fast,
        Slow
    }
}

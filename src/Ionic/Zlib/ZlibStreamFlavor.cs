/*
 * Internal stream framing choice among ZLIB, DEFLATE and GZIP.
 */
namespace Ionic.Zlib
{
    internal enum ZlibStreamFlavor
    {
        ZLIB = 1950,
        DEFLATE = 1951,
        GZIP = 1952
    }


}

using System.Linq;

namespace Ionic.Zlib
{
    /// <summary>
    /// Describes how to flush the current deflate operation.
    /// </summary>
    /// <remarks>
    /// The different FlushType values are useful when using a Deflate in a streaming application.
    /// </remarks>
    public enum FlushType
    {
        /// <summary>No flush at all.</summary>
        None = 0,

        /// <summary>Closes the current block, but doesn't flush it to
        /// the output.
        /// </summary>
        Partial,

        /// <summary>
        /// Use this during compression to specify that all pending output should be
        /// flushed to the output buffer and the output should be aligned on a byte
        /// boundary.  You might use this in a streaming communication scenario, so that
        /// the decompressor can get all input data available so far. When using this
        /// with a ZlibCodec, <c>AvailableBytesIn</c> will be zero after the call if
        /// enough output space has been provided before the call.  Flushing will
        /// degrade compression and so it should be used only when necessary.
        /// </summary>
        Sync,

        /// <summary>
        /// Use this during compression to specify that all output should be flushed, as
        /// with <c>FlushType.Sync</c>, but also, the compression state should be reset
        /// so that decompression can restart from this point if previous compressed
        /// data has been damaged or  if random access is desired.  Using
        /// <c>FlushType.Full</c> too often can significantly degrade the compression.
        /// </summary>
        Full,

        /// <summary>Signals the end of the compression/decompression stream.</summary>
        Finish,
    }


    /// <summary>
    /// The compression level to be used when using a DeflateStream or ZlibStream with CompressionMode.Compress.
    /// </summary>
    public enum CompressionLevel
    {
        /// <summary>
        /// None means that the data will be simply stored, with no change at all.
        /// If you are producing ZIPs for archive purposes, this option is best when
        /// the data is already compressed, or is encrypted.
        /// </summary>
        None            = 0,
        /// <summary>
        /// Same as None.
        /// </summary>
        Level0          = 0,

        /// <summary>
        /// The fastest compression method, but the one that produces the least compression.
        /// </summary>
        BestSpeed       = 1,
        /// <summary>
        /// A synonym for BestSpeed.
        /// </summary>
        Level1          = 1,

        /// <summary>
        ///A little slower  than level 1.
        /// </summary>
        Level2          = 2,

        /// <summary>
        /// A little slower  than level 2.
        /// </summary>
        Level3  = 3,

        /// <summary>
        /// A little slower  than level 3.
        /// </summary>
        Level4          = 4,

        /// <summary>
        /// A little slower  than level 4.
        /// </summary>
        Level5  = 5,

        /// <summary>
        ///    The default compression level, with a good balance of speed and compression efficiency. </summary>
        Default         = 6,
        /// <summary>
        /// A synonym for Default.
        /// </summary>
        Level6          = 6,

        /// <summary>
        ///    Pretty good compression!  </summary>
        Level7          = 7,

        /// <summary>
        /// Better compression than Level7!.
        /// </summary>
        Level8          = 8,

        /// <summary>
        ///    The "best" compression, where best means greatest reduction in size of the input data stream.
        ///   This is also the slowest compression.
        ///    </summary>
        BestCompression = 9,

        /// <summary>
        /// A synonym for BestCompression.
        /// </summary>
        Level9          = 9
    }
}

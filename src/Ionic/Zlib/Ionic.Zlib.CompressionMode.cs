namespace Ionic.Zlib
{
    /// <summary>
    /// An enum to indicate the direction of transcoding - whether to compress (
    /// rfc1950/1951) or decompress.
    /// </summary>
    public enum CompressionMode
    {
        /// <summary>
        /// A constant indicating that the underlying stream is to be compressed.
        /// </summary>
        Compress = 0,

        /// <summary>
        /// A constant indicating that the underlying stream is to be decompressed.
        /// </summary>
        Decompress = 1
    }
}

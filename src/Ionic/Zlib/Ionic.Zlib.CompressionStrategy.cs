namespace Ionic.Zlib
{
    /// <summary>
    /// Describes the strategy the compressor uses.
    /// </summary>
    public enum CompressionStrategy
    {
        /// <summary>
        ///  The default compression strategy.
        /// </summary>
        Default = 0,

        /// <summary>
        /// A strategy available only in the managed code implementation, this strategy
        /// is intended for streams of data that consist mostly or entirely of small
        /// values close to zero.  An example would be an audio stream consisting of
        /// sample values recorded with low amplitude or in silence.
        /// </summary>
        Filtered = 1,

        /// <summary>
        /// A strategy intended to force the compressor to use only the Huffman table to
        /// perform compression.
        /// </summary>
        HuffmanOnly = 2
    }
}

namespace BestHTTP.Decompression.Zlib
{
    #region Enumerations

    /// <summary>
    /// The compression level to be used when using a DeflateStream or ZlibStream with CompressionMode.Compress.
    /// </summary>
    public enum CompressionLevel
    {
        /// <summary>
        /// None means that the data will be only stored, not compressed.
        /// </summary>
        None          = 0,
        /// <summary>
        /// Level0 to Level9 alias the named levels: None is Level0, BestSpeed is Level1, Default is
        /// Level6 and BestCompression is Level9. Aliases share a value, so ToString may return
        /// either name.
        /// </summary>
        Level0        = 0,
        BestSpeed     = 1,
        /// <summary>
        /// Same as BestSpeed.
        /// </summary>
        Level1        = 1,
        /// <summary>
        /// Levels follow zlib's 0 to 9 scale, where a higher level trades speed for smaller output.
        /// </summary>
        Level2 = 2,
        Level3 = 3,
        Level4 = 4,
        Level5 = 5,
        /// <summary>
        /// The default compression level, with a good balance of speed and compression efficiency.
        /// </summary>
        Default       = 6,
        Level6        = 6,
        Level7 = 7,
        Level8        = 8,
        BestCompression = 9,
        /// <summary>
        /// Same as BestCompression.
        /// </summary>
        Level9        = 9
    }

    /// <summary>
    /// Describes the compression strategy.
    /// </summary>
    public enum CompressionStrategy
    {
        /// <summary>
        /// These match zlib's strategy constants: 0 default, 1 filtered, 2 Huffman coding only.
        /// </summary>
        Default = 0,
        Filtered = 1,
        HuffmanOnly = 2,
    }

    /// <summary>
    /// An enum to specify the direction of transcoding - whether to compress or decompress.
    /// </summary>
    public enum CompressionMode
    {
        /// <summary>
        /// Used to specify that the stream should compress the data.
        /// </summary>
        Compress = 0,

        /// <summary>
        /// Used to specify that the stream should decompress the data.
        /// </summary>
        Decompress = 1
    }

    /// <summary>
    /// Constants used by the Zlib library.
    /// </summary>
    public static class ZlibConstants
    {
        /// <summary>
        /// The maximum window size (32K) used by the ZLIB library.
        /// </summary>
        public const int WindowBitsMax = 15; // 32K LZ77 window

        /// <summary>
        /// The default window size for the ZLIB library.
        /// </summary>
        public const int WindowBitsDefault = 15;

        /// <summary>
        /// indicates everything is A-OK
        /// </summary>
        public const int Z_OK = 0;

        /// <summary>
        /// Indicates that the last operation reached the end of the stream.
        /// </summary>
        public const int Z_STREAM_END = 1;

        /// <summary>
        /// Indicates that the last operation needed a preset dictionary.
        /// </summary>
        public const int Z_NEED_DICT = 2;

        /// <summary>
        /// indicates an error
        /// </summary>
        public const int Z_STREAM_ERROR = -2;

        /// <summary>
        /// indicates an error in the data
        /// </summary>
        public const int Z_DATA_ERROR = -3;

        /// <summary>
        /// indicates an error with the working buffer
        /// </summary>
        public const int Z_BUF_ERROR = -5;

        /// <summary>
        /// The size of the working buffer used in the ZlibCodec class.  Defaults to 16384 bytes.
        /// </summary>
        public const int WorkingBufferSizeDefault = 16384;

        /// <summary>
        /// The minimum size of the working buffer used in the ZlibCodec class.  Currently it is 1024 bytes.
        /// </summary>
        public const int WorkingBufferSizeMin = 1024;
    }

    internal enum BlockState
    {
        /// <summary>
        /// Only NeedMore has an explicit value; BlockDone, FinishStarted and FinishDone follow as
        /// 1, 2 and 3.
        /// </summary>
        NeedMore = 0,   // block not completed, need more input or more output
        BlockDone,      // block flush performed
        FinishStarted,  // finish started, need only more output at next deflate
        FinishDone      // finish done, accept no more input or output
    };

    internal enum DeflateFlavor
    {
        /// <summary>
        /// Implicit values: Store 0, Fast 1, Slow 2. Store is the value of an unset field.
        /// </summary>
        Store,
        Fast,
        Slow
    }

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
        /// the decompressor can get all input data available so far.  When using this
        /// with a ZlibCodec, <c>AvailableBytesIn</c> will be zero after the call if
        /// enough output space has been provided before the call.  Flushing will
        /// degrade compression and so it should be used only when necessary.
        /// </summary>
        Sync,

        /// <summary>
        /// Use this during compression to specify that all output should be flushed, as
        /// with <c>FlushType.Sync</c>, but also, the compression state should be reset
        /// so that decompression can restart from this point if previous compressed
        /// data has been damaged or if random access is desired.  Using
        /// <c>FlushType.Full</c> too often can significantly degrade the compression.
        /// </summary>
        Full,

        /// <summary>
        /// Signals the end of the compression/decompression stream.
        /// </summary>
        Finish,
    }

    /// <summary>
    /// Values are 1950, 1951 and 1952. An unset field holds 0, which is none of these flavors.
    /// </summary>
    internal enum ZlibStreamFlavor { ZLIB = 1950, DEFLATE = 1951, GZIP = 1952 }
    #endregion
}

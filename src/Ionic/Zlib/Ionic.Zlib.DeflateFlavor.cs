/*
 * Enumerates three internal deflate routines: Store, Fast and Slow.
 */
namespace Ionic.Zlib
{
    #region Other enums

    internal enum DeflateFlavor
    {
        Store,
        Fast,
        Slow
    }

    #endregion Other enums
}

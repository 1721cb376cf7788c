namespace Ionic.Zlib
{
    #region Enums

    /// <summary>
    /// NeedMore is explicitly 0; the later states follow as 1 to 3.
    /// </summary>
    internal enum BlockState
    {
        NeedMore = 0, // block not completed, need more input or more output
        BlockDone, // block flush performed
        FinishStarted, // finish started, need only more output at next deflate
        FinishDone // finish done, accept no more input or output
    }

    #endregion Enums
}

namespace RemoteStatus.IpHlpApi
{
    /// <summary>
    /// Numbering starts at 1, so All is 1 and NoGood is 4.
    /// </summary>
    internal enum UiChoice
    {
        All = 1,
        NoUI,
        NoBad,
        NoGood
    }
}

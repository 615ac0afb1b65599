/*
 * Five state actions numbered 0 to 4 in declaration order, from Ignore through AutoCacheFlush.
 */
namespace RemoteStatus.IpHlpApi
{
    internal enum StateAction
    {
        Ignore,
        Verify,
        Close,
        AutoCache,
        AutoCacheFlush,
    }
}

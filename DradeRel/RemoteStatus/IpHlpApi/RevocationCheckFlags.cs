/*
 * Two revocation-check options: None is 0 and WholeChain is 1.
 */
namespace RemoteStatus.IpHlpApi
{
    internal enum RevocationCheckFlags
    {
        None,
        WholeChain
    }
}

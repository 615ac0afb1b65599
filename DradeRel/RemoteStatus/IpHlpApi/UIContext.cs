/*
 * Two UI contexts: Execute is 0 and Install is 1.
 */
namespace RemoteStatus.IpHlpApi
{
    internal enum UIContext
    {
        Execute,
        Install
    }
}

/*
 * Tells TCP from UDP connections; by default numbering Tcp is 0 and Udp is 1.
 */
namespace RemoteStatus.IpHlpApi.Enum
{
    public enum ConnectionType
    {
        Tcp,
        Udp,
    }
}

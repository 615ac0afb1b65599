/*
 * Names two unmanaged memory allocators: the global heap (0) or COM task memory (1).
 */
namespace RemoteStatus.IpHlpApi
{
    internal enum AllocMethod
    {
        HGlobal = 0x0,
        CoTaskMem = 0x1
    }
}

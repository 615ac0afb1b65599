#region CopyImports

#endregion


namespace RemoteStatus.IpHlpApi.Model
{
    /// <summary>
    /// Plain holder for UDP counters; each count is a signed 32-bit int.
    /// </summary>
    public class UDPStats
    {
        public int InDatagrams { get; set; }
        public int NoPorts { get; set; }
        public int InErrors { get; set; }
        public int OutDatagrams { get; set; }
        public int NumAddrs { get; set; }
    }
}

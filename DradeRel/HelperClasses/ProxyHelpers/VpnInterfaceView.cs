namespace DradeRel.HelperClasses.ProxyHelpers
{
    /// <summary>
    /// A network adapter that looks like a VPN, and how sure that is.
    /// </summary>
    public class VpnInterfaceView
    {
        public string accuracy { get; set; }
        public string interfaceDescription { get; set; }
        public string interfaceName { get; set; }
        public string interfaceType { get; set; }
    }
}

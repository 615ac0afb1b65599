using System.Collections;

namespace RemoteStatus.IpHlpApi.Utilities
{
    /// <summary>
    /// Process-wide caches, never cleared here; Hashtable allows one writer alongside concurrent
    /// readers.
    /// </summary>
    public static class CacheInfo
    {
        public static Hashtable ipCountryHash = new Hashtable();    //cache ipCountry pair
        public static Hashtable processExeSignHash = new Hashtable();//cache for process, exe sign hash
    }

    
}

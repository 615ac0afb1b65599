using System;
using System.Configuration;
using System.Net;
using Newtonsoft.Json;

namespace RemoteStatus.IpHlpApi.Services
{
    /// <summary>
    /// Where an address is: country, city, country code and organisation.
    /// </summary>
    public class IpInfo
    {
        public string country { get; set; }
        public string city { get; set; }
        public string countryCode { get; set; }
        public string org { get; set; }
    }

    /// <summary>
    /// Asks the address-information service (setting IpInfoServiceUrl) about an address;
    /// null when it does not answer.
    /// </summary>
    public static class IpInfoService
    {
        public static IpInfo GetIPInfo(string remoteAddress)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    string address = remoteAddress.Split(':')[0];
                    return JsonConvert.DeserializeObject<IpInfo>(client.DownloadString(ConfigurationManager.AppSettings["IpInfoServiceUrl"] + "/" + address));
                }
            }
            catch (Exception ex)
            {
                DradeRel.ClientStatus.UpdateErrorLog("Error in getting address information", ex.Message);
                return null;
            }
        }
    }
}

/*
 * Lists network adapters that look like VPN links and rates how sure each match is.
 * GetVpnStatusByAdapter returns an empty list when no network is available. Otherwise it passes
 * only adapters whose status is Up to GetVpnInterfacesInfo. That method keeps adapters matched by
 * interface type or by keywords in the lowercased description, and builds one VpnInterfaceView for
 * each. GetVpnAccuracy grades each match by interface type alone, so a keyword-only match on an
 * Ethernet adapter rates Medium and on most other types Low.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using DradeRel.HelperClasses.ProxyHelpers;

namespace DradeRel.HelperClasses.ProxyHelpers
{
    internal class VpnInterfaceInfo
    {
        /// <summary>
        /// An interface type that has no named member used here; an adapter of this type is kept
        /// whatever its description says and is rated High.
        /// </summary>
        private const NetworkInterfaceType PropVirtualInterfaceType = (NetworkInterfaceType)53;

        public List<VpnInterfaceView> GetVpnStatusByAdapter()
        {
            var vpnStatuses = new List<VpnInterfaceView>();

            if (NetworkInterface.GetIsNetworkAvailable())
            {
                vpnStatuses = GetVpnInterfacesInfo(
                from @interface in NetworkInterface.GetAllNetworkInterfaces()
                where @interface.OperationalStatus == OperationalStatus.Up
                select @interface);
            }

            return vpnStatuses;
        }

        private List<VpnInterfaceView> GetVpnInterfacesInfo(IEnumerable<NetworkInterface> interfaces)
        {
            // The type check, each keyword test and the Ppp check are alternatives, so any one
            // being true keeps the adapter. Lowercasing makes "TAP-" or "VPN" match in any case;
            // for example, an Up wireless adapter described "Example VPN Adapter" passes on "vpn"
            // and is rated Low.
            return interfaces
                .Where(x => (x.NetworkInterfaceType == PropVirtualInterfaceType || x.Description.ToLower().Contains("tap-") || x.Description.ToLower().Contains("tap ") || x.Description.ToLower().Contains("vpn") || x.Description.ToLower().Contains("ikev2") || x.Description.ToLower().Contains("ikev1") || x.Description.ToLower().Contains(" v9") || x.Description.ToLower().Contains("v9 ") || x.Description.ToLower().Contains("-v9 ") || x.Description.ToLower().Contains(" v9-")) || x.NetworkInterfaceType == NetworkInterfaceType.Ppp)
                .Select(x => new VpnInterfaceView
                {
                    accuracy = GetVpnAccuracy(x.NetworkInterfaceType),
                    interfaceDescription = x.Description,
                    interfaceName = x.Name,
                    interfaceType = x.NetworkInterfaceType.ToString()

                })
                .ToList();
        }


        /// <summary>
        /// Only the interface type is used here, so two adapters of the same type get the same
        /// grade however they matched.
        /// </summary>
        private string GetVpnAccuracy(NetworkInterfaceType type)
        {
            if (type == PropVirtualInterfaceType)
            {
                return VpnAccureacy.High.ToString();
            }
            else if (type == NetworkInterfaceType.Ppp || type == NetworkInterfaceType.Ethernet)
            {
                return VpnAccureacy.Medium.ToString();
            }
            else
            {
                return VpnAccureacy.Low.ToString();
            }
        }

        #region Nested type: VpnAccureacy

        private enum VpnAccureacy
        {
            High,
            Medium,
            Low
        }

        #endregion
    }
}

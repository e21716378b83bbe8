/*
 * Extension methods for IPv4 subnet arithmetic and for reading an adapter's first IPv4 address.
 * The broadcast and network address methods combine address and mask byte by byte. IsInSameSubnet
 * builds on the network address method, comparing the network addresses of the two inputs.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;

namespace Fortress.Pronect
{
    internal static class IpAddressExtensions
    {
        public static IPAddress GetBroadcastAddress(this IPAddress address, IPAddress subnetMask)
        {
            var ipAdressBytes = address.GetAddressBytes();
            var subnetMaskBytes = subnetMask.GetAddressBytes();

            // An IPv6 address (16 bytes) paired with an IPv4 mask (4 bytes) fails this check.
            if (ipAdressBytes.Length != subnetMaskBytes.Length)
            {
                throw new ArgumentException("Lengths of IP address and subnet mask do not match.");
            }

            var broadcastAddress = new byte[ipAdressBytes.Length];
            for (var i = 0; i < broadcastAddress.Length; i++)
            {
                broadcastAddress[i] = (byte)(ipAdressBytes[i] | (subnetMaskBytes[i] ^ 255));
            }

            return new IPAddress(broadcastAddress);
        }
        public static IPAddress GetNetworkAddress(this IPAddress address, IPAddress subnetMask)
        {
            var ipAdressBytes = address.GetAddressBytes();
            var subnetMaskBytes = subnetMask.GetAddressBytes();

            if (ipAdressBytes.Length != subnetMaskBytes.Length)
            {
                throw new ArgumentException("Lengths of IP address and subnet mask do not match.");
            }

            var networkAddress = new byte[ipAdressBytes.Length];
            for (var i = 0; i < networkAddress.Length; i++)
            {
                networkAddress[i] = (byte)(ipAdressBytes[i] & (subnetMaskBytes[i]));
            }

            return new IPAddress(networkAddress);
        }

        public static bool IsInSameSubnet(this IPAddress address, IPAddress address2, IPAddress subnetMask)
        {
            var network1 = GetNetworkAddress(address, subnetMask);
            var network2 = GetNetworkAddress(address2, subnetMask);

            return network1.Equals(network2);
        }

        /// <summary>
        /// Get the IPAdress of the network interface
        /// </summary>
        public static IPAddress GetIpAddress(this NetworkInterface networkInterface)
        {
            try
            {
                // Returns the first IPv4 unicast address, or null when the adapter has none.
                return networkInterface
                    .GetIPProperties()
                    .UnicastAddresses
                    .FirstOrDefault(u => u.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                    ?.Address;
            }
            catch (Exception)
            {
                //ignore if we cant retrieve IP Properties
                return null;
            }
        }
    }
}

using System.Linq;
using System.Net;
using System.Net.NetworkInformation;


namespace Fortress.Pronect.NetworkAdapter
{
    public class NetworkInterfaceViewModel
    {
        /// <summary>
        /// Both address properties are read live from the interface on every access.
        /// </summary>
        public IPAddress IpAddress => GetIpAddress();

        public IPAddress SubnetMask => GetSubnetMask();

        /// <summary>
        /// Is interface up and running
        /// </summary>
        public bool IsOperational => GetIsOperational();

        public NetworkInterface Interface { get; private set; }

        public NetworkInterfaceViewModel(NetworkInterface networkInterface)
        {
            Interface = networkInterface;
        }

        public override string ToString()
        {
            return $"{Interface.Name}  [{IpAddress}]";
        }

        private IPAddress GetIpAddress()
        {
            foreach (var unicastIpAddressInformation in Interface.GetIPProperties().UnicastAddresses)
            {
                if (unicastIpAddressInformation.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    return unicastIpAddressInformation.Address;
                }
            }

            return IPAddress.None;
        }

        private IPAddress GetSubnetMask()
        {
            return Interface.GetIPProperties().UnicastAddresses
                       .Where(u => u.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                       .Select(i => i.IPv4Mask)
                       .FirstOrDefault()
                   ?? IPAddress.None;
        }

        /// <summary>
        /// Re-reads the interface before checking status, so the result reflects the current state
        /// rather than the stored snapshot. A refresh that finds the adapter brings a new interface
        /// object, so one that keeps the snapshot has been removed and is not operational.
        /// </summary>
        private bool GetIsOperational()
        {
            var snapshot = Interface;
            Refresh();
            return Interface != snapshot && Interface.OperationalStatus == OperationalStatus.Up;
        }

        public void Refresh()
        {
            // If the adapter has been removed, Interface keeps its last snapshot, so its name and
            // address can still be read and a later refresh finds the adapter again when it returns.
            Interface = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(i => i.Id == Interface.Id) ?? Interface;
        }
    }
}

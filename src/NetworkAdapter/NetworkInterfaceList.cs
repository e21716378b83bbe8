/*
 * Keeps a list of adapter view models built from the scanner's network interfaces. Refresh empties
 * the list and rebuilds it, so both Interfaces and the indexer reflect only the latest refresh.
 * Before the first refresh they are empty.
 */
using System.Collections.Generic;
using System.Linq;
using Hms.Net.Hicp;
using NLog;

namespace Fortress.Pronect.NetworkAdapter
{
    public class NetworkInterfaceList
    {
        private readonly HicpScanner _scanner;
        private readonly ILogger _logger = LogManager.GetCurrentClassLogger();
        private readonly List<NetworkInterfaceViewModel> _networkInterfaces = new List<NetworkInterfaceViewModel>();

        /// <summary>
        /// Exposes the live list itself, so an enumeration is invalidated if Refresh runs while it
        /// is in progress.
        /// </summary>
        public IEnumerable<NetworkInterfaceViewModel> Interfaces => _networkInterfaces;

        public NetworkInterfaceList(HicpScanner scanner)
        {
            _scanner = scanner;
        }

        public void Refresh()
        {
            _logger.Info("Refresh");
            _networkInterfaces.Clear();

            var networkInterfaces = _scanner.GetNetworkInterfaces();
            _networkInterfaces.AddRange(networkInterfaces.Select(n => new NetworkInterfaceViewModel(n)));
        }

        /// <summary>
        /// Indexes follow the scanner's order at the last refresh; an index outside the list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public NetworkInterfaceViewModel this[int i] => _networkInterfaces[i];
    }
}

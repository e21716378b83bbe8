/*
 * Works out the broadcast address from an adapter's address and subnet mask, then runs the
 * blocking HICP scan on a thread-pool task. The result is stored in DetectedModules before
 * ScanComplete is raised. Start returns at once, so callers read DetectedModules after the event.
 * The event fires on the pool thread, so a handler that touches controls has to post back to the
 * UI thread. A socket failure replaces the previous scan's modules with an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading.Tasks;
using Fortress.Pronect.NetworkAdapter;
using Hms.Net.Hicp;
using NLog;

namespace Fortress.Pronect
{
    /// <summary>
    /// Scans an adapter's subnet for modules on a worker thread and raises ScanComplete there.
    /// </summary>
    public class HmsDiscovery : IDiscovery
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly HicpScanner _scanner;
        private readonly IApplicationSettings _applicationSettings;

        public event EventHandler ScanComplete;

        public IEnumerable<HmsModule> DetectedModules { get; private set; } = new List<HmsModule>();

        public HmsDiscovery(HicpScanner scanner, IApplicationSettings applicationSettings)
        {
            _scanner = scanner;
            _applicationSettings = applicationSettings;
        }

        public void Start(NetworkInterface networkInterface)
        {
            var ipAddress = networkInterface.GetIpAddress();
            var broadcastAddress = ipAddress.GetBroadcastAddress(new NetworkInterfaceViewModel(networkInterface).SubnetMask);
            var timeout = TimeSpan.FromMilliseconds(_applicationSettings.DeviceScanTimeout);

            Task.Run(() =>
            {
                try
                {
                    // ToList runs the scan on this task, so readers of DetectedModules get a fixed
                    // list and never re-enumerate the scan's sequence.
                    DetectedModules = _scanner.Scan(ipAddress, broadcastAddress, timeout).Select(m => new HmsModule(m)).ToList();
                }
                catch (SocketException ex)
                {
                    // Still completes, so the wait dialog closes on an empty list.
                    Logger.Error(ex);
                    DetectedModules = new List<HmsModule>();
                }

                ScanComplete?.Invoke(this, EventArgs.Empty);
            });
        }
    }
}

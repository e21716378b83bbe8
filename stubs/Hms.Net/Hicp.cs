// Replacement for the module maker's Hms.Net library, which no registry serves: HICP, the
// modules' text protocol on UDP port 3250, with ASCII messages that each end in a NUL byte.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Hms.Net.Module;

namespace Hms.Net.Hicp
{
    public class HicpScanner
    {
        /// <summary>
        /// The adapters that have an IPv4 address, loopback left out.
        /// </summary>
        public IEnumerable<NetworkInterface> GetNetworkInterfaces()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback
                            && n.GetIPProperties().UnicastAddresses.Any(u => u.Address.AddressFamily == AddressFamily.InterNetwork));
        }

        /// <summary>
        /// Broadcasts a module scan from the local address and collects the answers until the
        /// timeout; a module that answers twice is listed once.
        /// </summary>
        public IEnumerable<INetworkIPv4> Scan(IPAddress localAddress, IPAddress broadcastAddress, TimeSpan timeout)
        {
            var modules = new List<HicpModule>();
            HicpChannel.Exchange(localAddress, broadcastAddress, "Module scan", timeout, answer =>
            {
                var module = HicpModule.FromScanAnswer(answer, localAddress, broadcastAddress);
                if (module != null && !modules.Any(m => m.MacId.Equals(module.MacId)))
                {
                    modules.Add(module);
                }

                return false;
            });
            return modules;
        }
    }

    internal static class HicpChannel
    {
        public const int Port = 3250;

        /// <summary>
        /// Sends the message to the broadcast address and hands each answer to isLast until it
        /// returns true or the timeout ends; returns whether isLast accepted an answer.
        /// </summary>
        public static bool Exchange(IPAddress localAddress, IPAddress broadcastAddress, string message, TimeSpan timeout, Func<string, bool> isLast)
        {
            using (var client = new UdpClient(new IPEndPoint(localAddress, 0)) { EnableBroadcast = true })
            {
                var data = Encoding.ASCII.GetBytes(message + "\0");
                client.Send(data, data.Length, new IPEndPoint(broadcastAddress, Port));

                var deadline = DateTime.UtcNow + timeout;
                for (var left = timeout; left > TimeSpan.Zero; left = deadline - DateTime.UtcNow)
                {
                    client.Client.ReceiveTimeout = Math.Max(1, (int)left.TotalMilliseconds);
                    var sender = new IPEndPoint(IPAddress.Any, 0);
                    byte[] answer;
                    try
                    {
                        answer = client.Receive(ref sender);
                    }
                    catch (SocketException)
                    {
                        break;
                    }

                    if (isLast(Encoding.ASCII.GetString(answer).TrimEnd('\0')))
                    {
                        return true;
                    }
                }

                return false;
            }
        }
    }

    /// <summary>
    /// One module found by a scan. The setters change pending values; ApplyConfiguration sends
    /// them and keeps them on success, DiscardModifiedConfiguration puts the kept ones back.
    /// </summary>
    internal class HicpModule : INetworkIPv4, IModule, IConfigurable, IWinkService, IPingService
    {
        private readonly IPAddress _localAddress;
        private readonly IPAddress _broadcastAddress;
        private (IPAddress IpAddress, IPAddress SubnetMask, IPAddress DefaultGateway, bool IsDhcpMode) _kept;
        private (IPAddress IpAddress, IPAddress SubnetMask, IPAddress DefaultGateway, bool IsDhcpMode) _pending;

        public IPAddress IpAddress { get => _pending.IpAddress; set => _pending.IpAddress = value; }

        public IPAddress SubnetMask { get => _pending.SubnetMask; set => _pending.SubnetMask = value; }

        public IPAddress DefaultGateway { get => _pending.DefaultGateway; set => _pending.DefaultGateway = value; }

        public bool IsDhcpMode { get => _pending.IsDhcpMode; set => _pending.IsDhcpMode = value; }

        public PhysicalAddress MacId { get; }

        public string Description { get; }

        public bool IsWinkable => true;

        private string Mac => BitConverter.ToString(MacId.GetAddressBytes());

        private HicpModule(IDictionary<string, string> values, IPAddress localAddress, IPAddress broadcastAddress)
        {
            _localAddress = localAddress;
            _broadcastAddress = broadcastAddress;
            MacId = PhysicalAddress.Parse(values["MAC"].ToUpperInvariant());
            Description = values["FB type"];
            _kept = (IPAddress.Parse(values["IP"]), IPAddress.Parse(values["SN"]), IPAddress.Parse(values["GW"]), values["DHCP"] == "ON");
            _pending = _kept;
        }

        /// <summary>
        /// Reads the "KEY = value;" pairs of a scan answer; null for an answer without a MAC.
        /// </summary>
        public static HicpModule FromScanAnswer(string answer, IPAddress localAddress, IPAddress broadcastAddress)
        {
            var values = new Dictionary<string, string>();
            foreach (var pair in answer.Split(';').Select(p => p.Split(new[] { '=' }, 2)).Where(p => p.Length == 2))
            {
                values[pair[0].Trim()] = pair[1].Trim();
            }

            return values.ContainsKey("MAC") ? new HicpModule(values, localAddress, broadcastAddress) : null;
        }

        public Task<ModuleOperationResult> ApplyConfiguration(TimeSpan timeout)
        {
            return Task.Run(() =>
            {
                var result = ModuleOperationResult.CommunicationFailure;
                var message = $"Configure: {Mac};IP = {IpAddress};SN = {SubnetMask};GW = {DefaultGateway};DHCP = {(IsDhcpMode ? "ON" : "OFF")};";
                HicpChannel.Exchange(_localAddress, _broadcastAddress, message, timeout, answer =>
                {
                    var reply = answer.Split(new[] { ": " }, 2, StringSplitOptions.None);
                    if (reply.Length != 2 || !string.Equals(reply[1], Mac, StringComparison.OrdinalIgnoreCase))
                    {
                        return false;
                    }

                    if (reply[0] == "Reconfigured")
                    {
                        result = ModuleOperationResult.Succeeded;
                    }
                    else if (reply[0] == "Invalid Configuration" || reply[0] == "Invalid Password")
                    {
                        result = ModuleOperationResult.Rejected;
                    }
                    else
                    {
                        return false;
                    }

                    return true;
                });

                if (result == ModuleOperationResult.Succeeded)
                {
                    _kept = _pending;
                }

                return result;
            });
        }

        public void DiscardModifiedConfiguration()
        {
            _pending = _kept;
        }

        /// <summary>
        /// The protocol has no answer to a wink, so a sent wink has succeeded.
        /// </summary>
        public Task<ModuleOperationResult> Wink(TimeSpan timeout)
        {
            return Task.Run(() =>
            {
                HicpChannel.Exchange(_localAddress, _broadcastAddress, $"To: {Mac};WINK;", TimeSpan.Zero, answer => true);
                return ModuleOperationResult.Succeeded;
            });
        }

        public async Task<ModuleOperationResult> Ping(TimeSpan timeout)
        {
            using (var ping = new Ping())
            {
                try
                {
                    var reply = await ping.SendPingAsync(IpAddress, (int)timeout.TotalMilliseconds);
                    return reply.Status == IPStatus.Success ? ModuleOperationResult.Succeeded : ModuleOperationResult.CommunicationFailure;
                }
                catch (PingException)
                {
                    return ModuleOperationResult.CommunicationFailure;
                }
            }
        }
    }
}

// Stand-in for the modules, which are hardware: one program plays several of them, each given on
// the command line. It answers HICP on UDP 3250 (scan, configure, wink), EtherNet/IP on TCP 44818
// (the Identity object's Reset) and HTTP on TCP 80 (a one-line page), and keeps what it was set
// to while it runs. TCP connections are matched to a module by the local address they reach.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ModuleStandIn
{
    public class StandInModule
    {
        public string Description;
        public string Mac;
        public IPAddress IpAddress;
        public IPAddress SubnetMask;
        public IPAddress DefaultGateway;
        public bool IsDhcpMode;

        public string ScanAnswer =>
            $"Protocol version = 1.10;FB type = {Description};Module version = 1.00;MAC = {Mac};IP = {IpAddress};SN = {SubnetMask};" +
            $"GW = {DefaultGateway};DHCP = {(IsDhcpMode ? "ON" : "OFF")};PSWD = OFF;HN = ;DNS1 = 0.0.0.0;DNS2 = 0.0.0.0;";
    }

    public class ModuleStandIn : IDisposable
    {
        private static readonly byte[] IdentityResetPath = { 0x05, 2, 0x20, 0x01, 0x24, 0x01 };

        private readonly List<StandInModule> _modules;
        private readonly TextWriter _output;
        private readonly UdpClient _hicp = new UdpClient(new IPEndPoint(IPAddress.Any, 3250)) { EnableBroadcast = true };
        private readonly TcpListener _enIp = new TcpListener(IPAddress.Any, 44818);
        private readonly TcpListener _http = new TcpListener(IPAddress.Any, 80);

        public ModuleStandIn(IEnumerable<StandInModule> modules, TextWriter output)
        {
            _modules = modules.ToList();
            _output = TextWriter.Synchronized(output);
            foreach (var listener in new[] { _enIp, _http })
            {
                listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                listener.Start();
            }

            Run(AnswerHicp);
            Run(() => Accept(_enIp, ServeEnIp));
            Run(() => Accept(_http, ServeWebPage));
        }

        public static void Main(string[] args)
        {
            if (args.Length == 0 || args.Length % 5 != 0)
            {
                Console.WriteLine("Usage: ModuleStandIn.exe (description MAC IP-address subnet-mask gateway)...");
                return;
            }

            var modules = new List<StandInModule>();
            for (var i = 0; i < args.Length; i += 5)
            {
                modules.Add(new StandInModule
                {
                    Description = args[i],
                    Mac = args[i + 1],
                    IpAddress = IPAddress.Parse(args[i + 2]),
                    SubnetMask = IPAddress.Parse(args[i + 3]),
                    DefaultGateway = IPAddress.Parse(args[i + 4])
                });
            }

            using (new ModuleStandIn(modules, Console.Out))
            {
                Console.WriteLine($"{modules.Count} module(s) answering");
                Thread.Sleep(Timeout.Infinite);
            }
        }

        public void Dispose()
        {
            _hicp.Close();
            _enIp.Stop();
            _http.Stop();
        }

        private static void Run(Action work)
        {
            new Thread(() =>
            {
                try
                {
                    work();
                }
                catch (Exception ex) when (ex is IOException || ex is SocketException || ex is ObjectDisposedException)
                {
                    // The peer or Dispose closed the socket.
                }
            }) { IsBackground = true }.Start();
        }

        private StandInModule Find(Func<StandInModule, bool> match)
        {
            lock (_modules)
            {
                return _modules.FirstOrDefault(match);
            }
        }

        private void AnswerHicp()
        {
            while (true)
            {
                var sender = new IPEndPoint(IPAddress.Any, 0);
                var message = Encoding.ASCII.GetString(_hicp.Receive(ref sender)).TrimEnd('\0');
                var parts = message.Split(';');
                var head = parts[0].Split(new[] { ": " }, 2, StringSplitOptions.None);
                var module = head.Length == 2 ? Find(m => string.Equals(m.Mac, head[1], StringComparison.OrdinalIgnoreCase)) : null;

                if (message == "Module scan")
                {
                    lock (_modules)
                    {
                        _modules.ForEach(m => Send(m.ScanAnswer, sender));
                    }
                }
                else if (module != null && head[0] == "Configure")
                {
                    Send(Configure(module, parts) ? $"Reconfigured: {module.Mac}" : $"Invalid Configuration: {module.Mac}", sender);
                }
                else if (module != null && head[0] == "To" && parts.Contains("WINK"))
                {
                    _output.WriteLine($"{module.Mac} winks");
                }
            }
        }

        /// <summary>
        /// With DHCP ON the addresses become 0.0.0.0, as there is no DHCP server; with DHCP OFF
        /// each address must be valid and the IP address not 0.0.0.0.
        /// </summary>
        private bool Configure(StandInModule module, IEnumerable<string> parts)
        {
            var values = parts.Select(p => p.Split(new[] { '=' }, 2)).Where(p => p.Length == 2)
                .ToDictionary(p => p[0].Trim(), p => p[1].Trim());
            var dhcp = values.TryGetValue("DHCP", out var mode) && mode == "ON";
            IPAddress ip = IPAddress.Any, mask = IPAddress.Any, gateway = IPAddress.Any;
            if (!dhcp && !(IPAddress.TryParse(values["IP"], out ip) && !ip.Equals(IPAddress.Any)
                           && IPAddress.TryParse(values["SN"], out mask) && IPAddress.TryParse(values["GW"], out gateway)))
            {
                _output.WriteLine($"{module.Mac} refuses {string.Join(";", parts)}");
                return false;
            }

            lock (_modules)
            {
                module.IpAddress = ip;
                module.SubnetMask = mask;
                module.DefaultGateway = gateway;
                module.IsDhcpMode = dhcp;
            }

            _output.WriteLine($"{module.Mac} set to {ip} {mask} {gateway} DHCP {(dhcp ? "ON" : "OFF")}");
            return true;
        }

        private void Send(string message, IPEndPoint to)
        {
            var data = Encoding.ASCII.GetBytes(message + "\0");
            _hicp.Send(data, data.Length, to);
        }

        private void Accept(TcpListener listener, Action<NetworkStream, StandInModule> serve)
        {
            while (true)
            {
                var client = listener.AcceptTcpClient();
                var address = ((IPEndPoint)client.Client.LocalEndPoint).Address;
                var module = Find(m => m.IpAddress.Equals(address));
                if (module == null)
                {
                    client.Close();
                    continue;
                }

                Run(() =>
                {
                    using (client)
                    {
                        serve(client.GetStream(), module);
                    }
                });
            }
        }

        /// <summary>
        /// RegisterSession and SendRRData are answered; UnregisterSession or any other command
        /// ends the connection.
        /// </summary>
        private void ServeEnIp(NetworkStream stream, StandInModule module)
        {
            var reader = new BinaryReader(stream);
            var writer = new BinaryWriter(stream);
            uint session = 0;
            while (true)
            {
                var command = reader.ReadUInt16();
                var length = reader.ReadUInt16();
                // The session handle and status are read and ignored, so SendRRData is answered on
                // any handle, even before RegisterSession. An EtherNet/IP device instead answers
                // an unregistered handle with encapsulation status 0x0064.
                reader.ReadBytes(8); // session handle and status
                var context = reader.ReadBytes(8);
                reader.ReadUInt32(); // options
                var data = reader.ReadBytes(length);

                byte[] reply;
                if (command == 0x65)
                {
                    session = (uint)new Random().Next(1, int.MaxValue);
                    reply = data;
                }
                else if (command == 0x6F)
                {
                    reply = AnswerRequest(data, module);
                }
                else
                {
                    // Any command other than RegisterSession or SendRRData closes the connection
                    // without a reply. The EtherNet/IP standard does the same for
                    // UnregisterSession, but answers an unknown command with encapsulation status
                    // 0x0001.
                    return;
                }

                writer.Write(command);
                writer.Write((ushort)reply.Length);
                writer.Write(session);
                writer.Write(0u);
                writer.Write(context);
                writer.Write(0u);
                writer.Write(reply);
                writer.Flush();
            }
        }

        /// <summary>
        /// The request follows the interface handle, timeout, item count and both item headers.
        /// Reset type 1 puts the module back to DHCP with no address; other types keep its
        /// settings. Any other service gets general status 0x08, service not supported.
        /// </summary>
        private byte[] AnswerRequest(byte[] data, StandInModule module)
        {
            var request = data.Skip(16).ToArray();
            byte status = 0x08;
            if (request.Length == 7 && request.Take(6).SequenceEqual(IdentityResetPath))
            {
                if (request[6] == 1)
                {
                    lock (_modules)
                    {
                        module.IpAddress = module.SubnetMask = module.DefaultGateway = IPAddress.Any;
                        module.IsDhcpMode = true;
                    }
                }

                _output.WriteLine($"{module.Mac} ownership reset");
                status = 0;
            }

            var answer = new byte[] { (byte)(request.FirstOrDefault() | 0x80), 0, status, 0 };
            return data.Take(14).Concat(new byte[] { (byte)answer.Length, 0 }).Concat(answer).ToArray();
        }

        private void ServeWebPage(NetworkStream stream, StandInModule module)
        {
            var reader = new StreamReader(stream, Encoding.ASCII);
            while (!string.IsNullOrEmpty(reader.ReadLine()))
            {
            }

            var page = $"{module.Description} {module.Mac} at {module.IpAddress}\n";
            var response = Encoding.ASCII.GetBytes(
                $"HTTP/1.0 200 OK\r\nContent-Type: text/plain\r\nContent-Length: {page.Length}\r\nConnection: close\r\n\r\n{page}");
            stream.Write(response, 0, response.Length);
        }
    }
}

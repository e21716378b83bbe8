using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Fortress.Pronect;
using Hms.Net.Module;

namespace Fortress.EnIPStack
{
    /// <summary>
    /// EtherNet/IP explicit messaging with one device over TCP port 44818: a session, unconnected
    /// CIP requests through SendRRData, and the session closed on Dispose. Each connect, send and
    /// receive is bounded by EIPCommunicationsTimeout.
    /// </summary>
    public class EnIPDevice : IDisposable
    {
        private const int Port = 44818;
        private const ushort RegisterSessionCommand = 0x65;
        private const ushort UnregisterSessionCommand = 0x66;
        private const ushort SendRRDataCommand = 0x6F;
        private const byte ResetService = 0x05;

        private readonly StatusInfo _statusInfo;
        private readonly IPAddress _address;
        private readonly IApplicationSettings _settings;
        private TcpClient _client;
        private BinaryReader _reader;
        private uint _sessionHandle;

        public EnIPDevice(StatusInfo statusInfo, IPAddress address, IApplicationSettings settings)
        {
            _statusInfo = statusInfo;
            _address = address;
            _settings = settings;
        }

        /// <summary>
        /// Sends the Identity object's Reset, then waits for the module to restart and answer a
        /// ping again. Without preserveIp the module loses its address and must be scanned again.
        /// </summary>
        public async Task<ModuleOperationResult> ResetOwnership(HmsModule module, IProgress progress, bool preserveIp)
        {
            Report(progress, $"Resetting ownership of {_address}");
            byte generalStatus;
            try
            {
                Connect();
                // Type 2 returns to out-of-box settings but keeps the communication settings;
                // type 1 resets those too.
                generalStatus = SendIdentityReset(preserveIp ? (byte)2 : (byte)1);
            }
            catch (Exception ex) when (ex is IOException || ex is SocketException || ex is TimeoutException)
            {
                Report(progress, $"Communication with {_address} failed: {ex.Message}");
                return ModuleOperationResult.CommunicationFailure;
            }

            if (generalStatus != 0)
            {
                Report(progress, $"Reset refused by {_address}, general status 0x{generalStatus:X2}");
                return ModuleOperationResult.Rejected;
            }

            if (!preserveIp)
            {
                module.ModuleStatus = ModuleStatus.RescanRequired;
            }

            Report(progress, "Waiting for the module to restart");
            await Task.Delay(_settings.RestartDelay);
            for (var attempt = 1; attempt <= _settings.MaxRetries; attempt++)
            {
                if (attempt > 1)
                {
                    await Task.Delay(_settings.RetryDelay);
                }

                Report(progress, $"Waiting for the module to answer, try {attempt} of {_settings.MaxRetries}");
                if (await module.Ping() == ModuleOperationResult.Succeeded)
                {
                    return ModuleOperationResult.Succeeded;
                }
            }

            Report(progress, "The module did not answer after the reset");
            return ModuleOperationResult.CommunicationFailure;
        }

        public void Dispose()
        {
            try
            {
                if (_sessionHandle != 0)
                {
                    Send(UnregisterSessionCommand, new byte[0]);
                }
            }
            catch (IOException)
            {
                // The device may already have closed the connection when it restarted.
            }

            _client?.Close();
        }

        private void Report(IProgress progress, string text)
        {
            progress.SetProgressText(text);
            _statusInfo.WriteLine(text);
        }

        private void Connect()
        {
            var timeout = _settings.EIPCommunicationsTimeout;
            _client = new TcpClient { SendTimeout = timeout, ReceiveTimeout = timeout };
            var connect = _client.BeginConnect(_address, Port, null, null);
            if (!connect.AsyncWaitHandle.WaitOne(timeout))
            {
                throw new TimeoutException($"No connection within {timeout} ms");
            }

            _client.EndConnect(connect);
            _reader = new BinaryReader(_client.GetStream());

            // Protocol version 1, options 0; the reply's header holds the session handle.
            Send(RegisterSessionCommand, new byte[] { 1, 0, 0, 0 });
            Receive();
        }

        /// <summary>
        /// Identity object (class 1, instance 1) Reset through SendRRData; returns the reply's
        /// general status.
        /// </summary>
        private byte SendIdentityReset(byte resetType)
        {
            var request = new byte[] { ResetService, 2, 0x20, 0x01, 0x24, 0x01, resetType };
            using (var buffer = new MemoryStream())
            using (var writer = new BinaryWriter(buffer))
            {
                writer.Write(0u); // interface handle
                writer.Write((ushort)(_settings.EIPCommunicationsTimeout / 1000 + 1)); // seconds
                writer.Write((ushort)2); // item count
                writer.Write((ushort)0x0000); // null address item
                writer.Write((ushort)0);
                writer.Write((ushort)0x00B2); // unconnected data item
                writer.Write((ushort)request.Length);
                writer.Write(request);
                Send(SendRRDataCommand, buffer.ToArray());
            }

            // Interface handle, timeout, item count and both item headers come before the CIP reply.
            var reply = Receive();
            if (reply.Length < 20 || reply[16] != (ResetService | 0x80))
            {
                throw new IOException("Unexpected reply to the reset");
            }

            return reply[18];
        }

        /// <summary>
        /// Writes the 24-byte little-endian encapsulation header and the data.
        /// </summary>
        private void Send(ushort command, byte[] data)
        {
            using (var buffer = new MemoryStream())
            using (var writer = new BinaryWriter(buffer))
            {
                writer.Write(command);
                writer.Write((ushort)data.Length);
                writer.Write(_sessionHandle);
                writer.Write(0u); // status
                writer.Write(0ul); // sender context
                writer.Write(0u); // options
                writer.Write(data);
                _client.GetStream().Write(buffer.ToArray(), 0, (int)buffer.Length);
            }
        }

        private byte[] Receive()
        {
            _reader.ReadUInt16(); // command
            var length = _reader.ReadUInt16();
            var sessionHandle = _reader.ReadUInt32();
            var status = _reader.ReadUInt32();
            _reader.ReadBytes(12); // sender context and options
            var data = _reader.ReadBytes(length);
            if (data.Length != length)
            {
                throw new EndOfStreamException();
            }

            if (status != 0)
            {
                throw new IOException($"Encapsulation status 0x{status:X}");
            }

            _sessionHandle = sessionHandle;
            return data;
        }
    }
}

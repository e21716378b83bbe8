/*
 * Runs module discovery, IP configuration, wink and ownership reset end to end against a
 * ModuleStandIn that serves three modules on loopback addresses. Each test scans through
 * HmsDiscovery and picks a module by its position in the detected list. It then runs one operation
 * on that module and usually scans again to read back what the ModuleStandIn now reports. Resets
 * go through an EnIPDevice built for a single address, and a recording IProgress captures the
 * progress texts. xUnit builds a new instance for each test, so every test starts from the three
 * modules set up in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using Fortress.EnIPStack;
using Hms.Net.Hicp;
using Hms.Net.Module;
using ModuleStandIn;
using Xunit;

namespace Fortress.Pronect.Tests
{
    /// <summary>
    /// The module operations through HmsDiscovery, HmsModule and EnIPDevice, against the module
    /// stand-in on loopback: a scan from 127.0.0.1 goes to 127.255.255.255.
    /// </summary>
    public class ModuleOperationTests : IDisposable
    {
        /// <summary>
        /// Collects the ModuleStandIn's text output; the wink test polls this text for the module's
        /// report.
        /// </summary>
        private readonly StringWriter _standInOutput = new StringWriter();
        private readonly ModuleStandIn.ModuleStandIn _standIn;
        private readonly ApplicationSettings _settings = new ApplicationSettings();

        public ModuleOperationTests()
        {
            // A scan lists these modules at index 0, 1 and 2 in this order, and the scan test
            // expects EIP, Profinet and Unknown for them, so changing a description or the order
            // changes which module each test works on.
            _standIn = new ModuleStandIn.ModuleStandIn(new[]
            {
                Module("AMGARD ProNet", "00-30-11-00-00-01", "127.0.0.10"),
                Module("amgardpro", "00-30-11-00-00-02", "127.0.0.11"),
                Module("AMGARD  ProNet", "00-30-11-00-00-03", "127.0.0.12")
            }, _standInOutput);
        }

        public void Dispose()
        {
            _standIn.Dispose();
        }

        [Fact]
        public void Scan_ListsEachModuleWithItsSettingsAndType()
        {
            var modules = Scan();

            Assert.Equal(new[] { ModuleType.EIP, ModuleType.Profinet, ModuleType.Unknown }, modules.Select(m => m.ModuleType).ToArray());
            var module = modules[0];
            // BitConverter.ToString on the MacId bytes gives the same dash-separated form as the
            // Mac string configured in the constructor.
            Assert.Equal("00-30-11-00-00-01", BitConverter.ToString(module.MacId.GetAddressBytes()));
            Assert.Equal(IPAddress.Parse("127.0.0.10"), module.IpAddress);
            Assert.Equal(IPAddress.Parse("255.0.0.0"), module.SubnetMask);
            Assert.Equal(IPAddress.Any, module.DefaultGateway);
            Assert.False(module.IsDhcpMode);
        }

        [Fact]
        public async Task SetIpConfiguration_AppliesFixedAddressesThenDhcp()
        {
            var module = Scan()[1];

            var result = await module.SetIpConfiguration(false, IPAddress.Parse("127.0.0.20"), IPAddress.Parse("255.255.0.0"), IPAddress.Parse("127.0.0.1"));

            Assert.Equal(ModuleOperationResult.Succeeded, result);
            // Scanning again reads the settings back from the ModuleStandIn rather than from the
            // object that was edited.
            var rescanned = Scan()[1];
            Assert.Equal(IPAddress.Parse("127.0.0.20"), rescanned.IpAddress);
            Assert.Equal(IPAddress.Parse("255.255.0.0"), rescanned.SubnetMask);
            Assert.Equal(IPAddress.Parse("127.0.0.1"), rescanned.DefaultGateway);

            // DHCP mode takes no addresses; afterwards a scan reports IPAddress.Any as the
            // address, and the object the call was made on reports DHCP mode.
            Assert.Equal(ModuleOperationResult.Succeeded, await rescanned.SetIpConfiguration(true, null, null, null));
            Assert.Equal(IPAddress.Any, Scan()[1].IpAddress);
            Assert.True(rescanned.IsDhcpMode);
        }

        [Fact]
        public async Task SetIpConfiguration_WithoutAnAddress_IsRefusedAndTheEditsAreDiscarded()
        {
            var module = Scan()[1];

            // Fixed mode with a null address is rejected; the assertions below check that the
            // object kept its old address and mask and that the module itself did not change.
            var result = await module.SetIpConfiguration(false, null, IPAddress.Parse("255.255.0.0"), IPAddress.Any);

            Assert.Equal(ModuleOperationResult.Rejected, result);
            Assert.Equal(IPAddress.Parse("127.0.0.11"), module.IpAddress);
            Assert.Equal(IPAddress.Parse("255.0.0.0"), module.SubnetMask);
            Assert.Equal(IPAddress.Parse("127.0.0.11"), Scan()[1].IpAddress);
        }

        [Fact]
        public async Task Wink_ReachesTheModule()
        {
            var module = Scan()[2];

            Assert.True(module.IsWinkable);
            Assert.Equal(ModuleOperationResult.Succeeded, await module.Wink());
            // The wink shows up in the output asynchronously, so the output is polled for up to
            // 2000 ms instead of being checked once.
            Assert.True(SpinWait.SpinUntil(() => _standInOutput.ToString().Contains("00-30-11-00-00-03 winks"), 2000));
        }

        [Fact]
        public async Task ResetOwnership_KeepsOrClearsTheAddress()
        {
            var module = Scan()[0];
            var progress = new RecordingProgress();

            // Keeping the address leaves the module Ok with its address unchanged, and the
            // recorder must have received the first retry text, whose total comes from MaxRetries.
            Assert.Equal(ModuleOperationResult.Succeeded, await Reset(module, progress, true));
            Assert.Equal(ModuleStatus.Ok, module.ModuleStatus);
            Assert.Contains($"Waiting for the module to answer, try 1 of {_settings.MaxRetries}", progress.Texts);
            Assert.Equal(IPAddress.Parse("127.0.0.10"), Scan()[0].IpAddress);

            // Without keeping the address, the module is left RescanRequired and the next scan
            // finds it in DHCP mode with address Any.
            Assert.Equal(ModuleOperationResult.Succeeded, await Reset(module, progress, false));
            Assert.Equal(ModuleStatus.RescanRequired, module.ModuleStatus);
            var rescanned = Scan()[0];
            Assert.Equal(IPAddress.Any, rescanned.IpAddress);
            Assert.True(rescanned.IsDhcpMode);
        }

        [Fact]
        public async Task ResetOwnership_WithNoDeviceAtTheAddress_FailsWithinTheTimeout()
        {
            var module = Scan()[0];
            var watch = Stopwatch.StartNew();

            Assert.Equal(ModuleOperationResult.CommunicationFailure, await Reset(module, new RecordingProgress(), true, IPAddress.Parse("127.0.0.99")));

            Assert.True(watch.ElapsedMilliseconds < 3 * _settings.EIPCommunicationsTimeout);
            Assert.Equal(ModuleStatus.Ok, module.ModuleStatus);
        }

        private async Task<ModuleOperationResult> Reset(HmsModule module, IProgress progress, bool preserveIp, IPAddress address = null)
        {
            // The device targets the override address when one is given, else the module's own
            // address; awaiting inside the using keeps the device alive until the reset finishes.
            using (var device = new EnIPDevice(new StatusInfo(), address ?? module.IpAddress, _settings))
            {
                return await device.ResetOwnership(module, progress, preserveIp);
            }
        }

        private List<HmsModule> Scan()
        {
            var discovery = new HmsDiscovery(new HicpScanner(), _settings);
            var complete = new ManualResetEventSlim();
            discovery.ScanComplete += (sender, e) => complete.Set();

            // First throws if the machine has no loopback interface.
            discovery.Start(NetworkInterface.GetAllNetworkInterfaces().First(n => n.NetworkInterfaceType == NetworkInterfaceType.Loopback));

            // Wait takes milliseconds, so the scan gets three scan timeouts; if the wait runs out,
            // the test fails instead of using a partial list.
            Assert.True(complete.Wait(3 * (int)_settings.DeviceScanTimeout));
            return discovery.DetectedModules.ToList();
        }

        private static StandInModule Module(string description, string mac, string ipAddress)
        {
            return new StandInModule
            {
                Description = description,
                Mac = mac,
                IpAddress = IPAddress.Parse(ipAddress),
                SubnetMask = IPAddress.Parse("255.0.0.0"),
                DefaultGateway = IPAddress.Any
            };
        }

        /// <summary>
        /// Keeps every progress text in call order so that tests can check which messages were
        /// shown.
        /// </summary>
        private class RecordingProgress : IProgress
        {
            public List<string> Texts { get; } = new List<string>();

            public void SetProgressText(string text)
            {
                Texts.Add(text);
            }
        }
    }
}

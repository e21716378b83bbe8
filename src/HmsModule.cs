/*
 * Wraps an HMS IPv4 network module. Its IP properties pass straight through to the wrapped object.
 * Optional capabilities (configuration, wink, restart, ping) are found at run time by testing
 * which service interfaces that object implements. SetIpConfiguration writes the IP values, then
 * calls ApplyConfiguration, and asks the module to discard its modified configuration when the
 * apply does not succeed. Every device operation uses one shared timeout and returns Unsupported
 * when the capability is missing.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Hms.Net.Module;

namespace Fortress.Pronect
{
    public class HmsModule
    {
        /// <summary>
        /// Ten seconds, passed to every apply, wink, restart and ping call, so no operation has its
        /// own limit.
        /// </summary>
        private static readonly TimeSpan OperationTimeout = new TimeSpan(hours: 0, minutes: 0, seconds: 10);

        private readonly INetworkIPv4 _module;

        public IPAddress IpAddress
        {
            get => _module.IpAddress;
            set => _module.IpAddress = value;
        }

        public IPAddress SubnetMask
        {
            get => _module.SubnetMask;
            set => _module.SubnetMask = value;
        }

        public IPAddress DefaultGateway
        {
            get => _module.DefaultGateway;
            set => _module.DefaultGateway = value;
        }

        public bool IsDhcpMode
        {
            get => _module.IsDhcpMode;
            set => _module.IsDhcpMode = value;
        }

        public PhysicalAddress MacId => _module.MacId;

        /// <summary>
        /// Unlike the optional service lookups below, this is a direct cast, so it throws
        /// InvalidCastException if the wrapped object does not implement IModule.
        /// </summary>
        public string Description => ((IModule) _module).Description;

        public ModuleType ModuleType
        {
            get
            {
                // Lower-casing makes the match ignore case, so any casing of the two strings maps
                // to a known type. Any other text, including extra spaces, gives Unknown.
                var description = Description.ToLower();

                switch (description)
                {
                    case "amgard pronet":
                        return ModuleType.EIP;
                    case "amgardpro":
                        return ModuleType.Profinet;
                    default:
                        return ModuleType.Unknown;
                }
            }
        }

        public bool IsPronetDevice => ModuleType != ModuleType.Unknown;

        public bool IsConfigurable => GetConfigurable() != null;

        public bool IsWinkable
        {
            get
            {
                var winkService = GetWinkService();
                // Needs both the service interface and the service's own IsWinkable flag, the same
                // test Wink uses before it calls the device.
                return winkService != null && winkService.IsWinkable;
            }
        }

        public bool HasIPAddress => !IpAddress.Equals(IPAddress.Any);

        /// <summary>
        /// Starts as Ok and is changed only by callers; nothing in this class updates it.
        /// </summary>
        public ModuleStatus ModuleStatus { get; set; } = ModuleStatus.Ok;

        public HmsModule(INetworkIPv4 module)
        {
            _module = module;
        }

        public Task<ModuleOperationResult> SetIpConfiguration(bool dhcpMode, IPAddress ipAddress, IPAddress subnetMask, IPAddress defaultGateway)
        {
            // In DHCP mode the passed address, mask and gateway are ignored, and ClearIPSettings
            // zeroes all three and sets IsDhcpMode.
            if (dhcpMode)
            {
                // In DHCP in most cases network don't have access to gateway, therefore we don't configure it.
                ClearIPSettings();
            }
            else
            {
                IpAddress = ipAddress;
                SubnetMask = subnetMask;
                DefaultGateway = defaultGateway;
                // Static addressing needs DHCP switched off explicitly, after the three values
                // have been written.
                IsDhcpMode = false;
            }

            var result = ApplyConfiguration();
            // Reading Result waits for the apply task to finish. Any outcome other than Succeeded,
            // Unsupported included, leads to the discard.
            if (result.Result != ModuleOperationResult.Succeeded)
            {
                // Drops the values written above so the module object does not keep a
                // configuration that failed to apply; if the module is not configurable, nothing
                // happens.
                DiscardModifiedConfiguration();
            }

            // The task has already completed here, so callers awaiting it get the known outcome at
            // once.
            return result;
        }

        public Task<ModuleOperationResult> ApplyConfiguration()
        {
            var configurable = GetConfigurable();
            if (configurable != null)
            {
                return configurable.ApplyConfiguration(OperationTimeout);
            }

            return Task.FromResult(ModuleOperationResult.Unsupported);
        }

        private void DiscardModifiedConfiguration()
        {
            GetConfigurable()?.DiscardModifiedConfiguration();
        }

        public Task<ModuleOperationResult> Wink()
        {
            var winkService = GetWinkService();
            if (winkService != null && winkService.IsWinkable)
            {
                return winkService.Wink(OperationTimeout);
            }

            return Task.FromResult(ModuleOperationResult.Unsupported);
        }

        public Task<ModuleOperationResult> Restart(RestartMode mode)
        {
            var restartService = GetRestartService();
            if (restartService != null)
            {
                return restartService.Restart(mode, OperationTimeout);
            }

            return Task.FromResult(ModuleOperationResult.Unsupported);
        }

        public Task<ModuleOperationResult> Ping()
        {
            var pingService = GetPingService();
            if (pingService != null)
            {
                return pingService.Ping(OperationTimeout);
            }

            return Task.FromResult(ModuleOperationResult.Unsupported);
        }

        /// <summary>
        /// Erase all IP settings set up on module.
        /// </summary>
        public void ClearIPSettings()
        {
            IpAddress = IPAddress.Any;
            SubnetMask = IPAddress.Any;
            DefaultGateway = IPAddress.Any;
            IsDhcpMode = true;
        }

        #region Helper Methods

        /// <summary>
        /// Each lookup returns null when the wrapped object lacks that interface, and the device
        /// operations then return Unsupported instead of throwing.
        /// </summary>
        private IConfigurable GetConfigurable()
        {
            return _module as IConfigurable;
        }

        private IWinkService GetWinkService()
        {
            return _module as IWinkService;
        }

        private IRestartService GetRestartService()
        {
            return _module as IRestartService;
        }

        private IPingService GetPingService()
        {
            return _module as IPingService;
        }

        #endregion
    }
}

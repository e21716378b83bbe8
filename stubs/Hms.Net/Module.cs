// Replacement for the module maker's Hms.Net library, which no registry serves: the module
// interfaces and results that Pronect calls, nothing more.
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace Hms.Net.Module
{
    public enum ModuleOperationResult
    {
        Succeeded,
        Unsupported,
        CommunicationFailure,

        /// <summary>
        /// The module answered but refused the request, for example an invalid configuration.
        /// </summary>
        Rejected
    }

    /// <summary>
    /// No caller names a mode yet.
    /// </summary>
    public enum RestartMode
    {
    }

    public interface INetworkIPv4
    {
        IPAddress IpAddress { get; set; }
        IPAddress SubnetMask { get; set; }
        IPAddress DefaultGateway { get; set; }
        bool IsDhcpMode { get; set; }
        PhysicalAddress MacId { get; }
    }

    public interface IModule
    {
        string Description { get; }
    }

    public interface IConfigurable
    {
        Task<ModuleOperationResult> ApplyConfiguration(TimeSpan timeout);
        void DiscardModifiedConfiguration();
    }

    public interface IWinkService
    {
        bool IsWinkable { get; }
        Task<ModuleOperationResult> Wink(TimeSpan timeout);
    }

    public interface IRestartService
    {
        Task<ModuleOperationResult> Restart(RestartMode mode, TimeSpan timeout);
    }

    public interface IPingService
    {
        Task<ModuleOperationResult> Ping(TimeSpan timeout);
    }
}

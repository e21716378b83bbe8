/*
 * Read-only settings for scan and communication timeouts, software version, and restart and retry
 * timing.
 */
namespace Fortress.Pronect
{
    public interface IApplicationSettings
    {
        uint DeviceScanTimeout { get; }
        int EIPCommunicationsTimeout { get; }
        string SoftwareVersion { get; }
        int RestartDelay { get; }
        int RetryDelay { get; }
        int MaxRetries { get; }
    }
}

/*
 * Gives the program the values from the settings file, reading Properties.Settings.Default on
 * every get with no caching; the scan timeout, the EtherNet/IP timeout and both delays are used as
 * milliseconds.
 */
using System.Reflection;

namespace Fortress.Pronect
{
    /// <summary>
    /// Application-scoped values from the settings file; SoftwareVersion is the program's
    /// assembly version.
    /// </summary>
    public class ApplicationSettings : IApplicationSettings
    {
        public uint DeviceScanTimeout => Properties.Settings.Default.DeviceScanTimeout;

        public int EIPCommunicationsTimeout => Properties.Settings.Default.EIPCommunicationsTimeout;

        public string SoftwareVersion => Assembly.GetExecutingAssembly().GetName().Version.ToString();

        public int RestartDelay => Properties.Settings.Default.RestartDelay;

        public int RetryDelay => Properties.Settings.Default.RetryDelay;

        /// <summary>
        /// Number of pings tried after a reset; zero or less skips pinging, and ResetOwnership then
        /// reports a communication failure.
        /// </summary>
        public int MaxRetries => Properties.Settings.Default.MaxRetries;
    }
}

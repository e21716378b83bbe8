using System.ComponentModel;

namespace Fortress.Pronect
{
    /// <summary>
    /// Module kinds; HmsModule maps description strings to EIP and Profinet.
    /// </summary>
    public enum ModuleType
    {
        Unknown,

        [Description("Ethernet/IP")]
        EIP,

        Profinet
    }
}

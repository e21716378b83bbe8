using System.ComponentModel;

namespace Fortress.Pronect
{
    /// <summary>
    /// Module states; the Description attributes give display text, which is empty for Ok.
    /// </summary>
    public enum ModuleStatus
    {
        Unknown,

        [Description("")]
        Ok,

        [Description("Rescan Required")]
        RescanRequired
    }
}

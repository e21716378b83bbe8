/*
 * Holds the index of the selected network adapter, readable and writable.
 */
namespace Fortress.Pronect
{
    public interface IUserSettings
    {
        int SelectedAdapterIndex { get; set; }
    }
}

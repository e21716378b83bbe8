/*
 * Contract for anything that displays a progress message as plain text.
 */
namespace Fortress.Pronect
{
    public interface IProgress
    {
        void SetProgressText(string text);
    }
}

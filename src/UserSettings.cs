/*
 * Persists the selected adapter index through the generated user-scoped application settings.
 */
using NLog;

namespace Fortress.Pronect
{
    public class UserSettings : IUserSettings
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public int SelectedAdapterIndex
        {
            get => Properties.Settings.Default.SelectedAdapterIndex;
            set
            {
                // Saves only when the value actually changes, so assigning the same index writes
                // nothing to disk.
                if (Properties.Settings.Default.SelectedAdapterIndex != value)
                {
                    Properties.Settings.Default.SelectedAdapterIndex = value;
                    Save();
                }
            }
        }

        void Save()
        {
            Properties.Settings.Default.Save();
            Logger.Info("Save");
        }
    }
}

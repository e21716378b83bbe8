/*
 * Application entry point. It builds the Unity container, resolves the main form through it so the
 * form's dependencies are injected, and runs the message loop. On exit it disposes the container
 * and shuts down logging. Startup and run-time exceptions are logged instead of being shown.
 */
using System;
using System.Windows.Forms;
using Hms.Net.Hicp;
using NLog;
using Unity;
using Unity.Lifetime;

namespace Fortress.Pronect
{
    internal static class Program
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public static IUnityContainer Container;

        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            try
            {
                Logger.Info("Application Start");

                Register();

                // Register must run first, because resolving MainForm builds its dependencies from
                // the registrations.
                Application.Run(Container.Resolve<MainForm>());
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                // Disposing the container also disposes the single instances it created and
                // tracks.
                Container.Dispose();
                // Flushes and closes NLog targets so the final log entries are written.
                LogManager.Shutdown();
            }
        }

        private static void Register()
        {
            Container = new UnityContainer();
            Container.RegisterType<MainForm>();
            // ContainerControlledLifetimeManager makes one shared instance per container. MainForm
            // and NetworkInterfaceList have no lifetime manager, so each resolve creates a new
            // one.
            Container.RegisterType<WaitDialog>(new ContainerControlledLifetimeManager());

            Container.RegisterType<HicpScanner>(new ContainerControlledLifetimeManager());

            Container.RegisterType<IApplicationSettings, ApplicationSettings>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IUserSettings, UserSettings>(new ContainerControlledLifetimeManager());

            Container.RegisterType<NetworkAdapter.NetworkInterfaceList>();
            Container.RegisterType<IDiscovery, HmsDiscovery>(new ContainerControlledLifetimeManager());

            Container.RegisterType<StatusInfo>(new ContainerControlledLifetimeManager());
        }
    }
}

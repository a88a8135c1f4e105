/*
 * Starts the launcher: a second instance brings the running one forward and exits, otherwise it
 * reads arguments, configures WinForms, loads settings and shows the main UI.
 */
using BackendLauncher.Controller;
using BackendLauncher.Services;

namespace BackendLauncher
{
    internal static class Program
    {
        [STAThread]
        static void Main(params string[] args)
        {
            if (!Mutex.Default.IsFirstInstance)
            {
                Mutex.Default.ActivateOtherInstance();
                return;
            }

            ParseArguments(args);

            ApplicationConfiguration.Initialize();

            AppSettings.Load();

            var mainController = new MainController();
            mainController.ShowUI();
        }

        private static void ParseArguments(string[] args)
        {
            // Only "-s <path>" or "--systemprofiles <path>" is used; C:\p\sys.json becomes folder
            // C:\p and file sys.json.
            if (args.Length < 2)
                return;

            string arg = args[0];
            if (arg is "-s" or "--systemprofiles")
            {
                AppSettings.SystemProfilesFolder = Path.GetDirectoryName(args[1]) ?? string.Empty;
                AppSettings.SystemProfilesFile = Path.GetFileName(args[1]) ?? string.Empty;
            }
        }
    }
}

/*
 * Applies process-wide WinForms visual styles, text rendering and DPI mode, before any form
 * exists.
 */
namespace BackendLauncher
{
    internal static class ApplicationConfiguration
    {
        public static void Initialize()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.SetHighDpiMode(HighDpiMode.SystemAware);
        }
    }
}

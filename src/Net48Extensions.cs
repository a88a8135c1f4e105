using System.Data.Common;
using System.Windows.Input;

namespace BackendLauncher
{
    /// <summary>
    /// DPI modes of the newer Windows Forms; net48 takes its DPI awareness from App.config instead.
    /// </summary>
    internal enum HighDpiMode
    {
        SystemAware = 1
    }

    /// <summary>
    /// Members of the newer Windows Forms and ADO.NET that net48 lacks, so the callers stay as
    /// they are.
    /// </summary>
    internal static class Net48Extensions
    {
        extension(Application)
        {
            /// <summary>
            /// net48 cannot change the DPI mode at run time, so the mode is not set.
            /// </summary>
            public static bool SetHighDpiMode(HighDpiMode highDpiMode) => false;
        }

        extension(Button button)
        {
            /// <summary>
            /// Binds the button to a command: Enabled follows CanExecute, a click runs Execute.
            /// </summary>
            public ICommand? Command
            {
                set
                {
                    if (value == null)
                        return;

                    button.Enabled = value.CanExecute(null);
                    value.CanExecuteChanged += (s, e) => button.Enabled = value.CanExecute(null);
                    button.Click += (s, e) =>
                    {
                        if (value.CanExecute(null))
                            value.Execute(null);
                    };
                }
            }
        }

        extension(DbConnection connection)
        {
            public Task CloseAsync()
            {
                connection.Close();
                return Task.CompletedTask;
            }

            public Task DisposeAsync()
            {
                connection.Dispose();
                return Task.CompletedTask;
            }
        }
    }
}

using BackendLauncher.Interfaces;

namespace BackendLauncher.Controller;

/// <summary>
/// This class realize the popup dialog when an error occours.
/// </summary>
internal class ErrorPopupController : IController
{
    /// <summary>
    /// Gets of sets the title.
    /// </summary>
    public string Title { get; set; } = "Fehler";

    /// <summary>
    /// Gets of sets the message.
    /// </summary>
    public string Message { get; set; } = "Ein Fehler is aufgetreten!";

    /// <summary>
    /// Gets of sets an optional exception.
    /// </summary>
    public Exception? Exception { get; set; }

    /// <summary>
    /// Displays the dialog.
    /// </summary>
    public void ShowUI()
    {
        // With no exception, the null-conditional appends nothing after the blank line.
        MessageBox.Show(Message + "\r\n\r\n" + Exception?.Message,
            Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }
}

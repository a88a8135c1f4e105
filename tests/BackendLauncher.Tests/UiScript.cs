namespace BackendLauncher.Tests;

/// <summary>
/// Works a window of the program once it is shown, from its own message loop.
/// </summary>
internal static class UiScript
{
    public static void WhenShown<TForm>(Action<TForm> action) where TForm : Form
    {
        var timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            var form = Application.OpenForms.OfType<TForm>().FirstOrDefault(f => f.Visible);
            if (form == null)
                return;
            timer.Dispose();
            action(form);
        };
        timer.Start();
    }

    /// <summary>
    /// Lets the message loop run until the condition holds, ten seconds at the most.
    /// </summary>
    public static async Task Until(Func<bool> condition)
    {
        for (int i = 0; i < 100 && !condition(); i++)
            await Task.Delay(100);
    }

    public static T Find<T>(this Control parent, string name) where T : Control
        => (T)parent.Controls.Find(name, true).Single();
}

using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;

namespace BackendLauncher.Tests;

/// <summary>
/// Works a window of the program once it is shown, from its own message loop.
/// </summary>
internal static class UiScript
{
    private static readonly BlockingCollection<Action> Work = new();

    /// <summary>
    /// One thread with no synchronization context shows every window of the tests, as
    /// Program.Main shows the program's: Mono's Windows Forms hands what is posted to a window
    /// (an await, the online profiles) to the thread that created the first control.
    /// </summary>
    static UiScript()
    {
        var thread = new Thread(() =>
        {
            foreach (var work in Work.GetConsumingEnumerable())
                work();
        }) { IsBackground = true };
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
    }

    /// <summary>
    /// Runs the action on the windows' thread and rethrows what it threw.
    /// </summary>
    public static void OnUiThread(Action action)
    {
        ExceptionDispatchInfo? failure = null;
        using var done = new ManualResetEventSlim();
        Work.Add(() =>
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                failure = ExceptionDispatchInfo.Capture(e);
            }
            done.Set();
        });
        done.Wait();
        failure?.Throw();
    }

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

using System.Collections.ObjectModel;
using System.Reflection;
using BackendLauncher.Controller;
using BackendLauncher.Models;
using BackendLauncher.Services;
using BackendLauncher.Views;

namespace BackendLauncher.Tests;

public class MainViewTests
{
    public MainViewTests() => ApplicationConfiguration.Initialize();

    private static ObservableCollection<ServerProfile> Profiles(params string[] names)
        => new(names.Select(name => new ServerProfile { Name = name }));

    private static string[] Names(ListView list, int group)
        => list.Groups[group].Items.Cast<ListViewItem>().Select(item => item.SubItems[1].Text).ToArray();

    [Fact]
    public void FilterShowsMatchingNamesInBothGroupsAndClearShowsAll()
    {
        using var view = new MainView
        {
            UserProfiles = Profiles("Kunde Alpha", "Beta"),
            SystemProfiles = Profiles("ALPHA System", "Gamma")
        };
        view.Show();
        var list = view.Find<ListView>("_listviewProfiles");

        view.Find<TextBox>("_textboxFind").Text = " alp ";
        Assert.Equal(new[] { "Kunde Alpha" }, Names(list, 0));
        Assert.Equal(new[] { "ALPHA System" }, Names(list, 1));

        view.Find<Button>("_btnClearFind").PerformClick();
        Assert.Equal(new[] { "Kunde Alpha", "Beta" }, Names(list, 0));
        Assert.Equal(new[] { "ALPHA System", "Gamma" }, Names(list, 1));
    }

    [Fact]
    public void MainWindowListsFileAndOnlineSystemProfilesAndF5ReadsThemAgain()
    {
        var systemFile = Path.GetTempFileName();
        File.WriteAllText(systemFile, "- name: Datei Eins\n");
        AppSettings.Load();
        AppSettings.SystemProfilesFolder = Path.GetDirectoryName(systemFile)!;
        AppSettings.SystemProfilesFile = Path.GetFileName(systemFile);
        var shown = new List<string[]>();
        try
        {
            // Program.Main runs with no synchronization context, so the main window installs the
            // Windows Forms one, on which the online profiles come back; xunit's would not do that.
            SynchronizationContext.SetSynchronizationContext(null);
            var controller = new MainController();
            UiScript.WhenShown<MainView>(async view =>
            {
                var list = view.Find<ListView>("_listviewProfiles");
                try
                {
                    list.Items[0].Focused = true;
                    list.Focus();
                    await UiScript.Until(() => Names(list, 1).Length == 3);
                    shown.Add(Names(list, 1));

                    File.WriteAllText(systemFile, "- name: Datei Zwei\n");
                    typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance)!
                        .Invoke(view, new object[] { new KeyEventArgs(Keys.F5) });
                    await UiScript.Until(() => Names(list, 1).Length == 3 && Names(list, 1)[0] == "Datei Zwei");
                    shown.Add(Names(list, 1));
                }
                finally
                {
                    view.Close();
                }
            });

            controller.ShowUI();
        }
        finally
        {
            AppSettings.SystemProfilesFolder = AppSettings.SystemProfilesFile = string.Empty;
            File.Delete(systemFile);
        }

        Assert.Equal(new[] { "Datei Eins", "Online Demo", "Online Altbestand" }, shown[0]);
        Assert.Equal(new[] { "Datei Zwei", "Online Demo", "Online Altbestand" }, shown[1]);
    }
}

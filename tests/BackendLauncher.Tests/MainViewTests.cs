using System.Collections.ObjectModel;
using BackendLauncher.Models;
using BackendLauncher.Views;

namespace BackendLauncher.Tests;

public class MainViewTests
{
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
}

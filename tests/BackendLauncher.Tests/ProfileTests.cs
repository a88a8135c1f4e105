/*
 * Round-trips profiles through the edit dialog and the YAML files. The create test fills the
 * dialog's fields in order and records whether Save is enabled before each and after the fourth,
 * expecting it to stay disabled until the database is entered too; the saved profile then survives
 * a write and read. The assembly attribute turns off parallel runs for every test class, since the
 * tests change static AppSettings and share package and data folders.
 */
using BackendLauncher.Controller;
using BackendLauncher.Models;
using BackendLauncher.Services;
using BackendLauncher.Views;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BackendLauncher.Tests;

public class ProfileTests : IDisposable
{
    /// <summary>
    /// A fresh temporary file per test, removed in Dispose.
    /// </summary>
    private readonly string _file = Path.GetTempFileName();

    public void Dispose() => File.Delete(_file);

    private static ServerProfile Sample(string name) => new()
    {
        Icon = "wrench", Name = name, SqlServer = "localhost", SqlUser = "user", SqlPass = "secret", Database = "db"
    };

    private static void AssertSame(ServerProfile expected, ServerProfile actual)
    {
        // Comparing one tuple reports all mismatching fields in a single failure.
        Assert.Equal(
            (expected.Icon, expected.Name, expected.SqlServer, expected.SqlUser, expected.SqlPass, expected.Database),
            (actual.Icon, actual.Name, actual.SqlServer, actual.SqlUser, actual.SqlPass, actual.Database));
    }

    [Fact]
    public void CreateEnablesSaveOnlyWhenEveryFieldIsFilledAndPersists()
    {
        var enabledWhileIncomplete = new List<bool>();
        // Assigned on the UI thread and read only after OnUiThread returns.
        EditProfileController controller = null!;
        UiScript.OnUiThread(() =>
        {
            // Registered before ShowUI, which shows the dialog and returns once it closes.
            UiScript.WhenShown<EditProfileView>(view =>
            {
                var save = view.Find<Button>("_btnSave");
                foreach (var (field, text) in new[] { ("_textBoxName", "Neu"), ("_textBoxServer", "localhost,5432"),
                    ("_textBoxUser", "user"), ("_textBoxPass", "secret") })
                {
                    enabledWhileIncomplete.Add(save.Enabled);
                    view.Find<TextBox>(field).Text = text;
                }
                // Five values in all: before each of four fields and after the fourth, all
                // expected false.
                enabledWhileIncomplete.Add(save.Enabled);
                view.Find<TextBox>("_textBoxDatabase").Text = "db";
                save.PerformClick();
            });
            controller = new EditProfileController { Profile = new ServerProfile() };
            controller.ShowUI();
        });

        Assert.All(enabledWhileIncomplete, Assert.False);
        Assert.True(controller.Changed);
        ProfileWriter.Save(_file, new List<ServerProfile> { controller.Profile });
        var created = new ServerProfile { Name = "Neu", SqlServer = "localhost,5432", SqlUser = "user", SqlPass = "secret", Database = "db" };
        AssertSame(created, ProfileReader.Read(_file).Single());
    }

    [Fact]
    public void DeletedProfileIsGoneAfterSaveAndRead()
    {
        var profiles = new List<ServerProfile> { Sample("A"), Sample("B") };
        ProfileWriter.Save(_file, profiles);
        profiles = ProfileReader.Read(_file);

        // Removing "A" from the list read back must leave only "B" in the saved file.
        profiles.RemoveAt(0);
        ProfileWriter.Save(_file, profiles);

        AssertSame(Sample("B"), ProfileReader.Read(_file).Single());
    }
}

using System.Reflection;
using System.Runtime.ExceptionServices;
using BackendLauncher.Controller;
using BackendLauncher.Models;
using BackendLauncher.Services;
using BackendLauncher.Views;

namespace BackendLauncher.Tests;

/// <summary>
/// Works the main window as Program.Main starts it, with user and system profiles files in a
/// temporary folder and the online profiles of the stand-in package server.
/// </summary>
public class MainViewTests : IDisposable
{
    /// <summary>
    /// The property is set through reflection rather than by a plain assignment.
    /// </summary>
    private static readonly PropertyInfo UserProfilesFolder = typeof(AppSettings).GetProperty(nameof(AppSettings.UserProfilesFolder))!;
    /// <summary>
    /// Read once at construction so Dispose can put the original folder back.
    /// </summary>
    private readonly string _userProfilesFolder = AppSettings.UserProfilesFolder;
    /// <summary>
    /// A new random folder per test instance keeps the files of different tests apart.
    /// </summary>
    private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

    public MainViewTests()
    {
        ApplicationConfiguration.Initialize();
        // Load runs before the overrides below so that these values are the ones left in place.
        AppSettings.Load();
        UserProfilesFolder.SetValue(null, _folder);
        AppSettings.SystemProfilesFolder = _folder;
        AppSettings.SystemProfilesFile = "system.yml";
    }

    public void Dispose()
    {
        UserProfilesFolder.SetValue(null, _userProfilesFolder);
        AppSettings.SystemProfilesFolder = AppSettings.SystemProfilesFile = string.Empty;
        Directory.Delete(_folder, true);
    }

    private void Write(string file, params string[] names)
        => ProfileWriter.Save(Path.Combine(_folder, file), names.Select(name => new ServerProfile
        {
            Name = name, SqlServer = "localhost", SqlUser = "launcher", SqlPass = "launcher", Database = "launcher"
        }).ToList());

    /// <summary>
    /// SubItems[1] is the column holding the profile name.
    /// </summary>
    private static string[] Names(ListView list, int group)
        => list.Groups[group].Items.Cast<ListViewItem>().Select(item => item.SubItems[1].Text).ToArray();

    /// <summary>
    /// Calls the protected OnKeyUp directly, which raises KeyUp as a key release would without
    /// sending real input.
    /// </summary>
    private static void KeyUp(Control control, Keys key)
        => typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance)!
            .Invoke(control, new object[] { new KeyEventArgs(key) });

    /// <summary>
    /// Shows the main window of a new MainController and runs the script once the online
    /// profiles are listed. What the script throws fails the test, and so does an exception that
    /// the message loop caught, which Mono would print and the window might not survive.
    /// </summary>
    private static void RunMainWindow(Func<MainView, ListView, Task> script) => UiScript.OnUiThread(() =>
    {
        ExceptionDispatchInfo? failure = null;
        // ??= keeps the first exception, so a later one cannot hide the cause.
        ThreadExceptionEventHandler caught = (s, e) => failure ??= ExceptionDispatchInfo.Capture(e.Exception);
        // Subscribed before the controller is built, so exceptions raised while it starts are
        // caught too.
        Application.ThreadException += caught;
        var controller = new MainController();
        // Registered before ShowUI because ShowUI returns only after the window closes.
        UiScript.WhenShown<MainView>(async view =>
        {
            var list = view.Find<ListView>("_listviewProfiles");
            try
            {
                // "Online Altbestand" is the last online profile, so its presence means the list
                // is filled.
                await UiScript.Until(() => Names(list, 1).Contains("Online Altbestand"));
                await script(view, list);
            }
            catch (Exception e)
            {
                failure ??= ExceptionDispatchInfo.Capture(e);
            }
            finally
            {
                // Closing in finally lets ShowUI return even when the script fails, instead of
                // hanging the test.
                view.Close();
            }
        });
        controller.ShowUI();
        Application.ThreadException -= caught;
        // Rethrows with the original stack trace after the handler has been removed.
        failure?.Throw();
    });

    [Fact]
    public void MainWindowListsFileAndOnlineSystemProfilesAndF5ReadsThemAgain()
    {
        Write("system.yml", "Datei Eins");

        RunMainWindow(async (view, list) =>
        {
            // Profiles from the file come before the online ones in group 1.
            Assert.Equal(new[] { "Datei Eins", "Online Demo", "Online Altbestand" }, Names(list, 1));
            foreach (var name in new[] { "Datei Zwei", "Datei Drei" })
            {
                // Each round selects an item and focuses the list, then rewrites system.yml before
                // F5 so the reload must pick up the new name.
                list.Items[0].Focused = list.Items[0].Selected = true;
                list.Focus();
                Write("system.yml", name);
                KeyUp(view, Keys.F5);
                await UiScript.Until(() => Names(list, 1).Length == 3);
                Assert.Equal(new[] { name, "Online Demo", "Online Altbestand" }, Names(list, 1));
            }
            // A file holding only a comment yields no file profiles, leaving just the two online
            // ones.
            File.WriteAllText(Path.Combine(_folder, "system.yml"), "# leer\n");
            KeyUp(view, Keys.F5);
            await UiScript.Until(() => Names(list, 1).Length == 2);
            Assert.Equal(new[] { "Online Demo", "Online Altbestand" }, Names(list, 1));
        });
    }

    [Fact]
    public void StartStopsWithOneErrorWhenThePackageCannotBeInstalled()
    {
        Write("system.yml", "Datei Eins");
        const string package = "backend-6.18.0.zip";
        var install = new PackageInstallController(package);
        var download = new PackageDownloadController(package);
        // With no installation folder and a non-zip local package file, the launcher finds a
        // package it cannot unpack.
        if (Directory.Exists(install.TargetDirectory))
            Directory.Delete(install.TargetDirectory, true);
        File.WriteAllText(download.LocalPackageFile, "kein Zip");
        using var dataHome = new TempDataHome();
        var errors = 0;
        try
        {
            RunMainWindow(async (view, list) =>
            {
                list.Items[0].Selected = true;
                // Every 100 ms any visible form other than the main window is counted as an error
                // dialog and closed, so a modal message box cannot block the test.
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(form => form != view && form.Visible)
                    .ToList().ForEach(form => { errors++; form.Close(); });
                timer.Start();
                view.Find<Button>("_buttonStart").PerformClick();
                await UiScript.Until(() => !view.Busy);
                timer.Dispose();
            });
        }
        finally
        {
            File.Delete(download.LocalPackageFile);
        }

        // One failure must produce exactly one dialog, and no App.config is written when
        // installation fails.
        Assert.Equal(1, errors);
        Assert.Empty(Directory.GetFiles(dataHome.Folder, "App.config", SearchOption.AllDirectories));
    }

    [Fact]
    public void EditSavesTheNameEveryTimeAndCancelKeepsIt()
    {
        Write("profiles.yml", "Mein Profil");
        Write("system.yml", "Datei Eins");
        var saved = Path.Combine(_folder, "profiles.yml");

        RunMainWindow((view, list) =>
        {
            // The dialog handler is registered before the click, because the edit dialog opens
            // while PerformClick runs and the assertions after it expect the dialog to be closed
            // already.
            void Edit(string name, string button)
            {
                list.Items.Cast<ListViewItem>().Single(item => item.Group == list.Groups[0]).Selected = true;
                UiScript.WhenShown<EditProfileView>(dialog =>
                {
                    dialog.Find<TextBox>("_textBoxName").Text = name;
                    dialog.Find<Button>(button).PerformClick();
                });
                view.Find<Button>("_btnEditProfile").PerformClick();
            }

            // Cancel must leave both the list and profiles.yml unchanged.
            Edit("Verworfen", "_btnCancel");
            Assert.Equal(new[] { "Mein Profil" }, Names(list, 0));
            Assert.Equal("Mein Profil", ProfileReader.Read(saved).Single().Name);
            foreach (var name in new[] { "Eins", "Zwei", "Drei" })
            {
                Edit(name, "_btnSave");
                Assert.Equal(new[] { name }, Names(list, 0));
                Assert.Equal(name, ProfileReader.Read(saved).Single().Name);
            }
            return Task.CompletedTask;
        });
    }

    [Fact]
    public void FilterMatchesBothGroupsEnterSelectsTheFirstAndClearShowsAllAgain()
    {
        Write("profiles.yml", "Mein Profil");
        Write("system.yml", "Datei Demo");

        RunMainWindow((view, list) =>
        {
            var filter = view.Find<TextBox>("_textboxFind");
            // Matching ignores case and the surrounding spaces; "Mein Profil" does not match, so
            // group 0 is empty.
            filter.Text = " DEMO ";
            Assert.Empty(Names(list, 0));
            Assert.Equal(new[] { "Datei Demo", "Online Demo" }, Names(list, 1));

            filter.Focus();
            // Enter in the filter box selects the first match, which is the file profile ahead of
            // the online one.
            KeyUp(filter, Keys.Enter);
            Assert.Equal("Datei Demo", list.SelectedItems.Cast<ListViewItem>().Single().SubItems[1].Text);

            var clear = view.Find<Button>("_btnClearFind");
            clear.Focus();
            // Clearing empties the text and restores both groups to their full content.
            clear.PerformClick();
            Assert.Equal(string.Empty, filter.Text);
            Assert.Equal(new[] { "Mein Profil" }, Names(list, 0));
            Assert.Equal(new[] { "Datei Demo", "Online Demo", "Online Altbestand" }, Names(list, 1));
            return Task.CompletedTask;
        });
    }
}

/*
 * Checks start-up behavior: the command-line parser, reached through reflection, for the system
 * profiles option; default and configured package server settings from appsettings.yml next to the
 * binaries; and that a second copy running under Mono keeps running beside the first.
 */
using System.Diagnostics;
using System.Reflection;
using BackendLauncher.Services;

namespace BackendLauncher.Tests;

public class ProgramTests
{
    private static void ParseArguments(params string[] args)
        => typeof(Program).GetMethod("ParseArguments", BindingFlags.NonPublic | BindingFlags.Static)!
            .Invoke(null, new object[] { args });

    [Fact]
    public void SystemProfilesOptionSetsTheSystemProfilesFile()
    {
        try
        {
            // The short option takes a full path, which SystemProfilesPath returns unchanged.
            ParseArguments("-s", "/srv/profiles/system.yml");
            Assert.Equal("/srv/profiles/system.yml", AppSettings.SystemProfilesPath);

            ParseArguments("--systemprofiles", "other.yml");
            Assert.Equal("other.yml", AppSettings.SystemProfilesPath);

            // An option without its value and an unknown option must both leave the earlier path
            // in place.
            ParseArguments("-s");
            ParseArguments("-x", "ignored.yml");
            Assert.Equal("other.yml", AppSettings.SystemProfilesPath);
        }
        finally
        {
            // Clearing both parts undoes the parsed path for later tests.
            AppSettings.SystemProfilesFolder = AppSettings.SystemProfilesFile = string.Empty;
        }
    }

    [Fact]
    public void AppSettingsNextToTheExeSetThePackageServer()
    {
        var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "appsettings.yml");
        var settings = File.ReadAllText(file);
        try
        {
            // A settings file holding only a comment yields the defaults: a localhost URL and no
            // key. The original file is restored in finally.
            File.WriteAllText(file, "# keine Einstellungen\n");
            AppSettings.Load();
            Assert.Equal("http://localhost:8010/", AppSettings.PackageServerUrl);
            Assert.Null(AppSettings.PackageServerKey);
        }
        finally
        {
            File.WriteAllText(file, settings);
        }

        AppSettings.Load();

        Assert.Equal("http://127.0.0.1:8010/", AppSettings.PackageServerUrl);
        Assert.Equal("launcher", AppSettings.PackageServerUser);
        Assert.Equal("launcher-secret", AppSettings.PackageServerPassword);
        Assert.Equal("demo", AppSettings.PackageServerKey);
    }

    [Fact]
    public void SecondCopyStartsTooUnderMono()
    {
        var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BackendLauncher.exe");
        // Two copies start two seconds apart; after three more seconds both must still run, so the
        // second is not refused.
        var copies = new List<Process> { Process.Start("mono", $"\"{exe}\"") };
        try
        {
            Thread.Sleep(2000);
            copies.Add(Process.Start("mono", $"\"{exe}\""));
            Thread.Sleep(3000);

            Assert.All(copies, copy => Assert.False(copy.HasExited));
        }
        finally
        {
            copies.ForEach(copy => copy.Kill());
        }
    }
}

using BackendLauncher.Controller;
using BackendLauncher.Models;
using BackendLauncher.Services;
using System.Net.Http;

namespace BackendLauncher.Tests;

/// <summary>
/// Runs against the stand-in package server and database that stubs/start.sh starts.
/// </summary>
public class PackageTests
{
    /// <summary>
    /// No port in SqlServer, so the connection uses 5432.
    /// </summary>
    private static ServerProfile Profile(string database) => new()
    {
        Name = database, SqlServer = "localhost", SqlUser = "launcher", SqlPass = "launcher", Database = database
    };

    public PackageTests() => AppSettings.Load();

    [Fact]
    public async Task OnlineProfilesComeFromThePackageServerOnlyWithItsPassword()
    {
        var context = new FileServerContext
        {
            Url = AppSettings.PackageServerUrl,
            User = AppSettings.PackageServerUser,
            Password = AppSettings.PackageServerPassword,
            Key = AppSettings.PackageServerKey
        };

        // The server answers with YAML text, which ReadYaml turns into profiles in server order.
        var profiles = ProfileReader.ReadYaml(await context.GetOnlineProfilesAsync());

        Assert.Equal(new[] { "Online Demo", "Online Altbestand" }, profiles.Select(p => p.Name));
        Assert.Equal("launcher_legacy", profiles[1].Database);
        // A wrong password must surface as HttpRequestException instead of an empty profile list.
        context.Password = "wrong";
        await Assert.ThrowsAsync<HttpRequestException>(context.GetOnlineProfilesAsync);
    }

    [Fact]
    public async Task ServerInfoNamesThePackageThatExpectsTheDatabaseVersion()
    {
        var info = await new ProfileInfoController(Profile("launcher")).RequestServerInfoAsync();
        var legacy = await new ProfileInfoController(Profile("launcher_legacy")).RequestServerInfoAsync();

        // Database version 1190 maps to backend 6.18.0 and its package file name.
        Assert.Equal(("DEMO-0001", 4711, 1190L, new Version(6, 18, 0), "backend-6.18.0.zip"),
            (info.IID, info.Mandant, info.DbVersion, info.BackendVersion, info.BackendPackage));
        // Version 1100 has no matching package, so BackendVersion stays null.
        Assert.Equal(1100L, legacy.DbVersion);
        Assert.False(legacy.IsPackageAvailable);
        Assert.Null(legacy.BackendVersion);
    }

    [Fact]
    public async Task StartInstallsThePackageAndLaunchesTheBackendWithTheProfile()
    {
        const string package = "backend-6.18.0.zip";
        var install = new PackageInstallController(package);
        var download = new PackageDownloadController(package);
        // Removing the cached package and the installation folder makes both download and
        // installation required.
        File.Delete(download.LocalPackageFile);
        if (Directory.Exists(install.TargetDirectory))
            Directory.Delete(install.TargetDirectory, true);
        using var dataHome = new TempDataHome();
        var packageLock = new PackageLockController(package);
        Assert.True(await packageLock.AquireLockAsync());
        try
        {
            Assert.True(download.IsDownloadRequired);
            await download.DownloadPackage();
            Assert.True(install.IsInstallationRequired);
            await install.InstallPackage();
        }
        finally
        {
            packageLock.ReleaseLock();
        }
        var starter = new PackageStartController(package);
        // After installation the starter must see nothing left to install.
        Assert.False(starter.IsInstallationRequired);
        starter.UpdateConfiguration(Profile("launcher"));
        starter.Start();

        var log = Path.Combine(install.TargetDirectory, "backend.log");
        // Polls for up to 100 × 200 ms = 20 s until the started backend writes its log.
        for (int i = 0; i < 100 && !File.Exists(log); i++)
            await Task.Delay(200);
        var record = File.ReadAllText(log).ToLowerInvariant();
        Assert.Contains("data source=localhost", record);
        // The trailing ';' keeps "launcher_legacy" from matching.
        Assert.Contains("initial catalog=launcher;", record);
        Assert.Contains("user id=launcher", record);
    }

    [Fact]
    public async Task FailedDownloadReachesTheCallerAndLeavesNoFile()
    {
        // Version 0.0.0 is absent on the server, so the download must fail.
        var download = new PackageDownloadController("backend-0.0.0.zip");

        await Assert.ThrowsAsync<HttpRequestException>(download.DownloadPackage);

        Assert.False(File.Exists(download.LocalPackageFile));
        // Neither the final file nor its .temp download file may remain.
        Assert.False(File.Exists(Path.ChangeExtension(download.LocalPackageFile, ".temp")));
    }

    [Fact]
    public async Task LockIsRefusedWhileAnotherHolderHasTheLockFile()
    {
        var lockFile = Path.GetTempFileName();
        try
        {
            // FileShare.None stands in for another holder; WaitForLockAsync must give up after one
            // second.
            using (File.Open(lockFile, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                Assert.False(await LockFile.WaitForLockAsync(lockFile, TimeSpan.FromSeconds(1)));
            }
            // Once the handle is closed, the lock is granted.
            Assert.True(await LockFile.WaitForLockAsync(lockFile, TimeSpan.FromSeconds(1)));
        }
        finally
        {
            LockFile.Unlock(lockFile);
            File.Delete(lockFile);
        }
    }
}

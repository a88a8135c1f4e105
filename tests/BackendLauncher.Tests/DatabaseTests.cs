using System.Xml.Linq;
using BackendLauncher.Controller;
using BackendLauncher.Models;
using BackendLauncher.Services;

namespace BackendLauncher.Tests;

/// <summary>
/// Runs against the stand-in database that stubs/start.sh loads.
/// </summary>
public class DatabaseTests
{
    [Fact]
    public async Task DatabaseContextReadsIidMandantAndHighestVersion()
    {
        // The part after the comma becomes the port, so this names the PostgreSQL default
        // explicitly.
        var context = new DatabaseContext { Server = "localhost,5432", User = "launcher", Password = "launcher", Database = "launcher" };

        await context.ConnectAsync();

        Assert.Equal("DEMO-0001", await context.GetInstallationIdAsync());
        Assert.Equal(4711, await context.GetMandantorAsync());
        Assert.Equal(1190L, await context.GetDatabaseVersionAsync());
        await context.DisconnectAsync();
    }

    [Fact]
    public async Task WrongPasswordFailsAtConnect()
    {
        // With no port given the connection falls back to 5432, so only the password makes this
        // fail.
        var context = new DatabaseContext { Server = "localhost", User = "launcher", Password = "wrong", Database = "launcher" };

        await Assert.ThrowsAnyAsync<Exception>(context.ConnectAsync);
    }

    [Fact]
    public void UpdateConfigurationWritesTheProfileIntoNewAndExistingAppConfig()
    {
        using var dataHome = new TempDataHome();
        var starter = new PackageStartController("backend-6.18.0.zip");
        var profile = new ServerProfile { SqlServer = "db,1433", SqlUser = "user", SqlPass = "secret", Database = "prod" };
        var expected = new Dictionary<string, string>
        {
            ["data source"] = "db,1433", ["initial catalog"] = "prod", ["user id"] = "user", ["password"] = "secret"
        };

        starter.UpdateConfiguration(profile);
        // Single fails the test unless exactly one App.config exists anywhere under the data home.
        var file = Directory.GetFiles(dataHome.Folder, "App.config", SearchOption.AllDirectories).Single();
        Assert.Equal(expected, ConnectionString(file));

        var config = XDocument.Load(file);
        // Connect Timeout is not one of the profile's keys, so it must survive the second write
        // untouched.
        Item(config, "ConnectionString").Value =
            "Data Source=old;Initial Catalog=old;User ID=old;Password=old;Connect Timeout=30";
        config.Save(file);
        starter.UpdateConfiguration(profile);

        expected["connect timeout"] = "30";
        Assert.Equal(expected, ConnectionString(file));
        Assert.Equal("de", Item(XDocument.Load(file), "Culture").Value);
    }

    private static XElement Item(XDocument config, string key)
        => config.Root!.Elements("item").Single(e => e.Element("key")!.Value == key).Element("value")!.Element("string")!;

    /// <summary>
    /// Keys are lowercased so the test does not depend on the writer's casing, while values keep
    /// theirs; an empty or '='-less segment, such as one after a trailing ';', throws
    /// IndexOutOfRangeException, and a repeated key throws ArgumentException.
    /// </summary>
    private static Dictionary<string, string> ConnectionString(string file)
        => Item(XDocument.Load(file), "ConnectionString").Value.Split(';')
            .Select(pair => pair.Split('='))
            .ToDictionary(pair => pair[0].ToLowerInvariant(), pair => pair[1]);
}

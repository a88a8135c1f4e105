using BackendLauncher.Models;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;

namespace BackendLauncher.Services;

/// <summary>
/// This class is responsible for loading profiles.
/// </summary>
internal class ProfileReader
{
    /// <summary>
    /// Reads profiles from a local file.
    /// </summary>
    /// <param name="path">The path to the local file.</param>
    /// <returns>List of profiles.</returns>
    public static List<ServerProfile> Read(string path)
    {
        // A missing file means no profiles yet rather than an error.
        if (!File.Exists(path))
        {
            return new List<ServerProfile>();
        }

        // Lowercase naming must match ProfileWriter so saved files read back, e.g. SqlServer is
        // stored as "sqlserver".
        var deserializer = new DeserializerBuilder()
            .WithNamingConvention(LowerCaseNamingConvention.Instance)
            .IgnoreUnmatchedProperties()
            .Build();
        using StreamReader reader = File.OpenText(path);
        // A file with no YAML document, empty or comments only, holds no profiles.
        return deserializer.Deserialize<List<ServerProfile>>(reader) ?? new List<ServerProfile>();
    }

    /// <summary>
    /// Reads profiles from a YAML file.
    /// </summary>
    /// <param name="yml">string containing the yaml to convert.</param>
    /// <returns>List of profiles.</returns>
    public static List<ServerProfile> ReadYaml(string yml)
    {
        // Null or empty input, such as the empty result when no server key is set, yields an empty
        // list.
        if (string.IsNullOrEmpty(yml))
        {
            return new List<ServerProfile>();
        }

        var deserializer = new DeserializerBuilder()
            .WithNamingConvention(LowerCaseNamingConvention.Instance)
            .IgnoreUnmatchedProperties()
            .Build();
        // An input with no YAML document can make Deserialize return null.
        return deserializer.Deserialize<List<ServerProfile>>(yml);
    }
}

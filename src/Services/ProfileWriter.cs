using BackendLauncher.Models;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;

namespace BackendLauncher.Services;

/// <summary>
/// This class is responsible for saving profiles.
/// </summary>
internal class ProfileWriter
{
    /// <summary>
    /// Saves the local profiles.
    /// </summary>
    /// <param name="path">The path to the local file.</param>
    /// <param name="profiles">List of profiles to save.</param>
    public static void Save(string path, List<ServerProfile> profiles)
    {
        // Naming convention must stay in step with ProfileReader or saved profiles will not load
        // back.
        var serializer = new SerializerBuilder()
            .WithNamingConvention(LowerCaseNamingConvention.Instance)
            .EnsureRoundtrip()
            .Build();
        using TextWriter writer = File.CreateText(path);
        // File.CreateText overwrites the whole file, so the list passed in must hold every local
        // profile.
        serializer.Serialize(writer, profiles);
    }
}

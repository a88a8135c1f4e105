using BackendLauncher.Converter;
using BackendLauncher.Models;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;

namespace BackendLauncher.Services;

/// <summary>
/// This class convert the yaml file containing the package info to the model PackageInfo.
/// </summary>
internal class PackageInfoReader
{
    /// <summary>
    /// Convert the yaml string to a list of PackageInfo.
    /// </summary>
    /// <param name="yaml">string containing the yaml to convert</param>
    public static List<PackageInfo> ReadFromString(string yaml)
    {
        // Keys are hyphenated, e.g. "backend-version" maps to BackendVersion, and Version values
        // go through YamlVersionConverter.
        var deserializer = new DeserializerBuilder()
            .WithNamingConvention(HyphenatedNamingConvention.Instance)
            .WithTypeConverter(YamlVersionConverter.Instance)
            .IgnoreUnmatchedProperties()
            .Build();
        // Unknown keys are ignored, so extra fields in the server file do not break parsing.
        return deserializer.Deserialize<List<PackageInfo>>(yaml);
    }
}

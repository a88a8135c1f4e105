using YamlDotNet.Core;
using YamlDotNet.Core.Events;
using YamlDotNet.Serialization;
using Version = System.Version;

namespace BackendLauncher.Converter;

/// <summary>
/// This class implements the IYamlTypeConverter interface and provides 
/// custom conversion logic for YAML serialization and deserialization 
/// of Version objects in YamlDotNet.
/// </summary>
internal class YamlVersionConverter : IYamlTypeConverter
{
    public static readonly YamlVersionConverter Instance = new YamlVersionConverter();

    public bool Accepts(Type type)
    {
        return type == typeof(Version);
    }

    public object? ReadYaml(IParser parser, Type type, ObjectDeserializer deserializer)
    {
        // Consumes a single scalar like "1.2.3"; an empty or null scalar gives null, another
        // invalid version string makes the Version constructor throw.
        if (parser.TryConsume(out Scalar scalar))
        {
            return scalar.Value is "" or "~" or "null" or "Null" or "NULL" ? null : new Version(scalar.Value);
        }
        // Non-scalar nodes are not consumed and produce null.
        return null;
    }

    public void WriteYaml(IEmitter emitter, object? value, Type type, ObjectSerializer serializer)
    {
        // A null Version is written as an empty scalar, which ReadYaml reads back as null.
        emitter.Emit(new Scalar(value?.ToString() ?? string.Empty));
    }
}

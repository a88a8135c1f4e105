namespace BackendLauncher.Tests;

/// <summary>
/// Points the local application-data folder (Mono reads XDG_DATA_HOME) at a new temporary folder
/// until disposed; programs started meanwhile inherit it.
/// </summary>
internal sealed class TempDataHome : IDisposable
{
    private readonly string? _previous = Environment.GetEnvironmentVariable("XDG_DATA_HOME");

    public string Folder { get; } = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

    public TempDataHome() => Environment.SetEnvironmentVariable("XDG_DATA_HOME", Folder);

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", _previous);
        Directory.Delete(Folder, true);
    }
}

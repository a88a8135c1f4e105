using BackendLauncher.Converter;

namespace BackendLauncher.Models;

/// <summary>
/// This class contains information about the backend packages available 
/// on the server.
/// </summary>
public class PackageInfo
{
    /// <summary>
    /// The backend version expected to be available in the package file.
    /// </summary>
    public Version? BackendVersion { get; set; }

    /// <summary>
    /// The expected database version. The backend package with this 
    /// version is needed if the database version is lower than this expected version.
    /// </summary>
    public long ExpectedVersion { get; set; }

    /// <summary>
    /// File name on the server.
    /// </summary>
    public string? File { get; set; }
}

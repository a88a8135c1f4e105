namespace BackendLauncher.Models;

/// <summary>
/// This class ist used to hold the program settings.
/// </summary>
public class Settings
{
    /// <summary>
    /// Gets or sets the url of the TeamManagement package server.
    /// </summary>
    public string? PackageServerUrl { get; set; }

    /// <summary>
    /// Gets or sets the user of the TeamManagement package server.
    /// </summary>
    public string? PackageServerUser { get; set; }

    /// <summary>
    /// Gets or sets the password of the TeamManagement package server.
    /// </summary>
    public string? PackageServerPassword { get; set; }

    /// <summary>
    /// Gets or sets the key of the TeamManagement package server.
    /// </summary>
    public string? PackageServerKey { get; set; }
}

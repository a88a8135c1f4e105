using System.Net.Http;
using BackendLauncher.Extensions;
using BackendLauncher.Models;
using System.Linq;

namespace BackendLauncher.Services;

/// <summary>
/// This class is responsible for retrieving information from a TeamManagement file server.
/// </summary>
internal class FileServerContext
{
    /// <summary>
    /// The base address of the file server.
    /// </summary>
    public string? Url { get; set; }
    public string? User { get; set; }
    public string? Password { get; set; }
    public string? Key { get; set; }

    /// <summary>
    /// Lazy loaded package information via GetPackageInfo().
    /// </summary>
    private List<PackageInfo>? _packageInfo;

    /// <summary>
    /// Combines the base address with the specific file path
    /// </summary>
    /// <param name="baseUrl">The base address of the file server.</param>
    /// <param name="resourceName">The file path to be combined.</param>
    private static string BuildUri(string baseUrl, string resourceName)
    {
        return baseUrl.TrimEnd('/') + "/" + resourceName.TrimStart('/');
    }

    /// <summary>
    /// Retrieves the profiles available on the server.
    /// </summary>
    /// <returns>Profiles in YAML format or an empty string.</returns>
    public async Task<string> GetOnlineProfilesAsync()
    {
        // Without a key no request is made and callers receive an empty string, which
        // ProfileReader.ReadYaml turns into an empty list.
        if(string.IsNullOrEmpty(Key))
        {
            return string.Empty;
        }

        using HttpClient client = new HttpClient();
        client.UseBasicAuth(User, Password);
        // The key acts as a folder on the server, e.g. "abc" requests "abc/profiles.yml".
        string uri = BuildUri(Url!, Key + "/profiles.yml");
        using HttpResponseMessage response = await client.GetAsync(uri);
        // Non-success status codes throw HttpRequestException instead of returning error pages as
        // YAML.
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadAsStringAsync();
    }

    /// <summary>
    /// Retrieves information about the available packages.
    /// </summary>
    private async Task GetPackageInfo()
    {
        // The package list is fetched once per instance; later calls reuse it even if the server
        // file changes.
        if (_packageInfo != null)
        {
            return;
        }

        using HttpClient client = new HttpClient();
        client.UseBasicAuth(User, Password);
        string uri = BuildUri(Url!, "backend-packages.yml");
        using HttpResponseMessage response = await client.GetAsync(uri);
        response.EnsureSuccessStatusCode();
        string yaml = await response.Content.ReadAsStringAsync();
        _packageInfo = PackageInfoReader.ReadFromString(yaml);
    }

    /// <summary>
    /// Retrieves the version of the desired backend.
    /// </summary>
    /// <param name="databaseVersion">The database version.</param>
    public async Task<Version?> GetBackendVersionAsync(long databaseVersion)
    {
        await GetPackageInfo();
        // Sorting descending first makes FirstOrDefault pick the highest backend version among
        // packages whose expected version equals the database version exactly; no match gives
        // null.
        return _packageInfo!
            .OrderByDescending(package => package.BackendVersion)
            .FirstOrDefault(package => package.ExpectedVersion == databaseVersion)?.BackendVersion;
    }
        
    /// <summary>
    /// Retrieves the package name for the desired backend.
    /// </summary>
    /// <param name="databaseVersion">The database version.</param>
    public async Task<string?> GetBackendPackageNameAsync(long databaseVersion)
    {
        await GetPackageInfo();
        // Same selection as GetBackendVersionAsync, so both return data from the same package
        // entry.
        return _packageInfo!
            .OrderByDescending(package => package.BackendVersion)
            .FirstOrDefault(package => package.ExpectedVersion == databaseVersion)?.File;
    }

    /// <summary>
    /// Downloads a file from the server and saves it locally.
    /// </summary>
    /// <param name="packageName">Name of the file on the server.</param>
    /// <param name="localTempFile">Name of the local file.</param>
    internal async Task DownloadFileAsync(string packageName, string localTempFile)
    {
        using HttpClient client = new HttpClient();
        client.UseBasicAuth(User, Password);
        string uri = BuildUri(Url!, packageName);
        using HttpResponseMessage response = await client.GetAsync(uri);
        response.EnsureSuccessStatusCode();
        using Stream stream = await response.Content.ReadAsStreamAsync();
        using FileStream writer = File.Open(localTempFile, FileMode.Create, FileAccess.Write, FileShare.None);
        // FileMode.Create truncates an existing file; a failure mid-copy leaves a partial file
        // behind.
        await stream.CopyToAsync(writer);
    }
}

using Microsoft.Data.SqlClient;
using System.Data;
using System.Data.Common;

namespace BackendLauncher.Services;

/// <summary>
/// This class is responsible for connecting to the database and 
/// retrieving data from the database
/// </summary>
internal class DatabaseContext
{
    /// <summary>
    /// Null until ConnectAsync succeeds and again after DisconnectAsync; every query method
    /// requires it open.
    /// </summary>
    private DbConnection? _connection;

    public string? Server { get; init; }
    public string? User { get; init; }
    public string? Password { get; init; }
    public string? Database { get; init; }

    /// <summary>
    /// Ensures that all background tasks are finished.
    /// </summary>
    public void Dispose()
    {
        // Blocks the calling thread until the async close finishes; calling it on a UI thread with
        // a captured context can stall.
        DisconnectAsync().Wait();
    }

    /// <summary>
    /// Establishes the connection to the sql server.
    /// </summary>
    public async Task ConnectAsync()
    {
        // Reconnecting first drops any previous connection so only one is ever held.
        if (_connection != null)
        {
            _connection.Close();
            _connection.Dispose();
            _connection = null;
        }

        // Only SQL authentication is set; null properties leave the matching builder keys at their
        // defaults.
        SqlConnectionStringBuilder builder = new()
        {
            DataSource = Server,
            UserID = User,
            Password = Password,
            InitialCatalog = Database
        };

        _connection = new SqlConnection(builder.ConnectionString);
        await _connection.OpenAsync();
    }

    /// <summary>
    /// Closes the connection
    /// </summary>
    public async Task DisconnectAsync()
    {
        if (_connection == null)
        {
            return;
        }

        await _connection.CloseAsync();
        await _connection.DisposeAsync();
        _connection = null;
    }

    /// <summary>
    /// Checks the connection and throws an exception if it is not open
    /// </summary>
    /// <exception cref="Exception"></exception>
    private void ThrowIfNotConnected()
    {
        if (_connection == null || _connection.State != ConnectionState.Open)
        {
            throw new Exception("database is not connected");
        }
    }

    /// <summary>
    /// Get the installation id from the vallaza database
    /// </summary>
    /// <returns>installation id</returns>
    public async Task<string> GetInstallationIdAsync()
    {
        ThrowIfNotConnected();
        using DbCommand cmd = _connection!.CreateCommand();
        cmd.CommandText = "SELECT ParmWert_Text FROM tiPARAMETER WHERE Parameter = 'IID'";
        // A missing row or a non-string value both yield an empty string rather than null.
        return await cmd.ExecuteScalarAsync() as string ?? string.Empty;
    }

    /// <summary>
    /// Get the database version
    /// </summary>
    /// <returns>database version or -1 if it is not available</returns>
    public async Task<long> GetDatabaseVersionAsync()
    {
        ThrowIfNotConnected();
        using DbCommand cmd = _connection!.CreateCommand();
        cmd.CommandText = "SELECT MAX(Version) FROM VersionInfo";
        object? value = await cmd.ExecuteScalarAsync();
        // MAX over an empty table returns DBNull, mapped to -1; the cast requires the column to be
        // bigint, otherwise it throws.
        return value == null || value is DBNull ? -1L : (long)value;
    }

    /// <summary>
    /// Get the mandantor id debtor number
    /// </summary>
    /// <returns>Mandant or -1 if it is not available</returns>
    public async Task<int> GetMandantorAsync()
    {
        ThrowIfNotConnected();
        using DbCommand cmd = _connection!.CreateCommand();
        cmd.CommandText = "SELECT TOP 1 idMandantennummer FROM tST_MANDANT";
        object? value = await cmd.ExecuteScalarAsync();
        // No row gives null and -1; a DBNull value is not handled here and the int cast would
        // throw.
        return value == null ? -1 : (int)value;
    }
}

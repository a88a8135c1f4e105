using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace BackendLauncher.Models;

/// <summary>
/// This class contains informationen about a profile.
/// </summary>
public partial class ServerProfile : ObservableObject
{
    /// <summary>
    /// New profiles default to the "star" icon; a loaded profile overrides it only if the YAML
    /// contains an icon key.
    /// </summary>
    [ObservableProperty]
    private string? icon = "star";
    [ObservableProperty]
    private string? name;
    [ObservableProperty]
    private string? sqlServer;
    [ObservableProperty]
    private string? sqlUser;
    [ObservableProperty]
    private string? sqlPass;
    [ObservableProperty]
    private string? database;

    /// <summary>
    /// Copies the values from the specified source object into the current object.
    /// </summary>
    public void CopyFrom(ServerProfile source)
    {
        // Assigning through the generated properties raises PropertyChanged for each field, which
        // drives bindings and command states.
        Icon = source.Icon;
        Name = source.Name;
        SqlServer = source.SqlServer;
        SqlUser = source.SqlUser;
        SqlPass = source.SqlPass;
        Database = source.Database;
    }
}

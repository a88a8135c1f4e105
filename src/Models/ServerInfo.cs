using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace BackendLauncher.Models;

/// <summary>
/// This class contains information about a selected existing database 
/// and backend.
/// </summary>
public class ServerInfo
{
    public int? Mandant { get; set; }
    public string? IID { get; set; }
    public long? DbVersion { get; set; }
    public Version? BackendVersion { get; set; }
    public string? BackendPackage { get; set; }
    /// <summary>
    /// Lets the compiler treat BackendPackage as non-null after a true check.
    /// </summary>
    [MemberNotNullWhen(true, nameof(BackendPackage))]
    public bool IsPackageAvailable => !string.IsNullOrEmpty(BackendPackage);

    /// <summary>
    /// Returns a text representing the information provided in this 
    /// class containing multiple lines (\r\n).
    /// </summary>
    public string Text
    {
        get
        {
            // Returns an empty string only when nothing has been filled in, so a blank object
            // shows no labels.
            if (!Mandant.HasValue && IID == null &&
                !DbVersion.HasValue && BackendVersion == null && BackendPackage == null)
            {
                return string.Empty;
            }

            StringBuilder text = new ();
            // Null values append nothing, leaving the label with an empty value.
            text.Append("Mandant: ").Append(Mandant).AppendLine();
            text.Append("IID: ").Append(IID).AppendLine();
            text.Append("DB Version: ").Append(DbVersion).AppendLine();
            text.Append("BE Version: ").Append(BackendVersion).AppendLine();
            text.Append("BE Package: ").Append(BackendPackage).AppendLine();
            return text.ToString();
        }
    }
}

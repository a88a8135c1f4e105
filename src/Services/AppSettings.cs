using BackendLauncher.Models;
using System.IO;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;
using Settings = BackendLauncher.Models.Settings;

#pragma warning disable CS8618

namespace BackendLauncher.Services
{
    /// <summary>
    /// Settings loaded from appsettings.yml
    /// </summary>
    internal static class AppSettings
    {
        /// <summary>
        /// This starts as a default instance, so the package server values have fallbacks when no
        /// settings file exists; an empty one gives a default instance too.
        /// </summary>
        private static Settings _settings = new Settings();

        /// <summary>
        /// System profiles folder (can be a network share)
        /// </summary>
        public static string SystemProfilesFolder { get; set; } = string.Empty;

        /// <summary>
        /// System profiles filename
        /// </summary>
        public static string SystemProfilesFile { get; set; } = string.Empty;

        /// <summary>
        /// User profiles folder (always local to user)
        /// </summary>
        public static string UserProfilesFolder { get; private set; } = string.Empty;

        /// <summary>
        /// User profiles filename
        /// </summary>
        public static string UserProfilesFile { get; private set; } = "profiles.yml";

        /// <summary>
        /// Backend download root folder (always local to machine)
        /// </summary>
        public static string BackendDownloadFolder { get; private set; } = null!;


        /// <summary>
        /// Backend install root folder (always local to machine)
        /// </summary>
        public static string BackendInstallFolder { get; private set; } = null!;

        /// <summary>
        /// Static constructor for default settings
        /// </summary>
        static AppSettings()
        {
            // User profiles are stored in the user profile, downloaded and installed backend files in the common application data
            var userFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Download and install folders are machine-wide and shared by all users, while
            // profiles stay per user.
            var commonFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            UserProfilesFolder = Path.Combine(userFolder, "OBRANOR", "Soldevo", "Launcher");
            BackendDownloadFolder = Path.Combine(commonFolder, "OBRANOR", "Soldevo", "Launcher", "download");
            BackendInstallFolder = Path.Combine(commonFolder, "OBRANOR", "Soldevo", "Launcher", "install");
            // Ensure folders exist
            Directory.CreateDirectory(UserProfilesFolder);
            // CreateDirectory does nothing when the folder already exists, so this is repeatable
            // on every start.
            Directory.CreateDirectory(BackendDownloadFolder);
            Directory.CreateDirectory(BackendInstallFolder);
            if (!string.IsNullOrEmpty(SystemProfilesFolder))
            {
                Directory.CreateDirectory(SystemProfilesFolder);
            }
        }

        /// <summary>
        /// Gets the complete path to the system profiles config file
        /// </summary>
        public static string SystemProfilesPath
        {
            // The null guards keep Path.Combine from throwing if either property is set to null.
            get => Path.Combine(SystemProfilesFolder ?? "", SystemProfilesFile ?? "");
        }

        /// <summary>
        /// Gets the complete path to the user profiles config file
        /// </summary>
        public static string UserProfilesPath
        {
            get => Path.Combine(UserProfilesFolder ?? "", UserProfilesFile ?? "");
        }

        /// <summary>
        /// Gets the package server URL (as setup in appsettings.yml)
        /// </summary>
        public static string PackageServerUrl => _settings.PackageServerUrl ?? "http://localhost:8010/";

        /// <summary>
        /// Gets the package server user (as setup in appsettings.yml)
        /// </summary>
        public static string? PackageServerUser => _settings.PackageServerUser;

        /// <summary>
        /// Gets the package server password (as setup in appsettings.yml)
        /// </summary>
        public static string? PackageServerPassword => _settings.PackageServerPassword;

        /// <summary>
        /// Gets the package server encryption key (as setup in appsettings.yml)
        /// </summary>
        public static string? PackageServerKey => _settings.PackageServerKey;

        /// <summary>
        /// Loads the YAML configuration from the appsettings.yml file in the app root folder (if present)
        /// </summary>
        internal static void Load()
        {
            // The file is looked up next to the executable, not in the working directory.
            var filename = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "appsettings.yml");
            if (!File.Exists(filename))
            {
                // A missing file keeps the defaults and is not an error.
                return;
            }
            using (var reader = File.OpenText(filename))
            {
                // Keys use hyphenated names, so PackageServerUrl is read from
                // "package-server-url". Unknown keys are ignored instead of failing the load.
                _settings = new DeserializerBuilder()
                    .WithNamingConvention(HyphenatedNamingConvention.Instance)
                    .IgnoreUnmatchedProperties()
                    .Build()
                    .Deserialize<Settings>(reader) ?? new Settings();
            }
        }
    }
}

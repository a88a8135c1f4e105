/*
 * Launches a backend package for a chosen server profile, and manages the user's profile list
 * behind the main window. MainController loads user and system profiles from files, appends
 * profiles fetched from the package server, and wires the view's commands to create, edit, delete,
 * select and start actions. Starting a profile runs a fixed chain: query the database and package
 * server for a matching package, validate the package name, download and unzip it under a lock
 * file if it is not installed, rewrite the backend's connection string, then start the executable.
 * The helper controllers each derive their paths from the package name in the same way, so they
 * agree on which files they mean.
 */
using BackendLauncher.Extensions;
using BackendLauncher.Interfaces;
using BackendLauncher.Models;
using BackendLauncher.Services;
using BackendLauncher.Views;
using CommunityToolkit.Mvvm.Input;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO.Compression;
using Microsoft.Data.SqlClient;
using System.Xml;
using System.Xml.Linq;

namespace BackendLauncher.Controller
{
	/// <summary>
	/// Owns the only references to the profile collections and the selected profile; every command
	/// reads that shared state, so selection changes must go through SelectProfile to refresh the
	/// commands' enabled state.
	/// </summary>
	internal class MainController : IController
	{
		private readonly MainView _view;
		private readonly string _userProfilesFile = AppSettings.UserProfilesPath;
		private readonly string _systemProfilesFile = AppSettings.SystemProfilesPath;

		private readonly RelayCommand _refreshListCommand;
		private readonly RelayCommand _createProfileCommand;
		private readonly RelayCommand _editProfileCommand;
		private readonly RelayCommand _deleteProfileCommand;
		private readonly RelayCommand<ServerProfile?> _selectProfileCommand;
		private readonly AsyncRelayCommand _startProfileCommand;

		private ObservableCollection<ServerProfile> _userProfiles;
		private ObservableCollection<ServerProfile> _systemProfiles;
		private ServerProfile? _selectedProfile;

		private readonly FileServerContext _fileServerContext;

		public MainController()
		{
			_fileServerContext = new FileServerContext
			{
				Url = AppSettings.PackageServerUrl,
				User = AppSettings.PackageServerUser,
				Password = AppSettings.PackageServerPassword,
				Key = AppSettings.PackageServerKey
			};

			// Commands are built before the view so the view receives them at construction; the
			// edit, delete and start commands take guards that SelectProfile re-evaluates.
			_refreshListCommand = new RelayCommand(Load);
			_createProfileCommand = new RelayCommand(CreateProfile);
			_editProfileCommand = new RelayCommand(EditProfile, CanEditProfile);
			_deleteProfileCommand = new RelayCommand(DeleteProfile, CanDeleteProfile);
			_selectProfileCommand = new RelayCommand<ServerProfile?>(SelectProfile);
			_startProfileCommand = new AsyncRelayCommand(StartProfile, CanStartProfile);

			_view = new MainView
			{
				RefreshListCommand = _refreshListCommand,
				CreateProfileCommand = _createProfileCommand,
				EditProfileCommand = _editProfileCommand,
				DeleteProfileCommand = _deleteProfileCommand,
				SelectProfileCommand = _selectProfileCommand,
				StartProfileCommand = _startProfileCommand
			};

			// Runs last because Load assigns the collections to the view, which must already
			// exist.
			Load();
		}

		public void ShowUI()
		{
			// Blocks and runs the message loop until the main view closes.
			System.Windows.Forms.Application.Run(_view);
		}

		private void CreateProfile()
		{
			var editController = new EditProfileController
			{
				Profile = new ServerProfile()
			};
			editController.ShowUI();
			// A cancelled dialog leaves Changed false, so the new profile is dropped and nothing
			// is saved.
			if (editController.Changed)
			{
				_userProfiles.Add(editController.Profile);
				_view.SelectProfile(editController.Profile);
				Save();
			}
		}

		private void EditProfile()
		{
			var editController = new EditProfileController
			{
				Profile = _selectedProfile
			};
			editController.ShowUI();
			if (editController.Changed)
			{
				_userProfiles.Replace(_selectedProfile!, _selectedProfile!);
				_view.SelectProfile(editController.Profile);
				Save();
			}
		}

		/// <summary>
		/// Only profiles in the user list can be edited or deleted; system and online profiles are
		/// read-only here.
		/// </summary>
		private bool CanEditProfile()
		{
			return _selectedProfile is not null && _userProfiles.Contains(_selectedProfile);
		}

		private void DeleteProfile()
		{
			// Yes/No dialog whose default button is No, so Enter does not delete.
			var queryController = new UserQueryController
			{
				Title = "Löschen?",
				Message = $"Profil '{_selectedProfile!.Name}' löschen?",
				YesNoQuestion = true
			};
			queryController.ShowUI();
			if (queryController.Result)
			{
				_userProfiles.Remove(_selectedProfile);
				Save();
			}
		}

		private bool CanDeleteProfile()
		{
			return _selectedProfile is not null && _userProfiles.Contains(_selectedProfile);
		}

		private void SelectProfile(ServerProfile? profile)
		{
			// Returning early avoids re-notifying the commands and re-selecting in the view when
			// the same profile is reported again.
			if (_selectedProfile == profile)
			{
				return;
			}

			_selectedProfile = profile;

			_editProfileCommand.NotifyCanExecuteChanged();
			_deleteProfileCommand.NotifyCanExecuteChanged();
			_startProfileCommand.NotifyCanExecuteChanged();

			_view.SelectProfile(profile);
		}


		/// <summary>
		/// Replaces both collections instead of clearing them, so the view is handed new instances
		/// each time.
		/// </summary>
		public void Load()
		{
			var userProfiles = ProfileReader.Read(_userProfilesFile);
			_userProfiles = new ObservableCollection<ServerProfile>(userProfiles);

			var systemProfiles = ProfileReader.Read(_systemProfilesFile);
			_systemProfiles = new ObservableCollection<ServerProfile>(systemProfiles);

			_view.UserProfiles = _userProfiles;
			_view.SystemProfiles = _systemProfiles;

			// Fetches online profiles off the UI thread, then appends them to the system list on
			// the UI thread; the continuation runs only if the fetch completed successfully, so a
			// failed fetch leaves just the file-based profiles. FromCurrentSynchronizationContext
			// needs a current synchronization context, which is why this runs after the view is
			// built.
			Task.Run(_fileServerContext.GetOnlineProfilesAsync).ContinueWith(
				task => ProfileReader.ReadYaml(task.Result).ForEach(_systemProfiles.Add),
				CancellationToken.None,
				TaskContinuationOptions.OnlyOnRanToCompletion,
				TaskScheduler.FromCurrentSynchronizationContext());
		}

		/// <summary>
		/// Writes only the user profiles; system and online profiles are never persisted by this
		/// controller.
		/// </summary>
		public void Save()
		{
			ProfileWriter.Save(_userProfilesFile, _userProfiles.ToList());
		}


		private bool CanStartProfile()
		{
			return _selectedProfile is not null;
		}

		/// <summary>
		/// Any early return or exception still reaches the finally block, which releases every lock
		/// file and clears the busy state.
		/// </summary>
		private async Task StartProfile()
		{
			var profile = _selectedProfile!;
			_view.Busy = true;

			try
			{
				// Null means the query failed and an error was already shown.
				var info = await GetServerInfoAsync(profile);
				if (info is null)
				{
					return;
				}

				if (!info.IsPackageAvailable)
				{
					ShowErrorPopup("Für die Datenbank in diesem Profil ist keine kompatible Paketversion zum Download verfügbar.");
					return;
				}

				// Rejects package names that would resolve outside the download or install folder
				// before any path is built from them.
				if (!IsInsideFolder(AppSettings.BackendDownloadFolder, info.BackendPackage)
					|| !IsInsideFolder(AppSettings.BackendInstallFolder, Path.GetFileNameWithoutExtension(info.BackendPackage)))
				{
					ShowErrorPopup($"Der Paketname '{info.BackendPackage}' ist ungültig.");
					return;
				}

				var starter = new PackageStartController(info.BackendPackage);
				// Installation is skipped when the install folder for this package already exists.
				if (starter.IsInstallationRequired && !await DownloadAndInstallAsync(info.BackendPackage))
				{
					return;
				}

				// The configuration is rewritten before every start, so the backend always
				// connects to the selected profile's database.
				starter.UpdateConfiguration(profile);
				starter.Start();
			}
			catch (Exception ex)
			{
				ShowErrorPopup("Fehler beim Starten des Profils.", ex);
			}
			finally
			{
				LockFile.UnlockAll();
				_view.Busy = false;
			}
		}

		/// <summary>
		/// Each step runs only if the previous one succeeded; the lock is released in every case.
		/// </summary>
		private async Task<bool> DownloadAndInstallAsync(string packageName)
		{
			try
			{
				var isSuccessful = await AcquireLockAsync(packageName);
				if (isSuccessful)
					isSuccessful = await DownloadPackageAsync(packageName);
				if (isSuccessful)
					isSuccessful = await InstallPackageAsync(packageName);

				return isSuccessful;
			}
			finally
			{
				ReleaseLock(packageName);
			}
		}

		/// <summary>
		/// Resolves name against folder and accepts it only if the relative path stays strictly
		/// inside. Example: folder "dl", name "pkg.zip" gives relative "pkg.zip", accepted; name
		/// "..\x.zip" gives "..\x.zip", rejected; an empty name gives ".", rejected; a rooted name
		/// replaces the base in Path.Combine and fails the checks.
		/// </summary>
		private static bool IsInsideFolder(string folder, string name)
		{
			// An empty folder setting is treated as the current directory.
			var basePath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
			var fullPath = Path.GetFullPath(Path.Combine(basePath, name));
			var relative = Path.GetRelativePath(basePath, fullPath);
			return relative != "."
				&& relative != ".."
				&& !relative.StartsWith(".." + Path.DirectorySeparatorChar)
				&& !relative.StartsWith(".." + Path.AltDirectorySeparatorChar)
				&& !Path.IsPathRooted(relative);
		}

		private void ShowErrorPopup(string message, Exception? ex = null)
		{
			new ErrorPopupController
			{
				Message = message,
				Exception = ex
			}.ShowUI();
		}

		private bool ReleaseLock(string packageName)
		{
			var lockController = new PackageLockController(packageName);
			lockController.ReleaseLock();
			return true;
		}

		private async Task<bool> AcquireLockAsync(string packageName)
		{
			var lockController = new PackageLockController(packageName);
			if (!await lockController.AquireLockAsync())
			{
				ShowErrorPopup("Der Installationsprozess kann nicht gestartet werden. Ein anderer Prozess blockiert den Zugriff auf die Sperrdatei.\r\n\r\nVersuche es später noch einmal.");
				return false;
			}
			return true;
		}

		private async Task<bool> InstallPackageAsync(string packageName)
		{
			try
			{
				var installController = new PackageInstallController(packageName);
				if (installController.IsInstallationRequired)
				{
					await installController.InstallPackage();
				}
				return true;
			}
			catch (Exception ex)
			{
				ShowErrorPopup("Fehler beim Installieren des Paketes.", ex);
				return false;
			}
		}

		/// <summary>
		/// Errors are shown here and turned into false, so DownloadAndInstallAsync stops without
		/// throwing.
		/// </summary>
		private async Task<bool> DownloadPackageAsync(string packageName)
		{
			try
			{
				var downloadController = new PackageDownloadController(packageName);
				if (downloadController.IsDownloadRequired)
				{
					await downloadController.DownloadPackage();
				}
				return true;
			}
			catch (Exception ex)
			{
				ShowErrorPopup($"Fehler beim Herunterladen des Paketes '{packageName}'.", ex);
				return false;
			}
		}

		/// <summary>
		/// Any failure connecting to the database or querying the package server becomes a popup
		/// and a null result.
		/// </summary>
		private async Task<ServerInfo?> GetServerInfoAsync(ServerProfile profile)
		{
			try
			{
				var infoController = new ProfileInfoController(profile);
				return await infoController.RequestServerInfoAsync();
			}
			catch (Exception ex)
			{
				ShowErrorPopup("Fehler beim Abruf der Serverinformationen.", ex);
				return null;
			}
		}
	}


	/// <summary>
	/// Downloads into a ".temp" file beside the target and renames it only after success, so a
	/// partial download never appears under the package name that IsDownloadRequired checks.
	/// Example: "pkg.zip" is fetched as "pkg.temp".
	/// </summary>
	internal class PackageDownloadController
	{
		private readonly FileServerContext _fileServerContext;

		private readonly string _packageName;
		private readonly string _localPackageFile;
		private readonly string _localTempFile;

		public PackageDownloadController(string packageName)
		{
			_fileServerContext = new FileServerContext
			{
				Url = AppSettings.PackageServerUrl,
				User = AppSettings.PackageServerUser,
				Password = AppSettings.PackageServerPassword,
				Key = AppSettings.PackageServerKey
			};

			_packageName = packageName;
			_localPackageFile = Path.Combine(AppSettings.BackendDownloadFolder, packageName);
			_localTempFile = Path.ChangeExtension(_localPackageFile, ".temp");
		}

		public string LocalPackageFile => _localPackageFile;

		public bool IsDownloadRequired => !File.Exists(_localPackageFile);

		public async Task DownloadPackage()
		{
			try
			{
				await _fileServerContext.DownloadFileAsync(_packageName, _localTempFile);
				File.Move(_localTempFile, _localPackageFile);
			}
			catch (Exception)
			{
				// Removes the partial file and rethrows, so the caller shows the error.
				File.Delete(_localTempFile);
				throw;
			}
		}
	}

	/// <summary>
	/// Unzips the downloaded package into a folder named after the package without its extension,
	/// e.g. "pkg.zip" into "pkg"; this is the same folder PackageStartController checks and runs
	/// from.
	/// </summary>
	internal class PackageInstallController
	{
		private readonly string _zipFile;
		private readonly string _targetDirectory;

		public PackageInstallController(string packageName)
		{
			var installFolder = AppSettings.BackendInstallFolder;
			var packageFolder = Path.GetFileNameWithoutExtension(packageName)!;

			_zipFile = Path.Combine(AppSettings.BackendDownloadFolder, packageName);
			_targetDirectory = Path.Combine(installFolder, packageFolder);
		}

		public string TargetDirectory => _targetDirectory;

		public bool IsInstallationRequired => !Directory.Exists(_targetDirectory);

		internal async Task InstallPackage()
		{
			// Extraction runs on a worker thread to keep the UI responsive.
			await Task.Run(() =>
			{
				using var fileStream = File.OpenRead(_zipFile);
				using var archive = new ZipArchive(fileStream);
				archive.ExtractToDirectory(_targetDirectory);
			});
		}
	}

	/// <summary>
	/// Guards one package's download and install with a ".lock" file beside the package, e.g.
	/// "pkg.lock" for "pkg.zip".
	/// </summary>
	internal class PackageLockController
	{
		private readonly string _packageName;
		private readonly string _localPackageFile;
		private readonly string _localLockFile;
		/// <summary>
		/// Acquisition gives up after 30 seconds, and AcquireLockAsync then reports that another
		/// process holds the lock.
		/// </summary>
		private readonly TimeSpan _waitForLockTimeout = TimeSpan.FromSeconds(30d);

		public PackageLockController(string packageName)
		{
			_packageName = packageName;
			_localPackageFile = Path.Combine(AppSettings.BackendDownloadFolder, _packageName);
			_localLockFile = Path.ChangeExtension(_localPackageFile, ".lock");
		}

		public async Task<bool> AquireLockAsync()
		{
			return await LockFile.WaitForLockAsync(_localLockFile, _waitForLockTimeout);
		}

		public void ReleaseLock()
		{
			LockFile.Unlock(_localLockFile);
		}
	}

	internal class PackageStartController
	{
		private readonly string _packageName;
		private readonly string _targetDirectory;

		public PackageStartController(string packageName)
		{
			_packageName = packageName;
			_targetDirectory = Path.Combine(AppSettings.BackendInstallFolder, Path.GetFileNameWithoutExtension(packageName)!);
		}

		public string Executable => Path.Combine(_targetDirectory, "ProfiPayBackend.exe");

		public bool IsInstallationRequired => !Directory.Exists(_targetDirectory);

		public void Start()
		{
			Process.Start(Executable);
		}

		/// <summary>
		/// Loads the backend's XML configuration, replaces only the server, user, password and
		/// database parts of the stored connection string, and saves it; other connection keywords
		/// are kept by the builder. A missing connection string node throws, which StartProfile
		/// catches before Start runs.
		/// </summary>
		public void UpdateConfiguration(ServerProfile profile)
		{
			var localAppDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			var appConfigFile = Path.Combine(localAppDataFolder, "CalletiaSES", "profipay", "Config", "App.config");

			EnsureConfigurationFile(appConfigFile);

			var xmlDocument = new XmlDocument();

			xmlDocument.Load(appConfigFile);

			// Selects the value string of the item whose key string is ConnectionString, the same
			// layout EnsureConfigurationFile writes.
			var xpath = "/AppConfig/item[key/string='ConnectionString']/value/string";
			var node = xmlDocument.SelectSingleNode(xpath);
			if (node == null)
			{
				throw new XmlException("Could not locate the node containing the ConnectionString in the configuration file.");
			}

			var builder = new SqlConnectionStringBuilder(node.InnerText)
			{
				DataSource = profile.SqlServer,
				UserID = profile.SqlUser,
				Password = profile.SqlPass,
				InitialCatalog = profile.Database
			};
			node.InnerText = builder.ToString();

			xmlDocument.Save(appConfigFile);
		}

		/// <summary>
		/// Creates the directory and a default configuration only when the file is missing; an
		/// existing file is never overwritten.
		/// </summary>
		private void EnsureConfigurationFile(string filename)
		{
			if (File.Exists(filename))
				return;

			var path = Path.GetDirectoryName(filename);
			if (path is not null)
			{
				Directory.CreateDirectory(path);
			}

			// Each entry becomes an item holding key/string and value/string elements under
			// AppConfig.
			var elements = new Dictionary<string, string>
			{
				{ "ConnectionString", "Data Source=localhost,1433;Initial Catalog=profipay;User ID=ppBE" },
				{ "AppVersion", "0.0.0.0" },
				{ "CreatedOn", $"{DateTime.Now:yyyy-MM-ddTHH:mm:ss}" },
				{ "Culture", "de" }
			}.Select(kvp => new XElement("item",
				new XElement("key", new XElement("string", kvp.Key)),
				new XElement("value", new XElement("string", kvp.Value)
		)));

			var document = new XDocument(
				new XDeclaration("1.0", "utf-8", null),
				new XElement("AppConfig", elements)
			);
			document.Save(filename);
		}
	}

	/// <summary>
	/// Gathers what StartProfile needs to choose a package: identifiers and version from the
	/// profile's database, then the backend version and package name the package server offers for
	/// that database version.
	/// </summary>
	internal class ProfileInfoController
	{
		private readonly FileServerContext _fileServerContext;
		private readonly DatabaseContext _dbContext;

		public ProfileInfoController(ServerProfile profile)
		{
			_fileServerContext = new FileServerContext
			{
				Url = AppSettings.PackageServerUrl,
				User = AppSettings.PackageServerUser,
				Password = AppSettings.PackageServerPassword,
				Key = AppSettings.PackageServerKey
			};

			_dbContext = new DatabaseContext
			{
				Server = profile.SqlServer,
				User = profile.SqlUser,
				Password = profile.SqlPass,
				Database = profile.Database,
			};
		}

		public async Task<ServerInfo> RequestServerInfoAsync()
		{
			// Must connect before the queries below; the database version is read first because
			// both package server calls depend on it.
			await _dbContext.ConnectAsync();
			var iid = await _dbContext.GetInstallationIdAsync();
			var mandant = await _dbContext.GetMandantorAsync();
			var dbVersion = await _dbContext.GetDatabaseVersionAsync();
			var beVersion = await _fileServerContext.GetBackendVersionAsync(dbVersion);
			var packageName = await _fileServerContext.GetBackendPackageNameAsync(dbVersion);

			return new ServerInfo
			{
				IID = iid,
				Mandant = mandant,
				DbVersion = dbVersion,
				BackendVersion = beVersion,
				BackendPackage = packageName,
			};
		}
	}

	/// <summary>
	/// Asks a confirmation question in a modal message box over the active form.
	/// </summary>
	internal class UserQueryController : IController
	{
		public string Title { get; set; } = "Bestätigen...";
		public string Message { get; set; } = "Wollen Sie das wirklich?";
		public bool YesNoQuestion { get; set; }

		public bool Result { get; private set; }

		public void ShowUI()
		{
			var result = MessageBox.Show(
				Form.ActiveForm,
				Message,
				Title,
				YesNoQuestion ? MessageBoxButtons.YesNo : MessageBoxButtons.OKCancel,
				MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button2);

			// Only OK or Yes count as confirmation; closing the box counts as refusal.
			Result = (result == DialogResult.OK || result == DialogResult.Yes);
		}
	}
}

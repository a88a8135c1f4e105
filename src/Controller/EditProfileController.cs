using BackendLauncher.Interfaces;
using BackendLauncher.Models;
using BackendLauncher.Views;
using CommunityToolkit.Mvvm.Input;

namespace BackendLauncher.Controller;

/// <summary>
/// This class realize the popup dialog to edit a profile.
/// </summary>
internal class EditProfileController : IController
{
    private readonly EditProfileView _view;
    private readonly RelayCommand _saveCommand;
    private readonly RelayCommand _cancelCommand;
    private readonly AsyncRelayCommand _testConnectionCommand;

    /// <summary>
    /// True if the profile has been changed.
    /// </summary>
    public bool Changed { get; private set; }

    /// <summary>
    /// Gets or sets the selected profile.
    /// </summary>
    public ServerProfile Profile { get; set; } = new ServerProfile();

    /// <summary>
    /// Constructor
    /// </summary>
    public EditProfileController()
    {
        _saveCommand = new RelayCommand(Save, CanSave);
        _cancelCommand = new RelayCommand(Cancel);
        _testConnectionCommand = new AsyncRelayCommand(TestConnectionAsync, CanTestConnection);
        _view = new EditProfileView
        {
            SaveCommand = _saveCommand,
            CancelCommand = _cancelCommand,
            TestConnectionCommand = _testConnectionCommand
        };
        // Each field edit re-evaluates both commands so the buttons enable as soon as the required
        // fields are filled.
        _view.Profile.PropertyChanged += (s, e) =>
        {
            _saveCommand.NotifyCanExecuteChanged();
            _testConnectionCommand.NotifyCanExecuteChanged();
        };
    }

    /// <summary>
    /// Close the dialog with "Ok".
    /// </summary>
    private void Save()
    {
        _view.DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Checks if any field is not empty or null.
    /// </summary>
    /// <returns>True when all fields contain data.</returns>
    private bool CanSave()
    {
        // Name is required to save, but not to test the connection.
        return _view?.Profile != null &&
            !string.IsNullOrEmpty(_view.Profile.Name) &&
            !string.IsNullOrEmpty(_view.Profile.SqlServer) &&
            !string.IsNullOrEmpty(_view.Profile.SqlUser) &&
            !string.IsNullOrEmpty(_view.Profile.SqlPass) &&
            !string.IsNullOrEmpty(_view.Profile.Database);
    }

    /// <summary>
    /// Close the dialog with "Cancel".
    /// </summary>
    private void Cancel()
    {
        _view.DialogResult = DialogResult.Cancel;
    }

    /// <summary>
    /// Displays the dialog.
    /// </summary>
    public void ShowUI()
    {
        // Edits happen on a copy in the view, so cancelling leaves Profile unchanged.
        _view.Profile.CopyFrom(Profile);
        // Reset each time so a prior OK does not carry over to a cancelled dialog.
        Changed = false;
        if (_view.ShowDialog() == DialogResult.OK)
        {
            // Copied back only on OK; Changed marks that the caller should persist the profile.
            Profile.CopyFrom(_view.Profile);
            Changed = true;
        }
    }

    /// <summary>
    /// Returns true when all relevant fields for database connection are present.
    /// </summary>
    /// <returns>True when all relevant fields for database connection are present.</returns>
    private bool CanTestConnection()
    {
        return _view?.Profile != null &&
            !string.IsNullOrEmpty(_view.Profile.SqlServer) &&
            !string.IsNullOrEmpty(_view.Profile.SqlUser) &&
            !string.IsNullOrEmpty(_view.Profile.SqlPass) &&
            !string.IsNullOrEmpty(_view.Profile.Database);
    }

    /// <summary>
    /// Attempts to retrieve information from the currently displayed connection configuration.
    /// </summary>
    private async Task TestConnectionAsync()
    {
        // Busy is reset in finally so the view is re-enabled even when the request fails.
        _view.Busy = true;
        try
        {
            ProfileInfoController controller = new ProfileInfoController(_view.Profile);
            _view.Info = await controller.RequestServerInfoAsync();
        }
        catch(Exception ex)
        {
            // Errors are shown to the user rather than rethrown, so the dialog stays open.
            new ErrorPopupController { Message = "Fehler beim Abrufen der Datenbankinformationen!", Exception = ex }.ShowUI();
        }
        finally
        {
            _view.Busy = false;
        }
    }
}

using BackendLauncher.Extensions;
using BackendLauncher.Models;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Input;

#pragma warning disable CS8622

namespace BackendLauncher.Views
{
    public partial class MainView : BaseView
    {
        private const int USER_PROFILES_GROUP = 0;
        private const int SYSTEM_PROFILES_GROUP = 1;
        private ObservableCollection<ServerProfile>? _userProfiles;
        private ObservableCollection<ServerProfile>? _systemProfiles;

        #region Getters / Setters
        /// <summary>
        /// UserProfiles setter (ViewModel binding)
        /// </summary>
        public ObservableCollection<ServerProfile>? UserProfiles
        {
            set
            {
                // The same handler is passed on every set so a later reassignment can unsubscribe
                // exactly what was subscribed here.
                UpdateProfiles(value, ref _userProfiles, UserProfiles_CollectionChanged, USER_PROFILES_GROUP);
            }
        }

        /// <summary>
        /// SystemProfiles setter (ViewModel binding)
        /// </summary>
        public ObservableCollection<ServerProfile>? SystemProfiles
        {
            set
            {
                // Uses the system group index, so these rows never mix with the user group even
                // when both collections hold equal names.
                UpdateProfiles(value, ref _systemProfiles, SystemProfiles_CollectionChanged, SYSTEM_PROFILES_GROUP);
            }
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Collection change handler for UserProfiles (for two-way model / view sync)
        /// </summary>
        private void UserProfiles_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            // Any add, remove, replace or reset rebuilds the whole user group rather than patching
            // single rows, so item order always follows the collection.
            LoadProfiles(_userProfiles, USER_PROFILES_GROUP);
        }

        /// <summary>
        /// Collection change handler for SystemProfiles (for two-way model / view sync)
        /// </summary>
        private void SystemProfiles_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            LoadProfiles(_systemProfiles, SYSTEM_PROFILES_GROUP);
        }
        #endregion

        #region Helper methods
        /// <summary>
        /// Updates a profiles collection (deregistering the collection change event handler if already linked
        /// and refreshes the list view
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        /// <param name="eventHandler"></param>
        /// <param name="listViewGroupIndex"></param>
        private void UpdateProfiles(ObservableCollection<ServerProfile>? source,
            ref ObservableCollection<ServerProfile>? target,
            NotifyCollectionChangedEventHandler? eventHandler,
            int listViewGroupIndex
        )
        {
            // Only a different instance swaps the subscription. Assigning the same collection
            // again skips it, so the handler is never attached twice and no group is rebuilt twice
            // per change.
            if (target != source)
            {
                if (target != null)
                {
                    // The old collection is unsubscribed before the reference moves. Otherwise its
                    // later changes would still rebuild this group from the new collection.
                    target.CollectionChanged -= eventHandler;
                }
                target = source;
                if (target != null)
                {
                    target.CollectionChanged += eventHandler;
                }
            }
            // This runs even when the reference did not change, so setting the same collection
            // again forces a refresh of the group.
            LoadProfiles(target, listViewGroupIndex);
        }

        /// <summary>
        /// Reloads a group of profiles
        /// </summary>
        /// <param name="profiles"></param>
        /// <param name="groupIndex"></param>
        private void LoadProfiles(IEnumerable<ServerProfile>? profiles, int groupIndex)
        {
            // ClearGroup runs before the null check, so a null collection still leaves the group
            // with no rows instead of showing stale ones.
            _listviewProfiles.ClearGroup(groupIndex);
            if (profiles == null)
            {
                return;
            }
            // Surrounding spaces are ignored, and whitespace-only text counts as no filter and
            // shows every profile.
            string filterText = _textboxFind.Text.Trim();
            // This is a case-insensitive substring match on the name. For example, "ver" matches
            // "Server A" and "VERSION-2".
            var filteredProfiles = profiles.Where(x => string.IsNullOrEmpty(filterText) || x.Name.IndexOf(filterText, StringComparison.OrdinalIgnoreCase) >= 0);
            // BeginUpdate and EndUpdate bracket the adds so the list repaints once per group, not
            // once per row.
            _listviewProfiles.BeginUpdate();
            foreach (var profile in filteredProfiles)
            {
                _listviewProfiles.Items.Add(CreateListViewItemForProfile(profile, groupIndex));
            }
            _listviewProfiles.EndUpdate();
        }

        /// <summary>
        /// Creates a customized ListViewItem for a given profile
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="groupIndex"></param>
        /// <returns></returns>
        private ListViewItem CreateListViewItemForProfile(ServerProfile profile, int groupIndex)
        {
            // The first subitem stays empty because that column shows only the icon taken from
            // ImageKey.
            return new ListViewItem(new string[]
            {
                string.Empty,
                profile.Name
            })
            {
                // Group index 0 is the user group and 1 is the system group. This order must match
                // the order of the groups added in the designer.
                Group = _listviewProfiles.Groups[groupIndex],
                ImageKey = profile.Icon,
                Tag = profile
            };
        }
        #endregion

        #region Commands to bind
        /// <summary>
        /// Create profile command (press button to create new profile)
        /// </summary>
        public ICommand? CreateProfileCommand
        {
            set => _btnCreateProfile.Command = value;
        }

        /// <summary>
        /// Edit profile command (press button to edit selected profile)
        /// </summary>
        public ICommand? EditProfileCommand
        {
            set => _btnEditProfile.Command = value;
        }

        /// <summary>
        /// Delete profile command (press button to delete selected profile)
        /// </summary>
        public ICommand? DeleteProfileCommand
        {
            set => _btnDeleteProfile.Command = value;
        }

        /// <summary>
        /// Select / deselect profile command
        /// </summary>
        public ICommand? SelectProfileCommand { private get; set; }

        /// <summary>
        /// Refresh profile list command
        /// </summary>
        public ICommand? RefreshListCommand { private get; set; }

        /// <summary>
        /// Sets command to start selected profile
        /// </summary>
        public ICommand? StartProfileCommand
        {
            set => _buttonStart.Command = value;
        }

        /// <summary>
        /// Sets the "busy" indicator binding
        /// </summary>
        public override bool Busy
        {
            get
            {
                return base.Busy;
            }
            set
            {
                _progressBar.Visible = value;
                // The progress bar is shown or hidden before the base state changes, so both stay
                // in step for callers that read Busy.
                base.Busy = value;
            }
        }
        #endregion

        #region Constructor
        public MainView() : base()
        {
            InitializeComponent();
        }
        #endregion

        #region Form overrides
        /// <summary>
        /// On load
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            FillColumnsToWidth();
        }

        /// <summary>
        /// Resize handler
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            FillColumnsToWidth();
        }

        /// <summary>
        /// Fill first column width to control width (minus fixed icon column width)
        /// </summary>
        private void FillColumnsToWidth()
        {
            var targetWidth = _listviewProfiles.Width - _columnIcon.Width;
            // The vertical scrollbar width is always subtracted, even without a scrollbar, so no
            // horizontal scrollbar appears. For example, a 434 px list with a 60 px icon column
            // and a 17 px scrollbar gives the name column 357 px.
            _columnName.Width = targetWidth - SystemInformation.VerticalScrollBarWidth;
        }

        /// <summary>
        /// Keyup handler ( for F5 response )
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            // KeyPreview is on, so F5 reaches the form even while a child control has focus.
            if (e.KeyCode == Keys.F5 && RefreshListCommand != null)
            {
                RefreshListCommand.Execute(null);
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }
        #endregion

        #region Form-Event handlers
        /// <summary>
        /// Profile selection change event handler (fires command with currently selected profile)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _listviewProfiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one item is selected. When nothing is selected, null
            // is sent, which the command treats as a deselect.
            var profile = _listviewProfiles.SelectedItems.Count > 0
                ? _listviewProfiles.SelectedItems[0].Tag as ServerProfile
                : null;
            SelectProfileCommand?.Execute(profile);
        }

        /// <summary>
        /// Selects a certain profile in the listview
        /// </summary>
        /// <param name="profile"></param>
        public void SelectProfile(ServerProfile? profile)
        {
            if (profile == null)
            {
                _listviewProfiles.SelectedItems.Clear();
                _listviewProfiles.Focus();
                return;
            }

            for (int i = 0; i < _listviewProfiles.Items.Count; i++)
            {
                // The match is by reference on Tag. A profile that is equal but a separate
                // instance is not found, and nothing is selected.
                if (_listviewProfiles.Items[i].Tag == profile)
                {
                    // Setting Selected again is skipped so SelectedIndexChanged does not fire the
                    // select command a second time.
                    if (!_listviewProfiles.Items[i].Selected)
                    {
                        _listviewProfiles.Items[i].Selected = true;
                    }
                    _listviewProfiles.EnsureVisible(i);
                    _listviewProfiles.Focus();
                    break;
                }
            }
        }

        /// <summary>
        /// Double-click on a profile calls the button start
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _listviewProfiles_DoubleClick(object sender, EventArgs e)
        {
            // Going through the button keeps double-click subject to the start command's
            // CanExecute and the button's enabled state.
            _buttonStart.PerformClick();
        }

        /// <summary>
        /// Keyup handler for enter calls the button start on the selected profile
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _listviewProfiles_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                _buttonStart.PerformClick();
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Handles the text change in the filter textbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _textboxFind_TextChanged(object sender, EventArgs e)
        {
            // Both groups are rebuilt because the filter applies to user and system profiles
            // alike.
            LoadProfiles(_userProfiles, USER_PROFILES_GROUP);
            LoadProfiles(_systemProfiles, SYSTEM_PROFILES_GROUP);
        }

        /// <summary>
        /// Keyup handler for filter textbox (for enter to select first item in list)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _textboxFind_KeyUp(object sender, KeyEventArgs e)
        {
            // An empty filter leaves Enter alone, so pressing it does not jump into the list.
            if (e.KeyCode == Keys.Enter && _textboxFind.Text.Length > 0)
            {
                SelectFirstItem();
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Selects the first item in the profile list and sets focus to list
        /// </summary>
        private void SelectFirstItem()
        {
            if (_listviewProfiles.Items.Count > 0)
            {
                // Items[0] is the first item in the Items collection, which is the one selected.
                _listviewProfiles.Items[0].Selected = true;
                _listviewProfiles.EnsureVisible(0);
                _listviewProfiles.Focus();
            }
        }

        /// <summary>
        /// Click on the clear button in the filter textbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _btnClearFind_Click(object sender, EventArgs e)
        {
            _textboxFind.Clear();
            _textboxFind.Focus();
        }
        #endregion

        #region Mutex signal handler
        /// <summary>
        /// Aquired mutex signal from other instance of applications overridden to reload profile list
        /// </summary>
        /// <param name="e"></param>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // The list is refreshed only when another instance has signalled, not on every
            // activation.
            if (Mutex.Default.Signal)
            {
                RefreshListCommand?.Execute(null);
            }
        }
        #endregion
    }
}

/*
 * Edits a server profile in a dialog: the form's text boxes and icon picker are bound to a
 * ServerProfile, a label is bound to a ServerInfo, and the three buttons run commands supplied by
 * the caller. The constructor fills the icon list before binding, so the combo box already holds
 * the icon keys when the Icon binding is made.
 */
using BackendLauncher.Extensions;
using BackendLauncher.Models;
using System.Windows.Input;

namespace BackendLauncher.Views
{
    public partial class EditProfileView : BaseView
    {
        private ServerProfile _Profile;
        public ServerProfile Profile
        {
            get { return _Profile; }
            set        
            {
                // The controls are bound to the incoming profile before it is stored, and each
                // binding uses OnPropertyChanged, so edits reach the profile on every keystroke
                // rather than on leaving the field.
                _comboBoxIcon.BindProperty(c => c.Text, value, e => e.Icon, DataSourceUpdateMode.OnPropertyChanged);
                _textBoxName.BindProperty(c => c.Text, value, e => e.Name, DataSourceUpdateMode.OnPropertyChanged);
                _textBoxServer.BindProperty(c => c.Text, value, e => e.SqlServer, DataSourceUpdateMode.OnPropertyChanged);
                _textBoxUser.BindProperty(c => c.Text, value, e => e.SqlUser, DataSourceUpdateMode.OnPropertyChanged);
                _textBoxPass.BindProperty(c => c.Text, value, e => e.SqlPass, DataSourceUpdateMode.OnPropertyChanged);
                _textBoxDatabase.BindProperty(c => c.Text, value, e => e.Database, DataSourceUpdateMode.OnPropertyChanged);
                _Profile = value; 
            }
        }

        private ServerInfo _Info;
        public ServerInfo Info
        {
            get => _Info;
            set
            {
                _labelInfo.BindProperty(c => c.Text, value, e => e.Text, DataSourceUpdateMode.OnPropertyChanged);
                _Info = value;
            }
        }

        /// <summary>
        /// Write-only; assigning hands the command to the Save button, which also carries
        /// DialogResult.OK from the designer.
        /// </summary>
        public ICommand SaveCommand
        {
            set => _btnSave.Command = value;
        }

        public ICommand CancelCommand
        {
            set => _btnCancel.Command = value;
        }

        public ICommand TestConnectionCommand
        {
            set => _btnTest.Command = value;
        }

        public EditProfileView() 
        {
            InitializeComponent();
            FillIconComboBox();
            // Fresh Profile and Info objects give the bindings a source even before a caller
            // assigns its own.
            Profile = new ServerProfile();
            Info = new ServerInfo();
        }
        
        private void FillIconComboBox()
        {
            // Removes the designer's single entry so the list comes only from the image list's
            // keys.
            _comboBoxIcon.Items.Clear();
            _comboBoxIcon.DataSource = _listIcons.Images.Keys;
            _comboBoxIcon.SelectedIndex = 0;
        }

        private void _comboBoxIcon_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();

            // A negative index means there is no item to draw, so only the background is painted.
            if (e.Index < 0)
                return;

            String text = _comboBoxIcon.Items[e.Index].ToString();
            // Item and image share the index because the items are the image list's own keys.
            Image? image = _listIcons.Images[e.Index];
            Int32 x = e.Bounds.Left;
            Int32 y = e.Bounds.Top;

            using (SolidBrush brush = new SolidBrush(e.State.HasFlag(DrawItemState.Selected) ? SystemColors.HighlightText : _comboBoxIcon.ForeColor))
            {
                // The text starts 4 pixels past the icon, which is drawn at half size from x + 4.
                e.Graphics.DrawString(text, _comboBoxIcon.Font, brush, x + 8 + image.Width / 2, y);
                // For a 32-pixel image, the icon is drawn 16 by 16 at x + 4, and the text starts
                // at x + 24.
                e.Graphics.DrawImage(image, x + 4, y, image.Width / 2, image.Height / 2);
            }
        }
    }
}

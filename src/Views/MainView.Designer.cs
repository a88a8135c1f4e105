namespace BackendLauncher.Views
{
    partial class MainView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null!;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainView));
            ListViewGroup listViewGroup1 = new ListViewGroup("Benutzerprofile", HorizontalAlignment.Left);
            ListViewGroup listViewGroup2 = new ListViewGroup("Systemprofile", HorizontalAlignment.Left);
            ListViewItem listViewItem1 = new ListViewItem(new string[] { "", "Profilename", "6.17.18" }, "star");
            ListViewItem listViewItem2 = new ListViewItem(new string[] { "", "Profilename", "6.18.0" }, "wrench");
            _panelActions = new Panel();
            _buttonStart = new Button();
            _buttonIcons = new ImageList(components);
            _btnDeleteProfile = new Button();
            _btnEditProfile = new Button();
            _btnCreateProfile = new Button();
            _listviewProfiles = new ListView();
            _columnIcon = new ColumnHeader();
            _columnName = new ColumnHeader();
            _listIcons = new ImageList(components);
            _toolTip = new ToolTip(components);
            _progressBar = new ProgressBar();
            _panelFilter = new Panel();
            _textboxFind = new TextBox();
            _labelFilter = new Label();
            _btnClearFind = new Button();
            _panelActions.SuspendLayout();
            _panelFilter.SuspendLayout();
            SuspendLayout();
            // 
            // _panelActions
            // 
            _panelActions.Controls.Add(_buttonStart);
            _panelActions.Controls.Add(_btnDeleteProfile);
            _panelActions.Controls.Add(_btnEditProfile);
            _panelActions.Controls.Add(_btnCreateProfile);
            _panelActions.Dock = DockStyle.Bottom;
            _panelActions.Location = new Point(0, 449);
            _panelActions.Name = "_panelActions";
            _panelActions.Padding = new Padding(8);
            _panelActions.Size = new Size(434, 62);
            _panelActions.TabIndex = 3;
            // 
            // _buttonStart
            // 
            _buttonStart.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            _buttonStart.ImageKey = "control_play_blue.png";
            _buttonStart.ImageList = _buttonIcons;
            _buttonStart.Location = new Point(240, 8);
            _buttonStart.Name = "_buttonStart";
            _buttonStart.Size = new Size(186, 46);
            _buttonStart.TabIndex = 0;
            _buttonStart.Text = "Start";
            _buttonStart.TextAlign = ContentAlignment.MiddleRight;
            _buttonStart.TextImageRelation = TextImageRelation.ImageBeforeText;
            _toolTip.SetToolTip(_buttonStart, "Soldevo Backend mit dem ausgewählten Profil starten");
            _buttonStart.UseVisualStyleBackColor = true;
            // 
            // _buttonIcons
            // 
            _buttonIcons.ColorDepth = ColorDepth.Depth32Bit;
            _buttonIcons.ImageStream = (ImageListStreamer)resources.GetObject("_buttonIcons.ImageStream");
            _buttonIcons.TransparentColor = Color.Transparent;
            _buttonIcons.Images.SetKeyName(0, "add.png");
            _buttonIcons.Images.SetKeyName(1, "cog_edit.png");
            _buttonIcons.Images.SetKeyName(2, "control_play_blue.png");
            _buttonIcons.Images.SetKeyName(3, "delete.png");
            // 
            // _btnDeleteProfile
            // 
            _btnDeleteProfile.Dock = DockStyle.Left;
            _btnDeleteProfile.Enabled = false;
            _btnDeleteProfile.FlatAppearance.BorderSize = 0;
            _btnDeleteProfile.FlatStyle = FlatStyle.Flat;
            _btnDeleteProfile.ImageKey = "delete.png";
            _btnDeleteProfile.ImageList = _buttonIcons;
            _btnDeleteProfile.Location = new Point(96, 8);
            _btnDeleteProfile.Name = "_btnDeleteProfile";
            _btnDeleteProfile.Size = new Size(44, 46);
            _btnDeleteProfile.TabIndex = 3;
            _btnDeleteProfile.TextAlign = ContentAlignment.MiddleLeft;
            _toolTip.SetToolTip(_btnDeleteProfile, "Profil löschen...");
            // 
            // _btnEditProfile
            // 
            _btnEditProfile.Dock = DockStyle.Left;
            _btnEditProfile.Enabled = false;
            _btnEditProfile.FlatAppearance.BorderSize = 0;
            _btnEditProfile.FlatStyle = FlatStyle.Flat;
            _btnEditProfile.ImageKey = "cog_edit.png";
            _btnEditProfile.ImageList = _buttonIcons;
            _btnEditProfile.Location = new Point(52, 8);
            _btnEditProfile.Name = "_btnEditProfile";
            _btnEditProfile.Size = new Size(44, 46);
            _btnEditProfile.TabIndex = 2;
            _btnEditProfile.TextAlign = ContentAlignment.MiddleLeft;
            _toolTip.SetToolTip(_btnEditProfile, "Profil bearbeiten...");
            // 
            // _btnCreateProfile
            // 
            _btnCreateProfile.Dock = DockStyle.Left;
            _btnCreateProfile.Enabled = false;
            _btnCreateProfile.FlatAppearance.BorderSize = 0;
            _btnCreateProfile.FlatStyle = FlatStyle.Flat;
            _btnCreateProfile.ImageKey = "add.png";
            _btnCreateProfile.ImageList = _buttonIcons;
            _btnCreateProfile.Location = new Point(8, 8);
            _btnCreateProfile.Name = "_btnCreateProfile";
            _btnCreateProfile.Size = new Size(44, 46);
            _btnCreateProfile.TabIndex = 1;
            _btnCreateProfile.TextAlign = ContentAlignment.MiddleLeft;
            _toolTip.SetToolTip(_btnCreateProfile, "Neues Profil hinzufügen...");
            // 
            // _listviewProfiles
            // 
            _listviewProfiles.BorderStyle = BorderStyle.None;
            _listviewProfiles.Columns.AddRange(new ColumnHeader[] { _columnIcon, _columnName });
            _listviewProfiles.Dock = DockStyle.Fill;
            _listviewProfiles.FullRowSelect = true;
            _listviewProfiles.GridLines = true;
            listViewGroup1.Header = "Benutzerprofile";
            listViewGroup1.Name = "PersonalProfiles";
            listViewGroup2.Header = "Systemprofile";
            listViewGroup2.Name = "SystemProfiles";
            _listviewProfiles.Groups.AddRange(new ListViewGroup[] { listViewGroup1, listViewGroup2 });
            _listviewProfiles.HeaderStyle = ColumnHeaderStyle.None;
            listViewItem1.Group = listViewGroup1;
            listViewItem2.Group = listViewGroup2;
            _listviewProfiles.Items.AddRange(new ListViewItem[] { listViewItem1, listViewItem2 });
            _listviewProfiles.LargeImageList = _listIcons;
            _listviewProfiles.Location = new Point(0, 43);
            _listviewProfiles.MultiSelect = false;
            _listviewProfiles.Name = "_listviewProfiles";
            _listviewProfiles.Size = new Size(434, 390);
            _listviewProfiles.SmallImageList = _listIcons;
            _listviewProfiles.TabIndex = 1;
            _listviewProfiles.UseCompatibleStateImageBehavior = false;
            _listviewProfiles.View = View.Details;
            _listviewProfiles.SelectedIndexChanged += _listviewProfiles_SelectedIndexChanged;
            _listviewProfiles.DoubleClick += _listviewProfiles_DoubleClick;
            _listviewProfiles.KeyUp += _listviewProfiles_KeyUp;
            // 
            // _columnIcon
            // 
            _columnIcon.Text = "";
            // 
            // _columnName
            // 
            _columnName.Text = "Name";
            _columnName.Width = 320;
            // 
            // _listIcons
            // 
            _listIcons.ColorDepth = ColorDepth.Depth32Bit;
            _listIcons.ImageStream = (ImageListStreamer)resources.GetObject("_listIcons.ImageStream");
            _listIcons.TransparentColor = Color.Transparent;
            _listIcons.Images.SetKeyName(0, "star");
            _listIcons.Images.SetKeyName(1, "wrench");
            _listIcons.Images.SetKeyName(2, "black");
            _listIcons.Images.SetKeyName(3, "blue");
            _listIcons.Images.SetKeyName(4, "purple");
            _listIcons.Images.SetKeyName(5, "pink");
            _listIcons.Images.SetKeyName(6, "red");
            _listIcons.Images.SetKeyName(7, "orange");
            _listIcons.Images.SetKeyName(8, "yellow");
            _listIcons.Images.SetKeyName(9, "green");
            _listIcons.Images.SetKeyName(10, "white");
            _listIcons.Images.SetKeyName(11, "box");
            _listIcons.Images.SetKeyName(12, "clock");
            _listIcons.Images.SetKeyName(13, "connect");
            _listIcons.Images.SetKeyName(14, "database");
            _listIcons.Images.SetKeyName(15, "delete");
            _listIcons.Images.SetKeyName(16, "disk");
            _listIcons.Images.SetKeyName(17, "error");
            _listIcons.Images.SetKeyName(18, "factory");
            _listIcons.Images.SetKeyName(19, "play");
            _listIcons.Images.SetKeyName(20, "stop");
            _listIcons.Images.SetKeyName(21, "cloud");
            // 
            // _progressBar
            // 
            _progressBar.Dock = DockStyle.Bottom;
            _progressBar.Location = new Point(0, 433);
            _progressBar.MarqueeAnimationSpeed = 8;
            _progressBar.Name = "_progressBar";
            _progressBar.Size = new Size(434, 16);
            _progressBar.Style = ProgressBarStyle.Marquee;
            _progressBar.TabIndex = 2;
            _progressBar.Visible = false;
            // 
            // _panelFilter
            // 
            _panelFilter.BackColor = SystemColors.Info;
            _panelFilter.Controls.Add(_textboxFind);
            _panelFilter.Controls.Add(_labelFilter);
            _panelFilter.Controls.Add(_btnClearFind);
            _panelFilter.Dock = DockStyle.Top;
            _panelFilter.ForeColor = SystemColors.InfoText;
            _panelFilter.Location = new Point(0, 0);
            _panelFilter.Name = "_panelFilter";
            _panelFilter.Padding = new Padding(8);
            _panelFilter.Size = new Size(434, 43);
            _panelFilter.TabIndex = 0;
            // 
            // _textboxFind
            // 
            _textboxFind.BorderStyle = BorderStyle.FixedSingle;
            _textboxFind.Dock = DockStyle.Fill;
            _textboxFind.Location = new Point(64, 8);
            _textboxFind.Name = "_textboxFind";
            _textboxFind.Size = new Size(329, 27);
            _textboxFind.TabIndex = 1;
            _textboxFind.TextChanged += _textboxFind_TextChanged;
            _textboxFind.KeyUp += _textboxFind_KeyUp;
            // 
            // _labelFilter
            // 
            _labelFilter.Dock = DockStyle.Left;
            _labelFilter.Location = new Point(8, 8);
            _labelFilter.Name = "_labelFilter";
            _labelFilter.Padding = new Padding(4, 0, 4, 0);
            _labelFilter.Size = new Size(56, 27);
            _labelFilter.TabIndex = 0;
            _labelFilter.Text = "Filter";
            _labelFilter.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _btnClearFind
            // 
            _btnClearFind.Dock = DockStyle.Right;
            _btnClearFind.FlatAppearance.BorderSize = 0;
            _btnClearFind.FlatStyle = FlatStyle.Flat;
            _btnClearFind.Location = new Point(393, 8);
            _btnClearFind.MinimumSize = new Size(0, 22);
            _btnClearFind.Name = "_btnClearFind";
            _btnClearFind.Size = new Size(33, 27);
            _btnClearFind.TabIndex = 2;
            _btnClearFind.Text = "×";
            _btnClearFind.UseVisualStyleBackColor = true;
            _btnClearFind.Click += _btnClearFind_Click;
            // 
            // MainView
            // 
            AutoScaleDimensions = new SizeF(8F, 20F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(434, 511);
            Controls.Add(_listviewProfiles);
            Controls.Add(_progressBar);
            Controls.Add(_panelActions);
            Controls.Add(_panelFilter);
            Icon = (Icon)resources.GetObject("$this.Icon");
            KeyPreview = true;
            MaximizeBox = false;
            MinimumSize = new Size(450, 550);
            Name = "MainView";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Soldevo Backend Launcher";
            _panelActions.ResumeLayout(false);
            _panelFilter.ResumeLayout(false);
            _panelFilter.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private Panel _panelActions;
        private Button _buttonStart;
        private ListView _listviewProfiles;
        private ColumnHeader _columnIcon;
        private ColumnHeader _columnName;
        private ImageList _listIcons;
        private Button _btnDeleteProfile;
        private Button _btnEditProfile;
        private Button _btnCreateProfile;
        private ImageList _buttonIcons;
        private ToolTip _toolTip;
        private ProgressBar _progressBar;
        private Panel _panelFilter;
        private TextBox _textboxFind;
        private Label _labelFilter;
        private Button _btnClearFind;
    }
}

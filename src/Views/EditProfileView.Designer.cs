namespace BackendLauncher.Views
{
    partial class EditProfileView
    {
        private System.Windows.Forms.Panel _panelFooter;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TextBox _textBoxPass;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox _textBoxUser;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox _textBoxServer;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox _textBoxName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button _btnTest;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnSave;
        private System.Windows.Forms.Label _labelInfo;
        private System.Windows.Forms.Label _labelIcon;
        private System.Windows.Forms.ComboBox _comboBoxIcon;
        private System.Windows.Forms.ImageList _listIcons;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox _textBoxDatabase;
        private System.Windows.Forms.Label label6;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditProfileView));
            _panelFooter = new Panel();
            _btnSave = new Button();
            _btnCancel = new Button();
            _comboBoxIcon = new ComboBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            _textBoxDatabase = new TextBox();
            label6 = new Label();
            _labelIcon = new Label();
            _labelInfo = new Label();
            _btnTest = new Button();
            _textBoxPass = new TextBox();
            label5 = new Label();
            _textBoxUser = new TextBox();
            label4 = new Label();
            _textBoxServer = new TextBox();
            label3 = new Label();
            _textBoxName = new TextBox();
            label2 = new Label();
            _listIcons = new ImageList(components);
            _panelFooter.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // _panelFooter
            // 
            _panelFooter.Controls.Add(_btnSave);
            _panelFooter.Controls.Add(_btnCancel);
            _panelFooter.Dock = DockStyle.Bottom;
            _panelFooter.Location = new Point(0, 411);
            _panelFooter.Name = "_panelFooter";
            _panelFooter.Padding = new Padding(8);
            _panelFooter.Size = new Size(384, 50);
            _panelFooter.TabIndex = 1;
            // 
            // _btnSave
            // 
            _btnSave.DialogResult = DialogResult.OK;
            _btnSave.Dock = DockStyle.Right;
            _btnSave.Location = new Point(120, 8);
            _btnSave.MinimumSize = new Size(0, 22);
            _btnSave.Name = "_btnSave";
            _btnSave.Size = new Size(128, 34);
            _btnSave.TabIndex = 0;
            _btnSave.Text = "Speichern";
            _btnSave.UseVisualStyleBackColor = true;
            // 
            // _btnCancel
            // 
            _btnCancel.DialogResult = DialogResult.Cancel;
            _btnCancel.Dock = DockStyle.Right;
            _btnCancel.Location = new Point(248, 8);
            _btnCancel.MinimumSize = new Size(0, 22);
            _btnCancel.Name = "_btnCancel";
            _btnCancel.Size = new Size(128, 34);
            _btnCancel.TabIndex = 1;
            _btnCancel.Text = "Abbrechen";
            _btnCancel.UseVisualStyleBackColor = true;
            // 
            // _comboBoxIcon
            // 
            _comboBoxIcon.DrawMode = DrawMode.OwnerDrawFixed;
            _comboBoxIcon.DropDownStyle = ComboBoxStyle.DropDownList;
            _comboBoxIcon.FormattingEnabled = true;
            _comboBoxIcon.ItemHeight = 32;
            _comboBoxIcon.Items.AddRange(new object[] { "star" });
            _comboBoxIcon.Location = new Point(119, 7);
            _comboBoxIcon.Name = "_comboBoxIcon";
            _comboBoxIcon.Size = new Size(257, 38);
            _comboBoxIcon.TabIndex = 1;
            _comboBoxIcon.DrawItem += _comboBoxIcon_DrawItem;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.BackColor = SystemColors.Window;
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 70F));
            tableLayoutPanel1.Controls.Add(_textBoxDatabase, 1, 5);
            tableLayoutPanel1.Controls.Add(label6, 0, 5);
            tableLayoutPanel1.Controls.Add(_comboBoxIcon, 1, 0);
            tableLayoutPanel1.Controls.Add(_labelIcon, 0, 0);
            tableLayoutPanel1.Controls.Add(_labelInfo, 0, 7);
            tableLayoutPanel1.Controls.Add(_btnTest, 0, 6);
            tableLayoutPanel1.Controls.Add(_textBoxPass, 1, 4);
            tableLayoutPanel1.Controls.Add(label5, 0, 4);
            tableLayoutPanel1.Controls.Add(_textBoxUser, 1, 3);
            tableLayoutPanel1.Controls.Add(label4, 0, 3);
            tableLayoutPanel1.Controls.Add(_textBoxServer, 1, 2);
            tableLayoutPanel1.Controls.Add(label3, 0, 2);
            tableLayoutPanel1.Controls.Add(_textBoxName, 1, 1);
            tableLayoutPanel1.Controls.Add(label2, 0, 1);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.Padding = new Padding(4);
            tableLayoutPanel1.RowCount = 8;
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.Size = new Size(384, 411);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // _textBoxDatabase
            // 
            _textBoxDatabase.Dock = DockStyle.Fill;
            _textBoxDatabase.Location = new Point(120, 192);
            _textBoxDatabase.Margin = new Padding(4);
            _textBoxDatabase.Name = "_textBoxDatabase";
            _textBoxDatabase.Size = new Size(256, 27);
            _textBoxDatabase.TabIndex = 11;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Dock = DockStyle.Fill;
            label6.Location = new Point(8, 192);
            label6.Margin = new Padding(4);
            label6.Name = "label6";
            label6.Size = new Size(104, 27);
            label6.TabIndex = 10;
            label6.Text = "Datenbank";
            label6.TextAlign = ContentAlignment.MiddleRight;
            // 
            // _labelIcon
            // 
            _labelIcon.AutoSize = true;
            _labelIcon.Dock = DockStyle.Fill;
            _labelIcon.Location = new Point(8, 8);
            _labelIcon.Margin = new Padding(4);
            _labelIcon.Name = "_labelIcon";
            _labelIcon.Size = new Size(104, 36);
            _labelIcon.TabIndex = 0;
            _labelIcon.Text = "Icon";
            _labelIcon.TextAlign = ContentAlignment.MiddleRight;
            // 
            // _labelInfo
            // 
            _labelInfo.BorderStyle = BorderStyle.FixedSingle;
            tableLayoutPanel1.SetColumnSpan(_labelInfo, 2);
            _labelInfo.Dock = DockStyle.Fill;
            _labelInfo.Location = new Point(7, 274);
            _labelInfo.Name = "_labelInfo";
            _labelInfo.Size = new Size(370, 133);
            _labelInfo.TabIndex = 0;
            // 
            // _btnTest
            // 
            _btnTest.BackColor = SystemColors.Control;
            tableLayoutPanel1.SetColumnSpan(_btnTest, 2);
            _btnTest.Dock = DockStyle.Fill;
            _btnTest.Location = new Point(12, 231);
            _btnTest.Margin = new Padding(8);
            _btnTest.Name = "_btnTest";
            _btnTest.Size = new Size(360, 35);
            _btnTest.TabIndex = 12;
            _btnTest.Text = "Testen";
            _btnTest.UseVisualStyleBackColor = false;
            // 
            // _textBoxPass
            // 
            _textBoxPass.Dock = DockStyle.Fill;
            _textBoxPass.Location = new Point(120, 157);
            _textBoxPass.Margin = new Padding(4);
            _textBoxPass.Name = "_textBoxPass";
            _textBoxPass.PasswordChar = '•';
            _textBoxPass.Size = new Size(256, 27);
            _textBoxPass.TabIndex = 9;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Dock = DockStyle.Fill;
            label5.Location = new Point(8, 157);
            label5.Margin = new Padding(4);
            label5.Name = "label5";
            label5.Size = new Size(104, 27);
            label5.TabIndex = 8;
            label5.Text = "Password";
            label5.TextAlign = ContentAlignment.MiddleRight;
            // 
            // _textBoxUser
            // 
            _textBoxUser.Dock = DockStyle.Fill;
            _textBoxUser.Location = new Point(120, 122);
            _textBoxUser.Margin = new Padding(4);
            _textBoxUser.Name = "_textBoxUser";
            _textBoxUser.Size = new Size(256, 27);
            _textBoxUser.TabIndex = 7;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Dock = DockStyle.Fill;
            label4.Location = new Point(8, 122);
            label4.Margin = new Padding(4);
            label4.Name = "label4";
            label4.Size = new Size(104, 27);
            label4.TabIndex = 6;
            label4.Text = "Username";
            label4.TextAlign = ContentAlignment.MiddleRight;
            // 
            // _textBoxServer
            // 
            _textBoxServer.Dock = DockStyle.Fill;
            _textBoxServer.Location = new Point(120, 87);
            _textBoxServer.Margin = new Padding(4);
            _textBoxServer.Name = "_textBoxServer";
            _textBoxServer.Size = new Size(256, 27);
            _textBoxServer.TabIndex = 5;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Dock = DockStyle.Fill;
            label3.Location = new Point(8, 87);
            label3.Margin = new Padding(4);
            label3.Name = "label3";
            label3.Size = new Size(104, 27);
            label3.TabIndex = 4;
            label3.Text = "Server";
            label3.TextAlign = ContentAlignment.MiddleRight;
            // 
            // _textBoxName
            // 
            _textBoxName.Dock = DockStyle.Fill;
            _textBoxName.Location = new Point(120, 52);
            _textBoxName.Margin = new Padding(4);
            _textBoxName.Name = "_textBoxName";
            _textBoxName.Size = new Size(256, 27);
            _textBoxName.TabIndex = 3;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Dock = DockStyle.Fill;
            label2.Location = new Point(8, 52);
            label2.Margin = new Padding(4);
            label2.Name = "label2";
            label2.Size = new Size(104, 27);
            label2.TabIndex = 2;
            label2.Text = "Name";
            label2.TextAlign = ContentAlignment.MiddleRight;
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
            // EditProfileView
            // 
            AutoScaleDimensions = new SizeF(8F, 20F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(384, 461);
            Controls.Add(tableLayoutPanel1);
            Controls.Add(_panelFooter);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "EditProfileView";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Profil bearbeiten...";
            _panelFooter.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}

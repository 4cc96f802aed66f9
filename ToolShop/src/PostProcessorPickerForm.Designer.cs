using System;
using System.ComponentModel;
using System.IO;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Generic;

public sealed class PostProcessorPickerForm : Form
{
    private static string[] extensions = new string[] { StringResources.GetString(1984244688), StringResources.GetString(1984244674) };

    private string currentDirectory;

    public PostProcessorPickerForm()
    {
        this.InitializeComponent();
    }

    private string GetDirectory()
    {
        var form = this;
        return form.currentDirectory;
    }

    private void SetDirectory(string directory)
    {
        this.currentDirectory = directory;
        this.folderLabel.Text = ShortenPath(directory, 30);
    }

    private static IEnumerable<string> FindFiles(string directory, string patterns)
    {
        return patterns.Split(new char[] { '|' }).SelectMany(pattern => Directory.GetFiles(directory, pattern)).OrderBy(file => file);
    }

    private void FileListClick(object sender, EventArgs e)
    {
    }

    private IContainer components;
    private ListBox fileListBox;
    private TextBox fileNameTextBox;
    private Label fileNameLabel;
    private Button okButton;
    private Button cancelButton;
    private Button editButton;
    private Button browseFolderButton;
    private Label folderLabel;

    public string exportExtension = SettingsData.Globals.PostProcessorExportExt;

    private void RefreshFileList()
    {
        if (!Directory.Exists(this.GetDirectory()))
        {
            if (Directory.Exists(Path.Combine(SettingsData.Globals.ToolShopDir, StringResources.GetString(1984242774))))
                this.SetDirectory(Path.Combine(SettingsData.Globals.ToolShopDir, StringResources.GetString(1984242774)));
            else
                this.SetDirectory(SettingsData.Globals.ToolShopDir);
        }
        this.fileListBox.BeginUpdate();
        this.fileListBox.Items.Clear();
        var patterns = string.Join(StringResources.GetString(1984242778), extensions);
        foreach (var file in FindFiles(this.GetDirectory(), StringResources.GetString(1984242753) + patterns))
            this.fileListBox.Items.Add(Path.GetFileName(file));
        this.fileListBox.EndUpdate();
    }

    private void OkButtonClick(object sender, EventArgs e)
    {
        var fileName = this.fileNameTextBox.Text;
        if (File.Exists(fileName) && extensions.Contains(Path.GetExtension(fileName)))
        {
            SettingsData.Globals.PostProcessorFile = fileName;
            if (this.exportExtension == string.Empty)
            {
                var settings = ArtManagedLibrary.PostProcessorSettings.FromFile(this.fileNameTextBox.Text);
                SettingsData.Globals.PostProcessorExportExt = settings.OutputFileExt;
            }
        }
        this.Close();
    }

    private void CancelButtonClick(object sender, EventArgs e)
    {
        this.Close();
    }

    public static string ShortenPath(string path, int maxLength)
    {
        var directory = Path.GetDirectoryName(path);
        if (directory == null || directory.Length - 3 < maxLength)
            return path;
        string pattern = StringResources.GetString(1984259710) + (int)(maxLength * 0.5) + StringResources.GetString(1984259681) + (int)(maxLength * 0.5) + StringResources.GetString(1984259664);
        if (Regex.IsMatch(path, pattern))
            return Regex.Replace(path, pattern, StringResources.GetString(1984259636));
        return path;
    }

    private void EditButtonClick(object sender, EventArgs e)
    {
        Path.GetFullPath(this.fileNameTextBox.Text);
        if (File.Exists(this.fileNameTextBox.Text))
        {
            var settings = ArtManagedLibrary.PostProcessorSettings.FromFile(this.fileNameTextBox.Text);
            var editor = new PostProcessorForm(settings, null);
            editor.ShowDialog(this);
            this.SetDirectory(Path.GetDirectoryName(editor.OriginalSettings.OpenedFileName));
            this.fileNameTextBox.Text = editor.OriginalSettings.OpenedFileName;
            SettingsData.Globals.PostProcessorFile = editor.OriginalSettings.OpenedFileName;
            SettingsData.Globals.PostProcessorExportExt = editor.OriginalSettings.OutputFileExt;
            this.exportExtension = editor.OriginalSettings.OutputFileExt;
            this.RefreshFileList();
            this.fileNameTextBox.SelectionStart = this.fileNameTextBox.Text.Length;
        }
        else
            ArtMessageBox.MessageBoxEx.Show(StringResources.GetString(1984242761) + Environment.NewLine + StringResources.GetString(1984242715), StringResources.GetString(1984242936), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.fileListBox = new ListBox();
        this.fileNameTextBox = new TextBox();
        this.fileNameLabel = new Label();
        this.okButton = new Button();
        this.cancelButton = new Button();
        this.editButton = new Button();
        this.browseFolderButton = new Button();
        this.folderLabel = new Label();
        this.SuspendLayout();
        this.fileListBox.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
        this.fileListBox.FormattingEnabled = true;
        this.fileListBox.IntegralHeight = false;
        this.fileListBox.Items.AddRange(new object[] { StringResources.GetString(1984242899) });
        this.fileListBox.Location = new System.Drawing.Point(12, 78);
        this.fileListBox.Name = StringResources.GetString(1984242869);
        this.fileListBox.Size = new System.Drawing.Size(353, 241);
        this.fileListBox.TabIndex = 5;
        this.fileListBox.SelectedIndexChanged += (sender, e) =>
        {
            if (this.fileListBox.SelectedItem == null)
                return;
            this.fileNameTextBox.Text = Path.Combine(this.GetDirectory(), this.fileListBox.SelectedItem.ToString());
            this.fileNameTextBox.SelectionStart = this.fileNameTextBox.Text.Length;
            exportExtension = string.Empty;
        };
        this.fileListBox.Click += this.FileListClick;
        this.fileNameTextBox.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
        this.fileNameTextBox.Location = new System.Drawing.Point(12, 23);
        this.fileNameTextBox.Name = StringResources.GetString(1984242854);
        this.fileNameTextBox.Size = new System.Drawing.Size(353, 20);
        this.fileNameTextBox.TabIndex = 2;
        this.fileNameLabel.AutoSize = true;
        this.fileNameLabel.Location = new System.Drawing.Point(9, 7);
        this.fileNameLabel.Name = StringResources.GetString(1984262109);
        this.fileNameLabel.Size = new System.Drawing.Size(126, 13);
        this.fileNameLabel.TabIndex = 0;
        this.fileNameLabel.Text = StringResources.GetString(1984242832);
        this.okButton.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
        this.okButton.Location = new System.Drawing.Point(181, 325);
        this.okButton.Name = StringResources.GetString(1984256321);
        this.okButton.Size = new System.Drawing.Size(89, 22);
        this.okButton.TabIndex = 6;
        this.okButton.Text = StringResources.GetString(1984243057);
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.Click += this.OkButtonClick;
        this.cancelButton.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
        this.cancelButton.Location = new System.Drawing.Point(276, 325);
        this.cancelButton.Name = StringResources.GetString(1984262048);
        this.cancelButton.Size = new System.Drawing.Size(89, 22);
        this.cancelButton.TabIndex = 7;
        this.cancelButton.Text = StringResources.GetString(1984261534);
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += this.CancelButtonClick;
        this.editButton.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
        this.editButton.Location = new System.Drawing.Point(276, 2);
        this.editButton.Name = StringResources.GetString(1984243047);
        this.editButton.Size = new System.Drawing.Size(89, 22);
        this.editButton.TabIndex = 1;
        this.editButton.Text = StringResources.GetString(1984243049);
        this.editButton.UseVisualStyleBackColor = true;
        this.editButton.Visible = false;
        this.editButton.Click += this.EditButtonClick;
        this.browseFolderButton.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
        this.browseFolderButton.BackColor = System.Drawing.Color.Transparent;
        this.browseFolderButton.Location = new System.Drawing.Point(273, 52);
        this.browseFolderButton.Name = StringResources.GetString(1984243038);
        this.browseFolderButton.Size = new System.Drawing.Size(89, 22);
        this.browseFolderButton.TabIndex = 4;
        this.browseFolderButton.Text = StringResources.GetString(1984243022);
        this.browseFolderButton.UseVisualStyleBackColor = false;
        this.browseFolderButton.Click += (sender, e) =>
        {
            var dialog = new System.Windows.Forms.FolderBrowserDialog();
            dialog.ShowNewFolderButton = false;
            dialog.Description = StringResources.GetString(1984244625);
            dialog.SelectedPath = this.GetDirectory();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.SetDirectory(dialog.SelectedPath);
                this.RefreshFileList();
            }
        };
        this.folderLabel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
        this.folderLabel.BackColor = System.Drawing.Color.Gainsboro;
        this.folderLabel.BorderStyle = BorderStyle.FixedSingle;
        this.folderLabel.Location = new System.Drawing.Point(12, 47);
        this.folderLabel.Name = StringResources.GetString(1984243006);
        this.folderLabel.Size = new System.Drawing.Size(353, 32);
        this.folderLabel.TabIndex = 3;
        this.folderLabel.Text = StringResources.GetString(1984242986);
        this.folderLabel.TextAlign = ContentAlignment.MiddleLeft;
        this.AutoScaleDimensions = new System.Drawing.SizeF(96.0f, 96.0f);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.AutoSize = true;
        this.ClientSize = new System.Drawing.Size(377, 359);
        this.ControlBox = false;
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.browseFolderButton);
        this.Controls.Add(this.editButton);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.fileNameLabel);
        this.Controls.Add(this.fileNameTextBox);
        this.Controls.Add(this.fileListBox);
        this.Controls.Add(this.folderLabel);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.Name = StringResources.GetString(1984242947);
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = StringResources.GetString(1984243172);
        Load += (sender, e) =>
        {
            SettingsData.Globals.ResetCurrentDirectory();
            this.fileNameTextBox.Text = SettingsData.Globals.PostProcessorFile;
            if (!File.Exists(this.fileNameTextBox.Text))
                this.fileNameTextBox.Text = StringResources.GetString(1984244663);
            this.SetDirectory(Path.GetDirectoryName(SettingsData.Globals.PostProcessorFile));
            this.RefreshFileList();
            this.fileNameTextBox.SelectionStart = this.fileNameTextBox.Text.Length;
        };
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}

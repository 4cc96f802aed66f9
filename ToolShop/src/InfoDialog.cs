/*
 * Builds a fixed-size dialog with a picture above four labels and a read-only multiline text box,
 * none given text here. F1 opens the help file's keyword index at "Interlock".
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class InfoDialog : global::System.Windows.Forms.Form {
	public InfoDialog() {
		this.InitializeComponent();
	}
	/// <summary>
	/// Wired to HelpRequested rather than to a button, so it runs when the user presses F1.
	/// </summary>
	private void InterlockAboutButtonClicked(object sender, HelpEventArgs e) {
		global::System.Windows.Forms.Help.ShowHelp(this, "OiltanksProfessional.chm", global::System.Windows.Forms.HelpNavigator.KeywordIndex, "Interlock");
		return;
	}
	protected override void Dispose(bool disposing) {
		if (disposing && this.components != null) {
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}
	private void InitializeComponent() {
		this.infoTableLayoutPanel = new global::System.Windows.Forms.TableLayoutPanel();
		this.interlockViewPictureBox = new global::System.Windows.Forms.PictureBox();
		this.versionLabel = new global::System.Windows.Forms.Label();
		this.serialNumCaption = new global::System.Windows.Forms.Label();
		this.composingical0Label = new global::System.Windows.Forms.Label();
		this.composingical1Label = new global::System.Windows.Forms.Label();
		this.okButton = new global::System.Windows.Forms.Button();
		this.interlockInputSettingsTextBox = new global::System.Windows.Forms.TextBox();
		this.infoTableLayoutPanel.SuspendLayout();
		((global::System.ComponentModel.ISupportInitialize)(this.interlockViewPictureBox)).BeginInit();
		this.SuspendLayout();
		this.infoTableLayoutPanel.ColumnCount = 2;
		this.infoTableLayoutPanel.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 48.90961f));
		this.infoTableLayoutPanel.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 51.09039f));
		this.infoTableLayoutPanel.Controls.Add(this.interlockViewPictureBox, 0, 0);
		this.infoTableLayoutPanel.Controls.Add(this.versionLabel, 0, 1);
		this.infoTableLayoutPanel.Controls.Add(this.serialNumCaption, 0, 2);
		this.infoTableLayoutPanel.Controls.Add(this.composingical0Label, 0, 3);
		this.infoTableLayoutPanel.Controls.Add(this.composingical1Label, 0, 4);
		this.infoTableLayoutPanel.Controls.Add(this.okButton, 1, 5);
		this.infoTableLayoutPanel.Controls.Add(this.interlockInputSettingsTextBox, 1, 1);
		this.infoTableLayoutPanel.Dock = global::System.Windows.Forms.DockStyle.Fill;
		this.infoTableLayoutPanel.Location = new global::System.Drawing.Point(10, 9);
		this.infoTableLayoutPanel.Name = "infoTableLayoutPanel";
		this.infoTableLayoutPanel.RowCount = 6;
		this.infoTableLayoutPanel.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 196f));
		this.infoTableLayoutPanel.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 28f));
		this.infoTableLayoutPanel.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 28f));
		this.infoTableLayoutPanel.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 28f));
		this.infoTableLayoutPanel.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 28f));
		this.infoTableLayoutPanel.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 28f));
		this.infoTableLayoutPanel.Size = new global::System.Drawing.Size(523, 336);
		this.infoTableLayoutPanel.TabIndex = 0;
		this.infoTableLayoutPanel.SetColumnSpan(this.interlockViewPictureBox, 2);
		this.interlockViewPictureBox.Dock = global::System.Windows.Forms.DockStyle.Fill;
		this.interlockViewPictureBox.Image = ImageResources.GetBitmap31();
		this.interlockViewPictureBox.Location = new global::System.Drawing.Point(3, 3);
		this.interlockViewPictureBox.Name = "interlockViewPictureBox";
		this.interlockViewPictureBox.Size = new global::System.Drawing.Size(517, 190);
		this.interlockViewPictureBox.TabIndex = 12;
		this.interlockViewPictureBox.TabStop = false;
		this.versionLabel.Dock = global::System.Windows.Forms.DockStyle.Fill;
		this.versionLabel.Location = new global::System.Drawing.Point(6, 202);
		this.versionLabel.Margin = new global::System.Windows.Forms.Padding(6, 6, 3, 0);
		this.versionLabel.MaximumSize = new global::System.Drawing.Size(0, 17);
		this.versionLabel.Name = "versionLabel";
		this.versionLabel.Size = new global::System.Drawing.Size(246, 17);
		this.versionLabel.TabIndex = 19;
		this.versionLabel.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
		this.serialNumCaption.Dock = global::System.Windows.Forms.DockStyle.Fill;
		this.serialNumCaption.Location = new global::System.Drawing.Point(6, 230);
		this.serialNumCaption.Margin = new global::System.Windows.Forms.Padding(6, 6, 3, 0);
		this.serialNumCaption.MaximumSize = new global::System.Drawing.Size(0, 17);
		this.serialNumCaption.Name = "serialNumCaption";
		this.serialNumCaption.Size = new global::System.Drawing.Size(246, 17);
		this.serialNumCaption.TabIndex = 0;
		this.serialNumCaption.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
		this.composingical0Label.Dock = global::System.Windows.Forms.DockStyle.Fill;
		this.composingical0Label.Location = new global::System.Drawing.Point(6, 258);
		this.composingical0Label.Margin = new global::System.Windows.Forms.Padding(6, 6, 3, 0);
		this.composingical0Label.MaximumSize = new global::System.Drawing.Size(0, 17);
		this.composingical0Label.Name = "composingical0Label";
		this.composingical0Label.Size = new global::System.Drawing.Size(246, 17);
		this.composingical0Label.TabIndex = 21;
		this.composingical0Label.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
		this.composingical1Label.Dock = global::System.Windows.Forms.DockStyle.Fill;
		this.composingical1Label.Location = new global::System.Drawing.Point(6, 286);
		this.composingical1Label.Margin = new global::System.Windows.Forms.Padding(6, 6, 3, 0);
		this.composingical1Label.MaximumSize = new global::System.Drawing.Size(0, 17);
		this.composingical1Label.Name = "composingical1Label";
		this.composingical1Label.Size = new global::System.Drawing.Size(246, 17);
		this.composingical1Label.TabIndex = 22;
		this.composingical1Label.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
		this.okButton.Anchor = (global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right);
		this.okButton.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
		this.okButton.Location = new global::System.Drawing.Point(440, 313);
		this.okButton.Name = "okButton";
		this.okButton.Size = new global::System.Drawing.Size(80, 20);
		this.okButton.TabIndex = 24;
		this.okButton.Text = "OK";
		this.interlockInputSettingsTextBox.Dock = global::System.Windows.Forms.DockStyle.Fill;
		this.interlockInputSettingsTextBox.HideSelection = false;
		this.interlockInputSettingsTextBox.Location = new global::System.Drawing.Point(261, 199);
		this.interlockInputSettingsTextBox.Margin = new global::System.Windows.Forms.Padding(6, 3, 3, 3);
		this.interlockInputSettingsTextBox.Multiline = true;
		this.interlockInputSettingsTextBox.Name = "interlockInputSettingsTextBox";
		this.interlockInputSettingsTextBox.ReadOnly = true;
		this.infoTableLayoutPanel.SetRowSpan(this.interlockInputSettingsTextBox, 4);
		this.interlockInputSettingsTextBox.Size = new global::System.Drawing.Size(259, 106);
		this.interlockInputSettingsTextBox.TabIndex = 23;
		this.interlockInputSettingsTextBox.TabStop = false;
		this.AcceptButton = this.okButton;
		this.AutoScaleDimensions = new global::System.Drawing.SizeF(96F,96F);
		this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Dpi;
		this.AutoSize = true;
		this.ClientSize = new global::System.Drawing.Size(543,354);
		this.Controls.Add(this.infoTableLayoutPanel);
		this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "InfoDialog";
		this.Padding = new global::System.Windows.Forms.Padding(10, 9, 10, 9);
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Interlock Component";
		this.HelpRequested += new global::System.Windows.Forms.HelpEventHandler(this.InterlockAboutButtonClicked);
		this.infoTableLayoutPanel.ResumeLayout(false);
		this.infoTableLayoutPanel.PerformLayout();
		((global::System.ComponentModel.ISupportInitialize)(this.interlockViewPictureBox)).EndInit();
		this.ResumeLayout(false);
	}
	private global::System.ComponentModel.IContainer components;
	private global::System.Windows.Forms.TableLayoutPanel infoTableLayoutPanel;
	private global::System.Windows.Forms.PictureBox interlockViewPictureBox;
	private global::System.Windows.Forms.Label versionLabel;
	private global::System.Windows.Forms.Label serialNumCaption;
	private global::System.Windows.Forms.Label composingical0Label;
	private global::System.Windows.Forms.Label composingical1Label;
	private global::System.Windows.Forms.TextBox interlockInputSettingsTextBox;
	/// <summary>
	/// Its DialogResult is Cancel, so Enter or a click closes the dialog with Cancel.
	/// </summary>
	private global::System.Windows.Forms.Button okButton;
}

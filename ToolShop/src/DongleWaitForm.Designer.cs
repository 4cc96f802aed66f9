using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using ToolShop;

public sealed class DongleWaitForm : Form
{
    private FormMain mainForm;
    private bool cancelled;
    private ArtControlLibrary.DeviceListener deviceListener;

    public DongleWaitForm(FormMain owner)
    {
        this.InitializeComponent();
        this.mainForm = owner;
        this.deviceListener = new ArtControlLibrary.DeviceListener();
        this.deviceListener.OnDeviceArrived += (sender, e) =>
        {
            var parent = SettingsData.Globals.MdiParent;
            var form = this;
            parent.Invoke(new ThreadStart(form.CheckDongle));
        };
        this.deviceListener.OnDeviceRemoved += this.HandleDeviceRemoved;
        this.Controls.Add(this.deviceListener);
    }

    public bool IsCancelled()
    {
        var form = this;
        return form.cancelled;
    }

    public void HandleDeviceRemoved(object sender, EventArgs e)
    {
        var parent = SettingsData.Globals.MdiParent;
        var form = this;
        parent.Invoke(new ThreadStart(form.ClearStatus));
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private IContainer components;
    private System.Windows.Forms.Button okButton;
    private System.Windows.Forms.Label messageLabel;
    private System.Windows.Forms.GroupBox keyGroupBox;
    private System.Windows.Forms.Label statusLabel;

    private void OkButtonClick(object sender, EventArgs e)
    {
        this.cancelled = true;
        this.Close();
    }

    private void InitializeComponent()
    {
        this.okButton = new System.Windows.Forms.Button();
        this.messageLabel = new System.Windows.Forms.Label();
        this.keyGroupBox = new System.Windows.Forms.GroupBox();
        this.statusLabel = new System.Windows.Forms.Label();
        this.keyGroupBox.SuspendLayout();
        this.SuspendLayout();
        this.okButton.Anchor = AnchorStyles.Top;
        this.okButton.DialogResult = DialogResult.Abort;
        this.okButton.Location = new System.Drawing.Point(112, 227);
        this.okButton.Name = StringResources.GetString(1984259222);
        this.okButton.Size = new System.Drawing.Size(94, 23);
        this.okButton.TabIndex = 0;
        this.okButton.Text = StringResources.GetString(1984259205);
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.Click += this.OkButtonClick;
        this.messageLabel.Location = new System.Drawing.Point(6, 16);
        this.messageLabel.Name = StringResources.GetString(1984259440);
        this.messageLabel.Size = new System.Drawing.Size(282, 156);
        this.messageLabel.TabIndex = 1;
        this.messageLabel.Text = StringResources.GetString(1984259439);
        this.keyGroupBox.Controls.Add(this.statusLabel);
        this.keyGroupBox.Controls.Add(this.messageLabel);
        this.keyGroupBox.Location = new System.Drawing.Point(12, 12);
        this.keyGroupBox.Name = StringResources.GetString(1984261699);
        this.keyGroupBox.Size = new System.Drawing.Size(294, 209);
        this.keyGroupBox.TabIndex = 2;
        this.keyGroupBox.TabStop = false;
        this.statusLabel.Location = new System.Drawing.Point(6, 183);
        this.statusLabel.Name = StringResources.GetString(1984260133);
        this.statusLabel.Size = new System.Drawing.Size(282, 23);
        this.statusLabel.TabIndex = 2;
        this.AutoScaleDimensions = new System.Drawing.SizeF(96.0f, 96.0f);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.AutoSize = true;
        this.CancelButton = this.okButton;
        this.ClientSize = new System.Drawing.Size(318, 262);
        this.ControlBox = false;
        this.Controls.Add(this.keyGroupBox);
        this.Controls.Add(this.okButton);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = StringResources.GetString(1984259353);
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = StringResources.GetString(1984261349);
        this.TopMost = true;
        this.keyGroupBox.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    private void CheckDongle()
    {
        this.statusLabel.Text = StringResources.GetString(1984260313);
        this.statusLabel.Invalidate();
        Application.DoEvents();
        var keys = this.mainForm.CheckIfDonglePresent(false);
        if (keys != null)
        {
            this.statusLabel.Text = string.Empty;
            this.Close();
        }
        else
        {
            this.statusLabel.Text = StringResources.GetString(1984260272);
        }
    }

    private void ClearStatus()
    {
        var form = this;
        form.statusLabel.Text = string.Empty;
        var current = this;
        current.statusLabel.Invalidate();
        Application.DoEvents();
    }
}

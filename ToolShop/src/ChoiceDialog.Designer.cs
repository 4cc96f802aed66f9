using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class ChoiceDialog : Form
{
    private IContainer components;

    public ChoiceDialog()
    {
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private System.Windows.Forms.Button firstChoiceButton;
    private System.Windows.Forms.Button secondChoiceButton;

    private void InitializeComponent()
    {
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(ChoiceDialog));
        this.firstChoiceButton = new System.Windows.Forms.Button();
        this.secondChoiceButton = new System.Windows.Forms.Button();
        this.SuspendLayout();
        this.firstChoiceButton.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
        this.firstChoiceButton.DialogResult = DialogResult.Yes;
        this.firstChoiceButton.Font = new System.Drawing.Font(StringResources.GetString(1984262136), 12.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.firstChoiceButton.Image = (Image)resources.GetObject(StringResources.GetString(1984258763));
        this.firstChoiceButton.Location = new System.Drawing.Point(12, 12);
        this.firstChoiceButton.Name = StringResources.GetString(1984258728);
        this.firstChoiceButton.Size = new System.Drawing.Size(212, 187);
        this.firstChoiceButton.TabIndex = 0;
        this.firstChoiceButton.Text = StringResources.GetString(1984258699);
        this.firstChoiceButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
        this.firstChoiceButton.TextImageRelation = TextImageRelation.ImageAboveText;
        this.firstChoiceButton.UseVisualStyleBackColor = true;
        this.secondChoiceButton.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
        this.secondChoiceButton.DialogResult = DialogResult.No;
        this.secondChoiceButton.Font = new System.Drawing.Font(StringResources.GetString(1984262136), 12.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.secondChoiceButton.Image = (Image)resources.GetObject(StringResources.GetString(1984258913));
        this.secondChoiceButton.Location = new System.Drawing.Point(242, 12);
        this.secondChoiceButton.Name = StringResources.GetString(1984258887);
        this.secondChoiceButton.Size = new System.Drawing.Size(212, 187);
        this.secondChoiceButton.TabIndex = 1;
        this.secondChoiceButton.Text = StringResources.GetString(1984258867);
        this.secondChoiceButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
        this.secondChoiceButton.TextImageRelation = TextImageRelation.ImageAboveText;
        this.secondChoiceButton.UseVisualStyleBackColor = true;
        this.AutoScaleDimensions = new System.Drawing.SizeF(96.0f, 96.0f);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.AutoSize = true;
        this.ClientSize = new System.Drawing.Size(466, 224);
        this.ControlBox = false;
        this.Controls.Add(this.secondChoiceButton);
        this.Controls.Add(this.firstChoiceButton);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = StringResources.GetString(1984258858);
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = StringResources.GetString(1984258819);
        this.ResumeLayout(false);
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Shows an exception that reached the top of the program: its message, and its full text below.
/// </summary>
public sealed class ErrorDialog : Form
{
    private readonly TextBox detailsBox;

    public ErrorDialog(Exception error)
    {
        Text = Application.ProductName + " - Error";
        StartPosition = FormStartPosition.CenterParent;
        ClientSize = new Size(560, 320);
        MinimizeBox = false;
        ShowInTaskbar = false;

        Label messageLabel = new Label();
        messageLabel.Dock = DockStyle.Top;
        messageLabel.Height = 48;
        messageLabel.Padding = new Padding(8);
        messageLabel.Text = error.Message;

        detailsBox = new TextBox();
        detailsBox.Dock = DockStyle.Fill;
        detailsBox.Multiline = true;
        detailsBox.ReadOnly = true;
        detailsBox.ScrollBars = ScrollBars.Both;
        detailsBox.WordWrap = false;
        detailsBox.Text = error.ToString();

        Button closeButton = new Button();
        closeButton.Text = "&Close";
        closeButton.DialogResult = DialogResult.OK;
        closeButton.Dock = DockStyle.Bottom;

        // The Fill box is added first because docking starts from the last-added control. The
        // button and label take their edges, and the box fills what remains.
        Controls.Add(detailsBox);
        Controls.Add(messageLabel);
        Controls.Add(closeButton);
        // Enter and Esc both close through the one button, with result OK.
        AcceptButton = closeButton;
        CancelButton = closeButton;
    }
}

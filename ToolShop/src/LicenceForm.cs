using System.Drawing;
using System.Windows.Forms;
using CaldaRen;
using ToolShop;

/// <summary>
/// Shown at start-up when neither a dongle nor a licence file was found. OK asks for a trial
/// licence over the web, Retry looks for a dongle or licence again, Cancel ends the program.
/// </summary>
public sealed class LicenceForm : Form
{
    public LicenceForm(FormMain owner)
    {
        Owner = owner;
        Text = "Toolshop Licensing";
        StartPosition = FormStartPosition.CenterScreen;
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        ShowInTaskbar = false;
        ClientSize = new Size(440, 200);

        Label message = new Label();
        message.Location = new Point(12, 12);
        message.Size = new Size(416, 90);
        message.Text = "No dongle and no licence for this computer were found." + "\r\n\r\n" +
            "Insert the dongle and choose Retry, or ask for a trial licence.";

        TextBox machineId = new TextBox();
        machineId.Location = new Point(12, 108);
        machineId.Size = new Size(416, 20);
        machineId.ReadOnly = true;
        machineId.Text = LicenceSecurity.GetMachineIdHex(LicenceSecurity.CurrentDongleSerial);

        Button trial = new Button();
        trial.Text = "&Trial licence";
        trial.DialogResult = DialogResult.OK;
        trial.Location = new Point(12, 160);
        trial.Size = new Size(120, 28);

        Button retry = new Button();
        retry.Text = "&Retry";
        retry.DialogResult = DialogResult.Retry;
        retry.Location = new Point(186, 160);
        retry.Size = new Size(110, 28);

        Button exit = new Button();
        exit.Text = "E&xit";
        exit.DialogResult = DialogResult.Cancel;
        exit.Location = new Point(318, 160);
        exit.Size = new Size(110, 28);

        Controls.AddRange(new Control[] { message, machineId, trial, retry, exit });
        AcceptButton = retry;
        CancelButton = exit;
    }
}

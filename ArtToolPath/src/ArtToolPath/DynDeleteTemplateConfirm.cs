using System;
using System.Drawing;
using System.Windows.Forms;

namespace ArtToolPath
{
    /// <summary>
    /// Asks whether to delete the named template: Yes or No.
    /// </summary>
    public class DynDeleteTemplateConfirm : Form
    {
        /// <summary>
        /// A null name shows as empty quotes. Enter gives Yes and Escape gives No. Closing from the
        /// title bar returns Cancel, which a caller testing for Yes treats as No.
        /// </summary>
        public DynDeleteTemplateConfirm(string templateName)
        {
            Text = "Delete Template";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 90);
            Label question = new Label();
            question.SetBounds(12, 12, 296, 36);
            question.Text = "Delete the template \"" + templateName + "\"?";
            Button yes = new Button();
            yes.Text = "Yes";
            yes.DialogResult = DialogResult.Yes;
            yes.SetBounds(152, 56, 75, 24);
            Button no = new Button();
            no.Text = "No";
            no.DialogResult = DialogResult.No;
            no.SetBounds(233, 56, 75, 24);
            Controls.AddRange(new Control[] { question, yes, no });
            AcceptButton = yes;
            CancelButton = no;
        }
    }
}

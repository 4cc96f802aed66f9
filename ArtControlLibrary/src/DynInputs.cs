using System;
using System.Drawing;
using System.Windows.Forms;

namespace ArtControlLibrary
{
    /// <summary>Small dialog asking for one number, under a prompt (Title).</summary>
    public class DynNumberInput : Form
    {
        public NumericUpDown numericUpDown = new NumericUpDown();
        private readonly Label titleLabel = new Label();

        public DynNumberInput()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(260, 100);
            titleLabel.SetBounds(12, 8, 236, 18);
            numericUpDown.SetBounds(12, 32, 236, 22);
            // The full decimal range means no assigned Value can fall outside Minimum or Maximum,
            // which would otherwise make the setter throw.
            numericUpDown.Minimum = decimal.MinValue;
            numericUpDown.Maximum = decimal.MaxValue;
            // Typed numbers show three decimals. The int constructor sets this to zero.
            numericUpDown.DecimalPlaces = 3;
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(92, 66, 75, 24);
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(173, 66, 75, 24);
            Controls.AddRange(new Control[] { titleLabel, numericUpDown, ok, cancel });
            // Enter presses OK and Esc presses Cancel. Each button's DialogResult closes the modal
            // dialog with that result.
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Whole-number variant. The parameterless constructor runs first, so the layout and the
        /// full range are already set when Value is assigned.
        /// </summary>
        public DynNumberInput(int value) : this()
        {
            DecimalPlaces = 0;
            Value = value;
        }

        /// <summary>The prompt shown above the number.</summary>
        public string Title
        {
            get { return titleLabel.Text; }
            set { titleLabel.Text = value; }
        }

        public decimal Value
        {
            get { return numericUpDown.Value; }
            set { numericUpDown.Value = value; }
        }

        public int DecimalPlaces
        {
            get { return numericUpDown.DecimalPlaces; }
            set { numericUpDown.DecimalPlaces = value; }
        }
    }

    /// <summary>Small dialog asking for a text in a mask.</summary>
    public class DynMaskedStringInput : Form
    {
        public MaskedTextBox maskedTextBox = new MaskedTextBox();

        public DynMaskedStringInput()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(260, 76);
            maskedTextBox.SetBounds(12, 12, 236, 22);
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(92, 42, 75, 24);
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(173, 42, 75, 24);
            Controls.AddRange(new Control[] { maskedTextBox, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// The text follows the box's TextMaskFormat, which callers can change through the public
        /// maskedTextBox field.
        /// </summary>
        public string Value
        {
            get { return maskedTextBox.Text; }
            set { maskedTextBox.Text = value; }
        }
    }

    /// <summary>A notice with a "do not show again" box.</summary>
    public static class DynNotifySupressionDialog
    {
        /// <summary>Shows the notice; true when the user asked not to see it again.</summary>
        public static bool Show(string message, string title)
        {
            using (Form form = new Form())
            {
                form.Text = title;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MaximizeBox = false;
                form.MinimizeBox = false;
                form.ShowInTaskbar = false;
                form.ClientSize = new Size(380, 130);
                Label label = new Label();
                label.SetBounds(12, 12, 356, 60);
                label.Text = message;
                CheckBox suppress = new CheckBox();
                suppress.SetBounds(12, 80, 250, 22);
                suppress.Text = "Do not show this message again";
                Button ok = new Button();
                ok.Text = "OK";
                ok.DialogResult = DialogResult.OK;
                ok.SetBounds(293, 96, 75, 24);
                form.Controls.AddRange(new Control[] { label, suppress, ok });
                form.AcceptButton = ok;
                // The dialog result is not used, so the box's state is returned however the notice
                // was closed.
                form.ShowDialog();
                // This is read before the using block disposes the form and its controls.
                return suppress.Checked;
            }
        }
    }
}

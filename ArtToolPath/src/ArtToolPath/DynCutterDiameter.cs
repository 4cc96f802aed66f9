using System;
using System.Drawing;
using System.Windows.Forms;
using SettingsData.Toolpathing;

namespace ArtToolPath
{
    /// <summary>
    /// Asks for the cutter diameter the drawing is checked against, and on which side of open
    /// contours the cutter runs.
    /// </summary>
    public class DynCutterDiameter : Form
    {
        private readonly NumericUpDown diameterInput = new NumericUpDown();
        private readonly ComboBox offsetComboBox = new ComboBox();

        public DynCutterDiameter()
        {
            Text = "Check Drawing";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(300, 110);
            Label diameterLabel = new Label();
            diameterLabel.Text = "Cutter diameter:";
            diameterLabel.SetBounds(12, 14, 120, 20);
            diameterInput.SetBounds(140, 12, 148, 22);
            diameterInput.DecimalPlaces = 3;
            diameterInput.Minimum = 0;
            diameterInput.Maximum = 100000;
            Label offsetLabel = new Label();
            offsetLabel.Text = "Open contours:";
            offsetLabel.SetBounds(12, 44, 120, 20);
            offsetComboBox.SetBounds(140, 42, 148, 22);
            offsetComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            // The items are the enum values themselves, so OpenContourOffset can cast SelectedItem
            // straight back.
            foreach (ToolpathOffset offset in Enum.GetValues(typeof(ToolpathOffset)))
                offsetComboBox.Items.Add(offset);
            offsetComboBox.SelectedItem = ToolpathOffset.Centre;
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(132, 78, 75, 24);
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(213, 78, 75, 24);
            Controls.AddRange(new Control[] { diameterLabel, diameterInput, offsetLabel, offsetComboBox, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public double CutterDiameter
        {
            get { return (double)diameterInput.Value; }
            // NumericUpDown.Value throws outside Minimum to Maximum, so the value is clamped
            // first: 250000 becomes 100000 and -2.5 becomes 0. NaN, or a double beyond decimal's
            // range, throws OverflowException at the cast.
            set { diameterInput.Value = Math.Max(diameterInput.Minimum, Math.Min(diameterInput.Maximum, (decimal)value)); }
        }

        public ToolpathOffset OpenContourOffset
        {
            // DropDownList allows no typed text and the constructor selects Centre, so there is an
            // item for the unboxing cast to read.
            get { return (ToolpathOffset)offsetComboBox.SelectedItem; }
            set { offsetComboBox.SelectedItem = value; }
        }
    }
}

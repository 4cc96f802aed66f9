using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SettingsData;

namespace ArtControlLibrary
{
    /// <summary>
    /// Settings of the output cut order: whether it overrides the drawing's order, and the order of
    /// the sort criteria. SaveSettings stores them in Ordering.
    /// </summary>
    public class OverrideCutOrder : UserControl
    {
        private readonly CheckBox overrideCheckBox = new CheckBox();
        private readonly ListBox preferenceList = new ListBox();
        private readonly Button upButton = new Button();
        private readonly Button downButton = new Button();

        public OverrideCutOrder()
        {
            overrideCheckBox.Text = "Override cut order";
            overrideCheckBox.SetBounds(4, 4, 300, 22);
            // Values are read from Ordering only here; later changes to Ordering show only in a
            // new instance.
            overrideCheckBox.Checked = Ordering.OverrideCutOrder;
            preferenceList.SetBounds(4, 30, 300, 100);
            foreach (OutputOrderingEnum preference in Ordering.OuputOrderingPreferences)
            {
                preferenceList.Items.Add(preference);
            }
            upButton.Text = "Up";
            upButton.SetBounds(312, 30, 70, 24);
            upButton.Click += (sender, e) => Move(-1);
            downButton.Text = "Down";
            downButton.SetBounds(312, 58, 70, 24);
            downButton.Click += (sender, e) => Move(1);
            Controls.AddRange(new Control[] { overrideCheckBox, preferenceList, upButton, downButton });
        }

        /// <summary>
        /// A step of -1 moves up and +1 moves down. Nothing happens with no selection or at either
        /// end.
        /// </summary>
        private void Move(int step)
        {
            int index = preferenceList.SelectedIndex;
            int target = index + step;
            if (index < 0 || target < 0 || target >= preferenceList.Items.Count)
            {
                return;
            }
            // For example, in [A,B,C] with B selected, Down removes B to give [A,C], then inserts
            // at 2 to give [A,C,B]. Reselecting lets repeated clicks keep moving the same item.
            object item = preferenceList.Items[index];
            preferenceList.Items.RemoveAt(index);
            preferenceList.Items.Insert(target, item);
            preferenceList.SelectedIndex = target;
        }

        public void SaveSettings()
        {
            Ordering.OverrideCutOrder = overrideCheckBox.Checked;
            // The cast holds because only OutputOrderingEnum values are ever added.
            Ordering.OuputOrderingPreferences = preferenceList.Items.Cast<OutputOrderingEnum>().ToArray();
        }
    }
}

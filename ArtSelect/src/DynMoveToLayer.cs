using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using ArtDataSet;
using ArtDisplay;
using SettingsData;

namespace ArtSelect
{
    public partial class DynMoveToLayer : Form
    {
        ArtTSDataBase m_dataset;
        /// <summary>
        /// Starts false, and FormClosing cancels any close but Cancel's while it is false. Only a
        /// passing validation or the Cancel button sets it true.
        /// </summary>
        bool isOKtoClose;

        public DynMoveToLayer(ArtTSDataBase dataset)
        {
            this.m_dataset = dataset;
            InitializeComponent();
        }

        private void DynMoveToLayer_Load(object sender, EventArgs e)
        {
            List<string> usedLayersList = new List<string>();
            // add all layer names to list, no dupes, then sort
            foreach (Entity ent in this.m_dataset.Selection)
            {
                // Names are upper-cased so that layers differing only in case are listed once.
                if (!usedLayersList.Contains(ent.Layer.ToUpper()))
                    usedLayersList.Add(ent.Layer.ToUpper());
                // Holes and open contours of a top-level outer shape may use layers other than the
                // shape's own, so their layers are listed too.
                if (ent.IsOutsideShape && ent.OutsideShape == null)
                {
                    ClosedShape shape = ent as ClosedShape;
                    if (shape != null)
                    {
                        foreach (ClosedShape hole in shape.Holes)
                        {
                            if (!usedLayersList.Contains(hole.Layer.ToUpper()))
                                usedLayersList.Add(hole.Layer.ToUpper());
                        }
                        foreach (OpenContour open in shape.OpenContours)
                        {
                            if (!usedLayersList.Contains(open.Layer.ToUpper()))
                                usedLayersList.Add(open.Layer.ToUpper());
                        }
                    }
                }
            }
            usedLayersList.Sort();
            this.usedLayersTextBox.Lines = usedLayersList.ToArray();

            IEnumerator<KeyValuePair<string, Layer>> allLayers = null;
            // This source must match the one used for the lock check in okButton_Click.
            if ( Globals.IsATPLoaded)
                allLayers = this.m_dataset.LayersLibrary.GetEnumerator();
            else
                allLayers = this.m_dataset.LayerSet.GetEnumerator();
            if (allLayers != null)
            {
                while (allLayers.MoveNext())
                {
                    this.layerComboBox.Items.Add(allLayers.Current.Key);
                }
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            this.ValidateChildren();

            if (this.isOKtoClose)
            {
                // Format upper-cases only the shown text, so SelectedItem still holds the key
                // exactly as stored.
                string layername = this.layerComboBox.SelectedItem.ToString();
                // In ATP mode the name is looked up without ContainsKey. Otherwise a name missing
                // from LayerSet counts as unlocked.
                if ((Globals.IsATPLoaded && this.m_dataset.LayersLibrary[layername].Locked
                    || !Globals.IsATPLoaded && (this.m_dataset.LayerSet.ContainsKey(layername) && this.m_dataset.LayerSet[layername].Locked)))
                {
                    MessageBox.Show(String.Format("Layer '{0}' is locked.", layername) +
                        " Cannot proceed with the operation.", "Move to Layer", MessageBoxButtons.OK);
                    // Keeps the close started by okButton's DialogResult from going through, so
                    // the dialog stays open.
                    this.isOKtoClose = false;
                    return;
                }

                // Brackets the SetLayer calls so the whole move undoes as one step.
                this.m_dataset.EnableMutipleUndo();
                foreach (Entity ent in this.m_dataset.Selection)
                {
                    this.m_dataset.SetLayer(ent, layername);
                }
                this.m_dataset.DisableMutipleUndo();
           }
        }

        /// <summary>
        /// If the usee closes this form, without clicking the cancel button, this will get called, First we
        /// do a validate which will then call the individual item end edit event which then
        /// sets isOKtoClose based on current number. Then you can check to see if isOKtoClose is false
        /// if it is then you can cancel the close(just like is done for the OK button).  
        /// This finnaly allows the user to cancel out of the form if we want.  
        /// </summary>
        private void DynMoveToLayer_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!this.isOKtoClose && DialogResult != DialogResult.Cancel)
            {
                e.Cancel = true;
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Cancel skips validation (CausesValidation is false), so the flag is set here to let
            // the close through.
            this.isOKtoClose = true;
        }

        private void layerComboBox_Validated(object sender, EventArgs e)
        {
            this.moveToErrorProvider.Clear();
        }

        private void layerComboBox_Validating(object sender, CancelEventArgs e)
        {
            this.isOKtoClose = true;
            // With DropDownList the text is empty only when nothing is selected.
            if (this.layerComboBox.Text.Length < 1)
            {
                e.Cancel = true;
                this.isOKtoClose = false;
                layerComboBox.SelectAll();
                this.moveToErrorProvider.SetError(this.layerComboBox, "Please select the target layer.");
            }
        }

        private void layerComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            // Validates again on each selection so the error mark clears at once.
            this.ValidateChildren();
        }

        private void layerComboBox_Format(object sender, ListControlConvertEventArgs e)
        {
            if (e.Value != null)
            {
                e.Value = e.Value.ToString().ToUpper();
            }
        }
    }
}

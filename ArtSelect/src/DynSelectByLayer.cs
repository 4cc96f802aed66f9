/*
 * Lets the user tick one or more layers that have entities, and returns the ticked names through
 * SelectedLayers once the dialog closes. Load lists only layers whose EntitiesByLayer entry exists
 * and yields at least one entity. The ItemCheck handler keeps OK enabled only while at least one
 * layer will be checked.
 */
namespace ArtSelect
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using ArtDataSet;

    #endregion
    public class DynSelectByLayer : Form
    {
        private string layerName;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox layersGroupBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.CheckedListBox layerCheckedListBox;

        private ArtTSDataBase m_dataset;

        public DynSelectByLayer(ArtTSDataBase dataset)
        {
            m_dataset = dataset;
            this.InitializeComponent();
        }

        public string LayerName
        {
            get { return layerName; }
            set { this.layerName = value; }
        }

        public IEnumerable<string> SelectedLayers
        {
            get
            {
                // Items are the layer keys added in Load, so each cast to string holds.
                foreach (object o in layerCheckedListBox.CheckedItems)
                    yield return (string)o;
            }
        }

        private void DynSelectByLayer_Load(object sender, EventArgs e)
        {
            okButton.Enabled = false;

            IEnumerator<KeyValuePair<string, Layer>> e1 = m_dataset.LayerSet.GetEnumerator();
            while (e1.MoveNext())
                if (m_dataset.EntitiesByLayer.ContainsKey(e1.Current.Key)
                    && m_dataset.EntitiesByLayer[e1.Current.Key].GetEnumerator().MoveNext())
                    this.layerCheckedListBox.Items.Add(e1.Current.Key);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// ItemCheck fires before CheckedItems changes, so the count is the old one: more than one
        /// old check, or a new check, leaves at least one ticked and enables OK. Example: one item
        /// ticked, the user unticks it, the count is 1 with NewValue Unchecked, so OK is disabled.
        /// </summary>
        private void layerCheckedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            bool legacy = false;
            if (this.layerCheckedListBox.CheckedItems.Count > 1)
                legacy = true;
            else if (this.layerCheckedListBox.CheckedItems.Count == 1 && e.NewValue == CheckState.Unchecked)
                legacy = false;
            else legacy = true;
            this.okButton.Enabled = legacy;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent() //---------------------------------------------------------------------------
        {
            this.layersGroupBox = new System.Windows.Forms.GroupBox();
            this.layerCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.layersGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // layersGroupBox
            // 
            this.layersGroupBox.CausesValidation = false;
            this.layersGroupBox.Controls.Add(this.layerCheckedListBox);
            this.layersGroupBox.Location = new System.Drawing.Point(12, 12);
            this.layersGroupBox.Name = "layersGroupBox";
            this.layersGroupBox.Size = new System.Drawing.Size(260, 211);
            this.layersGroupBox.TabIndex = 0;
            this.layersGroupBox.TabStop = false;
            this.layersGroupBox.Text = "Layers";
            // 
            // layerCheckedListBox
            // 
            this.layerCheckedListBox.CheckOnClick = true;
            this.layerCheckedListBox.FormattingEnabled = true;
            this.layerCheckedListBox.HorizontalScrollbar = true;
            this.layerCheckedListBox.Location = new System.Drawing.Point(7, 20);
            this.layerCheckedListBox.Name = "layerCheckedListBox";
            this.layerCheckedListBox.Size = new System.Drawing.Size(247, 184);
            this.layerCheckedListBox.TabIndex = 0;
            this.layerCheckedListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.layerCheckedListBox_ItemCheck);
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Enabled = false;
            this.okButton.Location = new System.Drawing.Point(64, 229);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "&OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.CausesValidation = false;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(145, 229);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // DynSelectByLayer
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(284, 264);
            this.ControlBox = false;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.layersGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "DynSelectByLayer";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select By Layer";
            this.Load += new System.EventHandler(this.DynSelectByLayer_Load);
            this.layersGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}

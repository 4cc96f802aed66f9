using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;

using ArtMessageBox;

namespace SettingsData
{
	/// <summary>
	/// Lists every material whose status is Missing or AddExtraQuantity as one table row, lets the
	/// user choose how to supply it, and on OK writes the choice into each material's
	/// QuantityEntered.
	/// </summary>
	public class DynAddMissingMaterial : Form
	{
		private System.ComponentModel.IContainer components;
		private TableLayoutPanel tableLayout;
		private GroupBox okCancelButton;
		private Label label2;
		private Label label3;
		private Label label5;
		private Button okButton;
		private Button button1;
		public GroupBox fileGroupBox;
		private Label label8;
		private Label label9;

		#region Design Constructor/Dispose
		private List<WorksheetManager.QuantityMaterial> matsMissing;
		private bool doClose;
		private IEnumerable<WorksheetManager.QuantityMaterial> sortedMats;
		private HashSet<int> rowsShortOfInventory;

		/// <summary>
		/// The list is kept, not copied, so QuantityEntered values set on close are seen by the
		/// caller on the same material objects.
		/// </summary>
		public DynAddMissingMaterial(ref List<WorksheetManager.QuantityMaterial> mats)
		{
			InitializeComponent();
			matsMissing = mats;
			doClose = false;
			// This query is deferred, so every ElementAt call re-runs it. Row N of the table must
			// stay the Nth material in this order; changing a Status or the list while the dialog
			// is open would shift that mapping.
			sortedMats = matsMissing.Where (x => x.Status == WorksheetManager.QuantityMaterial.MaterialStatusEnum.Missing || x.Status == WorksheetManager.QuantityMaterial.MaterialStatusEnum.AddExtraQuantity).OrderBy (x => x.Name).ThenBy (x => x.Thickness).ThenBy (x => x.Width).ThenBy (x => x.Height);
			rowsShortOfInventory = new HashSet<int>();
		}

		private void DynAddMissingMaterial_Load (object sender, EventArgs e)
		{
			WorksheetManager.QuantityMaterial material;
			string matName;
			Label nameLabel;
			string neededText;
			Label neededLabel;
			string availableText;
			int rowIndex = 0;
			
			foreach (WorksheetManager.QuantityMaterial mat in sortedMats)
			{
				material = mat;

				matName = material.Name + "   " + Units.GetNumberString (material.Thickness, Globals.NumNoThousands) +
					Units.UnitPostfix + "   " + Units.GetNumberString (material.Width, Globals.NumNoThousands) + "  x  " + Units.GetNumberString (material.Height, Globals.NumNoThousands);
				
				nameLabel = new Label ();
				nameLabel.Text = matName;
				nameLabel.UseMnemonic = false;
				nameLabel.Dock = DockStyle.Fill;
				nameLabel.Margin = new Padding (2, 2, 2, 2);

				neededText = material.QuantityNeeded.ToString ();
				neededLabel = new Label ();
				neededLabel.Text = neededText;
				neededLabel.UseMnemonic = false;
				neededLabel.Dock = DockStyle.Fill;
				neededLabel.Margin = new Padding (2, 2, 2, 2);

				availableText = material.QuantityAvailable.ToString ();
        Label availableLabel = new Label();
        availableLabel.Text = availableText;
        availableLabel.UseMnemonic = false;
        availableLabel.Dock = DockStyle.Fill;
        availableLabel.Margin = new Padding(2, 2, 2, 2);
        ComboBox actionComboBox = new ComboBox();
        actionComboBox.Dock = DockStyle.Fill;
        actionComboBox.Margin = new Padding(2, 2, 2, 2);
        actionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
				actionComboBox.Items.AddRange (new object[] { "Enter Qty Needed:", "Create As Many As Needed", "Create Extra", "Purchase", "Use Inventory" });

				// The default is "Create As Many As Needed" for Missing and "Create Extra"
				// otherwise. It must be set before the handler below is attached, because the Tag
				// chain the handler reads is not built until later.
				if (material.Status == WorksheetManager.QuantityMaterial.MaterialStatusEnum.Missing)
          actionComboBox.SelectedIndex = 1;
				else
          actionComboBox.SelectedIndex = 2;

        actionComboBox.SelectedIndexChanged += delegate (object sender1, EventArgs e1)
        {
          // The Tag chain is combo box to NumericUpDown to info label. Both share column 4, and
          // only one is shown at a time.
          ComboBox cb = (ComboBox)sender1;
          NumericUpDown nud = (NumericUpDown)cb.Tag;
          Label lbl = (Label)nud.Tag;
          this.rowsShortOfInventory.Remove(this.tableLayout.GetRow(cb));
          if (cb.SelectedIndex == 0)
          {
            lbl.Visible = false;
            nud.Visible = true;
          }
          else if (cb.SelectedIndex == 4)
          {
            ToolShopDataSet.MaterialLibraryRow[] searchRow = MaterialLibrary.Find(Globals.CurrentMaterial.Name, Globals.CurrentMaterial.Thickness, Globals.CurrentMaterial.Width, Globals.CurrentMaterial.Height, false, 0);
            // -1 means the library entry has infinite or negative quantity, so no count is shown.
            // 0 means no library entry was found. Otherwise the count is library stock plus
            // matching non-remnant worksheet materials.
            int count = -1;
            string available = string.Empty;
            if ((!(searchRow == null)) && (searchRow.Length > 0))
            {
              if (!searchRow[0].InfiniteQuantity && !searchRow[0].NegativeQuantity)
              {
                count = searchRow[0].Quantity;
                foreach (Material libmat in Globals.GetWorkSheetMaterials())
                {
                  if ((!libmat.IsRemnant) && (libmat.Name == searchRow[0].MaterialName)
                    && (libmat.Thickness == searchRow[0].MaterialThickness)
                    && (libmat.Width == searchRow[0].MaterialWidth)
                    && (libmat.Height == searchRow[0].MaterialHeight))
                    count++;
                }
                int row = this.tableLayout.GetRow(cb);
                int need = this.sortedMats.ElementAt(row).QuantityNeeded;
                // The row stays listed as short until its choice changes.
                if (count < need)
                  this.rowsShortOfInventory.Add(row);
              }
            }
            else
              count = 0;
            if (count == -1)
              available = string.Empty;
            else
              available = count.ToString() + " available.";
            string msg = Globals.CurrentMaterial.Name + "   " + Units.GetNumberString(Globals.CurrentMaterial.Thickness,
              Globals.NumNoThousands) + Units.UnitPostfix + "   " + Units.GetNumberString(Globals.CurrentMaterial.Width,
              Globals.NumNoThousands) + "  x  " + Units.GetNumberString(Globals.CurrentMaterial.Height, Globals.NumNoThousands) +
              " not Yet Available for Purchase. " + available;
            nud.Visible = false;
            lbl.Text = msg;
            lbl.Visible = true;
          }
          else
          {
            nud.Visible = false;
            lbl.Visible = false;
          }
        };
				NumericUpDown quantityUpDown = new NumericUpDown ();
				quantityUpDown.Maximum = 100000;
				quantityUpDown.Value = (decimal)material.QuantityNeeded;
				quantityUpDown.Dock = DockStyle.Fill;
				// The entered quantity can never go below the quantity needed.
				quantityUpDown.Minimum = (decimal)material.QuantityNeeded;
				quantityUpDown.Visible = false;
				actionComboBox.Tag = quantityUpDown;

				Label infoLabel = new Label ();
				infoLabel.Text = "";
				infoLabel.UseMnemonic = false;
				infoLabel.Dock = DockStyle.Fill;
				infoLabel.Margin = new Padding (2, 2, 2, 2);
				infoLabel.Visible = false;
				quantityUpDown.Tag = infoLabel;

				tableLayout.Controls.Add (nameLabel, 0, rowIndex);
				tableLayout.SetColumnSpan (nameLabel, 1);

				tableLayout.Controls.Add (neededLabel, 1, rowIndex);
				tableLayout.SetColumnSpan (neededLabel, 1);

				tableLayout.Controls.Add (availableLabel, 2, rowIndex);
				tableLayout.SetColumnSpan (availableLabel, 1);

				tableLayout.Controls.Add (actionComboBox, 3, rowIndex);
				tableLayout.SetColumnSpan (actionComboBox, 1);
				tableLayout.SetRowSpan (actionComboBox, 1);

				tableLayout.Controls.Add (quantityUpDown, 4, rowIndex);
				tableLayout.SetColumnSpan (quantityUpDown, 1);
				tableLayout.SetRowSpan (quantityUpDown, 1);

				tableLayout.Controls.Add (infoLabel, 4, rowIndex);
				tableLayout.SetColumnSpan (infoLabel, 1);

				rowIndex++;
			}
		}

		/// <summary>
		/// With doClose set, FormClosing stores QuantityEntered: the typed value, -1 as many as
		/// needed, -2 extra, -3 purchase, -4 inventory.
		/// </summary>
		private void OkButtonClick(object sender, EventArgs e)
		{
			doClose = true;
			Close();
		}

		/// <summary>
		/// Closing without doClose leaves every QuantityEntered unchanged.
		/// </summary>
		private void CancelButtonClick(object sender, EventArgs e)
		{
			doClose = false;
			Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion
		
		#region Windows Forms Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.okCancelButton = new System.Windows.Forms.GroupBox();
			this.label9 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.tableLayout = new System.Windows.Forms.TableLayoutPanel();
			this.okButton = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.fileGroupBox = new System.Windows.Forms.GroupBox();
			this.button1 = new System.Windows.Forms.Button();
			this.okCancelButton.SuspendLayout();
			this.fileGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// okCancelButton
			// 
			this.okCancelButton.Controls.Add(this.label9);
			this.okCancelButton.Controls.Add(this.label8);
			this.okCancelButton.Controls.Add(this.label5);
			this.okCancelButton.Controls.Add(this.label3);
			this.okCancelButton.Controls.Add(this.tableLayout);
			this.okCancelButton.Location = new System.Drawing.Point(13, 77);
			this.okCancelButton.Name = "okCancelButton";
			this.okCancelButton.Size = new System.Drawing.Size(770, 153);
			this.okCancelButton.TabIndex = 1;
			this.okCancelButton.TabStop = false;
			this.okCancelButton.Text = "Material to Add (enter quantity needed)";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(512, 27);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(113, 13);
			this.label9.TabIndex = 7;
			this.label9.Text = "What to do with it?";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(275, 27);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(72, 13);
			this.label8.TabIndex = 6;
			this.label8.Text = "Qty Needed";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(193, 27);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(67, 13);
			this.label5.TabIndex = 4;
			this.label5.Text = "Qty Available";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(6, 27);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(44, 13);
			this.label3.TabIndex = 3;
			this.label3.Text = "Material";
			// 
			// tableLayout
			// 
			this.tableLayout.AutoScroll = true;
			this.tableLayout.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
			this.tableLayout.ColumnCount = 5;
			this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
			this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
			this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
			this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayout.Location = new System.Drawing.Point(7, 43);
			this.tableLayout.Name = "tableLayout";
			this.tableLayout.RowCount = 2;
			this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayout.Size = new System.Drawing.Size(757, 93);
			this.tableLayout.TabIndex = 5;
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(319, 233);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 2;
			this.okButton.Text = "&OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.OkButtonClick);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(6, 22);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(373, 34);
			this.label2.TabIndex = 0;
			this.label2.Text = "Please enter information required to place the missing materials into the workshe" +
    "et:";
			// 
			// fileGroupBox
			// 
			this.fileGroupBox.Controls.Add(this.label2);
			this.fileGroupBox.Location = new System.Drawing.Point(13, 12);
			this.fileGroupBox.Name = "fileGroupBox";
			this.fileGroupBox.Size = new System.Drawing.Size(770, 59);
			this.fileGroupBox.TabIndex = 0;
			this.fileGroupBox.TabStop = false;
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button1.Location = new System.Drawing.Point(400, 233);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 3;
			this.button1.Text = "&Cancel";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.CancelButtonClick);
			// 
			// DynAddMissingMaterial
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.button1;
			this.ClientSize = new System.Drawing.Size(795, 268);
			this.ControlBox = false;
			this.Controls.Add(this.button1);
			this.Controls.Add(this.fileGroupBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.okCancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DynAddMissingMaterial";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Dyn/New Material Not Specified";
			this.Load += new System.EventHandler(this.DynAddMissingMaterial_Load);
			this.FormClosing += delegate(object sender, FormClosingEventArgs e)
			{
				if (this.doClose || DialogResult == DialogResult.OK)
				{
					int row = 0;
					bool errors = false;
					foreach (Control control in tableLayout.Controls)
					{
						if (tableLayout.GetRow(control) != row)
						{
							row = tableLayout.GetRow(control);
						}
						if (control is ComboBox && tableLayout.GetColumn(control) == 3)
						{
							ComboBox cbctrl = (ComboBox)control;
							if (cbctrl.SelectedIndex == 0)
							{
								NumericUpDown nud = (NumericUpDown)cbctrl.Tag;
								this.sortedMats.ElementAt(row).QuantityEntered = (int)nud.Value;
							}
							else if (cbctrl.SelectedItem.ToString() == "Create As Many As Needed")
							{
								this.sortedMats.ElementAt(row).QuantityEntered = -1;
							}
							else if (cbctrl.SelectedItem.ToString() == "Create Extra")
							{
								this.sortedMats.ElementAt(row).QuantityEntered = -2;
							}
							else if (cbctrl.SelectedItem.ToString() == "Purchase")
							{
								this.sortedMats.ElementAt(row).QuantityEntered = -3;
							}
							else if (cbctrl.SelectedItem.ToString() == "Use Inventory")
							{
								errors = true;
								this.sortedMats.ElementAt(row).QuantityEntered = -4;
							}
						}
					}
					if (errors && (this.rowsShortOfInventory.Count > 0))
					{
						MessageBoxEx.Show("This item(s) is not available in the Inventory!", "Dyn/New Material Not Specified", MessageBoxButtons.OK);
						e.Cancel = true;
					}
				}
			};
			this.okCancelButton.ResumeLayout(false);
			this.okCancelButton.PerformLayout();
			this.fileGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}

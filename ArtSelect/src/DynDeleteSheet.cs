/*
 * Confirms deletion of the current work sheet and decides what happens to the entities on it. On
 * Load it records the current sheet from SettingsData.Globals and checks whether any entity lies
 * on it. It then fills the combo box with an "Add new sheet" entry followed by every other sheet
 * name. The radio buttons, combo box and Add button keep OK disabled while the add-new entry is
 * the move target. On OK the entities are moved or deleted, and the original sheet is made current
 * again and removed.
 */
namespace ArtSelect
{
	using System;
	using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
	using System.Reflection;
	using System.Windows.Forms;
    using ArtDataSet;

    /// <summary>
	/// Description of DynDeleteSheet.
	/// </summary>
	public class DynDeleteSheet : Form
	{
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelQuestion;
        private System.Windows.Forms.GroupBox groupBoxQuestion;
        private System.Windows.Forms.GroupBox groupBoxChoice;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        public System.Windows.Forms.ComboBox sheetComboBox;
        public System.Windows.Forms.RadioButton radioButtonDelete;
        public System.Windows.Forms.RadioButton radioButtonMove;
        private System.Windows.Forms.Button buttonAddSheet;
		
		private ArtTSDataBase m_pdataSet;
		/// <summary>
		/// Set in Load when at least one entity is on the sheet; when false the choice controls
		/// stay disabled and OK skips all entity changes.
		/// </summary>
		private bool foundObjs;
		/// <summary>
		/// Public instance SelectMaterial method of the MDI parent, found by reflection in Load and
		/// invoked by the Add button.
		/// </summary>
		private MethodInfo _SelectMaterial;
		/// <summary>
		/// The sheet being deleted, captured from Globals.WorkSheet in Load; OK and a cancelled add
		/// restore WorkSheet to it, since the Add button's handler may leave another sheet current.
		/// </summary>
		private int initialSheetNo;
		private string addNewSheetItem;
  
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelQuestion = new System.Windows.Forms.Label();
            this.groupBoxQuestion = new System.Windows.Forms.GroupBox();
            this.groupBoxChoice = new System.Windows.Forms.GroupBox();
            this.buttonAddSheet = new System.Windows.Forms.Button();
            this.radioButtonDelete = new System.Windows.Forms.RadioButton();
            this.radioButtonMove = new System.Windows.Forms.RadioButton();
            this.sheetComboBox = new System.Windows.Forms.ComboBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.groupBoxQuestion.SuspendLayout();
            this.groupBoxChoice.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelQuestion
            // 
            this.labelQuestion.AutoSize = true;
            this.labelQuestion.Location = new System.Drawing.Point(6, 16);
            this.labelQuestion.Name = "labelQuestion";
            this.labelQuestion.Size = new System.Drawing.Size(223, 13);
            this.labelQuestion.TabIndex = 0;
            this.labelQuestion.Text = "Are you sure you want to delete this sheet xx?";
            // 
            // groupBoxQuestion
            // 
            this.groupBoxQuestion.Controls.Add(this.labelQuestion);
            this.groupBoxQuestion.Location = new System.Drawing.Point(13, 94);
            this.groupBoxQuestion.Name = "groupBoxQuestion";
            this.groupBoxQuestion.Size = new System.Drawing.Size(462, 50);
            this.groupBoxQuestion.TabIndex = 1;
            this.groupBoxQuestion.TabStop = false;
            // 
            // groupBoxChoice
            // 
            this.groupBoxChoice.Controls.Add(this.buttonAddSheet);
            this.groupBoxChoice.Controls.Add(this.radioButtonDelete);
            this.groupBoxChoice.Controls.Add(this.radioButtonMove);
            this.groupBoxChoice.Controls.Add(this.sheetComboBox);
            this.groupBoxChoice.Location = new System.Drawing.Point(13, 12);
            this.groupBoxChoice.Name = "groupBoxChoice";
            this.groupBoxChoice.Size = new System.Drawing.Size(462, 76);
            this.groupBoxChoice.TabIndex = 2;
            this.groupBoxChoice.TabStop = false;
            this.groupBoxChoice.Text = "Sheet xx contains objects";
            // 
            // buttonAddSheet
            // 
            this.buttonAddSheet.Location = new System.Drawing.Point(342, 18);
            this.buttonAddSheet.Name = "buttonAddSheet";
            this.buttonAddSheet.Size = new System.Drawing.Size(114, 22);
            this.buttonAddSheet.TabIndex = 6;
            this.buttonAddSheet.Text = "Add sheet...";
            this.buttonAddSheet.UseVisualStyleBackColor = true;
            this.buttonAddSheet.Click += new System.EventHandler(this.buttonAddSheet_Click);
            // 
            // radioButtonDelete
            // 
            this.radioButtonDelete.AutoSize = true;
            this.radioButtonDelete.Location = new System.Drawing.Point(10, 42);
            this.radioButtonDelete.Name = "radioButtonDelete";
            this.radioButtonDelete.Size = new System.Drawing.Size(93, 17);
            this.radioButtonDelete.TabIndex = 5;
            this.radioButtonDelete.Text = "Delete objects";
            this.radioButtonDelete.UseVisualStyleBackColor = true;
            this.radioButtonDelete.CheckedChanged += new System.EventHandler(this.radioButtonDelete_CheckedChanged);
            // 
            // radioButtonMove
            // 
            this.radioButtonMove.AutoSize = true;
            this.radioButtonMove.Checked = true;
            this.radioButtonMove.Location = new System.Drawing.Point(10, 18);
            this.radioButtonMove.Name = "radioButtonMove";
            this.radioButtonMove.Size = new System.Drawing.Size(133, 17);
            this.radioButtonMove.TabIndex = 1;
            this.radioButtonMove.TabStop = true;
            this.radioButtonMove.Text = "Move objects to sheet:";
            this.radioButtonMove.UseVisualStyleBackColor = true;
            this.radioButtonMove.CheckedChanged += new System.EventHandler(this.radioButtonMove_CheckedChanged);
            // 
            // sheetComboBox
            // 
            this.sheetComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sheetComboBox.FormattingEnabled = true;
            this.sheetComboBox.Location = new System.Drawing.Point(158, 18);
            this.sheetComboBox.Name = "sheetComboBox";
            this.sheetComboBox.Size = new System.Drawing.Size(177, 21);
            this.sheetComboBox.TabIndex = 0;
            this.sheetComboBox.SelectedIndexChanged += new System.EventHandler(this.sheetComboBox_SelectedIndexChanged);
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(160, 150);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(80, 22);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "&Ok";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(246, 150);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(80, 22);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // DynDeleteSheet
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(487, 178);
            this.ControlBox = false;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.groupBoxChoice);
            this.Controls.Add(this.groupBoxQuestion);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "DynDeleteSheet";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Delete Sheet";
            this.Load += new System.EventHandler(this.DynDeleteSheet_Load);
            this.groupBoxQuestion.ResumeLayout(false);
            this.groupBoxQuestion.PerformLayout();
            this.groupBoxChoice.ResumeLayout(false);
            this.groupBoxChoice.PerformLayout();
            this.ResumeLayout(false);

        }
		
		public DynDeleteSheet(ArtTSDataBase m_pdata)
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			this.InitializeComponent();
			this.m_pdataSet = m_pdata;
			this.foundObjs = false;
			this.initialSheetNo = 1;
			this.addNewSheetItem = "Add new sheet";
		}
		
        private void DynDeleteSheet_Load(object sender, System.EventArgs e)
        {
            Type classType = SettingsData.Globals.MdiParent.GetType();
            _SelectMaterial = classType.GetMethod("SelectMaterial", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
        	
            this.foundObjs = false;
        	this.initialSheetNo = SettingsData.Globals.WorkSheet;
        	// Only existence matters, so the loop stops at the first entity.
        	foreach(Entity ei in m_pdataSet.EntitiesOnSheetNumber(initialSheetNo))
        	{
        		foundObjs = true;
        		break;
        	}
        	groupBoxChoice.Text = foundObjs ? "Sheet " + initialSheetNo + " contains objects" : "";
        	labelQuestion.Text = "Are you sure you want to delete " + SettingsData.Globals.GetWorkSheetName(initialSheetNo) + " ?";
           	radioButtonDelete.Enabled = foundObjs;
        	radioButtonMove.Enabled = foundObjs;
        	sheetComboBox.Enabled = foundObjs;
        	
        	sheetComboBox.Items.Add(addNewSheetItem);
        	foreach (KeyValuePair<int, string> k in SettingsData.Globals.GetWorkSheetEntries())
        	{
        		if (k.Key != initialSheetNo)
        			sheetComboBox.Items.Add(k.Value);
        	}

            // Index 0 is always the add-new entry, so when the sheet holds objects OK starts
            // disabled until another sheet is picked or added; with no objects the combo is
            // disabled and OK is enabled.
            sheetComboBox.SelectedIndex = 0;
        	
        	if (sheetComboBox.Enabled && sheetComboBox.SelectedItem.ToString() == addNewSheetItem)
        	{
                buttonAddSheet.Enabled = true;
        		okButton.Enabled = false;
        	}
        	else
        	{
                buttonAddSheet.Enabled = false;
        		okButton.Enabled = true;
        	}
        }
		
		void radioButtonDelete_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonDelete.Checked)
			{
				sheetComboBox.Enabled = false;
				buttonAddSheet.Enabled = false;
				okButton.Enabled = true;
			}
		}
		
		void radioButtonMove_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonMove.Checked)
			{
				sheetComboBox.Enabled = true;
				if (sheetComboBox.SelectedItem.ToString() == addNewSheetItem)
				{
					buttonAddSheet.Enabled = true;
					okButton.Enabled = false;
				}
				else
				{
					buttonAddSheet.Enabled = false;
					okButton.Enabled = true;
				}
			}
		}
		
		void okButton_Click(object sender, System.EventArgs e)
		{
			if(foundObjs)
			{
				int sheetNumber = 1;
				if(radioButtonMove.Checked)
				{
					string sheetName = sheetComboBox.SelectedItem.ToString();
					// Reads the text after the fifth character: for an item such as "Sheet 3",
					// Substring(5) is " 3", which TryParse accepts as 3; if parsing fails
					// sheetNumber becomes 0.
					int.TryParse(sheetName.Substring(5), out sheetNumber);
				}
				// Entities to delete are gathered first and deleted after the loop, so the
				// sequence from EntitiesOnSheetNumber is not altered while it is enumerated.
				List<Entity> zz = new List<Entity>();
				foreach(Entity ei in m_pdataSet.EntitiesOnSheetNumber(initialSheetNo))
				{
					if(radioButtonDelete.Checked)
					{
						zz.Add(ei);
					}
					else
					{
						m_pdataSet.SetSheetNumber(ei,sheetNumber);
					}
				}
				foreach(Entity ei in zz)
				{
					m_pdataSet.Delete(ei);
				}	
			}
			
			// set the currently selected sheet to the one being deleted
			SettingsData.Globals.WorkSheet = initialSheetNo;
			SettingsData.Globals.DeleteWorkSheet();
			this.Close();
		}
		
		void cancelButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		
		void buttonAddSheet_Click(object sender, System.EventArgs e)
		{
			SettingsData.Globals.AddWorkSheet();
			// Shows the parent's material dialog for the newly added sheet and casts its result to
			// DialogResult.
			object result = _SelectMaterial.Invoke(SettingsData.Globals.MdiParent, new object[] { false });
	        if ((DialogResult)result == DialogResult.OK)
	        {
	            // add the new sheet into the list, and make that the currently selected one
	            sheetComboBox.Items.Add(SettingsData.Globals.GetWorkSheetName(SettingsData.Globals.WorkSheet));
	            // Setting SelectedItem raises SelectedIndexChanged, which also enables OK for a
	            // real sheet name.
	            sheetComboBox.SelectedItem = SettingsData.Globals.GetWorkSheetName(SettingsData.Globals.WorkSheet);
	            okButton.Enabled = true;
	        }
	        else
	        {
	            // return the selected sheet to be the current sheet
	            SettingsData.Globals.DeleteWorkSheet();
	            SettingsData.Globals.WorkSheet= initialSheetNo;
	        }
		}
		
		void sheetComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (sheetComboBox.SelectedItem.ToString() == addNewSheetItem)
			{
				buttonAddSheet.Enabled = true;
				okButton.Enabled = false;
			}
			else
			{
                buttonAddSheet.Enabled = false;
				okButton.Enabled = true;
			}
		}
	}
}

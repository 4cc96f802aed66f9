/*
 * Edits global preferences in a fixed dialog. On load it copies values from Globals and Ordering
 * into the controls, lets a loaded module extend the import tab, and fills the unit list. The
 * tolerance and travel boxes must hold non-negative numbers, or focus stays there and an error
 * mark shows. On close, unless Cancel was clicked, the values are written back and the cut-order
 * control saves its own settings.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Text;
using System.Reflection;
using System.Windows.Forms;
using SettingsData;
using ArtManagedLibrary;
using ArtDataSet;
using ArtControlLibrary;

namespace ToolShop
{
	public partial class FormOtherSettings : Form
	{
		#region Variables

		/// <summary>
		/// Set only by the Cancel button; FormClosed reads it to decide whether to write values
		/// back.
		/// </summary>
		public bool isCancelled = false;

		#endregion

		#region Methods

		public FormOtherSettings()
		{
			this.InitializeComponent();
		}

    	private void FormOtherSettings_Load(object sender, EventArgs e)
        {
            arcCleanupToleranceTextBox.Text = Globals.ArcCleanupTolerance.ToString();
            travellingHeightTextBox.Text = Globals.DefaultTravellingHeight.ToString();
            travellingSpeedTextBox.Text = Globals.DefaultTravellingSpeed.ToString();
			detailedDialogsCheckBox.Checked = Globals.DetailedToolChangeDialogs;

			//Import settings
			cleanupToleranceTextBox.Text = Globals.CleanUpTolerance.ToString();
			hierarchyCheckBox.Checked = Globals.HierarchyOnImport;
			cleanupCheckBox.Checked = Globals.CleanUpOnImport;
			force2DcheckBox.Checked = Globals.Force2DImport;
			repositionCheckBox.Checked = Globals.RepositionOnImport;
			ignoreLayersCheckBox.Checked = Globals.IgnoreLayersOnImport;
            specificLayersCheckBox.Checked = Ordering.OutputSpecificLayers;

            // The module form is found by reflection, and any public instance
            // ATPOtherSettingsStart method on it receives the import tab page; a missing module,
            // form or method skips this step.
            if (Globals.IsATPLoaded)
            {
                object readDXFForm = Globals.ModuleForm("SYSARTATP");
                if (readDXFForm != null)
                {
                    Type readDXF = readDXFForm.GetType();
                    MethodInfo atpSettingsMethod = readDXF.GetMethod("ATPOtherSettingsStart", BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.Public);
                    if (atpSettingsMethod != null)
                    {
                        atpSettingsMethod.Invoke(readDXFForm, new object[] { importSettingsTabPage });
                    }
                }
            }

			unitsComboBox.Items.Add("Millimeters");
			unitsComboBox.Items.Add("Centimeters");
			unitsComboBox.Items.Add("Meters");
			unitsComboBox.Items.Add("Microinches");
			unitsComboBox.Items.Add("Inches");
			unitsComboBox.Items.Add("Feet");

			// A stored unit that is not one of the six names falls back to "Millimeters", so the
			// drop-down list always has a selection for FormClosed to save.
			if (unitsComboBox.Items.Contains(Globals.DXFFileUnits))
			{
				unitsComboBox.SelectedItem = Globals.DXFFileUnits;
			}
			else
			{
				unitsComboBox.SelectedItem = "Millimeters";
			}

        }

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			// Cancel has CausesValidation off, so it can close the dialog while a box holds
			// invalid text; this flag stops FormClosed from parsing that text.
			isCancelled = true;
		}

		private void FillFontComboBox(ComboBox comboBoxFonts)
		{
			InstalledFontCollection installedFontCollection = new InstalledFontCollection();
			FontFamily[] fontFamilies = installedFontCollection.Families;
			foreach (FontFamily ff in fontFamilies)
			{
				comboBoxFonts.Items.Add(ff.Name);
			}
		}

		private void FormOtherSettings_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (!isCancelled)
			{
				// These parses depend on the Validating handlers having accepted the text; OK only
				// closes after Validate succeeds.
				Globals.ArcCleanupTolerance = double.Parse(arcCleanupToleranceTextBox.Text);
				Globals.DefaultTravellingHeight = double.Parse(travellingHeightTextBox.Text);
				Globals.DefaultTravellingSpeed = double.Parse(travellingSpeedTextBox.Text);
				Globals.DetailedToolChangeDialogs = detailedDialogsCheckBox.Checked;

				//Import settings
				Globals.CleanUpTolerance = double.Parse(cleanupToleranceTextBox.Text);
				Globals.HierarchyOnImport = hierarchyCheckBox.Checked;
				Globals.CleanUpOnImport = cleanupCheckBox.Checked;
				Globals.Force2DImport = force2DcheckBox.Checked;
				Globals.RepositionOnImport = repositionCheckBox.Checked;
				Globals.IgnoreLayersOnImport = ignoreLayersCheckBox.Checked;
				Globals.DXFFileUnits = (string)unitsComboBox.SelectedItem;
				
				overrideCutOrder.SaveSettings();

                Ordering.OutputSpecificLayers = specificLayersCheckBox.Checked;
            }
		}

		private void nonNegativeTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (sender != null)
			{
				// Text is read through reflection, and any exception from reading or testing it is
				// discarded, leaving e.Cancel as it was.
				PropertyInfo pi = sender.GetType().GetProperty("Text");
				if (pi != null)
				{
					try
					{
						this.TestNonNegativeDouble(sender, e, (string)pi.GetValue(sender, null));
					}
					catch
					{
					}
				}
			}
		}

		private void TestNonNegativeDouble(Object sender, CancelEventArgs e, String testString)
		{
			double testDouble;

			// "abc" and "-1" are rejected, "0" passes; cancelling keeps focus in the box.
			if (!(double.TryParse(testString, out testDouble)) || (testDouble < 0))
			{
				e.Cancel = true;
				Control control = sender as Control;
				if (control != null)
				{
                    errorProvider.SetError(control, "Invalid value for this field");
				}
			}
		}

		private void allObjects_Validated(object sender, EventArgs e)
		{
            // Clear removes the error mark from every control, not just the sender.
            errorProvider.Clear();
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// If the Validating handler of the control losing focus cancels, Validate returns
			// false and the dialog stays open.
			if (this.Validate()) Close();
		}

		#endregion
	}
}

/*
 * Licence dialog that lists the licenced module names read from a licence file and shows that
 * file's path, beside an installation ID filled in from outside. On load it reads the first
 * *.licence file in Globals.ToolShopDir without validating entries and makes it the master file.
 * The add button reads a user-chosen file, checks each entry with LicenceSecurity.IsValidLicence
 * and adds new module names to the list. It then copies the file over the master, or into the
 * ToolShop folder when there is no master yet. Both paths go through GetLicence, which shares
 * masterList and masterLicenceFile between them.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using CaldaRen;
using ArtManagedLibrary;
using SettingsData;

namespace ToolShop
{
    public class FormLicences : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;

        public System.Windows.Forms.TextBox LicenceFileTextBox;
        private System.Windows.Forms.GroupBox LicenceFileGroupBox;
        private System.Windows.Forms.TextBox IntroTextBox;
        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.GroupBox InstallationIDGroupBox;
        /// <summary>
        /// Public and read-only in the UI; nothing in this class writes it, so its text has to be
        /// set by the caller.
        /// </summary>
        public System.Windows.Forms.TextBox InstallationIDTextBox;
        private System.Windows.Forms.ListBox LicencedModulesListBox;
        private System.Windows.Forms.GroupBox LicencedModulesGroupBox;
        private Button AddLicencesButton;

        /// <summary>
        /// Module name to licence data, as returned by the latest ReadLicences call; each read
        /// replaces it rather than merging into it.
        /// </summary>
        private Dictionary<string, string> masterList;
        /// <summary>
        /// Full path of the master licence file; it is null until one is found at load or an added
        /// file sets it.
        /// </summary>
        private string masterLicenceFile;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.LicenceFileTextBox = new System.Windows.Forms.TextBox();
            this.LicenceFileGroupBox = new System.Windows.Forms.GroupBox();
            this.IntroTextBox = new System.Windows.Forms.TextBox();
            this.OkButton = new System.Windows.Forms.Button();
            this.InstallationIDGroupBox = new System.Windows.Forms.GroupBox();
            this.InstallationIDTextBox = new System.Windows.Forms.TextBox();
            this.LicencedModulesListBox = new System.Windows.Forms.ListBox();
            this.LicencedModulesGroupBox = new System.Windows.Forms.GroupBox();
            this.AddLicencesButton = new System.Windows.Forms.Button();
            this.LicenceFileGroupBox.SuspendLayout();
            this.InstallationIDGroupBox.SuspendLayout();
            this.LicencedModulesGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // LicenceFileTextBox
            // 
            this.LicenceFileTextBox.Location = new System.Drawing.Point(6, 18);
            this.LicenceFileTextBox.Name = "LicenceFileTextBox";
            this.LicenceFileTextBox.ReadOnly = true;
            this.LicenceFileTextBox.Size = new System.Drawing.Size(378, 20);
            this.LicenceFileTextBox.TabIndex = 0;
            // 
            // LicenceFileGroupBox
            // 
            this.LicenceFileGroupBox.Controls.Add(this.LicenceFileTextBox);
            this.LicenceFileGroupBox.Location = new System.Drawing.Point(12, 220);
            this.LicenceFileGroupBox.Name = "LicenceFileGroupBox";
            this.LicenceFileGroupBox.Size = new System.Drawing.Size(393, 47);
            this.LicenceFileGroupBox.TabIndex = 8;
            this.LicenceFileGroupBox.TabStop = false;
            this.LicenceFileGroupBox.Text = "Licence file";
            // 
            // IntroTextBox
            // 
            this.IntroTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.IntroTextBox.Location = new System.Drawing.Point(18, 11);
            this.IntroTextBox.Multiline = true;
            this.IntroTextBox.Name = "IntroTextBox";
            this.IntroTextBox.Size = new System.Drawing.Size(378, 55);
            this.IntroTextBox.TabIndex = 6;
            this.IntroTextBox.Text = "To acquire a licence file, please copy and paste the following Installation ID i" +
                "nto your email, and then send it to licences@vendor.example,  The support p" +
                "hone is : 00 0 00000000";
            // 
            // OkButton
            // 
            this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OkButton.Location = new System.Drawing.Point(168, 434);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(80, 22);
            this.OkButton.TabIndex = 9;
            this.OkButton.Text = "&Ok";
            this.OkButton.UseVisualStyleBackColor = true;
            // 
            // InstallationIDGroupBox
            // 
            this.InstallationIDGroupBox.Controls.Add(this.InstallationIDTextBox);
            this.InstallationIDGroupBox.Location = new System.Drawing.Point(12, 72);
            this.InstallationIDGroupBox.Name = "InstallationIDGroupBox";
            this.InstallationIDGroupBox.Size = new System.Drawing.Size(393, 142);
            this.InstallationIDGroupBox.TabIndex = 7;
            this.InstallationIDGroupBox.TabStop = false;
            this.InstallationIDGroupBox.Text = "Installation ID";
            // 
            // InstallationIDTextBox
            // 
            this.InstallationIDTextBox.Location = new System.Drawing.Point(6, 18);
            this.InstallationIDTextBox.Multiline = true;
            this.InstallationIDTextBox.Name = "InstallationIDTextBox";
            this.InstallationIDTextBox.ReadOnly = true;
            this.InstallationIDTextBox.Size = new System.Drawing.Size(378, 118);
            this.InstallationIDTextBox.TabIndex = 0;
            // 
            // LicencedModulesListBox
            // 
            this.LicencedModulesListBox.FormattingEnabled = true;
            this.LicencedModulesListBox.Location = new System.Drawing.Point(6, 18);
            this.LicencedModulesListBox.Name = "LicencedModulesListBox";
            this.LicencedModulesListBox.Size = new System.Drawing.Size(199, 121);
            this.LicencedModulesListBox.TabIndex = 0;
            // 
            // LicencedModulesGroupBox
            // 
            this.LicencedModulesGroupBox.Controls.Add(this.LicencedModulesListBox);
            this.LicencedModulesGroupBox.Location = new System.Drawing.Point(12, 273);
            this.LicencedModulesGroupBox.Name = "LicencedModulesGroupBox";
            this.LicencedModulesGroupBox.Size = new System.Drawing.Size(214, 155);
            this.LicencedModulesGroupBox.TabIndex = 4;
            this.LicencedModulesGroupBox.TabStop = false;
            this.LicencedModulesGroupBox.Text = "Licenced modules";
            // 
            // AddLicencesButton
            // 
            this.AddLicencesButton.Location = new System.Drawing.Point(232, 343);
            this.AddLicencesButton.Name = "AddLicencesButton";
            this.AddLicencesButton.Size = new System.Drawing.Size(148, 22);
            this.AddLicencesButton.TabIndex = 5;
            this.AddLicencesButton.Text = "Add licence(s) from file...";
            this.AddLicencesButton.UseVisualStyleBackColor = true;
            this.AddLicencesButton.Click += new EventHandler(this.AddLicencesButton_Click);
            // 
            // FormLicences
            // 
            this.AcceptButton = this.OkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(416, 468);
            this.ControlBox = false;
            this.Controls.Add(this.LicenceFileGroupBox);
            this.Controls.Add(this.IntroTextBox);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.InstallationIDGroupBox);
            this.Controls.Add(this.LicencedModulesGroupBox);
            this.Controls.Add(this.AddLicencesButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLicences";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Licences";
            this.Load += new System.EventHandler(this.FormLicences_Load);
            this.LicenceFileGroupBox.ResumeLayout(false);
            this.LicenceFileGroupBox.PerformLayout();
            this.InstallationIDGroupBox.ResumeLayout(false);
            this.InstallationIDGroupBox.PerformLayout();
            this.LicencedModulesGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public FormLicences()
        {
            InitializeComponent();
            masterList = new Dictionary<string, string>();
            masterLicenceFile = null;
        }

        private void FormLicences_Load(object sender, EventArgs e)
        {
            string sd = Globals.ToolShopDir;
            if (sd[sd.Length - 1] != '\\') sd += "\\";
            // Only the first match becomes the master. With no match, masterLicenceFile stays null
            // and the first file added later becomes the master.
            string[] files = Directory.GetFiles(sd, "*.licence");
            if (files.Length > 0)
            {
                masterLicenceFile = files[0];
                GetLicence(masterLicenceFile, false);
                Application.DoEvents();
            }
        }

        /// <summary>
        /// With addMode false every entry is accepted; with true each is validated and the file is
        /// copied. Read, validation and path errors end in a message box here instead of
        /// propagating to the caller.
        /// </summary>
        private void GetLicence(string licenceFile, bool addMode)
        {
            try
            {
                // Names from earlier reads stay in the list box, so it shows every module read
                // while this dialog is open, not just this file's.
                masterList = LicenceSecurity.ReadLicences(licenceFile);
                // An empty file leaves both the path box and the master file unchanged.
                if (masterList.Count < 1)
                {
                    MessageBox.Show("No licences were read." + Environment.NewLine +
                                    "Licence file is empty: " + licenceFile,
                                    "Licences", MessageBoxButtons.OK);
                }
                else
                {
                    Dictionary<string, string>.Enumerator e = masterList.GetEnumerator();
                    bool valid = true;
                    string decryptedData;

                    // Validate all new licences
                    while (e.MoveNext())
                    {
                        decryptedData = masterList[e.Current.Key];
                        // valid starts true and is recomputed only in add mode. An invalid entry
                        // aborts the loop: names already added to the list box stay, and the file
                        // is not copied.
                        if (addMode) valid = LicenceSecurity.IsValidLicence(decryptedData);
                        if (valid)
                        {
                            // Add a new licence and refresh list
                            if (!this.LicencedModulesListBox.Items.Contains(e.Current.Key))
                                this.LicencedModulesListBox.Items.Add(e.Current.Key);
                        }
                        else throw new InvalidDataException("Licence file contains invalid data: " + licenceFile);
                    }

                    // Copy file
                    if (addMode)
                    {
                        // Splits at the last backslash: "D:\keys\site.licence" gives the name
                        // "site.licence" and the folder "D:\keys\". A path with no backslash gives
                        // the whole string as name and "" as folder.
                        string sourceFileName = licenceFile.Substring(licenceFile.LastIndexOf("\\") + 1);
                        string destFileName = null;
                        // With no master yet, the new master takes the chosen file's name inside
                        // ToolShopDir, so the name comparisons below match.
                        if (masterLicenceFile == null)
                        {
                            string sd = Globals.ToolShopDir;
                            if (sd[sd.Length - 1] != '\\') sd += "\\";
                            masterLicenceFile = sd + sourceFileName;
                            destFileName = sourceFileName;
                        }
                        else
                        {
                            // An existing master keeps its own name: adding "new.licence" while
                            // the master is "site.licence" overwrites site.licence with the new
                            // file's content.
                            destFileName = masterLicenceFile.Substring(masterLicenceFile.LastIndexOf("\\") + 1);
                        }
                        string sourceFolder = licenceFile.Substring(0, licenceFile.LastIndexOf("\\") + 1);
                        string destFolder = masterLicenceFile.Substring(0, masterLicenceFile.LastIndexOf("\\") + 1);
                        try
                        {
                            // Comparisons ignore case. The only combination with no copy is same
                            // name and same folder, where the chosen file already is the master.
                            if (String.Compare(sourceFileName, destFileName, true) == 0 &&
                                String.Compare(sourceFolder, destFolder, true) != 0)
                            {
                                // Identical file names & different folders,
                                // overwrite the destination file
                                File.Copy(licenceFile, masterLicenceFile, true);
                            }
                            else if (String.Compare(sourceFileName, destFileName, true) != 0 &&
                                     String.Compare(sourceFolder, destFolder, true) != 0)
                            {
                                // Different file names & different folders,
                                // copy file to destination
                                File.Copy(licenceFile, masterLicenceFile, true);
                            }
                            else if (String.Compare(sourceFileName, destFileName, true) != 0 &&
                                     String.Compare(sourceFolder, destFolder, true) == 0)
                            {
                                // Different file names & identical folders,
                                // copy file to destination
                                File.Copy(licenceFile, masterLicenceFile, true);
                            }
                            // Skipped when the copy throws, which leaves the earlier path on
                            // display.
                            LicenceFileTextBox.Text = masterLicenceFile;
                        }
                        catch (IOException ex)
                        {
                            MessageBox.Show("Copying of the licence file failed." + Environment.NewLine + 
                                            ex.Message + Environment.NewLine +
                                            "Source file: " + licenceFile + Environment.NewLine +
                                            "Target file: " + masterLicenceFile,
                                            "Licences", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        LicenceFileTextBox.Text = masterLicenceFile;
                    }
                }
            }
            catch (InvalidDataException ex)
            {
                MessageBox.Show("No licences were read." + Environment.NewLine + ex.Message,
                    "Licences", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (ArgumentNullException ex)
            {
                // This handler sits ahead of the ArgumentException one because
                // ArgumentNullException derives from it; with the order reversed, the code would
                // not compile.
                MessageBox.Show("No licences were read. Licence filename is null." + Environment.NewLine + ex.Message,
                    "Licences", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (ArgumentException ex)
            {
                MessageBox.Show("No licences were read. Licence filename is invalid." + Environment.NewLine + ex.Message,
                    "Licences", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The filter has one entry, so FilterIndex is 1 after any OK, and the chosen file is
        /// always read in add mode.
        /// </summary>
        private void AddLicencesButton_Click(object sender, EventArgs e)
        {
            int filterIndex = 1;
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.InitialDirectory = Application.StartupPath;
            ofd.Filter = "Licence file (*.licence)|*.licence";
            ofd.FilterIndex = filterIndex;
            ofd.RestoreDirectory = true;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                filterIndex = ofd.FilterIndex;
                if (ofd.FilterIndex == 1)
                {
                    Application.DoEvents();
                    GetLicence(ofd.FileName, true);
                }
            }
            ofd.Dispose();
        }
    }
}

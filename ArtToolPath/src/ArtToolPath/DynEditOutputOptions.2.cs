/*
 * Provides a fixed-size dialog where the user edits postprocessor output options: a named list of
 * options, each holding an ordered list of mode strings. The constructor builds a working
 * OutputOptionsManager from stored settings, and the Load handler and Refresh fill the left list
 * from it. Picking an entry sets selectedOption, whose setter calls RefreshModes to bring the name
 * box and mode list in line with that option. The add, remove, rename and reorder handlers change
 * the selected option or the manager, then redraw through Refresh or RefreshModes. Only closing
 * with Ok writes the manager back through SaveSettings, between the Globals end and start calls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ArtMessageBox;
using ArtControlLibrary;
using SettingsData;

namespace ArtToolPath
{
    /// <summary>
    /// Декоративная форма для работы с пользовательскими настройками постпроцессора
    /// </summary>
    public class DynEditOutputOptions : Form
    {
        #region Элементы формы

        private System.ComponentModel.IContainer components;
        private ListBox lbOptions;
        private Button btnAdd;
        private Button btnRemove;
        /// <summary>
        /// Shows the selected option's modes as plain strings, so removing, moving and reselecting
        /// a mode all identify it by its text.
        /// </summary>
        private ListBox lbModes;
        private Label lbOptionName;
        private TextBox tbOptionName;
        private Label lbModeName;
        private Button btnModeAdd;
        private Button btnModeRemove;
        private Button btnOk;
        private Button btnClose;
        private Panel controlpanel;
        private Button btnMoveDown;
        private Button btnMoveUp;
        #endregion
        /// <summary>
        /// Built in the constructor from ReadSettings; every handler edits this manager, and it is
        /// saved only when the dialog closes with Ok.
        /// </summary>
        private OutputOptionsManager _options;

        /// <summary>
        /// Backing field for selectedOption; assigning it directly skips RefreshModes, so the name
        /// box and mode list would not follow.
        /// </summary>
        public OutputOption _selectionOption;

        public DynEditOutputOptions()
        {
            // Must run first, because it creates lbOptions and the other controls that the next
            // lines use.
            InitializeComponents();

            StartPosition = FormStartPosition.CenterParent;
            // From here on, choosing a list entry goes through OnChangeOption into the
            // selectedOption setter; Refresh detaches and reattaches this same handler.
            lbOptions.SelectedIndexChanged += OnChangeOption;

            // Loaded here, before Load fires, so the Load handler's Refresh has options to list.
            _options = new OutputOptionsManager(OutputOptionsManager.ReadSettings());
        }

        #region Декоративная часть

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

        private void InitializeComponents()
        {
            this.lbOptions = new System.Windows.Forms.ListBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.lbModes = new System.Windows.Forms.ListBox();
            this.lbOptionName = new System.Windows.Forms.Label();
            this.tbOptionName = new System.Windows.Forms.TextBox();
            this.lbModeName = new System.Windows.Forms.Label();
            this.btnModeAdd = new System.Windows.Forms.Button();
            this.btnModeRemove = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.controlpanel = new System.Windows.Forms.Panel();
            this.btnMoveDown = new System.Windows.Forms.Button();
            this.btnMoveUp = new System.Windows.Forms.Button();
            this.controlpanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbOptions
            // 
            this.lbOptions.FormattingEnabled = true;
            this.lbOptions.Location = new System.Drawing.Point(12, 12);
            this.lbOptions.Name = "lbOptions";
            this.lbOptions.Size = new System.Drawing.Size(160, 199);
            this.lbOptions.TabIndex = 1;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(38, 217);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(64, 23);
            this.btnAdd.TabIndex = 2;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += (a, e) =>
                                 {
                                     DynStringInput inp = new DynStringInput()
                                                          {
                                                              Value = string.Empty,
                                                              Text = "Enter option name"
                                                          };
                                     if (inp.ShowDialog(this) == DialogResult.OK)
                                     {
                                         // Strips every character other than letters, digits,
                                         // underscore, dot, @ and hyphen, so for example "my opt!"
                                         // becomes "myopt"; OnChangeOptionName uses the same
                                         // pattern.
                                         inp.Value = Regex.Replace(inp.Value, @"[^\w\.@-]", string.Empty);
                                         // Each new option starts with the two modes G00 and G01.
                                         OutputOption option = _options.AddOption(inp.Value, new[]
                                                                                             {
                                                                                                 "G00",
                                                                                                 "G01"
                                                                                             });
                                         // Selects the new option first, so the property setter
                                         // fills the mode list and name box and the rebuilt list
                                         // highlights it.
                                         selectedOption = option;
                                         // Rebuilds the option list so the new entry appears and
                                         // is highlighted, without firing OnChangeOption again.
                                         Refresh();
                                     }
                                 };
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(108, 217);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(64, 23);
            this.btnRemove.TabIndex = 3;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += (a, e) =>
                                    {
                                        if (selectedOption != null)
                                        {
                                            if (MessageBoxEx.Show("Delete option?", "Warning!", MessageBoxButtons.YesNo) ==
                                                DialogResult.Yes)
                                            {
                                                // Removes the entry stored under the option's name,
                                                // then clears the selection so RefreshModes empties
                                                // and disables the mode pane before the list is
                                                // rebuilt without it.
                                                _options.Options.Remove(selectedOption.Name);
                                                selectedOption = null;
                                                Refresh();
                                            }
                                        }
                                    };
            // 
            // lbModes
            // 
            this.lbModes.FormattingEnabled = true;
            this.lbModes.Location = new System.Drawing.Point(274, 38);
            this.lbModes.Name = "lbModes";
            // MultiSimple lets each click toggle a mode's selection, so OnRemoveMode can delete
            // several at once; moving and reselecting use only SelectedItem, the first selected
            // mode.
            this.lbModes.SelectionMode = SelectionMode.MultiSimple;
            this.lbModes.Size = new System.Drawing.Size(160, 173);
            this.lbModes.TabIndex = 5;
            this.lbModes.SelectedIndexChanged += (a, e) =>
            {
            };
            // 
            // lbOptionName
            // 
            this.lbOptionName.AutoSize = true;
            this.lbOptionName.Location = new System.Drawing.Point(196, 12);
            this.lbOptionName.Name = "lbOptionName";
            this.lbOptionName.Size = new System.Drawing.Size(72, 13);
            this.lbOptionName.TabIndex = 10;
            this.lbOptionName.Text = "Option name";
            // 
            // tbOptionName
            // 
            this.tbOptionName.Location = new System.Drawing.Point(274, 9);
            this.tbOptionName.Name = "tbOptionName";
            this.tbOptionName.Size = new System.Drawing.Size(160, 20);
            this.tbOptionName.TabIndex = 4;
            // Every text change runs OnChangeOptionName, including the ones RefreshModes makes
            // when it loads an option's name.
            this.tbOptionName.TextChanged += OnChangeOptionName;
            // 
            // lbModeName
            // 
            this.lbModeName.AutoSize = true;
            this.lbModeName.Location = new System.Drawing.Point(178, 38);
            this.lbModeName.Name = "lbModeName";
            this.lbModeName.Size = new System.Drawing.Size(88, 13);
            this.lbModeName.TabIndex = 11;
            this.lbModeName.Text = "Output Modes:";
            // 
            // btnModeAdd
            // 
            this.btnModeAdd.Location = new System.Drawing.Point(300, 217);
            this.btnModeAdd.Name = "btnModeAdd";
            this.btnModeAdd.Size = new System.Drawing.Size(64, 23);
            this.btnModeAdd.TabIndex = 8;
            this.btnModeAdd.Text = "Add";
            this.btnModeAdd.UseVisualStyleBackColor = true;
            this.btnModeAdd.Click += OnAddMode;
            // 
            // btnModeRemove
            // 
            this.btnModeRemove.Location = new System.Drawing.Point(370, 217);
            this.btnModeRemove.Name = "btnModeRemove";
            this.btnModeRemove.Size = new System.Drawing.Size(64, 23);
            this.btnModeRemove.TabIndex = 9;
            this.btnModeRemove.Text = "Remove";
            this.btnModeRemove.UseVisualStyleBackColor = true;
            this.btnModeRemove.Click += OnRemoveMode;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(134, 10);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(86, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += OnClick_Ok;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(226, 10);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(86, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Cancel";
            this.btnClose.UseVisualStyleBackColor = true;
            // Setting DialogResult closes a dialog shown with ShowDialog; Cancel leaves it at a
            // value that makes FormClosing skip the save.
            this.btnClose.Click += (a, e) =>
                                   {
                                       DialogResult = DialogResult.Cancel;
                                   };
            // 
            // panel1
            // 
            this.controlpanel.BackColor = System.Drawing.SystemColors.Control;
            this.controlpanel.Controls.Add(this.btnClose);
            this.controlpanel.Controls.Add(this.btnOk);
            this.controlpanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.controlpanel.Location = new System.Drawing.Point(0, 246);
            this.controlpanel.Name = "panel1";
            this.controlpanel.Size = new System.Drawing.Size(446, 43);
            this.controlpanel.TabIndex = 0;
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.Image = global::ImageResources.GetBitmapResource32();
            this.btnMoveDown.Location = new System.Drawing.Point(242, 91);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new System.Drawing.Size(26, 26);
            this.btnMoveDown.TabIndex = 6;
            this.btnMoveDown.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this.btnMoveDown.UseVisualStyleBackColor = true;
            this.btnMoveDown.Click += OnModeDown;
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.Image = global::ImageResources.GetBitmapResource17();
            this.btnMoveUp.Location = new System.Drawing.Point(242, 121);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new System.Drawing.Size(26, 26);
            this.btnMoveUp.TabIndex = 7;
            this.btnMoveUp.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this.btnMoveUp.UseVisualStyleBackColor = true;
            this.btnMoveUp.Click += OnModeUp;
            // 
            // DynEditOutputOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(446, 289);
            // With no control box, Ok and Cancel are the on-form ways to close, and each sets the
            // DialogResult that FormClosing checks.
            this.ControlBox = false;
            this.Controls.Add(this.btnMoveUp);
            this.Controls.Add(this.btnMoveDown);
            this.Controls.Add(this.tbOptionName);
            this.Controls.Add(this.lbModeName);
            this.Controls.Add(this.lbOptionName);
            this.Controls.Add(this.btnModeRemove);
            this.Controls.Add(this.btnModeAdd);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.lbModes);
            this.Controls.Add(this.lbOptions);
            this.Controls.Add(this.controlpanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "DynEditOutputOptions";
            this.ShowInTaskbar = false;
            this.Text = "Output options manager";
            // DisplayMember is set before the first Refresh so each OutputOption is shown by its
            // Name; nothing is selected yet because selectedOption is still null.
            this.Load += (a, e) =>
                         {
                             lbOptions.DisplayMember = "Name";
                             Refresh();
                         };
            this.FormClosing += (a, e) =>
                                {
                                    // Any other result, including Cancel, closes without saving
                                    // the edits held in _options.
                                    if (DialogResult == DialogResult.OK)
                                    {
                                        // SaveSettings runs between these Globals end and start
                                        // calls; keep that order when changing the save.
                                        Globals.EndOutputOptionsManager();
                                        OutputOptionsManager.SaveSettings(_options.GetOptions());
                                        Globals.StartOutputOptionsManager();
                                    }
                                };
            this.controlpanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Assigning this always calls RefreshModes, so the name box and mode list follow the new
        /// option, or are cleared and disabled on null.
        /// </summary>
        public OutputOption selectedOption
        {
            get { return _selectionOption; }
            set
            {
                _selectionOption = value;
                RefreshModes();
            }
        }

        #region Обработчики событий

        /// <summary>
        /// Adds the typed text unfiltered as one mode of the selected option. Option names, by
        /// contrast, are filtered. Cancelling the prompt changes nothing.
        /// </summary>
        private void OnAddMode(object sender, EventArgs e)
        {
            // The mode buttons are enabled before any option is chosen, since RefreshModes has not
            // run yet, so this check is what stops the handler.
            if (selectedOption != null)
            {
                DynStringInput inp = new DynStringInput()
                                     {
                                         Value = string.Empty,
                                         Text = "Enter name for new Output Mode"
                                     };

                if (inp.ShowDialog(this) == DialogResult.OK)
                {
                    selectedOption.AddModes(new[]
                                            {
                                                inp.Value
                                            });
                    RefreshModes();
                }
            }
        }

        /// <summary>
        /// Removes every selected mode, one RemoveModes call per item. The list is rebuilt only
        /// after the loop, because RefreshModes clears lbModes and would change SelectedItems while
        /// it is being enumerated.
        /// </summary>
        private void OnRemoveMode(object sender, EventArgs e)
        {
            if (selectedOption != null)
                if (lbModes.SelectedItem != null)
                    if (MessageBoxEx.Show("Remove output mode?", "Warning!", MessageBoxButtons.YesNo) ==
                            DialogResult.Yes)
                    {
                        foreach (object o in lbModes.SelectedItems)
                        {
                            selectedOption.RemoveModes(new[]
                                                       {
                                                           o.ToString()
                                                       });
                        }
                        RefreshModes();
                    }
        }

        /// <summary>
        /// Renames the selected option live as the user types. The text is filtered with the same
        /// pattern as new names, so for example "Mill 2" gives "Mill2". The box keeps the raw text
        /// while the option gets the filtered name.
        /// </summary>
        private void OnChangeOptionName(object sender, EventArgs e)
        {
            if (selectedOption != null)
            {
                string s = Regex.Replace(tbOptionName.Text, @"[^\w\.@-]", string.Empty);
                OutputOption ch = _options.GetOptionByName(s.Trim());
                // Renaming is allowed when no option has that name or when it belongs to the
                // selected option itself, which is what happens when RefreshModes writes the
                // current name back. A clash with another option paints the box red, beeps and
                // keeps the old name.
                if (ch == null || ch == selectedOption)
                {
                    _options.RenameOption(selectedOption.Name, s.Trim());
                    // Resetting DisplayMember makes the list reread every item's Name, so the
                    // renamed entry's text updates without rebuilding the list.
                    lbOptions.DisplayMember = string.Empty;
                    lbOptions.DisplayMember = "Name";
                    // Clears the red mark left by an earlier clash.
                    tbOptionName.BackColor = SystemColors.Window;
                }
                else
                {
                    tbOptionName.BackColor = Color.Red;
                    System.Media.SystemSounds.Hand.Play();
                }
            }
        }

        private void OnClick_Ok(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void OnChangeOption(object sender, EventArgs e)
        {
            // Gives null when nothing is selected, which clears and disables the mode pane through
            // the setter.
            selectedOption = lbOptions.SelectedItem as OutputOption;
        }
        #endregion

        /// <summary>
        /// Within this class, calls to Refresh() reach this method, which hides the inherited
        /// Control.Refresh.
        /// </summary>
        private void Refresh()
        {
            // Detached while the list is cleared and refilled, so the interim selection changes do
            // not reach OnChangeOption and reset selectedOption to null. Because the setter does
            // not run here, callers set selectedOption before calling.
            lbOptions.SelectedIndexChanged -= OnChangeOption;
            lbOptions.Items.Clear();
            foreach (OutputOption o in _options.GetOptions())
            {
                lbOptions.Items.Add(o);
            }
            // Selects nothing when selectedOption is null or no longer in the list, as after a
            // removal.
            lbOptions.SelectedItem = selectedOption;
            lbOptions.SelectedIndexChanged += OnChangeOption;
        }

        private void RefreshModes()
        {
            if (selectedOption != null)
            {
                lbModes.Enabled = true;
                btnModeRemove.Enabled = true;
                btnModeAdd.Enabled = true;
                tbOptionName.Enabled = true;

                // The caret and selection are saved and restored around the text reset, so
                // rewriting the name, for example after a mode edit, does not move the caret for a
                // user typing in the box.
                int selS = tbOptionName.SelectionStart;
                int selL = tbOptionName.SelectionLength;

                // Writing Text raises TextChanged, which re-enters OnChangeOptionName with this
                // option's own name.
                tbOptionName.Text = selectedOption.Name;

                tbOptionName.SelectionStart = selS;
                tbOptionName.SelectionLength = selL;

                // Remembers the first selected mode, and after the rebuild finds it again by equal
                // text, so a mode moved with the arrows stays selected for the next click. Any
                // other selected modes are dropped by the clear.
                object curr = lbModes.SelectedItem;

                lbModes.Items.Clear();

                foreach (string s in selectedOption.Modes)
                {
                    lbModes.Items.Add(s);
                }

                lbModes.SelectedItem = curr;
            }
            else
            {
                // Empties and disables the mode list, its add and remove buttons and the name box.
                // Clearing Text here renames nothing, because OnChangeOptionName returns when no
                // option is selected. The move buttons stay enabled and check for null themselves.
                lbModes.Items.Clear();
                tbOptionName.Text = string.Empty;
                lbModes.Enabled = false;
                btnModeRemove.Enabled = false;
                btnModeAdd.Enabled = false;
                tbOptionName.Enabled = false;
            }
        }

        /// <summary>
        /// Passes direction 1 to ShiftModeInDirection, and OnModeDown passes -1; which way each one
        /// moves the mode within Modes is decided by that method. The mode is named by its text.
        /// </summary>
        private void OnModeUp(object sender, EventArgs e)
        {
            if (selectedOption != null)
                if (lbModes.SelectedItem != null)
                {
                    selectedOption.ShiftModeInDirection(lbModes.SelectedItem.ToString(), 1);
                    RefreshModes();
                }
        }

        /// <summary>
        /// Same as OnModeUp but with direction -1; RefreshModes then keeps the moved mode selected.
        /// </summary>
        private void OnModeDown(object sender, EventArgs e)
        {
            if (selectedOption != null)
                if (lbModes.SelectedItem != null)
                {
                    selectedOption.ShiftModeInDirection(lbModes.SelectedItem.ToString(), -1);
                    RefreshModes();
                }
        }
    }
}

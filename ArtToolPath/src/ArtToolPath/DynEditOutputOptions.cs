/*
 * A modal dialog for editing a working copy of the output options and each option's list of modes;
 * it writes them to the settings only when closed with Save. The constructor loads its own
 * OutputOptionsManager from the saved settings, and the Load event fills the options list.
 * Choosing an entry assigns selectedOption, whose setter refreshes the name box and modes list.
 * Adding, deleting, renaming and reordering all change only that working manager and the selected
 * option. When the form closes with OK, the global manager is ended, the working options are
 * saved, and the manager is started again.
 */
using ArtControlLibrary;
using ArtMessageBox;
using SettingsData;
using System;
using System.Drawing;
using System.Media;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ArtToolPath
{
  /// <summary>
  /// Dynamics output editing form class.
  /// </summary>
  public class DynEditOutputOptions : Form
  {
    #region Properties
    /// <summary>
    /// gets or sets the selected option
    /// </summary>
    public OutputOption selectedOption
    {
      get { return _selectionOption; }
      set 
      { 
        // Every assignment, including null after a delete, goes through UpdateControls, so the
        // editing controls always match the selection.
        _selectionOption = value;
        UpdateControls();
      }
    }
    #endregion

    #region Variables
    /// <summary>
    /// Working copy of the options; edits stay here and are discarded unless OnFormClosing saves
    /// them.
    /// </summary>
    private OutputOptionsManager NewOutputOptionsManager = null;
    /// <summary>
    /// Writing this public field directly skips UpdateControls; assign through selectedOption to
    /// keep the controls in step.
    /// </summary>
    public OutputOption _selectionOption;
    #endregion

    #region Constructor
    /// <summary>
    /// The options list is filled later, by the Load handler set in InitializeComponent, not here.
    /// </summary>
    public DynEditOutputOptions()
    {
      InitializeComponent();

      //
      // Set the activation and positioning of this form
      //
      StartPosition = FormStartPosition.CenterParent;
      
      //
      // Add event handlers for message handling
      //
      optionsList.SelectedIndexChanged += new System.EventHandler(optionsList_SelectedIndexChanged);

      //
      // Read the current settings
      //
      NewOutputOptionsManager = new OutputOptionsManager(OutputOptionsManager.ReadSettings());
    }
    #endregion

    #region Button Events
    /// <summary>
    /// Event on when the delete option button is pressed
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void buttonDeleteOption_Click(object sender, System.EventArgs e)
    {
      if (selectedOption != null)
      {
        //some simple feedback confirming that they are indeed deleting this feature
        DialogResult result = MessageBoxEx.Show(SND.Resources.GetString("MessageBoxDeleteOption"), AppStrings.msgBoxTitle, MessageBoxButtons.YesNo);
        if (result == DialogResult.Yes)
        {
          // The option is removed by name. selectedOption is cleared before repopulating, so the
          // rebuilt list selects nothing.
          NewOutputOptionsManager.Options.Remove(selectedOption.Name);
          selectedOption = null;
          PopulateOptionsList();
        }
      }
    }

    /// <summary>
    /// Event on when "New" button is pressed (Item inside Modes List Box)
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void buttonAddMode_Click(object sender, System.EventArgs e)
    {
      // Make sure an option is selected.
      if (selectedOption != null)
      {
        DynStringInput dlg = new DynStringInput();
        dlg.Value = string.Empty;
        dlg.Text = AppStrings.OutputOptionModeNameMsg;
        // The mode name is added as typed; unlike option names, it is not filtered by the regex.
        if (dlg.ShowDialog(this) == DialogResult.OK)
        {
          selectedOption.AddModes(dlg.Value);
          UpdateControls();
        }
      }
    }

    /// <summary>
    /// Event on when "Save" button is pressed
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void buttonOk_Click(object sender, EventArgs e)
    {
      // Setting DialogResult closes the modal form and raises FormClosing, where saving happens.
      DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Event triggered when the mode selection changes.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OptionNameChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Event triggered when a new option is selected.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void optionsList_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // The as-cast yields null when no item is selected, and the setter then disables the editing
      // controls.
      selectedOption = optionsList.SelectedItem as OutputOption;
    }

    /// <summary>
    /// Puts all the options in the options search path.
    /// </summary>
    private void PopulateOptionsList()
    {
      // The handler is detached so that Clear and the reselect below do not fire it. Otherwise
      // Clear would set selectedOption to null and the selection could not be restored.
      optionsList.SelectedIndexChanged -= new System.EventHandler(optionsList_SelectedIndexChanged);
      optionsList.Items.Clear();
      foreach (OutputOption option in NewOutputOptionsManager.GetOptions())
      {
        optionsList.Items.Add(option);
      }
      // If selectedOption is null or no longer in the list, nothing ends up selected.
      optionsList.SelectedItem = selectedOption;
      optionsList.SelectedIndexChanged += new System.EventHandler(optionsList_SelectedIndexChanged);
    }

    /// <summary>
    /// Puts the information from the currently selected option into the modes
    /// list box.
    /// </summary>
    private void UpdateControls()
    {
      if (selectedOption != null)
      {
        modesList.Enabled = true;
        buttonAddMode.Enabled = true;
        buttonDeleteMode.Enabled = true;       
        nameTextBox.Enabled = true;

        // The caret and selection are saved and restored around the Text rewrite. Setting Text
        // also raises TextChanged, which runs the rename handler with the option's current name.
        int selectionEnd = nameTextBox.SelectionStart;
        int selectionLength = nameTextBox.SelectionLength;
        nameTextBox.Text = selectedOption.Name;
        nameTextBox.SelectionStart = selectionEnd;
        nameTextBox.SelectionLength = selectionLength;

        // The selected mode is remembered across the rebuild, so after a move up or down the same
        // mode string stays selected at its new index. With MultiSimple selection, only the first
        // selected item is restored.
        object selectedMode = modesList.SelectedItem;

        // Put all the modes in the modes list.
        modesList.Items.Clear();
        foreach (string mode in selectedOption.Modes) modesList.Items.Add(mode);

        modesList.SelectedItem = selectedMode;
      }
      else
      {
        // With no option selected, the editing controls are emptied and disabled.
        modesList.Items.Clear();
        nameTextBox.Text = string.Empty;
        modesList.Enabled = false;
        buttonAddMode.Enabled = false;
        buttonDeleteMode.Enabled = false;
        nameTextBox.Enabled = false;

      }
    }

    /// <summary>
    /// Event triggered when the form is closing.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnFormClosing(object sender, FormClosingEventArgs e)
    {
      // The order matters: the global manager is ended first, the working options are saved, and
      // then it is restarted so it reads the new values.
      if (DialogResult == DialogResult.OK)
      {
        //
        // Close all of the old connections.
        //
        Globals.EndOutputOptionsManager();

        //
        // Save the options to the settings
        //
        OutputOptionsManager.SaveSettings(NewOutputOptionsManager.GetOptions());

        //
        // Read in the new values and create new connections
        //
        Globals.StartOutputOptionsManager();
      }
    }
    #endregion

    #region Additional Button Events
    /// <summary>
    /// Event triggered when the move mode up button is pressed.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void MoveModeUp_Click(object sender, EventArgs e)
    {
      // The mode is identified by its string, and -1 moves it one place toward the top of the
      // list.
      if (selectedOption != null && modesList.SelectedItem != null)
      {
        //
        // Shift top left (-1)
        //
        selectedOption.ShiftModeInDirection(modesList.SelectedItem.ToString(), -1);

        //
        // Update Controls
        //
        UpdateControls();
      }    
    }

    /// <summary>
    /// Event triggered when the move mode down button is pressed.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void MoveModeDown_Click(object sender, EventArgs e)
    {
      // +1 moves the selected mode one place toward the bottom of the list.
      if (selectedOption != null && modesList.SelectedItem != null)
      {
        //
        // Shift down right (+1)
        //
        selectedOption.ShiftModeInDirection(modesList.SelectedItem.ToString(), 1);

        //
        // Update Controls
        //
        UpdateControls();
      }
    }
    #endregion

    #region Additional Event Handlers
    /// <summary>
    /// Method triggered when a new Name is added to the dialog.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void nameTextBox_TextChanged(object sender, System.EventArgs e)
    {
      if (selectedOption != null)
      {
        // Runs of characters other than ASCII letters, digits, & and whitespace are removed from
        // the name; for example, "Out-put #1" becomes "Output 1". The text box itself keeps what
        // was typed, and the trimmed result is used for the lookup and the rename.
        string name = Regex.Replace(nameTextBox.Text, @"[^a-zA-Z0-9\&\s]+", string.Empty);
        OutputOption exists = NewOutputOptionsManager.GetOptionByName(name.Trim());
        // The rename goes ahead when no option has the new name, or when the match is the selected
        // option itself (the name is unchanged).
        if (exists == null || exists == selectedOption)
        {
          NewOutputOptionsManager.RenameOption(selectedOption.Name, name.Trim());
          // Resetting DisplayMember to empty and back makes the ListBox re-read Name, so the
          // renamed entry is redrawn.
          optionsList.DisplayMember = string.Empty;
          optionsList.DisplayMember = "Name";
          nameTextBox.BackColor = System.Drawing.SystemColors.Window;
        }
        else
        {
          // Another item already has this name.
          nameTextBox.BackColor = System.Drawing.Color.Red;
          SystemSounds.Hand.Play();
        }
      }
    }
    #endregion

    #region Cleanup
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // The designer container is disposed only when it exists and only on an explicit Dispose.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion

    #region Windows Form Designer generated code

    /// <summary>
    /// Initializes the form including all controls.  This method was
    /// generated in the visual studio user interface designer.
    /// </summary>
    private void InitializeComponent()
    {
      optionsList = new System.Windows.Forms.ListBox();
      buttonAddOption = new System.Windows.Forms.Button();
      buttonDeleteOption = new System.Windows.Forms.Button();
      modesList = new System.Windows.Forms.ListBox();
      nameListBoxLabel = new System.Windows.Forms.Label();
      nameTextBox = new System.Windows.Forms.TextBox();
      modesListLabel = new System.Windows.Forms.Label();
      buttonAddMode = new System.Windows.Forms.Button();
      buttonDeleteMode = new System.Windows.Forms.Button();
      buttonOk = new System.Windows.Forms.Button();
      buttonCancel = new System.Windows.Forms.Button();
      barPanel = new System.Windows.Forms.Panel();
      moveOptionUp = new System.Windows.Forms.Button();
      moveOptionDn = new System.Windows.Forms.Button();
      barPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // optionsList
      // 
      optionsList.FormattingEnabled = true;
      optionsList.Location = new System.Drawing.Point(12, 12);
      optionsList.Name = "optionsList";
      optionsList.Size = new System.Drawing.Size(160, 199);
      optionsList.TabIndex = 1;
      // 
      // buttonAddOption
      // 
      buttonAddOption.Location = new System.Drawing.Point(38, 217);
      buttonAddOption.Name = "buttonAddOption";
      buttonAddOption.Size = new System.Drawing.Size(64, 23);
      buttonAddOption.TabIndex = 2;
      buttonAddOption.Text = AppStrings.New;
      buttonAddOption.UseVisualStyleBackColor = true;
      buttonAddOption.Click += new System.EventHandler((sender, e) =>
      {
        DynStringInput dlg = new DynStringInput();
        dlg.Value = string.Empty;
        dlg.Text = AppStrings.OutputOptionNameMsg;
        if (dlg.ShowDialog(this) == DialogResult.OK)
        {
          // remove any characters/symbols/whitespace that are not A-Za-z0-9
          dlg.Value = Regex.Replace(dlg.Value, @"[^a-zA-Z0-9\&\s]+", string.Empty);
          OutputOption option = NewOutputOptionsManager.AddOption(dlg.Value, "Default", "Custom");
          selectedOption = option;
          PopulateOptionsList();
        }
      });
      // 
      // buttonDeleteOption
      // 
      buttonDeleteOption.Location = new System.Drawing.Point(108, 217);
      buttonDeleteOption.Name = "buttonDeleteOption";
      buttonDeleteOption.Size = new System.Drawing.Size(64, 23);
      buttonDeleteOption.TabIndex = 3;
      buttonDeleteOption.Text = AppStrings.delete;
      buttonDeleteOption.UseVisualStyleBackColor = true;
      buttonDeleteOption.Click += new System.EventHandler(this.buttonDeleteOption_Click);
      // 
      // modesList
      // 
      modesList.FormattingEnabled = true;
      modesList.Location = new System.Drawing.Point(274, 38);
      modesList.Name = "modesList";
      modesList.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
      modesList.Size = new System.Drawing.Size(160, 173);
      modesList.TabIndex = 5;
      modesList.SelectedIndexChanged += new System.EventHandler(this.OptionNameChanged);
      // 
      // nameListBoxLabel
      // 
      nameListBoxLabel.AutoSize = true;
      nameListBoxLabel.Location = new System.Drawing.Point(196, 12);
      nameListBoxLabel.Name = "nameListBoxLabel";
      nameListBoxLabel.Size = new System.Drawing.Size(72, 13);
      nameListBoxLabel.TabIndex = 10;
      nameListBoxLabel.Text = AppStrings.nameText;
      // 
      // nameTextBox
      // 
      nameTextBox.Location = new System.Drawing.Point(274, 9);
      nameTextBox.Name = "nameTextBox";
      nameTextBox.Size = new System.Drawing.Size(160, 20);
      nameTextBox.TabIndex = 4;
      nameTextBox.TextChanged += new System.EventHandler(nameTextBox_TextChanged);
      // 
      // modesListLabel
      // 
      modesListLabel.AutoSize = true;
      modesListLabel.Location = new System.Drawing.Point(178, 38);
      modesListLabel.Name = "modesListLabel";
      modesListLabel.Size = new System.Drawing.Size(88, 13);
      modesListLabel.TabIndex = 11;
      modesListLabel.Text = AppStrings.outputModesText;
      // 
      // buttonAddMode
      // 
      buttonAddMode.Location = new System.Drawing.Point(300, 217);
      buttonAddMode.Name = "buttonAddMode";
      buttonAddMode.Size = new System.Drawing.Size(64, 23);
      buttonAddMode.TabIndex = 8;
      buttonAddMode.Text = AppStrings.New;
      buttonAddMode.UseVisualStyleBackColor = true;
      buttonAddMode.Click += new System.EventHandler(this.buttonAddMode_Click);
      // 
      // buttonDeleteMode
      // 
      buttonDeleteMode.Location = new System.Drawing.Point(370, 217);
      buttonDeleteMode.Name = "buttonDeleteMode";
      buttonDeleteMode.Size = new System.Drawing.Size(64, 23);
      buttonDeleteMode.TabIndex = 9;
      buttonDeleteMode.Text = AppStrings.delete;
      buttonDeleteMode.UseVisualStyleBackColor = true;
      buttonDeleteMode.Click += new System.EventHandler((sender, e) =>
      {
        if (selectedOption != null)
        {
          if (modesList.SelectedItem != null)
          {
            DialogResult result = MessageBoxEx.Show(SND.Resources.GetString("MessageBoxDeleteMode"), AppStrings.msgBoxTitle, MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
              foreach (object selectedMode in modesList.SelectedItems)
              {
                selectedOption.RemoveModes(selectedMode.ToString());
              }
              UpdateControls();
            }
          }
        }
      });
      // 
      // buttonOk
      // 
      buttonOk.Location = new System.Drawing.Point(134, 10);
      buttonOk.Name = "buttonOk";
      buttonOk.Size = new System.Drawing.Size(86, 23);
      buttonOk.TabIndex = 0;
      buttonOk.Text = AppStrings.save;
      buttonOk.UseVisualStyleBackColor = true;
      buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
      // 
      // buttonCancel
      // 
      buttonCancel.Location = new System.Drawing.Point(226, 10);
      buttonCancel.Name = "buttonCancel";
      buttonCancel.Size = new System.Drawing.Size(86, 23);
      buttonCancel.TabIndex = 1;
      buttonCancel.Text = AppStrings.cancel;
      buttonCancel.UseVisualStyleBackColor = true;
      buttonCancel.Click += new System.EventHandler((sender, e) =>
      {
        DialogResult = DialogResult.Cancel;
      });

      // 
      // barPanel
      // 
      barPanel.BackColor = System.Drawing.SystemColors.Control;
      barPanel.Controls.Add(buttonCancel);
      barPanel.Controls.Add(buttonOk);
      barPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      barPanel.Location = new System.Drawing.Point(0, 246);
      barPanel.Name = "barPanel";
      barPanel.Size = new System.Drawing.Size(446, 43);
      barPanel.TabIndex = 0;
      // 
      // moveOptionUp
      // 
      moveOptionUp.Image = ImageResources.ArrowUp0();
      moveOptionUp.Location = new System.Drawing.Point(242, 91);
      moveOptionUp.Name = "moveOptionUp";
      moveOptionUp.Size = new System.Drawing.Size(26, 26);
      moveOptionUp.TabIndex = 6;
      moveOptionUp.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
      moveOptionUp.UseVisualStyleBackColor = true;
      moveOptionUp.Click += new System.EventHandler(this.MoveModeUp_Click);
      // 
      // moveOptionDn
      // 
      moveOptionDn.Image = ImageResources.ArrowDn0();
      moveOptionDn.Location = new System.Drawing.Point(242, 121);
      moveOptionDn.Name = "moveOptionDn";
      moveOptionDn.Size = new System.Drawing.Size(26, 26);
      moveOptionDn.TabIndex = 7;
      moveOptionDn.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
      moveOptionDn.UseVisualStyleBackColor = true;
      moveOptionDn.Click += new System.EventHandler(this.MoveModeDown_Click);
      // 
      // DynEditOutputOptions
      // 
      this.AcceptButton = this.buttonOk;
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.AutoSize = true;
      this.BackColor = System.Drawing.SystemColors.Window;
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(446, 289);
      this.ControlBox = false;
      this.Controls.Add(moveOptionDn);
      this.Controls.Add(moveOptionUp);
      this.Controls.Add(nameTextBox);
      this.Controls.Add(modesListLabel);
      this.Controls.Add(nameListBoxLabel);
      this.Controls.Add(buttonDeleteMode);
      this.Controls.Add(buttonAddMode);
      this.Controls.Add(buttonDeleteOption);
      this.Controls.Add(buttonAddOption);
      this.Controls.Add(modesList);
      this.Controls.Add(optionsList);
      this.Controls.Add(barPanel);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MinimumSize = new System.Drawing.Size(462, 328);
      this.Name = "DynEditOutputOptions";
      this.ShowInTaskbar = false;
      this.Text = "Output System Options...";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
      this.Load += new EventHandler((sender, e) =>
      {
        this.optionsList.DisplayMember = "Name";
        this.PopulateOptionsList();
      });
      barPanel.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion

    #region private members

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ListBox optionsList;
    private System.Windows.Forms.Button buttonAddOption;
    private System.Windows.Forms.Button buttonDeleteOption;
    private System.Windows.Forms.ListBox modesList;
    private System.Windows.Forms.Label nameListBoxLabel;
    private System.Windows.Forms.TextBox nameTextBox;
    private System.Windows.Forms.Label modesListLabel;
    private System.Windows.Forms.Button buttonAddMode;
    private System.Windows.Forms.Button buttonDeleteMode;
    private System.Windows.Forms.Button buttonOk;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Panel barPanel;
    private System.Windows.Forms.Button moveOptionUp;
    private System.Windows.Forms.Button moveOptionDn;
    #endregion  
  }
}

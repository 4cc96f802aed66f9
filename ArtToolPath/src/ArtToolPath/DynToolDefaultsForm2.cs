/*
 * Edits a collection of named tool defaults and groups each one under the tool type whose
 * parameter list it matches. Each edit (adding, deleting, converting to another type, or changing
 * parameters in the grid) goes through CommitAdd. CommitAdd asks GetChangeRequest for the changes
 * the edit causes to tool changer positions, master templates and part toolpaths, lets the user
 * keep or drop them, and appends them to mAllChanges, while mSaveOut holds the edited defaults. On
 * OK, PerformAllChanges applies the included changes, then the defaults, tool changer and
 * templates are saved. The update button runs a background worker that upgrades or converts
 * entries with no category, sending each conversion back to the UI thread with Invoke. Deletions
 * run against copies of the working set and change list, so a cancel part way through leaves both
 * as they were.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;
using System.Linq;
using SettingsData.Toolpathing;
using CaldaRen.Vista;
using SettingsData;
using SettingsData.Engraving;
using CaldaRen.DelegateTypes;
using System.Text;
using System.Diagnostics;

namespace ArtToolPath
{
    // this dialog creates tools for the tool changer and adds reference to the changed tool to all templates that
    // reference the changed tool.
	public class DynToolDefaultsForm2 : Form
	{
		/// <summary>
		/// Kind of edit passed to CommitAdd and GetChangeRequest. Add produces no dependent
		/// changes. NameOnly is used when an entry is deleted and turns references into removals.
		/// Set is used after parameters are edited in the grid and becomes a replacement of each
		/// referencing tool. Convert is used when an entry moves to another tool type and becomes
		/// an upgrade of each referencing tool.
		/// </summary>
		private enum ChangeKind
		{
			Add,
            NameOnly,
			Set,
            Convert
		}

        /// <summary>
        /// Disposes the designer's component container only on an explicit dispose and only if one
        /// was created, then lets the base form dispose its controls.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( this.components != null ) )
            {
                this.components.Dispose( );
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Builds the controls and wires their events. Grid selection changes commit parameter
        /// edits, OK runs OnClosing, and the update button runs OnUpdateData. The list's add button
        /// is screened by AddCategory, and the list asks DetermineCategoryName for each value's
        /// category. The form's load fills the lists, and its closing handler can veto a close.
        /// </summary>
        private void InitializeComponent( )
        {
            this.tabbedPropertyGrid1 = new ArtControlLibrary.TabbedPropertyGrid();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.sortedListControl1 = new ArtControlLibrary.SortedListControl();
            this.updateButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tabbedPropertyGrid1
            // 
            this.tabbedPropertyGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabbedPropertyGrid1.ExpandOnTab = true;
            this.tabbedPropertyGrid1.Location = new System.Drawing.Point(221, 12);
            this.tabbedPropertyGrid1.Name = "tabbedPropertyGrid1";
            this.tabbedPropertyGrid1.Size = new System.Drawing.Size(353, 329);
            this.tabbedPropertyGrid1.TabIndex = 2;
            this.tabbedPropertyGrid1.SelectedObjectsChanged += new System.EventHandler(this.OnParameterSelectedValueChanged);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(499, 355);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(418, 355);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OnClosing);
            // 
            // sortedListControl1
            // 
            this.sortedListControl1.AddButtonEnabled = true;
            this.sortedListControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.sortedListControl1.CategoriesButtonVisible = true;
            this.sortedListControl1.DeleteButtonEnabled = true;
            this.sortedListControl1.GroupBoxText = "";
            this.sortedListControl1.Location = new System.Drawing.Point(12, 7);
            this.sortedListControl1.Margin = new System.Windows.Forms.Padding(4);
            this.sortedListControl1.Name = "sortedListControl1";
            this.sortedListControl1.Size = new System.Drawing.Size(202, 334);
            this.sortedListControl1.StringInputDialogText = "";
            this.sortedListControl1.TabIndex = 0;
            this.sortedListControl1.UnknownCategoryName = "";
            this.sortedListControl1.AddButtonPressed += new System.EventHandler<System.ComponentModel.CancelEventArgs>(this.AddCategory);
            this.sortedListControl1.CategoryName += new OneToOne<string, string>(this.DetermineCategoryName);
            // 
            // updateButton
            // 
            this.updateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.updateButton.Location = new System.Drawing.Point(32, 355);
            this.updateButton.Name = "updateButton";
            this.updateButton.Size = new System.Drawing.Size(153, 23);
            this.updateButton.TabIndex = 1;
            this.updateButton.Text = "";
            this.updateButton.UseVisualStyleBackColor = true;
            this.updateButton.Click += new System.EventHandler(this.OnUpdateData);
            // 
            // DynToolDefaultsForm2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(586, 390);
            this.ControlBox = false;
            this.Controls.Add(this.updateButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.tabbedPropertyGrid1);
            this.Controls.Add(this.sortedListControl1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DynToolDefaultsForm2";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.Load += new System.EventHandler(this.OnFormLoaded);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.DisplayHelpContents);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Left-hand list of entry names grouped by category; its events drive adding, deleting,
        /// selecting and converting entries.
        /// </summary>
        private ArtControlLibrary.SortedListControl sortedListControl1;
        /// <summary>
        /// Grid showing an editable proxy of the selected entry's defaults; its selection changes
        /// trigger the commit of parameter edits.
        /// </summary>
        private ArtControlLibrary.TabbedPropertyGrid tabbedPropertyGrid1;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button updateButton;

        /// <summary>
        /// Master templates, loaded on first use by LoadTemplates and saved on OK only if they were
        /// loaded.
        /// </summary>
        private SettingsData.AllTemplates mAllTemplates;
        /// <summary>
        /// Working set of tool defaults keyed by entry name. Every edit replaces entries here,
        /// DetermineCategoryName reads from it, and OK saves this collection.
        /// </summary>
        private Dictionary<string, ToolDefaults> mSaveOut = new Dictionary<string, ToolDefaults>( );
        /// <summary>
        /// Copy of each entry as it was loaded, filled by OnFormLoaded.
        /// </summary>
        private Dictionary<string, ToolDefaults> mSave = new Dictionary<string, ToolDefaults>( );
        /// <summary>
        /// Copy of mSaveOut taken when the delete button is pressed. Deletions remove names from
        /// it, and it replaces mSaveOut only if the whole deletion sequence goes through. It is
        /// null outside a deletion sequence.
        /// </summary>
        private Dictionary<string, ToolDefaults> mDeleteSave;
        /// <summary>
        /// Pending changes gathered by CommitAdd and applied by PerformAllChanges. Each one carries
        /// an included flag that the user can clear.
        /// </summary>
        private List<DynToolDefaultsForm2.ChangeOption> mAllChanges = new List<ChangeOption>( );
        /// <summary>
        /// Copy of mAllChanges used during a deletion sequence; it is adopted or dropped together
        /// with mDeleteSave.
        /// </summary>
        private List<ChangeOption> mMayCancel;
        /// <summary>
        /// Names removed during the current deletion sequence, kept so they can be put back in the
        /// list if the sequence is cancelled.
        /// </summary>
        private List<string> mDeletedEntries;
        private ArtDataSet.ArtTSDataBase mArtTSDataBase;
        private ToolTypes mToolTypes;
        /// <summary>
        /// Tool changer positions keyed by position ID. LoadToolChanger loads them lazily, and OK
        /// saves them only if they were loaded.
        /// </summary>
        private IDictionary<int, ToolChangerType> mToolChanger;
        /// <summary>
        /// Name of the entry shown in the grid, or null when the grid is empty.
        /// </summary>
        private string mCurrentCategory;
        /// <summary>
        /// Copy of the shown entry taken when it was selected. OnParameterSelectedValueChanged
        /// compares against this baseline to detect edits and puts it back if the user declines
        /// them.
        /// </summary>
        private ToolDefaults mCurrentDefaults;
        /// <summary>
        /// Set once a deletion in the current sequence is refused. Every later deletion in that
        /// sequence is then refused too, and DeletionSequenceFinished puts the removed names back.
        /// </summary>
        private bool mCancelling;
        /// <summary>
        /// True only while OnClosing clears the grid; it marks a commit prompt that was raised by
        /// that clearing.
        /// </summary>
        private bool mCancel;
        internal ArtDisplay.FormDisplay Display;
        /// <summary>
        /// True while the background update runs; OnFormClosing refuses a user close meanwhile.
        /// </summary>
        private bool mUpdating;
        /// <summary>
        /// Highest progress percentage reported so far, so the progress shown only moves forward.
        /// </summary>
        private int mProgress;
        /// <summary>
        /// Set when the user cancels the edit commit raised by OK. It keeps the dialog open for one
        /// close attempt and shows the entry again.
        /// </summary>
        private bool mPropertyDataEnabled;
        /// <summary>
        /// Held true during programmatic conversions, so grid selection changes they raise do not
        /// commit a Set change.
        /// </summary>
        private bool mCanUpdateParameters;

        /// <summary>
        /// Stores the database and display, builds the controls, then hooks the list's events. The
        /// handlers rely on mToolTypes and mSaveOut, which are filled only in OnFormLoaded.
        /// </summary>
        public DynToolDefaultsForm2( ArtDataSet.ArtTSDataBase dataBase, ArtDisplay.FormDisplay disp )
        {
            mProgress = 0;
            mUpdating = false;
            Display = disp;

            //
            // Required for Windows Form Designer support
            //
            mArtTSDataBase = dataBase;
            InitializeComponent();

            // Runs when a new name is entered. The user picks the new entry's tool type from the
            // current types, and the new defaults are built from that type's parameter list under
            // the entered name.
            sortedListControl1.AddingValue += delegate( object sender, ValueChangingEventArgs<string> e )
            {
                ToolDefaults add = null;
                using ( ArtControlLibrary.DynListInput input = new ArtControlLibrary.DynListInput( ) )
                {
                    input.Text = "";
                    foreach ( string name in mToolTypes.CurrentToolTypes.Keys )
                    {
                        input.ListBoxMember.Items.Add( name );
                    }
                    // Keeps the picker open when OK is pressed with no type selected, after
                    // telling the user.
                    input.FormClosing += ( i, a ) =>
                    {
                        ArtControlLibrary.DynListInput inproc = (ArtControlLibrary.DynListInput)i;
                        a.Cancel = false;
                        if ( inproc.OKClicked )
                        {
                            if ( inproc.ListBoxMember.SelectedItem == null )
                            {
                                ArtMessageBox.MessageBoxEx.Show( "ToolDefaultsMissingNewToolType", inproc.Text );
                                a.Cancel = true;
                            }
                        }
                    };
                    if ( input.ShowDialog() == DialogResult.OK )
                    {
                        // Building defaults from a type can throw InvalidOperationException. The
                        // message is shown with a prompt to reconfigure the type file, and the add
                        // is refused.
                        try
                        {
                            add = new ToolDefaults( e.Value, mToolTypes.CurrentToolTypes[(string)input.ListBoxMember.SelectedItem] );
                        }
                        catch ( InvalidOperationException except )
                        {
                            ArtMessageBox.MessageBoxEx.Show( "ToolDefaultsWarning" + except.Message + System.Environment.NewLine + "ReconfigureToolTypeFile", "ToolDefaultsWarningTitle", MessageBoxButtons.OK, MessageBoxIcon.Error );
                            e.Cancel = true;
                        }
                    }
                    else
                    {
                        // Closing the picker any other way refuses the add.
                        e.Cancel = true;
                    }
                }
                // CommitAdd with Add finds no dependent changes, so it returns true and the new
                // entry joins the working set.
                if ( !e.Cancel )
                {
                    bool cancelled;
                    if ( CommitAdd( ChangeKind.Add, e.Value, add, mAllChanges, out cancelled ) )
                    {
                        mSaveOut.Add( e.Value, add );
                        // The update button is enabled only while the list has a node for the
                        // unknown category, that is, while some entry matches no tool type.
                        updateButton.Enabled = sortedListControl1.ContainsNode( sortedListControl1.UnknownCategoryName );
                        return;
                    }
                    e.Cancel = true;
                }
            };
            // Called for each name in a deletion sequence started by the delete button. Each
            // deletion is committed as NameOnly against mMayCancel, the copy made by
            // OnDefaultsCancel, so mAllChanges stays untouched until the sequence ends.
            sortedListControl1.DeletingValue += delegate( object sender, ValueChangingEventArgs<string> e )
            {
                if ( mCancelling )
                {
                    e.Cancel = true;
                    return;
                }
                bool cannotCancel;
                // If the user declines the changes, this name is refused and the sequence is
                // marked as cancelling, so every later name is refused as well.
                if ( CommitAdd( ChangeKind.NameOnly, e.Value, null, mMayCancel, out cannotCancel ) )
                {
                    mDeleteSave.Remove( e.Value );
                }
                else
                {
                    e.Cancel = true;
                    mCancelling = true;
                }
                if ( !e.Cancel )
                {
                    // Only names that were actually removed are remembered for a possible restore.
                    mDeletedEntries.Add( e.Value );
                }
            };
            sortedListControl1.DeleteButtonPressed += OnDefaultsCancel;
            // After a cancelled sequence, the names already removed from the list are added back
            // and the live working set and change list stay as they were. Otherwise the copies
            // become the live ones. In both cases the deletion copies are cleared.
            sortedListControl1.DeletionSequenceFinished += delegate( object sender, EventArgs e )
            {
                if ( mCancelling )
                {
                    mCancelling = false;
                    foreach ( string name in mDeletedEntries )
                    {
                        sortedListControl1.AddValue( name );
                    }
                }
                else
                {
                    mSaveOut = mDeleteSave;
                    mAllChanges = mMayCancel;
                    updateButton.Enabled = sortedListControl1.ContainsNode( sortedListControl1.UnknownCategoryName );
                }
                mDeleteSave = null;
                mMayCancel = null;
                mDeletedEntries = null;
            };
            // When the selection is an entry in the working set and its flag is false, the grid
            // shows an editable proxy of the entry's defaults and a copy is kept as the baseline.
            // Any other selection clears the grid and the baseline.
            sortedListControl1.AfterSelect += ( System.Collections.Generic.KeyValuePair<string, bool> val ) =>
            {
                if ( val.Value == false && val.Key != null && mSaveOut.ContainsKey( val.Key ) )
                {
                    ToolDefaults current = mSaveOut[val.Key];
                    tabbedPropertyGrid1.SelectedObject = ToolDefaults.GenerateToolDefaultsProxy( current );
                    Application.DoEvents( );
                    // The current name and baseline are updated only after the grid is switched,
                    // so a commit raised by the switch still compares the previous entry with its
                    // own baseline.
                    mCurrentCategory = val.Key;
                    mCurrentDefaults = new ToolDefaults( current );
                }
                else
                {
                    tabbedPropertyGrid1.SelectedObject = null;
                    mCurrentCategory = null;
                    mCurrentDefaults = null;
                }
            };
            // Categories and values are both ordered by plain string comparison.
            sortedListControl1.CategorySortOrder += string.Compare;
            // Builds a value's context menu, which offers to convert that entry to each other tool
            // type. Types its parameters can convert to go straight into the submenu. The
            // remaining types go into a trailing nested submenu and need a warning to be confirmed
            // first.
            sortedListControl1.ValueContextMenuPopup += delegate( System.Collections.Generic.KeyValuePair<string, ContextMenu> val )
            {
                string category = DetermineCategoryName( val.Key );
                // The defaults are captured here when the menu opens; the menu handlers convert
                // from this object.
                ToolDefaults def = mSaveOut[val.Key];
                IList<ToolParameter> compareTo = def.Parameters;

                List<string> legalEntries = new List<string>();
                List<string> illegalEntries = new List<string>();

                // The entry's own type is skipped. Example: with types A, B and C, and an entry of
                // type A that converts only to B, B is listed directly and C goes under the nested
                // submenu.
                foreach ( KeyValuePair<string,IList<ToolParameter>> kvp in mToolTypes.CurrentToolTypes )
                {
                    if ( kvp.Key == category )
                    {
                        continue;
                    }
                    if ( ToolTypeBuilder.CanConvertTo( compareTo, kvp.Value ) )
                    {
                        legalEntries.Add( kvp.Key );
                    }
                    else
                    {
                        illegalEntries.Add( kvp.Key );
                    }
                }
                val.Value.MenuItems.Clear( );
                
                // If no other tool type exists, no menu item is added.
                if ( ( legalEntries.Count > 0 ) || ( illegalEntries.Count > 0 ) )
                {
                    // One slot for each direct type, plus one for the nested submenu when needed.
                    // Example: 2 direct types and 3 others give 3 slots, and the last slot holds a
                    // submenu of 3 items.
                    MenuItem[] itemsBottom = new MenuItem[legalEntries.Count + ( illegalEntries.Count > 0 ? 1 : 0 )];
                    for ( int j = 0; j < legalEntries.Count; j++ )
                    {
                        // Copied into a local, so each menu handler captures its own type name
                        // rather than the loop counter.
                        string typeName = legalEntries[j];
                        itemsBottom[j] = new MenuItem( typeName, delegate( object sender, EventArgs e )
                            {
                                // Converts the entry to the chosen type and commits it as a
                                // Convert. If the user accepts, values from the old defaults are
                                // carried into the new ones by TransposeValues, the entry is
                                // replaced, and its list node moves to the new category.
                                ToolDefaults newDef = def.ConvertTo( mToolTypes.CurrentToolTypes[typeName] );
                                bool cancelled;
                                if ( CommitAdd( ChangeKind.Convert, val.Key, newDef, mAllChanges, out cancelled ) )
                                {
                                    // mCanUpdateParameters is held true around the list update, so
                                    // grid selection changes raised meanwhile do not commit a Set.
                                    mCanUpdateParameters = true;
                                    ToolDefaults current = mSaveOut[val.Key];
                                    TransposeValues( current, newDef );
                                    mSaveOut.Remove( val.Key );
                                    // creates the new defaults
                                    mSaveOut.Add( val.Key, newDef );
                                    this.sortedListControl1.RemoveValue( val.Key );
                                    this.sortedListControl1.AddValue( val.Key, typeName );
                                    this.updateButton.Enabled = this.sortedListControl1.ContainsNode( this.sortedListControl1.UnknownCategoryName );
                                    mCanUpdateParameters = false;
                                }
                            }
                        );
                    }
                    if ( illegalEntries.Count > 0 )
                    {
                        MenuItem[] subItems = new MenuItem[illegalEntries.Count];
                        for ( int i = 0; i < illegalEntries.Count; i++ )
                        {
                            string typeName = illegalEntries[i];
                            subItems[i] = new MenuItem( typeName, delegate( object sender, EventArgs e )
                                {
                                    // Performs the same conversion as the direct items, but only
                                    // after the user confirms a warning, because
                                    // ToolTypeBuilder.CanConvertTo rejected this type.
                                    if ( ArtMessageBox.MessageBoxEx.Show( "ToolDefaultsTheTemplateStrategy", "ToolDefaultsWarningTitle", MessageBoxButtons.YesNo, MessageBoxIcon.Warning ) == DialogResult.Yes )
                                    {
                                        ToolDefaults newDef = def.ConvertTo( mToolTypes.CurrentToolTypes[typeName] );
                                        bool cancelled;
                                        if ( CommitAdd( ChangeKind.Convert, val.Key, newDef, mAllChanges, out cancelled ) )
                                        {
                                            mCanUpdateParameters = true;
                                            ToolDefaults current = mSaveOut[val.Key];
                                            TransposeValues( current, newDef );
                                            mSaveOut.Remove( val.Key );
                                            // creates the new defaults
                                            mSaveOut.Add( val.Key, newDef );
                                            this.sortedListControl1.RemoveValue( val.Key );
                                            this.sortedListControl1.AddValue( val.Key, typeName );
                                            this.updateButton.Enabled = this.sortedListControl1.ContainsNode( this.sortedListControl1.UnknownCategoryName );
                                            mCanUpdateParameters = false;
                                        }
                                    }
                                }
                            );
                        }
                        // The last slot, left free by the sizing above, holds the nested submenu
                        // of non-convertible types.
                        itemsBottom[itemsBottom.Length - 1] = new MenuItem( "More Category Options", subItems );
                    }
                    MenuItem allItem = new MenuItem( "ToolDefaultsCopyParametersFromCategory", itemsBottom );
                    val.Value.MenuItems.Add( allItem );
                }
            };
            // generates the category list
            sortedListControl1.CategoryContextMenuPopup += delegate( System.Collections.Generic.KeyValuePair<string, ContextMenu> val )
            {
                // Offers to convert every entry of this category to another tool type at once. For
                // each other type, the entries of this category whose parameters can convert to it
                // are collected, and types that collect none are left out of the menu.
                val.Value.MenuItems.Clear();
                string name = val.Key;
                Dictionary<string,List<string>> compareDefaults = new Dictionary<string,List<string>>( );
                foreach ( KeyValuePair<string, IList<ToolParameter>> vp in mToolTypes.CurrentToolTypes )
                {
                    if ( vp.Key == name )
                    {
                        continue;
                    }
                    List<string> names = new List<string>();
                    foreach ( KeyValuePair<string,ToolDefaults> scan in mSaveOut )
                    {
                        // Membership is judged by DetermineCategoryName, so an entry counts as
                        // belonging here only if its parameters are equivalent to this type.
                        if ( DetermineCategoryName( scan.Key ) == name && ToolTypeBuilder.CanConvertTo( scan.Value.Parameters, vp.Value ) )
                        {
                            names.Add( scan.Key );
                        }
                    }
                    if ( names.Count > 0 )
                    {
                        compareDefaults.Add( vp.Key, names );
                    }
                }
                if ( compareDefaults.Count > 0 )
                {
                    // One menu item for each target type that has at least one convertible entry;
                    // the index i fills the array in the dictionary's order.
                    MenuItem[] items = new MenuItem[compareDefaults.Count];
                    int i = 0;
                    foreach ( KeyValuePair<string, List<string>> entries in compareDefaults )
                    {
                        IList<ToolParameter> parameters = mToolTypes.CurrentToolTypes[entries.Key];
                        string categoryName = entries.Key;
                        IList<string> entryNames = entries.Value;
                        // Converts each collected entry in turn and commits each one separately,
                        // so an entry whose changes the user declines keeps its type. Values come
                        // only from ConvertTo; TransposeValues is not called here.
                        items[i++] = new MenuItem( entries.Key, delegate( object sender, EventArgs e ) 
                            {
                                mCanUpdateParameters = true;
                                foreach ( string entryName in entryNames )
                                {
                                    ToolDefaults toTransfer = mSaveOut[entryName].ConvertTo( parameters );
                                    bool cancellable;
                                    if ( CommitAdd( ChangeKind.Convert, entryName, toTransfer, mAllChanges, out cancellable ) )
                                    {
                                        mSaveOut.Remove( entryName );
                                        mSaveOut.Add( entryName, toTransfer );
                                        this.sortedListControl1.RemoveValue( entryName );
                                        this.sortedListControl1.AddValue( entryName, categoryName );
                                    }
                                }
                                // The update button state is refreshed once, after all entries are
                                // handled.
                                this.updateButton.Enabled = this.sortedListControl1.ContainsNode( this.sortedListControl1.UnknownCategoryName );
                                mCanUpdateParameters = false;
                            }
                        );
                    }
                    MenuItem allItem = new MenuItem( "ToolDefaultsCopyParametersFromCategory", items );
                    val.Value.MenuItems.Add( allItem );
                }
            };
            sortedListControl1.ValueSortOrder += string.Compare;
        }       

        /// <summary>
        /// Runs when the delete button is pressed, before any deletion. It copies the working set
        /// and change list so the whole sequence can be adopted or dropped, clears the cancelling
        /// flag, and starts an empty list of deleted names.
        /// </summary>
        private void OnDefaultsCancel( object sender, CancelEventArgs e )
        {
            mCancelling = false;
            mDeleteSave = new Dictionary<string, ToolDefaults>( mSaveOut );
            mMayCancel = new List<ChangeOption>( mAllChanges );
            mDeletedEntries = new List<string>( );
        }

        /// <summary>
        /// Refuses a new entry when no tool types are loaded, because the add handler needs a type
        /// to build the defaults from.
        /// </summary>
        private void AddCategory( object sender, CancelEventArgs e )
        {
            if ( mToolTypes.CurrentToolTypes.Count == 0 )
            {
                ArtMessageBox.MessageBoxEx.Show( "ToolDefaultsMissingNewToolType", "ToolDefaultsWarningTitle", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Returns the tool type whose parameters match the named defaults, or an empty string if none does.
        /// </summary>
        private string DetermineCategoryName( string name )
        {
            // Throws KeyNotFoundException if the name is not in mSaveOut. Types are tried in the
            // dictionary's enumeration order, and the first equivalent one wins.
            IList<ToolParameter> parameters = mSaveOut[name].Parameters;
            foreach ( KeyValuePair<string, IList<ToolParameter>> toolType in mToolTypes.CurrentToolTypes )
            {
                if ( ToolTypeBuilder.EquivalentTemplates( parameters, toolType.Value ) )
                {
                    return toolType.Key;
                }
            }
            return string.Empty;
        }

        private void OnUpdateData( object sender, EventArgs e )
        {
            // Runs only when some entry sits in the unknown category and the user answers Yes to
            // the prompt.
            if ( ( sortedListControl1.ContainsNode( sortedListControl1.UnknownCategoryName ) ) && 
                ArtMessageBox.MessageBoxEx.Show( "ToolDefaultsButtonsEnabled" + sortedListControl1.UnknownCategoryName + "ToolDefaultsUpgradeToolTypes", "ToolDefaultsClaimTitle", MessageBoxButtons.YesNo ) == DialogResult.Yes )
            {
                // The worker's DoWork is OnMatchingComplete, and progress reports go to
                // OnUpdateProgress, which runs on the UI thread.
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += OnMatchingComplete;
                bw.WorkerReportsProgress = true;
                bw.ProgressChanged += OnUpdateProgress;
                // The completion handler runs on the UI thread. It rebuilds the list from
                // mSaveOut, turns the buttons back on, clears mUpdating and restores the cursor.
                bw.RunWorkerCompleted += delegate( object a, RunWorkerCompletedEventArgs b )
                {
                    sortedListControl1.RemoveAll( );
                    foreach ( KeyValuePair<string, ToolDefaults> entry in mSaveOut )
                    {
                        sortedListControl1.AddValue( entry.Key );
                    }
                    sortedListControl1.AddButtonEnabled = true;
                    sortedListControl1.DeleteButtonEnabled = true;
                    updateButton.Text = "ToolDefaultsAutoFixIllegalParametersAndCategories";
                    updateButton.Enabled = sortedListControl1.ContainsNode( sortedListControl1.UnknownCategoryName );
                    okButton.Enabled = true;
                    cancelButton.Enabled = true;
                    mUpdating = false;
                    this.UseWaitCursor = false;
                    Globals.RefreshCursor();
                };
                // Disables every control that could edit the data while the worker runs, and sets
                // mUpdating so OnFormClosing refuses a user close.
                sortedListControl1.AddButtonEnabled = false;
                sortedListControl1.DeleteButtonEnabled = false;
                okButton.Enabled = false;
                cancelButton.Enabled = false;
                updateButton.Enabled = false;
                mUpdating = true;
                this.UseWaitCursor = true;
                bw.RunWorkerAsync();
            }
        }

        private void OnUpdateProgress( object sender, ProgressChangedEventArgs e )
        {
            // The stage text comes from UserState, followed by a percentage suffix for any
            // non-zero progress. Example: ReportProgress(0, "Searching...") shows only the stage
            // text.
            string text = ( e.ProgressPercentage == 0 ) ? String.Empty : "ToolDefaultsProgress " + ( e.ProgressPercentage ).ToString() + "ToolDefaultsCompleted";
            updateButton.Text = e.UserState.ToString() + text;
        }

        /// <summary>
        /// Background worker body with two phases. First, on the UI thread, each uncategorised
        /// entry whose parameters match the key of an upgrade path is upgraded along that path.
        /// Second, each entry still unmarked is converted to a current tool type it can convert to,
        /// with progress reported as it goes. removeParams records which entries are done or out of
        /// scope.
        /// </summary>
        private void OnMatchingComplete( object sender, DoWorkEventArgs e )
        {
			Globals.SetCulture();
            int percent = 0;
            mProgress = 0;
            string unknown = sortedListControl1.UnknownCategoryName;
            // expectedCount is the number of entries before any upgrade; it is the base of the
            // progress total later.
            int expectedCount = mSaveOut.Count;
            int actualCount = 0;
            Dictionary<string, string> removeParams = new Dictionary<string, string>( );
            // A copy of the keys is walked, because UpgradeParameters replaces entries in mSaveOut
            // during the loop.
            List<string> rebuild = new List<string>( mSaveOut.Keys );
            // The list control, the dialogs and the working set are touched only on the UI thread.
            Invoke( new MethodInvoker( delegate
            {
            foreach ( string iter in rebuild )
            {
                if ( sortedListControl1.ItemAndCategoryTable.ContainsKey( iter ) )
                {
                    // An empty category in the list marks an entry that no tool type matched. The
                    // first upgrade path whose key is equivalent is used. The entry is marked
                    // whether or not the user accepted the change, and an entry with no matching
                    // path stays unmarked.
                    if ( sortedListControl1.ItemAndCategoryTable[iter] == string.Empty ) // find all of the undefined items
                    {
                        foreach ( KeyValuePair<IList<ToolParameter>, IList<ToolParameter>> upgrade in mToolTypes.UpgradePaths )
                        {
                            if ( ToolTypeBuilder.EquivalentTemplates( this.mSaveOut[iter].Parameters, upgrade.Key ) )
                            {
                                UpgradeParameters( iter, upgrade.Value );
                                removeParams.Add( iter, null );
                                actualCount++;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Entries that already have a category, or that are not in the list, are
                        // marked so the second phase skips them.
                        removeParams.Add(iter, null);
                    }
                }
                else
                {
                    removeParams.Add( iter, null );
                }
            }
            } ) );
            (sender as BackgroundWorker).ReportProgress(0, "Searching...");
            {
                // Maps each tool type name, other than the unknown category's, to the unmarked
                // entries that can convert to it.
                Dictionary<string, List<string>> matchingParams = new Dictionary<string, List<string>>();
                foreach ( KeyValuePair<string, IList<ToolParameter>> params_ in mToolTypes.CurrentToolTypes )
                {
                    if ( params_.Key == unknown )
                    {
                        continue;
                    }
                    List<string> toUpgrade = new List<string>( );
                    foreach ( KeyValuePair<string, ToolDefaults> matches in mSaveOut )
                    {
                        if ( !removeParams.ContainsKey( matches.Key ) )
                        {
                            if ( ToolTypeBuilder.CanConvertTo( matches.Value.Parameters, params_.Value ) )
                            {
                                toUpgrade.Add( matches.Key );
                            }
                        }
                    }
                    if ( toUpgrade.Count > 0 )
                    {
                        matchingParams.Add( params_.Key, toUpgrade );
                    }
                }
                if ( matchingParams.Count > 0 )
                {
                    // The progress base is the number of entries still unmarked, which is at least
                    // 1 because a match needs an unmarked entry. actualCount already includes
                    // first-phase upgrades, hence the clamp. Example: 10 entries, 2 upgraded and 6
                    // already categorised leave a total of 2 with actualCount at 2, so the first
                    // conversion computes 150 and reports 100.
                    int total = (expectedCount - removeParams.Count);
                    foreach ( KeyValuePair<string, List<string>> match in matchingParams )
                    {
                        string key = match.Key;
                        IList<string> names = match.Value;
                        mCanUpdateParameters = true;
                        foreach ( string atResponse in names )
                        {
                            // An entry that can convert to several types is tried for each type
                            // until one conversion is accepted; after that it is marked and later
                            // types skip it. Each attempt, accepted or not, advances the progress
                            // count.
                            if ( !removeParams.ContainsKey( atResponse ) )
                            {
                                bool converted = false;
                                // PerformUpdateDefaults may show the change dialog and edits the
                                // list, so it runs on the UI thread; Invoke blocks the worker
                                // until the result is set.
                                Invoke( new MethodInvoker( delegate { converted = this.PerformUpdateDefaults( atResponse, key ); } ) );
                                if ( converted )
                                {
                                    removeParams.Add( atResponse, null );
                                }
                                percent = (int)(((double)++actualCount / total) * 100.0);
                                if ( percent > 100 )
                                {
                                    percent = 100;
                                }
                                // Only increases are reported, checked against mProgress, which
                                // was reset to 0 at the start.
                                if ( percent > mProgress )
                                {
                                    mProgress = percent;
                                    ( sender as BackgroundWorker ).ReportProgress( percent, "Converting..." );
                                }
                            }
                        }
                        mCanUpdateParameters = false;
                    }
                }
                else
                {
                    // If no entry can be converted and the first phase upgraded nothing, a message
                    // is shown on the UI thread instead.
                    if ( actualCount == 0 )
                    {
                        Invoke( new MethodInvoker( delegate
                        {
                        ArtMessageBox.MessageBoxEx.Show( "ToolDefaultsUpgradeIllegalTool" + System.Environment.NewLine + "ToolDefaultsDeleteTool" + System.Environment.NewLine + System.Environment.NewLine + "ToolDefaultsTitle", "ToolDefaultsClaimTitle" );
                        } ) );
                    }
                }
                ( sender as BackgroundWorker ).ReportProgress( 100, "ToolDefaultsComplete" );
            }
        }

        /// <summary>
        /// Converts the named entry to the named current tool type and commits it as a Convert. If
        /// accepted, TransposeValues carries values from the old defaults before the new defaults
        /// replace them, and the list node moves to that type's category. Returns whether the
        /// change was accepted.
        /// </summary>
        private bool PerformUpdateDefaults( string atResponse, string key )
        {
            IList<ToolParameter> solution = mToolTypes.CurrentToolTypes[key];
            ToolDefaults convert = mSaveOut[atResponse].ConvertTo( solution );
            bool cancelled;
            bool result = CommitAdd( ChangeKind.Convert, atResponse, convert, mAllChanges, out cancelled );
            if ( result )
            {
                ToolDefaults default_ = mSaveOut[atResponse];
                TransposeValues( default_, convert );
                mSaveOut.Remove( atResponse );
                mSaveOut.Add( atResponse, convert );
                this.sortedListControl1.RemoveValue( atResponse );
                this.sortedListControl1.AddValue( atResponse, key );
            }
            return result;
        }

        /// <summary>
        /// Converts the named entry along an upgrade path's parameter list and commits it. If
        /// accepted, the converted defaults replace the entry with no value transfer. The node is
        /// then placed under the first tool type that now matches, or under the unknown category if
        /// none does. Returns whether the change was accepted.
        /// </summary>
        private bool UpgradeParameters( string atResponse, IList<ToolParameter> solution )
        {
            ToolDefaults convert = this.mSaveOut[atResponse].ConvertTo( solution );
            bool cancelled;
            bool result = CommitAdd( ChangeKind.Convert, atResponse, convert, mAllChanges, out cancelled );
            if ( result )
            {
                this.mSaveOut.Remove( atResponse );
                this.mSaveOut.Add( atResponse, convert );
                this.sortedListControl1.RemoveValue( atResponse );
                string placeIt = this.DetermineCategoryName( atResponse );
                if ( placeIt == String.Empty )
                {
                    placeIt = this.sortedListControl1.UnknownCategoryName;
                }
                this.sortedListControl1.AddValue( atResponse, placeIt );
            }
            return result;
        }

        /// <summary>
        /// Asks GetChangeRequest for the changes that an edit to the named entry causes and, if the
        /// user accepts them, appends them to allChanges. Returns true when there are no changes or
        /// when they were accepted. allChanges is cleared and refilled in place, so during a
        /// deletion only the copy mMayCancel changes. cancelled becomes true only when the user
        /// picks Cancel in the simple prompt.
        /// </summary>
        private bool CommitAdd( ChangeKind type, string atResponse, ToolDefaults convert, List<ChangeOption> allChanges, out bool cancelled )
        {
            cancelled = false;
            if ( atResponse == null )
            {
                throw new ArgumentNullException( "dataIn" );
            }
            // The combined list is built on a copy, so allChanges stays untouched if the user
            // declines.
            List<ChangeOption> newChanges = new List<ChangeOption>( allChanges );
            ChangeOption[] changes = GetChangeRequest( type, atResponse, convert );
            // Add always ends here, because GetChangeRequest returns no changes for it.
            if ( changes.Length == 0 )
            {
                return true;
            }
            bool retValue = false;
            // Detailed mode lists every change in a checklist with all items checked. OK turns
            // each item's check state into the change's included flag, and any other result
            // refuses the edit.
            if ( Globals.DetailedToolChangeDialogs )
            {
                using ( DynChangeRequestSelection list = new DynChangeRequestSelection() )
                {
                    ItemCheckEventHandler check = delegate( object a, ItemCheckEventArgs e )
                    {
                        DynChangeRequestSelection inputArg = a as DynChangeRequestSelection;
                        if ( inputArg != null )
                        {
                            OnTakeTailAction( type, changes, inputArg, e );
                        }
                    };
                    list.ItemCheck += check;
                    foreach ( ChangeOption change in changes )
                    {
                        list.Items.Add( change.GetDisplayText(), true );
                    }
                    if ( list.ShowDialog() == DialogResult.OK )
                    {
                        for ( int i = 0; i < changes.Length; i++ )
                        {
                            // Items were added in the same order as changes, so index i of the
                            // checklist belongs to changes[i].
                            changes[i].SetIncluded( list.GetItemChecked( i ) );
                        }
                        newChanges.AddRange( changes );
                        allChanges.Clear( );
                        allChanges.AddRange( newChanges );
                        retValue = true;
                    }
                    else
                    {
                        retValue = false;
                    }
                }
            }
            else
            {
                // Simple mode prompts only when some change touches a part toolpath
                // (GeometryOnlyTool_Modified or Tool_Remove_and_Add). Without such a change,
                // everything is accepted without asking.
                bool askChoice = false;
                foreach ( ChangeOption at in changes )
                {
                    ArtDataSet.ChangeRequest request_ = at.GetRequest() as ArtDataSet.ChangeRequest;
                    if ( request_ != null )
                    {
                        if ( request_.Type == ArtDataSet.ChangeType.GeometryOnlyTool_Modified || request_.Type == ArtDataSet.ChangeType.Tool_Remove_and_Add )
                        {
                            askChoice = true;
                            break;
                        }
                    }
                }
                if ( askChoice )
                {
                    DialogResult dialogResult = ArtMessageBox.MessageBoxEx.Show( "ToolDefaultsProduction", "ToolDefaultsQuestionMessageTitle", MessageBoxButtons.YesNoCancel );
                    {
                        // Yes keeps all changes. No keeps them but excludes the part-toolpath
                        // changes. Cancel refuses and sets cancelled. Any other result refuses
                        // without setting it.
                        switch ( dialogResult )
                        {
                            case DialogResult.Yes:
                                break;
                            case DialogResult.No:
                                foreach ( ChangeOption at in changes )
                                {
                                    ArtDataSet.ChangeRequest request_ = at.GetRequest() as ArtDataSet.ChangeRequest;
                                    if ( request_ != null )
                                    {
                                        if ( request_.Type == ArtDataSet.ChangeType.GeometryOnlyTool_Modified || request_.Type == ArtDataSet.ChangeType.Tool_Remove_and_Add )
                                        {
                                            at.SetIncluded( false );
                                        }
                                    }
                                }
                                break;
                            case DialogResult.Cancel:
                                cancelled = true;
                                return false;
                            default:
                                return false;
                        }
                    }
                }
                // Excluded changes are still appended with their flag cleared; PerformAllChanges
                // skips them.
                newChanges.AddRange( changes );
                allChanges.Clear( );
                allChanges.AddRange( newChanges );
                return true;
            }
            return retValue;
        }

        private void OnTakeTailAction( ChangeKind type, ChangeOption[] changes, DynChangeRequestSelection list, ItemCheckEventArgs e )
        {
        }

        /// <summary>
        /// This agglomorates all of the changes and submits them to the part as a group.  It then refreshes the display.
        /// </summary>
        private void PerformAllChanges()
        {
            ChangeOption current;
            // Display updates are held off while changes are applied; they are turned back on with
            // a refresh at the end.
            Display.Art3D.SuspendDisplayUpdate = true;

            List<string> failure = new List<string>( );

            List<ChangeOption> changers = new List<ChangeOption>( );
            List<ChangeOption> strategies = new List<ChangeOption>();
            List<ChangeOption> fills = new List<ChangeOption>();
            List<ChangeOption> misc = new List<ChangeOption>();

            // splits entries.
            foreach ( ChangeOption entry in mAllChanges )
            {
                // Excluded changes are dropped, and the rest are grouped by the class of their
                // request. The checks run in this order, so a request that matches an earlier
                // class never reaches a later group, and a request of any other class throws.
                current = entry;
                if ( !current.IsIncluded( ) )
                {
                    continue;
                }
                if ( ( current.GetRequest( ) ) is ToolChangerChangeRequest )
                {
                    changers.Add( current );
                    continue;
                }
                if ( ( current.GetRequest( ) ) is ToolpathingTemplateChangeRequest )
                {
                    strategies.Add( current );
                    continue;
                }
                if ( ( current.GetRequest( ) ) is EngravingTemplateChangeRequest )
                {
                    fills.Add( current );
                    continue;
                }
                if ( ( current.GetRequest( ) ) is ArtDataSet.ChangeRequest )
                {
                    misc.Add( current );
                    continue;
                }
                throw new InvalidOperationException( );
            }

            string message;
            List<int> usedPositions = new List<int>( );
            // Groups are applied in a fixed order: tool changer positions, then toolpathing
            // templates, then engraving templates, then part toolpaths. Each request is first
            // checked by the DoChange overload for its class; a failing request is skipped and its
            // message is kept for the final report.
            foreach ( ChangeOption entry in changers )
            {
			    ToolChangerChangeRequest inputChange = (ToolChangerChangeRequest)entry.GetRequest( );
                if ( !DoChange( inputChange, out message ) )
                {
                    failure.Add( message );
                    continue;
                }
                if ( !usedPositions.Contains( inputChange.PositionID ) )
                {
                    usedPositions.Add( inputChange.PositionID );
                }
                // Applies the change to the in-memory tool changer, which OnClosing later saves.
                ToolChangerType.EnactChange( mToolChanger, inputChange );
            }
            foreach ( ChangeOption entry in strategies )
            {
                ToolpathingTemplateChangeRequest inputChange = (ToolpathingTemplateChangeRequest)entry.GetRequest( );
                if ( !DoChange( inputChange, out message ) )
                {
                    failure.Add( message );
                }
                else
                {
                    inputChange.EnactChange( );
                }
            }
            foreach ( ChangeOption entry in fills )
            {
                EngravingTemplateChangeRequest inputChange = (EngravingTemplateChangeRequest)entry.GetRequest( );
                if ( !DoChange( inputChange, out message ) )
                {
                    failure.Add( message );
                }
                else
                {
                    inputChange.EnactChange( );
                }
            }

            // only one change per toolpath of an entity is kept; the changes of an entity are applied from the highest toolpath index down.
            Dictionary<int, List<ArtDataSet.ChangeRequest>> consolidate = new Dictionary<int, List<ArtDataSet.ChangeRequest>>( );
            bool found = false;
            // Keeps the first request for each entity and toolpath index and drops later
            // duplicates. Example: requests for entity 7 at indices 0, 2 and 0 leave two requests,
            // for indices 0 and 2.
            foreach ( ChangeOption entry in misc )
            {
                ArtDataSet.ChangeRequest toCheck = (ArtDataSet.ChangeRequest)entry.GetRequest( );
                if ( !consolidate.ContainsKey( toCheck.Entity.EntityID ) )
                {
                    consolidate.Add( toCheck.Entity.EntityID, new List<ArtDataSet.ChangeRequest>( ) );
                }
                foreach ( ArtDataSet.ChangeRequest request in consolidate[toCheck.Entity.EntityID] )
                {
                    if ( request.ToolpathIndex == toCheck.ToolpathIndex )
                    {
                        found = true;
                        break;
                    }
                }
                if ( !found )
                {
                    consolidate[toCheck.Entity.EntityID].Add( toCheck );
                    continue;
                }
                // found is reset only after a duplicate; the add branch continues with found still
                // false.
                found = false;
            }
            foreach ( KeyValuePair<int, List<ArtDataSet.ChangeRequest>> entry in consolidate )
            {
                // Each entity's requests run from the highest toolpath index down, for example 2
                // and then 0.
                entry.Value.Sort(CompareToolPathsIndex);
                foreach ( ArtDataSet.ChangeRequest request in entry.Value )
                {
                    if ( !DoChange( request, out message ) )
                    {
                        failure.Add( message );
                    }
                    else
                    {
                        mArtTSDataBase.EnactChange( request );
                    }
                }
            }
            Display.Art3D.SuspendDisplayUpdate = false;
            Display.Art3D.UpdateDisplay = true;
            System.Windows.Forms.Application.DoEvents();
            // All failure messages are joined one per line between a heading and a closing line
            // and shown in a single message box.
            if ( failure.Count > 0 )
            {
                StringBuilder builder = new StringBuilder( "ToolDefaultsToolUpdateFail" );
                builder.Append( System.Environment.NewLine );
                foreach ( string check in failure )
                {
                    builder.Append( check );
                    builder.Append( System.Environment.NewLine );
                }
                builder.Append( System.Environment.NewLine );
                builder.Append( "ToolDefaultsToolConsultManual" );
                ArtMessageBox.MessageBoxEx.Show( builder.ToString() );
            }
        }

        private bool DoChange( ArtDataSet.ChangeRequest request, out string failureMessage )
        {
            failureMessage = null;
            return true;
        }

        /// <summary>
        /// Check that the automation can run the tool change; if it can not run, return the reason and false.
        /// Otherwise return true.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private static bool DoChange( ToolpathingTemplateChangeRequest request, out string failureMessage )
        {
            // A request with no template name targets the map's current strategy. Without a
            // current strategy, only adding or removing passes; tool replacement, removal and
            // upgrade fail, and any other type fails as unknown.
            if ( ( request.TemplateName == string.Empty ) || ( request.TemplateName == null ) )
            {
                if ( request.ToolpathingSourceMap.CurrentStrategy == null )
                {
                    switch ( request.Type )
                    {
                        case ToolpathingTemplateChangeType.AddTemplate:
                        case ToolpathingTemplateChangeType.RemoveTemplate:
                            break;
                        case ToolpathingTemplateChangeType.ReplaceMainToolInTemplate:
                        case ToolpathingTemplateChangeType.ReplacePPToolInTemplate:
                        case ToolpathingTemplateChangeType.RemovePPToolInTemplate:
                        case ToolpathingTemplateChangeType.UpgradeMainToolInTemplate:
                        case ToolpathingTemplateChangeType.UpgradePPToolInTemplate:
                            failureMessage = "ToolDefaultsCurrentStrategyMissing";
                            return false;
                        default:
                            failureMessage = "ToolDefaultsUnknownStrategy";
                            return false;
                    }
                }
                // With a current strategy present, every listed type passes and anything else
                // fails as unknown.
                switch ( request.Type )
                {
                    case ToolpathingTemplateChangeType.AddTemplate:
                    case ToolpathingTemplateChangeType.RemoveTemplate:
                    case ToolpathingTemplateChangeType.ReplaceMainToolInTemplate:
                    case ToolpathingTemplateChangeType.ReplacePPToolInTemplate:
                    case ToolpathingTemplateChangeType.RemovePPToolInTemplate:
                    case ToolpathingTemplateChangeType.UpgradeMainToolInTemplate:
                    case ToolpathingTemplateChangeType.UpgradePPToolInTemplate:
                        break;
                    default:
                        failureMessage = "ToolDefaultsUnknownStrategy";
                        return false;
                }
            }
            else
            {
                // A named template that is missing from the map fails for every type other than
                // AddTemplate.
                if ( !request.ToolpathingSourceMap.Templates.ContainsKey( request.TemplateName ) )
                {
                    switch ( request.Type )
                    {
                        case ToolpathingTemplateChangeType.AddTemplate:
                            break;
                        case ToolpathingTemplateChangeType.RemoveTemplate:
                        case ToolpathingTemplateChangeType.ReplaceMainToolInTemplate:
                        case ToolpathingTemplateChangeType.ReplacePPToolInTemplate:
                        case ToolpathingTemplateChangeType.RemovePPToolInTemplate:
                        case ToolpathingTemplateChangeType.UpgradeMainToolInTemplate:
                        case ToolpathingTemplateChangeType.UpgradePPToolInTemplate:
                            failureMessage = "ToolDefaultsStrategy" + request.TemplateName + "ToolDefaultsMissing";
                            return false;
                        default:
                            failureMessage = "ToolDefaultsUnknownStrategy";
                            return false;
                    }
                }
                ToolpathingStrategy strategy = request.ToolpathingSourceMap.Templates[request.TemplateName];
                // For an existing named template, AddTemplate fails as already defined, and the
                // removal, replacement and upgrade types pass.
                switch ( request.Type )
                {
                    case ToolpathingTemplateChangeType.AddTemplate:
                        failureMessage = "ToolDefaultsStrategy" + request.TemplateName + "ToolDefaultsAlreadyDefined";
                        return false;
                    case ToolpathingTemplateChangeType.RemoveTemplate:
                    case ToolpathingTemplateChangeType.ReplaceMainToolInTemplate:
                    case ToolpathingTemplateChangeType.ReplacePPToolInTemplate:
                    case ToolpathingTemplateChangeType.RemovePPToolInTemplate:
                    case ToolpathingTemplateChangeType.UpgradeMainToolInTemplate:
                    case ToolpathingTemplateChangeType.UpgradePPToolInTemplate:
                        break;
                    default:
                        failureMessage = "ToolDefaultsUnknownStrategy";
                        return false;
                }
            }
            failureMessage = null;
            return true;
        }

        private static bool DoChange( EngravingTemplateChangeRequest request, out string failureMessage )
        {
            // Follows the same rules as the toolpathing overload, applied to the fills map. The
            // single-tool types ReplaceToolInTemplate and UpgradeToolInTemplate take the place of
            // the main and prepiercing variants.
            if ( ( request.TemplateName == string.Empty ) || ( request.TemplateName == null ) )
            {
                if ( request.FillsSourceMap.CurrentStrategy == null )
                {
                    switch ( request.Type )
                    {
                        case EngravingTemplateChangeType.AddTemplate:
                        case EngravingTemplateChangeType.RemoveTemplate:
                            break;
                        case EngravingTemplateChangeType.ReplaceToolInTemplate:
                        case EngravingTemplateChangeType.UpgradeToolInTemplate:
                            failureMessage = "ToolDefaultsCurrentStrategyMissing";
                            return false;
                        default:
                            failureMessage = "ToolDefaultsUnknownFill";
                            return false;
                    }
                }
                switch ( request.Type )
                {
                    case EngravingTemplateChangeType.AddTemplate:
                    case EngravingTemplateChangeType.RemoveTemplate:
                    case EngravingTemplateChangeType.ReplaceToolInTemplate:
                    case EngravingTemplateChangeType.UpgradeToolInTemplate:
                        break;
                    default:
                        failureMessage = "ToolDefaultsUnknownFill";
                        return false;
                }
            }
            else
            {
                if ( !request.FillsSourceMap.Templates.ContainsKey( request.TemplateName ) )
                {
                    switch ( request.Type )
                    {
                        case EngravingTemplateChangeType.AddTemplate:
                            break;
                        case EngravingTemplateChangeType.RemoveTemplate:
                        case EngravingTemplateChangeType.ReplaceToolInTemplate:
                        case EngravingTemplateChangeType.UpgradeToolInTemplate:
                            failureMessage = "ToolDefaultsStrategy" + request.TemplateName + "ToolDefaultsMissing";
                            return false;
                        default:
                            failureMessage = "ToolDefaultsUnknownFill";
                            return false;
                    }
                }
                EngravingStrategy strategy = request.FillsSourceMap.Templates[request.TemplateName];
                switch ( request.Type )
                {
                    case EngravingTemplateChangeType.AddTemplate:
                        failureMessage = "ToolDefaultsStrategy" + request.TemplateName + "ToolDefaultsAlreadyDefined";
                        return false;
                    case EngravingTemplateChangeType.RemoveTemplate:
                    case EngravingTemplateChangeType.ReplaceToolInTemplate:
                    case EngravingTemplateChangeType.UpgradeToolInTemplate:
                        break;
                    default:
                        failureMessage = "ToolDefaultsUnknownFill";
                        return false;
                }
            }
            failureMessage = null;
            return true;
        }

        private bool DoChange( ToolChangerChangeRequest request, out string failureMessage )
        {
            // A position that is absent or has no tool name accepts Add, Remove and Replace. An
            // occupied position refuses Add as already defined and accepts Remove and Replace. Any
            // other type fails in both cases.
            if ( !mToolChanger.ContainsKey( request.PositionID ) ||
                ( string.IsNullOrEmpty( mToolChanger[request.PositionID].ToolName ) ) )
            {
                switch ( request.Type )
                {
                    case ToolChangerChangeType.Add:
                    case ToolChangerChangeType.Remove:
                    case ToolChangerChangeType.Replace:
                        break;
                    default:
                        failureMessage = "ToolDefaultsUnknownTool";
                        return false;
                }
            }
            else
            {
                switch ( request.Type )
                {
                    case ToolChangerChangeType.Add:
                        failureMessage = "ToolDefaultsTool" + request.PositionID + "ToolDefaultsAlreadyDefined";
                        return false;
                    default:
                        failureMessage = "ToolDefaultsUnknown";
                        return false;
                    case ToolChangerChangeType.Remove:
                    case ToolChangerChangeType.Replace:
                        break;
                }
            }
            failureMessage = null;
            return true;
        }

        /// <summary>
        /// Generates the changes to the tool changer, the templates and the part toolpaths that a change of the
        /// named tool defaults causes.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="atResponse"></param>
        /// <param name="newResult"></param>
        /// <returns></returns>
        private DynToolDefaultsForm2.ChangeOption[] GetChangeRequest( ChangeKind type, string atResponse, ToolDefaults newResult )
        {
            List<ChangeOption> ret = new List<ChangeOption>( 4 );
            IList<int> used;
            ChangeKind useType = type;
            switch ( useType )
            {
                case ChangeKind.NameOnly:
                case ChangeKind.Convert:
                case ChangeKind.Set:
                    // Changer references come first because they fill used with the positions
                    // holding the named tool. The template and part-toolpath generators look only
                    // for those positions, so a tool held at no position produces no changes.
                    ret.AddRange( GenerateChangerReference( atResponse, type, out used, newResult ) );
                    ret.AddRange( GenerateStrategyRequest( atResponse, type, used, newResult ) );
                    ret.AddRange( GenerateGeometryOnlyReferences( atResponse, type, used ) );
                    return ret.ToArray( );
                // Add yields an empty array, so CommitAdd accepts it without asking.
                case ChangeKind.Add:
                    return ret.ToArray( );
                default:
                    break;
            }
            // Reached only for a value outside the four kinds.
            throw new ArgumentOutOfRangeException( "Invalid change date type" );
        }


        /// <summary>
        ///  Loads the tool changer if it has not been loaded yet.
        /// </summary>
        private void LoadToolChanger( )
        {
            if ( mToolChanger != null )
            {
                return;
            }
            mToolChanger = ToolChangerType.GetToolChanger( );
        }


        /// <summary>
        /// Returns one change for each tool changer position whose tool name equals the entry name,
        /// and records each such position in usedTools. Example: if positions 3 and 8 hold the
        /// entry, usedTools holds 3 and 8 and two changes are returned.
        /// </summary>
        private DynToolDefaultsForm2.ChangeOption[] GenerateChangerReference( string templateName, ChangeKind type, out IList<int> usedTools, ToolDefaults values )
        {
            LoadToolChanger( );
            usedTools = new List<int>();
            List<ChangeOption> ret = new List<ChangeOption>( );
            foreach ( KeyValuePair<int, ToolChangerType> at in mToolChanger )
            {
                if ( at.Value.ToolName != templateName )
                {
                    continue;
                }
                usedTools.Add( at.Key );
                DynToolDefaultsForm2.ChangeOption change = new DynToolDefaultsForm2.ChangeOption();
                change.SetMode( type );
                change.SetItemName( templateName );
                ToolChangerChangeRequest request = new ToolChangerChangeRequest();
                change.SetRequest( request );
                request.PositionID = at.Key;
                request.ToolName = templateName;
                // NameOnly yields a Remove request for the position. Convert and Set yield a
                // Replace that carries the new defaults.
                if ( type == ChangeKind.NameOnly )
                {
                    request.Type = ToolChangerChangeType.Remove;
                    change.SetDisplayText( "ToolModifyToolNumber" + templateName + "ToolVariable" + at.Key );
                }
                else
                {
                    request.Type = ToolChangerChangeType.Replace;
                    change.SetDisplayText( "ToolModifyToolNumber" + templateName + "ToolVariable" + at.Key );
                    request.ToolDefaults = values;
                }
                ret.Add( change );
            }
            return ret.ToArray( );
        }


        /// <summary>
        /// Generates the change requests for the templates.
        /// </summary>
        /// <param name="templateName"></param>
        /// <param name="type"></param>
        /// <param name="usedTools"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        private DynToolDefaultsForm2.ChangeOption[] GenerateStrategyRequest( string templateName, ChangeKind type, IList<int> usedTools, ToolDefaults values )
        {
            // Loads the master templates on first use, then collects changes from each of the
            // seven template maps in a fixed order. The overload used for each call depends on the
            // map's type.
            LoadTemplates( );
            List<ChangeOption> ret = new List<ChangeOption>( );
            ret.AddRange( // add each template one at a time.
                GenerateToolPathingTemplateChangeRequest( mAllTemplates.CentrelineTemplates, templateName, type, usedTools, values ) );
            ret.AddRange(
                GenerateToolPathingTemplateChangeRequest( mAllTemplates.DiamondCutTemplates, templateName, type, usedTools, values ) );
            ret.AddRange(
                GenerateToolPathingTemplateChangeRequest( mAllTemplates.DrillTemplates, templateName, type, usedTools, values ) );
            ret.AddRange(
                GenerateToolPathingTemplateChangeRequest( mAllTemplates.FillsTemplates, templateName, type, usedTools, values ) );
            ret.AddRange(
                GenerateToolPathingTemplateChangeRequest( mAllTemplates.TextTemplates, templateName, type, usedTools, values ) );
            ret.AddRange(
                GenerateToolPathingTemplateChangeRequest( mAllTemplates.ToolpathingTemplates, templateName, type, usedTools, values ) );
            ret.AddRange(
                GenerateToolPathingTemplateChangeRequest( mAllTemplates.ThreadMillingTemplates, templateName, type, usedTools, values ) );
            return ret.ToArray( );
        }

        /// <summary>
        /// Builds changes for the map's current strategy and for each named template whose main or
        /// prepiercing tool sits at a used changer position. The request type follows the kind:
        /// NameOnly clears the tool, Convert upgrades it, and Set or anything else replaces it. For
        /// Convert and Set, a new tool is built from the defaults, with the prepiercing flag set
        /// for prepiercing tools, and the old tool's property values are then copied onto it by
        /// EnactParameterProcedure.
        /// </summary>
        private static List<ChangeOption> GenerateToolPathingTemplateChangeRequest( ToolpathingStrategyMap sourceMap, string templateName, ChangeKind type, IList<int> usedTools, ToolDefaults values )
        {
            List<ChangeOption> entries = new List<ChangeOption>( );
            // generate for current first, then template second.  Second will stay sorted on list.
            if ( sourceMap.CurrentStrategy != null )
            {
                if ( usedTools.Contains( sourceMap.CurrentStrategy.MainToolChangerNumber ) )
                {
                    ChangeOption change = new ChangeOption();
                    change.SetItemName( templateName );
                    change.SetMode( type );
                    ToolpathingTemplateChangeRequest ld = new ToolpathingTemplateChangeRequest();
                    ld.ToolpathingSourceMap = sourceMap;
                    change.SetRequest( ld );
                    ld.Strategy = sourceMap.CurrentStrategy;
                    switch ( type )
                    {
                        // For the current strategy, NameOnly replaces the main tool with none
                        // instead of removing the strategy.
                        case ChangeKind.NameOnly:
                            change.SetDisplayText( "Current Toolpath " );
                            ld.Type = ToolpathingTemplateChangeType.ReplaceMainToolInTemplate;
                            ld.Tool = null;
                            break;
                        case ChangeKind.Convert:
                            ld.Type = ToolpathingTemplateChangeType.UpgradeMainToolInTemplate;
                            change.SetDisplayText( "Modified Current Toolpath" );
                            ld.Tool = ToolTypeBuilder.GenerateTool( values, false );
                            EnactParameterProcedure( ld.Strategy.MainTool, values, ld.Tool );
                            break;
                        case ChangeKind.Set:
                        default:
                            ld.Type = ToolpathingTemplateChangeType.ReplaceMainToolInTemplate;
                            change.SetDisplayText( "Modified Current Toolpath" );
                            ld.Tool = ToolTypeBuilder.GenerateTool( values, false );
                            EnactParameterProcedure( ld.Strategy.MainTool, values, ld.Tool );
                            break;
                    }
                    entries.Add( change );
                }
            }
            // The prepiercing tool is matched on its own changer position, and only when the
            // strategy has a prepiercing tool.
            if ( ( sourceMap.CurrentStrategy != null ) && ( usedTools.Contains( sourceMap.CurrentStrategy.PrepiercingToolChangerNumber ) ) && ( sourceMap.CurrentStrategy.PrepiercingTool != null ) )
            {
                ChangeOption change = new ChangeOption();
                change.SetItemName( templateName );
                change.SetMode( type );
                ToolpathingTemplateChangeRequest ld = new ToolpathingTemplateChangeRequest();
                ld.ToolpathingSourceMap = sourceMap;
                change.SetRequest( ld );
                ld.Strategy = sourceMap.CurrentStrategy;
                ld.Type = ToolpathingTemplateChangeType.ReplacePPToolInTemplate;
                switch ( type )
                {
                    case ChangeKind.NameOnly:
                        change.SetDisplayText( "Current Toolpath Prepiercing" );
                        ld.Type = ToolpathingTemplateChangeType.RemovePPToolInTemplate;
                        ld.Tool = null;
                        break;
                    case ChangeKind.Convert:
                        ld.Type = ToolpathingTemplateChangeType.UpgradePPToolInTemplate;
                        change.SetDisplayText( "Modified Current Toolpath Prepiercing" );
                        ld.Tool = ToolTypeBuilder.GenerateTool( values, true );
                        EnactParameterProcedure( ld.Strategy.PrepiercingTool, values, ld.Tool );
                        break;
                    case ChangeKind.Set:
                    default:
                        ld.Type = ToolpathingTemplateChangeType.ReplacePPToolInTemplate;
                        change.SetDisplayText( "Modified Current Toolpath Prepiercing" );
                        ld.Tool = ToolTypeBuilder.GenerateTool( values, true );
                        EnactParameterProcedure( ld.Strategy.PrepiercingTool, values, ld.Tool );
                        break;
                }
                entries.Add( change );
            }

            // Named templates follow the current strategy, in the map's enumeration order.
            foreach ( KeyValuePair<string, ToolpathingStrategy> collection in sourceMap.Templates )
            {
                if ( usedTools.Contains( collection.Value.MainToolChangerNumber ) )
                {
                    ChangeOption change = new ChangeOption();
                    change.SetItemName(templateName);
                    change.SetMode(type);
                    ToolpathingTemplateChangeRequest ld = new ToolpathingTemplateChangeRequest();
                    ld.ToolpathingSourceMap = sourceMap;
                    change.SetRequest(ld);
                    ld.Strategy = collection.Value;
                    ld.TemplateName = collection.Key;
                    switch ( type )
                    {
                        // For a named template, NameOnly removes the whole template, and continue
                        // skips the prepiercing check, so a template that loses its main tool gets
                        // a single removal change.
                        case ChangeKind.NameOnly:
                            change.SetDisplayText("Toolpath Template " + collection.Key + " Modified For Tool Change" );
                            ld.Type = ToolpathingTemplateChangeType.RemoveTemplate;
                            ld.Tool = null;
                            entries.Add( change );
                            continue;
                        case ChangeKind.Convert:
                            ld.Type = ToolpathingTemplateChangeType.UpgradeMainToolInTemplate;
                            change.SetDisplayText( "Toolpath Template " + collection.Key + " Modified For Tool Change" );
                            ld.Tool = ToolTypeBuilder.GenerateTool( values, false );
                            EnactParameterProcedure( ld.Strategy.MainTool, values, ld.Tool );
                            break;
                        case ChangeKind.Set:
                        default:
                            ld.Type = ToolpathingTemplateChangeType.ReplaceMainToolInTemplate;
                            change.SetDisplayText( "Toolpath Template " + collection.Key + " Modified For Tool Change" );
                            ld.Tool = ToolTypeBuilder.GenerateTool( values, false );
                            EnactParameterProcedure( ld.Strategy.MainTool, values, ld.Tool );
                            break;
                    }
                    entries.Add( change );
                }
                // A template whose main tool is not affected can still get a prepiercing change,
                // as can one that was upgraded or replaced above.
                if ( ( usedTools.Contains( collection.Value.PrepiercingToolChangerNumber ) ) && ( collection.Value.PrepiercingTool != null ) )
                {
                    ChangeOption change2 = new ChangeOption();
                    change2.SetItemName(templateName);
                    change2.SetMode(type);
                    ToolpathingTemplateChangeRequest ld2 = new ToolpathingTemplateChangeRequest();
                    ld2.ToolpathingSourceMap = sourceMap;
                    change2.SetRequest(ld2);
                    ld2.Strategy = collection.Value;
                    ld2.TemplateName = collection.Key;
                    switch ( type )
                    {
                        case ChangeKind.NameOnly:
                            change2.SetDisplayText( "Toolpath Template " + collection.Key + " Modified For Tool Change" );
                            ld2.Type = ToolpathingTemplateChangeType.RemovePPToolInTemplate;
                            ld2.Tool = null;
                            break;
                        case ChangeKind.Convert:
                            change2.SetDisplayText( "Toolpath Template " + collection.Key + " Modified For Tool Change" );
                            ld2.Type = ToolpathingTemplateChangeType.UpgradePPToolInTemplate;
                            ld2.Tool = ToolTypeBuilder.GenerateTool( values, true );
                            EnactParameterProcedure( ld2.Strategy.PrepiercingTool, values, ld2.Tool );
                            break;
                        case ChangeKind.Set:
                        default:
                            change2.SetDisplayText( "Toolpath Template " + collection.Key + " Modified For Tool Change"  );
                            ld2.Type = ToolpathingTemplateChangeType.ReplacePPToolInTemplate;
                            ld2.Tool = ToolTypeBuilder.GenerateTool( values, true );
                            EnactParameterProcedure( ld2.Strategy.PrepiercingTool, values, ld2.Tool );
                            break;
                    }
                    entries.Add( change2 );
                }
            }
            return entries;
        }

        /// <summary>
        /// Engraving strategies have one tool and no prepiercing, so each strategy yields at most
        /// one change. Kinds map as in the toolpathing overload: NameOnly replaces the current
        /// strategy's tool with none but removes a named template, Convert upgrades, and the other
        /// kinds replace.
        /// </summary>
        private static List<ChangeOption> GenerateToolPathingTemplateChangeRequest( EngravingStrategyMap sourceMap, string templateName, ChangeKind type, IList<int> usedTools, ToolDefaults values )
        {
            List<ChangeOption> entries = new List<ChangeOption>( );
            // generate for current first, then template second.  Second will stay sorted on list.
            if ( sourceMap.CurrentStrategy != null )
            {
                if ( usedTools.Contains( sourceMap.CurrentStrategy.ToolChangerNumber ) )
                {
                    ChangeOption change = new ChangeOption();
                    change.SetItemName( templateName );
                    change.SetMode( type );
                    EngravingTemplateChangeRequest ld = new EngravingTemplateChangeRequest();
                    ld.FillsSourceMap = sourceMap;
                    change.SetRequest( ld );
                    ld.Strategy = sourceMap.CurrentStrategy;
                    switch ( type )
                    {
                        case ChangeKind.NameOnly:
                            change.SetDisplayText( "Current Fill Strategy" );
                            ld.Type = EngravingTemplateChangeType.ReplaceToolInTemplate;
                            ld.Tool = null;
                            break;
                        case ChangeKind.Convert:
                            ld.Type = EngravingTemplateChangeType.UpgradeToolInTemplate;
                            change.SetDisplayText( "Modified Current Fill Strategy");
                            ld.Tool = ToolTypeBuilder.GenerateTool( values, false );
                            EnactParameterProcedure( ld.Strategy.Tool, values, ld.Tool );
                            break;
                        case ChangeKind.Set:
                        default:
                            ld.Type = EngravingTemplateChangeType.ReplaceToolInTemplate;
                            change.SetDisplayText("Modified Current Fill Strategy" );
                            ld.Tool = ToolTypeBuilder.GenerateTool( values, false );
                            EnactParameterProcedure( ld.Strategy.Tool, values, ld.Tool );
                            break;
                    }
                    entries.Add( change );
                }
            }
            // cannot have prepiercing fills yet.
            foreach ( KeyValuePair<string, EngravingStrategy> collection in sourceMap.Templates )
            {
                if ( !usedTools.Contains( collection.Value.ToolChangerNumber ) )
                {
                    continue;
                }
                ChangeOption change = new ChangeOption();
                change.SetItemName(templateName);
                change.SetMode(type);
                EngravingTemplateChangeRequest ld = new EngravingTemplateChangeRequest();
                ld.FillsSourceMap = sourceMap;
                change.SetRequest(ld);
                ld.Strategy = collection.Value;
                ld.TemplateName = collection.Key;
                switch ( type )
                {
                    case ChangeKind.NameOnly:
                        change.SetDisplayText("Fill Template " + collection.Key + " Modified For Tool Change" );
                        ld.Type = EngravingTemplateChangeType.RemoveTemplate;
                        ld.Tool = null;
                        entries.Add( change );
                        continue;
                    case ChangeKind.Convert:
                        ld.Type = EngravingTemplateChangeType.UpgradeToolInTemplate;
                        change.SetDisplayText("Fill Template " + collection.Key + " Modified For Tool Change" );
                        ld.Tool = ToolTypeBuilder.GenerateTool( values, false );
                        EnactParameterProcedure( ld.Strategy.Tool, values, ld.Tool );
                        break;
                    default:
                        ld.Type = EngravingTemplateChangeType.ReplaceToolInTemplate;
                        change.SetDisplayText("Fill Template " + collection.Key + " Modified For Tool Change" );
                        ld.Tool = ToolTypeBuilder.GenerateTool( values, false );
                        EnactParameterProcedure( ld.Strategy.Tool, values, ld.Tool );
                        break;
                }
                entries.Add( change );
            }
            return entries;
        }

        // this copies the properties of one tool over to another tool of the same property names and types; 
        // properties that are shared settings only are left as they are.
        private static void EnactParameterProcedure( object itemFrom, ToolDefaults match, object itemTo )
        {
            // Properties are matched by name against the defaults' parameter list. Properties not
            // listed there are copied as well, while listed ones flagged SharedSettingOnly keep
            // the value GenerateTool gave the new tool. A property that is missing on the target,
            // or has another type there, is skipped. If either object is null, nothing is copied.
            if ( itemFrom == null )
            {
                return;
            }
            if ( itemTo == null )
            {
                return;
            }
            foreach ( PropertyInfo prop in itemFrom.GetType().GetProperties() )
            {
                if ( prop == null )
                {
                    continue;
                }
                // Linear search for the parameter named like this property; -1 if there is none.
                int index = -1;
                for ( int i = 0; i < match.Parameters.Count; i++ )
                {
                    if ( match.Parameters[i].Name == prop.Name )
                    {
                        index = i;
                        break;
                    }
                }
                if ( index >= 0 && match.Parameters[index].SharedSettingOnly )
                {
                    continue;
                }
                PropertyInfo other = itemTo.GetType().GetProperty( prop.Name );
                if ( other == null )
                {
                    continue;
                }
                if ( other.PropertyType != prop.PropertyType )
                {
                    continue;
                }
                // Copies the value through reflection with no index arguments.
                other.SetValue( itemTo, prop.GetValue( itemFrom, null ), null );
            }
        }

        /// <summary>
        /// Generates a change request for every part toolpath that uses one of the given tool changer positions.
        /// </summary>
        /// <param name="templateName"></param>
        /// <param name="type"></param>
        /// <param name="usedTools"></param>
        /// <returns></returns>
        private DynToolDefaultsForm2.ChangeOption[] GenerateGeometryOnlyReferences( string templateName, ChangeKind type, IList<int> usedTools )
        {
            // Walks every entity of the database. Holes and open contours of closed shapes, and
            // components of complex shapes, are added to the queue so nested shapes are reached as
            // well. Each toolpath's tool number is read from its strategy, and a toolpath whose
            // number is one of the used changer positions gets a GeometryOnlyTool_Modified request
            // for that entity and toolpath index.
            List<ChangeOption> ret = new List<ChangeOption>( );
            List<ArtDataSet.Entity> toSearch = new List<ArtDataSet.Entity>(4);
            toSearch.AddRange( mArtTSDataBase.Entities );
            while ( toSearch.Count > 0 )
            {
                // The queue is processed from the front, so top-level entities come before their
                // nested shapes.
                ArtDataSet.Entity check = toSearch[0];
                toSearch.RemoveAt(0);
                if ( check is ArtDataSet.ClosedShape )
                {
                    ArtDataSet.ClosedShape closed = (ArtDataSet.ClosedShape)check;
                    toSearch.AddRange( closed.Holes.Cast<ArtDataSet.Entity>( ) );
                    toSearch.AddRange( closed.OpenContours.Cast<ArtDataSet.Entity>( ) );
                }
                else if ( check is ArtDataSet.IComplexShape )
                {
                    toSearch.AddRange( ((ArtDataSet.IComplexShape)check).ComponentShapes );
                }
                IList<ArtDataSet.ToolPath> checkToolpath = check.GetToolPaths();
                for ( int j = 0; j < checkToolpath.Count; j++ )
                {
                    ArtDataSet.LinearToolPath check2 = checkToolpath[j] as ArtDataSet.LinearToolPath;
                    int usedNum = -1;
                    object usedTool = null;
                    // Linear and thread-milling toolpaths read the main tool's number and
                    // engraving reads its single tool's number; a null result leaves usedNum at
                    // -1.
                    if ( check2 != null )
                    {
                        usedTool = ToolParameter.GetPropertyValue( check2.Strategy.MainTool, ToolParameter.ToolNumber.Name, typeof( int ) );
                    }
                    else if ( checkToolpath[j] is ArtDataSet.Engraving )
                    {
                        usedTool = ToolParameter.GetPropertyValue( ( (ArtDataSet.Engraving)checkToolpath[j] ).Strategy.Tool, ToolParameter.ToolNumber.Name, typeof( int ) );
                    }
                    else if ( checkToolpath[j] is ArtDataSet.ThreadMill )
                    {
                        usedTool = ToolParameter.GetPropertyValue( ( (ArtDataSet.ThreadMill)checkToolpath[j] ).Strategy.MainTool, ToolParameter.ToolNumber.Name, typeof( int ) );
                    }
                    else
                    {
                        // Toolpath classes other than linear, engraving and thread milling throw.
                        throw new InvalidOperationException("Unknown toolpath type." );
                    }
                    if ( usedTool != null )
                    {
                        usedNum = (int)usedTool;
                    }
                    // A linear toolpath with prepiercing falls back to the prepiercing tool number
                    // when the main number is missing or not used. Example: main tool 4 and
                    // prepiercing tool 9, with usedTools holding 9, moves usedNum to 9 and a
                    // change is made.
                    if ( check2 != null && check2.Strategy.HasPrePiercing)
                    {
                        if ( ( usedNum < 0 ) || !( usedTools.Contains( usedNum ) ) )
                        {
                            object pierce = ToolParameter.GetPropertyValue( check2.Strategy.PrepiercingTool, ToolParameter.ToolNumber.Name, typeof( int ) );
                            if ( pierce != null )
                            {
                                usedNum = (int)pierce;
                            }
                        }
                    }
                    // At most one change is made for each toolpath, even if both of its tools are
                    // affected.
                    if ( ( usedNum >= 0 ) && ( usedTools.Contains( usedNum ) ) )
                    {
                        ChangeOption change = new ChangeOption();
                        ret.Add( change );
                        change.SetItemName( templateName );
                        change.SetMode(type);
                        change.SetDisplayText( "PartNameToolPathIndex" + j + "PartNameEntityId" + check.EntityID + "PartName" );
                        ArtDataSet.ChangeRequest change2 = new ArtDataSet.ChangeRequest();
                        change.SetRequest( change2 );
                        change2.Entity = check;
                        change2.ToolpathIndex = j;
                        change2.Type = ArtDataSet.ChangeType.GeometryOnlyTool_Modified;// tool number changed.
                    }
                }
            }
            return ret.ToArray();
        }

        /// <summary>
        /// Loads the master templates if they have not been loaded yet.
        /// </summary>
        private void LoadTemplates( )
        {
            if ( mAllTemplates != null )
            {
                return;
            }
            mAllTemplates = AllTemplates.LoadMasterTemplates( );
        }

        /// <summary>
        /// Saves the master templates through AllTemplates; OnClosing calls this only when they
        /// were loaded.
        /// </summary>
        private void SaveTemplates()
        {
            AllTemplates.SaveMasterTemplates( );
        }

        /// <summary>
        /// Copies each parameter value of from into the matching parameter of to, found with
        /// IndexOf on to's parameter list; parameters with no match are skipped. Both the normal
        /// and the prepiercing default are copied, converted to the target parameter's type.
        /// </summary>
        private void TransposeValues( ToolDefaults from, ToolDefaults to )
        {
			int parameterIndex;
            for ( int index = 0; index < from.Parameters.Count; index++ )
            {
                ToolParameter item = from.Parameters[index];
                int match = to.Parameters.IndexOf( item );
                if ( match < 0 )
                {
                    continue;
                }
                switch ( to.Parameters[match].ParameterType )
                {
                    // Integer values are unboxed as int, and a null or a boxed value of another
                    // type gives 0; the result is then clamped to the target's range. Example: a
                    // boxed 2.5 gives 0, which a range of 1 to 10 raises to 1, while 15 becomes
                    // 10.
                    case ParameterTypes.Integer:
                        try
                        {
                            parameterIndex = (int)from.NormalDefaults[index];
                        }
                        catch ( InvalidCastException )
                        {
                            parameterIndex = 0;
                        }
                        catch ( NullReferenceException )
                        {
                            parameterIndex = 0;
                        }
                        if ( parameterIndex < to.Parameters[match].MinimumI )
                        {
                            parameterIndex = to.Parameters[match].MinimumI;
                        }
                        if ( parameterIndex > to.Parameters[match].MaximumI )
                        {
                            parameterIndex = to.Parameters[match].MaximumI;
                        }
                        to.NormalDefaults[match] = parameterIndex;
                        try
                        {
                            parameterIndex = (int)from.PrepiercingDefaults[index];
                        }
                        catch ( InvalidCastException )
                        {
                            parameterIndex = 0;
                        }
                        catch ( NullReferenceException )
                        {
                            parameterIndex = 0;
                        }
                        if ( parameterIndex < to.Parameters[match].MinimumI )
                        {
                            parameterIndex = to.Parameters[match].MinimumI;
                        }
                        if ( parameterIndex > to.Parameters[match].MaximumI )
                        {
                            parameterIndex = to.Parameters[match].MaximumI;
                        }
                        to.PrepiercingDefaults[match] = parameterIndex;
                        break;
                    // Floating point works the same way with doubles and falls back to 0.0, so a
                    // boxed int also becomes 0.0 before clamping.
                    case ParameterTypes.FloatingPoint:
                        double check;
                        try
                        {
                            check = (double)from.NormalDefaults[index];
                        }
                        catch ( InvalidCastException )
                        {
                            check = 0.0;
                        }
                        catch ( NullReferenceException )
                        {
                            check = 0.0;
                        }
                        if ( check < to.Parameters[match].MinimumD )
                        {
                            check = to.Parameters[match].MinimumD;
                        }
                        if ( check > to.Parameters[match].MaximumD )
                        {
                            check = to.Parameters[match].MaximumD;
                        }
                        to.NormalDefaults[match] = check;
                        try
                        {
                            check = (double)from.PrepiercingDefaults[index];
                        }
                        catch ( InvalidCastException )
                        {
                            check = 0.0;
                        }
                        catch ( NullReferenceException )
                        {
                            check = 0.0;
                        }
                        if ( check < to.Parameters[match].MinimumD )
                        {
                            check = to.Parameters[match].MinimumD;
                        }
                        if ( check > to.Parameters[match].MaximumD )
                        {
                            check = to.Parameters[match].MaximumD;
                        }
                        to.PrepiercingDefaults[match] = check;
                        break;
                    // Booleans fall back to false and have no range to clamp to.
                    case ParameterTypes.Boolean:
                        bool converted;
                        try
                        {
                            converted = (bool)from.NormalDefaults[index];
                        }
                        catch ( InvalidCastException )
                        {
                            converted = false;
                        }
                        catch ( NullReferenceException )
                        {
                            converted = false;
                        }
                        to.NormalDefaults[match] = converted;
                        try
                        {
                            converted = (bool)from.PrepiercingDefaults[index];
                        }
                        catch ( InvalidCastException )
                        {
                            converted = false;
                        }
                        catch ( NullReferenceException )
                        {
                            converted = false;
                        }
                        to.PrepiercingDefaults[match] = converted;
                        break;
                    // Text is copied only if the value is a string; any other value becomes null.
                    case ParameterTypes.Text:
                        to.NormalDefaults[match] = from.NormalDefaults[index] as string;
                        to.PrepiercingDefaults[match] = from.PrepiercingDefaults[index] as string;
                        break;
                    // Untyped parameters are copied as they are.
                    case ParameterTypes.None:
                    default:
                        to.NormalDefaults[match] = from.NormalDefaults[index];
                        to.PrepiercingDefaults[match] = from.PrepiercingDefaults[index];
                        break;
                }
            }
        }

        /// <summary>
        /// OK click handler. Clearing the grid with mCancel set gives a pending parameter edit its
        /// commit prompt. If the user cancels that prompt, mPropertyDataEnabled is set, and the
        /// restored entry is shown again with a fresh copy as its baseline.
        /// </summary>
        private void OnClosing( object sender, EventArgs e )
        {
            mCancel = true;
            this.tabbedPropertyGrid1.SelectedObject = null;
            mCancel = false;

            if ( mPropertyDataEnabled )
            {
                this.tabbedPropertyGrid1.SelectedObject = ToolDefaults.GenerateToolDefaultsProxy( mCurrentDefaults );
                mCurrentDefaults = new ToolDefaults( mCurrentDefaults );
                // Returning here leaves the changes unapplied. The button's DialogResult still
                // starts a close, which OnFormClosing refuses once because mPropertyDataEnabled is
                // set.
                return;
            }
			Application.DoEvents();
            // All included changes are applied before anything is saved.
            PerformAllChanges();
            try
            {
                // The defaults are always saved; the tool changer and templates are saved only if
                // they were loaded. A save failure is reported, but the dialog still closes.
                ToolDefaults.SaveDefaults( mSaveOut );
                if ( mToolChanger != null )
                {
                    ToolChangerType.SaveToolChanger( mToolChanger );
                }
                // save tool pathing templates
                if ( mAllTemplates != null )
                {
                    SaveTemplates( );
                }
            }
            catch ( Exception exception )
            {
                ArtMessageBox.MessageBoxEx.Show( "ToolDefaultsWarning" + exception.Message + System.Environment.NewLine + "DynToolDefaultsForm2Message4", "DynToolDefaultsForm2Title3", MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
            Close( );
        }

        /// <summary>
        /// Refuses one close after the OK prompt was cancelled, and refuses a user close while the
        /// background update runs; any other close goes ahead.
        /// </summary>
        private void OnFormClosing( object sender, FormClosingEventArgs args )
        {
            if ( mPropertyDataEnabled )
            {
                mPropertyDataEnabled = false;
                args.Cancel = true;
                return;
            }
            args.Cancel = false;
            if ( ( args.CloseReason == CloseReason.UserClosing ) && mUpdating )
            {
                args.Cancel = true;
            }
        }

        private void OnFormLoaded( object sender, EventArgs e )
        {

            string progFiles = Environment.GetFolderPath( Environment.SpecialFolder.ProgramFiles );

            // The OK button gets the elevation shield on Vista or later when the user is not an
            // administrator and the tool shop folder lies under Program Files.
            if (VistaSecurity.IsVistaOrHigher()) {
                if (!VistaSecurity.IsAdmin() && (Globals.ToolShopDir.Contains(progFiles))) {
                    VistaSecurity.AddShieldToButton(okButton);
                }
            }
            IDictionary<string, ToolDefaults> restore;
            // If either file fails to load, an empty collection is used instead, so the dialog
            // still opens. If the tool defaults fail, the error is shown and OK is disabled, since
            // it would save the empty collection over them.
            try
            {
                restore = ToolDefaults.GetDefaults();
            }
            catch ( Exception exception )
            {
                ArtMessageBox.MessageBoxEx.Show( exception.Message, "DynToolDefaultsForm2Title3", MessageBoxButtons.OK, MessageBoxIcon.Error );
                okButton.Enabled = false;
                restore = new Dictionary<string, ToolDefaults>( );
            }
            try
            {
                // If the tool types cannot be read, the failure is ignored and an empty set is
                // used, so no entry matches a type.
                mToolTypes = ToolTypeBuilder.GetToolTypes();

            }
            catch
            {
                mToolTypes = new ToolTypes();
            }
            // Each entry goes into the working set, a copy goes into mSave, and its name goes into
            // the list.
            foreach ( KeyValuePair<string,ToolDefaults> loadIn in restore )
            {
                mSaveOut.Add( loadIn.Key, loadIn.Value );
                mSave.Add( loadIn.Key, new ToolDefaults(loadIn.Value) );
                sortedListControl1.AddValue( loadIn.Key );
            }
            updateButton.Enabled = sortedListControl1.ContainsNode( sortedListControl1.UnknownCategoryName );
            // Selects the first grid item after the list has been filled.
            tabbedPropertyGrid1.SelectFirstGridItem( );

        }

        private void DisplayHelpContents( object sender, HelpEventArgs hlpevent )
        {
            // F1 opens the help file's keyword index at this dialog's topic.
            Help.ShowHelp( this, "ToolDefaultsForm", HelpNavigator.KeywordIndex, "ToolDefaultsForm2" );
        }

        /// <summary>
        /// Raised when the grid's selected object changes. If an entry is shown, no programmatic
        /// conversion is running, and the entry differs from its baseline, the edit is committed as
        /// Set. When the user declines, the baseline copy replaces the edited entry in the working
        /// set.
        /// </summary>
        private void OnParameterSelectedValueChanged( object sender, EventArgs e )
        {
            bool cancel = false;
            if ( mCurrentCategory != null )
            {
                if ( ( !mCanUpdateParameters ) && ( !mCurrentDefaults.Equals( mSaveOut[mCurrentCategory] ) ) )
                {
                    if ( !CommitAdd( ChangeKind.Set, mCurrentCategory, mSaveOut[mCurrentCategory], mAllChanges, out cancel ) )
                    {
                        mSaveOut.Remove( mCurrentCategory );
                        mSaveOut.Add( mCurrentCategory, mCurrentDefaults );
                    }
                }
            }
            // Only a Cancel choice in the simple prompt, raised while OnClosing clears the grid,
            // sets mPropertyDataEnabled.
            if ( ( cancel ) && mCancel )
            {
                mPropertyDataEnabled = true;
            }
        }

        /// <summary>
        /// Sorting delegate
        /// </summary>
        /// <param name="cr1">First change request to compare.</param>
        /// <param name="cr2">Second change request to compare.</param>
        /// <returns>The comparison result. 0 when equal.</returns>
        private static int CompareToolPathsIndex( ArtDataSet.ChangeRequest cr1, ArtDataSet.ChangeRequest cr2 )
        {
           	// The negated comparison gives descending order. Example: for indices 2 and 5 it
           	// returns 1, so 5 sorts first.
           	return -cr1.ToolpathIndex.CompareTo(cr2.ToolpathIndex);
        }

        /// <summary>
        /// One pending change: the entry name it came from, the kind of edit, the request object to
        /// apply, the text shown to the user, and whether it is included.
        /// </summary>
        private sealed class ChangeOption
        {
			private string mData;
            private DynToolDefaultsForm2.ChangeKind mStep;
            private object mStore;
            private string mComment;
            /// <summary>
            /// Included flag; it starts true, so a change is kept unless the user unchecks it or
            /// answers No to the part-toolpath prompt.
            /// </summary>
            private bool mAllowImmediateAction = true;

            /// <summary>
            /// Gets a value indicating whether the change is included.
            /// </summary>
            /// <returns>True if it is included.</returns>
            [DebuggerStepThrough]
            public bool IsIncluded()
            {
                return this.mAllowImmediateAction;
            }

            /// <summary>
            /// Sets whether the change is included.
            /// </summary>
            /// <param name="allow">Value to set.</param>
            [DebuggerStepThrough]
            public void SetIncluded(bool allow)
            {
                mAllowImmediateAction = allow;
            }

            [DebuggerStepThrough]
            public string GetDisplayText()
            {
                return mComment;
            }

            [DebuggerStepThrough]
            public void SetDisplayText( string value)
            {
                mComment = value;
            }

            /// <summary>
            /// The request is stored as an object; PerformAllChanges sorts changes into groups by
            /// testing its class.
            /// </summary>
            [DebuggerStepThrough]
            public object GetRequest()
            {
                return mStore;
            }

            [DebuggerStepThrough]
            public void SetRequest(object value)
            {
                mStore = value;
            }

            [DebuggerStepThrough]
            public DynToolDefaultsForm2.ChangeKind GetMode()
            {
                return mStep;
            }

            [DebuggerStepThrough]
            public void SetMode(DynToolDefaultsForm2.ChangeKind value)
            {
                mStep = value;
            }

            [DebuggerStepThrough]
            public string GetItemName()
            {
                return mData;
            }

            [DebuggerStepThrough]
            public void SetItemName(string value)
            {
                mData = value;
            }

            /// <summary>
            /// Returns the display text, which is null until SetDisplayText is called.
            /// </summary>
            public override string ToString()
            {
                return mComment;
            }

        }
    }
}

/*
 * Edits the stored set of named tool defaults in a dialog and carries each edit through to the
 * data that depends on it before saving. The list control on the left groups tool names by the
 * type whose parameter template each tool matches, and the tabbed grid on the right edits a proxy
 * of the selected tool. Every add, delete, value edit or type conversion goes through
 * HandleChangeRequest, which builds ChangeItem requests for tool changer positions holding that
 * tool name, for toolpathing templates using those positions and for toolpaths of shop entities
 * using those tool numbers, and lets the user accept or narrow them. Accepted requests pile up in
 * m_lstChangeRequests and are enacted and saved only from the OK handler, which then saves the
 * defaults, the tool changer and the templates. The Apply button runs a background pass that
 * converts tools of unknown type, marshalling each step that touches the form back onto the UI
 * thread.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using SettingsData.Toolpathing;
using ArtControlLibrary;
using ArtMessageBox;
using CaldaRen;
using CaldaRen.Vista;
using CaldaRen.ExceptionHandling;
using ArtCollections;
using ArtDataSet;
using ArtDisplay;
namespace ArtToolPath
{
    /// <summary>
    /// Holds a working copy of the defaults plus the requests accepted so far; the caller supplies
    /// the shop database and the display. OK closes with DialogResult.OK after enacting and saving,
    /// while Cancel closes with DialogResult.Cancel without reaching EnactAllChanges.
    /// </summary>
    public class DynToolDefaultsForm2 : Form
    {
        #region variables
        private System.ComponentModel.IContainer components;
        private SortedListControl m_svccPropertyGrid;
        private TabbedPropertyGrid m_tpgPropertyGrid;
        private Button m_btnCancel;
        private Button m_btn_ok;
        private Button m_btnApply;

        /// <summary>
        /// Working set of tool defaults keyed by tool name: the grid edits these entries,
        /// conversions replace them, and OK saves the whole dictionary. Deletions are staged in
        /// m_dctGdToolDefaults2 and swapped in here only when the whole sequence succeeds.
        /// </summary>
        private Dictionary<string, ToolDefaults> m_dctGdToolDefaults = new Dictionary<string, ToolDefaults>();

        #region undo
        /// <summary>
        /// Copies of the defaults as loaded, filled only in StrategyLoad; HandleChangeRequest
        /// compares an edited tool against its entry here, so an edit that returns to the loaded
        /// values drops its pending value-change requests instead of adding new ones.
        /// </summary>
        private Dictionary<string, ToolDefaults> m_dctOriginalValues = new Dictionary<string, ToolDefaults>();
        /// <summary>
        /// Scratch copy of the working set for one multi-item deletion, created by
        /// DeleteButtonPressed and set back to null when DeletionSequenceFinished runs.
        /// </summary>
        Dictionary<string, ToolDefaults> m_dctGdToolDefaults2;

        /// <summary>
        /// Requests the user has accepted so far, in order; HandleChangeRequest prunes and extends
        /// it, and EnactAllChanges applies its checked entries on OK.
        /// </summary>
        List<ChangeItem> m_lstChangeRequests = new List<ChangeItem>();
        /// <summary>
        /// Scratch copy of the accepted requests for one deletion sequence, so a refused deletion
        /// leaves m_lstChangeRequests as it was.
        /// </summary>
        List<ChangeItem> m_lstChangeRequests2;
        /// <summary>
        /// Set once any deletion in the current sequence is refused; later DeletingValue calls are
        /// then cancelled without asking, and the finished handler restores what was removed.
        /// </summary>
        bool m_bCancel;
        /// <summary>
        /// Names removed from the list during the current deletion sequence, re-added if the
        /// sequence ends cancelled.
        /// </summary>
        List<string> m_lstCancelledItems;
        #endregion

        /// <summary>
        /// Name of the tool shown in the property grid, or null when none; the selection-change
        /// handler uses it to find the entry whose edits need a change request.
        /// </summary>
        private string m_strChangedItem;
        /// <summary>
        /// Copy of that tool's defaults taken when it was selected; comparing it with the live
        /// entry shows whether the grid edited it, and it is put back if the edit is refused.
        /// </summary>
        private ToolDefaults m_toolChanged;
        /// <summary>
        /// While true, SelectedObjectsChanged returns at once, so grid changes raised while list
        /// entries are removed and re-added are not treated as edits.
        /// </summary>
        private bool m_bIgnoreChanges;

        /// <summary>
        /// Display whose 3D view has its updates suspended while EnactAllChanges runs.
        /// </summary>
        internal FormDisplay display;


        /// <summary>
        /// Shop database whose entities and child entities are scanned for toolpaths using a
        /// changed tool, and which enacts the geometry requests.
        /// </summary>
        ArtTSDataBase m_dbShop;
        /// <summary>
        /// Tool type templates keyed by type name, plus upgrade paths; loaded in StrategyLoad, and
        /// a fresh ToolTypes if that load throws.
        /// </summary>
        ToolTypes m_dctTools;
        /// <summary>
        /// Loaded lazily by LoadToolChanger the first time requests are generated, and saved on OK
        /// only if it was loaded.
        /// </summary>
        IDictionary<int, ToolChangerType> m_dctToolChanger; // tool positions in tool changer

        /// <summary>
        /// Templates and current strategy, loaded lazily by LoadToolpathingStrategy the first time
        /// template requests are built, and saved on OK only if loaded.
        /// </summary>
        ToolpathingStrategyMap m_dctStrategies;
        /// <summary>
        /// True while the background upgrade runs; f_FormClosing refuses user closes then.
        /// </summary>
        bool m_bApplyingChanges;
        /// <summary>
        /// Highest percentage the upgrade worker has reported, so progress is reported only when it
        /// rises.
        /// </summary>
        private int m_intProgress;

        #endregion

        #region constructors

        /// <summary>
        /// Stores the database and display, builds the controls, then attaches the list control's
        /// handlers, which work on the form's fields directly. The defaults and tool types are not
        /// loaded here but in StrategyLoad on Load, so the handlers rely on m_dctTools and the
        /// working set being filled by the time the user acts.
        /// </summary>
        public DynToolDefaultsForm2(ArtTSDataBase dataBase, FormDisplay disp)
        {
            m_intProgress = 0;
            m_bApplyingChanges = false;

            this.display = disp;
            m_dbShop = dataBase;


            InitializeComponent();

            // Adding a tool asks for its type from the current type names; the entry is added only
            // when the type dialog returns OK, the defaults can be built and HandleChangeRequest
            // accepts. Setting e.Cancel refuses the addition.
            m_svccPropertyGrid.AddingValue += new EventHandler<CaldaRen.DelegateTypes.ValueChangingEventArgs<string>>(
                delegate(object sender, CaldaRen.DelegateTypes.ValueChangingEventArgs<string> e)
                {
                    ToolDefaults toolNew = null; // the new tool defaults

                    using (DynListInput dlg = new DynListInput())
                    {
                        dlg.Text = StringLookup.fl(1654177065);
                        foreach (string strCategory in m_dctTools.CurrentToolTypes.Keys)
                            dlg.ListBoxMember.Items.Add(strCategory);
                        // The closing handler keeps the dialog open when OK is pressed with
                        // nothing selected, so the cast of SelectedItem below gets a type name.
                        dlg.FormClosing += new FormClosingEventHandler(dlg_FormClosing);
                        if (dlg.ShowDialog() == DialogResult.OK)
                        {
                            try
                            {
                                // The name typed into the list becomes the tool name and the
                                // chosen type's parameter list the template; an
                                // InvalidOperationException from building it is shown and cancels
                                // the addition.
                                toolNew = new ToolDefaults(e.Value, m_dctTools.CurrentToolTypes[(string)dlg.ListBoxMember.SelectedItem]); // build new tool default object
                            }
                            catch (InvalidOperationException ioe)
                            {
                                ArtMessageBox.MessageBoxEx.Show(StringLookup.fl(1654177078) + ioe.Message + Environment.NewLine
                                    + StringLookup.fl(1654177004), StringLookup.fl(1654177008), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                e.Cancel = true;
                                return;
                            }
                        }
                        else
                            e.Cancel = true;
                    }

                    if (!e.Cancel)
                    {
                        // For ItemAdded no dependent requests are generated, so this returns true
                        // without changing the request list; it still throws if the name is null.
                        if (HandleChangeRequest(ChangeAction.ItemAdded, e.Value, toolNew, m_lstChangeRequests))
                        {
                            m_dctGdToolDefaults.Add(e.Value, toolNew);
                            // Apply stays enabled only while the list has an unknown-category
                            // node, that is while some tool matches no known type.
                            m_btnApply.Enabled = m_svccPropertyGrid.ContainsNode(m_svccPropertyGrid.UnknownCategoryName);
                        }
                        else
                            e.Cancel = true;
                    }
                });


            // Called once per selected name during a deletion. It works on the scratch copies made
            // by DeleteButtonPressed, so refusing one name never touches the committed working set
            // or request list, and after the first refusal every later name is cancelled without
            // asking.
            m_svccPropertyGrid.DeletingValue += new EventHandler<CaldaRen.DelegateTypes.ValueChangingEventArgs<string>>(
                delegate(object sender, CaldaRen.DelegateTypes.ValueChangingEventArgs<string> e)
                {
                    if (m_bCancel)
                    {
                        e.Cancel = true;
                        return;
                    }

                    if (HandleChangeRequest(ChangeAction.ItemRemoved, e.Value, null, m_lstChangeRequests2))
                    {
                        // Only the scratch copy loses the entry; DeletionSequenceFinished swaps it
                        // in if nothing was refused.
                        m_dctGdToolDefaults2.Remove(e.Value);
                    }
                    else
                    {
                        e.Cancel = true;
                        m_bCancel = true;
                    }

                    // Each name actually removed from the list is recorded so a cancelled sequence
                    // can add it back.
                    if (!e.Cancel)
                        m_lstCancelledItems.Add(e.Value);
                });


            // Starts a deletion sequence by resetting the cancel flag and snapshotting the working
            // set and request list into new collections; DeletingValue then edits only these.
            m_svccPropertyGrid.DeleteButtonPressed += delegate(object sender, CancelEventArgs e)
            {
                m_bCancel = false;
                m_dctGdToolDefaults2 = new Dictionary<string, ToolDefaults>(m_dctGdToolDefaults);
                m_lstChangeRequests2 = new List<ChangeItem>(m_lstChangeRequests);
                m_lstCancelledItems = new List<string>();

            };

            // Ends a deletion sequence. If any deletion was refused, the names already removed are
            // added back and the scratch copies are dropped, so nothing from the sequence is kept;
            // otherwise the scratch copies replace the working set and request list. Example:
            // deleting A, B and C where B is refused removes A, cancels B and C, then re-adds A.
            m_svccPropertyGrid.DeletionSequenceFinished += delegate(object sender, EventArgs e)
            {
                string strItem;
                if (m_bCancel)
                {
                    m_bCancel = false; // cancel only cancels deletion not operation

                    foreach (string str in m_lstCancelledItems) // add all cancelled items back
                    {
                        strItem = str;
                        // The working set still holds these tools, because the scratch copy
                        // without them was never swapped in.
                        m_svccPropertyGrid.AddValue(strItem);
                    }
                }
                else
                {
                    m_dctGdToolDefaults = m_dctGdToolDefaults2;
                    m_lstChangeRequests = m_lstChangeRequests2;
                    m_btnApply.Enabled = m_svccPropertyGrid.ContainsNode(m_svccPropertyGrid.UnknownCategoryName);

                }
                // Clearing the scratch fields after both outcomes marks that no deletion sequence
                // is in progress.
                m_dctGdToolDefaults2 = null;
                m_lstChangeRequests2 = null;
                m_lstCancelledItems = null;

            };

            // Runs when the list selection changes; a set flag in the pair or a null key means no
            // tool is to be shown, so the grid and the tracked item are cleared.
            m_svccPropertyGrid.AfterSelect += delegate(KeyValuePair<string, bool> e)
            {
                if (e.Value || e.Key == null)
                {
                    // Clearing the grid before m_strChangedItem lets the selection-change handler
                    // still check the previous tool for edits.
                    m_tpgPropertyGrid.SelectedObject = null;
                    m_strChangedItem = null;
                    m_toolChanged = null;
                    return;
                }

                ToolDefaults d = m_dctGdToolDefaults[e.Key];


                // The grid is given a proxy built from the working entry, not the entry object
                // itself.
                m_tpgPropertyGrid.SelectedObject = ToolDefaults.GenerateToolDefaultsProxy(d);

                // m_strChangedItem and the snapshot are updated only after the new object is set
                // and pending messages are processed, so a SelectedObjectsChanged raised by this
                // switch still compares the previously selected tool against its own snapshot.
                Application.DoEvents();

                m_strChangedItem = e.Key;
                // A separate ToolDefaults built from the entry, used later to detect and undo
                // edits to this tool.
                m_toolChanged = new ToolDefaults(d);
            };

            // Category nodes are ordered with string.Compare, a culture-sensitive comparison.
            m_svccPropertyGrid.CategorySortOrder += string.Compare;

            
            // Builds the context menu for a tool node: every other tool type goes either directly
            // under the main entry, when the tool's parameters can be converted to it, or into a
            // trailing submenu whose entries ask for confirmation first. The split is computed
            // fresh on each popup from the current working entry.
            m_svccPropertyGrid.ValueContextMenuPopup += new Action<KeyValuePair<string, ContextMenu>>(delegate(KeyValuePair<string, ContextMenu> e)
            {
                string strCurrentCategory = GetCategoryFor(e.Key);
                ToolDefaults dCurrent = m_dctGdToolDefaults[e.Key];
                IList<ToolParameter> lstCurrentParams = dCurrent.Parameters;

                List<string> lstUpgradable = new List<string>();
                List<string> lstDowngradable = new List<string>();

                foreach (KeyValuePair<string, IList<ToolParameter>> kvp2 in m_dctTools.CurrentToolTypes)
                {
                    if (kvp2.Key == strCurrentCategory) // don't try to upgrade to the same type the tool's already at
                        continue;

                    // CanConvertTo decides the split; a type it rejects is offered as a downgrade,
                    // not left out.
                    if (ToolTypeBuilder.CanConvertTo(lstCurrentParams, kvp2.Value))
                        lstUpgradable.Add(kvp2.Key);
                    else
                        lstDowngradable.Add(kvp2.Key);
                }
                e.Value.MenuItems.Clear();
                if ((lstUpgradable.Count > 0) || (lstDowngradable.Count > 0))
                {
                    // One slot per upgrade type plus one for the downgrade submenu when there is
                    // any. Example: two upgrade types and three downgrade types give three slots,
                    // the last holding a three-entry submenu.
                    MenuItem[] miaUpgradeTypes = new MenuItem[lstUpgradable.Count + (lstDowngradable.Count > 0 ? 1 : 0)];
                    for (int i = 0; i < lstUpgradable.Count; i++)
                    {
                        // Copying the name into a local inside the loop gives each click handler
                        // its own type name; a handler reading i would see the value left after
                        // the loop.
                        string str = lstUpgradable[i];
                        miaUpgradeTypes[i] = new MenuItem(str, delegate(object sender, EventArgs args)
                        {
                            // dCurrent is the entry as it was when the menu opened; the converted
                            // copy replaces it only if the dependent change requests are accepted.
                            ToolDefaults d = dCurrent.ConvertTo(m_dctTools.CurrentToolTypes[str]);
                            if (HandleChangeRequest(ChangeAction.ItemCategoryChanged,
                                e.Key, d, m_lstChangeRequests))
                            {
                                // With the flag set, grid changes raised by removing and re-adding
                                // the list entry are not turned into value-change requests.
                                m_bIgnoreChanges = true;
                                // Remove then Add replaces the dictionary entry; the list entry is
                                // likewise removed and re-added under the target type's name so it
                                // moves category.
                                m_dctGdToolDefaults.Remove(e.Key);
                                m_dctGdToolDefaults.Add(e.Key, d);
                                m_svccPropertyGrid.RemoveValue(e.Key);
                                m_svccPropertyGrid.AddValue(e.Key, str);
                                m_btnApply.Enabled = m_svccPropertyGrid.ContainsNode(m_svccPropertyGrid.UnknownCategoryName);
                                m_bIgnoreChanges = false;
                            }
                        });
                    }
                    if (lstDowngradable.Count > 0)
                    {
                        MenuItem[] miaDowngradeTypes = new MenuItem[lstDowngradable.Count];
                        for (int j = 0; j < lstDowngradable.Count; j++)
                        {
                            string str2 = lstDowngradable[j];
                            miaDowngradeTypes[j] = new MenuItem(str2, delegate(object sender, EventArgs args)
                            {
                                // Downgrades first ask for confirmation; No leaves the tool and
                                // the request list unchanged.
                                if (MessageBoxEx.Show(StringLookup.fl(1654176487), StringLookup.fl(1654176341), MessageBoxButtons.YesNo, MessageBoxIcon.Warning)
                                    == DialogResult.Yes)
                                {
                                    ToolDefaults d = dCurrent.ConvertTo(m_dctTools.CurrentToolTypes[str2]);
                                    if (HandleChangeRequest(ChangeAction.ItemCategoryChanged,
                                        e.Key, d, m_lstChangeRequests))
                                    {
                                        m_bIgnoreChanges = true;
                                        m_dctGdToolDefaults.Remove(e.Key);
                                        m_dctGdToolDefaults.Add(e.Key, d);
                                        m_svccPropertyGrid.RemoveValue(e.Key);
                                        m_svccPropertyGrid.AddValue(e.Key, str2);
                                        m_btnApply.Enabled = m_svccPropertyGrid.ContainsNode(m_svccPropertyGrid.UnknownCategoryName);
                                        m_bIgnoreChanges = false;
                                    }
                                }
                            });

                        }
                        // The downgrade submenu fills the slot reserved for it at the end of the
                        // array.
                        miaUpgradeTypes[miaUpgradeTypes.Length - 1] = new MenuItem(StringLookup.fl(1654176954), miaDowngradeTypes);
                    }


                    // All conversion entries hang under one top-level item; when no other type
                    // exists the menu stays empty after the Clear above.
                    MenuItem miMainItem = new MenuItem(StringLookup.fl(1654176836), miaUpgradeTypes);
                    e.Value.MenuItems.Add(miMainItem);
                }

            });

            // This builds the menu for a category node. For every other type, it lists the tools
            // of this category that can convert to it, and choosing the type converts all of them.
            // Types that no tool can reach get no entry.
            m_svccPropertyGrid.CategoryContextMenuPopup += new Action<KeyValuePair<string, ContextMenu>>(delegate(KeyValuePair<string, ContextMenu> e)
            {
                // Clearing first keeps entries from an earlier popup out of this one.
                e.Value.MenuItems.Clear();

                string strCurrentCategory = e.Key;
                // Tools of unknown type are listed under UnknownCategoryName, while GetCategoryFor
                // gives them an empty string.
                string strToolCategory = strCurrentCategory == m_svccPropertyGrid.UnknownCategoryName ? string.Empty : strCurrentCategory;

                // Maps each target type to the tools of this category that can convert to it;
                // types with no such tool are left out.
                Dictionary<string, List<string>> dctAssignments = new Dictionary<string, List<string>>();
                foreach (KeyValuePair<string, IList<ToolParameter>> kvp in m_dctTools.CurrentToolTypes)
                {
                    List<string> lstVals;
                    if (kvp.Key == strCurrentCategory)
                        continue;
                    lstVals = new List<string>();
                    foreach (KeyValuePair<string, ToolDefaults> kvp2 in m_dctGdToolDefaults)
                    {
                        // Membership is recomputed with GetCategoryFor, so a tool counts here only
                        // if its parameters currently match this node's type, or match no type for
                        // the unknown node.
                        if (GetCategoryFor(kvp2.Key) == strToolCategory && ToolTypeBuilder.CanConvertTo(kvp2.Value.Parameters, kvp.Value))
                            lstVals.Add(kvp2.Key);
                    }

                    if (lstVals.Count > 0)
                        dctAssignments.Add(kvp.Key, lstVals);
                }
                if (dctAssignments.Count > 0)
                {
                    MenuItem[] miaUpgradeValues = new MenuItem[dctAssignments.Count];
                    int i = 0;
                    foreach (KeyValuePair<string, List<string>> kvp in dctAssignments)
                    {
                        // Template, target name and tool list are copied to locals per iteration
                        // so each menu handler converts to its own type.
                        IList<ToolParameter> currTemplate = m_dctTools.CurrentToolTypes[kvp.Key];
                        string strTargetCategory = kvp.Key;
                        List<string> lstNames = kvp.Value;
                        miaUpgradeValues[i++] = new MenuItem(kvp.Key, delegate(object sender, EventArgs args)
                        {
                            m_bIgnoreChanges = true;
                            // Each tool goes through HandleChangeRequest on its own, so the user
                            // may be asked once per tool and a refused tool stays where it was
                            // while the others move. The names are the ones gathered when the menu
                            // opened.
                            foreach (string str in lstNames)
                            {

                                ToolDefaults d = m_dctGdToolDefaults[str].ConvertTo(currTemplate);
                                if (HandleChangeRequest(ChangeAction.ItemCategoryChanged,
                                    str, d, m_lstChangeRequests))
                                {
                                    m_dctGdToolDefaults.Remove(str);
                                    m_dctGdToolDefaults.Add(str, d);
                                    m_svccPropertyGrid.RemoveValue(str);
                                    m_svccPropertyGrid.AddValue(str, strTargetCategory);
                                }
                            }
                            // Apply is rechecked once, after the whole batch.
                            m_btnApply.Enabled = m_svccPropertyGrid.ContainsNode(m_svccPropertyGrid.UnknownCategoryName);
                            m_bIgnoreChanges = false;

                        });
                    }
                    MenuItem miMain = new MenuItem(StringLookup.fl(1654176836), miaUpgradeValues);
                    e.Value.MenuItems.Add(miMain);

                }

            });

            // Tool names within a category are also ordered with string.Compare.
            m_svccPropertyGrid.ValueSortOrder += string.Compare;

        }
        #endregion



        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout; besides positions and texts it wires the grid's SelectedObjectsChanged,
        /// OK's click, the list's CategoryName and AddButtonPressed, Apply's click, and the form's
        /// Load and FormClosing handlers. OK and Cancel carry dialog results, so either button
        /// closes the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_tpgPropertyGrid = new ArtControlLibrary.TabbedPropertyGrid();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_btn_ok = new System.Windows.Forms.Button();
            this.m_svccPropertyGrid = new ArtControlLibrary.SortedListControl();
            this.m_btnApply = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_tpgPropertyGrid
            // 
            this.m_tpgPropertyGrid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_tpgPropertyGrid.Location = new System.Drawing.Point(221, 12);
            this.m_tpgPropertyGrid.Name = StringLookup.fl(1654162119);
            this.m_tpgPropertyGrid.Size = new System.Drawing.Size(353, 329);
            this.m_tpgPropertyGrid.TabIndex = 2;
            this.m_tpgPropertyGrid.SelectedObjectsChanged += new System.EventHandler(this.m_tpgPropertyGrid_SelectedObjectsChanged);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Location = new System.Drawing.Point(499, 355);
            this.m_btnCancel.Name = StringLookup.fl(1654165507);
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 4;
            this.m_btnCancel.Text = StringLookup.fl(1654167885);
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // m_btn_ok
            // 
            this.m_btn_ok.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.m_btn_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btn_ok.Location = new System.Drawing.Point(418, 355);
            this.m_btn_ok.Name = StringLookup.fl(1654167912);
            this.m_btn_ok.Size = new System.Drawing.Size(75, 23);
            this.m_btn_ok.TabIndex = 3;
            this.m_btn_ok.Text = StringLookup.fl(1654168300);
            this.m_btn_ok.UseVisualStyleBackColor = true;
            this.m_btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // m_svccPropertyGrid
            // 
            this.m_svccPropertyGrid.AddButtonEnabled = true;
            this.m_svccPropertyGrid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left;
            this.m_svccPropertyGrid.CategoriesButtonVisible = true;
            this.m_svccPropertyGrid.DeleteButtonEnabled = true;
            this.m_svccPropertyGrid.GroupBoxText = StringLookup.fl(1654176356);
            this.m_svccPropertyGrid.Location = new System.Drawing.Point(12, 7);
            this.m_svccPropertyGrid.Margin = new System.Windows.Forms.Padding(4);
            this.m_svccPropertyGrid.Name = StringLookup.fl(1654176375);
            this.m_svccPropertyGrid.Size = new System.Drawing.Size(202, 334);
            this.m_svccPropertyGrid.StringInputDialogText = StringLookup.fl(1654176287);
            this.m_svccPropertyGrid.TabIndex = 0;
            this.m_svccPropertyGrid.UnknownCategoryName = StringLookup.fl(1654176289);
            this.m_svccPropertyGrid.CategoryName += new CaldaRen.DelegateTypes.OneToOne<string, string>(this.GetCategoryFor);
            this.m_svccPropertyGrid.AddButtonPressed += new System.EventHandler<System.ComponentModel.CancelEventArgs>(this.m_svccPropertyGrid_AddButtonPressed);
            // 
            // m_btnApply
            // 
            this.m_btnApply.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.m_btnApply.Location = new System.Drawing.Point(32, 355);
            this.m_btnApply.Name = StringLookup.fl(1654177222);
            this.m_btnApply.Size = new System.Drawing.Size(153, 23);
            this.m_btnApply.TabIndex = 1;
            this.m_btnApply.Text = StringLookup.fl(1654177263);
            this.m_btnApply.UseVisualStyleBackColor = true;
            this.m_btnApply.Click += new System.EventHandler(this.btn_UpgradeRoute_Click);
            // 
            // DynToolDefaultsForm2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(586, 390);
            this.ControlBox = false;
            this.Controls.Add(this.m_btnApply);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btn_ok);
            this.Controls.Add(this.m_tpgPropertyGrid);
            this.Controls.Add(this.m_svccPropertyGrid);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = StringLookup.fl(1654177272);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = StringLookup.fl(1654177181);
            this.Load += new System.EventHandler(this.StrategyLoad);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.f_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Turns a grid edit into a change request. It runs when the grid's selected object
        /// changes, which the selection and OK handlers trigger while m_strChangedItem still names
        /// the tool that was being edited. Nothing happens if no tool is tracked, during
        /// conversions, or if the entry still equals its snapshot; a refused edit is undone by
        /// putting the snapshot back.
        /// </summary>
        private void m_tpgPropertyGrid_SelectedObjectsChanged(object sender, EventArgs e)
        {
            if (m_strChangedItem == null || m_bIgnoreChanges)
                return;

            if (m_toolChanged.Equals(m_dctGdToolDefaults[m_strChangedItem]))
                return;

            // The live entry is passed as the new defaults; HandleChangeRequest drops the tool's
            // pending value requests if it equals the loaded value.
            if (!HandleChangeRequest(ChangeAction.ItemValueChanged, m_strChangedItem, m_dctGdToolDefaults[m_strChangedItem], m_lstChangeRequests))
            {
                // change refused, restore the values from before the edit
                m_dctGdToolDefaults.Remove(m_strChangedItem);
                m_dctGdToolDefaults.Add(m_strChangedItem, m_toolChanged);
            }
        }

        /// <summary>
        /// Refuses to start adding when no tool types are available, since the type dialog would
        /// offer nothing to choose.
        /// </summary>
        private void m_svccPropertyGrid_AddButtonPressed(object sender, CancelEventArgs e)
        {
            if (m_dctTools.CurrentToolTypes.Count == 0)
            {
                ArtMessageBox.MessageBoxEx.Show(StringLookup.fl(1654177193), StringLookup.fl(1654177048), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Commits the dialog: pending grid edits are flushed, accepted requests enacted, then the
        /// defaults saved, and the tool changer and templates only if they were loaded while
        /// generating requests. A save failure is reported and the form still closes; saves already
        /// done in the try block stay written and the ones after the failing call are not made.
        /// </summary>
        void btn_ok_Click(object sender, EventArgs e)
        {
            m_tpgPropertyGrid.SelectedObject = null; // stop listening to the property grid to allow events to enact changes first
            // DoEvents processes queued messages so the request for the last grid edit is added
            // before the list is read.
            Application.DoEvents();

            // Enacting comes before any save, so the saved tool changer and templates include the
            // accepted changes.
            EnactAllChanges();

            try{
            ToolDefaults.SaveDefaults(m_dctGdToolDefaults);

            if (m_dctToolChanger != null)
                ToolChangerType.SaveToolChanger(m_dctToolChanger);


            if (m_dctStrategies != null)
                SaveChanges();
            }
            catch(Exception exc)
            {
                ArtMessageBox.MessageBoxEx.Show(StringLookup.fl(1654177473) + exc.Message + System.Environment.NewLine
                + StringLookup.fl(1654177515), StringLookup.fl(1654177434), MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            Close();
        }



        /// <summary>
        /// Only user-initiated closes are blocked, and only while the background upgrade runs;
        /// Close from code and other close reasons pass.
        /// </summary>
        private void f_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = false;
            if (e.CloseReason == CloseReason.UserClosing)
                if (m_bApplyingChanges)
                    e.Cancel = true; // no closing while apply all changes is in effect
        }


        /// <summary>
        /// Keeps the type dialog open when it is confirmed with no type selected, after telling the
        /// user; closes from any other path are allowed.
        /// </summary>
        private void dlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            DynListInput d = (DynListInput)sender;

            e.Cancel = false;
            if (d.OKClicked)
            {
                if (d.ListBoxMember.SelectedItem == null)
                {
                    ArtMessageBox.MessageBoxEx.Show(StringLookup.fl(1654176917), d.Text);
                    e.Cancel = true;
                    return;
                }

            }
        }


        #region private members

        /// <summary>
        /// Finds the tool's type by comparing its parameter list with each type template and
        /// returning the first equivalent type name. An empty string means no type matches, which
        /// callers treat as the unknown category. The name must be in the working set, since it is
        /// looked up by indexer.
        /// </summary>
        private string GetCategoryFor(string strToolName)
        {
            IList<ToolParameter> lstParams = m_dctGdToolDefaults[strToolName].Parameters;

            foreach (KeyValuePair<string, IList<ToolParameter>> kvp in m_dctTools.CurrentToolTypes)
                if (ToolTypeBuilder.EquivalentTemplates(lstParams, kvp.Value))
                    return kvp.Key;

            return string.Empty;
        }







        #region upgrade route
        /// <summary>
        /// Starts the background upgrade of tools of unknown type after confirmation. Every button
        /// that could change the list or close the form is disabled and m_bApplyingChanges is set
        /// before the worker starts, and TrimToolsComplete2 undoes this when it ends.
        /// </summary>
        private void btn_UpgradeRoute_Click(object sender, EventArgs e)
        {
            if (m_svccPropertyGrid.ContainsNode(m_svccPropertyGrid.UnknownCategoryName))
            {
                if (ArtMessageBox.MessageBoxEx.Show(StringLookup.fl(1654176848) + m_svccPropertyGrid.UnknownCategoryName + StringLookup.fl(1654176890),
                    StringLookup.fl(1654177181), MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    BackgroundWorker bw = new BackgroundWorker();
                    bw.DoWork += new DoWorkEventHandler(UpgradeRouteWork);
                    bw.WorkerReportsProgress = true;
                    bw.ProgressChanged += new ProgressChangedEventHandler(TrimProgress2);
                    bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(TrimToolsComplete2);
                    m_svccPropertyGrid.AddButtonEnabled = false;
                    m_svccPropertyGrid.DeleteButtonEnabled = false;
                    m_btn_ok.Enabled = false;
                    m_btnCancel.Enabled = false;
                    m_btnApply.Enabled = false;
                    m_bApplyingChanges = true;
                    UseWaitCursor = true;
                    bw.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Shows progress in the Apply button's text: the worker's state text, followed by the
        /// percentage between two lookup strings when it is not zero.
        /// </summary>
        void TrimProgress2(object sender, ProgressChangedEventArgs e)
        {
            string s = string.Empty;
            if (e.ProgressPercentage != 0)
                s = StringLookup.fl(1654166499) + e.ProgressPercentage.ToString() + StringLookup.fl(1654176785);
            m_btnApply.Text = e.UserState.ToString() + s;
        }

        /// <summary>
        /// Runs when the worker ends. The list is rebuilt from the working set rather than patched,
        /// then the buttons, the closing flag and the cursor are restored, with Apply enabled only
        /// if unknown tools remain.
        /// </summary>
        void TrimToolsComplete2(object sender, RunWorkerCompletedEventArgs e)
        {
            m_svccPropertyGrid.RemoveAll();

            foreach (KeyValuePair<string, ToolDefaults> kvp in m_dctGdToolDefaults)
                m_svccPropertyGrid.AddValue(kvp.Key);

            m_svccPropertyGrid.AddButtonEnabled = true;
            m_svccPropertyGrid.DeleteButtonEnabled = true;
            m_btnApply.Text = StringLookup.fl(1654177263);
            m_btnApply.Enabled = m_svccPropertyGrid.ContainsNode(m_svccPropertyGrid.UnknownCategoryName);
            m_btn_ok.Enabled = true;
            m_btnCancel.Enabled = true;
            m_bApplyingChanges = false;
            UseWaitCursor = false;
            SettingsData.Globals.RefreshCursor();
        }


        /// <summary>
        /// Stage one applies a known upgrade path to every tool whose parameters match that path's
        /// source template; only the first matching path is used. Stage two converts each remaining
        /// tool of unknown type to a type it can convert to. Every converted tool goes into dctEnactedItems, so no
        /// tool is converted twice.
        /// </summary>
        void UpgradeRouteWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            SettingsData.Globals.SetCulture();
            int intCurrProgress = 0;
            //approximately even workload split
            m_intProgress = 0;
            string strUnknown = null;
            // intNumTools and intToolsEnacted feed the percentage; intToolsEnacted already
            // includes stage-one upgrades when stage two starts.
            int intNumTools = 0;
            int intToolsEnacted = 0;

            //upgrade known types
            Dictionary<string, string> dctEnactedItems = new Dictionary<string, string>();
            // The list control, the dialogs and the working set are touched only on the UI thread.
            Invoke(new MethodInvoker(delegate
            {
            // The unknown category name is read here so stage two can skip a type carrying that
            // name.
            strUnknown = m_svccPropertyGrid.UnknownCategoryName;
            intNumTools = m_dctGdToolDefaults.Count;
            // Names are copied to a list first because ApplyUpgradePath removes and re-adds
            // entries, and a dictionary cannot be changed while it is being enumerated.
            List<string> lstToolNames = new List<string>(m_dctGdToolDefaults.Keys);
            foreach (string strTool in lstToolNames)
            {
                foreach (KeyValuePair<IList<ToolParameter>, IList<ToolParameter>> kvp in m_dctTools.UpgradePaths)
                {
                    if (ToolTypeBuilder.EquivalentTemplates(m_dctGdToolDefaults[strTool].Parameters, kvp.Key))
                    {
                        ApplyUpgradePath(strTool, kvp.Value);
                        // The tool is recorded and counted whether or not ApplyUpgradePath's
                        // requests were accepted, so stage two never offers it again.
                        dctEnactedItems.Add(strTool, null);
                        intToolsEnacted++;
                        break;
                    }
                }
            }
            }));
            // Percentage 0 makes TrimProgress2 show only the state text.
            worker.ReportProgress(0, StringLookup.fl(1654176809));

            //convert the remaining tools to the categories they can be converted to
            Dictionary<string, List<string>> dctAssignments = new Dictionary<string, List<string>>();
            Invoke(new MethodInvoker(delegate
            {
            foreach (KeyValuePair<string, IList<ToolParameter>> kvp in m_dctTools.CurrentToolTypes)
            {
                if (kvp.Key == strUnknown)
                    continue;
                List<string> lstVals = new List<string>();
                foreach (KeyValuePair<string, ToolDefaults> kvp2 in m_dctGdToolDefaults)
                {
                    // A tool qualifies if stage one did not handle it, it matches no type now, and
                    // it can convert to this type; one tool can appear under several types.
                    if (!dctEnactedItems.ContainsKey(kvp2.Key) && GetCategoryFor(kvp2.Key) == string.Empty && ToolTypeBuilder.CanConvertTo(kvp2.Value.Parameters, kvp.Value))
                        lstVals.Add(kvp2.Key);
                }
                if (lstVals.Count > 0)
                    dctAssignments.Add(kvp.Key, lstVals);
            }
            }));

            if (dctAssignments.Count > 0)
            {
                foreach (KeyValuePair<string, List<string>> kvp in dctAssignments)
                {
                    string strCategory = kvp.Key;
                    IList<string> lstNames = kvp.Value;
                    // The flag is set from the worker thread around the conversions, which
                    // themselves run on the UI thread through Invoke.
                    m_bIgnoreChanges = true;
                    foreach (string strTool in lstNames)
                    {
                        // A tool listed under several types is skipped once a conversion was
                        // accepted; a refused one is offered again under the next type.
                        if (dctEnactedItems.ContainsKey(strTool))
                            continue;

                        bool bConverted = false;
                        // Invoke blocks until the UI thread has run the conversion, including any
                        // dialogs HandleChangeRequest shows, so bConverted is set when it returns.
                        Invoke(new MethodInvoker(delegate { bConverted = ConvertToolToCategory(strTool, strCategory); }));
                        if (bConverted)
                            dctEnactedItems.Add(strTool, null);

                        // Counts every attempt, accepted or not, then scales to a percentage.
                        // Example: 10 tools with 3 handled in stage one give 40 on the first
                        // attempt here. Refused tools offered again can push the count past the
                        // tool total, hence the cap at 100.
                        intCurrProgress = (int)(((double)(intToolsEnacted = intToolsEnacted + 1)) / (double)intNumTools * 100);
                        if (intCurrProgress > 100)
                            intCurrProgress = 100;

                        // Reports only when the whole percentage rises, so the button text is not
                        // rewritten for every tool.
                        if (intCurrProgress > m_intProgress)
                        {
                            m_intProgress = intCurrProgress;
                            worker.ReportProgress(intCurrProgress, StringLookup.fl(1654176821));
                        }
                    }
                    m_bIgnoreChanges = false;
                }
            }
            else if (intToolsEnacted == 0)
            {
                // With nothing to convert in stage two and nothing upgraded in stage one, a
                // message is shown on the UI thread.
                Invoke(new MethodInvoker(delegate
                {
                ArtMessageBox.MessageBoxEx.Show(StringLookup.fl(1654177729) + Environment.NewLine + StringLookup.fl(1654177692)
                    + Environment.NewLine + Environment.NewLine + StringLookup.fl(1654177656), StringLookup.fl(1654177181));
                }));
            }
            // A final report at 100 sets the button's finishing text.
            worker.ReportProgress(100, StringLookup.fl(1654177585));
        }

        /// <summary>
        /// Converts one tool to a named type's template and, if the dependent requests are
        /// accepted, replaces the working entry and moves the list entry under that type. Returns
        /// whether it was accepted.
        /// </summary>
        private bool ConvertToolToCategory(string strTool, string strCategory)
        {
            IList<ToolParameter> lstTemplate = m_dctTools.CurrentToolTypes[strCategory];
            ToolDefaults d = m_dctGdToolDefaults[strTool].ConvertTo(lstTemplate);
            bool bAccepted = HandleChangeRequest(ChangeAction.ItemCategoryChanged, strTool, d, m_lstChangeRequests);
            if (bAccepted)
            {
                m_dctGdToolDefaults.Remove(strTool);
                m_dctGdToolDefaults.Add(strTool, d);
                m_svccPropertyGrid.RemoveValue(strTool);
                m_svccPropertyGrid.AddValue(strTool, strCategory);
            }
            return bAccepted;
        }

        /// <summary>
        /// Like ConvertToolToCategory, but the target is a template from an upgrade path rather
        /// than a type name, so the list category is found afterwards with GetCategoryFor, falling
        /// back to the unknown category when the result matches no type.
        /// </summary>
        private bool ApplyUpgradePath(string strTool, IList<ToolParameter> lstTemplate)
        {
            ToolDefaults d = m_dctGdToolDefaults[strTool].ConvertTo(lstTemplate);
            bool bAccepted = HandleChangeRequest(ChangeAction.ItemCategoryChanged, strTool, d, m_lstChangeRequests);
            if (bAccepted)
            {
                m_dctGdToolDefaults.Remove(strTool);
                m_dctGdToolDefaults.Add(strTool, d);
                m_svccPropertyGrid.RemoveValue(strTool);
                string strCategory = GetCategoryFor(strTool);
                if (strCategory == string.Empty)
                    strCategory = m_svccPropertyGrid.UnknownCategoryName;
                m_svccPropertyGrid.AddValue(strTool, strCategory);
            }
            return bAccepted;
        }

        #region changerequests

        /// <summary>
        /// Decides whether a change to one tool may go ahead and records what it implies. It prunes
        /// earlier requests for the same tool from a copy of the list, then generates the dependent
        /// requests and lets the user accept, narrow or refuse them. On acceptance the given list
        /// is replaced by the pruned copy plus the new requests and true is returned; on refusal
        /// false is returned and the list is left as it was. The list is a parameter so deletion
        /// sequences can work on their scratch copy.
        /// </summary>
        private bool HandleChangeRequest(ChangeAction Cause, string strTool, ToolDefaults d, List<ChangeItem> lstChangeRequests)
        {
            ChangeAction tempcause=Cause;
            #region argument check
                        if (strTool == null)
                            throw new ArgumentNullException(StringLookup.fl(1654177454));
            #endregion
            //scrap any previous requests regarding this tool
            List<ChangeItem> lstTemp = new List<ChangeItem>(lstChangeRequests);

            switch (tempcause)
            {
                // Removal: walking back from the newest request, entries for this tool are dropped
                // until an earlier removal of it is met; then the pruned copy is stored and true
                // returned with no new requests, so deleting a tool twice keeps only the first
                // removal's requests. Without an earlier removal every request for the tool is
                // dropped.
                case ChangeAction.ItemRemoved:
                    for (int i = lstTemp.Count - 1; i >= 0; i--)
                    {
                        if (lstTemp[i].GetKey() == strTool)
                        {
                            if (lstTemp[i].GetAction() == ChangeAction.ItemRemoved)
                            {
                                //duplicate deletion
                                lstChangeRequests.Clear();
                                lstChangeRequests.AddRange(lstTemp);
                                return true;
                            }

                            lstTemp.RemoveAt(i);
                        }
                    }
                    break;
                // Value edit: bIdentical starts true only when the new defaults equal the loaded
                // ones. Earlier value-edit requests for the tool are dropped back to the first
                // request of another kind, which also clears bIdentical; if it stays true the
                // pruned list is stored and no new requests are made, since the tool is back to
                // its loaded values.
                case ChangeAction.ItemValueChanged:
                    bool bIdentical = m_dctOriginalValues.ContainsKey(strTool) && m_dctOriginalValues[strTool].Equals(d);
                    for (int i = lstTemp.Count - 1; i >= 0; i--)
                    {
                        if (lstTemp[i].GetKey() == strTool)
                        {
                            if (lstTemp[i].GetAction() != ChangeAction.ItemValueChanged)
                            {
                                bIdentical = false;
                                break;
                            }
                            lstTemp.RemoveAt(i);
                        }
                    }
                    if (bIdentical)
                    {
                        lstChangeRequests.Clear();
                        lstChangeRequests.AddRange(lstTemp);
                        return true;
                    }
                    break;
                // Type change: earlier requests for the tool are dropped back to its most recent
                // add or removal, which stays along with everything older.
                case ChangeAction.ItemCategoryChanged:
                    for (int i = lstTemp.Count - 1; i >= 0; i--)
                    {
                        if (lstTemp[i].GetKey() == strTool)
                        {
                            if (lstTemp[i].GetAction() == ChangeAction.ItemAdded || lstTemp[i].GetAction() == ChangeAction.ItemRemoved)
                                break;
                            lstTemp.RemoveAt(i);
                        }
                    }
                    break;
                // An addition keeps all earlier requests.
                case ChangeAction.ItemAdded:
                    break;
            }
            // The setting chooses between a checklist of every request and a single Yes/No/Cancel
            // question about geometry requests.
            bool bpls = SettingsData.Globals.DetailedToolChangeDialogs;
            ChangeItem[] requests = GenerateChangeRequests(Cause, strTool, d);
            // With no dependent requests the change is accepted and the given list is not touched,
            // so the pruning above is not stored.
            if (requests.Length == 0)
                return true;
            if (bpls)
            {
                #region review view model
                using (DynChangeRequestSelection frm_list = new DynChangeRequestSelection())
                {
                    frm_list.ItemCheck += delegate(object sender, ItemCheckEventArgs e)
                    {
                        DynChangeRequestSelection list = sender as DynChangeRequestSelection;
                        if (list != null)
                            OnItemCheck(Cause, requests,list,e);
                    };
                    // Every request starts checked; the checkbox at index i belongs to
                    // requests[i], which the loop after OK relies on.
                    foreach (ChangeItem req in requests)
                    {
                        frm_list.Items.Add(req.GetDescription(), true);
                    }
                    if (frm_list.ShowDialog() == DialogResult.OK)
                    {
                        for (int i = 0; i < requests.Length; i++)
                        {
                            // Unchecked requests are still stored, flagged off, and
                            // EnactAllChanges skips them.
                            requests[i].SetChecked(frm_list.GetItemChecked(i));
                        }
                        lstTemp.AddRange(requests);
                        lstChangeRequests.Clear();
                        lstChangeRequests.AddRange(lstTemp);

                        return true;
                    }
                    // Closing the checklist any other way refuses the whole change.
                    return false;
                }
                #endregion
            }
            else
            {
                #region no change retention in application context
                // Only geometry requests that reassign or add an entity trigger the question;
                // without them every request is accepted on this path.
                bool bContainsValue = false;
                foreach (ChangeItem req in requests)
                {
                    ChangeRequest cr = req.GetRequest() as ChangeRequest;
                    if (cr != null)
                    {

                        if ((cr.Type == ChangeType.ReassignEntityToToolpath)||(cr.Type == ChangeType.AddEntity))
                        {
                            bContainsValue = true;
                            break;

                        }
                    }
                }
                if (bContainsValue)
                {
                    DialogResult dr = MessageBoxEx.Show(StringLookup.fl(1654177471), StringLookup.fl(1654162718), MessageBoxButtons.YesNoCancel);
                    // Yes keeps every request checked; No keeps them but unchecks the qualifying
                    // geometry ones, so the tool change goes ahead without touching those
                    // toolpaths; Cancel, or any other result, refuses the change.
                    switch (dr)
                    {
                        case DialogResult.Yes:
                            break;
                        case DialogResult.No:
                            foreach (ChangeItem req in requests)
                            {
                                ChangeRequest cr = req.GetRequest() as ChangeRequest;
                                if (cr != null)
                                {

                                    if ((cr.Type == ChangeType.ReassignEntityToToolpath) || (cr.Type == ChangeType.AddEntity))
                                    {
                                        req.SetChecked(false);
                                    }
                                }
                            }
                            break;
                        case DialogResult.Cancel:
                        default:
                            return false;
                    }
                }

                lstTemp.AddRange(requests);
                lstChangeRequests.Clear();
                lstChangeRequests.AddRange(lstTemp);
                return true;
                #endregion
            }
        }

        private void OnItemCheck(ChangeAction Cause, ChangeItem[] requests, DynChangeRequestSelection lst, ItemCheckEventArgs e)
        {
        }

        #endregion changerequests



        /// <summary>
        /// Applies the checked requests on OK, grouped by kind: tool changer assignments first,
        /// then toolpathing templates, then geometry. Each request is validated first; failures are
        /// collected and shown in one message at the end rather than stopping the run.
        /// </summary>
        private void EnactAllChanges()
        {
            // geometry stuff is horrible because need to coordinate ids so start with geom
            display.Art3D.SuspendDisplayUpdate = true;
            List<string> lstErrors = new List<string>();
            List<ChangeItem> lstTPChanges = new List<ChangeItem>();
            List<ChangeItem> lstTemplateChanges = new List<ChangeItem>();
            List<ChangeItem> lstGeometryChanges = new List<ChangeItem>();
            
            #region categorize
            // Requests are sorted by the runtime type of their payload; any other payload throws
            // before anything is enacted.
            foreach (ChangeItem req in m_lstChangeRequests)
            {
                if (!req.IsChecked())
                    continue;

                if (req.GetRequest() as ToolChangerChangeRequest != null)
                    lstTPChanges.Add(req);
                else if (req.GetRequest() as ToolpathingTemplateChangeRequest != null)
                    lstTemplateChanges.Add(req);
                else if (req.GetRequest() as ChangeRequest != null)
                    lstGeometryChanges.Add(req);
                else
                    throw new InvalidOperationException();
            }
            #endregion

            List<int> lstTPChangerNums = new List<int>();

            foreach (ChangeItem req in lstTPChanges)
            {
                string strError;
                ToolChangerChangeRequest tspr = (ToolChangerChangeRequest)req.GetRequest();
                if (VerifyChangeTPValidity(tspr, out strError) == false)
                {

                    lstErrors.Add(strError);
                    continue;
                }

                if (!lstTPChangerNums.Contains(tspr.PositionID))
                    lstTPChangerNums.Add(tspr.PositionID);
                // Changes go into the loaded tool changer dictionary; OK saves it afterwards.
                ToolChangerType.EnactChange(m_dctToolChanger,tspr);

            }

            foreach (ChangeItem req in lstTemplateChanges)
            {
                ToolpathingTemplateChangeRequest trq = (ToolpathingTemplateChangeRequest)req.GetRequest();

                string strError;
                if (VerifyChangeTemplateValidity(trq, out strError) == false)
                {
                    lstErrors.Add(strError);
                    continue;
                }

                m_dctStrategies.EnactChange(trq);
            }

            // Geometry requests are grouped by entity ID; a second request for the same entity and
            // toolpath index is dropped, keeping the first.
            Dictionary<int, List<ChangeRequest>> mats = new Dictionary<int, List<ChangeRequest>>();
            bool bTemp=false;
            foreach (ChangeItem req in lstGeometryChanges)
            {
                ChangeRequest gr = (ChangeRequest)req.GetRequest();
                if (!mats.ContainsKey(gr.Entity.EntityID))
                {
                    mats.Add(gr.Entity.EntityID, new List<ChangeRequest>());
                }
                foreach (ChangeRequest gr2 in mats[gr.Entity.EntityID])
                {
                    if (gr2.ToolpathIndex == gr.ToolpathIndex)
                    {
                        bTemp = true;
                        break;
                    }
                }

                if (!bTemp)
                    mats[gr.Entity.EntityID].Add(gr);

                // Reset for the next request's duplicate check.
                bTemp = false;

            }



            foreach (KeyValuePair<int, List<ChangeRequest>> kvp in mats)
            {
                // Each entity's requests run in descending toolpath index. Example: indices 0, 2
                // and 1 are enacted as 2, 1, 0.
                kvp.Value.Sort(delegate(ChangeRequest lhs, ChangeRequest rhs)
                {
                    return -lhs.ToolpathIndex.CompareTo(rhs.ToolpathIndex);

                });

                foreach (ChangeRequest gr in kvp.Value)
                {
                    string strError;
                    if (VerifyChangeGeometryValidity(gr, out strError) == false)
                    {
                        lstErrors.Add(strError);
                        continue;
                    }

                    // The shop database enacts each geometry change.
                    m_dbShop.EnactChange(gr);
                }
            }

            // Updates resume and a redraw is requested once, after all three groups.
            display.Art3D.SuspendDisplayUpdate = false;
            display.Art3D.UpdateDisplay = true;
            Application.DoEvents();

            if (lstErrors.Count > 0)
            {
                // Errors are listed one per line between two lookup strings.
                StringBuilder sb = new StringBuilder(StringLookup.fl(1654162732));
                sb.Append(Environment.NewLine);
                foreach (string str in lstErrors)
                {
                    sb.Append(str);
                    sb.Append(Environment.NewLine);
                }
                sb.Append(Environment.NewLine);
                sb.Append(StringLookup.fl(1654162654));
                ArtMessageBox.MessageBoxEx.Show(sb.ToString());
            }
        }

        private bool VerifyChangeGeometryValidity(ChangeRequest requestBase, out string strError)
        {
            strError=null;
            return true;
        }

        /// <summary>
        /// Checks a template request against the loaded strategies. An empty or null template name
        /// means the current strategy: with no current strategy only setting or removing a template
        /// passes, and replacing a main or prepiercing tool needs the current strategy to have one.
        /// For a named template that does not exist every type but SetTemplate fails; one that
        /// exists refuses SetTemplate and, for replacements, needs the matching tool. Unlisted
        /// types fail with the same message.
        /// </summary>
        private bool VerifyChangeTemplateValidity(ToolpathingTemplateChangeRequest req, out string strError)
        {
            if ((req.TemplateName == string.Empty) || (req.TemplateName == null))// default changes
            {
                if (m_dctStrategies.CurrentStrategy == null)
                {
                    switch (req.Type)
                    {
                        case ToolpathingTemplateChangeType.SetTemplate:
                        case ToolpathingTemplateChangeType.RemoveTemplate:
                            break;
                        case ToolpathingTemplateChangeType.SetMainTemplate:
                        case ToolpathingTemplateChangeType.SetPrepiercingTemplate:
                        case ToolpathingTemplateChangeType.RemovePrepiercingTemplate:
                        case ToolpathingTemplateChangeType.ReplaceMainTemplate:
                        case ToolpathingTemplateChangeType.ReplacePrepiercingTemplate:
                            strError = StringLookup.fl(1654177306);
                            return false;
                        default:
                            strError = StringLookup.fl(1654163087);
                            return false;
                    }
                }
                // With a current strategy, replacements need the tool they replace.
                switch (req.Type)
                {
                    case ToolpathingTemplateChangeType.SetTemplate:
                    case ToolpathingTemplateChangeType.RemoveTemplate:
                    case ToolpathingTemplateChangeType.SetMainTemplate:
                    case ToolpathingTemplateChangeType.SetPrepiercingTemplate:
                    case ToolpathingTemplateChangeType.RemovePrepiercingTemplate:
                        break;
                    case ToolpathingTemplateChangeType.ReplacePrepiercingTemplate:
                        if (m_dctStrategies.CurrentStrategy.PrepiercingTool == null)
                        {
                            strError = StringLookup.fl(1654174193);
                            return false;
                        }
                        break;
                    case ToolpathingTemplateChangeType.ReplaceMainTemplate:
                        if (m_dctStrategies.CurrentStrategy.MainTool == null)
                        {
                            strError = StringLookup.fl(1654174057);
                            return false;
                        }
                        break;
                    default:
                        strError = StringLookup.fl(1654163087);
                        return false;
                }
            }
            else
            {
                if (!m_dctStrategies.Templates.ContainsKey(req.TemplateName))
                {
                    switch (req.Type)
                    {
                        case ToolpathingTemplateChangeType.SetTemplate:
                            break;

                        case ToolpathingTemplateChangeType.RemoveTemplate:
                        case ToolpathingTemplateChangeType.SetMainTemplate:
                        case ToolpathingTemplateChangeType.SetPrepiercingTemplate:
                        case ToolpathingTemplateChangeType.RemovePrepiercingTemplate:
                        case ToolpathingTemplateChangeType.ReplaceMainTemplate:
                        case ToolpathingTemplateChangeType.ReplacePrepiercingTemplate:
                            strError = StringLookup.fl(1654173897) + req.TemplateName + StringLookup.fl(1654176214);
                            return false;

                        default:
                            strError = StringLookup.fl(1654163087);
                            return false;
                    }
                }

                // From here the named template exists in the loaded map.
                ToolpathingStrategy strat = m_dctStrategies.Templates[req.TemplateName];
                switch (req.Type)
                {
                    case ToolpathingTemplateChangeType.ReplacePrepiercingTemplate:
                        if (strat.PrepiercingTool == null)
                        {
                            strError = StringLookup.fl(1654173934) + req.TemplateName + StringLookup.fl(1654176214);
                            return false;
                        }
                        break;

                    case ToolpathingTemplateChangeType.ReplaceMainTemplate:
                        if (strat.MainTool == null)
                        {
                            strError = StringLookup.fl(1654173841) + req.TemplateName + StringLookup.fl(1654176214);
                            return false;
                        }
                        break;

                    case ToolpathingTemplateChangeType.SetTemplate:
                        strError = StringLookup.fl(1654173760) + req.TemplateName + StringLookup.fl(1654173796);
                        return false;

                    case ToolpathingTemplateChangeType.RemoveTemplate:
                    case ToolpathingTemplateChangeType.SetMainTemplate:
                    case ToolpathingTemplateChangeType.SetPrepiercingTemplate:
                    case ToolpathingTemplateChangeType.RemovePrepiercingTemplate:
                        break;

                    default:
                        strError = StringLookup.fl(1654163087);
                        return false;
                }


            }

            strError = null;
            return true;
        }

        /// <summary>
        /// Checks a tool changer request against the loaded positions. A position that is absent or
        /// has no tool name accepts set, remove and replace; an occupied position refuses a set;
        /// any other request type fails.
        /// </summary>
        private bool VerifyChangeTPValidity(ToolChangerChangeRequest req, out string strError)
        {
            if (!m_dctToolChanger.ContainsKey(req.PositionID) || string.IsNullOrEmpty(m_dctToolChanger[req.PositionID].ToolName))
            {
                switch (req.Type)
                {
                    case ToolChangerChangeType.SetAssignment:
                    case ToolChangerChangeType.RemoveAssignment:
                    case ToolChangerChangeType.ReplaceAssignment:
                        break;
                    default:
                        strError = StringLookup.fl(1654163087);
                        return false;
                }

            }
            else
            {
                switch (req.Type)
                {
                    case ToolChangerChangeType.SetAssignment:
                        strError = StringLookup.fl(1654173735) + req.PositionID + StringLookup.fl(1654174671);
                        return false;
                    case ToolChangerChangeType.RemoveAssignment:
                    case ToolChangerChangeType.ReplaceAssignment:
                        break;
                    default:
                        strError = StringLookup.fl(1654163087);
                        return false;
                }
            }
            strError = null;
            return true;
        }


        /// <summary>
        /// Builds the dependent requests for one change. The tool changer positions holding the
        /// tool are found first and passed on, so template and geometry requests only concern those
        /// positions and a tool in no position yields no requests at all. Value edits reach only
        /// the tool changer, and additions yield none.
        /// </summary>
        private ChangeItem[] GenerateChangeRequests(ChangeAction Cause, string strTool, ToolDefaults d)
        {

            List<ChangeItem> lst = new List<ChangeItem>();

            IList<int> lstPositionIDs;

            switch (Cause)
            {
                case ChangeAction.ItemRemoved:
                case ChangeAction.ItemCategoryChanged:
                    lst.AddRange(GenerateTPChanges(strTool, Cause, out lstPositionIDs, d));

                    lst.AddRange(GenerateTemplateChanges(strTool, Cause, lstPositionIDs, d));

                    lst.AddRange(GenerateGeometryChanges(strTool, Cause, lstPositionIDs));
                    break;
                case ChangeAction.ItemValueChanged:
                    lst.AddRange(GenerateTPChanges(strTool, Cause, out lstPositionIDs, d));

                    lst.AddRange(GenerateTemplateChanges(strTool, Cause, lstPositionIDs, d));
                    break;
                case ChangeAction.ItemAdded:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(StringLookup.fl(1654176058));
            }
            return lst.ToArray();

        }

        /// <summary>
        /// Loads the tool changer if needed, then makes one request per position whose tool name
        /// equals this tool: a removal clears the assignment, anything else replaces it and carries
        /// the new defaults. The matching position IDs are returned through the out parameter.
        /// </summary>
        private ChangeItem[] GenerateTPChanges(string strTool, ChangeAction Cause, out IList<int> lstChangerNumbers, ToolDefaults d)
        {

            LoadToolChanger();
            List<ChangeItem> lstTPChanges = new List<ChangeItem>();

            List<int> lstChangeNums = new List<int>();

            foreach (KeyValuePair<int,ToolChangerType> kvp in m_dctToolChanger)
            {
                if (kvp.Value.ToolName != strTool)
                    continue;

                lstChangeNums.Add(kvp.Key);

                ChangeItem req = new ChangeItem();

                req.SetAction(Cause);
                req.SetKey(strTool);
                ToolChangerChangeRequest tspr = new ToolChangerChangeRequest();
                req.SetRequest(tspr);
                tspr.PositionID = kvp.Key;
                tspr.ToolName = strTool;
                if (Cause == ChangeAction.ItemRemoved)
                {
                    tspr.Type = ToolChangerChangeType.RemoveAssignment;
                    req.SetDescription(StringLookup.fl(1654174714) + strTool + StringLookup.fl(1654174599) + kvp.Key);
                }
                else
                {
                    tspr.Type = ToolChangerChangeType.ReplaceAssignment;
                    req.SetDescription(StringLookup.fl(1654174636) + strTool + StringLookup.fl(1654174599) + kvp.Key);
                    tspr.ToolDefaults = d;
                }

                lstTPChanges.Add(req);
            }
            lstChangerNumbers = lstChangeNums;

            return lstTPChanges.ToArray();
        }


        /// <summary>
        /// Loads the templates if needed and makes requests for the current strategy and each named
        /// template whose main or prepiercing tool changer number is one of the given positions. A
        /// type change replaces the tool with one generated from the new defaults, the second
        /// GenerateTool argument being true for prepiercing tools. Current-strategy requests leave
        /// TemplateName unset, which is how validation tells them from named ones.
        /// </summary>
        private ChangeItem[] GenerateTemplateChanges(string strTool
            , ChangeAction Cause, IList<int> lstToolChangerNums, ToolDefaults d)
        {
            // Template requests follow only removals and type changes.
            if (Cause == ChangeAction.ItemValueChanged)
                return new ChangeItem[0];

            LoadToolpathingStrategy();
            List<ChangeItem> lstTPChanges = new List<ChangeItem>();
            if (m_dctStrategies.CurrentStrategy != null)
            {
                if (lstToolChangerNums.Contains(m_dctStrategies.CurrentStrategy.MainToolChangerNumber))
                {
                    ChangeItem req = new ChangeItem();
                    req.SetKey(strTool);
                    req.SetAction(Cause);
                    ToolpathingTemplateChangeRequest trq = new ToolpathingTemplateChangeRequest();
                    req.SetRequest(trq);
                    // The request carries a ToolpathingStrategy built from the current one rather
                    // than the live object.
                    trq.Strategy = new ToolpathingStrategy(m_dctStrategies.CurrentStrategy);
                    switch (Cause)
                    {
                        case ChangeAction.ItemRemoved:
                            req.SetDescription(StringLookup.fl(1654175941));
                            trq.Type = ToolpathingTemplateChangeType.SetMainTemplate;
                            trq.Tool = null;
                            break;
                        case ChangeAction.ItemCategoryChanged:
                            trq.Type = ToolpathingTemplateChangeType.ReplaceMainTemplate;
                            req.SetDescription(StringLookup.fl(1654175992));
                            trq.Tool = ToolTypeBuilder.GenerateTool(d, false);
                            break;
                        default:
                            trq.Type = ToolpathingTemplateChangeType.SetMainTemplate;
                            req.SetDescription(StringLookup.fl(1654175992));
                            trq.Tool = ToolTypeBuilder.GenerateTool(d, false);
                            break;
                    }
                    lstTPChanges.Add(req);
                }

            }

            if (m_dctStrategies.CurrentStrategy != null)
                if (m_dctStrategies.CurrentStrategy.HasPrePiercing)
                {
                    if (lstToolChangerNums.Contains(m_dctStrategies.CurrentStrategy.PrepiercingToolChangerNumber) && m_dctStrategies.CurrentStrategy.PrepiercingTool != null)
                    {
                        ChangeItem req = new ChangeItem();
                        req.SetKey(strTool);
                        req.SetAction(Cause);
                        ToolpathingTemplateChangeRequest trq = new ToolpathingTemplateChangeRequest();
                        req.SetRequest(trq);
                        trq.Strategy = new ToolpathingStrategy(m_dctStrategies.CurrentStrategy);
                        trq.Type = ToolpathingTemplateChangeType.SetPrepiercingTemplate;
                        switch (Cause)
                        {
                            case ChangeAction.ItemRemoved:
                                req.SetDescription(StringLookup.fl(1654175916));
                                trq.Type = ToolpathingTemplateChangeType.RemovePrepiercingTemplate;
                                trq.Tool = null;
                                break;
                            case ChangeAction.ItemCategoryChanged:
                                trq.Type = ToolpathingTemplateChangeType.ReplacePrepiercingTemplate;
                                req.SetDescription(StringLookup.fl(1654175835));
                                trq.Tool = ToolTypeBuilder.GenerateTool(d, true);
                                break;
                            default:
                                trq.Type = ToolpathingTemplateChangeType.SetPrepiercingTemplate;
                                req.SetDescription(StringLookup.fl(1654175835));
                                trq.Tool = ToolTypeBuilder.GenerateTool(d, true);
                                break;
                        }

                        lstTPChanges.Add(req);
                    }
                }
            foreach (KeyValuePair<string, ToolpathingStrategy> kvp in m_dctStrategies.Templates)
            {
                if (lstToolChangerNums.Contains(kvp.Value.MainToolChangerNumber))
                {
                    ToolpathingTemplateChangeRequest trm = new ToolpathingTemplateChangeRequest();
                    ChangeItem req = new ChangeItem();
                    req.SetKey(strTool);
                    req.SetAction(Cause);
                    req.SetRequest(trm);
                    trm.Strategy = new ToolpathingStrategy(kvp.Value);
                    trm.TemplateName = kvp.Key;

                    switch (Cause)
                    {
                        case ChangeAction.ItemRemoved:
                            req.SetDescription(StringLookup.fl(1654175751) + kvp.Key + StringLookup.fl(1654175791));
                            trm.Type = ToolpathingTemplateChangeType.RemoveTemplate;
                            trm.Tool = null;
                            lstTPChanges.Add(req);
                            // A removed main tool asks for RemoveTemplate on the whole template,
                            // so continue skips its prepiercing check.
                            continue;
                        case ChangeAction.ItemCategoryChanged:
                            trm.Type = ToolpathingTemplateChangeType.ReplaceMainTemplate;
                            req.SetDescription(StringLookup.fl(1654174649) + kvp.Key + StringLookup.fl(1654175791));
                            trm.Tool = ToolTypeBuilder.GenerateTool(d, false);
                            break;
                        default:
                            trm.Type = ToolpathingTemplateChangeType.SetMainTemplate;
                            req.SetDescription(StringLookup.fl(1654175783) + kvp.Key + StringLookup.fl(1654175791));
                            trm.Tool = ToolTypeBuilder.GenerateTool(d, false);
                            break;
                    }
                    lstTPChanges.Add(req);
                }

                // A prepiercing request needs the template to use prepiercing, to hold the tool at
                // one of the positions and to have a prepiercing tool.
                if (!kvp.Value.HasPrePiercing)
                    continue;

                if (!lstToolChangerNums.Contains(kvp.Value.PrepiercingToolChangerNumber))
                    continue;

                if (kvp.Value.PrepiercingTool == null)
                    continue;

                ToolpathingTemplateChangeRequest trmpp = new ToolpathingTemplateChangeRequest();
                ChangeItem req2 = new ChangeItem();
                req2.SetKey(strTool);
                req2.SetAction(Cause);
                req2.SetRequest(trmpp);
                trmpp.Strategy = new ToolpathingStrategy(kvp.Value);
                trmpp.TemplateName = kvp.Key;

                switch (Cause)
                {
                    case ChangeAction.ItemRemoved:
                        req2.SetDescription(StringLookup.fl(1654176733) + kvp.Key + StringLookup.fl(1654175791));
                        trmpp.Type = ToolpathingTemplateChangeType.RemovePrepiercingTemplate;
                        trmpp.Tool = null;
                        break;
                    case ChangeAction.ItemCategoryChanged:
                        req2.SetDescription(StringLookup.fl(1654174551) + kvp.Key + StringLookup.fl(1654175791));
                        trmpp.Type = ToolpathingTemplateChangeType.ReplacePrepiercingTemplate;
                        trmpp.Tool = ToolTypeBuilder.GenerateTool(d, true);
                        break;
                    default:
                        req2.SetDescription(StringLookup.fl(1654176754) + kvp.Key + StringLookup.fl(1654175791));
                        trmpp.Type = ToolpathingTemplateChangeType.SetPrepiercingTemplate;
                        trmpp.Tool = ToolTypeBuilder.GenerateTool(d, true);
                        break;
                }
                lstTPChanges.Add(req2);

            }
            return lstTPChanges.ToArray();
        }

        /// <summary>
        /// Scans every entity and child entity for toolpaths whose tool number is one of the given
        /// positions and makes one reassignment request per such toolpath, carrying the entity and
        /// the toolpath's index. For closed shapes the index runs over the toolpaths first, then
        /// the engravings; open contours have only toolpaths.
        /// </summary>
        private ChangeItem[] GenerateGeometryChanges(string strTool, ChangeAction Cause, IList<int> lstChangerNums)
        {
            List<ChangeItem> lstGeomChanges = new List<ChangeItem>();
            
            #region part interpretation
            List<Entity> lstEntities = new List<Entity>();
            lstEntities.AddRange(m_dbShop.Entities);
            lstEntities.AddRange(m_dbShop.ChildEntities);
            foreach (Entity ent in lstEntities)
            {
                List<ToolPath> lstToolPaths = new List<ToolPath>();
                ClosedShape cs = ent as ClosedShape;
                if (cs != null)
                {
                    foreach (ClosedToolPath tp in cs.ToolPaths)
                        lstToolPaths.Add(tp);

                    foreach (Engraving eng in cs.Engravings)
                        lstToolPaths.Add(eng);

                }
                else
                {
                    OpenContour oc = ent as OpenContour;
                    if (oc != null)
                    {
                        foreach (LinearToolPath tp in oc.ToolPaths)
                            lstToolPaths.Add(tp);
                    }
                }

                for (int i = 0; i < lstToolPaths.Count; i++)
                {

                    // Linear toolpaths read the tool number from their strategy's main tool; any
                    // other item is read as an Engraving and uses its strategy's tool.
                    LinearToolPath Tp = lstToolPaths[i] as LinearToolPath;
                    int intT = -1;

                    object OMain = Tp != null
                        ? SettingsData.Toolpathing.ToolParameter.GetPropertyValue(Tp.Strategy.MainTool, SettingsData.Toolpathing.ToolParameter.ToolNumber.Name, typeof(int))
                        : SettingsData.Toolpathing.ToolParameter.GetPropertyValue(((Engraving)lstToolPaths[i]).Strategy.Tool, SettingsData.Toolpathing.ToolParameter.ToolNumber.Name, typeof(int));
                    if (OMain != null)
                        intT = (int)OMain;
                    if (Tp != null)
                    {
                        // When the main tool number is missing or not among these positions, a
                        // linear toolpath falls back to its prepiercing tool's number. Example:
                        // main tool 5 and prepiercing tool 7 with positions {7} yield a request.
                        if ((intT < 0) || !lstChangerNums.Contains(intT))
                        {
                            object OPrep=SettingsData.Toolpathing.ToolParameter.GetPropertyValue(Tp.Strategy.PrepiercingTool,SettingsData.Toolpathing.ToolParameter.ToolNumber.Name,typeof(int));
                            if (OPrep != null)
                                intT = (int)OPrep;
                        }
                    }

                    // intT stays -1 when no number was found, so such toolpaths never match.
                    if (intT >= 0 && lstChangerNums.Contains(intT))
                    {
                        ChangeItem req = new ChangeItem();
                        lstGeomChanges.Add(req);
                        req.SetKey(strTool);
                        req.SetAction(Cause);
                        req.SetDescription(StringLookup.fl(1654176528) + i + StringLookup.fl(1654176568) + ent.EntityID + StringLookup.fl(1654176452));
                        ChangeRequest cr = new ChangeRequest();
                        req.SetRequest(cr);
                        cr.Entity = ent;
                        cr.ToolpathIndex = i;
                        cr.Type = ChangeType.ReassignEntityToToolpath;
                    }

                }
            }
            
            #endregion

            return lstGeomChanges.ToArray();
        }
        /// <summary>
        /// Loaded once and kept, so every request and OK's save share one dictionary.
        /// </summary>
        private void LoadToolChanger()
        {

            if (m_dctToolChanger == null)
                m_dctToolChanger = ToolChangerType.GetToolChanger();
        }

        /// <summary>
        /// Loaded once and kept, so template requests, EnactAllChanges and SaveChanges share one
        /// map.
        /// </summary>
        private void LoadToolpathingStrategy()
        {
            if (m_dctStrategies != null)
                return;
            m_dctStrategies = ToolpathingStrategyMap.LoadTemplates();

        }
        /// <summary>
        /// Writes the loaded templates, including template changes EnactAllChanges applied.
        /// </summary>
        private void SaveChanges()
        {
            ToolpathingStrategyMap.SaveTemplates(m_dctStrategies);
        }


        #endregion // upgrade route


        #region loading

        /// <summary>
        /// This loads the defaults and the type definitions. If either load throws, it falls back
        /// to an empty set, so the form still opens. If the defaults fail, the error is shown and
        /// OK is disabled, since it would save the empty set over them. The shield is added to OK
        /// only for a non-admin user on Vista or later when the tool shop folder is under Program
        /// Files, because saving there needs elevation.
        /// </summary>
        private void StrategyLoad(object sender, EventArgs e)
        {
            string strProgramFilesDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);

            if (VistaSecurity.IsVistaOrHigher())
                if (!VistaSecurity.IsAdmin())
                    if (SettingsData.Globals.ToolShopDir.Contains(strProgramFilesDirectory)) // if we're in the program files directory
                        VistaSecurity.AddShieldToButton(m_btn_ok);

            IDictionary<string, ToolDefaults> dctDefaults;
            try
            {
                // Each loaded tool goes into the working set, the baseline copy and the list.
                dctDefaults = ToolDefaults.GetDefaults();
            }
            catch (Exception exc)
            {
                ArtMessageBox.MessageBoxEx.Show(exc.Message, StringLookup.fl(1654177434), MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_btn_ok.Enabled = false;
                dctDefaults = new Dictionary<string, ToolDefaults>();
            }

            try
            {
                m_dctTools = ToolTypeBuilder.GetToolTypes();
            }
            catch
            {
                m_dctTools = new ToolTypes();
            }

            foreach (KeyValuePair<string, ToolDefaults> kvp in dctDefaults)
            {
                m_dctGdToolDefaults.Add(kvp.Key, kvp.Value);
                // The baseline gets its own ToolDefaults, so grid edits to the working entry leave
                // it as loaded.
                m_dctOriginalValues.Add(kvp.Key, new ToolDefaults(kvp.Value));
                m_svccPropertyGrid.AddValue(kvp.Key);
            }


            // Apply starts enabled only if some loaded tool matches no type.
            m_btnApply.Enabled = m_svccPropertyGrid.ContainsNode(m_svccPropertyGrid.UnknownCategoryName);



            m_tpgPropertyGrid.SelectFirstGridItem();


        }

        #endregion // loading

        #endregion // private members

        /// <summary>
        /// Cause of a change, stored on each ChangeItem and used by HandleChangeRequest to decide
        /// which earlier requests for the same tool to drop.
        /// </summary>
        private enum ChangeAction
        {
            ItemAdded = 0,
            ItemRemoved = 1,
            ItemValueChanged = 2,
            ItemCategoryChanged = 3
        }

        /// <summary>
        /// One dependent change: the tool name it belongs to, the action that caused it, the
        /// payload request, and the text shown in the checklist. It starts checked; unchecked items
        /// are kept in the list but skipped when enacting.
        /// </summary>
        private sealed class ChangeItem
        {
            private string m_strKey;
            private ChangeAction m_action;
            /// <summary>
            /// Payload: a ToolChangerChangeRequest, ToolpathingTemplateChangeRequest or
            /// ChangeRequest; EnactAllChanges throws for any other object.
            /// </summary>
            private object m_request;
            private string m_strDescription;
            /// <summary>
            /// Starts true, so requests accepted without the checklist are all enacted unless the
            /// geometry question unchecks them.
            /// </summary>
            private bool m_bChecked = true;

            [DebuggerStepThrough]
            public bool IsChecked()
            {
                return m_bChecked;
            }

            [DebuggerStepThrough]
            public void SetChecked(bool bChecked)
            {
                m_bChecked = bChecked;
            }

            [DebuggerStepThrough]
            public string GetDescription()
            {
                return m_strDescription;
            }

            [DebuggerStepThrough]
            public void SetDescription(string strDescription)
            {
                m_strDescription = strDescription;
            }

            [DebuggerStepThrough]
            public object GetRequest()
            {
                return m_request;
            }

            [DebuggerStepThrough]
            public void SetRequest(object request)
            {
                m_request = request;
            }

            [DebuggerStepThrough]
            public ChangeAction GetAction()
            {
                return m_action;
            }

            [DebuggerStepThrough]
            public void SetAction(ChangeAction action)
            {
                m_action = action;
            }

            [DebuggerStepThrough]
            public string GetKey()
            {
                return m_strKey;
            }

            [DebuggerStepThrough]
            public void SetKey(string strKey)
            {
                m_strKey = strKey;
            }

            /// <summary>
            /// The description doubles as the display text wherever the item is shown through
            /// ToString.
            /// </summary>
            public override string ToString()
            {
                return m_strDescription;
            }
        }
    }
}

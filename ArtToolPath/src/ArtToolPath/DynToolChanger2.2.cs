/*
 * Runs a modal dialog for editing the tool changer: a list of tool-number slots beside a property
 * grid showing the selected slot's settings. Adding or deleting a slot, renaming a tool, or
 * leaving an edited slot calls CheckAndStoreChangeRequests. That method uses FindRequests to
 * collect every template, strategy and drawing tool path that uses the affected number and, once
 * the user agrees, queues them as PendingChange objects in m_lstChangeRequests. All edits happen
 * on copies of the loaded changer. Saving the changer and applying the queue happen only in OnOK,
 * through ParseChangeRequests. Cancel closes the dialog without applying anything that was queued.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using ArtTouch;
using SettingsData;
using SettingsData.Toolpathing;
using ArtMessageBox;
using System.ComponentModel;
using ArtDataSet;
using SettingsData.Engraving;

namespace ArtToolPath
{
    public class DynToolChanger2 : Form
    {
        /// <summary>
        /// The dataset is the drawing that FindEntityRequests scans for tool paths and on which
        /// ParseChangeRequests enacts entity changes. The tool defaults are read once here and
        /// looked up by tool name in OnToolNameChanged.
        /// </summary>
        public DynToolChanger2(ArtTSDataBase dataSet)
        {
            m_dataSet = dataSet;
            InitializeComponent();
            m_oDefaults = ToolDefaults.GetDefaults();

            // The list removes the node only when the change check succeeds. On success the slot
            // is dropped from the edited set and the grid snapshot is cleared, so the
            // SelectedObjectsChanged handler does not compare against a slot that no longer
            // exists.
            m_uiValueList.DeletingValue += delegate(object sender, CaldaRen.DelegateTypes.ValueChangingEventArgs<string> e)
            {
                int nValue = Value_KeyToToolNumber(e.Value);
                if (CheckAndStoreChangeRequests(ChangeMode.Delete, nValue, null))
                {
                    m_oChangerValues.Remove(nValue);
                    m_oTempChangerValue = null;
                }
                else e.Cancel = true;
            };
            // OnAdd validates the typed number and cancels the add when it is rejected.
            m_uiValueList.AddingValue += new EventHandler<CaldaRen.DelegateTypes.ValueChangingEventArgs<string>>(OnAdd);

            // A node flagged true, or one with a null key, has no slot behind it, so the grid is
            // emptied and no snapshot is kept.
            m_uiValueList.AfterSelect += delegate(KeyValuePair<string, bool> obj)
            {
                if (obj.Value || obj.Key == null)
                {
                    m_uiPropertyGrid.SelectedObject = null;
                    m_oTempChangerValue = null;
                }
                else
                {
                    // SelectedObject is set while m_nSelectedToolNumber and m_oTempChangerValue
                    // still describe the slot shown before, so the SelectedObjectsChanged handler
                    // compares that slot with its own snapshot. Updating the number and the
                    // snapshot first would compare the new slot against the old snapshot.
                    ToolChangerType value = m_oChangerValues[Value_KeyToToolNumber(obj.Key)];
                    m_uiPropertyGrid.SelectedObject = value;
                    Application.DoEvents();
                    m_nSelectedToolNumber = Value_KeyToToolNumber(obj.Key);
                    // This copy of the slot as it was when shown is used three ways: to detect
                    // edits, to restore the slot when the user refuses the resulting changes, and
                    // to build the old list key when the tool is renamed.
                    m_oTempChangerValue = new ToolChangerType(value);
                }
            };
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_uiValueList = new ArtControlLibrary.SortedListControl();
            this.m_uiPropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.m_uiButton_OK = new System.Windows.Forms.Button();
            this.m_uiButton_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_uiValueList
            // 
            this.m_uiValueList.AddButtonEnabled = true;
            this.m_uiValueList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.m_uiValueList.CategoriesButtonVisible = false;
            this.m_uiValueList.DeleteButtonEnabled = true;
            this.m_uiValueList.GroupBoxText = "Tool Changer";
            this.m_uiValueList.Location = new System.Drawing.Point(13, 7);
            this.m_uiValueList.Margin = new System.Windows.Forms.Padding(4);
            this.m_uiValueList.Name = "m_uiValueList";
            this.m_uiValueList.Size = new System.Drawing.Size(205, 326);
            this.m_uiValueList.StringInputDialogText = "Tool Number:";
            this.m_uiValueList.TabIndex = 0;
            this.m_uiValueList.UnknownCategoryName = "Miscellaneous";
            this.m_uiValueList.ValueSortOrder += new System.Comparison<string>(this.OnKeySort);
            // 
            // m_uiPropertyGrid
            // 
            this.m_uiPropertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_uiPropertyGrid.Location = new System.Drawing.Point(236, 12);
            this.m_uiPropertyGrid.Name = "m_uiPropertyGrid";
            this.m_uiPropertyGrid.Size = new System.Drawing.Size(377, 324);
            this.m_uiPropertyGrid.TabIndex = 1;
            this.m_uiPropertyGrid.SelectedGridItemChanged += delegate(object sender, SelectedGridItemChangedEventArgs e)
            {
            };
            this.m_uiPropertyGrid.SelectedObjectsChanged += delegate(object sender, EventArgs e)
            {
                if (m_oTempChangerValue != null && !m_oTempChangerValue.Equals(m_oChangerValues[m_nSelectedToolNumber]))
                {
                    if (!CheckAndStoreChangeRequests(ChangeMode.Change, m_nSelectedToolNumber, null))
                    {
                        m_oChangerValues.Remove(m_nSelectedToolNumber);
                        m_oChangerValues.Add(m_nSelectedToolNumber, m_oTempChangerValue);
                    }
                }
            };
            // 
            // m_uiButton_OK
            // 
            this.m_uiButton_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_uiButton_OK.Location = new System.Drawing.Point(446, 350);
            this.m_uiButton_OK.Name = "m_uiButton_OK";
            this.m_uiButton_OK.Size = new System.Drawing.Size(80, 22);
            this.m_uiButton_OK.TabIndex = 2;
            this.m_uiButton_OK.Text = "OK";
            this.m_uiButton_OK.UseVisualStyleBackColor = true;
            this.m_uiButton_OK.Click += new System.EventHandler(this.OnOK);
            // 
            // m_uiButton_Cancel
            // 
            this.m_uiButton_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_uiButton_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_uiButton_Cancel.Location = new System.Drawing.Point(532, 350);
            this.m_uiButton_Cancel.Name = "m_uiButton_Cancel";
            this.m_uiButton_Cancel.Size = new System.Drawing.Size(80, 22);
            this.m_uiButton_Cancel.TabIndex = 3;
            this.m_uiButton_Cancel.Text = "Cancel";
            this.m_uiButton_Cancel.UseVisualStyleBackColor = true;
            // 
            // DynToolChanger2
            // 
            this.AcceptButton = this.m_uiButton_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.m_uiButton_Cancel;
            this.ClientSize = new System.Drawing.Size(625, 384);
            this.ControlBox = false;
            this.Controls.Add(this.m_uiButton_Cancel);
            this.Controls.Add(this.m_uiButton_OK);
            this.Controls.Add(this.m_uiPropertyGrid);
            this.Controls.Add(this.m_uiValueList);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DynToolChanger2";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Define Tool Changer";
            this.Load += new System.EventHandler(this.OnLoad);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Reads the tool number from the leading digits of a list key and stops at the first
        /// non-digit. For example, "12" gives 12, a key that starts with 12 followed by a non-digit
        /// also gives 12, and "" or a key starting with a letter gives -1. A run of digits too long
        /// for an int makes int.Parse throw OverflowException.
        /// </summary>
        private int Value_KeyToToolNumber(string p_strKey)
        {
            string strValue = string.Empty;
            foreach (char c in p_strKey.ToCharArray())
                if (char.IsDigit(c)) strValue += c.ToString();
                else break;
            if (strValue.Length > 0) return int.Parse(strValue);
            return -1;
        }
        /// <summary>
        /// Builds the list key: the number alone when there is no name, or the number, the
        /// looked-up separator text and the name. Value_KeyToToolNumber recovers the number from
        /// either form as long as that text does not start with a digit.
        /// </summary>
        string Value_ToolNumberToKey(int p_nToolNumber, string p_strToolName)
        {
            if (p_strToolName == null)return p_nToolNumber.ToString();
            return p_nToolNumber.ToString() + StringLookup.Get("DynToolChanger2.8") + p_strToolName;
        }
        /// <summary>
        /// Validates a typed tool number before the list accepts it. Setting e.Cancel keeps the
        /// node out of the list, and m_oChangerValues only gains the slot when nothing cancels.
        /// </summary>
        private void OnAdd(object sender, CaldaRen.DelegateTypes.ValueChangingEventArgs<string> e)
        {
            int num;
            // TryParse fails on non-numeric text and on values outside the int range, and
            // negatives are refused separately. So "abc" and "-2" both show the warning and are
            // cancelled.
            if( !int.TryParse(e.Value,out num) || num < 0)
            {
                MessageBoxEx.Show(StringLookup.Get("DynToolChanger2.7"), MsgMngr.Yes, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
                return;
            }
            // The dictionary key is the parsed number, so "7" and "07" count as the same slot.
            if(m_oChangerValues.ContainsKey(num))
            {
                MessageBoxEx.Show(StringLookup.Get("DynToolChanger2.6"), MsgMngr.Yes, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
                return;
            }
            // FindRequests returns nothing for Add, so this call only clears queued requests left
            // for the same number and then returns true. The cancel branch covers a false result.
            if (!CheckAndStoreChangeRequests(ChangeMode.Add, num, null))
            {
                e.Cancel = true;
                return;
            }
            // A new slot has no tool name. The handler is attached so that naming the tool later
            // fills in its defaults and relabels its list node.
            ToolChangerType newValue = new ToolChangerType(num,null,null);
            m_oChangerValues.Add(num, newValue);
            newValue.ToolNameChanged += new EventHandler(OnToolNameChanged);
        }
        /// <summary>
        /// Handles a rename of a slot's tool. It refreshes the slot's defaults from m_oDefaults,
        /// replaces the slot's list node with one keyed by the new name, and queues the Change
        /// requests that the new tool implies.
        /// </summary>
        private void OnToolNameChanged(object sender, EventArgs e)
        {
            ToolChangerType value = (sender as ToolChangerType);
            // An empty name clears the defaults. Any other name takes them from the entry of that
            // name in m_oDefaults.
            value.ToolDefaults = value.ToolName == string.Empty ? 
                null : new ToolDefaults(m_oDefaults[value.ToolName]);
            string key_old = string.Empty, key_new = string.Empty;
            // Without a snapshot there is no old key to find, so the list is left as it is.
            if( m_oTempChangerValue != null )
            {
                key_old = Value_ToolNumberToKey(m_oTempChangerValue.ToolNumber, m_oTempChangerValue.ToolName);
                key_new = Value_ToolNumberToKey(value.ToolNumber, value.ToolName);
                // For example, for slot 4 renamed from A to B, the node keyed 4 plus separator
                // plus A is replaced by 4 plus separator plus B, then selected and scrolled into
                // view. If no node has the old key, the list is not touched.
                if (m_uiValueList.ContainsNode(key_old))
                {
                    m_uiValueList.RemoveValue(key_old);
                    m_uiValueList.AddValue(key_new);
                    m_uiValueList.SelectNode(key_new);
                    m_uiValueList.EnsureSelectedNodeVisible();
                }
            }
            // The result is not used, so a refusal here leaves the new name in place. When the
            // grid's selection changes, the SelectedObjectsChanged handler checks the slot against
            // its snapshot again and restores it if the user refuses a second time.
            CheckAndStoreChangeRequests(ChangeMode.Change, value.ToolNumber, value);
        }
        /// <summary>
        /// Orders keys by tool number instead of by text, so "9" comes before "10". Keys without
        /// leading digits map to -1 and sort ahead of every numbered key.
        /// </summary>
        private int OnKeySort(string x, string y)
        {
            return Value_KeyToToolNumber(x).CompareTo(Value_KeyToToolNumber(y));
        }

        /// <summary>
        /// Loads the saved changer into two dictionaries. m_oTempChangerValues keeps the values as
        /// loaded, for the equality test in CheckAndStoreChangeRequests. m_oChangerValues holds the
        /// copies that the grid edits.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            // Any failure while loading is ignored, and the dialog starts with an empty changer.
            try { m_oTempChangerValues = ToolChangerType.GetToolChanger(); }
            catch { }
            if (m_oTempChangerValues == null) m_oTempChangerValues = new Dictionary<int, ToolChangerType>();

            // Only the copies get the rename handler and are shown in the list. The loaded
            // originals stay unedited so that reverted edits can be recognised.
            m_oChangerValues = new Dictionary<int, ToolChangerType>();
            foreach (KeyValuePair<int, ToolChangerType> item in m_oTempChangerValues)
            {
                ToolChangerType tempValue = new ToolChangerType(item.Value);
                tempValue.ToolNameChanged += new EventHandler(OnToolNameChanged);
                m_oChangerValues.Add(item.Key, tempValue);
                m_uiValueList.AddValue(Value_ToolNumberToKey(item.Key, item.Value.ToolName));
            }

            // Selecting the first node raises AfterSelect, which puts that slot in the grid and
            // takes its snapshot.
            if (m_uiValueList.Count > 0)
            {
                m_uiValueList.SelectNode(0);
                m_uiValueList.Focus();
            }
        }
        /// <summary>
        /// Commits the dialog. It saves the changer, enacts every enabled queued request, saves the
        /// changer and the master templates, then closes whether or not saving failed.
        /// </summary>
        private void OnOK(object sender, EventArgs e)
        {
            // Clearing the grid raises SelectedObjectsChanged for the slot shown last, so an edit
            // still pending on it is checked and queued, or restored, before anything is saved.
            m_uiPropertyGrid.SelectedObject = null;
            Application.DoEvents();
            ToolChangerType.SaveToolChanger(m_oChangerValues);
            // Validates and enacts the queued requests against the template maps and the drawing,
            // and reports failures in one message.
            ParseChangeRequests();
            // A save failure shows an error built from the looked-up texts, the changer file path,
            // and the exception's type and message. The dialog still closes after the message.
            try
            {
                ToolChangerType.SaveToolChanger(m_oChangerValues);
                SaveMasterTemplates();
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(StringLookup.Get("DynToolChanger2.1") + Globals.GetFullPath(Globals.ToolChangerFile) + System.Environment.NewLine +
                    StringLookup.Get("DynToolChanger2.9") + System.Environment.NewLine + System.Environment.NewLine +
                    StringLookup.Get("DynToolChanger2.5") + ex.GetType().ToString() + StringLookup.Get("DynToolChanger2.4") + ex.Message, StringLookup.Get("DynToolChanger2.3"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            this.Close();
        }

        #region Change Requests
        /// <summary>
        /// Decides whether an Add, Delete or Change of one slot may go ahead and queues the
        /// follow-up requests it needs. It returns true when the change is accepted and false when
        /// the user refuses. A refusal leaves m_lstChangeRequests as it was, because only a working
        /// copy is edited until it is committed. p_oNewValue carries the edited slot for Change and
        /// is null otherwise.
        /// </summary>
        bool CheckAndStoreChangeRequests(ChangeMode p_enRequest, int p_nToolNumber, ToolChangerType p_oNewValue)
        {
            PendingChange[] lstNewChangeRequests;
            // Remove existing requests for this tool number
            List<PendingChange> lstChangeRequests = new List<PendingChange>(m_lstChangeRequests);
            // First prune the requests already queued for this tool number, depending on the kind
            // of change.
            switch (p_enRequest)
            {
                // If a Delete for this number is already queued, its consequences were already
                // found and approved, so the call succeeds without asking again. Otherwise the
                // earlier requests for this number are dropped, because deleting the slot replaces
                // them.
                case ChangeMode.Delete:
                    // Remove requests for tool number
                    for (int i = lstChangeRequests.Count - 1; i >= 0; i--)
                        if (lstChangeRequests[i].GetNumber() == p_nToolNumber)
                        {
                            if (lstChangeRequests[i].GetMode() == ChangeMode.Delete)
                            {
                                m_lstChangeRequests = lstChangeRequests;
                                return true;
                            }
                            lstChangeRequests.RemoveAt(i);
                        }
                    break;
                // Change first tests whether the slot now matches its loaded value again.
                case ChangeMode.Change:
                    {
                        // bEqual is true when the slot existed at load time and its edited copy
                        // equals that value again. For example, a name changed from A to B and
                        // back to A is equal again.
                        bool bEqual = (m_oTempChangerValues.ContainsKey(p_nToolNumber) && m_oTempChangerValues[p_nToolNumber].Equals(m_oChangerValues[p_nToolNumber]));

                        for (int i = lstChangeRequests.Count - 1; i >= 0; i--)
                            if (lstChangeRequests[i].GetNumber() == p_nToolNumber)
                            {
                                // An Add or Delete queued for this number forces a fresh lookup
                                // even if the slot is back to its loaded value. Change requests
                                // for the number are dropped here and rebuilt from the current
                                // value below.
                                if (lstChangeRequests[i].GetMode() != ChangeMode.Change)
                                {
                                    bEqual = false;
                                    break;
                                }
                                lstChangeRequests.RemoveAt(i);
                            }
                        // A slot back at its loaded value needs no follow-up, so dropping its old
                        // Change requests is enough and the pruned queue is committed.
                        if (!bEqual)
                            break;
                        m_lstChangeRequests = lstChangeRequests;
                        return true;
                    }
                case ChangeMode.Add:
                    // Requests left by an earlier delete of this number no longer apply once the
                    // slot exists again.
                    lstChangeRequests.RemoveAll(delegate(PendingChange p) { return p.GetNumber() == p_nToolNumber; });
                    m_lstChangeRequests = lstChangeRequests;
                    break;
                default:
                    break;
            }

            // STEP 1:
            // Valid change request
            // Find out if current settings would be OK
            // If not, a user request is needed.
            lstNewChangeRequests = FindRequests(p_enRequest, p_nToolNumber, p_oNewValue);
            // When nothing refers to the number, the change is accepted without asking. This is
            // always the case for Add, because FindRequests returns no requests for it.
            if (lstNewChangeRequests.Length == 0)
                return true;
            bool bStatus;
            // The detailed dialog lists each request as a checked item. After OK, each request's
            // Enabled flag is copied from the item at the same index, which relies on items being
            // added in array order. Unchecked requests are still queued but disabled, so
            // ParseChangeRequests skips them.
            if (SettingsData.Globals.DetailedToolChangeDialogs)
            {
                using (DynChangeRequestSelection dynChangeRequestSelection = new DynChangeRequestSelection())
                {
                    dynChangeRequestSelection.ItemCheck += new ItemCheckEventHandler(delegate(object sender, ItemCheckEventArgs e)
                    {
                        DynChangeRequestSelection item_check = sender as DynChangeRequestSelection;
                        if (item_check != null)
                            OnCustomCheck(p_enRequest, lstNewChangeRequests, item_check, e);
                    });
                    foreach (PendingChange item in lstNewChangeRequests)
                        dynChangeRequestSelection.Items.Add(item.GetLabel(), true);
                    // Cancelling the dialog rejects the whole change and commits nothing.
                    if (dynChangeRequestSelection.ShowDialog() == DialogResult.OK)
                    {
                        for (int i = 0; i < lstNewChangeRequests.Length; i++)
                            lstNewChangeRequests[i].SetEnabled(dynChangeRequestSelection.GetItemChecked(i));

                        lstChangeRequests.AddRange(lstNewChangeRequests);
                        m_lstChangeRequests = lstChangeRequests;
                        bStatus = true;
                    }
                    else
                        bStatus = false;
                }
            }
            else
            {
                // STEP 2b:
                // Change type of popup dialog for change requests
                bool bAskUserOK = false;
                // Without the detailed dialog, the user is asked only when some request would
                // alter the drawing or remove a template. FindEntityRequests creates only Tool and
                // NotWithSelectedToolChanger entity requests, so any drawing request leads to the
                // question. Requests that only reassign template tools are queued without a
                // prompt.
                foreach (PendingChange item in lstNewChangeRequests)
                {
                    ChangeRequest changeRequest_EntityWithPath = item.GetChange() as ChangeRequest;
                    if (changeRequest_EntityWithPath != null)
                    {
                        if (changeRequest_EntityWithPath.Type == ChangeType.Tool ||
                            changeRequest_EntityWithPath.Type == ChangeType.Strategy ||
                            changeRequest_EntityWithPath.Type == ChangeType.NotWithSelectedToolChanger)
                        {
                            bAskUserOK = true;
                            break;
                        }
                    }
                    ToolpathingTemplateChangeRequest changeRequest_Template = item.GetChange() as ToolpathingTemplateChangeRequest;
                    if (changeRequest_Template != null)
                    {
                        if (changeRequest_Template.Type == ToolpathingTemplateChangeType.RemoveTemplate)
                        {
                            bAskUserOK = true;
                            break;
                        }
                    }
                }
                // Yes queues every request as enabled. Any other answer rejects the change.
                if (bAskUserOK)
                {
                    switch (MessageBoxEx.Show(
                        StringLookup.Get("DynToolChanger2.2"),StringLookup.Get("DynToolChanger2.0"),
                        MessageBoxButtons.YesNo))
                    {
                        case DialogResult.Yes:
                            break;
                        default:
                            return false;
                    }
                }
                lstChangeRequests.AddRange(lstNewChangeRequests);
                m_lstChangeRequests = lstChangeRequests;
                return true;
            }
            return bStatus;
        }
        private static void OnCustomCheck(ChangeMode p_enRequest, PendingChange[] p_lstChangeRequests,
            DynChangeRequestSelection p_uiSelection, ItemCheckEventArgs e)
        {
        }
        /// <summary>
        /// Applies the enabled queued requests in three groups: toolpathing templates, engraving
        /// templates, then drawing entities. Each request is validated first. Valid ones are
        /// enacted at once, and failure reasons are collected and shown in one message at the end.
        /// </summary>
        void ParseChangeRequests()
        {
            List<string> lstFailedRequests = new List<string>();
            List<PendingChange> lstCentreline = new List<PendingChange>();
            List<PendingChange> lstDataSet = new List<PendingChange>();
            List<PendingChange> lstEngraving = new List<PendingChange>();
            // Disabled requests are skipped. A change object of any other type throws
            // InvalidOperationException.
            foreach (PendingChange item in m_lstChangeRequests)
                if (item.GetEnabled())
                {
                    if (item.GetChange() is ToolpathingTemplateChangeRequest)
                        lstCentreline.Add(item);
                    else if (item.GetChange() is ChangeRequest)
                        lstDataSet.Add(item);
                    else if (item.GetChange() is EngravingTemplateChangeRequest)
                        lstEngraving.Add(item);
                    else
                        throw new InvalidOperationException();
                }

            // Centreline templates and any engraving templates
            foreach (PendingChange item in lstCentreline)
            {
                ToolpathingTemplateChangeRequest centrelineRequest = (ToolpathingTemplateChangeRequest)item.GetChange();
                TemplateCategory enCategory;
                // The category comes from which master map owns the request, compared by
                // reference. An owner that matches none of the four maps gets Unknown, which
                // CheckTemplateChangeRequest rejects by throwing ArgumentException.
                if (item.GetOwner() == (object)m_oAllTemplates.CentrelineTemplates)
                    enCategory = TemplateCategory.Toolpathing;
                else if (item.GetOwner() == (object)m_oAllTemplates.DrillTemplates)
                    enCategory = TemplateCategory.Drilling;
                else if (item.GetOwner() == (object)m_oAllTemplates.TextTemplates)
                    enCategory = TemplateCategory.TextMarking;
                else if (item.GetOwner() == (object)m_oAllTemplates.ToolpathingTemplates)
                    enCategory = TemplateCategory.Engraving;
                else
                    enCategory = TemplateCategory.Unknown;
                string strFailureReason;
                // Each valid request is enacted on its map straight away, so a later request in
                // the same list sees the map as already changed.
                if (!CheckTemplateChangeRequest(enCategory,
                        (ToolpathingStrategyMap)item.GetOwner(), centrelineRequest, out strFailureReason))
                    lstFailedRequests.Add(strFailureReason);
                else
                    ((ToolpathingStrategyMap)item.GetOwner()).EnactChange(centrelineRequest);
            }
            // Engraving requests are validated and enacted the same way, against their
            // EngravingStrategyMap owners.
            foreach (PendingChange item in lstEngraving)
            {
                EngravingTemplateChangeRequest engravingRequest = (EngravingTemplateChangeRequest)item.GetChange();
                string strFailureReason;
                if (!CheckTemplateChangeRequest((EngravingStrategyMap)item.GetOwner(), engravingRequest, out strFailureReason))
                    lstFailedRequests.Add(strFailureReason);
                else
                    ((EngravingStrategyMap)item.GetOwner()).EnactChange(engravingRequest);
            }

            // Entity changes
            Dictionary<int, List<ChangeRequest>> dicEntityRequests = new Dictionary<int, List<ChangeRequest>>();
            // Drawing requests are grouped by EntityID so that all requests for one entity are
            // handled together.
            foreach (PendingChange item in lstDataSet)
            {
                ChangeRequest dataRequest = (ChangeRequest)item.GetChange();
                if (!dicEntityRequests.ContainsKey(dataRequest.Entity.EntityID))
                    dicEntityRequests.Add(dataRequest.Entity.EntityID, new List<ChangeRequest>());
                dicEntityRequests[dataRequest.Entity.EntityID].Add(dataRequest);
            }
            // Within an entity, requests are grouped by ToolpathIndex, and each distinct index is
            // recorded once.
            foreach (KeyValuePair<int, List<ChangeRequest>> item in dicEntityRequests)
            {
                List<int> lstToolpathIndices = new List<int>();
                Dictionary<int, List<ChangeRequest>> dicToolpathRequests = new Dictionary<int, List<ChangeRequest>>();
                foreach (ChangeRequest entityRequest in item.Value)
                {
                    if (!dicToolpathRequests.ContainsKey(entityRequest.ToolpathIndex))
                    {
                        lstToolpathIndices.Add(entityRequest.ToolpathIndex);
                        dicToolpathRequests.Add(entityRequest.ToolpathIndex, new List<ChangeRequest>());
                    }
                    dicToolpathRequests[entityRequest.ToolpathIndex].Add(entityRequest);
                }
                // Only the first Tool request in a list survives, together with the
                // NotWithSelectedToolChanger entries. For example, [Tool, Tool,
                // NotWithSelectedToolChanger] becomes [Tool, NotWithSelectedToolChanger].
                foreach (List<ChangeRequest> listRequests in dicToolpathRequests.Values)
                {
                    for (int i = 0; i < listRequests.Count; i++)
                        if (listRequests[i].Type == ChangeType.Tool)
                        {
                            // Within one tool path, a Tool request supersedes all others except
                            // engraving requests, which share the index but refer to a different
                            // path. For [Strategy, Tool, X] the list becomes [Tool].
                            for (int j = listRequests.Count - 1; j >= 0; j--)
                                if (j != i && listRequests[j].Type != ChangeType.NotWithSelectedToolChanger)
                                    listRequests.RemoveAt(j);
                            break;
                        }
                }
                lstToolpathIndices.Sort();

                // Indices are enacted from highest to lowest. For example, requests at indices 0,
                // 2 and 1 are applied in the order 2, 1, 0.
                for (int i = lstToolpathIndices.Count - 1; i >= 0; i--)
                {
                    foreach (ChangeRequest entityRequest in dicToolpathRequests[lstToolpathIndices[i]])
                    {
                        string strFailureReason;
                        // Every entity request passes through CheckEntityChangeRequest before the
                        // dataset enacts it.
                        if (!CheckEntityChangeRequest(entityRequest, out strFailureReason))
                            lstFailedRequests.Add(strFailureReason);
                        else
                            m_dataSet.EnactChange(entityRequest);
                    }
                }
            }
            // The undo buffer is cleared whenever any drawing request was grouped, even if every
            // one of them failed its check.
            if (dicEntityRequests.Count > 0) m_dataSet.ClearUndoBuffer();

            // The failure reasons are listed one per line, between a heading and a closing note.
            if (lstFailedRequests.Count > 0)
            {
                StringBuilder strErrorMessage = new StringBuilder("Failed to enact tool changes" + System.Environment.NewLine);
                strErrorMessage.Append(System.Environment.NewLine);

                foreach (string failedRequest in lstFailedRequests)
                {
                    strErrorMessage.Append(failedRequest);
                    strErrorMessage.Append(System.Environment.NewLine);
                }

                strErrorMessage.Append(System.Environment.NewLine);
                strErrorMessage.Append("Please note: Newly added or modified tool paths or templates may need to be edited to the required tool type in order to produce a valid toolpath.");

                MessageBoxEx.Show(strErrorMessage.ToString());
            }
        }
        /// <summary>
        /// Accepts every entity request and returns a null reason.
        /// </summary>
        private bool CheckEntityChangeRequest(ChangeRequest p_oDataRequest, out string p_strFailureReason)
        {
            p_strFailureReason = null;
            return true;
        }

        /// <summary>
        /// Checks whether a toolpathing template request can be enacted on its map. It returns
        /// false with a reason the user can read when it cannot. Templates in the TextMarking
        /// category also need a printer-type tool. An Unknown category throws ArgumentException.
        /// </summary>
        private static bool CheckTemplateChangeRequest(TemplateCategory p_enCategory,
            ToolpathingStrategyMap p_oStrategyMap, ToolpathingTemplateChangeRequest p_oRequest, out string p_strFailureReason)
        {
            switch (p_enCategory)
            {
                case TemplateCategory.TextMarking:
                    // A tool counts as a printer when its runtime type has a property with the
                    // PrinterText parameter's name. A null tool also passes.
                    bool bIsEngravingStrategy
                         = (p_oRequest.Tool == null ||
                            p_oRequest.Tool.GetType().GetProperty(ToolParameter.PrinterText.Name) != null);
                    if (!bIsEngravingStrategy)
                        if ((p_oRequest.Type == ToolpathingTemplateChangeType.AssignStrategy ||
                            p_oRequest.Type == ToolpathingTemplateChangeType.AssignPrePiercingToolToStrategy) &&
                            p_oRequest.Tool != null)
                        {
                            p_strFailureReason = "Please change the tool to text printer since the selected template is for engraving";
                            return false;
                        }
                    break;
                case TemplateCategory.Drilling:
                case TemplateCategory.Toolpathing:
                case TemplateCategory.Engraving:
                    break;
                default:
                    throw new ArgumentException("Invalid strategy category for change request", "p_enCategory");
            }

            // A null or empty template name means the request targets the map's current main table
            // strategy, not a named template.
            if (p_oRequest.TemplateName == string.Empty || p_oRequest.TemplateName == null)
            {
                // Main tool changer change
                if (p_oStrategyMap.CurrentStrategy == null)
                {
                    switch (p_oRequest.Type)
                    {
                        case ToolpathingTemplateChangeType.DeleteStrategy:
                            p_strFailureReason = "To delete main table strategy, first load a tool path that uses it, remove the strategy, and then assign a new strategy.";
                            return false;
                        case ToolpathingTemplateChangeType.AssignPrePiercingToolToStrategy:
                            p_strFailureReason = "To edit main table strategy, first load a tool path that uses it";
                            return false;
                        case ToolpathingTemplateChangeType.AssignStrategy:
                            p_strFailureReason = "New tool path will later need to be assigned an appropriate main table strategy";
                            return false;
                        default:
                            p_strFailureReason = "Unknown engraving template change request type";
                            return false;
                    }
                }
                // With a current strategy, only Assign, pre-piercing and Delete requests pass.
                // RemoveTemplate and any other type fail.
                switch (p_oRequest.Type)
                {
                    case ToolpathingTemplateChangeType.AssignStrategy:
                    case ToolpathingTemplateChangeType.AssignPrePiercingToolToStrategy:
                    case ToolpathingTemplateChangeType.DeleteStrategy:
                        p_strFailureReason = null;
                        return true;
                    default:
                        p_strFailureReason = "Unknown engraving template change request type";
                        return false;
                }
            }

            // A named template missing from the map fails for every request type.
            if (!p_oStrategyMap.Templates.ContainsKey(p_oRequest.TemplateName))
            {
                switch (p_oRequest.Type)
                {
                    case ToolpathingTemplateChangeType.DeleteStrategy:
                        p_strFailureReason =
                            "Failed to find removed strategy '" + p_oRequest.TemplateName +
                            "', tool path will cease to follow a valid template.";
                        return false;
                    case ToolpathingTemplateChangeType.AssignPrePiercingToolToStrategy:
                        p_strFailureReason =
                            "Failed to find strategy '" + p_oRequest.TemplateName +
                            "', in order to edit strategy.";
                        return false;
                    case ToolpathingTemplateChangeType.AssignStrategy:
                        p_strFailureReason =
                            "Failed to find strategy '" + p_oRequest.TemplateName +
                            "', in order to assign strategy.";
                        return false;
                    case ToolpathingTemplateChangeType.RemoveTemplate:
                        p_strFailureReason =
                            "Failed to find strategy '" + p_oRequest.TemplateName +
                            "', in order to create strategy.";
                        return false;
                    default:
                        p_strFailureReason = "Unknown engraving template change request type";
                        return false;
                }
            }

            // For a template that exists, Delete and pre-piercing requests pass only when the
            // template has a pre-piercing tool. RemoveTemplate and Assign always pass.
            ToolpathingStrategy strategy = p_oStrategyMap.Templates[p_oRequest.TemplateName];
            switch (p_oRequest.Type)
            {
                case ToolpathingTemplateChangeType.DeleteStrategy:
                    if (strategy.PrepiercingTool != null)
                        break;
                    p_strFailureReason =
                        "Failed to find removed strategy '" + p_oRequest.TemplateName +
                        "', tool path will cease to follow a valid template.";
                    return false;
                case ToolpathingTemplateChangeType.AssignPrePiercingToolToStrategy:
                    if (strategy.PrepiercingTool != null)
                        break;
                    p_strFailureReason =
                        "Failed to find strategy '" + p_oRequest.TemplateName +
                        "', in order to edit strategy.";
                    return false;
                case ToolpathingTemplateChangeType.RemoveTemplate:
                case ToolpathingTemplateChangeType.AssignStrategy:
                    break;
                default:
                    p_strFailureReason = "Unknown engraving template change request type";
                    return false;
            }
            p_strFailureReason = null;
            return true;
        }
        /// <summary>
        /// The engraving version of the check. Only requests for the main table strategy are
        /// examined. Requests that name a template are accepted without looking the template up.
        /// </summary>
        private static bool CheckTemplateChangeRequest(
            EngravingStrategyMap p_oStrategyMap, EngravingTemplateChangeRequest p_oRequest, out string p_strFailureReason)
        {
            if (p_oRequest.TemplateName == string.Empty || p_oRequest.TemplateName == null)
            {
                // Main tool changer change
                if (p_oStrategyMap.CurrentStrategy == null)
                {
                    // With no current strategy, Replace and Delete fall through to the second
                    // switch, which accepts them. Assign and variability changes fail with a
                    // reason.
                    switch (p_oRequest.Type)
                    {
                        case EngravingTemplateChangeType.ReplaceStrategy:
                        case EngravingTemplateChangeType.DeleteStrategy:
                            break;
                        case EngravingTemplateChangeType.AssignStrategy:
                            p_strFailureReason =
                                "New tool path will later need to be assigned an appropriate main table strategy";
                            return false;
                        case EngravingTemplateChangeType.AssignVariabilityOfStrategy:
                            p_strFailureReason =
                                "To change variability of main table strategy, first load a tool path that uses it";
                            return false;
                        default:
                            p_strFailureReason = "Unknown engraving template change request type";
                            return false;
                    }
                }
                switch (p_oRequest.Type)
                {
                    case EngravingTemplateChangeType.AssignStrategy:
                    case EngravingTemplateChangeType.AssignVariabilityOfStrategy:
                    case EngravingTemplateChangeType.CreateTemplate:
                    case EngravingTemplateChangeType.DeleteStrategy:
                    case EngravingTemplateChangeType.ReplaceStrategy:
                        break;
                    default:
                        p_strFailureReason = "Unknown engraving template change request type";
                        return false;
                }
            }
            p_strFailureReason = null;
            return true;
        }
        #endregion

        /// <summary>
        /// Collects what a change to one tool number affects: template and strategy requests first,
        /// then drawing requests. Add affects nothing and returns an empty array. This order is the
        /// order the requests are shown and indexed in CheckAndStoreChangeRequests.
        /// </summary>
        private PendingChange[] FindRequests(ChangeMode p_enRequestType, int p_nToolNumber, ToolChangerType p_oNewValue)
        {
            List<PendingChange> lstChangeRequests = new List<PendingChange>();
            switch (p_enRequestType)
            {
                case ChangeMode.Delete:
                    lstChangeRequests.AddRange(FindStrategyOrToolRequests(p_nToolNumber, p_enRequestType, null));
                    lstChangeRequests.AddRange(FindEntityRequests(p_nToolNumber, p_enRequestType));
                    break;
                case ChangeMode.Add:
                    return new PendingChange[0];
                case ChangeMode.Change:
                    lstChangeRequests.AddRange(FindStrategyOrToolRequests(p_nToolNumber, p_enRequestType, p_oNewValue));
                    lstChangeRequests.AddRange(FindEntityRequests(p_nToolNumber, p_enRequestType));
                    break;
                default:
                    throw new ArgumentOutOfRangeException("Unrecognized type of request");
            }
            return lstChangeRequests.ToArray();
        }

        /// <summary>
        /// Loads the master templates on first use and searches five template maps in a fixed
        /// order, joining their results.
        /// </summary>
        private PendingChange[] FindStrategyOrToolRequests(int p_nToolNumber, ChangeMode p_enRequestType, ToolChangerType p_oNewValue)
        {
            LoadMasterTemplates();
            List<PendingChange> oRequests = new List<PendingChange>();
            oRequests.AddRange(FindStrategyOrToolRequests(m_oAllTemplates.ToolpathingTemplates, p_nToolNumber, p_enRequestType, p_oNewValue));
            oRequests.AddRange(FindStrategyOrToolRequests(m_oAllTemplates.CentrelineTemplates, p_nToolNumber, p_enRequestType, p_oNewValue));
            oRequests.AddRange(FindStrategyOrToolRequests(m_oAllTemplates.DrillTemplates, p_nToolNumber, p_enRequestType, p_oNewValue));
            oRequests.AddRange(FindStrategyOrToolRequests(m_oAllTemplates.TextTemplates, p_nToolNumber, p_enRequestType, p_oNewValue));
            oRequests.AddRange(FindStrategyOrToolRequests(m_oAllTemplates.FillsTemplates, p_nToolNumber, p_enRequestType, p_oNewValue));
            return oRequests.ToArray();
        }
        /// <summary>
        /// Builds the requests one toolpathing map needs when a tool number is deleted or changed.
        /// It can produce a request for the main table strategy, one for its pre-piercing tool, and
        /// up to two for each named template. Each request holds a copy of the strategy and is
        /// owned by this map, and ParseChangeRequests uses that ownership to find the map again.
        /// </summary>
        private static List<PendingChange> FindStrategyOrToolRequests(
            ToolpathingStrategyMap p_oStrategyMap, int p_nToolNumber, ChangeMode p_enRequestType, ToolChangerType p_oNewValue)
        {
            List<PendingChange> oRequests = new List<PendingChange>();
            PendingChange oNewRequest;
            ToolpathingTemplateChangeRequest oChangeRequest;

            // Main Changer change requests
            if (p_oStrategyMap.CurrentStrategy != null)
                if (p_nToolNumber == p_oStrategyMap.CurrentStrategy.MainToolChangerNumber)
                {
                    // The main table request has no template name, which
                    // CheckTemplateChangeRequest reads as a request against the current strategy.
                    oNewRequest = new PendingChange();
                    oNewRequest.SetNumber(p_nToolNumber);
                    oNewRequest.SetMode(p_enRequestType);
                    oNewRequest.SetOwner(p_oStrategyMap);
                    oChangeRequest = new ToolpathingTemplateChangeRequest();
                    oNewRequest.SetChange(oChangeRequest);
                    oChangeRequest.Strategy = new ToolpathingStrategy(p_oStrategyMap.CurrentStrategy);
                    oChangeRequest.Type = ToolpathingTemplateChangeType.AssignStrategy;
                    // On Delete the tool is cleared. On Change a tool is generated from the new
                    // defaults, or left null when the slot has no tool name. The GenerateTool flag
                    // is false for main tools and true for pre-piercing tools.
                    if (p_enRequestType == ChangeMode.Delete)
                    {
                        oNewRequest.SetLabel("Centerline: Delete access to main table strategy");
                        oChangeRequest.Tool = null;
                    }
                    else
                    {
                        oNewRequest.SetLabel("Centerline: Allow access to main table strategy");
                        if (p_oNewValue == null || p_oNewValue.ToolName == null || p_oNewValue.ToolName == string.Empty)
                            oChangeRequest.Tool = null;
                        else
                            oChangeRequest.Tool = ToolTypeBuilder.GenerateTool(p_oNewValue.ToolDefaults, false);
                    }
                    oRequests.Add(oNewRequest);
                }

            // Pre-piercing change request
            if (p_oStrategyMap.CurrentStrategy != null &&
                p_oStrategyMap.CurrentStrategy.HasPrePiercing &&
                p_nToolNumber == p_oStrategyMap.CurrentStrategy.PrepiercingToolChangerNumber)
            {
                // A pre-piercing request is made only when the current strategy has pre-piercing
                // and uses this number for it.
                oNewRequest = new PendingChange();
                oNewRequest.SetNumber(p_nToolNumber);
                oNewRequest.SetMode(p_enRequestType);
                oNewRequest.SetOwner(p_oStrategyMap);
                oChangeRequest = new ToolpathingTemplateChangeRequest();
                oNewRequest.SetChange(oChangeRequest);
                oChangeRequest.Strategy = new ToolpathingStrategy(p_oStrategyMap.CurrentStrategy);
                oChangeRequest.Type = ToolpathingTemplateChangeType.AssignPrePiercingToolToStrategy;
                if (p_enRequestType == ChangeMode.Delete)
                {
                    oNewRequest.SetLabel("Centerline: Delete access to main table prepiercing tool");
                    oChangeRequest.Tool = null;
                }
                else
                {
                    oNewRequest.SetLabel("Centerline: Allow access to main table prepiercing tool");
                    if (p_oNewValue == null || p_oNewValue.ToolName == null || p_oNewValue.ToolName == string.Empty)
                        oChangeRequest.Tool = null;
                    else
                        oChangeRequest.Tool = ToolTypeBuilder.GenerateTool(p_oNewValue.ToolDefaults, true);
                }
                oRequests.Add(oNewRequest);
            }

            // Centreline change requests
            foreach (KeyValuePair<string, ToolpathingStrategy> item in p_oStrategyMap.Templates)
            {
                // A template whose main tool uses this number is removed on Delete or reassigned
                // on Change.
                if (p_nToolNumber == item.Value.MainToolChangerNumber)
                {
                    oNewRequest = new PendingChange();
                    oNewRequest.SetNumber(p_nToolNumber);
                    oNewRequest.SetMode(p_enRequestType);
                    oNewRequest.SetOwner(p_oStrategyMap);
                    oChangeRequest = new ToolpathingTemplateChangeRequest();
                    oNewRequest.SetChange(oChangeRequest);
                    oChangeRequest.Strategy = new ToolpathingStrategy(item.Value);
                    oChangeRequest.TemplateName = item.Key;
                    if (p_enRequestType == ChangeMode.Delete)
                    {
                        oNewRequest.SetLabel("Centerline: Delete " + item.Key);
                        oChangeRequest.Type = ToolpathingTemplateChangeType.RemoveTemplate;
                        oChangeRequest.Tool = null;
                        oRequests.Add(oNewRequest);
                        // continue skips the pre-piercing check for the same template. So when a
                        // template uses the number for both tools, Delete yields only
                        // RemoveTemplate, while Change yields both an Assign request and a
                        // pre-piercing request.
                        continue;
                    }
                    else
                    {
                        oChangeRequest.Type = ToolpathingTemplateChangeType.AssignStrategy;
                        oNewRequest.SetLabel("Centerline: Re-assign " + item.Key);
                        if (p_oNewValue == null || p_oNewValue.ToolName == null || p_oNewValue.ToolName == string.Empty)
                            oChangeRequest.Tool = null;
                        else
                            oChangeRequest.Tool = ToolTypeBuilder.GenerateTool(p_oNewValue.ToolDefaults, false);
                        oRequests.Add(oNewRequest);
                    }
                }
                // Templates with pre-piercing on this number get DeleteStrategy on Delete and
                // AssignPrePiercingToolToStrategy on Change.
                if (item.Value.HasPrePiercing && p_nToolNumber == item.Value.PrepiercingToolChangerNumber)
                {
                    oNewRequest = new PendingChange();
                    oNewRequest.SetNumber(p_nToolNumber);
                    oNewRequest.SetMode(p_enRequestType);
                    oNewRequest.SetOwner(p_oStrategyMap);
                    oChangeRequest = new ToolpathingTemplateChangeRequest();
                    oNewRequest.SetChange(oChangeRequest);
                    oChangeRequest.Strategy = new ToolpathingStrategy(item.Value);
                    oChangeRequest.TemplateName = item.Key;
                    if (p_enRequestType == ChangeMode.Delete)
                    {
                        oNewRequest.SetLabel("Remove Pre-Piercing Tool: " + item.Key);
                        oChangeRequest.Type = ToolpathingTemplateChangeType.DeleteStrategy;
                        oChangeRequest.Tool = null;
                    }
                    else
                    {
                        oNewRequest.SetLabel("Re-assign Pre-Piercing Tool ToolChanger: " + item.Key);
                        oChangeRequest.Type = ToolpathingTemplateChangeType.AssignPrePiercingToolToStrategy;
                        if (p_oNewValue == null || p_oNewValue.ToolName == null || p_oNewValue.ToolName == string.Empty)
                            oChangeRequest.Tool = null;
                        else
                            oChangeRequest.Tool = ToolTypeBuilder.GenerateTool(p_oNewValue.ToolDefaults, true);
                    }
                    oRequests.Add(oNewRequest);
                }
            }

            return oRequests;
        }
        /// <summary>
        /// The engraving equivalent. It handles the current strategy and the named templates that
        /// use the number, with no pre-piercing. Delete maps to DeleteStrategy for templates and
        /// Change to AssignStrategy.
        /// </summary>
        private static List<PendingChange> FindStrategyOrToolRequests(
            EngravingStrategyMap p_oStrategyMap, int p_nToolNumber, ChangeMode p_enRequestType, ToolChangerType p_oNewValue)
        {
            List<PendingChange> oRequests = new List<PendingChange>();
            PendingChange oNewRequest;
            EngravingTemplateChangeRequest oChangeRequest;

            // Main Changer change requests
            if (p_oStrategyMap.CurrentStrategy != null)
                if (p_nToolNumber == p_oStrategyMap.CurrentStrategy.ToolChangerNumber)
                {
                    oNewRequest = new PendingChange();
                    oNewRequest.SetNumber(p_nToolNumber);
                    oNewRequest.SetMode(p_enRequestType);
                    oNewRequest.SetOwner(p_oStrategyMap);
                    oChangeRequest = new EngravingTemplateChangeRequest();
                    oNewRequest.SetChange(oChangeRequest);
                    oChangeRequest.Strategy = new EngravingStrategy(p_oStrategyMap.CurrentStrategy);
                    oChangeRequest.Type = EngravingTemplateChangeType.AssignStrategy;
                    if (p_enRequestType == ChangeMode.Delete)
                    {
                        oNewRequest.SetLabel("Engraving: Delete access to main table strategy");
                        oChangeRequest.Tool = null;
                    }
                    else
                    {
                        oNewRequest.SetLabel("Engraving: Allow access to main table strategy");
                        if (p_oNewValue == null || p_oNewValue.ToolName == null || p_oNewValue.ToolName == string.Empty)
                            oChangeRequest.Tool = null;
                        else
                            oChangeRequest.Tool = ToolTypeBuilder.GenerateTool(p_oNewValue.ToolDefaults, false);
                    }
                    oRequests.Add(oNewRequest);
                }

            // Template change requests
            foreach (KeyValuePair<string, EngravingStrategy> item in p_oStrategyMap.Templates)
                if (p_nToolNumber == item.Value.ToolChangerNumber)
                {
                    oNewRequest = new PendingChange();
                    oNewRequest.SetNumber(p_nToolNumber);
                    oNewRequest.SetMode(p_enRequestType);
                    oNewRequest.SetOwner(p_oStrategyMap);
                    oChangeRequest = new EngravingTemplateChangeRequest();
                    oNewRequest.SetChange(oChangeRequest);
                    oChangeRequest.Strategy = new EngravingStrategy(item.Value);
                    oChangeRequest.TemplateName = item.Key;
                    if (p_enRequestType == ChangeMode.Delete)
                    {
                        oNewRequest.SetLabel("TextMarking/Drilling: Delete " + item.Key);
                        oChangeRequest.Type = EngravingTemplateChangeType.DeleteStrategy;
                        oChangeRequest.Tool = null;
                        oRequests.Add(oNewRequest);
                        continue;
                    }
                    else
                    {
                        oChangeRequest.Type = EngravingTemplateChangeType.AssignStrategy;
                        oNewRequest.SetLabel("TextMarking/Drilling: Re-assign " + item.Key);
                        if (p_oNewValue == null || p_oNewValue.ToolName == null || p_oNewValue.ToolName == string.Empty)
                            oChangeRequest.Tool = null;
                        else
                            oChangeRequest.Tool = ToolTypeBuilder.GenerateTool(p_oNewValue.ToolDefaults, false);
                        oRequests.Add(oNewRequest);
                    }
                }

            return oRequests;
        }
        /// <summary>
        /// Scans the whole drawing for tool paths and engravings whose tool uses the number. Each
        /// match yields one PendingChange whose ChangeRequest points at the entity and the path's
        /// index.
        /// </summary>
        private List<PendingChange> FindEntityRequests(int p_nToolNumber, ChangeMode p_enRequestType)
        {
            // Entity change requests
            List<PendingChange> lstNewChangeRequests = new List<PendingChange>();
            List<Entity> oEntities = new List<Entity>();
            oEntities.AddRange(m_dataSet.Entities);
            // This is a breadth-first walk: a complex shape adds its component shapes, and a
            // closed shape adds its open contours and holes, so nested geometry is visited as
            // well.
            while (oEntities.Count > 0)
            {
                Entity oEntity = oEntities[0];
                oEntities.RemoveAt(0);
                if (oEntity is IComplexShape)
                    oEntities.AddRange(((IComplexShape)oEntity).ComponentShapes);
                else if (oEntity is ClosedShape)
                {
                    ClosedShape oClosedEntity = (ClosedShape)oEntity;
                    foreach (OpenContour oContour in oClosedEntity.OpenContours)
                        oEntities.Add(oContour);
                    foreach (ClosedShape oHole in oClosedEntity.Holes)
                        oEntities.Add(oHole);
                }

                // Closed shapes contribute tool paths and engravings, open contours contribute
                // linear tool paths, and complex shapes contribute additional tool paths. An
                // entity of none of these kinds contributes nothing.
                List<ToolPath> oToolpaths = new List<ToolPath>();
                List<Engraving> oEngravingPaths = new List<Engraving>();
                ClosedShape oClosedEntityWithPath = oEntity as ClosedShape;
                if (oClosedEntityWithPath != null)
                {
                    foreach (ClosedToolPath path in oClosedEntityWithPath.ToolPaths) oToolpaths.Add(path);
                    foreach (Engraving path in oClosedEntityWithPath.Engravings) oEngravingPaths.Add(path);
                }
                else
                {
                    OpenContour oOpenEntityWithPath = oEntity as OpenContour;
                    if (oOpenEntityWithPath != null)
                    {
                        foreach (LinearToolPath oLinearPath in oOpenEntityWithPath.ToolPaths) oToolpaths.Add(oLinearPath);
                    }
                    else
                    {
                        IComplexShape oComplexEntityWithToolpath = oEntity as IComplexShape;
                        if (oComplexEntityWithToolpath != null)
                        {
                            foreach (ToolPath item in oComplexEntityWithToolpath.AdditionalToolpaths) oToolpaths.Add(item);
                        }
                        else continue;
                    }
                }
                
                // Determine if a change is required for this entity
                for (int i = 0; i < oToolpaths.Count; i++)
                {
                    // Entries that are not LinearToolPath are read as engravings. The tool number
                    // is read by reflection, and -1 stands for a tool without that property.
                    LinearToolPath oPath = oToolpaths[i] as LinearToolPath;
                    Engraving oEngraving = (oPath == null) ? (Engraving)(object)oToolpaths[i] : null;
                    int nOldToolNumber = -1;
                    object tempvalue = (oPath == null) ?
                        SettingsData.Toolpathing.ToolParameter.GetPropertyValue(oEngraving.Strategy.Tool,
                        ToolParameter.ToolNumber.Name, typeof(int)) :
                        SettingsData.Toolpathing.ToolParameter.GetPropertyValue(oPath.Strategy.MainTool,
                        ToolParameter.ToolNumber.Name, typeof(int));
                    if (tempvalue != null) nOldToolNumber = (int)tempvalue;
                    // For a linear path whose main tool does not match, the pre-piercing tool is
                    // tried next. For example, for number 3 with main tool 5 and pre-piercing tool
                    // 3, the path matches.
                    if (p_nToolNumber != nOldToolNumber && oPath != null)
                    {
                        tempvalue = SettingsData.Toolpathing.ToolParameter.GetPropertyValue(oPath.Strategy.PrepiercingTool,
                            ToolParameter.ToolNumber.Name, typeof(int));
                        if (tempvalue != null)
                            nOldToolNumber = (int)tempvalue;
                    }
                    // ToolpathIndex is the position in the tool path list, the index that
                    // ParseChangeRequests groups and orders by.
                    if (nOldToolNumber == p_nToolNumber)
                    {
                        PendingChange oNewRequest = new PendingChange();
                        lstNewChangeRequests.Add(oNewRequest);
                        oNewRequest.SetNumber(p_nToolNumber);
                        oNewRequest.SetMode(p_enRequestType);
                        oNewRequest.SetLabel("DataSet: Change entity " + i +
                            " tool path " + oEntity.EntityID + " to tool changer #");
                        ChangeRequest oDataRequest = new ChangeRequest();
                        oNewRequest.SetChange(oDataRequest);
                        oDataRequest.Entity = oEntity;
                        oDataRequest.ToolpathIndex = i;
                        oDataRequest.Type = ChangeType.Tool;
                    }
                }
                // Determine if a change is required for this entity
                for (int i = 0; i < oEngravingPaths.Count; i++)
                {
                    // Engravings are numbered from 0 in their own list, so their indices can
                    // coincide with tool path indices. They are marked NotWithSelectedToolChanger
                    // so the Tool request supersession in ParseChangeRequests keeps them.
                    Engraving oEngraving = oEngravingPaths[i];
                    int nOldToolNumber = -1;
                    object tempvalue = SettingsData.Toolpathing.ToolParameter.GetPropertyValue(oEngraving.Strategy.Tool,
                        ToolParameter.ToolNumber.Name, typeof(int));
                    if (tempvalue != null)
                        nOldToolNumber = (int)tempvalue;
                    if (nOldToolNumber == p_nToolNumber)
                    {
                        PendingChange oNewRequest = new PendingChange();
                        lstNewChangeRequests.Add(oNewRequest);
                        oNewRequest.SetNumber(p_nToolNumber);
                        oNewRequest.SetMode(p_enRequestType);
                        oNewRequest.SetLabel("DataSet: Change entity " + i +
                            " tool path " + oEntity.EntityID + " to tool changer #");
                        ChangeRequest oDataRequest = new ChangeRequest();
                        oNewRequest.SetChange(oDataRequest);
                        oDataRequest.Entity = oEntity;
                        oDataRequest.ToolpathIndex = i;
                        oDataRequest.Type = ChangeType.NotWithSelectedToolChanger;
                    }
                }
            }
            return lstNewChangeRequests;
        }
        /// <summary>
        /// Loads the master templates once per dialog. Later searches reuse the same maps, so
        /// queued requests and their owners refer to the same objects.
        /// </summary>
        private void LoadMasterTemplates()
        {
            if (m_oAllTemplates != null) return;
            m_oAllTemplates = AllTemplates.LoadMasterTemplates();
        }
        /// <summary>
        /// Templates are saved only if a Delete or Change lookup loaded them. Add never does.
        /// </summary>
        private void SaveMasterTemplates()
        {
            if (m_oAllTemplates == null) return;
            AllTemplates.SaveMasterTemplates();
        }

        private System.ComponentModel.IContainer components;
        private PropertyGrid m_uiPropertyGrid;
        private Button m_uiButton_OK;
        private Button m_uiButton_Cancel;
        private ArtControlLibrary.SortedListControl m_uiValueList;
        private ArtDataSet.ArtTSDataBase m_dataSet;
        /// <summary>
        /// Edited copies of the slots, keyed by tool number. The grid edits these objects directly.
        /// </summary>
        private IDictionary<int, ToolChangerType> m_oChangerValues;
        /// <summary>
        /// The slots as loaded, kept unedited so that a reverted edit can be recognised.
        /// </summary>
        private IDictionary<int, ToolChangerType> m_oTempChangerValues;
        private AllTemplates m_oAllTemplates;
        /// <summary>
        /// The number of the slot shown in the grid. It is paired with m_oTempChangerValue when an
        /// edit is checked.
        /// </summary>
        private int m_nSelectedToolNumber;
        /// <summary>
        /// A snapshot of the shown slot taken at selection, or null when no slot is shown.
        /// </summary>
        private ToolChangerType m_oTempChangerValue;
        /// <summary>
        /// Default tool settings keyed by tool name.
        /// </summary>
        private IDictionary<string, ToolDefaults> m_oDefaults;
        /// <summary>
        /// The queue of approved follow-up requests. It grows until OK and is then enacted by
        /// ParseChangeRequests.
        /// </summary>
        private List<PendingChange> m_lstChangeRequests = new List<PendingChange>();

        /// <summary>
        /// The kind of slot edit that produced a request. It is used to prune and re-find requests
        /// per tool number.
        /// </summary>
        private enum ChangeMode
        {
            Add,
            Delete,
            Change
        }

        /// <summary>
        /// One queued follow-up request. It holds the tool number and mode that produced it, the
        /// change object to enact, the map that owns it, a label for the selection dialog, and
        /// whether it is enabled.
        /// </summary>
        private sealed class PendingChange
        {
            private int m_nNumber;
            private ChangeMode m_enMode;
            private object m_change;
            private string m_strLabel;
            /// <summary>
            /// The template map the change belongs to. It is compared by reference in
            /// ParseChangeRequests to pick the template category.
            /// </summary>
            private object m_owner;
            /// <summary>
            /// Requests start enabled, so those accepted without the detailed dialog are all
            /// applied.
            /// </summary>
            private bool m_bEnabled = true;
            public PendingChange()
            {
            }
            public object GetOwner()
            {
                return m_owner;
            }
            public void SetOwner(object p_owner)
            {
                m_owner = p_owner;
            }
            [System.Diagnostics.DebuggerStepThrough]
            public bool GetEnabled()
            {
                return m_bEnabled;
            }
            [System.Diagnostics.DebuggerStepThrough]
            public void SetEnabled(bool p_bEnabled)
            {
                m_bEnabled = p_bEnabled;
            }
            [System.Diagnostics.DebuggerStepThrough]
            public string GetLabel()
            {
                return m_strLabel;
            }
            [System.Diagnostics.DebuggerStepThrough]
            public void SetLabel(string p_strLabel)
            {
                m_strLabel = p_strLabel;
            }
            [System.Diagnostics.DebuggerStepThrough]
            public object GetChange()
            {
                return m_change;
            }
            [System.Diagnostics.DebuggerStepThrough]
            public void SetChange(object p_change)
            {
                m_change = p_change;
            }
            [System.Diagnostics.DebuggerStepThrough]
            public ChangeMode GetMode()
            {
                return m_enMode;
            }
            [System.Diagnostics.DebuggerStepThrough]
            public void SetMode(ChangeMode p_enMode)
            {
                m_enMode = p_enMode;
            }
            [System.Diagnostics.DebuggerStepThrough]
            public int GetNumber()
            {
                return m_nNumber;
            }
            [System.Diagnostics.DebuggerStepThrough]
            public void SetNumber(int p_nNumber)
            {
                m_nNumber = p_nNumber;
            }
            public override string ToString()
            {
                return m_strLabel;
            }
        }
    }
}

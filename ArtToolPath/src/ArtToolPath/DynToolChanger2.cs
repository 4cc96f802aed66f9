/*
 * A dialog for editing a table of tool-changer slots, keyed by tool number, that also collects
 * follow-up changes for any templates and drawing entities using a tool that is added, deleted or
 * edited. On load, the stored table is copied into a working dictionary and listed. Each add,
 * delete or edit runs ChangeRequestRelatedChange, which builds candidate requests through
 * GetChangeItems and appends the ones the user accepts to changeItems. OK saves the table, applies
 * the checked requests through EnactChanges and saves any loaded templates. The Cancel button only
 * carries DialogResult.Cancel and has no handler of its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using ArtDataSet;
using CaldaRen.DelegateTypes;
using ArtControlLibrary;
using SettingsData;
using SettingsData.Toolpathing;
using SettingsData.Engraving;
using ArtMessageBox;

namespace ArtToolPath
{
    /// <summary>
    /// Keeps two copies of the tool table: originalTools as loaded and tools as edited. The pending
    /// change list is rebuilt after every accepted action and applied only on OK.
    /// </summary>
    public class DynToolChanger2 : Form
    {
        /// <summary>
        /// Recorded in every ChangeItem so that a later action on the same tool number can find and
        /// replace the requests left by an earlier one.
        /// </summary>
        private enum ChangeKind { Add, Delete, Edit };
        /// <summary>
        /// Drawing database whose Entities are scanned for toolpaths that use a tool, and to which
        /// entity change requests are applied.
        /// </summary>
        private ArtTSDataBase dataBase;
        /// <summary>
        /// Working copy of the tool table, edited through the property grid and saved on OK.
        /// </summary>
        private IDictionary<int, ToolChangerType> tools;
        /// <summary>
        /// Table exactly as loaded, kept unchanged so that an Edit can tell when a tool has been
        /// returned to its loaded state.
        /// </summary>
        private IDictionary<int, ToolChangerType> originalTools;
        /// <summary>
        /// Null until LoadTemplates first runs during a template scan; SaveTemplates does nothing
        /// while it is still null.
        /// </summary>
        private AllTemplates templates;
        /// <summary>
        /// Number of the tool whose snapshot is held in selectedToolBackup, set only after the grid
        /// has switched to that tool.
        /// </summary>
        private int selectedToolNumber;
        /// <summary>
        /// Snapshot of the selected tool taken when it is selected. It is compared with the live
        /// tool to detect edits, restored when an edit is refused, and used to find the old list
        /// text after a rename; null when nothing is selected or the tool was just deleted.
        /// </summary>
        private ToolChangerType selectedToolBackup;
        /// <summary>
        /// Defaults keyed by tool name; a tool's ToolDefaults is rebuilt from the matching entry
        /// whenever its name changes.
        /// </summary>
        private IDictionary<string, ToolDefaults> toolDefaults;
        private System.ComponentModel.IContainer components;
        private SortedListControl toolList;
        private PropertyGrid propertyGrid;
        private Button okButton;
        private Button cancelButton;
        /// <summary>
        /// Pending requests from every accepted action so far. ChangeRequestRelatedChange edits a
        /// copy and assigns it back only on acceptance, so a refused action leaves this list as it
        /// was.
        /// </summary>
        private List<ChangeItem> changeItems = new List<ChangeItem>();

        public DynToolChanger2(ArtTSDataBase dataSet)
        {
            // InitializeComponent must run before the handlers below are attached, because it
            // creates toolList.
            dataBase = dataSet;
            InitializeComponent();
            toolDefaults = ToolDefaults.GetDefaults();
            // The list asks before removing an entry. The tool leaves tools only if the delete is
            // accepted; otherwise e.Cancel keeps the entry in the list.
            toolList.DeletingValue += delegate (object sender, ValueChangingEventArgs<string> e)
            {
                int toolNumber = ParseToolNumber(e.Value);

                if (ChangeRequestRelatedChange(ChangeKind.Delete, toolNumber, null))
                {
                    tools.Remove(toolNumber);
                    // Clearing the snapshot stops OnSelectedObjectsChanged from comparing against
                    // the removed tool, whose number is no longer a key in tools.
                    selectedToolBackup = null;
                }
                else
                {
                    e.Cancel = true;
                }
            };
            toolList.AddingValue += new EventHandler<ValueChangingEventArgs<string>>(OnAddingTool);
            toolList.AfterSelect += new Action<KeyValuePair<string, bool>>(OnToolSelected);
        }

        /// <summary>
        /// Reads the run of leading digits from a list entry, which FormatToolEntry writes as
        /// "number - name". For example, "12 - Router" gives 12 and "5" gives 5, while "abc" or an
        /// empty string gives -1.
        /// </summary>
        private int ParseToolNumber(string value)
        {
            string number = string.Empty;
            foreach (char ch in value.ToCharArray())
            {
                if (!Char.IsDigit(ch))
                    break;
                number += ch;
            }

            if (number.Length > 0)
                return int.Parse(number);
            return -1;
        }

        /// <summary>
        /// Builds the list text from a tool number and name, for example (7, "Drill") gives "7 -
        /// Drill" and (7, null) gives "7". An empty name gives "7 - ", which ParseToolNumber still
        /// reads as 7.
        /// </summary>
        private string FormatToolEntry(int toolNumber, string toolName)
        {
            if (toolName == null)
                return toolNumber.ToString();
            else return toolNumber.ToString() + " - " + toolName;
        }

        /// <summary>
        /// A set flag or a null key clears the grid and the snapshot. Otherwise the grid shows the
        /// live tool from tools, not a copy.
        /// </summary>
        private void OnToolSelected(KeyValuePair<string, bool> data)
        {
            if (data.Value || data.Key == null)
            {
                propertyGrid.SelectedObject = null;
                selectedToolBackup = null;
            }
            else
            {
                var obj = tools[ParseToolNumber(data.Key)];
                // Assigning SelectedObject raises SelectedObjectsChanged while selectedToolNumber
                // and selectedToolBackup still describe the previously selected tool.
                // OnSelectedObjectsChanged can therefore record or roll back that tool's edit
                // before the snapshot below replaces it.
                propertyGrid.SelectedObject = obj;
                Application.DoEvents();
                selectedToolNumber = ParseToolNumber(data.Key);
                // The snapshot is a new ToolChangerType built from the live tool, so later grid
                // edits to obj can be detected by comparing the two.
                selectedToolBackup = new ToolChangerType(obj);
            }
        }

        /// <summary>
        /// Accepts only text that parses as a non-negative integer and is not already a key. For
        /// example, "-3" and "x" are rejected, and so is "5" when tool 5 exists. The entry text
        /// stays as typed ("5"), which matches FormatToolEntry(5, null) for a later rename.
        /// </summary>
        private void OnAddingTool(object sender, ValueChangingEventArgs<string> e)
        {
            int number;
            bool success = int.TryParse(e.Value, out number);

            if (!success || number < 0)
            {
                MessageBoxEx.Show("Valid tool numbers are non-negative integers.", "Invalid Tool Number",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
                return;
            }
            if (tools.ContainsKey(number))
            {
                MessageBoxEx.Show("Tool already exists.", "Invalid Tool Number",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
                return;
            }

            // For Add this only clears stale requests for the number and then accepts, because
            // GetChangeItems returns nothing for Add.
            if (!ChangeRequestRelatedChange(ChangeKind.Add, number, null))
            {
                e.Cancel = true;
                return;
            }

            ToolChangerType newTool = new ToolChangerType(number, null, null);
            tools.Add(number, newTool);

            // Hooked like the loaded tools in OnFormLoad, so naming the new tool rebuilds its
            // defaults and list entry.
            newTool.ToolNameChanged += new EventHandler(OnToolNameChanged);
        }

        private void OnToolNameChanged(object sender, EventArgs e)
        {
            // An empty name clears the defaults. Any other name must be a key in toolDefaults, or
            // the dictionary indexer throws.
            var toolChanger = sender as ToolChangerType;

            if (toolChanger.ToolName == string.Empty)
                toolChanger.ToolDefaults = null;
            else
                toolChanger.ToolDefaults = new ToolDefaults(toolDefaults[toolChanger.ToolName]);

            string oldString = string.Empty;
            string newString = string.Empty;
            // The list entry is renamed only while a snapshot exists. The old text is built from
            // the snapshot and the new text from the live tool, for example "4 - Drill" becomes "4
            // - Mill", and the new entry is reselected and scrolled into view.
            if (selectedToolBackup != null)
            {
                oldString = FormatToolEntry(selectedToolBackup.ToolNumber, selectedToolBackup.ToolName);
                newString = FormatToolEntry(toolChanger.ToolNumber, toolChanger.ToolName);
                if (toolList.ContainsNode(oldString))
                {
                    toolList.RemoveValue(oldString);
                    toolList.AddValue(newString);
                    toolList.SelectNode(newString);
                    toolList.EnsureSelectedNodeVisible();
                }
            }

            // Passes the renamed tool so that template requests can bake in a tool built from its
            // new defaults.
            ChangeRequestRelatedChange(ChangeKind.Edit, toolChanger.ToolNumber, toolChanger);
        }

        /// <summary>
        /// Orders list entries by their numeric prefix, so "10 - A" sorts after "9 - B" instead of
        /// before it as plain string order would.
        /// </summary>
        private int CompareToolEntries(string a, string b)
        {
            return ParseToolNumber(a).CompareTo(ParseToolNumber(b));
        }

        /// <summary>
        /// Works on newList, a copy of changeItems. Delete and Edit first prune older requests for
        /// the same tool, and Add drops them all. New candidates from GetChangeItems are then
        /// either chosen by the user or confirmed, and the copy becomes changeItems only when the
        /// method returns true.
        /// </summary>
        private bool ChangeRequestRelatedChange(ChangeKind action, int toolNumber, ToolChangerType newTool)
        {
            var newList = new List<ChangeItem>(changeItems);

            switch (action)
            {
                //Tool deleted...
                case ChangeKind.Delete:
                    // Walks from newest to oldest so that RemoveAt does not shift entries still to
                    // be visited. Requests for this number that are newer than an earlier Delete
                    // are dropped, and that Delete's own requests are kept as they are. For
                    // example, [Delete 3, Edit 3] becomes [Delete 3], accepted with no new prompt;
                    // with no earlier Delete, every request for the number is removed and fresh
                    // Delete requests are gathered.
                    for (int i = newList.Count - 1; i >= 0; i--)
                    {
                        if (newList[i].GetToolNumber() != toolNumber)
                            continue;
                        if (newList[i].GetAction() == ChangeKind.Delete)
                        {
                            changeItems = newList;
                            return true;
                        }
                        newList.RemoveAt(i);
                    }
                    break;
                //Tool edited...
                case ChangeKind.Edit:
                    // True when the edited tool equals the loaded one, meaning the tool has been
                    // edited back to its original state.
                    bool exactChange =
                        originalTools.ContainsKey(toolNumber) &&
                        originalTools[toolNumber].Equals(tools[toolNumber]);

                    // Drops older Edit requests for this number from newest back, stopping at the
                    // first Add or Delete for it. In that case the tool's history is more than
                    // edits, so exactChange is cleared and new requests are still gathered.
                    for (int i = newList.Count - 1; i >= 0; i--)
                    {
                        if (newList[i].GetToolNumber() != toolNumber)
                            continue;
                        if (newList[i].GetAction() != ChangeKind.Edit)
                        {
                            exactChange = false;
                            break;
                        }
                        newList.RemoveAt(i);
                    }
                    // The tool is back to its loaded state and no Add or Delete intervenes, so its
                    // pending edit requests are dropped and nothing new is asked. For example,
                    // renaming tool 2 from A to B and back to A leaves no requests for tool 2.
                    if (exactChange)
                    {
                        changeItems = newList;
                        return true;
                    }
                    break;
                //Tool added...
                case ChangeKind.Add:
                    // Requests left by an earlier delete of this number no longer apply once the
                    // tool exists again.
                    newList.RemoveAll(item => item.GetToolNumber() == toolNumber);
                    changeItems = newList;
                    break;
            }

            // Nothing uses the tool, so the action is accepted silently. Add always ends here.
            var changeRequests = GetChangeItems(action, toolNumber, newTool);
            if (changeRequests.Length == 0)
                return true;
            // Detailed mode lists every candidate, checked by default. On OK the checks are copied
            // onto the items, and all of them are stored, with unchecked ones later skipped by
            // EnactChanges. Any other result refuses the action and leaves changeItems untouched.
            if (Globals.DetailedToolChangeDialogs)
            {
                using (DynChangeRequestSelection dialog = new DynChangeRequestSelection())
                {
                    dialog.ItemCheck += delegate (object sender, ItemCheckEventArgs e)
                    {
                        var currentDialog = sender as DynChangeRequestSelection;
                        if (currentDialog == null)
                            return;
                        DynToolChanger2.ShowChangeItemInfo(action, changeRequests, currentDialog, e);
                    };

                    foreach (var cr in changeRequests)
                        dialog.Items.Add(cr.GetDescription(), true);

                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        for (int i = 0; i < changeRequests.Length; i++)
                            changeRequests[i].SetChecked(dialog.GetItemChecked(i));

                        newList.AddRange(changeRequests);
                        changeItems = newList;
                        return true;
                    }
                    return false;
                }
            }
            else
            {
                // Quick mode stores every candidate checked. The user is asked only when some
                // candidate would delete or edit an entity toolpath, replace an engraving, or
                // remove a template; thread-mill and tool-replacement requests pass without a
                // prompt.
                bool conflictsPresent = false;

                #region DecideWhetherToCancel
                foreach (var cr in changeRequests)
                {
                    var dynChange = cr.GetRequest() as ChangeRequest;
                    if (dynChange != null)
                        if (dynChange.Type == ChangeType.Delete ||
                            dynChange.Type == ChangeType.Edit ||
                            dynChange.Type == ChangeType.ReplaceEngraving)
                        {
                            conflictsPresent = true;
                            break;
                        }

                    var templateChange = cr.GetRequest() as ToolpathingTemplateChangeRequest;
                    if (templateChange != null)
                        if (templateChange.Type == ToolpathingTemplateChangeType.RemoveTemplate)
                        {
                            conflictsPresent = true;
                            break;
                        }
                }

                if (conflictsPresent)
                {
                    DialogResult confirmResult = MessageBoxEx.Show(
                        "Some already made change requests involve the tool being edited." +
                        "\n\nWould you like to downgrade those requests to new tool assignment?",
                        "Some checkboxes may have been unchecked",
                        MessageBoxButtons.YesNo);

                    // Any answer other than Yes refuses the whole action, so the caller cancels
                    // the list change or restores the tool.
                    if (confirmResult != DialogResult.Yes)
                        return false;
                }
                #endregion

                newList.AddRange(changeRequests);
                changeItems = newList;
                return true;
            }
        }

        private static void ShowChangeItemInfo(ChangeKind action, ChangeItem[] values, DynChangeRequestSelection dialog, ItemCheckEventArgs e)
        {
        }

        /// <summary>
        /// Sorts checked requests by their runtime type, and any other type throws. Toolpathing
        /// template requests are applied first, then engraving template requests, then entity
        /// requests. A request that fails verification is skipped and its message kept, so one
        /// failure does not stop the rest, and the messages are shown together at the end.
        /// </summary>
        private void EnactChanges()
        {
            List<string> errors = new List<string>();
            List<ChangeItem> toolpathCRs = new List<ChangeItem>();
            List<ChangeItem> dynCRs = new List<ChangeItem>();
            List<ChangeItem> engraveCRs = new List<ChangeItem>();

            foreach (var item in changeItems)
            {
                if (!item.IsChecked())
                    continue;
                if (item.GetRequest() is ToolpathingTemplateChangeRequest)
                    toolpathCRs.Add(item);
                else if (item.GetRequest() is ChangeRequest)
                    dynCRs.Add(item);
                else if (item.GetRequest() is EngravingTemplateChangeRequest)
                    engraveCRs.Add(item);
                else
                    throw new InvalidOperationException();
            }

            foreach (ChangeItem item in toolpathCRs)
            {
                ToolpathingTemplateChangeRequest change = (ToolpathingTemplateChangeRequest)item.GetRequest();
                TemplateCategory category;
                // The category comes from which map the item targets, compared by reference. A map
                // matching none of the five falls to Fills, which the toolpathing
                // TemplateVerification rejects by throwing.
                if (item.GetStrategy() == templates.CentrelineTemplates)
                    category = TemplateCategory.Centreline;
                else if (item.GetStrategy() == templates.DrillTemplates)
                    category = TemplateCategory.Drills;
                else if (item.GetStrategy() == templates.TextTemplates)
                    category = TemplateCategory.Text;
                else if (item.GetStrategy() == templates.ToolpathingTemplates)
                    category = TemplateCategory.PlasmaOrRouting;
                else if (item.GetStrategy() == templates.ThreadMillingTemplates)
                    category = TemplateCategory.ThreadMilling;
                else
                    category = TemplateCategory.Fills;

                if (!TemplateVerification(category, (ToolpathingStrategyMap)item.GetStrategy(), change, out var error))
                {
                    errors.Add(error);
                    continue;
                }

                ((ToolpathingStrategyMap)item.GetStrategy()).EnactChange(change);
            }

            foreach (var item in engraveCRs)
            {
                var change = (EngravingTemplateChangeRequest)item.GetRequest();

                if (!TemplateVerification((EngravingStrategyMap)item.GetStrategy(), change, out var error))
                {
                    errors.Add(error);
                    continue;
                }

                ((EngravingStrategyMap)item.GetStrategy()).EnactChange(change);
            }

            // Groups entity requests by EntityID, keeping the order in which they were recorded
            // within each entity.
            var chronologicalBatches = new Dictionary<int, List<ChangeRequest>>();

            foreach (var item in dynCRs)
            {
                var change = (ChangeRequest)item.GetRequest();

                if (!chronologicalBatches.ContainsKey(change.Entity.EntityID))
                    chronologicalBatches.Add(change.Entity.EntityID, new List<ChangeRequest>());

                chronologicalBatches[change.Entity.EntityID].Add(change);
            }

            foreach (var batches in chronologicalBatches)
            {
                // Splits one entity's requests by ToolpathIndex. orderedIndices records each index
                // once, in first-seen order, before it is sorted below.
                var orderedIndices = new List<int>();
                var separatedBatches = new Dictionary<int, List<ChangeRequest>>();

                foreach (ChangeRequest change in batches.Value)
                {
                    if (!separatedBatches.ContainsKey(change.ToolpathIndex))
                    {
                        orderedIndices.Add(change.ToolpathIndex);
                        separatedBatches.Add(change.ToolpathIndex, new List<ChangeRequest>());
                    }
                    separatedBatches[change.ToolpathIndex].Add(change);
                }

                // When an index holds a Delete, only the first Delete survives and every other
                // toolpath request for that index is dropped. Fill and thread-mill requests at the
                // same index refer to other lists and are kept. For example, [Edit, Delete, Edit,
                // Delete] becomes [Delete]. Removal runs from the tail so that i stays valid.
                foreach (var requests in separatedBatches.Values)
                {
                    for (int i = 0; i < requests.Count; i++)
                    {
                        if (requests[i].Type == ChangeType.Delete)
                        {
                            for (int j = requests.Count - 1; j >= 0; j--)
                                if (j != i &&
                                    requests[j].Type != ChangeType.ReplaceEngraving &&
                                    requests[j].Type != ChangeType.ModifyThreadMill)
                                    requests.RemoveAt(j);
                            break;
                        }
                    }
                }

                // Indices are applied from highest to lowest. If a Delete removes an item from a
                // list by index, the lower indices still to be handled keep their positions.
                orderedIndices.Sort();

                for (int i = orderedIndices.Count - 1; i >= 0; i--)
                    foreach (var request in separatedBatches[orderedIndices[i]])
                    {
                        if (!ChangeRequestVerification(request, out var error))
                        {
                            errors.Add(error);
                            continue;
                        }
                        dataBase.EnactChange(request);
                    }
            }

            if (chronologicalBatches.Count > 0)
                dataBase.ClearUndoBuffer(true);

            // All collected messages are joined under a heading, one per line, into a single
            // message box.
            if (errors.Count > 0)
            {
                var errorMessage = new System.Text.StringBuilder(
                    "Some tool changes could not be applied, which may have left a handful of templates in an odd state.");

                errorMessage.Append(Environment.NewLine);
                foreach (var errorString in errors)
                {
                    errorMessage.Append(errorString);
                    errorMessage.Append(Environment.NewLine);
                }
                errorMessage.Append(Environment.NewLine);
                errorMessage.Append("The remainder of your change requests were sucessful enacted.");
                MessageBoxEx.Show(errorMessage.ToString());
            }
        }

        private bool ChangeRequestVerification(ChangeRequest request, out string error)
        {
            error = null;
            return true;
        }

        /// <summary>
        /// Checks in three stages. First, a Text map only accepts a null tool or one whose type has
        /// the printer-text property. Next, a request with no template name targets
        /// CurrentStrategy, which must exist. Finally, a named template must still be present, and
        /// prepiercing requests need its prepiercing tool still set.
        /// </summary>
        private static bool TemplateVerification(TemplateCategory category,
            ToolpathingStrategyMap templateSet,
            ToolpathingTemplateChangeRequest request,
            out string error)
        {
            var tool = request.Tool;

            switch (category)
            {
                case TemplateCategory.Drills:
                case TemplateCategory.Centreline:
                case TemplateCategory.PlasmaOrRouting:
                case TemplateCategory.ThreadMilling:
                    break;
                case TemplateCategory.Text:
                    // Uses reflection on the tool's runtime type: a text tool is one with a public
                    // property named ToolParameter.PrinterText.Name.
                    bool isTextTool = (tool == null ||
                        tool.GetType().GetProperty(ToolParameter.PrinterText.Name) != null);
                    if (!isTextTool &&
                        (request.Type == ToolpathingTemplateChangeType.ReplaceMainToolInTemplate ||
                        request.Type == ToolpathingTemplateChangeType.ReplacePPToolInTemplate) &&
                        tool != null)
                    {
                        error = "Text strategy maps may only bake text tools into them.";
                        return false;
                    }
                    break;
                default:
                    throw new ArgumentException(
                        "Internal error: unrecognized template category.", nameof(category));
            }

            // Null and empty template names are treated alike as a request against the map's
            // current strategy.
            if (request.TemplateName == string.Empty || request.TemplateName == null)
            {
                if (templateSet.CurrentStrategy == null)
                {
                    switch (request.Type)
                    {
                        case ToolpathingTemplateChangeType.ReplaceMainToolInTemplate:
                            error = "Current strategy not restored to original tool.";
                            return false;
                        case ToolpathingTemplateChangeType.ReplacePPToolInTemplate:
                            error = "Current strategy not restored to original prepiercing tool.";
                            return false;
                        case ToolpathingTemplateChangeType.RemovePPToolInTemplate:
                            error = "Current strategy prepiercing unexpectedly missing.";
                            return false;
                        default:
                            error = "No current strategy to edit.";
                            return false;
                    }
                }

                // With a current strategy present, only the two replace types and
                // RemovePPToolInTemplate pass; RemoveTemplate without a name is rejected.
                switch (request.Type)
                {
                    case ToolpathingTemplateChangeType.ReplaceMainToolInTemplate:
                    case ToolpathingTemplateChangeType.ReplacePPToolInTemplate:
                    case ToolpathingTemplateChangeType.RemovePPToolInTemplate:
                        error = null;
                        return true;
                    default:
                        error = "No current strategy to edit.";
                        return false;
                }
            }
            //Template name not in list rejection
            if (!templateSet.Templates.ContainsKey(request.TemplateName))
            {
                switch (request.Type)
                {
                    case ToolpathingTemplateChangeType.ReplacePPToolInTemplate:
                        error = "Prepiercing was unexpectedly removed from template " + request.TemplateName + " since the change request was created.";
                        return false;
                    case ToolpathingTemplateChangeType.RemovePPToolInTemplate:
                        error = "Prepiercing could not be set to previously edited template " + request.TemplateName + ".";
                        return false;
                    case ToolpathingTemplateChangeType.RemoveTemplate:
                        error = "Template " + request.TemplateName + " could not be found to have a tool added.";
                        return false;
                    case ToolpathingTemplateChangeType.ReplaceMainToolInTemplate:
                        error = "Template " + request.TemplateName + " was removed, but no other requests removed the template.";
                        return false;
                    default:
                        error = "No current strategy to edit.";
                        return false;
                }
            }

            var templateStrategy = templateSet.Templates[request.TemplateName];

            // For example, a ReplacePPToolInTemplate on a template whose PrepiercingTool is now
            // null fails, while RemoveTemplate and ReplaceMainToolInTemplate pass as long as the
            // template exists.
            switch (request.Type)
            {
                case ToolpathingTemplateChangeType.ReplacePPToolInTemplate:
                    if (templateStrategy.PrepiercingTool == null)
                    {
                        error = "Prepiercing was unexpectedly removed from template " + request.TemplateName + " since the change request was created.";
                        return false;
                    }
                    break;
                case ToolpathingTemplateChangeType.RemovePPToolInTemplate:
                    if (templateStrategy.PrepiercingTool == null)
                    {
                        error = "Prepiercing could not be set to previously edited template " + request.TemplateName + ".";
                        return false;
                    }
                    break;
                case ToolpathingTemplateChangeType.RemoveTemplate:
                case ToolpathingTemplateChangeType.ReplaceMainToolInTemplate:
                    break;
                default:
                    error = "No current strategy to edit.";
                    return false;
            }
            error = null;
            return true;
        }

        /// <summary>
        /// Only requests with no template name are checked; named requests always pass. With no
        /// current strategy, AddTemplate and RemoveTemplate pass, Replace and Upgrade are rejected,
        /// and None is rejected as well by the default case.
        /// </summary>
        private static bool TemplateVerification(EngravingStrategyMap templateSet, 
            EngravingTemplateChangeRequest request, out string error)
        {
            if (request.TemplateName == string.Empty || request.TemplateName == null)
            {
                if (templateSet.CurrentStrategy == null)
                    switch (request.Type)
                    {
                        case EngravingTemplateChangeType.AddTemplate:
                        case EngravingTemplateChangeType.RemoveTemplate:
                            break;
                        case EngravingTemplateChangeType.ReplaceToolInTemplate:
                            error = "There is no current strategy which can be edited.";
                            return false;
                        case EngravingTemplateChangeType.UpgradeToolInTemplate:
                            error = "There is no current strategy which can be renamed.";
                            return false;
                        default:
                            error = "Unspecified error.";
                            return false;
                    }

                switch (request.Type)
                {
                    case EngravingTemplateChangeType.None:
                    case EngravingTemplateChangeType.AddTemplate:
                    case EngravingTemplateChangeType.RemoveTemplate:
                    case EngravingTemplateChangeType.ReplaceToolInTemplate:
                    case EngravingTemplateChangeType.UpgradeToolInTemplate:
                        break;
                    default:
                        error = "Unspecified error.";
                        return false;
                }
            }
            error = null;
            return true;
        }

        /// <summary>
        /// Add produces no candidates. Delete and Edit gather template candidates, then entity
        /// candidates. Delete passes a null tool, and so does the Edit raised from
        /// OnSelectedObjectsChanged, so in those cases every template request carries a null Tool.
        /// </summary>
        private ChangeItem[] GetChangeItems(ChangeKind action, int toolNumber, ToolChangerType tool)
        {
            var resultList = new List<ChangeItem>();
            switch(action)
            {
                case ChangeKind.Delete:
                    resultList.AddRange(GetTemplateChangeItems(toolNumber, action, null));
                    resultList.AddRange(GetEntityChangeItems(toolNumber, action));
                    break;
                case ChangeKind.Add:
                    return new ChangeItem[0];
                case ChangeKind.Edit:
                    resultList.AddRange(GetTemplateChangeItems(toolNumber, action, tool));
                    resultList.AddRange(GetEntityChangeItems(toolNumber, action));
                    break;
                default:
                    throw new ArgumentOutOfRangeException("Tool action known.");
            }

            return resultList.ToArray();
        }

        /// <summary>
        /// Loads the master templates on first use, then scans five toolpathing maps and the fills
        /// map, which uses engraving requests.
        /// </summary>
        private ChangeItem[] GetTemplateChangeItems(int toolNumber, ChangeKind action, ToolChangerType changer)
        {
            LoadTemplates();
            var resultList = new List<ChangeItem>();

            resultList.AddRange(GetToolpathingTemplateItems(templates.ToolpathingTemplates, toolNumber, action, changer));
            resultList.AddRange(GetToolpathingTemplateItems(templates.CentrelineTemplates, toolNumber, action, changer));
            resultList.AddRange(GetToolpathingTemplateItems(templates.DrillTemplates, toolNumber, action, changer));
            resultList.AddRange(GetToolpathingTemplateItems(templates.TextTemplates, toolNumber, action, changer));
            resultList.AddRange(GetToolpathingTemplateItems(templates.ThreadMillingTemplates, toolNumber, action, changer));
            resultList.AddRange(GetEngravingTemplateItems(templates.FillsTemplates, toolNumber, action, changer));

            return resultList.ToArray();
        }

        /// <summary>
        /// Produces one item per place the tool number is used: the current strategy's main tool,
        /// its prepiercing tool, and each named template's main and prepiercing tools. A tool used
        /// as both main and prepiercing tool gives two items. Each request carries a new
        /// ToolpathingStrategy built from the template as it is now.
        /// </summary>
        private static List<ChangeItem> GetToolpathingTemplateItems(ToolpathingStrategyMap templateMap, int toolNumber, ChangeKind action, ToolChangerType changer)
        {
            var resultList = new List<ChangeItem>();

            if (templateMap.CurrentStrategy != null)
            {
                if (toolNumber == templateMap.CurrentStrategy.MainToolChangerNumber)
                {
                    var temp = new ChangeItem();
                    temp.SetToolNumber(toolNumber);
                    temp.SetAction(action);
                    temp.SetStrategy(templateMap);

                    var change = new ToolpathingTemplateChangeRequest();
                    temp.SetRequest(change);
                    change.Strategy = new ToolpathingStrategy(templateMap.CurrentStrategy);
                    change.Type = ToolpathingTemplateChangeType.ReplaceMainToolInTemplate;

                    // On Delete, the current strategy gets a replace request with a null tool
                    // rather than a removal, because it has no name in Templates to remove.
                    if (action == ChangeKind.Delete)
                    {
                        temp.SetDescription("Unbake the tool from current template");
                        change.Tool = null;
                    }
                    else
                    {
                        temp.SetDescription("Change current template tool");
                        // A tool is built from the changer's defaults only when it has a non-empty
                        // name; the second argument is false here for a main tool and true for
                        // prepiercing below.
                        if (changer == null || changer.ToolName == null || changer.ToolName == string.Empty)
                            change.Tool = null;
                        else
                            change.Tool = ToolTypeBuilder.GenerateTool(changer.ToolDefaults, false);
                    }
                    resultList.Add(temp);
                }
            }

            if (templateMap.CurrentStrategy != null &&
                templateMap.CurrentStrategy.HasPrePiercing &&
                toolNumber == templateMap.CurrentStrategy.PrepiercingToolChangerNumber)
            {
                var temp = new ChangeItem();
                temp.SetToolNumber(toolNumber);
                temp.SetAction(action);
                temp.SetStrategy(templateMap);

                var change = new ToolpathingTemplateChangeRequest();
                temp.SetRequest(change);
                change.Strategy = new ToolpathingStrategy(templateMap.CurrentStrategy);
                change.Type = ToolpathingTemplateChangeType.ReplacePPToolInTemplate;

                if (action == ChangeKind.Delete)
                {
                    temp.SetDescription("Unbake the prepiercing tool from current template");
                    change.Tool = null;
                }
                else
                {
                    temp.SetDescription("Change current template prepiercing tool");
                    if (changer == null || changer.ToolName == null || changer.ToolName == string.Empty)
                        change.Tool = null;
                    else
                        change.Tool = ToolTypeBuilder.GenerateTool(changer.ToolDefaults, true);
                }
                resultList.Add(temp);
            }

            foreach (var templatePair in templateMap.Templates)
            {
                if (toolNumber == templatePair.Value.MainToolChangerNumber)
                {
                    var temp = new ChangeItem();
                    temp.SetToolNumber(toolNumber);
                    temp.SetAction(action);
                    temp.SetStrategy(templateMap);

                    var change = new ToolpathingTemplateChangeRequest();
                    temp.SetRequest(change);
                    change.Strategy = new ToolpathingStrategy(templatePair.Value);
                    change.TemplateName = templatePair.Key;
                    // On Delete, a named template whose main tool is this number is removed
                    // entirely. The continue also skips the prepiercing check, so a removed
                    // template gets no separate prepiercing request.
                    if (action == ChangeKind.Delete)
                    {
                        temp.SetDescription("Unbake the " + templatePair.Key + " tool");
                        change.Type = ToolpathingTemplateChangeType.RemoveTemplate;
                        change.Tool = null;
                        resultList.Add(temp);
                        continue;
                    }
                    else
                    {
                        change.Type = ToolpathingTemplateChangeType.ReplaceMainToolInTemplate;
                        temp.SetDescription("Change the " + templatePair.Key + " tool");
                        if (changer == null || changer.ToolName == null || changer.ToolName == string.Empty)
                            change.Tool = null;
                        else
                            change.Tool = ToolTypeBuilder.GenerateTool(changer.ToolDefaults, false);
                        resultList.Add(temp);
                    }
                }

                // Reached for Edit, or for Delete when the main tool did not match, so a template
                // that only prepierces with this tool gets RemovePPToolInTemplate.
                if (templatePair.Value.HasPrePiercing &&
                    toolNumber == templatePair.Value.PrepiercingToolChangerNumber)
                {
                    var temp = new ChangeItem();
                    temp.SetToolNumber(toolNumber);
                    temp.SetAction(action);
                    temp.SetStrategy(templateMap);

                    var change = new ToolpathingTemplateChangeRequest();
                    temp.SetRequest(change);
                    change.Strategy = new ToolpathingStrategy(templatePair.Value);
                    change.TemplateName = templatePair.Key;
                    if (action == ChangeKind.Delete)
                    {
                        temp.SetDescription("Unbake the " + templatePair.Key + " prepiercing tool");
                        change.Type = ToolpathingTemplateChangeType.RemovePPToolInTemplate;
                        change.Tool = null;
                    }
                    else
                    {
                        change.Type = ToolpathingTemplateChangeType.ReplacePPToolInTemplate;
                        temp.SetDescription("Change the " + templatePair.Key + " prepiercing tool");
                        if (changer == null || changer.ToolName == null || changer.ToolName == string.Empty)
                            change.Tool = null;
                        else
                            change.Tool = ToolTypeBuilder.GenerateTool(changer.ToolDefaults, true);
                    }
                    resultList.Add(temp);
                }
            }
            return resultList;
        }

        /// <summary>
        /// Same scheme as the toolpathing version without prepiercing: an item for the current
        /// strategy if it uses the tool, then one per named template whose ToolChangerNumber
        /// matches. On Delete, named templates are removed and the current strategy gets a null
        /// tool.
        /// </summary>
        private static List<ChangeItem> GetEngravingTemplateItems(EngravingStrategyMap templateMap, int toolNumber, ChangeKind action, ToolChangerType changer)
        {
            var resultList = new List<ChangeItem>();

            if (templateMap.CurrentStrategy != null)
            {
                if (toolNumber == templateMap.CurrentStrategy.ToolChangerNumber)
                {
                    var temp = new ChangeItem();
                    temp.SetToolNumber(toolNumber);
                    temp.SetAction(action);
                    temp.SetStrategy(templateMap);

                    var change = new EngravingTemplateChangeRequest();
                    temp.SetRequest(change);
                    change.Strategy = new EngravingStrategy(templateMap.CurrentStrategy);
                    change.Type = EngravingTemplateChangeType.ReplaceToolInTemplate;
                    if (action == ChangeKind.Delete)
                    {
                        temp.SetDescription("Unbake the tool from current template");
                        change.Tool = null;
                    }
                    else
                    {
                        temp.SetDescription("Change current template tool");
                        if (changer == null || changer.ToolName == null || changer.ToolName == string.Empty)
                            change.Tool = null;
                        else
                            change.Tool = ToolTypeBuilder.GenerateTool(changer.ToolDefaults, false);
                    }
                    resultList.Add(temp);
                }
            }
            foreach (var templatePair in templateMap.Templates)
            {
                if (toolNumber != templatePair.Value.ToolChangerNumber)
                    continue;

                var temp = new ChangeItem();
                temp.SetToolNumber(toolNumber);
                temp.SetAction(action);
                temp.SetStrategy(templateMap);

                var change = new EngravingTemplateChangeRequest();
                temp.SetRequest(change);
                change.Strategy = new EngravingStrategy(templatePair.Value);
                change.TemplateName = templatePair.Key;
                if (action == ChangeKind.Delete)
                {
                    temp.SetDescription("Unbake the " + templatePair.Key + " tool");
                    change.Type = EngravingTemplateChangeType.RemoveTemplate;
                    change.Tool = null;
                    resultList.Add(temp);
                    continue;
                }
                change.Type = EngravingTemplateChangeType.ReplaceToolInTemplate;
                temp.SetDescription("Change the " + templatePair.Key + " tool");
                if (changer == null || changer.ToolName == null || changer.ToolName == string.Empty)
                    change.Tool = null;
                else
                    change.Tool = ToolTypeBuilder.GenerateTool(changer.ToolDefaults, false);

                resultList.Add(temp);
            }

            return resultList;
        }

        /// <summary>
        /// Walks every entity breadth-first: each one is taken from the front and its component
        /// shapes, or its open contours and holes, are appended, so nested shapes are visited.
        /// Closed shapes contribute toolpaths, fills and thread mills, open contours their linear
        /// toolpaths, and complex shapes their additional toolpaths. Any other entity is skipped.
        /// </summary>
        private ChangeItem[] GetEntityChangeItems(int toolNumber, ChangeKind action)
        {
            var resultList = new List<ChangeItem>();

            var entityStack = new List<Entity>();
            entityStack.AddRange(dataBase.Entities);

            while (entityStack.Count > 0)
            {
                var current = entityStack[0];
                entityStack.RemoveAt(0);

                if (current is IComplexShape)
                    entityStack.AddRange(((IComplexShape)current).ComponentShapes);
                else if (current is ClosedShape)
                {
                    var closed = (ClosedShape)current;
                    foreach (var open in closed.OpenContours)
                        entityStack.Add(open);
                    foreach (var hole in closed.Holes)
                        entityStack.Add(hole);
                }

                var paths = new List<ToolPath>();
                var engravings = new List<Engraving>();
                var threadMills = new List<ThreadMill>();

                var closedSection = current as ClosedShape;
                if (closedSection != null)
                {
                    paths.AddRange(closedSection.GetClosedToolPaths().Cast<ToolPath>());
                    engravings.AddRange(closedSection.GetFills());
                    threadMills.AddRange(closedSection.GetThreadMills());
                }
                else
                {
                    var openSection = current as OpenContour;
                    if (openSection != null)
                    {
                        foreach (var path in openSection.GetLinearToolPaths())
                            paths.Add(path);
                    }
                    else
                    {
                        var complexSection = current as IComplexShape;
                        if (complexSection != null)
                            foreach (var path in complexSection.AdditionalToolpaths)
                                paths.Add(path);
                        else
                            continue;
                    }
                }

                #region search ToolPath
                // The index is the item's position in this entity's paths list and is stored as
                // ToolpathIndex for EnactChanges.
                for (int index = 0; index < paths.Count; index++)
                {
                    var obj = paths[index] as LinearToolPath;
                    // A path that is not a LinearToolPath is read as an Engraving, taking its
                    // number from Strategy.Tool instead of MainTool.
                    var eng = obj == null ? (Engraving)paths[index] : null;

                    // -1 stands for no readable tool number; OnAddingTool only allows non-negative
                    // numbers, so it never matches.
                    int alteredNumber = -1;
                    var value = obj == null ? ToolParameter.GetPropertyValue(eng.Strategy.Tool, ToolParameter.ToolNumber.Name, typeof(int)) :
                        ToolParameter.GetPropertyValue(obj.Strategy.MainTool, ToolParameter.ToolNumber.Name, typeof(int));
                    if (value != null)
                        alteredNumber = (int)value;

                    // The prepiercing tool is read only when the main tool did not match, so a
                    // path matching both is reported once.
                    if (toolNumber != alteredNumber && obj != null && obj.Strategy.PrepiercingTool != null)
                    {
                        value = ToolParameter.GetPropertyValue(obj.Strategy.PrepiercingTool, ToolParameter.ToolNumber.Name, typeof(int));
                        if (value != null)
                            alteredNumber = (int)value;
                    }

                    if (alteredNumber == toolNumber)
                    {
                        var temp = new ChangeItem();

                        resultList.Add(temp);
                        temp.SetToolNumber(toolNumber);
                        temp.SetAction(action);
                        temp.SetDescription("ToolPath " + index + " baked into " + current.EntityID + " with current tool");
                        var change = new ChangeRequest();
                        temp.SetRequest(change);
                        change.Entity = current;
                        change.ToolpathIndex = index;
                        // Toolpath matches always become Delete requests, whether the action was
                        // Delete or Edit.
                        change.Type = ChangeType.Delete;
                    }
                }
                #endregion
                #region search Engravings
                for (int index = 0; index < engravings.Count; index++)
                {
                    var eng = engravings[index];

                    int alteredNumber = -1;
                    var value = ToolParameter.GetPropertyValue(eng.Strategy.Tool, ToolParameter.ToolNumber.Name, typeof(int));
                    if (value != null)
                        alteredNumber = (int)value;

                    if (alteredNumber == toolNumber)
                    {
                        var temp = new ChangeItem();
                        resultList.Add(temp);
                        temp.SetToolNumber(toolNumber);
                        temp.SetAction(action);
                        temp.SetDescription("Engraving " + index + " baked into " + current.EntityID + " with current tool");
                        var change = new ChangeRequest();
                        temp.SetRequest(change);
                        change.Entity = current;
                        change.ToolpathIndex = index;
                        // Fill matches become ReplaceEngraving, which the Delete pruning in
                        // EnactChanges leaves in place.
                        change.Type = ChangeType.ReplaceEngraving;
                    }
                }
                #endregion
                #region search ThreadMills
                for (int index = 0; index < threadMills.Count; index++)
                {
                    var threadMill = threadMills[index];

                    int alteredNumber = -1;
                    var value = ToolParameter.GetPropertyValue(threadMill.Strategy.MainTool, ToolParameter.ToolNumber.Name, typeof(int));
                    if (value != null)
                        alteredNumber = (int)value;

                    if (alteredNumber == toolNumber)
                    {
                        var temp = new ChangeItem();
                        resultList.Add(temp);
                        temp.SetToolNumber(toolNumber);
                        temp.SetAction(action);
                        temp.SetDescription("ThreadMill " + index + " baked into " + current.EntityID + " with current tool");
                        var change = new ChangeRequest();
                        temp.SetRequest(change);
                        change.Entity = current;
                        change.ToolpathIndex = index;
                        // Thread-mill matches become ModifyThreadMill, also kept by the Delete
                        // pruning even though they share the index space with toolpaths.
                        change.Type = ChangeType.ModifyThreadMill;
                    }
                }
                #endregion
            }

            return resultList.ToArray();
        }

        /// <summary>
        /// Loads once; later scans reuse the same object, including any changes already enacted on
        /// it.
        /// </summary>
        private void LoadTemplates()
        {
            if (templates != null)
                return;
            templates = AllTemplates.LoadMasterTemplates();
        }

        /// <summary>
        /// Saves only when the templates were loaded, which happens only after a Delete or Edit
        /// scanned them.
        /// </summary>
        private void SaveTemplates()
        {
            if (templates == null)
                return;
            AllTemplates.SaveMasterTemplates();
        }

        /// <summary>
        /// Raised when the grid changes its selected object, before OnToolSelected moves the
        /// snapshot, so it checks the previously selected tool. If that tool differs from its
        /// snapshot, an Edit is recorded; if the Edit is refused, the snapshot replaces the edited
        /// tool in tools.
        /// </summary>
        private void OnSelectedObjectsChanged(object sender, EventArgs e)
        {
            if (selectedToolBackup == null || selectedToolBackup.Equals(tools[selectedToolNumber]))
                return;

            if (!ChangeRequestRelatedChange(ChangeKind.Edit, selectedToolNumber, null))
            {
                tools.Remove(selectedToolNumber);
                tools.Add(selectedToolNumber, selectedToolBackup);
            }
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            // Clearing the grid raises SelectedObjectsChanged, so an edit still pending on the
            // shown tool is recorded before anything is saved or enacted.
            propertyGrid.SelectedObject = null;
            Application.DoEvents();
            ToolChangerType.SaveToolChanger(tools);
            EnactChanges();
            // A failure in the final save is reported with the exception's type and message, and
            // the form closes either way.
            try
            {
                ToolChangerType.SaveToolChanger(tools);
                SaveTemplates();
            }
            catch (Exception ex)
            {
                string message = StringLookup.wa(-147121587) +
                    Globals.GetFullPath(StringLookup.wa(-147115489)) +
                    Environment.NewLine +
                    StringLookup.wa(-147121507) +
                    Environment.NewLine +
                    Environment.NewLine +
                    StringLookup.wa(-147121420) +
                    ex.GetType().ToString() +
                    StringLookup.wa(-147121428) +
                    ex.Message;
                MessageBoxEx.Show(message, StringLookup.wa(-147121437), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Close();
        }

        /// <summary>
        /// A failure to load the stored table is ignored and the dialog starts with an empty one.
        /// Each loaded tool is copied into tools and hooked for renames, leaving originalTools
        /// untouched for Edit comparisons.
        /// </summary>
        private void OnFormLoad(object sender, EventArgs e)
        {
            try
            {
                originalTools = ToolChangerType.GetToolChanger();
            }
            catch
            {
            }
            if (originalTools == null)
                originalTools = new Dictionary<int, ToolChangerType>();

            tools = new Dictionary<int, ToolChangerType>();
            foreach (var pair in originalTools)
            {
                var copy = new ToolChangerType(pair.Value);
                copy.ToolNameChanged += new EventHandler(OnToolNameChanged);
                tools.Add(pair.Key, copy);
                // The entry is written with FormatToolEntry so ParseToolNumber can read the key
                // back from it.
                toolList.AddValue(FormatToolEntry(pair.Key, pair.Value.ToolName));
            }

            if (toolList.Count > 0)
            {
                // Selecting the first entry raises OnToolSelected, which shows that tool and takes
                // its snapshot.
                toolList.SelectNode(0);
                toolList.Focus();
            }
        }

        private void OnHelpRequested(object sender, HelpEventArgs e)
        {
            Help.ShowHelp(this, StringLookup.wa(-147113212), HelpNavigator.KeywordIndex, StringLookup.wa(-147123671));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. It also wires the numeric sort for the list, the grid's
        /// SelectedObjectsChanged to OnSelectedObjectsChanged and OK to OnOkClick, and makes the
        /// two buttons the form's accept and cancel buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolList = new SortedListControl();
            this.propertyGrid = new PropertyGrid();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // toolList
            // 
            this.toolList.AddButtonEnabled = true;
            this.toolList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.toolList.CategoriesButtonVisible = false;
            this.toolList.DeleteButtonEnabled = true;
            this.toolList.GroupBoxText = StringLookup.wa(-147123690);
            this.toolList.Location = new Point(13, 7);
            this.toolList.Margin = new Padding(4);
            this.toolList.Name = StringLookup.wa(-147123709);
            this.toolList.Size = new Size(205, 326);
            this.toolList.StringInputDialogText = StringLookup.wa(-147123602);
            this.toolList.TabIndex = 0;
            this.toolList.UnknownCategoryName = StringLookup.wa(-147123630);
            this.toolList.ValueSortOrder += new Comparison<string>(this.CompareToolEntries);
            // 
            // propertyGrid
            // 
            this.propertyGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.propertyGrid.Location = new Point(236, 12);
            this.propertyGrid.Name = StringLookup.wa(-147123522);
            this.propertyGrid.Size = new Size(377, 324);
            this.propertyGrid.TabIndex = 1;
            this.propertyGrid.SelectedObjectsChanged += new EventHandler(this.OnSelectedObjectsChanged);
            // 
            // okButton
            // 
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.Location = new Point(446, 350);
            this.okButton.Name = StringLookup.wa(-147113026);
            this.okButton.Size = new Size(80, 22);
            this.okButton.TabIndex = 2;
            this.okButton.Text = StringLookup.wa(-147113041);
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.OnOkClick);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(532, 350);
            this.cancelButton.Name = StringLookup.wa(-147113051);
            this.cancelButton.Size = new Size(80, 22);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = StringLookup.wa(-147113070);
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // DynToolChanger2
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(625, 384);
            this.ControlBox = false;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.propertyGrid);
            this.Controls.Add(this.toolList);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = StringLookup.wa(-147123541);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = StringLookup.wa(-147123563);
            this.Load += new EventHandler(this.OnFormLoad);
            this.HelpRequested += new HelpEventHandler(this.OnHelpRequested);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// One pending request together with the tool number and ChangeKind it came from. It holds
        /// a request of one of three types, the strategy map it targets (set only for template
        /// requests), the text shown to the user, and whether EnactChanges should apply it.
        /// </summary>
        private sealed class ChangeItem
        {
            private int toolNumber;
            private ChangeKind action;
            private object request;
            private string description;
            private object strategy;
            /// <summary>
            /// Starts checked, so quick mode and unedited dialog rows are applied by default.
            /// </summary>
            private bool isChecked = true;

            public object GetStrategy()
            {
                return strategy;
            }

            public void SetStrategy(object value)
            {
                strategy = value;
            }

            [System.Diagnostics.DebuggerStepThrough]
            public bool IsChecked()
            {
                return isChecked;
            }

            [System.Diagnostics.DebuggerStepThrough]
            public void SetChecked(bool value)
            {
                isChecked = value;
            }

            [System.Diagnostics.DebuggerStepThrough]
            public string GetDescription()
            {
                return description;
            }

            [System.Diagnostics.DebuggerStepThrough]
            public void SetDescription(string value)
            {
                description = value;
            }

            [System.Diagnostics.DebuggerStepThrough]
            public object GetRequest()
            {
                return request;
            }

            [System.Diagnostics.DebuggerStepThrough]
            public void SetRequest(object value)
            {
                request = value;
            }

            [System.Diagnostics.DebuggerStepThrough]
            public ChangeKind GetAction()
            {
                return action;
            }

            [System.Diagnostics.DebuggerStepThrough]
            public void SetAction(ChangeKind value)
            {
                action = value;
            }

            [System.Diagnostics.DebuggerStepThrough]
            public int GetToolNumber()
            {
                return toolNumber;
            }

            [System.Diagnostics.DebuggerStepThrough]
            public void SetToolNumber(int value)
            {
                toolNumber = value;
            }

            /// <summary>
            /// Returns the description so the item shows its text wherever it is displayed as a
            /// string.
            /// </summary>
            public override string ToString()
            {
                return description;
            }
        }
    }
}

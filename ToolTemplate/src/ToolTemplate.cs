/*
 * A form that edits a table of named tool templates, where each template is a list of
 * ToolParameter. The constructor copies the entries of `tb.CurrentToolTypes` into the inherited
 * `Table`. The add button runs a wizard: pick a tool class, start from a preset parameter list,
 * edit it in a nested DynPropertyEditorList, then name it. A leaf node's context menu offers Edit,
 * which reopens the same nested editor on an existing template. When the form closes, the contents
 * of `Table` replace `tb.CurrentToolTypes`, and the display transformation turns each parameter
 * list into an instance of a generated type for the property grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CaldaRen;
using ArtControlLibrary;
using SettingsData.Toolpathing;

namespace ToolTemplate
{
    public class ToolTemplate : DynPropertyEditorList
    {
        /// <summary>
        /// Source and destination of the templates: read once in the constructor, then cleared and
        /// refilled from `Table` in ToolTemplate_FormClosing.
        /// </summary>
        private ToolTypes tb;

        private IContainer components = null;

        public ToolTemplate(ToolTypes table)
        {

            // Runs first so Load, FormClosing, the display transformation and the add handler are
            // wired before any entries exist; ToolTemplate_Load then calls RefreshList to show the
            // entries added below.
            InitializeComponent();
            // Attaches the per-node Edit menu, which is built lazily in
            // ToolTemplate_LeafNodeContextMenuPopup.
            LeafNodeContextMenuPopup += ToolTemplate_LeafNodeContextMenuPopup;
            tb = table;
            foreach (KeyValuePair<string, IList<ToolParameter>> kvPair in tb.CurrentToolTypes)
            {
                Table.Add(kvPair.Key, kvPair.Value);
            }
        }

        /// <summary>
        /// Handles the list's add button, which InitializeComponent wires to this method. Cancel is
        /// set at once, so the built-in add step is suppressed on every path, including the early
        /// return when the class dialog is dismissed. The new template is added to `Table` here
        /// instead, only after parameter editing and naming both succeed.
        /// </summary>
        private void ToolTemplate_NewButtonPressed(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            string[] types = { "1D (Drills, etc.)", "2D (Plasmas, etc.)", "3D (Routers, etc.)", "Print Head", "Other" };
            string toolType = types[1];
            DynListInput typeDlg = new DynListInput { Text = "Select Tool Class" };
            foreach (string type in types)
            {
                typeDlg.ListBoxMember.Items.Add(type);
            }
            if (typeDlg.ShowDialog() == DialogResult.OK)
            {
                // SelectedItem is null when OK is pressed with nothing selected; the check before
                // the switch then leaves only the name and number parameters.
                toolType = (string)typeDlg.ListBoxMember.SelectedItem;
            }
            else
            {
                return ;
            }
            List<ToolParameter> paramTypes = new List<ToolParameter>();
            paramTypes.Add(new ToolParameter(ToolParameter.ToolName));
            paramTypes.Add(new ToolParameter(ToolParameter.ToolNumber));
            // The length test keeps Substring(0, 2) in range. The two-character prefix chooses the
            // preset: "1D", "2D" and "3D" match their classes and "Pr" matches "Print Head".
            // "Other" yields "Ot", which has no case, so it keeps just ToolName and ToolNumber.
            if (toolType != null && toolType.Length > 1)
            {
                switch (toolType.Substring(0, 2))
                {
                    case "3D":
                        paramTypes.Add(new ToolParameter(ToolParameter.CutWidth));
                        paramTypes.Add(new ToolParameter(ToolParameter.Depth));
                        paramTypes.Add(new ToolParameter(ToolParameter.XYFeedRate));
                        paramTypes.Add(new ToolParameter(ToolParameter.ZFeedRate));
                        paramTypes.Add(new ToolParameter(ToolParameter.MaxZFeedRate));
                        paramTypes.Add(new ToolParameter(ToolParameter.Dwell));
                        paramTypes.Add(new ToolParameter(ToolParameter.SpindleSpeed));
                        paramTypes.Add(new ToolParameter(ToolParameter.NumberOfPasses));
                        paramTypes.Add(new ToolParameter(ToolParameter.ContinuousSpiral));
                        paramTypes.Add(new ToolParameter(ToolParameter.Overburn));
                        // Indices count from the two common entries: 0 is name, 1 is number, then
                        // CutWidth is 2 through Overburn at 11. Reordering the adds above would
                        // rename the wrong parameter.
                        paramTypes[11].DisplayName = "Overcut / Undercut";
                        paramTypes.Add(new ToolParameter(ToolParameter.RampLeadin));
                        paramTypes.Add(new ToolParameter(ToolParameter.ReverseDirection));
                        paramTypes.Add(new ToolParameter(ToolParameter.HasLeadin));
                        paramTypes.Add(new ToolParameter(ToolParameter.SharpCorners));
                        paramTypes.Add(new ToolParameter(ToolParameter.MaxCornerLength));
                        paramTypes.Add(new ToolParameter(ToolParameter.PrepierceOffset));
                        break;
                    case "2D":
                        paramTypes.Add(new ToolParameter(ToolParameter.CutWidth));
                        paramTypes.Add(new ToolParameter(ToolParameter.ArcVolts));
                        paramTypes.Add(new ToolParameter(ToolParameter.XYFeedRate));
                        paramTypes.Add(new ToolParameter(ToolParameter.PierceDelay));
                        paramTypes.Add(new ToolParameter(ToolParameter.PierceHeight));
                        paramTypes.Add(new ToolParameter(ToolParameter.Overburn));
                        paramTypes.Add(new ToolParameter(ToolParameter.HasLeadin));
                        paramTypes.Add(new ToolParameter(ToolParameter.SharpCorners));
                        paramTypes.Add(new ToolParameter(ToolParameter.MaxCornerLength));
                        paramTypes.Add(new ToolParameter(ToolParameter.PrepierceOffset));
                        break;
                    case "1D":
                        paramTypes.Add(new ToolParameter(ToolParameter.CutWidth));
                        // Index 2 is CutWidth, the first entry after name and number. The same
                        // holds for the later renames: 7 is SpindleSpeed, 8 is NumberOfPasses and
                        // 9 is RedrawHeight, counted in add order.
                        paramTypes[2].DisplayName = "Drill Diameter";
                        paramTypes.Add(new ToolParameter(ToolParameter.Depth));
                        paramTypes.Add(new ToolParameter(ToolParameter.ZFeedRate));
                        paramTypes.Add(new ToolParameter(ToolParameter.MaxZFeedRate));
                        paramTypes.Add(new ToolParameter(ToolParameter.Dwell));
                        paramTypes.Add(new ToolParameter(ToolParameter.SpindleSpeed));
                        paramTypes[7].DisplayName = "Drill RPM";
                        paramTypes.Add(new ToolParameter(ToolParameter.NumberOfPasses));
                        paramTypes[8].DisplayName = "Number of Pecks";
                        paramTypes.Add(new ToolParameter(ToolParameter.RedrawHeight));
                        paramTypes[9].DisplayName = "Peck Retract Distance";
                        paramTypes.Add(new ToolParameter(ToolParameter.PrepierceOffset));
                        paramTypes.Add(new ToolParameter(ToolParameter.IsDrillingTool));
                        break;
                    case "Pr":
                        paramTypes.Add(new ToolParameter(ToolParameter.CutWidth));
                        // CutWidth is reused as the text height for print heads and is given a
                        // default of 3.0.
                        paramTypes[2].DisplayName = "Text Height";
                        paramTypes[2].Description = "Height of capital letters";
                        paramTypes[2].CanHaveDefault = true;
                        paramTypes[2].DefaultD = 3.0;
                        paramTypes.Add(new ToolParameter(ToolParameter.XYFeedRate));
                        paramTypes.Add(new ToolParameter(ToolParameter.TextWidthRatio));
                        paramTypes.Add(new ToolParameter(ToolParameter.ExtraSpaces));
                        paramTypes.Add(new ToolParameter(ToolParameter.PrinterText));
                        break;
                }
            }
            // Counter shared by every closure below. Preset entries take 1..n, and anything added
            // later continues from n+1. For example, the 3D preset has 18 entries, so the first
            // added parameter gets 19.
            int propertyCount = 1;
            DynPropertyEditorList dlg = new DynPropertyEditorList ();
            foreach (ToolParameter param in paramTypes)
            {
                param.SequenceNumber = propertyCount++;
                // These subscriptions are made on the instances in paramTypes; dlg.Table receives
                // copies built from them in the loop further down.
                param.ParameterChanged += delegate { dlg.RefreshPropertyGrid(); };
            }
            dlg.Text = "Parameter Types";
            dlg.ElementType = typeof(ToolParameter);
            // For elements the editor creates itself (reached when only "Other Parameter" is
            // chosen below): the element takes the name the editor supplies, the next sequence
            // number and a grid refresh on change.
            dlg.ElementCreated += delegate(object localSender, ElementCreatedEventArgs localE) 
            {
                ((ToolParameter)localE.Element).Name = localE.Name;
                ((ToolParameter)localE.Element).SequenceNumber = propertyCount++;
                ((ToolParameter)localE.Element).ParameterChanged += delegate { dlg.RefreshPropertyGrid(); };
            };
            // Orders the editor's entries by SequenceNumber: presets in the order added above,
            // then additions in the order they were made.
            dlg.ValueSortOrder += delegate(string param1, string param2) 
            {
                return ((ToolParameter)dlg.Table[param1]).SequenceNumber.CompareTo(((ToolParameter)dlg.Table[param2]).SequenceNumber); 
            };
            foreach (ToolParameter paramType in paramTypes)
            {
                dlg.Table.Add(paramType.Name, new ToolParameter(paramType));
            }
            dlg.RefreshList();
            // Maps Name to every public static ToolParameter field on ToolParameter; these are the
            // predefined parameters offered by the add button. Dictionary.Add throws if two fields
            // share a Name.
            Dictionary<string, ToolParameter> otherDefaultParameters = new Dictionary<string, ToolParameter > ();
            foreach (System.Reflection.FieldInfo fi in typeof(ToolParameter).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public))
            {
                if (fi.FieldType == typeof(ToolParameter))
                {
                    ToolParameter param = (ToolParameter)fi.GetValue(null);
                    otherDefaultParameters.Add(param.Name, param);
                }
            }
            // The nested add button offers a multi-select list of predefined parameters not yet in
            // the editor, plus "Other Parameter". Each predefined pick is added as a copy with the
            // next sequence number, and Cancel is set so the editor's own add does not also run.
            // If only "Other Parameter" is picked, Cancel stays as received and the editor's own
            // creation path (ElementCreated) proceeds. Dismissing the list cancels.
            dlg.AddButtonPressed += delegate(object localSender, CancelEventArgs localE) 
            {
                DynListInput dli = new DynListInput();
                dli.Text = "Select a Parameter";
                dli.ListBoxMember.SelectionMode = SelectionMode.MultiExtended;
                foreach (string defName in otherDefaultParameters.Keys)
                {
                    if (!dlg.Table.ContainsKey(defName))
                    {
                        dli.ListBoxMember.Items.Add(defName);
                    }
                }
                dli.ListBoxMember.Items.Add("Other Parameter");
                if (dli.ShowDialog() == DialogResult.OK)
                {
                    foreach (object o in dli.ListBoxMember.SelectedItems)
                    {
                        string selectedParam = (string)o;
                        if (selectedParam != "Other Parameter")
                        {
                            localE.Cancel = true;
                            ToolParameter param = new ToolParameter(otherDefaultParameters[selectedParam]);
                            // A copy of the instance from the static field is inserted.
                            dlg.Table.Add(param.Name, param);
                            param.SequenceNumber = propertyCount++;
                            param.ParameterChanged += delegate { dlg.RefreshPropertyGrid(); };
                            dlg.RefreshList();
                        }
                    }
                }
                else
                {
                    localE.Cancel = true;
                }
                dli.Dispose();
            };
            // On any close that is not a cancel, the editor's parameters are checked. The dialog
            // stays open only if warnings exist and the user then picks Cancel; with no warnings,
            // the equivalence report is not shown either.
            dlg.FormClosing += delegate(object localSender, FormClosingEventArgs localEventArgs) 
            {
                // if they are cancelling, don't worry about anything
                if (!((DynPropertyEditorList)localSender).CancelPressed)
                {
                    // first generate warnings
                    List<ToolParameter> tempParams = new List<ToolParameter>();
                    foreach (object param in ((DynPropertyEditorList)localSender).Table.Values)
                    {
                        tempParams.Add((ToolParameter)param);
                    }
                    IList<string> warnings = ToolTypeBuilder.GenerateWarnings(tempParams);
                    if (warnings.Count > 0)
                    {
                        StringBuilder sb = new StringBuilder("The following warnings have been generated:");
                        sb.Append(Environment.NewLine);
                        foreach (string warning in warnings)
                        {
                            sb.Append(warning);
                            sb.Append(Environment.NewLine);
                        }
                        // Compares templates already in this form's Table; the template being
                        // built is not in it yet, so it is not part of this report.
                        sb.Append(CheckForEquivalentTemplates());
                        sb.Append("Do you want to continue?");
                        if (MessageBox.Show(sb.ToString(), "Warning!",
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                        {
                            localEventArgs.Cancel = true;
                        }
                    }
                }
            };

            // Any result other than Cancel goes on to naming.
            if (dlg.ShowDialog() != DialogResult.Cancel)
            {
                DynStringInput strDlg = new DynStringInput ();
                strDlg.ErrorMessage = "This name already exists. Please choose a different name.";
                strDlg.Text = "New Tool Type Name";
                strDlg.Validating += delegate(object localSender, CancelEventArgs localE) 
                {
                    // `sender` is this ToolTemplate, the raiser of the add event. A name already
                    // present in its Table fails validation.
                    localE.Cancel = ((DynPropertyEditorList)sender).Table.ContainsKey(strDlg.Value);
                };
                strDlg.ShowDialog();
                if (strDlg.DialogResult == DialogResult.OK)
                {
                    string name = strDlg.Value;
                    List<ToolParameter> newParameters = new List<ToolParameter>();
                    foreach (object value in dlg.Table.Values)
                    {
                        newParameters.Add((ToolParameter)value);
                    }
                    DynPropertyEditorList sendingList = sender as DynPropertyEditorList;
                    // Stores the new list under the chosen name and redraws the tree so it
                    // appears.
                    sendingList.Table.Add(name, newParameters);
                    sendingList.RefreshList();
                }
            }
            dlg.Dispose();
        }

        /// <summary>
        /// Compares each template against every template seen before it, so each equivalent pair is
        /// reported once, with the later key first. For example, with A, B and C where A matches C,
        /// the report is "Types C and A are equivalent…". Values that are not parameter lists are
        /// skipped. Returns an empty string when nothing matches.
        /// </summary>
        private string CheckForEquivalentTemplates()
        {
            StringBuilder equivalentTemplateSb = new StringBuilder();
            List<KeyValuePair<string, IList<ToolParameter>>> tempList = new List<KeyValuePair<string, IList<ToolParameter>>>();
            foreach (KeyValuePair<string, object> kvPair in Table)
            {
                IList<ToolParameter> currentTypeList = kvPair.Value as IList<ToolParameter>;
                if (currentTypeList != null)
                {
                    foreach (KeyValuePair<string, IList<ToolParameter>> previousKvPair in tempList)
                    {
                        if (ToolTypeBuilder.EquivalentTemplates(currentTypeList, previousKvPair.Value))
                        {
                            equivalentTemplateSb.Append(string.Format("Types {0} and {1} are equivalent. Some operations will ignore one of them.",
                                kvPair.Key, previousKvPair.Key));
                            equivalentTemplateSb.Append(Environment.NewLine);
                        }
                    }
                    tempList.Add(new KeyValuePair<string, IList<ToolParameter>>(kvPair.Key, currentTypeList));
                }
            }
            return equivalentTemplateSb.ToString(); 
        }

        /// <summary>
        /// Values that are not parameter lists pass through unchanged. A list becomes a type built
        /// by ToolTypeBuilder, and an instance of that type is returned. Activator.CreateInstance
        /// needs a public parameterless constructor on that type and throws MissingMethodException
        /// otherwise.
        /// </summary>
        private object ToolTemplate_ObjectDisplayTranformation(object value)
        {
            IList<ToolParameter> templates = value as IList<ToolParameter>;
            if (templates == null)
            {
                return value;
            }
            Type tempType = ToolTypeBuilder.GenerateToolType(templates, true, 1);
            return Activator.CreateInstance(tempType);
        }

        /// <summary>
        /// Runs on every close of this form: `tb.CurrentToolTypes` is emptied, then refilled with
        /// every entry of `Table`. Each value must be an IList&lt;ToolParameter&gt;, or the cast
        /// throws InvalidCastException.
        /// </summary>
        private void ToolTemplate_FormClosing(object sender, FormClosingEventArgs e)
        {
            tb.CurrentToolTypes.Clear();
            foreach (KeyValuePair<string, object> kvPair in Table)
            {
                tb.CurrentToolTypes.Add(kvPair.Key, (IList<ToolParameter>)kvPair.Value);
            }
        }

        private void ToolTemplate_Load(object sender, EventArgs e)
        {
            RefreshList();
        }

        /// <summary>
        /// The menu is filled only while it is empty, so repeated pop-ups on the same node never
        /// add a second Edit item. The node text is the template's key, and its value must be a
        /// List&lt;ToolParameter&gt; for the cast to succeed; that list is captured once here for
        /// every later Edit.
        /// </summary>
        void ToolTemplate_LeafNodeContextMenuPopup(TreeNode treeNode)
        {
            if (treeNode.ContextMenu.MenuItems.Count == 0)
            {
                string templateName = treeNode.Text;
                List<ToolParameter> paramList = (List<ToolParameter>)Table[templateName];
                // Repeats the nested editor from the add wizard, starting from this template's
                // current parameters. The template's own entries are renumbered 1..n in list
                // order, so additions sort after them.
                treeNode.ContextMenu.MenuItems.Add("Edit", delegate(object localSender, EventArgs localE)
                {
                    int propertyCount = 1;
                    DynPropertyEditorList dlg = new DynPropertyEditorList ();
                    foreach (ToolParameter paramType in paramList)
                    {
                        paramType.SequenceNumber = propertyCount++;
                        paramType.ParameterChanged += delegate { dlg.RefreshPropertyGrid(); };
                    }
                    dlg.Text = "Parameter Types";
                    dlg.ElementType = typeof(ToolParameter);
                    dlg.ElementCreated += delegate(object localLocalSender, ElementCreatedEventArgs localLocalE) 
                    {
                        ((ToolParameter)localLocalE.Element).Name = localLocalE.Name;
                        ((ToolParameter)localLocalE.Element).SequenceNumber = propertyCount++;
                        ((ToolParameter)localLocalE.Element).ParameterChanged += delegate { dlg.RefreshPropertyGrid(); };
                    };
                    dlg.ValueSortOrder += delegate(string param1, string param2) 
                    {
                        return ((ToolParameter)dlg.Table[param1]).SequenceNumber.CompareTo(((ToolParameter)dlg.Table[param2]).SequenceNumber); 
                    };
                    foreach (ToolParameter paramType in paramList)
                    {
                        // The editor works on copies, so the stored template changes only when the
                        // dialog closes without Cancel.
                        dlg.Table.Add(paramType.Name, new ToolParameter (paramType));
                    }
                    dlg.RefreshList();
                    Dictionary<string, ToolParameter> otherDefaultParameters = new Dictionary<string, ToolParameter > ();
                    foreach (System.Reflection.FieldInfo fi in typeof(ToolParameter).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public))
                    {
                        if (fi.FieldType == typeof(ToolParameter))
                        {
                            ToolParameter param = (ToolParameter)fi.GetValue(null);
                            otherDefaultParameters.Add(param.Name, param);
                        }
                    }
                    dlg.AddButtonPressed += delegate(object localLocalSender, CancelEventArgs localLocalE)
                    {
                        DynListInput dli = new DynListInput();
                        dli.Text = "Select a Parameter";
                        dli.ListBoxMember.SelectionMode = SelectionMode.MultiExtended;
                        foreach (string defName in otherDefaultParameters.Keys)
                        {
                            if (!dlg.Table.ContainsKey(defName))
                            {
                                dli.ListBoxMember.Items.Add(defName);
                            }
                        }
                        dli.ListBoxMember.Items.Add("Other Parameter");
                        if (dli.ShowDialog() == DialogResult.OK)
                        {
                            foreach (object o in dli.ListBoxMember.SelectedItems)
                            {
                                string selectedParam = (string)o;
                                if (selectedParam != "Other Parameter")
                                {
                                    localLocalE.Cancel = true;
                                    ToolParameter param = new ToolParameter(otherDefaultParameters[selectedParam]);
                                    dlg.Table.Add(param.Name, param);
                                    param.SequenceNumber = propertyCount++;
                                    param.ParameterChanged += delegate { dlg.RefreshPropertyGrid(); };
                                    dlg.RefreshList();
                                }
                            }
                        }
                        else
                        {
                            localLocalE.Cancel = true;
                        }
                        dli.Dispose();
                    };
                    dlg.FormClosing += delegate(object localLocalSender, FormClosingEventArgs localEventArgs)
                    {
                        // if they are cancelling, don't worry about anything
                        if (!((DynPropertyEditorList)localLocalSender).CancelPressed)
                        {
                            // first generate warnings
                            List<ToolParameter> tempParams = new List<ToolParameter>();
                            foreach (object param in ((DynPropertyEditorList)localLocalSender).Table.Values)
                            {
                                tempParams.Add((ToolParameter)param);
                            }
                            IList<string> warnings = ToolTypeBuilder.GenerateWarnings(tempParams);
                            if (warnings.Count > 0)
                            {
                                StringBuilder sb = new StringBuilder("The following warnings have been generated:");
                                sb.Append(Environment.NewLine);
                                foreach (string warning in warnings)
                                {
                                    sb.Append(warning);
                                    sb.Append(Environment.NewLine);
                                }
                                sb.Append(CheckForEquivalentTemplates());
                                sb.Append("Do you want to continue?");
                                if (MessageBox.Show(sb.ToString(), "Warning!",
                                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                                {
                                    localEventArgs.Cancel = true;
                                }
                            }
                        }
                    };
                    if (dlg.ShowDialog() != DialogResult.Cancel)
                    {
                        // The captured list is cleared and refilled in place, so `Table` and this
                        // menu's handler keep referring to the same object for the next Edit.
                        // Assigning it back to `Table[templateName]` stores that same reference.
                        paramList.Clear();
                        foreach (object param in dlg.Table.Values)
                        {
                            paramList.Add((ToolParameter)param);
                        }
                        Table[templateName] = paramList;
                        RefreshList();
                    }
                    dlg.Dispose();
                });
            }
        }

        /// <summary>
        /// Disposes the designer container when one was created, then lets the base form release
        /// its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets size, DPI scaling and captions, then wires Load, FormClosing, the display
        /// transformation and the add button to this class's handlers. SuspendLayout and
        /// ResumeLayout(false) apply the settings as one batch without forcing a layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            CategoryNamesVisible = true;
            ClientSize = new Size(622, 379);
            Name = "ToolTemplate";
            Text = "Tool Templates";
            Load += new EventHandler(ToolTemplate_Load);
            FormClosing += new FormClosingEventHandler(ToolTemplate_FormClosing);
            ObjectDisplayTranformation += new CaldaRen.DelegateTypes.OneToOne(ToolTemplate_ObjectDisplayTranformation);
            AddButtonPressed += new EventHandler<CancelEventArgs>(ToolTemplate_NewButtonPressed);
            ResumeLayout(false);
        }
    }
}

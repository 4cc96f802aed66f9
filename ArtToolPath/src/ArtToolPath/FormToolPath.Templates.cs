/*
 * Handles the toolpath module's side of the host's command strings, opens the toolpath template
 * dialogs, and moves leadins so they face a chosen compass direction. Execute splits each command
 * string, passes commands meant for other modules back to the MDI parent, and sends toolpath
 * commands to the methods below. EditTemplate and ShowTemplateForm open either DynTemplateForm2 or
 * DynEngravingForm, depending on the template category, using a templateMap field that stays
 * cached between calls. Leadin reset works through the selection in parallel: each shape is split
 * into components and holes, the extreme point in the chosen direction is found, and the nearest
 * valid leadin there is moved. ApplyToolPathing runs the whole sequence in order: dialog,
 * toolpathing, leadin reset to SW, then clearing the mode.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.DirectX;
using Qios.DevSuite.Components;
using Qios.DevSuite.Components.Ribbon;
using CaldaRen;
using ArtDataSet;
using ArtDisplay;
using ArtGeometry;
using ArtMessageBox;
using SettingsData;
using SettingsData.Engraving;
using SettingsData.Toolpathing;
using DataTools;
using ArtControlLibrary;
using System.Threading;



namespace ArtToolPath
{
    public partial class FormToolPath : Form
    {
        /// <summary>
        /// Finds the toolpathing template and pops up the dialog.  Usually returns null unless specifically set to return
        /// the template name (used when all we want is the template name)
        /// </summary>
        /// <param name="category">Must be a machining category</param>
        /// <param name="name">"&lt;None&gt;" or the name of a template.  If "&lt;None&gt;", the first template of the given
        /// category is opened</param>
        /// <param name="flipSafetyValues">If true the master template list is reloaded before searching</param>
        /// <param name="geometryNameToOverwrite">If not null, the new values will overwrite an existing geometry name</param>
        /// <param name="machineConfigurationName">If not null or empty the strategy will try to put the passed name into the 
        /// MachineConfigurationName property of the first (main) tool. You generally need to set this to get the tool to work in
        /// the toolpath correctly.</param>
        /// <param name="maxStepOverride">If not null sets the max step for the first/main tool</param>
        /// <returns>The toolpath template name or null if there was an error or the user hit cancel</returns>
        private string EditTemplate(TemplateCategory category, string name, bool flipSafetyValues, string geometryNameToOverwrite,
            string machineConfigurationName, double? maxStepOverride)
        {
            // Stays null on cancel, on error, and for categories whose dialog result is not read,
            // so callers can treat null as "nothing chosen".
            string returnVal = null;

            // templateMap is a field that keeps the machining templates between calls. Later calls
            // reuse the same list, so templates added to the master list are not seen until a
            // reload is requested here.
            if (templateMap == null || flipSafetyValues)
            {
                templateMap = new List<TemplateMapItem>(AllTemplates.LoadMasterTemplates().GetMachiningTemplates());
            }

            if (templateMap != null)
            {
                // "<None>" is matched exactly and case-sensitively. It picks the first template in
                // list order whose Category equals the requested one, whatever its name.
                if (name == "<None>")
                {
                    // List.Find returns the first item the predicate accepts, or null when none
                    // match.
                    TemplateMapItem tm = templateMap.Find(delegate(TemplateMapItem tmp)
                    {
                        return (tmp.Category == category);
                    });

                    if (tm != null)
                    {
                        // The template name passed is null here. The single geometry name to
                        // overwrite, if given, is wrapped in a one-item list, and null is passed
                        // when there is none.
                        using (DynTemplateForm2 dynForm = new DynTemplateForm2(this,
                                                                    ToolpathDialogType.EditTemplate,
                                                                    null,
                                                                    geometryNameToOverwrite != null ? new List<string>
                                                                                                          {
                                                                                                              geometryNameToOverwrite
                                                                                                          }:null,
                                                                    machineConfigurationName,
                                                                    maxStepOverride))
                        {
                            // The template must be a ToolpathingStrategy here, or the cast throws
                            // InvalidCastException.
                            ToolpathingStrategy ts = (ToolpathingStrategy) tm.Template;
                            object mainTool = ts.MainTool;

                            // The dialog receives a new strategy built from the template rather
                            // than the instance held in templateMap.
                            dynForm.CurrentStrategy = new ToolpathingStrategy(ts);
                            // Each flag is true only for its own category, so at most one of the
                            // four is set. For PlasmaOrRouting all four stay false. The same four
                            // values are also copied onto the form itself below.
                            dynForm.CurrentStrategy.TextToolPathing = tm.Category == TemplateCategory.Text;
                            dynForm.CurrentStrategy.DrillPointToolPathing = tm.Category == TemplateCategory.Drills;
                            dynForm.CurrentStrategy.CentreLineEngraving = tm.Category == TemplateCategory.Centreline;
                            dynForm.CurrentStrategy.ThreadMilling = (tm.Category == TemplateCategory.ThreadMilling);
                            dynForm.TextToolPathing = tm.Category == TemplateCategory.Text;
                            dynForm.DrillToolPathing = tm.Category == TemplateCategory.Drills;
                            dynForm.CentrelineEngraving = tm.Category == TemplateCategory.Centreline;
                            dynForm.ThreadMilling = (tm.Category == TemplateCategory.ThreadMilling);

                            // With opacity zero the modal dialog runs without being visible on
                            // screen, but it still blocks until it is closed.
                            dynForm.Opacity = 0;
                            DialogResult dr = dynForm.ShowDialog(ActiveForm);
                            // On OK a null EditedTemplateName becomes an empty string. This keeps
                            // a successful OK (non-null) distinct from cancel (null).
                            if (dr == DialogResult.OK)
                                returnVal = dynForm.EditedTemplateName == null ? string.Empty : dynForm.EditedTemplateName;
                        }
                        // Returning here skips the search by name below, so "<None>" is never also
                        // looked up as a literal template name on this path.
                        return (returnVal);
                    }
                    else
                    {
                        // No template of the category exists. The error is shown for every
                        // category except PlasmaOrRouting. Execution then falls through to the
                        // name search below, which looks for a template literally named "<None>".
                        if (category != TemplateCategory.PlasmaOrRouting)
                        {
                            // The category is turned into its display category, and that
                            // category's description text is used in the message.
                            MessageBoxEx.Show(string.Format("No {0} template found",
                                                            Enum<TemplateCategoryDisplay>.Description(
                                                                TemplateCategories.GetDisplayCategoryFromCategory(
                                                                    category))), "Error");
                        }
                    }
                }

                // Exact, case-sensitive match on Name. The first template in list order with that
                // name wins if names are duplicated.
                TemplateMapItem tm2 = templateMap.Find(delegate(TemplateMapItem tmp)
                {
                    return (tmp.Name == name);
                });

                if (tm2 != null)
                {
                    // Only these categories set the return value, and only when the dialog closes
                    // with OK. Engraving templates and every other category return null.
                    if (tm2.Category == TemplateCategory.PlasmaOrRouting || tm2.Category == TemplateCategory.Drills ||
                        tm2.Category == TemplateCategory.Text || tm2.Category == TemplateCategory.ThreadMilling ||
                        tm2.Category == TemplateCategory.Centreline)
                    {

                        // Unlike the "<None>" path, the template name is passed to the dialog, and
                        // the dialog is shown at normal opacity.
                        using (DynTemplateForm2 dynForm = new DynTemplateForm2(this,
                                                                    ToolpathDialogType.EditTemplate,
                                                                    name,
                                                                    geometryNameToOverwrite != null ? new List<string>
                                                                                                          {
                                                                                                              geometryNameToOverwrite
                                                                                                          }:null,
                                                                    machineConfigurationName,
                                                                    maxStepOverride))
                        {
                            // Same cast rule as above: the template must be a ToolpathingStrategy.
                            ToolpathingStrategy ts = (ToolpathingStrategy) tm2.Template;
                            //if there is no tool defined throw this up and get out
                            if (ts.MainTool == null)
                            {
                                // A template without a main tool is reported and the dialog is
                                // never shown, so the method returns null.
                                MessageBoxEx.Show(string.Format("The template for \"{0}\" is invalid.  No tool defined.", name));
                                returnVal = null;
                            }
                            else
                            {
                                // Only the form flags are set on this path. The strategy's own
                                // TextToolPathing and similar flags keep the values stored in the
                                // template.
                                dynForm.CurrentStrategy = new ToolpathingStrategy(ts);
                                dynForm.TextToolPathing = tm2.Category == TemplateCategory.Text;
                                dynForm.DrillToolPathing = tm2.Category == TemplateCategory.Drills;
                                dynForm.CentrelineEngraving = tm2.Category == TemplateCategory.Centreline;
                                dynForm.ThreadMilling = (tm2.Category == TemplateCategory.ThreadMilling);
                                // Here EditedTemplateName is returned as is, so an OK can still
                                // produce null if the dialog set no name.
                                if (dynForm.ShowDialog(ActiveForm) == DialogResult.OK)
                                    returnVal = dynForm.EditedTemplateName;
                            }
                        }
                    }
                    else if (tm2.Category == TemplateCategory.Fills || tm2.Category == TemplateCategory.DiamondCut)
                    {
                        // Fills maps to EngravingType.Ordinary. Every other category reaching this
                        // branch (only DiamondCut) maps to EngravingType.DiamondCut.
                        using (DynEngravingForm dynForm = new DynEngravingForm(this,
                                                          tm2.Category == TemplateCategory.Fills ? EngravingType.Ordinary : EngravingType.DiamondCut,
                                                           ToolpathDialogType.EditTemplate,
                                                           name,
                                                           geometryNameToOverwrite != null ? new List<string>{
                                                                                     geometryNameToOverwrite}:null,
                                                         machineConfigurationName,
                                                         maxStepOverride))
                        {
                            // Engraving templates must hold an EngravingStrategy, otherwise this
                            // cast throws.
                            EngravingStrategy es = (EngravingStrategy)tm2.Template;

                            if (es.Tool == null)
                            {
                                // A missing tool is reported the same way as for machining
                                // templates, and the dialog is not shown.
                                MessageBoxEx.Show(string.Format("The template for \"{0}\" is invalid.  No tool defined.", name));
                                returnVal = null;
                            }
                            else
                            {
                                dynForm.CurrentStrategy = new EngravingStrategy(es);
                                // The dialog result is not read, so this branch always ends with
                                // returnVal still null.
                                dynForm.ShowDialog(ActiveForm);
                            }
                        }
                    }
                }
                else
                {
                    // No template carries the given name. The message shows the name so a macro
                    // author can correct it, and the method returns null.
                    MessageBoxEx.Show(string.Format("There is no toolpath template called {0}.\nPlease set the template name in the macro to match one of the templates in your list.", name),
                            "Error");
                }
            }
            // Reached after every path except the early "<None>" return.
            return (returnVal);
        }

        /// <summary>
        /// Opens the toolpath dialog with the panel and tab show depending on the toolpath category
        /// </summary>
        private void ShowTemplateForm(TemplateCategory category, string name, string machineConfigurationName, double? maxStepOverride)
        {
            // Starts a new template rather than editing one, so the dialog gets no template name.
            // The name argument is passed as the one-item geometry list, and null gives no list.
            // Categories outside both branches open nothing.
            if (category == TemplateCategory.Centreline || category == TemplateCategory.Drills ||
                category == TemplateCategory.Text || category == TemplateCategory.PlasmaOrRouting || category == TemplateCategory.ThreadMilling)
            {
                using (DynTemplateForm2 dynForm = new DynTemplateForm2(this,
                                                                 ToolpathDialogType.NewTemplate, null, name != null ? new List<string>{
                                                                                         name}:null,
                                                                 machineConfigurationName,
                                                                 maxStepOverride))
                {
                    // Text, Drills, Centreline and ThreadMilling each set their own flag.
                    // PlasmaOrRouting leaves all four false, which gives the plain toolpathing
                    // dialog.
                    dynForm.TextToolPathing = category == TemplateCategory.Text;
                    dynForm.DrillToolPathing = category == TemplateCategory.Drills;
                    dynForm.CentrelineEngraving = category == TemplateCategory.Centreline;
                    dynForm.ThreadMilling=(category==TemplateCategory.ThreadMilling);

                    dynForm.ShowDialog(ActiveForm);
                }
            }
            else if (category == TemplateCategory.Fills || category == TemplateCategory.DiamondCut)
            {
                // Fills opens as ordinary engraving, and DiamondCut as diamond-cut engraving.
                using (DynEngravingForm dynForm = new DynEngravingForm(this,
                                                                       category == TemplateCategory.Fills ? EngravingType.Ordinary : EngravingType.DiamondCut,
                                                                 ToolpathDialogType.NewTemplate, null, name != null ? new List<string>{
                                                                                         name}:null,
                                                                 machineConfigurationName,
                                                                 maxStepOverride))
                {
                    dynForm.ShowDialog(ActiveForm);
                }
            }
        }

        /// <summary>
        /// Returns a value only for query-style commands (GETCONFIG and the template launchers) and
        /// null for everything else. Command is the target module, Cmd the verb, and param the
        /// arguments, all produced by ProcessCommand from the raw string.
        /// </summary>
        public object Execute(string cmd)
        {
            string Command, Cmd;
            string[] param;
            DataTools.Methods.ProcessCommand(cmd, out Command, out Cmd, out param);

            // A null Command is handled here as a toolpath command. Any other module name sends
            // the unchanged raw string to the MDI parent through HostGetMethodFive, and nothing is
            // handled locally.
            if (Command != null && Command.ToUpper() != "TOOLPATH")
            {
                HostGetMethodFive.Invoke(MdiParent, new object[] { cmd });
                return null;
            }

            // Upper-casing and trimming make the verb match case-insensitively and ignore
            // surrounding spaces, so " toolpath " selects the TOOLPATH case.
            Cmd = Cmd.ToUpper();
            Cmd = Cmd.Trim();
            switch (Cmd)
            {
                // Clears the current mode and turns off the cut-order display. The menu item, the
                // ribbon item and the 3D view are all turned off together so they stay in step.
                case "RESETGEOCHK":
                case "TOOLPATHGEOOFF":
                    ClearMode();
                    cutOrderMenuItem.Checked = false;
                    cutOrderRibbonItem.Checked = false;
                    DisplayForm.Art3D.ShowCutOrder = false;
                    break;
                case "GETCONFIG":
                    // Returns the machine configuration name stored in the application settings.
                    return Properties.Settings.Default.CurrentMachineConfiguration;
                case "TOOLPATH":
                    ToggleLinkMode();
                    break;
                case "LAUNCHTOOLPATH":
                case "TOOLPATHSELECTIONBYUSINGTEMPLATE":
                    // Needs exactly two arguments. bool.Parse accepts only "True" or "False" in
                    // any case and throws FormatException on anything else.
                    if (param.Length == 2)
                    {
                        string tempOption = param[0];
                        bool keepViewOpen = bool.Parse(param[1]);
                        ApplyTemplate(tempOption, keepViewOpen);
                    }
                    break;
                case "LAUNCHTOOLPATHTEMPLATE":
                    // Arguments are template name, category name, reload flag, geometry name and
                    // machine name. An optional sixth argument is the max step. double.Parse uses
                    // the current culture, so "2,5" or "2.5" is read according to the locale.
                    if (param.Length >= 5)
                    {
                        string templateName = param[0];
                        string categoryName = param[1];

                        bool flipSafetyValues = bool.Parse(param[2]);

                        string geometryNameToOverwrite = param[3];
                        string machineName = param[4];

                        double? maxStepOverride = null;
                        if (param.Length > 5 && param[5] != null)
                        {
                            maxStepOverride = double.Parse(param[5]);
                        }
                        return ParseAndApplyTemplate(templateName, categoryName, flipSafetyValues, geometryNameToOverwrite,
                            machineName, maxStepOverride);
                    }
                    break;
                case "LAUNCHNEWTOOLPATHTEMPLATE":
                    // The category is fixed to PlasmaOrRouting. Passing "<None>" as the first
                    // argument opens the first PlasmaOrRouting template, and the result of
                    // EditTemplate is returned to the caller.
                    if (param.Length >= 4)
                    {
                        string nameOrOverwrite = param[0];

                        bool flipSafetyValues = bool.Parse(param[1]);

                        string geometryNameToOverwrite = param[2];
                        string machineName = param[3];

                        double? maxStepOverride = null;
                        if (param.Length > 4 && param[4] != null)
                        {
                                maxStepOverride = double.Parse(param[4]);
                        }
                        return EditTemplate(TemplateCategory.PlasmaOrRouting, nameOrOverwrite, flipSafetyValues, geometryNameToOverwrite, 
                            machineName, maxStepOverride);
                    }
                    break;
                case "LAUNCHTOOLPATHTEMPLATECATEGORY":
                    // Needs exactly four arguments. The first is the integer value of
                    // TemplateCategory, cast without checking, so a number with no matching branch
                    // in ShowTemplateForm opens nothing.
                    if (param.Length == 4)
                    {
                        TemplateCategory intCat = (TemplateCategory)int.Parse(param[0]);
                        string newGeoName = param[1];
                        string newMachineConfigurationName = param[2];
                        double? maxStepOverride = null;
                        if (param[3] != null)
                        {
                            maxStepOverride = double.Parse(param[3]);
                        }
                        ShowTemplateForm(intCat, newGeoName, newMachineConfigurationName, maxStepOverride);
                    }
                    break;
                // Runs normal (non-centreline) toolpathing on the selection, then reactivates the
                // host's select tool.
                case "TOOLPATHSELECTEDENTITIES":
                case "MNUDRAWTOOLPATHING_CLICK()":
                    ActivateHostForm();
                    ApplyToolPathing(false);
                    SettingsData.Globals.ActivateSelect.Invoke(MdiParent, null);
                    break;
                case "TOOLPATHGEOMETRY":
                    ActivateHostForm();
                    RunTextToolpathing();
                    SettingsData.Globals.ActivateSelect.Invoke(MdiParent, null);
                    break;
                case "RETOOLPATH":
                    int i;
                    // The first argument indexes m_pdataSet directly. Report messages are shown
                    // one box at a time, and only when a second argument equals "SHOW" in any
                    // case.
                    if (param.Length > 0 && int.TryParse(param[0], out i))
                    {
                        List<string> msg = ToolPathingTool.ReToolpathEntity(m_pdataSet[i], m_pdataSet, true);
                        if (msg != null && msg.Count > 0 && param.Length > 1 && param[1].ToUpper() == "SHOW")
                        {
                            foreach (string m in msg)
                            {
                                MessageBoxEx.Show(m, "Report", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                    }
                    break;
                case "TOOLPATHCENTRELINE":
                    // Same flow as TOOLPATHSELECTEDENTITIES, but the dialog opens in centreline
                    // engraving mode.
                    ActivateHostForm();
                    ApplyToolPathing(true);
                    SettingsData.Globals.ActivateSelect.Invoke(MdiParent, null);
                    break;
                case "GETPARAM":
                    // GETPARAM toggles link mode just like TOOLPATH and returns null.
                    ToggleLinkMode();
                    break;
                case "TOOLPATHTHREAD":
                    ActivateHostForm();
                    // Thread milling runs in its own method and is followed by the same
                    // select-tool reactivation.
                    RunThreadMilling();
                    SettingsData.Globals.ActivateSelect.Invoke(MdiParent, null);
                    break;
                case "TOOLPATHDRAFT":
                case "MNUADDTOTOOLPATHING_CLICK()":
                    ActivateHostForm();
                    // The camera stays frozen while every toolpath is removed and the display is
                    // refreshed, and it is released with a delay afterwards.
                    DisplayForm.Art3D.m_CurrentView.FreezeCamera = true;
                    RemoveAllToolPaths();
                    DisplayForm.Art3D.UpdateDisplayCritical();
                    DisplayForm.Art3D.m_CurrentView.FreezeCameraOffDelayed();
                    SettingsData.Globals.ActivateSelect.Invoke(MdiParent, null);
                    break;
                case "EDITCHOOSEMULTIPLECOLOR":
                    // The cut-order display is toggled first. If cut order is not active
                    // afterwards, it is applied before the mode is cleared.
                    ToggleCutOrderDisplay();
                    if (!IsCutOrderActive())
                    {
                        ApplyCutOrder();
                    }
                    ClearMode();
                    SettingsData.Globals.ActivateSelect.Invoke(MdiParent, null);
                    break;
                case "ADD_LEADIN":
                case "CUTORDERCOLUMNS":
                    // Both verbs open the cut-order dialog in columns mode (true). The single
                    // integer argument is passed as the dialog's count, and int.Parse throws on
                    // non-numeric input.
                    if (param.Length == 1)
                    {
                        int g = int.Parse(param[0]);
                        ShowCutOrderDialog(false, true, g);
                    }
                    break;
                case "ADD_LEADOUT":
                case "CUTORDERROWS":
                    // Same as the columns case, but in rows mode (false).
                    if (param.Length == 1)
                    {
                        int h = int.Parse(param[0]);
                        ShowCutOrderDialog(false, false, h);
                    }
                    break;
                case "TOOLPATH_FINALPASS":
                    // Only makes the new button visible, and nothing is recomputed.
                    newButton.Visible = true;
                    break;
                case "ACTIVATETOOLPATHONLY":
                    ShowMachineSettingsIfUnset();
                    break;
                case "CANCELLATEST_TOOLPATH":
                    ClearMode();
                    SettingsData.Globals.ActivateSelect.Invoke(MdiParent, null);
                    break;
                case "RESETLEADINS":
                case "RESETLEADINDIRECTIONS":
                    if (param.Length > 0)
                    {
                        LeadinResetDirs resetDir;
                        try
                        {
                            // The direction name is matched ignoring case, so "sw" gives SW. Any
                            // parse failure is caught below and the command does nothing.
                            resetDir = (LeadinResetDirs) Enum.Parse(typeof (LeadinResetDirs), param[0], true);
                            ResetLeadinDirections(resetDir);
                        }
                        catch (ArgumentNullException)
                        {
                        }
                        catch (ArgumentException)
                        {
                        }
                        catch (InvalidCastException)
                        {
                        }
                    }
                    break;
            }
            // Commands that neither return early nor match any case end here with null.
            return null;
        }

        private void ResetLeadinDirections(LeadinResetDirs direction)
        {
            // The reporter is looked up by its key and created if missing. The maximum is the
            // number of selected entities, counted once before the parallel run starts.
            ProgressReporter progress = ProgressReporter.GetProgressByKey(Constants.ResetLeadinsReporterKey, true);
            progress.SetTitle("Setting Leadins");
            progress.SetDescription("Finding new leadin positions.");
            progress.Show();
            List<Entity> selection = new List<Entity>(m_pdataSet.Selection);
            int max = selection.Count;
            int current = 0;
            progress.SetProgress(0, max);

            // Top-level selected entities are processed concurrently. current is shared by all the
            // workers, so Interlocked.Increment gives each step a distinct count that ends at max.
            Parallel.EachParallel(m_pdataSet.Selection, (entity) =>
                                                            {
                                                                ProcessEntityLeadins(entity, direction);
                                                                progress.SetProgress(Interlocked.Increment(ref current), max);
                                                            }
                );
            // Closed after the parallel loop has returned.
            progress.Close();
        }

        private void ProcessEntityLeadins(Entity entity, LeadinResetDirs direction)
        {
            // Open contours have no leadins to move and are skipped, together with anything they
            // might contain.
            if (entity is OpenContour)
            {
                return;
            }
            IList<Entity> shapesToAvoid = null;
            IComplexShape cs = entity as IComplexShape;
            // For a complex shape each component is handled recursively with the same direction.
            // shapesToAvoid stays null for the complex shape's own toolpaths.
            if (cs != null)
            {
                foreach (Entity child in cs.ComponentShapes)
                {
                    ProcessEntityLeadins(child, direction);
                }
            }
            else
            {
                ClosedShape closedShape = entity as ClosedShape;
                if (closedShape != null)
                {
                    // Holes are handled with the opposite direction. A SW reset of the outer shape
                    // puts the hole leadins toward NE.
                    foreach (Entity hole in closedShape.Holes)
                    {
                        ProcessEntityLeadins(hole, GetOppositeDirection(direction));
                    }
                }
                // closedShape is null when the entity is neither complex nor a ClosedShape, and it
                // is passed on in that state.
                shapesToAvoid = ToolPathingTool.GetShapesToAvoid(closedShape, m_pdataSet);
            }

            // Every toolpath of the entity is visited by index, and MoveEntityLeadin decides which
            // ones actually move.
            int count = entity.GetRawToolPaths().Count;
            for (int i = 0; i < count; i++)
            {
                MoveEntityLeadin(entity, i, direction, shapesToAvoid);
            }
        }

        /// <summary>
        /// Rotates a compass direction by 180 degrees, for example NW to SE. Only the eight defined
        /// values are handled, and any other value throws.
        /// </summary>
        private static LeadinResetDirs GetOppositeDirection(LeadinResetDirs dir)
        {
            switch (dir)
            {
                case LeadinResetDirs.N:
                    return LeadinResetDirs.S;

                case LeadinResetDirs.S:
                    return LeadinResetDirs.N;

                case LeadinResetDirs.E:
                    return LeadinResetDirs.W;

                case LeadinResetDirs.W:
                    return LeadinResetDirs.E;

                case LeadinResetDirs.NE:
                    return LeadinResetDirs.SW;

                case LeadinResetDirs.NW:
                    return LeadinResetDirs.SE;

                case LeadinResetDirs.SE:
                    return LeadinResetDirs.NW;

                case LeadinResetDirs.SW:
                    return LeadinResetDirs.NE;
            }
            throw new OverflowException("The direction was outside of the valid enum range. This should never happen.");
        }

        private void MoveEntityLeadin(Entity entity, int toolPathIndex, LeadinResetDirs direction, IList<Entity> shapesToAvoid)
        {
            // Only first passes on closed toolpaths move. Open toolpaths and cleanup passes return
            // without changes.
            var path = entity.GetToolPaths()[toolPathIndex] as ClosedToolPath;
            if (path == null || path.IsCleanupPass)
            {
                return; //we are only going to move the first pass
            }
            // The check is whether the tool's type declares an IsDrillingTool property, not the
            // property's value. Such tools keep their leads.
            if (path.Strategy.MainTool.GetType().GetProperty(ToolParameter.IsDrillingTool.Name) != null)
            {
                return; //we don't want to move the leads on drilling tools
            }

            int segmentIndex;
            double t;
            // Gives the segment index and parameter t of the path's extreme point in the requested
            // direction, which is turned into a 2D point next.
            GetDirectionVector(direction, path, out segmentIndex, out t);
            var point = ArtGeometry.Methods.GetPoint2D(path[segmentIndex], t);

            LeadinParameters leadin;
            LeadoutParameters leadout;
            IList<DSegment2D> inSegs;
            IList<DSegment2D> outSegs;
            // Searches for the nearest valid leadin to that point, avoiding shapesToAvoid within
            // the global toolpathing tolerance. It overwrites segmentIndex and t with the position
            // actually found.
            DataTools.Methods.FindNearestLeadin(path, point.X, point.Y, true, SettingsData.Globals.AutoMoveLeadins,
                shapesToAvoid, out leadin, out leadout, out segmentIndex, out t, out inSegs, out outSegs,
                SettingsData.Globals.ToolpathingTolerance);
            // The entity is cast to ClosedShape so the move can be applied through ToolPathingTool
            // on the data set.
            ToolPathingTool.MoveLeadin((ClosedShape)entity, toolPathIndex, segmentIndex, t, leadin, leadout, m_pdataSet);
        }

        /// <summary>
        /// Turns a compass direction into a direction vector and returns the path position that
        /// lies furthest along it.
        /// </summary>
        private static void GetDirectionVector(LeadinResetDirs dir, ClosedToolPath path, out int segmentIndex,
                                                       out double ratio)
        {
            Vector2D normal;
            switch (dir)
            {
                case LeadinResetDirs.N:
                    normal = new Vector2D(0, 1);
                    break;

                case LeadinResetDirs.S:
                    normal = new Vector2D(0, -1);
                    break;

                case LeadinResetDirs.E:
                    normal = new Vector2D(1, 0);
                    break;

                case LeadinResetDirs.W:
                    normal = new Vector2D(-1, 0);
                    break;

                case LeadinResetDirs.NE:
                    normal = new Vector2D(1, 1);
                    break;

                case LeadinResetDirs.NW:
                    normal = new Vector2D(-1, 1);
                    break;

                case LeadinResetDirs.SE:
                    normal = new Vector2D(1, -1);
                    break;

                case LeadinResetDirs.SW:
                    normal = new Vector2D(-1, -1);
                    break;

                default:
                    throw new ArgumentOutOfRangeException("dir");
            }
            // Normalising is needed because FindExtremeSegment adds the arc radius to a
            // projection. The diagonal NE (1,1) becomes about (0.7071, 0.7071), so projections and
            // radii use the same unit.
            normal = normal.Normalized();
            FindExtremeSegment(normal, path, out segmentIndex, out ratio);
        }

        /// <summary>
        /// Finds the point with the largest projection onto normal by checking every segment's
        /// start point and, for arcs, the arc's outermost point. With an empty path the result is
        /// segment 0 at ratio 0.
        /// </summary>
        private static void FindExtremeSegment(Vector2D normal, ClosedToolPath path, out int segmentIndex, out double ratio)
        {
            segmentIndex = 0;
            ratio = 0;
            double max = double.NegativeInfinity;
            for (int i = 0; i < path.Count; i++)
            {
                double dot = path[i].P1.ToVector2D().Dot(normal);
                // The comparison is strict, so on a tie the earliest segment is kept, with ratio 0
                // meaning its start point.
                if (dot > max)
                {
                    max = dot;
                    segmentIndex = i;
                    ratio = 0;
                }
                var arcSeg = path[i] as DArc2D;
                if (arcSeg != null)
                {
                    // The arc's outermost point, centre plus radius times normal, only counts if
                    // that angle lies on the arc. Example: normal (0,1), centre (0,0), radius 5
                    // gives projection 5 at point (0,5).
                    if (arcSeg.IsWithinAngle(normal.Direction))
                    {
                        var center = arcSeg.Centre.ToVector2D();
                        var radius = arcSeg.Radius;
                        dot = center.Dot(normal) + radius;
                        if (dot > max)
                        {
                            max = dot;
                            segmentIndex = i;
                            double t;
                            // Finds the parameter along the arc that matches the outermost point
                            // and stores it as ratio for the chosen segment.
                            ArtGeometry.Methods.FindNearestPoint2D(arcSeg, new DPoint2D(center.Plus(normal.Times(radius))), out t, out ratio);
                        }
                    }
                }
            }
        }

        private void ApplyToolPathing(bool CentrelineEngraving)
        {
            // Does nothing without a selection. When CanSortSelection is true the user is asked to
            // confirm a rebuild, and No leaves everything unchanged.
            if (m_pdataSet.SelectedCount > 0)
            {
                if (CanSortSelection() && MessageBoxEx.Show("Entity has already constructed toolpath, " +
                               "do you want to reconstruct it?", "Message",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;

                // The camera is frozen and the wait cursor shown. DoEvents lets the cursor change
                // appear before the modal dialog opens.
                DisplayForm.Art3D.m_CurrentView.FreezeCamera = true;
                DisplayForm.Cursor = Cursors.WaitCursor;
                System.Windows.Forms.Application.DoEvents();

                using (var form = new DynTemplateForm2(this))
                {
                    form.DrillToolPathing = false;
                    form.TextToolPathing = false;
                    form.CentrelineEngraving = CentrelineEngraving;
                    form.ThreadMilling=false;
                    // Only OK goes on to build toolpaths. Cancel just unfreezes the camera.
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        System.Windows.Forms.Application.DoEvents();

                        DisplayForm.Art3D.DisableUI();
                        DisplayForm.Cursor = Cursors.WaitCursor;

                        var tool = new ToolPathingTool(m_pdataSet);
                        // Toolpathing uses a new strategy built from the dialog's result, checked
                        // by ValidateToolpathInlay before use.
                        var TS = new ToolpathingStrategy(form.CurrentStrategy);
                        ValidateToolpathInlay(TS);
                        DisplayForm.Art3D.SuspendDisplayUpdate = true;
                        // Both the toolpathing and the following leadin reset run between
                        // EnableMutipleUndo and DisableMutipleUndo, while display updates are
                        // suspended.
                        m_pdataSet.EnableMutipleUndo();
                        tool.ToolPathSelection(TS);
                        //reset all leadins after the toolpath is done
                        ResetLeadinDirections(LeadinResetDirs.SW);
                        m_pdataSet.DisableMutipleUndo();

                        // Goes through Execute to clear the mode and turn off the cut-order
                        // display, just as the TOOLPATHGEOOFF command does.
                        Execute("TOOLPATHGEOOFF");

                        DisplayForm.Art3D.EnableUI();
                        DisplayForm.Art3D.SuspendDisplayUpdate = false;
                        DisplayForm.Cursor = Cursors.Default;

                        // The UI is re-enabled and the display worker cancelled before a critical
                        // redraw. The camera is then unfrozen with a delay.
                        DisplayForm.Art3D.CancelDisplayWorkerAndUpdateCritical();
                        DisplayForm.Art3D.m_CurrentView.FreezeCameraOffDelayed();
                    }
                    else
                    {
                        DisplayForm.Art3D.m_CurrentView.FreezeCamera = false;
                    }
                }
            }
        }
    }
}

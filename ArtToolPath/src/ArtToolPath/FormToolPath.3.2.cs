/*
 * Handles mouse input and text commands for the toolpath form. In selection mode, a left press
 * sets a drag origin, and each move with the left button held adds a world point to a polyline
 * shown on the display. In leadin movement mode, hovering highlights a start point, a move in
 * progress previews the nearest leadin, and a left click commits it through
 * ToolPathingTool.MoveLeadin. The fields SavedEntity, templateIndex, pathIndex, depthStep and the
 * leadin/leadout parameters are written during mouse moves and read on the commit. Execute splits
 * a command string and dispatches on its keyword to template application, template dialogs,
 * retoolpathing, cut order dialogs and leadin reset. Leadin reset walks the selection in parallel,
 * picks the toolpath point furthest in a chosen direction, and moves each leadin near it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using SettingsData;
using SettingsData.Engraving;
using SettingsData.Toolpathing;
using ArtGeometry;
using CaldaRen;
using ArtControlLibrary.DisplayComponent;
using ArtDataSet;

using ArtToolPath.Properties;


namespace ArtToolPath
{
    public partial class FormToolPath : Form
    {
        /// <summary>
        /// The selection block and the leadin block are tested separately, so a press can run both
        /// when both mode checks are true.
        /// </summary>
        private void HandleMouseDown(object sender, MouseEventArgs e)
        {
            if (ToolpathSelectionMode() && e.Button == MouseButtons.Left)
            {
                // The press position is kept as doubles so HandleMouseMove can replace it with
                // each new drag point.
                dragStartX = Convert.ToDouble(e.X);
                dragStartY = Convert.ToDouble(e.Y);

                DXDisplay.MousePoint startPoint;
                startPoint.screenX = (float)dragStartX;
                startPoint.screenY = (float)dragStartY;
                // The display keeps this screen point as the anchor of the drag line that it draws
                // until the next move clears DrawDragLine.
                DisplayForm.Art3D.Store3DMouseStartCoordinates(startPoint);

                DisplayForm.Art3D.DrawDragLine = true;
                DisplayForm.Art3D.UpdateDisplay = true;
            }

            // This block always returns, even when no move was in progress, so code added after it
            // runs only outside leadin movement mode.
            if (LeadinMovementMode())
            {
                // While dragLineActive is set, leadin presses are ignored entirely.
                if (dragLineActive)
                {
                    return;
                }

                // The commit uses the leadin, leadout, pathIndex and depthStep values that the
                // last HandleMouseMove computed for SavedEntity and templateIndex. It does not
                // search again at the click position.
                if (e.Button == MouseButtons.Left && LeadinMoveInProgress())
                {

                    // Clearing the preview point and the in-progress flag first sends the next
                    // mouse move back to hover highlighting.
                    DisplayForm.Art3D.DrawDragStartPoint = false;
                    SetLeadinMoveInProgress(false);

                    // The edit sits between the data set's multiple-undo enable and disable calls,
                    // so any edits that belong to this move must stay inside that pair.
                    m_pdataSet.EnableMutipleUndo();
                    ToolPathingTool.MoveLeadin(SavedEntity, templateIndex, pathIndex, depthStep, leadInParameters, leadOutParameters, m_pdataSet);
                    m_pdataSet.DisableMutipleUndo();

                    // The leadin change moves shape start points, so the display's list is rebuilt
                    // from CollectShapeStartPoints by copying each field into a new
                    // StartPointData.
                    var newStartPoints = new List<DXDisplay.StartPointData>();
                    foreach (var sp in CollectShapeStartPoints())
                    {
                        var newSp = new DXDisplay.StartPointData();
                        newSp.WorkSheet = sp.WorkSheet;
                        newSp.X = sp.X;
                        newSp.Y = sp.Y;
                        newSp.Z = sp.Z;
                        newSp.ToolpathingIndex = sp.ToolpathingIndex;
                        newSp.Shape = sp.Shape;
                        newSp.Layer = sp.Layer;
                        newStartPoints.Add(newSp);
                    }
                    DisplayForm.Art3D.StartPoints = newStartPoints;
                    // The hit test runs again at the click position against the refreshed list, so
                    // SavedEntity and templateIndex match what is now under the cursor. A miss
                    // clears SavedEntity.
                    var spi = DisplayForm.Art3D.HighlightStartPoint(e.X, e.Y);
                    SetStartPointHighlighted(spi != null);
                    if (IsStartPointHighlighted())
                    {
                        SavedEntity = spi.Shape;
                        templateIndex = spi.ToolpathingIndex;
                    }
                    else
                    {
                        SavedEntity = null;
                    }

                    // The command name LEADIN is not TOOLPATH, so Execute passes this string to
                    // the MDI parent through cachedMethod5 and does not handle it here.
                    Execute("LEADIN RESET");

                    DisplayForm.Art3D.CancelDisplayWorkerAndUpdateCritical();

                }
                return;
            }
        }

        /// <summary>
        /// In leadin movement mode, a move either previews a snapped leadin or hit-tests start
        /// points. In selection mode, each move with the left button held adds one polyline vertex
        /// at the cursor's world position.
        /// </summary>
        private void HandleMouseMove(object sender, MouseEventArgs e)
        {
            if (LeadinMovementMode())
            {
                if (dragLineActive)
                {
                    return;
                }

                if (LeadinMoveInProgress())
                {
                    var coords = new DXDisplay.MousePoint();
                    coords.screenX = e.X;
                    coords.screenY = e.Y;

                    var vp = DisplayForm.Art3D.ConvertMouseCoordinates(coords);
                    // The cursor is converted to world coordinates, and the nearest leadin on
                    // SavedEntity's toolpath at templateIndex is found while avoiding the shapes
                    // in entities. The outputs go straight into the fields that the next left
                    // press commits.
                    DataTools.Methods.FindNearestLeadin(SavedEntity.ToolPaths[templateIndex], vp.xreal, vp.yreal, true, Globals.AutoMoveLeadins, entities, out leadInParameters, out leadOutParameters, out pathIndex, out depthStep, out leadInSegments, out leadOutSegments, Globals.ToolpathingTolerance);

                    // A non-empty leadin is previewed as a line from the first segment's P1 to the
                    // last segment's P2. Each point is converted back to screen space, and vp's
                    // xreal/yreal then hold screen x and y.
                    var cuts = leadInSegments;
                    if (cuts.Count > 0)
                    {
                        vp.xreal = (float)cuts[0].P1.X;
                        vp.yreal = (float)cuts[0].P1.Y;
                        // Each world point is projected from the z = 0 plane, so the preview
                        // ignores toolpath depth.
                        vp.zreal = 0;
                        vp = DisplayForm.Art3D.ConvertToMouseCoordinates(vp);
                        var mouseStartCoords = new DXDisplay.MousePoint()
                        {
                            screenX = vp.xreal,
                            screenY = vp.yreal
                        };

                        vp.xreal = (float)cuts[cuts.Count - 1].P2.X;
                        vp.yreal = (float)cuts[cuts.Count - 1].P2.Y;
                        vp.zreal = 0;
                        vp = DisplayForm.Art3D.ConvertToMouseCoordinates(vp);
                        var mouseEndCoords = new DXDisplay.MousePoint()
                        {
                            screenX = vp.xreal,
                            screenY = vp.yreal
                        };

                        DisplayForm.Art3D.MouseStartCoordinates = mouseStartCoords;
                        DisplayForm.Art3D.MouseEndCoordinates = mouseEndCoords;
                    }
                    else
                    {
                        // With no leadin segments, the start and end of the preview collapse onto
                        // the single point at pathIndex/depthStep on the toolpath.
                        var toolPath = (ToolPath)SavedEntity.ToolPaths[templateIndex];
                        var pointOnPath = DataTools.Methods.GetPointOnToolPath(toolPath, pathIndex, depthStep);
                        vp.xreal = (float)pointOnPath.X;
                        vp.yreal = (float)pointOnPath.Y;
                        vp.zreal = 0;
                        vp = DisplayForm.Art3D.ConvertToMouseCoordinates(vp);
                        var mouseCoords = new DXDisplay.MousePoint()
                        {
                            screenX = vp.xreal,
                            screenY = vp.yreal
                        };
                        DisplayForm.Art3D.MouseStartCoordinates = mouseCoords;
                        DisplayForm.Art3D.MouseEndCoordinates = mouseCoords;
                    }
                    DisplayForm.Art3D.DrawDragStartPoint = true;
                    DisplayForm.Art3D.UpdateDisplay = true;
                }
                else
                {
                    // With no move in progress, hovering only picks the target: a hit stores its
                    // shape and toolpath index for a later move, and a miss clears SavedEntity.
                    var foundStartPointData = DisplayForm.Art3D.HighlightStartPoint(e.X, e.Y);
                    SetStartPointHighlighted(foundStartPointData != null);
                    if (IsStartPointHighlighted())
                    {
                        SavedEntity = foundStartPointData.Shape;
                        templateIndex = foundStartPointData.ToolpathingIndex;
                    }
                    else
                    {
                        SavedEntity = null;
                    }

                    DisplayForm.Art3D.UpdateDisplay = true;
                }

            }
            // This check does not depend on the leadin branch above, so one move event can update
            // both displays.
            if (ToolpathSelectionMode())
            {
                if (e.Button == MouseButtons.Left)
                {
                    // The current point becomes the new drag origin, so the next segment starts
                    // where this one ends. DrawDragLine is turned off because the polyline now
                    // covers this point.
                    mouseDownX = Convert.ToDouble(e.X);
                    mouseDownY = Convert.ToDouble(e.Y);

                    //Set this point to the start point for the next drag segment
                    dragStartX = mouseDownX;
                    dragStartY = mouseDownY;

                    DisplayForm.Art3D.DrawDragLine = false;
                    DisplayForm.Art3D.UpdateDisplay = true;

                    DXDisplay.MousePoint mousePoint;
                    mousePoint.screenX = (float)mouseDownX;
                    mousePoint.screenY = (float)mouseDownY;
                    // The screen point is converted to world space, kept in lastX/lastY/lastZ, and
                    // appended to pathPoints, which grows for as long as the drag continues.
                    var vp = DisplayForm.Art3D.ConvertMouseCoordinates(mousePoint);
                    lastX = vp.xreal;
                    lastY = vp.yreal;
                    lastZ = vp.zreal;
                    pathPoints.Add(new Vector3D(vp.xreal, vp.yreal, vp.zreal));

                    //Add another segement
                    List<double[]> polyLines = new List<double[]>();
                    double[] coordz;
                    // The whole vertex list is rebuilt from pathPoints on every move. With 10
                    // points, the display receives all 10 each time, not just the new segment.
                    foreach (var item in pathPoints)
                    {
                        coordz = new double[3] { item.X, item.Y, item.Z };
                        polyLines.Add(coordz);
                    }
                    DisplayForm.Art3D.ScreenPolyLineSegments = polyLines;
                    DisplayForm.Art3D.UpdateDisplay = true;
                }
                else
                {
                    // A move without the left button only requests a redraw and adds no point.
                    DisplayForm.Art3D.UpdateDisplay = true;
                }
            }
        }

        /// <summary>
        /// The open tool button is checked if it is not already, then the button is passed to the
        /// MDI parent through the cached reflection method cachedMethod8.
        /// </summary>
        private void EnableSelectMode()
        {
            if (!this.openToolButton.Checked)
                this.openToolButton.Checked = true;

            this.cachedMethod8.Invoke(this.MdiParent, new object[] { openToolButton });
        }

        private void ResetState()
        {

        }

        /// <summary>
        /// The main tool strip is handed to the MDI parent through the cached reflection method
        /// cachedMethod4.
        /// </summary>
        private void ShowToolStrip()
        {
            this.cachedMethod4.Invoke(this.MdiParent, new object[] { mainToolStrip });
        }

        /// <summary>
        /// templateItems is cached across calls and reloaded only when it is null or
        /// reloadTemplates is true. The template is the first one whose name matches exactly, with
        /// case counting. A missing template exits without a redraw. A template with no tool, or
        /// with another category, applies nothing but still triggers a redraw.
        /// </summary>
        private void ApplyTemplateToolpath(string templateName, bool reloadTemplates)
        {
            if (templateItems == null || reloadTemplates)
                templateItems = (List<TemplateMapItem>)AllTemplates.LoadMasterTemplates().GetMachiningTemplates();

            if (templateItems == null)
                return;

            var item = templateItems.Find(t => t.Name == templateName);
            if (item == null)
                return;

            if (item.Category == TemplateCategory.ToolPathing || item.Category == TemplateCategory.Drilling ||
                item.Category == TemplateCategory.TextToolPathing || item.Category == TemplateCategory.CentrelineEngraving)
            {
                var strategy = (ToolpathingStrategy)item.Template;
                if (strategy.MainTool != null)
                {
                    var tool = new ToolPathingTool(m_pdataSet);
                    // CentrelineEngraving takes the same ToolPathSelection path as plain
                    // ToolPathing. Drilling and text each have their own selection method.
                    if (item.Category == TemplateCategory.ToolPathing || item.Category == TemplateCategory.CentrelineEngraving)
                        tool.ToolPathSelection(strategy);
                    else if (item.Category == TemplateCategory.Drilling)
                        tool.DrillToolPathSelection(strategy);
                    else if (item.Category == TemplateCategory.TextToolPathing)
                        tool.ToolpathSelectedText(strategy);
                }
            }
            else if (item.Category == TemplateCategory.Engraving || item.Category == TemplateCategory.DiamondDrag)
            {
                // Engraving and DiamondDrag both go through EngraveSelection, so any difference
                // between them lies in the stored strategy.
                var strategy = (EngravingStrategy)item.Template;
                if (strategy.Tool != null)
                {
                    var tool = new EngravingTool(m_pdataSet, null);
                    tool.EngraveSelection(strategy);
                }
            }
            DisplayForm.Art3D.UpdateDisplay = true;
        }

        /// <summary>
        /// Returns the dialog's EditedTemplateName only for the toolpathing categories. The
        /// engraving path, an unknown category and a missing name all return null.
        /// </summary>
        private string EditTemplateToolpath(string templateName, bool reloadTemplates, string helpFile, string projectPath, double? dpi)
        {
            string editedTemplateName = null;
            if (templateItems == null || reloadTemplates)
                templateItems = (List<TemplateMapItem>)AllTemplates.LoadMasterTemplates().GetMachiningTemplates();

            if (templateItems != null)
            {
                var item = templateItems.Find(t => t.Name == templateName);
                if (item != null)
                {
                    // A single help file is wrapped in a one-item list, and a null helpFile passes
                    // null to the dialog.
                    var helpFiles = helpFile == null ? null : new List<string>(new[] { helpFile });

                    if (item.Category == TemplateCategory.ToolPathing || item.Category == TemplateCategory.Drilling ||
                        item.Category == TemplateCategory.TextToolPathing || item.Category == TemplateCategory.CentrelineEngraving)
                    {
                        using (var form = new DynTemplateForm2(this, ToolpathDialogType.EditTemplate, templateName, helpFiles, projectPath, dpi))
                        {
                            var strategy = (ToolpathingStrategy)item.Template;
                            form.CurrentStrategy = new ToolpathingStrategy(strategy);
                            form.TextToolPathing = item.Category == TemplateCategory.TextToolPathing;
                            form.DrillToolPathing = item.Category == TemplateCategory.Drilling;
                            form.CentrelineEngraving = item.Category == TemplateCategory.CentrelineEngraving;
                            // ShowDialog is modal with the active form as owner, so the name is
                            // read only after the user closes the dialog.
                            form.ShowDialog(Form.ActiveForm);
                            return form.EditedTemplateName;
                        }
                    }

                    if (item.Category == TemplateCategory.Engraving || item.Category == TemplateCategory.DiamondDrag)
                    {
                        var engravingType = item.Category == TemplateCategory.Engraving ? EngravingType.Engraving : EngravingType.DiamondDrag;
                        using (var form = new DynEngravingForm(this, engravingType, ToolpathDialogType.EditTemplate, templateName, helpFiles, projectPath, dpi))
                        {
                            var strategy = (EngravingStrategy)item.Template;
                            form.CurrentStrategy = new EngravingStrategy(strategy);
                            form.ShowDialog(Form.ActiveForm);
                        }
                    }
                }
                else
                {
                    // A name with no match shows a message and returns null.
                    ArtMessageBox.MessageBoxEx.Show(string.Format("Template \"{0}\" was not found.", templateName), "Template");
                }
            }
            return editedTemplateName;
        }

        /// <summary>
        /// Opens the matching dialog in NewTemplate mode with no template name. Categories outside
        /// the two groups open nothing.
        /// </summary>
        private void ShowTemplateDialog(TemplateCategory category, string helpFile, string projectPath, double? dpi)
        {
            if (category == TemplateCategory.CentrelineEngraving || category == TemplateCategory.Drilling ||
                category == TemplateCategory.TextToolPathing || category == TemplateCategory.ToolPathing)
            {
                var helpFiles = helpFile == null ? null : new List<string>(new[] { helpFile });
                using (var form = new DynTemplateForm2(this, ToolpathDialogType.NewTemplate, null, helpFiles, projectPath, dpi))
                {
                    form.TextToolPathing = category == TemplateCategory.TextToolPathing;
                    form.DrillToolPathing = category == TemplateCategory.Drilling;
                    form.CentrelineEngraving = category == TemplateCategory.CentrelineEngraving;
                    form.ShowDialog(Form.ActiveForm);
                }
            }
            else if (category == TemplateCategory.Engraving || category == TemplateCategory.DiamondDrag)
            {
                var engravingType = category == TemplateCategory.Engraving ? EngravingType.Engraving : EngravingType.DiamondDrag;
                var helpFiles = helpFile == null ? null : new List<string>(new[] { helpFile });
                using (var form = new DynEngravingForm(this, engravingType, ToolpathDialogType.NewTemplate, null, helpFiles, projectPath, dpi))
                {
                    form.ShowDialog(Form.ActiveForm);
                }
            }
        }


        /// <summary>
        /// ProcessCommand splits cmd into a name, a keyword string and a parameter array. The
        /// keyword is matched after trimming and uppercasing, and unknown keywords return null.
        /// Only DYNAMICTOOLPATHINGDIALOG and CURRENTMACHCONFIG return a value.
        /// </summary>
        public object Execute(string cmd)
        {
            string cmdName;
            string cmdParams;
            string[] parameters;
            DataTools.Methods.ProcessCommand(cmd, out cmdName, out cmdParams, out parameters);

            // Any non-null command name other than TOOLPATH is forwarded to the MDI parent. A null
            // name falls through and is dispatched here.
            if (cmdName != null && cmdName.ToUpper() != "TOOLPATH")
            {
                this.cachedMethod5.Invoke(MdiParent, new object[] { cmd });
                return null;
            }

            // Only the keyword is normalised, so the entries in parameters keep the case and
            // spacing they arrived with.
            cmdParams = cmdParams.ToUpper();
            cmdParams = cmdParams.Trim();
            var commandKey = cmdParams;
            switch (commandKey)
            {
                case "CANCEL":
                    CancelDynamicToolpathing();

                    cutOrderMenuItem.Checked = false;
                    cutOrderRibbonItem.Checked = false;
                    DisplayForm.Art3D.ShowCutOrder = false;
                    break;

                case "TESTSETTINGS":
                    ToggleDisplayState();
                    break;

                case "TOOLPATH":
                    // parameters[1] becomes the reloadTemplates flag. bool.Parse accepts only
                    // true/false, in any case, and throws otherwise.
                    if (parameters.Length == 2)
                    {
                        var templateName = parameters[0];
                        var currentSelectionMode = bool.Parse(parameters[1]);
                        ApplyTemplateToolpath(templateName, currentSelectionMode);
                    }
                    break;

                case "DYNAMICTOOLPATHINGDIALOG":
                    if (parameters.Length == 5)
                    {
                        string templateName = parameters[0];
                        bool editingExistingTemplate = bool.Parse(parameters[1]);
                        string helpFile = parameters[2];
                        string projectPath = parameters[3];
                        double? dpi = null;
                        // A null fifth parameter leaves dpi unset. double.Parse reads other text
                        // with the current culture.
                        if (parameters[4] != null)
                            dpi = double.Parse(parameters[4]);
                        return EditTemplateToolpath(templateName, editingExistingTemplate, helpFile, projectPath, dpi);
                    }

                    break;

                case "DYNAMICENGRAVINGDIALOG":
                    if (parameters.Length == 4)
                    {
                        // parameters[0] is the integer value of a TemplateCategory. int.Parse
                        // throws on non-numeric text. A number outside the handled categories
                        // makes ShowTemplateDialog open nothing.
                        var engraveitemcat = (TemplateCategory)(int.Parse(parameters[0]));
                        string templateName = parameters[1];
                        string helpFile = parameters[2];
                        double? dpi = null;
                        if (parameters[3] != null)
                            dpi = double.Parse(parameters[3]);
                        ShowTemplateDialog(engraveitemcat, templateName, helpFile, dpi);
                    }
                    break;

                // SELECTALL and TOOLPATHMARKED differ only in the flag passed to ApplyToolPathing.
                case "SELECTALL":
                    EnableSelectMode();
                    ApplyToolPathing(false);
                    SettingsData.Globals.ActivateSelect.Invoke(MdiParent, null);
                    break;

                case "RETOOLPATH":
                    // A non-numeric index skips the command. Warnings are shown only when a second
                    // parameter equals SHOWERRORIFINVALID, in any case, with one message box per
                    // warning.
                    if (int.TryParse(parameters[0], out var entityIndex))
                    {
                        var strings = ToolPathingTool.ReToolpathEntity(m_pdataSet[entityIndex], m_pdataSet, true);
                        if (strings != null && strings.Count > 0 && parameters.Length > 1 &&
                            parameters[1].ToUpper() == "SHOWERRORIFINVALID")
                        {
                            foreach (var s in strings)
                            {

                                ArtMessageBox.MessageBoxEx.Show(s, "Retoolpathing Warning", MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation);
                            }
                        }
                    }
                    break;
                case "TOOLPATHMARKED":
                    EnableSelectMode();
                    ApplyToolPathing(true);
                    SettingsData.Globals.ActivateSelect.Invoke(MdiParent, null);
                    break;

                case "POINTS":
                    ToggleDisplayState();
                    break;
                case "INVERTPOINTS":
                    EnableSelectMode();
                    ApplyTextToolPaths();
                    SettingsData.Globals.ActivateSelect.Invoke(MdiParent, null);
                    break;
                case "TOOLPATHGROUP":
                    EnableSelectMode();
                    // The camera is frozen while the selected toolpaths are removed and redrawn,
                    // then released through the delayed call so the view does not shift during
                    // that redraw.
                    DisplayForm.Art3D.m_CurrentView.FreezeCamera = true;
                    RemoveSelectedToolPaths();
                    DisplayForm.Art3D.UpdateDisplayCritical();
                    DisplayForm.Art3D.m_CurrentView.FreezeCameraOffDelayed();
                    SettingsData.Globals.ActivateSelect.Invoke(MdiParent, null);
                    break;
                case "TOOLPATHREQUIREDSHAPES":
                    ToggleSheetOption();
                    // m_ToolPathisSelected is called only when toolpath selection mode is off
                    // after the sheet option is toggled.
                    if (!ToolpathSelectionMode())
                    {
                        m_ToolPathisSelected();
                    }

                    CancelDynamicToolpathing();
                    SettingsData.Globals.ActivateSelect.Invoke(MdiParent, null);
                    break;
                case "SETPOINTSSYNCOLD":
                    if (parameters.Length == 1)
                    {
                        int toolPathType = int.Parse(parameters[0]);
                        // SETPOINTSSYNCOLD and SETPOINTSSYNC differ only in the second flag passed
                        // to ShowCutOrderDialog.
                        ShowCutOrderDialog(false, true, toolPathType);
                    }
                    break;
                case "SETPOINTSSYNC":
                    if (parameters.Length == 1)
                    {
                        int toolpathProperties = int.Parse(parameters[0]);
                        ShowCutOrderDialog(false, false, toolpathProperties);
                    }
                    break;
                case "ACTIVATECUTORDERTOGGLE":
                    this.showToolButton.Visible = true;
                    break;
                case "TOOLPATCHPREVIEWIMAGEGENERATION":
                    EnsureMachineConfiguration();
                    break;
                case "DESELECTANDOPENTOOLPATCHTAB":
                    CancelDynamicToolpathing();
                    SettingsData.Globals.ActivateSelect.Invoke(MdiParent, null);
                    break;
                case "RESETLEADINS":
                    if (parameters.Length > 0)
                    {
                        try
                        {
                            // Enum.Parse matches direction names with case ignored. The catch
                            // blocks swallow parse failures, so an unknown name makes the command
                            // do nothing.
                            var dir = (LeadinResetDirs)Enum.Parse(typeof(LeadinResetDirs), parameters[0], true);
                            ResetLeadinDirections(dir);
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
                case "CURRENTMACHCONFIG":
                    // Returns the stored machine configuration setting as is.
                    return Settings.Default.CurrentMachineConfiguration;
            }

            return null;
        }

        /// <summary>
        /// The total comes from a copy of the selection, but the parallel loop runs over
        /// m_pdataSet.Selection itself. Interlocked.Increment gives each finished top-level entity
        /// its own count, so the progress reaches total once every one is done.
        /// </summary>
        private void ResetLeadinDirections(LeadinResetDirs dir)
        {
            var pi = CaldaRen.ProgressReporter.GetProgressByKey("LeadinOptimization", true);
            pi.SetTitle("Setting Leadins");
            pi.SetDescription("Resetting leadin locations");
            pi.Show();

            var selection = new List<Entity>(m_pdataSet.Selection);
            int total = selection.Count;
            int progress = 0;
            pi.SetProgress(0, total);
            Parallel.EachParallel(m_pdataSet.Selection, t =>
            {
                ResetLeadinsRecursive(t, dir);
                pi.SetProgress(Interlocked.Increment(ref progress), total);
            });
            pi.Close();
        }

        /// <summary>
        /// Open contours are skipped. Complex shapes recurse into their components and then process
        /// their own toolpaths with a null avoid list. Closed shapes recurse into their holes with
        /// the direction inverted before their own toolpaths are reset. With Up, an outer shape
        /// resets Up, its hole Down, and a hole inside that hole Up again.
        /// </summary>
        private void ResetLeadinsRecursive(Entity t, LeadinResetDirs dir)
        {
            //Only run on closed toolpaths for now
            if (t is OpenContour) return;
            IList<Entity> shapesToAvoid = null;
            var cs = t as IComplexShape;
            if (cs != null)
            {
                foreach (Entity cl in cs.ComponentShapes)
                {
                    ResetLeadinsRecursive(cl, dir);
                }
            }
            else
            {
                var closedShape = t as ClosedShape;
                if (closedShape != null)
                {
                    foreach (Entity cl in closedShape.Holes)
                    {
                        ResetLeadinsRecursive(cl, InvertResetDirection(dir));
                    }
                }
                shapesToAvoid = ToolPathingTool.GetShapesToAvoid(closedShape, m_pdataSet);
            }
            int toolPathCount = t.GetRawToolPaths().Count;
            for (int u = 0; u < toolPathCount; u++)
            {
                ResetLeadinForToolPath(t, u, dir, shapesToAvoid);
            }
        }

        /// <summary>
        /// Each direction maps to its opposite, with both axes flipped for diagonals, so applying
        /// the inversion twice gives the original. Values outside the eight names throw.
        /// </summary>
        private static LeadinResetDirs InvertResetDirection(LeadinResetDirs dir)
        {
            switch (dir)
            {
                case LeadinResetDirs.Up: return LeadinResetDirs.Down;
                case LeadinResetDirs.Down: return LeadinResetDirs.Up;
                case LeadinResetDirs.Left: return LeadinResetDirs.Right;
                case LeadinResetDirs.Right: return LeadinResetDirs.Left;
                case LeadinResetDirs.UpLeft: return LeadinResetDirs.DownRight;
                case LeadinResetDirs.UpRight: return LeadinResetDirs.DownLeft;
                case LeadinResetDirs.DownLeft: return LeadinResetDirs.UpRight;
                case LeadinResetDirs.DownRight: return LeadinResetDirs.UpLeft;
                default:
                    throw new OverflowException("Not a valid enum value");
            }
        }

        /// <summary>
        /// Skips non-closed toolpaths, cleanup passes, and tools whose type declares a property
        /// named after IsDrillingTool. That check looks at whether the property exists, not at its
        /// value.
        /// </summary>
        private void ResetLeadinForToolPath(Entity entity, int toolPathIndex, LeadinResetDirs resetDir, IList<Entity> shapesToAvoid)
        {
            var tp = entity.GetToolPaths()[toolPathIndex] as ClosedToolPath;
            if (tp == null || tp.IsCleanupPass) return; //Open or cleanup - we can't adjust the leadins
            if (((LinearToolPath)tp).Strategy.MainTool.GetType().GetProperty(SettingsData.Toolpathing.ToolParameter.IsDrillingTool.Name) != null)
                return;

            int lineIndex;
            double percent;
            FindStartSegmentForDirection(resetDir, tp, out lineIndex, out percent);
            // The extreme point only seeds the search. lineIndex and percent are overwritten by
            // FindNearestLeadin, so MoveLeadin receives the leadin position found near that point.
            var startingPoint = ArtGeometry.Methods.GetPoint2D(tp[lineIndex], percent);

            //Search for and set new leadins
            LeadinParameters newLeadins;
            LeadoutParameters newLeadouts;
            IList<DSegment2D> lCuts;
            IList<DSegment2D> lCouts;

            DataTools.Methods.FindNearestLeadin(tp, startingPoint.X, startingPoint.Y, true, Globals.AutoMoveLeadins, shapesToAvoid, out newLeadins, out newLeadouts, out lineIndex, out percent, out lCuts, out lCouts, Globals.ToolpathingTolerance);
            ToolPathingTool.MoveLeadin((ClosedShape)entity, toolPathIndex, lineIndex, percent, newLeadins, newLeadouts, m_pdataSet);
        }

        /// <summary>
        /// Up is +y and Down is -y. Left uses +x and Right uses -x, and each diagonal combines the
        /// two components shown.
        /// </summary>
        private static void FindStartSegmentForDirection(LeadinResetDirs resetDir, ClosedToolPath tp, out int lineIndex, out double percent)
        {
            Vector2D direction;
            switch (resetDir)
            {
                case LeadinResetDirs.Up:
                    direction = new Vector2D(0, 1);
                    break;
                case LeadinResetDirs.Down:
                    direction = new Vector2D(0, -1);
                    break;
                case LeadinResetDirs.Left:
                    direction = new Vector2D(1, 0);
                    break;
                case LeadinResetDirs.Right:
                    direction = new Vector2D(-1, 0);
                    break;
                case LeadinResetDirs.UpLeft:
                    direction = new Vector2D(1, 1);
                    break;
                case LeadinResetDirs.UpRight:
                    direction = new Vector2D(-1, 1);
                    break;
                case LeadinResetDirs.DownLeft:
                    direction = new Vector2D(1, -1);
                    break;
                case LeadinResetDirs.DownRight:
                    direction = new Vector2D(-1, -1);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("resetDir");
            }
            // Normalising makes (1,1) about (0.707,0.707), so diagonal scores are on the same
            // scale as straight line projections.
            direction = direction.Normalized();
            FindExtremeSegment(direction, tp, out lineIndex, out percent);
        }

        /// <summary>
        /// Scores each segment's start point by its dot product with direction and keeps the
        /// highest. Because the test is strict, ties keep the earliest segment. Starting at
        /// negative infinity means any segment beats the initial value, and an empty path returns
        /// index 0 and percent 0.
        /// </summary>
        private static void FindExtremeSegment(Vector2D direction, ClosedToolPath tp, out int lineIndex, out double percent)
        {
            lineIndex = 0;
            percent = 0;
            double distance = double.NegativeInfinity;
            for (int i = 0; i < tp.Count; i++)
            {
                double thisDistance = tp[i].P1.ToVector2D().Dot(direction);
                if (thisDistance > distance)
                {
                    distance = thisDistance;
                    lineIndex = i;
                    percent = 0;
                }

                //Check the arc centres
                var arc = tp[i] as DArc2D;
                // An arc whose sweep contains the direction's angle bulges furthest at centre +
                // radius × direction, which projects to centre·direction + radius. Example:
                // direction (0,1), centre (0,0), radius 5 gives 5 and beats any start point with y
                // below 5.
                if (arc != null && arc.IsWithinAngle(direction.Direction))
                {
                    var centre = arc.Centre.ToVector2D();
                    double radius = arc.Radius;
                    thisDistance = centre.Dot(direction) + radius;
                    if (thisDistance > distance)
                    {
                        distance = thisDistance;
                        double t;
                        double d;
                        lineIndex = i;
                        // The winning arc point's position along the arc comes from the second
                        // output of FindNearestPoint2D, and the first output is discarded.
                        ArtGeometry.Methods.FindNearestPoint2D(arc, new DPoint2D(centre.Plus(direction.Times(radius))), out t, out d);
                        percent = d;
                    }
                }
            }
        }
    }
}

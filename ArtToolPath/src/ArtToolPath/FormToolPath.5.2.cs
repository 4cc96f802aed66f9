/*
 * Lets the user add and edit bridges on tool paths, and link one tool path's end to another's
 * start, by clicking and dragging on the 3D display. For bridges, HandleMouseSelect fills the
 * fields hoveredEntity, passCount, bridgeSegment, bridgeLength and bridgeIndex from
 * DataTools.Methods.FindBridge, and AddBridgeAtSelection, EditBridge and ShowBridgeDialog later
 * read them. For links, the press, move and release handlers pick a source end point (endPoint)
 * and a target start point (selectedStartPoint). UpdateLinkPath then either builds a straight
 * two-point path or runs a cached PathFinder2D on a BackgroundWorker. CompleteLinkWork turns the
 * resulting points into segments and calls m_pdataSet.Link. While dragLineActive is true, the
 * mouse handlers ignore input, so endPoint and selectedStartPoint stay fixed until
 * CompleteLinkWork clears the flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Security.Permissions;
using System.Windows.Forms;
using ArtGeometry;
using ArtDataSet;
using ArtControlLibrary;
using DataTools;
using System.Threading;
using Microsoft.DirectX;
using ArtControlLibrary.DisplayComponent.VertexHandlers;
using SettingsData;

namespace ArtToolPath
{
    public partial class FormToolPath : Form
    {
        #region Events
        /// <summary>
        /// Measures the distance along a tool path from a position on one segment
        /// to a position on another segment, wrapping around the end of the path.
        /// </summary>
        private static double MeasureAlongPath(ToolPath toolPath, int startSegment, double startPosition,
                                               int endSegment, double endPosition)
        {
            // Treats the path as a closed loop, with each position measured from the start of its
            // segment. When both positions are on the same segment and the end is not behind the
            // start, the distance is simply their difference.
            if (endSegment == startSegment && endPosition >= startPosition)
            {
                return endPosition - startPosition;
            }

            // Otherwise the distance is built backwards from the end: first the part of the end
            // segment before endPosition, then every whole segment between the two, then what
            // remains of the start segment after startPosition.
            double length = endPosition;
            int index = endSegment - 1;
            // Going back from segment 0 wraps around to the last segment, so a path that crosses
            // the end of the list is still measured forwards.
            if (index < 0)
            {
                index = toolPath.Count - 1;
            }

            // Example with four segments of length 10, start on segment 1 at 3 and end on segment
            // 3 at 4. Length begins at 4, index 2 adds 10 to give 14, and the loop stops when
            // index reaches 1.
            while (index != startSegment)
            {
                length += ArtGeometry.Methods.Length2D(toolPath[index]);
                index--;
                if (index < 0)
                {
                    index = toolPath.Count - 1;
                }
            }

            // Here index equals startSegment, so this adds the rest of the start segment. In the
            // example, 14 - 3 + 10 = 21, which is 7 left on segment 1, plus 10 for segment 2, plus
            // 4 on segment 3. The same segment with end before start gives the full loop length
            // minus the gap.
            return length - startPosition + ArtGeometry.Methods.Length2D(toolPath[index]);
        }

        /// <summary>
        /// Event handler for when a mouse button is pressed on the display.  A right
        /// click prepares the bridge context menu, a left click selects the bridge
        /// under the cursor or adds a new bridge to the shape under the cursor.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleMouseSelect(object sender, MouseEventArgs e)
        {
            // Nothing can be picked when there is no data set or it holds no entities.
            if (m_pdataSet != null && m_pdataSet.Count > 0)
            {

                Vector3 p = DisplayForm.Art3D.UnProjectWorkPlane(e.Location);
                // Unprojects a second point 10 pixels to the right of the click. The world
                // distance between the two points is the world size of 10 screen pixels, and it is
                // used as the pick tolerance at any zoom level.
                Vector3 p2 = DisplayForm.Art3D.UnProjectWorkPlane(new Point(e.X + 10, e.Y)); //To Get the pixel distance

                double distance = (p - p2).Length();

                double x = p.X, y = p.Y;

                // Collects the names of layers whose Visible flag is false. FindBridge receives
                // them together with the shapes in the camera view.
                IList<string> hiddenLayers = new List<string>();
                foreach (string layer in m_pdataSet.LayerSet.Keys)
                {
                    if (!m_pdataSet.LayerSet[layer].Visible)
                    {
                        hiddenLayers.Add(layer);
                    }
                }

                // Besides returning the bridge under the cursor, FindBridge writes passCount,
                // bridgeSegment, bridgeLength, bridgeAnchor, hoveredEntity and bridgeIndex into
                // fields. The menu items, AddBridgeAtSelection and EditBridge later depend on
                // these values from the most recent click.
                Bridge bridge = DataTools.Methods.FindBridge(DisplayForm.Art3D.SheetEntitiesInCameraView(Globals.WorkSheet), hiddenLayers,
                                                    x, y, distance, false,
                                                    out passCount, out bridgeSegment, out bridgeLength,
                                                    out bridgeAnchor, out hoveredEntity, out bridgeIndex);

                if (e.Button == MouseButtons.Right)
                {
                    // Saves the click location so that EditBridge can open its dialog next to
                    // where the menu was opened.
                    contextMenuPoint = e.Location;

                    if (hoveredEntity != null)
                    {
                        // With a bridge under the cursor, only the two items that act on an
                        // existing bridge are enabled. In every other case, only adding a bridge
                        // is enabled.
                        if (bridge != null)
                        {
                            Globals.EnableContextMenuItem(addBridgeMenuItem, false);
                            Globals.EnableContextMenuItem(contextItemB, true);
                            Globals.EnableContextMenuItem(contextItemC, true);
                        }
                        else
                        {
                            Globals.EnableContextMenuItem(addBridgeMenuItem, true);
                            Globals.EnableContextMenuItem(contextItemB, false);
                            Globals.EnableContextMenuItem(contextItemC, false);
                        }
                    }
                    else
                    {
                        Globals.EnableContextMenuItem(addBridgeMenuItem, true);
                        Globals.EnableContextMenuItem(contextItemB, false);
                        Globals.EnableContextMenuItem(contextItemC, false);
                    }
                }
                //Left clicking will select the bridge, or add a new one to the shape
                else if (e.Button == MouseButtons.Left)
                {
                    if (bridge != null)
                    {
                        // A bridge was hit. The cursor changes, and the bridge's two end points
                        // are marked with blue octagons.
                        DisplayForm.Art3D.Cursor = Cursors.SizeAll;

                        //Remove the current bridging display
                        DisplayForm.Art3D.VertexBuffers.Remove("PreliminaryBridge");

                        //Will need these to construct the end points of the bridge
                        LinearToolPath lToolPath = (LinearToolPath)hoveredEntity.GetToolPath(passCount);
                        DPoint2D p0, p1;
                        double fb_0, fb_1;
                        lToolPath.GetBridgeInfo(bridge, out p0, out fb_0, out p1, out fb_1);

                        //The Vertex Buffer holding the information to display
                        LineSegmentList vb = DisplayForm.Art3D.VertexBuffers.AddNewLineSegmentList("PreliminaryBridge");
                        vb.Visible = true;

                        //Add two octagons at the beginning and end of the bridge
                        LineSegmentList.AddOctagon(vb, new Vector3((float)p0.X, (float)p0.Y, 0), Color.Blue);
                        LineSegmentList.AddOctagon(vb, new Vector3((float)p1.X, (float)p1.Y, 0), Color.Blue);

                        DisplayForm.Art3D.UpdateDisplay = true;

                        // Enters dragging mode with the drag offset reset to zero.
                        SetDragging(true);

                        bridgeOffset = 0;
                    }
                    else if (hoveredEntity != null)
                    {
                        // A shape was hit but no bridge was. A bridge with the default settings is
                        // added at the picked segment and position.
                        DisplayForm.Art3D.Cursor = crosshairCursor;
                        AddBridgeAtSelection();
                    }
                }

            }
        }
        #endregion
        #region Private Event Handlers

        /// <summary>
        /// Adds a new bridge onto the selected entity with default settings
        /// </summary>
        private void AddBridgeAtSelection()
        {
            // Relies on hoveredEntity, passCount, bridgeSegment and bridgeLength as left by the
            // last FindBridge call in HandleMouseSelect.
            double maxLength = ToolPathingTool.MaxBridgeLength(hoveredEntity, passCount);

            SettingsData.Bridge bridge = new SettingsData.Bridge();
            bridge.Segment = bridgeSegment;
            bridge.StartPosition = bridgeLength;
            bridge.Length = ArtToolPath.Properties.Settings.Default.DefaultBridgeLength;
            // The default length is limited to the longest bridge this tool path allows. For
            // example, a default of 5 with a maximum of 3 gives a bridge of length 3.
            if (bridge.Length > maxLength)
                bridge.Length = maxLength;
            bridge.Slope = ArtToolPath.Properties.Settings.Default.DefaultBridgeSlope;
            bridge.Height = ArtToolPath.Properties.Settings.Default.DefaultBridgeHeight;
            // A 2D choice made in ShowBridgeDialog takes priority. Without one, the bridge is 2D
            // when the main tool's type has no property with the Depth parameter's name, found
            // through reflection.
            bridge.Is2D = bridgeIs2D.HasValue ? bridgeIs2D.Value :
                                            ((LinearToolPath)hoveredEntity.GetToolPath(passCount)).Strategy.MainTool.
                                            GetType().GetProperty(SettingsData.Toolpathing
                                                                           .ToolParameter.Depth.Name) == null;

            m_pdataSet.EnableMutipleUndo();
            // Keeps the index that AddBridge returns, so a following EditBridge works on the
            // bridge just added.
            bridgeIndex = ToolPathingTool.AddBridge(m_pdataSet, hoveredEntity, passCount, bridge);
            m_pdataSet.DisableMutipleUndo();

            // Refreshes the display so the new bridge appears.
            DisplayForm.Art3D.CancelDisplayWorkerAndUpdateCritical();
        }

        /// <summary>
        /// Shows the bridge dialog with the default bridge settings and saves
        /// the settings when the dialog is accepted
        /// </summary>
        private DialogResult ShowBridgeDialog()
        {
            DynAddBridgeForm DlgForm = new DynAddBridgeForm();
            DlgForm.Text = "Edit a Bridge";

            DlgForm.StartPosition = FormStartPosition.CenterParent;
            // The dialog starts from the position of the last pick and the saved default bridge
            // settings.
            DlgForm.Bridge.Segment = bridgeSegment;
            DlgForm.Bridge.StartPosition = bridgeLength;
            DlgForm.Bridge.Length = ArtToolPath.Properties.Settings.Default.DefaultBridgeLength;
            DlgForm.Bridge.Slope = ArtToolPath.Properties.Settings.Default.DefaultBridgeSlope;
            DlgForm.Bridge.Height = ArtToolPath.Properties.Settings.Default.DefaultBridgeHeight;
            DlgForm.Bridge.Is2D = ArtToolPath.Properties.Settings.Default.DefaultIsBridge2D;

            DialogResult result = DlgForm.ShowDialog();

            if (result == DialogResult.OK)
            {
                // Only an accepted dialog updates the saved defaults. Save writes them to the user
                // settings so that later sessions use them.
                ArtToolPath.Properties.Settings.Default.DefaultBridgeLength = DlgForm.Bridge.Length;
                ArtToolPath.Properties.Settings.Default.DefaultBridgeSlope = DlgForm.Bridge.Slope;
                ArtToolPath.Properties.Settings.Default.DefaultBridgeHeight = DlgForm.Bridge.Height;
                ArtToolPath.Properties.Settings.Default.DefaultIsBridge2D = DlgForm.Bridge.Is2D;
                ArtToolPath.Properties.Settings.Default.Save();

                // Keeping the 2D choice in bridgeIs2D makes AddBridgeAtSelection use it instead of
                // checking the tool.
                bridgeIs2D = DlgForm.Bridge.Is2D;
            }

            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            DlgForm.Dispose();

            return result;
        }
        #endregion

        #region Private Event Handlers
        /// <summary>
        /// Shows the dialog for editing an already selected bridge.
        /// </summary>
        private void EditBridge(object sender, EventArgs e)
        {
            // The maximum length is worked out once and captured by the LengthChanged handler
            // below, which uses it while the user edits the length.
            double maxLength = ToolPathingTool.MaxBridgeLength(hoveredEntity, passCount);

            DynAddBridgeForm DlgForm = new DynAddBridgeForm();
            DlgForm.Text = "Edit Existing Bridge";

            //Keep the dialog inside the display so that it is much easier for the user to edit
            //the length and have the bridge slide up and down the path

            int new_bwForm_X = contextMenuPoint.X;
            // If the dialog would extend past the right edge of the display, the stored menu point
            // moves left by the overflow. For example, X 900 with width 300 and right edge 1000
            // gives X 700. The bottom edge is handled the same way. contextMenuPoint itself is
            // changed.
            if (new_bwForm_X + DlgForm.Size.Width > DisplayForm.Art3D.Bounds.Right)
                contextMenuPoint.X -=
                    (contextMenuPoint.X + DlgForm.Size.Width) - DisplayForm.Art3D.Bounds.Right;

            if (contextMenuPoint.Y + DlgForm.Size.Height > DisplayForm.Art3D.Bounds.Bottom)
                contextMenuPoint.Y -=
                           (contextMenuPoint.Y + DlgForm.Size.Height) - DisplayForm.Art3D.Bounds.Bottom;

            DlgForm.Location = DisplayForm.Art3D.PointToScreen(contextMenuPoint);

            // Reads the bridge at bridgeIndex from the pass's tool path. The dialog edits a new
            // SettingsData.Bridge built from it.
            Bridge BridInfo = ((LinearToolPath)hoveredEntity.GetToolPath(passCount)).Bridges[bridgeIndex];
            DlgForm.Bridge = new SettingsData.Bridge(BridInfo);
            DlgForm.Bridge.LengthChanged += (s, args) => OnLengthChanged(DlgForm, maxLength);
            DlgForm.CancelVisible = true;
            DlgForm.ShowDialog();

            // On OK, the edit is applied by removing the old bridge and adding the dialog's
            // bridge, both inside one EnableMutipleUndo/DisableMutipleUndo bracket. bridgeIndex
            // then points at the replacement.
            if (DlgForm.DialogResult == DialogResult.OK)
            {
                m_pdataSet.EnableMutipleUndo();
                m_pdataSet.RemoveBridge(hoveredEntity, passCount, bridgeIndex);
                bridgeIndex = ToolPathingTool.AddBridge(m_pdataSet, hoveredEntity, passCount, DlgForm.Bridge);
                m_pdataSet.DisableMutipleUndo();
            }
            DlgForm.Dispose();

            // Refreshes the display whether or not the edit was accepted.
            DisplayForm.Art3D.CancelDisplayWorkerAndUpdateCritical();
        }
        #endregion

        #region Public "Event" Handlers

        /// <summary>
        /// Do this when the tool page moves to the background.  A "lite" version of exiting the tool.
        /// </summary>
        public void OnLoseActivation()
        {
            DeactivateModes();
        }
        #endregion

        #region Private Event Handlers
        /// <summary>
        /// Event Handler for tool defaults button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenToolDefaults(object sender, EventArgs e)
        {
            //Show the dialog and dispose of the form when done
            using (DynToolDefaultsForm2 form = new DynToolDefaultsForm2(m_pdataSet, DisplayForm))
            {
                form.ShowDialog();
            }
        }

        private void ExecuteDefault(object sender, EventArgs e)
        {
            Execute("[12]FindLink");
        }

        /// <summary>
        /// Toggles the display state and returns to selection when it is turned off
        /// </summary>
        private void ToggleDisplayState()
        {
            //Toggle
            SetDisplayStateActive(!IsDisplayStateActive());

            if (!IsDisplayStateActive())
            {
                Globals.ActivateSelect.Invoke(MdiParent, null);
            }
        }

        /// <summary>
        /// Event handler for when the change tool button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenToolChanger(object sender, EventArgs e)
        {
            using (DynToolChanger2 form = new DynToolChanger2(m_pdataSet))
            {
                form.ShowDialog();
                // Runs after the changer dialog closes, whatever its result.
                Execute("[12]ChangeTool");
            }
        }

        /// <summary>
        /// Event handler for making a new bridge
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BeginBridgeSelection(object sender, EventArgs e)
        {
            //First lets check to see if these shapes can have bridges added
            //to them.
            if (m_pdataSet.IsSheetValidForOperation(EntityOperationType.BridgeAdd, true,
                                                    Globals.txtShapesCanNotAdd))
            {
                ToggleSelectState();
            }
        }

        /// <summary>
        /// Method for toggle autobridging
        /// </summary>
        private void ToggleSelectState()
        {
            //Toggle
            SetBridging(!IsBridging());

            // Leaving bridge mode hands control back to the parent's select tool, invoked on
            // MdiParent through reflection.
            if (!IsBridging())
            {
                Globals.ActivateSelect.Invoke(MdiParent, null);
            }
        }

        /// <summary>
        /// Event handler for the mode button.  Leaves the current mode
        /// when the button is no longer checked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpdateModeButton(object sender, EventArgs e)
        {
            // Leaves all modes only when the button has just been unchecked. Checking it does
            // nothing here.
            if (!openToolButton.Checked)
            {
                DeactivateModes();
            }
        }
        #endregion

        #region Link Path
        /// <summary>
        /// Event handler for the Link tool button.  Toggles the link mode
        /// when the shapes on the sheet can be linked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BeginLinkSelection(object sender, EventArgs e)
        {
            // Link mode is toggled only if the sheet passes the LinkAdd check.
            if (m_pdataSet.IsSheetValidForOperation(EntityOperationType.LinkAdd, true,
                                                    "The selected shapes can not be linked."))
            {
                ToggleLinkState();
            }
        }

        /// <summary>
        /// Toggles the link mode
        /// </summary>
        private void ToggleLinkState()
        {
            SetLinking(!IsLinking());

            // Turning link mode off returns to the parent's select tool, as in the other toggles.
            if (!IsLinking())
            {
                Globals.ActivateSelect.Invoke(MdiParent, null);
            }
        }

        /// <summary>
        /// Handler for a mouse press on the display.  A left press on a highlighted
        /// end point starts a link, a right press looks for an existing link.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMouseDownPick(object sender, MouseEventArgs e)
        {
            // Presses are ignored while a link is being built (dragLineActive). A left press only
            // starts a link when start point mode is active.
            if (!dragLineActive && e.Button == MouseButtons.Left)
            {
                if (IsStartPointMode())
                {
                    // Setting lastUpdate 200 ms in the past lets the first UpdateLinkPath pass its
                    // 200 ms throttle immediately.
                    lastUpdate = DateTime.Now.Subtract(new TimeSpan(0, 0, 0, 0, 200));
                    // Dragging is turned on before CollectStartPoints, because that method returns
                    // different points while dragging. It then offers only the start points in the
                    // source's tool group, excluding the source itself.
                    SetDragging(true);
                    DisplayForm.Art3D.StartPointHighlightIndex = -1;
                    DisplayForm.Art3D.StartPoints = CollectStartPoints();

                    int entityId = ((Entity)endPoint.Shape).EntityID;
                    // The cache key joins the entity ID and the tool path index as text, so entity
                    // 12 with index 3 gives "123". A path finder is built once per key and reused
                    // by later drags from the same end point.
                    pathKey = entityId.ToString() + endPoint.ToolpathingIndex.ToString();
                    if (!pathFinderCache.ContainsKey(pathKey))
                    {
                        CreatePathFinder();
                    }

                    // Clearing the target means that a release without a highlighted start point
                    // does not build a link.
                    selectedStartPoint = null;
                    DisplayForm.Art3D.CancelDisplayWorkerAndUpdateNormal();
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                Vector3 p = DisplayForm.Art3D.UnProjectWorkPlane(e.Location);
                Vector3 p2 = DisplayForm.Art3D.UnProjectWorkPlane(new Point(e.X + 10, e.Y)); //To Get the pixel distance
                // Uses the same 10-pixel world tolerance as the bridge pick, here to find an
                // existing link near the cursor.
                double distance = (p - p2).Length();

                linkData = DataTools.Methods.FindLinkData(m_pdataSet.Entities, p.X, p.Y, distance);
                // The link menu item is enabled only when a link was found. The found data stays
                // in linkData.
                Globals.EnableContextMenuItem(linkMenuItem, linkData != null);
            }
        }

        /// <summary>
        /// Handler for mouse over the display.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMouseMoveHighlight(object sender, MouseEventArgs e)
        {

            // While a link is being built, highlighting stops, so the source and target that
            // CompleteLinkWork reads cannot change.
            if (!dragLineActive)
            {
                if (IsDragging())
                {
                    // While dragging, the highlighted point is the drop target.
                    selectedStartPoint = DisplayForm.Art3D.HighlightStartPoint(e.X, e.Y);
                }
                else
                {
                    ///Just highlight the first one that comes up.
                    endPoint = DisplayForm.Art3D.HighlightStartPoint(e.X, e.Y);
                    OnbtnMoveStrtPnts(endPoint != null);
                    DisplayForm.Art3D.UpdateDisplay = true;
                }
            }
        }

        /// <summary>
        /// Event Handler for when the mouse button is released over the Display.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMouseUpRelease(object sender, MouseEventArgs e)
        {
            // Only a left release that ends a drag is handled.
            if (!dragLineActive && e.Button == MouseButtons.Left)
            {
                if (IsDragging())
                {
                    SetDragging(false);
                    if (selectedStartPoint != null)
                    {
                        // A release on a start point fixes the pair and locks mouse handling until
                        // CompleteLinkWork clears dragLineActive.
                        dragLineActive = true;
                        UpdateLinkPath();
                    }
                    else
                    {
                        // With no target, dragging is already off, so this restores the display to
                        // the end points of all linkable groups.
                        DisplayForm.Art3D.StartPoints = CollectStartPoints();
                    }
                }
            }
        }

        /// <summary>
        /// Adds a path finder to our dictionary
        /// </summary>
        private void CreatePathFinder()
        {
            // The search starts from the end point of the source tool path.
            DPoint3D pathEnd = ((ToolPath)endPoint.Shape.ToolPaths[endPoint.ToolpathingIndex]).EndPoint;
            ArtGeometry.DPoint2D dPoint = new DPoint2D(pathEnd.X, pathEnd.Y);
            // The search radius defaults to 0.1. It is replaced by the main tool's CutWidth when
            // that parameter can be read as a double.
            double search_radius = 0.1;
            object valObj =
                SettingsData.Toolpathing.ToolParameter.GetPropertyValue(
                ((LinearToolPath)endPoint.Shape.ToolPaths[endPoint.ToolpathingIndex])
                    .Strategy.MainTool,
                SettingsData.Toolpathing.ToolParameter.CutWidth.Name, typeof(double));

            if (valObj != null)
                search_radius = (double)valObj;

            pathFinderCache.Add(pathKey,
                                 new PathFinder2D(
                                       dPoint,
                                       search_radius,
                                       m_pdataSet,
                                       Globals.WorkSheetWidth,
                                       Globals.WorkSheetHeight));

            // The grid interval is set on the cached path finder after it is created.
            pathFinderCache[pathKey].GridInterval = 20.0;
        }

        /// <summary>
        /// Examines the entities in the current worksheet and generates
        /// a list of points that can be accessed for linking.
        /// </summary>
        /// <returns>Multiple points of different shapes eligible for linking</returns>
        private List<ArtControlLibrary.DisplayComponent.DXDisplay.StartPointData> CollectStartPoints()
        {
            // The dragging branch returns the start points of one group. The other branch returns
            // end points of every group.
            if (IsDragging())
            {
                IList<LinkEndpoint> pathLinks;
                List<ArtControlLibrary.DisplayComponent.DXDisplay.StartPointData> m_StartPointInfo =
                    new List<ArtControlLibrary.DisplayComponent.DXDisplay.StartPointData>();

                bool validStartPoint = false;
                // Each group from GetLinksByTool is scanned. The list is rebuilt for every group,
                // so only the group that contains the source end point is returned.
                foreach (IList<LinkEndpoint> pathLink in linkStore.GetLinksByTool().Values)
                {
                    pathLinks = pathLink;
                    m_StartPointInfo = new List<ArtControlLibrary.DisplayComponent.DXDisplay.StartPointData>();
                    validStartPoint = false;
                    foreach (LinkEndpoint pathD in pathLinks)
                    {
                        if (pathD.Entity == endPoint.Shape &&
                            pathD.TpIndex == endPoint.ToolpathingIndex)
                        {
                            // The source itself is left out of the list, so it cannot be chosen as
                            // its own target.
                            validStartPoint = true;
                        }
                        else
                        {
                            ArtControlLibrary.DisplayComponent.DXDisplay.StartPointData strtPntData =
                                new ArtControlLibrary.DisplayComponent.DXDisplay.StartPointData();

                            strtPntData.WorkSheet = pathD.WorkSheet;
                            // Drop targets use each endpoint's StartPoint and its display entity
                            // and index.
                            strtPntData.X = pathD.StartPoint[0];
                            strtPntData.Y = pathD.StartPoint[1];
                            strtPntData.Z = pathD.StartPoint[2];
                            strtPntData.Shape = pathD.DisplayEntity;
                            strtPntData.ToolpathingIndex = pathD.DisplayTpIndex;
                            strtPntData.Layer = ((Entity)pathD.DisplayEntity).Layer;
                            m_StartPointInfo.Add(strtPntData);
                        }
                    }

                    if (validStartPoint)
                    {
                        // If no group contains the source, the loop ends and the method returns
                        // the empty list at the end.
                        return m_StartPointInfo;
                    }

                }
            }
            else
            {
                List<ArtControlLibrary.DisplayComponent.DXDisplay.StartPointData> validLinkStartPoints =
                    new List<ArtControlLibrary.DisplayComponent.DXDisplay.StartPointData>();

                foreach (IList<LinkEndpoint> pathLink in linkStore.GetLinksByTool().Values)
                {
                    // Groups with fewer than two members are skipped, so only tool paths that have
                    // something to link to are offered as sources.
                    if (pathLink.Count >= 2)
                    {
                        foreach (LinkEndpoint pathD in pathLink)
                        {
                            ArtControlLibrary.DisplayComponent.DXDisplay.StartPointData strtPntData =
                                new ArtControlLibrary.DisplayComponent.DXDisplay.StartPointData();

                            strtPntData.WorkSheet = pathD.WorkSheet;
                            // Sources are shown at each endpoint's EndPoint on its own entity.
                            // Targets use StartPoint and the display entity.
                            strtPntData.X = pathD.EndPoint[0];
                            strtPntData.Y = pathD.EndPoint[1];
                            strtPntData.Z = pathD.EndPoint[2];
                            strtPntData.Shape = pathD.Entity;
                            strtPntData.ToolpathingIndex = pathD.DisplayTpIndex;
                            strtPntData.Layer = ((Entity)pathD.Entity).Layer;
                            validLinkStartPoints.Add(strtPntData);
                        }
                    }
                }

                return validLinkStartPoints;
            }
            return new List<ArtControlLibrary.DisplayComponent.DXDisplay.StartPointData>();
        }

        /// <summary>
        /// Builds the link between the highlighted end point and the selected start
        /// point, either directly or through a path found in the background.
        /// </summary>
        private void UpdateLinkPath()
        {
            // Without a path link, the link is a straight line between the two points, built on
            // the calling thread. Otherwise a path is searched for in the background.
            if (!addLinkIsPathLinkPresent())
            {
                if (ConfirmLink())
                {
                    // The straight link has two points: the source path's end and the target
                    // path's start, reduced to X and Y.
                    dragPoints = new List<DPoint2D>();
                    DPoint3D ePoint = ((ToolPath)endPoint.Shape.ToolPaths[endPoint.ToolpathingIndex]).EndPoint;
                    DPoint3D sPoint = ((ToolPath)selectedStartPoint.Shape.ToolPaths[selectedStartPoint.ToolpathingIndex]).StartPoint;

                    dragPoints.Add(new DPoint2D(ePoint.X, ePoint.Y));
                    dragPoints.Add(new DPoint2D(sPoint.X, sPoint.Y));

                }

                // Called directly, with no worker involved. If ConfirmLink was declined, no new
                // points are set here.
                CompleteLinkWork(this,
                    new RunWorkerCompletedEventArgs(null, null, false));

            }
            else
            {
                // Updates less than 200 ms after the last one are dropped.
                if ((DateTime.Now.Subtract(lastUpdate) < new TimeSpan(0, 0, 0, 0, 200)))
                {
                    return;
                }

                // Waits for zero milliseconds, so a call returns at once instead of blocking when
                // another thread holds cacheMutex. The mutex is released at the end of this
                // branch.
                if (!cacheMutex.WaitOne(0, false))
                {
                    return;
                }

                lastUpdate = DateTime.Now;
                PathFinder2D pathFinder = null;
                DPoint3D spPoint;
                DPoint2D secPoint;
                if (ConfirmLink())
                {
                    // A worker from an earlier update is cancelled if it is still running, then
                    // disposed and replaced, so only the newest search reports results.
                    if (pathWorker != null)
                    {
                        if (pathWorker.IsBusy)
                        {
                            pathWorker.CancelAsync();
                        }
                        pathWorker.Dispose();
                        pathWorker = null;
                    }

                    pathWorker = new BackgroundWorker();
                    pathWorker.DoWork += new DoWorkEventHandler(RunPathFinding);
                    pathWorker.ProgressChanged +=
                        new ProgressChangedEventHandler(
                        delegate(object sender, ProgressChangedEventArgs e)
                        {
                            MdiParent.Invoke(new ThreadStart(() =>
                                {
                                    clearProgressBar_Invoked(e);
                                }));

                            // Each progress report can carry a point list. It becomes dragPoints,
                            // the points CompleteLinkWork will link, and is drawn as the cut-order
                            // polyline.
                            IList<DPoint2D> points = (IList<DPoint2D>)e.UserState;

                            if (points != null)
                            {
                                dragPoints = points;
                                MdiParent.Invoke(new ThreadStart(() =>
                                {
                                    addCutPathPic_Invoked();
                                }));

                                // displayMutex is held while the display's polyline is replaced
                                // with points converted to 3-element arrays with Z set to 0.
                                displayMutex.WaitOne();
                                List<double[]> points1 = new List<double[]>();
                                foreach (ArtGeometry.DPoint2D point in points)
                                {
                                    double[] pointArray = new double[3];
                                    pointArray[0] = point.X;
                                    pointArray[1] = point.Y;
                                    pointArray[2] = 0;

                                    points1.Add(pointArray);
                                }
                                DisplayForm.Art3D.ScreenPolyLineSegments = points1;
                                DisplayForm.Art3D.ShowCutOrderPath = true;
                                DisplayForm.Art3D.UpdateDisplay = true;

                                displayMutex.ReleaseMutex();
                            }


                        });
                    // CompleteLinkWork runs when the search finishes. It handles both the worker's
                    // result and the direct calls.
                    pathWorker.RunWorkerCompleted +=
                        new RunWorkerCompletedEventHandler(CompleteLinkWork);
                    pathWorker.WorkerSupportsCancellation = true;
                    pathWorker.WorkerReportsProgress = true;

                    spPoint = ((ToolPath)selectedStartPoint.Shape.ToolPaths[selectedStartPoint.ToolpathingIndex]).StartPoint;
                    secPoint = new ArtGeometry.DPoint2D(spPoint.X, spPoint.Y);

                    // The cached path finder for the source keeps its start. Only its end moves to
                    // the target's start point, and it is then passed to RunPathFinding as the
                    // worker argument.
                    pathFinder = pathFinderCache[pathKey];
                    pathFinder.SetNewEnd(secPoint);

                    pathWorker.RunWorkerAsync(pathFinder);
                }
                else
                {
                    // When the user declines, the link work is still finished here (with cancelled
                    // set to true) so that the busy state and dragLineActive are reset.
                    CompleteLinkWork(this,
                                                           new RunWorkerCompletedEventArgs(null,
                                                                                           null,
                                                                                            true));
                }

                cacheMutex.ReleaseMutex();
            }
        }

        private bool ConfirmLink()
        {
            ArtDataSet.Entity refShape = endPoint.Shape,
                              seccondShape = selectedStartPoint.Shape;

            // If the source's link has a LinkRefEntity, that entity stands in for the source. The
            // target uses LinkSourceEntity in the same way.
            LinkEndpoint toolPathInfo = linkStore.FindLink((ClosedShape)refShape, endPoint.ToolpathingIndex);
            if (toolPathInfo != null && toolPathInfo.LinkRefEntity != null)
            {
                refShape = toolPathInfo.LinkRefEntity;
            }

            ///First we check to see if these shapes are actually the end shapes of the
            ///entity chain,so one does not have to select all of the shapes before
            ///being able to heal
            ArtDataSet.Group refgroup = m_pdataSet.GetContainingGroup(refShape);

            toolPathInfo = linkStore.FindLink((ClosedShape)seccondShape, selectedStartPoint.ToolpathingIndex);
            if (toolPathInfo != null && toolPathInfo.LinkSourceEntity != null)
            {
                seccondShape = toolPathInfo.LinkSourceEntity;
            }

            ArtDataSet.Group seGroup = m_pdataSet.GetContainingGroup(seccondShape);

            // No question is asked when both shapes are in the same group, or when each side has
            // no group or FindLinks returns as many links as its group has entities. For example,
            // a group of 3 with 3 found links counts as fully covered.
            bool allEntitiesSelected = ((refgroup == seGroup) ||

                                        ((refgroup == null || refgroup.Entities.Count ==
                                        m_pdataSet.FindLinks(refShape).Count) &&

                                        (seGroup == null || seGroup.Entities.Count ==
                                        m_pdataSet.FindLinks(seccondShape).Count)));
            if (allEntitiesSelected)
            {
                return true;
            }
            else
            {
                // Otherwise the user is asked, and only Yes allows the link.
                DialogResult ansr = ArtMessageBox.MessageBoxEx.Show(Globals.txtTempLink,
                                               Globals.warning,
                                               MessageBoxButtons.YesNo,
                                               MessageBoxIcon.Question);

                return (ansr == DialogResult.Yes);
            }
        }

        private void CompleteLinkWork(object sender, RunWorkerCompletedEventArgs e)
        {
            // The busy flag, status text and cachedMethod14 are run on MdiParent's thread, because
            // this method can run after a background search.
            MdiParent.Invoke(new ThreadStart(() =>
                {
                    MethodInfo MI = SetBusyMethod;
                    MI.Invoke(MdiParent, new object[] { false });
                    MI = SetStatusMethod;
                    MI.Invoke(MdiParent, new object[] { string.Empty });
                    cachedMethod14.Invoke(MdiParent, null);
                }));

            // With no points, nothing is linked. The display and state are still reset below.
            if (dragPoints != null)
            {
                IList<DSegment2D> segm = ArtGeometry.Methods.ConvertPointsToSegments(this.dragPoints);

                foreach (DSegment2D segment in segm)
                {
                    // Each segment is shifted by the negative of the source shape's DX, DY and DZ
                    // and then rotated by its negative DTheta. Reversing the two steps gives a
                    // different result whenever the offset is not zero.
                    segment.Move(-endPoint.Shape.DX,
                                  -endPoint.Shape.DY,
                                  -endPoint.Shape.DZ);
                    segment.Rotate(-endPoint.Shape.DTheta);
                }

                // Display updates are held while the data changes and released afterwards with one
                // critical update.
                DisplayForm.Art3D.SuspendDisplayUpdate = true;

                // In persistent mode, a registry is rebuilt from the data set just for this link
                // and dropped afterwards. Otherwise the link falls inside an
                // EnableMutipleUndo/DisableMutipleUndo bracket.
                if (IsLinkPersistent())
                {
                    linkStore = new ToolPathRegistry(m_pdataSet);
                }
                else
                {
                    m_pdataSet.EnableMutipleUndo();
                }

                // Each side's entry in the registry supplies the LinkRefEntity passed to Link with
                // that side's shape and index.
                LinkEndpoint pth1 = linkStore.FindLink(endPoint.Shape, endPoint.ToolpathingIndex);
                LinkEndpoint pth2 = linkStore.FindLink(selectedStartPoint.Shape, selectedStartPoint.ToolpathingIndex);

                m_pdataSet.Link(endPoint.Shape,
                           endPoint.ToolpathingIndex,
                           pth1.LinkRefEntity,
                           selectedStartPoint.Shape,
                           selectedStartPoint.ToolpathingIndex,
                           pth2.LinkRefEntity,
                           segm);

                if (IsLinkPersistent())
                {
                    linkStore = null;
                }
                else
                {
                    m_pdataSet.DisableMutipleUndo();
                    // In non-persistent mode, the registry is updated by hand: the source's entry
                    // is removed and the target's entries are marked.
                    linkStore.RemoveLink(endPoint.Shape, endPoint.ToolpathingIndex);
                    linkStore.MarkLinks(selectedStartPoint.Shape, selectedStartPoint.ToolpathingIndex);
                }

                DisplayForm.Art3D.SuspendDisplayUpdate = false;
                DisplayForm.Art3D.UpdateDisplayCritical();

            }

            // Clearing the points and hiding the cut-order path stops the next link from reusing
            // this path.
            dragPoints = null;
            DisplayForm.Art3D.ShowCutOrderPath = false;
            if (!IsLinkPersistent())
            {
                // In non-persistent mode, the start points are refreshed from the updated
                // registry. Persistent mode left linkStore null above.
                DisplayForm.Art3D.StartPoints = CollectStartPoints();
            }

            MethodInfo mi = cachedMethod5;
            mi.Invoke(MdiParent,
                      new object[] { Globals.txtMovingShapesProgress });

            // Clearing the flag lets the mouse handlers respond again and allows the next link to
            // start.
            dragLineActive = false;
        }
        #endregion
    }
}

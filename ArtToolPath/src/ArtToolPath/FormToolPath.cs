/*
 * Manages the tool-path form's editing modes (start points, cut order, bridge finder, pathing,
 * drill tool), which share one 3D display and one dataset. Each Set...Mode(true) first calls
 * ApplyMode with its own mode so that any other active mode is switched off. It then requires a
 * non-empty m_pdataSet before it configures DisplayForm.Art3D, the shared context-menu text and
 * commands in SettingsData.Globals, and the matching button, menu and ribbon check marks. Passing
 * false restores those settings only when the mode was on. Bridge-finder mode attaches mouse
 * handlers and two BackgroundWorkers that run bgwFindBridges_DoWork, which turns the mouse
 * position into world coordinates and searches for a bridge; bgwFindBridges_RunWorkerCompleted
 * then sets the cursor, draws marker octagons in temporary vertex buffers and clears hoverBusy.
 * SetDataBase swaps the dataset and moves the DataChanged subscription and the SortingTool along
 * with it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;
using ArtMathLibrary;
using ArtGeometry;
using CaldaRen;
using DataTools;
using ArtControlLibrary;
using ArtControlLibrary.DisplayComponent;
using DXDisplay = ArtControlLibrary.DisplayComponent.DXDisplay;
using ArtControlLibrary.DisplayComponent.VertexHandlers;
using ArtDataSet;
using ArtDisplay;
using SettingsData;
using SettingsData.Toolpathing;
using Qios.DevSuite.Components;
using Qios.DevSuite.Components.Ribbon;

using Microsoft.DirectX;
using System.ComponentModel;


namespace ArtToolPath
{
    public partial class FormToolPath : System.Windows.Forms.Form
    {
        #region Tool Path Generation Variables.
        private bool drillToolActive;
        /// <summary>
        /// Value of Art3D.ShowCutOrder saved when cut-order mode starts. SetCutOrderMode(false)
        /// writes it back, because the mode forces ShowCutOrder off while it runs.
        /// </summary>
        private bool previousShowCutOrder;
        private bool isSelectionActive;
        /// <summary>
        /// Dataset behind every mode. Each Set...Mode(true) checks its Count and, when it is zero,
        /// only clears that mode's check marks. Replace it through SetDataBase so that the
        /// DataChanged handler and the SortingTool follow the new instance.
        /// </summary>
        public ArtDataSet.ArtTSDataBase m_pdataSet;
        /// <summary>
        /// Host of Art3D, the 3D view that every mode configures. It must be set before any mode is
        /// switched on or off, because the setters dereference it without a null check.
        /// </summary>
        internal ArtDisplay.FormDisplay DisplayForm;
        private MethodInfo HostGetMethodOne;
        private MethodInfo HostGetMethodTwo;
        private MethodInfo AddRibbonToHost;
        private MethodInfo AddToolStripToHost;
        private MethodInfo HostGetMethodFive;
        private MethodInfo HostGetMethodSix;
        private MethodInfo CreateDisplayForm;
        private MethodInfo ActivateFormButton;
        private MethodInfo HostGetMethodNine;
        private MethodInfo BusyStateMethod;
        private MethodInfo HostGetMethodEleven;
        private MethodInfo HostGetMethodTwelve;
        private MethodInfo HostGetMethodThirteen;
        private MethodInfo HostGetMethodFourteen;
        private double mouseDownX;
        private double mouseDownY;
        private double dragCurrentX;
        private double dragCurrentY;
        private double mouseUpX;
        private double mouseUpY;
        private double lastX;
        private double lastY;
        private double lastPointX;
        private double lastPointY;
        private double lastPointZ;
        /// <summary>
        /// Points picked in cut-order mode. The list is emptied, or recreated if null, each time
        /// the mode is switched on, so a new pick never continues an old list.
        /// </summary>
        private List<Vector3D> cutOrderPoints;
        /// <summary>
        /// Mode flags read by the Is...Active helpers. Each setter assigns its flag only after the
        /// display has been reconfigured, or sets it false when it returns early on an empty
        /// dataset.
        /// </summary>
        private bool isCutOrderMode;
        private bool isBridgeFinderMode;
        private bool isPathingActive;
        private List<Entity> selectedEntities;
        private bool isCustomCursorSet;
        private bool isStartPointMode;
        private IList<DSegment2D> leadinSegments;
        private IList<DSegment2D> lastSegments;
        private LeadinParameters leadinParameters;
        private LeadoutParameters leadoutParameters;
        private int leadinIndex;
        private double leadinOffset;
        private ClosedShape savedEntity;
        /// <summary>
        /// Cursors built in the constructor from hand images; either one stays null when its image
        /// is missing. The bridge completion handler shows PrimaryCursor over an entity with no
        /// bridge, and SecondaryCursor when nothing is hit.
        /// </summary>
        private Cursor PrimaryCursor;
        private Cursor SecondaryCursor;
        private DynTemplateForm2 drillTemplateForm;

        /// <summary>
        /// These exist only while bridge-finder mode is on: they are created in
        /// SetBridgeFinderMode(true), then disposed and set to null when the mode ends. Both run
        /// bgwFindBridges_DoWork but report to different completion handlers, and only
        /// PreviewWorker accepts cancellation.
        /// </summary>
        private BackgroundWorker ToolpathWorker;
        private BackgroundWorker PreviewWorker;

        /// <summary>
        /// Cleared by bgwFindBridges_RunWorkerCompleted after every hover search, whatever its
        /// outcome.
        /// </summary>
        private bool hoverBusy;
        private bool clickBusy;
        private int dragStepCount;
        /// <summary>
        /// Built in SetDataBase for the dataset given there; it is null whenever no non-null
        /// dataset has been set through that method.
        /// </summary>
        private SortingTool sortingTool;

        private bool? bridgeIs2D;
        private Point lastMouseLocation;
        private ToolPathRegistry linkManager;
        /// <summary>
        /// Created with initiallyOwned false, so no thread holds it until one waits on it.
        /// </summary>
        private Mutex ProcessMutex = new Mutex(false);
        private List<TemplateMapItem> templateMap;
        /// <summary>
        /// Drag state of the bridge being moved. The drag branch of
        /// bgwFindBridges_RunWorkerCompleted reads entity, selectedToolPathIndex, bridgeIndex,
        /// segmentIndex and bridgeOffset, and writes bridgePosition.
        /// </summary>
        private double bridgeOffset;
        private int selectedToolPathIndex;
        private int segmentIndex;
        private DPoint2D lastPoint;
        private Entity entity;
        private int bridgeIndex;
        private double bridgePosition;
        /// <summary>
        /// Path finders keyed by string; the dictionary starts empty.
        /// </summary>
        private Dictionary<string, PathFinder2D> pathFinders = new Dictionary<string, PathFinder2D>();
        private string activeKey;
        /// <summary>
        /// Shadowed inside bgwFindBridges_DoWork by a local of the same name that holds the sender.
        /// </summary>
        private BackgroundWorker worker;
        private DateTime hoverStartTime;
        private Mutex FileMutex = new Mutex(false);
        private DXDisplay.StartPointData firstStartPoint;
        private DXDisplay.StartPointData endSelection;
        private bool dragActive;
        private IList<DPoint2D> dragPoints;
        private LinkData linkData;
        #endregion

        #region Designer Controls
        /// <summary>
        /// Designer-created controls. Each mode has a toolbar button, a menu item and a ribbon item
        /// whose Checked states the mode setters keep in step.
        /// </summary>
        private IContainer Components;
        private MenuStrip mainMenu;
        private ToolStripMenuItem fileMenuItem;
        private ToolStripMenuItem cutOrderMenuItem;
        private ToolStripSeparator menuSeparatorA;
        private ToolStripMenuItem openMenuItem;
        private ToolStripMenuItem saveMenuItem;
        private ToolStripMenuItem exitMenuItem;
        private ToolStripMenuItem startPointsMenuItem;
        private ToolStripMenuItem cutOrderMenuItem2;
        private ToolStripMenuItem bridgeFinderMenuItem;
        private ToolStripMenuItem pathingMenuItem;
        private ToolStripMenuItem cleanMenuItem;
        private ToolStripMenuItem resetMenuItem;
        private ToolStripSeparator toolbarSeparator;
        private ToolStrip hostToolStrip;
        private ToolStripButton formToolButton;
        private ToolStrip secondToolStrip;
        private ToolStripButton cutOrderButton;
        private ContextMenuStrip viewContextMenu;
        private ContextMenuStrip pathContextMenu;
        private ToolStripMenuItem addBridgeMenuItem;
        private ToolStripMenuItem contextMenuItemC;
        private ToolStripMenuItem contextMenuItemD;
        private ToolStrip drawToolStrip;
        private ToolStripButton zoomInButton;
        private ToolStripButton zoomOutButton;
        private ToolStripButton startPointsButton;
        private ToolStripButton bridgeFinderButton;
        private ToolStripMenuItem undoMenuItem;
        private ToolStripMenuItem redoMenuItem;
        private ToolStripSeparator contextSeparator;
        private ToolStripSeparator contextSeparator2;
        private ToolStripMenuItem previewMenuItem;
        private ToolStripMenuItem bridgeFinderMenuCheck;
        private ToolStripSeparator separatorAfterPreview;
        private ToolStripMenuItem helpMenuItem;
        private ToolStripButton fitButton;
        private ToolStripMenuItem aboutMenuItem;
        private ToolStripMenuItem contextMenuItem;
        private ToolStripButton printButton;
        private ToolStripButton saveButton;
        private ToolStripButton newButton;
        private ToolStripMenuItem importMenuItem;
        private ToolStripMenuItem exportMenuItem;
        private ToolStripButton toolbarButton;
        private ToolStripMenuItem closeMenuItem;
        private ToolStripMenuItem printMenuItem;
        public ToolStripButton drillsToolStripButton;
        public ToolStripMenuItem drillsToolStripMenuItem;
        private ToolStripSeparator separatorA;
        private ToolStripSeparator separatorB;
        private ToolStripSeparator separatorC;
        private ToolStripSeparator separatorD;
        private ToolStripButton undoButton;
        private ToolStripMenuItem gridMenuItem;
        private ToolStripButton gridButton;
        private ToolStripMenuItem snapMenuItem;
        private QRibbon ribbon;
        private QRibbonPage homePage;
        private QRibbonPanel fileRibbonPanel;
        private QRibbonItemGroup fileItemGroup;
        private QRibbonItem openRibbonItem;
        private QRibbonItem drillsRibbonItem;
        private QRibbonItem printRibbonItem;
        private QRibbonSeparator ribbonSeparatorA;
        private QRibbonItemGroup editItemGroup;
        private QRibbonItem undoRibbonItem;
        private QRibbonItem redoRibbonItem;
        private QRibbonPage viewPage;
        private QRibbonPanel viewRibbonPanel;
        private QRibbonItem cutOrderRibbonItem;
        private QRibbonItemGroup zoomItemGroup;
        private QRibbonItem fitRibbonItem;
        private QRibbonItem panRibbonItem;
        private QRibbonItem rotateRibbonItem;
        private QRibbonItemGroup toolsItemGroup;
        private QRibbonItem bridgeFinderRibbonItem;
        private QRibbonItem sortRibbonItem;
        private QRibbonItem startPointsRibbonItem;
        private QRibbonItem cutOrderRibbonItem2;
        private QRibbonPage pathPage;
        private QRibbonPanel pathRibbonPanel;
        private QRibbonItem generateRibbonItem;
        private QRibbonPanel optionsRibbonPanel;
        private QRibbonItem leadinRibbonItem;
        private QRibbonItem leadoutRibbonItem;
        private QRibbonPanel previewRibbonPanel;
        private QRibbonPanel exportRibbonPanel;
        private QRibbonItemGroup exportItemGroup;
        private QRibbonItem exportRibbonItem;
        private QRibbonItem exportPdfRibbonItem;
        private QRibbonPage helpPage;
        private QRibbonItem aboutRibbonItem;
        #endregion

        /// <summary>
        /// Builds the controls, keeps the form hidden, creates an empty dataset and loads the two
        /// hand cursors. The dataset made here gets no DataChanged subscription and no SortingTool;
        /// those come only from SetDataBase.
        /// </summary>
        public FormToolPath()
        {
            InitializeComponent();

            Visible = false;

            #region Tool Path Generation Dataset settings.

            //Init. the tool path generation dataset.
            m_pdataSet = new ArtTSDataBase();

            cutOrderPoints = new List<Vector3D>();
            SetMoveCursor(false);
            isCutOrderMode = false;
            isStartPointMode = false;
            isBridgeFinderMode = false;
            isSelectionActive = false;

            leadinSegments = null;

            PrimaryCursor = null;
            SecondaryCursor = null;

            // The resource bitmap is copied, and it is the copy that has the magenta key colour
            // made transparent and is turned into an icon handle for the cursor. The using block
            // disposes only the original. If HandOpen returns null, PrimaryCursor stays null.
            using (Bitmap bmp = ImageResources.HandOpen())
            {
                if (bmp != null)
                {
                    Bitmap btmp = new Bitmap(bmp);
                    btmp.MakeTransparent(Color.FromArgb(255, 0, 255));
                    IntPtr hCur = btmp.GetHicon();
                    PrimaryCursor = new Cursor(hCur);
                }
            }

            // Same steps for the closed-hand image; SecondaryCursor stays null if that image is
            // missing.
            using (Bitmap bmp = ImageResources.HandClose())
            {
                if (bmp != null)
                {
                    Bitmap btmp = new Bitmap(bmp);
                    btmp.MakeTransparent(Color.FromArgb(255, 0, 255));
                    IntPtr hCur = btmp.GetHicon();
                    SecondaryCursor = new Cursor(hCur);
                }
            }

            #endregion
        }

        /// <summary>
        /// ToolPathMode.None matches none of the checks in ApplyMode, so every mode that is on gets
        /// switched off.
        /// </summary>
        private void ClearMode()
        {
            ApplyMode(ToolPathMode.None);
        }

        /// <summary>
        /// Turns off every editing mode except the given one.
        /// </summary>
        /// <param name="mode"></param>
        private void ApplyMode(ToolPathMode mode)
        {
            // Each check needs both conditions: the mode differs from the one being kept, and it
            // is currently on. Inactive modes are therefore never torn down. For example,
            // ApplyMode(ToolPathMode.CutOrder) with start points and bridge finder on stops those
            // two and leaves cut order alone.
            if (mode != ToolPathMode.CutOrder && IsCutOrderActive())
            {
                StopCutOrder();
            }

            if (mode != ToolPathMode.StartPoints && IsStartPointActive())
            {
                StopStartPoints();
            }

            if (mode != ToolPathMode.BridgeFinder && IsBridgeFinderActive())
            {
                StopBridgeFinder();
            }

            // Pathing is paired with IsSortModeActive, which reports isPathingActive, and it is
            // stopped through StopAlternateMode.
            if (mode != ToolPathMode.Pathing && IsSortModeActive())
            {
                StopAlternateMode();
            }

            // The drill tool is switched off through RefreshPreview.
            if (mode != ToolPathMode.DrillTool && IsDrillToolActive())
            {
                RefreshPreview();
            }
        }

        /// <summary>
        /// Switches the drill tool off if it is on; otherwise it does nothing.
        /// </summary>
        private void RefreshPreview()
        {
            if (IsDrillToolActive())
            {
                SetDrillToolActive(false);
            }
        }

        /// <summary>
        /// Each Stop helper passes false to its mode setter, which restores the display only when
        /// that mode was on.
        /// </summary>
        private void StopCutOrder()
        {
            SetCutOrderMode(false);
        }

        private void StopStartPoints()
        {
            SetStartPointMode(false);
        }

        private void StopBridgeFinder()
        {
            SetBridgeFinderMode(false);
        }

        private void StopAlternateMode()
        {
            SetPathingMode(false);
        }

        /// <summary>
        /// Helper method to set the database to use.
        /// </summary>
        /// <param name="db"></param>
        public void SetDataBase(ArtDataSet.ArtTSDataBase db)
        {
            // Reference check: passing the current dataset again returns before any event is
            // touched, so the handler is never subscribed twice to the same instance.
            if (db == m_pdataSet)
            {
                return;
            }

            if (m_pdataSet != null)
            {
                // A new delegate for the same method and target compares equal to the one added
                // earlier, so this removes the earlier subscription. Without this step the old
                // dataset could still call OnSheetThicknessChanged.
                m_pdataSet.DataChanged -= new EventHandler<DatabaseChangedEventArgs>(OnSheetThicknessChanged);
            }

            m_pdataSet = db;
            // A null dataset leaves sortingTool null as well.
            if (db != null)
            {
                sortingTool = new SortingTool(db);
                db.DataChanged += new EventHandler<DatabaseChangedEventArgs>(OnSheetThicknessChanged);
            }
            else
            {
                sortingTool = null;
            }
        }

        private bool IsStartPointActive()
        {
            return isStartPointMode;
        }

        /// <summary>
        /// Turn on or off the start point display.
        /// </summary>
        /// <param name="enable"></param>
        private void SetStartPointMode(bool enable)
        {
            // On enable, ApplyMode keeps start-point mode and turns off all other modes before the
            // dataset is checked.
            if (enable)
            {
                ApplyMode(ToolPathMode.StartPoints);

                // An empty dataset cancels the switch: the flag and checks are cleared, and the
                // method returns before the final assignment, so isStartPointMode ends false.
                if (m_pdataSet.Count > 0)
                {
                    ActivateHostForm();
                    SettingsData.Globals.ContextMenuFinishText = StringLookup.Get(-147125805);
                    SettingsData.Globals.ContextMenuFinishCommand = StringLookup.Get(-147126224);
                    SettingsData.Globals.ContextMenuCancelCommand = StringLookup.Get(-147126266);

                    // The camera is frozen while the markers are shown, and freed again when the
                    // mode ends.
                    DisplayForm.Art3D.m_CurrentView.FreezeCamera = true;
                    DisplayForm.Art3D.ShowStartPointMarkers = true;

                    List<DXDisplay.StartPointData> startPoints = new List<DXDisplay.StartPointData>();
                    // Each StartPointData from CollectStartPoints is copied field by field, seven
                    // fields in all, into a new value, so Art3D.StartPoints receives a list built
                    // here rather than the returned collection.
                    foreach (DXDisplay.StartPointData point in CollectStartPoints())
                    {
                        DXDisplay.StartPointData copy = new DXDisplay.StartPointData();
                        copy.Layer = point.Layer;
                        copy.X = point.X;
                        copy.Y = point.Y;
                        copy.Z = point.Z;
                        copy.WorkSheet = point.WorkSheet;
                        copy.Shape = point.Shape;
                        copy.ToolpathingIndex = point.ToolpathingIndex;
                        startPoints.Add(copy);
                    }

                    DisplayForm.Art3D.StartPoints = startPoints;
                    DisplayForm.Art3D.UpdateDisplay = true;

                    startPointsButton.Checked = true;
                    startPointsMenuItem.Checked = true;
                    startPointsRibbonItem.Checked = true;
                }
                else
                {
                    isStartPointMode = false;
                    startPointsButton.Checked = false;
                    startPointsMenuItem.Checked = false;
                    startPointsRibbonItem.Checked = false;
                    return;
                }
            }
            else if (isStartPointMode)
            {
                //Revert form back to original state.
                SettingsData.Globals.ContextMenuFinishText = StringLookup.Get(-147119820);
                // Only the finish text and finish command are reset here. This branch runs only
                // when the mode was on, so disabling while off does nothing.
                SettingsData.Globals.ContextMenuFinishCommand = null;

                DisplayForm.Art3D.ShowStartPointMarkers = false;
                DisplayForm.Art3D.StartPoints = null;

                // A leadin drag or move cursor left over from this mode is ended before the
                // markers go away.
                if (IsLeadinDragging())
                {
                    SetLeadinDragging(false);
                }

                if (IsMoveCursorSet())
                {
                    SetMoveCursor(false);
                }

                DisplayForm.Art3D.DrawDragStartPoint = false;
                DisplayForm.Art3D.UpdateDisplay = true;
                DisplayForm.Art3D.m_CurrentView.FreezeCamera = false;

                startPointsButton.Checked = false;
                startPointsMenuItem.Checked = false;
                startPointsRibbonItem.Checked = false;
            }

            // Reached after a successful enable or after any disable, so the flag equals the
            // requested state here.
            isStartPointMode = enable;
        }

        private void OnNoOpEvent(object sender, EventArgs e)
        {
        }

        private bool IsCutOrderActive()
        {
            return isCutOrderMode;
        }

        /// <summary>
        /// Turn on or off cut order picking.
        /// </summary>
        /// <param name="enable"></param>
        private void SetCutOrderMode(bool enable)
        {
            // On enable, cut order is kept and every other mode is turned off first.
            if (enable)
            {
                ApplyMode(ToolPathMode.CutOrder);

                if (m_pdataSet.Count > 0)
                {
                    ActivateHostForm();
                    SettingsData.Globals.ContextMenuFinishText = StringLookup.Get(-147126160);
                    SettingsData.Globals.ContextMenuFinishCommand = StringLookup.Get(-147126183);
                    SettingsData.Globals.ContextMenuCancelCommand = StringLookup.Get(-147126266);

                    DisplayForm.Art3D.m_CurrentView.FreezeCamera = true;

                    // Earlier picks are cleared; a null list is replaced by a new empty one.
                    if (cutOrderPoints != null)
                    {
                        cutOrderPoints.Clear();
                    }
                    else
                    {
                        cutOrderPoints = new List<Vector3D>();
                    }

                    // ShowCutOrder is saved and forced off while the mode draws its own path. The
                    // mode turns ShowCutOrderPath on and sets an empty ScreenPolyLineSegments
                    // list, small start-point markers from CollectEntityStartPoints and a cross
                    // cursor.
                    previousShowCutOrder = DisplayForm.Art3D.ShowCutOrder;
                    DisplayForm.Art3D.ShowCutOrder = false;
                    DisplayForm.Art3D.ShowCutOrderPath = true;
                    DisplayForm.Art3D.ScreenPolyLineSegments = new List<double[]>();
                    DisplayForm.Art3D.ShowStartPointMarkers = true;
                    DisplayForm.Art3D.StartPoints = CollectEntityStartPoints();
                    DisplayForm.Art3D.SmallStartPoints = true;
                    DisplayForm.Art3D.Cursor = Cursors.Cross;
                    DisplayForm.Art3D.UpdateDisplay = true;

                    cutOrderButton.Checked = true;
                    cutOrderRibbonItem2.Checked = true;
                }
                else
                {
                    // Empty dataset: the mode stays off and the checks are cleared before
                    // returning.
                    isCutOrderMode = false;
                    cutOrderMenuItem2.Checked = false;
                    cutOrderButton.Checked = false;
                    cutOrderRibbonItem2.Checked = false;
                    return;
                }
            }
            else if (isCutOrderMode)
            {
                //Revert form back to original state.
                SettingsData.Globals.ContextMenuFinishText = StringLookup.Get(-147119820);
                SettingsData.Globals.ContextMenuFinishCommand = null;

                // Undoes the display changes made on entry and puts back the saved ShowCutOrder
                // value.
                DisplayForm.Art3D.DrawDragLine = false;
                DisplayForm.Art3D.ScreenPolyLineSegments = null;
                DisplayForm.Art3D.Cursor = Cursors.Default;
                DisplayForm.Art3D.ShowCutOrder = previousShowCutOrder;
                DisplayForm.Art3D.ShowStartPointMarkers = false;
                DisplayForm.Art3D.StartPoints = null;
                DisplayForm.Art3D.SmallStartPoints = false;
                // The camera is released through FreezeCameraOffDelayed, not by setting
                // FreezeCamera directly as start-point mode does.
                DisplayForm.Art3D.m_CurrentView.FreezeCameraOffDelayed();

                cutOrderButton.Checked = false;
                cutOrderMenuItem2.Checked = false;
                cutOrderRibbonItem2.Checked = false;
            }

            isCutOrderMode = enable;
        }

        private bool IsBridgeFinderActive()
        {
            return isBridgeFinderMode;
        }

        /// <summary>
        /// Turn on or off bridge placing.
        /// </summary>
        /// <param name="enable"></param>
        private void SetBridgeFinderMode(bool enable)
        {
            if (enable)
            {
                ApplyMode(ToolPathMode.BridgeFinder);

                if (m_pdataSet.Count > 0)
                {
                    ActivateHostForm();
                    SettingsData.Globals.ContextMenuFinishText = StringLookup.Get(-147126085);
                    SettingsData.Globals.ContextMenuFinishCommand = StringLookup.Get(-147126116);
                    SettingsData.Globals.ContextMenuCancelCommand = StringLookup.Get(-147126026);

                    // Four entries are added to the shared context menu in the order separator,
                    // add-bridge, C, D; the disable branch removes the same four in reverse order.
                    ToolStripItem[] contextItems = new ToolStripItem[4];
                    contextItems[0] = contextSeparator;
                    contextItems[1] = addBridgeMenuItem;
                    contextItems[2] = contextMenuItemC;
                    contextItems[3] = contextMenuItemD;
                    SettingsData.Globals.AddContextMenuItems(contextItems);

                    // ToolpathWorker reports to OnFinderCompleted. PreviewWorker, which can be
                    // cancelled, reports to bgwFindBridges_RunWorkerCompleted. Both search through
                    // bgwFindBridges_DoWork.
                    ToolpathWorker = new BackgroundWorker();
                    ToolpathWorker.DoWork += new DoWorkEventHandler(bgwFindBridges_DoWork);
                    ToolpathWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnFinderCompleted);

                    PreviewWorker = new BackgroundWorker();
                    PreviewWorker.WorkerSupportsCancellation = true;
                    PreviewWorker.DoWork += new DoWorkEventHandler(bgwFindBridges_DoWork);
                    PreviewWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgwFindBridges_RunWorkerCompleted);

                    // The mouse handlers are attached only for this mode and detached in the
                    // disable branch; snapping is turned off meanwhile.
                    DisplayForm.Art3D.MouseDown += new MouseEventHandler(OnMouseDownEvent);
                    DisplayForm.Art3D.MouseUp += new MouseEventHandler(OnBridgeRelocateClick);
                    DisplayForm.Art3D.MouseMove += new MouseEventHandler(OnMouseMoveEvent);
                    DisplayForm.Art3D.snapFinder.Enabled = false;

                    bridgeFinderButton.Checked = true;
                    bridgeFinderMenuCheck.Checked = true;
                    bridgeFinderRibbonItem.Checked = true;

                    // When the dialog is cancelled, the flag is first set true so that the
                    // recursive call with false takes the disable branch. That branch undoes the
                    // menus, handlers, workers and checks set up above and leaves the flag false,
                    // and the return skips the final assignment.
                    if (ShowAddBridgeDialog() == DialogResult.Cancel)
                    {
                        isBridgeFinderMode = enable;
                        SetBridgeFinderMode(!enable);
                        return;
                    }
                }
                else
                {
                    // Empty dataset: the mode stays off and its three checks are cleared.
                    isBridgeFinderMode = false;
                    bridgeFinderButton.Checked = false;
                    bridgeFinderMenuCheck.Checked = false;
                    bridgeFinderRibbonItem.Checked = false;
                    return;
                }
            }
            else if (isBridgeFinderMode)
            {
                //Revert form back to original state.
                SettingsData.Globals.ContextMenuFinishText = StringLookup.Get(-147119820);
                SettingsData.Globals.ContextMenuFinishCommand = null;

                ToolStripItem[] contextItems = new ToolStripItem[4];
                contextItems[0] = contextMenuItemD;
                contextItems[1] = contextMenuItemC;
                contextItems[2] = addBridgeMenuItem;
                contextItems[3] = contextSeparator;
                SettingsData.Globals.RemoveContextMenuItems(contextItems);

                // Removing new delegate instances works because they compare equal to the ones
                // added on entry.
                DisplayForm.Art3D.MouseDown -= new MouseEventHandler(OnMouseDownEvent);
                DisplayForm.Art3D.MouseUp -= new MouseEventHandler(OnBridgeRelocateClick);
                DisplayForm.Art3D.MouseMove -= new MouseEventHandler(OnMouseMoveEvent);

                // Make sure the background workers are disposed of.
                if (ToolpathWorker != null)
                {
                    // The workers are disposed and set to null; a later enable creates new ones.
                    ToolpathWorker.Dispose();
                    ToolpathWorker = null;
                }

                if (PreviewWorker != null)
                {
                    PreviewWorker.Dispose();
                    PreviewWorker = null;
                }

                // Snapping and the default cursor come back when the mode ends.
                DisplayForm.Art3D.snapFinder.Enabled = true;
                DisplayForm.Art3D.Cursor = Cursors.Default;

                bridgeFinderButton.Checked = false;
                bridgeFinderMenuCheck.Checked = false;
                bridgeFinderRibbonItem.Checked = false;
            }

            isBridgeFinderMode = enable;
        }

        /// <summary>
        /// Reports isPathingActive; ApplyMode uses it for ToolPathMode.Pathing.
        /// </summary>
        private bool IsSortModeActive()
        {
            return isPathingActive;
        }

        #region Methods

        /// <summary>
        /// Runs on the worker's thread. It takes a FinderArgs, searches for a bridge near the mouse
        /// and returns a BridgeFinderResult. The result repeats the mouse details, so the
        /// completion handler knows which event and drag state the hit belongs to.
        /// </summary>
        private void bgwFindBridges_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            FinderArgs thisFindArgs = (FinderArgs)e.Argument;

            System.Drawing.Point MouseLocation = thisFindArgs.MouseLocation;
            bool IsDragging = thisFindArgs.IsDragging;
            MouseEventType MouseEventType = thisFindArgs.MouseEventType;
            MouseButtons MouseButton = thisFindArgs.MouseButton;

            e.Cancel = false;

            // The point 10 pixels to the right of the mouse is unprojected too, and the world
            // distance between the two points becomes the search distance, so it follows the zoom.
            // If 10 pixels span 0.8 world units, the search uses 0.8; after zooming in by a factor
            // of two, it uses about 0.4.
            Vector3 WorldCoord = DisplayForm.Art3D.UnProjectWorkPlane(MouseLocation);
            Vector3 NearByWorldCoord = DisplayForm.Art3D.UnProjectWorkPlane(new System.Drawing.Point(MouseLocation.X + 10, MouseLocation.Y));

            double distance = (WorldCoord - NearByWorldCoord).Length();
            double workingX = WorldCoord.X;
            double workingY = WorldCoord.Y;

            int toolPathIndex;
            int bridgeIndex;
            int foundBridgeIndex;
            double ToolPathOffset;
            DPoint2D Snapped2DPoint;

            List<string> invisibleLayers = new List<string>();

            Entity FoundBridgeEntity;

            Bridge FoundExistingBridge = null;

            // Build Hidden Layer List for Data Check.
            foreach (string LayerName in m_pdataSet.LayerSet.Keys)
            {
                // Layer names with Visible false are collected and passed to FindBridge, together
                // with the entities Art3D reports in camera view on the current worksheet.
                if (m_pdataSet.LayerSet[LayerName].Visible == false)
                {
                    invisibleLayers.Add(LayerName);
                }
            }

            // FindBridge returns the existing bridge that was hit, or null. It fills the out
            // values with the tool path index, bridge index, offset, snapped point, entity and
            // found index that the completion handler reads.
            FoundExistingBridge = DataTools.Methods.FindBridge(DisplayForm.Art3D.SheetEntitiesInCameraView(SettingsData.Globals.WorkSheet), invisibleLayers, workingX, workingY, distance, false, out toolPathIndex, out bridgeIndex, out ToolPathOffset, out Snapped2DPoint, out FoundBridgeEntity, out foundBridgeIndex);

            // Cancellation is checked once, after the search. A cancelled run sets e.Cancel and
            // leaves e.Result unset, so the completion handler skips all display work.
            if (worker.CancellationPending == true)
            {
                e.Cancel = true;
                return;
            }
            else
            {
                e.Result = new BridgeFinderResult(MouseEventType, MouseButton, MouseLocation, IsDragging, FoundExistingBridge, toolPathIndex, bridgeIndex, ToolPathOffset, Snapped2DPoint, FoundBridgeEntity, foundBridgeIndex);
            }
        }

        /// <summary>
        /// Turns a search result into cursor and marker updates on Art3D. Runs with errors or
        /// cancellation skip the display work but still clear hoverBusy.
        /// </summary>
        private void bgwFindBridges_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error == null && e.Cancelled == false)
            {
                BridgeFinderResult result = (BridgeFinderResult)e.Result;

                // While dragging, only a hit on the same entity and tool path as the bridge being
                // moved is handled; other hits leave the display as it is.
                if (result.IsDragging == true)
                {
                    if (result.Entity != null && result.Entity.EntityID == entity.EntityID && result.ToolPathIndex == selectedToolPathIndex)
                    {
                        DisplayForm.Art3D.Cursor = Cursors.SizeAll;
                        LinearToolPath toolPath = (LinearToolPath)entity.GetToolPath(selectedToolPathIndex);
                        // The new bridge position comes from GetBridgeDistance, using the stored
                        // drag start (segmentIndex, bridgeOffset) and the hit's segment and
                        // position.
                        bridgePosition = GetBridgeDistance(toolPath, segmentIndex, bridgeOffset, result.SegmentIndex, result.PointPosition, toolPath.Bridges[bridgeIndex]);

                        LineSegmentList lineSegList;

                        // The TempoDrag buffer is reused and cleared when present, or created
                        // visible when not, so each update replaces the previous markers.
                        if (DisplayForm.Art3D.VertexBuffers.ContainsKey("TempoDrag"))
                        {
                            lineSegList = DisplayForm.Art3D.VertexBuffers["TempoDrag"];
                            lineSegList.Clear();
                        }
                        else
                        {
                            lineSegList = DisplayForm.Art3D.VertexBuffers.AddNewLineSegmentList("TempoDrag");
                            lineSegList.Visible = true;
                        }

                        Bridge bridge = toolPath.Bridges[bridgeIndex];

                        int startSegment;
                        int endSegment;
                        double startPosition;
                        double endPosition;

                        // The first green octagon comes from GetNextPoint starting at the bridge's
                        // segment and start position with bridgePosition. The second starts from
                        // the segment and position returned by the first call and uses
                        // bridge.Length.
                        DPoint2D next = DataTools.Methods.GetNextPoint(toolPath, bridge.Segment, bridge.StartPosition, bridgePosition, out startSegment, out startPosition);
                        LineSegmentList.AddOctagon(lineSegList, new Vector3((float)next.X, (float)next.Y, 0.0f), Color.Green);

                        next = DataTools.Methods.GetNextPoint(toolPath, startSegment, startPosition, bridge.Length, out endSegment, out endPosition);
                        LineSegmentList.AddOctagon(lineSegList, new Vector3((float)next.X, (float)next.Y, 0.0f), Color.Green);

                        DisplayForm.Art3D.UpdateDisplay = true;
                    }
                }
                else if (result.Entity != null && result.FoundExistingBridge == null)
                {
                    // Show add cursor...
                    DisplayForm.Art3D.Cursor = PrimaryCursor;
                    // GoodSize markers from an earlier hover over a bridge are removed; the
                    // display is redrawn only when something was removed.
                    if (DisplayForm.Art3D.VertexBuffers.ContainsKey("GoodSize"))
                    {
                        DisplayForm.Art3D.VertexBuffers.Remove("GoodSize");
                        DisplayForm.Art3D.UpdateDisplay = true;
                    }
                }
                else if (result.Entity != null && result.FoundExistingBridge != null)
                {
                    // Hover over an existing bridge: the GoodSize buffer is rebuilt with blue
                    // octagons at the start and end points that GetBridgeInfo reports.
                    DisplayForm.Art3D.Cursor = Cursors.SizeAll;

                    DPoint2D startPoint;
                    DPoint2D endPoint;
                    double newDistance;
                    double originalDistance;

                    LinearToolPath linPath = (LinearToolPath)result.Entity.GetToolPath(result.ToolPathIndex);
                    linPath.GetBridgeInfo(result.FoundExistingBridge, out startPoint, out originalDistance, out endPoint, out newDistance);

                    if (DisplayForm.Art3D.VertexBuffers.ContainsKey("GoodSize"))
                    {
                        DisplayForm.Art3D.VertexBuffers.Remove("GoodSize");
                    }

                    LineSegmentList lineSegList = DisplayForm.Art3D.VertexBuffers.AddNewLineSegmentList("GoodSize");

                    lineSegList.Visible = true;
                    LineSegmentList.AddOctagon(lineSegList, new Vector3((float)startPoint.X, (float)startPoint.Y, 0.0f), Color.Blue);
                    LineSegmentList.AddOctagon(lineSegList, new Vector3((float)endPoint.X, (float)endPoint.Y, 0.0f), Color.Blue);

                    DisplayForm.Art3D.UpdateDisplay = true;
                }
                else
                {
                    // Nothing found: the secondary cursor is shown and any GoodSize markers are
                    // cleared.
                    DisplayForm.Art3D.Cursor = SecondaryCursor;

                    if (DisplayForm.Art3D.VertexBuffers.ContainsKey("GoodSize"))
                    {
                        DisplayForm.Art3D.VertexBuffers.Remove("GoodSize");
                        DisplayForm.Art3D.UpdateDisplay = true;
                    }
                }

            }
            // Cleared in every case, including errors and cancelled runs, so a failed search does
            // not leave hoverBusy set.
            hoverBusy = false;

            return;
        }

        #endregion Methods
    }
}

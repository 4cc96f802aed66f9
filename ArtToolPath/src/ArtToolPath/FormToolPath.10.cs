/*
 * Declares the menus, toolbars, ribbon and working state of a tool-path form, then builds its
 * starting state and releases it again. The constructor builds the designer controls, hides the
 * form, creates an empty dataset and point list, resets the drawing and simulation flags, and
 * turns two bitmap resources into custom cursors. The two mutexes and the path-finder dictionary
 * are created by field initializers, so they already exist when the constructor body runs. Dispose
 * closes the mutexes and cursors first, then the designer container, then the base form.
 */
using ArtDataSet;
using ArtCollections;
using ArtGeometry;
using ArtMathLibrary;
using CaldaRen;
using ArtDisplay;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Qios.DevSuite.Components;
using Qios.DevSuite.Components.InteropUI;
using Qios.DevSuite.Components.Ribbon;
using SettingsData.Toolpathing;
using SettingsData;
using System.Threading;
using DataTools;
using ArtDisplay.Displaying;
using System.ComponentModel;
using System.Drawing;
using UI.Graphics;
using System.Reflection;
using ArtTool3D;
using SettingsData.Global;
using ArtControlLibrary.DisplayComponent.DXDisplay;

namespace ArtToolPath
{
    public partial class FormToolPath : Form
    {
        /// <summary>
        /// Designer container; Dispose disposes it only when disposing is true and it is not null.
        /// </summary>
        IContainer components;
        MenuStrip mainMenu;
        ToolStripMenuItem fileMenuItem;
        ToolStripMenuItem cutOrderMenuItem;
        ToolStripSeparator menuSeparatorA;
        ToolStripMenuItem viewMenuItem;
        ToolStripMenuItem toolsMenuItem;
        ToolStripMenuItem settingsMenuItem;
        ToolStripMenuItem helpMenuItem;
        ToolStripMenuItem exportMenuItem;
        ToolStripMenuItem importMenuItem;
        ToolStripMenuItem printMenuItem;
        ToolStripMenuItem saveMenuItem;
        ToolStripMenuItem closeMenuItem;
        ToolStripSeparator menuSeparatorB;
        ToolStrip mainToolStrip;
        ToolStripButton openToolButton;
        ToolStrip secondaryToolStrip;
        ToolStripButton runToolButton;
        ContextMenuStrip contextMenuA;
        ContextMenuStrip contextMenuB;
        ToolStripMenuItem addBridgeMenuItem;
        ToolStripMenuItem contextItemB;
        ToolStripMenuItem contextItemC;
        ToolStrip pathToolStrip;
        ToolStripButton zoomInToolButton;
        ToolStripButton zoomOutToolButton;
        ToolStripButton fitToolButton;
        ToolStripButton panToolButton;
        ToolStripMenuItem pathMenuItemA;
        ToolStripMenuItem pathMenuItemB;
        ToolStripSeparator toolSeparatorA;
        ToolStripSeparator toolSeparatorB;
        ToolStripMenuItem pathMenuItemC;
        ToolStripMenuItem pathMenuItemD;
        ToolStripSeparator toolSeparatorC;
        ToolStripMenuItem optionsMenuItem;
        ToolStripButton simulateToolButton;
        ToolStripMenuItem batchMenuItem;
        ToolStripMenuItem linkMenuItem;
        ToolStripButton previewToolButton;
        ToolStripButton saveToolButton;
        ToolStripButton showToolButton;
        ToolStripMenuItem templateMenuItemA;
        ToolStripMenuItem templateMenuItemB;
        ToolStripButton redoToolButton;
        ToolStripMenuItem layerMenuItemA;
        ToolStripMenuItem layerMenuItemB;
        public ToolStripButton drillsToolStripButton;
        public ToolStripMenuItem drillsToolStripMenuItem;
        ToolStripSeparator separatorD;
        ToolStripSeparator separatorE;
        ToolStripSeparator separatorF;
        ToolStripSeparator separatorG;
        ToolStripButton stepToolButton;
        ToolStripMenuItem stepMenuItem;
        ToolStripButton rapidToolButton;
        ToolStripMenuItem rapidMenuItem;
        QRibbon ribbonControl;
        QRibbonPage ribbonPageHome;
        QRibbonPanel ribbonPanelFile;
        QRibbonItemGroup ribbonGroupA;
        QRibbonItem ribbonItemA;
        QRibbonItem ribbonItemB;
        QRibbonItem ribbonItemC;
        QRibbonSeparator ribbonSeparator;
        QRibbonItemGroup ribbonGroupB;
        QRibbonItem ribbonItemD;
        QRibbonItem ribbonItemE;
        QRibbonPage ribbonPageEdit;
        QRibbonPanel ribbonPanelEdit;
        QRibbonItem cutOrderRibbonItem;
        QRibbonItemGroup ribbonGroupC;
        QRibbonItem ribbonItemG;
        QRibbonItem ribbonItemH;
        QRibbonItem ribbonItemI;
        QRibbonItemGroup ribbonGroupD;
        QRibbonItem ribbonItemJ;
        QRibbonItem ribbonItemK;
        QRibbonItem ribbonItemL;
        QRibbonItem ribbonItemM;
        QRibbonPage ribbonPageView;
        QRibbonPanel ribbonPanelView;
        QRibbonItem ribbonItemN;
        QRibbonPanel ribbonPanelTools;
        QRibbonItem ribbonItemO;
        QRibbonItem ribbonItemP;
        QRibbonPanel ribbonPanelOptions;
        QRibbonPanel ribbonPanelPath;
        QRibbonItemGroup ribbonGroupE;
        QRibbonItem ribbonItemQ;
        QRibbonItem ribbonItemR;
        QRibbonPage ribbonPageTools;
        bool isRunning;
        bool isPathChanged;
        bool isSimulating;
        public ArtTSDataBase m_pdataSet;
        internal FormDisplay DisplayForm;
        /// <summary>
        /// Reflection handles kept on the form; nothing in this part of the class assigns them.
        /// </summary>
        MethodInfo cachedMethod1;
        MethodInfo cachedMethod2;
        MethodInfo cachedMethod3;
        MethodInfo cachedMethod4;
        MethodInfo cachedMethod5;
        MethodInfo cachedMethod6;
        MethodInfo cachedMethod7;
        MethodInfo cachedMethod8;
        MethodInfo cachedMethod9;
        MethodInfo SetBusyMethod;
        MethodInfo cachedMethod11;
        MethodInfo SetStatusMethod;
        MethodInfo AddCompletedHandlerMethod;
        MethodInfo cachedMethod14;
        double toolpathParam1;
        double toolpathParam2;
        double mouseDownX;
        double mouseDownY;
        double dragStartX;
        double dragStartY;
        double toolpathParam7;
        double toolpathParam8;
        double lastX;
        double lastY;
        double lastZ;
        List<Vector3D> pathPoints;
        bool isPathValid;
        bool isDrawing;
        bool isEditing;
        List<Entity> entities;
        bool isLoadingTemplate;
        bool isInitialized;
        IList<DSegment2D> leadInSegments;
        IList<DSegment2D> leadOutSegments;
        LeadinParameters leadInParameters;
        LeadoutParameters leadOutParameters;
        int pathIndex;
        double depthStep;
        ClosedShape boundaryShape;
        Cursor crosshairCursor;
        Cursor bridgeCursor;
        DynTemplateForm2 templateForm;
        int templateIndex;
        SortingTool sorter;
        /// <summary>
        /// Nullable, so besides true and false it can also hold an unset state.
        /// </summary>
        bool? bridgeIs2D;
        Point contextMenuPoint;
        global::ToolPathRegistry linkStore;
        List<TemplateMapItem> templateItems;
        double bridgeLength;
        int passCount;
        int bridgeSegment;
        DPoint2D bridgeAnchor;
        Entity hoveredEntity;
        int bridgeIndex;
        double bridgeOffset;
        string pathKey;
        BackgroundWorker pathWorker;
        DateTime lastUpdate;
        StartPointData selectedStartPoint;
        StartPointData endPoint;
        bool dragLineActive;
        IList<DPoint2D> dragPoints;
        LinkData linkData;

        /// <summary>
        /// Passing false means the creating thread does not own the mutex, so the first WaitOne by
        /// any thread can acquire it.
        /// </summary>
        Mutex displayMutex = new Mutex(false);

        /// <summary>
        /// Keyed by string; a Dictionary rejects a second Add with the same key, so callers adding
        /// entries must check for duplicates or use the indexer.
        /// </summary>
        Dictionary<string, PathFinder2D> pathFinderCache =
            new Dictionary<string, PathFinder2D>();

        /// <summary>
        /// Also created unowned, like the display mutex above.
        /// </summary>
        Mutex cacheMutex = new Mutex(false);

        public FormToolPath()
        {
            // Must run first, because the designer-built controls have to exist before anything
            // below refers to them.
            InitializeComponent();
            // Keeps the form hidden until another caller explicitly shows it.
            Visible = false;
            // Every new form starts with its own empty dataset instead of a shared one.
            m_pdataSet = new ArtTSDataBase();
            pathPoints = new List<Vector3D>();
            // Called with false right after construction, so the form starts with these options
            // switched off.
            EnableCompositionOptions(false);
            isPathValid = false;
            isInitialized = false;
            isDrawing = false;
            isSimulating = false;
            // The lead-in list and both cursors start as null; each cursor stays null if its
            // bitmap resource is missing.
            leadInSegments = null;
            crosshairCursor = null;
            bridgeCursor = null;

            // The using block disposes the resource bitmap when it ends, so anything that must
            // outlive the block has to be built from a copy.
            using (Bitmap pBitmap =
                      global::ImageResources.GetBitmapResource01())
            {
                // If the resource returns null, this step is skipped and crosshairCursor stays
                // null; Dispose already allows for that.
                if (pBitmap != null)
                {
                    // This copy is not covered by the using statement, so it is still valid after
                    // the resource bitmap is released.
                    Bitmap bmCursorBitmap1 = new Bitmap(pBitmap);
                    // Pixels of exactly this color become fully transparent, which lets the cursor
                    // show only its drawn shape.
                    bmCursorBitmap1.MakeTransparent(Color.FromArgb(255, 0, 255)); // magenta

                    // GetHicon creates an icon handle from the copied bitmap, and the Cursor is
                    // built from that handle.
                    IntPtr pHIcon = bmCursorBitmap1.GetHicon();
                    crosshairCursor = new Cursor(pHIcon);
                }
            }

            // Same steps as above, using the second resource to build bridgeCursor.
            using (Bitmap pBitmap =
                      global::ImageResources.GetBitmapResource06())
            {
                if (pBitmap != null)
                {
                    // Copied for the same reason as the first cursor bitmap, so it outlives the
                    // using block.
                    Bitmap bmCursorBitmap2 = new Bitmap(pBitmap);
                    bmCursorBitmap2.MakeTransparent(Color.FromArgb(255, 0, 255)); // magenta

                    IntPtr pHIcon = bmCursorBitmap2.GetHicon();
                    bridgeCursor = new Cursor(pHIcon);
                }
            }
        }

        /// <summary>
        /// Mutexes and cursors are released whether disposing is true or false; only the designer
        /// container depends on the flag.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Each field is set to null after it is closed, so a second call to Dispose skips it
            // instead of closing it again.
            if (displayMutex != null)
            {
                displayMutex.Close();
                displayMutex = null;
            }

            // Closed in the same way as the display mutex, with the same null check guarding a
            // repeated Dispose.
            if (cacheMutex != null)
            {
                cacheMutex.Close();
                cacheMutex = null;
            }

            // Either cursor may be null if its resource was missing, so each one is checked before
            // it is disposed.
            if (bridgeCursor != null)
            {
                bridgeCursor.Dispose();
                bridgeCursor = null;
            }

            // Released in the same way as the bridge cursor, with its own null check.
            if (crosshairCursor != null)
            {
                crosshairCursor.Dispose();
                crosshairCursor = null;
            }

            // Managed components are disposed only on an explicit Dispose, not on the finalizer
            // path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Runs last, so the base form tears down its handle only after this class has released
            // its own resources.
            base.Dispose(disposing);
        }
    }
}

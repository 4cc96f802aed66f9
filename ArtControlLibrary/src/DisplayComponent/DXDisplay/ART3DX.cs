/*
 * Hosts a Direct3D view inside a Windows Forms control that draws cutting data: entity outlines,
 * toolpaths, bridges, drill marks, start-point and open-contour markers, worksheet rectangles, and
 * interactive overlays such as drag lines, drag boxes and a selection frame with handle meshes.
 * Create3DDevice must run first: it builds the device, the input readers and the view, then raises
 * InitializeGraphics, whose internal handler builds the overlay vertex buffers. Painting and
 * resizing set UpdateDisplay, which calls PaintDisplay and RenderScreen; RenderScreen checks the
 * device's cooperative level and raises Render, whose internal handler polls input, rebuilds
 * geometry when change flags are set, and draws the frame. Data-set, start-point and polyline
 * changes are recorded as flags and consumed on the next frame, while ReadDataSet fills
 * per-worksheet line lists and computes the work box and sphere the view uses to frame the camera.
 */
namespace ArtControlLibrary.DisplayComponent.DXDisplay
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Diagnostics;
	using System.Collections.Generic;
	using System.IO;
	using System.Reflection;
	using System.Runtime.CompilerServices;

	using Microsoft.DirectX;
	using Microsoft.DirectX.Direct3D;

	using SettingsData;
	using SettingsData.Toolpathing;
	using ArtDataSet;
	using Material = Microsoft.DirectX.Direct3D.Material;

	using CaldaRen;
	using CaldaRen.DelegateTypes;

	using ArtGeometry;
	using ArtControlLibrary.DisplayComponent.DXView;
	using ArtControlLibrary.DisplayComponent.DXMouse;
	using ArtControlLibrary.DisplayComponent.DXKeyboard;
	using ArtControlLibrary.DisplayComponent.DXTiming;
	using ArtControlLibrary.DisplayComponent.VertexHandlers;

	using Cursor = System.Windows.Forms.Cursor;
	using DXVector3 = Microsoft.DirectX.Vector3;
	using DXVector4 = Microsoft.DirectX.Vector4;

	/// <summary>
	/// Summary description for ART3DX.
	/// </summary>
	public partial class ART3DX : System.Windows.Forms.UserControl
	{
		#region Public Variables
		/// <summary>
		/// Direct3D device created by CreateRenderer; most drawing and render-state methods return
		/// false or do nothing while it is null, so they have no effect before Create3DDevice
		/// succeeds.
		/// </summary>
		public Device m_pDevice;
		/// <summary>
		/// Holds the device type of the last creation attempt, so after the hardware attempt fails
		/// and the reference attempt succeeds it reports Reference.
		/// </summary>
		public DeviceType m_DeviceType;
		/// <summary>
		/// Buffer that RenderGCode streams line vertices from; ReleaseAll disposes it.
		/// </summary>
		public VertexBuffer m_pVertexBuffer;
		public VertexBuffer m_pVertexBufferDragStartPoint;
		public VertexBuffer m_pVertexBufferDragBox;
		public VertexBuffer m_pVertexBufferWorkSheet;
		public VertexBuffer m_pVertexBufferDragLine;
		public VertexBuffer m_pVertexBufferScreenPolyLine;
		/// <summary>
		/// Source arrays for the matching buffers; each OnCreateVertexBuffer handler copies its
		/// array into the buffer whenever Direct3D raises Created, and they refer to the private
		/// vertex arrays filled in InitializeGraphicsInternal and ReadScreenPolyLine.
		/// </summary>
		public object m_pVertexDataWorkSheet;
		public object m_pVertexData;
		public object m_pVertexDataDragStartPoint;
		public object m_pVertexDataDragBox;
		public object m_pVertexDataDragLine;
		public object m_pVertexDataScreenPolyLine;
		public Texture m_pTexture;
		public bool updateDisplay;
		/// <summary>
		/// Per-subset materials and textures of the mesh loaded by CreateMeshFromFile; entry i
		/// belongs to subset i, which RenderMesh draws with that material.
		/// </summary>
		public Material[] m_pMeshMaterials;
		public Texture[] m_pMeshTextures;
		public EffectInstance[] m_pMeshEffectInstances;
		public Mesh m_pMesh;
		public ExtendedMaterial[] m_pMeshExtendedMaterial;
		/// <summary>
		/// Ten sphere handles built by CreateMeshObjects; Reversible3DRectangleSelection sets their
		/// positions in selectionMeshLocations and IntersectsSelectionNode tests the mouse ray
		/// against them.
		/// </summary>
		public Mesh[] selectionMeshes;
		public Mesh selectionActiveMesh;
		public Color[] selectionMeshColors;
		public Microsoft.DirectX.Vector3[] selectionMeshLocations;
		public Microsoft.DirectX.Vector3[] selectionMeshBoundingBoxMinValues;
		public Microsoft.DirectX.Vector3[] selectionMeshBoundingBoxMaxValues;
		/// <summary>
		/// Five cylinders forming the four edges of the selection frame plus the arm to the
		/// rotation handle; selMeshLocations holds the point each one starts from.
		/// </summary>
		public Mesh[] selMeshes;
		public Microsoft.DirectX.Vector3[] selMeshLocations;
		public double XMin;
		public double XMax;
		public double YMin;
		public double YMax;
		public double ZMin;
		public double ZMax;

		public Form m_pParentForm;
		/// <summary>
		/// View built in Create3DDevice; it supplies the view matrix, projection mode, zoom
		/// factors, work plane and marker scale used by rendering and picking.
		/// </summary>
		public ARTView m_CurrentView;
		public ARTKeybrd m_pKeyboard;
		public ARTMouse m_pMouse;
		public Vector3 m_WorldUpVector;
		/// <summary>
		/// Set by SetDataBase for every database after the first one; while true
		/// GetWorkBoxCentreRadius accepts new radii even when the camera is frozen.
		/// </summary>
		public bool m_newDrawingLoaded;
		public TimerType m_pTimeDelta;

		/// <summary>
		/// Width and height of the selection rectangle in the same units as its corner points,
		/// computed by Reversible3DRectangleSelection and used to stretch the edge cylinders along
		/// the rectangle's sides.
		/// </summary>
		public float m_selRectScaleX;
		public float m_selRectScaleY;

		/// <summary>
		/// Cut-order labels for the current worksheet, rebuilt by ReadDataSet and handed to the
		/// view's RenderText when ShowCutOrder is on.
		/// </summary>
		public List<CutOrderData> m_cutOrderList;

		public bool m_showCutOrder;

		/// <summary>
		/// System font that CreateFontObjects wraps in a Direct3D font; it is assigned in
		/// InitializeGraphicsInternal.
		/// </summary>
		public System.Drawing.Font winFont;
		/// <summary>
		/// Sprite batch passed to every DrawText call; RenderInternal begins and ends it around the
		/// cut-order labels.
		/// </summary>
		public Sprite textSprite;

		public bool m_ShowStartPointMarkers;
		public bool m_SmallStartPoints;
		public bool m_ShowCutOrderPath;
		#endregion

		#region Private Variables

		/// <summary>
		/// Open-contour start points keyed by worksheet number, then by layer name; AddEntityToVB
		/// fills it during ReadDataSet and RegenerateOpenContoursVB turns it into screen-space
		/// markers on every frame.
		/// </summary>
		private Dictionary<int, Dictionary<string, List<Vector3>>> m_openContourStartPoints;
		private Dictionary<int, Dictionary<string, List<Vector3>>> OpenContourStartPoints { get { return m_openContourStartPoints; } }
		#endregion

		#region Internal Variables
		/// <summary>
		/// These matrices both configure the device in SetupView and drive every Project and
		/// Unproject call, so mouse picking matches the projection of the last frame drawn.
		/// </summary>
		protected Matrix m_MatrixWorld;
		protected Matrix m_MatrixView;
		protected Matrix m_MatrixProjection;
		protected bool m_BackfaceCulling;
		protected bool m_Lighting;
		protected bool m_WireFrame;
		/// <summary>
		/// Euler angles combined by SetupInternalMatrices through RotationYawPitchRoll, with the Y
		/// angle as yaw, X as pitch and Z as roll.
		/// </summary>
		protected float m_WorldAngleX;
		protected float m_WorldAngleY;
		protected float m_WorldAngleZ;
		/// <summary>
		/// Seed the view's CameraPosition in Create3DDevice; the per-frame view matrix comes from
		/// the view itself.
		/// </summary>
		protected float m_CameraPositionX;
		protected float m_CameraPositionY;
		protected float m_CameraPositionZ;
		protected float m_CameraTargetX;
		protected float m_CameraTargetY;
		protected float m_CameraTargetZ;
		protected float m_CameraElevation;
		protected float m_CameraRotation;
		protected float m_CameraViewRadius;
		/// <summary>
		/// Clip distances; the perspective projection raises a near plane below 1 up to 1, so the
		/// default of 0.001 becomes 1 there, while the orthographic projection uses it unchanged.
		/// </summary>
		protected float m_ZNearPlane;
		protected float m_ZFarPlane;
		protected PrimitiveType m_VertexPrimitiveType;
		protected VertexFormats m_VertexFormat;
		/// <summary>
		/// Besides counting primitives, a non-zero value (or a non-empty mesh list) is what lets
		/// RenderInternal draw the drag line, start-point drag, cut-order labels, polyline and
		/// selection frame.
		/// </summary>
		protected int m_PrimitiveCount;
		protected int m_VertexCount;
		protected bool m_updateDisplay;
		protected Color m_BackgroundColor;
		protected PresentParameters[] m_pPresentParams;
		/// <summary>
		/// Zero means unset; the property then reads as 5.
		/// </summary>
		protected int m_MouseWheelDelta;
		/// <summary>
		/// User pause, separate from m_Pause, which follows a minimized or hidden parent form;
		/// either one stops RenderScreen from raising Render.
		/// </summary>
		protected bool m_UserPaused;
		#endregion

		#region Private Members
		/// <summary>
		/// Control passed to Create3DDevice; the device presents into it and the view is built
		/// around it.
		/// </summary>
		private Control m_pTargetControl;
		/// <summary>
		/// Window the keyboard and mouse readers attach to: the MDI parent when the hosting form is
		/// an MDI child, otherwise the hosting form.
		/// </summary>
		private Form m_pDirectInputParent;
		/// <summary>
		/// While true, UpdateDisplay records a request without painting and RenderInternal
		/// postpones ReadDataSet.
		/// </summary>
		private bool m_suspendDisplayUpdate;
		/// <summary>
		/// Current pen position for AddLineToVertexBuffer; SetCurrentXYZ moves it and adding a line
		/// leaves it where it was.
		/// </summary>
		private float m_CurrentX;
		private float m_CurrentY;
		private float m_CurrentZ;
		/// <summary>
		/// Set by OnDeviceResize when the parent form is minimized or hidden, and kept until the
		/// next resize event recomputes it.
		/// </summary>
		private bool m_Pause;
		private bool m_ZBuffer;
		/// <summary>
		/// Gate for RenderGCode; ReadDataSet sets it once the current worksheet has line segments.
		/// </summary>
		private bool m_pGCodeDrawing;
		/// <summary>
		/// Set when Present throws a lost-device exception or the cooperative-level check reports a
		/// lost device; while set, OnDeviceReset and OnDeviceResize return early, and RenderScreen
		/// clears it when a reset becomes possible.
		/// </summary>
		private bool m_DeviceLost;

		/// <summary>
		/// Transformed vertex types hold screen pixels and bypass the matrices (drag line and drag
		/// box); the PositionColored arrays hold world coordinates and are transformed like the
		/// scene.
		/// </summary>
		private CustomVertex.TransformedColored[] m_DragLineverts;
		private CustomVertex.PositionColored[] m_ScreenPolyLineverts;
		private CustomVertex.PositionColored[] m_DragStartPointverts;
		private CustomVertex.TransformedColored[] m_DragBoxverts;
		private CustomVertex.PositionColored[] m_WorkSheetverts;

		/// <summary>
		/// Largest vertex index the adapter accepts; OnCreateVertexBuffer splits its copy into
		/// locks of at most this many plus one vertices.
		/// </summary>
		private int m_MaxVertexIndex;
		/// <summary>
		/// Derived in CreateRenderer: a reported limit of 1000 gives (1000 / 2 - 1) - 1 = 498.
		/// </summary>
		private int m_MaxPrimitiveCount;

		/// <summary>
		/// Work box and work sphere of the current worksheet's geometry or of the loaded mesh,
		/// filled by ReadDataSet or CalculateWorkProperties and read by the view to frame the
		/// camera.
		/// </summary>
		private Vector3 m_WorkBoxLowerLeftCoord;
		private Vector3 m_WorkBoxUpperRightCoord;
		private Vector3 m_WorkSphereCentreCoord;
		private float m_WorkSphereCentreRadius;
		private Vector3 m_WorkBoxCentreCoord;
		private float m_WorkBoxCentreRadius;
		/// <summary>
		/// Last radius accepted by GetWorkBoxCentreRadius; returned in place of new radii while the
		/// camera is frozen and no new drawing has been loaded.
		/// </summary>
		private float m_WorkBoxCentreRadiusFreezeCamera;

		/// <summary>
		/// Same bounds for the drawn worksheet rectangles, filled by CalculateWorkSheetProperties.
		/// </summary>
		private Vector3 m_WorkSheetBoxLowerLeftCoord;
		private Vector3 m_WorkSheetBoxUpperRightCoord;
		private Vector3 m_WorkSheetSphereCentreCoord;
		private float m_WorkSheetSphereCentreRadius;
		private Vector3 m_WorkSheetBoxCentreCoord;
		private float m_WorkSheetBoxCentreRadius;
		/// <summary>
		/// Frozen value for the worksheet radius; unlike the work-box version it is kept whenever
		/// the camera is frozen, whether or not a new drawing was loaded.
		/// </summary>
		private float m_WorkSheetBoxCentreRadiusFreezeCamera;

		/// <summary>
		/// Direct3D font used by the three-argument DrawMyText; it stays null until
		/// CreateFontObjects runs with winFont already set.
		/// </summary>
		private Microsoft.DirectX.Direct3D.Font m_pFont;

		/// <summary>
		/// Screen-space mouse points for drag feedback: start, current and end of a drag, plus the
		/// two corners of a selection drag.
		/// </summary>
		private MousePoint m_ptMouseStart;
		/// <summary>
		/// True while m_3DStartPoint holds a world-space anchor; the drag line and drag box then
		/// re-project it every frame instead of using the stored screen start, and assigning
		/// MouseStartCoordinates clears it.
		/// </summary>
		private bool m_bHas3DStartPoint;
		private Vector3 m_3DStartPoint;
		private MousePoint m_ptMouseCurrent;
		private MousePoint m_ptMouseEnd;
		private MousePoint m_ptSelectionStart;
		private MousePoint m_ptSelectionEnd;

		private bool m_drawDragLine;
		private bool m_drawDragStartPoint;
		private bool m_drawDragBox;
		private bool m_drawSelectionRect;
		private bool m_drawWorkSheet;
		/// <summary>
		/// Set whenever ScreenPolyLineSegments is assigned; the next frame rebuilds the polyline
		/// buffer through ReadScreenPolyLine, which clears it.
		/// </summary>
		private bool m_ScreenPolyLineDataChanged;
		[Bindable(false)]
		[Description("Cut order polyline changed.")]
		[Browsable(false)]
		[Category("Cutting")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		private bool ScreenPolyLineDataChanged
		{
			get { return m_ScreenPolyLineDataChanged; }
			set { m_ScreenPolyLineDataChanged = value; }
		}
		/// <summary>
		/// Set when StartPoints is assigned or HighlightStartPoint changes the highlighted index;
		/// RegenerateStartPointMarkersVB clears it after rebuilding the markers.
		/// </summary>
		private bool m_StartPointMarkersDataChanged;
		[Bindable(false)]
		[Description("Start points changed.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("Cutting")]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool StartPointMarkersDataChanged
		{
			get { return m_StartPointMarkersDataChanged; }
			set { m_StartPointMarkersDataChanged = value; }
		}
		/// <summary>
		/// Set by the database's DataChanged event; the next render job with updates not suspended
		/// runs ReadDataSet, which clears it.
		/// </summary>
		private bool m_bDataSetDataChanged;
		[Browsable(false)]
		[Bindable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool DataSetDataChanged
		{
			get { return m_bDataSetDataChanged; }
			set { m_bDataSetDataChanged = value; }
		}

		/// <summary>
		/// Controls drawing of the fifth selection cylinder and the tenth handle sphere, which
		/// together form the rotation handle.
		/// </summary>
		private bool m_bShowRotationHandle = true;

		/// <summary>
		/// Present parameters captured at device creation and reused by RenderScreen when the
		/// device needs a reset.
		/// </summary>
		private PresentParameters[] PresentParams
		{
			get { return m_pPresentParams; }
		}

		private System.ComponentModel.IContainer components;
		#endregion

		#region Public Properties

		/// <summary>
		/// Occurs every time a frame is rendered.
		/// </summary>
		[Browsable(true)]
		public event EventHandler<RenderingEventArgs> Render;
		/// <summary>
		/// Occurs when the graphics device has been created. Use this event to initialize fonts
		/// and vertex buffers.
		/// </summary>
		public event EventHandler InitializeGraphics;
		#region Bindable properties

		/// <summary>
		/// Gets the vertex buffers used to render scene.
		/// </summary>
		[Browsable(false)]
		public VertexBufferDictionary VertexBuffers
		{
			// Null until CreateRenderer runs; keys are names produced by Globals for each
			// worksheet's outline, bridge, open-contour and start-marker lists.
			get { return _vertexBuffers; }
		}

		/// <summary>
		/// Determines if rendering is paused.
		/// </summary>
		[Bindable(false)]
		[Description("Determines if rendering is paused.")]
		[Browsable(false)]
		[Category("Render")]
		public bool Paused
		{
			get { return m_UserPaused; }
			set { m_UserPaused = value; }
		}

		/// <summary>
		/// Suspend display update.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Category("Render")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("Suspend display update.")]
		[Bindable(false)]
		public bool SuspendDisplayUpdate
		{
			get { return m_suspendDisplayUpdate; }
			set
			{
				m_suspendDisplayUpdate = value;
				// Clearing the suspension while a paint request is still pending renders at once,
				// so a request made during suspension is not lost.
				if (UpdateDisplay && !value)
				{
					PaintDisplay(null);
				}
			}
		}

		/// <summary>
		/// Determines if objects are rendered as wireframe or solid.
		/// </summary>
		[Category("Render")]
		[Description("Determines if objects are rendered as wireframe or solid.")]
		[Bindable(false)]
		public bool WireFrame
		{
			// The setter only stores the value; ViewWireFrame also applies it to the device, and
			// SetupRenderer applies the stored value at setup and after each reset.
			get { return m_WireFrame; }
			set { m_WireFrame = value; }
		}

		/// <summary>
		/// Determines if lighting is used. If (Lighting) is False then objects are rendered using whatever color
		/// information the vertices provide. If (Lighting) is True then object visibility is determined by
		/// defined lights. But if no lights have been defined then objects appear black.
		/// </summary>
		[Bindable(false)]
		[Category("Render")]
		[Description("Determines if lighting is used. If (Lighting) is False then objects are rendered using whatever color information the vertices provide. If (Lighting) is True then object visibility is determined by defined lights. But if no lights have been defined then objects appear black.")]
		public bool Lighting
		{
			// Stored only; UseLighting applies it to the device at once, and RenderInternal
			// overrides device lighting per pass: off for lines, on for meshes.
			get { return m_Lighting; }
			set { m_Lighting = value; }
		}

		/// <summary>
		/// If (BackfaceCulling) is True then Directx doesn’t bother to render backwards-facing
		/// triangles, on the assumption that they’re part of a solid object and therefore would be
		/// obscured by the rest of the object whenever they are facing backwards.
		/// </summary>
		[Bindable(false)]
		[Category("Render")]
		[Description("If (BackfaceCulling) is True then Directx doesn’t bother to render backwards-facing triangles, on the assumption that they’re part of a solid object and therefore would be obscured by the rest of the object whenever they are facing backwards.")]
		public bool BackfaceCulling
		{
			// Stored only; UseBackfaceCulling applies it immediately and SetupRenderer reapplies
			// it after a reset.
			get { return m_BackfaceCulling; }
			set { m_BackfaceCulling = value; }
		}

		/// <summary>
		/// Backgound color of the render display.
		/// </summary>
		[Category("Render")]
		[Description("Backgound color of the render display.")]
		[Bindable(false)]
		public Color BackgroundColor
		{
			get { return m_BackgroundColor; }
			set { m_BackgroundColor = value; }
		}

		/// <summary>
		/// World X axis angle.
		/// </summary>
		[Category("View")]
		[Description("World X axis angle.")]
		[Bindable(false)]
		public float WorldAngleX
		{
			get { return m_WorldAngleX; }
			set { m_WorldAngleX = value; }
		}

		/// <summary>
		/// World Y axis angle.
		/// </summary>
		[Category("View")]
		[Description("World Y axis angle.")]
		[Bindable(false)]
		public float WorldAngleY
		{
			get { return m_WorldAngleY; }
			set { m_WorldAngleY = value; }
		}

		/// <summary>
		/// World Z axis angle.
		/// </summary>
		[Bindable(false)]
		[Category("View")]
		[Description("World Z axis angle.")]
		public float WorldAngleZ
		{
			get { return m_WorldAngleZ; }
			set { m_WorldAngleZ = value; }
		}

		/// <summary>
		/// Camera X coordinate.
		/// </summary>
		[Bindable(false)]
		[Description("Camera X coordinate.")]
		[Category("View")]
		public float CameraPositionX
		{
			get { return m_CameraPositionX; }
			set { m_CameraPositionX = value; }
		}

		/// <summary>
		/// Camera Y coordinate.
		/// </summary>
		[Category("View")]
		[Description("Camera Y coordinate.")]
		[Bindable(false)]
		public float CameraPositionY
		{
			get { return m_CameraPositionY; }
			set { m_CameraPositionY = value; }
		}

		/// <summary>
		/// Camera Z coordinate. Distance 'out' from the screen.
		/// </summary>
		[Bindable(false)]
		[Description("Camera Z coordinate. Distance 'out' from the screen.")]
		[Category("View")]
		public float CameraPositionZ
		{
			get { return m_CameraPositionZ; }
			set { m_CameraPositionZ = value; }
		}

		/// <summary>
		/// Camera target X coordinate.
		/// </summary>
		[Bindable(false)]
		[Description("Camera target X coordinate.")]
		[Category("View")]
		public float CameraTargetX
		{
			get { return m_CameraTargetX; }
			set { m_CameraTargetX = value; }
		}

		/// <summary>
		/// Camera target Y coordinate.
		/// </summary>
		[Bindable(false)]
		[Category("View")]
		[Description("Camera target Y coordinate.")]
		public float CameraTargetY
		{
			get { return m_CameraTargetY; }
			set { m_CameraTargetY = value; }
		}

		/// <summary>
		/// Camera target Z coordinate.
		/// </summary>
		[Bindable(false)]
		[Category("View")]
		[Description("Camera target Z coordinate.")]
		public float CameraTargetZ
		{
			get { return m_CameraTargetZ; }
			set { m_CameraTargetZ = value; }
		}

		/// <summary>
		/// Near Z plane distance.
		/// </summary>
		[Description("Near Z plane distance.")]
		[Category("View")]
		[Bindable(false)]
		public float ZNearPlane
		{
			get { return m_ZNearPlane; }
			set { m_ZNearPlane = value; }
		}

		/// <summary>
		/// Far Z plane distance.
		/// </summary>
		[Bindable(false)]
		[Description("Far Z plane distance.")]
		[Category("View")]
		public float ZFarPlane
		{
			get { return m_ZFarPlane; }
			set { m_ZFarPlane = value; }
		}

		/// <summary>
		/// Mouse wheel delta value (Zoom In/Out).
		/// </summary>
		[Description("Mouse wheel delta value (Zoom In/Out).")]
		[DefaultValue(typeof(int), "5")]
		[Category("View")]
		[Bindable(false)]
		public int MouseWheelDelta
		{
			get
			{
				// A stored zero stands for unset and yields 5.
				if (m_MouseWheelDelta == 0)
					return 5;
				else
					return m_MouseWheelDelta;
			}
			set { m_MouseWheelDelta = value; }
		}

		/// <summary>
		/// Display cut order.
		/// </summary>
		[Bindable(false)]
		[Category("Work")]
		[Description("Display cut order.")]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ShowCutOrder
		{
			get { return m_showCutOrder; }
			set { m_showCutOrder = value; }
		}

		/// <summary>
		/// Display work sheets.
		/// </summary>
		[Browsable(false)]
		[Bindable(false)]
		[Category("Work")]
		[Description("Display work sheets.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ShowWorkSheets
		{
			get { return m_drawWorkSheet; }
			set { m_drawWorkSheet = value; }
		}


		/// <summary>
		/// Start Points
		/// </summary>
		[Description("Start Points")]
		[Category("Cutting")]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Bindable(false)]
		public List<StartPointData> StartPoints
		{
			get { return m_StartPoints; }
			set
			{
				// Assigning a new list flags the markers for rebuild on the next frame; editing
				// the existing list in place sets no flag.
				m_StartPoints = value;
				StartPointMarkersDataChanged = true;
			}
		}

		/// <summary>
		/// Show start point markers.
		/// </summary>
		[Bindable(false)]
		[Description("Show start point markers.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[Category("Cutting")]
		public bool ShowStartPointMarkers
		{
			get { return m_ShowStartPointMarkers; }
			set
			{
				m_ShowStartPointMarkers = value;
				// Hiding the markers drops the highlight so an old index does not colour a marker
				// when they are shown again.
				if (!value)
				{
					m_SPHighlightIndex = -1;
				}
			}
		}

		/// <summary>
		/// Show small start point markers.
		/// </summary>
		[Browsable(false)]
		[Description("Show small start point markers.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Bindable(false)]
		[Category("Cutting")]
		public bool SmallStartPoints
		{
			get { return m_SmallStartPoints; }
			set
			{
				m_SmallStartPoints = value;
			}
		}

		/// <summary>
		/// Show cut order path.
		/// </summary>
		[Bindable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Description("Show cut order path.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[Category("Cutting")]
		public bool ShowCutOrderPath
		{
			get { return m_ShowCutOrderPath; }
			set { m_ShowCutOrderPath = value; }
		}

		/// <summary>
		/// Screen polyline
		/// </summary>
		[Description("Screen polyline")]
		[Bindable(false)]
		[Category("Cutting")]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<double[]> ScreenPolyLineSegments
		{
			get { return m_ScreenPolyLineSegments; }
			set
			{
				// Assigning flags the polyline for rebuild on the next frame; in-place edits to
				// the list set no flag.
				m_ScreenPolyLineSegments = value;
				ScreenPolyLineDataChanged = true;
			}
		}

		/// <summary>
		/// Current type of vertex primitive to be rendered.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public PrimitiveType VertexPrimitiveType
		{
			get { return m_VertexPrimitiveType; }
			set
			{
				m_VertexPrimitiveType = value;
			}
		}

		/// <summary>
		/// DirectX vertex type.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public VertexFormats VertexFormat
		{
			get { return m_VertexFormat; }
			set
			{
				m_VertexFormat = value;
			}
		}

		/// <summary>
		/// Number of vertex primitives to be rendered.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int PrimitiveCount
		{
			get { return m_PrimitiveCount; }
			set { m_PrimitiveCount = value; }
		}

		/// <summary>
		/// Number of vertices in vertex data.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int VertexCount
		{
			get { return m_VertexCount; }
			set { m_VertexCount = value; }
		}

		/// <summary>
		/// Force view object to update display.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool UpdateDisplay
		{
			get { return m_updateDisplay; }
			set
			{
				m_updateDisplay = value;
				// Setting true renders at once unless suspended; PaintDisplay then resets it to
				// false, so a value left at true means a paint is waiting for SuspendDisplayUpdate
				// to be cleared.
				if (value && !SuspendDisplayUpdate)
				{
					PaintDisplay(null);
				}
			}
		}

		/// <summary>
		/// Centre coordinate of the current work sphere.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Vector3 WorkSphereCentreCoordinate
		{
			get { return m_WorkSphereCentreCoord; }
			set { m_WorkSphereCentreCoord = value; }
		}

		/// <summary>
		/// Radius of the current work sphere.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public float WorkSphereCentreRadius
		{
			get { return m_WorkSphereCentreRadius; }
			set { m_WorkSphereCentreRadius = value; }
		}

		/// <summary>
		/// Centre of the current work box.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Vector3 WorkBoxCentreCoordinate
		{
			get { return m_WorkBoxCentreCoord; }
			set { m_WorkBoxCentreCoord = value; }
		}

		/// <summary>
		/// Centre of the current work box for a meshsheet.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Vector3 WorkSheetSphereCentreCoordinate
		{
			get { return m_WorkSheetSphereCentreCoord; }
			set { m_WorkSheetSphereCentreCoord = value; }
		}

		/// <summary>
		/// Radius of the current work sphere for a meshsheet.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public float WorkSheetSphereCentreRadius
		{
			get { return m_WorkSheetSphereCentreRadius; }
			set { m_WorkSheetSphereCentreRadius = value; }
		}

		/// <summary>
		/// Second centre of the current work box for a meshsheet.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Vector3 WorkSheetBoxCentreCoordinate
		{
			get { return m_WorkSheetBoxCentreCoord; }
			set { m_WorkSheetBoxCentreCoord = value; }
		}

		/// <summary>
		/// Matrix to specify world transform.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Matrix WorldMatrix
		{
			get { return m_MatrixWorld; }
			set { m_MatrixWorld = value; }
		}

		/// <summary>
		/// Matrix to specify camera.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Matrix ViewMatrix
		{
			get { return m_MatrixView; }
			set { m_MatrixView = value; }
		}

		/// <summary>
		/// Matrix to specify projection transform.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public Matrix ProjectionMatrix
		{
			get { return m_MatrixProjection; }
			set { m_MatrixProjection = value; }
		}

		/// <summary>
		/// Radius of the current work box.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public float WorkBoxCentreRadius
		{
			// Both reading and writing pass through the freeze rule in GetWorkBoxCentreRadius, so
			// while the camera is frozen either one yields the frozen radius and a written value
			// is discarded.
			get { return GetWorkBoxCentreRadius(m_WorkBoxCentreRadius); }
			set { m_WorkBoxCentreRadius = GetWorkBoxCentreRadius(value); }
		}

		/// <summary>
		/// Radius of the current work box for a meshsheet.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public float WorkSheetBoxCentreRadius
		{
			get { return GetWorkSheetBoxCentreRadius(m_WorkSheetBoxCentreRadius); }
			set { m_WorkSheetBoxCentreRadius = GetWorkSheetBoxCentreRadius(value); }
		}

		/// <summary>
		/// Store current mouse cursor screen <see cref="Point2D"/> coordinates for drag functions.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public MousePoint MouseStartCoordinates
		{
			get { return m_ptMouseStart; }
			// A new screen start discards any world-space anchor, so the drag overlays follow this
			// point rather than a re-projected older one.
			set { m_ptMouseStart = value; m_bHas3DStartPoint = false; }
		}

		/// <summary>
		/// Store current mouse cursor screen <see cref="Point2D"/> coordinates for drag functions.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public MousePoint MouseCurrentCoordinates
		{
			get { return m_ptMouseCurrent; }
			set { m_ptMouseCurrent = value; }
		}

		/// <summary>
		/// Store current mouse cursor screen <see cref="Point2D"/> coordinates for drag functions.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public MousePoint MouseEndCoordinates
		{
			get { return m_ptMouseEnd; }
			set { m_ptMouseEnd = value; }
		}

		/// <summary>
		/// Draw drag line whilst mouse is moving.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool DrawDragLine
		{
			get { return m_drawDragLine; }
			set { m_drawDragLine = value; }
		}

		/// <summary>
		/// Draw drag start point whilst mouse is moving.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool DrawDragStartPoint
		{
			get { return m_drawDragStartPoint; }
			set { m_drawDragStartPoint = value; }
		}

		/// <summary>
		/// Draw drag box whilst mouse is moving.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool DrawDragBox
		{
			get { return m_drawDragBox; }
			set { m_drawDragBox = value; }
		}

		/// <summary>
		/// Draw selection rectangle whilst mouse is moving.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool DrawSelectionBox
		{
			get { return m_drawSelectionRect; }
			set { m_drawSelectionRect = value; }
		}



		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Bindable(false)]
		public bool ShowRotationHandle
		{
			get { return m_bShowRotationHandle; }
			set { m_bShowRotationHandle = value; }
		}

		[Category("Render")]
		[Browsable(false)]
		[Description("Start-point highlight index")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Bindable(false)]
		public int StartPointHighlightIndex
		{
			// Position in the full StartPoints list, not in the filtered markers; -1 means nothing
			// is highlighted.
			get { return m_SPHighlightIndex; }
			set { m_SPHighlightIndex = value; }
		}
		#endregion
		#endregion

		#region Public Methods
		/// <summary>
		/// This function sets the datatable if a new drawing is loaded.
		/// </summary>
		/// <param name="db">This parameter is to set the datatable.</param>
		public void SetDataBase(ArtTSDataBase db)
		{
			// A null database is ignored and the current one stays in use.
			if (db != null)
			{
				m_pdataSet = db;
				// The first database after InitializeUserVariables counts as startup; each later
				// one marks a new drawing, which lets a frozen camera take the new work box
				// radius.
				if (m_StartUp)
				{
					m_StartUp = false;
					m_newDrawingLoaded = false;
				}
				else
				{
					m_newDrawingLoaded = true;
				}
				// Later edits raise DataChanged, which sets DataSetDataChanged so the next render
				// job rebuilds the scene.
				m_pdataSet.DataChanged += OnDataSetDataChanged;
			}
		}

		/// <summary>
		/// This function gets the current datatable.
		/// </summary>
		public ArtTSDataBase GetDataBase()
		{
			if (m_pdataSet != null)
				return (m_pdataSet);
			else
				return (null);
		}

		private List<KeyValuePair<Mesh, ArtDataSet.Entity>> meshEntities;

		/// <summary>
		/// Returns the live list that ReadDataSet replaces on each rebuild; callers holding the old
		/// reference keep the previous entries.
		/// </summary>
		public List<KeyValuePair<Mesh, ArtDataSet.Entity>> GetMeshEntities()
		{
			if (meshEntities != null)
			{
				return meshEntities;
			}
			return null;
		}

		/// <summary>
		/// This function creates a drawing display window depending on the size set by winFormRefPtr.
		/// </summary>
		public ART3DX()
		{
			// Suspension is switched on before the other state is reset, so the owner has to clear
			// SuspendDisplayUpdate before any paint request renders.
			SuspendDisplayUpdate = true;

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			InitializeUserVariables();
		}

		/// <summary>
		/// This function resets variables of this control.
		/// </summary>
		public void InitializeUserVariables()
		{
			// Marks startup so the next SetDataBase call is not treated as a newly loaded drawing.
			m_StartUp = true;
			m_pPresentParams = null;
			m_pDevice = null;
			m_pVertexBuffer = null;							// buffer to hold toolpaths
			m_pVertexBufferDragStartPoint = null;				// buffer to hold drag line when user is defining a start point
			m_pVertexBufferDragBox = null;					// buffer to hold drag box when user is rotating 3D view
			m_pVertexBufferDragLine = null;					// buffer to hold drag line when user defining start point
			m_pVertexBufferScreenPolyLine = null;
			m_pDirectInputParent = null;
			m_pParentForm = null;
			m_pTargetControl = null;
			m_pVertexData = null;
			m_pVertexDataDragStartPoint = null;
			m_pVertexDataDragBox = null;
			m_pVertexDataDragLine = null;
			m_pVertexDataScreenPolyLine = null;
			m_pVertexBufferWorkSheet = null;
			m_pVertexDataWorkSheet = null;
			m_graphics = new Graphics();
			// Hardware is the first device type tried; Create3DDevice falls back to the reference
			// type if creation fails.
			m_DeviceType = DeviceType.Hardware;
			m_pLines = null;
			m_Pause = false;
			m_WorldUpVector = new Vector3(0.0f, 1.0f, 0.0f);
			m_newDrawingLoaded = false;
			WireFrame = true;
			BackfaceCulling = false;
			Lighting = false;
			WorldAngleX = 0.0f;
			WorldAngleY = 0.0f;
			WorldAngleZ = 0.0f;
			WorldMatrix = Matrix.Identity;
			PrimitiveCount = 0;
			CameraPositionX = 0.0f;
			CameraPositionY = 0.0f;
			CameraPositionZ = 0.0f;
			CameraTargetX = 0.0f;
			CameraTargetY = 0.0f;
			CameraTargetZ = 0.0f;
			ZNearPlane = 0.001f;
			ZFarPlane = 10000;
			BackgroundColor = Color.White;
			Paused = false;
			UpdateDisplay = false;
			m_pTimeDelta = new TimerType();
			m_pdataSet = new ArtTSDataBase();
			// The internal handlers do the work: InitializeGraphicsInternal builds overlay buffers
			// once the device exists and RenderInternal draws each frame.
			InitializeGraphics += InitializeGraphicsInternal;
			Render += RenderInternal;

			m_ZBuffer = true;
			m_pGCodeDrawing = false;
			m_DeviceLost = false;

			m_pFont = null;
			winFont = null;
			textSprite = null;

			DrawDragStartPoint = false;
			DrawDragBox = false;
			DrawDragLine = false;
			DrawSelectionBox = false;

			m_cutOrderList = null;
			ShowCutOrder = false;

			ShowStartPointMarkers = false;
			ShowCutOrderPath = false;

			ShowWorkSheets = true;

			// -1 means no start point is highlighted; both the current and previous index start
			// there so the first real highlight registers as a change.
			m_SPHighlightIndex = -1;
			m_prevSPHighlightIndex = -1;

			ScreenPolyLineSegments = null;
			m_StartPoints = null;
			StartPointMarkersDataChanged = false;
			// Cleared after the property assignments above, because assigning
			// ScreenPolyLineSegments sets its changed flag.
			ScreenPolyLineDataChanged = false;
			m_openContourStartPoints = null;
			meshEntities = new List<KeyValuePair<Mesh, ArtDataSet.Entity>>();
		}

		/// <summary>
		/// This function forces the target control to repaint by sending the event to the RenderScreen function.
		/// </summary>
		public void PaintDisplay(EventArgs e)
		{
			// Renders a full frame that may rebuild data, then clears the request; setting
			// UpdateDisplay to false does not paint, so this does not recurse.
			RenderScreen(true);
			UpdateDisplay = false;
		}
		#endregion

		#region Local Functions

		/// <summary>
		/// This function creates a direct3D device
		/// </summary>
		bool CreateRenderer(Graphics g)
		{
			try
			{
				// Create the Device
				PresentParameters[] pParams = { g.WindowedSettings.PresentParameters };
				// Kept so RenderScreen can reset the device with the same parameters it was
				// created with.
				m_pPresentParams = pParams;
				// FpuPreserve keeps Direct3D from switching the FPU to single precision, so double
				// arithmetic elsewhere in the program keeps full precision.
				CreateFlags behaviorFlags = g.WindowedSettings.BehaviorFlags | CreateFlags.FpuPreserve;
				m_MaxVertexIndex = g.WindowedSettings.Capabilities.MaxVertexIndex;
				m_MaxPrimitiveCount = (g.WindowedSettings.Capabilities.MaxPrimitiveCount / 2 - 1) - 1;
				// The dictionary receives the device caps, starts with worksheet 1's line list,
				// and is given this control's Project so it can map world points to the screen.
				_vertexBuffers = new VertexBufferDictionary(g.WindowedSettings.Capabilities);
				_vertexBuffers.AddNewLineSegmentList(Globals.GetWorkSheetName(1));
				_vertexBuffers.Project += new ProjectionTransformation(Project);
				m_DeviceType = g.WindowedSettings.DeviceType;
				// m_pTargetControl must already be set, which Create3DDevice does before calling
				// here.
				m_pDevice = new Device((int)g.WindowedSettings.AdapterOrdinal, m_DeviceType, m_pTargetControl, behaviorFlags, pParams);
				return (true);
			}
			catch (DirectXException dxe)
			{
				// The message names the exception type, adapter description and device type;
				// returning false lets Create3DDevice retry with the reference device.
				MessageBox.Show(Globals.MdiParent, "Initializing 3D rendering device failed. (" + dxe.GetType().FullName + ")" +
					Environment.NewLine + Environment.NewLine +
					"Adapter: " + g.Adapters[(int)g.WindowedSettings.AdapterOrdinal].Description + Environment.NewLine +
					"Rendering device: " + Convert.ToString(m_DeviceType),
					"ToolShop");
			}
			return (false);
		} // function CreateRenderer


		public bool Create3DDevice(Control pTargetControl)
		{
			// The control must already sit on a form, because the FindForm result is used directly
			// to pick the input window and hook form events.
			m_pTargetControl = pTargetControl;
			m_pParentForm = m_pTargetControl.FindForm();
			m_pDirectInputParent = m_pParentForm.IsMdiChild ? m_pParentForm.MdiParent : m_pParentForm;
			// Initialize new Graphics (DX) object to be windowed & use hardware rendering
			m_graphics.Initialize(true, DeviceType.Hardware, m_pTargetControl);
			// Create and set up the rendering device.
			if (!CreateRenderer(m_graphics))
			{
				// If above failed, try again using the reference rendering device (slow implementation of DirectX).
				MessageBox.Show(Globals.MdiParent, "Trying to use software renderer.", "ToolShop");
				// Settings are reinitialized for the reference device type before the second
				// attempt, since CreateRenderer reads everything from them.
				m_graphics.Initialize(true, DeviceType.Reference, m_pTargetControl);
				if (!CreateRenderer(m_graphics))
				{
					MessageBox.Show(Globals.MdiParent, "Unable use 3D graphics mode." + Environment.NewLine +
						"Cannot start ToolShop.", "ToolShop");
					return (false);
				}
			}
			// Hook the device reset so that we can re-set the
			// device states after the device has been Reset.
			m_pDevice.DeviceReset += OnDeviceReset;
			// Hook the device lost event so that we can free up any
			// resources that prevent the device from being reset.
			m_pDevice.DeviceLost += OnDeviceLost;
			// Handle window resizing for device cleanup
			m_pDevice.DeviceResizing += OnDeviceResize;
			// Hook up the device resizing event.
			m_pDevice.Disposing += OnDisposing;
			// Set up renderer state and other assorted settings.
			if (!SetupDevice())
				return (false);
			// monitor the activation and deactivation of the application
			m_pParentForm.Activated += OnFormActivated;
			m_pParentForm.Deactivate += OnFormDeactivate;

			// handle form close down
			m_pParentForm.FormClosing += OnFormClosing;
			// create the view
			m_CurrentView = new ARTView(this, m_pTargetControl, m_pTimeDelta);
			if (m_CurrentView == null)
				return (false);
			// Seeds the view's camera from the CameraPosition properties, which are all zero after
			// InitializeUserVariables.
			m_CurrentView.CameraPosition = new Vector3(CameraPositionX, CameraPositionY, CameraPositionZ);
			// The keyboard and the mouse steer the view; they read DirectInput on the owner window.
			m_pKeyboard = new ARTKeybrd(m_CurrentView, m_pDirectInputParent);
			// The keyboard reader is used unconditionally by RenderInternal, so it is created even
			// when the mouse reader fails.
			m_pKeyboard.Initialize();
			m_pMouse = new ARTMouse(m_CurrentView, m_pDirectInputParent);
			// ProcessMouse needs the device that a successful Initialize makes.
			if (!m_pMouse.Initialize())
				m_pMouse = null;
			// Raised last because InitializeGraphicsInternal asks the view to frame the worksheets
			// and builds buffers on the device, both of which must exist by now.
			if (InitializeGraphics != null)
				InitializeGraphics(this, null);
			return (true);
		} // function Create3DDevice


		/// <summary>
		/// This function check if a selected mouse cursor position intersects a selection node.
		/// </summary>
		/// <param name="node">Selection node to check.</param>
		/// <param name="ptCursor">Mouse cursor coordinates.</param>
		/// <returns>True or False.</returns>
		public bool IntersectsSelectionNode(int node, Point ptCursor)
		{
			// The cursor is unprojected at depth 0 and depth 1; the near point is the ray origin
			// and the difference to the far point is its direction.
			Viewport viewPort = m_pDevice.Viewport;
			Vector3 mouseNear = new Vector3(ptCursor.X, ptCursor.Y, 0);
			Vector3 vectorNear = Vector3.Unproject(mouseNear, viewPort, m_MatrixProjection, m_MatrixView, m_MatrixWorld);
			mouseNear.Z = 1;
			Vector3 vecFar = Vector3.Unproject(mouseNear, viewPort, m_MatrixProjection, m_MatrixView, m_MatrixWorld);
			Vector3 dir = Vector3.Subtract(vecFar, vectorNear);
			// The ray is moved into the node's local frame by subtracting its location, then
			// origin and direction are scaled by 1 / (2 × SelRectNodeScaleFactor); a factor of 4
			// gives 0.125, after which Mesh.Intersect tests the unscaled sphere.
			Vector3 tempPos = Vector3.Subtract(vectorNear, this.selectionMeshLocations[node]);
			Vector3 Pos = Vector3.Multiply(tempPos, 1.0f / m_CurrentView.SelRectNodeScaleFactor / 2.0f);
			dir = Vector3.Multiply(dir, 1.0f / m_CurrentView.SelRectNodeScaleFactor / 2.0f);
			return selectionMeshes[node].Intersect(Pos, dir);
		} // function IntersectsSelectionNode

		/// <summary>
		/// This function loads all the selected entity and cut information from the database into the CutterLibrary Control vertex buffer to be displayed.
		/// </summary>
		public void ReadDataSet()
		{
			// ReleaseAll disposes the mesh and main buffer and empties worksheet line lists; the
			// change flag is cleared before rebuilding so a change raised during the rebuild
			// triggers another one.
			ReleaseAll();
			DataSetDataChanged = false;

			string buf = null;
			int i = 0;
			// Largest worksheet number in use, starting from 1; worksheets {1, 3} give 3.
			int maxSheet = DelegateFunctions.Collapse<int, int>(Globals.GetWorkSheets(), new TwoToOne<int, int, int>(Math.Max), 1);

			int sheetKey;
			// Worksheet numbers parsed from existing buffer keys also raise the range, so lists of
			// a sheet deleted since the last rebuild, say sheet 5, are reached and removed below.
			foreach (string key in VertexBuffers.Keys)
			{
				if (Globals.TryGetWorkSheetNumber(key, out sheetKey))
				{
					maxSheet = Math.Max(maxSheet, sheetKey);
				}
			}

			// Sheets still in use keep their lists but emptied; sheets no longer in use lose all
			// four lists, including start-point markers, which RegenerateStartPointMarkersVB
			// otherwise refills for live sheets.
			for (; i <= maxSheet; i++)     // clear out vertexes for each existing and removed worksheet
			{
				if (Globals.GetWorkSheets().Contains(i))
				{
					buf = Globals.GetWorkSheetName(i);
					if (VertexBuffers.ContainsKey(buf))
						VertexBuffers[buf].Clear();
					buf = Globals.GetBridgeName(i);
					if (VertexBuffers.ContainsKey(buf))
						VertexBuffers[buf].Clear();
					buf = Globals.GetOpenContourName(i);
					if (VertexBuffers.ContainsKey(buf))
						VertexBuffers[buf].Clear();
				}
				else
				{
					buf = Globals.GetWorkSheetName(i);
					VertexBuffers.Remove(buf);
					buf = Globals.GetBridgeName(i);
					VertexBuffers.Remove(buf);
					buf = Globals.GetOpenContourName(i);
					VertexBuffers.Remove(buf);
					buf = Globals.GetStartPointMarkerName(i);
					VertexBuffers.Remove(buf);
				}
			}
			// Fresh collections so labels, open-contour points and mesh pairs from the previous
			// rebuild do not survive.
			m_cutOrderList = new List<CutOrderData>();
			m_openContourStartPoints = new Dictionary<int, Dictionary<string, List<Vector3>>>();
			meshEntities = new List<KeyValuePair<Mesh, ArtDataSet.Entity>>();

			if (m_pdataSet.Count > 0)
			{
				// Add the SELECTED entities in the data set to the vertex buffer
				ArtGeometry.Bounds extents = null;

				foreach (ArtDataSet.Entity entity in m_pdataSet.Entities)
				{
					// Every entity is added; selection only changes its colour and whether its
					// bounds join the reported extents.
					AddEntityToVB(entity, m_pdataSet.IsSelected(entity));
					if (m_pdataSet.IsSelected(entity))
					{
						// Extents grow by union, and later entities with null bounds are skipped;
						// X ranges 0–100 and 50–200 combine to 0–200, reported as a width of 200.
						if (extents == null)
							extents = entity.Bounds;
						else
						{
							ArtGeometry.Bounds temp = entity.Bounds;
							if (temp != null)
								extents = extents.Combine(temp);
						}
					}
				} // end foreach all entities in the dataset
				if (extents != null)
					Globals.ShowSelectionInformation(Math.Abs(extents.XMax - extents.XMin), Math.Abs(extents.YMax - extents.YMin),
						Math.Abs(extents.ZMax - extents.ZMin));
				else
					Globals.ShowSelectionInformation(0, 0, 0);
				// Add all the entity toolpaths in the dataset in order of cutting
				// to the vertex buffer
				int cutOrder = 1;
				// move cut order index data into renderer so the display can change when worksheet changed.
				foreach (KeyValuePair<ArtDataSet.Entity, int> pair in m_pdataSet.CutOrder)
				{
					// Only the current worksheet gets labels; numbering starts at 1 and advances
					// only for paths that have a start point, so cuts 1, 2 and 4 with cut 3
					// lacking one are labelled 1, 2 and 3.
					if (pair.Key.SheetNumber == Globals.WorkSheet)
					{
						ArtDataSet.ToolPath tp = pair.Key.GetToolPath(pair.Value);
						ArtGeometry.DPoint3D ps = tp.StartPoint;
						if (ps != null)
						{
							CutOrderData cdata = new CutOrderData();
							cdata.X = ps.X;
							cdata.Y = ps.Y;
							cdata.Z = ps.Z;
							cdata.CutOrderIndex = cutOrder++;
							cdata.TextColour = Color.Black;
							cdata.WorkSheet = pair.Key.SheetNumber;
							cdata.Layer = pair.Key.Layer;
							m_cutOrderList.Add(cdata);
						}
					}
				}
				// The indexer needs the list to exist; RenderInternal creates the current sheet's
				// lists before it calls this method.
				LineSegmentList vertices = VertexBuffers[Globals.GetWorkSheetName(Globals.WorkSheet)];
				if (vertices.Count > 0 || meshEntities.Count > 0)
				{
					// Compute work box lower left and upper right coordinate
					if (vertices.Count > 0)
					{
						// The segment count becomes PrimitiveCount, which RenderInternal uses as
						// the sign that there is something to draw.
						PrimitiveCount = vertices.Count;
						float workBoxRadius;
						// Box corners, centre and radius come from the line list; the radius then
						// passes through the freeze rule of WorkBoxCentreRadius.
						vertices.ComputeBoundingBox(out m_WorkBoxLowerLeftCoord, out m_WorkBoxUpperRightCoord, out m_WorkBoxCentreCoord, out workBoxRadius);
						// Compute work box centre coordinate
						WorkBoxCentreRadius = workBoxRadius;
						// Compute work sphere radius and centre coordinate
						vertices.ComputeBoundingSphere(out m_WorkSphereCentreCoord, out m_WorkSphereCentreRadius);
						m_pGCodeDrawing = true;
					}
					// Mesh vertices are copied into a hidden temporary line list so the list's
					// bounding routines can be reused, and the list is removed again once the
					// bounds are read.
					if (meshEntities.Count > 0)
					{
						Vector3 bsCentre = new Vector3();
						float bsRadius = 0;
						if (!VertexBuffers.ContainsKey("LINESANDMESH"))
						{
							LineSegmentList currentVertices = VertexBuffers.AddNewLineSegmentList("LINESANDMESH");
							currentVertices.Visible = false;
						}
						LineSegmentList vertexbuffer = VertexBuffers["LINESANDMESH"];
						foreach (var item in meshEntities)
						{
							int[] numvertexes = new int[1];
							numvertexes[0] = item.Key.NumberVertices;
							System.Array rawData = item.Key.LockVertexBuffer(typeof(CustomVertex.PositionNormal), LockFlags.None, numvertexes);
							// Vertices are taken in consecutive pairs because the loop advances j
							// twice per pass, so a mesh of 6 vertices yields segments 0–1, 2–3 and
							// 4–5.
							for (int j = 0; j < item.Key.NumberVertices; j++)
							{
								CustomVertex.PositionNormal s = (CustomVertex.PositionNormal)rawData.GetValue(j);
								j++;
								CustomVertex.PositionNormal e = (CustomVertex.PositionNormal)rawData.GetValue(j);
								vertexbuffer.Add(new LineSegment(VertexType.Absolute, new Vector3(s.X, s.Y, s.Z), new Vector3(e.X, e.Y, e.Z), new Vector3(), Color.Red));
							}
							item.Key.UnlockVertexBuffer();
						}
						Microsoft.DirectX.Vector3 v1;
						Microsoft.DirectX.Vector3 v2;
						Microsoft.DirectX.Vector3 centre;
						float olddepth;
						vertexbuffer.ComputeBoundingBox(out v1, out v2, out centre, out olddepth);
						vertexbuffer.ComputeBoundingSphere(out bsCentre, out bsRadius);

						ArtGeometry.Bounds meshSheetBounds = new ArtGeometry.Bounds(v1.X, v1.Y, v1.Z, v2.X, v2.Y, v2.Z);
						VertexBuffers["LINESANDMESH"].Clear();
						VertexBuffers.Remove("LINESANDMESH");
						// The line box and mesh box are united; the centre is the midpoint and the
						// radius half the diagonal, so a box from 0 to 10 on every axis gives
						// centre (5, 5, 5) and radius √300 / 2 ≈ 8.66.
						ArtGeometry.Bounds sheetBounds = new ArtGeometry.Bounds(m_WorkBoxLowerLeftCoord.X, m_WorkBoxLowerLeftCoord.Y, m_WorkBoxLowerLeftCoord.Z,
						m_WorkBoxUpperRightCoord.X, m_WorkBoxUpperRightCoord.Y, m_WorkBoxUpperRightCoord.Z);
						ArtGeometry.Bounds combined = sheetBounds.Combine(meshSheetBounds);
						m_WorkBoxLowerLeftCoord.X = (float)combined.XMin;
						m_WorkBoxLowerLeftCoord.Y = (float)combined.YMin;
						m_WorkBoxLowerLeftCoord.Z = (float)combined.ZMin;
						m_WorkBoxUpperRightCoord.X = (float)combined.XMax;
						m_WorkBoxUpperRightCoord.Y = (float)combined.YMax;
						m_WorkBoxUpperRightCoord.Z = (float)combined.ZMax;
						WorkBoxCentreCoordinate = new Vector3((float)combined.XMin + (float)((combined.XMax - combined.XMin) / 2),
							(float)combined.YMin + (float)((combined.YMax - combined.YMin) / 2),
							(float)combined.ZMin + (float)((combined.ZMax - combined.ZMin) / 2));
						WorkBoxCentreRadius = GetDistanceIn3D((float)combined.XMin, (float)combined.YMin, (float)combined.ZMin, (float)combined.XMax, (float)combined.YMax, (float)combined.ZMax) / 2.0f;
						// Merges the line sphere and mesh sphere along the line through their
						// centres: line sphere at (0,0,0) radius 5 and mesh sphere at (10,0,0)
						// radius 2 give far edges at (-5,0,0) and (12,0,0), centre (3.5,0,0),
						// diameter 10 + 5 + 2 = 17 and radius 8.5.
						Vector3 scVector = m_WorkSphereCentreCoord - bsCentre;
						DXVector3 scNVector = Vector3.Normalize(scVector);
						DXVector3 fVector = m_WorkSphereCentreCoord + scNVector * m_WorkSphereCentreRadius;
						DXVector3 sfVector = bsCentre - scNVector * bsRadius;
						DXVector3 mid = (sfVector + fVector) * 0.5f;
						float centreDistance = GetDistanceIn3D(m_WorkSphereCentreCoord, bsCentre);
						float md = centreDistance + m_WorkSphereCentreRadius + bsRadius;
						// When one sphere lies inside the other the summed length is below the
						// larger diameter, so it is raised to it: radii 10 and 2 with centres 3
						// apart give 15, raised to 20.
						if (((md) < (m_WorkSphereCentreRadius * 2)) || ((md) < (bsRadius * 2)))
						{
							md = Math.Max(m_WorkSphereCentreRadius * 2, bsRadius * 2);
						}
						m_WorkSphereCentreCoord = mid;
						m_WorkSphereCentreRadius = md / 2.0f;
					}
					// Ask CutterLibraryView::Look_NotDefined to set up cutter library view 
					// camera position and angle by specifying that previous work box and work sphere was undefined
					m_CurrentView.Look_NotDefined();
				}
				else
				{
					// Nothing on the current worksheet, so overlays that depend on PrimitiveCount
					// stay hidden.
					PrimitiveCount = 0;
				}
			}
			else
			{
				// An empty database reports a zero-sized selection.
				Globals.ShowSelectionInformation(0, 0, 0);
			}
		} // function ReadDataSet

		public void RegenerateStartPointMarkersVB(List<StartPointData> startpoints, int workSheet, IDictionary<string, ArtDataSet.Layer> systemLayers)
		{
			// The indexer needs the list to exist; RenderInternal creates the current sheet's
			// marker list before calling, and the list is emptied so markers never accumulate.
			LineSegmentList vertexList = VertexBuffers[Globals.GetStartPointMarkerName(workSheet)];
			vertexList.Clear();
			LineSegment ls = null;

			if (startpoints != null && startpoints.Count > 0)
			{
				double sx = 0, sy = 0, sz = 0;
				int i = 0;
				// Marker size follows the view's node scale: a factor of 10 gives an offset of 6,
				// or 1.5 with small markers.
				float offset = (float)(m_CurrentView.SelRectNodeScaleFactor * 0.6);
				if (SmallStartPoints)
					offset = offset / 4.0f;

				foreach (StartPointData item in startpoints)
				{
					// i counts every point in the list, so it matches positions in the full
					// StartPoints list.
					if (item.WorkSheet == workSheet && systemLayers.ContainsKey(item.Layer) && systemLayers[item.Layer].Visible)
					{
						sx = item.X;
						sy = item.Y;
						sz = item.Z;
						// HighlightStartPoint sets m_SPHighlightIndex to a position in the full
						// StartPoints list, and i is a position in that same list.
						Color lineColor = (i == m_SPHighlightIndex ? Color.LightBlue : Color.Red);
						// Twelve segments per point: four from an apex above the point and four
						// from an apex below it to the four points offset on X and Y, plus four
						// joining those points into a diamond; with offset 6 at the origin the
						// apexes are (0,0,±6) and the diamond corners (±6,0,0) and (0,±6,0).
						ls = new LineSegment(VertexType.Absolute, new Vector3((float)sx, (float)sy, (float)(sz) + offset), new Vector3((float)(sx) + offset, (float)sy, (float)(sz)), new Vector3(), lineColor);
						vertexList.Add(item.Layer, ls, true);
						ls = new LineSegment(VertexType.Absolute, new Vector3((float)sx, (float)sy, (float)(sz) + offset), new Vector3((float)(sx) - offset, (float)sy, (float)(sz)), new Vector3(), lineColor);
						vertexList.Add(item.Layer, ls, true);
						ls = new LineSegment(VertexType.Absolute, new Vector3((float)sx, (float)sy, (float)(sz) + offset), new Vector3((float)sx, (float)(sy) + offset, (float)sz), new Vector3(), lineColor);
						vertexList.Add(item.Layer, ls, true);
						ls = new LineSegment(VertexType.Absolute, new Vector3((float)sx, (float)sy, (float)(sz) + offset), new Vector3((float)sx, (float)(sy) - offset, (float)sz), new Vector3(), lineColor);
						vertexList.Add(item.Layer, ls, true);
						ls = new LineSegment(VertexType.Absolute, new Vector3((float)sx, (float)sy, (float)(sz) - offset), new Vector3((float)(sx) + offset, (float)sy, (float)sz), new Vector3(), lineColor);
						vertexList.Add(item.Layer, ls, true);
						ls = new LineSegment(VertexType.Absolute, new Vector3((float)sx, (float)sy, (float)(sz) - offset), new Vector3((float)(sx) - offset, (float)sy, (float)sz), new Vector3(), lineColor);
						vertexList.Add(item.Layer, ls, true);
						ls = new LineSegment(VertexType.Absolute, new Vector3((float)sx, (float)sy, (float)(sz) - offset), new Vector3((float)sx, (float)(sy) + offset, (float)sz), new Vector3(), lineColor);
						vertexList.Add(item.Layer, ls, true);
						ls = new LineSegment(VertexType.Absolute, new Vector3((float)sx, (float)sy, (float)(sz) - offset), new Vector3((float)sx, (float)(sy) - offset, (float)sz), new Vector3(), lineColor);
						vertexList.Add(item.Layer, ls, true);
						ls = new LineSegment(VertexType.Absolute, new Vector3((float)sx + offset, (float)sy, (float)sz), new Vector3((float)sx, (float)sy + offset, (float)sz), new Vector3(), lineColor);
						vertexList.Add(item.Layer, ls, true);
						ls = new LineSegment(VertexType.Absolute, new Vector3((float)sx + offset, (float)sy, (float)sz), new Vector3((float)sx, (float)sy - offset, (float)sz), new Vector3(), lineColor);
						vertexList.Add(item.Layer, ls, true);
						ls = new LineSegment(VertexType.Absolute, new Vector3((float)sx - offset, (float)sy, (float)sz), new Vector3((float)sx, (float)sy + offset, (float)sz), new Vector3(), lineColor);
						vertexList.Add(item.Layer, ls, true);
						ls = new LineSegment(VertexType.Absolute, new Vector3((float)sx - offset, (float)sy, (float)sz), new Vector3((float)sx, (float)sy - offset, (float)sz), new Vector3(), lineColor);
						vertexList.Add(item.Layer, ls, true);
					}
					// Incremented for every entry, including filtered ones, so i stays a position
					// in the full list.
					i++;
				}
			}
			// Cleared even when there were no points, so an empty list does not trigger a rebuild
			// every frame.
			StartPointMarkersDataChanged = false;
		}

		public void ReadScreenPolyLine(List<double[]> segmentList)
		{
			// The old buffer and array are dropped first, so a list with fewer than two points
			// leaves no buffer and RenderInternal skips the polyline.
			ReleaseVertexBuffer(m_pVertexBufferScreenPolyLine);
			m_pVertexBufferScreenPolyLine = null;
			if (m_ScreenPolyLineverts != null)
			{
				System.Array.Clear(m_ScreenPolyLineverts, 0, m_ScreenPolyLineverts.Length);
				m_ScreenPolyLineverts = null;
			}
			ScreenPolyLineDataChanged = false;
			if (segmentList != null && segmentList.Count > 1)
			{
				// Consecutive points become separate line-list segments: 4 points give 3 segments
				// and 6 vertices, where point 1 and point 2 each appear twice.
				m_ScreenPolyLineverts = new CustomVertex.PositionColored[(segmentList.Count - 1) * 2];
				double[] values = null;
				double x = 0;
				double y = 0;
				double z = 0;
				int i = 0;
				for (int j = 0; j < segmentList.Count - 1; j++)
				{
					values = segmentList[j];
					// Each entry must hold at least X, Y and Z in its first three elements.
					x = values[0];
					y = values[1];
					z = values[2];
					m_ScreenPolyLineverts[i].Position = new Microsoft.DirectX.Vector3((float)x, (float)y, (float)z);
					m_ScreenPolyLineverts[i].Color = Color.Red.ToArgb();
					values = segmentList[j + 1];
					x = values[0];
					y = values[1];
					z = values[2];
					i++;
					m_ScreenPolyLineverts[i].Position = new Microsoft.DirectX.Vector3((float)x, (float)y, (float)z);
					m_ScreenPolyLineverts[i].Color = Color.Red.ToArgb();
					i++;
				}
				ReleaseVertexBuffer(m_pVertexBufferScreenPolyLine);
				// A managed-pool buffer of exactly the vertex count; its Created handler refills
				// it if Direct3D recreates it, and calling the handler directly fills it now.
				m_pVertexBufferScreenPolyLine = new VertexBuffer(typeof(CustomVertex.PositionColored), m_ScreenPolyLineverts.Length, m_pDevice, Usage.WriteOnly, CustomVertex.PositionColored.Format, Pool.Managed);
				m_pVertexBufferScreenPolyLine.Created += OnCreateVertexBufferScreenPolyLine;
				m_pVertexDataScreenPolyLine = m_ScreenPolyLineverts;
				OnCreateVertexBufferScreenPolyLine(m_pVertexBufferScreenPolyLine, null);
			}
		}

		/// <summary>
		/// This function allows a global setting to be changed at the same time as updating the graphics display.
		/// </summary>
		/// <param name="propName">This parameter specifies the setting.</param>
		/// <param name="propValue">This parameter specifies the value.</param>
		public void SetGlobalSettings(string propName, object propValue)
		{
			Type type = this.GetType();
			// Looks up a public instance property by exact name; unknown names and read-only
			// properties are ignored without error, while SetGlobalSettings("ShowCutOrder", true)
			// turns the labels on.
			PropertyInfo pi = type.GetProperty(propName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.SetProperty);
			if (pi != null)
			{
				MethodInfo mi = pi.GetSetMethod();
				if (mi != null)
				{
					// The property setter runs, so its side effects apply too, for example
					// ScreenPolyLineSegments flagging a rebuild or UpdateDisplay painting.
					mi.Invoke(this, new object[] { propValue });
				}
			}
		} // function SetGlobalSettings

		#endregion // Local Functions

		#region event handling

		/// <summary>
		/// This event function is called when less than zero bytes of system memory is available for the video driver for D3D objects.
		/// </summary>
		public void OnDeviceReset(object sender, EventArgs e)
		{
			// While the device is still lost it cannot be prepared, so the states are restored by
			// the reset that follows recovery.
			if (m_DeviceLost)
			{
				Debug.WriteLine("OnDeviceReset Exiting, Device is Lost!");
				return;
			}

			// Do any device reset setup here
			SetupDevice();
			CreateMeshObjects();
			CreateFontObjects();
			Debug.WriteLine("DeviceReset Events");
		} // function OnDeviceReset

		/// <summary>
		/// This event function is called when ALL available video memory is ready to be evacuated.
		/// </summary>
		public void OnDeviceLost(object sender, EventArgs e)
		{
			Debug.WriteLine("DeviceLost Events");
		} // function OnDeviceLost

		/// <summary>
		/// This function destroys the device.
		/// </summary>
		public void OnDisposing(object sender, EventArgs e)
		{
			Debug.WriteLine("OnDisposing Events");
		} // function OnDisposing

		public void OnDeviceResize(object sender, CancelEventArgs e)
		{
			// Cancelling the automatic reset while the device is lost leaves recovery to
			// RenderScreen.
			if (m_DeviceLost)
			{
				e.Cancel = true;
				Debug.WriteLine("OnDeviceResize Exiting, Device is Lost!");
				return;
			}

			if (this.m_pParentForm != null)
			{
				// A minimized or hidden parent sets m_Pause and cancels the resize; RenderScreen
				// then stops raising Render until a later resize clears the pause.
				m_Pause = (m_pParentForm.WindowState == FormWindowState.Minimized) ||
					(!m_pParentForm.Visible);
				if (m_Pause)
					e.Cancel = true;
			}
		} // function OnDeviceResize

		/// <summary>
		/// This function creates the standard vertex buffer.
		/// </summary>
		public void OnCreateVertexBuffer(object sender, EventArgs e)
		{
			// Copies m_pVertexData in locks no larger than m_MaxVertexIndex + 1 vertices: with 10
			// vertices and a limit of 3, vertices 0–3 go at i = 3, 4–7 at i = 7, and the remaining
			// 8–9 at the last index.
			if (m_pVertexData != null)
			{
				VertexBuffer vb = (VertexBuffer)sender;
				uint i;
				uint k = (uint)VertexCount;
				int j = 0;
				int maximumLockIndex = 0;
				// Bytes per vertex come from buffer size divided by VertexCount, so VertexCount
				// must match the buffer's real vertex count.
				int vertexsize = vb.SizeInBytes / (int)k;
				int datalock = 0;
				for (i = 0; i < k; i++)
				{
					// A lock happens when the current chunk is full or on the last vertex; a full
					// chunk on the last vertex is handled by the first branch.
					if ((maximumLockIndex == m_MaxVertexIndex) || (i == (k - 1)))
					{
						int[] numVertices = new int[1];
						if (maximumLockIndex == m_MaxVertexIndex)
						{
							// Offset of the chunk that just filled: the first chunk at i = 3 with
							// limit 3 starts at byte 0 and the next at i = 7 starts 4 vertices in.
							datalock = (int)(i - m_MaxVertexIndex) * vertexsize;
							maximumLockIndex = -1;
							numVertices[0] = m_MaxVertexIndex + 1;
							j += 1;
						}
						else if (j == 0)
						{
							// No chunk filled before the last vertex, so the whole buffer is
							// copied in one lock.
							datalock = 0;
							numVertices[0] = (int)k;
						}
						else
						{
							// Remaining tail after the last full chunk: following chunks at 0 and
							// 4, the tail starts at vertex 8 and holds 10 − 8 = 2 vertices.
							datalock = datalock + (m_MaxVertexIndex + 1) * vertexsize;
							numVertices[0] = (int)(k - datalock / vertexsize);
						}
						CustomVertex.PositionColored[] tmpARG1 = (CustomVertex.PositionColored[])vb.Lock(datalock, typeof(CustomVertex.PositionColored), LockFlags.None, numVertices);

						int temp = datalock / vertexsize;
						// The source must be a PositionColored array; position and colour are
						// copied one vertex at a time from the same offset.
						CustomVertex.PositionColored[] array = (CustomVertex.PositionColored[])m_pVertexData;
						for (int m = 0; m < numVertices[0]; m++)
						{
							tmpARG1[m].Position = new Microsoft.DirectX.Vector3(array[temp].X, array[temp].Y, array[temp].Z);
							tmpARG1[m].Color = array[temp].Color;
							temp += 1;
						}
						vb.Unlock();
					}
					maximumLockIndex = maximumLockIndex + 1;
				}
			}
		} // function OnCreateVertexBuffer


		/// <summary>
		/// This function create the translation vertex buffer each time that OnDeviceCreate is invoked.
		/// </summary>
		public void OnCreateVertexBufferDragLine(object sender, EventArgs e)
		{
			// Refills the buffer from the stored array whenever it is created or recreated;
			// UpdateViewObjects also writes the current positions each frame.
			VertexBuffer tmpARG0 = (VertexBuffer)sender;
			if (m_pVertexDataDragLine != null)
				tmpARG0.SetData(m_pVertexDataDragLine, 0, LockFlags.None);
		} // function OnCreateVertexBufferDragLine


		public void OnCreateVertexBufferScreenPolyLine(object sender, EventArgs e)
		{
			VertexBuffer tmpARG0 = (VertexBuffer)sender;
			if (m_pVertexDataScreenPolyLine != null)
				tmpARG0.SetData(m_pVertexDataScreenPolyLine, 0, LockFlags.None);
		} // function OnCreateVertexBufferScreenPolyLine

		/// <summary>
		/// This function create the drag start point vertex buffer each time that OnDeviceCreate is invoked.
		/// </summary>
		public void OnCreateVertexBufferDragStartPoint(object sender, EventArgs e)
		{
			VertexBuffer tmpARG0 = (VertexBuffer)sender;
			if (m_pVertexDataDragStartPoint != null)
				tmpARG0.SetData(m_pVertexDataDragStartPoint, 0, LockFlags.None);
		} // function OnCreateVertexBufferDragStartPoint

		/// <summary>
		/// This function create the rectangle vertex buffer each time that OnDeviceCreate is invoked.
		/// </summary>
		public void OnCreateVertexBufferDragBox(Object sender, EventArgs e)
		{
			VertexBuffer tmpARG0 = (VertexBuffer)sender;
			if (m_pVertexDataDragBox != null)
				tmpARG0.SetData(m_pVertexDataDragBox, 0, LockFlags.None);
		} // function OnCreateVertexBufferDragBox

		/// <summary>
		/// This function creates the work sheet vertex buffer.
		/// </summary>
		public void OnCreateVertexBufferWorkSheet(Object sender, EventArgs e)
		{
			VertexBuffer tmpARG0 = (VertexBuffer)sender;
			if (m_pVertexDataWorkSheet != null)
				tmpARG0.SetData(m_pVertexDataWorkSheet, 0, LockFlags.None);
		} // function OnCreateVertexBufferWorkSheet
		#endregion // Event handling
		#region Novel functions and functions documented with new names

		/// <summary>
		/// This function releases the device vertex buffer so that the application has the chance to go full-screen.
		/// </summary>
		public void ReleaseVertexBuffer(VertexBuffer buf)
		{
			try
			{
				// Only the object passed in is disposed; assigning null here changes just the
				// parameter, so callers that reuse a field, such as ReadScreenPolyLine, set it to
				// null themselves.
				if (buf != null)
				{
					buf.Dispose();
					buf = null;
				}
			}
			catch (DirectXException e)
			{
				Debug.WriteLine(e.ToString() + ", at ArtControlLibrary.art3dx.release_vertexbuffer");
			}
		} // function ReleaseVertexBuffer

		/// <summary>
		/// This function clears the viewport to a specified background colour.
		/// </summary>
		public bool ClearDevice(Color BackGroundColor)
		{
			try
			{
				if (m_pDevice != null)
				{
					// Colour is cleared to the given background and depth to 1.0, the farthest
					// value, so anything drawn this frame passes the depth test against an empty
					// scene.
					m_pDevice.Clear(ClearFlags.Target | ClearFlags.ZBuffer, BackGroundColor, 1.0f, 0);
					return true;
				}
				else
					return false;
			}
			catch (DirectXException de)
			{
				Debug.WriteLine(de.ToString() + ", at ART3DX.ClearDevice");
				return false;
			} // ready to render graphics!
		} // function ClearDevice

		/// <summary>
		/// This function signals to Direct3D that the system is preparing a new 3D scene.
		/// </summary>
		public bool BeginDrawingScene()
		{
			try
			{
				if (m_pDevice != null)
				{
					// BeginScene and EndScene must pair; RenderInternal calls EndDrawingScene only
					// inside a successful BeginDrawingScene.
					m_pDevice.BeginScene();
					return true;
				}
				else
					return false;
			}
			catch (DirectXException de)
			{
				Debug.WriteLine(de.ToString() + ", at ART3DX.BeginDrawingScene");
				return false;
			}
		} // function BeginDrawingScene

		/// <summary>
		/// This function signals to Direct3D that the system finished preparing a new 3D scene.
		/// </summary>
		public bool EndDrawingScene()
		{
			try
			{
				if (m_pDevice != null)
				{
					m_pDevice.EndScene();
					return true;
				}
				else
					return false;
			}
			catch (DirectXException de)
			{
				Debug.WriteLine(de.ToString() + ", at ART3DX.EndDrawingScene");
				return false;
			}
		} // function EndDrawingScene

		/// <summary>
		/// This function shows the result of a scene to the user.
		/// </summary>
		public bool PresentDrawing()
		{
			try
			{
				// Requires a created device; a lost device marks m_DeviceLost so the reset and
				// resize handlers stand down until RenderScreen sees that a reset is possible.
				m_pDevice.Present();
				return true;
			}
			catch (DeviceLostException dle)
			{
				Debug.WriteLine("Device is Lost! " + dle.ToString() + ", at ART3DX.PresentDrawing");
				m_DeviceLost = true;
				return false;
			}
			catch (DriverInternalErrorException die)
			{
				Debug.WriteLine(die.ToString() + ", at ART3DX.PresentDrawing");
				return false;
			}
			catch (InvalidCallException ice)
			{
				Debug.WriteLine(ice.ToString() + ", at ART3DX.PresentDrawing");
				return false;
			}
		} // function PresentDrawing


		/// <summary>
		/// This function renders primitives of any type from the current vertex buffer.
		/// </summary>
		public bool DrawPrimitive(PrimitiveType primitiveType, int startVertex, int primitiveCount)
		{
			try
			{
				if (m_pDevice != null)
				{
					// Draws from whatever stream source and vertex format are currently set; false
					// means no device or a failed call.
					m_pDevice.DrawPrimitives(primitiveType, startVertex, primitiveCount);
					return true;
				}
			}
			catch (DirectXException e)
			{
				Debug.WriteLine(e.ToString() + ", at ART3DX.DrawPrimitive");
			}
			return false;
		} // function DrawPrimitive

		/// <summary>
		/// This function builds the texture that this control will use. It will also check to see which file type to use
		/// i.e. bitmap or targa.
		/// </summary>
		/// <param name="pBitmapFileName">The file name of the texture to be used including the path</param>
		/// <returns>True or false</returns>
		public bool CreateOverlayTexture(String pBitmapFileName)
		{
			try
			{
				if (m_pDevice != null)
				{
					// TextureLoader picks the image decoder from the file, so bitmap and targa
					// files load through the same call.
					m_pTexture = TextureLoader.FromFile(m_pDevice, pBitmapFileName);
					return true;
				}
				else
					return false;
			}
			catch (DirectXException e)
			{
				Debug.WriteLine(e.ToString() + ", at ARTControlLibrary.art3dx.create_newOverlay_texture");
				return false;
			}
		} // function CreateOverlayTexture

		/// <summary>
		/// This function sets the graphics device texture to the sprites texture.
		/// </summary>
		/// <returns>True or false</returns>
		public bool SetOverlayTexture()
		{
			try
			{
				if (m_pDevice != null && m_pTexture != null)
				{
					// Binds the overlay texture to stage 0 for the following draws.
					m_pDevice.SetTexture(0, m_pTexture);
				}
				return false;
			}
			catch (DirectXException e)
			{
				Debug.WriteLine(e.ToString() + ", at ART3DX.SetOverlayTexture");
				return false;
			}
		} // function SetOverlayTexture



		/// <summary>
		/// This function releases the overlay texture.
		/// </summary>
		public void ReleaseTexture()
		{
			try
			{
				if (m_pTexture != null)
				{
					m_pTexture.Dispose();
					m_pTexture = null;
				}
			}
			catch (DirectXException e)
			{
				Debug.WriteLine(e.ToString() + ", at ARTControlLibrary.art3dx.release_overlaytexture");
			}
		} // function ReleaseTexture


		public bool CreateMeshFromFile(string pPath)
		{
			try
			{
				if (m_pDevice != null)
				{
					// ReleaseAll clears the previous mesh and line data before the new mesh
					// replaces them.
					ReleaseAll();
					m_pMesh = Mesh.FromFile(pPath, MeshFlags.Managed, m_pDevice, out m_pMeshExtendedMaterial, out m_pMeshEffectInstances);
					m_pMeshTextures = new Texture[m_pMeshExtendedMaterial.Length];
					m_pMeshMaterials = new Material[m_pMeshExtendedMaterial.Length];
					for (int i = 0; i < m_pMeshExtendedMaterial.Length; i++)
					{
						if (m_pMeshExtendedMaterial[i].TextureFilename != null)
						{
							// Texture names in the mesh file are resolved relative to the mesh
							// file's folder.
							string fileName = Path.Combine(Path.GetDirectoryName(pPath), m_pMeshExtendedMaterial[i].TextureFilename);
							m_pMeshTextures[i] = TextureLoader.FromFile(m_pDevice, fileName);
						}
						m_pMeshMaterials[i] = m_pMeshExtendedMaterial[i].Material3D;
						// Copying diffuse into ambient lets the white ambient state set in
						// SetupRenderer show each material's own colour on faces the light does
						// not reach.
						m_pMeshMaterials[i].Ambient = m_pMeshMaterials[i].Diffuse;
					}
					// Bounds come from the freshly loaded mesh so Look_WorldPlan frames it.
					CalculateWorkProperties(m_pMesh);
					m_CurrentView.Look_WorldPlan();
					return true;
				}
				else
					return false;
			}
			catch (DirectXException de)
			{
				Debug.WriteLine(de.ToString() + ", at ARTControlLibrary.art3dx.create_mesh_from_file");
				return false;
			}
		} // function CreateMeshFromFile

		/// <summary>
		/// This function releases the textures of the mesh.
		/// </summary>
		public void ReleaseMeshTextures()
		{
			if (m_pMeshTextures != null)
			{
				for (int i = 0; i < m_pMeshTextures.Length; i++)
					if (m_pMeshTextures[i] != null)
					{
						m_pMeshTextures[i].Dispose();
						m_pMeshTextures[i] = null;
					}
				m_pMeshTextures = null;
			}
		} // function ReleaseMeshTextures

		/// <summary>
		/// This function renders a mesh file.
		/// </summary>
		public void RenderMesh()
		{
			try
			{
				if (m_pDevice != null && m_pMesh != null)
				{
					try
					{
						// One subset per material index, each drawn with its material and, if
						// present, its texture.
						for (int i = 0; i < m_pMeshMaterials.Length; i++)
						{
							if (m_pMeshTextures[i] != null)
								m_pDevice.SetTexture(0, m_pMeshTextures[i]);
							m_pDevice.Material = m_pMeshMaterials[i];
							m_pMesh.DrawSubset(i);
						}
					}
					catch (NullReferenceException nre)
					{
						Debug.WriteLine(nre.ToString());
					}
				}
			}
			catch (DirectXException de)
			{
				Debug.WriteLine(de.ToString() + ", at ARTControlLibrary.art3dx.RenderMesh");
			}
		} // function RenderMesh

		/// <summary>
		/// This function destroys the mesh object and releases any associated textures.
		/// </summary>
		public void ReleaseMesh()
		{
			// Release mesh stuff
			if (m_pMesh != null)
			{
				// Textures are released before the mesh itself.
				ReleaseMeshTextures();
				m_pMesh.Dispose();
				m_pMesh = null;
			}
		} // function ReleaseMesh

		/// <summary>
		/// This function calculates angle in radian
		/// </summary>
		/// <param name="XDISTANCE">The distance of mouse has been moved along X-axis (- signed)</param>
		/// <param name="YDISTANCE">The distance of mouse has been moved along Y-axis (- signed)</param>
		public float GETANGLE(float XDISTANCE, float YDISTANCE)
		{
			float mAngle = 0;
			// Returns an angle from 0 to 2π measured from +X: (1, 1) gives 0.785, (-1, 1) gives
			// 2.356, (-1, -1) gives 3.927 and (1, -1) gives 5.498; with X = 0 the result is HALFPI
			// for Y ≥ 0 and HALFPI + PI for Y < 0.
			if (XDISTANCE == 0)
				mAngle = HALFPI;
			else // calculate properly signed angle
				mAngle = Math.Abs((float)Math.Atan(YDISTANCE / XDISTANCE));
			if (XDISTANCE > 0)
			{
				if (YDISTANCE < 0)
					mAngle = HALFPI - mAngle + PI_AND_HALFPI;
			}
			else
			{
				if (YDISTANCE < 0)
					mAngle = mAngle + PI;
				else
					mAngle = HALFPI - mAngle + HALFPI;
			}
			return mAngle;
		} // function GETANGLE

		/// <summary>
		/// This function adds a CVPOSITIONCOLORED line to vertex buffer.
		/// </summary>
		public void AddLineToVertexBuffer(float X, float Y, float Z, Color color)
		{
			CVPOSITIONCOLORED VertexStart = new CVPOSITIONCOLORED();
			CVPOSITIONCOLORED VertexEnd = new CVPOSITIONCOLORED();

			float retval = 0.0f;
			// The line runs from the current pen position to the given point; the pen does not
			// move, so drawing a polyline needs SetCurrentXYZ between calls.
			VertexStart.X = GetCurrentX() + retval;
			VertexStart.Y = GetCurrentY() - retval;
			VertexStart.Z = GetCurrentZ();
			VertexStart.Color = color.ToArgb();

			VertexEnd.X = X + retval;
			VertexEnd.Y = Y - retval;
			VertexEnd.Z = Z;
			VertexEnd.Color = color.ToArgb();

			// Each call appends two vertices, which is why RenderGCode draws m_pLines.Count / 2
			// lines.
			if (m_pLines == null)
			{
				m_pLines = new List<CVPOSITIONCOLORED>();
			}

			if (m_pLines != null)
			{
				m_pLines.Add(VertexStart);
				m_pLines.Add(VertexEnd);
			}
		} // function AddLineToVertexBuffer

		/// <summary>
		/// This function draws 2D text.
		/// </summary>
		/// <param name="pMsg">This parameter specifies the sting of characters to be rendered.</param>
		/// <param name="rctDest">This parameter specifies the size and the position of the text on the screen.</param>
		/// <param name="color">This parameter specifies the colour of the text.</param>
		/// <param name="font">This parameter specifies the Font object.</param>
		public void DrawMyText(String pMsg, Rectangle rctDest, Color color, Microsoft.DirectX.Direct3D.Font font)
		{
			// Draws through the shared text sprite with NoClip, so text running past rctDest is
			// still drawn.
			if (font != null)
				font.DrawText(textSprite, pMsg, rctDest, DrawTextFormat.NoClip, color);
		} // function DrawMyText

		public void DrawMyText(String pMsg, Rectangle rctDest, Color color)
		{
			if (m_pFont != null)
				m_pFont.DrawText(textSprite, pMsg, rctDest, DrawTextFormat.NoClip, color);
		} // function DrawMyText

		/// <summary>
		/// This function draws a line starting at the current point (0,0) to the specified point.
		/// </summary>
		public void DrawLineTo(float X, float Y, float Z, Color color)
		{
			// Same as AddLineToVertexBuffer: the pen position is not advanced.
			AddLineToVertexBuffer(X, Y, Z, color);
		} // function DrawLineTo

		/// <summary>
		/// This function sets the current vertex coordinates.
		/// </summary>
		public void SetCurrentXYZ(float X, float Y, float Z)
		{
			m_CurrentX = X;
			m_CurrentY = Y;
			m_CurrentZ = Z;
		} // function SetCurrentXYZ

		/// <summary>
		/// This function retrieves the current x value of the vertex coordinates.
		/// </summary>
		public float GetCurrentX()
		{
			return m_CurrentX;
		} // function GetCurrentX

		/// <summary>
		/// This function retrieves the current y value of the vertex coordinates.
		/// </summary>
		public float GetCurrentY()
		{
			return m_CurrentY;
		} // function GetCurrentY

		/// <summary>
		/// This function retrieves the current z value of the vertex coordinates.
		/// </summary>
		public float GetCurrentZ()
		{
			return m_CurrentZ;
		} // function GetCurrentZ

		/// <summary>
		/// This function returns if the window is currently in a minimised or non-visible state.
		/// </summary>
		public bool IsWindowResized()
		{
			// Reports the pause set by OnDeviceResize for a minimized or hidden parent form.
			return m_Pause != false;
		} // function IsWindowResized

		/// <summary>
		/// This function renders G-Code.
		/// </summary>
		public void RenderGCode()
		{
			try
			{
				if (m_pDevice != null && m_pGCodeDrawing)
				{
					// Draws m_pLines.Count / 2 lines from m_pVertexBuffer, so the buffer must hold
					// those same vertices in the same order and m_pLines must not be null.
					m_pDevice.SetStreamSource(0, m_pVertexBuffer, 0);
					m_pDevice.VertexFormat = CustomVertex.PositionColored.Format;
					m_pDevice.DrawPrimitives(Microsoft.DirectX.Direct3D.PrimitiveType.LineList, 0, m_pLines.Count / 2);
				}
			}
			catch (DirectXException de)
			{
				Debug.WriteLine(de.ToString() + ", at ART3DX.RenderGCode");
			}
		} // function RenderGCode

		/// <summary>
		/// This function calculates the matrix for the specified position and rotation.
		/// </summary>
		public Matrix MakeWorldMatrix(float XPos, float YPos, float ZPos, float XRot, float YRot, float ZRot)
		{
			// Rotation is skipped entirely when all three angles are zero, leaving a pure
			// translation.
			Matrix mWorld = Matrix.Identity;
			mWorld = Matrix.Translation(XPos, YPos, ZPos);

			// Translate and rotate the actor to its world space position.
			Matrix xRotation = Matrix.Identity;
			if ((XRot != 0) || (YRot != 0) || (ZRot != 0))
			{
				// With Direct3D's row vectors a point is rotated about X, then Y, then Z, and
				// finally moved to (XPos, YPos, ZPos).
				Matrix mTemp1 = Matrix.RotationX(XRot);
				xRotation = Matrix.Multiply(xRotation, mTemp1);

				mTemp1 = Matrix.RotationY(YRot);
				xRotation = Matrix.Multiply(xRotation, mTemp1);

				mTemp1 = Matrix.RotationZ(ZRot);
				xRotation = Matrix.Multiply(xRotation, mTemp1);

				mWorld = Matrix.Multiply(xRotation, mWorld);
			}
			return mWorld;
		} // function MakeWorldMatrix

		/// <summary>
		/// This function sets direct3D device culling.
		/// </summary>
		public void UseBackfaceCulling(bool UseCulling)
		{
			BackfaceCulling = UseCulling;
			try
			{
				if (m_pDevice != null)
				{
					// Culling counter-clockwise triangles removes Direct3D's default back faces;
					// None draws both sides.
					if (UseCulling == true)
						m_pDevice.RenderState.CullMode = Cull.CounterClockwise;
					else
						m_pDevice.RenderState.CullMode = Cull.None;
				}
			}
			catch (DirectXException de)
			{
				Debug.WriteLine(de.ToString() + ", at ART3DX.UseBackfaceCulling");
			}
		} // function UseBackfaceCulling

		/// <summary>
		/// This function sets the rendering mode.
		/// </summary>
		public void ViewWireFrame(bool IsWireFrame)
		{
			WireFrame = IsWireFrame;
			try
			{
				if (m_pDevice != null)
				{
					if (IsWireFrame == true)
						m_pDevice.RenderState.FillMode = FillMode.WireFrame;
					else
						m_pDevice.RenderState.FillMode = FillMode.Solid;
				}
			}
			catch (DirectXException de)
			{
				Debug.WriteLine(de.ToString() + ", at ART3DX.ViewWireFrame");
			}
		} // function ViewWireFrame

		/// <summary>
		/// This function uses lighting to render the screen depending on whether this function is true.
		/// </summary>
		public void UseLighting(bool SwitchOn)
		{
			Lighting = SwitchOn;
			try
			{
				if (m_pDevice != null)
				{
					if (SwitchOn == true)
						m_pDevice.RenderState.Lighting = true;
					else
						m_pDevice.RenderState.Lighting = false;
				}
			}
			catch (DirectXException de)
			{
				Debug.WriteLine(de.ToString() + ", at ART3DX.UseLighting");
			}
		} // function UseLighting

		public void EnableZBuffer(bool Enable)
		{
			// Stored as well as applied, so SetupRenderer restores it after a device reset.
			if (Enable == true)
				m_ZBuffer = true;
			else
				m_ZBuffer = false;
			try
			{
				if (m_pDevice != null)
				{
					if (m_ZBuffer == true)
						m_pDevice.RenderState.ZBufferEnable = true;
					else
						m_pDevice.RenderState.ZBufferEnable = false;
				}
			}
			catch (DirectXException de)
			{
				Debug.WriteLine(de.ToString() + ", at ART3DX.EnableZBuffer");
			}
		} // function EnableZBuffer

		public void PauseRender(bool IsPause)
		{
			m_UserPaused = IsPause;
		}

		/// <summary>
		/// This function draws the appropriate vertices from the vertex buffer.
		/// </summary>
		public void RenderScreen(bool renderJob)
		{
			if (m_pDevice == null)
				return; // no need to render anything
			Int32 result = -2005530520;
			bool isValidDevice = false;
			// Returns whether the device is usable and reports its status code in result, which
			// the checks below read.
			isValidDevice = m_pDevice.CheckCooperativeLevel(out result);

			if (isValidDevice)
			{
				// render the scene
				try
				{
					// Render is raised only when neither the user nor a minimized or hidden form
					// has paused drawing; RenderJob tells the handler whether it may rebuild data.
					if (!m_UserPaused && !m_Pause && (Render != null))
					{
						RenderingEventArgs renderEventArgs = new RenderingEventArgs();
						renderEventArgs.RenderJob = renderJob;
						Render(this, renderEventArgs);
					}
				}
				catch (Microsoft.DirectX.Direct3D.DeviceLostException)
				{
					// A lost or not-reset device during drawing is recorded by refreshing the
					// status code, so the checks below handle it instead of the exception
					// escaping.
					m_pDevice.CheckCooperativeLevel(out result);
				}
				catch (Microsoft.DirectX.Direct3D.DeviceNotResetException)
				{
					m_pDevice.CheckCooperativeLevel(out result);
				}
			}
			if (result == -2005530520) // device is lost
			{
				// Flags the device so the reset and resize handlers stand down, and sleeps half a
				// second so repeated paint requests do not spin while the device cannot be used.
				m_DeviceLost = true;
				System.Threading.Thread.Sleep(500);
				Debug.WriteLine("RenderScreen Exiting, Device is Lost! -2005530520");
				return; // cannot do any drawing right now: the device is lost
			}
			if (result == -2005530519) // device needs a reset
			{
				// The flag is cleared before Reset because OnDeviceReset, raised by the reset,
				// returns early while it is set.
				m_DeviceLost = false;
				m_pDevice.Reset(PresentParams);
				Debug.WriteLine("Resetting Device");
			}
		} // function RenderScreen


		/// <summary>
		///This function releases everything that has been set/allocated at initialisation.
		/// </summary>
		public void ReleaseAll()
		{
			// PrimitiveCount returns to zero so RenderInternal stops drawing overlays until data
			// is read again.
			PrimitiveCount = 0;
			ReleaseMesh();
			ReleaseVertexBuffer(m_pVertexBuffer);
			if (m_pLines != null)
			{
				m_pLines = null;
			}
			if (VertexBuffers != null)
			{
				// Only the outline lists named by Globals.GetWorkSheetNames are emptied here;
				// ReadDataSet empties the bridge and open-contour lists itself.
				foreach (string key in Globals.GetWorkSheetNames())
				{
					if (VertexBuffers.ContainsKey(key))
						VertexBuffers[key].Clear();
				}
			}
		} // function ReleaseAll

		public float GetDistanceIn3D(float x1, float y1, float z1, float x2, float y2, float z2)
		{
			DXVector3 one = new DXVector3(x1, y1, z1);
			DXVector3 two = new DXVector3(x2, y2, z2);
			return GetDistanceIn3D(one, two);
		}

		public float GetDistanceIn3D(DXVector3 v1, DXVector3 v2)
		{
			// Plain Euclidean distance: (0,0,0) to (3,4,12) gives 13.
			return (float)Math.Sqrt((v2.X - v1.X) * (v2.X - v1.X) + (v2.Y - v1.Y) * (v2.Y - v1.Y) + (v2.Z - v1.Z) * (v2.Z - v1.Z));
		}

		public void CalculateWorkSheetProperties(System.Array pVertexArray, int StrideSize)
		{
			// For a 1000 × 500 sheet the centre is (500, 250, 0) and the radius half the diagonal,
			// √(1000² + 500²) / 2 ≈ 559, passed through the worksheet freeze rule.
			Geometry.ComputeBoundingBox(pVertexArray, StrideSize, out m_WorkSheetBoxLowerLeftCoord, out m_WorkSheetBoxUpperRightCoord);
			float boxRadius = GetDistanceIn3D(m_WorkSheetBoxLowerLeftCoord, m_WorkSheetBoxUpperRightCoord) / 2.0f;
			WorkSheetBoxCentreCoordinate = new Vector3(m_WorkSheetBoxLowerLeftCoord.X + (m_WorkSheetBoxUpperRightCoord.X - m_WorkSheetBoxLowerLeftCoord.X) / 2,
				m_WorkSheetBoxLowerLeftCoord.Y + (m_WorkSheetBoxUpperRightCoord.Y - m_WorkSheetBoxLowerLeftCoord.Y) / 2,
				m_WorkSheetBoxLowerLeftCoord.Z + (m_WorkSheetBoxUpperRightCoord.Z - m_WorkSheetBoxLowerLeftCoord.Z) / 2);
			WorkSheetBoxCentreRadius = boxRadius;
			Microsoft.DirectX.Vector3 temp;
			WorkSheetSphereCentreRadius = Geometry.ComputeBoundingSphere(pVertexArray, StrideSize, out temp);
			WorkSheetSphereCentreCoordinate = temp;
		}

		public void CalculateWorkProperties(Mesh pMesh)
		{
			VertexBuffer vb = m_pMesh.VertexBuffer;
			// Locks the whole vertex buffer of m_pMesh while reading count and format from pMesh;
			// CreateMeshFromFile passes m_pMesh, so both describe the same mesh, and the buffer is
			// unlocked at the end.
			GraphicsStream gs = vb.Lock(0, 0, LockFlags.None);
			Geometry.ComputeBoundingBox(gs, pMesh.NumberVertices, pMesh.VertexFormat, out m_WorkBoxLowerLeftCoord, out m_WorkBoxUpperRightCoord);
			float boxRadius = GetDistanceIn3D(m_WorkBoxLowerLeftCoord, m_WorkBoxUpperRightCoord) / 2.0f;
			WorkBoxCentreCoordinate = new Vector3(m_WorkBoxLowerLeftCoord.X + (m_WorkBoxUpperRightCoord.X - m_WorkBoxLowerLeftCoord.X) / 2,
				m_WorkBoxLowerLeftCoord.Y + (m_WorkBoxUpperRightCoord.Y - m_WorkBoxLowerLeftCoord.Y) / 2,
				m_WorkBoxLowerLeftCoord.Z + (m_WorkBoxUpperRightCoord.Z - m_WorkBoxLowerLeftCoord.Z) / 2);
			WorkBoxCentreRadius = boxRadius;
			Microsoft.DirectX.Vector3 temp;
			WorkSphereCentreRadius = Geometry.ComputeBoundingSphere(gs, pMesh.NumberVertices, pMesh.VertexFormat, out temp);
			WorkSphereCentreCoordinate = temp;
			vb.Unlock();
		}

		/// <summary>
		/// This function converts 2D mouse coordinates into 3D coordinates.
		/// </summary>
		public VectorPair ConvertMouseCoordinates(MousePoint pt)
		{
			Microsoft.DirectX.Vector3 vectorClose;
			vectorClose.X = pt.screenX;
			vectorClose.Y = pt.screenY;
			Microsoft.DirectX.Vector3 vectorFar;
			Microsoft.DirectX.Vector3 vectorNear;
			VectorPair pair = new VectorPair();

			object viewport = m_pDevice.Viewport;
			// get near point (z = 0)
			vectorClose.Z = 0;
			// Depth 0 gives the point on the near clip plane and depth 1 the point on the far
			// plane under the current matrices.
			vectorNear = Vector3.Unproject(vectorClose, viewport, m_MatrixProjection, m_MatrixView, m_MatrixWorld);
			pair.xnear = vectorNear.X;
			pair.ynear = vectorNear.Y;
			pair.znear = vectorNear.Z;
			// get far point (z = 1)
			vectorClose.Z = 1;
			vectorFar = Vector3.Unproject(vectorClose, viewport, m_MatrixProjection, m_MatrixView, m_MatrixWorld);
			// store far point values
			pair.xfar = vectorFar.X;
			pair.yfar = vectorFar.Y;
			pair.zfar = vectorFar.Z;

			Microsoft.DirectX.Vector3 vectorIntersect;
			// The real point is where the near-to-far ray meets the view's coordinate plane, the
			// 3D position under the cursor on the work plane.
			vectorIntersect = Plane.IntersectLine(m_CurrentView.CoordinatePlane, vectorNear, vectorFar);

			pair.xreal = vectorIntersect.X;
			pair.yreal = vectorIntersect.Y;
			pair.zreal = vectorIntersect.Z;

			return pair;

		} // function ConvertMouseCoordinates

		/// <summary>
		/// Returns 3D coordinates of Point2D p on the current work plane.
		/// </summary>
		/// <param name="p">Point2D</param>
		/// <param name="near">Vector3 near plane intersection</param>
		/// <param name="real">Vector3 intersection with work plane</param>
		/// <param name="far">Vector3 far plane intersection</param>
		public void UnProject(System.Drawing.Point p, out DXVector3 near, out DXVector3 real, out DXVector3 far)
		{
			DXVector3 v = new DXVector3(p.X, p.Y, 0);
			UnProject(v, out near, out real, out far);
		}

		/// <summary>
		/// Returns 3D coordinates of Vector3 v on the current work plane.
		/// </summary>
		/// <param name="v">Vector3</param>
		/// <param name="near">Vector3 near plane intersection</param>
		/// <param name="real">Vector3 intersection with work plane</param>
		/// <param name="far">Vector3 far plane intersection</param>
		public void UnProject(DXVector3 v, out DXVector3 near, out DXVector3 real, out DXVector3 far)
		{
			object viewport = m_pDevice.Viewport;
			v.Z = 0;
			// Near and far points are unprojected from the same screen position; the work-plane
			// point is their line's intersection with the view's coordinate plane.
			near = DXVector3.Unproject(v, viewport, m_MatrixProjection, m_MatrixView, m_MatrixWorld);
			v.Z = 1;
			far = DXVector3.Unproject(v, viewport, m_MatrixProjection, m_MatrixView, m_MatrixWorld);
			real = Plane.IntersectLine(m_CurrentView.CoordinatePlane, near, far);
		}
		/// <summary>
		/// Returns 3D coordinates of Vector3 v intersected with plane intersectionPlane.
		/// </summary>
		/// <param name="v">Vector3</param>
		/// <param name="intersectionPlane">Plane to intersect with</param>
		public DXVector3 UnProject(DXVector3 v, Plane intersectionPlane)
		{
			DXVector3 real, near, far;
			object viewport = m_pDevice.Viewport;
			v.Z = 0;
			// Same ray construction as above, intersected with the caller's plane instead of the
			// work plane.
			near = DXVector3.Unproject(v, viewport, m_MatrixProjection, m_MatrixView, m_MatrixWorld);
			v.Z = 1;
			far = DXVector3.Unproject(v, viewport, m_MatrixProjection, m_MatrixView, m_MatrixWorld);
			real = Plane.IntersectLine(intersectionPlane, near, far);
			return real;
		}
		/// <summary>
		/// Returns 3D coordinates of Vector3 v intersected with the current work plane.
		/// </summary>
		/// <param name="v">Vector3</param>
		public DXVector3 UnProjectWorkPlane(DXVector3 v)
		{
			DXVector3 vnear, vreal, vfar;
			UnProject(v, out vnear, out vreal, out vfar);
			return vreal;
		}

		/// <summary>
		/// Returns 3D coordinates of Point2D p intersected with the current work plane.
		/// </summary>
		/// <param name="p">Point2D</param>
		/// <returns></returns>
		public DXVector3 UnProjectWorkPlane(System.Drawing.Point p)
		{
			DXVector3 vnear, vreal, vfar;
			UnProject(p, out vnear, out vreal, out vfar);
			return vreal;
		}
		/// <summary>
		/// Returns 3D coordinates of Vector3 v based on Vector3.Z = 0 is the near plane, Vector3.Z = 1 is
		/// the far plane.
		/// </summary>
		/// <param name="v">Vector3</param>
		public DXVector3 UnProjectWithDepth(DXVector3 v)
		{
			object viewport = m_pDevice.Viewport;
			// The Z of v picks the depth between the near plane (0) and the far plane (1).
			return DXVector3.Unproject(v, viewport, m_MatrixProjection, m_MatrixView, m_MatrixWorld);
		}

		/// <summary>
		/// This function converts 3D coordinates into 2D mouse coordinates.
		/// </summary>
		public VectorPair ConvertToMouseCoordinates(VectorPair p)
		{
			DXVector3 vectorin;
			vectorin.X = p.xreal;
			vectorin.Y = p.yreal;
			vectorin.Z = p.zreal;
			DXVector3 v;
			object viewport = m_pDevice.Viewport;
			// Only xreal and yreal are filled, with screen X and Y; the projected depth and all
			// other fields are left at their defaults.
			v = DXVector3.Project(vectorin, viewport, m_MatrixProjection, m_MatrixView, m_MatrixWorld);
			var vp = new VectorPair();
			vp.xreal = v.X;
			vp.yreal = v.Y;
			return vp;

		} // function ConvertToMouseCoordinates

		public Vector3 Project(Vector3 v)
		{
			// Used by the vertex buffer dictionary through the delegate wired in CreateRenderer,
			// and by marker and drag-box placement.
			return Vector3.Project(v, m_pDevice.Viewport, m_MatrixProjection, m_MatrixView, m_MatrixWorld);
		} // function Project

		/// <summary>
		/// This function gets the starting point of the mouse drag.
		/// </summary>
		public void Store3DMouseStartCoordinates(MousePoint ptMouseStart)
		{
			VectorPair val;

			val = ConvertMouseCoordinates(ptMouseStart);

			// Anchors the drag at the work-plane point under the cursor so later frames can
			// re-project it as the view changes.
			m_3DStartPoint.X = val.xreal;
			m_3DStartPoint.Y = val.yreal;
			m_3DStartPoint.Z = val.zreal;
			m_bHas3DStartPoint = true;
		} // function Store3DMouseStartCoordinates

		public void Store3DMouseStartCoordinates(float x, float y, float z)
		{
			m_3DStartPoint.X = x;
			m_3DStartPoint.Y = y;
			m_3DStartPoint.Z = z;
			m_bHas3DStartPoint = true;
		}

		/// <summary>
		/// This function gets the starting point of the mouse drag for selection.
		/// </summary>
		public void StoreSelectionStartCoordinates(MousePoint ptSelectionStart)
		{
			m_ptSelectionStart = ptSelectionStart;
		} // function StoreSelectionStartCoordinates

		/// <summary>
		/// This function gets the ending point of the mouse drag for selection.
		/// </summary>
		public void StoreSelectionEndCoordinates(MousePoint ptSelectionEnd)
		{
			m_ptSelectionEnd = ptSelectionEnd;
		} // function StoreSelectionEndCoordinates

		#region StartPoint Highlighting

		/// <summary>
		/// This function highlights the nearest start point screen coordinate to the inputted mouse coordinates.
		/// </summary>
		/// <param name="X">Mouse x</param>
		/// <param name="Y">Mouse y</param>
		public StartPointData HighlightStartPoint(int X, int Y)
		{
			if (StartPoints == null)
				return null;
			// The highlight is recomputed from scratch, so it clears when no marker is close
			// enough.
			m_SPHighlightIndex = -1;
			int i = 0;
			VectorPair vector;
			MousePoint spScreenPoint;
			float xDiff, yDiff, dist, min = 0f;
			foreach (StartPointData data in StartPoints)
			{
				if (data.WorkSheet == Globals.WorkSheet)
				{
					if (m_pdataSet.LayerSet.ContainsKey(data.Layer) && m_pdataSet.LayerSet[data.Layer].Visible)
					{
						vector = new VectorPair();
						vector.xreal = (float)data.X;
						vector.yreal = (float)data.Y;
						vector.zreal = (float)data.Z;
						vector = ConvertToMouseCoordinates(vector);
						spScreenPoint.screenX = vector.xreal;
						spScreenPoint.screenY = vector.yreal;
						xDiff = spScreenPoint.screenX - X;
						yDiff = spScreenPoint.screenY - Y;
						dist = (xDiff * xDiff) + (yDiff * yDiff);
						// Only points within 10 pixels qualify, compared as squared distance:
						// cursor (100, 100) and marker (106, 108) give 36 + 64 = 100, which still
						// qualifies.
						if (dist > 100)
						{ //10*10 smallest distance
							++i;
							continue;
						}
						// The closest qualifying point wins; min is only read after the first hit
						// sets it.
						if (m_SPHighlightIndex >= 0)
						{
							if (dist < min)
							{
								min = dist;
								m_SPHighlightIndex = i;
							}
						}
						else
						{
							min = dist;
							m_SPHighlightIndex = i;
						}
					}
				}
				++i;
			}
			// The markers are flagged for rebuild only when the highlight actually changes, so
			// hovering in place does not rebuild them each frame.
			if (m_prevSPHighlightIndex != m_SPHighlightIndex)
			{
				m_prevSPHighlightIndex = m_SPHighlightIndex;
				StartPointMarkersDataChanged = true;
			}
			// The index refers to the full StartPoints list, so the returned item is the
			// highlighted point itself.
			return m_SPHighlightIndex >= 0 ? StartPoints[m_SPHighlightIndex] : null;
		}

		#endregion

		/// <summary>
		/// This function suppresses the WM_ERASEBKGND message.
		/// </summary>
		protected override void WndProc(ref Message m)
		{

			switch ((uint)m.Msg)
			{
				//dsiable auto-erase when resize window
				case (uint)(WindowMessages.WM_ERASEBKGND):
					// Swallowing the erase message keeps Windows from painting the background over
					// the Direct3D frame, which would flicker during resizing.
					return;
			}
			base.WndProc(ref m);
		} // function WndProc

		#endregion // Private

		private void UpdateViewObjects()
		{
			// Each enabled overlay recomputes its vertex array and writes it into its buffer; a
			// NullReferenceException means the buffer has not been built yet and is only logged.
			if (DrawDragLine)
			{
				DrawDragLineFn();
				try
				{
					m_pVertexBufferDragLine.SetData(m_DragLineverts, 0, LockFlags.None);
				}
				catch (NullReferenceException nre)
				{
					Debug.WriteLine(nre.ToString());
				}
			}
			if (DrawDragStartPoint)
			{
				DrawDragStartPointFn();
				try
				{
					m_pVertexBufferDragStartPoint.SetData(m_DragStartPointverts, 0, LockFlags.None);
				}
				catch (NullReferenceException nre)
				{
					Debug.WriteLine(nre.ToString());
				}
			}
			if (DrawDragBox)
			{
				DrawDragBoxFn();
				try
				{
					m_pVertexBufferDragBox.SetData(m_DragBoxverts, 0, LockFlags.None);
				}
				catch (NullReferenceException nre)
				{
					Debug.WriteLine(nre.ToString());
				}
			}
			if (DrawSelectionBox)
			{
				DrawSelectionBoxFn();
			}
			if (ShowWorkSheets)
			{
				DrawWorkSheetFn();
				try
				{
					m_pVertexBufferWorkSheet.SetData(m_WorkSheetverts, 0, LockFlags.None);
				}
				catch (NullReferenceException nre)
				{
					Debug.WriteLine(nre.ToString());
				}
			}
			if (ShowCutOrderPath)
			{
				if (m_ScreenPolyLineverts != null)
				{
					try
					{
						m_pVertexBufferScreenPolyLine.SetData(m_ScreenPolyLineverts, 0, LockFlags.None);
					}
					catch (NullReferenceException nre)
					{
						Debug.WriteLine(nre.ToString());
					}
				}
			}
			// Open-contour markers are in screen pixels, so they are rebuilt every frame from the
			// current projection.
			if (OpenContourStartPoints != null)
			{
				RegenerateOpenContoursVB(OpenContourStartPoints, Globals.WorkSheet, m_pdataSet.LayerSet);
			}
		}

		private float GetWorkBoxCentreRadius(float radius)
		{
			// While the camera is frozen and no new drawing was loaded, the stored radius is
			// returned and the argument discarded; otherwise the argument becomes the new stored
			// radius.
			if (m_CurrentView != null)
			{
				if (m_CurrentView.FreezeCamera)
				{
					if (!m_newDrawingLoaded)
						return m_WorkBoxCentreRadiusFreezeCamera;
				}
			}
			m_WorkBoxCentreRadiusFreezeCamera = radius;
			return radius;
		}

		private float GetWorkSheetBoxCentreRadius(float radius)
		{
			// Frozen worksheet radii stay fixed regardless of newly loaded drawings.
			if (m_CurrentView != null)
			{
				if (m_CurrentView.FreezeCamera)
				{
					return m_WorkSheetBoxCentreRadiusFreezeCamera;
				}
			}
			m_WorkSheetBoxCentreRadiusFreezeCamera = radius;
			return radius;
		}

		private void CreateMeshObjects()
		{
			selMeshes = new Microsoft.DirectX.Direct3D.Mesh[5];
			selMeshLocations = new Microsoft.DirectX.Vector3[5];
			int n;
			for (n = 0; n < selMeshes.Length; n++)
			{
				// Each edge is a cylinder of radius 0.5 and length 1 centred on the origin along
				// Z, cloned to a position-and-normal layout so lit drawing has normals; the
				// initial locations are spaced 6 apart on X.
				Mesh m = Microsoft.DirectX.Direct3D.Mesh.Cylinder(m_pDevice, 0.5f, 0.5f, 1.0f, 30, 18);
				selMeshes[n] = m.Clone(m.Options.Value, VertexFormats.Position | VertexFormats.Normal, m_pDevice);
				m.Dispose();
				selMeshLocations[n] = new Vector3(n * (float)(6), (float)(n), (float)(0));
			}
			selectionMeshes = new Microsoft.DirectX.Direct3D.Mesh[10];
			selectionMeshLocations = new Microsoft.DirectX.Vector3[selectionMeshes.Length];
			this.selectionActiveMesh = null;
			for (n = 0; n < selectionMeshes.Length; n++)
			{
				selectionMeshes[n] = Mesh.Sphere(m_pDevice, 0.5f, 18, 18);
				// A sphere lacking position and normal data is cloned with them and normals are
				// computed, so every handle can be lit.
				if ((selectionMeshes[n].VertexFormat & (VertexFormats.Position | VertexFormats.Normal)) == VertexFormats.None)
				{
					Mesh m = selectionMeshes[n].Clone(selectionMeshes[n].Options.Value, selectionMeshes[n].VertexFormat | VertexFormats.Position | VertexFormats.Normal, m_pDevice);
					m.ComputeNormals();
					selectionMeshes[n].Dispose();
					selectionMeshes[n] = m;
				}
				selectionMeshLocations[n] = new Vector3(n * (float)(6), (float)(n), (float)(0));
			}
		}

		private void CreateFontObjects()
		{
			if (m_pDevice != null)
			{
				// The sprite is always created; the Direct3D font needs winFont from
				// InitializeGraphicsInternal.
				textSprite = new Sprite(m_pDevice);
				if (winFont != null)
				{
					m_pFont = new Microsoft.DirectX.Direct3D.Font(m_pDevice, winFont);
				}
			}
		}

		private void DrawDragLineFn()
		{
			// A world-space anchor is projected to screen each frame, so the drag line stays
			// attached to the same 3D point when the view moves.
			if (m_bHas3DStartPoint)
			{
				VectorPair touenquiry = new VectorPair();
				touenquiry.xreal = m_3DStartPoint.X;
				touenquiry.yreal = m_3DStartPoint.Y;
				touenquiry.zreal = m_3DStartPoint.Z;
				VectorPair spnt = this.ConvertToMouseCoordinates(touenquiry);
				m_ptMouseStart.screenX = spnt.xreal;
				m_ptMouseStart.screenY = spnt.yreal;
			}
			DragLine(m_ptMouseStart, m_ptMouseCurrent);
		}

		private void DrawDragStartPointFn()
		{
			DragStartPoint(m_ptMouseStart, m_ptMouseEnd);
		}

		private void DrawDragBoxFn()
		{
			if (m_bHas3DStartPoint)
			{
				Vector3 projectedPoint = Project(m_3DStartPoint);
				m_ptMouseStart.screenX = projectedPoint.X;
				m_ptMouseStart.screenY = projectedPoint.Y;
				Reversible2DRectangle(m_ptMouseStart, m_ptMouseEnd);
			}
			else
				Reversible2DRectangle(m_ptMouseStart, m_ptMouseEnd);
		}

		private void DrawSelectionBoxFn()
		{
			Reversible3DRectangleSelection(m_ptSelectionStart, m_ptSelectionEnd);
		}

		private void DrawWorkSheetFn()
		{
			DrawWorkSheets();
		}

		private void DragLine(MousePoint p1, MousePoint p2)
		{
			m_DragLineverts[0].Position = new DXVector4(p1.screenX, p1.screenY, 0, 1);
			m_DragLineverts[1].Position = new DXVector4(p2.screenX, p2.screenY, 0, 1);
		}
		private void DragStartPoint(MousePoint start, MousePoint end)
		{
			// Offset follows the view's node scale: a factor of 10 gives 7 world units.
			float offset = m_CurrentView.SelRectNodeScaleFactor * 0.7f;


			VectorPair ist = ConvertMouseCoordinates(start);
			VectorPair ien = ConvertMouseCoordinates(end);

			// Vertices 0–7 form a diamond of four lines around the start point on the work plane,
			// and 8–9 a line from the start to the end point; RenderInternal draws these as 5
			// lines.
			m_DragStartPointverts[0].Position = new Vector3(ist.xreal + offset, ist.yreal, ist.zreal);
			m_DragStartPointverts[1].Position = new Vector3(ist.xreal, ist.yreal + offset, ist.zreal);
			m_DragStartPointverts[2].Position = new Vector3(ist.xreal, ist.yreal + offset, ist.zreal);
			m_DragStartPointverts[3].Position = new Vector3(ist.xreal - offset, ist.yreal, ist.zreal);
			m_DragStartPointverts[4].Position = new Vector3(ist.xreal - offset, ist.yreal, ist.zreal);
			m_DragStartPointverts[5].Position = new Vector3(ist.xreal, ist.yreal - offset, ist.zreal);
			m_DragStartPointverts[6].Position = new Vector3(ist.xreal, ist.yreal - offset, ist.zreal);
			m_DragStartPointverts[7].Position = new Vector3(ist.xreal + offset, ist.yreal, ist.zreal);
			m_DragStartPointverts[8].Position = new Vector3(ist.xreal, ist.yreal, ist.zreal);
			m_DragStartPointverts[9].Position = new Vector3(ien.xreal, ien.yreal, ien.zreal);
		}

		private void Reversible2DRectangle(MousePoint p1, MousePoint p2)
		{
			float left;
			float right;
			// Corners are sorted so the box draws the same for any drag direction: p1 (200, 50)
			// and p2 (100, 150) give left 100, right 200, top 50 and bottom 150.
			if (p2.screenX < p1.screenX)
			{
				left = p2.screenX;
				right = p1.screenX;
			}
			else
			{
				left = p1.screenX;
				right = p2.screenX;
			}
			float top;
			float bottom;
			if (p2.screenY < p1.screenY)
			{
				top = p2.screenY;
				bottom = p1.screenY;
			}
			else
			{
				top = p1.screenY;
				bottom = p2.screenY;
			}
			// Eight screen-space vertices forming four edges of a line list, in order top-left,
			// down the left, along the bottom, up the right, back along the top.
			m_DragBoxverts[0].Position = new DXVector4(left, top, 0, 1);
			m_DragBoxverts[1].Position = new DXVector4(left, bottom, 0, 1);
			m_DragBoxverts[2].Position = new DXVector4(left, bottom, 0, 1);
			m_DragBoxverts[3].Position = new DXVector4(right, bottom, 0, 1);
			m_DragBoxverts[4].Position = new DXVector4(right, bottom, 0, 1);
			m_DragBoxverts[5].Position = new DXVector4(right, top, 0, 1);
			m_DragBoxverts[6].Position = new DXVector4(right, top, 0, 1);
			m_DragBoxverts[7].Position = new DXVector4(left, top, 0, 1);
		}

		private void Reversible3DRectangleSelection(MousePoint p1, MousePoint p2)
		{
			float left;
			float right;
			if (p2.screenX < p1.screenX)
			{
				left = p2.screenX;
				right = p1.screenX;
			}
			else
			{
				left = p1.screenX;
				right = p2.screenX;
			}
			float top;
			float bottom;
			if (p2.screenY < p1.screenY)
			{
				top = p2.screenY;
				bottom = p1.screenY;
			}
			else
			{
				top = p1.screenY;
				bottom = p2.screenY;
			}

			// Cylinder start points: edges from the top-left and bottom-left corners, the other
			// two from the bottom-right and top-right corners, and the fifth from the centre
			// toward the rotation handle.
			this.selMeshLocations[0] = new Microsoft.DirectX.Vector3(left, top, 0);
			this.selMeshLocations[1] = new Microsoft.DirectX.Vector3(left, bottom, 0);
			this.selMeshLocations[2] = new Microsoft.DirectX.Vector3(right, bottom, 0);
			this.selMeshLocations[3] = new Microsoft.DirectX.Vector3(right, top, 0);
			this.selMeshLocations[4] = new Microsoft.DirectX.Vector3((float)((right + left) / 2), (float)((top + bottom) / 2), (0));

			// Handle spheres: 0 top-left, 1 left middle, 2 centre, 3 bottom-left, 4 bottom middle,
			// 5 bottom-right, 6 right middle, 7 top-right, 8 top middle.
			this.selectionMeshLocations[0] = new Microsoft.DirectX.Vector3(left, top, 0);
			this.selectionMeshLocations[1] = new Microsoft.DirectX.Vector3(left, top + (float)((bottom - top) / 2), 0);
			this.selectionMeshLocations[2] = new Microsoft.DirectX.Vector3((float)((right + left) / 2), (float)((top + bottom) / 2), 0);

			this.selectionMeshLocations[3] = new Microsoft.DirectX.Vector3(left, bottom, 0);
			this.selectionMeshLocations[4] = new Microsoft.DirectX.Vector3(left + (float)((right - left) / 2), bottom, 0);
			this.selectionMeshLocations[5] = new Microsoft.DirectX.Vector3(right, bottom, 0);

			this.selectionMeshLocations[6] = new Microsoft.DirectX.Vector3(right, top + (float)((bottom - top) / 2), 0);
			this.selectionMeshLocations[7] = new Microsoft.DirectX.Vector3(right, top, 0);
			this.selectionMeshLocations[8] = new Microsoft.DirectX.Vector3(left + (float)((right - left) / 2), top, 0);
			// The rotation handle sits half a width past the right edge: left 100 and right 200
			// put it at 250.
			this.selectionMeshLocations[9] = new Microsoft.DirectX.Vector3(left + (float)((right - left) * 1.5f), (float)((top + bottom) / 2), 0);
			// Rectangle extents used to stretch the edge cylinders; for the example above the
			// width is 100.
			m_selRectScaleX = right - left;
			m_selRectScaleY = bottom - top;
		}

		private void DrawWorkSheets()
		{
			// Sheets are laid left to right along X with the display gap between them: with width
			// 1000 and gap 50 the second sheet spans 1050 to 2050.
			if (Globals.DisplayWorkSheetCount > 0)
			{
				float curX = 0;
				int curIndex = 0;
				for (int i = 0; i < Globals.DisplayWorkSheetCount; i++)
				{
					// Eight vertices per sheet make four line-list edges, so m_WorkSheetverts must
					// hold 8 × DisplayWorkSheetCount entries as built in
					// InitializeGraphicsInternal.
					m_WorkSheetverts[curIndex].Position = new Vector3(curX, 0, 0);
					m_WorkSheetverts[curIndex + 1].Position = new Vector3(curX + (float)Globals.WorkSheetWidth, 0, 0);
					m_WorkSheetverts[curIndex + 2].Position = new Vector3(curX + (float)Globals.WorkSheetWidth, 0, 0);
					m_WorkSheetverts[curIndex + 3].Position = new Vector3(curX + (float)Globals.WorkSheetWidth, (float)Globals.WorkSheetHeight, 0);
					m_WorkSheetverts[curIndex + 4].Position = new Vector3(curX + (float)Globals.WorkSheetWidth, (float)Globals.WorkSheetHeight, 0);
					m_WorkSheetverts[curIndex + 5].Position = new Vector3(curX, (float)Globals.WorkSheetHeight, 0);
					m_WorkSheetverts[curIndex + 6].Position = new Vector3(curX, (float)Globals.WorkSheetHeight, 0);
					m_WorkSheetverts[curIndex + 7].Position = new Vector3(curX, 0, 0);
					curIndex = curIndex + 8;
					curX = curX + (float)Globals.WorkSheetWidth + (float)Globals.DisplayWorkSheetGap;
				}
				CalculateWorkSheetProperties(m_WorkSheetverts, CustomVertex.PositionColored.StrideSize);
			}
		}

		private void AddBridgeToVB(LineSegmentList vertexList, LinearToolPath toolPath, Bridge bridge, Color color, string layer)
		{
			Layer currentLayer = null;
			if (m_pdataSet.LayerSet.ContainsKey(layer))
				currentLayer = m_pdataSet.LayerSet[layer];
			double cutterRadius = 0;
			// The half cut width is the offset of each bridge edge from the path; a cut width of 6
			// gives 3.
			object value = ToolParameter.GetPropertyValue(toolPath.Strategy.MainTool, ToolParameter.CutWidth.Name, typeof(double));
			if (value is double)
				cutterRadius = (double)value / 2;
			// The tolerances control how finely offset arcs are broken into lines: radius 3 gives
			// a chord tolerance of 0.15 and a maximum step of 90 degrees.
			double parallelTolerance = cutterRadius / 20.0; //Arbitrary tolerance
			double angularTolerance = Math.PI / 2; //90degrees
			List<ArtGeometry.DSegment2D> actualPath = new List<ArtGeometry.DSegment2D>();
			int segmentIdx = bridge.Segment;
			ArtGeometry.DSegment2D currentSegment = toolPath[segmentIdx];
			// Distance to cover from the start of the bridge's segment to the end of the bridge.
			double targetLength = bridge.Length + bridge.StartPosition;
			double segmentLength = ArtGeometry.Methods.Length2D(currentSegment);
			ArtGeometry.DPoint2D p1;
			ArtGeometry.DPoint2D p2;
			double tleft;
			double tleft2;
			// p1 and p2 are where the bridge starts and ends on the path.
			toolPath.GetBridgeInfo(bridge, out p1, out tleft, out p2, out tleft2);
			ArtGeometry.DPoint2D pStart = p1;
			// Walks forward along the path collecting partial segments until the target lies
			// within one: length 30, start 5 on a 20-long segment gives a piece from p1 to its
			// end, leaves 15, and stops on a following 40-long segment.
			while (targetLength > segmentLength)
			{
				if (typeof(ArtGeometry.DArc2D).IsInstanceOfType(currentSegment))
				{
					ArtGeometry.DArc2D arc = (ArtGeometry.DArc2D)currentSegment;
					actualPath.Add(new ArtGeometry.DArc2D(arc.Centre, pStart, currentSegment.P2, arc.IncludedAngleInRadians > 0));
				}
				else
				{
					actualPath.Add(new ArtGeometry.DLine2D(pStart, currentSegment.P2));
				}
				targetLength -= segmentLength;
				++segmentIdx;
				// The path is closed, so walking past the last segment continues at the first.
				if (segmentIdx == toolPath.Count)
					segmentIdx = 0;
				currentSegment = toolPath[segmentIdx];
				segmentLength = ArtGeometry.Methods.Length2D(currentSegment);
				pStart = currentSegment.P1;
			}
			// The last piece runs from the start of the segment where the walk stopped to the
			// bridge end p2, keeping arc shape and direction.
			if (typeof(ArtGeometry.DArc2D).IsInstanceOfType(currentSegment))
			{
				ArtGeometry.DArc2D arc = (ArtGeometry.DArc2D)currentSegment;
				actualPath.Add(new ArtGeometry.DArc2D(arc.Centre, pStart, p2, arc.IncludedAngleInRadians > 0));
			}
			else
			{
				actualPath.Add(new ArtGeometry.DLine2D(pStart, p2));
			}
			foreach (ArtGeometry.DSegment2D segment in actualPath)
			{
				// Zero-length pieces are skipped; each other piece is offset by the cutter radius
				// on both sides to draw the two edges of the bridge.
				if (!segment.P1.Equals(segment.P2))
				{
					if (typeof(ArtGeometry.DArc2D).IsInstanceOfType(segment))
					{
						// Offset arcs are broken into lines within the tolerances above; a side
						// whose offset yields no arc is skipped.
						ArtGeometry.DArc2D arcs = (ArtGeometry.DArc2D)ArtGeometry.Methods.Parallel(segment, cutterRadius);
						if (arcs != null)
						{
							IList<ArtGeometry.DLine2D> p1Lines = ArtGeometry.Methods.ToLines(arcs, parallelTolerance, angularTolerance);
							foreach (ArtGeometry.DLine2D line in p1Lines)
								vertexList.Add(layer, new LineSegment(line, color), (currentLayer != null) ? currentLayer.Visible : true);
						}
						arcs = (ArtGeometry.DArc2D)ArtGeometry.Methods.Parallel(segment, -cutterRadius);
						if (arcs != null)
						{
							IList<ArtGeometry.DLine2D> p2Lines = ArtGeometry.Methods.ToLines(arcs, parallelTolerance, angularTolerance);
							foreach (ArtGeometry.DLine2D line in p2Lines)
								vertexList.Add(layer, new LineSegment(line, color), (currentLayer != null) ? currentLayer.Visible : true);
						}
					}
					else
					{
						ArtGeometry.DLine2D p1Line = (ArtGeometry.DLine2D)ArtGeometry.Methods.Parallel(segment, cutterRadius);
						vertexList.Add(layer, new LineSegment(p1Line, color), (currentLayer != null) ? currentLayer.Visible : true);
						ArtGeometry.DLine2D p2Line = (ArtGeometry.DLine2D)ArtGeometry.Methods.Parallel(segment, -cutterRadius);
						vertexList.Add(layer, new LineSegment(p2Line, color), (currentLayer != null) ? currentLayer.Visible : true);
					}
				}
			}
		}

		private void ScaleMesh(ref Microsoft.DirectX.Direct3D.Mesh m, float scaleX, float scaleY, float scaleZ)
		{
			int[] vertexCount = new int[1];
			vertexCount[0] = m.NumberVertices;

			// Vertices are read and written as position-plus-normal, so the mesh must use that
			// layout; only positions are scaled.
			System.Array vertexData = m.LockVertexBuffer(typeof(CustomVertex.PositionNormal), LockFlags.None, vertexCount);
			for (int i = 0; i < m.NumberVertices; i++)
			{
				CustomVertex.PositionNormal vertex = (CustomVertex.PositionNormal)vertexData.GetValue(i);
				vertex.X = vertex.X * (scaleX);
				vertex.Y = vertex.Y * (scaleY);
				vertex.Z = vertex.Z * (scaleZ);
				vertexData.SetValue(vertex, i);
			}
			m.UnlockVertexBuffer();
		}

		private void ScaleMesh2(ref Microsoft.DirectX.Direct3D.Mesh m, float scale)
		{
			int[] vertexCount = new int[1];
			vertexCount[0] = m.NumberVertices;

			System.Array vertexData = m.LockVertexBuffer(typeof(CustomVertex.PositionNormal), LockFlags.None, vertexCount);
			for (int i = 0; i < m.NumberVertices; i++)
			{
				CustomVertex.PositionNormal vertex = (CustomVertex.PositionNormal)vertexData.GetValue(i);
				vertex.X = vertex.X * (scale);
				vertex.Y = vertex.Y * (scale);
				vertex.Z = vertex.Z * (scale);
				vertexData.SetValue(vertex, i);
			}
			m.UnlockVertexBuffer();
		}

		private void CalcBounds(ref Microsoft.DirectX.Direct3D.Mesh m, ref Microsoft.DirectX.Vector3 centre, ref float radius)
		{
			VertexBuffer vb = m.VertexBuffer;
			GraphicsStream gs = vb.Lock(0, 0, LockFlags.None);
			radius = Geometry.ComputeBoundingSphere(gs, m.NumberVertices, m.VertexFormat, out centre);
			vb.Unlock();
		}

		private void NormalizeMesh(ref Mesh m, float scaleTo, bool bCentre)
		{
			Vector3 centre = Vector3.Empty;
			float radius = 0f;

			CalcBounds(ref m, ref centre, ref radius);

			// Uniform scale so the bounding sphere radius becomes scaleTo: radius 20 and target 1
			// give 0.05; scaling is about the origin.
			float s = scaleTo / radius;
			Vector3 negCentre;

			if (bCentre)
			{
				negCentre = -centre;
			}
			else
			{
				negCentre = new Vector3(0f, 0f, 0f);
			}

			this.ScaleMesh2(ref m, s);
		}

		private void AddEntityToVB(ArtDataSet.Entity entity, bool selected)
		{
			if (entity == null)
			{
				System.Diagnostics.Debugger.Break();
			}
			Color bridgeColor = Color.Red;
			Color currentColor;
			// Each worksheet gets outline, bridge and open-contour lists on first use, so later
			// lookups by these names succeed.
			if (!VertexBuffers.ContainsKey(Globals.GetWorkSheetName(entity.SheetNumber)))
			{
				LineSegmentList newVertexList = VertexBuffers.AddNewLineSegmentList(Globals.GetWorkSheetName(entity.SheetNumber));
				newVertexList.Visible = true;
			}
			if (!VertexBuffers.ContainsKey(Globals.GetBridgeName(entity.SheetNumber)))
			{
				LineSegmentList newVertexList = VertexBuffers.AddNewLineSegmentList(Globals.GetBridgeName(entity.SheetNumber));
				newVertexList.Visible = true;
			}
			if (!VertexBuffers.ContainsKey(Globals.GetOpenContourName(entity.SheetNumber)))
			{
				LineSegmentList newVertexList = VertexBuffers.AddNewLineSegmentList(Globals.GetOpenContourName(entity.SheetNumber));
				newVertexList.Visible = true;
			}
			// Outer shapes are blue when selected and black otherwise; inner shapes red when
			// selected and magenta otherwise; toolpaths switch to dark grey below.
			if (entity.IsOutsideShape)
				currentColor = (selected == true ? Color.Blue : Color.Black);
			else
				currentColor = (selected == true ? Color.Red : Color.Magenta);
			LineSegmentList glines = VertexBuffers[Globals.GetWorkSheetName(entity.SheetNumber)];
			LineSegmentList bridgeLines = VertexBuffers[Globals.GetBridgeName(entity.SheetNumber)];
			object temp = entity;
			// follow the references down until the simplest toolpath is reached
			if (temp is ArtDataSet.IComplexShape)
			{
				// Complex shapes draw only through their components and extra toolpaths, then
				// return without drawing segments of their own.
				IComplexShape infinity = temp as IComplexShape;
				foreach (ArtDataSet.Entity actual in infinity.ComponentShapes)
				{
					AddEntityToVB(actual, selected);
				}
				currentColor = Color.DarkGray;
				foreach (ArtDataSet.ToolPath path in infinity.AdditionalToolpaths)
				{
					AddToolpathToVB(bridgeColor, currentColor, glines, bridgeLines, path, entity.EntityID, entity.Layer);
				}
				return;
			}
			else if (typeof(ArtDataSet.OpenContour).IsInstanceOfType(temp))
			{
				foreach (ArtGeometry.DSegment2D s in entity.Segments)
				{
					AddSegmentToVB(glines, s, currentColor, entity.EntityID, entity.Layer);
				}
				// The start marker uses the first segment's P1 and Z1, so an open contour needs at
				// least one segment.
				ArtGeometry.DPoint2D p = entity.Segments[0].P1;
				Vector3 start = new Vector3((float)p.X, (float)p.Y, (float)entity.Segments[0].Z1);
				if (!m_openContourStartPoints.ContainsKey(entity.SheetNumber))
				{
					m_openContourStartPoints.Add(entity.SheetNumber, new Dictionary<string, List<Vector3>>());
				}
				if (!m_openContourStartPoints[entity.SheetNumber].ContainsKey(entity.Layer))
				{
					m_openContourStartPoints[entity.SheetNumber].Add(entity.Layer, new List<Vector3>());
				}
				m_openContourStartPoints[entity.SheetNumber][entity.Layer].Add(start);
				currentColor = Color.DarkGray;
				OpenContour oc = (OpenContour)entity;
				foreach (ArtDataSet.ToolPath path in oc.ToolPaths)
				{
					AddToolpathToVB(bridgeColor, currentColor, glines, bridgeLines, path, entity.EntityID, entity.Layer);
				}
			}
			else if (typeof(ArtDataSet.ClosedShape).IsInstanceOfType(temp))
			{
				foreach (ArtGeometry.DSegment2D s in entity.Segments)
				{
					AddSegmentToVB(glines, s, currentColor, entity.EntityID, entity.Layer);
				}
				ArtDataSet.ClosedShape shape = (ArtDataSet.ClosedShape)temp;
				foreach (ArtDataSet.ClosedShape hole in shape.Holes)
				{
					AddEntityToVB(hole, selected);
				}
				foreach (ArtDataSet.OpenContour oc in shape.OpenContours)
				{
					AddEntityToVB(oc, selected);
				}
				currentColor = Color.DarkGray;
				foreach (ArtDataSet.ClosedToolPath path in shape.ToolPaths)
				{
					AddToolpathToVB(bridgeColor, currentColor, glines, bridgeLines, path, entity.EntityID, entity.Layer);
				}
				foreach (ArtDataSet.Engraving path in shape.Engravings)
				{
					AddToolpathToVB(bridgeColor, currentColor, glines, bridgeLines, path, entity.EntityID, entity.Layer);
				}
			}
			else
			{
				// Any other entity type is rejected.
				throw new ArgumentException("entity");
			}
		}

		private void AddToolpathToVB(Color bridgeColor, Color currentColor, LineSegmentList sheetVertexList, LineSegmentList bridgeVertexList, ArtDataSet.ToolPath toolPath, int entityID, string layer)
		{
			bool drillingTool = false;
			ArtDataSet.LinearToolPath lp = toolPath as ArtDataSet.LinearToolPath;
			try
			{
				// A tool counts as drilling when its type exposes the drilling-tool property;
				// missing strategy or tool data leaves it as non-drilling.
				if (lp != null)
					drillingTool = (lp.Strategy.MainTool.GetType().GetProperty(ToolParameter.IsDrillingTool.Name) != null);
			}
			catch (NullReferenceException)
			{
				drillingTool = false;
			}
			if (!drillingTool)
			{
				// A single zero-length segment is also treated as a drill hit.
				if (toolPath.Count == 1 && toolPath[0].P1 == toolPath[0].P2) // drill
					drillingTool = true;
			}
			if (drillingTool && toolPath.Count > 0)
			{
				// Falls back to radius 1 whenever the width lookup fails, including for toolpaths
				// that are not linear.
				double toolRadius = 1;
				try
				{
					object value = ToolParameter.GetPropertyValue(lp.Strategy.MainTool, ToolParameter.CutWidth.Name, typeof(double));
					if (value != null)
						toolRadius = (double)value / 2;
				}
				catch { toolRadius = 1; }
				double X = toolPath[0].P1.X;
				double Y = toolPath[0].P1.Y;
				// The drill is drawn as a circle of the tool radius made of two half arcs plus an
				// X whose ends lie on the circle: radius 2 gives end offsets of 2 / √2 ≈ 1.414 on
				// each axis.
				ArtGeometry.DPoint2D p1 = new ArtGeometry.DPoint2D(X - toolRadius, Y);
				ArtGeometry.DPoint2D p2 = new ArtGeometry.DPoint2D(X + toolRadius, Y);
				AddSegmentToVB(sheetVertexList, new ArtGeometry.DArc2D(p1, p2, 1), currentColor, entityID, layer);
				AddSegmentToVB(sheetVertexList, new ArtGeometry.DArc2D(p1, p2, -1), currentColor, entityID, layer);
				double dY = ((toolRadius / Math.Sqrt(2)));
				AddSegmentToVB(sheetVertexList, new ArtGeometry.DLine2D(X + dY, Y + dY, X - dY, Y - dY), currentColor, entityID, layer);
				AddSegmentToVB(sheetVertexList, new ArtGeometry.DLine2D(X + dY, Y - dY, X - dY, Y + dY), currentColor, entityID, layer);
				return;
			}
			if (lp != null)
			{
				// Bridges go to the bridge list; lead-in, lead-out and link path of a closed
				// toolpath go to the outline list before the toolpath itself.
				foreach (Bridge b in lp.Bridges)
				{
					AddBridgeToVB(bridgeVertexList, lp, b, bridgeColor, layer);
				}
				ArtDataSet.ClosedToolPath cp = toolPath as ArtDataSet.ClosedToolPath;
				if (cp != null)
				{
					ArtGeometry.DSegment2D leadin = cp.LeadinSegment;
					if (leadin != null)
						AddSegmentToVB(sheetVertexList, leadin, currentColor, entityID, layer);
					ArtGeometry.DSegment2D leadout = cp.LeadoutSegment;
					if (leadout != null)
						AddSegmentToVB(sheetVertexList, leadout, currentColor, entityID, layer);
					if (cp.NextLink != null && cp.NextLink.LinkPath != null)
						foreach (ArtGeometry.DSegment2D s in cp.NextLink.LinkPath)
						{
							AddSegmentToVB(sheetVertexList, s, currentColor, entityID, layer);
						}
				}
			}
			foreach (ArtGeometry.DSegment2D s in toolPath)
			{
				AddSegmentToVB(sheetVertexList, s, currentColor, entityID, layer);
			}
		}

		private void RegenerateOpenContoursVB(Dictionary<int, Dictionary<string, List<Vector3>>> ocStartPoints, int workSheet, IDictionary<string, ArtDataSet.Layer> systemLayers)
		{
			LineSegmentList vertexList = VertexBuffers[Globals.GetOpenContourName(workSheet)];
			vertexList.Clear();
			LineSegment ls = null;
			if (ocStartPoints.ContainsKey(workSheet))
			{
				Vector3 projected;
				foreach (KeyValuePair<string, List<Vector3>> pair in ocStartPoints[workSheet])
				{
					if (systemLayers.ContainsKey(pair.Key) && systemLayers[pair.Key].Visible)
					{
						foreach (Vector3 pt in pair.Value)
						{
							// Markers are built in screen pixels around the projected point as an
							// eight-sided outline roughly 4 pixels across, so they keep the same
							// size at any zoom.
							projected = Project(pt);
							ls = new LineSegment(VertexType.Transformed, new Vector3(projected.X + 1, projected.Y + 2, 0), new Vector3(projected.X + 2, projected.Y + 1, 0), new Vector3(), Color.Blue);
							vertexList.Add(pair.Key, ls, true);
							ls = new LineSegment(VertexType.Transformed, new Vector3(projected.X + 2, projected.Y + 1, 0), new Vector3(projected.X + 2, projected.Y - 1, 0), new Vector3(), Color.Blue);
							vertexList.Add(pair.Key, ls, true);
							ls = new LineSegment(VertexType.Transformed, new Vector3(projected.X + 2, projected.Y - 1, 0), new Vector3(projected.X + 1, projected.Y - 2, 0), new Vector3(), Color.Blue);
							vertexList.Add(pair.Key, ls, true);
							ls = new LineSegment(VertexType.Transformed, new Vector3(projected.X + 1, projected.Y - 2, 0), new Vector3(projected.X - 1, projected.Y - 2, 0), new Vector3(), Color.Blue);
							vertexList.Add(pair.Key, ls, true);
							ls = new LineSegment(VertexType.Transformed, new Vector3(projected.X - 1, projected.Y - 2, 0), new Vector3(projected.X - 2, projected.Y - 1, 0), new Vector3(), Color.Blue);
							vertexList.Add(pair.Key, ls, true);
							ls = new LineSegment(VertexType.Transformed, new Vector3(projected.X - 2, projected.Y - 1, 0), new Vector3(projected.X - 2, projected.Y + 1, 0), new Vector3(), Color.Blue);
							vertexList.Add(pair.Key, ls, true);
							ls = new LineSegment(VertexType.Transformed, new Vector3(projected.X - 2, projected.Y + 1, 0), new Vector3(projected.X - 1, projected.Y + 2, 0), new Vector3(), Color.Blue);
							vertexList.Add(pair.Key, ls, true);
							ls = new LineSegment(VertexType.Transformed, new Vector3(projected.X - 1, projected.Y + 2, 0), new Vector3(projected.X + 1, projected.Y + 2, 0), new Vector3(), Color.Blue);
							vertexList.Add(pair.Key, ls, true);
						}
					}
				}
			}
		}

		private void AddSegmentToVB(LineSegmentList glines, ArtGeometry.DSegment2D segment, Color currentColor, int entityID, string layer)
		{
			Layer currentLayer = null;
			// Segments on layers missing from the layer set are treated as visible.
			if (m_pdataSet.LayerSet.ContainsKey(layer))
				currentLayer = m_pdataSet.LayerSet[layer];
			ArtGeometry.DArc2D arc = segment as ArtGeometry.DArc2D;
			// Arcs are tessellated only when |bulge| × chord exceeds 0.00037 ×
			// SelRectNodeScaleFactor: with a factor of 10 the limit is 0.0037, so bulge 0.5 on a
			// 10-long chord (5) qualifies and flatter arcs become straight lines.
			if (arc != null && (Math.Abs(arc.Bulge) * ArtGeometry.DPoint2D.Distance(segment.P1, segment.P2) > 0.37 * m_CurrentView.SelRectNodeScaleFactor * 0.001))
			{
				// Bulges above 0.001 use the standard routine; flatter qualifying arcs, such as
				// bulge 0.0005 on a 100-long chord, use the small-bulge routine.
				if (Math.Abs(arc.Bulge) > 0.001)
				{
					AddArcToVBStandard(glines, arc, currentColor, layer, (currentLayer != null) ? currentLayer.Visible : true);
				}
				else
				{
					AddArcToVBSmallBulge(glines, arc, currentColor, layer, (currentLayer != null) ? currentLayer.Visible : true);
				}
			}
			else
			{
				// Non-arc or nearly flat segments become one straight line with each end's own Z.
				LineSegment l = new LineSegment(VertexType.Absolute,
					new Vector3((float)segment.P1.X,
					(float)segment.P1.Y,
					(float)segment.Z1),
					new Vector3((float)segment.P2.X,
					(float)segment.P2.Y,
					(float)segment.Z2),
					new Vector3(),
					currentColor);
				glines.Add(layer, l, (currentLayer != null) ? currentLayer.Visible : true);
			}
		}


		#region Events

		private void OnDataSetDataChanged(object sender, DatabaseChangedEventArgs e)
		{
			// Only flags the change; the work happens on the next render job so several edits cost
			// one rebuild.
			DataSetDataChanged = true;
		}

		#endregion


		#region Functional

		/// <summary>
		/// This function sets up some the render options.
		/// </summary>
		private bool SetupRenderer()
		{
			try
			{
				if (m_pDevice != null)
				{
					// Applies the stored switches so they survive device resets; ambient white,
					// Gouraud shading, specular light, renormalized normals for scaled meshes and
					// linear texture filtering complete the setup.
					if (WireFrame == true)
						m_pDevice.RenderState.FillMode = FillMode.WireFrame;
					else
						m_pDevice.RenderState.FillMode = FillMode.Solid;
					m_pDevice.RenderState.ZBufferEnable = m_ZBuffer;
					if (BackfaceCulling == true)
						m_pDevice.RenderState.CullMode = Cull.CounterClockwise;
					else
						m_pDevice.RenderState.CullMode = Cull.None;
					m_pDevice.RenderState.Lighting = Lighting;
					m_pDevice.RenderState.Ambient = Color.White;
					m_pDevice.RenderState.ShadeMode = Microsoft.DirectX.Direct3D.ShadeMode.Gouraud;
					m_pDevice.RenderState.SpecularEnable = true;
					m_pDevice.RenderState.NormalizeNormals = true;
					m_pDevice.SamplerState[0].MagFilter = TextureFilter.Linear;
					m_pDevice.SamplerState[0].MinFilter = TextureFilter.Linear;
					return true;
				}
				else
					return false;
			}
			catch (DirectXException de)
			{
				Debug.WriteLine(de.ToString() + ", at ARTControLibrary.art3dx.setup_renderer");
				return false;
			}
		} // function SetupRenderer

		/// <summary>
		/// This function sets up the lights to be used when lighting is on.
		/// </summary>
		private bool SetupLights()
		{
			try
			{
				if (m_pDevice != null)
				{
					// One white directional light; SetupInternalMatrices points it along the
					// view's light direction every frame.
					m_pDevice.Lights[0].DiffuseColor = ColorValue.FromColor(Color.White);
					m_pDevice.Lights[0].SpecularColor = ColorValue.FromColor(Color.White);
					m_pDevice.Lights[0].Type = LightType.Directional;
					m_pDevice.Lights[0].Direction = new Vector3(0, 0, 1);
					m_pDevice.Lights[0].Enabled = true;
					m_pDevice.Lights[0].Update();
					return true;
				}
				else
					return false;
			}
			catch (DirectXException de)
			{
				Debug.WriteLine(de.ToString() + ", at ARTControl.art3dx.SetupLights");
				return false;
			}
		} // function SetupLights

		/// <summary>
		/// This function sets the world view matrices of the rendering device.
		/// </summary>
		private bool SetupInternalMatrices()
		{
			try
			{

				// World rotation comes from the three angles; the view matrix comes from the
				// current view each frame.
				WorldMatrix = Matrix.RotationYawPitchRoll(WorldAngleY, WorldAngleX, WorldAngleZ);
				ViewMatrix = m_CurrentView.GetViewMatrix();

				Matrix projMatrix;
				if (m_CurrentView.Perspective)
				{
					// Perspective uses a fixed field of view of 0.7853982 radians (a quarter of
					// PI) and the control's aspect ratio, with the near plane raised to at least
					// 1.
					projMatrix = Matrix.PerspectiveFovRH(0.7853982f, (float)this.Width / this.Height, ((ZNearPlane < 1f) ? 1 : ZNearPlane), ZFarPlane);
				}
				else
				{
					float wWidth;
					float wHeight;

					// The shorter side spans the active work diameter: an 800 × 600 control with
					// radius 50 gives a 133.3 × 100 view before the ortho zoom factor is applied.
					if (this.Width > this.Height)
					{
						wHeight = m_CurrentView.ActiveWorkCentreRadius * 2.0f;
						wWidth = wHeight * ((float)this.Width / this.Height);
					}
					else
					{
						wWidth = m_CurrentView.ActiveWorkCentreRadius * 2.0f;
						wHeight = wWidth * ((float)this.Height / this.Width);
					}
					projMatrix = Matrix.OrthoRH(wWidth * m_CurrentView.OrthoZoomFactor, wHeight * m_CurrentView.OrthoZoomFactor, ZNearPlane, ZFarPlane);
				}
				ProjectionMatrix = projMatrix;
				// The light follows the view so lit meshes stay shaded from the viewer's side as
				// the camera moves.
				m_pDevice.Lights[0].Direction = m_CurrentView.GetLightDirection();
				m_pDevice.Lights[0].Update();
				return true;
			}
			catch (DirectXException de)
			{
				Debug.WriteLine(de.ToString() + ", at ARTControlLibrary.art3dx.setup_internal_matrices");
				return false;
			}
		} // function SetupInternalMatrices

		/// <summary>
		/// This function sets the rendering device view / rendering transformation matrices.
		/// </summary>
		private bool SetupView()
		{
			try
			{
				if (m_pDevice != null)
				{
					// The matrices are recomputed first so the device and the picking code use the
					// same values.
					SetupInternalMatrices();

					m_pDevice.Transform.World = WorldMatrix;
					m_pDevice.Transform.View = ViewMatrix;
					m_pDevice.Transform.Projection = ProjectionMatrix;
					return true;
				}
				else
					return false;
			}
			catch (DirectXException de)
			{
				Debug.WriteLine(de.ToString() + ", at ARTControlLibrary.art3dx.setup_view");
				return false;
			}
		} // function SetupView

		/// <summary>
		/// This function combines SetupRenderer() and SetupLights() functions.
		/// </summary>
		private bool SetupDevice()
		{
			// Stops at the first failure so lights are only set on a configured device.
			if (!SetupRenderer())
				return (false);

			if (!SetupLights())
				return false;
			// our rendering options are setup.
			return true;
		} // function SetupDevice

		/// <summary>
		/// This is the main function that calls other important rendering functions to draw the screen.
		/// </summary>
		private void RenderInternal(object sender, RenderingEventArgs e)
		{
			// Input is polled at the start of each frame so camera changes apply to this frame's
			// matrices; the mouse reader is skipped when it failed to initialize.
			m_pKeyboard.ProcessKeys();
			if (m_pMouse != null)
				m_pMouse.ProcessMouse();
			ClearDevice(BackgroundColor);
			if (BeginDrawingScene())
			{
				// Setup common world view and projection matrices
				SetupView();
				// Each of the four lists for the current worksheet is created if missing, so the
				// indexers below and in ReadDataSet and the marker rebuild find them.
				float ciZoomScaleFactor = m_CurrentView.SelRectNodeScaleFactor;
				if (!VertexBuffers.ContainsKey(Globals.GetWorkSheetName(Globals.WorkSheet)))
				{
					VertexBuffers.AddNewLineSegmentList(Globals.GetWorkSheetName(Globals.WorkSheet));
				}
				if (!VertexBuffers.ContainsKey(Globals.GetBridgeName(Globals.WorkSheet)))
				{
					VertexBuffers.AddNewLineSegmentList(Globals.GetBridgeName(Globals.WorkSheet));
				}
				if (!VertexBuffers.ContainsKey(Globals.GetOpenContourName(Globals.WorkSheet)))
				{
					VertexBuffers.AddNewLineSegmentList(Globals.GetOpenContourName(Globals.WorkSheet));
				}
				if (!VertexBuffers.ContainsKey(Globals.GetStartPointMarkerName(Globals.WorkSheet)))
				{
					VertexBuffers.AddNewLineSegmentList(Globals.GetStartPointMarkerName(Globals.WorkSheet));
				}
				// The scene is rebuilt only on render jobs with updates not suspended; other
				// frames reset the selection size display unless a selection drag is in progress.
				if (DataSetDataChanged && !SuspendDisplayUpdate && e.RenderJob)
				{
					ReadDataSet();
				}
				else
				{
					if (!DrawSelectionBox)
						Globals.ShowSelectionInformation(0, 0, 0);
				}
				if (ScreenPolyLineDataChanged)
				{
					ReadScreenPolyLine(ScreenPolyLineSegments);
				}
				if (StartPointMarkersDataChanged)
				{
					RegenerateStartPointMarkersVB(this.StartPoints, Globals.WorkSheet, m_pdataSet.LayerSet);
				}
				UpdateViewObjects();
				// Lines are drawn unlit so their vertex colours show; lighting comes back on for
				// meshes further down.
				m_pDevice.RenderState.Lighting = false;
				if (ShowWorkSheets)
				{
					if (Globals.DisplayWorkSheetCount > 0)
					{
						m_pDevice.SetStreamSource(0, m_pVertexBufferWorkSheet, 0);
						m_pDevice.VertexFormat = CustomVertex.PositionColored.Format;
						try
						{
							// Draws four edges per displayed sheet.
							m_pDevice.DrawPrimitives(Microsoft.DirectX.Direct3D.PrimitiveType.LineList, 0, m_WorkSheetverts.Length / 2);
						}
						catch (InvalidCallException )
						{
							// ignore this exception because Vertextbuffer doesn't have enough content to Draw More then Actual Size
						}
					}
				}
				String glrenderer = null;
				//Draw only Selected and current Worksheet
				foreach (int key in Globals.GetWorkSheets())
				{
					glrenderer = Globals.GetWorkSheetName(key);
					if (VertexBuffers.ContainsKey(glrenderer))
					{
						// Every worksheet's lists are hidden, then only the current sheet's are
						// shown, so switching worksheets needs no rebuild.
						VertexBuffers[glrenderer].Visible = false;
					}
					glrenderer = Globals.GetBridgeName(key);
					if (VertexBuffers.ContainsKey(glrenderer))
					{
						VertexBuffers[glrenderer].Visible = false;
					}
					glrenderer = Globals.GetOpenContourName(key);
					if (VertexBuffers.ContainsKey(glrenderer))
					{
						VertexBuffers[glrenderer].Visible = false;
					}
					glrenderer = Globals.GetStartPointMarkerName(key);
					if (VertexBuffers.ContainsKey(glrenderer))
					{
						VertexBuffers[glrenderer].Visible = false;
					}
				}
				VertexBuffers[Globals.GetWorkSheetName(Globals.WorkSheet)].Visible = true;
				VertexBuffers[Globals.GetBridgeName(Globals.WorkSheet)].Visible = true;
				VertexBuffers[Globals.GetOpenContourName(Globals.WorkSheet)].Visible = true;
				// Start-point markers are shown only on request, while the other three lists of
				// the current sheet always are.
				if (ShowStartPointMarkers)
				{
					VertexBuffers[Globals.GetStartPointMarkerName(Globals.WorkSheet)].Visible = true;
				}
				// Draws every visible list, filtered by the data set's layers.
				VertexBuffers.Render(m_pDevice, true, m_pdataSet.LayerSetDictionary.Values);

				if (DrawDragBox)
				{
					m_pDevice.SetStreamSource(0, m_pVertexBufferDragBox, 0);
					m_pDevice.VertexFormat = CustomVertex.TransformedColored.Format;
					try
					{
						// Four edges from the eight screen-space drag-box vertices.
						m_pDevice.DrawPrimitives(Microsoft.DirectX.Direct3D.PrimitiveType.LineList, 0, 4);
					}
					catch (InvalidCallException e2)
					{
						Debug.WriteLine(e2.ToString() + ", at ART3DX.RenderInternal");
					}
				}
				if (PrimitiveCount > 0 || meshEntities.Count > 0)
				{
					Material mMaterial = new Material();
					if (DrawDragLine)
					{
						m_pDevice.SetStreamSource(0, m_pVertexBufferDragLine, 0);
						m_pDevice.VertexFormat = CustomVertex.TransformedColored.Format;
						try
						{
							m_pDevice.DrawPrimitives(Microsoft.DirectX.Direct3D.PrimitiveType.LineList, 0, 1);
						}
						catch (InvalidCallException e3)
						{
							Debug.WriteLine(e3.ToString() + ", at ART3DX.RenderInternal");
						}
					}

					if (DrawDragStartPoint)
					{
						m_pDevice.SetStreamSource(0, m_pVertexBufferDragStartPoint, 0);
						m_pDevice.VertexFormat = CustomVertex.PositionColored.Format;
						try
						{
							// Five lines: the four-line diamond plus the line to the drag end.
							m_pDevice.DrawPrimitives(Microsoft.DirectX.Direct3D.PrimitiveType.LineList, 0, 5);
						}
						catch (InvalidCallException e4)
						{
							Debug.WriteLine(e4.ToString() + ", at ART3DX.RenderInternal");
						}
					}

					if (ShowCutOrder)
					{
						try
						{
							// Labels are batched in the shared sprite between Begin and End;
							// failures are logged so the rest of the frame still draws.
							textSprite.Begin(SpriteFlags.AlphaBlend | SpriteFlags.SortTexture);
							m_CurrentView.RenderText(m_cutOrderList, Globals.WorkSheet, m_pdataSet.LayerSet);
							textSprite.End();
						}
						catch (Exception ex)
						{
							Debug.WriteLine(ex.ToString() + ", at ART3DX.RenderInternal");
						}
					}
					if (ShowCutOrderPath)
					{
						if (m_pVertexBufferScreenPolyLine != null)
						{
							m_pDevice.SetStreamSource(0, m_pVertexBufferScreenPolyLine, 0);
							m_pDevice.VertexFormat = CustomVertex.PositionColored.Format;
							try
							{
								// Line count comes from the buffer size: 6 vertices give 3 lines.
								m_pDevice.DrawPrimitives(Microsoft.DirectX.Direct3D.PrimitiveType.LineList, 0,
									(int)(m_pVertexBufferScreenPolyLine.SizeInBytes / CustomVertex.PositionColored.StrideSize / 2));
							}
							catch (InvalidCallException e5)
							{
								Debug.WriteLine(e5.ToString() + ", at ART3DX.RenderInternal");
							}
						}
					}
					m_pDevice.RenderState.Lighting = true;
					if (meshEntities.Count > 0)
					{
						for (int n = 0; n < meshEntities.Count; n++)
						{
							mMaterial.Diffuse = Color.Red;
							Microsoft.DirectX.Matrix MtWorld = Microsoft.DirectX.Matrix.Identity;
							Microsoft.DirectX.Matrix MtTranslation = Microsoft.DirectX.Matrix.Identity;
							MtWorld = Microsoft.DirectX.Matrix.Identity;
							MtTranslation = Microsoft.DirectX.Matrix.Identity;
							KeyValuePair<Mesh, ArtDataSet.Entity> element = meshEntities[n];
							// Each mesh is placed by its entity's offsets and drawn in red with
							// lighting on.
							MtTranslation = Matrix.Translation((float)element.Value.DX, (float)(meshEntities[n].Value.DY), (float)(meshEntities[n].Value.DZ));
							MtWorld = Matrix.Multiply(MtWorld, MtTranslation);
							m_pDevice.Transform.World = MtWorld;
							m_pDevice.Material = mMaterial;
							meshEntities[n].Key.DrawSubset(0);
						}
					}
					if (DrawSelectionBox)
					{
						for (int i = 0; i < selMeshes.Length; i++)
						{
							// The fifth cylinder is the arm to the rotation handle and is drawn
							// only when the handle is shown.
							if (i != 4 || ShowRotationHandle)
							{
								mMaterial.Diffuse = Color.Red;
								Microsoft.DirectX.Matrix MtWorld = Microsoft.DirectX.Matrix.Identity;
								Microsoft.DirectX.Matrix MtRotation = Microsoft.DirectX.Matrix.Identity;
								Microsoft.DirectX.Matrix MtTranslation = Microsoft.DirectX.Matrix.Identity;
								Microsoft.DirectX.Matrix MtScaling = Microsoft.DirectX.Matrix.Identity;
								Microsoft.DirectX.Matrix MtRadius = Microsoft.DirectX.Matrix.Identity;
								MtRadius = Matrix.Translation(0, 0, 0.5f);
								switch (i)
								{
									case 0:
									case 2: MtScaling = Matrix.Scaling(1, 1, m_selRectScaleX);
										break;
									case 1:
									case 3: MtScaling = Matrix.Scaling(1, 1, m_selRectScaleY);
										break;
									case 4: MtScaling = Matrix.Scaling(1, 1, m_selRectScaleX);
										break;
								}
								MtTranslation = Matrix.Translation(selMeshLocations[i]);
								switch (i)
								{
									case 0:
									case 4: MtRotation = Matrix.RotationY(HALFPI);
										break;
									case 1: MtRotation = Matrix.RotationX(HALFPI);
										break;
									case 2: MtRotation = Matrix.RotationY(-HALFPI);
										break;
									case 3: MtRotation = Matrix.RotationX(-HALFPI);
										break;
								}
								// Applied in order: shift the cylinder to span Z from 0 to 1,
								// stretch Z to the side length, thin X and Y by the line scale,
								// rotate onto its edge, and move to its start point, so a 100-wide
								// top edge runs 100 units from the top-left corner.
								MtWorld = Matrix.Multiply(MtWorld, MtRadius);
								MtWorld = Matrix.Multiply(MtWorld, MtScaling);
								MtWorld = Matrix.Multiply(MtWorld, Matrix.Scaling(m_CurrentView.SelRectLineScaleFactor, m_CurrentView.SelRectLineScaleFactor, 1));
								MtWorld = Matrix.Multiply(MtWorld, MtRotation);
								MtWorld = Matrix.Multiply(MtWorld, MtTranslation);
								m_pDevice.Transform.World = MtWorld;
								m_pDevice.Material = mMaterial;
								selMeshes[i].DrawSubset(0);
							}
						}
						for (int i = 0; i < selectionMeshes.Length; i++)
						{
							// Sphere 9 is the rotation handle and follows ShowRotationHandle; the
							// centre handle is yellow, the rotation handle red and the rest cyan.
							if (i != 9 || ShowRotationHandle)
							{
								switch (i)
								{
									case 0:
									case 1:
									case 3:
									case 4:
									case 5:
									case 6:
									case 7:
									case 8: mMaterial.Diffuse = Color.Cyan;
										break;
									case 2: mMaterial.Diffuse = Color.Yellow;
										break;
									case 9: mMaterial.Diffuse = Color.Red;
										break;
								}
								// Spheres are scaled by the node factor, so a factor of 4 makes
								// their radius 2, the same factor IntersectsSelectionNode uses.
								m_pDevice.Transform.World = Matrix.Scaling(m_CurrentView.SelRectNodeScaleFactor, m_CurrentView.SelRectNodeScaleFactor, m_CurrentView.SelRectNodeScaleFactor) *
									Matrix.Translation(selectionMeshLocations[i]);
								m_pDevice.Material = mMaterial;
								selectionMeshes[i].DrawSubset(0);
							}
						}
					}
				}
				// The frame is presented only after EndScene succeeds.
				if (EndDrawingScene())
				{
					PresentDrawing();
				}
			}
		} // function RenderInternal


		/// <summary>
		/// This function is called each time the device is created. It is used to setup fonts and vertex buffers.
		/// </summary>
		private void InitializeGraphicsInternal(Object sender, EventArgs e)
		{
			if (m_pDevice != null)
			{
				// Create Font ids.
				try
				{
					// Font for the Direct3D text font that CreateFontObjects builds.
					winFont = new System.Drawing.Font("Arial", 10.0f, System.Drawing.FontStyle.Regular);
				}
				catch (ArgumentException)
				{
					MessageBox.Show(e.ToString(), "ToolShop", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}

				// Build the vertex buffer for the work sheet
				if (Globals.DisplayWorkSheetCount > 0)
				{
					// Eight green vertices per sheet, laid out like DrawWorkSheets, which later
					// overwrites only the positions each frame.
					m_WorkSheetverts = new CustomVertex.PositionColored[8 * Globals.DisplayWorkSheetCount];
					float curX = 0;
					int curIndex = 0;
					for (int i = 0; i < Globals.DisplayWorkSheetCount; i++)
					{
						m_WorkSheetverts[curIndex].Position = new Vector3(curX, 0, 0);
						m_WorkSheetverts[curIndex].Color = Color.Green.ToArgb();
						m_WorkSheetverts[curIndex + 1].Position = new Vector3(curX + (float)Globals.WorkSheetWidth, 0, 0);
						m_WorkSheetverts[curIndex + 1].Color = Color.Green.ToArgb();
						m_WorkSheetverts[curIndex + 2].Position = new Vector3(curX + (float)Globals.WorkSheetWidth, 0, 0);
						m_WorkSheetverts[curIndex + 2].Color = Color.Green.ToArgb();
						m_WorkSheetverts[curIndex + 3].Position = new Vector3(curX + (float)Globals.WorkSheetWidth, (float)Globals.WorkSheetHeight, 0);
						m_WorkSheetverts[curIndex + 3].Color = Color.Green.ToArgb();
						m_WorkSheetverts[curIndex + 4].Position = new Vector3(curX + (float)Globals.WorkSheetWidth, (float)Globals.WorkSheetHeight, 0);
						m_WorkSheetverts[curIndex + 4].Color = Color.Green.ToArgb();
						m_WorkSheetverts[curIndex + 5].Position = new Vector3(curX, (float)Globals.WorkSheetHeight, 0);
						m_WorkSheetverts[curIndex + 5].Color = Color.Green.ToArgb();
						m_WorkSheetverts[curIndex + 6].Position = new Vector3(curX, (float)Globals.WorkSheetHeight, 0);
						m_WorkSheetverts[curIndex + 6].Color = Color.Green.ToArgb();
						m_WorkSheetverts[curIndex + 7].Position = new Vector3(curX, 0, 0);
						m_WorkSheetverts[curIndex + 7].Color = Color.Green.ToArgb();
						curIndex = curIndex + 8;
						curX = curX + (float)Globals.WorkSheetWidth + (float)Globals.DisplayWorkSheetGap;
					}
					ReleaseVertexBuffer(m_pVertexBufferWorkSheet);
					m_pVertexBufferWorkSheet = new VertexBuffer(typeof(CustomVertex.PositionColored), 8 * Globals.DisplayWorkSheetCount, m_pDevice, Usage.WriteOnly, CustomVertex.PositionColored.Format, Pool.Managed);
					m_pVertexBufferWorkSheet.Created += OnCreateVertexBufferWorkSheet;
					m_pVertexDataWorkSheet = m_WorkSheetverts;
					// The buffer is filled now and refilled by its Created handler; the sheet
					// bounds are computed and the view frames them.
					OnCreateVertexBufferWorkSheet(m_pVertexBufferWorkSheet, null);
					CalculateWorkSheetProperties(m_WorkSheetverts, CustomVertex.PositionColored.StrideSize);
					m_CurrentView.Look_WorldPlanSheet();
				}

				// Build the vertex buffer for the drag line.
				m_DragLineverts = new CustomVertex.TransformedColored[2];
				// Two screen-space vertices; DragLine overwrites their positions from the mouse
				// points each frame.
				m_DragLineverts[0].Position = new DXVector4(0, 1, 0, 1);
				m_DragLineverts[0].Color = Color.Red.ToArgb();
				m_DragLineverts[1].Position = new DXVector4(0, 0, 0, 1);
				m_DragLineverts[1].Color = Color.Red.ToArgb();

				ReleaseVertexBuffer(m_pVertexBufferDragLine);
				m_pVertexBufferDragLine = new VertexBuffer(typeof(CustomVertex.TransformedColored), 2, m_pDevice, Usage.WriteOnly, CustomVertex.TransformedColored.Format, Pool.Managed);
				m_pVertexBufferDragLine.Created += OnCreateVertexBufferDragLine;
				m_pVertexDataDragLine = m_DragLineverts;
				OnCreateVertexBufferDragLine(m_pVertexBufferDragLine, null);

				// Build the vertex buffer for the drag line for start point
				m_DragStartPointverts = new CustomVertex.PositionColored[10];
				// Ten world-space vertices whose positions DragStartPoint overwrites each frame.
				m_DragStartPointverts[0].Position = new Vector3(0, 1, 0);
				m_DragStartPointverts[0].Color = Color.Red.ToArgb();
				m_DragStartPointverts[1].Position = new Vector3(0, 0, 0);
				m_DragStartPointverts[1].Color = Color.Red.ToArgb();
				m_DragStartPointverts[2].Position = new Vector3(0, 1, 0);
				m_DragStartPointverts[2].Color = Color.Red.ToArgb();
				m_DragStartPointverts[3].Position = new Vector3(0, 0, 0);
				m_DragStartPointverts[3].Color = Color.Red.ToArgb();
				m_DragStartPointverts[4].Position = new Vector3(0, 1, 0);
				m_DragStartPointverts[4].Color = Color.Red.ToArgb();
				m_DragStartPointverts[5].Position = new Vector3(0, 0, 0);
				m_DragStartPointverts[5].Color = Color.Red.ToArgb();
				m_DragStartPointverts[6].Position = new Vector3(0, 1, 0);
				m_DragStartPointverts[6].Color = Color.Red.ToArgb();
				m_DragStartPointverts[7].Position = new Vector3(0, 0, 0);
				m_DragStartPointverts[7].Color = Color.Red.ToArgb();
				m_DragStartPointverts[8].Position = new Vector3(0, 1, 0);
				m_DragStartPointverts[8].Color = Color.Red.ToArgb();
				m_DragStartPointverts[9].Position = new Vector3(0, 0, 0);
				m_DragStartPointverts[9].Color = Color.Red.ToArgb();

				ReleaseVertexBuffer(m_pVertexBufferDragStartPoint);
				m_pVertexBufferDragStartPoint = new VertexBuffer(typeof(CustomVertex.PositionColored), 10, m_pDevice, Usage.WriteOnly, CustomVertex.PositionColored.Format, Pool.Managed);
				m_pVertexBufferDragStartPoint.Created += OnCreateVertexBufferDragStartPoint;
				m_pVertexDataDragStartPoint = m_DragStartPointverts;
				OnCreateVertexBufferDragStartPoint(m_pVertexBufferDragStartPoint, null);

				// Build the vertex buffer for the drag box. CustomVertex.TransformedColored[] 
				m_DragBoxverts = new CustomVertex.TransformedColored[8];
				// Eight screen-space vertices whose positions Reversible2DRectangle overwrites
				// each frame.
				m_DragBoxverts[0].Position = new DXVector4(0, 1, 0, 1);
				m_DragBoxverts[0].Color = Color.Red.ToArgb();
				m_DragBoxverts[1].Position = new DXVector4(0, 0, 0, 1);
				m_DragBoxverts[1].Color = Color.Red.ToArgb();
				m_DragBoxverts[2].Position = new DXVector4(0, 0, 0, 1);
				m_DragBoxverts[2].Color = Color.Red.ToArgb();
				m_DragBoxverts[3].Position = new DXVector4(1, 0, 0, 1);
				m_DragBoxverts[3].Color = Color.Red.ToArgb();
				m_DragBoxverts[4].Position = new DXVector4(1, 0, 0, 1);
				m_DragBoxverts[4].Color = Color.Red.ToArgb();
				m_DragBoxverts[5].Position = new DXVector4(1, 1, 0, 1);
				m_DragBoxverts[5].Color = Color.Red.ToArgb();
				m_DragBoxverts[6].Position = new DXVector4(1, 1, 0, 1);
				m_DragBoxverts[6].Color = Color.Red.ToArgb();
				m_DragBoxverts[7].Position = new DXVector4(0, 1, 0, 1);
				m_DragBoxverts[7].Color = Color.Red.ToArgb();

				ReleaseVertexBuffer(m_pVertexBufferDragBox);
				m_pVertexBufferDragBox = new VertexBuffer(typeof(CustomVertex.TransformedColored), 8, m_pDevice, Usage.WriteOnly, CustomVertex.TransformedColored.Format, Pool.Managed);
				m_pVertexBufferDragBox.Created += OnCreateVertexBufferDragBox;
				m_pVertexDataDragBox = m_DragBoxverts;
				OnCreateVertexBufferDragBox(m_pVertexBufferDragBox, null);
			}
		} // function InitializeGraphicsInternal


		/// <summary>
		/// This event function is called when the application is activated.
		/// </summary>
		private void OnFormActivated(Object sender, EventArgs e)
		{
		} // function OnFormActivate


		/// <summary>
		/// This event function is called when the application is deactivated.
		/// </summary>
		private void OnFormDeactivate(Object sender, EventArgs e)
		{
		} // function OnFormDeactivate


		///<summary>
		///This function is called when the parent form closes.
		///</summary>
		private void OnFormClosing(Object sender, FormClosingEventArgs e)
		{
		} // function OnFormClosing


		private void ART3DX_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Paint requests go through UpdateDisplay, so they render at once unless display
			// updates are suspended.
			UpdateDisplay = true;
		}

		private void ART3DX_Resize(object sender, System.EventArgs e)
		{
			// Resizing triggers a repaint the same way.
			UpdateDisplay = true;
		}

		protected override void Dispose(bool disposing)
		{
			// Drag buffers and scene data are released on both disposal paths; input readers and
			// components only when disposing is true.
			ReleaseVertexBuffer(m_pVertexBufferDragBox);
			ReleaseVertexBuffer(m_pVertexBufferDragStartPoint);
			ReleaseAll();
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				if (m_pKeyboard != null)
					m_pKeyboard.Dispose();
				if (m_pMouse != null)
					m_pMouse.Dispose();
			}
			base.Dispose(disposing);
		} // function Dispose
		#endregion // Functional

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ART3DX
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "ART3DX";
			this.Resize += new System.EventHandler(this.ART3DX_Resize);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ART3DX_Paint);
			this.ResumeLayout(false);
		}
		#endregion // Component Designer generated code
		/// <summary>
		/// Float values of π, π/2, 3π/2 and 2π, used by GETANGLE and the selection-handle
		/// rotations.
		/// </summary>
		public const float PI = 3.1415927f;
		public const float HALFPI = 1.5707964f;
		public const float PI_AND_HALFPI = 4.712389f;
		public const float TWOPI = 6.2831855f;
		/// <summary>
		/// True between InitializeUserVariables and the first SetDataBase call.
		/// </summary>
		bool m_StartUp = false;
		/// <summary>
		/// Database currently displayed; a fresh empty one is created in InitializeUserVariables
		/// and SetDataBase replaces it.
		/// </summary>
		ArtDataSet.ArtTSDataBase m_pdataSet;
		/// <summary>
		/// Per-worksheet line lists, created in CreateRenderer and filled by ReadDataSet and the
		/// marker rebuilds.
		/// </summary>
		VertexBufferDictionary _vertexBuffers;
		/// <summary>
		/// Vertex pairs added by AddLineToVertexBuffer; ReleaseAll drops the list.
		/// </summary>
		List<CVPOSITIONCOLORED> m_pLines;
		#region StartPoint Markers

		List<StartPointData> m_StartPoints;
		/// <summary>
		/// Highlighted position in the full StartPoints list, -1 for none; the previous value lets
		/// HighlightStartPoint detect changes.
		/// </summary>
		int m_SPHighlightIndex;
		int m_prevSPHighlightIndex;
		#endregion
		/// <summary>
		/// Point list behind ScreenPolyLineSegments; each entry holds at least X, Y and Z.
		/// </summary>
		List<double[]> m_ScreenPolyLineSegments;
		Graphics m_graphics;
	}
}

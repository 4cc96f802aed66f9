/*
 * Implements the selection module for an MDI host. The form itself stays hidden; its toolbars,
 * menus and context items are passed to the parent, and its handlers on the parent's 3D view turn
 * mouse and key input into selecting, moving, copying and rotating. Mouse gestures become text
 * commands such as FROMPOINT or WINDOW and go through Execute, which dispatches on the function
 * name and collects parameters in @params across calls. Moves and rotations are previewed as
 * polylines on the display, then committed by sending TRANSFORM commands to the parent's Execute
 * inside an EnableMutipleUndo/DisableMutipleUndo bracket. Parent methods are found by reflection
 * on Load, so the MDI parent must be set before the form loads. Setting one of MoveSelection,
 * CopySelection or RotateSelection to true cancels the others, and each setter updates the
 * context-menu texts in Globals.
 */
#region UsingDirectives

using System;
using System.ComponentModel;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

using ArtGeometry;
using ArtControlLibrary.DisplayComponent.DXDisplay;
using DataTools;
using SettingsData;
using ArtDataSet;
using ArtDisplay;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Drawing2D;

using System.Windows.Forms.Design;
using CaldaRen;
#endregion

namespace ArtSelect
{
	/// <summary>
	/// Holds all selection state for one data set and one display window. Its own window is not
	/// used as a visible surface: the constructor hides it, and the designer code disables it and
	/// places it at (10000,10000), so only the strips and menu items shown through the parent are
	/// seen.
	/// </summary>
	public class FormSelect : System.Windows.Forms.Form
	{

		private System.Windows.Forms.ToolStripButton btnAll;
		private System.Windows.Forms.ToolStripButton btnWindow;
		private System.Windows.Forms.ToolStrip selectToolbar;
		private System.Windows.Forms.ToolStripButton btnNone;
		/// <summary>
		/// Public because its Checked state gates every mouse and key handler below; while it is
		/// unchecked the module ignores all input on the shared display.
		/// </summary>
		public System.Windows.Forms.ToolStripButton buttonSelect;
		private System.Windows.Forms.ToolStrip modulesToolbar;
		private System.Windows.Forms.ToolStripMenuItem mnuSelect;
		private System.Windows.Forms.ToolStripMenuItem mnuAll;
		private System.Windows.Forms.ToolStripMenuItem mnuNone;
		private System.Windows.Forms.ToolStripMenuItem fromPointToolStripMenuItem;
		/// <summary>
		/// The data set whose selection is read and changed. The constructor creates an empty one,
		/// and SetDataBase replaces it with the one the rest of the program shares.
		/// </summary>
		private ArtDataSet.ArtTSDataBase m_pdataSet;
		private System.Windows.Forms.MenuStrip mainMenu1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripMenuItem moveToSheetToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem testToolStripMenuItem;
		private System.Windows.Forms.ToolStrip sheetToolStrip;
		private System.Windows.Forms.ToolStripComboBox sheetComboBox;
		private System.Windows.Forms.ToolStripButton addSheetToolStripButton;
		private System.Windows.Forms.ToolStripButton deleteSheetToolStripButton;
		private System.Windows.Forms.ToolStripMenuItem negateShapesToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		/// <summary>
		/// Backing field of Dragging. OnKeyDown and OnKeyUp read it to decide whether Ctrl may
		/// switch a drag between move and copy.
		/// </summary>
		private bool m_amDragging;
		private System.Windows.Forms.ToolStripMenuItem machiningToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
		private System.Windows.Forms.ContextMenuStrip sheetContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem selectByLayerToolStripMenuItem;
		private System.Windows.Forms.ToolStripButton selectByLayerToolStripButton;
		private System.Windows.Forms.ToolStrip layerToolStrip;
		private System.Windows.Forms.ToolStripButton layerManagerToolStripButton;
		private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem layerManagerToolStripMenuItem;
	
		
		private System.ComponentModel.IContainer components;
		private ToolStripMenuItem moveToLayerToolStripMenuItem;
	
		/// <summary>
		/// Cursor saved when IsInvalidOperation turns on and put back when it turns off.
		/// </summary>
		private Cursor prevCursor = System.Windows.Forms.Cursor.Current;

		private ToolStripSeparator toolStripSeparator2;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem moveToLayerMainToolStripMenuItem;
        /// <summary>
        /// Resolved by name on the MDI parent in GetRefsToExternalFunctions and invoked with one
        /// string argument to print prompts and progress such as "SELECT:ALL".
        /// </summary>
        MethodInfo _ShowCommandInfo;



/// <summary>
/// Puts every state field at its idle value and loads four cursors from embedded resources; a
/// resource that is not found leaves its cursor null.
/// </summary>
public FormSelect()
		{
			InitializeComponent();
			this.Visible = false;
			activeFunction = "";
			mouseAction = "";
			isKeyDown = false;
			isInvalidOperation = false;
			keyValue = 0;
			m_pdataSet = new ArtTSDataBase();
			// @params starts empty and gathers parameter strings over several Execute calls until
			// a branch clears it.
			@params = new List<string>();

			// All four X/Y bounds at 0.0 is what OnMouseDown and OnMouseMove read as having no
			// selection box.
			XSelMin = 0.0;
			XSelMax = 0.0;
			YSelMin = 0.0;
			YSelMax = 0.0;
			ZSelMin = 0.0;
			ZSelMax = 0.0;
			displayWindow = null;
			pxSelMin2D = null;
			pySelMin2D = null;
			pxSelMax2D = null;
			pySelMax2D = null;
			SelectingWindow = false;
			MoveSelection = false;
			CopySelection = false;
			m_amDragging = false;
			rotationBoxPoints = null;
			
			rotateCursor = null;
			addtoSelectionCursor = null;
			copySelectionCursor = null;
			padlockCursor = null;

			// Each stream is disposed by its using block once the cursor has been built from it.
			using (Stream rotateCursorStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("ArtSelect.Rotate.cur")) {
				if( rotateCursorStream != null ) {	
					rotateCursor = new Cursor(rotateCursorStream);
				}
			}

			using (Stream addtoSelectionCursorStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("ArtSelect.AddToSelection.cur")) {
				if( addtoSelectionCursorStream != null ) {	
					addtoSelectionCursor = new Cursor(addtoSelectionCursorStream);
				}
			}

			using (Stream copySelectionCursorStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("ArtSelect.CopySelection.cur")) {
				if( copySelectionCursorStream != null ) {	
					copySelectionCursor = new Cursor(copySelectionCursorStream);
				}
			}

			// The padlock is built from a bitmap rather than a .cur resource: the color
			// (0,128,128) is made transparent and the bitmap's icon handle becomes the cursor.
			using (Stream padlockCursorStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("ArtSelect.PadlockCursor.bmp")) {
				if( padlockCursorStream != null ) {
					Bitmap bmp = (Bitmap)Bitmap.FromStream(padlockCursorStream);
					bmp.MakeTransparent(Color.FromArgb(0, 128, 128));
					IntPtr hicon= bmp.GetHicon();
					padlockCursor = new Cursor(hicon);
				}
			}
		}
    

        #region Interfacing

        /// <summary>
        /// Replaces the data set used by every selection command; call it before those commands so
        /// they act on shared data rather than the empty set from the constructor.
        /// </summary>
        public void SetDataBase(ArtTSDataBase db)
		{
			m_pdataSet = db;				
		}

		/// <summary>
		/// Goes through the property setters rather than the fields, so each active mode runs its
		/// own teardown of context-menu texts, drag preview and camera freeze.
		/// </summary>
		public void CancelAllFunctions()
		{
			if (MoveSelection)
			{
				CancelMoveSelection();
			}

            if (RotateSelection)
            {
                CancelRotateSelection();
            }

            if (CopySelection)
			{
				CancelCopySelection();
			}
		}

		public void CancelMoveSelection()
		{
			MoveSelection = false;
		}

        public void CancelRotateSelection()
        {
            RotateSelection = false;
        }

        public void CancelCopySelection()
		{
			CopySelection = false;
		}

		/// <summary>
		/// World-unit bounds of the current selection. RefreshExtents and RefreshSelectionInternal
		/// fill them from entity bounds; SelectAll, SelectFromPoint, SelectWindow, the NONE command
		/// and an empty RefreshSelection zero the X/Y ones.
		/// </summary>
		[Description("Minimum X Coordinate of selection."),
		 Category("Selection"),
		 Bindable(true)]
		public double XSelMin
		{
			get
			{
				return m_xSelMin;
			}
			set
			{
				 m_xSelMin = value;				
			}
		}

		[Description("Minimum Y Coordinate of selection."),
		 Category("Selection"),
		 Bindable(true)]
		public double YSelMin
		{
			get
			{
				return m_ySelMin;
			}
			set
			{
				 m_ySelMin = value;				
			}
		}

		[Description("Minimum Z Coordinate of selection."),
		 Category("Selection"),
		 Bindable(true)]
		public double ZSelMin
		{
			get
			{
				return m_zSelMin;
			}
			set
			{
				 m_zSelMin = value;				
			}
		}

		[Description("Maximum X Coordinate of selection."),
		 Category("Selection"),
		 Bindable(true)]
		public double XSelMax
		{
			get
			{
				return m_xSelMax;
			}
			set
			{
				 m_xSelMax = value;				
			}
		}

		[Description("Maximum Y Coordinate of selection."),
		 Category("Selection"),
		 Bindable(true)]
		public double YSelMax
		{
			get
			{
				return m_ySelMax;
			}
			set
			{
				m_ySelMax = value;				
			}
		}

		[Description("Maximum Z Coordinate of selection."),
		 Category("Selection"),
		 Bindable(true)]
		public double ZSelMax
		{
			get
			{
				return m_zSelMax;
			}
			set
			{
				 m_zSelMax = value;				
			}
		}


		[Description("Select window."),
		 Category("Select"),
		 Bindable(true)]
		public bool SelectingWindow
		{
			get
			{
				return m_selectingWindow;
			}
			set
			{
				m_selectingWindow = value;
			}
		}

		/// <summary>
		/// Turning the flag on saves the display cursor and shows the padlock; turning it off
		/// restores the saved cursor. OnMouseMove ignores input while it is on and OnMouseUp clears
		/// it, so one refused press blocks the rest of that gesture. displayWindow must be set
		/// before either assignment.
		/// </summary>
		private bool IsInvalidOperation
		{
			get
			{
				return isInvalidOperation;
			}
			set
			{
				isInvalidOperation = value;
				if (isInvalidOperation)
				{
					prevCursor = displayWindow.Art3D.Cursor;
					displayWindow.Art3D.Cursor = padlockCursor;
				}
				else
				{
					displayWindow.Art3D.Cursor = prevCursor;
				}
			}
		}

		/// <summary>
		/// Setting true cancels the other modes and freezes the camera; unless ExternalCommand is
		/// set, the context menu then offers "Continue Move" and "Cancel". Because
		/// CancelAllFunctions also checks MoveSelection, setting true while already true first runs
		/// the false branch, which clears the preview, before the flag is stored again.
		/// </summary>
		[Description("Move Selection."),
		 Category("Work"),
		 Bindable(true)]
		public bool MoveSelection
		{
			get
			{
				return m_moveSelection;
			}
			set
			{
				if (value == true )
				{
					CancelAllFunctions();
                    if (!ExternalCommand)
                    {
                        Globals.ContextMenuFinishText = "Continue Move";
                        Globals.ContextMenuFinishCommand = "Select:ContinueMove";
                        Globals.ContextMenuCancelText = "Cancel";
                        Globals.ContextMenuCancelCommand = "Select:Cancel";
                    }
					displayWindow.Art3D.m_CurrentView.FreezeCamera = true;
				}
				else
				{
                    // The teardown runs only on a change from true to false, so assigning false
                    // while already false only stores the value.
                    if (m_moveSelection)
                    {
                        if (!ExternalCommand)
                        {
                            Globals.ContextMenuFinishText = "Continue Select";
                            Globals.ContextMenuFinishCommand = "Select:ContinueSelect";
                            Globals.ContextMenuCancelText = "Cancel";
                            Globals.ContextMenuCancelCommand = null;
                        }
                        if ( Dragging ) {
                            Dragging = false;
                        }
                        displayWindow.Art3D.ScreenPolyLineSegments = null;
						displayWindow.Art3D.ShowCutOrderPath = false;
						displayWindow.Art3D.DrawDragLine = false;
						displayWindow.Art3D.m_CurrentView.FreezeCamera = false;
						displayWindow.Art3D.UpdateDisplay = true;
					}
				}
				m_moveSelection = value;
			}
		}

		/// <summary>
		/// Same pattern as MoveSelection, but here the context-menu texts are written whether or
		/// not ExternalCommand is set.
		/// </summary>
		[Description("Copy Selection."),
		 Category("Work"),
		 Bindable(true)]
		public bool CopySelection
		{
			get
			{
				return m_copySelection;
			}
			set
			{
				if (value == true )
				{
					CancelAllFunctions();
					Globals.ContextMenuFinishText = "Continue Copy";
					Globals.ContextMenuFinishCommand = "Select:ContinueCopy";
					Globals.ContextMenuCancelText = "Cancel";
					Globals.ContextMenuCancelCommand = "Select:Cancel";
					displayWindow.Art3D.m_CurrentView.FreezeCamera = true;
				}
				else
				{
                    // Clears the drag state and preview and unfreezes the camera only when copy
                    // mode was actually on.
                    if (m_copySelection){
                        Globals.ContextMenuFinishText = "Continue Select";
                        Globals.ContextMenuFinishCommand = "Select:ContinueSelect";
                        Globals.ContextMenuCancelText = "Cancel";
                        Globals.ContextMenuCancelCommand = null;
                        if ( Dragging ) {
                            Dragging = false;
                        }
                        displayWindow.Art3D.ScreenPolyLineSegments = null;
						displayWindow.Art3D.ShowCutOrderPath = false;
						displayWindow.Art3D.DrawDragLine = false;
						displayWindow.Art3D.m_CurrentView.FreezeCamera = false;
						displayWindow.Art3D.UpdateDisplay = true;
					}
				}
				m_copySelection = value;
			}
		}

        /// <summary>
        /// Rotation mode. The rotation handle on the display is hidden while rotation is on and
        /// shown while it is off, on every assignment. Only a change from false to true does the
        /// setup below, so a repeated true leaves the anchor alone.
        /// </summary>
        public bool RotateSelection
        {
            get
            {
                return m_rotateSelection;
            }
            set
            {
                displayWindow.Art3D.ShowRotationHandle = !value;
                if (value == true)
                {
                    if (!m_rotateSelection)
                    {
                        CancelAllFunctions();
                        if (!ExternalCommand)
                        {
                            Globals.ContextMenuFinishText = "Continue Rotate";
                            Globals.ContextMenuFinishCommand = "Select:ContinueRotate";
                            Globals.ContextMenuCancelText = "Cancel";
                            Globals.ContextMenuCancelCommand = "Select:Cancel";
                        }
                        // Anchors the drag line at the selection center and makes it the rotation
                        // center; XSelctr and YSelctr must have been set by RefreshExtents first,
                        // which ActivateRotateSelected does.
                        displayWindow.Art3D.Store3DMouseStartCoordinates((float)XSelctr, (float)YSelctr, 0.0F);
                        XRotctr = XSelctr;
                        YRotctr = YSelctr;
                        displayWindow.Art3D.DrawDragLine = true;
                        displayWindow.Art3D.m_CurrentView.FreezeCamera = true;
                        displayWindow.Art3D.UpdateDisplay = true;
                    }
                }
                else
                {
                    if (m_rotateSelection)
                    {
                        if (!ExternalCommand)
                        {
                            Globals.ContextMenuFinishText = "Continue Select";
                            Globals.ContextMenuFinishCommand = "Select:ContinueSelect";
                            Globals.ContextMenuCancelText = "Cancel";
                            Globals.ContextMenuCancelCommand = null;
                        }
                        displayWindow.Art3D.ScreenPolyLineSegments = null;
                        displayWindow.Art3D.DrawDragLine = false;
                        if ( Dragging ) {
                            Dragging = false;
                        }
                        displayWindow.Art3D.m_CurrentView.FreezeCamera = false;
                        displayWindow.Art3D.UpdateDisplay = true;
                    }
                }
                m_rotateSelection = value;
            }
        }


		// Currently Dragging an Object
		[Description("Currently Dragging an Object."),
		 Category("Work"),
		 Bindable(true)]
		public bool Dragging
		{
			get
			{
				return m_amDragging;
			}
			set
			{
				m_amDragging = value;
			}
		}

		/// <summary>
		/// Execute sets this around the external STARTMOVING through FINISHROTATION commands, so
		/// the Move and Rotate setters leave the context-menu texts in Globals as they are.
		/// </summary>
		public bool ExternalCommand
		{
			get
			{
				return externalCommand;
			}
			set
			{				
				externalCommand = value;
			}
		}

		/// <summary>
		/// Looks up the parent's public instance methods by name; a name that is not found leaves
		/// its MethodInfo null. It needs MdiParent, so it runs from Load. The view window is
		/// requested as "VIEW" only if none was set, and the handlers are then attached to its
		/// Art3D control; a second call would attach them a second time.
		/// </summary>
		private void GetRefsToExternalFunctions()
		{
			Type formParent = this.MdiParent.GetType();
			_ShowCommandInfo = formParent.GetMethod("ShowCommandInfo", 
				BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
			_AddNewToolbar = formParent.GetMethod("AddNewToolbar", 
				BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
			_AddModulesToolbarButton = formParent.GetMethod("AddModulesToolbarButton", 
				BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
			_Execute = formParent.GetMethod("Execute", 
				BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
			_GetModuleFunction = formParent.GetMethod("GetModuleFunction", 
				BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
			_GetModuleWindow = formParent.GetMethod("GetModuleWindow", 
				BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
			_ActivateModule = formParent.GetMethod("ActivateModule", 
				BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
			_SelectMaterial = formParent.GetMethod("SelectMaterial", 
				BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);

			if( displayWindow == null )
			{
				displayWindow = (FormDisplay)_GetModuleWindow.Invoke(this.MdiParent,
					new object [] {"VIEW"});
			}

			displayWindow.Art3D.MouseDown += 
				new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
			displayWindow.Art3D.MouseMove += 
				new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
			displayWindow.Art3D.MouseUp += 
				new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
			displayWindow.Art3D.KeyDown += new
				KeyEventHandler(OnKeyDown);
			displayWindow.Art3D.KeyUp += new
				KeyEventHandler(OnKeyUp);
		}

		/// <summary>
		/// Checks the module button, which raises CheckedChanged and installs the context items,
		/// then passes the button to the parent's ActivateModule.
		/// </summary>
		private void ActivateThisModule()
		{
			if( !buttonSelect.Checked )
				buttonSelect.Checked = true;
			_ActivateModule.Invoke(this.MdiParent, new object[] {buttonSelect});
		}

		/// <summary>
		/// Records the last key pressed for the mouse handlers and Execute; 16 is Shift and 17 is
		/// Ctrl.
		/// </summary>
		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			if( buttonSelect.Checked )
			{
				isKeyDown = true;
				keyValue = e.KeyValue;
				// Ctrl during a move drag swaps to copy by writing the fields directly. The
				// setters are bypassed, so the drag, its preview and the frozen camera carry on
				// unchanged.
				if (( MoveSelection == true ) && ( Dragging == true ) && (keyValue == 17))
				{
					displayWindow.Art3D.Cursor = copySelectionCursor;
					m_moveSelection = false;
					m_copySelection = true;
					Globals.ContextMenuFinishText = "Continue Copy";
					Globals.ContextMenuFinishCommand = "Select:ContinueCopy";
					Globals.ContextMenuCancelText = "Cancel";
					Globals.ContextMenuCancelCommand = "Select:Cancel";
				}
				// Shift with no transform active shows the add-to-selection cursor; Execute reads
				// the same keyValue later to add to the selection instead of replacing it.
				if( keyValue == 16 && (MoveSelection == false 
											&& CopySelection == false
                                            && RotateSelection == false))
				{
					displayWindow.Art3D.Cursor = addtoSelectionCursor;
				}
			}
		}

		/// <summary>
		/// Undoes what OnKeyDown set. isKeyDown and keyValue return to their idle values on any key
		/// release, whichever key it was.
		/// </summary>
		private void OnKeyUp(object sender, KeyEventArgs e)
		{
			if( buttonSelect.Checked ) 
			{
				isKeyDown = false;
				keyValue = 0;
				// Releasing Ctrl during a copy drag goes back to a move, again through the fields
				// so the drag is not interrupted.
				if (( CopySelection == true ) && ( Dragging == true ) && (e.KeyValue == 17))
				{
					displayWindow.Art3D.Cursor = System.Windows.Forms.Cursors.SizeAll;
					m_moveSelection = true;
					Globals.ContextMenuFinishText = "Continue Move";
					Globals.ContextMenuFinishCommand = "Select:ContinueMove";
					Globals.ContextMenuCancelText = "Cancel";
					Globals.ContextMenuCancelCommand = "Select:Cancel";
					m_copySelection = false;
				}
				// Releasing Shift outside any transform restores the default cursor.
				if( e.KeyValue == 16 && (MoveSelection == false 
											&& CopySelection == false
                                            && RotateSelection == false ))
				{
					displayWindow.Art3D.Cursor = System.Windows.Forms.Cursors.Default;
				}
			}
		}

		/// <summary>
		/// Left press starts a gesture and right press prepares the context items. In both cases
		/// nothing happens unless the module button is checked.
		/// </summary>
		private void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if( buttonSelect.Checked )
			{
				int x = e.X;
				int y = e.Y;

				if ( e.Button == MouseButtons.Left )
				{
                    // While a mode is already active the drag was armed earlier, so the press only
                    // sets the matching cursor.
                    if (RotateSelection)
                    {
                        displayWindow.Art3D.Cursor = rotateCursor;
                    }
                    else if (MoveSelection)
                    {
                        displayWindow.Art3D.Cursor = System.Windows.Forms.Cursors.SizeAll;
                    }
                    else if (CopySelection)
                    {
                        displayWindow.Art3D.Cursor = copySelectionCursor;
                    }
					else
					{
						// Idle press: both modes are cleared before hit testing, so any leftover
						// move or copy state runs its teardown.
						MoveSelection = false;
                        CopySelection = false;
                        // With Shift held both hit tests are skipped, so a Shift-click on the
                        // selection box extends the selection instead of grabbing it. Node 9 leads
                        // to rotation and node 2 to a move.
                        if ((displayWindow.Art3D.IntersectsSelectionNode(9, new System.Drawing.Point(e.X, e.Y)))
                           && (isKeyDown == false || keyValue != 16))
                        {
                            // Rotation is tried only when a selection box exists; the method
                            // returns in both cases, so a press on node 9 never starts a drag box.
                            if (!(XSelMin == 0.0 && YSelMin == 0.0 && XSelMax == 0.0 && YSelMax == 0.0))
                            {
                                if (!m_pdataSet.IsSelectionValidForOperation(EntityOperationType.Rotate))
                                {
                                    IsInvalidOperation = true;
                                }
                                else
                                {
                                    StartRotation(x, y);
                                }
                            }
                            return;
                        }
                        else if ((displayWindow.Art3D.IntersectsSelectionNode(2, new System.Drawing.Point(e.X, e.Y)))
                            && (isKeyDown == false || keyValue != 16))
						{
							// If the data set refuses a move, the padlock shows and the handler
							// returns; the matching mouse up clears it.
							if (!m_pdataSet.IsSelectionValidForOperation(EntityOperationType.Move))
							{
								IsInvalidOperation = true;
								return;
							}
							else
							{
                                StartMoveSelection(x, y);
							}
						}
						else{
							MoveSelection = false;
						}
						// With Shift held, a press never ends in move mode here, so it continues
						// as a selection gesture.
						if (( MoveSelection == true ) && (isKeyDown == true) && (keyValue == 16))
						{
							MoveSelection = false;					
						}

						// All screen positions start at the press point, so a release at the same
						// point is later seen as a click with no movement.
						mouseAction = "MOUSEDOWN";
						xMouseStart = Convert.ToDouble(e.X);
						yMouseStart = Convert.ToDouble(e.Y);
						xMouseCurrent = xMouseStart;
						yMouseCurrent = yMouseStart;
						xMouseEnd = xMouseStart;
						yMouseEnd = yMouseStart;
						xMousePrevious = xMouseStart;
						yMousePrevious = yMouseStart;

						ArtControlLibrary.DisplayComponent.DXDisplay.MousePoint startPoint;
						startPoint.screenX = (float)x;
						startPoint.screenY = (float)y;
						// Repeats the anchor setup of StartMoveSelection for the press that
						// started the move.
						if (MoveSelection == true)
						{
							Dragging = true;
							ArtControlLibrary.DisplayComponent.DXDisplay.VectorPair mousePoint = 
								displayWindow.Art3D.ConvertMouseCoordinates(startPoint);
							xMousePrevious3D = mousePoint.xreal;
							yMousePrevious3D = mousePoint.yreal;
							zMousePrevious3D = mousePoint.zreal;
							displayWindow.Art3D.Store3DMouseStartCoordinates(startPoint);
							displayWindow.Art3D.DrawDragLine = true;
							displayWindow.Art3D.UpdateDisplay = true;
						}
						else
						{
							// Without a move, the press anchors a rubber-band box drawn by the
							// display; the release sends its extent as a WINDOW or FROMPOINT
							// command.
							displayWindow.Art3D.Store3DMouseStartCoordinates(startPoint);
							displayWindow.Art3D.DrawDragBox = true;
						}
					}
				}
				else if( e.Button == MouseButtons.Right )
				{
					// hasAtLeastOneLayer is set true here and never changed, so Move to Layer is
					// enabled whenever no transform is in progress.
					bool hasAtLeastOneEntry = false;
					bool hasAtLeastOneLayer = true;
					if ( m_pdataSet.SelectedCount > 0 )
					{

						// The Move to Sheet submenu is rebuilt on each right click, with one entry
						// per work sheet other than the current one. Each entry's click handler
						// reads the sheet number back from its text.
						Globals.ClearDropDownContextMenuItems(moveToSheetToolStripMenuItem);
						foreach (KeyValuePair<int, string> sheet in Globals.GetWorkSheetEntries())
						{
							if (sheet.Key != Globals.WorkSheet)
							{
								ToolStripMenuItem menuItem = new ToolStripMenuItem();
								menuItem.Text = sheet.Value;
								menuItem.Click += new EventHandler(sheetDropDownMenuItem_Click);
								Globals.AddDropDownContextMenuItem(moveToSheetToolStripMenuItem, menuItem);
								hasAtLeastOneEntry = true;
							}
						}
					}
                    // Move to Sheet needs at least one other sheet and no move, copy or rotation
                    // in progress.
                    bool enableMoveToSheet = false;
					if((hasAtLeastOneEntry)
						&& !MoveSelection && !CopySelection && !RotateSelection)
					{
                        enableMoveToSheet = true;
					}
					Globals.EnableContextMenuItem(moveToSheetToolStripMenuItem, enableMoveToSheet);
                    bool enableMoveToLayer = false;
                    if ((hasAtLeastOneLayer)
                        && !MoveSelection && !CopySelection && !RotateSelection)
                    {
                        enableMoveToLayer = true;
                    }
                    Globals.EnableContextMenuItem(moveToLayerToolStripMenuItem, enableMoveToLayer);
                    // Invert Shapes is enabled whenever at least one entity is selected, even
                    // during a transform.
                    Globals.EnableContextMenuItem(negateShapesToolStripMenuItem, (m_pdataSet.SelectedCount > 0));
                }
			}
		}
		/// <summary>
		/// Enters move mode and anchors the drag at screen (x,y) and at its world position;
		/// FinishMoving later subtracts that world anchor from the release point. OnMouseDown and
		/// the external STARTMOVING command both use it.
		/// </summary>
		private void StartMoveSelection(int x, int y)
        {
            MoveSelection = true;
            xMouseStart = Convert.ToDouble(x);
            yMouseStart = Convert.ToDouble(y);
            xMouseCurrent = xMouseStart;
            yMouseCurrent = yMouseStart;
            xMouseEnd = xMouseStart;
            yMouseEnd = yMouseStart;
            xMousePrevious = xMouseStart;
            yMousePrevious = yMouseStart;
            ArtControlLibrary.DisplayComponent.DXDisplay.MousePoint startPoint;
            startPoint.screenX = (float)x;
            startPoint.screenY = (float)y;
            Dragging = true;
            ArtControlLibrary.DisplayComponent.DXDisplay.VectorPair mousePoint =
                displayWindow.Art3D.ConvertMouseCoordinates(startPoint);
            xMousePrevious3D = mousePoint.xreal;
            yMousePrevious3D = mousePoint.yreal;
            zMousePrevious3D = mousePoint.zreal;
            displayWindow.Art3D.Store3DMouseStartCoordinates(startPoint);
            displayWindow.Art3D.DrawDragLine = true;
            displayWindow.Art3D.UpdateDisplay = true;
        }

        /// <summary>
        /// ActivateRotateSelected enters rotation mode and builds the box first; if that fails
        /// because nothing is selected, no drag starts.
        /// </summary>
        private void StartRotation(int x, int y)
        {
            if (ActivateRotateSelected())
            {
                ArtControlLibrary.DisplayComponent.DXDisplay.VectorPair center = new ArtControlLibrary.DisplayComponent.DXDisplay.VectorPair();
                center.xreal = x;
                center.yreal = y;
                ArtControlLibrary.DisplayComponent.DXDisplay.VectorPair centerOnScreen = displayWindow.Art3D.ConvertToMouseCoordinates(center);
                double dx = centerOnScreen.xreal - x;
                double dy = centerOnScreen.yreal - y;
                // The press coordinates, run through ConvertToMouseCoordinates, are compared with
                // the raw press point. The drag starts only when the squared distance exceeds 4;
                // for example a difference of (1,2) gives 5.
                if (dx * dx + dy * dy > 4)
                {
                    ArtControlLibrary.DisplayComponent.DXDisplay.MousePoint startPoint;
                    startPoint.screenX = x;
                    startPoint.screenY = y;

                    ArtControlLibrary.DisplayComponent.DXDisplay.VectorPair mousePoint =
                        displayWindow.Art3D.ConvertMouseCoordinates(startPoint);
                    xMouseStart3D = mousePoint.xreal;
                    yMouseStart3D = mousePoint.yreal;
                    zMouseStart3D = mousePoint.zreal;

                    Dragging = true;
                    Angle = 0;
                    // The world press point becomes the angle reference for RotationMoving. The
                    // five stored corners, the last repeating the first, are copied into the
                    // preview polyline at z 0.
                    List<double[]> dragPolyLineSegments = new List<double[]>();
                    double[] polyLinePoints = new double[3];
                    polyLinePoints[0] = rotationBoxPoints[0, 0];
                    polyLinePoints[1] = rotationBoxPoints[0, 1];
                    polyLinePoints[2] = 0.0;
                    dragPolyLineSegments.Add(polyLinePoints);
                    polyLinePoints = new double[3];
                    polyLinePoints[0] = rotationBoxPoints[1, 0];
                    polyLinePoints[1] = rotationBoxPoints[1, 1];
                    polyLinePoints[2] = 0.0;
                    dragPolyLineSegments.Add(polyLinePoints);
                    polyLinePoints = new double[3];
                    polyLinePoints[0] = rotationBoxPoints[2, 0];
                    polyLinePoints[1] = rotationBoxPoints[2, 1];
                    polyLinePoints[2] = 0.0;
                    dragPolyLineSegments.Add(polyLinePoints);
                    polyLinePoints = new double[3];
                    polyLinePoints[0] = rotationBoxPoints[3, 0];
                    polyLinePoints[1] = rotationBoxPoints[3, 1];
                    polyLinePoints[2] = 0.0;
                    dragPolyLineSegments.Add(polyLinePoints);
                    polyLinePoints = new double[3];
                    polyLinePoints[0] = rotationBoxPoints[4, 0];
                    polyLinePoints[1] = rotationBoxPoints[4, 1];
                    polyLinePoints[2] = 0.0;
                    dragPolyLineSegments.Add(polyLinePoints);
                    displayWindow.Art3D.ScreenPolyLineSegments = dragPolyLineSegments;
                    displayWindow.Art3D.ShowCutOrderPath = true;
                    displayWindow.Art3D.UpdateDisplay = true;
                }
            }
        }

		/// <summary>
		/// Moves every selected entity to the sheet named by the clicked item. The text must split
		/// on spaces into exactly two words with a number second: a two-word text ending in 3 moves
		/// entities to sheet 3, and any other word count does nothing.
		/// </summary>
		private void sheetDropDownMenuItem_Click(object sender, EventArgs e)
		{
			if (m_pdataSet.IsSelectionValidForOperation
				(EntityOperationType.ChangeSheetNumber, true, "Move to Sheet"))
			{
				IEnumerator<Entity> iter;
				iter = m_pdataSet.Selection.GetEnumerator();
				string[] strBrkt;
				strBrkt = ((ToolStripMenuItem)sender).Text.Split(new char[] {' '});
				if (strBrkt.Length == 2)
				{
					int sheetNumber = Convert.ToInt32(strBrkt[1]);
					// All sheet changes happen inside one undo bracket. The selection is then
					// cleared and the box refreshed.
					m_pdataSet.EnableMutipleUndo();
					while (iter.MoveNext())
					{
						m_pdataSet.SetSheetNumber(iter.Current, sheetNumber);
					}
					m_pdataSet.DisableMutipleUndo();
					SelectNone();
					RefreshSelection();
				}
			}
		}

		/// <summary>
		/// Sets cursor feedback first, then updates any drag in progress.
		/// </summary>
		private void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if ( buttonSelect.Checked )
			{
				// A gesture whose press was refused shows the padlock until release, with no
				// feedback and no drag.
				if (IsInvalidOperation == true)
				{
					return;
				}
				if( isKeyDown == true && keyValue == 16 && MoveSelection == false 
					&& CopySelection == false
                    && RotateSelection == false)
				{
					displayWindow.Art3D.Cursor = addtoSelectionCursor;
				}
				else if ((XSelMin != 0.0 || YSelMin != 0.0 || XSelMax != 0.0 || YSelMax != 0.0))
				{
					// With a selection box present, the cursor shows what a press here would
					// start: a move on node 2, a rotation on node 9, and otherwise nothing.
					if( displayWindow.Art3D.IntersectsSelectionNode(2, new System.Drawing.Point(e.X, e.Y)) == true ) 
					{
						displayWindow.Art3D.Cursor = System.Windows.Forms.Cursors.SizeAll;
                    }
                    else if (displayWindow.Art3D.IntersectsSelectionNode(9, new System.Drawing.Point(e.X, e.Y)) == true)
                    {
                        displayWindow.Art3D.Cursor = rotateCursor;
                    }
                    else
					{
						displayWindow.Art3D.Cursor = System.Windows.Forms.Cursors.Default;
					}

				}
				// With the left button down, a rotation or move/copy drag updates its preview; a
				// plain rubber-band drag only asks for a redraw.
				if( e.Button == MouseButtons.Left)
				{
                    if (RotateSelection == true)
                    {
                        if (Dragging)
                        {
                            int x = e.X;
                            int y = e.Y;

                            RotationMoving(x, y);
                        }
                    }
                    else if (MoveSelection == true || CopySelection == true )
                    {
                        if (Dragging) 
					        {
						        int x = e.X;
						        int y = e.Y;

						        MoveSelectionMoving(x, y);
					        }
				    }
				    else
				    {
					    displayWindow.Art3D.UpdateDisplay = true;
				    }
				}
			}
		}

        /// <summary>
        /// Previews the selection rectangle shifted by the world distance from the drag anchor to
        /// the pointer. For example XSelMin 0 and XSelMax 10 with a pointer move of +5 in x give a
        /// preview spanning 5 to 15. The stored bounds stay unchanged until the move is committed.
        /// </summary>
        private void MoveSelectionMoving(int x, int y)
        {
            if (MoveSelection == true)
            {
                displayWindow.Art3D.Cursor = System.Windows.Forms.Cursors.SizeAll;
            }
            else
            {
                displayWindow.Art3D.Cursor = copySelectionCursor;
            }

            xMouseCurrent = Convert.ToDouble(x);
            yMouseCurrent = Convert.ToDouble(y);
            xMouseEnd = xMouseCurrent;
            yMouseEnd = yMouseCurrent;

            ArtControlLibrary.DisplayComponent.DXDisplay.MousePoint currentPoint;
            currentPoint.screenX = (float)xMouseCurrent;
            currentPoint.screenY = (float)yMouseCurrent;
            ArtControlLibrary.DisplayComponent.DXDisplay.VectorPair mousePoint =
                displayWindow.Art3D.ConvertMouseCoordinates(currentPoint);
            xMouseCurrent3D = mousePoint.xreal;
            yMouseCurrent3D = mousePoint.yreal;
            zMouseCurrent3D = mousePoint.zreal;


            // Entries: the first corner once, the next three corners twice each, then the first
            // corner again, eight in all, each at z 0.
            List<double[]> dragPolyLineSegments = new List<double[]>();
            double[] polyLinePoints = new double[3];
            polyLinePoints[0] = XSelMin + (xMouseCurrent3D - xMousePrevious3D);
            polyLinePoints[1] = YSelMin + (yMouseCurrent3D - yMousePrevious3D);
            polyLinePoints[2] = 0.0;
            dragPolyLineSegments.Add(polyLinePoints);
            polyLinePoints = new double[3];
            polyLinePoints[0] = XSelMax + (xMouseCurrent3D - xMousePrevious3D);
            polyLinePoints[1] = YSelMin + (yMouseCurrent3D - yMousePrevious3D);
            polyLinePoints[2] = 0.0;
            dragPolyLineSegments.Add(polyLinePoints);
            dragPolyLineSegments.Add(polyLinePoints);
            polyLinePoints = new double[3];
            polyLinePoints[0] = XSelMax + (xMouseCurrent3D - xMousePrevious3D);
            polyLinePoints[1] = YSelMax + (yMouseCurrent3D - yMousePrevious3D);
            polyLinePoints[2] = 0.0;
            dragPolyLineSegments.Add(polyLinePoints);
            dragPolyLineSegments.Add(polyLinePoints);
            polyLinePoints = new double[3];
            polyLinePoints[0] = XSelMin + (xMouseCurrent3D - xMousePrevious3D);
            polyLinePoints[1] = YSelMax + (yMouseCurrent3D - yMousePrevious3D);
            polyLinePoints[2] = 0.0;
            dragPolyLineSegments.Add(polyLinePoints);
            dragPolyLineSegments.Add(polyLinePoints);
            dragPolyLineSegments.Add(dragPolyLineSegments[0]);
            displayWindow.Art3D.ScreenPolyLineSegments = dragPolyLineSegments;
            displayWindow.Art3D.ShowCutOrderPath = true;

            displayWindow.Art3D.UpdateDisplay = true;
        }

        /// <summary>
        /// Previews the rotation. The angle is measured at the rotation center, from the world
        /// point where the drag started to the current world point.
        /// </summary>
        private void RotationMoving(int x, int y)
        {
            ArtControlLibrary.DisplayComponent.DXDisplay.MousePoint startPoint;
            startPoint.screenX = x;
            startPoint.screenY = y;

            displayWindow.Art3D.Cursor = this.rotateCursor;

            ArtControlLibrary.DisplayComponent.DXDisplay.VectorPair mousePoint = displayWindow.Art3D.ConvertMouseCoordinates(startPoint);

            // The world point is compared with the raw screen coordinates, and the preview is
            // recomputed only when their squared difference exceeds 4.
            double dx = mousePoint.xreal - x;
            double dy = mousePoint.yreal - y;
            if (dx * dx + dy * dy > 4)
            {
                Angle = DPoint2D.AngleRadians(new DPoint2D(xMouseStart3D, yMouseStart3D),
                    new DPoint2D(XRotctr, YRotctr),
                    new DPoint2D(mousePoint.xreal, mousePoint.yreal));


                List<double[]> dragPolyLineSegments = new List<double[]>();
                // Each corner is turned about the center by adding Angle to its polar angle at the
                // same radius: center (0,0), corner (2,0) and Angle π/2 give (0,2).
                // rotationBoxPoints itself stays unchanged; FinishRotation copies the preview
                // back.
                for (int i = 0; i < rotationBoxPoints.GetLength(0); i++)
                {
                    double[] polyLinePoints = new double[] { 0.0, 0.0, 0.0 };
                    dx = rotationBoxPoints[i, 0] - XRotctr;
                    dy = rotationBoxPoints[i, 1] - YRotctr;
                    double angle = Angle + Math.Atan2(dy, dx);
                    double radius = Math.Sqrt(dx * dx + dy * dy);

                    polyLinePoints[0] = XRotctr + Math.Cos(angle) * radius;
                    polyLinePoints[1] = YRotctr + Math.Sin(angle) * radius;
                    dragPolyLineSegments.Add(polyLinePoints);
                }

                displayWindow.Art3D.ScreenPolyLineSegments = dragPolyLineSegments;
                displayWindow.Art3D.ShowCutOrderPath = true;
                displayWindow.Art3D.UpdateDisplay = true;
            }
        }

		/// <summary>
		/// A left release ends the gesture. A padlocked gesture is only cleared, a rotation drag is
		/// committed, and a move or copy drag is committed unless the pointer never moved. Any
		/// other release goes to Execute as FROMPOINT for a click or WINDOW for a drag, in screen
		/// pixels with three decimals.
		/// </summary>
		private void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if( buttonSelect.Checked )
			{
				if( e.Button == MouseButtons.Left)
				{
					// Clearing the flag restores the cursor saved at the refused press; nothing
					// else happens for this gesture.
					if (IsInvalidOperation == true)
					{
						IsInvalidOperation = false;
						return;
					}
					string cmd = "";

					mouseAction = "MOUSEUP";
										
					xMouseEnd = Convert.ToDouble(e.X);
					yMouseEnd = Convert.ToDouble(e.Y);
					xMouseCurrent = xMouseEnd;
					yMouseCurrent = yMouseEnd;

                    if (RotateSelection == true)
                    {
                        if (Dragging == true)
                        {
                            displayWindow.Art3D.Cursor = System.Windows.Forms.Cursors.Default;
                            Dragging = false;
                            FinishRotation();
                        }
                    }
                    else
                    {
                        // A release at the press point turns off move and copy, so clicking the
                        // move handle without dragging commits nothing and falls through to a
                        // point selection.
                        if ((this.xMouseStart == this.xMouseEnd && this.yMouseStart == this.yMouseEnd))
						{
							MoveSelection = false;
							CopySelection = false;
						}
						// Both modes are switched off after the commit; FinishMoving does not do
						// this itself.
						if ((MoveSelection == true || CopySelection == true ) )
						{
							if (Dragging == true)
							{
								displayWindow.Art3D.Cursor = System.Windows.Forms.Cursors.Default;
								FinishMoving();
							}
							MoveSelection = false;
							CopySelection = false;
						}
						else
						{
							// The camera stays frozen while the selection command runs and is
							// released right after.
							displayWindow.Art3D.m_CurrentView.FreezeCamera = true;
							if (this.xMouseStart == this.xMouseEnd && this.yMouseStart == this.yMouseEnd)
							{
								displayWindow.Art3D.DrawDragBox = false;
								cmd = string.Format("FROMPOINT {0:F3},{1:F3}\r\n", xMouseStart, yMouseStart);
							}
							else
							{
								// For example, press (10,20) and release (110,70) give "WINDOW
								// 10.000,20.000,110.000," followed by "70.000" and CR LF.
								cmd = string.Format("WINDOW {0:F3},{1:F3},{2:F3},", xMouseStart, yMouseStart, xMouseEnd);
								cmd += string.Format("{0:F3}\r\n", yMouseEnd);
							}
							Execute(cmd);
							displayWindow.Art3D.m_CurrentView.FreezeCamera = false;
						}
					}
				}
			}
		}

        /// <summary>
        /// Converts the release point to world coordinates and sends the difference from the anchor
        /// to the parent's Execute. Anchor (1,2,0) and release (4,6,0) give "TRANSFORM:MOVE
        /// 3.000,4.000,0.000", or TRANSFORM:COPY when the copy flag is on. Dragging ends here, but
        /// the mode flags are left for the caller to clear.
        /// </summary>
        private void FinishMoving()
        {
            Dragging = false;

            ArtControlLibrary.DisplayComponent.DXDisplay.MousePoint currentPoint;
            currentPoint.screenX = (float)xMouseCurrent;
            currentPoint.screenY = (float)yMouseCurrent;
            ArtControlLibrary.DisplayComponent.DXDisplay.VectorPair mousePoint =
                displayWindow.Art3D.ConvertMouseCoordinates(currentPoint);
            xMouseCurrent3D = mousePoint.xreal;
            yMouseCurrent3D = mousePoint.yreal;
            zMouseCurrent3D = mousePoint.zreal;

            // Display updates are suspended around the command and the undo bracket, then the drag
            // line and preview are switched off and one redraw is requested.
            displayWindow.Art3D.SuspendDisplayUpdate = true;

            object[] ActiveFormArgs = new object[1];
            m_pdataSet.EnableMutipleUndo();
            if (MoveSelection == true)
            {
                ActiveFormArgs[0] = string.Format("TRANSFORM:MOVE {0:F3},{1:F3},{2:F3}\r\n",
                                                    (xMouseCurrent3D - xMousePrevious3D),
                                                    (yMouseCurrent3D - yMousePrevious3D),
                                                    (zMouseCurrent3D - zMousePrevious3D)
                                                    );
            }
            else
            {
                ActiveFormArgs[0] = string.Format("TRANSFORM:COPY {0:F3},{1:F3},{2:F3}\r\n",
                                                    (xMouseCurrent3D - xMousePrevious3D),
                                                    (yMouseCurrent3D - yMousePrevious3D),
                                                    (zMouseCurrent3D - zMousePrevious3D)
                                                    );
            }

            _Execute.Invoke(this.MdiParent, ActiveFormArgs);
            m_pdataSet.DisableMutipleUndo();

            displayWindow.Art3D.SuspendDisplayUpdate = false;
            displayWindow.Art3D.DrawDragLine = false;
            displayWindow.Art3D.ShowCutOrderPath = false;
            displayWindow.Art3D.UpdateDisplay = true;
        }

        /// <summary>
        /// Commits a rotation and always leaves rotation mode afterwards. With a zero angle no
        /// command is sent, so a rotation click that never moved leaves the data as it was.
        /// </summary>
        private void FinishRotation()
        {
            // The angle goes out in degrees: Angle π/2 about center (5,5) sends "TRANSFORM:ROTATE
            // 5.000,5.000,90.000".
            if (Angle != 0.0)
            {
                object[] ActiveFormArgs = new object[1];
                m_pdataSet.EnableMutipleUndo();
                ActiveFormArgs[0] = string.Format("TRANSFORM:ROTATE {0:F3},{1:F3},{2:F3}\r\n",
                                                    XRotctr,
                                                    YRotctr,
                                                    (Angle * 180.0 / Math.PI)
                                                    );
                _Execute.Invoke(this.MdiParent, ActiveFormArgs);
                m_pdataSet.DisableMutipleUndo();
                // Reads the first five preview entries, which RotationMoving fills one per corner,
                // so the stored box follows the rotation and the next rotation starts from the
                // turned outline. The extents are then read again from the data.
                List<double[]> dragPolyLineSegments = displayWindow.Art3D.ScreenPolyLineSegments;
                this.rotationBoxPoints[0, 0] = dragPolyLineSegments[0][0];
                this.rotationBoxPoints[0, 1] = dragPolyLineSegments[0][1];
                this.rotationBoxPoints[1, 0] = dragPolyLineSegments[1][0];
                this.rotationBoxPoints[1, 1] = dragPolyLineSegments[1][1];
                this.rotationBoxPoints[2, 0] = dragPolyLineSegments[2][0];
                this.rotationBoxPoints[2, 1] = dragPolyLineSegments[2][1];
                this.rotationBoxPoints[3, 0] = dragPolyLineSegments[3][0];
                this.rotationBoxPoints[3, 1] = dragPolyLineSegments[3][1];
                this.rotationBoxPoints[4, 0] = dragPolyLineSegments[4][0];
                this.rotationBoxPoints[4, 1] = dragPolyLineSegments[4][1];
                displayWindow.Art3D.ShowCutOrderPath = false;
                RefreshExtents();
                displayWindow.Art3D.UpdateDisplay = true;
            }

            // Turning rotation off also clears the preview polyline and drag line and shows the
            // handle again; the lines after it repeat that cleanup.
            RotateSelection = false;
            displayWindow.Art3D.ScreenPolyLineSegments = null;
            displayWindow.Art3D.DrawDragLine = false;
            if ( Dragging )
            {
                Dragging = false;
            }
            displayWindow.Art3D.m_CurrentView.FreezeCamera = false;
            displayWindow.Art3D.UpdateDisplay = true;
        }

        /// <summary>
        /// Unions the bounds of all selected entities into X/Y/Z minimum and maximum and their
        /// midpoints. The first entity's bounds are copied into a new Bounds before combining. An
        /// empty selection or a null data set leaves every value unchanged. For example, x spans
        /// 0..4 and 6..10 give XSelMin 0, XSelMax 10 and XSelctr 5.
        /// </summary>
        private void RefreshExtents()
        {
            if (m_pdataSet == null)
            {
                return;
            }
            Bounds nodeBounds = null;
            foreach (Entity entity in m_pdataSet.Selection)
            {
                if (nodeBounds != null)
                {
                    nodeBounds = nodeBounds.Combine(entity.Bounds);
                }
                else
                {
                    nodeBounds = new Bounds(entity.Bounds);
                }
            }
            // Only this method sets the center fields that RotateSelection uses as the rotation
            // center.
            if (nodeBounds != null)
            {
                XSelMin = nodeBounds.XMin;
                XSelMax = nodeBounds.XMax;
                XSelctr = (XSelMin + XSelMax) / 2.0;
                YSelMin = nodeBounds.YMin;
                YSelMax = nodeBounds.YMax;
                YSelctr = (YSelMin + YSelMax) / 2.0;
                ZSelMin = nodeBounds.ZMin;
                ZSelMax = nodeBounds.ZMax;
                ZSelctr = (ZSelMin + ZSelMax) / 2.0;
            }
        }


        /// <summary>
        /// Returns whether rotation mode is on afterwards. From idle it needs at least one selected
        /// entity; with none it returns false and changes nothing.
        /// </summary>
        private bool ActivateRotateSelected()
        {
            if (RotateSelection == false)
            {
                if (m_pdataSet != null && m_pdataSet.SelectedCount > 0)
                {
                    this.RefreshExtents();

                    // Stores the bounding box as a closed outline of five corners: min/min,
                    // min/max, max/max, max/min and back to min/min.
                    rotationBoxPoints = new double[5, 2];
                    rotationBoxPoints[0, 0] = XSelMin;
                    rotationBoxPoints[0, 1] = YSelMin;
                    rotationBoxPoints[1, 0] = XSelMin;
                    rotationBoxPoints[1, 1] = YSelMax;
                    rotationBoxPoints[2, 0] = XSelMax;
                    rotationBoxPoints[2, 1] = YSelMax;
                    rotationBoxPoints[3, 0] = XSelMax;
                    rotationBoxPoints[3, 1] = YSelMin;
                    rotationBoxPoints[4, 0] = XSelMin;
                    rotationBoxPoints[4, 1] = YSelMin;

                    RotateSelection = true;
                }
            }
            else
            {
                // Rotation is already on: the drag line is anchored again at the existing center,
                // and the stored box, which may already be turned, is kept.
                displayWindow.Art3D.Store3DMouseStartCoordinates((float)XRotctr, (float)YRotctr, 0.0F);
                displayWindow.Art3D.DrawDragLine = true;
                displayWindow.Art3D.m_CurrentView.FreezeCamera = true;
                displayWindow.Art3D.UpdateDisplay = true;
            }
            return RotateSelection;
        }

        /// <summary>
        /// The order matters: the parent method lookups must come before the toolbar calls that
        /// invoke them. The button's Tag is set to this form, and the sheet list opens with sheet 1
        /// selected.
        /// </summary>
        private void FormSelect_Load(object sender, EventArgs e)
		{
			buttonSelect.Tag = this;
			GetRefsToExternalFunctions();
			AddModuleToolbarButton();
			CreateToolbars();
			UpdateSheetComboBox(1);
        }

		/// <summary>
		/// Hands the selection, sheet and layer strips to the parent's AddNewToolbar in that order.
		/// </summary>
		private void CreateToolbars()
		{
			_AddNewToolbar.Invoke(this.MdiParent, new object[] {selectToolbar});
			_AddNewToolbar.Invoke(this.MdiParent, new object[] {sheetToolStrip});
			_AddNewToolbar.Invoke(this.MdiParent, new object[] {layerToolStrip});
		}

		private void AddModuleToolbarButton()
		{
			_AddModulesToolbarButton.Invoke(this.MdiParent, 
				new object [] { modulesToolbar });
		}

		public void Execute(string cmd)
		{
			if (cmd.Length > 0)
			{
				string restOfCommand;
				string function;
				string[] p;

				// DataTools.Methods.ProcessCommand splits the text into the function name and
				// parameter strings; the parameters are appended to any left from earlier calls.
				DataTools.Methods.ProcessCommand(cmd, out restOfCommand, out function, out p);
				for (int i = 0; i < p.Length; i++)
				{
					@params.Add(p[i]);
				}

				// The name is upper-cased and trimmed, so mixed case matches. An empty name or a
				// mouse-event name falls back to activeFunction, so a line carrying only values
				// continues the last unfinished command.
				function = function.ToUpper();
				function = function.Trim();
				if (function.Length == 0)
				{
					function = activeFunction;
				}
				else
				{
					if (string.Compare(function, "MOUSEDOWN") == 0)
					{
						function = activeFunction;
					}
					else if (string.Compare(function, "MOUSEUP") == 0)
					{
						function = activeFunction;
					}
					else if (string.Compare(function, "MOUSEMOVE") == 0)
					{
						function = activeFunction;
					}
				}

				// Each branch returns when it matches; a name that matches none only clears
				// @params.
				if (string.Compare(function, "REFRESHSELECTION") == 0)
				{
					RefreshSelection();
					displayWindow.Art3D.UpdateDisplay = true;
					@params.Clear();
					return;
				}

				// The entity-id branches act only when this call yielded exactly one parameter;
				// for example 42 selects entity 42 alone, while two values do nothing.
				if (string.Compare(function, "ENTITYID") == 0)
				{
					if (p.Length == 1)
					{
						int id = Convert.ToInt32(p[0]);
						SelectEntityID(id);
						displayWindow.Art3D.UpdateDisplay = true;
					}
					@params.Clear();
					return;
				}

				if (string.Compare(function, "ADDENTITYID") == 0)
				{
					if (p.Length == 1)
					{
						int id = Convert.ToInt32(p[0]);
						SelectAddEntityID(id);
						displayWindow.Art3D.UpdateDisplay = true;
					}
					@params.Clear();
					return;
				}

				if (string.Compare(function, "SUBTRACTENTITYID") == 0)
				{
					if (p.Length == 1)
					{
						int id = Convert.ToInt32(p[0]);
						SelectSubtractEntityID(id);
						displayWindow.Art3D.UpdateDisplay = true;
					}
					@params.Clear();
					return;
				}

				if (string.Compare(function, "BYLAYER") == 0)
				{
					if (p.Length == 1)
					{
						string layer = p[0];
						mouseAction = "";
						SelectByLayer(layer);
						displayWindow.Art3D.UpdateDisplay = true;
					}
					@params.Clear();
					return;
				}

				// ALL and NONE leave clearing @params to SelectAll and SelectNone.
				if (string.Compare(function, "ALL") == 0)
				{
					SelectAll();
					mouseAction = "";
					displayWindow.Art3D.UpdateDisplay = true;
					return;
				}

				// Negates the selection without the undo bracket that
				// negateShapesToolStripMenuItem_Click puts around the same call.
				if (string.Compare(function, "INVERTSHAPES") == 0)
				{
					InvertShapes();
					displayWindow.Art3D.UpdateDisplay = true;
					return;
				}

				// Besides unselecting, NONE zeroes the X/Y bounds so the mouse handlers see no
				// selection box.
				if (string.Compare(function, "NONE") == 0)
				{
					object[] args = new object[] {"SELECT:NONE\r\n"};
					_ShowCommandInfo.Invoke(this.MdiParent, args);
					SelectNone();
					mouseAction = "";
					XSelMin = 0.0;
					XSelMax = 0.0;
					YSelMin = 0.0;
					YSelMax = 0.0;
					displayWindow.Art3D.UpdateDisplay = true;
					return;
				}

				// With Shift held, point and window selection add to the current selection instead
				// of replacing it.
				if (string.Compare(function, "FROMPOINT") == 0)
				{
					bool modifySelection = false;
					if (isKeyDown == true)
					{
						if (keyValue == 16) // shift
						{
							modifySelection = true;
						}
					}
					// Needs at least two values, parsed with double.Parse as screen coordinates.
					// Fewer values leave the selection as it was.
					if (p.Length >= 2)
					{
						SelectFromPoint(modifySelection, double.Parse(p[0]), double.Parse(p[1]));
					}
					mouseAction = "";
					displayWindow.Art3D.UpdateDisplay = true;
					return;
				}

				// WINDOW does not clear @params itself, so corner values from several calls add
				// up; SelectWindow decides by the count what stage it is at.
				if (string.Compare(function, "WINDOW") == 0)
				{
					bool modifySelection = false;
					if (isKeyDown == true)
					{
						if (keyValue == 16) // shift
						{
							modifySelection = true;
						}
					}
					SelectWindow(modifySelection);
					mouseAction = "";
					displayWindow.Art3D.UpdateDisplay = true;
					return;
				}

				// Passes the current sheet, which UpdateSheetComboBox then selects in the list.
				if (string.Compare(function, "UPDATESHEETCOMBOBOX") == 0)
				{
					UpdateSheetComboBox(Globals.WorkSheet);
					return;
				}

				// A parameter of 0 opens the full layer manager; any other integer opens it
				// showing imported layers only.
				if (string.Compare(function, "SHOWLAYERMANAGER") == 0)
				{
					if (p.Length == 1)
					{
						bool importLayers = Convert.ToInt32(p[0]) == 0 ? false : true;
						LayerManager(importLayers);
					}
					@params.Clear();
					return;
				}

				// Resets the pending command and mouse action, hides the drag box and line, then
				// leaves any active transform through CancelAllFunctions.
				if (string.Compare(function, "CANCEL") == 0)
				{
					activeFunction = "";
					mouseAction = "";
					displayWindow.Art3D.DrawDragBox = false;
					displayWindow.Art3D.DrawDragLine = false;
					displayWindow.Art3D.UpdateDisplay = true;
					CancelAllFunctions();
					@params.Clear();
					return;
				}



                // External drag commands use the last two collected values as integer screen
                // coordinates. Each runs with ExternalCommand set so the mode setters keep the
                // context menu, then clears @params.
                if (function == "STARTMOVING") {
                    ExternalCommand = true;
                    StartMoveSelection(int.Parse(this.@params[this.@params.Count - 2]),
                        int.Parse(this.@params[this.@params.Count - 1]));
                    ExternalCommand = false;
                    this.@params.Clear();
                    return;
                }

                if (function == "MOVEMOVING") {
                    ExternalCommand = true;
					MoveSelectionMoving(int.Parse(this.@params[this.@params.Count - 2]),
                        int.Parse(this.@params[this.@params.Count - 1]));
					ExternalCommand = false;
                    this.@params.Clear();
                    return;
                }

                if (function == "FINISHMOVING") {
                    ExternalCommand = true;
                    FinishMoving();
					ExternalCommand = false;
					this.@params.Clear();
					return;
                }

                if (function == "STARTROTATION") {
                    ExternalCommand = true;
                    StartRotation(int.Parse(this.@params[this.@params.Count - 2]),
                        int.Parse(this.@params[this.@params.Count - 1]));
					ExternalCommand = false;
                    this.@params.Clear();
                    return;
                }

                if (function == "ROTATIONMOVING") {
                    ExternalCommand = true;
                    RotationMoving(int.Parse(this.@params[this.@params.Count - 2]),
                        int.Parse(this.@params[this.@params.Count - 1]));
					ExternalCommand = false;
                    this.@params.Clear();
                    return;
                }

				if (function == "FINISHROTATION")
				{
					ExternalCommand = true;
					FinishRotation();
					ExternalCommand = false;
					this.@params.Clear();
					return;
				}

				@params.Clear();
			}
		}


		private void SelectAll()
		{
			XSelMin = 0.0;
			XSelMax = 0.0;
			YSelMin = 0.0;
			YSelMax = 0.0;
			pxSelMin2D = null;
			pySelMin2D = null;
			pxSelMax2D = null;
			pySelMax2D = null;
			object[] args = new object[] {"SELECT:ALL\r\n"};
			_ShowCommandInfo.Invoke(this.MdiParent, args);
			if( m_pdataSet.Count > 0 ) {
				displayWindow.Art3D.SuspendDisplayUpdate = true;
				m_pdataSet.SelectAllOnSheet(Globals.WorkSheet);
				RefreshSelection();
				displayWindow.Art3D.SuspendDisplayUpdate = false;
			}
			@params.Clear();
		}

		/// <summary>
		/// Unselects everything and hides the box, and drops the cached screen corners. It leaves
		/// the world X/Y bounds alone; callers that need them zeroed do it themselves.
		/// </summary>
		private void SelectNone()
		{
			if (m_pdataSet.Count > 0)
			{
				m_pdataSet.UnSelectAll();
				displayWindow.Art3D.DrawSelectionBox = false;
			}
			pxSelMin2D = null;
			pySelMin2D = null;
			pxSelMax2D = null;
			pySelMax2D = null;
			@params.Clear();
		}

		/// <summary>
		/// Selects the entity nearest the point, in world coordinates, within the view's selection
		/// tolerance and on the current sheet only.
		/// </summary>
		private void SelectFromPoint(bool modifySelection, double X, double Y)
		{
			object[] args = new object[] {"SELECT:FROMPOINT\r\n"};
			XSelMin = 0.0;
			XSelMax = 0.0;
			YSelMin = 0.0;
			YSelMax = 0.0;
			pxSelMin2D = null;
			pySelMin2D = null;
			pxSelMax2D = null;
			pySelMax2D = null;
			_ShowCommandInfo.Invoke(this.MdiParent, args);
			activeFunction = "FROMPOINT";

			// Acts only for a mouse-up or a typed command; on a mouse down the call just records
			// FROMPOINT as the pending function.
			if (string.Compare(mouseAction, "MOUSEUP") == 0 || mouseAction.Length == 0)
			{
				ArtControlLibrary.DisplayComponent.DXDisplay.MousePoint selectPoint;
				selectPoint.screenX = (float)X;
				selectPoint.screenY = (float)Y;
				ArtControlLibrary.DisplayComponent.DXDisplay.VectorPair mousePoint = 
					displayWindow.Art3D.ConvertMouseCoordinates(selectPoint);
				args[0] = string.Format("Point: {0:F3},{1:F3}\r\n",
					(double)mousePoint.xreal, (double)mousePoint.yreal);
				_ShowCommandInfo.Invoke(this.MdiParent, args);
				if( m_pdataSet.Count > 0 )
				{
					// A plain click replaces the selection; with Shift the nearest entity is
					// added.
					if (modifySelection == false)
					{
						m_pdataSet.UnSelectAll();
						displayWindow.Art3D.DrawSelectionBox = false;
						displayWindow.Art3D.UpdateDisplay = true;
					}
                    m_pdataSet.SelectNearestTo((double)mousePoint.xreal,
						(double)mousePoint.yreal, 
						modifySelection, 
						(double)displayWindow.Art3D.m_CurrentView.SelectionTolerance,
						Globals.WorkSheet);
					activeFunction = "";
					RefreshSelection();
				}
			}
			@params.Clear();
		}

		private void SelectWindow(bool modifySelection)
		{
			object[] args = new object[] {"SELECT:WINDOW\r\n"};
			XSelMin = 0.0;
			XSelMax = 0.0;
			YSelMin = 0.0;
			YSelMax = 0.0;
			pxSelMin2D = null;
			pySelMin2D = null;
			pxSelMax2D = null;
			pySelMax2D = null;
			double xMin, xMax;
			double yMin, yMax;

			_ShowCommandInfo.Invoke(this.MdiParent, args);
			activeFunction = "WINDOW";
			// Setting activeFunction first lets the next line with only values continue this
			// command through the fallback in Execute.
			if (@params.Count == 0)
			{
				args[0] = "Input start (X1,Y1)\r\n";
				_ShowCommandInfo.Invoke(this.MdiParent, args);
			}
			else if (@params.Count == 2)
			{
				// For a mouse down, the start corner is echoed in world units and the rubber-band
				// box is turned on.
				if (string.Compare(mouseAction, "MOUSEDOWN") == 0)
				{
					ArtControlLibrary.DisplayComponent.DXDisplay.MousePoint startPoint;
					startPoint.screenX = (float)Convert.ToDouble(@params[0]);
					startPoint.screenY = (float)Convert.ToDouble(@params[1]);
					ArtControlLibrary.DisplayComponent.DXDisplay.VectorPair mousePoint;
					mousePoint = displayWindow.Art3D.ConvertMouseCoordinates(startPoint);
					args[0] = string.Format("Start point: {0:F3},{1:F3}\r\n",
						(double)mousePoint.xreal, (double)mousePoint.yreal);
					_ShowCommandInfo.Invoke(this.MdiParent, args);
					args[0] = "Input end (X2,Y2)\r\n";
					_ShowCommandInfo.Invoke(this.MdiParent, args);
					displayWindow.Art3D.DrawDragBox = true;
				}
				else if (mouseAction.Length == 0)
				{
					// For typed input, the start corner is echoed exactly as entered.
					args[0] = string.Format("Start point: {0:F3},{1:F3}\r\n", @params[0], @params[1]);
					_ShowCommandInfo.Invoke(this.MdiParent, args);
					args[0] = "Input end (X2,Y2)\r\n";
					_ShowCommandInfo.Invoke(this.MdiParent, args);
				}
			}
			else if (@params.Count >= 4)
			{
				// The corners are used only on a mouse up or typed input; on a mouse down with
				// four or more values nothing happens.
				if (string.Compare(mouseAction, "MOUSEUP") == 0 || mouseAction.Length == 0)
				{
					double xScreen1 = Convert.ToDouble(@params[@params.Count - 4]);
					double yScreen1 = Convert.ToDouble(@params[@params.Count - 3]);
					double xScreen2 = Convert.ToDouble(@params[@params.Count - 2]);
					double yScreen2 = Convert.ToDouble(@params[@params.Count - 1]);
					// Mouse input is already in screen pixels and is only echoed. Typed input is
					// read as world coordinates and first converted to screen positions so both
					// paths build the same screen rectangle.
					if (mouseAction.Length > 0)
					{
						ArtControlLibrary.DisplayComponent.DXDisplay.MousePoint endPoint;
						endPoint.screenX = (float)xScreen2;
						endPoint.screenY = (float)yScreen2;
						ArtControlLibrary.DisplayComponent.DXDisplay.VectorPair mousePoint;
						mousePoint = displayWindow.Art3D.ConvertMouseCoordinates(endPoint);
						args[0] = string.Format("End point: {0:F3},{1:F3}\r\n",
							(double)mousePoint.xreal, (double)mousePoint.yreal);
						_ShowCommandInfo.Invoke(this.MdiParent, args);
					}
					else
					{
						args[0] = string.Format("End point: {0:F3},{1:F3}\r\n", xScreen2, yScreen2);
						_ShowCommandInfo.Invoke(this.MdiParent, args);
						ArtControlLibrary.DisplayComponent.DXDisplay.VectorPair mousePoint = 
							new ArtControlLibrary.DisplayComponent.DXDisplay.VectorPair();
						mousePoint.xreal = (float)xScreen1;
						mousePoint.yreal = (float)yScreen1;
						mousePoint.zreal = 0;
						ArtControlLibrary.DisplayComponent.DXDisplay.VectorPair screenPoint;
						screenPoint = displayWindow.Art3D.ConvertToMouseCoordinates(mousePoint);
						xScreen1 = screenPoint.xreal;
						yScreen1 = screenPoint.yreal;

						mousePoint.xreal = (float)xScreen2;
						mousePoint.yreal = (float)yScreen2;
						mousePoint.zreal = 0;
						screenPoint = displayWindow.Art3D.ConvertToMouseCoordinates(mousePoint);
						xScreen2 = screenPoint.xreal;
						yScreen2 = screenPoint.yreal;
					}
					// The corners are sorted so the rectangle is the same whichever way it was
					// dragged: (110,70) to (10,20) gives xMin 10, xMax 110, yMin 20, yMax 70.
					if (xScreen1 > xScreen2)
					{
						xMin = xScreen2;
						xMax = xScreen1;
					}
					else
					{
						xMin = xScreen1;
						xMax = xScreen2;
					}
					if (yScreen1 > yScreen2)
					{
						yMin = yScreen2;
						yMax = yScreen1;
					}
					else
					{
						yMin = yScreen1;
						yMax = yScreen2;
					}

					if( m_pdataSet.Count > 0 )
					{
						displayWindow.Art3D.DrawSelectionBox = false;
						displayWindow.Art3D.UpdateDisplay = true;
						// Each of the four screen corners becomes a near and a far world point.
						// Near points fill slots 0-3 and far points 4-7, three values each, in the
						// order (xMin,yMin), (xMax,yMin), (xMin,yMax), (xMax,yMax). The data set
						// then selects within this volume on the current sheet.
						double [] frustrumDefinition = new double[8 * 3];
						ArtControlLibrary.DisplayComponent.DXDisplay.MousePoint screenFrustrumPoint;
						screenFrustrumPoint.screenX = (float)xMin;
						screenFrustrumPoint.screenY = (float)yMin;
						ArtControlLibrary.DisplayComponent.DXDisplay.VectorPair realFrustrumPoint;
						realFrustrumPoint = displayWindow.Art3D.ConvertMouseCoordinates(screenFrustrumPoint);
						frustrumDefinition[0 * 3] = realFrustrumPoint.xnear;
						frustrumDefinition[0 * 3 + 1] = realFrustrumPoint.ynear;
						frustrumDefinition[0 * 3 + 2] = realFrustrumPoint.znear;
						frustrumDefinition[4 * 3] = realFrustrumPoint.xfar;
						frustrumDefinition[4 * 3 + 1] = realFrustrumPoint.yfar;
						frustrumDefinition[4 * 3 + 2] = realFrustrumPoint.zfar;
						
						screenFrustrumPoint.screenX = (float)xMax;
						screenFrustrumPoint.screenY = (float)yMin;
						realFrustrumPoint = displayWindow.Art3D.ConvertMouseCoordinates(screenFrustrumPoint);
						frustrumDefinition[1 * 3] = realFrustrumPoint.xnear;
						frustrumDefinition[1 * 3 + 1] = realFrustrumPoint.ynear;
						frustrumDefinition[1 * 3 + 2] = realFrustrumPoint.znear;
						frustrumDefinition[5 * 3] = realFrustrumPoint.xfar;
						frustrumDefinition[5 * 3 + 1] = realFrustrumPoint.yfar;
						frustrumDefinition[5 * 3 + 2] = realFrustrumPoint.zfar;

						screenFrustrumPoint.screenX = (float)xMin;
						screenFrustrumPoint.screenY = (float)yMax;
						realFrustrumPoint = displayWindow.Art3D.ConvertMouseCoordinates(screenFrustrumPoint);
						frustrumDefinition[2 * 3] = realFrustrumPoint.xnear;
						frustrumDefinition[2 * 3 + 1] = realFrustrumPoint.ynear;
						frustrumDefinition[2 * 3 + 2] = realFrustrumPoint.znear;
						frustrumDefinition[6 * 3] = realFrustrumPoint.xfar;
						frustrumDefinition[6 * 3 + 1] = realFrustrumPoint.yfar;
						frustrumDefinition[6 * 3 + 2] = realFrustrumPoint.zfar;

						screenFrustrumPoint.screenX = (float)xMax;
						screenFrustrumPoint.screenY = (float)yMax;
						realFrustrumPoint = displayWindow.Art3D.ConvertMouseCoordinates(screenFrustrumPoint);
						frustrumDefinition[3 * 3] = realFrustrumPoint.xnear;
						frustrumDefinition[3 * 3 + 1] = realFrustrumPoint.ynear;
						frustrumDefinition[3 * 3 + 2] = realFrustrumPoint.znear;
						frustrumDefinition[7 * 3] = realFrustrumPoint.xfar;
						frustrumDefinition[7 * 3 + 1] = realFrustrumPoint.yfar;
						frustrumDefinition[7 * 3 + 2] = realFrustrumPoint.zfar;
						m_pdataSet.SelectFrustrum(frustrumDefinition, modifySelection, Globals.WorkSheet);
						displayWindow.Art3D.DrawDragBox = false;
						displayWindow.Art3D.DrawDragLine = false;

						// Clearing activeFunction and @params ends the command, so the next values
						// start a new window.
						activeFunction = "";
						@params.Clear();
						RefreshSelection();
					}
					else
					{
						displayWindow.Art3D.DrawDragBox = false;
						displayWindow.Art3D.DrawDragLine = false;
					}
				}
			}
			else
			{
				// One or three collected values cannot form a corner pair, so the list is
				// discarded.
				@params.Clear();
				args[0] = "Error - Please retry\r\n";
				_ShowCommandInfo.Invoke(this.MdiParent, args);
			}
		}

		/// <summary>
		/// Menu and toolbar actions send the same command text through Execute, so the ALL and NONE
		/// branches handle every source.
		/// </summary>
		private void mnuAll_Click(object sender, EventArgs e)
		{
			Execute("Select:All\n");
		}

		private void mnuNone_Click(object sender, EventArgs e)
		{
			Execute("Select:None\n");
		}

		private void mnuWindow_Click(object sender, EventArgs e)
		{
			ActivateThisModule();
		}

		private void btnAll_Click(object sender, EventArgs e)
		{
			Execute("Select:All\n");
		}

		private void btnNone_Click(object sender, EventArgs e)
		{
			Execute("Select:None\n");
		}

		/// <summary>
		/// Recomputes the selection bounds and the box drawn around it. With nothing selected, or
		/// no data set, the box is hidden and the X/Y bounds are zeroed.
		/// </summary>
		public void RefreshSelection()
		{
			if (m_pdataSet != null && m_pdataSet.SelectedCount > 0)
			{
				int totalPoints = 0;
				foreach (Entity selectedEntity in m_pdataSet.Selection)
				{
					totalPoints += selectedEntity.RawSegments.Count;
				}
				// More than 100000 raw segments in all moves the bounds pass to a
				// BackgroundWorker, while this thread pumps Application.DoEvents until the
				// completion handler clears the flag. 150000 segments take that path; exactly
				// 100000 run inline.
				if (totalPoints > 100000)
				{
					this.refreshSelectionInternalProcessing = true;
					BackgroundWorker bw = new BackgroundWorker();
					bw.DoWork += new DoWorkEventHandler(RefreshSelectionInternal);
					bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RefreshSelectionInternal_Completed);
					bw.RunWorkerAsync();
					while (refreshSelectionInternalProcessing)
					{
						Application.DoEvents();
					}
				}
				else
				{
					RefreshSelectionInternal(null, null);
				}
                
                // The world minimum and maximum corners are converted to screen positions and
                // cached in the px/py fields.
                VectorPair selMin2D = new VectorPair();
				selMin2D.xreal = (float)XSelMin;
				selMin2D.yreal = (float)YSelMin;
				VectorPair screenSelMin = displayWindow.Art3D.ConvertToMouseCoordinates(selMin2D);
				pxSelMin2D = screenSelMin.xreal;
				pySelMin2D = screenSelMin.yreal;
				VectorPair selMax2D = new VectorPair();
				selMax2D.xreal = (float)XSelMax;
				selMax2D.yreal = (float)YSelMax;
				VectorPair screenSelMax = displayWindow.Art3D.ConvertToMouseCoordinates(selMax2D);
				pxSelMax2D = screenSelMax.xreal;
				pySelMax2D = screenSelMax.yreal;
				// The display's selection box receives the world bounds, not the screen positions
				// just computed.
				MousePoint selectionBoxPointMin;
				selectionBoxPointMin.screenX = (float)XSelMin;
				selectionBoxPointMin.screenY = (float)YSelMin;
				displayWindow.Art3D.StoreSelectionStartCoordinates(selectionBoxPointMin);
				MousePoint selectionBoxPointMax;
				selectionBoxPointMax.screenX = (float)XSelMax;
				selectionBoxPointMax.screenY = (float)YSelMax;
				displayWindow.Art3D.StoreSelectionEndCoordinates(selectionBoxPointMax);
                displayWindow.Art3D.DrawSelectionBox = true;
            }
			else
			{
				// Zeroed bounds are the no-selection marker that the mouse handlers test.
				displayWindow.Art3D.DrawSelectionBox = false;
				XSelMin = 0.0;
				XSelMax = 0.0;
				YSelMin = 0.0;
				YSelMax = 0.0;
				displayWindow.Art3D.UpdateDisplay = true;
			}
		}

		/// <summary>
		/// Ends the DoEvents wait in RefreshSelection.
		/// </summary>
		private void RefreshSelectionInternal_Completed(object sender, RunWorkerCompletedEventArgs e)
		{
			this.refreshSelectionInternalProcessing = false;
		}

		/// <summary>
		/// Serves both as the DoWork handler and as a direct call with null arguments. It uses the
		/// first entity's Bounds object itself, then combines the rest. It writes only the X and Y
		/// bounds; the centers used for rotation come from RefreshExtents.
		/// </summary>
		private void RefreshSelectionInternal(Object sender, DoWorkEventArgs e)
		{
			Bounds nodeBounds = null;
			foreach (Entity entity in m_pdataSet.Selection)
			{
				if (nodeBounds == null)
				{
					nodeBounds = entity.Bounds;
				}
				else
				{
					nodeBounds = nodeBounds.Combine(entity.Bounds);
				}
			}
			if (nodeBounds != null)
			{
				XSelMin = nodeBounds.XMin;
				XSelMax = nodeBounds.XMax;
				YSelMin = nodeBounds.YMin;
				YSelMax = nodeBounds.YMax;
			}
		}

		/// <summary>
		/// Opens the layer manager as a modal dialog over this form, with the shared data set.
		/// </summary>
		private void LayerManager(bool showImportOnly)
		{
            DynLayerManager dynLayerManager = new DynLayerManager(this, m_pdataSet, showImportOnly);
            dynLayerManager.ShowDialog();
        }

		/// <summary>
		/// Clears the selection first. If the data set refuses the layer with
		/// InvalidOperationException, a message is shown that uses the exception message as the
		/// layer text. The box is refreshed in either case.
		/// </summary>
		private void SelectByLayer(string layer)
		{
			SelectNone();
			try
			{
				m_pdataSet.SelectByLayer(layer);
			}
			catch (System.InvalidOperationException e)
			{
				string nl = Environment.NewLine;
				string msg = string.Format("Layer {0} contains hierarchied shapes." + nl +
					"Cannot perform 'Select By Layer' on hierarchied shapes.", e.Message);
				MessageBox.Show(msg, "ToolShop", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			RefreshSelection();
		}

		/// <summary>
		/// Replaces the selection with one entity and refreshes the box.
		/// </summary>
		private void SelectEntityID(int entityID)
		{
			SelectNone();
			m_pdataSet.SelectItem(entityID);
			RefreshSelection();
		}

		/// <summary>
		/// Adds to the selection without refreshing the box; the caller in Execute only requests a
		/// redraw.
		/// </summary>
		private void SelectAddEntityID(int entityID)
		{
			m_pdataSet.SelectItem(entityID);
		}

		/// <summary>
		/// Removes one entity and refreshes the box, which zeroes the bounds when nothing is left.
		/// </summary>
		private void SelectSubtractEntityID(int entityID)
		{
			m_pdataSet.UnSelectItem(entityID);
			RefreshSelection();
		}

		/// <summary>
		/// Activates the module; the menu item shows as checked only if the module button actually
		/// ended up checked.
		/// </summary>
		private void fromPointToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ActivateThisModule();
			if( buttonSelect.Checked )
				fromPointToolStripMenuItem.Checked = true;
		}

		private void btnWindow_Click(object sender, EventArgs e)
		{
			ActivateThisModule();		
		}

		/// <summary>
		/// Keeps btnWindow in step with the module button and installs or removes this module's
		/// context items and sheet controls.
		/// </summary>
		private void buttonSelect_CheckedChanged(object sender, EventArgs e)
		{
			btnWindow.Checked = buttonSelect.Checked;
			if (!btnWindow.Checked)
			{
				// Deactivating takes the context items off the shared menu and disables the sheet
				// controls.
				Globals.RemoveContextMenuItems(new ToolStripItem[] {
					moveToSheetToolStripMenuItem,
                    moveToLayerToolStripMenuItem,
                    negateShapesToolStripMenuItem,
                    toolStripSeparator7,
                    toolStripSeparator2});

				fromPointToolStripMenuItem.Checked = false;
				sheetComboBox.Enabled = false;
				addSheetToolStripButton.Enabled = false;
				deleteSheetToolStripButton.Enabled = false;
			}
			else
			{
				// Activating restores the idle context-menu texts, with no cancel command, and
				// adds this module's items in the same order the designer gives them.
				Globals.ContextMenuFinishText = "Continue Select";
				Globals.ContextMenuFinishCommand = "Select:ContinueSelect";
				Globals.ContextMenuCancelText = "Cancel";
				Globals.ContextMenuCancelCommand = null;
				Globals.AddContextMenuItems(new ToolStripItem[] { 
                    toolStripSeparator7,
                    moveToSheetToolStripMenuItem,
                    moveToLayerToolStripMenuItem,
                    toolStripSeparator2,
                    negateShapesToolStripMenuItem });
				fromPointToolStripMenuItem.Checked = true;
                sheetComboBox.Enabled = true;
				addSheetToolStripButton.Enabled = true;
				deleteSheetToolStripButton.Enabled = true;
                this.displayWindow.Art3D.Cursor = System.Windows.Forms.Cursors.Default;
            }
			
		}

		/// <summary>
		/// Refills the list from the global sheet names. A sheetNo above 0 selects that sheet; 0 or
		/// below, such as the -1 passed after a deletion, selects the current work sheet. Nothing
		/// is selected when there are no names.
		/// </summary>
		private void UpdateSheetComboBox(int sheetNo)
		{
			sheetComboBox.Items.Clear();
			foreach (String sheetName in Globals.GetWorkSheetNames())
			{
				sheetComboBox.Items.Add(sheetName);
			}
			if (sheetComboBox.Items.Count > 0)
			{
				// The change handler is detached while the selection is set, so filling the list
				// does not switch sheets or clear the selection.
				this.sheetComboBox.SelectedIndexChanged -= new System.EventHandler(this.sheetComboBox_SelectedIndexChanged);
				this.sheetComboBox.SelectedItem =
                    sheetNo > 0 ? Globals.GetWorkSheetName(sheetNo) : Globals.GetWorkSheetName(Globals.WorkSheet);
                this.sheetComboBox.SelectedIndexChanged += new System.EventHandler(this.sheetComboBox_SelectedIndexChanged);
			}
		}

		/// <summary>
		/// Adds a sheet and asks the parent for its material.
		/// </summary>
		private void addSheetToolStripButton_Click(object sender, EventArgs e)
		{
			int currentSheet = Globals.WorkSheet;
			Globals.AddWorkSheet();
			object result = _SelectMaterial.Invoke(this.MdiParent, new object[] { false });
			// On Cancel the new sheet is deleted and the previous sheet made current again.
			if ((DialogResult)result == DialogResult.Cancel)
			{
				Globals.DeleteWorkSheet();
				Globals.WorkSheet = currentSheet;
			}
			UpdateSheetComboBox(Globals.WorkSheet);
			SelectNone();
			_Execute.Invoke(this.MdiParent, new object[]{"View:UpdateDisplay\r\n"});
			_Execute.Invoke(this.MdiParent, new object[]{"View:ZoomSheet\r\n"});
		}

		/// <summary>
		/// Reads the sheet number from the selected item text starting at index 5; if that does not
		/// parse, nothing happens.
		/// </summary>
		private void deleteSheetToolStripButton_Click(object sender, EventArgs e)
		{
			int sheetNo;
			bool resB = Int32.TryParse(sheetComboBox.SelectedItem.ToString().Substring(5), out sheetNo);
			if (resB)
			{
				// Sheet 1 is never deleted; any other number opens the delete dialog, and only an
				// OK result refreshes the list, selection and view.
				if (sheetNo != 1)
				{
					DynDeleteSheet dynDeleteSheet = new DynDeleteSheet(m_pdataSet);
					if (dynDeleteSheet.ShowDialog() == DialogResult.OK)
					{
						UpdateSheetComboBox(-1);
						SelectNone();
						_Execute.Invoke(this.MdiParent, new object[]{"View:UpdateDisplay\r\n"});
						_Execute.Invoke(this.MdiParent, new object[]{"View:ZoomSheet\r\n"});
					}
				}
				else
				{
					MessageBox.Show("Sheet 1 cannot be removed.", "ToolShop", MessageBoxButtons.OK,
						MessageBoxIcon.Information);
				}
			}
		}

		/// <summary>
		/// Reacts only when the selected item parses to a sheet number different from the current
		/// one.
		/// </summary>
		private void sheetComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (sheetComboBox.SelectedItem != null)
			{
				int sheet;
				bool resB = Int32.TryParse(sheetComboBox.SelectedItem.ToString().Substring(5), out sheet);
				// Changing sheet clears the selection, because selection commands act on the
				// current sheet only, then redraws and zooms to the sheet. The list is then
				// disabled and enabled again.
				if (resB && sheet != Globals.WorkSheet)
				{
					Globals.WorkSheet = sheet;
					SelectNone();
					RefreshSelection();
					_Execute.Invoke(this.MdiParent, new object[]{"View:UpdateDisplay\r\n"});
					_Execute.Invoke(this.MdiParent, new object[]{"View:ZoomSheet\r\n"});
					sheetComboBox.Enabled = false;
					sheetComboBox.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Negates every selected entity; callers add the undo bracket and redraw.
		/// </summary>
		private void InvertShapes()
		{
			IEnumerator<Entity> iter;
			iter = m_pdataSet.Selection.GetEnumerator();
			while (iter.MoveNext())
			{
				m_pdataSet.Negate(iter.Current);
			}
		}

		/// <summary>
		/// Public context action. The data set checks the selection and is given the operation name
		/// "Invert Shapes"; only if the check passes are the entities negated inside one undo
		/// bracket.
		/// </summary>
		public void negateShapesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (m_pdataSet.IsSelectionValidForOperation(EntityOperationType.Negate, true, "Invert Shapes"))
			{
				m_pdataSet.EnableMutipleUndo();
				InvertShapes();
				m_pdataSet.DisableMutipleUndo();
				displayWindow.Art3D.UpdateDisplay = true;
			}
		}

		/// <summary>
		/// Selects every layer chosen in the dialog, adding them in turn after one SelectNone. A
		/// failure on any layer shows the message and clears the whole selection.
		/// </summary>
		private void selectByLayerToolStripButton_Click(object sender, EventArgs e)
		{
			ActivateThisModule();
			DynSelectByLayer dynSelectByLayer = new DynSelectByLayer(m_pdataSet);
			if (dynSelectByLayer.ShowDialog() == DialogResult.OK)
			{
				SelectNone();
				try
				{
					foreach (String layer in dynSelectByLayer.SelectedLayers)
					{
						m_pdataSet.SelectByLayer(layer);
					}
					
				}
				catch (System.InvalidOperationException e2)
				{
					string msg = string.Format("Layer {0} contains hierarchied shapes." + Environment.NewLine +
						"Cannot perform 'Select By Layer' on hierarchied shapes.", e2.Message);
					MessageBox.Show(msg, "ToolShop", MessageBoxButtons.OK, MessageBoxIcon.Information);
					SelectNone();
				}
				RefreshSelection();
				displayWindow.Art3D.UpdateDisplay = true;
			}
		}

		/// <summary>
		/// Opens the full layer manager, not the import-only view.
		/// </summary>
		private void layerManagerToolStripButton_Click(object sender, EventArgs e)
		{
			LayerManager(false);
		}

		/// <summary>
		/// The layer dialog opens only with a selection that passes the ChangeLayer check; with
		/// nothing selected a message is shown. The dialog is disposed after it closes.
		/// </summary>
		private void moveToLayerToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if( m_pdataSet != null && m_pdataSet.SelectedCount > 0 ) {
				if (m_pdataSet.IsSelectionValidForOperation
					(EntityOperationType.ChangeLayer, true, "Move to Layer")) {
					DynMoveToLayer moveToLayer = new DynMoveToLayer(m_pdataSet);
					moveToLayer.ShowDialog();
					moveToLayer.Dispose();
				}
			}
			else {
				MessageBox.Show("No items selected!", "Move to Layer", MessageBoxButtons.OK);
			}
		}

		/// <summary>
		/// The main-menu entry makes the same selection check, then calls the context-menu handler,
		/// which checks again.
		/// </summary>
		private void moveToLayerMainToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (m_pdataSet != null && m_pdataSet.SelectedCount > 0)
			{
                this.moveToLayerToolStripMenuItem_Click(sender, e);
            }
			else
			{
				MessageBox.Show("No items selected!", "Move to Layer", MessageBoxButtons.OK);
			}
		}

		#endregion

		/// <summary>
		/// Disposes the designer container; the cursors and the data set are not released here.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Designer layout. The MergeAction and MergeIndex values set how these menu items combine
		/// when merged into another menu strip. modulesToolbar and mainMenu1 are created hidden or
		/// disabled; their items are handed to the parent at load.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSelect));
			this.btnAll = new System.Windows.Forms.ToolStripButton();
			this.btnWindow = new System.Windows.Forms.ToolStripButton();
			this.selectToolbar = new System.Windows.Forms.ToolStrip();
			this.btnNone = new System.Windows.Forms.ToolStripButton();
			this.selectByLayerToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.buttonSelect = new System.Windows.Forms.ToolStripButton();
			this.modulesToolbar = new System.Windows.Forms.ToolStrip();
			this.mnuSelect = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.fromPointToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuAll = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuNone = new System.Windows.Forms.ToolStripMenuItem();
			this.selectByLayerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mainMenu1 = new System.Windows.Forms.MenuStrip();
			this.machiningToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
			this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.layerManagerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.sheetContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.moveToSheetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.testToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.moveToLayerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.negateShapesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.sheetToolStrip = new System.Windows.Forms.ToolStrip();
			this.sheetComboBox = new System.Windows.Forms.ToolStripComboBox();
			this.addSheetToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.deleteSheetToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.layerToolStrip = new System.Windows.Forms.ToolStrip();
			this.layerManagerToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.moveToLayerMainToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.selectToolbar.SuspendLayout();
			this.modulesToolbar.SuspendLayout();
			this.mainMenu1.SuspendLayout();
			this.sheetContextMenuStrip.SuspendLayout();
			this.sheetToolStrip.SuspendLayout();
			this.layerToolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnAll
			// 
			this.btnAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnAll.Image = ((System.Drawing.Image)(resources.GetObject("btnAll.Image")));
			this.btnAll.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnAll.ImageTransparentColor = System.Drawing.Color.White;
			this.btnAll.Name = "btnAll";
			this.btnAll.Size = new System.Drawing.Size(23, 22);
			this.btnAll.Text = "Select All";
			this.btnAll.Click += new System.EventHandler(this.btnAll_Click);
			// 
			// btnWindow
			// 
			this.btnWindow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnWindow.Image = ((System.Drawing.Image)(resources.GetObject("btnWindow.Image")));
			this.btnWindow.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnWindow.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnWindow.Name = "btnWindow";
			this.btnWindow.Size = new System.Drawing.Size(23, 22);
			this.btnWindow.Text = "Select with Mouse";
			this.btnWindow.Click += new System.EventHandler(this.btnWindow_Click);
			// 
			// selectToolbar
			// 
			this.selectToolbar.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.selectToolbar.Dock = System.Windows.Forms.DockStyle.None;
			this.selectToolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.btnWindow,
				this.btnAll,
				this.btnNone,
				this.selectByLayerToolStripButton});
			this.selectToolbar.Location = new System.Drawing.Point(3, 25);
			this.selectToolbar.Name = "selectToolbar";
			this.selectToolbar.Size = new System.Drawing.Size(104, 25);
			this.selectToolbar.TabIndex = 29;
			this.selectToolbar.Text = "Selection Toolbar";
			// 
			// btnNone
			// 
			this.btnNone.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnNone.Image = ((System.Drawing.Image)(resources.GetObject("btnNone.Image")));
			this.btnNone.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnNone.ImageTransparentColor = System.Drawing.Color.White;
			this.btnNone.Name = "btnNone";
			this.btnNone.Size = new System.Drawing.Size(23, 22);
			this.btnNone.Text = "Select None";
			this.btnNone.Click += new System.EventHandler(this.btnNone_Click);
			// 
			// selectByLayerToolStripButton
			// 
			this.selectByLayerToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.selectByLayerToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("selectByLayerToolStripButton.Image")));
			this.selectByLayerToolStripButton.ImageTransparentColor = System.Drawing.Color.White;
			this.selectByLayerToolStripButton.Name = "selectByLayerToolStripButton";
			this.selectByLayerToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.selectByLayerToolStripButton.Text = "Select by Layer";
			this.selectByLayerToolStripButton.Click += new System.EventHandler(this.selectByLayerToolStripButton_Click);
			// 
			// buttonSelect
			// 
			this.buttonSelect.CheckOnClick = true;
			this.buttonSelect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonSelect.Image = ((System.Drawing.Image)(resources.GetObject("buttonSelect.Image")));
			this.buttonSelect.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.buttonSelect.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonSelect.Name = "btnSelectMode";
			this.buttonSelect.Size = new System.Drawing.Size(21, 20);
			this.buttonSelect.Text = "Select";
			this.buttonSelect.CheckedChanged += new System.EventHandler(this.buttonSelect_CheckedChanged);
			// 
			// modulesToolbar
			// 
			this.modulesToolbar.Dock = System.Windows.Forms.DockStyle.Left;
			this.modulesToolbar.Enabled = false;
			this.modulesToolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.buttonSelect});
			this.modulesToolbar.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
			this.modulesToolbar.Location = new System.Drawing.Point(0, 24);
			this.modulesToolbar.Name = "modulesToolbar";
			this.modulesToolbar.Size = new System.Drawing.Size(32, 209);
			this.modulesToolbar.TabIndex = 5;
			this.modulesToolbar.Text = "Modules";
			this.modulesToolbar.Visible = false;
			// 
			// mnuSelect
			// 
			this.mnuSelect.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolStripSeparator1,
				this.fromPointToolStripMenuItem,
				this.mnuAll,
				this.mnuNone,
				this.selectByLayerToolStripMenuItem,
				this.toolStripSeparator3,
				this.moveToLayerMainToolStripMenuItem});
			this.mnuSelect.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
			this.mnuSelect.MergeIndex = 0;
			this.mnuSelect.Name = "mnuSelect";
			this.mnuSelect.Size = new System.Drawing.Size(39, 20);
			this.mnuSelect.Text = "&Edit";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(198, 6);
			// 
			// fromPointToolStripMenuItem
			// 
			this.fromPointToolStripMenuItem.CheckOnClick = true;
			this.fromPointToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("fromPointToolStripMenuItem.Image")));
			this.fromPointToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.fromPointToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.fromPointToolStripMenuItem.Name = "fromPointToolStripMenuItem";
			this.fromPointToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
			this.fromPointToolStripMenuItem.Text = "&Select with Mouse";
			this.fromPointToolStripMenuItem.Click += new System.EventHandler(this.fromPointToolStripMenuItem_Click);
			// 
			// mnuAll
			// 
			this.mnuAll.Image = ((System.Drawing.Image)(resources.GetObject("mnuAll.Image")));
			this.mnuAll.ImageTransparentColor = System.Drawing.Color.White;
			this.mnuAll.Name = "mnuAll";
			this.mnuAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
			this.mnuAll.Size = new System.Drawing.Size(201, 22);
			this.mnuAll.Text = "Select &All";
			this.mnuAll.Click += new System.EventHandler(this.mnuAll_Click);
			// 
			// mnuNone
			// 
			this.mnuNone.Image = ((System.Drawing.Image)(resources.GetObject("mnuNone.Image")));
			this.mnuNone.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.mnuNone.ImageTransparentColor = System.Drawing.Color.White;
			this.mnuNone.Name = "mnuNone";
			this.mnuNone.Size = new System.Drawing.Size(201, 22);
			this.mnuNone.Text = "Select &None";
			this.mnuNone.Click += new System.EventHandler(this.mnuNone_Click);
			// 
			// selectByLayerToolStripMenuItem
			// 
			this.selectByLayerToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("selectByLayerToolStripMenuItem.Image")));
			this.selectByLayerToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.selectByLayerToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.White;
			this.selectByLayerToolStripMenuItem.Name = "selectByLayerToolStripMenuItem";
			this.selectByLayerToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.L)));
			this.selectByLayerToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
			this.selectByLayerToolStripMenuItem.Text = "Select by &Layer...";
			this.selectByLayerToolStripMenuItem.Click += new System.EventHandler(this.selectByLayerToolStripButton_Click);
			// 
			// mainMenu1
			// 
			this.mainMenu1.Enabled = false;
			this.mainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnuSelect,
				this.machiningToolStripMenuItem,
				this.optionsToolStripMenuItem});
			this.mainMenu1.Location = new System.Drawing.Point(0, 0);
			this.mainMenu1.Name = "mainMenu1";
			this.mainMenu1.Size = new System.Drawing.Size(624, 24);
			this.mainMenu1.TabIndex = 3;
			this.mainMenu1.Text = "menuStrip1";
			// 
			// machiningToolStripMenuItem
			// 
			this.machiningToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolStripMenuItem4,
				this.toolStripMenuItem5,
				this.toolStripSeparator12});
			this.machiningToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
			this.machiningToolStripMenuItem.Name = "machiningToolStripMenuItem";
			this.machiningToolStripMenuItem.Size = new System.Drawing.Size(76, 20);
			this.machiningToolStripMenuItem.Text = "&Machining";
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem4.Image")));
			this.toolStripMenuItem4.ImageTransparentColor = System.Drawing.Color.Silver;
			this.toolStripMenuItem4.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.toolStripMenuItem4.MergeIndex = 3;
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Size = new System.Drawing.Size(139, 22);
			this.toolStripMenuItem4.Text = "&Add Sheet...";
			this.toolStripMenuItem4.Click += new System.EventHandler(this.addSheetToolStripButton_Click);
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem5.Image")));
			this.toolStripMenuItem5.ImageTransparentColor = System.Drawing.Color.Silver;
			this.toolStripMenuItem5.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.toolStripMenuItem5.MergeIndex = 4;
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripMenuItem5.Size = new System.Drawing.Size(139, 22);
			this.toolStripMenuItem5.Text = "&Delete Sheet";
			this.toolStripMenuItem5.Click += new System.EventHandler(this.deleteSheetToolStripButton_Click);
			// 
			// toolStripSeparator12
			// 
			this.toolStripSeparator12.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.toolStripSeparator12.MergeIndex = 5;
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			this.toolStripSeparator12.Size = new System.Drawing.Size(136, 6);
			// 
			// optionsToolStripMenuItem
			// 
			this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.layerManagerToolStripMenuItem});
			this.optionsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
			this.optionsToolStripMenuItem.MergeIndex = 0;
			this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
			this.optionsToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
			this.optionsToolStripMenuItem.Text = "&Options";
			// 
			// layerManagerToolStripMenuItem
			// 
			this.layerManagerToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("layerManagerToolStripMenuItem.Image")));
			this.layerManagerToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.layerManagerToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.White;
			this.layerManagerToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.layerManagerToolStripMenuItem.MergeIndex = 6;
			this.layerManagerToolStripMenuItem.Name = "layerManagerToolStripMenuItem";
			this.layerManagerToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.layerManagerToolStripMenuItem.Text = "&Layer Manager";
			this.layerManagerToolStripMenuItem.Click += new System.EventHandler(this.layerManagerToolStripButton_Click);
			// 
			// sheetContextMenuStrip
			// 
			this.sheetContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolStripSeparator7,
				this.moveToSheetToolStripMenuItem,
				this.moveToLayerToolStripMenuItem,
				this.toolStripSeparator2,
				this.negateShapesToolStripMenuItem});
			this.sheetContextMenuStrip.Name = "sheetContextMenuStrip1";
			this.sheetContextMenuStrip.Size = new System.Drawing.Size(159, 82);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(155, 6);
			// 
			// moveToSheetToolStripMenuItem
			// 
			this.moveToSheetToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.testToolStripMenuItem});
			this.moveToSheetToolStripMenuItem.Name = "moveToSheetToolStripMenuItem";
			this.moveToSheetToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
			this.moveToSheetToolStripMenuItem.Text = "&Move to Sheet";
			// 
			// testToolStripMenuItem
			// 
			this.testToolStripMenuItem.Name = "testToolStripMenuItem";
			this.testToolStripMenuItem.Size = new System.Drawing.Size(93, 22);
			this.testToolStripMenuItem.Text = "test";
			// 
			// moveToLayerToolStripMenuItem
			// 
			this.moveToLayerToolStripMenuItem.Name = "moveToLayerToolStripMenuItem";
			this.moveToLayerToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
			this.moveToLayerToolStripMenuItem.Text = "Move to &Layer...";
			this.moveToLayerToolStripMenuItem.Click += new System.EventHandler(this.moveToLayerToolStripMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(155, 6);
			// 
			// negateShapesToolStripMenuItem
			// 
			this.negateShapesToolStripMenuItem.Name = "negateShapesToolStripMenuItem";
			this.negateShapesToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
			this.negateShapesToolStripMenuItem.Text = "&Invert Shapes";
			this.negateShapesToolStripMenuItem.Click += new System.EventHandler(this.negateShapesToolStripMenuItem_Click);
			// 
			// sheetToolStrip
			// 
			this.sheetToolStrip.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.sheetToolStrip.Dock = System.Windows.Forms.DockStyle.None;
			this.sheetToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.sheetComboBox,
				this.addSheetToolStripButton,
				this.deleteSheetToolStripButton});
			this.sheetToolStrip.Location = new System.Drawing.Point(107, 25);
			this.sheetToolStrip.Name = "sheetToolStrip";
			this.sheetToolStrip.Size = new System.Drawing.Size(181, 25);
			this.sheetToolStrip.TabIndex = 22;
			this.sheetToolStrip.Text = "Sheet";
			// 
			// sheetComboBox
			// 
			this.sheetComboBox.AutoSize = false;
			this.sheetComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.sheetComboBox.Name = "sheetComboBox";
			this.sheetComboBox.Size = new System.Drawing.Size(121, 23);
			this.sheetComboBox.SelectedIndexChanged += new System.EventHandler(this.sheetComboBox_SelectedIndexChanged);
			// 
			// addSheetToolStripButton
			// 
			this.addSheetToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.addSheetToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("addSheetToolStripButton.Image")));
			this.addSheetToolStripButton.ImageTransparentColor = System.Drawing.Color.Silver;
			this.addSheetToolStripButton.Name = "addSheetToolStripButton";
			this.addSheetToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.addSheetToolStripButton.Text = "Add Sheet";
			this.addSheetToolStripButton.Click += new System.EventHandler(this.addSheetToolStripButton_Click);
			// 
			// deleteSheetToolStripButton
			// 
			this.deleteSheetToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.deleteSheetToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("deleteSheetToolStripButton.Image")));
			this.deleteSheetToolStripButton.ImageTransparentColor = System.Drawing.Color.Silver;
			this.deleteSheetToolStripButton.Name = "deleteSheetToolStripButton";
			this.deleteSheetToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.deleteSheetToolStripButton.Text = "Delete Sheet";
			this.deleteSheetToolStripButton.Click += new System.EventHandler(this.deleteSheetToolStripButton_Click);
			// 
			// layerToolStrip
			// 
			this.layerToolStrip.Dock = System.Windows.Forms.DockStyle.None;
			this.layerToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.layerManagerToolStripButton});
			this.layerToolStrip.Location = new System.Drawing.Point(288, 25);
			this.layerToolStrip.Name = "layerToolStrip";
			this.layerToolStrip.Size = new System.Drawing.Size(35, 25);
			this.layerToolStrip.TabIndex = 21;
			// 
			// layerManagerToolStripButton
			// 
			this.layerManagerToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.layerManagerToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("layerManagerToolStripButton.Image")));
			this.layerManagerToolStripButton.ImageTransparentColor = System.Drawing.Color.White;
			this.layerManagerToolStripButton.Name = "layerManagerToolStripButton";
			this.layerManagerToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.layerManagerToolStripButton.Text = "Layer Manager";
			this.layerManagerToolStripButton.Click += new System.EventHandler(this.layerManagerToolStripButton_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(198, 6);
			// 
			// moveToLayerMainToolStripMenuItem
			// 
			this.moveToLayerMainToolStripMenuItem.Name = "moveToLayerMainToolStripMenuItem";
			this.moveToLayerMainToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
			this.moveToLayerMainToolStripMenuItem.Text = "&Move to Layer...";
			this.moveToLayerMainToolStripMenuItem.Click += new System.EventHandler(this.moveToLayerMainToolStripMenuItem_Click);
			// 
			// FormSelect
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(624, 233);
			this.Controls.Add(this.layerToolStrip);
			this.Controls.Add(this.selectToolbar);
			this.Controls.Add(this.sheetToolStrip);
			this.Controls.Add(this.modulesToolbar);
			this.Controls.Add(this.mainMenu1);
			this.Enabled = false;
			this.Location = new System.Drawing.Point(10000, 10000);
			this.MainMenuStrip = this.mainMenu1;
			this.Name = "FormSelect";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "FormSelect";
			this.Load += new System.EventHandler(this.FormSelect_Load);
			this.selectToolbar.ResumeLayout(false);
			this.selectToolbar.PerformLayout();
			this.modulesToolbar.ResumeLayout(false);
			this.modulesToolbar.PerformLayout();
			this.mainMenu1.ResumeLayout(false);
			this.mainMenu1.PerformLayout();
			this.sheetContextMenuStrip.ResumeLayout(false);
			this.sheetToolStrip.ResumeLayout(false);
			this.sheetToolStrip.PerformLayout();
			this.layerToolStrip.ResumeLayout(false);
			this.layerToolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		/// <summary>
		/// Parent methods resolved in GetRefsToExternalFunctions and invoked with MdiParent as
		/// target.
		/// </summary>
		private MethodInfo _AddNewToolbar;
		private MethodInfo _AddModulesToolbarButton;
		private MethodInfo _Execute, _GetModuleFunction, _GetModuleWindow, _ActivateModule;
		private MethodInfo _SelectMaterial;
		/// <summary>
		/// The view module window whose Art3D control receives all the handlers and drawing flags;
		/// almost every method requires it to be set.
		/// </summary>
		public FormDisplay displayWindow;
		/// <summary>
		/// Pending command for lines whose function name is empty or a mouse event; cleared when a
		/// command finishes.
		/// </summary>
		private string activeFunction;
		/// <summary>
		/// "MOUSEDOWN", "MOUSEUP" or empty for typed input; SelectFromPoint and SelectWindow choose
		/// their stage by it.
		/// </summary>
		private string mouseAction;
		/// <summary>
		/// Parameter strings collected across Execute calls; SelectWindow reads its corners from
		/// its tail.
		/// </summary>
		private List<string> @params;
		private double m_xSelMin;
		private double m_ySelMin;
		private double m_zSelMin;
		private double m_xSelMax;
		private double m_ySelMax;
		private double m_zSelMax;

		/// <summary>
		/// Rotation center in world units, copied from the selection center when rotation starts.
		/// </summary>
		private double XRotctr, YRotctr;
		/// <summary>
		/// Selection center computed by RefreshExtents.
		/// </summary>
		private double XSelctr, YSelctr, ZSelctr;

		/// <summary>
		/// Screen position of the current press; compared with xMouseEnd/yMouseEnd to tell a click
		/// from a drag.
		/// </summary>
		private double xMouseStart, yMouseStart;
		/// <summary>
		/// World point where a rotation drag began; RotationMoving measures the angle from it.
		/// </summary>
		private double xMouseStart3D, yMouseStart3D,zMouseStart3D;
		private double xMouseCurrent, yMouseCurrent;
        private double xMouseCurrent3D, yMouseCurrent3D, zMouseCurrent3D;
        private double xMousePrevious, yMousePrevious;
		/// <summary>
		/// World anchor of a move or copy drag; FinishMoving subtracts it from the release point.
		/// </summary>
		private double xMousePrevious3D, yMousePrevious3D, zMousePrevious3D;
		private double xMouseEnd, yMouseEnd;
		/// <summary>
		/// Cached screen positions of the selection box corners, null when no box has been
		/// computed.
		/// </summary>
		private object pxSelMin2D;
		private object pySelMin2D;
		private object pxSelMax2D;
		private object pySelMax2D;
		private bool m_selectingWindow;
		private bool m_moveSelection;
        private bool m_rotateSelection;
        private bool m_copySelection;
        /// <summary>
        /// Current rotation in radians, reset to 0 when a rotation drag starts and sent as degrees
        /// on commit.
        /// </summary>
        private double Angle;
        /// <summary>
        /// Five rows of (x,y) forming the closed outline of the rotated box.
        /// </summary>
        private double[,] rotationBoxPoints;
        private bool isKeyDown;
		private bool externalCommand;
		/// <summary>
		/// Key value from the last KeyDown, 0 after any KeyUp.
		/// </summary>
		private int keyValue;
        private Cursor rotateCursor;
        private Cursor addtoSelectionCursor;
		private Cursor copySelectionCursor;
		private Cursor padlockCursor;
		private bool isInvalidOperation;
		/// <summary>
		/// True while a background bounds pass runs; RefreshSelection loops on it.
		/// </summary>
		private bool refreshSelectionInternalProcessing;

	}
}

/*
 * Keeps a DirectX camera for a 3D viewport as a position and a quaternion orientation, and turns
 * them into a view matrix only when asked. Changes to position or orientation set m_bNeedUpdated,
 * and GetViewMatrix then calls Update to rebuild the matrix. The camera's axes are read back from
 * that matrix, so translations, orbits and CameraDirection use the axes as of the last rebuild.
 * Look picks a work area centre and radius from the parent ART3DX, places the eye along a chosen
 * direction, and SetLookAt turns the resulting basis into a quaternion. Each position change goes
 * through the CameraPosition setter, which resizes the parent's far clip plane and marks the
 * selection scale factor for lazy recalculation; RenderText projects cut order labels to the
 * screen and has the parent draw them.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;


using Microsoft.DirectX;
using Microsoft.DirectX.DirectInput;
using Microsoft.DirectX.Direct3D;

using ArtGeometry;
using CaldaRen;
using ArtControlLibrary.DisplayComponent.VertexHandlers;
using ArtControlLibrary.DisplayComponent.DXDisplay;
using ArtControlLibrary.DisplayComponent.DXTiming;
using SettingsData;
using ArtDataSet;

namespace ArtControlLibrary.DisplayComponent.DXView
{
	/// <summary>
	/// Extension class for PropertyClass to allow the editing of the variables through the property grid
	/// </summary>
	public partial class ARTView
	{


		#region Variable Declarations And Initialisation

        /// <summary>
        /// Static, so it is shared by every ARTView; the static constructor sets it to zero and the
        /// three-argument constructor copies it into m_vectCamOffset, so changing it affects only
        /// views created afterwards.
        /// </summary>
        public static Vector3 m_DefCamOffset;
        public float m_CameraViewRadius;
        public float m_CameraOrbitIncrement;
        public float m_CameraSlideIncrement;
        /// <summary>
        /// Multiplies every translation distance in ApplyTranslation and OrthoApplyTranslation; the
        /// setter clamps it at zero, and zero stops all movement.
        /// </summary>
        public float m_CameraSpeed;
        /// <summary>
        /// ApplyRotate scales every angle by this value divided by 60, so 60 leaves angles
        /// unchanged, 120 doubles them and 0 turns rotation off.
        /// </summary>
        public float m_CameraRPM;
        /// <summary>
        /// Fraction of the remaining angle that each Slerp call covers; the setter keeps it within
        /// 0 to 1.
        /// </summary>
        public float m_CameraSlerpSpeed;
        /// <summary>
        /// Static, so every ARTView instance shares the last direction that Look applied; a
        /// NOTDEFINED request reuses it, and EXTENTS makes such a request return early.
        /// </summary>
        private static LookingDirection ActiveDirection;
        /// <summary>
        /// Owner that supplies the work box, the far clip plane, unprojection and text drawing; the
        /// position setter and Look both dereference it.
        /// </summary>
        private ART3DX parent;
        private Control WindowControl;
        private TimerType m_pTimeDelta;
        /// <summary>
        /// Rebuilt by Update as translation times rotation; the camera axis getters read its
        /// columns, so until the next Update they describe the camera as it was at the last
        /// rebuild.
        /// </summary>
        private Matrix m_matView;
        /// <summary>
        /// Raised by each change to position or orientation and cleared by Update; GetViewMatrix
        /// rebuilds the matrix only while it is set.
        /// </summary>
        private bool m_bNeedUpdated;
        /// <summary>
        /// Camera orientation, normalised after each rotation, Slerp step and SetLookAt so that
        /// rounding drift does not skew the rotation matrix.
        /// </summary>
        private Quaternion m_quatOrientation;
        private Vector3 m_vectPosition;
        /// <summary>
        /// Separate position moved only by the ortho move methods; the CameraPosition setter
        /// overwrites it with the new camera position, so ortho moves last only until the next
        /// ordinary position change.
        /// </summary>
        private Vector3 m_orthoPosition;
        /// <summary>
        /// Offset that Init and SetCameraOffset subtract from the current position; with the
        /// default zero offset those subtractions leave the position unchanged.
        /// </summary>
        private Vector3 m_vectCamOffset;
        /// <summary>
        /// Look replaces this with a plane through the origin whose normal depends on the view
        /// direction.
        /// </summary>
        private Plane m_coordinatePlane;
        private bool m_Perspective;
        private float m_OrthoZoomFactor;
        private float m_selRectLineScaleFactor;
        private float m_selRectNodeScaleFactor;
        /// <summary>
        /// Centre and radius of the area that Look frames; the selection node scale factor is also
        /// measured at this centre.
        /// </summary>
        private Vector3 m_ActiveWorkCentreCoord;
        private float m_ActiveWorkCentreRadius;

        /// <summary>
        /// Hidden from the property grid and from designer serialisation, so the position is set
        /// only from code.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
		public Vector3 CameraPosition
		{
			get
			{
				return m_vectPosition;
			}
			set
			{
                // Resizes the parent's far clip plane to twice the distance from the new position
                // to the work box centre, plus 10000, whichever branch runs; a distance of 500
                // gives a far plane of 11000.
                float len = parent.GetDistanceIn3D(value, parent.WorkBoxCentreCoordinate);
                if (len * 2 > parent.ZFarPlane)
                {
                    parent.ZFarPlane = len * 2;
                    parent.ZFarPlane += 10000.0f;
                }
                else
                {
                    parent.ZFarPlane = len * 2;
                    parent.ZFarPlane += 10000.0f;
                }

                // Reset the Orthographic camera position point
                SetCameraOrthoPos(value);

                // A new position changes how many world units a pixel covers, so the node scale
                // factor is recomputed on its next read and the parent is told that its start
                // point markers need rebuilding.
                m_NeedRecalculateSelectionNodeScaleFactor = true;
                parent.StartPointMarkersDataChanged = true;
                m_vectPosition = value;
                m_bNeedUpdated = true;
           }
        
        }


        /// <summary>
        /// Returns the camera Z axis from the last built view matrix, without normalising it; moves
        /// made since then are not reflected until Update runs.
        /// </summary>
        [Browsable(false)]
         public Vector3 CameraDirection
        {
            get
            {
                return GetCameraAxisZ();
            }
        }

        /// <summary>
        /// Set by the position setter, SetCameraOrthoPos and Update; cleared by the
        /// SelRectNodeScaleFactor getter once it has recomputed the factor.
        /// </summary>
        private bool m_NeedRecalculateSelectionNodeScaleFactor;
        /// <summary>
        /// Baseline factor at the last large jump; it stays 0 until the first non-zero factor is
        /// computed.
        /// </summary>
        private float m_oldScaleFactor;

        [Category("Selection"), Bindable(false), Description("Selection node scale factor")]
        public float SelRectNodeScaleFactor
        {
            get
            {
                // Recalculation is lazy: several camera changes between two reads cost only one
                // pair of unprojections.
                if (m_NeedRecalculateSelectionNodeScaleFactor)
                {
                    m_selRectNodeScaleFactor = CalculateSelectionNodeScaleFactor(ActiveWorkCentreCoordinate);
                    
                    // The first non-zero factor becomes the baseline, so the first comparison
                    // gives a difference of zero rather than comparing against the logarithm of
                    // zero.
                    if (m_oldScaleFactor == 0 && m_selRectNodeScaleFactor != 0)
                    {
                        m_oldScaleFactor = m_selRectNodeScaleFactor;
                    }

                    // Compares orders of magnitude: a difference above 0.15 in base-10 logarithms
                    // means the factor changed by more than about 1.41 times. From a baseline of
                    // 1.0, a new factor of 1.5 gives 0.176 and counts as a jump, while 1.3 gives
                    // 0.114 and does not.
                    double x = Math.Log10(m_selRectNodeScaleFactor);
                    double y = Math.Log10(m_oldScaleFactor);

                    if (Math.Abs(x - y) > 0.15f)
                    {
                        // The baseline moves only on a jump, so small changes add up until
                        // together they cross the threshold.
                        m_oldScaleFactor = m_selRectNodeScaleFactor;
                        string sheetName = Globals.GetWorkSheetName(Globals.WorkSheet);

                        if(parent.VertexBuffers.ContainsKey(sheetName))
                        {
                             // Only the first entry of the current sheet's buffer dictionary, in
                             // enumeration order, is checked; the parent's dataset is flagged as
                             // changed only when that entry holds fewer than 100000 line segments.
                             System.Collections.Generic.Dictionary<string, ArtGeometry.Pair<bool, System.Collections.Generic.List<LineSegment>>>.ValueCollection.Enumerator e =
                                    parent.VertexBuffers[sheetName].Values.GetEnumerator();

                            if (e.MoveNext() && e.Current.Value2.Count < 100000)
                            {
                                parent.DataSetDataChanged = true;
                            }
                        }
                    }

                    m_NeedRecalculateSelectionNodeScaleFactor = false;
                }

                return m_selRectNodeScaleFactor;
            }

            private set
            {
                m_selRectNodeScaleFactor = value;
            }
        }

        [Category("Selection"), Bindable(false), Description("Selection line scale factor")]
        public float SelRectLineScaleFactor
        {
            get
            {
                // The line factor is always a tenth of the node factor, and reading it can trigger
                // the lazy recalculation of the node factor.
                m_selRectLineScaleFactor = 0.1f * SelRectNodeScaleFactor;
                return m_selRectLineScaleFactor;
            }

            private set
            {
                m_selRectLineScaleFactor = value;
            }
        }

        [Category("View"), Bindable(true), Description("Perspective view.")]
        public bool Perspective
        {
            get
            {
                return m_Perspective;
            }

            set
            {
                m_Perspective = value;
            }
        }

        [Category("View"), Bindable(true), Description("Determines view radius for orbit movement.")]
        public float ViewRadius
        {
            get
            {
                return m_CameraViewRadius;
            }
            set
            {
                m_CameraViewRadius = value;
            }
        }

        [Category("View"), Bindable(true), Description("Determines increment for orbit movement in radians.")]
        public float CameraOrbitIncrement
        {
            get
            {
                return m_CameraOrbitIncrement;
            }

            set
            {
                m_CameraOrbitIncrement = value;
            }
        }

        [Category("View"), Bindable(true), Description("Determines increment for camera slide.")]
        public float CameraSlideIncrement
        {
            get
            {
                return m_CameraSlideIncrement;
            }
            set
            {
                m_CameraSlideIncrement = value;
            }
        }

        [Category("View"), Bindable(true), Description("Determines camera speed.")]
        public float CameraSpeed
        {
            get
            {
                return m_CameraSpeed;
            }

            set
            {
                // Negative speeds are stored as zero.
                m_CameraSpeed = (value < 0) ? 0 : value;
            }
        }

        [Category("View"), Bindable(true), Description("Determines camera rotations/minute (RPM).")]
        public float CameraRPM
        {
            get
            {
                return m_CameraRPM;
            }

            set
            {
                // Negative RPM is stored as zero, which makes every rotation angle zero.
                m_CameraRPM = (value < 0) ? 0 : value;
            }
        }

        [Category("View"), Bindable(true), Description("Determines camera slerp speed.")]
        public float CameraSlerpSpeed
        {
            get
            {
                return m_CameraSlerpSpeed;
            }

            set
            {
                // Values outside 0 to 1 are ignored and the previous speed is kept; with 0, Slerp
                // leaves the orientation where it is but still reports a change.
                m_CameraSlerpSpeed = (value >= 0 && value <= 1) ? value : m_CameraSlerpSpeed;
            }
        }

        [Category("View"), Bindable(true), Description("Selection plane location.")]
        public Plane CoordinatePlane
        {
            get
            {
                return m_coordinatePlane;
            }

            set
            {
                m_coordinatePlane = value;
            }
        }

        private bool m_freezeCamera;

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool FreezeCamera
        {
            get
            {
                return m_freezeCamera;
            }

            set
            {
                m_freezeCamera = value;
            }
        }

        private float m_selTolerance;

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float SelectionTolerance
        {
            get
            {
                // The tolerance is twice the node factor and is derived on every read, so it
                // tracks the zoom level.
                m_selTolerance = SelRectNodeScaleFactor * 2;
                return m_selTolerance;
            }

            private set
            {
                m_selTolerance = value;
            }
        }

        // Factor applied to zoom scale when in Orthographic view
        [Category("View"), Bindable(true), Description("Orthogonal view zooming factor.")]
        public float OrthoZoomFactor
        {
            get
            {
                // Look resets this to 1 whenever it applies any direction other than NOTDEFINED.
                return m_OrthoZoomFactor;
            }

            set
            {
                m_OrthoZoomFactor = value;
            }
        }

        /// <summary>
        /// Written by Look; SelRectNodeScaleFactor measures the screen-to-world scale at this
        /// point.
        /// </summary>
        public Vector3 ActiveWorkCentreCoordinate
        {
            get
            {
                return m_ActiveWorkCentreCoord;
            }

            set
            {
                m_ActiveWorkCentreCoord = value;
            }
        }

        /// <summary>
        /// Look sets this from the parent's box radius, or derives it from ViewRadius for a
        /// NOTDEFINED request.
        /// </summary>
        public float ActiveWorkCentreRadius
        {
            get
            {
                return m_ActiveWorkCentreRadius;
            }

            set
            {
                m_ActiveWorkCentreRadius = value;
            }
        }


        #endregion


        #region Defaults

        static ARTView()
        {
            // Zero offset, so new views start with no offset applied to their position.
            m_DefCamOffset = new Vector3(0, 0, 0);
        }

        /// <summary>
        /// Leaves parent null, so the position setter, Look and the selection factor, which all go
        /// through parent, need an instance made with the other constructor.
        /// </summary>
        public ARTView()
        {
        }

        public ARTView(ART3DX pClass, Control p, TimerType pTimeDelta)
        {
            // parent must be assigned before the position is set below, because the position
            // setter reads the parent's far plane and work box centre.
            parent = pClass;

            WindowControl = p;
            m_pTimeDelta = pTimeDelta;
            // Copies the current shared default offset; Init subtracts it from the position
            // shortly after.
            m_vectCamOffset = m_DefCamOffset;
            // Ensures that the selection node scale factor is calculated on start up
            m_NeedRecalculateSelectionNodeScaleFactor = true;
            // Set through the property so that the far plane and the ortho position are
            // initialised along with the position.
            CameraPosition = new Vector3(0, 0, 0);

            m_oldScaleFactor = 0;

            Perspective = false;
            OrthoZoomFactor = 1;
            CoordinatePlane = Plane.FromPointNormal(new Vector3(0, 0, 0),
                                                         new Vector3(0, 0, 1));
            FreezeCamera = false;

            // Init then applies the movement defaults, subtracts the offset from the position and
            // resets the orientation.
            Init();
        }

        public void Init()
        {
            // Default orbit radius; orbit slides are scaled by it, and Look overwrites it whenever
            // it applies a direction.
            ViewRadius = 130f;
            CameraSlideIncrement = 1.0f;
            // Stores 0.02 radians converted to degrees, about 1.146.
            CameraOrbitIncrement = Geometry.RadianToDegree(0.02f);
            CameraSlerpSpeed = 0.1f;
            CameraSpeed = 1.0f;
            CameraRPM = 60; /* 60 RPM = 1 rotation/second */

            // Set the view location if this is not done and the camera is zoomed to extents
            // the camera will not be set back to the origin point if another drawing is loaded
            Vector3 v = CameraPosition;
            // With the default zero offset the position is unchanged, but each call subtracts the
            // offset again: with an offset of (10,0,0), two calls move the camera 20 units in
            // negative X.
            v -= m_vectCamOffset;
            CameraPosition = v;

            // Set the camera's orientation.

            m_quatOrientation = Quaternion.Identity;

            // Update the view matrix to reflect the changes.
            m_matView = Matrix.Identity;
            // The view matrix stays the identity until the next GetViewMatrix or Update, so until
            // then the axis getters return the world axes.
            m_bNeedUpdated = true;
        }

        #endregion

        #region Ignore zero clean

        ~ARTView()
        {
        }

        #endregion
        private float CalculateSelectionNodeScaleFactor(Vector3 itemPosition)
        {
            // Direction comes from the last built view matrix and is normalised so that the dot
            // product below yields a true distance.
            Vector3 dir = CameraDirection;
            dir.Normalize();
            Vector3 ortho = dir;
            // len is the signed depth of the item along the view axis; ortho becomes the point on
            // that axis at the same depth, and the plane through it with normal -dir faces the
            // camera at the item's depth.
            float len = Vector3.Dot(itemPosition - CameraPosition, dir);
            ortho.Multiply(len);
            ortho.Add(CameraPosition);
            Plane worldPlan = Plane.FromPointNormal(ortho, -dir);
            // Unprojects the left and right edges of the primary screen, at its vertical middle,
            // onto that plane; the primary screen's bounds are used, not the control's size.
            Vector3 v = new Vector3(0, Screen.PrimaryScreen.Bounds.Height / 2f, 0);
            v = parent.UnProject(v, worldPlan);
            Vector3 v1;
            Rectangle r = Screen.PrimaryScreen.Bounds;
            v1 = new Vector3(r.Width, Screen.PrimaryScreen.Bounds.Height / 2f, 0);
            v1 = parent.UnProject(v1, worldPlan);
            // The factor is one hundredth of the world-space width spanned by the screen at that
            // depth: if the screen spans 2000 units there, the factor is 20.
            return parent.GetDistanceIn3D(v, v1) * (1E-2f);
        }

        public void SetCameraOffset(Vector3 vOffset)
        {
            // The offset is stored so that Init subtracts the same offset again later.
            m_vectCamOffset = vOffset;

            // At start point for new offset
            Vector3 v = CameraPosition;

            // subtract the camera offset (x,y,z) values from the camera position 
            v -= vOffset;
            // Position (0,0,0) with offset (10,0,0) becomes (-10,0,0); setting it through the
            // property also refreshes the far plane and the ortho position.
            CameraPosition = v;

            m_bNeedUpdated = true;
        }

        /// <summary>
        /// Sets the camera's orientation. Use Update() to update the view matrix or GetViewMatrix()
        /// </summary>
        /// <param name="quatOrient"></param>
        public void SetCameraOrientation(Quaternion quatOrient)
        {
            // Only marks the matrix as stale; the axis getters and CameraDirection keep their old
            // values until GetViewMatrix or Update runs.
            m_quatOrientation = quatOrient;
            m_bNeedUpdated = true;
        }

        #region SetLookAt
        /// <summary>
        /// Sets the camera's position and orientation to look at major axes
        /// </summary>
        /// <param name="vCamPosition">Camera location</param>
        /// <param name="vViewDir">Direction from the camera</param>
        /// <param name="vApproxCamUp">A vector that approximates the up vector</param>
        public void SetLookAt(Vector3 vCamPosition, Vector3 vViewDir, Vector3 vApproxCamUp)
        {
            // Builds an orthonormal basis: vViewDirR is the reversed view direction, perpendicular
            // is the up hint with its part along vViewDirR removed, and cross completes the set.
            // These three form the rows of a rotation matrix, which is then converted into a
            // quaternion.
            float w, x, y, z, fTrace;
            // build orthonormal basis
            Vector3 vViewDirR = -vViewDir;
            Vector3 perpendicular = vApproxCamUp - Vector3.Dot(vApproxCamUp, vViewDirR) * vViewDirR;
            perpendicular.Normalize();
            Vector3 cross = Vector3.Cross(perpendicular, vViewDirR);

            // convert from our Cartesian basis to a quaternion rotation matrix
            fTrace = (1.0f + cross.X + perpendicular.Y + vViewDirR.Z) / 4;

            w = (float)Math.Sqrt(fTrace);
            // w of exactly 1 means no rotation. Looking along (0,0,-1) with up (0,1,0) gives
            // vViewDirR (0,0,1), perpendicular (0,1,0), cross (1,0,0) and fTrace 1, so the
            // identity quaternion results.
            if (w == 1.0f)
            {
                x = y = z = 0;
            }
            else
            {
                // The off-diagonal sums are proportional to the products xz, xy and yz, and the
                // differences to w times one component (xyDiff to z, xzDiff to y, yzDiff to x);
                // only their signs are used below.
                float xzSum = vViewDirR.X + cross.Z;
                float xzDiff = vViewDirR.X - cross.Z;
                float xySum = cross.Y + perpendicular.X;
                float xyDiff = cross.Y - perpendicular.X;
                float yzSum = perpendicular.Z + vViewDirR.Y;
                float yzDiff = perpendicular.Z - vViewDirR.Y;

                // Magnitudes come from the diagonal, for example x squared is (1 + cross.X -
                // perpendicular.Y - vViewDirR.Z) / 4; the square roots are never negative, so the
                // signs are chosen afterwards.
                x = (float)Math.Sqrt(fTrace - (perpendicular.Y + vViewDirR.Z) / 2);
                y = (float)Math.Sqrt(fTrace - (cross.X + vViewDirR.Z) / 2);
                z = (float)Math.Sqrt(fTrace - (perpendicular.Y + cross.X) / 2);

                // Components smaller than this are treated as zero when deciding which sum or
                // difference to trust for a sign.
                double tolerance = Math.Sqrt(float.Epsilon);

                // choose the signs of the components from the off-diagonal sums and differences
                int nonZeroMask = ((x == 0) ? 0 : 1) * 4 + ((y == 0) ? 0 : 1) * 2 + ((z == 0) ? 0 : 1);

                // When w is non-zero, each non-zero difference fixes the sign of its component
                // relative to the positive w; when w is zero, the sums fix the components' signs
                // relative to each other.
                switch (nonZeroMask)
                {
                    // Only w is non-zero, so there is no sign to choose.
                    case 0:
                        break;
                    case 1:
                        if (w != 0 && xyDiff < 0) z = -z;
                        break;
                    case 2:
                        if (w != 0 && xzDiff < 0) y = -y;
                        break;
                    // With y and z both non-zero, diffMask shows which differences can be trusted;
                    // without w, the sign of yzSum makes y agree with z.
                    case 3:
                        if (w != 0)
                        {
                            int diffMask = ((xzDiff == 0) ? 0 : 1) * 2 + ((xyDiff == 0) ? 0 : 1);
                            switch (diffMask)
                            {
                                case 0:
                                    if (yzSum < 0) y = -y;
                                    break;
                                case 1:
                                    if (Math.Abs(y) < tolerance)
                                    {
                                        if (xyDiff < 0) z = -z;
                                    }
                                    else if (yzSum < 0) y = -y;
                                    break;
                                case 2:
                                    if (Math.Abs(z) < tolerance)
                                    {
                                        if (xzDiff < 0) y = -y;
                                    }
                                    else if (yzSum < 0) y = -y;
                                    break;
                                case 3:
                                    if (xzDiff < 0) y = -y;
                                    if (xyDiff < 0) z = -z;
                                    break;
                            }
                        }
                        else if (yzSum < 0) y = -y;
                        break;
                    // Only x is non-zero, so its sign comes from yzDiff alone, and only when w is
                    // non-zero.
                    case 4:
                        if (w != 0 && yzDiff < 0) x = -x;
                        break;
                    // With x and z both non-zero, xzSum settles the relative sign of x whenever
                    // the differences cannot.
                    case 5:
                        if (w != 0)
                        {
                            int diffMask = ((yzDiff == 0) ? 0 : 1) * 2 + ((xyDiff == 0) ? 0 : 1);
                            switch (diffMask)
                            {
                                case 0:
                                    if (xzSum < 0) x = -x;
                                    break;
                                case 1:
                                    if (Math.Abs(x) < tolerance)
                                    {
                                        if (xyDiff < 0) z = -z;
                                    }
                                    else if (xzSum < 0) x = -x;
                                    break;
                                case 2:
                                    if (Math.Abs(z) < tolerance)
                                    {
                                        if (yzDiff < 0) x = -x;
                                    }
                                    else if (xzSum < 0) x = -x;
                                    break;
                                case 3:
                                    if (xyDiff < 0) z = -z;
                                    if (yzDiff < 0) x = -x;
                                    break;
                            }
                        }
                        else if (xzSum < 0) x = -x;
                        break;
                    // With x and y both non-zero, xySum settles the relative sign of x whenever
                    // the differences cannot.
                    case 6:
                        if (w != 0)
                        {
                            int diffMask = ((yzDiff == 0) ? 0 : 1) * 2 + ((xzDiff == 0) ? 0 : 1);
                            switch (diffMask)
                            {
                                case 0:
                                    if (xySum < 0) x = -x;
                                    break;
                                case 1:
                                    if (Math.Abs(x) < tolerance)
                                    {
                                        if (xzDiff < 0) y = -y;
                                    }
                                    else if (xySum < 0) x = -x;
                                    break;
                                case 2:
                                    if (Math.Abs(z) < tolerance)
                                    {
                                        if (yzDiff < 0) x = -x;
                                    }
                                    else if (xySum < 0) x = -x;
                                    break;
                                case 3:
                                    if (xzDiff < 0) y = -y;
                                    if (yzDiff < 0) x = -x;
                                    break;
                            }
                        }
                        else if (xySum < 0) x = -x;
                        break;
                    // All three components are non-zero: each non-zero difference fixes its
                    // component against w, and when w is near zero, sumMask (bit 4 xzSum, bit 2
                    // xySum, bit 1 yzSum) decides the relative signs.
                    case 7:
                        {
                            // all components are nonzero
                            int diffMask = ((yzDiff == 0) ? 0 : 1) * 4 + ((xzDiff == 0) ? 0 : 1) * 2 + ((xyDiff == 0) ? 0 : 1);
                            switch (diffMask)
                            {
                                case 0:
                                    if (Math.Abs(w) < tolerance)
                                    {
                                        int sumMask = ((xzSum == 0) ? 0 : 1) * 4 + ((xySum == 0) ? 0 : 1) * 2 + ((yzSum == 0) ? 0 : 1);
                                        switch (sumMask)
                                        {
                                            case 1:
                                                if (yzSum < 0) y = -y;
                                                break;
                                            case 2:
                                                if (xySum < 0) x = -x;
                                                break;
                                            case 3:
                                                if (Math.Abs(x) < tolerance)
                                                {
                                                    if (yzSum < 0) y = -y;
                                                }
                                                else if (xySum < 0) x = -x;
                                                break;
                                            case 4:
                                                if (xzSum < 0) z = -z;
                                                break;
                                            case 5:
                                                if (Math.Abs(x) < tolerance)
                                                {
                                                    if (yzSum < 0) y = -y;
                                                }
                                                else if (xzSum < 0) x = -x;
                                                break;
                                            case 6:
                                                if (Math.Abs(z) < tolerance)
                                                {
                                                    if (xySum < 0) y = -y;
                                                }
                                                else if (xzSum < 0) x = -x;
                                                break;
                                            case 7:
                                                // Bits are set for non-negative sums. When exactly
                                                // two sums are negative they share one component,
                                                // and flipping it makes both products positive: mask
                                                // 1 means xzSum and xySum are negative, so x is
                                                // flipped.
                                                int signMask = ((xzSum < 0) ? 0 : 1) * 4 + ((xySum < 0) ? 0 : 1) * 2 + ((yzSum < 0) ? 0 : 1);
                                                switch (signMask)
                                                {
                                                    case 1:
                                                        x = -x;
                                                        break;
                                                    case 2:
                                                        z = -z;
                                                        break;
                                                    case 4:
                                                        y = -y;
                                                        break;
                                                }
                                                break;
                                        }
                                    }
                                    break;
                                case 1:
                                    if (xyDiff < 0) z = -z;
                                    if (Math.Abs(w) < tolerance)
                                    {
                                        int sumMask = ((xzSum == 0) ? 0 : 1) * 4 + ((xySum == 0) ? 0 : 1) * 2 + ((yzSum == 0) ? 0 : 1);
                                        switch (sumMask)
                                        {
                                            case 1:
                                                // z has just been fixed by xyDiff, so y is flipped
                                                // when needed to make the sign of y times z match
                                                // yzSum.
                                                if (yzSum > 0) { if (z < 0) y = -y; } else if (z > 0) y = -y;
                                                break;
                                            case 2:
                                                if (xySum < 0) y = -y;
                                                break;
                                            case 3:
                                                if (yzSum > 0) { if (z < 0) y = -y; } else if (z > 0) y = -y;
                                                if (xySum > 0) { if (y < 0) x = -x; } else if (y > 0) x = -x;
                                                break;
                                            case 4:
                                                if (xzSum > 0) { if (z < 0) x = -x; } else if (z > 0) x = -x;
                                                break;
                                            case 5:
                                            case 7:
                                                if (yzSum > 0) { if (z < 0) y = -y; } else if (z > 0) y = -y;
                                                if (xzSum > 0) { if (z < 0) x = -x; } else if (z > 0) x = -x;
                                                break;
                                            case 6:
                                                if (xzSum > 0) { if (z < 0) x = -x; } else if (z > 0) x = -x;
                                                if (xySum > 0) { if (x < 0) y = -y; } else if (x > 0) y = -y;
                                                break;
                                        }
                                    }
                                    break;
                                case 2:
                                    // y has just been fixed by xzDiff, and the remaining
                                    // components are made to agree with it through the sums.
                                    if (xzDiff < 0) y = -y;
                                    if (Math.Abs(w) < tolerance)
                                    {
                                        int sumMask = ((xzSum == 0) ? 0 : 1) * 4 + ((xySum == 0) ? 0 : 1) * 2 + ((yzSum == 0) ? 0 : 1);
                                        switch (sumMask)
                                        {
                                            case 1:
                                                if (yzSum > 0) { if (y < 0) z = -z; } else if (y > 0) z = -z;
                                                break;
                                            case 2:
                                                if (xySum > 0) { if (y < 0) x = -x; } else if (y > 0) x = -x;
                                                break;
                                            case 3:
                                            case 7:
                                                if (xySum > 0) { if (y < 0) x = -x; } else if (y > 0) x = -x;
                                                if (yzSum > 0) { if (y < 0) z = -z; } else if (y > 0) z = -z;
                                                break;
                                            case 4:
                                                if (xzSum < 0) x = -x;
                                                break;
                                            case 5:
                                                if (yzSum > 0) { if (y < 0) z = -z; } else if (y > 0) z = -z;
                                                if (xzSum > 0) { if (z < 0) x = -x; } else if (z > 0) x = -x;
                                                break;
                                            case 6:
                                                if (xySum > 0) { if (y < 0) x = -x; } else if (y > 0) x = -x;
                                                if (xzSum > 0) { if (x < 0) z = -z; } else if (x > 0) z = -z;
                                                break;
                                        }
                                    }
                                    break;
                                // Two differences fix y and z, and x then follows from xzSum
                                // against z or, failing that, from xySum against y.
                                case 3:
                                    if (xzDiff < 0) y = -y;
                                    if (xyDiff < 0) z = -z;
                                    if (xzSum != 0)
                                    {
                                        if (xzSum > 0) { if (z < 0) x = -x; } else if (z > 0) x = -x;
                                    }
                                    else if (xySum != 0)
                                    {
                                        if (xySum > 0) { if (y < 0) x = -x; } else if (y > 0) x = -x;
                                    }
                                    break;
                                case 4:
                                    // x has just been fixed by yzDiff, and the remaining
                                    // components are made to agree with it through the sums.
                                    if (yzDiff < 0) x = -x;
                                    if (Math.Abs(w) < tolerance)
                                    {
                                        int sumMask = ((xzSum == 0) ? 0 : 1) * 4 + ((xySum == 0) ? 0 : 1) * 2 + ((yzSum == 0) ? 0 : 1);
                                        switch (sumMask)
                                        {
                                            case 1:
                                                if (yzSum < 0) z = -z;
                                                break;
                                            case 2:
                                                if (xySum > 0) { if (x < 0) y = -y; } else if (x > 0) y = -y;
                                                break;
                                            case 3:
                                                if (xySum > 0) { if (x < 0) y = -y; } else if (x > 0) y = -y;
                                                if (yzSum > 0) { if (y < 0) z = -z; } else if (y > 0) z = -z;
                                                break;
                                            case 4:
                                                if (xzSum > 0) { if (x < 0) z = -z; } else if (x > 0) z = -z;
                                                break;
                                            case 5:
                                                if (xzSum > 0) { if (x < 0) z = -z; } else if (x > 0) z = -z;
                                                if (yzSum > 0) { if (z < 0) y = -y; } else if (z > 0) y = -y;
                                                break;
                                            case 6:
                                            case 7:
                                                if (xzSum > 0) { if (x < 0) z = -z; } else if (x > 0) z = -z;
                                                if (xySum > 0) { if (x < 0) y = -y; } else if (x > 0) y = -y;
                                                break;
                                        }
                                    }
                                    break;
                                case 5:
                                    if (yzDiff < 0) x = -x;
                                    if (xyDiff < 0) z = -z;
                                    if (yzSum != 0)
                                    {
                                        if (yzSum > 0) { if (z < 0) y = -y; } else if (z > 0) y = -y;
                                    }
                                    else if (xySum != 0)
                                    {
                                        if (xySum > 0) { if (x < 0) y = -y; } else if (x > 0) y = -y;
                                    }
                                    break;
                                case 6:
                                    if (yzDiff < 0) x = -x;
                                    if (xzDiff < 0) y = -y;
                                    if (yzSum != 0)
                                    {
                                        if (yzSum > 0) { if (y < 0) z = -z; } else if (y > 0) z = -z;
                                    }
                                    else if (xzSum != 0)
                                    {
                                        if (xzSum > 0) { if (x < 0) z = -z; } else if (x > 0) z = -z;
                                    }
                                    break;
                                // All three differences are non-zero, so each one fixes the sign
                                // of its own component directly.
                                case 7:
                                    if (yzDiff < 0) x = -x;
                                    if (xzDiff < 0) y = -y;
                                    if (xyDiff < 0) z = -z;
                                    break;
                            }
                        }
                        break;
                }
            }

            // Finally store the quaternion
            m_quatOrientation = new Quaternion(x, y, z, w);
            // Normalised to remove rounding from the square roots; the position is then set
            // through the property, which marks the view matrix stale.
            m_quatOrientation.Normalize();

            // Create the view matrix.
            CameraPosition = vCamPosition;
        }


        #region OrthoPosition
        /// <summary>
        /// Returns updated Camera Position when in Orthographic view
        /// </summary>
        /// <returns></returns>
        public Vector3 GetCameraOrthoPos()
        {
            // Returns the separate ortho position, which the ortho move methods change without
            // touching CameraPosition.
            return m_orthoPosition;
        }

        /// <summary>
        /// sets a position of the CAmera when cameraOrthoView is true
        /// to Camera Position
        /// </summary>
        /// <param name="NewPos"></param>
        public void SetCameraOrthoPos(Vector3 NewPos)
        {
            // Also marks the selection factor for recalculation, so that ortho moves refresh it on
            // the next read.
            m_orthoPosition = NewPos;
            m_NeedRecalculateSelectionNodeScaleFactor = true;
        }
        #endregion

        public Vector3 GetLightDirection()
        {
            // The light shines along the camera Z axis, so it follows the view, with the same lag
            // until the next Update.
            return GetCameraAxisZ();
        }
        #endregion
        #region Camera Movements - Instant

        public void PitchUp(float AngleIncrementInDegrees)
        {
            float AngleIncrement = Geometry.DegreeToRadian(AngleIncrementInDegrees);
            // Pitching up is a negative rotation about the camera X axis; the angle is scaled by
            // CameraRPM/60 in ApplyRotate.
            Pitch(-AngleIncrement);

        }
        public void PitchDown(float AngleIncrementInDegrees)
        {
            float AngleIncrement = Geometry.DegreeToRadian(AngleIncrementInDegrees);
            Pitch(AngleIncrement);
        }

        public void YawRight(float AngleIncrementInDegrees)
        {
            float AngleIncrement = Geometry.DegreeToRadian(AngleIncrementInDegrees);
            // Yawing right is a negative rotation about the camera Y axis.
            Yaw(-AngleIncrement);
        }

        public void YawLeft(float AngleIncrementInDegrees)
        {
            float AngleIncrement = Geometry.DegreeToRadian(AngleIncrementInDegrees);
            Yaw(AngleIncrement);
        }

        public void RollRight(float AngleIncrementInDegrees)
        {
            float AngleIncrement = Geometry.DegreeToRadian(AngleIncrementInDegrees);
            // Rolling right is a negative rotation about the camera Z axis.
            Roll(-AngleIncrement);
        }

        public void RollLeft(float AngleIncrementInDegrees)
        {
            float AngleIncrement = Geometry.DegreeToRadian(AngleIncrementInDegrees);
            Roll(AngleIncrement);
        }

        public void MoveForwards(float Distance)
        {
            // Forward is a negative step along the camera Z axis, so a positive distance moves the
            // eye against that axis.
            ApplyTranslation(-Distance, MovingDirection.FORWARDS);
        }

        public void MoveBackwards(float Distance)
        {
            ApplyTranslation(Distance, MovingDirection.BACKWARDS);
        }

        public void OrthoMoveForwards(float Distance)
        {
            // Ortho moves shift only the ortho position; CameraPosition and the far plane stay as
            // they are.
            this.OrthoApplyTranslation(-Distance, MovingDirection.FORWARDS);
        }

        public void OrthoMoveBackwards(float Distance)
        {
            this.OrthoApplyTranslation(Distance, MovingDirection.BACKWARDS);
        }

        public void MoveForwards()
        {
            Vector3 vCamPosition = CameraPosition;
            Vector3 vWBCCoord = parent.WorkBoxCentreCoordinate;
            Vector3 vDif = vWBCCoord - vCamPosition;
            float distZ = Math.Abs(vDif.Z);
            // Steps half of the Z gap to the work box centre, along the camera axis: with the
            // camera at Z 100 and the centre at Z 0 it moves 50 units, times CameraSpeed.
            MoveForwards(distZ * 0.5f);
        }

        public void MoveBackwards()
        {
            Vector3 vCamPosition = CameraPosition;
            Vector3 vWBCCoord = parent.WorkBoxCentreCoordinate;
            Vector3 vDif = vWBCCoord - vCamPosition;
            float distZ = Math.Abs(vDif.Z);
            // Steps back by the whole Z gap, 100 units in the same example, so repeated calls move
            // the camera further away each time.
            MoveBackwards(distZ * 1.0f);
        }

        public void SlideLeft(float Distance)
        {
            // Left and down pass negative distances along the camera X and Y axes; right and up
            // pass positive ones.
            ApplyTranslation(-Distance, MovingDirection.SLIDELEFT);
        }
        public void SlideRight(float Distance)
        {
            ApplyTranslation(Distance, MovingDirection.SLIDERIGHT);
        }

        public void SlideUp(float Distance)
        {
            ApplyTranslation(Distance, MovingDirection.SLIDEUP);
        }

        public void SlideDown(float Distance)
        {
            ApplyTranslation(-Distance, MovingDirection.SLIDEDOWN);
        }


        #region Orbit methods
        /// <summary>
        /// Yaws and then slides sideways by sin(angle) times ViewRadius to swing around the work
        /// centre: 2 degrees with a radius of 130 slides about 4.54 units, times CameraSpeed. The
        /// slide uses the axes as of the last Update, because Yaw only marks the matrix as stale.
        /// </summary>
        public void OrbitLeft(float degrees)
        {
            float angle = Geometry.DegreeToRadian(degrees);
            Yaw(angle);
            SlideRight((float)Math.Sin(angle) * ViewRadius);
        }

        public void OrbitRight(float degrees)
        {
            float angle = Geometry.DegreeToRadian(degrees);
            Yaw(-angle);
            SlideLeft((float)Math.Sin(angle) * ViewRadius);
        }

        /// <summary>
        /// Pitches and then slides vertically by sin(angle) times ViewRadius, in the same way as
        /// the horizontal orbits.
        /// </summary>
        public void OrbitUp(float degrees)
        {
            float angle = Geometry.DegreeToRadian(degrees);
            Pitch(-angle);
            SlideUp((float)Math.Sin(angle) * ViewRadius);
        }

        public void OrbitDown(float degrees)
        {
            float angle = Geometry.DegreeToRadian(degrees);
            Pitch(angle);
            SlideDown((float)Math.Sin(angle) * ViewRadius);
        }
        #endregion


        public Matrix GetViewMatrix()
        {
            // Rebuilds only when something changed since the last Update, so repeated calls in a
            // frame cost nothing.
            if (m_bNeedUpdated)
                Update();

            return m_matView;
        }

        /// <summary>
        /// If calling before SetViewMatrix()
        /// this is the camera's local x-axis.
        /// Calling this from OnFrameMove will never be valid.
        /// </summary>
        /// <returns></returns>
        public Vector3 GetCameraAxisX()
        {
            // Reads the first column of the view matrix. The matrix is translation times rotation,
            // so its upper 3×3 block is the rotation alone and the position does not change the
            // axes.
            Vector3 xAxis;

            xAxis.X = m_matView.M11;
            xAxis.Y = m_matView.M21;
            xAxis.Z = m_matView.M31;

            return xAxis;
        }

        /// <summary>
        /// If calling before SetViewMatrix()
        /// this is the camera's local y-axis.
        /// Calling this from OnFrameMove will never be valid.
        /// </summary>
        /// <returns></returns>
        public Vector3 GetCameraAxisY()
        {
            Vector3 yAxis;

            yAxis.X = m_matView.M12;
            yAxis.Y = m_matView.M22;
            yAxis.Z = m_matView.M32;

            return yAxis;
        }

        /// <summary>
        /// If calling before SetViewMatrix()
        /// this is the camera's local z-axis.
        /// Calling this from OnFrameMove will never be valid.
        /// </summary>
        /// <returns></returns>
        public Vector3 GetCameraAxisZ()
        {
            Vector3 zAxis;

            zAxis.X = m_matView.M13;
            zAxis.Y = m_matView.M23;
            zAxis.Z = m_matView.M33;

            return zAxis;
        }

        public Quaternion GetCameraRotation()
        {
            return m_quatOrientation;
        }
        /// <summary>
        /// Rotates the camera around camera's local x-axis.
        /// </summary>
        /// <param name="pOrientation"></param>
        /// <param name="Angle"></param>
        /// <returns></returns>
        public bool RotateAroundCameraXAxis(ref Quaternion pOrientation, float Angle)
        {
            bool bResult = false;

            // The local X axis is turned into world space by the current orientation, and the
            // rotation about it is composed after the orientation; with the identity orientation
            // the axis stays (1,0,0). The result is true in every case.
            Quaternion qRotation = Quaternion.RotationAxis(TransformVector(pOrientation, new Vector3(1.0f, 0.0f, 0.0f)), Angle);

            pOrientation = Quaternion.Multiply(pOrientation, qRotation);
            bResult = true;

            return bResult;
        }

        /// <summary>
        ///  Rotates the camera around camera's local y-axis.
        /// </summary>
        /// <param name="pOrientation"></param>
        /// <param name="Angle"></param>
        /// <returns></returns>
        public bool RotateAroundCameraYAxis(ref Quaternion pOrientation, float Angle)
        {
            bool bResult = false;

            // The same composition as for the X axis, using the local Y axis.
            Quaternion qRotation = Quaternion.RotationAxis(TransformVector(pOrientation, new Vector3(0.0f, 1.0f, 0.0f)), Angle);

            pOrientation = Quaternion.Multiply(pOrientation, qRotation);
            bResult = true;

            return bResult;
        }

        /// <summary>
        /// Rotates the camera around camera's local z-axis.
        /// </summary>
        /// <param name="pOrientation"></param>
        /// <param name="Angle"></param>
        /// <returns></returns>
        public bool RotateAroundCameraZAxis(ref Quaternion pOrientation, float Angle)
        {
            bool bResult = false;

            // The same composition as for the X axis, using the local Z axis.
            Quaternion qRotation = Quaternion.RotationAxis(TransformVector(pOrientation, new Vector3(0.0f, 0.0f, 1.0f)), Angle);

            pOrientation = Quaternion.Multiply(pOrientation, qRotation);
            bResult = true;

            return bResult;
        }

        /// <summary>
        /// Rotates the camera around an arbitrary axis.
        /// </summary>
        /// <param name="pOrientation">The resuting orientation</param>
        /// <param name="Axis">Axis of rotation. Can be any three-dimensional vector we have to first transform our Axis from camera space to world space because
        ///   our axis could be anything the client passes in
        /// </param>
        /// <param name="Angle">Angle in radians</param>
        /// <returns></returns>
        public bool RotateAroundCameraArbitraryAxis(ref Quaternion pOrientation, Vector3 Axis, float Angle)
        {
            bool bResult = false;

            // Axis is given in camera space and turned into world space by the orientation first;
            // the angle is in radians, and true is returned in every case.
            Quaternion qRotation = Quaternion.RotationAxis(TransformVector(pOrientation, Axis), Angle);

            pOrientation = Quaternion.Multiply(pOrientation, qRotation);
            bResult = true;

            return bResult;
        }


        /// <summary>
        /// Interpolates the current orientation toward the new orientation. This approximates a circular arc with a straight line check deltaTicks parameter that allows us to control
        /// the speed of the interpolation. This parameter is proportional to the time that elapsed since the last call.
        ///
        /// Reference:  http://www.gamedev.net/reference/articles/article1095.asp
        ///   Slerp is an acronym for spherical linear interpolation, which means that the interpolation will follow the shortest path along a sphere. It is the interpolation
        ///    of choice when you wish to smoothly reorient an object from a to b in object space independent of its current orientation The last parameter controls the degree of
        ///  interpolation. If T = 0.0, it means that the slerp will return CurrentOrientation and if T = 1.0, it will return NewOrientation
        /// </summary>
        /// <param name="NewOrientation"></param>
        /// <returns></returns>
        public bool Slerp(Quaternion NewOrientation)
        {
            bool bResult = false;

            //if no difference, just return false
            if (m_quatOrientation == NewOrientation)
                return false;

            // Each call covers CameraSlerpSpeed of the remaining angle: at the default 0.1, ten
            // calls cover about 65% of the original angle, since 0.9 to the tenth power is about
            // 0.35.
            Quaternion qOrient = Quaternion.Slerp(m_quatOrientation, NewOrientation, CameraSlerpSpeed);
            m_quatOrientation = qOrient;

            m_quatOrientation = Quaternion.Normalize(m_quatOrientation);
            bResult = true;
            m_bNeedUpdated = true;

            return bResult;
        }


        public void Look_NotDefined()
        {
            // Reapplies the last direction, keeping the current ViewRadius as the distance from
            // the centre.
            Look(LookingDirection.NOTDEFINED);
        }

        public void Look_Extents()
        {
            // Keeps the current orientation and only pulls the camera back to frame the work box.
            Look(LookingDirection.EXTENTS);
        }

        public void Look_WorldPlan()
        {
            Look(LookingDirection.WORLDPLAN);
        }

        public void Look_WorldPlanSheet()
        {
            Look(LookingDirection.WORKSHEET);
        }

        public void Look_Left()
        {
            Look(LookingDirection.LEFT);
        }

        public void Look_Front()
        {
            Look(LookingDirection.FRONT);
        }

        public void Look_Bottom()
        {
            Look(LookingDirection.BOTTOM);
        }

        public void Look_Back()
        {
            Look(LookingDirection.BACK);
        }

        public void Look_Right()
        {
            Look(LookingDirection.RIGHT);
        }

        public void Look_Isometric_SE()
        {
            Look(LookingDirection.ISOMETRIC_SE);
        }

        public void Look_Isometric_SW()
        {
            Look(LookingDirection.ISOMETRIC_SW);
        }

        public void Look_Isometric_NE()
        {
            Look(LookingDirection.ISOMETRIC_NE);
        }

        public void Look_Isometric_NW()
        {
            Look(LookingDirection.ISOMETRIC_NW);
        }

        public void Look_Isometric_NegSE()
        {
            Look(LookingDirection.ISOMETRIC_NEGSE);
        }

        public void Look_Isometric_NegSW()
        {
            Look(LookingDirection.ISOMETRIC_NEGSW);
        }

        public void Look_Isometric_NegNE()
        {
            Look(LookingDirection.ISOMETRIC_NEGNE);
        }

        public void Look_Isometric_NegNW()
        {
            Look(LookingDirection.ISOMETRIC_NEGNW);
        }


        #endregion
        #region Camera Movements - Methods
        #region Utilities
        private Vector3 TransformVector(Quaternion Orientation, Vector3 Axis)
        {
            Vector3 result;
            // Rotates the vector, taken as a row, by the orientation's matrix; the added
            // fourth-row terms are zero for a pure rotation matrix, so only rotation takes place.
            Matrix M = Matrix.RotationQuaternion(Orientation);

            result.X = Axis.X * M.M11 + Axis.Y * M.M21 + Axis.Z * M.M31 + M.M41;
            result.Y = Axis.X * M.M12 + Axis.Y * M.M22 + Axis.Z * M.M32 + M.M42;
            result.Z = Axis.X * M.M13 + Axis.Y * M.M23 + Axis.Z * M.M33 + M.M43;

            return result;
        }


        #endregion

        private void Pitch(float Angle)
        {
            // Pitch turns about the camera X axis, Yaw about Y and Roll about Z.
            ApplyRotate(Angle, OrientationEnum.PITCH);
        }

        private void Roll(float Angle)
        {
            ApplyRotate(Angle, OrientationEnum.ROLL);
        }

        private void Yaw(float Angle)
        {
            ApplyRotate(Angle, OrientationEnum.YAW);
        }

        private void ApplyTranslation(float Distance, MovingDirection ceDir)
        {
            Vector3 v;

            // Adds the chosen camera axis times Distance times CameraSpeed; callers supply the
            // sign. Axis (0,0,1), distance -50 and speed 1 lower Z by 50. The axes come from the
            // last Update.
            Vector3 CamPos = CameraPosition;
            MovingDirection either = ceDir;

            switch (either)
            {
                case MovingDirection.FORWARDS:
                case MovingDirection.BACKWARDS:
                    v = GetCameraAxisZ();
                    CamPos += v * Distance * CameraSpeed;
                    break;
                case MovingDirection.SLIDELEFT:
                case MovingDirection.SLIDERIGHT:
                    v = GetCameraAxisX();
                    CamPos += v * Distance * CameraSpeed;
                    break;
                case MovingDirection.SLIDEUP:
                case MovingDirection.SLIDEDOWN:
                    v = GetCameraAxisY();
                    CamPos += v * Distance * CameraSpeed;
                    break;
            }

            // Update the camera position.
            CameraPosition = CamPos;
        }

        private void OrthoApplyTranslation(float Distance, MovingDirection ceDir)
        {
            Vector3 v;

            // Only forward and backward are handled; any other direction leaves the position as it
            // was but still marks the scale factor for recalculation.
            Vector3 CamPos = GetCameraOrthoPos();
            MovingDirection either = ceDir;

            switch (either)
            {
                case MovingDirection.FORWARDS:
                case MovingDirection.BACKWARDS:
                    v = GetCameraAxisZ();
                    CamPos += v * Distance * CameraSpeed;
                    break;
            }

            // Reset the orthographic camera position point
            SetCameraOrthoPos(CamPos);
        }

        private void ApplyRotate(float Angle, OrientationEnum oeOrient)
        {
            // Scale the rotation factor by RPM factor
            // (ie how many Rotations per Minute would flip it 360 degrees)
            Angle *= m_CameraRPM / 60;

            // Apply to camera rotation
            OrientationEnum either = oeOrient;
            switch (either)
            {
                case OrientationEnum.PITCH:
                    RotateAroundCameraXAxis(ref m_quatOrientation, Angle);
                    break;
                case OrientationEnum.YAW:
                    RotateAroundCameraYAxis(ref m_quatOrientation, Angle);
                    break;
                case OrientationEnum.ROLL:
                    RotateAroundCameraZAxis(ref m_quatOrientation, Angle);
                    break;
            }

            // Make Normal
            m_quatOrientation.Normalize();

            // Only marks the matrix as stale; the axis getters keep their old values until Update.
            m_bNeedUpdated = true;
        }
        #endregion


        // Updates the view Matrix
        public void Update()
        {
            // Note when the camera moves position is not the centre of camera space because position may be further from coord system origin so we must reposition the world around the camera
            Matrix matTranslation;
            // The world is first moved so that the camera sits at the origin, and is then rotated
            // by the conjugate of the orientation, which is the inverse for a unit quaternion.
            Vector3 camPos = CameraPosition;
            matTranslation = Matrix.Translation(-camPos.X, -camPos.Y, -camPos.Z);

            //Rotate the matrix to transform the world about the central object. Since we can't rotate the camera we can rotate the world, this line is the equivalent of rotating the camera about an axis
            // actually doing inverse rotation of the world
            Matrix matRotation = Matrix.RotationQuaternion(new Quaternion(-m_quatOrientation.X,
                                                                        -m_quatOrientation.Y,
                                                                        -m_quatOrientation.Z,
                                                                         m_quatOrientation.W));
            
            //We concatenate them so the world will first be transformed before we apply the rotation
            m_matView = Matrix.Multiply(matTranslation, matRotation);

            //this should determine whether we rotate or not since it has now been updated
            m_bNeedUpdated = false;

            // Selections must be updated because if the view changes the different current mesh
            // would influence the result
            m_NeedRecalculateSelectionNodeScaleFactor = true;

        }


        private double GetTimeDelta()
        {


            // Returns the timer's delta when a timer was supplied, otherwise a fixed 0.01.
            if (m_pTimeDelta != null)
                return m_pTimeDelta.m_TimeDelta;
            return 0.01f;	// Set a default time delta value of some sort

        }


        private void Look(LookingDirection Direction)
        {
            // Paranoia is a virtue not a sin

            if (parent.m_newDrawingLoaded)
            {
                // A new drawing with a zero radius returns without moving the camera;
                // m_newDrawingLoaded stays set, so the next Look tries again.
                if (parent.WorkBoxCentreRadius == 0)
                    return;

                ActiveWorkCentreCoordinate = parent.WorkBoxCentreCoordinate;
                ActiveWorkCentreRadius = parent.WorkBoxCentreRadius;
            }
            else
            {
                // Added this check in as sometimes when vector "ENTITIES" are not present and the mesh entities
                // need recalculation, the distance from the camera becomes very large and the camera goes to
                // a wildly different location.

                if ((parent.VertexBuffers.ContainsKey(Globals.GetWorkSheetName(Globals.WorkSheet))) && 
                    ((parent.VertexBuffers[Globals.GetWorkSheetName(Globals.WorkSheet)].Count < 1) && (parent.GetMeshEntities().Count < 1)) ||
                    ((parent.GetDataBase() != null) && 
                    (parent.GetDataBase().Count < 1) || (parent.GetDataBase()) == null))
                {
                    // Under C# precedence this branch runs when the sheet's buffer entry exists
                    // but is empty and there are no mesh entities, or when the database is null or
                    // empty; the camera then frames the worksheet box instead.
                    ActiveWorkCentreCoordinate = parent.WorkSheetBoxCentreCoordinate;
                    ActiveWorkCentreRadius = parent.WorkSheetBoxCentreRadius;
                }
    
                else
                {
                    // Note we are using a cached rectangle and sphere. We are here to avoid repeated
                    // recalculation
                    
                    // If we are restoring  back to the work sheet view ensure that the extents info
                    // does not get switched to.
                    if ((Direction == LookingDirection.WORKSHEET) ||
                       ((Direction == LookingDirection.NOTDEFINED) &&
                       (ActiveDirection == LookingDirection.WORKSHEET)))
                    {
                        // An explicit WORKSHEET request, or a NOTDEFINED one while WORKSHEET is
                        // active, frames the worksheet box; every other direction frames the work
                        // box.
                        ActiveWorkCentreCoordinate = parent.WorkSheetBoxCentreCoordinate;
                        ActiveWorkCentreRadius = parent.WorkSheetBoxCentreRadius;
                    }
                    else if ((Direction == LookingDirection.EXTENTS) ||
                            ((Direction == LookingDirection.NOTDEFINED) &&
                            (ActiveDirection == LookingDirection.EXTENTS)))
                    {
                        ActiveWorkCentreCoordinate = parent.WorkBoxCentreCoordinate;
                        ActiveWorkCentreRadius = parent.WorkBoxCentreRadius;
                    }
                    else
                    {
                        ActiveWorkCentreCoordinate = parent.WorkBoxCentreCoordinate;
                        ActiveWorkCentreRadius = parent.WorkBoxCentreRadius;
                    }
                }
            }

            // The eye distance is 2.613 times the radius: a radius of 100 gives 261.3, which also
            // becomes the orbit radius.
            float ExtentsLookingDistance = 2.613F * ActiveWorkCentreRadius;

            if (Direction != LookingDirection.NOTDEFINED)
                ViewRadius = ExtentsLookingDistance;
            else
            {
                // A NOTDEFINED request keeps the current distance and derives the radius from it:
                // a ViewRadius of 130 gives about 49.75.
                ExtentsLookingDistance = ViewRadius;
                ActiveWorkCentreRadius = ExtentsLookingDistance / 2.613F;
            }

            // Set up the first set of local axis are 0,0,0, 0,1,0, 0,0,1

            Vector3 yAxis = new Vector3(0f, 0f, 1f);

            // In Look, viewDirection points from the centre toward the eye; SetLookAt is later
            // given its negation so that the camera faces the centre.
            Vector3 viewDirection = new Vector3(); // Its direction
            Vector3 viewPos = new Vector3(); // The Camera position

            LookingDirection direction;

            // A freshly loaded drawing (a vector drawing or a mesh) always gets a default view
            // so that zoom all works.
            if (parent.m_newDrawingLoaded)
            {
                // A freshly loaded drawing always gets the plan view, whatever direction was asked
                // for.
                direction = LookingDirection.WORLDPLAN;
            }
            else
            {
                direction = Direction;
            }
            if (direction == LookingDirection.NOTDEFINED)
            {
                // NOTDEFINED after EXTENTS returns here, after the work area has already been
                // updated above.
                if (ActiveDirection == LookingDirection.EXTENTS)
                    return;

                direction = ActiveDirection;
            }
            else
            {
                // Any explicit direction, including the plan view forced for a new drawing, resets
                // the ortho zoom.
                OrthoZoomFactor = 1.0F; 
            }
            // Set the camera position and the view direction and the up direction
            switch (direction)
            {
                case LookingDirection.EXTENTS:
                        // The orientation is kept and the camera is placed the eye distance along
                        // its own Z axis from the centre: with that axis at (0,0,1) and the centre
                        // at the origin, the camera moves to (0,0,261.3) for a radius of 100.
                        viewDirection = -GetCameraAxisZ();
                        CameraPosition = ActiveWorkCentreCoordinate - viewDirection * ExtentsLookingDistance;
                        ActiveDirection = direction;
                        return;

                case LookingDirection.WORKSHEET:
                    // The eye sits on +Z above the centre, with +Y as the up hint; the selection
                    // plane passes through the origin facing the camera.
                    viewDirection = new Vector3(0.0f, 0.0f, 1.0f);
                    yAxis = new Vector3(0.0f, 1.0f, 0.0f);
                    m_coordinatePlane = Plane.FromPointNormal(new Vector3(0, 0, 0), viewDirection);
                    break;

                case LookingDirection.WORLDPLAN:
                    // This is the default
                    viewDirection = new Vector3(0.0f, 0.0f, 1.0f);
                    yAxis = new Vector3(0.0f, 1.0f, 0.0f);
                    m_coordinatePlane = Plane.FromPointNormal(new Vector3(0, 0, 0), viewDirection);
                    break;

                case LookingDirection.LEFT:
                    // The side views keep the default up hint (0,0,1), so +Z appears upward on
                    // screen.
                    viewDirection = new Vector3(-1.0f, 0, 0);
                    m_coordinatePlane = Plane.FromPointNormal(new Vector3(0, 0, 0), viewDirection);
                    break;

                case LookingDirection.FRONT:
                    viewDirection = new Vector3(0, -1.0f, 0);
                    m_coordinatePlane = Plane.FromPointNormal(new Vector3(0, 0, 0), viewDirection);
                    break;

                case LookingDirection.BOTTOM:
                    viewDirection = new Vector3(0, 0, -1.0f);
                    yAxis = new Vector3(0.0f, 1.0f, 0.0f);
                    m_coordinatePlane = Plane.FromPointNormal(new Vector3(0, 0, 0), viewDirection);
                    break;

                case LookingDirection.BACK:
                    viewDirection = new Vector3(0, 1.0f, 0);
                    m_coordinatePlane = Plane.FromPointNormal(new Vector3(0, 0, 0), viewDirection);
                    break;

                case LookingDirection.RIGHT:
                    viewDirection = new Vector3(1.0f, 0, 0);
                    m_coordinatePlane = Plane.FromPointNormal(new Vector3(0, 0, 0), viewDirection);
                    break;

                case LookingDirection.ISOMETRIC_SE:
                    // Each component is plus or minus 1/√3, so the vector has unit length; the
                    // selection plane is the XY plane, with its normal matching the sign of the
                    // view's Z component.
                    viewDirection = new Vector3((float)(1 / Math.Sqrt(3F)), -(float)(1 / Math.Sqrt(3F)), (float)(1 / Math.Sqrt(3F)));
                    m_coordinatePlane = Plane.FromPointNormal(new Vector3(0, 0, 0), new Vector3(0, 0, 1.0f));
                    break;

                case LookingDirection.ISOMETRIC_SW:
                    viewDirection = new Vector3(-(float)(1 / Math.Sqrt(3F)), -(float)(1 / Math.Sqrt(3F)), (float)(1 / Math.Sqrt(3F)));
                    m_coordinatePlane = Plane.FromPointNormal(new Vector3(0, 0, 0), new Vector3(0, 0, 1.0f));
                    break;

                case LookingDirection.ISOMETRIC_NE:
                    viewDirection = new Vector3((float)(1 / Math.Sqrt(3F)), (float)(1 / Math.Sqrt(3F)), (float)(1 / Math.Sqrt(3F)));
                    m_coordinatePlane = Plane.FromPointNormal(new Vector3(0, 0, 0), new Vector3(0, 0, 1.0f));
                    break;

                case LookingDirection.ISOMETRIC_NW:
                    viewDirection = new Vector3(-(float)(1 / Math.Sqrt(3F)), (float)(1 / Math.Sqrt(3F)), (float)(1 / Math.Sqrt(3F)));
                    m_coordinatePlane = Plane.FromPointNormal(new Vector3(0, 0, 0), new Vector3(0, 0, 1.0f));
                    break;

                case LookingDirection.ISOMETRIC_NEGSE:
                    viewDirection = new Vector3((float)(1 / Math.Sqrt(3F)), -(float)(1 / Math.Sqrt(3F)), -(float)(1 / Math.Sqrt(3F)));
                    // Views from below use a selection plane normal of (0,0,-1), matching the
                    // negative Z component.
                    m_coordinatePlane = Plane.FromPointNormal(new Vector3(0, 0, 0), new Vector3(0, 0, -1.0f));
                    break;

                case LookingDirection.ISOMETRIC_NEGSW:
                    viewDirection = new Vector3(-(float)(1 / Math.Sqrt(3F)), -(float)(1 / Math.Sqrt(3F)), -(float)(1 / Math.Sqrt(3F)));
                    m_coordinatePlane = Plane.FromPointNormal(new Vector3(0, 0, 0), new Vector3(0, 0, -1.0f));
                    break;

                case LookingDirection.ISOMETRIC_NEGNE:
                    viewDirection = new Vector3((float)(1 / Math.Sqrt(3F)), (float)(1 / Math.Sqrt(3F)), -(float)(1 / Math.Sqrt(3F)));
                    m_coordinatePlane = Plane.FromPointNormal(new Vector3(0, 0, 0), new Vector3(0, 0, -1.0f));
                    break;

                case LookingDirection.ISOMETRIC_NEGNW:
                    viewDirection = new Vector3(-(float)(1 / Math.Sqrt(3F)), (float)(1 / Math.Sqrt(3F)), -(float)(1 / Math.Sqrt(3F)));
                    m_coordinatePlane = Plane.FromPointNormal(new Vector3(0, 0, 0), new Vector3(0, 0, -1.0f));
                    break;
            }

            // Just in case things are deplaced.
            viewDirection.Normalize();

            // Work how to get the eye out to obtain a good view
            viewPos = ActiveWorkCentreCoordinate + viewDirection * ExtentsLookingDistance;

            // ROUTINE SET UP A NEW VIEW 
            if (parent.m_newDrawingLoaded)
            {
                // SetLookAt builds the orientation and sets the position; the new-drawing flag is
                // cleared only after the view has been applied.
                SetLookAt(viewPos, -viewDirection, yAxis);

                // Remember to turn off "New unloaded drawing" flag
                parent.m_newDrawingLoaded = false;
            }
            else if (Direction != LookingDirection.NOTDEFINED)
            {
                // A NOTDEFINED request computes the eye position but does not apply it; only
                // ActiveDirection is refreshed below.
                SetLookAt(viewPos, -viewDirection, yAxis);
            }

            ActiveDirection = direction;
        }


        // Draws the cut order numbers on screen

        public void RenderText(System.Collections.Generic.List<DisplayComponent.DXDisplay.CutOrderData> textList, int sheetNo,
            System.Collections.Generic.IDictionary<string, Layer> drawingLayers)
        {
            // A null or empty list draws nothing.
            if (textList != null && textList.Count > 0)
            {
                string cutOrderNo = null;
                Color cutOrderColour;
                DisplayComponent.DXDisplay.VectorPair vecpairSpaceInRealWorldUnits;
                DisplayComponent.DXDisplay.VectorPair vecpairMouse;
                Rectangle borderDim = new Rectangle();
                
                foreach (DisplayComponent.DXDisplay.CutOrderData data in textList)
                {
                    // Draws an entry only when it belongs to the requested sheet and its layer
                    // exists in drawingLayers and is visible.
                    if (data.WorkSheet == sheetNo && drawingLayers.ContainsKey(data.Layer) && drawingLayers[data.Layer].Visible)
                    {
                    
                        vecpairSpaceInRealWorldUnits = new DisplayComponent.DXDisplay.VectorPair();

                        vecpairSpaceInRealWorldUnits.xreal = (float)data.X;
                        vecpairSpaceInRealWorldUnits.yreal = (float)data.Y;
                        vecpairSpaceInRealWorldUnits.zreal = (float)data.Z;

                        // Need to convert 3D coords into 2D 4 byte signed screen coords
                        vecpairMouse = parent.ConvertToMouseCoordinates(vecpairSpaceInRealWorldUnits);

                        // The projected point is truncated to whole pixels and used as the
                        // top-left corner of a fixed 60 by 20 box.
                        borderDim.X = (int)vecpairMouse.xreal;
                        borderDim.Y = (int)vecpairMouse.yreal;
                        borderDim.Width = 60;
                        borderDim.Height = 20;

                        // The label is the cut order index as text, drawn in the entry's own
                        // colour.
                        cutOrderNo = Convert.ToString(data.CutOrderIndex);
                        cutOrderColour = data.TextColour;

                        parent.DrawMyText(cutOrderNo, borderDim, cutOrderColour);
                    }
                }
            }

        }
    }
}

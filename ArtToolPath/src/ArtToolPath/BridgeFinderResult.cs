using System;
using SettingsData;
using System.Windows.Forms;
using System.Drawing;
using ArtDataSet;
using ArtGeometry;

namespace ArtToolPath
{
    /// <summary>
    /// When using a FindBridge delegate this is our return result.
    /// </summary>
    public class BridgeFinderResult
    {
        /// <summary>
        /// Only the constructor sets these fields and no property has a setter, so a result never
        /// changes once built. The Bridge and Entity it refers to still can.
        /// </summary>
        private MouseEventType m_MouseEventType;
        /// <summary>
        /// MouseButtons is a flags enum, so one value can hold several buttons.
        /// </summary>
        private MouseButtons m_MouseButton;
        /// <summary>
        /// Integer coordinates, unlike the double-valued DPoint2D marker.
        /// </summary>
        private Point m_MouseLocation;
        private bool m_IsDragging;
        private Bridge m_FoundExistingBridge;
        private int m_ToolPathIndex;
        private int m_SegmentIndex;
        private double m_PointPosition;
        private DPoint2D m_EmptyPositionMarker;
        private Entity m_Entity;
        private int m_BridgeIndex;

        /// <summary>
        /// Initializes a new instance of the <see cref="BridgeFinderResult"/> class.
        /// </summary>
        /// <param name="mouseEventType">Type of the mouse event.</param>
        /// <param name="mouseButton">The mouse button.</param>
        /// <param name="mouseLocation">The mouse location.</param>
        /// <param name="dragging">if set to <c>true</c> [dragging].</param>
        /// <param name="foundExistingBridge">The found existing bridge.</param>
        /// <param name="toolPathIndex">Index of the tool path.</param>
        /// <param name="segmentIndex">Index of the segment.</param>
        /// <param name="pointPosition">The point position.</param>
        /// <param name="emptyPositionMarker">The empty position marker.</param>
        /// <param name="entity">The entity.</param>
        public BridgeFinderResult(MouseEventType mouseEventType, MouseButtons mouseButton,
            Point mouseLocation, bool dragging, Bridge foundExistingBridge,
            int toolPathIndex, int segmentIndex,
            double pointPosition, DPoint2D emptyPositionMarker, Entity entity, int bridgeIndex)
        {
            // Values are stored as given with no checks. Indexes may be negative or out of range,
            // and pointPosition is not clamped to 0..1.
            m_MouseEventType = mouseEventType;
            m_MouseButton = mouseButton;
            m_MouseLocation = mouseLocation;
            m_IsDragging = dragging;
            m_FoundExistingBridge = foundExistingBridge;
            m_ToolPathIndex = toolPathIndex;
            m_SegmentIndex = segmentIndex;
            m_PointPosition = pointPosition;
            m_EmptyPositionMarker = emptyPositionMarker;
            m_Entity = entity;
            m_BridgeIndex = bridgeIndex;
        }

        /// <summary>
        /// The event type that triggered a position update.
        /// </summary>
        public MouseEventType MouseEventType
        {
            get { return m_MouseEventType; }
        }

        /// <summary>
        /// The mouse button clicked down.
        /// </summary>
        public MouseButtons MouseButton
        {
            get { return m_MouseButton; }
        }

        /// <summary>
        /// The screen location of the click.
        /// </summary>
        public Point MouseLocation
        {
            get { return m_MouseLocation; }
        }

        /// <summary>
        /// True if this was a drag motion position update for a currently in progress click down.
        /// </summary>
        public bool IsDragging
        {
            get { return m_IsDragging; }
        }

        /// <summary>
        /// The returned bridge reference, if an existing bridge was found.
        /// </summary>
        public Bridge FoundExistingBridge
        {
            get { return m_FoundExistingBridge; }
        }

        /// <summary>
        /// The result index of the toolpath we think we are moving.
        /// </summary>
        public int ToolPathIndex
        {
            get { return m_ToolPathIndex; }
        }

        /// <summary>
        /// The result index of the spot on the toolpath that we will use.
        /// </summary>
        public int SegmentIndex
        {
            get { return m_SegmentIndex; }
        }

        /// <summary>
        /// The relative 0..1 point along the above segment.
        /// </summary>
        public double PointPosition
        {
            // For example, 0.5 marks the midpoint of the segment at SegmentIndex.
            get { return m_PointPosition; }
        }

        /// <summary>
        /// If we didn't find a good point, give it one we calculate.
        /// </summary>
        public DPoint2D EmptyPositionMarker
        {
            get { return m_EmptyPositionMarker; }
        }

        /// <summary>
        /// The entity that the toolpath belongs to. (only used when an existing bridge was found)
        /// </summary>
        public Entity Entity
        {
            get { return m_Entity; }
        }

        /// <summary>
        /// The bridge index, if an existing bridge was found.
        /// </summary>
        public int BridgeIndex
        {
            get { return m_BridgeIndex; }
        }
    }

}

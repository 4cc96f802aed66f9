/*
 * Stores a colored line between two points, plus a reference point, and turns it into a pair of
 * Direct3D vertices. Set is the only method that changes the data, and each call raises
 * DataChanged. GetVerticies picks the vertex layout from VertexType. Absolute gives untransformed
 * PositionColored vertices, and Transformed gives TransformedColored vertices with the stored
 * coordinates. FromReference passes the reference point through the supplied projection and shifts
 * both ends by the result.
 */
using System;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace ArtControlLibrary.DisplayComponent.VertexHandlers
{
    public class LineSegment
    {
        #region Variables

        private Vector3 _p1;
        private Vector3 _p2;
        private Vector3 _ref;
        private Color _color;
        private VertexType _vertexType;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves every field at its default and raises no DataChanged.
        /// </summary>
        public LineSegment()
        {
            
        }

        /// <summary>
        /// Set raises DataChanged here too, but a new instance has no subscribers yet, so no
        /// handler runs.
        /// </summary>
        public LineSegment(VertexType vertexType, Vector3 p1, Vector3 p2, Vector3 @ref, Color color)
        {
            Set(vertexType, p1, p2, @ref, color);
        }

        /// <summary>
        /// Takes X and Y from P1 and P2 and Z from P13D and P23D, casting each to float; the
        /// reference point is the zero vector and the type is Absolute.
        /// </summary>
        public LineSegment(ArtGeometry.DLine2D line, System.Drawing.Color color)
        {
            Set(VertexType.Absolute, new Vector3((float) line.P1.X, (float) line.P1.Y, (float) line.P13D.Z), new Vector3((float) line.P2.X, (float) line.P2.Y, (float) line.P23D.Z),
                new Vector3(), color);
        }

        #endregion

        #region Properties

        public Vector3 P1
        {
            get { return this._p1; }
        }

        public Vector3 P2
        {
            get { return this._p2; }
        }

        public Vector3 Ref
        {
            get { return _ref; }
        }

        public Color Color
        {
            get { return _color; }
        }

        /// <summary>
        /// Assigns all five values before raising DataChanged, so handlers see the complete new
        /// state.
        /// </summary>
        public void Set(VertexType vertexType, Vector3 p1, Vector3 p2, Vector3 @ref, Color color)
        {
            this._vertexType = vertexType;
            this._p1 = p1;
            this._p2 = p2;
            this._ref = @ref;
            this._color = color;

            OnDataChanged();
        }

        

        public VertexType VertexType
        {
            get { return _vertexType; }
        }

        #endregion

        #region Events

        public event EventHandler DataChanged;

        #endregion

        /// <summary>
        /// project is called only for FromReference; the other cases ignore it.
        /// </summary>
        public void GetVerticies(out object vertex1, out object vertex2, ProjectionTransformation project)
        {
            switch (VertexType)
            {
                case VertexType.Absolute:
                    vertex1 = new CustomVertex.PositionColored(this._p1.X, this._p1.Y, this._p1.Z, _color.ToArgb());
                    vertex2 = new CustomVertex.PositionColored(this._p2.X, this._p2.Y, this._p2.Z, _color.ToArgb());
                    break;
                case VertexType.FromReference:
                    Vector3 ruv = project(_ref);
                    // The projected X and Y are floored so the offset is a whole number, while Z
                    // is added unrounded. For example, if the projection gives (100.7, 50.2, 0.1),
                    // the point (3, 4, 0) becomes (103, 54, 0.1). RHW is fixed at 1.
                    vertex1 = new CustomVertex.TransformedColored(this._p1.X + (float)Math.Floor(ruv.X), this._p1.Y + (float)Math.Floor(ruv.Y), _p1.Z + ruv.Z, 1f, _color.ToArgb());
                    vertex2 = new CustomVertex.TransformedColored(this._p2.X + (float)Math.Floor(ruv.X), this._p2.Y + (float)Math.Floor(ruv.Y), _p2.Z + ruv.Z, 1f, _color.ToArgb());
                    break;
                case VertexType.Transformed:
                    vertex1 = new CustomVertex.TransformedColored(this._p1.X, this._p1.Y, this._p1.Z, 1f, _color.ToArgb());
                    vertex2 = new CustomVertex.TransformedColored(this._p2.X, this._p2.Y, this._p2.Z, 1f, _color.ToArgb());
                    break;
                default:
                    // Reached for any VertexType value other than the three handled above.
                    throw new InvalidOperationException("Not a valid vertex type");
            }
        }

        #region Methods

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        private void OnDataChanged()
        {
            if (DataChanged != null)
            {
                DataChanged(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}

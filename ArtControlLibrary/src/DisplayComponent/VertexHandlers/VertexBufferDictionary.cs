using System.Collections.Generic;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace ArtControlLibrary.DisplayComponent.VertexHandlers
{
    /// <summary>
    /// The named line lists the view draws (one per sheet, bridges, open contours, start point
    /// markers and the temporary lists of the modules). Each list keeps its segments by layer.
    /// </summary>
    public class VertexBufferDictionary : Dictionary<string, LineSegmentList>
    {
        private readonly int _maxPrimitiveCount;

        /// <summary>
        /// The device capabilities limit how many lines one draw call may take.
        /// </summary>
        public VertexBufferDictionary(Caps capabilities)
        {
            _maxPrimitiveCount = capabilities.MaxPrimitiveCount;
        }

        /// <summary>
        /// Largest number of lines drawn in one call.
        /// </summary>
        public int MaxPrimitiveCount
        {
            get { return _maxPrimitiveCount; }
        }

        /// <summary>
        /// Maps a world point to screen coordinates, for vertices placed relative to a projected
        /// reference point.
        /// </summary>
        public event ProjectionTransformation Project;

        /// <summary>
        /// Adds an empty, hidden list under the given name and returns it.
        /// </summary>
        public LineSegmentList AddNewLineSegmentList(string name)
        {
            LineSegmentList list = new LineSegmentList(this);
            Add(name, list);
            return list;
        }

        /// <summary>
        /// Draws every visible list in the order the lists were added. Before drawing, each
        /// layer's segments are shown or hidden as the drawing's layers say.
        /// </summary>
        public void Render(Device device, bool viewChanged, IEnumerable<ArtDataSet.Layer> layers)
        {
            ProjectionTransformation project = null;
            if (Project != null)
                project = delegate(Vector3 value) { return Project(value); };
            foreach (LineSegmentList list in Values)
            {
                if (!list.Visible)
                    continue;
                if (layers != null)
                {
                    foreach (ArtDataSet.Layer layer in layers)
                        list.SetLayerVisible(layer.Name, layer.Visible);
                }
                list.Render(device, viewChanged, project);
            }
        }
    }
}

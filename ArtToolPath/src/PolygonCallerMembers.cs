using System.Collections.Generic;
using ArtGeometry;

/// <summary>
/// Where a point lies against the cut through a contour: on neither side yet, left of it, right of
/// it, on its edge, or split by it.
/// </summary>
internal enum CutKind
{
    None,
    Left,
    Right,
    Edge,
    Split
}

internal sealed partial class Polygon
{
    /// <summary>
    /// The first vertex.
    /// </summary>
    public Vector3D StartPoint
    {
        get { return vertices[0]; }
    }

    internal sealed partial class PathTracer
    {
        private readonly List<KeyValuePair<KeyValuePair<Vector3D, Vector3D>, bool>> pendingMoves = new List<KeyValuePair<KeyValuePair<Vector3D, Vector3D>, bool>>();

        /// <summary>
        /// Records a move of every vertex at from's position to to; nothing moves until Apply.
        /// </summary>
        public void MovePoint(Vector3D from, Vector3D to, bool collapse)
        {
            pendingMoves.Add(new KeyValuePair<KeyValuePair<Vector3D, Vector3D>, bool>(new KeyValuePair<Vector3D, Vector3D>(from, to), collapse));
        }

        /// <summary>
        /// Carries out the recorded moves in the order they were recorded.
        /// </summary>
        public void Apply()
        {
            foreach (KeyValuePair<KeyValuePair<Vector3D, Vector3D>, bool> move in pendingMoves)
                ReplaceVertex(move.Key.Key, move.Key.Value, move.Value);
            pendingMoves.Clear();
        }
    }
}

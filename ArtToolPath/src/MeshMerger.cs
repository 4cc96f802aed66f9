/*
 * Gathers points and two kinds of edges into shared lists, letting parts be combined with
 * MergeFrom. Each Add method also records one point of the edge (Direction for secondary, Position
 * for primary) and skips anything Contains already finds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtGeometry;

/// <summary>
/// Collects vertices and edges of several path parts.
/// </summary>
internal sealed class MeshMerger
{
    public List<Vector3D> vertices = new List<Vector3D>();
    public List<SegmentState> secondaryEdges = new List<SegmentState>();
    public List<SegmentState> primaryEdges = new List<SegmentState>();
    /// <summary>
    /// Scans every vertex and needs a distance strictly below d, so a vertex exactly d away does
    /// not count; with no vertices it returns false.
    /// </summary>
    internal bool ContainsNearVertex(Vector3D p,double d)
    {
        foreach (Vector3D a in vertices)
        {
            Vector3D t = a.Minus(p);
            if (t.Length < d)
                return true;
        }
        return false;
    }


	/// <summary>
	/// Appends the lists as they are, without the duplicate checks of the Add methods.
	/// </summary>
	internal void MergeFrom(MeshMerger a)
	{
		vertices.AddRange(a.vertices);
		secondaryEdges.AddRange(a.secondaryEdges);
		primaryEdges.AddRange(a.primaryEdges);
	}

	internal void  AddSecondaryEdge(SegmentState p)
	{
		if (!vertices.Contains(p.Direction))
			vertices.Add(p.Direction);
		if (!secondaryEdges.Contains(p))
            secondaryEdges.Add(p);
	}

	internal void  AddPrimaryEdge(SegmentState p)
	{
		if(!vertices.Contains(p.Position))
			vertices.Add(p.Position);
		if (!primaryEdges.Contains(p))
			primaryEdges.Add(p);
	}
}

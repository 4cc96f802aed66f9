using System.Collections.Generic;
using ArtGeometry;
using Clipper2Lib;

/// <summary>
/// Boolean operations on closed paths (arcs are flattened first), done with the Clipper2 library.
/// </summary>
public static class PathBoolean
{
    public enum ClipType
    {
        ctIntersection,
        ctUnion,
        ctDifference,
        ctXor
    }

    private const double MaxError = 0.01;
    private const double MaxAngle = 0.1;

    /// <summary>
    /// The closed paths that subject and clip give together under the operation. The two lists
    /// passed last receive nothing: only closed paths are given, and they come back as the result.
    /// </summary>
    public static IList<IList<DSegment2D>> DoBoolean(ClipType clipType, IList<DSegment2D> subject, IList<DSegment2D> clip,
        List<IList<DSegment2D>> openSubject, List<IList<DSegment2D>> openResult)
    {
        PathsD subjects = new PathsD { ToPath(subject) };
        PathsD clips = new PathsD { ToPath(clip) };
        PathsD solution;
        switch (clipType)
        {
            case ClipType.ctUnion:
                solution = Clipper.Union(subjects, clips, FillRule.NonZero);
                break;
            case ClipType.ctDifference:
                solution = Clipper.Difference(subjects, clips, FillRule.NonZero);
                break;
            case ClipType.ctXor:
                solution = Clipper.Xor(subjects, clips, FillRule.NonZero);
                break;
            default:
                solution = Clipper.Intersect(subjects, clips, FillRule.NonZero);
                break;
        }
        List<IList<DSegment2D>> result = new List<IList<DSegment2D>>();
        foreach (PathD path in solution)
        {
            List<DSegment2D> segments = new List<DSegment2D>();
            for (int i = 0; i < path.Count; i++)
            {
                PointD a = path[i];
                PointD b = path[(i + 1) % path.Count];
                segments.Add(new DLine2D(new DPoint2D(a.x, a.y), new DPoint2D(b.x, b.y)));
            }
            result.Add(segments);
        }
        return result;
    }

    private static PathD ToPath(IList<DSegment2D> segments)
    {
        PathD path = new PathD();
        foreach (DLine2D line in ArtGeometry.Methods.ToLines(segments, MaxError, MaxAngle))
        {
            path.Add(new PointD(line.P1.X, line.P1.Y));
        }
        return path;
    }
}

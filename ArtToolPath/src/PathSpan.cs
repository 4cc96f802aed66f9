using System;
using System.Collections.Generic;
using ArtGeometry;

/// <summary>
/// Span between a start and an end position on a contour
/// </summary>
internal sealed class PathSpan
{
    /// <summary>
    /// Field names do not match their use: iContourIndex is the start segment index, iLength the
    /// start offset, iSegmenteIndex the end segment index and iBefore the end offset.
    /// </summary>
    private int iContourIndex;
    private double iLength;
    private int iSegmenteIndex;
    private double iBefore;
    private bool iClosed;
    private IList<DSegment2D> iContour;

    /// <summary>
    /// Public constructor
    /// </summary>
    public PathSpan(int ContourIndex, double Length, int SegmenteIndex, double Before, IList<DSegment2D> Contour)
    {
        iContourIndex = ContourIndex;
        iLength = Length;
        iSegmenteIndex = SegmenteIndex;
        iBefore = Before;
        iContour = Contour;
    }
    /// <summary>
    /// Segment index of the start position
    /// </summary>
    public int GetStartIndex()
    {
        return iContourIndex;
    }
    /// <summary>
    /// Set the segment index of the start position
    /// </summary>
    public void SetStartIndex(int p)
    {
        iContourIndex = p;
    }
    /// <summary>
    /// Distance of the start position on its segment
    /// </summary>
    public double GetStartOffset()
    {
        return iLength;
    }
    /// <summary>
    /// Set the distance of the start position
    /// </summary>
    public void SetStartOffset(double p)
    {
        iLength = p;
    }
    /// <summary>
    /// Segment index of the end position
    /// </summary>
    public int GetEndIndex()
    {
        return iSegmenteIndex;
    }
    /// <summary>
    /// Set the segment index of the end position
    /// </summary>
    public void SetEndIndex(int p)
    {
        iSegmenteIndex = p;
    }
    /// <summary>
    /// Distance of the end position on its segment
    /// </summary>
    public double GetEndOffset()
    {
        return iBefore;
    }
    /// <summary>
    /// Set the distance of the end position
    /// </summary>
    public void SetEndOffset(double p)
    {
        iBefore = p;
    }
    /// <summary>
    /// True if the span covers the whole contour
    /// </summary>
    public bool GetIsClosed()
    {
        return iClosed;
    }
    /// <summary>
    /// Set whether the span covers the whole contour
    /// </summary>
    public void SetIsClosed(bool p)
    {
        iClosed = p;
    }
    /// <summary>
    /// The segments of the contour
    /// </summary>
    public IList<DSegment2D> GetSegments()
    {
        return iContour;
    }
    /// <summary>
    /// Set the segments of the contour
    /// </summary>
    public void SetSegments(IList<DSegment2D> p)
    {
        iContour = p;
    }
    /// <summary>
    /// Test if the position lies on the span, bounds included.
    /// </summary>
    public bool ContainsPoint(int ContourIndex, double d)
    {
        if (iClosed)
            return true;
        if (ContourIndex > iContourIndex)
        {
            // This segment lies after the start and before the end, or the end index is below the
            // start index so the span wraps past the last segment.
            if (ContourIndex < iSegmenteIndex || iSegmenteIndex < iContourIndex)
                return true;
            if (iSegmenteIndex != iContourIndex)
            {
                if (iSegmenteIndex != ContourIndex)
                    return ContourIndex < iSegmenteIndex;
                return d <= iBefore;
            }
            // Start and end lie on the same segment. Other segments are inside only when the start
            // offset is past the end offset, because then the span runs round the whole contour.
            return iLength > iBefore;
        }
        if (ContourIndex == iContourIndex)
        {
            if (iSegmenteIndex != iContourIndex)
                return d >= iLength;
            if (iBefore >= iLength)
                return iLength <= d && d <= iBefore;
            // Same segment with the end offset before the start offset means the span wraps, so
            // the inside is the two outer pieces of the segment.
            return iLength <= d || d <= iBefore;
        }
        if (iContourIndex < iSegmenteIndex)
            return false;
        if (iSegmenteIndex == iContourIndex)
            return iLength > iBefore;
        if (ContourIndex != iSegmenteIndex)
            return ContourIndex < iSegmenteIndex;
        return d <= iBefore;
    }
    /// <summary>
    /// Test if the position lies on the span, bounds excluded.
    /// </summary>
    public bool ContainsPointExclusive(int ContourIndex, double d)
    {
        if (iClosed)
            return true;
        if (ContourIndex > iContourIndex)
        {
            if (ContourIndex < iSegmenteIndex || iSegmenteIndex < iContourIndex)
                return true;
            if (iSegmenteIndex != iContourIndex)
            {
                if (iSegmenteIndex != ContourIndex)
                    return ContourIndex < iSegmenteIndex;
                return d < iBefore;
            }
            return iLength > iBefore;
        }
        if (ContourIndex == iContourIndex)
        {
            if (iSegmenteIndex != iContourIndex)
                return d > iLength;
            if (iBefore >= iLength)
                return iLength < d && d < iBefore;
            // Same as the inclusive test, but a position exactly on either bound counts as
            // outside.
            return iLength < d || d < iBefore;
        }
        if (iContourIndex < iSegmenteIndex)
            return false;
        if (iSegmenteIndex == iContourIndex)
            return iLength > iBefore;
        if (ContourIndex != iSegmenteIndex)
            return ContourIndex < iSegmenteIndex;
        return d < iBefore;
    }
    /// <summary>
    /// Get the segments from the end position to the start position
    /// </summary>
    internal IList<DSegment2D> ExtractSpanSegments()
    {
        if (iClosed)
            return new List<DSegment2D>();
        if (iSegmenteIndex == iContourIndex)
        {
            // The outside part is a single piece of one segment only when the span wraps, which
            // means the start offset is past the end offset.
            if (iLength > iBefore)
            {
                DSegment2D t = iContour[iSegmenteIndex];
                // Cut at the start offset first, so the end offset, measured from the segment's
                // beginning, still applies to the shortened piece.
                if (iLength < t.Length2D())
                    t = t.GetUntil2D(iLength);
                if (iBefore > 0)
                    t = t.GetRemainderAfter2D(iBefore);
                List<DSegment2D> t2 = new List<DSegment2D>();
                t2.Add(t);
                return t2;
            }
        }
        List<DSegment2D> Result = new List<DSegment2D>();
        // An end offset at or beyond the segment length leaves nothing of the end segment to add.
        if (iBefore < iContour[iSegmenteIndex].Length2D())
        {
            if (iBefore > 0)
                Result.Add(iContour[iSegmenteIndex].GetRemainderAfter2D(iBefore));
            else
                Result.Add(DSegment2D.Duplicate(iContour[iSegmenteIndex]));
        }
        int i = iSegmenteIndex + 1;
        // Indices wrap to 0 after the last segment, so the walk may cross the contour's first
        // segment.
        if (i == iContour.Count) i = 0;
        while (i != iContourIndex)
        {
            Result.Add(DSegment2D.Duplicate(iContour[i]));
            i++;
            if (i == iContour.Count) i = 0;
        }
        // A zero start offset contributes no piece of the start segment.
        if (iLength > 0)
        {
            if (iLength < iContour[i].Length2D())
                Result.Add(iContour[i].GetUntil2D(iLength));
            else
                Result.Add(DSegment2D.Duplicate(iContour[i]));
        }
        return Result;
    }
    /// <summary>
    /// Get the segments from the start position to the end position
    /// </summary>
    internal IList<DSegment2D> ExtractComplementSegments()
    {
        if (iClosed)
            return DSegment2D.Duplicate(iContour);
        if (iSegmenteIndex == iContourIndex)
        {
            // A single piece is returned only when the start offset is not past the end offset on
            // the shared segment. Otherwise the span wraps and the full walk below is used.
            if (iLength <= iBefore)
            {
                DSegment2D t = iContour[iSegmenteIndex];
                // Trim at the end offset before cutting off the start, so that both offsets stay
                // measured from the segment's beginning.
                if (iBefore < t.Length2D())
                    t = t.GetUntil2D(iBefore);
                if (iLength > 0)
                    t = t.GetRemainderAfter2D(iLength);
                List<DSegment2D> t2 = new List<DSegment2D>();
                t2.Add(t);
                return t2;
            }
        }
        List<DSegment2D> Result = new List<DSegment2D>();
        if (iLength < iContour[iContourIndex].Length2D())
        {
            if (iLength > 0)
                Result.Add(iContour[iContourIndex].GetRemainderAfter2D(iLength));
            else
                Result.Add(DSegment2D.Duplicate(iContour[iContourIndex]));
        }
        // Starting one segment after the start segment, the walk wraps at Count and stops on the
        // end segment. There `i` then names the segment that the end offset applies to.
        int i = iContourIndex + 1;
        if (i == iContour.Count) i = 0;
        while (i != iSegmenteIndex)
        {
            Result.Add(DSegment2D.Duplicate(iContour[i]));
            i++;
            if (i == iContour.Count) i = 0;
        }
        if (iBefore > 0)
        {
            if (iBefore < iContour[i].Length2D())
                Result.Add(iContour[i].GetUntil2D(iBefore));
            else
                Result.Add(DSegment2D.Duplicate(iContour[i]));
        }
        return Result;
    }
}

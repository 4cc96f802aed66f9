/*
 * Nests closed toolpath loops that arrive as levels through AddLevel and are resolved by NestAll.
 * The first level is sorted by point containment into top contours, and the loops directly inside
 * each one become its holes. Each loop of a later level then goes to the top contour holding its
 * start point. It descends through islands to the innermost one holding that point, takes over the
 * holes and islands it encloses, and joins there as a new island. GetTopContours returns the live
 * result list.
 */
using System;
using System.Collections.Generic;
using CaldaRen;
using ArtGeometry;
using SettingsData;

internal sealed class ContourNester
{
    /// <summary>
    /// Replaced wholesale when the first level is flattened, then changed in place by MergeContour.
    /// </summary>
    private List<ContourNester.OuterContour> m_Connects = new List<ContourNester.OuterContour>();
    private List<ContourNester.ContourLevel> m_Iterations = new List<ContourNester.ContourLevel>();
    /// <summary>
    /// Comparison delegate created on the first Flatten and reused after that.
    /// </summary>
    private static Comparison<IList<DSegment2D>> sDoesYieldHierarchyKey;

    public ContourNester()
    {

    }
    internal IList<ContourNester.OuterContour> GetTopContours()
    {
        return m_Connects;
    }

    private void FlattenIterations(IList<ContourNester.ContourLevel> iterations)
    {
        if (m_Iterations.Count == 0)
        {
            return;
        }
        // Only the first level goes through the hierarchy sort. Later levels are merged loop by
        // loop in the order they were added, so the order of AddLevel calls decides the nesting.
        m_Connects = Flatten(m_Iterations[0].GetLoops());
        for (int i = 1; i < iterations.Count; i++)
        {
            foreach (IList<DSegment2D> contour in m_Iterations[i].GetLoops())
            {
                MergeContour(contour);
            }
        }
    }

    private List<ContourNester.OuterContour> Flatten(IList<IList<DSegment2D>> contours)
    {
        IList<IList<DSegment2D>> pathSets = contours;
        if (sDoesYieldHierarchyKey == null)
        {
            Comparison<IList<DSegment2D>> comparison = new Comparison<IList<DSegment2D>>(ContourNester.DoesYieldHierarchyKey);
            sDoesYieldHierarchyKey = comparison;
        }
        // Below, only root nodes and their direct children are read after Flatten(2), and each
        // child becomes a hole of its root.
        Tree<IList<DSegment2D>> tree = Tree<IList<DSegment2D>>.HierarchySort(pathSets, sDoesYieldHierarchyKey);
        tree.EnumerationTransversalType = TreeTransversalType.RootLast;
        tree.Flatten(2);
        List<ContourNester.OuterContour> connects = new List<ContourNester.OuterContour>();
        foreach (Tree<IList<DSegment2D>>.Node node in tree.RootSiblings)
        {
            ContourNester.OuterContour large = new ContourNester.OuterContour();
            large.SetToolpath(node.Value);
            foreach (Tree<IList<DSegment2D>>.Node node2 in node.Children)
            {
                ContourNester.InnerContour small = new ContourNester.InnerContour();
                small.SetToolpath(node2.Value);
                large.GetHoles().Add(small);
            }
            connects.Add(large);
        }
        return connects;
    }

    private void MergeContour(IList<DSegment2D> toolpath)
    {
        // Containment is tested with the first point of the first segment, so the loop needs at
        // least one segment.
        DPoint2D point = toolpath[0].P1;
        ContourNester.OuterContour item = new ContourNester.OuterContour();
        item.SetToolpath(toolpath);
        // Only the first top contour that contains the point is used. If none contains it, the
        // loop is not added anywhere.
        foreach (ContourNester.OuterContour large2 in m_Connects)
        {
            if (!large2.GetToolpath().IsWithin2D(point))
            {
                continue;
            }
            ContourNester.OuterContour grouping = large2;
            bool flag;
            // Each pass enters the first island of the current grouping that contains the point,
            // until no island does.
            do
            {
                flag = false;
                foreach(ContourNester.OuterContour grouping3 in grouping.GetIslands())
                {
                    if (grouping3.GetToolpath().IsWithin2D(point))
                    {
                        flag = true;
                        grouping = grouping3;
                        break;
                    }
                }
            }
            while (flag);
            // Holes and islands of the grouping whose first point lies inside the new loop move
            // under it. Iterating backwards keeps RemoveAt from shifting indices not yet visited,
            // and Insert(0) keeps their original order.
            for (int i = grouping.GetHoles().Count - 1; i >= 0; i--)
            {
                if (toolpath.IsWithin2D(grouping.GetHoles()[i].GetToolpath()[0].P1))
                {
                    item.GetHoles().Insert(0, grouping.GetHoles()[i]);
                    grouping.GetHoles().RemoveAt(i);
                }
            }
            for (int j = grouping.GetIslands().Count - 1; j >= 0; j--)
            {
                if (toolpath.IsWithin2D(grouping.GetIslands()[j].GetToolpath()[0].P1))
                {
                    item.GetIslands().Insert(0, grouping.GetIslands()[j]);
                    grouping.GetIslands().RemoveAt(j);
                }
            }
            grouping.GetIslands().Add(item);
            break;
        }
    }

    public void AddLevel(IList<IList<DSegment2D>> toolpaths, int index)
    {
        m_Iterations.Add(new ContourNester.ContourLevel(toolpaths, index));
    }

    public void NestAll()
    {
        FlattenIterations(m_Iterations);
    }

    /// <summary>
    /// Returns 1 when A contains B's first point, -1 when B contains A's, and 0 otherwise, which
    /// includes disjoint loops.
    /// </summary>
    private static int DoesYieldHierarchyKey(IList<DSegment2D> pathA, IList<DSegment2D> pathB)
    {
        if (pathA.IsWithin2D(pathB[0].P1))
        {
            return 1;
        }
        if (pathB.IsWithin2D(pathA[0].P1))
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// An outline with the loops inside it split into holes, set by Flatten, and islands added by
    /// merging, which may nest further.
    /// </summary>
    internal sealed class OuterContour : ContourNester.ContourBase
    {
        private IList<DSegment2D> m_Toolpath;
        private List<ContourNester.InnerContour> m_Holes = new List<ContourNester.InnerContour>();
        private List<ContourNester.OuterContour> m_Islands = new List<ContourNester.OuterContour>();

        public OuterContour()
        {
        }

        public override IList<DSegment2D> GetToolpath()
        {
            return this.m_Toolpath;
        }

        public override void SetToolpath(IList<DSegment2D> toolpath)
        {
            this.m_Toolpath = toolpath;
        }
        public List<ContourNester.InnerContour> GetHoles()
        {
            return this.m_Holes;
        }
        public List<ContourNester.OuterContour> GetIslands()
        {
            return this.m_Islands;
        }
    }

    internal sealed class InnerContour : ContourNester.ContourBase
    {
        private IList<DSegment2D> m_Toolpath;
        private List<ContourNester.InnerContour> m_SubHoles = new List<ContourNester.InnerContour>();

        public InnerContour()
        {
        }

        public override IList<DSegment2D> GetToolpath()
        {
            return this.m_Toolpath;
        }

        public override void SetToolpath(IList<DSegment2D> toolpath)
        {
            this.m_Toolpath = toolpath;
        }
        public IList<ContourNester.InnerContour> GetSubHoles()
        {
            return this.m_SubHoles;
        }
    }

    internal sealed class ContourLevel
    {
        private int m_Dimension;
        private List<IList<DSegment2D>> m_Contours;
        public ContourLevel(IList<IList<DSegment2D>> contours, int dim)
        {
            this.m_Dimension = dim;
            // Copies the caller's list, so later changes to that list do not touch this level,
            // although the loops themselves are shared.
            this.m_Contours = new List<IList<DSegment2D>>(contours);
        }

        public int GetDepth()
        {
            return this.m_Dimension;
        }

        public void SetDepth(int index)
        {
            this.m_Dimension = index;
        }

        public IList<IList<DSegment2D>> GetLoops()
        {
            return this.m_Contours;
        }
    }

    internal abstract class ContourBase
    {
        public abstract IList<DSegment2D> GetToolpath();

        public abstract void SetToolpath(IList<DSegment2D> toolpath);
    }
}

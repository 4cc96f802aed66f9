/*
 * Keeps a directed net of 2D line and arc segments whose endpoints are snapped to a Tolerance grid
 * and merged into shared nodes, and offers passes that simplify that net. AddPath and
 * AddPathIfNoExistingConnectionIgnoreDirection build the net. Every later removal goes through
 * RemovePath, which keeps Segments, each node's incoming and outgoing lists, and Nodes consistent;
 * RemoveIslandInsideCrossovers also relinks segments to a new node by hand. Most passes scan Nodes
 * with foreach and, after any change, jump back to the start with goto, because the collections
 * they enumerate have just been modified. RemoveParallelPaths runs its own clean-ups before it
 * resolves the parallel chains found by FindParallelPaths.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CaldaRen;
using ArtGeometry;

namespace DataTools
{
  public class DirectedNet2D
  {
    /// <summary>
    /// Each node here is shared by every segment whose snapped endpoint lies within half a
    /// Tolerance of its location. RemovePath drops a node once it has neither incoming nor outgoing
    /// segments.
    /// </summary>
    private ICollection<Node2D> nodes = new List<Node2D>();
    /// <summary>
    /// Each PathSegment2D here also appears in its start node's OutgoingPathSegments and in its end
    /// node's IncomingPathSegments. Code that changes one side must change the other.
    /// </summary>
    private ICollection<PathSegment2D> segments = new List<PathSegment2D>();
    /// <summary>
    /// Grid step for snapping endpoints. Only the two add methods read it, so changing it leaves
    /// existing nodes where they are and affects only later additions.
    /// </summary>
    private double tolerance = 0.00001;

    public DirectedNet2D()
    {
    }

    public double Tolerance
    {
      [DebuggerStepThrough]
      get { return tolerance; }
      [DebuggerStepThrough]
      set { tolerance = value; }
    }

    /// <summary>
    /// Returns the field itself. Adding or removing through it bypasses the node linking done by
    /// AddPath and RemovePath.
    /// </summary>
    public ICollection<Node2D> Nodes
    {
      [DebuggerStepThrough]
      get { return nodes; }
    }

    public ICollection<PathSegment2D> Segments
    {
      [DebuggerStepThrough]
      get { return segments; }
    }

    /// <summary>
    /// Snaps both endpoints to the Tolerance grid and drops the segment if it collapses to a point.
    /// It then reuses or creates a node for each end and links a new PathSegment2D into both nodes
    /// and Segments. Repeating a segment adds a parallel copy, which RemoveDuplicates clears later.
    /// Example with Tolerance 0.01: a line from (1.234, 5.006) to (2, 3) is stored from (1.23,
    /// 5.01) to (2, 3).
    /// </summary>
    public void AddPath(DSegment2D segment)
    {
      // Check for valid arguments
      if (segment == null) throw new ArgumentNullException("segment");

      // First round the path to the nearest tolerance
      var arc = segment as DArc2D;
      // Arcs keep their Bulge and get snapped endpoints. Any other segment type is rebuilt as a
      // DLine2D between the snapped points.
      if (arc != null)
        segment = new DArc2D(new DPoint2D(RoundToTolerance(arc.P1.X), RoundToTolerance(arc.P1.Y)),
          new DPoint2D(RoundToTolerance(arc.P2.X), RoundToTolerance(arc.P2.Y)), arc.Bulge);
      else
        segment = new DLine2D(new DPoint2D(RoundToTolerance(segment.P1.X), RoundToTolerance(segment.P1.Y)),
          new DPoint2D(RoundToTolerance(segment.P2.X), RoundToTolerance(segment.P2.Y)));

      // Disregard segment if its start point and end point are the same
      if (segment.P1 == segment.P2)
        return;

      // Find the start point and end point Nodes if they already exist
      Node2D node1 = null;
      Node2D node2 = null;
      // Snapped points on different grid cells lie a whole Tolerance apart. Searching within half
      // of that matches the same grid point despite floating-point error, but never a neighbouring
      // one. The first match in list order wins, and the scan is linear in the node count.
      foreach (var node in Nodes)
        if (node.Location.IsWithinDistance(segment.P1, Tolerance / 2))
        {
          node1 = node;
          break;
        }
      foreach (var node in Nodes)
        if (node.Location.IsWithinDistance(segment.P2, Tolerance / 2))
        {
          node2 = node;
          break;
        }
      if (node1 == null)
      {
        node1 = new Node2D(segment.P1);
        Nodes.Add(node1);
      }
      if (node2 == null)
      {
        node2 = new Node2D(segment.P2);
        Nodes.Add(node2);
      }

      // Actually construct the path segment
      var path = new PathSegment2D();
      path.Segment = segment;
      path.PreviousNode = node1;
      path.NextNode = node2;

      // Add path to Nodes
      node1.OutgoingPathSegments.Add(path);
      node2.IncomingPathSegments.Add(path);

      // Add path to the list
      Segments.Add(path);
    }

    /// <summary>
    /// Same snapping and node lookup as AddPath, but the segment is skipped when both end nodes
    /// already exist and are joined in either direction, whatever the geometry. A line and an arc
    /// between the same two points therefore count as one connection.
    /// </summary>
    public void AddPathIfNoExistingConnectionIgnoreDirection(DSegment2D segment)
    {
      // Check for valid arguments
      if (segment == null) throw new ArgumentNullException("segment");

      // First round the path to the nearest tolerance
      var arc = segment as DArc2D;
      if (arc != null)
        segment = new DArc2D(new DPoint2D(RoundToTolerance(arc.P1.X), RoundToTolerance(arc.P1.Y)),
          new DPoint2D(RoundToTolerance(arc.P2.X), RoundToTolerance(arc.P2.Y)), arc.Bulge);
      else
        segment = new DLine2D(new DPoint2D(RoundToTolerance(segment.P1.X), RoundToTolerance(segment.P1.Y)),
          new DPoint2D(RoundToTolerance(segment.P2.X), RoundToTolerance(segment.P2.Y)));

      // Disregard segment if its start point and end point are the same
      if (segment.P1 == segment.P2)
        return;

      // Find the start point and end point Nodes if they already exist
      Node2D node1 = null;
      Node2D node2 = null;
      foreach (var node in Nodes)
        if (node.Location.IsWithinDistance(segment.P1, Tolerance / 2))
        {
          node1 = node;
          break;
        }
      foreach (var node in Nodes)
        if (node.Location.IsWithinDistance(segment.P2, Tolerance / 2))
        {
          node2 = node;
          break;
        }
      // A node created by this call has no segments yet, so the test only matters when both ends
      // were found.
      if (node1 != null && node2 != null)
      {
        foreach (var path in node1.OutgoingPathSegments)
          if (path.NextNode == node2)
            return;
        // Reverse direction: node2 already leads to node1, which shows up among node1's incoming
        // segments.
        foreach (var path in node1.IncomingPathSegments)
          if (path.PreviousNode == node2)
            return;
      }
      if (node1 == null)
      {
        node1 = new Node2D(segment.P1);
        Nodes.Add(node1);
      }
      if (node2 == null)
      {
        node2 = new Node2D(segment.P2);
        Nodes.Add(node2);
      }

      // Actually construct the path segment
      var path1 = new PathSegment2D();
      path1.Segment = segment;
      path1.PreviousNode = node1;
      path1.NextNode = node2;

      // Add path to Nodes
      node1.OutgoingPathSegments.Add(path1);
      node2.IncomingPathSegments.Add(path1);

      // Add path to the lists
      Segments.Add(path1);
    }

    /// <summary>
    /// Math.Round rounds halves to even by default, so with Tolerance 1 the value 2.5 becomes 2 and
    /// 3.5 becomes 4.
    /// </summary>
    private double RoundToTolerance(double value)
    {
      // Round to the nearest Tolerance
      try
      {
        var quotient = value / Tolerance;
        var rounded = Math.Round(quotient);
        var answer = rounded * Tolerance;
        // With Tolerance zero the quotient is infinite (NaN for 0/0) and the product is NaN, so
        // the input comes back unrounded. The same happens when a huge quotient overflows to
        // infinity.
        if (double.IsInfinity(answer) || double.IsNaN(answer))
          return value;
        return answer;
        // For instance, if the tolerance were 0.01 and the value 1.234546567,
        // then we would first get 1.234546567 / 0.01 = 123.4546567,
        // then we would round that off to 123,
        // then we would multiply it by 0.01, resulting in the answer 1.23
      }
      catch (OverflowException)
      {
        return value;
      }
    }

    /// <summary>
    /// Unlinks the segment from Segments and from both of its nodes, and deletes each node left
    /// with no segments. It throws ArgumentOutOfRangeException for a segment not in Segments, which
    /// includes one that was already removed.
    /// </summary>
    public void RemovePath(PathSegment2D path)
    {
      // Check for valid arguments
      if (path == null) throw new ArgumentNullException("path");
      if (!Segments.Contains(path)) throw new ArgumentOutOfRangeException("path");

      // Unforge the path connections to the start and end point Nodes
      Segments.Remove(path);
      path.PreviousNode.OutgoingPathSegments.Remove(path);
      if (path.PreviousNode.IncomingPathSegments.Count == 0 && path.PreviousNode.OutgoingPathSegments.Count == 0)
        Nodes.Remove(path.PreviousNode);
      path.NextNode.IncomingPathSegments.Remove(path);
      // This check only runs when the segment's two ends are different nodes.
      if (path.PreviousNode != path.NextNode && path.NextNode.IncomingPathSegments.Count == 0 &&
          path.NextNode.OutgoingPathSegments.Count == 0)
        Nodes.Remove(path.NextNode);
    }

    /// <summary>
    /// Returns two chains that leave one node along different first segments and arrive at a common
    /// node, or null. The cheaper search over unbranched chains runs first, and the broader search
    /// runs only if it finds nothing.
    /// </summary>
    public Pair<IList<PathSegment2D>, IList<PathSegment2D>> FindParallelPaths()
    {
      // First search for paths that directly go in parallel
      var paths = FindDirectlyParallelPaths();
      if (paths != null)
        return paths;

      // Then search for more complex parallel paths
      return FindIndirectlyParallelPaths();
    }

    /// <summary>
    /// For each node with two or more outgoing segments, follows every outgoing segment through
    /// pass-through nodes (one incoming, one outgoing) to the first node that branches, merges or
    /// ends. Example: with A→B→D and A→C→D, where B and C are pass-through and D has two incoming
    /// segments, the result is ([A→B, B→D], [A→C, C→D]).
    /// </summary>
    private Pair<IList<PathSegment2D>, IList<PathSegment2D>> FindDirectlyParallelPaths()
    {
      // Search for parallel paths
      foreach (var node1 in Nodes)
      {
        if (node1.OutgoingPathSegments.Count < 2) continue;

        // Candidates are kept per start node, so chains from different start nodes are never
        // paired.
        var paths = new List<List<PathSegment2D>>();
        foreach (var initialPath in node1.OutgoingPathSegments)
        {
          var path = new List<PathSegment2D>();
          // The outgoing collection is copied only to read its single element. The break below
          // ensures there is exactly one whenever this update runs.
          for (var j = initialPath; true; j = new List<PathSegment2D>(j.NextNode.OutgoingPathSegments)[0])
          {
            path.Add(j);
            if (j.NextNode.OutgoingPathSegments.Count != 1 || j.NextNode.IncomingPathSegments.Count != 1)
              break;
          }

          // A chain ending at a dead end, or at a node with a single incoming segment, cannot meet
          // another chain there, so it is not stored.
          if (path[path.Count - 1].NextNode.IncomingPathSegments.Count > 1)
          {
            for (var k = 0; k < paths.Count; k++)
              if (paths[k][paths[k].Count - 1].NextNode == path[path.Count - 1].NextNode)
                return new Pair<IList<PathSegment2D>, IList<PathSegment2D>> { Value1 = paths[k], Value2 = path };
            paths.Add(path);
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Like the direct search, but chains may pass through branch nodes. From each start node with
    /// two or more outgoing segments, chains are grown outward and filed by the merge node they
    /// reach and by their first segment. The first time a merge node is reached by chains with
    /// different first segments, the earlier chain and the new one are returned. Chains that close
    /// on themselves are dropped. A start node is abandoned once fewer than two distinct first
    /// segments remain among the filed chains.
    /// </summary>
    private Pair<IList<PathSegment2D>, IList<PathSegment2D>> FindIndirectlyParallelPaths()
    {
      // Search for parallel paths
      foreach (var node1 in Nodes)
      {
        if (node1.OutgoingPathSegments.Count < 2) continue;

        // Chains ending at a merge node, keyed by first segment. Only the keys are read, to count
        // distinct first segments.
        var IncomingPathsToPaths =
          new Dictionary<PathSegment2D, List<IList<PathSegment2D>>>();
        // Merge node → first segment → chains ending there. A second key under one merge node
        // means two different branches meet.
        var OutgoingPathsToNodes =
          new Dictionary<Node2D, Dictionary<PathSegment2D, List<IList<PathSegment2D>>>>();
        // Chains whose end node still has outgoing segments: the queue of chains to be extended.
        var OutgoingPathsToPaths =
          new LinkedListDictionary<PathSegment2D, List<IList<PathSegment2D>>>();
        foreach (var initialPath in node1.OutgoingPathSegments)
        {
          var path = new List<PathSegment2D>();
          for (var j = initialPath; true; j = new List<PathSegment2D>(j.NextNode.OutgoingPathSegments)[0])
          {
            path.Add(j);
            if (j.NextNode.OutgoingPathSegments.Count != 1 || j.NextNode.IncomingPathSegments.Count != 1)
              break;
          }

          // If the chain's end node is the start of any of its own segments, the chain has closed
          // a loop. The goto then skips it, so it is neither filed nor queued.
          var lastPath = path[path.Count - 1];
          foreach (var pathSegment in path)
            if (pathSegment.PreviousNode == lastPath.NextNode)
              goto micro;

          {
            var node = path[path.Count - 1].NextNode;
            if (node.IncomingPathSegments.Count > 1)
            {
              // An entry with a different first segment reached this merge node along another
              // branch, so the pair is returned. An entry with the same first segment is the same
              // branch arriving by another route, so the chain is just added beside it.
              if (OutgoingPathsToNodes.ContainsKey(node))
              {
                foreach (var entry in OutgoingPathsToNodes[node])
                  if (entry.Key != path[0])
                    return new Pair<IList<PathSegment2D>, IList<PathSegment2D>> { Value1 = entry.Value[0], Value2 = path };
                if (!OutgoingPathsToNodes[node].ContainsKey(path[0]))
                  OutgoingPathsToNodes[node].Add(path[0], new List<IList<PathSegment2D>>());
                OutgoingPathsToNodes[node][path[0]].Add(path);
              }
              else
              {
                OutgoingPathsToNodes.Add(node,
                  new Dictionary<PathSegment2D, List<IList<PathSegment2D>>>());
                OutgoingPathsToNodes[node].Add(path[0], new List<IList<PathSegment2D>>());
                OutgoingPathsToNodes[node][path[0]].Add(path);
              }
              if (!IncomingPathsToPaths.ContainsKey(path[0]))
                IncomingPathsToPaths.Add(path[0], new List<IList<PathSegment2D>>());
              IncomingPathsToPaths[path[0]].Add(path);
            }

            // A chain ending at a merge node that also has outgoing segments is both filed above
            // and queued here.
            if (path[path.Count - 1].NextNode.OutgoingPathSegments.Count > 0)
            {
              if (!OutgoingPathsToPaths.ContainsKey(path[0]))
                OutgoingPathsToPaths.Add(path[0], new List<IList<PathSegment2D>>());
              OutgoingPathsToPaths[path[0]].Add(path);
            }
          }

        micro: ;
        }
        // Used as a set of distinct first segments, and filling stops at two. Extensions keep
        // their first segment, so with fewer than two no pair from different branches can ever
        // appear, and the next start node is tried.
        var uniquePaths = new Dictionary<PathSegment2D, int>();
        foreach (var firstPath in IncomingPathsToPaths.Keys)
        {
          if (!uniquePaths.ContainsKey(firstPath))
            uniquePaths.Add(firstPath, 0);
          if (uniquePaths.Count == 2)
            goto nano;
        }
        foreach (var firstPath in OutgoingPathsToPaths.Keys)
        {
          if (!uniquePaths.ContainsKey(firstPath))
            uniquePaths.Add(firstPath, 0);
          if (uniquePaths.Count == 2)
            goto nano;
        }
        if (uniquePaths.Count < 2)
          continue;

      nano: ;
      // Each pass takes one queued chain, removes it from the queue and extends it along every
      // outgoing segment of its end node, again running through pass-through nodes. Passes repeat
      // through the goto below until the queue empties, a pair is returned, or fewer than two
      // first segments remain.
      cont:
        if (OutgoingPathsToPaths.Count > 0)
        {
          // Reads the first chain under the dictionary's current entry and removes it. The entry
          // itself goes once its list is empty.
          var path = OutgoingPathsToPaths.CurrentValue[0];
          OutgoingPathsToPaths.CurrentValue.RemoveAt(0);
          if (OutgoingPathsToPaths.CurrentValue.Count == 0)
            OutgoingPathsToPaths.RemoveCurrentEntry();
          foreach (var secondPath in path[path.Count - 1].NextNode.OutgoingPathSegments)
          {
            // Each branch gets its own copy, so sibling extensions do not share a list.
            var clone = new List<PathSegment2D>(path);
            var nextPath = secondPath;
            clone.Add(nextPath);
            while (nextPath.NextNode.OutgoingPathSegments.Count == 1 &&
                   nextPath.NextNode.IncomingPathSegments.Count == 1)
            {
              nextPath = new List<PathSegment2D>(nextPath.NextNode.OutgoingPathSegments)[0];
              clone.Add(nextPath);
            }

            var lastPath = clone[clone.Count - 1];
            foreach (var pathSegment in clone)
              if (pathSegment.PreviousNode == lastPath.NextNode)
                goto milli;

            {
              var node = clone[clone.Count - 1].NextNode;
              if (node.IncomingPathSegments.Count > 1)
              {
                // Filed exactly as the initial chains are. Reaching a merge node along a different
                // first segment ends the search.
                if (OutgoingPathsToNodes.ContainsKey(node))
                {
                  foreach (var entry in OutgoingPathsToNodes[node])
                    if (entry.Key != clone[0])
                      return new Pair<IList<PathSegment2D>, IList<PathSegment2D>> { Value1 = entry.Value[0], Value2 = clone };
                  if (!OutgoingPathsToNodes[node].ContainsKey(clone[0]))
                    OutgoingPathsToNodes[node].Add(clone[0], new List<IList<PathSegment2D>>());
                  OutgoingPathsToNodes[node][clone[0]].Add(clone);
                }
                else
                {
                  OutgoingPathsToNodes.Add(node,
                    new Dictionary<PathSegment2D, List<IList<PathSegment2D>>>());
                  OutgoingPathsToNodes[node].Add(clone[0], new List<IList<PathSegment2D>>());
                  OutgoingPathsToNodes[node][clone[0]].Add(clone);
                }
                if (!IncomingPathsToPaths.ContainsKey(clone[0]))
                  IncomingPathsToPaths.Add(clone[0], new List<IList<PathSegment2D>>());
                IncomingPathsToPaths[clone[0]].Add(clone);
              }

              if (clone[clone.Count - 1].NextNode.OutgoingPathSegments.Count > 0)
              {
                if (!OutgoingPathsToPaths.ContainsKey(clone[0]))
                  OutgoingPathsToPaths.Add(clone[0], new List<IList<PathSegment2D>>());
                OutgoingPathsToPaths[clone[0]].Add(clone);
              }
            }

          milli: ;
          }
          uniquePaths = new Dictionary<PathSegment2D, int>();
          foreach (var firstPath in IncomingPathsToPaths.Keys)
          {
            if (!uniquePaths.ContainsKey(firstPath))
              uniquePaths.Add(firstPath, 0);
            if (uniquePaths.Count == 2)
              goto femto;
          }
          foreach (var firstPath in OutgoingPathsToPaths.Keys)
          {
            if (!uniquePaths.ContainsKey(firstPath))
              uniquePaths.Add(firstPath, 0);
            if (uniquePaths.Count == 2)
              goto femto;
          }
          // This continue belongs to the loop over start nodes, so it abandons the current start
          // node, not just this pass.
          if (uniquePaths.Count < 2)
            continue;

        femto: ;
          if (OutgoingPathsToPaths.Count > 0)
            goto cont;
        }
      }
      return null;
    }

    /// <summary>
    /// First clears exact duplicates and simple out-and-back segments. Each pair from
    /// FindParallelPaths is then resolved by removing every segment of one chain, and the search
    /// runs again on the changed net. Each round removes at least one segment, so the loop ends.
    /// </summary>
    public void RemoveParallelPaths(Comparison<IList<PathSegment2D>> preferenceFunction)
    {
      RemoveDuplicates();
      RemoveSimpleCutbacks();

      for (var parallelPaths = FindParallelPaths(); parallelPaths != null; parallelPaths = FindParallelPaths())
      {
        // A positive comparison selects Value2, otherwise Value1. The selected chain is the one
        // whose segments are removed below.
        var pathToKeep = (preferenceFunction(parallelPaths.Value1, parallelPaths.Value2) > 0)
          ? parallelPaths.Value2
          : parallelPaths.Value1;
        foreach (var path in new List<PathSegment2D>(pathToKeep))
          RemovePath(path);
      }
    }

    /// <summary>
    /// For each node, removes later outgoing segments that reach the same end node with the same
    /// bulge as an earlier one; lines count as bulge 0. Example: two lines from A to B, or two arcs
    /// from A to B with bulge 0.5, leave one segment.
    /// </summary>
    private void RemoveDuplicates()
    {
      // Search for duplicate paths
      foreach (var node in nodes)
        for (var i = 0; i < node.OutgoingPathSegments.Count - 1; i++)
        {
          var bulge = node.OutgoingPathSegments[i].Segment is DArc2D
            ? ((DArc2D) node.OutgoingPathSegments[i].Segment).Bulge
            : 0;

          // Counting j downward means a removal at j leaves the indices below it unchanged.
          // Segment i still joins both nodes, so neither node is emptied, and the foreach over
          // nodes is not disturbed.
          for (var j = node.OutgoingPathSegments.Count - 1; j > i; j--)
            if (node.OutgoingPathSegments[i].NextNode == node.OutgoingPathSegments[j].NextNode)
            {
              var bulge2 = node.OutgoingPathSegments[j].Segment is DArc2D
                ? ((DArc2D) node.OutgoingPathSegments[j].Segment).Bulge
                : 0;
              if (bulge == bulge2)
                RemovePath(node.OutgoingPathSegments[j]);
            }
        }
    }

    /// <summary>
    /// Removes a segment that doubles straight back. It looks for node1 with two incoming and one
    /// outgoing segment, leading to node2 with one incoming and two outgoing segments, where
    /// exactly one of node2's outgoing segments returns to node1 with the negated bulge. Example:
    /// A→node1, node1→node2, node2→node1 and node2→C become A→node1→node2→C. Passes repeat until
    /// one removes nothing.
    /// </summary>
    private void RemoveSimpleCutbacks()
    {
      var count = segments.Count;

      int previousCount;
      do
      {
        previousCount = count;

        foreach (var node1 in nodes)
          if (node1.IncomingPathSegments.Count == 2 && node1.OutgoingPathSegments.Count == 1)
          {
            var node2 = node1.OutgoingPathSegments[0].NextNode;
            if (node2.OutgoingPathSegments.Count == 2 && node2.IncomingPathSegments.Count == 1)
            {
              // Requiring exactly one returning segment leaves alone the case where both of
              // node2's segments go back to node1.
              var sameIsFirst = node2.OutgoingPathSegments[0].NextNode == node1;
              var sameIsSecond = node2.OutgoingPathSegments[1].NextNode == node1;
              if (sameIsFirst != sameIsSecond)
              {
                var bulge =
                  node1.OutgoingPathSegments[0].Segment is DArc2D
                    ? ((DArc2D) node1.OutgoingPathSegments[0].Segment).Bulge
                    : 0;
                if (sameIsFirst)
                {
                  var bulge2 =
                    node2.OutgoingPathSegments[0].Segment is DArc2D
                      ? ((DArc2D) node2.OutgoingPathSegments[0].Segment).Bulge
                      : 0;
                  // For two lines both bulges are 0, so a straight segment back always matches. An
                  // arc matches only with the exact negated bulge.
                  if (bulge == -bulge2)
                  {
                    RemovePath(node2.OutgoingPathSegments[0]);
                    // Breaking after a removal ends this pass. The changed segment count then
                    // starts another pass.
                    break;
                  }
                }
                else
                {
                  var bulge2 =
                    node2.OutgoingPathSegments[1].Segment is DArc2D
                      ? ((DArc2D) node2.OutgoingPathSegments[1].Segment).Bulge
                      : 0;
                  if (bulge == -bulge2)
                  {
                    RemovePath(node2.OutgoingPathSegments[1]);
                    break;
                  }
                }
              }
            }
          }

        count = segments.Count;
      } while (previousCount != count);
    }

    /// <summary>
    /// Tries every pair of candidate chains with different first segments. Returns the first pair
    /// for which TryToExtractPaths finds a common end node, or null.
    /// </summary>
    private Pair<IList<PathSegment2D>, IList<PathSegment2D>> FindParallelPathsFromCandidates(
      IList<IList<PathSegment2D>> potentialPaths)
    {
      for (var i = 0; i < potentialPaths.Count - 1; i++)
        for (var j = i + 1; j < potentialPaths.Count; j++)
          if (potentialPaths[i][0] != potentialPaths[j][0])
          {
            var paths = TryToExtractPaths(potentialPaths[i], potentialPaths[j]);
            if (paths != null)
              return paths;
          }
      return null;
    }

    /// <summary>
    /// Finds the prefixes of the two chains that end at a common node with the smallest combined
    /// Length2D, or null. Running totals let each loop stop once it cannot beat the best pair.
    /// Example: with segment lengths 1, 2, 3 in the first chain and 2, 2 in the second, if the
    /// second segment of each ends at the same node, that pair costs 3 + 4 = 7, and any later pair
    /// must total less.
    /// </summary>
    private Pair<IList<PathSegment2D>, IList<PathSegment2D>> TryToExtractPaths(IList<PathSegment2D> firstChain,
      IList<PathSegment2D> secondChain)
    {
      if (firstChain == null || secondChain == null || firstChain.Count == 0 || secondChain.Count == 0)
        return null;

      Pair<IList<PathSegment2D>, IList<PathSegment2D>> parallelPaths = null;
      var shortestLength = double.PositiveInfinity;
      double length = 0;
      for (var i = 0; i < firstChain.Count; i++)
      {
        // A prefix stops growing once it passes through the node where the other chain starts.
        if ((i > 0) && (firstChain[i].PreviousNode == secondChain[0].PreviousNode))
          break;
        length += ArtGeometry.Methods.Length2D(firstChain[i].Segment);
        if (length >= shortestLength)
          break;

        double length2 = 0;
        for (var k = 0; k < secondChain.Count; k++)
        {
          if ((k > 0) && (firstChain[0].PreviousNode == secondChain[k].PreviousNode))
            break;
          length2 += ArtGeometry.Methods.Length2D(secondChain[k].Segment);
          if (length2 + length >= shortestLength)
            break;

          if (firstChain[i].NextNode == secondChain[k].NextNode)
          {
            parallelPaths = new Pair<IList<PathSegment2D>, IList<PathSegment2D>>();
            parallelPaths.Value1 = new List<PathSegment2D>();
            for (var x = 0; x <= i; x++)
              parallelPaths.Value1.Add(firstChain[x]);

            parallelPaths.Value2 = new List<PathSegment2D>();
            for (var x = 0; x <= k; x++)
              parallelPaths.Value2.Add(secondChain[x]);

            shortestLength = length + length2;
          }
        }
      }

      return parallelPaths;
    }

    /// <summary>
    /// Depth-first enumeration of every maximal extension of currentPath. Each outgoing segment at
    /// the chain's end that the chain does not yet contain is appended, and a chain with no such
    /// segment is returned as it is. Segments are never reused but nodes may be, so the number of
    /// results can grow exponentially. currentPath must hold at least one segment.
    /// </summary>
    private IList<IList<PathSegment2D>> GenerateAllPaths(IList<PathSegment2D> currentPath)
    {
      // First generate the list of all possible options
      IList<IList<PathSegment2D>> paths = new List<IList<PathSegment2D>>();
      foreach (var segment in currentPath[currentPath.Count - 1].NextNode.OutgoingPathSegments)
        if (!currentPath.Contains(segment))
        {
          var path = new List<PathSegment2D>(currentPath);
          path.Add(segment);
          paths.Add(path);
        }
      if (paths.Count == 0)
      {
        paths.Add(currentPath);
        return paths;
      }

      // Then call it recursively on that list
      var allPaths = new List<IList<PathSegment2D>>();
      foreach (var path in paths)
        allPaths.AddRange(GenerateAllPaths(path));
      return allPaths;
    }

    // Removes any disconnected paths, leaving the node network intact
    public void RemoveDiscontinuities()
    {
    // Prune changes Nodes inside the foreach, so the scan restarts after each call. Pruning can
    // leave a neighbour without incoming or outgoing segments in turn. For example, an open chain
    // A→B→C disappears one node at a time. The loop ends when every remaining node has both kinds
    // of segment.
    top:
      foreach (var node in Nodes)
        if (node.IncomingPathSegments.Count == 0 || node.OutgoingPathSegments.Count == 0)
        {
          Prune(node);
          goto top;
        }
    }

    /// <summary>
    /// RemovePath edits the node's own lists, so they are copied first. The node itself leaves
    /// Nodes when its last segment goes.
    /// </summary>
    private void Prune(Node2D node)
    {
      // Copy this Nodes list of paths safely
      var paths = new List<PathSegment2D>(node.IncomingPathSegments);
      paths.AddRange(node.OutgoingPathSegments);

      // Start removing paths
      foreach (var path in paths)
        RemovePath(path);
    }

    /// <summary>
    /// Removes out-and-back spikes. These are pass-through nodes whose incoming segment comes from
    /// the node the outgoing segment goes to, where the outgoing segment, reversed, equals the
    /// incoming one by TwoDEquals. Both segments of such a node are pruned and the scan restarts.
    /// </summary>
    public void RemoveMiniLoops()
    {
    top:
      foreach (var node in nodes)
        if (node.IncomingPathSegments.Count == 1 && node.OutgoingPathSegments.Count == 1)
        {
          var path1 = new List<PathSegment2D>(node.IncomingPathSegments)[0];
          var path2 = new List<PathSegment2D>(node.OutgoingPathSegments)[0];
          if (path1.PreviousNode == path2.NextNode)
          {
            var segment = DSegment2D.Duplicate(path2.Segment);
            segment.Swap();
            if (DSegment2D.TwoDEquals(path1.Segment, segment))
            {
              Prune(node);
              goto top;
            }
          }
        }
    }

    /// <summary>
    /// Removes each segment that lies on no directed cycle; self-loops are kept. For each unmarked
    /// segment, a breadth-first search from its end node builds a tree of discovered segments.
    /// Reaching a segment back into the start node proves a cycle, and that segment plus the tree
    /// branch leading to it are marked, so they are skipped later. If the search ends without
    /// returning, the segment is removed.
    /// </summary>
    public void RemoveBridges()
    {
      var visitedPaths = new Dictionary<PathSegment2D, PathSegment2D>();
      // Iterates over a copy because RemovePath edits Segments.
      foreach (var path in new List<PathSegment2D>(Segments))
      {
        if (path.PreviousNode == path.NextNode)
          continue;

        if (!visitedPaths.ContainsKey(path))
        {
          var tree = new Tree<PathSegment2D>();
          tree.Add(path);
          var nodeToTreeNode = new Dictionary<Node2D, Tree<PathSegment2D>.Node>();
          var nodesVisited = new Dictionary<Node2D, Node2D>();
          var nodesToVisit = new List<Node2D>();
          nodesToVisit.Add(path.NextNode);
          // The tree root holds path itself. The start node is never mapped, because reaching it
          // is handled before any mapping, so every walk up the tree ends at the root.
          nodesVisited.Add(path.NextNode, null);
          nodeToTreeNode.Add(path.NextNode, tree.Root);

          while (nodesToVisit.Count > 0)
          {
            // Taking from the front of the list makes the search breadth-first.
            var node = nodesToVisit[0];
            nodesToVisit.RemoveAt(0);
            var treeNode = nodeToTreeNode[node];

            foreach (var path2 in node.OutgoingPathSegments)
            {
              if (path2.NextNode == path.PreviousNode)
              {
                if (!visitedPaths.ContainsKey(path2))
                  visitedPaths.Add(path2, null);
                // Walks from the tree node of the closing segment's start back to the root,
                // marking each segment on the way. All of them lie on the cycle just found.
                Tree<PathSegment2D>.Node node2 = (nodeToTreeNode.ContainsKey(path2.PreviousNode))
                  ? nodeToTreeNode[path2.PreviousNode]
                  : null;
                while (node2 != null)
                {
                  var path3 = node2.Value;
                  if (!visitedPaths.ContainsKey(path3))
                    visitedPaths.Add(path3, null);
                  node2 = (nodeToTreeNode.ContainsKey(path3.PreviousNode))
                    ? nodeToTreeNode[path3.PreviousNode]
                    : null;
                }
                // The jump skips the RemovePath below.
                goto microbe;
              }
              else if (!nodesVisited.ContainsKey(path2.NextNode))
              {
                nodesVisited.Add(path2.NextNode, null);
                nodesToVisit.Add(path2.NextNode);
                treeNode.Add(path2);
                // The child just added under treeNode becomes the tree node for path2's end.
                nodeToTreeNode.Add(path2.NextNode, treeNode.Children[treeNode.Children.Count - 1]);
              }
            }
          }
          RemovePath(path);
        }

      microbe: ;
      }
    }

    /// <summary>
    /// Walks loops made only of pass-through nodes that leave and return to a node. Any loop whose
    /// DSegment2D.Area is zero or more is removed, and the scan restarts. The nodes of each
    /// examined loop are marked, so the loop is not walked again from another of its nodes. The
    /// marks persist across restarts.
    /// </summary>
    public void RemoveNegativeCycles()
    {
      var visitedNodes = new Dictionary<Node2D, Node2D>();

    top:
      foreach (var node in Nodes)
        if (!visitedNodes.ContainsKey(node))
          foreach (var path in node.OutgoingPathSegments)
          {
            // This local list hides the segments field inside the loop. Removals still go through
            // RemovePath and Segments.
            List<DSegment2D> segments = new List<DSegment2D>();
            List<PathSegment2D> segments2 = new List<PathSegment2D>();

            for (var node2 = path; true;
              node2 = new List<PathSegment2D>(node2.NextNode.OutgoingPathSegments)[0])
            {
              segments.Add(node2.Segment);
              segments2.Add(node2);
              if (node2.NextNode.IncomingPathSegments.Count != 1 || node2.NextNode.OutgoingPathSegments.Count != 1 ||
                  node2.NextNode == node)
                break;
            }

            // Only a walk that ends at the start node is a closed loop; other walks are ignored.
            if (segments2[segments2.Count - 1].NextNode == node)
            {
              foreach (var path3 in segments2)
                if (!visitedNodes.ContainsKey(path3.NextNode))
                  visitedNodes.Add(path3.NextNode, null);

              if (DSegment2D.Area(segments) >= 0)
              {
                foreach (var path3 in segments2)
                  RemovePath(path3);
                goto top;
              }
            }
          }
    }

    /// <summary>
    /// Handles nodes with at least two incoming and two outgoing segments. Each outgoing chain
    /// through pass-through nodes reaching a node X is paired with each incoming chain traced
    /// backward to X. Together they form a loop node→…→X→…→node. If DSegment2D.Area of that loop is
    /// greater than zero, both chains are removed and the scan restarts.
    /// </summary>
    public void RemoveNegativeCrossovers()
    {
    top:
      foreach (var node in Nodes)
        if (node.IncomingPathSegments.Count >= 2 && node.OutgoingPathSegments.Count >= 2)
        {
          foreach (var startingPath in node.OutgoingPathSegments)
          {
            var path = startingPath;
            var forwardChain = new List<PathSegment2D>();
            while ((path.NextNode.IncomingPathSegments.Count == 1) &&
                   (path.NextNode.OutgoingPathSegments.Count == 1))
            {
              forwardChain.Add(path);
              path = new List<PathSegment2D>(path.NextNode.OutgoingPathSegments)[0];
            }
            // An outgoing chain that comes straight back to this node is a loop by itself and is
            // not paired.
            if (path.NextNode == node)
              continue;
            else
              forwardChain.Add(path);
            foreach (var incomingPath in node.IncomingPathSegments)
            {
              path = incomingPath;
              var backwardChain = new List<PathSegment2D>();
              while ((path.PreviousNode.IncomingPathSegments.Count == 1) &&
                     (path.PreviousNode.OutgoingPathSegments.Count == 1))
              {
                backwardChain.Add(path);
                path = new List<PathSegment2D>(path.PreviousNode.IncomingPathSegments)[0];
              }
              // The backward chain must start at the forward chain's end node, and not at this
              // node, for the two to close a loop.
              if (path.PreviousNode != forwardChain[forwardChain.Count - 1].NextNode || path.PreviousNode == node)
                continue;
              backwardChain.Add(path);

              var loopSegments = new List<DSegment2D>();
              foreach (var chainPath in forwardChain)
                loopSegments.Add(chainPath.Segment);
              // Inserting backward segments at the front puts them in travel order: X→…→node
              // first, then node→…→X.
              foreach (var chainPath in backwardChain)
                loopSegments.Insert(0, chainPath.Segment);
              if (DSegment2D.Area(loopSegments) > 0)
              {
                foreach (var chainPath in forwardChain)
                  RemovePath(chainPath);
                foreach (var chainPath in backwardChain)
                  RemovePath(chainPath);
                goto top;
              }
            }
          }
        }
    }

    /// <summary>
    /// At a split node (one in, two out), each branch is followed through pass-through nodes. A
    /// branch is open when its end node has no outgoing segment or more than one incoming segment.
    /// If exactly one branch is open, it is removed segment by segment up to a node with other
    /// connections, and the scan restarts. Merge nodes (two in, one out) are handled the same way
    /// backward.
    /// </summary>
    public void Remove1221LogicalImpossibilities()
    {
    top:
      foreach (var node in nodes)
        if (node.IncomingPathSegments.Count == 1 && node.OutgoingPathSegments.Count == 2)
        {
          var node1 = node.OutgoingPathSegments[0].NextNode;
          while (node1.IncomingPathSegments.Count == 1 && node1.OutgoingPathSegments.Count == 1)
            node1 = node1.OutgoingPathSegments[0].NextNode;
          var oneOpen = (node1.OutgoingPathSegments.Count == 0) || (node1.IncomingPathSegments.Count > 1);
          node1 = node.OutgoingPathSegments[1].NextNode;
          while (node1.IncomingPathSegments.Count == 1 && node1.OutgoingPathSegments.Count == 1)
            node1 = node1.OutgoingPathSegments[0].NextNode;
          var twoOpen = (node1.OutgoingPathSegments.Count == 0) || (node1.IncomingPathSegments.Count > 1);

          if (!oneOpen && twoOpen)
          {
            var path = node.OutgoingPathSegments[1];
            var nextNode = path.NextNode;
            RemovePath(path);
            // After the first removal the next node has no incoming segment, and removal goes on
            // while it has a single outgoing one. Example: for a branch N→P→Q where Q has no
            // outgoing segment, both segments go and P and Q leave Nodes.
            while (nextNode.OutgoingPathSegments.Count == 1 && nextNode.IncomingPathSegments.Count == 0)
            {
              path = nextNode.OutgoingPathSegments[0];
              nextNode = path.NextNode;
              RemovePath(path);
            }
            goto top;
          }
          else if (oneOpen && !twoOpen)
          {
            var path = node.OutgoingPathSegments[0];
            var nextNode = path.NextNode;
            RemovePath(path);
            while (nextNode.OutgoingPathSegments.Count == 1 && nextNode.IncomingPathSegments.Count == 0)
            {
              path = nextNode.OutgoingPathSegments[0];
              nextNode = path.NextNode;
              RemovePath(path);
            }
            goto top;
          }
        }
        else if (node.IncomingPathSegments.Count == 2 && node.OutgoingPathSegments.Count == 1)
        {
          var node1 = node.IncomingPathSegments[0].PreviousNode;
          while (node1.IncomingPathSegments.Count == 1 && node1.OutgoingPathSegments.Count == 1)
            node1 = node1.IncomingPathSegments[0].PreviousNode;
          // Backward mirror: a branch is open when the chain's start node has no incoming segment
          // or more than one outgoing segment.
          var oneOpen = (node1.IncomingPathSegments.Count == 0) || (node1.OutgoingPathSegments.Count > 1);
          node1 = node.IncomingPathSegments[1].PreviousNode;
          while (node1.IncomingPathSegments.Count == 1 && node1.OutgoingPathSegments.Count == 1)
            node1 = node1.IncomingPathSegments[0].PreviousNode;
          var twoOpen = (node1.IncomingPathSegments.Count == 0) || (node1.OutgoingPathSegments.Count > 1);

          if (!oneOpen && twoOpen)
          {
            var path = node.IncomingPathSegments[1];
            var previousNode = path.PreviousNode;
            RemovePath(path);
            while (previousNode.OutgoingPathSegments.Count == 0 && previousNode.IncomingPathSegments.Count == 1)
            {
              path = previousNode.IncomingPathSegments[0];
              previousNode = path.PreviousNode;
              RemovePath(path);
            }
            goto top;
          }
          else if (oneOpen && !twoOpen)
          {
            var path = node.IncomingPathSegments[0];
            var previousNode = path.PreviousNode;
            RemovePath(path);
            while (previousNode.OutgoingPathSegments.Count == 0 && previousNode.IncomingPathSegments.Count == 1)
            {
              path = previousNode.IncomingPathSegments[0];
              previousNode = path.PreviousNode;
              RemovePath(path);
            }
            goto top;
          }
        }
    }

    /// <summary>
    /// Handles nodes with exactly two incoming and two outgoing segments where at least one
    /// outgoing branch runs through pass-through nodes straight back, forming a loop. If the other
    /// branch's first end point lies inside that loop, a second loop is built, either directly or
    /// by joining the other branch's forward chain to a return chain. The two orientations are then
    /// compared with IsClockwise. Equal orientations remove the inner branch; different ones split
    /// the node into two nodes at the same location. The scan restarts after every change.
    /// </summary>
    public void RemoveIslandInsideCrossovers()
    {
    top:
      foreach (var node in Nodes)
      {
        if (node.IncomingPathSegments.Count != 2 || node.OutgoingPathSegments.Count != 2)
          continue;

        // Check to see if the outgoing paths come back to this node
        var node1 = node.OutgoingPathSegments[0].NextNode;
        while (node1.IncomingPathSegments.Count == 1 && node1.OutgoingPathSegments.Count == 1)
          node1 = node1.OutgoingPathSegments[0].NextNode;
        var oneRejoin = (node1 == node);
        node1 = node.OutgoingPathSegments[1].NextNode;
        while (node1.IncomingPathSegments.Count == 1 && node1.OutgoingPathSegments.Count == 1)
          node1 = node1.OutgoingPathSegments[0].NextNode;
        var twoRejoin = (node1 == node);
        if (!oneRejoin && !twoRejoin)
          continue;

        List<DSegment2D> firstLoop = null;
        List<DSegment2D> secondLoop = null;
        if (oneRejoin)
        {
          firstLoop = new List<DSegment2D>();
          firstLoop.Add(node.OutgoingPathSegments[0].Segment);
          node1 = node.OutgoingPathSegments[0].NextNode;
          while (node1.IncomingPathSegments.Count == 1 && node1.OutgoingPathSegments.Count == 1)
          {
            firstLoop.Add(node1.OutgoingPathSegments[0].Segment);
            node1 = node1.OutgoingPathSegments[0].NextNode;
          }

          // Tests the end point of branch 1's first segment against the loop formed by branch 0.
          if (ArtGeometry.Methods.IsWithin2D(firstLoop, node.OutgoingPathSegments[1].Segment.P2))
          {
            if (twoRejoin)
            {
              secondLoop = new List<DSegment2D>();
              secondLoop.Add(node.OutgoingPathSegments[1].Segment);
              node1 = node.OutgoingPathSegments[1].NextNode;
              while (node1.IncomingPathSegments.Count == 1 && node1.OutgoingPathSegments.Count == 1)
              {
                secondLoop.Add(node1.OutgoingPathSegments[0].Segment);
                node1 = node1.OutgoingPathSegments[0].NextNode;
              }

              // Both branches loop straight back. With equal orientation, branch 1's first segment
              // is removed, then each following segment whose start node is left with no incoming
              // segment and one outgoing segment.
              if (DSegment2D.IsClockwise(firstLoop) == DSegment2D.IsClockwise(secondLoop))
              {
                node1 = node.OutgoingPathSegments[1].NextNode;
                RemovePath(node.OutgoingPathSegments[1]);
                while (node1.IncomingPathSegments.Count == 0 && node1.OutgoingPathSegments.Count == 1)
                {
                  var path = node1.OutgoingPathSegments[0];
                  node1 = path.NextNode;
                  RemovePath(path);
                }
              }
              else
              {
                // middleNode takes branch 1's outgoing segment and whichever incoming segment does
                // not end the second loop, with both segments' node references updated. Afterwards
                // node and middleNode each keep one incoming and one outgoing segment. Adding to
                // nodes inside the foreach is why the goto must follow.
                var middleNode = new Node2D(node.Location);
                nodes.Add(middleNode);
                middleNode.OutgoingPathSegments.Add(node.OutgoingPathSegments[1]);
                node.OutgoingPathSegments[1].PreviousNode = middleNode;
                node.OutgoingPathSegments.RemoveAt(1);
                if (node.IncomingPathSegments[0].Segment == secondLoop[secondLoop.Count - 1])
                {
                  middleNode.IncomingPathSegments.Add(node.IncomingPathSegments[1]);
                  node.IncomingPathSegments[1].NextNode = middleNode;
                  node.IncomingPathSegments.RemoveAt(1);
                }
                else
                {
                  middleNode.IncomingPathSegments.Add(node.IncomingPathSegments[0]);
                  node.IncomingPathSegments[0].NextNode = middleNode;
                  node.IncomingPathSegments.RemoveAt(0);
                }
              }
              goto top;
            }

            // Branch 1 does not loop straight back. Its forward chain is traced to node1 and
            // becomes the start of the second loop.
            node1 = node.OutgoingPathSegments[1].NextNode;
            secondLoop = new List<DSegment2D>();
            secondLoop.Add(node.OutgoingPathSegments[1].Segment);
            while (node1.OutgoingPathSegments.Count == 1 && node1.IncomingPathSegments.Count == 1)
            {
              secondLoop.Add(node1.OutgoingPathSegments[0].Segment);
              node1 = node1.OutgoingPathSegments[0].NextNode;
            }

            var returnChain = new List<DSegment2D>();
            Node2D node2;
            // The return chain starts from the incoming segment that does not end the first loop.
            // It is traced backward through pass-through nodes, inserting at the front to keep
            // travel order.
            if (firstLoop[firstLoop.Count - 1] == node.IncomingPathSegments[0].Segment)
            {
              node2 = node.IncomingPathSegments[1].PreviousNode;
              returnChain.Insert(0, node.IncomingPathSegments[1].Segment);
            }
            else
            {
              node2 = node.IncomingPathSegments[0].PreviousNode;
              returnChain.Insert(0, node.IncomingPathSegments[0].Segment);
            }
            while (node2.OutgoingPathSegments.Count == 1 && node2.IncomingPathSegments.Count == 1)
            {
              returnChain.Insert(0, node2.IncomingPathSegments[0].Segment);
              node2 = node2.IncomingPathSegments[0].PreviousNode;
            }

            // Only when the return chain starts where branch 1's forward chain ended do the two
            // close a second loop; otherwise this node is skipped.
            if (node2 != node1)
              continue;

            secondLoop.AddRange(returnChain);
            // With equal orientation, both halves of the second loop are removed: branch 1 forward
            // from node, and the return chain backward from node.
            if (DSegment2D.IsClockwise(firstLoop) == DSegment2D.IsClockwise(secondLoop))
            {
              node1 = node.OutgoingPathSegments[1].NextNode;
              RemovePath(node.OutgoingPathSegments[1]);
              while (node1.IncomingPathSegments.Count == 0 && node1.OutgoingPathSegments.Count == 1)
              {
                var path = node1.OutgoingPathSegments[0];
                node1 = path.NextNode;
                RemovePath(path);
              }
              // The last element of secondLoop is the return chain's final segment, so that
              // incoming segment is the one removed.
              if (node.IncomingPathSegments[0].Segment == secondLoop[secondLoop.Count - 1])
              {
                node1 = node.IncomingPathSegments[0].PreviousNode;
                RemovePath(node.IncomingPathSegments[0]);
              }
              else
              {
                node1 = node.IncomingPathSegments[1].PreviousNode;
                RemovePath(node.IncomingPathSegments[1]);
              }
              while (node1.IncomingPathSegments.Count == 1 && node1.OutgoingPathSegments.Count == 0)
              {
                var path = node1.IncomingPathSegments[0];
                node1 = path.PreviousNode;
                RemovePath(path);
              }
            }
            else
            {
              var middleNode = new Node2D(node.Location);
              nodes.Add(middleNode);
              middleNode.OutgoingPathSegments.Add(node.OutgoingPathSegments[1]);
              node.OutgoingPathSegments[1].PreviousNode = middleNode;
              node.OutgoingPathSegments.RemoveAt(1);
              if (node.IncomingPathSegments[0].Segment == secondLoop[secondLoop.Count - 1])
              {
                middleNode.IncomingPathSegments.Add(node.IncomingPathSegments[1]);
                node.IncomingPathSegments[1].NextNode = middleNode;
                node.IncomingPathSegments.RemoveAt(1);
              }
              else
              {
                middleNode.IncomingPathSegments.Add(node.IncomingPathSegments[0]);
                node.IncomingPathSegments[0].NextNode = middleNode;
                node.IncomingPathSegments.RemoveAt(0);
              }
            }
            goto top;
          }
        }

        // Mirror of the block above with the branches swapped. Every path through that block
        // leaves the iteration, so reaching here with oneRejoin means branch 1's end point was not
        // inside branch 0's loop.
        if (twoRejoin)
        {
          // secondLoop is only built inside the block above, which always leaves the iteration, so
          // it is null here and is built now.
          if (secondLoop == null)
          {
            secondLoop = new List<DSegment2D>();
            secondLoop.Add(node.OutgoingPathSegments[1].Segment);
            node1 = node.OutgoingPathSegments[1].NextNode;
            while (node1.IncomingPathSegments.Count == 1 && node1.OutgoingPathSegments.Count == 1)
            {
              secondLoop.Add(node1.OutgoingPathSegments[0].Segment);
              node1 = node1.OutgoingPathSegments[0].NextNode;
            }
          }

          if (ArtGeometry.Methods.IsWithin2D(secondLoop, node.OutgoingPathSegments[0].Segment.P2))
          {
            if (oneRejoin)
            {
              // Both branches loop straight back. Equal orientation removes branch 0 and each
              // following segment whose start node keeps no incoming segment.
              if (DSegment2D.IsClockwise(firstLoop) == DSegment2D.IsClockwise(secondLoop))
              {
                node1 = node.OutgoingPathSegments[0].NextNode;
                RemovePath(node.OutgoingPathSegments[0]);
                while (node1.IncomingPathSegments.Count == 0 && node1.OutgoingPathSegments.Count == 1)
                {
                  var path = node1.OutgoingPathSegments[0];
                  node1 = path.NextNode;
                  RemovePath(path);
                }
              }
              else
              {
                // Same split as above: branch 1's outgoing segment, and the incoming segment that
                // does not end the second loop, move to middleNode.
                var middleNode = new Node2D(node.Location);
                nodes.Add(middleNode);
                middleNode.OutgoingPathSegments.Add(node.OutgoingPathSegments[1]);
                node.OutgoingPathSegments[1].PreviousNode = middleNode;
                node.OutgoingPathSegments.RemoveAt(1);
                if (node.IncomingPathSegments[0].Segment == secondLoop[secondLoop.Count - 1])
                {
                  middleNode.IncomingPathSegments.Add(node.IncomingPathSegments[1]);
                  node.IncomingPathSegments[1].NextNode = middleNode;
                  node.IncomingPathSegments.RemoveAt(1);
                }
                else
                {
                  middleNode.IncomingPathSegments.Add(node.IncomingPathSegments[0]);
                  node.IncomingPathSegments[0].NextNode = middleNode;
                  node.IncomingPathSegments.RemoveAt(0);
                }
              }
              goto top;
            }

            // Branch 0 does not loop straight back. Its forward chain starts the first loop, which
            // is closed by the return chain of the incoming segment that does not end the second
            // loop.
            node1 = node.OutgoingPathSegments[0].NextNode;
            firstLoop = new List<DSegment2D>();
            firstLoop.Add(node.OutgoingPathSegments[0].Segment);
            while (node1.OutgoingPathSegments.Count == 1 && node1.IncomingPathSegments.Count == 1)
            {
              firstLoop.Add(node1.OutgoingPathSegments[0].Segment);
              node1 = node1.OutgoingPathSegments[0].NextNode;
            }

            var returnChain = new List<DSegment2D>();
            Node2D node2;
            if (secondLoop[secondLoop.Count - 1] == node.IncomingPathSegments[0].Segment)
            {
              node2 = node.IncomingPathSegments[1].PreviousNode;
              returnChain.Insert(0, node.IncomingPathSegments[1].Segment);
            }
            else
            {
              node2 = node.IncomingPathSegments[0].PreviousNode;
              returnChain.Insert(0, node.IncomingPathSegments[0].Segment);
            }
            while (node2.OutgoingPathSegments.Count == 1 && node2.IncomingPathSegments.Count == 1)
            {
              returnChain.Insert(0, node2.IncomingPathSegments[0].Segment);
              node2 = node2.IncomingPathSegments[0].PreviousNode;
            }

            // When the chains do not meet, nothing changes and the scan moves on to the next node.
            if (node2 == node1)
            {
              firstLoop.AddRange(returnChain);
              if (DSegment2D.IsClockwise(firstLoop) == DSegment2D.IsClockwise(secondLoop))
              {
                node1 = node.OutgoingPathSegments[0].NextNode;
                RemovePath(node.OutgoingPathSegments[0]);
                while (node1.IncomingPathSegments.Count == 0 && node1.OutgoingPathSegments.Count == 1)
                {
                  var path = node1.OutgoingPathSegments[0];
                  node1 = path.NextNode;
                  RemovePath(path);
                }
                // The incoming segment that does not end the second loop closes the first loop, so
                // it is removed. Removal then continues backward while a node is left with one
                // incoming segment and no outgoing ones.
                if (node.IncomingPathSegments[1].Segment == secondLoop[secondLoop.Count - 1])
                {
                  node1 = node.IncomingPathSegments[0].PreviousNode;
                  RemovePath(node.IncomingPathSegments[0]);
                }
                else
                {
                  node1 = node.IncomingPathSegments[1].PreviousNode;
                  RemovePath(node.IncomingPathSegments[1]);
                }
                while (node1.IncomingPathSegments.Count == 1 && node1.OutgoingPathSegments.Count == 0)
                {
                  var path = node1.IncomingPathSegments[0];
                  node1 = path.PreviousNode;
                  RemovePath(path);
                }
              }
              else
              {
                var middleNode = new Node2D(node.Location);
                nodes.Add(middleNode);
                middleNode.OutgoingPathSegments.Add(node.OutgoingPathSegments[1]);
                node.OutgoingPathSegments[1].PreviousNode = middleNode;
                node.OutgoingPathSegments.RemoveAt(1);
                if (node.IncomingPathSegments[0].Segment == secondLoop[secondLoop.Count - 1])
                {
                  middleNode.IncomingPathSegments.Add(node.IncomingPathSegments[1]);
                  node.IncomingPathSegments[1].NextNode = middleNode;
                  node.IncomingPathSegments.RemoveAt(1);
                }
                else
                {
                  middleNode.IncomingPathSegments.Add(node.IncomingPathSegments[0]);
                  node.IncomingPathSegments[0].NextNode = middleNode;
                  node.IncomingPathSegments.RemoveAt(0);
                }
              }
              goto top;
            }
          }
        }
      }
    }
  }
}

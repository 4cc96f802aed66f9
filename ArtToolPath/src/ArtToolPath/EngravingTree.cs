using System.Collections.Generic;
using ArtGeometry;
using CaldaRen;

namespace ArtToolPath
{
    /// <summary>
    /// Orders cut paths by nesting: outer shapes hold islands and nested inner paths.
    /// </summary>
    class EngravingTree
    {
        #region Properties

        internal IList<OutsideNode> TopLevelNodes
        {
            get { return this.topLevelNodes; }
        }

        #endregion

        #region Class Variables
        List<RawLevelNode> rawLevelData = new List<RawLevelNode>();
        List<OutsideNode> topLevelNodes = new List<OutsideNode>();
        #endregion

        #region Private Methods

        /// <summary>
        /// Given a list of paths, separates the paths into main branches with possible inner branches.
        /// </summary>
        /// <param name="rawData"></param>
        private void ProcessRawLevelNodes(IList<RawLevelNode> rawData)
        {
            // With no data, TopLevelNodes keeps its previous contents.
            if (this.rawLevelData.Count == 0)
                return;

            // for top level nodes, sort into separate branches.
            this.topLevelNodes = this.SortRoutes(this.rawLevelData[0].Data);
            // now process any remaining levels by getting interior and exterior placements
            for (int i = 1; i < rawData.Count; i++)
            {
                // Levels are used in the order AddData was called, not by their Level value. The
                // first one added builds the outer shapes, and every later path is fitted into
                // them.
                foreach (IList<DSegment2D> segments in this.rawLevelData[i].Data)
                {
                    this.FitPath(segments);
                }
            }
        }

        /// <summary>
        /// Sorts paths between main branches and potential inner branches.
        /// </summary>
        /// <param name="values">An item containing a list of paths to be separated into outer and inner branches.</param>
        private List<OutsideNode> SortRoutes(IList<IList<DSegment2D>> values)
        {
            // The comparer returns 1 when route1 encloses route2, -1 when route2 encloses route1,
            // and 0 when neither does. Enclosure is judged only by the first point of the other
            // path's first segment.
            Tree<IList<DSegment2D>> tree = Tree<IList<DSegment2D>>.HierarchySort(values,
                (route1, route2) =>
                {
                    if (Methods.IsWithin2D(route1, route2[0].P1))
                        return 1;
                    else if (Methods.IsWithin2D(route2, route1[0].P1))
                        return -1;
                    else
                        return 0;
                });

            tree.EnumerationTransversalType = TreeTransversalType.RootFirst;
            // flatten tree to one layer
            tree.Flatten(2);
            // now create the EngravingTreeNode objects
            List<OutsideNode> nodeList = new List<OutsideNode>();
            // Only roots and their direct children are read. Each root becomes an outer shape and
            // each child one of its islands.
            foreach (Tree<IList<DSegment2D>>.Node node in tree.RootSiblings)
            {
                OutsideNode newNode = new OutsideNode();
                newNode.Path = node.Value;
                foreach (Tree<IList<DSegment2D>>.Node childNode in node.Children)
                {
                    InsideNode newChildNode = new InsideNode();
                    newChildNode.Path = childNode.Value;
                    newNode.Islands.Add(newChildNode);
                }
                nodeList.Add(newNode);
            }
            return nodeList;
        }

        /// <summary>
        /// Places a later-level path under the innermost shape that contains its start point. The
        /// route needs at least one segment, and a path outside every top-level shape is not added.
        /// </summary>
        private void FitPath(IList<DSegment2D> route)
        {
            DPoint2D placementToFit = route[0].P1;
            // now find where it goes
            OutsideNode newNode = new OutsideNode();
            newNode.Path = route;
            // Only the first top-level shape that contains the point is used.
            foreach (OutsideNode node in topLevelNodes)
            {
                if(Methods.IsWithin2D(node.Path, placementToFit))
                {
                    // start checking branches to see which one goes in
                    OutsideNode smallest = node;
                    bool isChild = true;
                    // Descend through inner paths until none contains the point. Islands are never
                    // descended into.
                    do
                    {
                        isChild = false;
                        foreach (OutsideNode child in smallest.InnerPaths)
                        {
                            // find branch to go under
                            if (Methods.IsWithin2D(child.Path, placementToFit))
                            {
                                isChild = true;
                                smallest = child;
                                break;
                            }
                        }
                    } while (isChild);
                    // now check islands to see if any are in the new branch
                    // move any into the new branch in their place
                    for(int j = smallest.Islands.Count - 1; j >= 0; j--)
                    {
                        // Walked backwards so RemoveAt does not shift entries not yet checked.
                        // Insert(0) keeps the moved items in their original order.
                        if (Methods.IsWithin2D(route, smallest.Islands[j].Path[0].P1))
                        {
                            newNode.Islands.Insert(0, smallest.Islands[j]);
                            smallest.Islands.RemoveAt(j);
                        }
                    }
                    // now check inner paths to see if any are in the new branch
                    // move any into the new branch in their place
                    for (int j = smallest.InnerPaths.Count - 1; j >= 0; j--)
                    {
                        // Inner paths move with their own islands and children intact.
                        if (Methods.IsWithin2D(route, smallest.InnerPaths[j].Path[0].P1))
                        {
                            newNode.InnerPaths.Insert(0, smallest.InnerPaths[j]);
                            smallest.InnerPaths.RemoveAt(j);
                        }
                    }
                    // now add new branch in
                    smallest.InnerPaths.Add(newNode);
                    // stop checking, found proper branch
                    break;
                }
            }
        }
        #endregion

        #region Public Methods

        public void AddData(IList<IList<DSegment2D>> levelData, int level)
        {
            rawLevelData.Add(new RawLevelNode(levelData, level));
        }

        public void Calculate()
        {
            // SortRoutes builds a fresh list, so each call rebuilds the outer shapes and fits the
            // later levels again.
            this.ProcessRawLevelNodes(this.rawLevelData);
        }
        #endregion

        #region RawLevelNode Class

        /// <summary>
        /// Stores information on a level of an EngravingTree.
        /// </summary>
        internal class RawLevelNode
        {
            #region Class Variables
            int level;
            List<IList<DSegment2D>> data;
            #endregion

            #region Properties

            public int Level
            {
                get { return this.level; }
                set { this.level = value; }
            }

            public IList<IList<DSegment2D>> Data
            {
                get { return this.data; }
            }
            #endregion

            #region Public Methods

            public RawLevelNode(IList<IList<DSegment2D>> data, int level)
            {
                this.level = level;
                // Only the outer list is copied; the segment lists stay shared with the caller.
                this.data = new List<IList<DSegment2D>>(data);
            }
            #endregion
        }

        #endregion

        #region EngravingTreeNode

        /// <summary>
        /// Stores information on a node in an EngravingTree.
        /// </summary>
        internal abstract class EngravingTreeNode
        {
            #region Properties

            public abstract IList<DSegment2D> Path { get; set; }

            #endregion
        }

        #endregion

        #region InsideNode Class
        /// <summary>
        /// Stores information on an InsideNode in an EngravingTree.
        /// </summary>
        internal class InsideNode: EngravingTreeNode
        {
            #region Class Variables
            IList<DSegment2D> path;
            List<InsideNode> innerPaths = new List<InsideNode>();
            #endregion

            #region Properties

            public override IList<DSegment2D> Path
            {
                get { return this.path; }
                set { this.path = value; }
            }

            public IList<InsideNode> InnerPaths
            {
                get { return this.innerPaths; }
            }

            #endregion
        }

        #endregion

        #region OutsideNode Class
        /// <summary>
        /// Stores information on an OutsideNode in an EngravingTree.
        /// </summary>
        internal class OutsideNode: EngravingTreeNode
        {
            #region Class Variables

            IList<DSegment2D> path;
            List<InsideNode> islands = new List<InsideNode>();
            List<OutsideNode> innerPaths = new List<OutsideNode>();
            #endregion

            #region Properties
            public override IList<DSegment2D> Path
            {
                get { return this.path; }
                set { this.path = value; }
            }

            /// <summary>
            /// Islands come only from the first level. InnerPaths hold later-level paths fitted
            /// inside this one.
            /// </summary>
            public List<InsideNode> Islands
            {
                get { return this.islands; }
            }

            public List<OutsideNode> InnerPaths
            {
                get { return this.innerPaths; }
            }
            #endregion
        }
        #endregion
    }
}

using System.Collections.Generic;

using ArtGeometry;

namespace CaldaRen {
    public static class TreeCalculations {
        #region code placement methods
        /// <summary>
        /// Takes a list of routes and places them hierarchically, where each route contains a child route
        /// that is within itself.
        /// 
        ///     1) Each route is put into a tree based on whether one route is contained within the bounds of the other.
        ///     2) Each of the root tree's children are then returned along with a list of their children in pair objects in a list
        /// </summary>
        /// <param name="values">A list of routes</param>
        public static IList<Pair<IList<DSegment2D>, IList<IList<DSegment2D>>>> HierarchySortRoutes(
            IList<IList<DSegment2D>> values
        ) {
            Tree<IList<DSegment2D>> tree = Tree<IList<DSegment2D>>.HierarchySort(
                values,
                delegate (IList<DSegment2D> route1, IList<DSegment2D> route2) {
                    // Containment is tested with only the first point of the other route, so each
                    // route must be non-empty and routes are assumed not to cross.
                    if (route1.IsWithin2D(route2[0].P1)) {
                        // Returns 1 when route2 lies inside route1; 0 leaves the two routes
                        // unrelated in the tree.
                        return 1;
                    } else if (route2.IsWithin2D(route1[0].P1)) {
                        return -1;
                    } else {
                        return 0;
                    }
                }
            );
            tree.EnumerationTransversalType = TreeTransversalType.RootLast;
            // Flatten(2) keeps two levels, so a hole's own islands are not returned as
            // grandchildren of the outer route.
            tree.Flatten(2);

            List<Pair<IList<DSegment2D>, IList<IList<DSegment2D>>>> returnPair =
                new List<Pair<IList<DSegment2D>, IList<IList<DSegment2D>>>>();

            // Each root sibling is an outermost route; its direct children become the second value
            // of its pair.
            foreach (Tree<IList<DSegment2D>>.Node child in tree.RootSiblings) {
                Pair<IList<DSegment2D>, IList<IList<DSegment2D>>> returnObject =
                    new Pair<IList<DSegment2D>, IList<IList<DSegment2D>>>();
                returnObject.Value1 = child.Value;
                // A fresh list is always assigned, so a route with no children yields an empty
                // list, never null.
                returnObject.Value2 = new List<IList<DSegment2D>>();

                foreach (Tree<IList<DSegment2D>>.Node child2 in child.Children) {
                    returnObject.Value2.Add(child2.Value);
                }

                returnPair.Add(returnObject);
            }

            return returnPair;
        }
        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Linq;

namespace CaldaRen
{
    /// <summary>
    /// A generic implementation of a proximity net structure.
    /// <typeparam name="T">The type of data stored in nodes of the network.</typeparam>
    /// </summary>
    public class ProximityNet<T>
    {
        /// <summary>
        /// Gets or sets the centre of the network.
        /// </summary>
        private Node centre;
        public Node Centre
        {
            get
            {
                return this.centre;
            }
            set
            {
                this.centre = value;
            }
        }


        /// <summary>
        /// Uses a breadth-first search to determine the distances of all the nodes in the network from the centre. 
        /// </summary>
        public void CalculateDistances()
        {
            // With no centre set this does nothing, so distances left from an earlier run stay as
            // they were.
            if (this.centre != null)
            {
                // The search runs one ring at a time: every node in currentFrontier is exactly
                // distance steps from the centre.
                List<Node> currentFrontier = new List<Node>();
                currentFrontier.Add(this.centre);
                List<Node> nextFrontier = new List<Node>();
                int distance = 0;

                while (currentFrontier.Count > 0)
                {
                    // Distances are written for the whole ring before any neighbour is checked, so
                    // nodes in the same ring do not queue each other.
                    foreach (Node node in currentFrontier)
                    {
                        node.Distance = distance;
                    }

                    foreach (Node frontierNode in currentFrontier)
                    {
                        foreach (Node sibling in frontierNode.Siblings)
                        {
                            // Only nodes with a null distance are queued, so the net must be
                            // cleared first; a distance left from a previous centre stops the
                            // search at that node.
                            if (sibling.Distance == null)
                            {
                                // A node reachable from two frontier nodes is added twice and
                                // simply gets the same distance twice; with a ring of 1 node
                                // having 3 siblings, the next ring holds those 3 at distance 1.
                                nextFrontier.Add(sibling);
                            }
                        }
                    }

                    // The two lists are swapped rather than reallocated, so the cleared list
                    // becomes the next ring's buffer.
                    currentFrontier.Clear();
                    {
                        List<Node> tmp = currentFrontier;
                        currentFrontier = nextFrontier;
                        nextFrontier = tmp;
                        distance++;
                    }
                } 
            }
        }


        /// <summary>
        /// Sets the distances of all nodes in the network to null.
        /// </summary>
        public void ClearDistances()
        {
            if (this.centre != null)
            {
                // This recursion only walks through nodes whose distance is non-null, so a node
                // with no distance cuts off the part of the net behind it.
                this.centre.ClearDistances();
            }
        }

        /// <summary>
        /// Visits every node reachable from the centre whatever its distance, unlike
        /// ClearDistances.
        /// </summary>
        public void ForceClearDistances()
        {
            if (this.centre != null)
            {
                ICollection<Node> allNodes = GetAllNodes();
                foreach (Node node in allNodes)
                {
                    node.Distance = null;
                }
            }
        }

        public ICollection<Node> GetAllNodes() //< not ordered by distance
        {
            // Keys keep insertion order, so the result lists nodes in breadth-first order from the
            // centre.
            LinkedListDictionary<Node, Node> set = new LinkedListDictionary<Node, Node>(); //> we only use the HashSet<T> functionality
            List<Node> queue = new List<Node>();

            // The centre is added without a null check; calling this with no centre adds a null
            // key and throws.
            set.Add(centre, null);
            queue.Add(centre);

            while (queue.Count > 0)
            {
                Node currentNode = queue[0];
                // Removing from the front of a List shifts every element, so large nets cost
                // quadratic time here.
                queue.RemoveAt(0);

                foreach (Node neighbour in currentNode.Siblings)
                {
                    if (!set.ContainsKey(neighbour))
                    {
                        set.Add(neighbour, null);
                        queue.Add(neighbour);
                    }
                }
            }

            return set.Keys;
        }

        /// <summary>
        /// A generic class for a node in a proximity net.
        /// </summary>
        public class Node
        {
            #region Members
            /// <summary>
            /// The data stored in the node.
            /// </summary>
            private T value;

            /// <summary>
            /// The distance of the node from the centre.
            /// </summary>
            private int? distance;
            #endregion


            #region Properties
            /// <summary>
            /// Gets the distance of the node from the centre.
            /// </summary>
            public int? Distance
            {
                get
                {
                    return this.distance;
                }
                // Only the net sets distances; outside code can only read them.
                internal set
                {
                    this.distance = value;
                }
            }


            /// <summary>
            /// Gets the siblings of the node in the net.
            /// </summary>
            public IList<Node> Siblings
            {
                get
                {
                    return this.siblings;
                }
            }


            /// <summary>
            /// Gets or sets the data stored in the node.
            /// </summary>
            public T Value
            {
                get
                {
                    return this.value;
                }
                set
                {
                    this.value = value;
                }
            }
            #endregion


            #region Operations
            /// <summary>
            /// Connects this node to another node.
            /// </summary>
            /// <param name="other">The node to connect this node to.</param>
            public void ConnectTo(Node other)
            {
                if (other == null)
                {
                    throw new ArgumentNullException("other");
                }

                // Links are kept symmetric and free of duplicates: both sides are checked
                // separately, so a one-sided link added through Siblings is completed rather than
                // doubled.
                if (!this.siblings.Contains(other))
                {
                    this.siblings.Add(other);
                }

                if (!other.siblings.Contains(this))
                {
                    other.siblings.Add(this);
                }
            }


            /// <summary>
            /// Performs a depth-first search to set the distances of all nodes with non-null distance starting from this node to null.
            /// </summary>
            internal void ClearDistances()
            {
                // The distance is cleared before the siblings are visited, which keeps the
                // recursion from coming back into this node.
                this.distance = null;

                foreach (Node node in this.siblings)
                {
                    // Recursion depth grows with path length, so a long chain of nodes can
                    // overflow the stack.
                    if (node.distance != null)
                    {
                        node.ClearDistances();
                    }
                }
            }
            #endregion

            #region Components
            IList<Node> siblings = new List<Node>();
            #endregion
        }
    }
}

using System;
using System.Collections.Generic;

namespace CaldaRen
{
    /// <summary>
    /// A forest of values: the root siblings and, under each node, its children. HierarchySort
    /// builds it from a comparison that says which value holds which.
    /// </summary>
    public partial class Tree<T>
    {
        /// <summary>
        /// One value and the nodes under it.
        /// </summary>
        public class Node
        {
            private T _value;
            private List<Node> _children = new List<Node>();

            public Node(T value)
            {
                _value = value;
            }

            public T Value
            {
                get { return _value; }
            }

            public IList<Node> Children
            {
                get { return _children; }
            }

            /// <summary>
            /// Adds a child holding value at the end of Children.
            /// </summary>
            public void Add(T value)
            {
                _children.Add(new Node(value));
            }
        }

        private List<Node> _rootSiblings = new List<Node>();
        private TreeTransversalType _enumerationTransversalType = TreeTransversalType.RootFirst;

        /// <summary>
        /// The top level nodes, in the order they were added.
        /// </summary>
        public IList<Node> RootSiblings
        {
            get { return _rootSiblings; }
        }

        /// <summary>
        /// The first top level node, or null for an empty tree.
        /// </summary>
        public Node Root
        {
            get { return _rootSiblings.Count > 0 ? _rootSiblings[0] : null; }
        }

        /// <summary>
        /// Whether a node comes before (RootFirst) or after (RootLast) the nodes under it. Flatten
        /// orders the new root siblings by it.
        /// </summary>
        public TreeTransversalType EnumerationTransversalType
        {
            get { return _enumerationTransversalType; }
            set { _enumerationTransversalType = value; }
        }

        /// <summary>
        /// Adds a top level node holding value.
        /// </summary>
        public void Add(T value)
        {
            _rootSiblings.Add(new Node(value));
        }

        /// <summary>
        /// Places each value under the innermost value holding it. comparison(a, b) is positive
        /// when a holds b, negative when b holds a, and 0 when neither holds the other.
        /// </summary>
        public static Tree<T> HierarchySort(IList<T> values, Comparison<T> comparison)
        {
            if (values == null)
            {
                throw new ArgumentNullException("values");
            }
            if (comparison == null)
            {
                throw new ArgumentNullException("comparison");
            }
            Tree<T> tree = new Tree<T>();
            foreach (T value in values)
            {
                Insert(tree._rootSiblings, new Node(value), comparison);
            }
            return tree;
        }

        private static void Insert(List<Node> siblings, Node node, Comparison<T> comparison)
        {
            foreach (Node sibling in siblings)
            {
                if (comparison(sibling.Value, node.Value) > 0)
                {
                    Insert((List<Node>)sibling.Children, node, comparison);
                    return;
                }
            }
            // The siblings that the new value holds move under it, keeping their order.
            for (int i = 0; i < siblings.Count; i++)
            {
                if (comparison(siblings[i].Value, node.Value) < 0)
                {
                    node.Children.Add(siblings[i]);
                    siblings.RemoveAt(i);
                    i--;
                }
            }
            siblings.Add(node);
        }

        /// <summary>
        /// Keeps levels levels: a node that many levels below a root becomes a root itself, with
        /// the nodes under it, so every node ends up at its depth modulo levels. The new roots
        /// follow the root they came from, or come before it when EnumerationTransversalType is
        /// RootLast.
        /// </summary>
        public void Flatten(int levels)
        {
            if (levels < 1)
            {
                throw new ArgumentOutOfRangeException("levels");
            }
            List<Node> flattened = new List<Node>();
            foreach (Node root in _rootSiblings)
            {
                AddFlattened(root, levels, flattened);
            }
            _rootSiblings = flattened;
        }

        private void AddFlattened(Node root, int levels, List<Node> flattened)
        {
            List<Node> cut = new List<Node>();
            Cut(root, 1, levels, cut);
            if (_enumerationTransversalType == TreeTransversalType.RootFirst)
            {
                flattened.Add(root);
            }
            foreach (Node node in cut)
            {
                AddFlattened(node, levels, flattened);
            }
            if (_enumerationTransversalType == TreeTransversalType.RootLast)
            {
                flattened.Add(root);
            }
        }

        /// <summary>
        /// Removes the nodes at depth levels below node (its children are at depth 1) into cut.
        /// </summary>
        private static void Cut(Node node, int depth, int levels, List<Node> cut)
        {
            for (int i = 0; i < node.Children.Count; i++)
            {
                Node child = node.Children[i];
                if (depth == levels)
                {
                    cut.Add(child);
                    node.Children.RemoveAt(i);
                    i--;
                }
                else
                {
                    Cut(child, depth + 1, levels, cut);
                }
            }
        }
    }
}

/*
 * Holds one DSegment2D together with references to the nodes before and after it; the class only
 * stores and exposes these three values, with no checks.
 */
using ArtGeometry;


namespace DataTools
{
    public class PathSegment2D
    {
        private DSegment2D segment;
        private Node2D previousNode;
        private Node2D nextNode;

        public DSegment2D Segment
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return segment; }
            [System.Diagnostics.DebuggerStepThrough]
            set { segment = value; }
        }
        public Node2D PreviousNode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return previousNode; }
            [System.Diagnostics.DebuggerStepThrough]
            set { previousNode = value; }
        }
        public Node2D NextNode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return nextNode; }
            [System.Diagnostics.DebuggerStepThrough]
            set { nextNode = value; }
        }

        public override string ToString()
        {
            // Wraps the segment's own text in braces; a null segment gives "{}".
            return "{" + segment + "}";
        }
    }
}

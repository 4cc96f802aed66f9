/*
 * Carries the parameters of one requested change to the database as plain properties over private
 * fields, with no validation or behaviour. Unlike ChangeRecord, nearly every setter is public, so
 * code outside the assembly can fill in a request; Bridge is the one property whose setter is
 * internal. Which properties are read depends on Type and on the code that handles the request.
 * Many names parallel ChangeRecord's Previous* members, such as SheetNumber and
 * PreviousSheetNumber, but nothing here links the two classes.
 */
using System;
using System.Collections.Generic;
using CaldaRen;
using ArtGeometry;

namespace ArtDataSet
{
    /// <summary>
    /// With no constructor declared, a new request has null references and zero numbers, so each
    /// property a change needs must be set before the request is used.
    /// </summary>
    public class ChangeRequest
    {
        /// <summary>
        /// Defaults to 0, which is indistinguishable from a real first index.
        /// </summary>
        public int BridgeIndex
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return bridgeIndex; }
            [System.Diagnostics.DebuggerStepThrough]
            set { bridgeIndex = value; }
        }
        /// <summary>
        /// The caller's list is kept by reference, so edits to it after the request is built are
        /// seen by whoever reads Path later.
        /// </summary>
        public IList<DSegment2D> Path
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return path; }
            [System.Diagnostics.DebuggerStepThrough]
            set { path = value; }
        }

        /// <summary>
        /// The value is stored without conversion, so a value given in degrees stays as is: 90
        /// would be kept as 90, not as about 1.571.
        /// </summary>
        public double Radians
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return radians; }

            [System.Diagnostics.DebuggerStepThrough]
            set { radians = value; }
        }

        /// <summary>
        /// CentreX and CentreY both default to 0, so a centre never set is the origin.
        /// </summary>
        public double CentreY
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return centreY; }

            [System.Diagnostics.DebuggerStepThrough]
            set { centreY = value; }
        }

        public double CentreX
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return centreX; }

            [System.Diagnostics.DebuggerStepThrough]
            set { centreX = value; }
        }

        /// <summary>
        /// Defaults to 0, and no sign or range check is made when it is assigned.
        /// </summary>
        public double Tolerance
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return tolerance; }

            [System.Diagnostics.DebuggerStepThrough]
            set { tolerance = value; }
        }
        public int ToolpathIndex
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return toolpathIndex; }

            [System.Diagnostics.DebuggerStepThrough]
            set { toolpathIndex = value; }
        }
        /// <summary>
        /// Kept apart from ToolpathIndex; both default to 0 and neither is checked against any
        /// count.
        /// </summary>
        public int DestinationToolpathIndex
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return destinationToolpathIndex; }

            [System.Diagnostics.DebuggerStepThrough]
            set { destinationToolpathIndex = value; }
        }

        public string Layer
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return layer; }

            [System.Diagnostics.DebuggerStepThrough]
            set { layer = value; }
        }
        public Group Group
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return group; }

            [System.Diagnostics.DebuggerStepThrough]
            set { group = value; }
        }
        /// <summary>
        /// Group and Groups are separate fields, so setting one leaves the other unchanged.
        /// </summary>
        public Group[] Groups
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return groups; }

            [System.Diagnostics.DebuggerStepThrough]
            set { groups = value; }
        }

        public double PositionOnSegment
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return positionOnSegment; }

            [System.Diagnostics.DebuggerStepThrough]
            set { positionOnSegment = value; }
        }

        public int SegmentIndex
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return segmentIndex; }

            [System.Diagnostics.DebuggerStepThrough]
            set { segmentIndex = value; }
        }
        /// <summary>
        /// The only internal setter in the class: outside code can read Bridge on a request but
        /// cannot set it.
        /// </summary>
        public Bridge Bridge
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return bridge; }
            [System.Diagnostics.DebuggerStepThrough]
            internal set { bridge = value; }
        }
        public SimpleObjectData Values
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return values; }
            [System.Diagnostics.DebuggerStepThrough]
            set { values = value; }
        }

        public Entity NewChild
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return newChild; }
            [System.Diagnostics.DebuggerStepThrough]
            set { newChild = value; }
        }

        /// <summary>
        /// A sequence of pairs, so an Entity may occur more than once, and a deferred query stored
        /// here runs only when read.
        /// </summary>
        public System.Collections.Generic.IEnumerable<KeyValuePair<Entity, int>> CutOrder
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return cutOrder; }

            [System.Diagnostics.DebuggerStepThrough]
            set { cutOrder = value; }
        }

        public ToolPath ToolPath
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return toolPath; }

            [System.Diagnostics.DebuggerStepThrough]
            set { toolPath = value; }
        }
        public double DX
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return dx; }

            [System.Diagnostics.DebuggerStepThrough]
            set { dx = value; }
        }
        public double DY
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return dy; }

            [System.Diagnostics.DebuggerStepThrough]
            set { dy = value; }
        }
        public double DZ
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return dz; }

            [System.Diagnostics.DebuggerStepThrough]
            set { dz = value; }
        }
        public ChangeType Type
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return type; }

            [System.Diagnostics.DebuggerStepThrough]
            set { type = value; }
        }
        public Entity Entity
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return entity; }

            [System.Diagnostics.DebuggerStepThrough]
            set { entity = value; }
        }
        public Entity Destination
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return destination; }

            [System.Diagnostics.DebuggerStepThrough]
            set { destination = value; }
        }
        /// <summary>
        /// The array is stored by reference, so changing its elements after assignment changes what
        /// the request carries.
        /// </summary>
        public Entity[] Entities
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return entities; }

            [System.Diagnostics.DebuggerStepThrough]
            set { entities = value; }
        }
        public int SheetNumber
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return sheetNumber; }

            [System.Diagnostics.DebuggerStepThrough]
            set { sheetNumber = value; }
        }

        /// <summary>
        /// Backing fields for the properties above; each holds its default until set.
        /// </summary>
        private ChangeType type;
        private Entity entity;
        private Entity destination;
        private double dx;
        private double dy;
        private double dz;
        private System.Collections.Generic.IEnumerable<KeyValuePair<Entity, int>> cutOrder;
        private ToolPath toolPath;
        private Entity[] entities;
        private Entity newChild;
        private SimpleObjectData values;
        private Bridge bridge;
        private int segmentIndex;
        private double positionOnSegment;
        private Group group;
        private Group[] groups;
        private int sheetNumber;
        private string layer;
        private int toolpathIndex;
        private int destinationToolpathIndex;
        private double tolerance;
        private double centreX;
        private double centreY;
        private double radians;
        private IList<DSegment2D> path;
        private int bridgeIndex;
    }
}

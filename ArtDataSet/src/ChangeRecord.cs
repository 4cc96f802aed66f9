/*
 * Holds the state kept for one change to the database as a flat set of properties over private
 * fields, with no behaviour or checks of its own. Which properties carry data depends on Type and
 * on the code that fills the record in, since the class ties no property to any other. Most
 * setters are internal, so records are built inside the ArtDataSet assembly and only read outside
 * it. NonCleanupPaths, WasCleanupPath, PreviousIndex and BridgeIndex are the exceptions, with
 * public setters. Anything never assigned keeps its default: null for references, zero for numbers
 * and false for the flag.
 */
using System;
using System.Collections.Generic;
using CaldaRen;
using ArtGeometry;
using System.Diagnostics;

namespace ArtDataSet
{
    /// <summary>
    /// In a debugger a record shows only its Type, so two records of the same kind look alike until
    /// expanded and every other value has to be opened to be seen.
    /// </summary>
    [DebuggerDisplay("Type = {Type}")]
    //***************************************************************************************
    //* Class ChangeRecord
    //* A change record is used to record changes to a Database so that actions can be undone
    //***************************************************************************************
    public class ChangeRecord
    {

        /// <summary>
        /// The setter is public, unlike most in this class, so code outside the assembly can attach
        /// or replace this list at any time. It keeps the caller's own list, not a copy, so later
        /// edits to that list show through this property.
        /// </summary>
        public System.Collections.Generic.IList<ToolPath> NonCleanupPaths
        {
            get
            {
                return nonCleanupPaths;
            }
            set
            {
                nonCleanupPaths = value;
            }
        }
        /// <summary>
        /// Defaults to false, so a record that nobody marks reads as false here.
        /// </summary>
        public bool WasCleanupPath
        {
            get { return wasCleanupPath; }
            set { wasCleanupPath = value; }
        }
        /// <summary>
        /// Public in both directions; it starts at 0, which cannot be told apart from a real index
        /// of 0.
        /// </summary>
        public int PreviousIndex
        {
            // DebuggerStepThrough on each accessor makes the debugger step over these one-line
            // getters and setters rather than into them; the same attribute recurs throughout the
            // class.
            [System.Diagnostics.DebuggerStepThrough]
            get { return previousIndex; }
            [System.Diagnostics.DebuggerStepThrough]
            set { previousIndex = value; }
        }
        /// <summary>
        /// Same zero default as PreviousIndex: a record that never had this set reports 0, not a
        /// marker such as -1.
        /// </summary>
        public int BridgeIndex
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return bridgeIndex; }
            [System.Diagnostics.DebuggerStepThrough]
            set { bridgeIndex = value; }
        }
        /// <summary>
        /// Only the setter is internal; the list itself is handed out by reference, so any code
        /// that gets it can still add, remove or replace items.
        /// </summary>
        public IList<DSegment2D> PreviousSegments
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _previousSegments; }

            [System.Diagnostics.DebuggerStepThrough]
            internal set { _previousSegments = value; }
        }
        public LinkData LinkData
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _linkData; }
            [System.Diagnostics.DebuggerStepThrough]
            internal set { _linkData = value; }
        }
        /// <summary>
        /// Starts at 0 like the other int fields, so an unset value reads as the first index.
        /// </summary>
        public int PreviousToolpathIndex
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return previousToolpathIndex; }
            [System.Diagnostics.DebuggerStepThrough]
            internal set { previousToolpathIndex = value; }
        }

        /// <summary>
        /// Null until assigned; the string is stored as given, with no check on its content.
        /// </summary>
        public string PreviousLayer
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _previousLayer; }
            [System.Diagnostics.DebuggerStepThrough]
            internal set { _previousLayer = value; }
        }
        public Group CurrentGroup
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _currentGroup; }

            [System.Diagnostics.DebuggerStepThrough]
            internal set { _currentGroup = value; }
        }
        /// <summary>
        /// PreviousGroup and PreviousGroups are separate fields: setting one leaves the other as it
        /// was, so a reader must know which one the change filled.
        /// </summary>
        public Group PreviousGroup
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _previousGroup; }

            [System.Diagnostics.DebuggerStepThrough]
            internal set { _previousGroup = value; }
        }
        /// <summary>
        /// The array is held by reference, so its elements stay writable by anyone holding it even
        /// though the property setter is internal.
        /// </summary>
        public Group[] PreviousGroups
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _previousGroups; }

            [System.Diagnostics.DebuggerStepThrough]
            internal set { _previousGroups = value; }
        }

        /// <summary>
        /// Stored apart from PreviousSegmentIndex; setting either leaves the other unchanged, and
        /// both start at 0.
        /// </summary>
        public double PreviousPositionOnSegment
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _previousPositionOnSegment; }

            [System.Diagnostics.DebuggerStepThrough]
            internal set { _previousPositionOnSegment = value; }
        }

        public int PreviousSegmentIndex
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _previousSegmentIndex; }

            [System.Diagnostics.DebuggerStepThrough]
            internal set { _previousSegmentIndex = value; }
        }
        public Bridge Bridge
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _bridge; }
            [System.Diagnostics.DebuggerStepThrough]
            internal set { _bridge = value; }
        }
        public CaldaRen.SimpleObjectData PreviousValues
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _previousValues; }
            [System.Diagnostics.DebuggerStepThrough]
            internal set { _previousValues = value; }
        }

        public Entity NewChild
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return newChild; }
            [System.Diagnostics.DebuggerStepThrough]
            internal set { newChild = value; }
        }

        /// <summary>
        /// The property type is IEnumerable, so a deferred query assigned here runs only when it is
        /// enumerated and then reflects its source as it is at that moment, not as it was when the
        /// record was filled.
        /// </summary>
        public System.Collections.Generic.IEnumerable<ClosedShape> PreviousHoles
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return previousHoles; }

            [System.Diagnostics.DebuggerStepThrough]
            internal set { previousHoles = value; }
        }
        /// <summary>
        /// Same deferred-enumeration rule as PreviousHoles.
        /// </summary>
        public System.Collections.Generic.IEnumerable<OpenContour> PreviousOpenContours
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return previousOpenContours; }

            [System.Diagnostics.DebuggerStepThrough]
            internal set { previousOpenContours = value; }
        }
        /// <summary>
        /// A sequence of pairs rather than a dictionary, so the same Entity may appear more than
        /// once and the order is whatever the assigned sequence yields.
        /// </summary>
        public System.Collections.Generic.IEnumerable<KeyValuePair<Entity, int>> PreviousCutOrder
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return previousCutOrder; }

            [System.Diagnostics.DebuggerStepThrough]
            internal set { previousCutOrder = value; }
        }

        /// <summary>
        /// DX1 through DTheta2 are internal in both accessors, so unlike the public Previous*
        /// values they can be neither read nor written outside the ArtDataSet assembly.
        /// </summary>
        internal double DX1
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return dx1; }
            [System.Diagnostics.DebuggerStepThrough]
            set { dx1 = value; }
        }
        /// <summary>
        /// Each quantity has a 1 and a 2 field; the class relates them in no way, so each pair is
        /// set and read independently.
        /// </summary>
        internal double DX2
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return dx2; }
            [System.Diagnostics.DebuggerStepThrough]
            set { dx2 = value; }
        }

        internal double DY1
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return dy1; }
            [System.Diagnostics.DebuggerStepThrough]
            set { dy1 = value; }
        }
        internal double DY2
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return dy2; }
            [System.Diagnostics.DebuggerStepThrough]
            set { dy2 = value; }
        }

        internal double DZ1
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return dz1; }
            [System.Diagnostics.DebuggerStepThrough]
            set { dz1 = value; }
        }
        internal double DZ2
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return dz2; }
            [System.Diagnostics.DebuggerStepThrough]
            set { dz2 = value; }
        }

        internal double DTheta1
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return dtheta1; }
            [System.Diagnostics.DebuggerStepThrough]
            set { dtheta1 = value; }
        }
        internal double DTheta2
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return dtheta2; }
            [System.Diagnostics.DebuggerStepThrough]
            set { dtheta2 = value; }
        }


        public ToolPath ToolPath
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return toolPath; }

            [System.Diagnostics.DebuggerStepThrough]
            internal set { toolPath = value; }
        }
        /// <summary>
        /// PreviousDX to PreviousDTheta hold single values, while PreviousDXs to PreviousDThetas
        /// hold arrays; the two sets are stored independently, and filling one leaves the other at
        /// its default.
        /// </summary>
        public double PreviousDX
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return previousDX; }

            [System.Diagnostics.DebuggerStepThrough]
            internal set { previousDX = value; }
        }
        public double PreviousDY
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return previousDY; }

            [System.Diagnostics.DebuggerStepThrough]
            internal set { previousDY = value; }
        }
        public double PreviousDZ
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return previousDZ; }

            [System.Diagnostics.DebuggerStepThrough]
            internal set { previousDZ = value; }
        }
        public double PreviousDTheta
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return previousDTheta; }

            [System.Diagnostics.DebuggerStepThrough]
            internal set { previousDTheta = value; }
        }
        /// <summary>
        /// The four arrays are stored separately and their lengths are never compared here, so
        /// reading them in step relies on whoever filled them; each is null until assigned.
        /// </summary>
        public double[] PreviousDXs
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return previousDXs; }

            [System.Diagnostics.DebuggerStepThrough]
            internal set { previousDXs = value; }
        }
        public double[] PreviousDYs
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return previousDYs; }

            [System.Diagnostics.DebuggerStepThrough]
            internal set { previousDYs = value; }
        }
        public double[] PreviousDZs
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return previousDZs; }

            [System.Diagnostics.DebuggerStepThrough]
            internal set { previousDZs = value; }
        }
        public double[] PreviousDThetas
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return previousDThetas; }

            [System.Diagnostics.DebuggerStepThrough]
            internal set { previousDThetas = value; }
        }
        /// <summary>
        /// Same IEnumerable rule as PreviousHoles: a deferred sequence stored here is evaluated
        /// when read.
        /// </summary>
        public System.Collections.Generic.IEnumerable<ToolPath> PreviousToolPaths
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return previousToolPaths; }

            [System.Diagnostics.DebuggerStepThrough]
            internal set { previousToolPaths = value; }
        }
        public ToolPath PreviousToolPath
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return previousToolPath; }

            [System.Diagnostics.DebuggerStepThrough]
            internal set { previousToolPath = value; }
        }
        /// <summary>
        /// The internal setter means code outside the assembly can read what kind of change a
        /// record holds but cannot alter it.
        /// </summary>
        public ChangeType Type
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return type; }

            [System.Diagnostics.DebuggerStepThrough]
            internal set { type = value; }
        }
        public Entity Entity
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return entity; }

            [System.Diagnostics.DebuggerStepThrough]
            internal set { entity = value; }
        }
        /// <summary>
        /// Held by reference like PreviousGroups, so the entity slots of the array can be swapped
        /// by any holder.
        /// </summary>
        public Entity[] PreviousEntities
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return previousEntities; }

            [System.Diagnostics.DebuggerStepThrough]
            internal set { previousEntities = value; }
        }
        /// <summary>
        /// Starts at 0, so an unset sheet number and sheet 0 read the same.
        /// </summary>
        public int PreviousSheetNumber
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return previousSheetNumber; }
            [System.Diagnostics.DebuggerStepThrough]
            internal set { previousSheetNumber = value; }
        }

        /// <summary>
        /// Backing fields for the properties above; with no constructor declared, each starts at
        /// its type's default until a setter assigns it.
        /// </summary>
        private ChangeType type;
        private Entity entity;
        private double previousDX;
        private double previousDY;
        private double previousDZ;
        private double previousDTheta;
        private double[] previousDXs;
        private double[] previousDYs;
        private double[] previousDZs;
        private double[] previousDThetas;
        private IEnumerable<ToolPath> previousToolPaths;
        private ToolPath previousToolPath;
        private IEnumerable<KeyValuePair<Entity, int>> previousCutOrder;
        private ToolPath toolPath;
        private Entity[] previousEntities;
        private double dx1;
        private double dy1;
        private double dz1;
        private double dtheta1;
        private double dx2;
        private double dy2;
        private double dz2;
        private double dtheta2;
        private IEnumerable<ClosedShape> previousHoles;
        private IEnumerable<OpenContour> previousOpenContours;
        private Entity newChild;
        private SimpleObjectData _previousValues;
        private Bridge _bridge;
        private int _previousSegmentIndex;
        private double _previousPositionOnSegment;
        private Group _previousGroup;
        private Group[] _previousGroups;
        private Group _currentGroup;
        private int previousSheetNumber;
        private string _previousLayer;
        private int previousToolpathIndex;
        private LinkData _linkData;
        private IList<DSegment2D> _previousSegments;
        private int bridgeIndex;
        private int previousIndex;
        private bool wasCleanupPath;
        private IList<ToolPath> nonCleanupPaths;
    }
}

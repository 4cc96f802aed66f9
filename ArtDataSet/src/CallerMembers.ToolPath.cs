using System;
using System.Collections.Generic;
using ArtGeometry;
using SettingsData.Toolpathing;

namespace ArtDataSet
{
    public abstract partial class Entity
    {
        [NonSerialized]
        private Dictionary<string, object> properties;

        /// <summary>
        /// Named values other modules attach to the entity while the program runs (not saved). The
        /// toolpath module leaves entities marked "Grams" out of cut order sorting.
        /// </summary>
        public IDictionary<string, object> Properties
        {
            get
            {
                if (properties == null)
                    properties = new Dictionary<string, object>();
                return properties;
            }
        }

        /// <summary>The named value attached to the entity, or the default when it has none.</summary>
        public object PropertyGetValIfExist(string name, object defaultValue)
        {
            object value;
            return properties != null && properties.TryGetValue(name, out value) ? value : defaultValue;
        }
    }

    public abstract partial class ToolPath
    {
        /// <summary>The box around the path's moves.</summary>
        public Bounds Bounds
        {
            get { return Bounds.GetBounds(this); }
        }
    }

    public partial class ClosedToolPath
    {
        /// <summary>
        /// The lead-in moves this path's own lead-in would have if the path started at the given
        /// place; empty when it has none.
        /// </summary>
        public IList<DSegment2D> CalculateLeadin(int startSegmentNumber, double startPositionOnSegment)
        {
            List<DSegment2D> moves = new List<DSegment2D>();
            if (Leadin == null)
                return moves;
            bool counterClockwise = false;
            object val = ToolParameter.GetPropertyValue(Strategy.MainTool, ToolParameter.ReverseDirection.Name, typeof(bool));
            if (val != null)
                counterClockwise = (bool)val;
            DSegment2D leadin = CalculateLeadin(Leadin, startSegmentNumber, startPositionOnSegment, counterClockwise);
            if (leadin != null)
                moves.Add(leadin);
            return moves;
        }
    }
}

using System;
using System.Collections.Generic;
using ArtGeometry;
using SettingsData.Engraving;
using SettingsData.Toolpathing;

namespace ArtDataSet
{
    /// <summary>
    /// Thread milled into a round hole: the circle the tool centre follows, with the milling
    /// settings. The machine output turns the circle into the helix from the tool's thread pitch
    /// and depth. Fills that pre-cut the hole are named by their fill indices.
    /// </summary>
    public class ThreadMill : ToolPath
    {
        private ToolpathingStrategy strategy;
        private List<int> prefillToolpathIndicies = new List<int>();

        public ThreadMill()
        {
        }

        public ThreadMill(ThreadMill other)
        {
            if (other.strategy != null)
                strategy = new ToolpathingStrategy(other.strategy);
            foreach (DSegment2D segment in other)
                Add(DSegment2D.Duplicate(segment));
            prefillToolpathIndicies.AddRange(other.prefillToolpathIndicies);
            IsCleanupPass = other.IsCleanupPass;
        }

        public ToolpathingStrategy Strategy
        {
            get { return strategy; }
            set { strategy = value; }
        }

        public IList<int> PrefillToolpathIndicies
        {
            get { return prefillToolpathIndicies; }
        }

        /// <summary>
        /// Builds the mill for a hole approximated by circle: the tool centre runs a full circle
        /// one tool radius inside the hole, as two half arcs. Returns null when the tool is as
        /// wide as the hole or wider.
        /// </summary>
        public static ThreadMill GenerateThreadMill(ToolpathingStrategy strategy, EngravingStrategy prefillStrategy, DCircle2D circle, bool isCleanupPass, IList<int> prefillIndicies)
        {
            if (strategy == null || circle == null)
                return null;
            double cutWidth = 0;
            object value = ToolParameter.GetPropertyValue(strategy.MainTool, ToolParameter.CutWidth.Name, typeof(double));
            if (value != null)
                cutWidth = (double)value;
            double radius = circle.Radius - cutWidth / 2;
            if (radius <= 0)
                return null;
            bool counterClockwise = true;
            value = ToolParameter.GetPropertyValue(strategy.MainTool, ToolParameter.HasRightHandThread.Name, typeof(bool));
            if (value != null)
                counterClockwise = (bool)value;
            double sweep = counterClockwise ? Math.PI : -Math.PI;

            ThreadMill mill = new ThreadMill();
            mill.Strategy = new ToolpathingStrategy(strategy);
            mill.Add(new DArc2D(circle.Centre, radius, 0, sweep));
            mill.Add(new DArc2D(circle.Centre, radius, sweep, sweep));
            mill.IsCleanupPass = isCleanupPass;
            if (prefillIndicies != null)
                mill.prefillToolpathIndicies.AddRange(prefillIndicies);
            return mill;
        }
    }
}

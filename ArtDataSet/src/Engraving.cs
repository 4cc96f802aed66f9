/*
 * Engraving toolpath that carries its own EngravingStrategy alongside the inherited segment list.
 */
using System.Collections.Generic;
using ArtGeometry;
using SettingsData.Toolpathing;
using SettingsData.Engraving;
using System.Diagnostics;

namespace ArtDataSet
{
    public partial class Engraving : ToolPath
    {
        private EngravingStrategy strategy;

        [DebuggerStepThrough()]
        public Engraving()
        {
        }

        /// <summary>
        /// Copies the strategy through its copy constructor, adds a duplicate of each segment and
        /// takes over IsCleanupPass; CleanupPass is left null.
        /// </summary>
        public Engraving(Engraving other)
        {
            strategy = new EngravingStrategy(other.strategy);
            foreach (DSegment2D segment in other)
                this.Add(DSegment2D.Duplicate(segment));
            IsCleanupPass = other.IsCleanupPass;
        }

        public Engraving(IEnumerable<DSegment2D> segments)
            :
            base(segments)
        {
        }
        public EngravingStrategy Strategy
        {
            [DebuggerStepThrough()]
            get { return strategy; }
            [DebuggerStepThrough()]
            set { strategy = value; }
        }

    }
}

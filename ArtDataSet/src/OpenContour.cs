/*
 * Open contour entity that keeps its toolpaths in two lists: the raw ones as generated, and
 * transformed ones rebuilt from them on demand. Changes to the raw list set ToolpathsNeedUpdate.
 * Reading ToolPaths runs UpdateToolPaths when that flag is set, which moves and rotates each raw
 * path by the entity's DX, DY and DTheta. Cleanup-pass links between toolpaths are kept by index,
 * so each copied or transformed list points at its own twins.
 */
using System;
using System.Collections.Generic;
using SettingsData.Toolpathing;
using ArtGeometry;

namespace ArtDataSet
{
    public partial class OpenContour : Entity
    {
        private List<LinearToolPath> rawToolPaths = new List<LinearToolPath>();
        /// <summary>
        /// Null until the first UpdateToolPaths; read it through ToolPaths so that it is rebuilt
        /// when stale.
        /// </summary>
        private List<LinearToolPath> toolPaths;

        public List<LinearToolPath> RawToolPaths
        {
            get { return rawToolPaths; }
            set { rawToolPaths = value; }
        }

        public IList<LinearToolPath> ToolPaths
        {
            // Only for clients interested in cleaned up toolpaths.
            get
            {
                if (ToolpathsNeedUpdate) UpdateToolPaths();
                return toolPaths;
            }
        }

        /// <summary>
        /// Builds a new list on every call, so callers can change it without touching the cached
        /// toolpaths.
        /// </summary>
        public override IList<ToolPath> GetToolPaths()
        {
            List<ToolPath> temp = new List<ToolPath>();
            foreach (LinearToolPath toolPath in ToolPaths)
                temp.Add(toolPath);
            return temp;
        }
        public override IList<ToolPath> GetRawToolPaths()
        {
            List<ToolPath> temp = new List<ToolPath>();
            foreach (LinearToolPath toolPath in RawToolPaths)
                temp.Add(toolPath);
            return temp;
        }

        protected internal override void UpdateToolPaths()
        {
            toolPaths = new List<LinearToolPath>();
            LinearToolPath tempToolPath;

            // The raw toolpaths are transformed
            foreach (LinearToolPath originalToolPath in rawToolPaths)
            {
                // The Z offset is passed as 0; only the planar shift and rotation apply.
                tempToolPath = Entity.UpdatedOpenToolPath(originalToolPath, DX, DY, 0, DTheta);
                toolPaths.Add(tempToolPath);
            }
            // Second pass, run after every transform exists, so a cleanup pass that comes later in
            // the list can still be found by index. The referenced cleanup pass must be in
            // rawToolPaths, or IndexOf gives -1 and the indexer throws.
            for (int i = 0; i < rawToolPaths.Count; ++i)
            {
                if (rawToolPaths[i].CleanupPass != null)
                    toolPaths[i].CleanupPass = toolPaths[rawToolPaths.IndexOf((LinearToolPath)rawToolPaths[i].CleanupPass)];
            }
            ToolpathsNeedUpdate = false;
        }

        public DPoint3D P1
        {
            get { return Segments[0].P13D; }
        }

        public DPoint3D P2
        {
            get { return Segments[Segments.Count - 1].P23D; }
        }

        /// <summary>
        /// Reverses the raw segments and marks the derived segment list for rebuilding.
        /// </summary>
        internal void Reverse()
        {
            DSegment2D.Swap(RawSegments);
            SegmentsNeedUpdate = true;
        }

        public override void RemoveToolPaths()
        {
            rawToolPaths.Clear();
            ToolpathsNeedUpdate = true;
        }

        public override void RemoveToolPath(int toolpathIndex)
        {
            rawToolPaths.RemoveAt(toolpathIndex);
            ToolpathsNeedUpdate = true;
        }

        public override ToolPath GetToolPath(int toolpathIndex)
        {
            return ToolPaths[toolpathIndex];
        }
        public override ToolPath GetRawToolPath(int toolpathIndex)
        {
            return rawToolPaths[toolpathIndex];
        }
        /// <summary>
        /// Looks in the raw list first, then in the transformed list, so either form of a toolpath
        /// gets an index; anything else gives -1. Reading ToolPaths here may trigger an update.
        /// </summary>
        public override int GetIndexOf(ToolPath toolpath)
        {
            LinearToolPath linearToolPath = toolpath as LinearToolPath;
            if (linearToolPath == null)
                return -1;
            int index = rawToolPaths.IndexOf(linearToolPath);
            if (index >= 0)
                return index;
            return ToolPaths.IndexOf(linearToolPath);
        }

        public OpenContour()
        {
        }

        public OpenContour(OpenContour other)
            :
            base(other)
        {
            foreach (LinearToolPath toolPath in other.rawToolPaths)
                rawToolPaths.Add(new LinearToolPath(toolPath));
            // Cleanup links are re-pointed to the copied twins by raw index.
            for (int i = 0; i < other.rawToolPaths.Count; ++i)
            {
                if (other.rawToolPaths[i].CleanupPass != null)
                    rawToolPaths[i].CleanupPass = rawToolPaths[other.rawToolPaths.IndexOf((LinearToolPath)other.rawToolPaths[i].CleanupPass)];
            }
        }

        public OpenContour(List<DSegment2D> segments)
        {
            foreach (DSegment2D segment in segments)
                this.RawSegments.Add(segment);
            SegmentsNeedUpdate = true;
        }
    }
}

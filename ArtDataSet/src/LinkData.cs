/*
 * Records a link move between two closed shapes: which toolpath of the source and which of the
 * destination it joins, the root entities involved, and the link path in raw and transformed form.
 * Reading LinkPath first lets the source shape update its toolpaths when they are marked stale,
 * then returns the stored transformed path.
 */
using System;
using System.Collections.Generic;
using ArtGeometry;

namespace ArtDataSet
{
    public class LinkData
    {
        ClosedShape _source;
        ClosedShape _destination;
        int _sourceToolpathIndex;
        int _destinationToolpathIndex;
        IList<DSegment2D> _rawLinkPath;
        IList<DSegment2D> _transformedLinkPath;
        Entity sourceRootEntity;
        Entity destinationRootEntity;

        public LinkData()
        {
        }
 
        /// <summary>
        /// Copies the references to shapes and entities, duplicates the raw path and leaves the
        /// transformed path unset. Flagging the source as stale makes its toolpaths update before
        /// the next read of LinkPath through this link.
        /// </summary>
        public LinkData(LinkData other)
        {
            if (other == null)
                throw(new ArgumentNullException("other"));
            this.Destination = other.Destination;
            this.DestinationToolpathIndex = other.DestinationToolpathIndex;
            this.DestinationRootEntity = other.DestinationRootEntity;
            if (other.RawLinkPath != null)
                this.RawLinkPath = DSegment2D.Duplicate(other.RawLinkPath);
            this.Source = other.Source;
            this.SourceToolpathIndex = other.SourceToolpathIndex;
            this.SourceRootEntity = other.SourceRootEntity;
            if (Source != null)
                Source.ToolpathsNeedUpdate = true;
        }

        public Entity DestinationRootEntity
        {
            get { return destinationRootEntity; }
            set { destinationRootEntity = value; }
        }

        public Entity SourceRootEntity
        {
            get { return sourceRootEntity; }
            set { sourceRootEntity = value; }
        }
        
        public ClosedShape Source
        {
            get { return _source; }
            set { _source = value; }
        }

        public ClosedShape Destination
        {
            get { return _destination; }
            set { _destination = value; }
        }

        public int SourceToolpathIndex
        {
            get { return _sourceToolpathIndex; }
            set { _sourceToolpathIndex = value; }
        }

        public int DestinationToolpathIndex
        {
            get { return _destinationToolpathIndex; }
            set { _destinationToolpathIndex = value; }
        }

        internal IList<DSegment2D> RawLinkPath
        {
            get { return _rawLinkPath; }
            set { _rawLinkPath = value; }
        }

        /// <summary>
        /// Source must be set, because the getter reads its flag; when the source is stale,
        /// UpdateToolPaths runs before the stored path is returned.
        /// </summary>
        public IList<DSegment2D> LinkPath
        {
            get
            {
                if (Source.ToolpathsNeedUpdate)
                    Source.UpdateToolPaths();
                return _transformedLinkPath;
            }
            internal set { _transformedLinkPath = value; }
        }
    }
}

using System;
using System.Collections.Generic;
using ArtGeometry;
using SettingsData;
using SettingsData.Toolpathing;

namespace ArtDataSet
{
    /// <summary>
    /// Toolpaths, fills, thread mills, bridges, links and the cut order. Toolpaths are given and
    /// kept in the frame of their entity. A toolpath is named by the entity and its index: on a
    /// closed shape the closed toolpaths come first, then the fills, then the thread mills; text
    /// names its own text toolpaths, and each letter its toolpaths. The cut order lists
    /// (entity, index) pairs; new toolpaths join its end.
    /// </summary>
    public partial class ArtTSDataBase
    {
        /// <summary>
        /// Each pair is an entity and an index in that entity's toolpath index space.
        /// </summary>
        private List<KeyValuePair<Entity, int>> cutOrder = new List<KeyValuePair<Entity, int>>();

        #region Toolpaths

        /// <summary>
        /// Number of toolpaths of the entity in its index space.
        /// </summary>
        private static int ToolPathCount(Entity entity)
        {
            // On a closed shape the count covers closed toolpaths, fills and thread mills, in that
            // order.
            ClosedShape shape = entity as ClosedShape;
            if (shape != null)
                return shape.RawToolPaths.Count + shape.RawEngravings.Count + shape.RawThreadMills.Count;
            OpenContour contour = entity as OpenContour;
            if (contour != null)
                return contour.RawToolPaths.Count;
            IComplexShape complex = entity as IComplexShape;
            if (complex != null)
                return complex.RawAdditionalToolpaths.Count;
            return 0;
        }

        /// <summary>
        /// Puts a new toolpath of the entity at index into the cut order; later ones move up.
        /// </summary>
        private void InsertedToolPath(Entity entity, int index)
        {
            // Entries of the entity at the index or above move up one, then the new one joins the
            // end. Example: (E,0),(E,2) with an insert at 1 gives (E,0),(E,3),(E,1).
            for (int i = 0; i < cutOrder.Count; i++)
                if (cutOrder[i].Key == entity && cutOrder[i].Value >= index)
                    cutOrder[i] = new KeyValuePair<Entity, int>(entity, cutOrder[i].Value + 1);
            cutOrder.Add(new KeyValuePair<Entity, int>(entity, index));
        }

        private void RemovedToolPath(Entity entity, int index)
        {
            // The entry at the index goes, and later ones move down one. Example:
            // (E,0),(E,3),(E,1) with 1 removed gives (E,0),(E,2).
            cutOrder.RemoveAll(delegate(KeyValuePair<Entity, int> item) { return item.Key == entity && item.Value == index; });
            for (int i = 0; i < cutOrder.Count; i++)
                if (cutOrder[i].Key == entity && cutOrder[i].Value > index)
                    cutOrder[i] = new KeyValuePair<Entity, int>(entity, cutOrder[i].Value - 1);
        }

        private void AddToolPath(Entity entity, ChangeType type, ToolPath toolPath, Action add, int index)
        {
            // Taken before the add. Undo is this state's Restore.
            ToolpathState before = new ToolpathState(this, entity);
            add();
            entity.ToolpathsNeedUpdate = true;
            InsertedToolPath(entity, index);
            ChangeRecord record = new ChangeRecord();
            record.Type = type;
            record.Entity = entity;
            record.ToolPath = toolPath;
            Record(record, before.Restore);
        }

        public void AddToolPath(LinearToolPath toolPath, Entity entity)
        {
            ClosedShape shape = entity as ClosedShape;
            if (shape != null)
            {
                // A new closed toolpath goes in before the fills and thread mills.
                // InsertedToolPath moves their cut order entries up. The cast throws
                // InvalidCastException if the path is not a ClosedToolPath.
                AddToolPath(shape, ChangeType.AddToolPath, toolPath, delegate { shape.RawToolPaths.Add((ClosedToolPath)toolPath); }, shape.RawToolPaths.Count);
                return;
            }
            // Any entity that is neither a closed shape nor an open contour throws
            // InvalidCastException here.
            OpenContour contour = (OpenContour)entity;
            AddToolPath(contour, ChangeType.AddToolPath, toolPath, delegate { contour.RawToolPaths.Add(toolPath); }, contour.RawToolPaths.Count);
        }

        /// <summary>
        /// Adds a fill and returns the entity and index that name it.
        /// </summary>
        public KeyValuePair<Entity, int> AddFill(ClosedShape shape, Engraving fill)
        {
            // Fills follow the closed toolpaths. Example: 2 closed toolpaths, 1 fill and 1 thread
            // mill give the new fill index 3, and the mill moves from 3 to 4.
            int index = shape.RawToolPaths.Count + shape.RawEngravings.Count;
            AddToolPath(shape, ChangeType.AddEngraving, fill, delegate { shape.RawEngravings.Add(fill); }, index);
            return new KeyValuePair<Entity, int>(shape, index);
        }

        public void AddThreadMill(ClosedShape shape, ThreadMill mill)
        {
            // Thread mills come last, so the count before the add is the new index.
            AddToolPath(shape, ChangeType.AddToolPath, mill, delegate { shape.RawThreadMills.Add(mill); }, ToolPathCount(shape));
        }

        public void AddTextToolpath(LinearToolPath toolPath, SimpleText text)
        {
            // Text uses its own text toolpath list as its index space.
            AddToolPath(text, ChangeType.AddToolPath, toolPath, delegate
            {
                text.RawTextToolPaths.Add(toolPath);
                text.TextToolPathNeedsUpdate = true;
            }, text.RawTextToolPaths.Count);
        }

        /// <summary>
        /// Adds cleanupPass to the entity as the cleanup pass of mainPass, in the list of its own
        /// kind. A thread mill is only linked; AddThreadMill adds it.
        /// </summary>
        public void AddCleanupPassToolPath(Entity entity, ToolPath cleanupPass, ToolPath mainPass)
        {
            // Read before the link is changed, so undo can put it back.
            ToolPath previous = mainPass.CleanupPass;
            ClosedShape shape = entity as ClosedShape;
            OpenContour contour = entity as OpenContour;
            SimpleText text = entity as SimpleText;
            int index = -1;
            Action add = null;
            // Any other pairing leaves add null, so the pass is only linked to mainPass. A thread
            // mill is one such case.
            if (shape != null && cleanupPass is ClosedToolPath)
            {
                index = shape.RawToolPaths.Count;
                add = delegate { shape.RawToolPaths.Add((ClosedToolPath)cleanupPass); };
            }
            else if (shape != null && cleanupPass is Engraving)
            {
                index = shape.RawToolPaths.Count + shape.RawEngravings.Count;
                add = delegate { shape.RawEngravings.Add((Engraving)cleanupPass); };
            }
            else if (contour != null)
            {
                index = contour.RawToolPaths.Count;
                // The cast throws InvalidCastException if the pass is not a LinearToolPath.
                add = delegate { contour.RawToolPaths.Add((LinearToolPath)cleanupPass); };
            }
            else if (text != null && cleanupPass is LinearToolPath)
            {
                index = text.RawTextToolPaths.Count;
                add = delegate { text.RawTextToolPaths.Add((LinearToolPath)cleanupPass); text.TextToolPathNeedsUpdate = true; };
            }
            // Taken after the index is worked out but before any change.
            ToolpathState before = new ToolpathState(this, entity);
            mainPass.CleanupPass = cleanupPass;
            if (add != null)
            {
                add();
                InsertedToolPath(entity, index);
            }
            entity.ToolpathsNeedUpdate = true;
            ChangeRecord record = new ChangeRecord();
            record.Type = ChangeType.AddCleanupToolpath;
            record.Entity = entity;
            record.ToolPath = cleanupPass;
            record.PreviousToolPath = mainPass;
            Record(record, delegate
            {
                mainPass.CleanupPass = previous;
                before.Restore();
            });
        }

        /// <summary>
        /// Removes the toolpath at index with its links and cut order entries.
        /// </summary>
        public void RemoveToolPath(Entity entity, int index)
        {
            RemoveToolPath(entity, index, ChangeType.RemoveToolPath);
        }

        private void RemoveToolPath(Entity entity, int index, ChangeType type)
        {
            // Taken before anything is changed, so undo sees the full list.
            ToolpathState before = new ToolpathState(this, entity);
            ToolPath removed = entity.GetRawToolPath(index);
            ClosedToolPath closed = removed as ClosedToolPath;
            ClosedShape shape = entity as ClosedShape;
            if (closed != null && shape != null)
            {
                // The removed path's links go first. ShiftLinks still walks this path, and it must
                // not renumber them.
                DropLink(closed.NextLink);
                DropLink(closed.PreviousLink);
                ShiftLinks(shape, index);
            }
            // The cut order is updated only after the path is gone, with the same index.
            entity.RemoveToolPath(index);
            entity.ToolpathsNeedUpdate = true;
            RemovedToolPath(entity, index);
            ChangeRecord record = new ChangeRecord();
            record.Type = type;
            record.Entity = entity;
            record.PreviousToolPath = removed;
            record.PreviousToolpathIndex = index;
            record.WasCleanupPath = removed.IsCleanupPass;
            Record(record, before.Restore);
        }

        public void RemoveFill(ClosedShape shape, int index)
        {
            // The index counts among the fills only. Example: 3 closed toolpaths and fill 1 give
            // index 4.
            RemoveToolPath(shape, shape.RawToolPaths.Count + index, ChangeType.RemoveEngraving);
        }

        public void RemoveThreadMill(ClosedShape shape, int index)
        {
            RemoveToolPath(shape, shape.RawToolPaths.Count + shape.RawEngravings.Count + index, ChangeType.RemoveToolPath);
        }

        public void RemoveToolPaths(Entity entity)
        {
            RemoveToolPaths(entity, false);
        }

        /// <summary>
        /// Removes every toolpath of the entity, and with includeChildren those of its holes and
        /// open contours too, with their links and cut order entries.
        /// </summary>
        public void RemoveToolPaths(Entity entity, bool includeChildren)
        {
            // With includeChildren, Tree yields the entity and everything inside it.
            List<Entity> targets = includeChildren ? new List<Entity>(Tree(entity)) : new List<Entity> { entity };
            // Every state is taken before any removal.
            List<ToolpathState> before = new List<ToolpathState>();
            foreach (Entity target in targets)
                before.Add(new ToolpathState(this, target));
            foreach (Entity target in targets)
            {
                // Links go before the toolpaths, because DropLink finds the paths by index.
                DropLinks(target);
                target.RemoveToolPaths();
                target.ToolpathsNeedUpdate = true;
                cutOrder.RemoveAll(delegate(KeyValuePair<Entity, int> item) { return item.Key == target; });
            }
            ChangeRecord record = new ChangeRecord();
            record.Type = ChangeType.RemoveToolPaths;
            record.Entity = entity;
            Record(record, delegate
            {
                // Applied in reverse of the order taken, so the entity's own state, taken first,
                // is applied last.
                for (int i = before.Count - 1; i >= 0; i--)
                    before[i].Restore();
            });
        }

        /// <summary>
        /// Moves the start of the closed toolpath and sets its lead-in and lead-out.
        /// </summary>
        public void ReplaceLeadin(ClosedShape shape, int toolpathIndex, int segmentIndex, double positionOnSegment, LeadinParameters leadin, LeadoutParameters leadout)
        {
            // The index counts among the closed toolpaths only.
            ClosedToolPath path = shape.RawToolPaths[toolpathIndex];
            int previousSegment = path.StartSegmentNumber;
            double previousPosition = path.StartPositionOnSegment;
            LeadinParameters previousLeadin = path.Leadin;
            LeadoutParameters previousLeadout = path.Leadout;
            path.StartSegmentNumber = segmentIndex;
            path.StartPositionOnSegment = positionOnSegment;
            path.Leadin = leadin;
            path.Leadout = leadout;
            shape.ToolpathsNeedUpdate = true;
            ChangeRecord record = new ChangeRecord();
            record.Type = ChangeType.ReplaceLeadin;
            record.Entity = shape;
            record.PreviousToolpathIndex = toolpathIndex;
            record.PreviousSegmentIndex = previousSegment;
            record.PreviousPositionOnSegment = previousPosition;
            // The record keeps only the start. The undo also restores both lead parameters
            // captured above.
            Record(record, delegate
            {
                path.StartSegmentNumber = previousSegment;
                path.StartPositionOnSegment = previousPosition;
                path.Leadin = previousLeadin;
                path.Leadout = previousLeadout;
                shape.ToolpathsNeedUpdate = true;
            });
        }

        /// <summary>
        /// Carries out a change asked for by a tool or template change: Delete removes the toolpath
        /// at ToolpathIndex, ReplaceEngraving the fill at that index; the other kinds mark the
        /// entity's toolpaths to be rebuilt.
        /// </summary>
        public void EnactChange(ChangeRequest request)
        {
            switch (request.Type)
            {
                case ChangeType.Delete:
                    RemoveToolPath(request.Entity, request.ToolpathIndex);
                    break;
                case ChangeType.RemoveEngraving:
                    // Here ToolpathIndex counts among the fills only, as in RemoveFill.
                    RemoveFill((ClosedShape)request.Entity, request.ToolpathIndex);
                    break;
                case ChangeType.Edit:
                case ChangeType.ModifyThreadMill:
                case ChangeType.GeometryOnlyTool_Modified:
                    // Nothing is changed here but the flag. Undo only marks the toolpaths to be
                    // rebuilt again.
                    Entity entity = request.Entity;
                    entity.ToolpathsNeedUpdate = true;
                    ChangeRecord record = new ChangeRecord();
                    record.Type = request.Type;
                    record.Entity = entity;
                    record.PreviousToolpathIndex = request.ToolpathIndex;
                    Record(record, delegate { entity.ToolpathsNeedUpdate = true; });
                    break;
                default:
                    // Any other change type throws ArgumentException.
                    throw new ArgumentException("Change type " + request.Type + " is not carried out here", "request");
            }
        }

        #endregion

        #region Bridges

        private LinearToolPath RawLinearToolPath(Entity entity, int index)
        {
            // Throws InvalidCastException when the toolpath at the index is not a LinearToolPath.
            return (LinearToolPath)entity.GetRawToolPath(index);
        }

        /// <summary>
        /// Adds the bridge to the toolpath and returns its index there.
        /// </summary>
        public int AddBridge(Entity entity, int toolpathIndex, Bridge bridge)
        {
            LinearToolPath path = RawLinearToolPath(entity, toolpathIndex);
            path.Bridges.Add(bridge);
            entity.ToolpathsNeedUpdate = true;
            int index = path.Bridges.Count - 1;
            ChangeRecord record = new ChangeRecord();
            record.Type = ChangeType.AddBridge;
            record.Entity = entity;
            record.Bridge = bridge;
            record.BridgeIndex = index;
            record.PreviousToolpathIndex = toolpathIndex;
            Record(record, delegate
            {
                // Undo removes the bridge by reference, not by index.
                path.Bridges.Remove(bridge);
                entity.ToolpathsNeedUpdate = true;
            });
            return index;
        }

        /// <summary>
        /// Notes that the bridge has a matching bridge on a cleanup pass of the same entity.
        /// </summary>
        public void AddBridgeLink(Entity entity, int toolpathIndex, int bridgeIndex, int cleanupToolpathIndex, int cleanupBridgeIndex)
        {
            Bridge bridge = RawLinearToolPath(entity, toolpathIndex).Bridges[bridgeIndex];
            // The two lists run in parallel. Entry i pairs a cleanup toolpath index with a bridge
            // index on it.
            bridge.CleanupToolpathIndicies.Add(cleanupToolpathIndex);
            bridge.CleanupBridgeIndicies.Add(cleanupBridgeIndex);
            ChangeRecord record = new ChangeRecord();
            record.Type = ChangeType.AddBridgeLink;
            record.Entity = entity;
            record.Bridge = bridge;
            record.BridgeIndex = bridgeIndex;
            record.PreviousToolpathIndex = toolpathIndex;
            Record(record, delegate
            {
                // Undo drops the last pair, which holds only while this link is still the latest
                // added.
                bridge.CleanupToolpathIndicies.RemoveAt(bridge.CleanupToolpathIndicies.Count - 1);
                bridge.CleanupBridgeIndicies.RemoveAt(bridge.CleanupBridgeIndicies.Count - 1);
            });
        }

        /// <summary>
        /// Removes the bridge; links to it from other bridges of the entity go, and links to later
        /// bridges of the same toolpath follow their new index.
        /// </summary>
        public void RemoveBridge(Entity entity, int toolpathIndex, int bridgeIndex)
        {
            LinearToolPath path = RawLinearToolPath(entity, toolpathIndex);
            Bridge bridge = path.Bridges[bridgeIndex];
            // Every bridge's link lists on the entity are copied before any change, so undo can
            // put them back whole.
            List<KeyValuePair<Bridge, int[][]>> links = new List<KeyValuePair<Bridge, int[][]>>();
            for (int t = 0; t < ToolPathCount(entity); t++)
            {
                LinearToolPath other = entity.GetRawToolPath(t) as LinearToolPath;
                if (other == null)
                    continue;
                foreach (Bridge b in other.Bridges)
                {
                    links.Add(new KeyValuePair<Bridge, int[][]>(b, new int[][] {
                        new List<int>(b.CleanupToolpathIndicies).ToArray(), new List<int>(b.CleanupBridgeIndicies).ToArray() }));
                    // Walks backwards so RemoveAt does not skip an entry. Example: removing bridge
                    // 2 on toolpath 1 drops links to (1,2), turns (1,4) into (1,3), and leaves
                    // other toolpaths alone.
                    for (int i = b.CleanupToolpathIndicies.Count - 1; i >= 0; i--)
                    {
                        if (b.CleanupToolpathIndicies[i] != toolpathIndex)
                            continue;
                        if (b.CleanupBridgeIndicies[i] == bridgeIndex)
                        {
                            b.CleanupToolpathIndicies.RemoveAt(i);
                            b.CleanupBridgeIndicies.RemoveAt(i);
                        }
                        else if (b.CleanupBridgeIndicies[i] > bridgeIndex)
                            b.CleanupBridgeIndicies[i]--;
                    }
                }
            }
            path.Bridges.RemoveAt(bridgeIndex);
            entity.ToolpathsNeedUpdate = true;
            ChangeRecord record = new ChangeRecord();
            record.Type = ChangeType.RemoveBridge;
            record.Entity = entity;
            record.Bridge = bridge;
            record.BridgeIndex = bridgeIndex;
            record.PreviousToolpathIndex = toolpathIndex;
            Record(record, delegate
            {
                // The bridge goes back at its old index before the link lists are rewritten.
                path.Bridges.Insert(bridgeIndex, bridge);
                foreach (KeyValuePair<Bridge, int[][]> link in links)
                {
                    link.Key.CleanupToolpathIndicies.Clear();
                    link.Key.CleanupBridgeIndicies.Clear();
                    foreach (int i in link.Value[0])
                        link.Key.CleanupToolpathIndicies.Add(i);
                    foreach (int i in link.Value[1])
                        link.Key.CleanupBridgeIndicies.Add(i);
                }
                entity.ToolpathsNeedUpdate = true;
            });
        }

        #endregion

        #region Links

        /// <summary>
        /// Joins the end of the source toolpath to the start of the destination toolpath.
        /// </summary>
        public void Link(LinkData link)
        {
            ClosedToolPath source = link.Source.RawToolPaths[link.SourceToolpathIndex];
            ClosedToolPath destination = link.Destination.RawToolPaths[link.DestinationToolpathIndex];
            // The links the two ends held are kept for undo.
            LinkData previousNext = source.NextLink;
            LinkData previousPrevious = destination.PreviousLink;
            source.NextLink = link;
            destination.PreviousLink = link;
            link.Source.ToolpathsNeedUpdate = true;
            link.Destination.ToolpathsNeedUpdate = true;
            ChangeRecord record = new ChangeRecord();
            record.Type = ChangeType.Link;
            record.Entity = link.Source;
            record.LinkData = link;
            Record(record, delegate
            {
                source.NextLink = previousNext;
                destination.PreviousLink = previousPrevious;
                link.Source.ToolpathsNeedUpdate = true;
                link.Destination.ToolpathsNeedUpdate = true;
            });
        }

        /// <summary>
        /// Links two toolpaths along the path, given in the frame of the source shape. The roots
        /// are the entities that hold the shapes in the drawing.
        /// </summary>
        public void Link(ClosedShape source, int sourceToolpathIndex, Entity sourceRoot, ClosedShape destination, int destinationToolpathIndex, Entity destinationRoot, IList<DSegment2D> path)
        {
            LinkData link = new LinkData();
            link.Source = source;
            link.SourceToolpathIndex = sourceToolpathIndex;
            link.SourceRootEntity = sourceRoot;
            link.Destination = destination;
            link.DestinationToolpathIndex = destinationToolpathIndex;
            link.DestinationRootEntity = destinationRoot;
            // A copy, so later changes to the caller's list do not reach the link.
            link.RawLinkPath = new List<DSegment2D>(path);
            Link(link);
        }

        /// <summary>
        /// Removes the link that leaves the toolpath.
        /// </summary>
        public void DeLink(ClosedShape source, int sourceToolpathIndex)
        {
            ClosedToolPath path = source.RawToolPaths[sourceToolpathIndex];
            LinkData link = path.NextLink;
            // Without an outgoing link nothing is recorded.
            if (link == null)
                return;
            // Taken across every shape reached through links, since DropLink touches both ends.
            List<LinkState> before = TakeLinks(source);
            DropLink(link);
            ChangeRecord record = new ChangeRecord();
            record.Type = ChangeType.DeLink;
            record.Entity = source;
            record.LinkData = link;
            Record(record, delegate { RestoreLinks(before); });
        }

        /// <summary>
        /// The entities joined to this one by links, this one included.
        /// </summary>
        public IList<Entity> FindLinks(Entity entity)
        {
            List<Entity> found = new List<Entity>();
            Entity start = RootOf(entity) ?? entity;
            found.Add(start);
            // The list grows while it is walked, so entities reached through several links in a
            // row are all found.
            for (int i = 0; i < found.Count; i++)
                foreach (Entity e in Tree(found[i]))
                {
                    ClosedShape shape = e as ClosedShape;
                    if (shape == null)
                        continue;
                    foreach (ClosedToolPath path in shape.RawToolPaths)
                        foreach (LinkData link in new LinkData[] { path.NextLink, path.PreviousLink })
                        {
                            if (link == null)
                                continue;
                            foreach (Entity other in new Entity[] {
                                link.SourceRootEntity ?? RootOf(link.Source) ?? link.Source,
                                link.DestinationRootEntity ?? RootOf(link.Destination) ?? link.Destination })
                                if (!found.Contains(other))
                                    found.Add(other);
                        }
                }
            return found;
        }

        private static void DropLink(LinkData link)
        {
            if (link == null)
                return;
            // An index past the end leaves that end alone. An end is cleared only if it still
            // holds this link.
            ClosedToolPath source = link.Source.RawToolPaths.Count > link.SourceToolpathIndex ? link.Source.RawToolPaths[link.SourceToolpathIndex] : null;
            ClosedToolPath destination = link.Destination.RawToolPaths.Count > link.DestinationToolpathIndex ? link.Destination.RawToolPaths[link.DestinationToolpathIndex] : null;
            if (source != null && source.NextLink == link)
                source.NextLink = null;
            if (destination != null && destination.PreviousLink == link)
                destination.PreviousLink = null;
            // Both entities are marked even when neither end still held the link.
            link.Source.ToolpathsNeedUpdate = true;
            link.Destination.ToolpathsNeedUpdate = true;
        }

        /// <summary>
        /// Removes the links of the entity's own closed toolpaths.
        /// </summary>
        private static void DropLinks(Entity entity)
        {
            ClosedShape shape = entity as ClosedShape;
            if (shape == null)
                return;
            foreach (ClosedToolPath path in new List<ClosedToolPath>(shape.RawToolPaths))
            {
                DropLink(path.NextLink);
                DropLink(path.PreviousLink);
            }
        }

        /// <summary>
        /// After the closed toolpath at index is removed, links naming later toolpaths of the
        /// shape follow their new index.
        /// </summary>
        private static void ShiftLinks(ClosedShape shape, int index)
        {
            foreach (ClosedToolPath path in shape.RawToolPaths)
                foreach (LinkData link in new LinkData[] { path.NextLink, path.PreviousLink })
                {
                    if (link == null)
                        continue;
                    // Each end is shifted only where it is held, so a link within one shape moves
                    // once per end. Example: a link from 3 to 4 with path 1 removed becomes 2 to
                    // 3.
                    if (link.Source == shape && link.SourceToolpathIndex > index && path.NextLink == link)
                        link.SourceToolpathIndex--;
                    if (link.Destination == shape && link.DestinationToolpathIndex > index && path.PreviousLink == link)
                        link.DestinationToolpathIndex--;
                }
        }

        /// <summary>
        /// What undo needs to put back the links at the closed toolpaths of the entity and of the
        /// shapes linked to them.
        /// </summary>
        private class LinkState
        {
            public ClosedShape Shape;
            public ClosedToolPath Path;
            public LinkData Next;
            public LinkData Previous;
            public int NextIndex;
            public int PreviousIndex;
        }

        private static List<LinkState> TakeLinks(Entity entity)
        {
            List<LinkState> result = new List<LinkState>();
            List<ClosedShape> shapes = new List<ClosedShape>();
            foreach (Entity e in Tree(entity))
                if (e is ClosedShape)
                    shapes.Add((ClosedShape)e);
            // The shapes list grows while it is walked, so every shape linked in a chain is
            // captured.
            for (int s = 0; s < shapes.Count; s++)
                foreach (ClosedToolPath path in shapes[s].RawToolPaths)
                {
                    LinkState state = new LinkState();
                    state.Shape = shapes[s];
                    state.Path = path;
                    state.Next = path.NextLink;
                    state.Previous = path.PreviousLink;
                    // The indices are saved because ShiftLinks may change them after this. A
                    // missing link stores 0, which is never used.
                    state.NextIndex = path.NextLink == null ? 0 : path.NextLink.SourceToolpathIndex;
                    state.PreviousIndex = path.PreviousLink == null ? 0 : path.PreviousLink.DestinationToolpathIndex;
                    result.Add(state);
                    foreach (LinkData link in new LinkData[] { path.NextLink, path.PreviousLink })
                        if (link != null)
                            foreach (ClosedShape other in new ClosedShape[] { link.Source, link.Destination })
                                if (!shapes.Contains(other))
                                    shapes.Add(other);
                }
            return result;
        }

        private static void RestoreLinks(List<LinkState> states)
        {
            foreach (LinkState state in states)
            {
                state.Path.NextLink = state.Next;
                state.Path.PreviousLink = state.Previous;
                if (state.Next != null)
                    state.Next.SourceToolpathIndex = state.NextIndex;
                if (state.Previous != null)
                    state.Previous.DestinationToolpathIndex = state.PreviousIndex;
                state.Shape.ToolpathsNeedUpdate = true;
            }
        }

        #endregion

        #region Cut order

        public IEnumerable<KeyValuePair<Entity, int>> CutOrder
        {
            // A copy, so changes go through SetNewCutOrder and are recorded.
            get { return new List<KeyValuePair<Entity, int>>(cutOrder); }
        }

        public IList<KeyValuePair<Entity, int>> CutOrderOfSheet(int sheetNumber)
        {
            return cutOrder.FindAll(delegate(KeyValuePair<Entity, int> item) { return item.Key.SheetNumber == sheetNumber; });
        }

        /// <summary>
        /// The cut order entries of the given entities and of the shapes inside them.
        /// </summary>
        public IList<KeyValuePair<Entity, int>> CutOrderOfSelection(IList<Entity> list)
        {
            return cutOrder.FindAll(delegate(KeyValuePair<Entity, int> item)
            {
                // Matching on the root as well brings in the entries of holes and contours inside
                // a listed entity.
                return list.Contains(item.Key) || list.Contains(RootOf(item.Key));
            });
        }

        /// <summary>
        /// The entries of the list whose entity lies on one of the layers, in list order.
        /// </summary>
        public IList<KeyValuePair<Entity, int>> CutOrderOfLayers(IList<KeyValuePair<Entity, int>> list, IList<string> layers)
        {
            List<KeyValuePair<Entity, int>> result = new List<KeyValuePair<Entity, int>>();
            foreach (KeyValuePair<Entity, int> item in list)
                if (layers.Contains(item.Key.Layer))
                    result.Add(item);
            return result;
        }

        public int GetCutorderIndexOf(KeyValuePair<Entity, int> item)
        {
            for (int i = 0; i < cutOrder.Count; i++)
                if (cutOrder[i].Key == item.Key && cutOrder[i].Value == item.Value)
                    return i;
            return -1;
        }

        /// <summary>
        /// Cuts the toolpaths in the given order; those not named follow in their old order.
        /// </summary>
        public void SetNewCutOrder(IList<KeyValuePair<Entity, int>> order)
        {
            List<KeyValuePair<Entity, int>> previous = new List<KeyValuePair<Entity, int>>(cutOrder);
            List<KeyValuePair<Entity, int>> result = new List<KeyValuePair<Entity, int>>(order);
            // Example: previous A, B, C, D and order C, A give C, A, B, D.
            foreach (KeyValuePair<Entity, int> item in previous)
                if (!result.Contains(item))
                    result.Add(item);
            SetCutOrder(result, previous);
        }

        /// <summary>
        /// Orders the toolpaths of one sheet; the entries of the other sheets keep their places
        /// ahead of them.
        /// </summary>
        public void SetNewCutOrder(IList<KeyValuePair<Entity, int>> order, int sheetNumber)
        {
            List<KeyValuePair<Entity, int>> previous = new List<KeyValuePair<Entity, int>>(cutOrder);
            // Other sheets' entries come first, then the order, then this sheet's leftovers.
            // Example: X(1), Y(2), Z(2), W(1) ordered as [Z] for sheet 2 gives X, W, Z, Y.
            List<KeyValuePair<Entity, int>> result = previous.FindAll(delegate(KeyValuePair<Entity, int> item) { return item.Key.SheetNumber != sheetNumber; });
            result.AddRange(order);
            foreach (KeyValuePair<Entity, int> item in previous)
                if (!result.Contains(item))
                    result.Add(item);
            SetCutOrder(result, previous);
        }

        private void SetCutOrder(List<KeyValuePair<Entity, int>> result, List<KeyValuePair<Entity, int>> previous)
        {
            cutOrder = result;
            ChangeRecord record = new ChangeRecord();
            record.Type = ChangeType.ChangeCutOrder;
            record.PreviousCutOrder = previous;
            // Undo puts back the list object taken before the change.
            Record(record, delegate { cutOrder = previous; });
        }

        #endregion
    }
}

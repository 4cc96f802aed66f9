using System;
using System.Collections.Generic;
using ArtGeometry;

namespace ArtDataSet
{
    /// <summary>
    /// Edits of single entities: placement, direction, sheet, shape.
    /// </summary>
    public partial class ArtTSDataBase
    {
        public void Move(Entity entity, double dx, double dy, double dz)
        {
            ChangeRecord record = NewPlacementRecord(ChangeType.Move, entity);
            entity.Move(dx, dy, dz);
            Record(record, delegate { entity.Move(-dx, -dy, -dz); });
        }

        public void Rotate(Entity entity, double centreX, double centreY, double radians)
        {
            ChangeRecord record = NewPlacementRecord(ChangeType.Rotate, entity);
            entity.Rotate(centreX, centreY, radians);
            Record(record, delegate { entity.Rotate(centreX, centreY, -radians); });
        }

        private static ChangeRecord NewPlacementRecord(ChangeType type, Entity entity)
        {
            ChangeRecord record = new ChangeRecord();
            record.Type = type;
            record.Entity = entity;
            record.PreviousDX = entity.DX;
            record.PreviousDY = entity.DY;
            record.PreviousDZ = entity.DZ;
            record.PreviousDTheta = entity.DTheta;
            return record;
        }

        /// <summary>
        /// Runs the open contour the other way.
        /// </summary>
        public void Reverse(OpenContour contour)
        {
            contour.Reverse();
            ChangeRecord record = new ChangeRecord();
            record.Type = ChangeType.Reverse;
            record.Entity = contour;
            Record(record, delegate { contour.Reverse(); });
        }

        /// <summary>
        /// Turns an outside shape into an inside one and back, so its toolpaths cut the other
        /// side. Other entities are left as they are.
        /// </summary>
        public void Negate(Entity entity)
        {
            ClosedShape shape = entity as ClosedShape;
            if (shape == null)
                return;
            shape.IsOutsideShape = !shape.IsOutsideShape;
            shape.ToolpathsNeedUpdate = true;
            ChangeRecord record = new ChangeRecord();
            record.Type = ChangeType.Negate;
            record.Entity = shape;
            Record(record, delegate
            {
                shape.IsOutsideShape = !shape.IsOutsideShape;
                shape.ToolpathsNeedUpdate = true;
            });
        }

        public void SetSheetNumber(Entity entity, int sheetNumber)
        {
            int previous = entity.SheetNumber;
            entity.SheetNumber = sheetNumber;
            ChangeRecord record = new ChangeRecord();
            record.Type = ChangeType.ChangeSheetNumber;
            record.Entity = entity;
            record.PreviousSheetNumber = previous;
            Record(record, delegate { entity.SheetNumber = previous; });
        }

        /// <summary>
        /// Gives the entity new segments, in its own frame.
        /// </summary>
        public void ModifySegments(Entity entity, IList<DSegment2D> segments)
        {
            IList<DSegment2D> previous = entity.RawSegments;
            entity.RawSegments = segments;
            ChangeRecord record = new ChangeRecord();
            record.Type = ChangeType.ModifyShape;
            record.Entity = entity;
            record.PreviousSegments = previous;
            Record(record, delegate { entity.RawSegments = previous; });
        }

        /// <summary>
        /// Replaces two open contours, the end of the first meeting the start of the second, by one
        /// entity made of both. It is closed when its ends meet within the tolerance.
        /// </summary>
        public Entity Join(OpenContour first, OpenContour second, double tolerance)
        {
            List<DSegment2D> segments = new List<DSegment2D>();
            foreach (DSegment2D segment in first.Segments)
                segments.Add(DSegment2D.Duplicate(segment));
            foreach (DSegment2D segment in second.Segments)
                segments.Add(DSegment2D.Duplicate(segment));
            Entity joined = Entity.MakeNewShape(segments, tolerance);
            if (joined == null)
                return null;
            joined.Layer = first.Layer;
            joined.SheetNumber = first.SheetNumber;

            Snapshot before = TakeSnapshot();
            // second goes first, so the index is where first stands once second is gone.
            entities.Remove(second);
            int index = entities.IndexOf(first);
            entities.Remove(first);
            cutOrder.RemoveAll(delegate(KeyValuePair<Entity, int> item) { return item.Key == first || item.Key == second; });
            selection.Remove(first);
            selection.Remove(second);
            foreach (Group group in new List<Group>(groups))
                if (group.Contains(first) || group.Contains(second))
                {
                    groups.Remove(group);
                    List<Entity> rest = new List<Entity>(group.Entities);
                    rest.Remove(first);
                    rest.Remove(second);
                    rest.Add(joined);
                    groups.Add(new Group(rest));
                }
            entities.Insert(index < 0 ? entities.Count : index, joined);
            AddLayer(joined.Layer);

            ChangeRecord record = new ChangeRecord();
            record.Type = ChangeType.Join;
            record.Entity = joined;
            record.PreviousEntities = new Entity[] { first, second };
            Record(record, delegate { Restore(before); });
            return joined;
        }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using ArtGeometry;
using SettingsData;

namespace ArtDataSet
{
    /// <summary>
    /// Selection, groups and shape hierarchy. Only top-level entities are selected, and a group is
    /// always selected or unselected as a whole. Each public selection change raises one DataChanged
    /// with ChangeType.SelectionChanged, which is no undo step.
    /// </summary>
    public partial class ArtTSDataBase
    {
        #region Selection

        public IList<Entity> Selection
        {
            // A copy, so callers cannot change the selection without raising the event.
            get { return new List<Entity>(selection); }
        }

        public int SelectedCount
        {
            get { return selection.Count; }
        }

        public bool IsSelected(Entity entity)
        {
            // The selection holds top-level entities only, so a hole or contour counts as selected
            // when its root is.
            Entity root = RootOf(entity);
            return root != null && selection.Contains(root);
        }

        /// <summary>
        /// Groups with selected members.
        /// </summary>
        public IList<Group> SelectedGroups
        {
            get
            {
                List<Group> result = new List<Group>();
                foreach (Group group in groups)
                    foreach (Entity entity in group)
                        if (selection.Contains(entity))
                        {
                            // The break lists each group once, however many of its members are
                            // selected.
                            result.Add(group);
                            break;
                        }
                return result;
            }
        }

        /// <summary>
        /// Selected entities that belong to no group.
        /// </summary>
        public IList<Entity> SelectedIndividualEntities
        {
            get { return selection.FindAll(delegate(Entity e) { return GetContainingGroup(e) == null; }); }
        }

        /// <summary>
        /// Layers of the selected entities.
        /// </summary>
        public IList<string> SelectionLayers
        {
            get
            {
                // Each layer appears once, in the order first met.
                List<string> result = new List<string>();
                foreach (Entity entity in selection)
                    if (!result.Contains(entity.Layer))
                        result.Add(entity.Layer);
                return result;
            }
        }

        /// <summary>
        /// Layers of the selected entities and of the shapes inside them.
        /// </summary>
        public List<string> SelectionAllLayers
        {
            get
            {
                List<string> result = new List<string>();
                foreach (Entity entity in selection)
                    foreach (Entity e in Tree(entity))
                        if (!result.Contains(e.Layer))
                            result.Add(e.Layer);
                return result;
            }
        }

        /// <summary>
        /// Adds the root of the entity, or its whole group, without duplicates. A null root is
        /// ignored. No event is raised here; each public caller raises one after all its changes.
        /// </summary>
        private void SelectRoot(Entity entity)
        {
            Entity root = RootOf(entity);
            if (root == null)
                return;
            Group group = GetContainingGroup(root);
            // The cast gives both branches of the conditional one type.
            IEnumerable<Entity> members = group == null ? new Entity[] { root } : (IEnumerable<Entity>)group;
            foreach (Entity member in members)
                if (!selection.Contains(member))
                    selection.Add(member);
        }

        /// <summary>
        /// Like SelectRoot, this removes the whole group, so a group is never left half selected.
        /// </summary>
        private void UnSelectRoot(Entity entity)
        {
            Entity root = RootOf(entity);
            if (root == null)
                return;
            Group group = GetContainingGroup(root);
            IEnumerable<Entity> members = group == null ? new Entity[] { root } : (IEnumerable<Entity>)group;
            foreach (Entity member in members)
                selection.Remove(member);
        }

        public void SelectItem(Entity entity)
        {
            SelectRoot(entity);
            OnSelectionChangedForLayerListComboBox();
        }

        public void SelectItem(int entityID)
        {
            SelectRoot(this[entityID]);
            OnSelectionChangedForLayerListComboBox();
        }

        public void SelectItem(Group group)
        {
            // Each member goes through SelectRoot, and one event follows for the whole group.
            foreach (Entity entity in group)
                SelectRoot(entity);
            OnSelectionChangedForLayerListComboBox();
        }

        public void UnSelectItem(int entityID)
        {
            UnSelectRoot(this[entityID]);
            OnSelectionChangedForLayerListComboBox();
        }

        public void UnSelectAll()
        {
            selection.Clear();
            OnSelectionChangedForLayerListComboBox();
        }

        public void SelectAllOnSheet(int sheetNumber)
        {
            foreach (Entity entity in EntitiesOnSheetNumber(sheetNumber))
                SelectRoot(entity);
            OnSelectionChangedForLayerListComboBox();
        }

        /// <summary>
        /// Selects those of the given entities that lie on the layer.
        /// </summary>
        public void SelectAllOnLayer(IEnumerable<Entity> candidates, string layer)
        {
            foreach (Entity entity in candidates)
                if (entity.Layer == layer)
                    SelectRoot(entity);
            OnSelectionChangedForLayerListComboBox();
        }

        /// <summary>
        /// Selects the top-level entities on the layer. A layer holding part of a shape whose other
        /// parts lie on other layers cannot be selected on its own: that throws
        /// InvalidOperationException with the layer name as message.
        /// </summary>
        public void SelectByLayer(string layer)
        {
            // Every tree is checked before anything is selected, so a throw leaves the selection
            // unchanged. Example: top on "A" with a hole on "B" makes both "A" and "B" throw,
            // while "C" does not.
            foreach (Entity top in entities)
                foreach (Entity e in Tree(top))
                    if (e != top && (e.Layer == layer) != (top.Layer == layer))
                        throw new InvalidOperationException(layer);
            foreach (Entity top in entities)
                if (top.Layer == layer)
                    SelectRoot(top);
            OnSelectionChangedForLayerListComboBox();
        }

        private bool IsVisible(Entity entity)
        {
            // A layer missing from layerSet counts as visible.
            return !layerSet.ContainsKey(entity.Layer) || layerSet[entity.Layer].Visible;
        }

        /// <summary>
        /// The visible top-level entity on the sheet nearest to the point within the tolerance,
        /// or null.
        /// </summary>
        public Entity FindNearestTo(double x, double y, double tolerance, int sheetNumber)
        {
            DPoint2D point = new DPoint2D(x, y);
            Entity nearest = null;
            // The search starts at the tolerance and uses <=, so a hit exactly at the tolerance
            // counts. On a tie the later segment wins.
            double best = tolerance;
            foreach (Entity top in entities)
            {
                if (top.SheetNumber != sheetNumber || !IsVisible(top))
                    continue;
                foreach (Entity e in Tree(top))
                    foreach (DSegment2D segment in e.Segments)
                    {
                        double distance = Methods.MinDistance2D(segment, point);
                        if (distance <= best)
                        {
                            best = distance;
                            // The top-level entity is kept even when the nearest segment belongs
                            // to a hole or contour inside it.
                            nearest = top;
                        }
                    }
            }
            return nearest;
        }

        /// <summary>
        /// Selects the entity nearest to the point. With modifySelection an entity already selected
        /// is unselected instead.
        /// </summary>
        public Entity SelectNearestTo(double x, double y, bool modifySelection, double tolerance, int sheetNumber)
        {
            Entity nearest = FindNearestTo(x, y, tolerance, sheetNumber);
            if (nearest != null)
            {
                if (modifySelection && selection.Contains(nearest))
                    UnSelectRoot(nearest);
                else
                    SelectRoot(nearest);
            }
            OnSelectionChangedForLayerListComboBox();
            return nearest;
        }

        /// <summary>
        /// Selects the visible top-level entities on the sheet that lie wholly inside the window
        /// seen through the frustum, given as 8 corner points of 3 values each (4 near, 4 far).
        /// Without modifySelection the previous selection is dropped first.
        /// </summary>
        public void SelectFrustrum(double[] frustrumDefinition, bool modifySelection, int sheetNumber)
        {
            // Corner i has x at i*3 and y at i*3+1. Z is ignored, so the array needs at least 24
            // values.
            double xMin = double.MaxValue, yMin = double.MaxValue, xMax = double.MinValue, yMax = double.MinValue;
            for (int i = 0; i < 8; i++)
            {
                xMin = Math.Min(xMin, frustrumDefinition[i * 3]);
                xMax = Math.Max(xMax, frustrumDefinition[i * 3]);
                yMin = Math.Min(yMin, frustrumDefinition[i * 3 + 1]);
                yMax = Math.Max(yMax, frustrumDefinition[i * 3 + 1]);
            }
            // Cleared before the loop, so with modifySelection the new hits are added to the old
            // selection.
            if (!modifySelection)
                selection.Clear();
            foreach (Entity top in entities)
            {
                if (top.SheetNumber != sheetNumber || !IsVisible(top))
                    continue;
                Bounds bounds = top.Bounds;
                // An entity with null bounds is never selected this way.
                if (bounds != null && bounds.XMin >= xMin && bounds.XMax <= xMax && bounds.YMin >= yMin && bounds.YMax <= yMax)
                    SelectRoot(top);
            }
            OnSelectionChangedForLayerListComboBox();
        }

        /// <summary>
        /// Tells the listeners that the selection may have changed. Not an undo step.
        /// </summary>
        public void OnSelectionChangedForLayerListComboBox()
        {
            ChangeRecord record = new ChangeRecord();
            record.Type = ChangeType.SelectionChanged;
            OnDataChanged(record, false);
        }

        public bool IsSelectionValidForOperation(EntityOperationType operation)
        {
            return IsSelectionValidForOperation(operation, false, null, selection);
        }

        public bool IsSelectionValidForOperation(EntityOperationType operation, bool showMessage, string message)
        {
            return IsSelectionValidForOperation(operation, showMessage, message, selection);
        }

        /// <summary>
        /// The entities can take the operation when there are some and none lies on a locked
        /// layer; shapes with holes or open contours cannot be modified as shapes. Otherwise the
        /// message is shown when asked for.
        /// </summary>
        public bool IsSelectionValidForOperation(EntityOperationType operation, bool showMessage, string message, IList<Entity> list)
        {
            // A null or empty list is never valid.
            bool valid = list != null && list.Count > 0;
            if (valid)
                foreach (Entity entity in list)
                    foreach (Entity e in Tree(entity))
                    {
                        // A lock on any layer in the tree makes the whole entity invalid. A layer
                        // missing from layerSet is not locked.
                        if (layerSet.ContainsKey(e.Layer) && layerSet[e.Layer].Locked)
                            valid = false;
                        // Tree yields more than the entity itself only when it has holes or
                        // contours. Only IComplexShape entities may have them for this operation.
                        if (operation == EntityOperationType.ModifyShapesWithHierarchy && e != entity && !(entity is IComplexShape))
                            valid = false;
                    }
            if (!valid && showMessage)
                MessageBox.Show(message, "ToolShop", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return valid;
        }

        /// <summary>
        /// The current work sheet can take the operation when it holds entities.
        /// </summary>
        public bool IsSheetValidForOperation(EntityOperationType operation, bool showMessage, string message)
        {
            // Counts entities on Globals.WorkSheet, not on a sheet passed in.
            bool valid = EntitiesOnSheetNumber(Globals.WorkSheet).Count > 0;
            if (!valid && showMessage)
                MessageBox.Show(message, "ToolShop", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return valid;
        }

        #endregion

        #region Groups

        public IList<Group> Groups
        {
            // A copy, so adding or removing groups goes through Group and Ungroup.
            get { return new List<Group>(groups); }
        }

        public Group GetGroup(int index)
        {
            return groups[index];
        }

        public Group GetContainingGroup(Entity entity)
        {
            // Falls back to the entity itself when it has no root. The first group holding it is
            // returned.
            Entity root = RootOf(entity) ?? entity;
            foreach (Group group in groups)
                if (group.Contains(root))
                    return group;
            return null;
        }

        /// <summary>
        /// Groups the given entities and the members of the given groups into one new group.
        /// </summary>
        public Group Group(IEnumerable items)
        {
            // Undo restores this snapshot, which also brings back the groups merged here.
            Snapshot before = TakeSnapshot();
            List<Entity> members = new List<Entity>();
            List<Group> merged = new List<Group>();
            foreach (object item in items)
            {
                Group group = item as Group;
                if (group == null)
                {
                    Entity entity = RootOf(item as Entity);
                    if (entity == null)
                        continue;
                    // An entity already in a group pulls in that whole group, and the group is
                    // merged.
                    group = GetContainingGroup(entity);
                    if (group == null)
                    {
                        if (!members.Contains(entity))
                            members.Add(entity);
                        continue;
                    }
                }
                if (!merged.Contains(group))
                {
                    merged.Add(group);
                    foreach (Entity member in group)
                        if (!members.Contains(member))
                            members.Add(member);
                }
            }
            foreach (Group group in merged)
                groups.Remove(group);
            // Built even when no item qualified, so an empty group is added and recorded.
            Group created = new Group(members);
            groups.Add(created);
            ChangeRecord record = new ChangeRecord();
            record.Type = ChangeType.Group;
            record.CurrentGroup = created;
            record.PreviousGroups = merged.ToArray();
            Record(record, delegate { Restore(before); });
            return created;
        }

        public void Ungroup(Group group)
        {
            // Taken before the check. When the group is not found the snapshot is discarded and no
            // record is made.
            Snapshot before = TakeSnapshot();
            if (!groups.Remove(group))
                return;
            ChangeRecord record = new ChangeRecord();
            record.Type = ChangeType.Ungroup;
            record.PreviousGroup = group;
            Record(record, delegate { Restore(before); });
        }

        #endregion

        #region Hierarchy

        /// <summary>
        /// Puts a top-level entity inside a shape, as a hole or as an open contour.
        /// </summary>
        public void AddChildElement(ClosedShape parent, Entity child)
        {
            // Checked before any change, so a wrong type leaves everything as it was.
            if (!(child is ClosedShape) && !(child is OpenContour))
                throw new ArgumentException("Only closed shapes and open contours can be put in a shape", "child");
            Snapshot before = TakeSnapshot();
            bool wasOutside = child.IsOutsideShape;
            ClosedShape previousParent = child.OutsideShape;
            int previousSheet = child.SheetNumber;
            // The child leaves the top level, the selection and its group. A group left with no
            // members is dropped.
            entities.Remove(child);
            selection.Remove(child);
            Group group = GetContainingGroup(child);
            if (group != null)
            {
                groups.Remove(group);
                List<Entity> rest = new List<Entity>(group.Entities);
                rest.Remove(child);
                if (rest.Count > 0)
                    groups.Add(new Group(rest));
            }
            child.IsOutsideShape = false;
            child.OutsideShape = parent;
            // A child always sits on its parent's sheet.
            child.SheetNumber = parent.SheetNumber;
            if (child is ClosedShape)
                parent.RawHoles.Add((ClosedShape)child);
            else
                parent.RawOpenContours.Add((OpenContour)child);
            ChangeRecord record = new ChangeRecord();
            record.Type = ChangeType.AddChildElement;
            record.Entity = parent;
            record.NewChild = child;
            Record(record, delegate
            {
                // Undo first puts back the parent lists and the child's own fields, then restores
                // the snapshot.
                if (child is ClosedShape)
                    parent.RawHoles.Remove((ClosedShape)child);
                else
                    parent.RawOpenContours.Remove((OpenContour)child);
                child.IsOutsideShape = wasOutside;
                child.OutsideShape = previousParent;
                child.SheetNumber = previousSheet;
                Restore(before);
            });
        }

        /// <summary>
        /// Makes the holes and open contours of the shape top-level entities of their own. One
        /// RemoveHierarchy record lists them.
        /// </summary>
        public void RemoveHierarchy(ClosedShape shape)
        {
            Snapshot before = TakeSnapshot();
            // Copies, because the raw lists are cleared below while the record and undo still need
            // them.
            List<ClosedShape> holes = new List<ClosedShape>(shape.RawHoles);
            List<OpenContour> contours = new List<OpenContour>(shape.RawOpenContours);
            int index = entities.IndexOf(shape);
            // The children go straight after the shape, holes first, each kind in its old order.
            // Example: a shape at 2 with two holes and one contour gives holes at 3 and 4 and the
            // contour at 5. A shape not in the list puts them at the end.
            int at = index < 0 ? entities.Count : index + 1;
            foreach (ClosedShape hole in holes)
            {
                hole.IsOutsideShape = true;
                hole.OutsideShape = null;
                entities.Insert(at++, hole);
            }
            foreach (OpenContour contour in contours)
            {
                contour.IsOutsideShape = true;
                contour.OutsideShape = null;
                entities.Insert(at++, contour);
            }
            shape.RawHoles.Clear();
            shape.RawOpenContours.Clear();
            ChangeRecord record = new ChangeRecord();
            record.Type = ChangeType.RemoveHierarchy;
            record.Entity = shape;
            record.PreviousHoles = holes;
            record.PreviousOpenContours = contours;
            Record(record, delegate
            {
                // Undo puts the children back in their old order, then restores the snapshot.
                foreach (ClosedShape hole in holes)
                {
                    hole.IsOutsideShape = false;
                    hole.OutsideShape = shape;
                    shape.RawHoles.Add(hole);
                }
                foreach (OpenContour contour in contours)
                {
                    contour.IsOutsideShape = false;
                    contour.OutsideShape = shape;
                    shape.RawOpenContours.Add(contour);
                }
                Restore(before);
            });
        }

        #endregion
    }
}

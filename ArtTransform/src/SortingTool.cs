/*
 * Rebuilds the containment hierarchy of selected shapes, joins and tidies selected contours, and
 * groups text labels with overlapping closed shapes, all through the database passed to the
 * constructor. ArrangeHierarchy strips existing holes while listening to DataChanged to catch what
 * was detached, nests the entities into a containment tree with TreeAdd, and flattens it with
 * TreeCollapse so each top entry keeps only its direct children. Each public method ends by
 * reselecting its results.
 */
using System;
using System.Collections.Generic;
using ArtDataSet;
using DataTools;

namespace ArtTransform
{
	public class SortingTool
	{
		private ArtTSDataBase m_pdataSet;

		public double CleanupTolerance;

		/// <summary>
		/// Non-null only while ArrangeHierarchy is subscribed to DataChanged.
		/// </summary>
		private List<Entity> releasedEntities;

		public SortingTool(ArtTSDataBase db)
		{
			this.m_pdataSet = db;
			this.CleanupTolerance = 0.001D;
		}

		public void ArrangeHierarchy()
		{
			if (this.m_pdataSet == null)
			{
				return;
			}
			this.releasedEntities = new List<Entity>();
			// Subscribing before RemoveHierarchy captures the holes and open contours it detaches,
			// so they are sorted with the selected entities.
			this.m_pdataSet.DataChanged += this.TrackHierarchyChange;
			List<Entity> entities = new List<Entity>(this.m_pdataSet.SelectedIndividualEntities);
			List<Group> selectedGroups = new List<Group>(this.m_pdataSet.SelectedGroups);
			foreach (Entity ent in entities)
			{
				ClosedShape closedShape = ent as ClosedShape;
				if (closedShape != null)
				{
					this.m_pdataSet.RemoveHierarchy(closedShape);
				}
			}
			this.m_pdataSet.DataChanged -= this.TrackHierarchyChange;
			entities.AddRange(this.releasedEntities);
			this.releasedEntities = null;
			List<SortingTool.HierarchyTreeClass> tree = new List<SortingTool.HierarchyTreeClass>();
			List<Entity> complexShapes = new List<Entity>();
			foreach (Entity entity in entities)
			{
				// Complex shapes skip the tree and are only reselected at the end.
				if (entity is IComplexShape)
				{
					complexShapes.Add(entity);
				}
				else
				{
					SortingTool.HierarchyTreeClass node = new SortingTool.HierarchyTreeClass();
					node.Current = entity;
					this.TreeAdd(tree, node);
				}
			}
			tree = this.TreeCollapse(tree);
			this.m_pdataSet.UnSelectAll();
			foreach (SortingTool.HierarchyTreeClass hierarchyTreeClass in tree)
			{
				ClosedShape closedShape2 = hierarchyTreeClass.Current as ClosedShape;
				if (closedShape2 != null)
				{
					foreach (SortingTool.HierarchyTreeClass hierarchyTreeClass2 in hierarchyTreeClass.Children)
					{
						// Children are attached to their closed shape but not selected; only top
						// entries are selected.
						this.m_pdataSet.AddChildElement(closedShape2, hierarchyTreeClass2.Current);
					}
				}
				this.m_pdataSet.SelectItem(hierarchyTreeClass.Current);
			}
			foreach (Group item in selectedGroups)
			{
				this.m_pdataSet.SelectItem(item);
			}
			foreach (Entity item2 in complexShapes)
			{
				this.m_pdataSet.SelectItem(item2);
			}
		}

		private void TrackHierarchyChange(object sender, DatabaseChangedEventArgs e)
		{
			// The previous holes and open contours are what RemoveHierarchy detached.
			if (e.ChangeRecord.Type == ChangeType.EntitiesHierarchyUpdated)
			{
				foreach (Entity item in e.ChangeRecord.PreviousHoles)
				{
					this.releasedEntities.Add(item);
				}
				foreach (Entity item2 in e.ChangeRecord.PreviousOpenContours)
				{
					this.releasedEntities.Add(item2);
				}
			}
		}

		/// <summary>
		/// Scans backwards so RemoveAt does not shift entries still to visit. When the test holds
		/// with node first, the existing entry moves under node and the scan continues; when it
		/// holds the other way, node is inserted recursively under that entry and the scan stops,
		/// leaving earlier siblings unchecked. A node nested nowhere is appended.
		/// </summary>
		private void TreeAdd(List<SortingTool.HierarchyTreeClass> parents, SortingTool.HierarchyTreeClass node)
		{
			bool nested = false;
			for (int i = parents.Count - 1; i >= 0; i--)
			{
				SortingTool.HierarchyTreeClass hierarchyTreeClass = parents[i];
				if (Methods.IsWithinEntity2DFast(node.Current, hierarchyTreeClass.Current))
				{
					parents.RemoveAt(i);
					this.TreeAdd(node.Children, hierarchyTreeClass);
				}
				else if (Methods.IsWithinEntity2DFast(hierarchyTreeClass.Current, node.Current))
				{
					this.TreeAdd(hierarchyTreeClass.Children, node);
					nested = true;
					break;
				}
			}
			if (!nested)
			{
				parents.Add(node);
			}
		}

		/// <summary>
		/// Keeps each root with its direct children and lifts grandchildren to the top,
		/// recursively. Example: A holding B holding C holding D gives [A with child B, C with
		/// child D], so outlines and holes alternate by depth.
		/// </summary>
		private List<SortingTool.HierarchyTreeClass> TreeCollapse(List<SortingTool.HierarchyTreeClass> tree)
		{
			List<SortingTool.HierarchyTreeClass> collapsed = new List<SortingTool.HierarchyTreeClass>();
			foreach (SortingTool.HierarchyTreeClass hierarchyTreeClass in tree)
			{
				collapsed.Add(hierarchyTreeClass);
				foreach (SortingTool.HierarchyTreeClass hierarchyTreeClass2 in hierarchyTreeClass.Children)
				{
					collapsed.AddRange(this.TreeCollapse(hierarchyTreeClass2.Children));
					hierarchyTreeClass2.Children.Clear();
				}
			}
			return collapsed;
		}

		public void SimpleCleanup()
		{
			// Captured first so the groups can be reselected after joining.
			List<Group> selectedGroups = new List<Group>(this.m_pdataSet.SelectedGroups);
			List<Entity> entities = new List<Entity>(this.m_pdataSet.SelectedIndividualEntities);
			List<OpenContour> openContours = new List<OpenContour>();
			foreach (Entity entity in entities)
			{
				OpenContour openContour = entity as OpenContour;
				if (openContour != null)
				{
					openContours.Add(openContour);
				}
			}
			IList<Entity> joined = CleanupTool.OpenContourJoining(this.m_pdataSet, openContours);
			// Joined results inside a group are not selected individually here.
			foreach (Entity item in joined)
			{
				Group containingGroup = this.m_pdataSet.GetContainingGroup(item);
				if (containingGroup == null)
				{
					this.m_pdataSet.SelectItem(item);
				}
			}
			foreach (Group item2 in selectedGroups)
			{
				this.m_pdataSet.SelectItem(item2);
			}
			// Re-read so arc cleanup works on the selection rebuilt above, including the joined
			// contours.
			entities = new List<Entity>(this.m_pdataSet.Selection);
			CleanupTool.ArcCleanup(this.m_pdataSet, entities);
		}

		public void LabelGrouping()
		{
			List<ClosedShape> closedShapes = new List<ClosedShape>();
			List<SimpleText> labels = new List<SimpleText>();
			// A text counts as a label only if it is ungrouped or its group holds no closed shape.
			foreach (Entity entity in this.m_pdataSet.Selection)
			{
				ClosedShape closedShape = entity as ClosedShape;
				if (closedShape != null)
				{
					closedShapes.Add(closedShape);
				}
				else
				{
					SimpleText simpleText = entity as SimpleText;
					if (simpleText != null)
					{
						Group containingGroup = this.m_pdataSet.GetContainingGroup(simpleText);
						if (containingGroup == null)
						{
							labels.Add(simpleText);
						}
						else
						{
							bool groupHasNoShape = true;
							foreach (Entity entity2 in containingGroup.Entities)
							{
								if (entity2 is ClosedShape)
								{
									groupHasNoShape = false;
									break;
								}
							}
							if (groupHasNoShape)
							{
								labels.Add(simpleText);
							}
						}
					}
				}
			}
			foreach (SimpleText simpleText2 in labels)
			{
				// Shapes are tried in selection order; the break means each label is grouped with
				// at most the first shape it intersects.
				foreach (ClosedShape closedShape2 in closedShapes)
				{
					if (Methods.Intersects(simpleText2, closedShape2))
					{
						// Each side is replaced by its containing group, if any, so an existing
						// group is passed whole to Group.
						Group containingGroup2 = this.m_pdataSet.GetContainingGroup(simpleText2);
						object textOrGroup;
						if (containingGroup2 == null)
						{
							textOrGroup = simpleText2;
						}
						else
						{
							textOrGroup = containingGroup2;
						}
						Group containingGroup3 = this.m_pdataSet.GetContainingGroup(closedShape2);
						object shapeOrGroup;
						if (containingGroup3 == null)
						{
							shapeOrGroup = closedShape2;
						}
						else
						{
							shapeOrGroup = containingGroup3;
						}
						Group item = this.m_pdataSet.Group(new object[]
						{
							textOrGroup,
							shapeOrGroup
						});
						this.m_pdataSet.SelectItem(item);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Children starts empty so TreeAdd can append without null checks.
		/// </summary>
		private class HierarchyTreeClass
		{
			public Entity Current;

			public List<SortingTool.HierarchyTreeClass> Children;

			public HierarchyTreeClass()
			{
				this.Children = new List<SortingTool.HierarchyTreeClass>();
			}
		}
	}
}

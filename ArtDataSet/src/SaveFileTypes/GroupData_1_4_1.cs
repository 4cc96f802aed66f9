/*
 * Saves a group as the entity IDs of its members and rebuilds it as a list of entities looked up
 * by ID in the restored-entity dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ArtGeometry;

namespace ArtDataSet.SaveFileTypes
{
	[Serializable]
	internal class GroupData_1_4_1
	{
		#region Restore Serialized Constructor
		public IList<Entity> RecreateGroup(IDictionary<int, Entity> list)
		{
			List<Entity> group = new List<Entity>();
			foreach (int entityID in entities)
			{
				// An ID missing from the dictionary makes the indexer throw KeyNotFoundException.
				Entity entity = list[entityID];
				group.Add(entity);
			}
			return group;
		}
		#endregion
		#region Private Fields
		private ArrayList entities = new ArrayList();
		#endregion
		#region Constructor (Group)
		public GroupData_1_4_1(Group group)
		{
			foreach (Entity entity in group.Entities)
			{
				entities.Add(entity.EntityID);
			}
		}

		public GroupData_1_4_1()
		{
		}
		#endregion
	}
}

/*
 * Restores a 1.5.0 save into an existing ArtTSDataBase. UpdateDatabase applies sheet data and
 * layers, then rebuilds entities in two passes so contained holes and contours can join their
 * containers. It then rebuilds groups, links and cut order against those entities and adds the
 * top-level entities under free IDs. Last it applies groups, links and cut order. With Settings
 * left null, every option check takes its enabling branch. Link problems become warnings rather
 * than failures.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ArtDataSet;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;

namespace ArtDataSet.SaveFileTypes.Legacy
{
	[Serializable]
	public class SaveDatabaseFormat_1_5_0 : ISaveDatabaseFormat
	{
		#region Private Fields
		[OptionalField]
		private SettingsData.MaterialSetSaveData_1_5_0 sheets;
		[NonSerialized]
		private SaveDatabaseSettings_1_5_0 settings;
		[NonSerialized]
		private List<string> warningMessages;
		private ArrayList entities = new ArrayList();
		private ArrayList groups = new ArrayList();
		private ArrayList cutOrder = new ArrayList();
		private ArrayList layers = new ArrayList();
		[OptionalField]
		private ArrayList links = new ArrayList();
		#endregion

		#region Public Properties
		/// <summary>
		/// Returns a copy, so callers cannot change the stored list.
		/// </summary>
		public IEnumerable<string> WarningMessages
		{
			get
			{ return new List<string>(warningMessages); }
		}

		SaveDatabaseSettings_1_5_0 ISaveDatabaseFormat.Settings
		{
			get
			{ return settings; }
			set
			{ settings = value; }
		}
		#endregion

		#region ISaveDatabaseFormat Members
		void ISaveDatabaseFormat.UpdateDatabase(ArtTSDataBase target)
		{
			if (sheets != null)
			{
				if (settings == null || settings.UpdateSheetData)
				{
					SettingsData.Globals.SetWorkSheetData(sheets);
				}
			}
			try
			{
				// A layer whose name is already in the target is never replaced; only new names
				// are added.
				foreach (Layer layer in layers)
				{
					if (target.LayerSetDictionary.ContainsKey(layer.Name))
					{
						if (settings == null || settings.IgnoreLayerConflicts)
						{
							continue;
						}
					}
					else
					{
						target.LayerSetDictionary.Add(layer.Name, layer);
					}
				}

				List<EntityData_1_4_1> containedEntities = new List<EntityData_1_4_1>();
				Dictionary<int, Entity> restoredEntities = new Dictionary<int, Entity>();
				// First pass: entities with no container are rebuilt. A rebuilt closed shape's
				// holes and open contours are also registered under their own IDs, since they came
				// nested inside it. A duplicate ID makes Add throw ArgumentException, which
				// propagates unwrapped.
				foreach (EntityData_1_4_1 entityData in entities)
				{
					if (entityData.HasContainingShape)
					{
						containedEntities.Add(entityData);
					}
					else
					{
						restoredEntities.Add(entityData.ID, entityData.RecreateEntity());
						ClosedShape shape = restoredEntities[entityData.ID] as ClosedShape;
						if (shape != null)
						{
							foreach (ClosedShape hole in shape.Holes)
							{
								restoredEntities.Add(hole.EntityID, hole);
							}
							foreach (OpenContour oc in shape.OpenContours)
							{
								restoredEntities.Add(oc.EntityID, oc);
							}
						}
					}
				}
				// Second pass: a contained entity is rebuilt and attached to its container's holes
				// or open contours. If the container is unknown, the entity is kept standalone, or
				// the load fails when RestoreOrphans is off.
				foreach (EntityData_1_4_1 entityData in containedEntities)
				{
					if (restoredEntities.ContainsKey(entityData.ContainingShape))
					{
						Entity entity = entityData.RecreateEntity();
						restoredEntities[entityData.ID] = entity;
						entity.OutsideShape = (ClosedShape)restoredEntities[entityData.ContainingShape];
						ClosedShape hole = entity as ClosedShape;
						if (hole == null)
						{
							((ClosedShape)restoredEntities[entityData.ContainingShape]).RawOpenContours.Add((OpenContour)entity);
						}
						else
						{
							((ClosedShape)restoredEntities[entityData.ContainingShape]).RawHoles.Add(hole);
						}
					}
					else if (settings == null || settings.RestoreOrphans)
					{
						restoredEntities.Add(entityData.ID, entityData.RecreateEntity());
					}
					else
					{
						throw new InvalidOperationException("Invalid orphaned shape");
					}
				}

				List<IList<Entity>> restoredGroups = new List<IList<Entity>>();
				foreach (GroupData_1_4_1 groupData in groups)
				{
					IList<Entity> group = groupData.RecreateGroup(restoredEntities);
					// Groups that come back empty are dropped.
					if (group.Count > 0)
					{
						restoredGroups.Add(group);
					}
				}

				List<LinkData> restoredLinks = new List<LinkData>();
				if (links != null)
				{
					foreach (object item in links)
					{
						try
						{
							LinkData_1_5_0 linkData = (LinkData_1_5_0)item;
							// -1 stands for no root entity. A link naming an unknown entity is
							// skipped with a warning instead of failing the load.
							restoredLinks.Add(linkData.RecreateLinkData(
								(ClosedShape)restoredEntities[linkData.PreviousEntity],
								(ClosedShape)restoredEntities[linkData.NextEntity],
								linkData.SourceRootEntity == -1 ? null : restoredEntities[linkData.SourceRootEntity],
								linkData.DestinationRootEntity == -1 ? null : restoredEntities[linkData.DestinationRootEntity]));
						}
						catch (KeyNotFoundException)
						{
							warningMessages.Add("Corrupted cut-order reference");
						}
					}
				}

				List<KeyValuePair<Entity, int>> restoredCutOrder = new List<KeyValuePair<Entity, int>>();
				foreach (DictionaryEntry entry in cutOrder)
				{
					restoredCutOrder.Add(new KeyValuePair<Entity, int>(restoredEntities[(int)entry.Key], (int)entry.Value));
				}

				foreach (Entity entity in restoredEntities.Values)
				{
					// Only entities without a container are added; their holes and contours come
					// along with them. Any ID already used in the target is replaced. For example,
					// a restored shape with ID 5 gets a new ID if the target already holds 5.
					if (entity.OutsideShape == null)
					{
						ClosedShape shape = entity as ClosedShape;
						if (shape != null)
						{
							foreach (ClosedShape hole in shape.Holes)
							{
								if (target[hole.EntityID] != null)
								{
									hole.AllocateNewID();
								}
							}
							foreach (OpenContour oc in shape.OpenContours)
							{
								if (target[oc.EntityID] != null)
								{
									oc.AllocateNewID();
								}
							}
						}
						if (target[entity.EntityID] != null)
						{
							entity.AllocateNewID();
						}
						target.Add(entity);
					}
				}
				// Groups, links and cut order are applied only after every entity is in the
				// target, since they refer to these entity objects.
				foreach (IList<Entity> group in restoredGroups)
				{
					target.Group((IEnumerable)group);
				}
				foreach (LinkData link in restoredLinks)
				{
					target.Link(link);
				}
				target.SetNewCutOrder(restoredCutOrder);
			}
			catch (Exception ex)
			{
				// Serialization, invalid-operation and invalid-cast failures are wrapped in one
				// InvalidOperationException that keeps the original as its inner exception. Any
				// other exception propagates unchanged.
				if (!(ex is SerializationException) && !(ex is InvalidOperationException) && !(ex is InvalidCastException))
				{
					throw;
				}
				throw new InvalidOperationException("Unexpected error during de-serialization", ex);
			}
		}
		#endregion

		/// <summary>
		/// The field is not serialized and deserialization runs no constructor, so the list is
		/// created here.
		/// </summary>
		[OnDeserializing]
		private void OnDeserializing(StreamingContext context)
		{
			warningMessages = new List<string>();
		}

		public SaveDatabaseFormat_1_5_0()
		{
		}
	}
}

/*
 * Saves and restores a whole drawing database in the 1.5.1 format. The internal constructor
 * captures the work-sheet data and flattens entities, layers, groups and cut order into
 * serializable lists, with entity references turned into ids. UpdateDatabase merges a deserialized
 * instance into a target database. It rebuilds top-level entities, attaches children to their
 * containers, and resolves groups, links and cut order through an id lookup. Finally it adds the
 * entities, renewing any ids that clash. Optional settings, which are not serialized, control
 * sheet restoring and orphan handling.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.Serialization;

using ArtGeometry;
using SettingsData;

namespace ArtDataSet.SaveFileTypes {
	[Serializable]
	public class SaveDatabaseFormat_1_5_1 : ISaveDatabaseFormat {
		#region Variables to store persistent data
		ArrayList entities = new ArrayList();
        ArrayList groups = new ArrayList();
        ArrayList cutOrder = new ArrayList();
        ArrayList layers = new ArrayList();
        /// <summary>
        /// [OptionalField] lets streams that lack this field load with it set to null, which is why
        /// UpdateDatabase null-checks links and sheets.
        /// </summary>
        [OptionalField]
        ArrayList links = new ArrayList();            // Stores link information
        [OptionalField]
        private MaterialSetSaveData_1_5_0 sheets;       // Stores material sheets
        #endregion

        [NonSerialized]
        private SaveDatabaseSettings_1_5_0 settings;

        /// <summary>
        /// Not serialized, and deserialization skips field initializers, so OnDeserializing has to
        /// create the list.
        /// </summary>
        [NonSerialized]
        private List<string> warningMessages = new List<string>();
        public IEnumerable<string> WarningMessages {
            // Returns a copy, so callers cannot change the internal list.
            get { return new List<string>(warningMessages); }
        }

        #region Private Helper Routines to Construct from Database Data
		/// <summary>
		/// Put data into Arrays that can be serialized
		/// </summary>
		private void ArrangeData(ArtTSDataBase dataBase) {
			foreach (Entity entity in dataBase) {
				// The same links list is handed to every entity record, so whatever their
				// constructors add becomes the saved links.
				entities.Add(new EntityData_1_5_1(entity, this.links));
			}

			foreach (Layer layer in dataBase.LayerSetDictionary.Values) {
				this.layers.Add(layer);
			}

			foreach (Group group in dataBase.Groups) {
				this.groups.Add(new GroupData_1_4_1(group));
			}

			foreach (KeyValuePair<Entity, int> item in dataBase.CutOrder) {
				// Stored as pairs of entity id and integer value, so the entity can be found again
				// by id on load.
				this.cutOrder.Add(new DictionaryEntry(item.Key.EntityID, item.Value));
			}
		}
		#endregion

        void ISaveDatabaseFormat.UpdateDatabase(ArtTSDataBase target) {
            if (sheets != null) {
                // Sheet data is applied when no settings are given or when the settings ask for
                // it.
                if (settings == null || settings.UpdateSheetData) Globals.SetWorkSheetData(sheets);
            }
            try {
                foreach (Layer layer in this.layers) {
                    // A saved layer replaces any target layer that has the same name.
                    if (target.LayerSetDictionary.ContainsKey(layer.Name)) {
                        target.LayerSetDictionary.Remove(layer.Name);
                        target.LayerSetDictionary.Add(layer.Name, layer);
                    } else {
                        target.LayerSetDictionary.Add(layer.Name, layer);
                    }
                }

                List<EntityData_1_5_1> orphans = new List<EntityData_1_5_1>();
                Dictionary<int, Entity> lookup = new Dictionary<int, Entity>();
                // First pass: only entities without a container are rebuilt, so every possible
                // container is indexed before any child is attached. The holes and open contours
                // of those closed shapes are indexed too. Dictionary.Add throws ArgumentException
                // on a repeated id, and the catch below does not wrap it.
                foreach (EntityData_1_5_1 entityData in this.entities) {
                    if (entityData.HasContainingShape) {
                        orphans.Add(entityData);
                        continue;
                    }
                    lookup.Add(entityData.ID, entityData.RecreateEntity());
                    if (lookup[entityData.ID] is ClosedShape) {
                        foreach (ClosedShape cs in ((ClosedShape)lookup[entityData.ID]).Holes) {
                            lookup.Add(cs.EntityID, cs);
                        }
                        foreach (OpenContour oc in ((ClosedShape)lookup[entityData.ID]).OpenContours) {
                            lookup.Add(oc.EntityID, oc);
                        }
                    }
                }
                // Second pass: a child whose container is indexed gets linked to it and added to
                // that container's raw holes or raw open contours. The cast throws
                // InvalidCastException if the container is not a ClosedShape.
                foreach (EntityData_1_5_1 orphanData in orphans) {
                    if (lookup.ContainsKey(orphanData.ContainingShape)) {
                        Entity orphan = orphanData.RecreateEntity();
                        lookup.Add(orphanData.ID, orphan);
                        orphan.OutsideShape = (ClosedShape)lookup[orphanData.ContainingShape];
                        if (orphan is ClosedShape) {
                            ((ClosedShape)lookup[orphanData.ContainingShape]).RawHoles.Add((ClosedShape)orphan);
                        } else {
                            ((ClosedShape)lookup[orphanData.ContainingShape]).RawOpenContours.Add((OpenContour)orphan);
                        }
                    } else {
                        // With no settings, or with RestoreOrphans true, a child whose container
                        // is missing is kept as a top-level entity.
                        if (settings != null && !settings.RestoreOrphans) throw new InvalidOperationException ("Invalid orphaned shape");
                        lookup.Add(orphanData.ID, orphanData.RecreateEntity());
                    }
                }
                List<IList<Entity>> selectedGroups = new List<IList<Entity>>();
                foreach (GroupData_1_4_1 groupData in this.groups) {
                    IList<Entity> group = groupData.RecreateGroup(lookup);
                    // A group that resolves to no entities is dropped.
                    if (group.Count > 0) selectedGroups.Add(group);
                }
                List<LinkData> newLinks = new List<LinkData>();
                if (this.links != null) {
                    foreach (LinkData_1_5_0 item in this.links) {
                        try {
                            newLinks.Add(
                                item.RecreateLinkData(
                                    (ClosedShape)lookup[item.PreviousEntity],
                                    (ClosedShape)lookup[item.NextEntity],
                                    item.SourceRootEntity == -1 ? null : lookup[item.SourceRootEntity],
                                    item.DestinationRootEntity == -1 ? null : lookup[item.DestinationRootEntity]
                                )
                            );
                        } catch (KeyNotFoundException) {
                            // A link that names an id missing from the lookup is skipped with a
                            // warning instead of failing the load. A root id of -1 means there is
                            // no root entity.
                            warningMessages.Add("Corrupted cut-order reference");
                        }
                    }
                }
                List<KeyValuePair<Entity, int>> preferredCutOrder = new List<KeyValuePair<Entity, int>>();
                foreach (DictionaryEntry item in this.cutOrder) {
                    // A cut-order id missing from the lookup throws KeyNotFoundException, and the
                    // catch below rethrows it unwrapped.
                    preferredCutOrder.Add(new KeyValuePair<Entity, int>(lookup[(int)item.Key], (int)item.Value));
                }
                // Only entities without a container go into the target. Before each is added, its
                // id and those of its direct holes and open contours are renewed with
                // AllocateNewID wherever the target already holds that id.
                foreach (Entity entity in lookup.Values) {
                    if (entity.OutsideShape == null) {
                        if (entity is ClosedShape) {
                            foreach (ClosedShape cs in ((ClosedShape)entity).Holes) if (target[cs.EntityID] != null) cs.AllocateNewID();
                            foreach (OpenContour o in ((ClosedShape)entity).OpenContours) if (target[o.EntityID] != null) o.AllocateNewID();
                        }
                        if (target[entity.EntityID] != null) entity.AllocateNewID();
                        target.Add(entity);
                    }
                }
                foreach (IList<Entity> group in selectedGroups) target.Group(group);
                foreach (LinkData item in newLinks) target.Link(item);
                target.SetNewCutOrder(preferredCutOrder);
            } catch (Exception e) {
                // Only serialization, invalid-operation and invalid-cast errors are wrapped; every
                // other exception propagates unchanged.
                if (!(e is SerializationException || e is InvalidOperationException || e is InvalidCastException)) throw;
                throw new InvalidOperationException("Unexpected error during de-serialization", e);
            }
        }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext context) {
            warningMessages = new List<string>();
        }

        #region ISaveDatabaseFormat Implementation
        SaveDatabaseSettings_1_5_0 ISaveDatabaseFormat.Settings {
            get { return settings; }
            set { settings = value; }
        }
        #endregion

        #region Constructors
        internal SaveDatabaseFormat_1_5_1(ArtTSDataBase database) {
			this.sheets = Globals.GetWorkSheetSaveData();
            this.ArrangeData(database);
        }

		public SaveDatabaseFormat_1_5_1() {}
		#endregion
    }
}

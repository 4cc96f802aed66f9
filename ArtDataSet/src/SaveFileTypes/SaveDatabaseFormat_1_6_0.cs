/*
 * Saves and restores a drawing database in the 1.6.0 format, which adds complex shapes whose
 * components can nest further complex shapes. The constructor flattens entities, layers, groups
 * and cut order into serializable lists, with entity references turned into ids. UpdateDatabase
 * merges a deserialized instance into a target. It rebuilds top-level entities and indexes their
 * nested children by id, then attaches or restores orphans. It resolves groups, links and cut
 * order through that index, and finally adds the top-level entities with clashing ids renewed.
 * Duplicated ids and broken link or cut-order references are recorded in WarningMessages and
 * skipped.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.Serialization;

using ArtGeometry;
using SettingsData;

namespace ArtDataSet.SaveFileTypes {
    [Serializable]
    public class SaveDatabaseFormat_1_6_0 : ISaveDatabaseFormat {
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
        /// Not serialized and has no initializer, so the list exists only once OnDeserializing has
        /// created it.
        /// </summary>
        [NonSerialized]
        private List<string> warningMessages;
        public IEnumerable<string> WarningMessages {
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
				entities.Add(new EntityData_1_6_0(entity, this.links));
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

		/// <summary>
		/// Builds an id index over every entity reachable from the given ones, following holes,
		/// open contours and component shapes breadth first. Used only when a cut-order id is not
		/// in the flat lookup. An id already indexed is not walked again.
		/// </summary>
		private static Dictionary<int, Entity> CalculateFullIndex(Dictionary<int, Entity> list) {
			Dictionary<int, Entity> lookup = new Dictionary<int, Entity>();
			List<Entity> candidates = new List<Entity>(list.Values);
			while (candidates.Count > 0) {
				// Taking from the front makes the list a first-in, first-out queue, which gives
				// the breadth-first order.
				Entity e = candidates[0];
				candidates.RemoveAt(0);
				if (lookup.ContainsKey(e.EntityID)) continue;
				lookup.Add(e.EntityID, e);
				ClosedShape cs = e as ClosedShape;
				if (cs != null) {
					foreach (ClosedShape c in cs.Holes) {
						candidates.Add(c);
					}
					foreach (OpenContour o in cs.OpenContours) {
						candidates.Add(o);
					}
				} else {
					// A component shape is queued as a whole, and its own holes, contours or
					// components are expanded when it is dequeued.
					IComplexShape ics = e as IComplexShape;
					if (ics != null) {
						candidates.AddRange(ics.ComponentShapes);
					}
				}
			}
			return lookup;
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
                    // A layer whose name already exists in the target is left as it is; only new
                    // names are added.
                    if (target.LayerSetDictionary.ContainsKey(layer.Name)) {
                        if (settings == null || settings.IgnoreLayerConflicts) continue;
                    } else {
                        target.LayerSetDictionary.Add(layer.Name, layer);
                    }
                }

                List<EntityData_1_6_0> orphans = new List<EntityData_1_6_0>();
                Dictionary<int, Entity> lookup = new Dictionary<int, Entity>();
                List<Entity> newEntities = new List<Entity>();
                // ListMissingTools is switched on while entities, orphans, groups and links are
                // rebuilt, and switched off before cut order is resolved.
                Globals.ListMissingTools = true;
                foreach (EntityData_1_6_0 entityData in this.entities) {
                    // A child of a container waits for the second pass, so every container is
                    // already indexed when children are attached.
                    if (entityData.HasContainingShape) {
                        orphans.Add(entityData);
                        continue;
                    }
                    Entity entity = entityData.RecreateEntity();
                    // RecreateEntity sets EntityID from the saved id, so this test catches two
                    // top-level records with the same id. The later record is skipped with a
                    // warning.
                    if (lookup.ContainsKey(entity.EntityID)) {
                        warningMessages.Add("Duplicated item id: " + entity.EntityID);
                        continue;
                    }
                    newEntities.Add(entity);
                    lookup.Add(entityData.ID, entity);
                    ClosedShape cs = entity as ClosedShape;
                    if (cs != null) {
                        // Holes and open contours of a top-level closed shape are indexed
                        // directly. Dictionary.Add throws ArgumentException if a child id repeats
                        // one already indexed.
                        foreach (ClosedShape cs2 in cs.Holes) lookup.Add(cs2.EntityID, cs2);
                        foreach (OpenContour oc in cs.OpenContours) lookup.Add(oc.EntityID, oc);
                    } else {
                        IComplexShape ics = entity as IComplexShape;
                        // The components of a complex shape are indexed, along with a closed
                        // component's holes and contours. Nested complex components are queued and
                        // expanded level by level in the loop below.
                        List<IComplexShape> complexes = new List<IComplexShape>();
                        if (ics != null) {
                            foreach (Entity e in ics.ComponentShapes) {
                                lookup.Add(e.EntityID, e);
                                if (e is ClosedShape) {
                                    ClosedShape cs3 = (ClosedShape)e;
                                    foreach (ClosedShape cs2 in cs3.Holes) lookup.Add(cs2.EntityID, cs2);
                                    foreach (OpenContour oc in cs3.OpenContours) lookup.Add(oc.EntityID, oc);
                                } else if (e is IComplexShape) {
                                    complexes.Add((IComplexShape)e);
                                }
                            }
                            while (complexes.Count > 0) {
                                IComplexShape ics2 = complexes[0];
                                complexes.RemoveAt(0);
                                // The indexer assignment accepts a complex shape that was already
                                // added one level up. Its components are then indexed with Add.
                                lookup[((Entity)ics2).EntityID] = (Entity)ics2;
                                foreach (Entity e in ics2.ComponentShapes) {
                                    lookup.Add(e.EntityID, e);
                                    if (e is ClosedShape) {
                                        ClosedShape cs3 = (ClosedShape)e;
                                        foreach (ClosedShape cs2 in cs3.Holes) lookup.Add(cs2.EntityID, cs2);
                                        foreach (OpenContour oc in cs3.OpenContours) lookup.Add(oc.EntityID, oc);
                                    } else if (e is IComplexShape) {
                                        complexes.Add((IComplexShape)e);
                                    }
                                }
                            }
                        }
                    }
                }
                foreach (EntityData_1_6_0 orphanData in orphans) {
                    // A child whose container is indexed is attached to it. The child's own id is
                    // indexed only if it is not already present, for example when the container
                    // already held it as a hole.
                    if (lookup.ContainsKey(orphanData.ContainingShape)) {
                        Entity orphan = orphanData.RecreateEntity();
                        if (!lookup.ContainsKey(orphanData.ID)) lookup.Add(orphanData.ID, orphan);
                        // Casting the container throws InvalidCastException if it is not a
                        // ClosedShape, and the catch below wraps that exception.
                        if (orphan is ClosedShape) {
                            ((ClosedShape)lookup[orphanData.ContainingShape]).RawHoles.Add((ClosedShape)orphan);
                        } else {
                            ((ClosedShape)lookup[orphanData.ContainingShape]).RawOpenContours.Add((OpenContour)orphan);
                        }
                    } else {
                        // With no settings, or with RestoreOrphans true, a child whose container
                        // is missing is restored instead of failing the load.
                        if (settings != null && !settings.RestoreOrphans) throw new InvalidOperationException ("Invalid orphaned shape");
                        // Restored orphans go into the lookup and newEntities, so the loop below
                        // adds them to the target as top-level entities.
                        lookup.Add(orphanData.ID, orphanData.RecreateEntity());
                        newEntities.Add(lookup[orphanData.ID]);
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
                            // warning. A root id of -1 means there is no root entity.
                            warningMessages.Add("Corrupted cut-order reference");
                        }
                    }
                }
                Globals.ListMissingTools = false;
                List<KeyValuePair<Entity, int>> preferredCutOrder = new List<KeyValuePair<Entity, int>>();
                // Stays null unless some cut-order id is missing; it is then built once and reused
                // for the rest of the loop.
                Dictionary<int, Entity> fullIndex = null;
                foreach (DictionaryEntry item in this.cutOrder) {
                    int id = (int)item.Key;
                    if (!lookup.ContainsKey(id)) {
                        if (fullIndex == null) fullIndex = CalculateFullIndex(lookup);
                        if (fullIndex.ContainsKey(id)) {
                            preferredCutOrder.Add(new KeyValuePair<Entity, int>(fullIndex[id], (int)item.Value));
                        } else {
                            // An id found in neither index is dropped with a warning.
                            warningMessages.Add("Corrupted cut-order reference");
                        }
                    } else {
                        preferredCutOrder.Add(new KeyValuePair<Entity, int>(lookup[id], (int)item.Value));
                    }
                }
                // Only top-level entities rebuilt from this file reach the target. Before each is
                // added, any id that it or its nested children share with an entity already in the
                // target is renewed through AllocateNewID.
                foreach (Entity entity in newEntities) {
                    if (entity.OutsideShape == null) {
                        if (entity is ClosedShape) {
                            foreach (ClosedShape cs in ((ClosedShape)entity).Holes) if (target[cs.EntityID] != null) cs.AllocateNewID();
                            foreach (OpenContour o in ((ClosedShape)entity).OpenContours) if (target[o.EntityID] != null) o.AllocateNewID();
                        } else if (entity is IComplexShape) {
                            List<IComplexShape> complexes = new List<IComplexShape>();
                            complexes.Add((IComplexShape)entity);
                            // Breadth-first walk over nested complex shapes: the head stays in
                            // place while its components are checked, then it is removed. The
                            // holes and contours of a closed component are renewed as well.
                            while (complexes.Count > 0) {
                                IComplexShape ics = complexes[0];
                                foreach (Entity e in ics.ComponentShapes) {
                                    if (target[e.EntityID] != null) e.AllocateNewID();
                                    IComplexShape e2 = e as IComplexShape;
                                    if (e2 != null) {
                                        complexes.Add(e2);
                                    } else if (e is ClosedShape) {
                                        ClosedShape cs = (ClosedShape)e;
                                        foreach (ClosedShape cs2 in cs.Holes) if (target[cs2.EntityID] != null) cs2.AllocateNewID();
                                        foreach (OpenContour o in cs.OpenContours) if (target[o.EntityID] != null) o.AllocateNewID();
                                    }
                                }
                                complexes.RemoveAt(0);
                            }
                        }
                        if (target[entity.EntityID] != null) entity.AllocateNewID();
                        target.Add(entity);
                    }
                }
                // Groups, links and cut order are applied only after every new entity has been
                // renumbered and added.
                foreach (IList<Entity> group in selectedGroups) target.Group(group);
                foreach (LinkData item in newLinks) target.Link(item);
                // Drops each cut-order entry whose value is not below the entity's tool path
                // count. For example, with 2 tool paths, values 0 and 1 stay and 2 is removed.
                // Walking backwards keeps RemoveAt from shifting entries that have not been
                // checked yet.
                for (int i = preferredCutOrder.Count - 1; i >= 0; i--) {
                    if (preferredCutOrder[i].Key.GetToolPaths().Count <= preferredCutOrder[i].Value)
                        preferredCutOrder.RemoveAt(i);
                }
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
        internal SaveDatabaseFormat_1_6_0(ArtTSDataBase database) {
            sheets = Globals.GetWorkSheetSaveData();
            ArrangeData(database);
        }
        
        public SaveDatabaseFormat_1_6_0() {}
        #endregion
    }
}

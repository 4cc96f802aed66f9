using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;
using ArtGeometry;
using ArtDataSet.SaveFileTypes;
using SettingsData;

namespace ArtDataSet
{
    /// <summary>
    /// The drawing: top-level entities with their holes, open contours and letters, the layers,
    /// groups, selection, links and cut order. Every edit goes through here, is kept for undo and
    /// is reported by DataChanged.
    /// </summary>
    public partial class ArtTSDataBase : IEnumerable<Entity>, IDisposable
    {
        private List<Entity> entities = new List<Entity>();
        private List<Group> groups = new List<Group>();
        private List<Entity> selection = new List<Entity>();
        private Dictionary<string, Layer> layerSet = new Dictionary<string, Layer>();
        private LayerLibrary layersLibrary = new LayerLibrary();
        private IDictionary<string, Layer> layersImported;
        private MaterialTemplates materialTemplates = new MaterialTemplates();

        public ArtTSDataBase()
        {
        }

        #region Entities

        /// <summary>
        /// Number of top-level entities.
        /// </summary>
        public int Count
        {
            get { return entities.Count; }
        }

        /// <summary>
        /// The entity with this id at any depth, or null.
        /// </summary>
        public Entity this[int id]
        {
            get
            {
                foreach (Entity entity in entities)
                {
                    Entity found = FindInTree(entity, id);
                    if (found != null)
                        return found;
                }
                return null;
            }
        }

        public IEnumerator<Entity> GetEnumerator()
        {
            return new List<Entity>(entities).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// The top-level entities of all sheets.
        /// </summary>
        public IList<Entity> Entities
        {
            get { return new List<Entity>(entities); }
        }

        public IList<Entity> EntitiesOnSheetNumber(int sheetNumber)
        {
            return entities.FindAll(delegate(Entity e) { return e.SheetNumber == sheetNumber; });
        }

        /// <summary>
        /// Every entity at any depth, listed under the name of its layer.
        /// </summary>
        public IDictionary<string, IEnumerable<Entity>> EntitiesByLayer
        {
            get
            {
                Dictionary<string, IEnumerable<Entity>> result = new Dictionary<string, IEnumerable<Entity>>();
                foreach (Entity top in entities)
                    foreach (Entity entity in Tree(top))
                    {
                        if (!result.ContainsKey(entity.Layer))
                            result.Add(entity.Layer, new List<Entity>());
                        ((List<Entity>)result[entity.Layer]).Add(entity);
                    }
                return result;
            }
        }

        /// <summary>
        /// Looks the given entities up by id and returns the ones held here.
        /// </summary>
        public IDictionary<int, Entity> GetEntitys(IEnumerable<Entity> list)
        {
            Dictionary<int, Entity> result = new Dictionary<int, Entity>();
            foreach (Entity entity in list)
            {
                Entity found = this[entity.EntityID];
                if (found != null && !result.ContainsKey(found.EntityID))
                    result.Add(found.EntityID, found);
            }
            return result;
        }

        public bool IsTopLevelShape(Entity entity)
        {
            return entities.Contains(entity);
        }

        /// <summary>
        /// The entity and all shapes inside it, the entity first.
        /// </summary>
        internal static IEnumerable<Entity> Tree(Entity entity)
        {
            yield return entity;
            ClosedShape shape = entity as ClosedShape;
            if (shape != null)
            {
                foreach (ClosedShape hole in shape.Holes)
                    yield return hole;
                foreach (OpenContour contour in shape.OpenContours)
                    yield return contour;
            }
            IComplexShape complex = entity as IComplexShape;
            if (complex != null)
                foreach (Entity component in complex.ComponentShapes)
                    foreach (Entity inner in Tree(component))
                        yield return inner;
        }

        private static Entity FindInTree(Entity entity, int id)
        {
            foreach (Entity e in Tree(entity))
                if (e.EntityID == id)
                    return e;
            return null;
        }

        /// <summary>
        /// The top-level entity that holds the given one, or null when it is not in the drawing.
        /// </summary>
        private Entity RootOf(Entity entity)
        {
            if (entity == null)
                return null;
            if (entities.Contains(entity))
                return entity;
            foreach (Entity top in entities)
                foreach (Entity e in Tree(top))
                    if (e == entity)
                        return top;
            return null;
        }

        public void Add(Entity entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");
            Snapshot before = TakeSnapshot();
            entities.Add(entity);
            foreach (Entity e in Tree(entity))
            {
                AddLayer(e.Layer);
                int count = ToolPathCount(e);
                for (int i = 0; i < count; i++)
                    cutOrder.Add(new KeyValuePair<Entity, int>(e, i));
            }
            ChangeRecord record = new ChangeRecord();
            record.Type = ChangeType.Add;
            record.Entity = entity;
            Record(record, delegate { Restore(before); });
        }

        /// <summary>
        /// Joins the segments into shapes and adds them; each segment carries its layer name.
        /// </summary>
        public IList<Entity> Add(IList<KeyValuePair<DSegment2D, string>> list, double tolerance)
        {
            IList<Entity> made = Entity.Generate(list, tolerance);
            foreach (Entity entity in made)
                if (entity != null)
                    Add(entity);
            return made;
        }

        public void Delete(Entity entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");
            Snapshot before = TakeSnapshot();
            ClosedShape parent = entity.OutsideShape;
            int childIndex = -1;
            bool isHole = entity is ClosedShape;
            if (!entities.Remove(entity))
            {
                if (parent == null)
                    return;
                if (isHole)
                {
                    childIndex = parent.RawHoles.IndexOf((ClosedShape)entity);
                    parent.RawHoles.Remove((ClosedShape)entity);
                }
                else
                {
                    childIndex = parent.RawOpenContours.IndexOf((OpenContour)entity);
                    parent.RawOpenContours.Remove((OpenContour)entity);
                }
            }
            List<LinkState> links = TakeLinks(entity);
            foreach (Entity e in Tree(entity))
            {
                cutOrder.RemoveAll(delegate(KeyValuePair<Entity, int> item) { return item.Key == e; });
                DropLinks(e);
            }
            Group group = GetContainingGroup(entity);
            if (group != null)
            {
                groups.Remove(group);
                List<Entity> rest = new List<Entity>(group.Entities);
                rest.Remove(entity);
                if (rest.Count > 0)
                {
                    Group smaller = new Group(rest);
                    smaller.ID = group.ID;
                    groups.Add(smaller);
                }
            }
            selection.Remove(entity);
            ChangeRecord record = new ChangeRecord();
            record.Type = ChangeType.Delete;
            record.Entity = entity;
            record.PreviousGroup = group;
            record.PreviousCutOrder = new List<KeyValuePair<Entity, int>>(before.CutOrder);
            Record(record, delegate
            {
                if (childIndex >= 0)
                {
                    if (isHole)
                        parent.RawHoles.Insert(childIndex, (ClosedShape)entity);
                    else
                        parent.RawOpenContours.Insert(childIndex, (OpenContour)entity);
                }
                RestoreLinks(links);
                Restore(before);
            });
        }

        /// <summary>
        /// Deletes the selected entities as one undo step.
        /// </summary>
        public void DeleteSelection()
        {
            bool batch = !IsMultipleStepEnabled;
            if (batch)
                EnableMutipleUndo();
            try
            {
                foreach (Entity entity in new List<Entity>(selection))
                    Delete(entity);
            }
            finally
            {
                if (batch)
                    DisableMutipleUndo();
            }
        }

        /// <summary>
        /// Empties the drawing and its undo buffer.
        /// </summary>
        public void Clear()
        {
            entities.Clear();
            groups.Clear();
            selection.Clear();
            cutOrder.Clear();
            layerSet.Clear();
            ChangeRecord record = new ChangeRecord();
            record.Type = ChangeType.Clear;
            OnDataChanged(record, false);
            ClearUndoBuffer(true);
        }

        #endregion

        #region Layers

        public IDictionary<string, Layer> LayerSetDictionary
        {
            get { return layerSet; }
        }

        /// <summary>
        /// The layers of this drawing; the same set as LayerSetDictionary.
        /// </summary>
        public IDictionary<string, Layer> LayerSet
        {
            get { return layerSet; }
        }

        public LayerLibrary LayersLibrary
        {
            get { return layersLibrary; }
        }

        /// <summary>
        /// The layers of the file being imported, or null to import every layer.
        /// </summary>
        public IDictionary<string, Layer> LayersImported
        {
            get { return layersImported; }
            set { layersImported = value; }
        }

        public MaterialTemplates MaterialTemplates
        {
            get { return materialTemplates; }
        }

        /// <summary>
        /// Adds a drawing layer for the name if there is none, taking the library's settings for
        /// that name when it has them.
        /// </summary>
        private void AddLayer(string name)
        {
            if (name == null || layerSet.ContainsKey(name))
                return;
            if (layersLibrary.ContainsKey(name))
                layerSet.Add(name, new Layer(layersLibrary[name]));
            else
                layerSet.Add(name, new Layer(name, LayerType.Cutting));
        }

        /// <summary>
        /// Gives every layer in use an entry in the layer set.
        /// </summary>
        public void RefreshAllLayerData()
        {
            foreach (Entity top in entities)
                foreach (Entity e in Tree(top))
                    AddLayer(e.Layer);
        }

        /// <summary>
        /// Reads the layer library and the material templates saved with the program.
        /// </summary>
        public void ReadSavedDataCollections()
        {
            layersLibrary.Clear();
            foreach (KeyValuePair<string, Layer> pair in Layer.ReadLayerSettings(Globals.GetFullPath("Layers.soap")))
                layersLibrary.Add(pair.Key, pair.Value);
            if (materialTemplates != null)
                materialTemplates.Dispose();
            materialTemplates = new MaterialTemplates(MaterialTemplate.ReadSettings());
        }

        public void SetLayer(Entity entity, string layer)
        {
            string previous = entity.Layer;
            entity.Layer = layer;
            AddLayer(layer);
            ChangeRecord record = new ChangeRecord();
            record.Type = ChangeType.LayerChange;
            record.Entity = entity;
            record.PreviousLayer = previous;
            Record(record, delegate { entity.Layer = previous; });
        }

        #endregion

        #region Save and load

        /// <summary>
        /// Writes the drawing with its sheets to a file in the current format.
        /// </summary>
        public void Save(string fileName)
        {
            SaveDatabaseFormat_1_6_0 data = new SaveDatabaseFormat_1_6_0(this);
            using (FileStream stream = new FileStream(fileName, FileMode.Create))
            {
                new SoapFormatter().Serialize(stream, data);
            }
        }

        /// <summary>
        /// Reads a drawing written in this or an earlier format and adds it to this one.
        /// </summary>
        public void Load(string fileName)
        {
            object data;
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                SoapFormatter formatter = new SoapFormatter();
                formatter.Binder = new DrawingBinder();
                data = formatter.Deserialize(stream);
            }
            ISaveDatabaseFormat format = data as ISaveDatabaseFormat;
            if (format == null)
                throw new System.Runtime.Serialization.SerializationException("Not a drawing: " + fileName);
            format.UpdateDatabase(this);
        }

        /// <summary>
        /// Drawings saved before bridges moved to SettingsData hold ArtDataSet.Bridge, whose stored
        /// fields SettingsData.Bridge has under the same names.
        /// </summary>
        private class DrawingBinder : GenericArtSerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == "ArtDataSet.Bridge")
                    return typeof(Bridge);
                return base.BindToType(assemblyName, typeName);
            }
        }

        #endregion

        public void Dispose()
        {
            if (materialTemplates != null)
            {
                materialTemplates.Dispose();
                materialTemplates = null;
            }
            layersLibrary.BindingSource.Dispose();
        }
    }
}

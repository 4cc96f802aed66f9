using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ArtDataSet;
using ArtGeometry;
using SettingsData;
using SettingsData.Toolpathing;
using Xunit;

namespace ToolShop.Tests
{
    /// <summary>
    /// The program folder and the work-sheet manager that strategies and drawing files read.
    /// </summary>
    public sealed class DrawingFolder : IDisposable
    {
        public readonly string Path;

        public DrawingFolder()
        {
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "toolshop-012-" + Guid.NewGuid().ToString("N")) + System.IO.Path.DirectorySeparatorChar;
            Directory.CreateDirectory(Path);
            typeof(Globals).GetField("mt_ToolShopDir", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Path);
            Globals.StartWorkSheetManager();
        }

        public string File(string name)
        {
            return System.IO.Path.Combine(Path, name);
        }

        public void Dispose()
        {
            try { Directory.Delete(Path, true); } catch (IOException) { }
        }
    }

    public class ArtTSDataBaseTests : IClassFixture<DrawingFolder>
    {
        private readonly DrawingFolder folder;

        public ArtTSDataBaseTests(DrawingFolder folder)
        {
            this.folder = folder;
        }

        #region Drawing helpers

        private static ClosedShape Square(double x, double y, double size, string layer = "Cut", int sheet = 1)
        {
            ClosedShape shape = new ClosedShape(Shapes.Square(x, y, size));
            shape.Layer = layer;
            return shape;
        }

        private static OpenContour Line(double x1, double y1, double x2, double y2, string layer = "Mark")
        {
            OpenContour contour = new OpenContour(new List<DSegment2D> { new DLine3D(x1, y1, 0, x2, y2, 0) });
            contour.Layer = layer;
            return contour;
        }

        private static ArtTSDataBase Drawing(params Entity[] entities)
        {
            ArtTSDataBase db = Shapes.Drawing(entities);
            db.ClearUndoBuffer(false);
            return db;
        }

        private static ClosedToolPath Outline(double x, double y, double size)
        {
            ClosedToolPath path = new ClosedToolPath(Shapes.Square(x, y, size), null, 0, 0);
            path.Strategy = new ToolpathingStrategy();
            return path;
        }

        private static List<ChangeRecord> Changes(ArtTSDataBase db, List<bool> undoFlags = null)
        {
            List<ChangeRecord> changes = new List<ChangeRecord>();
            db.DataChanged += (s, e) => { changes.Add(e.ChangeRecord); if (undoFlags != null) undoFlags.Add(e.IsUndo); };
            return changes;
        }

        #endregion

        [Fact]
        public void BuildsADrawingOfShapesContoursTextGroupsLayersAndSheets()
        {
            ArtTSDataBase db = new ArtTSDataBase();
            List<ChangeRecord> changes = Changes(db);
            ClosedShape outer = Square(0, 0, 100);
            db.Add(outer);
            var segments = Shapes.Square(200, 0, 50).Select(s => new KeyValuePair<DSegment2D, string>(s, "Import")).ToList();
            segments.Add(new KeyValuePair<DSegment2D, string>(new DLine3D(300, 0, 0, 400, 0, 0), "Mark"));
            IList<Entity> made = db.Add(segments, 0.01);
            ClosedShape inner = Square(10, 10, 20);
            db.Add(inner);
            db.AddChildElement(outer, inner);
            Group group = db.Group(made);
            SimpleText text = new SimpleText("O", "Arial", System.Drawing.FontStyle.Regular, "Text",
                Shapes.Square(0, 300, 10).Concat(Shapes.Square(3, 303, 4)).ToList(), 0, 0, 1, 10, 10, new DPoint2D(0, 300));
            db.Add(text);
            foreach (Entity entity in db)
                db.SetSheetNumber(entity, entity == outer ? 1 : 2);

            Assert.Equal(4, db.Count);
            ClosedShape letter = (ClosedShape)((IComplexShape)text).ComponentShapes.Single();
            Assert.Same(letter, db[letter.EntityID]);
            Assert.Equal(2, db.EntitiesByLayer["Text"].Count(e => !(e is SimpleText)));
            Assert.IsType<ClosedShape>(made[0]);
            Assert.IsType<OpenContour>(made[1]);
            Assert.Equal("Import", made[0].Layer);
            Assert.Same(inner, outer.Holes.Single());
            Assert.Same(inner, db[inner.EntityID]);
            Assert.False(db.IsTopLevelShape(inner));
            Assert.Equal(1, inner.SheetNumber);
            Assert.Same(group, db.GetContainingGroup(made[1]));
            Assert.Equal(new[] { "Cut", "Import", "Mark", "Text" }, db.LayerSet.Keys.OrderBy(k => k));
            Assert.Equal(2, db.EntitiesByLayer["Cut"].Count());
            Assert.Equal(new[] { outer }, db.EntitiesOnSheetNumber(1));
            Assert.Equal(3, db.EntitiesOnSheetNumber(2).Count);
            Assert.Equal(ChangeType.Add, changes[0].Type);
            Assert.Same(outer, changes[0].Entity);
            Assert.Contains(changes, c => c.Type == ChangeType.AddChildElement && c.NewChild == inner);
        }

        [Fact]
        public void SelectsSingleByLayerBySheetNearestAndByWindow()
        {
            ClosedShape a = Square(0, 0, 10, "Cut");
            ClosedShape b = Square(50, 0, 10, "Cut");
            OpenContour c = Line(100, 0, 120, 0, "Mark");
            ArtTSDataBase db = Drawing(a, b, c);
            ClosedShape other = Square(0, 0, 10, "Cut");
            db.Add(other);
            db.SetSheetNumber(other, 2);

            Assert.Same(b, db.SelectNearestTo(49, 5, false, 2, 1));
            Assert.Null(db.SelectNearestTo(30, 30, false, 2, 1));
            Assert.True(db.IsSelected(b));
            db.SelectNearestTo(49, 5, true, 2, 1);
            Assert.Equal(0, db.SelectedCount);

            db.SelectByLayer("Mark");
            Assert.Equal(new Entity[] { c }, db.Selection);
            db.UnSelectAll();
            db.SelectAllOnSheet(1);
            Assert.Equal(3, db.SelectedCount);
            db.UnSelectItem(a.EntityID);
            Assert.False(db.IsSelected(a));

            double[] window = new double[24];
            for (int i = 0; i < 8; i++)
            {
                window[i * 3] = (i % 4 == 0 || i % 4 == 3) ? -1 : 70;
                window[i * 3 + 1] = (i % 4 < 2) ? -1 : 20;
            }
            db.SelectFrustrum(window, false, 1);
            Assert.Equal(new Entity[] { a, b }, db.Selection);

            Group group = db.Group(new Entity[] { a, c });
            db.UnSelectAll();
            db.SelectItem(c.EntityID);
            Assert.Equal(2, db.SelectedCount);
            Assert.Equal(new[] { group }, db.SelectedGroups);
            Assert.Empty(db.SelectedIndividualEntities);
        }

        [Fact]
        public void EditsAndReportsEachChange()
        {
            ClosedShape shape = Square(0, 0, 10);
            OpenContour first = Line(0, 20, 10, 20);
            OpenContour second = Line(10, 20, 10, 30);
            ArtTSDataBase db = Drawing(shape, first, second);
            List<ChangeRecord> changes = Changes(db);

            db.Move(shape, 5, 0, 0);
            Assert.Equal(5, shape.Bounds.XMin, 6);
            db.Rotate(shape, 5, 0, Math.PI / 2);
            Assert.Equal(-5, shape.Bounds.XMin, 6);
            db.Reverse(first);
            Assert.Equal(10, first.P1.X, 6);
            db.Reverse(first);
            db.Negate(shape);
            Assert.False(shape.IsOutsideShape);
            db.SetLayer(shape, "Other");
            db.SetSheetNumber(shape, 3);
            Entity joined = db.Join(first, second, 0.01);
            Group group = db.Group(new Entity[] { shape, joined });
            db.Ungroup(group);
            db.Delete(shape);

            Assert.IsType<OpenContour>(joined);
            Assert.Equal(2, joined.Segments.Count);
            Assert.Equal(new Entity[] { joined }, db.Entities);
            Assert.Contains("Other", db.LayerSet.Keys);
            Assert.Equal(new[] { ChangeType.Move, ChangeType.Rotate, ChangeType.Reverse, ChangeType.Reverse, ChangeType.Negate,
                ChangeType.LayerChange, ChangeType.ChangeSheetNumber, ChangeType.Join, ChangeType.Group, ChangeType.Ungroup, ChangeType.Delete },
                changes.Select(c => c.Type).ToArray());
            Assert.Equal(0, changes[0].PreviousDX);
            Assert.Equal("Cut", changes[5].PreviousLayer);
            Assert.Equal(1, changes[6].PreviousSheetNumber);
            Assert.Equal(new Entity[] { first, second }, changes[7].PreviousEntities);
            Assert.Same(shape, changes[10].Entity);
        }

        [Fact]
        public void AddsAndRemovesToolpathsFillsMillsBridgesLinksInCutOrder()
        {
            ClosedShape a = Square(0, 0, 10);
            ClosedShape b = Square(50, 0, 10);
            ArtTSDataBase db = Drawing(a, b);
            ClosedToolPath main = Outline(0, 0, 10);
            db.AddToolPath(main, a);
            KeyValuePair<Entity, int> fill = db.AddFill(a, new Engraving(Shapes.Square(2, 2, 6)));
            ThreadMill mill = new ThreadMill();
            mill.Add(new DLine3D(1, 1, 0, 2, 2, 0));
            db.AddThreadMill(a, mill);
            ClosedToolPath cleanup = Outline(0, 0, 10);
            cleanup.IsCleanupPass = true;
            db.AddCleanupPassToolPath(a, cleanup, main);
            db.AddToolPath(Outline(50, 0, 10), b);
            SimpleText text = new SimpleText("I", "Arial", System.Drawing.FontStyle.Regular, "Text",
                Shapes.Square(0, 100, 10), 0, 0, 1, 10, 10, new DPoint2D(0, 100));
            db.Add(text);
            db.SetSheetNumber(text, 1);
            db.AddToolPath(Outline(0, 100, 10), (ClosedShape)((IComplexShape)text).ComponentShapes[0]);
            LinearToolPath textPath = new LinearToolPath(new List<DSegment2D> { new DLine3D(0, 105, 0, 10, 105, 0) });
            textPath.Strategy = new ToolpathingStrategy();
            db.AddTextToolpath(textPath, text);
            Assert.Equal(2, text.GetToolPaths().Count);
            Assert.Single(text.TextToolPaths);
            db.Delete(text);

            Assert.Equal(new KeyValuePair<Entity, int>(a, 1), fill);
            Assert.Equal(2, a.ClosedToolPathCount());
            Assert.Equal(1, a.FillCount());
            Assert.Equal(1, a.ThreadMillCount());
            Assert.Same(a.GetThreadMill(0), a.GetToolPath(3));
            Assert.True(a.GetClosedToolPath(0).CleanupPass == a.GetClosedToolPath(1));
            Assert.Equal(new[] { 0, 2, 3, 1 }, db.CutOrderOfSheet(1).Where(p => p.Key == a).Select(p => p.Value));

            Bridge bridge = new Bridge();
            int index = db.AddBridge(a, 0, bridge);
            db.AddBridgeLink(a, 0, index, 1, 0);
            Assert.Equal(new[] { 1 }, bridge.CleanupToolpathIndicies);
            db.Link(a, 0, a, b, 0, b, new List<DSegment2D> { new DLine3D(10, 0, 0, 50, 0, 0) });
            Assert.Equal(2, db.FindLinks(a).Count);
            Assert.Same(b, a.GetClosedToolPath(0).NextLink.Destination);

            db.RemoveToolPath(a, 0);
            Assert.Null(b.GetClosedToolPath(0).PreviousLink);
            Assert.Equal(new[] { 1, 2, 0 }, db.CutOrderOfSelection(new List<Entity> { a }).Select(p => p.Value));
            db.RemoveFill(a, 0);
            db.RemoveThreadMill(a, 0);
            Assert.Equal(new[] { 0 }, db.CutOrder.Where(p => p.Key == a).Select(p => p.Value));

            db.SetNewCutOrder(new List<KeyValuePair<Entity, int>> { new KeyValuePair<Entity, int>(b, 0), new KeyValuePair<Entity, int>(a, 0) }, 1);
            Assert.Equal(0, db.GetCutorderIndexOf(new KeyValuePair<Entity, int>(b, 0)));
            db.RemoveToolPaths(b, true);
            Assert.Equal(0, b.ClosedToolPathCount());
            Assert.Equal(new Entity[] { a }, db.CutOrder.Select(p => p.Key));
        }

        [Fact]
        public void UndoesSingleStepsCompoundStepsAndClears()
        {
            ClosedShape shape = Square(0, 0, 10);
            ArtTSDataBase db = Drawing(shape);
            List<bool> undoFlags = new List<bool>();
            List<ChangeRecord> changes = Changes(db, undoFlags);
            int started = 0, finished = 0, cleared = 0, trimmed = 0;
            db.UndoableActionStarted += (s, e) => started++;
            db.UndoableActionFinished += (s, e) => finished++;
            db.UndoBufferFullyCleared += (s, e) => cleared++;
            db.UndoBufferPartiallyCleared += (s, e) => trimmed++;

            db.Move(shape, 10, 0, 0);
            db.Undo();
            Assert.Equal(0, shape.Bounds.XMin, 6);
            Assert.Equal(new[] { false, true }, undoFlags);

            db.EnableMutipleUndo();
            db.Move(shape, 10, 0, 0);
            db.AddToolPath(Outline(0, 0, 10), shape);
            db.Delete(shape);
            db.DisableMutipleUndo();
            Assert.Equal(1, db.NumUndoableSteps);
            db.Undo();
            Assert.Equal(new Entity[] { shape }, db.Entities);
            Assert.Equal(0, shape.ClosedToolPathCount());
            Assert.Empty(db.CutOrder);
            Assert.Equal(0, shape.Bounds.XMin, 6);
            Assert.Equal(1, started);
            Assert.Equal(1, finished);

            db.Move(shape, 1, 0, 0);
            db.Move(shape, 1, 0, 0);
            db.Move(shape, 1, 0, 0);
            db.ClearUndoBufferMaxCompoundSteps(1);
            Assert.Equal(1, db.NumUndoableSteps);
            db.ClearUndoBuffer();
            Assert.Equal(0, db.NumUndoableSteps);
            Assert.Equal(1, trimmed);
            Assert.Equal(1, cleared);
        }

        [Fact]
        public void SavesAndLoadsADrawingFile()
        {
            ClosedShape outer = Square(0, 0, 100);
            ClosedShape hole = Square(10, 10, 20);
            OpenContour mark = Line(0, 150, 50, 150);
            ClosedShape other = Square(200, 0, 10, "Other");
            ArtTSDataBase db = Drawing(outer, mark, other);
            db.Add(hole);
            db.AddChildElement(outer, hole);
            db.Move(other, 5, 5, 0);
            db.AddToolPath(Outline(0, 0, 100), outer);
            db.AddToolPath(Outline(10, 10, 20), hole);
            db.AddToolPath(Outline(200, 0, 10), other);
            db.AddBridge(outer, 0, new Bridge { Length = 5 });
            db.Link(outer, 0, outer, other, 0, other, new List<DSegment2D> { new DLine3D(0, 0, 0, 200, 0, 0) });
            db.Group(new Entity[] { outer, mark });
            db.SetNewCutOrder(new List<KeyValuePair<Entity, int>> { new KeyValuePair<Entity, int>(hole, 0), new KeyValuePair<Entity, int>(outer, 0) });
            string file = folder.File("drawing.ats");
            db.Save(file);

            ArtTSDataBase loaded = new ArtTSDataBase();
            loaded.Load(file);

            Assert.Equal(3, loaded.Count);
            ClosedShape outer2 = (ClosedShape)loaded[outer.EntityID];
            Assert.Equal(hole.EntityID, outer2.Holes.Single().EntityID);
            Assert.Equal(205, loaded[other.EntityID].Bounds.XMin, 6);
            Assert.Equal(new[] { hole.EntityID, outer.EntityID, other.EntityID }, loaded.CutOrder.Select(p => p.Key.EntityID));
            Assert.Equal(5, outer2.GetClosedToolPath(0).Bridges.Single().Length);
            Assert.Equal(other.EntityID, outer2.GetClosedToolPath(0).NextLink.Destination.EntityID);
            Assert.Equal(2, loaded.GetContainingGroup(outer2).Entities.Count);
            Assert.Contains("Other", loaded.LayerSet.Keys);
            Assert.Equal(1, outer2.ClosedToolPathCount());
        }

        // A handler of LayerChanging is asked with the new layer and may keep the old one.
        [Fact]
        public void LayerChangingIsAskedAndMayRefuse()
        {
            ClosedShape shape = Square(0, 0, 10);
            object asked = null;
            bool refuse = true;
            shape.LayerChanging += (s, e) => { asked = e.Value; e.Cancel = refuse; };
            shape.Layer = "Other";
            Assert.Equal("Other", asked);
            Assert.Equal("Cut", shape.Layer);
            refuse = false;
            shape.Layer = "Other";
            Assert.Equal("Other", shape.Layer);
        }
    
        #region Rules and error paths

        [Fact]
        public void SelectByLayerRefusesALayerHoldingPartOfAShape()
        {
            ClosedShape outer = Square(0, 0, 100, "Cut");
            ClosedShape hole = Square(10, 10, 20, "Holes");
            ArtTSDataBase db = Drawing(outer, hole);
            db.AddChildElement(outer, hole);

            InvalidOperationException error = Assert.Throws<InvalidOperationException>(() => db.SelectByLayer("Holes"));
            Assert.Equal("Holes", error.Message);
            db.SetLayer(hole, "Cut");
            db.SelectByLayer("Cut");
            Assert.Equal(new Entity[] { outer }, db.Selection);
        }

        [Fact]
        public void SelectionValidityFollowsEmptinessLockedLayersAndHierarchy()
        {
            ClosedShape outer = Square(0, 0, 100);
            ClosedShape hole = Square(10, 10, 20);
            OpenContour line = Line(0, 200, 10, 200, "Locked");
            ArtTSDataBase db = Drawing(outer, hole, line);
            db.AddChildElement(outer, hole);

            Assert.False(db.IsSelectionValidForOperation(EntityOperationType.Move));
            db.SelectItem(outer);
            Assert.True(db.IsSelectionValidForOperation(EntityOperationType.Move));
            Assert.False(db.IsSelectionValidForOperation(EntityOperationType.ArtCAD));
            db.LayerSet["Locked"].Locked = true;
            Assert.False(db.IsSelectionValidForOperation(EntityOperationType.Move, false, "", new List<Entity> { line }));
        }

        [Fact]
        public void MultipleUndoMustBePairedAndUndoNeedsAClosedStep()
        {
            ArtTSDataBase db = Drawing(Square(0, 0, 10));
            Assert.Throws<InvalidOperationException>(() => db.Undo());
            Assert.Throws<InvalidOperationException>(() => db.DisableMutipleUndo());
            db.EnableMutipleUndo();
            Assert.Throws<InvalidOperationException>(() => db.EnableMutipleUndo());
            db.Move(db.Entities[0], 1, 0, 0);
            Assert.Throws<InvalidOperationException>(() => db.Undo());
            db.DisableMutipleUndo();
            db.EnableMutipleUndo();
            db.DisableMutipleUndo();
            Assert.Equal(1, db.NumUndoableSteps);

            int cleared = 0;
            db.UndoBufferFullyCleared += (s, e) => cleared++;
            db.CheckMultipleStepEnabled();
            Assert.Equal(0, db.NumUndoableSteps);
            db.EnableMutipleUndo();
            db.Move(db.Entities[0], 1, 0, 0);
            db.CheckMultipleStepEnabled();
            db.DisableMutipleUndo();
            Assert.Equal(1, db.NumUndoableSteps);
            Assert.Equal(1, cleared);
        }

        [Fact]
        public void RemovingABridgeDropsLinksToItAndRenumbersLaterOnes()
        {
            ClosedShape shape = Square(0, 0, 10);
            ArtTSDataBase db = Drawing(shape);
            ClosedToolPath main = Outline(0, 0, 10);
            db.AddToolPath(main, shape);
            db.AddCleanupPassToolPath(shape, Outline(0, 0, 10), main);
            Bridge mainBridge = new Bridge();
            db.AddBridge(shape, 0, mainBridge);
            int first = db.AddBridge(shape, 1, new Bridge());
            int second = db.AddBridge(shape, 1, new Bridge());
            db.AddBridgeLink(shape, 0, 0, 1, first);
            db.AddBridgeLink(shape, 0, 0, 1, second);

            db.RemoveBridge(shape, 1, first);
            Assert.Equal(new[] { 0 }, mainBridge.CleanupBridgeIndicies);
            Assert.Single(shape.GetClosedToolPath(1).Bridges);
            db.Undo();
            Assert.Equal(new[] { 0, 1 }, mainBridge.CleanupBridgeIndicies);
            Assert.Equal(2, shape.GetClosedToolPath(1).Bridges.Count);
        }

        [Fact]
        public void DeletingALinkedShapeUnlinksItsPartnerUntilUndone()
        {
            ClosedShape a = Square(0, 0, 10);
            ClosedShape b = Square(50, 0, 10);
            ArtTSDataBase db = Drawing(a, b);
            db.AddToolPath(Outline(0, 0, 10), a);
            db.AddToolPath(Outline(50, 0, 10), b);
            db.Link(a, 0, a, b, 0, b, new List<DSegment2D> { new DLine3D(10, 0, 0, 50, 0, 0) });

            db.Delete(a);
            Assert.Null(b.GetClosedToolPath(0).PreviousLink);
            Assert.Equal(new Entity[] { b }, db.CutOrder.Select(p => p.Key));
            db.Undo();
            Assert.Same(a, b.GetClosedToolPath(0).PreviousLink.Source);
            Assert.Equal(2, db.CutOrder.Count());
            db.DeLink(a, 0);
            Assert.Null(a.GetClosedToolPath(0).NextLink);
        }

        [Fact]
        public void RemovingHierarchyReportsTheReleasedShapesOnce()
        {
            ClosedShape outer = Square(0, 0, 100);
            ClosedShape hole = Square(10, 10, 20);
            OpenContour line = Line(40, 40, 60, 60);
            ArtTSDataBase db = Drawing(outer, hole, line);
            db.AddChildElement(outer, hole);
            db.AddChildElement(outer, line);
            List<ChangeRecord> changes = Changes(db);

            db.RemoveHierarchy(outer);
            Assert.Single(changes);
            Assert.Equal(ChangeType.EntitiesHierarchyUpdated, changes[0].Type);
            Assert.Equal(new[] { hole }, changes[0].PreviousHoles);
            Assert.Equal(new[] { line }, changes[0].PreviousOpenContours);
            Assert.Equal(3, db.Count);
            Assert.True(hole.IsOutsideShape);
            db.Undo();
            Assert.Equal(1, db.Count);
            Assert.Same(outer, hole.OutsideShape);
        }

        [Fact]
        public void EnactsToolChangeRequests()
        {
            ClosedShape shape = Square(0, 0, 10);
            ArtTSDataBase db = Drawing(shape);
            db.AddToolPath(Outline(0, 0, 10), shape);
            db.AddFill(shape, new Engraving(Shapes.Square(2, 2, 6)));
            List<ChangeRecord> changes = Changes(db);

            db.EnactChange(new ChangeRequest { Entity = shape, ToolpathIndex = 0, Type = ChangeType.GeometryOnlyTool_Modified });
            db.EnactChange(new ChangeRequest { Entity = shape, ToolpathIndex = 0, Type = ChangeType.ReplaceEngraving });
            db.EnactChange(new ChangeRequest { Entity = shape, ToolpathIndex = 0, Type = ChangeType.Delete });
            Assert.Equal(0, shape.FillCount());
            Assert.Equal(0, shape.ClosedToolPathCount());
            Assert.Equal(new[] { ChangeType.GeometryOnlyTool_Modified, ChangeType.RemoveEngraving, ChangeType.RemoveToolPath }, changes.Select(c => c.Type).ToArray());
            Assert.Throws<ArgumentException>(() => db.EnactChange(new ChangeRequest { Entity = shape, Type = ChangeType.Move }));
        }

        [Fact]
        public void ClearEmptiesTheDrawingAndItsUndoBuffer()
        {
            ArtTSDataBase db = Drawing(Square(0, 0, 10), Line(0, 20, 10, 20));
            db.SelectAllOnSheet(1);
            db.Move(db.Entities[0], 1, 0, 0);
            List<ChangeRecord> changes = Changes(db);
            int cleared = 0;
            db.UndoBufferFullyCleared += (s, e) => cleared++;

            db.Clear();
            Assert.Equal(0, db.Count);
            Assert.Equal(0, db.SelectedCount);
            Assert.Empty(db.LayerSet);
            Assert.Equal(0, db.NumUndoableSteps);
            Assert.Equal(ChangeType.Clear, changes.Single().Type);
            Assert.Equal(1, cleared);
        }

        [Fact]
        public void NewDrawingLayersTakeTheSettingsOfTheSavedLayerLibrary()
        {
            Layer saved = new Layer("Engrave", LayerType.Cutting);
            saved.Locked = true;
            saved.ToolpathingTemplate = "V-groove";
            Layer.SaveLayerSettings(folder.File("Layers.soap"), new List<Layer> { saved });
            ArtTSDataBase db = new ArtTSDataBase();

            db.ReadSavedDataCollections();
            db.Add(Line(0, 0, 10, 0, "Engrave"));
            db.Add(Line(0, 10, 10, 10, "New"));
            Assert.True(db.LayersLibrary["Engrave"].Locked);
            Assert.True(db.LayerSet["Engrave"].Locked);
            Assert.Equal("V-groove", db.LayerSet["Engrave"].ToolpathingTemplate);
            Assert.False(db.LayerSet["New"].Locked);
            Assert.NotSame(db.LayersLibrary["Engrave"], db.LayerSet["Engrave"]);
        }

        #endregion

        #region Older drawing formats

        private static object Make(string typeName, params object[] fieldsAndValues)
        {
            Type type = typeof(ArtTSDataBase).Assembly.GetType("ArtDataSet.SaveFileTypes." + typeName, true);
            object result = Activator.CreateInstance(type, true);
            for (int i = 0; i < fieldsAndValues.Length; i += 2)
                type.GetField((string)fieldsAndValues[i], BindingFlags.NonPublic | BindingFlags.Instance).SetValue(result, fieldsAndValues[i + 1]);
            return result;
        }

        private static System.Collections.ArrayList List(params object[] items)
        {
            return new System.Collections.ArrayList(items);
        }

        private void Write(string file, object data)
        {
            using (FileStream stream = new FileStream(file, FileMode.Create))
                new System.Runtime.Serialization.Formatters.Soap.SoapFormatter().Serialize(stream, data);
        }

        [Fact]
        public void LoadsTheOlderFormats()
        {
            // 1.5.1, written by the program's own constructor for that format.
            ClosedShape shape = Square(0, 0, 10, "Old");
            ArtTSDataBase source = Drawing(shape);
            source.AddToolPath(Outline(0, 0, 10), shape);
            source.AddBridge(shape, 0, new Bridge());
            object format151 = typeof(ArtDataSet.SaveFileTypes.SaveDatabaseFormat_1_5_1)
                .GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(ArtTSDataBase) }, null)
                .Invoke(new object[] { source });
            string file151 = folder.File("old151.ats");
            Write(file151, format151);
            // As the program of that time wrote it: its own assembly names, and bridges of ArtDataSet.
            string own = Uri.EscapeDataString(typeof(ArtTSDataBase).Assembly.FullName);
            string old = Uri.EscapeDataString("ArtDataSet, Version=1.5.1.0, Culture=neutral, PublicKeyToken=6ee25df775247a0e");
            string text = System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(file151),
                "(<(a\\d+):Bridge [^>]*xmlns:\\2=\"http://schemas.microsoft.com/clr/nsassem/)SettingsData/[^\"]*", "$1ArtDataSet/" + own);
            Assert.Contains("ArtDataSet/" + own, text);
            File.WriteAllText(file151, text.Replace(own, old));
            Assert.DoesNotContain(own, File.ReadAllText(file151));
            ArtTSDataBase loaded = new ArtTSDataBase();
            loaded.Load(file151);
            Assert.Single(((ClosedShape)loaded[shape.EntityID]).GetClosedToolPath(0).Bridges);
            Assert.Contains("Old", loaded.LayerSet.Keys);

            // 1.5.0 (and 1.4.1, which the binder maps to it): a shape, and an open contour stored
            // apart that names the shape as its container.
            object outer = Make("Legacy.EntityData_1_4_1", "id", 9001, "isClosedShape", true, "isOutsideShape", true, "layer", "Legacy", "sheetNumber", 1,
                "segments", List(Shapes.Square(0, 0, 100).ToArray()), "closedShapeData", Make("Legacy.ClosedShapeData_1_4_1"));
            object inner = Make("Legacy.EntityData_1_4_1", "id", 9002, "isClosedShape", false, "layer", "Legacy", "sheetNumber", 1,
                "hasContainingShape", true, "containingShape", 9001,
                "segments", List(new DLine3D(10, 10, 0, 20, 20, 0)), "openContourData", Make("Legacy.OpenContourData_1_4_1"));
            object format150 = Make("Legacy.SaveDatabaseFormat_1_5_0", "entities", List(outer, inner),
                "layers", List(new Layer("Legacy", LayerType.Cutting)));
            string file150 = folder.File("old150.ats");
            Write(file150, format150);
            loaded = new ArtTSDataBase();
            loaded.Load(file150);
            ClosedShape legacy = (ClosedShape)loaded[9001];
            Assert.Equal(1, loaded.Count);
            Assert.Equal(9002, legacy.OpenContours.Single().EntityID);
            Assert.Equal(100, legacy.Bounds.XMax, 6);

            string notADrawing = folder.File("layers.ats");
            Layer.SaveLayerSettings(notADrawing, new List<Layer> { new Layer("x", LayerType.Cutting) });
            Assert.Throws<System.Runtime.Serialization.SerializationException>(() => new ArtTSDataBase().Load(notADrawing));
        }

        // A 1.5.0 drawing whose cut order names a hole stored apart from its shape loads with
        // that hole in the cut order, and the hole only inside its shape.
        [Fact]
        public void OlderFormatCutOrderMayNameAHoleStoredApart()
        {
            object outer = Make("Legacy.EntityData_1_4_1", "id", 9001, "isClosedShape", true, "isOutsideShape", true, "layer", "Legacy", "sheetNumber", 1,
                "segments", List(Shapes.Square(0, 0, 100).ToArray()), "closedShapeData", Make("Legacy.ClosedShapeData_1_4_1"));
            object hole = Make("Legacy.EntityData_1_4_1", "id", 9003, "isClosedShape", true, "layer", "Legacy", "sheetNumber", 1,
                "hasContainingShape", true, "containingShape", 9001,
                "segments", List(Shapes.Square(40, 40, 20).ToArray()), "closedShapeData", Make("Legacy.ClosedShapeData_1_4_1"));
            object format150 = Make("Legacy.SaveDatabaseFormat_1_5_0", "entities", List(outer, hole),
                "layers", List(new Layer("Legacy", LayerType.Cutting)), "cutOrder", List(new System.Collections.DictionaryEntry(9003, 0)));
            string file150 = folder.File("hole150.ats");
            Write(file150, format150);

            ArtTSDataBase loaded = new ArtTSDataBase();
            loaded.Load(file150);

            Assert.Equal(1, loaded.Count);
            ClosedShape inner = ((ClosedShape)loaded[9001]).Holes.Single();
            Assert.Equal(9003, inner.EntityID);
            Assert.Same(inner, loaded.CutOrder.Single().Key);
        }

        // A 1.6.0 drawing whose open contour keeps a tool path in the linear data form loads that
        // path, the ones after it and their cleanup-pass link.
        [Fact]
        public void OpenContourLoadsToolPathsStoredInTheLinearForm()
        {
            object first = Make("LinearToolPathData_1_5_1", "strategy", new ToolpathingStrategy());
            object second = Make("ToolPathData_1_5_1", "linearToolpathData", Make("LinearToolPathData_1_5_1", "strategy", new ToolpathingStrategy()),
                "segments", List(new DLine3D(0, 1, 0, 50, 1, 0)));
            object contour = Make("EntityData_1_6_0", "id", 9101, "layer", "Legacy", "sheetNumber", 1, "segments", List(new DLine3D(0, 0, 0, 50, 0, 0)),
                "openContourData", Make("OpenContourData_1_5_1", "toolPaths", List(first, second),
                    "toolpathCleanupPassIndicies", new System.Collections.Hashtable { { 0, 1 } }));
            object format160 = Make("SaveDatabaseFormat_1_6_0", "entities", List(contour), "layers", List(new Layer("Legacy", LayerType.Cutting)));
            string file160 = folder.File("linear160.ats");
            Write(file160, format160);

            ArtTSDataBase loaded = new ArtTSDataBase();
            loaded.Load(file160);

            List<LinearToolPath> paths = ((OpenContour)loaded[9101]).RawToolPaths;
            Assert.Equal(2, paths.Count);
            Assert.Single(paths[1]);
            Assert.Same(paths[1], paths[0].CleanupPass);
        }

        // A 1.6.0 drawing holding a shape whose container is missing loads that shape on its own.
        [Fact]
        public void ShapeWhoseContainerIsMissingIsRestoredOnItsOwn()
        {
            object outer = Make("EntityData_1_6_0", "id", 9001, "isOutsideShape", true, "layer", "Legacy", "sheetNumber", 1,
                "segments", List(Shapes.Square(0, 0, 100).ToArray()), "closedShapeData", Make("ClosedShapeData_1_5_1"));
            object stray = Make("EntityData_1_6_0", "id", 9002, "layer", "Legacy", "sheetNumber", 1, "hasContainingShape", true, "containingShape", 9999,
                "segments", List(new DLine3D(200, 0, 0, 250, 0, 0)), "openContourData", Make("OpenContourData_1_5_1"));
            object format160 = Make("SaveDatabaseFormat_1_6_0", "entities", List(outer, stray), "layers", List(new Layer("Legacy", LayerType.Cutting)));
            string file160 = folder.File("orphan160.ats");
            Write(file160, format160);

            ArtTSDataBase loaded = new ArtTSDataBase();
            loaded.Load(file160);

            Assert.Equal(2, loaded.Count);
            Assert.IsType<OpenContour>(loaded[9002]);
        }
        #endregion
}
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ArtControlLibrary.DisplayComponent.DXDisplay;
using ArtDataSet;
using ArtDisplay;
using ArtGeometry;
using SettingsData;
using Xunit;
using static ToolShop.Tests.Shapes;
using DXVector3 = Microsoft.DirectX.Vector3;
using BufferedData = Microsoft.DirectX.DirectInput.BufferedData;
using Key = Microsoft.DirectX.DirectInput.Key;

namespace ToolShop.Tests
{
    /// <summary>The host interface the settings reach by name (Globals.MainInterface).</summary>
    public interface IToolShop
    {
        void ShowSelectionInfo(double x, double y, double z);
    }

    /// <summary>Stands in for the main window: found by Globals as the open form named FormMain.</summary>
    public class ViewTestHost : Form, IToolShop
    {
        public void ShowSelectionInfo(double x, double y, double z) { }

        static ViewTestHost host;
        static bool sheetAdded;
        static readonly System.Reflection.FieldInfo toolShopDir = typeof(Globals).GetField("mt_ToolShopDir", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);

        /// <summary>Host shown, one 1000 x 500 sheet shown in the view, sheet 1 current.</summary>
        public static void Ensure()
        {
            if (host == null)
            {
                host = new ViewTestHost { Name = "FormMain", ShowInTaskbar = false };
                host.Show();
                // The program folder is the entry assembly's; the test runner's domain has none,
                // so it is set to the folder the program's assemblies are built into.
                toolShopDir.SetValue(null, AppDomain.CurrentDomain.BaseDirectory.TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar);
                // As the host sets them from the user settings before the modules start.
                Globals.DisplayWorkSheetCount = 1;
                Globals.DisplayWorkSheetGap = 100;
            }
            Globals.StartWorkSheetManager();
            if (!Globals.GetWorkSheets().Contains(1))
            {
                Globals.AddWorkSheet(1, new Material(new Material_Proto { Width = 1000, Height = 500 }));
                sheetAdded = true;
            }
            Globals.WorkSheet = 1;
        }

        /// <summary>
        /// Closes the host, deletes the sheet it added and stops the sheet manager, and lets the
        /// settings forget the host they cached, so tests run later find the settings as before.
        /// </summary>
        public static void Release()
        {
            if (sheetAdded)
                Globals.WorksheetManager.DeleteWorkSheet(1);
            sheetAdded = false;
            Globals.WorksheetManager = null;
            if (host != null)
                host.Dispose();
            host = null;
            toolShopDir.SetValue(null, null);
            foreach (var field in typeof(Globals).GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static))
                if (field.FieldType == typeof(Form) || field.FieldType == typeof(Type) || field.FieldType == typeof(System.Reflection.MethodInfo))
                    field.SetValue(null, null);
        }
    }

    public class ViewTests : IDisposable
    {
        public void Dispose()
        {
            ViewTestHost.Release();
        }

        // The VIEW module as the host opens it, resized once so the device resets (meshes, fonts).
        static FormDisplay OpenView()
        {
            ViewTestHost.Ensure();
            var view = new FormDisplay { ShowInTaskbar = false };
            view.Show();
            view.ClientSize = new Size(800, 600);
            Application.DoEvents();
            return view;
        }



        static PointF Screen(FormDisplay view, double x, double y, double z = 0)
        {
            DXVector3 s = view.Art3D.Project(new DXVector3((float)x, (float)y, (float)z));
            return new PointF(s.X, s.Y);
        }

        [Fact]
        public void ViewModuleIsFoundAsTheHostLoadsModules()
        {
            // As AssemblyLoader does: public classes deriving directly from Form, not named Dyn*,
            // created without arguments and keyed by the upper-cased assembly title.
            var assembly = typeof(FormDisplay).Assembly;
            var title = (System.Reflection.AssemblyTitleAttribute)assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyTitleAttribute), false)[0];
            Assert.Equal("VIEW", title.Title.ToUpper());
            var modules = Array.FindAll(assembly.GetTypes(), t => t.IsClass && t.IsPublic && t.BaseType == typeof(Form) && !t.Name.StartsWith("Dyn"));
            Assert.Equal(typeof(FormDisplay), Assert.Single(modules));
            using (var view = (FormDisplay)Activator.CreateInstance(modules[0]))
                Assert.NotNull(view.Art3D);
        }

        [Fact]
        public void ViewShowsTheDrawingInLineBuffersPerLayerAndZoomsToItsExtents()
        {
            using (FormDisplay view = OpenView())
            {
                var arc = new OpenContour(new List<DSegment2D> { new DArc2D(new DPoint2D(100, 0), new DPoint2D(0, 0), -1) });
                arc.Layer = "Engrave";
                view.SetDataBase(Drawing(Rectangle(0, 0, 100, 50, "Cut"), arc));
                view.Execute("VIEW:ZoomExtents\r\n");

                var lines = view.Art3D.VertexBuffers[Globals.GetWorkSheetName(1)];
                Assert.Equal(4, lines["Cut"].Value2.Count);
                Assert.True(lines["Engrave"].Value2.Count > 8, "the half circle is drawn as many chords");
                Assert.Equal(4 + lines["Engrave"].Value2.Count, lines.Count);

                // The extents run from (0,-50) (bottom of the half circle) to (100,50).
                Assert.Equal(50f, view.Art3D.WorkBoxCentreCoordinate.X, 3);
                Assert.Equal(0f, view.Art3D.WorkBoxCentreCoordinate.Y, 3);
                PointF centre = Screen(view, 50, 0);
                Assert.Equal(view.Art3D.ClientSize.Width / 2f, centre.X, 1);
                Assert.Equal(view.Art3D.ClientSize.Height / 2f, centre.Y, 1);
                foreach (var corner in new[] { Screen(view, 0, -50), Screen(view, 100, 50) })
                    Assert.True(view.Art3D.ClientRectangle.Contains(Point.Round(corner)), corner.ToString());
            }
        }

        [Fact]
        public void MouseAndDrawingCoordinatesConvertBothWays()
        {
            using (FormDisplay view = OpenView())
            {
                view.SetDataBase(Drawing(Rectangle(0, 0, 100, 50, "Cut")));
                view.Execute("VIEW:ZoomExtents");

                MousePoint mouse;
                mouse.screenX = 600;
                mouse.screenY = 150;
                VectorPair world = view.Art3D.ConvertMouseCoordinates(mouse);
                Assert.Equal(0f, world.zreal, 3);
                // Plan view: right of and above the drawing's centre on screen is +X and +Y of it.
                Assert.True(world.xreal > 50 && world.yreal > 25);
                VectorPair back = view.Art3D.ConvertToMouseCoordinates(world);
                Assert.Equal(600f, back.xreal, 1);
                Assert.Equal(150f, back.yreal, 1);
                DXVector3 onPlane = view.Art3D.UnProjectWorkPlane(new Point(600, 150));
                Assert.Equal(world.xreal, onPlane.X, 3);
                Assert.Equal(world.yreal, onPlane.Y, 3);
            }
        }

        [Fact]
        public void ClickNearAShapeFindsItAndSelectionHandlesArePicked()
        {
            using (FormDisplay view = OpenView())
            {
                var shape = Rectangle(0, 0, 100, 50, "Cut");
                ArtTSDataBase db = Drawing(shape, Rectangle(300, 0, 400, 50, "Cut"));
                view.SetDataBase(db);
                view.Execute("VIEW:ZoomExtents");

                // A click two pixels off the left edge, the way the select module picks.
                PointF edge = Screen(view, 0, 25);
                MousePoint click;
                click.screenX = edge.X - 2;
                click.screenY = edge.Y;
                VectorPair world = view.Art3D.ConvertMouseCoordinates(click);
                Assert.Same(shape, db.FindNearestTo(world.xreal, world.yreal, view.Art3D.m_CurrentView.SelectionTolerance, 1));

                // The selection box handles: node 0 at the first corner, node 2 at the centre.
                MousePoint min, max;
                min.screenX = 0; min.screenY = 0;
                max.screenX = 100; max.screenY = 50;
                view.Art3D.StoreSelectionStartCoordinates(min);
                view.Art3D.StoreSelectionEndCoordinates(max);
                view.Art3D.DrawSelectionBox = true;
                view.Art3D.UpdateDisplay = true;
                Assert.True(view.Art3D.IntersectsSelectionNode(2, Point.Round(Screen(view, 50, 25))));
                Assert.True(view.Art3D.IntersectsSelectionNode(0, Point.Round(Screen(view, 0, 0))));
                Assert.False(view.Art3D.IntersectsSelectionNode(2, Point.Round(Screen(view, 0, 0))));
            }
        }

        [Fact]
        public void CameraViewsPanAndZoomMoveTheDrawingOnScreen()
        {
            using (FormDisplay view = OpenView())
            {
                view.SetDataBase(Drawing(Rectangle(0, 0, 100, 50, "Cut")));
                view.Execute("VIEW:ZoomExtents");
                var camera = view.Art3D.m_CurrentView;

                camera.Look_Front();
                view.Art3D.UpdateDisplay = true;
                // Looking along +Y with Z up: a raised point is higher on screen, Y depth is not seen.
                Assert.True(Screen(view, 50, 25, 30).Y < Screen(view, 50, 25, 0).Y - 10);
                Assert.Equal(Screen(view, 50, 0).X, Screen(view, 50, 50).X, 1);

                camera.Look_WorldPlan();
                view.Art3D.UpdateDisplay = true;
                PointF before = Screen(view, 50, 25);
                float width = Screen(view, 100, 25).X - Screen(view, 0, 25).X;

                camera.SlideRight(10);
                view.Art3D.UpdateDisplay = true;
                Assert.Equal(before.X - width / 10, Screen(view, 50, 25).X, 1);
                Assert.Equal(before.Y, Screen(view, 50, 25).Y, 1);

                camera.OrthoZoomFactor = 0.5f;
                view.Art3D.UpdateDisplay = true;
                Assert.Equal(2 * width, Screen(view, 100, 25).X - Screen(view, 0, 25).X, 1);
            }
        }

        // The program's start gives the view its keyboard and mouse; F3 on the keyboard turns the
        // camera to the front: in front of the drawing (-Y of its centre), looking along +Y.
        [Fact]
        public void F3OnTheViewsKeyboardLooksAtTheDrawingFromTheFront()
        {
            using (Host host = Modules.Open(Rectangle(0, 0, 100, 50, "Cut")))
            {
                FormDisplay view = host.View();
                Assert.NotNull(view.Art3D.m_pMouse);
                view.Art3D.m_pKeyboard.ProcessKey(new BufferedData { Offset = (int)Key.F3, Data = 0x80 });
                view.Art3D.UpdateDisplay = true;

                DXVector3 eye = view.Art3D.m_CurrentView.CameraPosition - view.Art3D.WorkBoxCentreCoordinate;
                Assert.Equal(0f, eye.X, 3);
                Assert.Equal(0f, eye.Z, 3);
                Assert.True(eye.Y < -50, eye.ToString());
                // Looking along +Y with Z up: a raised point shows higher, depth along Y is not seen.
                Assert.True(Screen(view, 50, 25, 30).Y < Screen(view, 50, 25, 0).Y - 10);
                Assert.Equal(Screen(view, 0, 0).X, Screen(view, 0, 50).X, 1);
                Assert.Equal(Screen(view, 0, 0).Y, Screen(view, 0, 50).Y, 1);
            }
        }

        [Fact]
        public void FrozenCameraKeepsTheViewWhileTheDrawingChanges()
        {
            using (FormDisplay view = OpenView())
            {
                ArtTSDataBase db = Drawing(Rectangle(0, 0, 100, 50, "Cut"));
                view.SetDataBase(db);
                view.Execute("VIEW:ZoomExtents");
                PointF before = Screen(view, 100, 50);
                float radius = view.Art3D.WorkBoxCentreRadius;

                // Editing with the camera frozen: the drawing grows, the view stays.
                view.Execute("VIEW:FreezeCameraOn");
                var far = Rectangle(900, 400, 1000, 500, "Cut");
                db.Add(far);
                db.SetSheetNumber(far, 1);
                view.Art3D.UpdateDisplay = true;
                Assert.Equal(radius, view.Art3D.WorkBoxCentreRadius);
                Assert.Equal(before, Screen(view, 100, 50));

                // An import as the ATP module sends it: the new drawing refits despite the freeze.
                view.Execute("View:SuspendUpdateOn\r\n");
                var imported = Rectangle(1900, 400, 2000, 500, "Cut");
                db.Add(imported);
                db.SetSheetNumber(imported, 1);
                view.Execute("View:NewDrawingLoaded\r\n");
                view.Execute("View:SuspendUpdateOff\r\n");
                view.Execute("View:FreezeCameraOff\r\n");
                view.Execute("View:ZoomExtents\r\n");
                Assert.True(view.Art3D.WorkBoxCentreRadius > 900);
                Assert.True(view.Art3D.ClientRectangle.Contains(Point.Round(Screen(view, 2000, 500))));
                Assert.True(view.Art3D.ClientRectangle.Contains(Point.Round(Screen(view, 0, 0))));
            }
        }
    }
}

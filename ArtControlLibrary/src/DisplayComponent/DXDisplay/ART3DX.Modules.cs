namespace ArtControlLibrary.DisplayComponent.DXDisplay
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;

	using ArtGeometry;
	using ArtControlLibrary.DisplayComponent.VertexHandlers;

	using DXVector3 = Microsoft.DirectX.Vector3;

	/// <summary>
	/// The members the tool modules call on the view besides those of ART3DX.cs: update requests,
	/// locking the view while a module works in the background, the entities in sight, and the
	/// arc plotting used when drawing segments.
	/// </summary>
	public partial class ART3DX
	{
		/// <summary>
		/// Snapping switch that modes placing items themselves turn off.
		/// </summary>
		public SnapFinder snapFinder = new SnapFinder();

		/// <summary>
		/// The view renders on the UI thread, so there is no display worker to cancel. The update
		/// is drawn at once, unless updates are suspended.
		/// </summary>
		public void CancelDisplayWorkerAndUpdateCritical()
		{
			UpdateDisplayCritical();
		}

		/// <summary>
		/// The view renders on the UI thread, so there is no display worker to cancel. The update
		/// waits for the next paint of the control.
		/// </summary>
		public void CancelDisplayWorkerAndUpdateNormal()
		{
			Invalidate();
		}

		/// <summary>
		/// Draws the view now, reading changed data; a suspended view draws when the suspension
		/// is lifted.
		/// </summary>
		public void UpdateDisplayCritical()
		{
			UpdateDisplay = true;
		}

		/// <summary>
		/// Stops mouse and keyboard input to the view while a module works in the background, and
		/// keeps paints from reading the data set that the module is changing on its thread.
		/// </summary>
		public void DisableUI()
		{
			Enabled = false;
			SuspendDisplayUpdate = true;
		}

		/// <summary>
		/// Gives the view its mouse and keyboard input back and reads the data set again.
		/// </summary>
		public void EnableUI()
		{
			Enabled = true;
			SuspendDisplayUpdate = false;
		}

		/// <summary>
		/// Turns the cut order numbers on for the next render; the caller asks for that render.
		/// </summary>
		public void ShowCutOrderOnDelayed()
		{
			ShowCutOrder = true;
		}

		/// <summary>
		/// The entities on the given sheet whose bounds meet the part of the work plane the camera
		/// shows. Without a device every entity of the sheet is returned.
		/// </summary>
		public IEnumerable<ArtDataSet.Entity> SheetEntitiesInCameraView(int sheet)
		{
			Bounds view = null;
			if (m_pDevice != null && m_CurrentView != null)
			{
				Point[] corners = { new Point(0, 0), new Point(ClientSize.Width, 0), new Point(0, ClientSize.Height), new Point(ClientSize.Width, ClientSize.Height) };
				foreach (Point corner in corners)
				{
					DXVector3 p = UnProjectWorkPlane(corner);
					Bounds b = new Bounds(p.X, p.Y, p.Z, p.X, p.Y, p.Z);
					view = (view == null) ? b : view.Combine(b);
				}
			}
			List<ArtDataSet.Entity> entities = new List<ArtDataSet.Entity>();
			foreach (ArtDataSet.Entity entity in m_pdataSet.Entities)
			{
				if (entity.SheetNumber != sheet)
					continue;
				Bounds bounds = entity.Bounds;
				if (view == null || bounds == null || view.Intersects2D(bounds))
					entities.Add(entity);
			}
			return entities;
		}

		/// <summary>
		/// Plots an arc as chords short enough that they stay within the drawing tolerance of the
		/// current zoom. Z runs evenly from the arc's start height to its end height.
		/// </summary>
		private void AddArcToVBStandard(LineSegmentList glines, DArc2D arc, Color color, string layer, bool visible)
		{
			double tolerance = 0.37 * m_CurrentView.SelRectNodeScaleFactor * 0.001;
			IList<DLine2D> lines = Methods.ToLines(arc, tolerance, Math.PI / 2);
			List<DPoint2D> points = new List<DPoint2D>();
			points.Add(lines[0].P1);
			foreach (DLine2D line in lines)
				points.Add(line.P2);
			AddPolylineToVB(glines, points, arc.Z1, arc.Z2, color, layer, visible);
		}

		/// <summary>
		/// Plots a nearly straight arc from points along its chord, which stays accurate where the
		/// centre of the arc is far away. Enough points are taken that the chords stay within the
		/// drawing tolerance.
		/// </summary>
		private void AddArcToVBSmallBulge(LineSegmentList glines, DArc2D arc, Color color, string layer, bool visible)
		{
			double tolerance = 0.37 * m_CurrentView.SelRectNodeScaleFactor * 0.001;
			double sagitta = Math.Abs(arc.Bulge) * DPoint2D.Distance(arc.P1, arc.P2) / 2;
			int count = (int)Math.Min(64, Math.Max(3, Math.Ceiling(Math.Sqrt(sagitta / tolerance)) + 1));
			List<DPoint2D> points = new List<DPoint2D>();
			foreach (Vector2D v in DArc2D.SmallBulgePlotLowAccuracy(arc, count))
				points.Add(new DPoint2D(v.X, v.Y));
			AddPolylineToVB(glines, points, arc.Z1, arc.Z2, color, layer, visible);
		}

		private void AddPolylineToVB(LineSegmentList glines, List<DPoint2D> points, double z1, double z2, Color color, string layer, bool visible)
		{
			int n = points.Count - 1;
			for (int i = 0; i < n; i++)
			{
				float za = (float)(z1 + (z2 - z1) * i / n);
				float zb = (float)(z1 + (z2 - z1) * (i + 1) / n);
				LineSegment l = new LineSegment(VertexType.Absolute,
					new DXVector3((float)points[i].X, (float)points[i].Y, za),
					new DXVector3((float)points[i + 1].X, (float)points[i + 1].Y, zb),
					new DXVector3(), color);
				glines.Add(layer, l, visible);
			}
		}
	}
}

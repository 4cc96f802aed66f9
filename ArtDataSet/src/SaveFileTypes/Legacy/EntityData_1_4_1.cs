/*
 * Legacy record of one entity. A flag chooses whether the nested closed-shape record or the
 * open-contour record builds the object. The shared fields are then applied to it: segments, ID,
 * outside flag, sheet, offsets through SetValues, and layer. SaveDatabaseFormat_1_5_0 reads ID and
 * the containing-shape properties to place contained entities.
 */
using System;
using System.Collections;
using ArtGeometry;

namespace ArtDataSet.SaveFileTypes.Legacy
{
	[Serializable]
	internal class EntityData_1_4_1
	{
		#region Public Properties
		/// <summary>
		/// Meaningful only when HasContainingShape is true; it then holds the container's entity
		/// ID.
		/// </summary>
		public int ContainingShape
		{
			get
			{ return containingShape; }
		}
		public bool HasContainingShape
		{
			get
			{ return hasContainingShape; }
		}
		public int ID
		{
			get
			{ return id; }
		}
		#endregion
		#region Private Fields
		private ArrayList segments = new ArrayList();
		private bool isClosedShape;
		private int id;
		private bool isOutsideShape;
		private bool hasContainingShape;
		private int containingShape;
		private int sheetNumber;
		private double dx;
		private double dy;
		private double dz;
		private double dtheta;
		private string layer;
		private ClosedShapeData_1_4_1 closedShapeData;
		private OpenContourData_1_4_1 openContourData;
		#endregion
		public Entity RecreateEntity()
		{
			Entity entity;
			if (isClosedShape)
			{
				entity = closedShapeData.RecreateClosedShape();
			}
			else
			{
				entity = openContourData.RecreateOpenContour();
			}
			foreach (DSegment2D segment in segments)
			{
				entity.RawSegments.Add(segment);
			}
			entity.EntityID = this.id;
			entity.IsOutsideShape = this.isOutsideShape;
			entity.SheetNumber = this.sheetNumber;
			entity.SetValues(dx, dy, dz, dtheta);
			entity.Layer = this.layer;
			return entity;
		}
	}
}

/*
 * Serializable snapshot of one entity: a closed shape or an open contour, plus its id, outside
 * flag, sheet, layer, offsets and raw segments. The constructor flattens an Entity and stores its
 * containing shape as that shape's id. RecreateEntity builds a new entity from the type-specific
 * record and then reapplies the shared fields. The ID and containing-shape properties let the
 * database loader reattach children once their containers exist.
 */
using System;
using System.Collections;

using ArtGeometry;

namespace ArtDataSet.SaveFileTypes {

	[Serializable]
	internal class EntityData_1_5_1 {
		bool isClosedShape;
		int id;
		bool isOutsideShape;
		bool hasContainingShape;
		/// <summary>
		/// Set only when hasContainingShape is true; otherwise it stays at 0.
		/// </summary>
		int containingShape;
		int sheetNumber;

		double dx;
		double dy;
		double dz;
		double dtheta;

        string layer;
        #region Data Members
		ClosedShapeData_1_5_1 closedShapeData;
		OpenContourData_1_5_1 openContourData;

        #endregion
        ArrayList segments = new ArrayList();

        public int ContainingShape {
            get { return this.containingShape; }
        }

        public bool HasContainingShape {
            get { return this.hasContainingShape; }
        }

        public int ID {
            get { return id; }
        }

        public Entity RecreateEntity() {
            Entity newEntity;
            // The flag picks which of the two type-specific fields the constructor filled; the
            // other one is null.
            if (isClosedShape) {
                newEntity = closedShapeData.RecreateClosedShape();
            } else {
                newEntity = openContourData.RecreateOpenContour();
            }
            // Segments are appended after the type-specific rebuild. The id, flags, offsets and
            // layer are then assigned over whatever the rebuild produced.
            foreach (DSegment2D segment in segments) newEntity.RawSegments.Add(segment);
            newEntity.EntityID = id;
            newEntity.IsOutsideShape = isOutsideShape;
            newEntity.SheetNumber = sheetNumber;
            newEntity.SetValues(dx, dy, dz, dtheta);
            newEntity.Layer = layer;
            return newEntity;
        }

		public EntityData_1_5_1(Entity entity, ArrayList links) {
			this.id = entity.EntityID;
			this.isOutsideShape = entity.IsOutsideShape;
			this.hasContainingShape = (entity.OutsideShape != null);
			if (this.hasContainingShape) {
				this.containingShape = entity.OutsideShape.EntityID;
			}
			this.sheetNumber = entity.SheetNumber;
			this.dx = entity.DX;
			this.dy = entity.DY;
			this.dz = entity.DZ;
			this.dtheta = entity.DTheta;
            this.layer = entity.Layer;

			foreach(DSegment2D seg in entity.RawSegments) {
				segments.Add(seg);
			}

			if (entity is ClosedShape) {
				this.isClosedShape = true;
				this.closedShapeData = new ClosedShapeData_1_5_1((ClosedShape)entity, links);
			}
			else if (entity is OpenContour) {
				this.isClosedShape = false;
				this.openContourData = new OpenContourData_1_5_1((OpenContour)entity);
			}
			else {
				// An entity that is neither a ClosedShape nor an OpenContour cannot be stored in
				// this format.
				throw new  System.InvalidOperationException("Unrecognized member element");
			}
		}
        public EntityData_1_5_1() {}
	}
}

/*
 * Serializable snapshot of one entity in the 1.6.0 format, which adds complex shapes to closed
 * shapes and open contours. The constructor fills exactly one of the three type-specific fields.
 * RecreateEntity builds the entity from whichever field is non-null, then restores its id, outside
 * flag, sheet, offsets, layer and raw segments. The containing shape is saved only as an id, and
 * SaveDatabaseFormat_1_6_0 resolves it after rebuilding. SimpleTextData_1_6_0 also uses this class
 * for each letter shape, so records can nest.
 */
using System;
using System.Collections;

using ArtGeometry;

namespace ArtDataSet.SaveFileTypes {

	[Serializable]
	internal class EntityData_1_6_0 {
		private int id;
        private bool isOutsideShape;
        private bool hasContainingShape;
        /// <summary>
        /// Set only when hasContainingShape is true; 0 otherwise.
        /// </summary>
        private int containingShape;
        private int sheetNumber;

		private double dx;
		private double dy;
		private double dz;
		private double dtheta;

        private string layer;
        #region Data Members
        private ClosedShapeData_1_5_1 closedShapeData;
        private OpenContourData_1_5_1 openContourData;
        private ComplexShapeData_1_6_0 complexShapeData;

        #endregion
        private ArrayList segments = new ArrayList();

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
            // The fields are tested in the order closed, open, complex, and the first non-null one
            // decides the entity type.
            if (closedShapeData != null) {
                newEntity = closedShapeData.RecreateClosedShape();
            } else if (openContourData != null) {
                newEntity = openContourData.RecreateOpenContour();
            } else if (complexShapeData != null) {
                newEntity = complexShapeData.RecreateComplexShape();
            } else {
                // Hit when all three fields are null, as in an object built by the parameterless
                // constructor.
                throw new System.Runtime.Serialization.SerializationException("No entity type is supplied for entity id: " + id);
            }
            foreach (DSegment2D segment in segments) newEntity.RawSegments.Add(segment);
            newEntity.EntityID = id;
            newEntity.IsOutsideShape = isOutsideShape;
            newEntity.SheetNumber = sheetNumber;
            newEntity.SetValues(dx, dy, dz, dtheta);
            newEntity.Layer = layer;
            return newEntity;
        }

        public EntityData_1_6_0(Entity entity, ArrayList links) {
            id = entity.EntityID;
            isOutsideShape = entity.IsOutsideShape;
            hasContainingShape = (entity.OutsideShape != null);
            if (hasContainingShape) {
                containingShape = entity.OutsideShape.EntityID;
            }
            sheetNumber = entity.SheetNumber;
            dx = entity.DX;
            dy = entity.DY;
            dz = entity.DZ;
            dtheta = entity.DTheta;
            layer = entity.Layer;
            foreach (DSegment2D seg in entity.RawSegments) {
                segments.Add(seg);
            }
            if (entity is ClosedShape) {
                closedShapeData = new ClosedShapeData_1_5_1((ClosedShape)entity, links);
            } else if (entity is OpenContour) {
                openContourData = new OpenContourData_1_5_1((OpenContour)entity);
            } else if (entity is IComplexShape) {
                // Complex shapes receive the shared links list because it is passed on to their
                // nested letter records and tool path records.
                complexShapeData = new ComplexShapeData_1_6_0((IComplexShape)entity, links);
            } else {
                throw new  System.InvalidOperationException("Unrecognized member element");
            }
        }
        public EntityData_1_6_0() {}
	}
}

/*
 * Wraps a complex shape for saving. The constructor accepts only a SimpleText and stores it as
 * SimpleTextData_1_6_0, and RecreateComplexShape rebuilds the shape from that field.
 */
using System;
using System.Collections;

using ArtGeometry;

namespace ArtDataSet.SaveFileTypes {
    
    [Serializable]
    internal class ComplexShapeData_1_6_0 {
        #region Data Members
        SimpleTextData_1_6_0 simpleTextData;
        #endregion

        #region Serialization Support
        internal Entity RecreateComplexShape() {
            if (simpleTextData != null) {
                return simpleTextData.RecreateSimpleText();
            }
            // Reached when the field is null, as in an object made by the parameterless
            // constructor. During a load, UpdateDatabase wraps this SerializationException in an
            // InvalidOperationException.
            throw new System.Runtime.Serialization.SerializationException("No entity type is supplied for ComplexShape");
        }

        public ComplexShapeData_1_6_0(IComplexShape ics, ArrayList links) {
            SimpleText st = ics as SimpleText;
            if (st != null) {
                simpleTextData = new SimpleTextData_1_6_0(st, links);
                return;
            }
            throw new System.ArgumentException("Not a recognized IComplexShape", "ics");
        }

        public ComplexShapeData_1_6_0() { }
        #endregion
    }
}

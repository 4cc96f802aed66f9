/*
 * Saves and restores a SimpleText. Each letter shape is stored as an EntityData_1_6_0 record, each
 * raw text tool path as a ToolPathData_1_5_1 record, and the font, style and placement values as
 * plain fields. RecreateSimpleText builds a new SimpleText from these records and then sets its
 * TextToolPathNeedsUpdate flag.
 */
using System;
using System.Collections;
using ArtGeometry;

namespace ArtDataSet.SaveFileTypes {
    [Serializable]
    internal class SimpleTextData_1_6_0 {
        #region Data Members
        ArrayList letterShapes = new ArrayList();
        string strText = "";
        string strFont = "";
        int styleID;
        int length;
        double rotAngle;
        double obliqueAng;
        double baselineLength;
        double relativeXScale;
        double height;
        System.Drawing.FontStyle fontStyle;
        DPoint2D baseLocation;
        ArrayList rawTextToolPaths = new ArrayList();
        #endregion

        #region Serialization Support
        internal SimpleText RecreateSimpleText() {
            SimpleText newSimpleText = new SimpleText();
            // Letters pass through EntityData_1_6_0, so a letter can be any entity kind that
            // record handles, including another complex shape.
            foreach(EntityData_1_6_0 edata in letterShapes) {
                newSimpleText.LetterShapes.Add(edata.RecreateEntity());
            }
            newSimpleText.Text = strText;
            newSimpleText.FontName = strFont;
            newSimpleText.ArtCadStyleID = styleID;
            newSimpleText.Length = length;
            newSimpleText.Angle = rotAngle;
            newSimpleText.ObliqueAngle = obliqueAng;
            newSimpleText.BaselineLength = baselineLength;
            newSimpleText.RelativeXScale = relativeXScale;
            newSimpleText.Height = height;
            newSimpleText.FontStyle = fontStyle;
            newSimpleText.BaseLocation = baseLocation;
            foreach (ToolPathData_1_5_1 tpdata in rawTextToolPaths) {
                // Each restored tool path is cast to LinearToolPath, and any other kind throws
                // InvalidCastException.
                newSimpleText.RawTextToolPaths.Add((LinearToolPath)tpdata.RecreateToolPath());
            }
            newSimpleText.TextToolPathNeedsUpdate = true;
            return newSimpleText;
        }

        public SimpleTextData_1_6_0(SimpleText st, ArrayList links) {
            foreach(Entity e in st.LetterShapes) {
                // The letter records and the tool path records below all receive the caller's
                // links list.
                letterShapes.Add(new EntityData_1_6_0(e, links));
            }
            strText = st.Text;
            strFont = st.FontName;
            styleID = st.ArtCadStyleID;
            length = st.Length;
            rotAngle = st.Angle;
            obliqueAng = st.ObliqueAngle;
            baselineLength = st.BaselineLength;
            relativeXScale = st.RelativeXScale;
            height = st.Height;
            fontStyle = st.FontStyle;
            baseLocation = st.BaseLocation;
            foreach (ToolPath tp in st.RawTextToolPaths) {
                rawTextToolPaths.Add(new ToolPathData_1_5_1(tp, links));
            }
        }

        public SimpleTextData_1_6_0() {}
        #endregion
    }
}

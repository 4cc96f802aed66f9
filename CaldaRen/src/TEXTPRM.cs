/*
 * Text parameters grouped as one value: height, rotation, width factor, oblique, generation and
 * alignment codes, a second point, a style id and a hollow flag.
 */
using System;

namespace CaldaRen {
    #region STRUCTDEFS
    public struct TEXTPRM {
        public double Height;
        public double RotAngle;
        public double WidthFactor;
        public double Oblique;
        public int GenerationFlag;
        public int Justification;
        public int VertAlignment;
        public int Alignment;
        public double SecondX;
        public double SecondY;
        public Int64 idStyle;
        public bool bHollow;
    };
    #endregion
}

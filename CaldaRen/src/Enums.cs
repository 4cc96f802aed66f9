/*
 * Declares the kinds of SHX file and a code/length pair. The pair is not CLS-compliant because its
 * fields are ushort.
 */
using System;

namespace CaldaRen {
    public enum ShxType {
        Unknown,
        Shapes,
        UniFont,
        BigFont
    }

    #region TYPEDEFS
    [CLSCompliant(false)]
    public struct SHX_CODE {
        public ushort Code;
        public ushort Len;
    }
    #endregion
}

using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CaldaRen
{
    /// <summary>
    /// Mark [CLSCompliant (false)] to define a method correspondence to this class
    /// </summary>
    [CLSCompliant(false)]
    public sealed partial class Win32
    {
        /// <summary>
        /// Return int type.
        /// </summary>
        /// <param name="hwnd">Already generated window handle to operate..</param>
        /// <param name="msg">Sent message.</param>
        /// <param name="wParam">It is the message information that should be received.</param>
        /// <param name="lParam">This is reserved for the system only.</param>
        /// <returns> Normal 0.</returns>
        public delegate int WndProc(IntPtr hwnd, uint msg, uint wParam, int lParam);

        /// <summary>
        /// Index of the window procedure address for SetWindowLong.
        /// </summary>
        public const int GWL_WNDPROC = (-4);

        /// <summary>
        /// Maximum length of a font face name.
        /// </summary>
        public const int LF_FACESIZE = 32;

        /// <summary>
        /// Logical font structure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class LOGFONT
        {
            public const int LF_FACESIZE = 32;
            public int lfHeight = 0;
            public int lfWidth = 0;
            public int lfEscapement = 0;
            public int lfOrientation = 0;
            public int lfWeight = 0;
            public byte lfItalic = 0;
            public byte lfUnderline = 0;
            public byte lfStrikeOut = 0;
            public byte lfCharSet = 0;
            public byte lfOutPrecision = 0;
            public byte lfClipPrecision = 0;
            public byte lfQuality = 0;
            public byte lfPitchAndFamily = 0;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LF_FACESIZE)]
            public string lfFaceName = null;
        }

        /// <summary>
        /// This constant is used in GetGlyphOutline.
        /// </summary>
        public const uint GGO_METRICS = 0;

        /// <summary>
        /// This constant is used in GetGlyphOutline.
        /// </summary>
        public const uint GGO_BITMAP = 1;

        /// <summary>
        /// This constant is used in GetGlyphOutline.
        /// </summary>
        public const uint GGO_NATIVE = 2;

        /// <summary>
        /// This constant is used in GetGlyphOutline.
        /// </summary>
        public const uint GGO_BEZIER = 3;

        /// <summary>
        /// This constant is used in CreateFontIndirect.
        /// </summary>
        public const int FW_NORMAL = 400;

        /// <summary>
        /// This constant is used in CreateFontIndirect.
        /// </summary>
        public const int DEFAULT_CHARSET = 1;

        /// <summary>
        /// This constant is used in CreateFontIndirect.
        /// </summary>
        public const int OUT_TT_ONLY_PRECIS = 7;

        /// <summary>
        /// This constant is used in CreateFontIndirect.
        /// </summary>
        public const int CLIP_DEFAULT_PRECIS = 0;

        /// <summary>
        /// This constant is used in CreateFontIndirect.
        /// </summary>
        public const int DRAFT_QUALITY = 1;

        /// <summary>
        /// This constant is used in CreateFontIndirect.
        /// </summary>
        public const int DEFAULT_PITCH = 0;

        /// <summary>
        /// This constant is used in CreateFontIndirect.
        /// </summary>
        public const int FF_DONTCARE = 0;

        /// <summary>
        /// Error value returned by GDI functions such as GetGlyphOutline.
        /// </summary>
        public const uint GDI_ERROR = 0xFFFFFFFF;

        /// <summary>
        /// This constant is used in GetGlyphOutline.
        /// </summary>
        public const uint TT_PRIM_LINE = 1;

        /// <summary>
        /// This constant is used in GetGlyphOutline.
        /// </summary>
        public const uint TT_PRIM_QSPLINE = 2;

        /// <summary>
        /// This constant is used in GetGlyphOutline.
        /// </summary>
        public const uint TT_PRIM_CSPLINE = 3;

        /// <summary>
        /// Base size of a character.
        /// </summary>
        public const int CHAR_BASE_SIZE = 1000;

        /// <summary>
        /// Character size of VCF_CharSize.
        /// </summary>
        public const int VCF_CHAR_SIZE = 10000;

        /// <summary>
        /// Maximum value of the polyline in character information.
        /// </summary>
        public const int MAX_CHARPLINE = 200;

        /// <summary>
        /// Max.the number of vertexes.
        /// </summary>
        public const int MAX_CHARVER = 2000;

        /// <summary>
        /// Inverted enumeration display in the text.
        /// </summary>
        public const int TEXT_GEN_BACKWARD = 2;

        /// <summary>
        /// Upside-down display in the text.
        /// </summary>
        public const int TEXT_GEN_UPSIDEDOWN = 4;

        /// <summary>
        /// The subordinate respondent is unable to deal with processing.
        /// </summary>
        public const int Compliant = 23;

        /// <summary>
        /// Point in fixed-point coordinates.
        /// </summary>
        public struct POINTFX
        {
            /// <summary>
            /// X-coordinate position.
            /// </summary>
            [MarshalAs(UnmanagedType.Struct)]
            public FIXED x;

            /// <summary>
            /// Y-coordinate position.
            /// </summary>
            [MarshalAs(UnmanagedType.Struct)]
            public FIXED y;
        }

        /// <summary>
        /// Fixed-point number.
        /// </summary>
        public struct FIXED
        {
            /// <summary>
            /// fract.
            /// </summary>
            public ushort fract;

            /// <summary>
            /// value.
            /// </summary>
            public short value;
        }

        /// <summary>
        /// Header of a glyph outline contour.
        /// </summary>
        public struct TTPOLYGONHEADER
        {
            public uint cb;
            public uint dwType;

            /// <summary>
            /// Starting point of the contour.
            /// </summary>
            [MarshalAs(UnmanagedType.Struct)]
            public POINTFX pfxStart;
        }

        /// <summary>
        /// Header of a glyph outline curve.
        /// </summary>
        public struct TTPOLYCURVEHEADER
        {
            public ushort wType;
            public ushort cpfx;
        }

        /// <summary>
        /// Glyph outline curve.
        /// </summary>
        public struct TTPOLYCURVE
        {
            public ushort wType;
            public ushort cpfx;
            public IntPtr apfx;
        }

        /// <summary>
        /// Glyph metrics.
        /// </summary>
        public struct GLYPHMETRICS
        {
            public uint gmBlackBoxX;
            public uint gmBlackBoxY;

            /// <summary>
            /// Origin of the glyph.
            /// </summary>
            [MarshalAs(UnmanagedType.Struct)]
            public POINT gmptGlyphOrigin;
            public short gmCellIncX;
            public short gmCellIncY;
        }

        /// <summary>
        /// Point structure.
        /// </summary>
        public struct POINT
        {
            public int x;
            public int y;
        }

        /// <summary>
        /// Transformation matrix.
        /// </summary>
        public struct MAT2
        {
            /// <summary>
            /// Matrix 1.
            /// </summary>
            [MarshalAs(UnmanagedType.Struct)]
            public FIXED eM11;

            /// <summary>
            /// Matrix 2.
            /// </summary>
            [MarshalAs(UnmanagedType.Struct)]
            public FIXED eM12;

            /// <summary>
            /// Matrix 3.
            /// </summary>
            [MarshalAs(UnmanagedType.Struct)]
            public FIXED eM21;

            /// <summary>
            /// Matrix 4.
            /// </summary>
            [MarshalAs(UnmanagedType.Struct)]
            public FIXED eM22;
        }

        /// <summary>
        /// Vertex of a character outline.
        /// </summary>
        public struct VCF_POINT
        {
            public double x;
            public double y;
            public Byte bFix;
        }

        /// <summary>
        /// Character outline data.
        /// </summary>
        public struct VCF_CHAR
        {
            public char CharCode;
            public double W1;
            public double W2;
            public double H;
            public byte nPL;
            public byte NameLen;
            public ushort[] plineSizes;
            public VCF_POINT[] ver;
        }

        /// <summary>
        /// Character data buffer.
        /// </summary>
        public struct VCF_CHARBUF
        {
            public uint size;
            public IntPtr buf;
        }

        /// <summary>
        /// Range of Unicode characters.
        /// </summary>
        public struct WCRANGE
        {
            public char wcLow;
            public ushort cGlyphs;
        }

        /// <summary>
        /// Set of glyphs supported by a font.
        /// </summary>
        public struct GLYPHSET
        {
            public uint cbThis;
            public uint flAccel;
            public uint cGlyphsSupported;
            public uint cRanges;
            public IntPtr ranges;
        }

        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        private static extern IntPtr SetWindowLong32(IntPtr hwnd, int nIndex, IntPtr dwNewLong);

        [DllImport("user32.dll", EntryPoint = "SetWindowLongPtr")]
        private static extern IntPtr SetWindowLongPtr64(IntPtr hwnd, int nIndex, IntPtr dwNewLong);

        public static IntPtr SetWindowLong(IntPtr hwnd, int nIndex, IntPtr dwNewLong)
        {
            return IntPtr.Size == 8
                ? SetWindowLongPtr64(hwnd, nIndex, dwNewLong)
                : SetWindowLong32(hwnd, nIndex, dwNewLong);
        }

        [DllImport("user32.dll", EntryPoint = "CallWindowProc")]
        public static extern int CallWindowProc(IntPtr lpPrevWndFunc, IntPtr hwnd, uint msg, uint wParam, int lParam);

        [DllImport("user32.dll", EntryPoint = "DefWindowProc")]
        public static extern int DefWindowProc(IntPtr hwnd, uint msg, uint wParam, int lParam);

        [DllImport("user32.dll", EntryPoint = "GetMessagePos")]
        public static extern uint GetMessagePos();

        public static System.Drawing.Point LParamToPoint(int lParam)
        {
            uint dw = (uint)lParam;
            return new System.Drawing.Point((int)dw & 0xFFFF, (int)((dw & 0xFFFF0000) >> 16));
        }

        public const uint WM_CHAR = 0x0102;

        /// <summary>
        /// The print message.
        /// </summary>
        public const uint WM_PRINT = 0x0317;

        /// <summary>
        /// The paint message.
        /// </summary>
        public const uint WM_PAINT = 0x000F;

        /// <summary>
        /// The erase background message.
        /// </summary>
        public const uint WM_ERASEBKGND = 0x0014;

        /// <summary>
        /// The key down message.
        /// </summary>
        public const uint WM_KEYDOWN = 0x0100;

        /// <summary>
        /// The key up message.
        /// </summary>
        public const uint WM_KEYUP = 0x0101;

        /// <summary>
        /// The mouse move message.
        /// </summary>
        public const uint WM_MOUSEMOVE = 0x200;

        /// <summary>
        /// The mouse left button down message.
        /// </summary>
        public const uint WM_LBUTTONDOWN = 0x201;

        /// <summary>
        /// The mouse left button up message.
        /// </summary>
        public const uint WM_LBUTTONUP = 0x202;

        /// <summary>
        /// The notify message.
        /// </summary>
        public const uint WM_NOTIFY = 0x004E;

        [DllImport("user32.dll", EntryPoint = "BeginPaint")]
        public static extern IntPtr BeginPaint(IntPtr hwnd, ref PAINTSTRUCT ps);

        [DllImport("user32.dll", EntryPoint = "EndPaint")]
        public static extern Boolean EndPaint(IntPtr hwnd, ref PAINTSTRUCT ps);

        [DllImport("user32.dll", EntryPoint = "GetDC")]
        public static extern IntPtr GetDC(IntPtr hwnd);

        [DllImport("user32.dll", EntryPoint = "ReleaseDC")]
        public static extern Boolean ReleaseDC(IntPtr hwnd, IntPtr hdc);

        [DllImport("user32.dll", EntryPoint = "ShowScrollBar")]
        public static extern Boolean ShowScrollBar(IntPtr hWnd, int wBar, Boolean bShow);

        public struct PAINTSTRUCT
        {
            public IntPtr hdc;

            public Boolean fErase;

            public System.Drawing.Rectangle rcPaint;

            public Boolean fRestore;

            public Boolean fIncUpdate;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] rgbReserved;
        }

        /// <summary>
        /// Key stroke information to use at keydown.
        /// </summary>
        public const uint VK_SPACE = 0x20;

        /// <summary>
        /// Key stroke information to use at keydown.
        /// </summary>
        public const uint VK_RETURN = 0x0D;

        /// <summary>
        /// Flag used in mouse_event.
        /// </summary>
        public const uint MOUSEEVENTF_LEFTDOWN = 0x0002;

        /// <summary>
        /// Flag used in mouse_event.
        /// </summary>
        public const uint MOUSEEVENTF_LEFTUP = 0x0004;

        /// <summary>
        /// Flag used in mouse_event.
        /// </summary>
        public const uint MOUSEEVENTF_MIDDLEDOWN = 0x0020;

        /// <summary>
        /// Flag used in mouse_event.
        /// </summary>
        public const uint MOUSEEVENTF_MIDDLEUP = 0x0040;

        /// <summary>
        /// Flag used in mouse_event.
        /// </summary>
        public const uint MOUSEEVENTF_MOVE = 0x0001;

        /// <summary>
        /// Flag used in mouse_event.
        /// </summary>
        public const uint MOUSEEVENTF_ABSOLUTE = 0x8000;

        /// <summary>
        /// Flag used in mouse_event.
        /// </summary>
        public const uint MOUSEEVENTF_RIGHTDOWN = 0x0008;

        /// <summary>
        /// Flag used in mouse_event.
        /// </summary>
        public const uint MOUSEEVENTF_RIGHTUP = 0x0010;

        [DllImport("user32.dll")]
        public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint dwData, IntPtr dwExtraInfo);

        /// <summary>
        /// Structure of the Unicode range.
        /// </summary>
        public struct UNICODERANGE
        {
            // Unicode low data attribute.
            public char cFrom;

            // Unicode high data attribute.
            public char cTo;
        }

        public struct VCF_INDEX
        {
            public ushort CharCode;
            public uint Offset;
        }

        /// <summary>
        /// Structure of the data that should be displayed
        /// </summary>
        /// <remarks>
        /// In the case of the subsets that contain less than twenty character This structure named gUSubSet is initialized.
        /// In the case of the subsets that contain twenty or character or more Character subsets are divided into twenty table.
        /// </remarks>
        public struct USUBSET
        {
            /// <summary>
            /// Character subset starting position.
            /// </summary>
            public uint Start;

            /// <summary>
            /// Character subset end position..
            /// </summary>
            public uint End;

            /// <summary>
            /// If the subset was used or not...
            /// </summary>
            public uint Used;

            /// <summary>
            /// Character subset Name.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]
            public char[] szDesc;

            /// <summary>
            /// Constructor of the structure of the character subset.
            /// </summary>
            /// <param name="start">Starting position..</param>
            /// <param name="end">End position.</param>
            /// <param name="used">Whether the subset was used or not.</param>
            /// <param name="szdesc">Character subset Name.</param>
            public USUBSET(uint start, uint end, uint used, string szdesc)
            {
                Start = start;
                End = end;
                Used = used;
                szDesc = szdesc.ToCharArray();
            }
        }

        /// <summary>
        /// Number.of subsets in the array
        /// </summary>
        public const uint gnUSubSets = 101;

        /// <summary>
        /// List of character subsets.
        /// </summary>
        /// <remarks>
        /// This is based on the hierarchy of Unicode.org data.
        /// </remarks>
        public static USUBSET[] gUSubSet = {
            new USUBSET(0x0000,  0x007F,  0, "Basic Latin"),
            new USUBSET(0x0080,  0x00FF,  0, "Latin-1 Supplement"),
            new USUBSET(0x0100, 0x017F,  0, "Latin Extended-A"),
            new USUBSET(0x0180,  0x024F,  0, "Latin Extended-B"),
            new USUBSET(0x0250,  0x02AF,  0, "IPA Extensions"),
            new USUBSET(0x02B0,  0x02FF,  0, "Spacing Modifier Letters"),
            new USUBSET(0x0300,  0x036F,  0, "Combining Diacritical"),
            new USUBSET(0x0370,  0x03FF,  0, "Greek"),
            new USUBSET(0x0400,  0x04FF,  0, "Cyrillic"),
            new USUBSET(0x0500,  0x052F,  0, "Reserve"),
            new USUBSET(0x0530,  0x058F,  0, "Armenian"),
            new USUBSET(0x0590,  0x05FF,  0, "Hebrew"),
            new USUBSET(0x0600,  0x06FF,  0, "Arabic"),
            new USUBSET(0x0700,  0x074F,  0, "Syriac"),
            new USUBSET(0x0780,  0x07BF,  0, "Thaana"),
            new USUBSET(0x07C0,  0x08FF,  0, "Reserve"),
            new USUBSET(0x0900,  0x097F,  0, "Devanagari"),
            new USUBSET(0x0980,  0x09FF,  0, "Bengali"),
            new USUBSET(0x0A00,  0x0A7F,  0, "Gurmukhi"),
            new USUBSET(0x0A80,  0x0AFF,  0, "Gujarati"),
            new USUBSET(0x0B00,  0x0B7F,  0, "Oriya"),
            new USUBSET(0x0B80,  0x0BFF,  0, "Tamil"),
            new USUBSET(0x0C00,  0x0C7F,  0, "Telugu"),
            new USUBSET(0x0C80,  0x0CFF,  0, "Kannada"),
            new USUBSET(0x0D00,  0x0D7F,  0, "Malayalam"),
            new USUBSET(0x0D80,  0x0DFF,  0, "Sinhala"),
            new USUBSET(0x0E00,  0x0E7F,  0, "Thai"),
            new USUBSET(0x0E80,  0x0EFF,  0, "Lao"),
            new USUBSET(0x0F00,  0x0FFF,  0, "Tibetan"),
            new USUBSET(0x1000,  0x109F,  0, "Myanmar"),
            new USUBSET(0x10A0,  0x10FF,  0, "Georgian"),
            new USUBSET(0x1100,  0x11FF,  0, "Hangul Jamo"),
            new USUBSET(0x1200,  0x137F,  0, "Ethiopic"),
            new USUBSET(0x1380,  0x139F,  0, "Reserve"),
            new USUBSET(0x13A0,  0x13FF,  0, "Cherokee"),
            new USUBSET(0x1400,  0x167F,  0, "Unified Canadian Aboriginal Syllabics"),
            new USUBSET(0x1680,  0x169F,  0, "Ogham"),
            new USUBSET(0x16A0,  0x16FF,  0, "Runic"),
            new USUBSET(0x1700,  0x177F,  0, "Reserve"),
            new USUBSET(0x1780,  0x17FF,  0, "Khmer"),
            new USUBSET(0x1800,  0x18AF,  0, "Mongolian"),
            new USUBSET(0x18B0,  0x1DFF,  0, "Reserve"),
            new USUBSET(0x1E00,  0x1EFF,  0, "Latin Extended Additional"),
            new USUBSET(0x1F00,  0x1FFF,  0, "Greek Extended"),
            new USUBSET(0x2000,  0x206F,  0, "General Punctuation"),
            new USUBSET(0x2070,  0x209F,  0, "Subscripts and Superscripts"),
            new USUBSET(0x20A0,  0x20CF,  0, "Currency Symbols"),
            new USUBSET(0x20D0,  0x20FF,  0, "Combining Diacritical Marks for Symbols"),
            new USUBSET(0x2100,  0x214F,  0, "Letterlike Symbols"),
            new USUBSET(0x2150,  0x218F,  0, "Number Forms"),
            new USUBSET(0x2190,  0x21FF,  0, "Arrows"),
            new USUBSET(0x2200,  0x22FF,  0, "Mathematical"),
            new USUBSET(0x2300,  0x23FF,  0, "Miscellaneous"),
            new USUBSET(0x2400,  0x243F,  0, "Control Pictures"),
            new USUBSET(0x2440,  0x245F,  0, "Optical Character Recognition"),
            new USUBSET(0x2460,  0x24FF,  0, "Enclosed Alphanumerics"),
            new USUBSET(0x2500,  0x257F,  0, "Box Drawing"),
            new USUBSET(0x2580,  0x259F,  0, "Block Elements"),
            new USUBSET(0x25A0,  0x25FF,  0, "Geometric Shapes"),
            new USUBSET(0x2600,  0x26FF,  0, "Miscellaneous Symbols"),
            new USUBSET(0x2700,  0x27BF,  0, "Dingbats"),
            new USUBSET(0x27C0,  0x27FF,  0, "Reserve"),
            new USUBSET(0x2800,  0x28FF,  0, "Braille Patterns"),
            new USUBSET(0x2900,  0x2E7F,  0, "Reserve"),
            new USUBSET(0x2E80,  0x2EFF,  0, "CJK Radicals Supplement"),
            new USUBSET(0x2F00,  0x2FDF,  0, "Kangxi Radicals"),
            new USUBSET(0x2FE0,  0x2FEF,  0, "Reserve"),
            new USUBSET(0x2FF0,  0x2FFF,  0, "Ideographic Description Characters"),
            new USUBSET(0x3000,  0x303F,  0, "CJK Symbols and Punctuation"),
            new USUBSET(0x3040,  0x309F,  0, "Hiragana"),
            new USUBSET(0x30A0,  0x30FF,  0, "Katakana"),
            new USUBSET(0x3100,  0x312F,  0, "Bopomofo"),
            new USUBSET(0x3130,  0x318F,  0, "Hangul Compatibility Jamo"),
            new USUBSET(0x3190,  0x319F,  0, "Kanbun"),
            new USUBSET(0x31A0,  0x31BF,  0, "Bopomofo Extended"),
            new USUBSET(0x31C0,  0x31FF,  0, "Reserve"),
            new USUBSET(0x3200,  0x32FF,  0, "Enclosed CJK Letters and Months"),
            new USUBSET(0x3300,  0x33FF,  0, "CJK Compatibility"),
            new USUBSET(0x3400,  0x4DB5,  0, "CJK Unified Ideographs Extension A"),
            new USUBSET(0x4DB6,  0x4DFF,  0, "Reserve"),
            new USUBSET(0x4E00,  0x9FFF,  0, "CJK Unified Ideographs"),
            new USUBSET(0xA000,  0xA48F,  0, "Yi Syllables"),
            new USUBSET(0xA490,  0xA4CF,  0, "Yi Radicals"),
            new USUBSET(0xA4D0,  0xABFF,  0, "Reserve"),
            new USUBSET(0xAC00,  0xD7A3,  0, "Hangul Syllables"),
            new USUBSET(0xD7A4,  0xD7FF,  0, "Reserve"),
            new USUBSET(0xD800,  0xDB7F,  0, "High Surrogates"),
            new USUBSET(0xDB80,  0xDBFF,  0, "High Private Use Surrogates"),
            new USUBSET(0xDC00,  0xDFFF,  0, "Low Surrogates"),
            new USUBSET(0xE000,  0xF8FF,  0, "Private Use Area"),
            new USUBSET(0xF900,  0xFAFF,  0, "CJK Compatibility Ideographs"),
            new USUBSET(0xFB00,  0xFB4F,  0, "Alphabetic Presentation Forms"),
            new USUBSET(0xFB50,  0xFDFF,  0, "Arabic Presentation Forms-A"),
            new USUBSET(0xFE00,  0xFE1F,  0, "Reserve"),
            new USUBSET(0xFE20,  0xFE2F,  0, "Combining Half Marks"),
            new USUBSET(0xFE30,  0xFE4F,  0, "CJK Compatibility Forms"),
            new USUBSET(0xFE50,  0xFE6F,  0, "Small Form Variants"),
            new USUBSET(0xFE70,  0xFEFE,  0, "Arabic Presentation Forms-B"),
            new USUBSET(0xFEFF,  0xFEFF,  0, "Zero Width No-break Space"),
            new USUBSET(0xFF00,  0xFFEF,  0, "Halfwidth and Fullwidth Forms"),
            new USUBSET(0xFFF0,  0xFFFD,  0, "Specials")
        };
    }
}

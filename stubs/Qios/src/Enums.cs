// Stand-in for the enumerations of Qios DevSuite (Qios.DevSuite.Components) that the callers use.
using System;

namespace Qios.DevSuite.Components
{
    public enum QTristateBool { Undefined, True, False }

    public enum QPartAlignment { Near, Center, Centered, Far, FarPrimary }

    public enum QPartDirection { Horizontal, Vertical, TopDown }

    [Flags]
    public enum QImageAlign { None = 0, TopLeft = 1, Center = 2, Client = 4, Stretch = 8, ClusterInTopRight = 16 }

    public enum QDrawTextOptions { None, PathEllipsis }

    public enum QCompositeActivationType { None, Code, MouseDown, MouseUp, Keyboard }

    public enum QCommandDirections { None, Down, Up, Left, Right }

    public enum QRelativePositions { None, Bottom, Top, Left, Right }

    public enum QHotkeyVisibilityType { Hide, Show }

    public enum QFontScope { Inherited, CompositeItems }

    public enum QContentOrientation { Left, Right }

    public enum QCompositeScrollVisibility { None, Visible }

    public enum QCompositeScrollType { Item, Pixel }

    public enum QColorSchemeScope { Local, Derived }

    public enum QCompositeMenuItemContentType { Text, IconWithText }

    public enum QCommandUserRightBehavior { None, Disable, Hide }

    public enum QTabButtonDockStyle { Left, Right }

    public enum QTabPageCloseBehavior { None, Hide }

    public enum QShortcutScope { None, Control, Form }
}

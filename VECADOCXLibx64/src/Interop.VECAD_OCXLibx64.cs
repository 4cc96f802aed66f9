/*
 * Declares the managed form of a COM control's outgoing event interface. _DVecadEvents lists 52
 * notifications, each tied to a fixed DispId, and an object that implements it receives them once
 * it is registered with the control's connection point. The delegates after it give one handler
 * signature per notification, named _DVecadEvents_ followed by the method name and EventHandler,
 * with the same parameters, so managed code can hold and combine handlers as ordinary delegates.
 * Data flows from the control into a handler, and the only way back is through ref parameters,
 * whose final values the COM caller sees once the call returns. Nothing here holds state or logic;
 * all behavior lives in the control and in the handlers.
 */
namespace VECAD_OCXLibx64
{
    
    
    /// <summary>
    /// ComImport marks the interface as defined by COM, so the runtime takes its identity from the
    /// Guid below rather than from the managed name. The GUID must match the event interface IID in
    /// the control's type library. If it differs, looking up the connection point or advising a
    /// sink fails, and no event is delivered.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("3DC7F2F7-A03E-48ED-98EA-00D1CA66549E")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DVecadEvents
    {
        
        /// <summary>
        /// DispIds run densely from 1 to 52 with no repeats. Moving declarations around is
        /// harmless, but changing a number sends the control's call to a different method or to
        /// none.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        void Regen(int Step, int Percent, int Counter);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        void LoadSave(int Mode, int Step, int Percent);
        
        /// <summary>
        /// hDrawDC arrives as a 32-bit int here and in DrawImage, while PolyFill declares it uint.
        /// Code that passes this value to a shared helper must convert between the two types
        /// explicitly.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        void Paint(int hDrawDC, int Mode, int WinWidth, int WinHeight, double DwgLeft, double DwgBottom, double DwgRight, double DwgTop, double Scale);
        
        /// <summary>
        /// All nine arguments are passed by value, so the handler can read them but cannot send
        /// anything back to the control through this call.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(4)]
        void Distance(int Step, double SumDist, double Dist, double x1, double y1, double z1, double x2, double y2, double z2);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(5)]
        void Area(int Step, double AreaLast, double AreaTotal);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(6)]
        void DrawImage(int hDrawDC, int WinLeft, int WinTop, int WinRight, int WinBottom, int ImgID, int ImgLeft, int ImgBottom, int ImgWidth, int ImgHeight);
        
        /// <summary>
        /// FileName is marshalled from a BSTR into a managed string. The three ints are passed by
        /// reference, so any value the handler writes into pFileHdr, pInfo or pBits is returned to
        /// the caller after the method exits.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(7)]
        void SaveDib([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName, ref int pFileHdr, ref int pInfo, ref int pBits);
        
        /// <summary>
        /// Has no parameters, so the handler learns only that the event happened.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(8)]
        void SelCodepage();
        
        /// <summary>
        /// bBigFont is an int, not a bool. The declaration does not restrict it to 0 and 1, so
        /// handlers should not assume a fixed set of values.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(9)]
        void FontReplace([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string FontName, int bBigFont);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(10)]
        void Prompt([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Text);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(11)]
        void SelPage([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string PageName);
        
        /// <summary>
        /// MouseMove, MouseDown, MouseUp and MouseDblClk share one parameter list of four ints
        /// followed by three doubles. A single method body can serve all four events, and only the
        /// DispId tells them apart.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(12)]
        void MouseMove(int Button, int Flags, int Xwin, int Ywin, double Xdwg, double Ydwg, double Zdwg);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(13)]
        void MouseDown(int Button, int Flags, int Xwin, int Ywin, double Xdwg, double Ydwg, double Zdwg);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(14)]
        void MouseUp(int Button, int Flags, int Xwin, int Ywin, double Xdwg, double Ydwg, double Zdwg);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(15)]
        void KeyDown(int VirtKey, int Flags, int bCtrl, int bShift);
        
        /// <summary>
        /// ComAliasName only records that the type library calls this type LONG_PTR and does not
        /// change marshalling. The handle arrives as a 64-bit long, so a value such as
        /// 0x1_0000_0000 survives intact.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(16)]
        void EntChange([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(17)]
        void EntCreate([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(18)]
        void Execute(int Command);
        
        /// <summary>
        /// pDX, pDY and pDZ are by reference. Whatever the handler leaves in them when it returns
        /// is what the control receives, and leaving them untouched returns the values that came
        /// in. GripMove has the same shape.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(19)]
        void GripDrag([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt, int iGrip, ref double pDX, ref double pDY, ref double pDZ);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(20)]
        void GripMove([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt, int iGrip, ref double pDX, ref double pDY, ref double pDZ);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(21)]
        void CmdStart(int Command, int nSteps);
        
        /// <summary>
        /// pX, pY and pZ come in by reference, so the handler can replace the point before the
        /// control continues with it.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(22)]
        void CmdLBDown(int Command, int Step, ref double pX, ref double pY, ref double pZ);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(23)]
        void CmdFinish(int Command);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(24)]
        void EntSelect([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt, int bSelect, int bFinal);
        
        /// <summary>
        /// DispId 25 sits apart from the other mouse events (12 to 14). Its parameter list is still
        /// identical to theirs.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(25)]
        void MouseDblClk(int Button, int Flags, int Xwin, int Ywin, double Xdwg, double Ydwg, double Zdwg);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(26)]
        void View(int WinWidth, int WinHeight, double DwgLeft, double DwgBottom, double DwgRight, double DwgTop, double Scale);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(27)]
        void Engrave(int Stage, double Percent, double x1, double y1, double x2, double y2);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(28)]
        void EntErase([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(29)]
        void EntMove([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt, ref double pDX, ref double pDY, ref double pDZ);
        
        /// <summary>
        /// The handle is the only argument and there is no return value or ref parameter. Anything
        /// the handler computes cannot come back to the control through this call. CEntGetProps and
        /// CEntDisplay have the same shape.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(30)]
        void CEntGetName([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(31)]
        void CEntGetProps([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt);
        
        /// <summary>
        /// PropId selects which property the string applies to. szValue arrives as a managed string
        /// converted from a BSTR.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(32)]
        void CEntPutProp([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt, int PropId, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string szValue);
        
        /// <summary>
        /// All six extent values are passed by reference, so the handler can fill in minimum and
        /// maximum coordinates for the entity that the control reads after the call.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(33)]
        void CEntGetExts([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt, ref double pXmin, ref double pYmin, ref double pZmin, ref double pXmax, ref double pYmax, ref double pZmax);
        
        /// <summary>
        /// pNum is an int by reference. The handler writes the grip count into it, and the control
        /// receives that count when the method returns.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(34)]
        void CEntNumGrips([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt, ref int pNum);
        
        /// <summary>
        /// iGrip picks the grip, and the handler writes that grip's coordinates into pX, pY and pZ
        /// by reference.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(35)]
        void CEntGetGrip([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt, int iGrip, ref double pX, ref double pY, ref double pZ);
        
        /// <summary>
        /// DX, DY and DZ are by value here, unlike GripDrag and GripMove. The handler receives the
        /// offsets but cannot change them.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(36)]
        void CEntMoveGrip([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt, int iGrip, double DX, double DY, double DZ);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(37)]
        void CEntMove([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt, double DX, double DY, double DZ);
        
        /// <summary>
        /// Angle and the centre x0, y0, z0 are doubles, and Plane is an int. The declaration fixes
        /// no unit for Angle and no range for Plane.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(38)]
        void CEntRotate([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt, double x0, double y0, double z0, double Angle, int Plane);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(39)]
        void CEntScale([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt, double x0, double y0, double z0, double ScaleX, double ScaleY, double ScaleZ);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(40)]
        void CEntMirror([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt, double A1, double B1, int Plane);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(41)]
        void CEntDisplay([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(42)]
        void EntLoad([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt);
        
        /// <summary>
        /// Both handles are 32-bit ints, while the other entity events take a 64-bit long.
        /// Comparing these with an hEnt from another event needs an explicit cast, because long
        /// does not convert implicitly to int.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(43)]
        void EntCopy(int hEntNew, int hEntSrc);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(44)]
        void CCmdExecute(int IdCommand);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(45)]
        void CCmdMouseMove(int IdCommand, int nPoints, double X, double Y, double Z);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(46)]
        void LevelProgress(int hRPlan, int Step, int Percent);
        
        /// <summary>
        /// pXdwg, pYdwg and pZdwg come in by reference, so a handler can move the point it is
        /// given. The adjusted coordinates go back to the control, and Delta is only an input.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(47)]
        void MouseSnap(double Delta, ref double pXdwg, ref double pYdwg, ref double pZdwg);
        
        /// <summary>
        /// pPoints and pPolyCounts are 64-bit values passed by reference, alongside a separate
        /// nCount. hDrawDC is uint, unlike the int used by Paint and DrawImage.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(48)]
        void PolyFill([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt, uint hDrawDC, [global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] ref long pPoints, [global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] ref long pPolyCounts, int nCount, int Color, int bSelect);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(49)]
        void EntRotate([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt, double Xcen, double Ycen, double Zcen, double Angle);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(50)]
        void EntScale([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt, double Xcen, double Ycen, double Zcen, double ScaleX, double ScaleY, double ScaleZ);
        
        /// <summary>
        /// Delta is a signed int, so its sign survives marshalling and a handler can tell a
        /// negative amount from a positive one.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(51)]
        void MouseWheel(int Flags, int Delta);
        
        /// <summary>
        /// DispId 52 is the highest in the interface. A new event from the control needs its own
        /// unused DispId added here, or calls with that id find no member.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(52)]
        void BlockCreate([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hBlock);
    }
    
    /// <summary>
    /// ComVisible(false) keeps each delegate type out of what the assembly exposes to COM. Every
    /// delegate below copies the parameter list and attributes of the interface method with the
    /// matching name, so it can hold a method written for that event.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_EngraveEventHandler(int Stage, double Percent, double x1, double y1, double x2, double y2);
    
    /// <summary>
    /// The ref parameters carry over. A handler invoked through this delegate can change the
    /// coordinates, and the caller of the delegate sees the new values.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_MouseSnapEventHandler(double Delta, ref double pXdwg, ref double pYdwg, ref double pZdwg);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_EntRotateEventHandler([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt, double Xcen, double Ycen, double Zcen, double Angle);
    
    /// <summary>
    /// Keeps the BStr attribute so its signature stays identical to CEntPutProp in the interface.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_CEntPutPropEventHandler([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt, int PropId, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string szValue);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_MouseWheelEventHandler(int Flags, int Delta);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_AreaEventHandler(int Step, double AreaLast, double AreaTotal);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_CEntScaleEventHandler([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt, double x0, double y0, double z0, double ScaleX, double ScaleY, double ScaleZ);
    
    /// <summary>
    /// Uses the same long LONG_PTR handle as the interface method, so one method can be bound both
    /// here and as that interface member.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_EntChangeEventHandler([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_CEntMirrorEventHandler([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt, double A1, double B1, int Plane);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_LevelProgressEventHandler(int hRPlan, int Step, int Percent);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_EntSelectEventHandler([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt, int bSelect, int bFinal);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_EntScaleEventHandler([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt, double Xcen, double Ycen, double Zcen, double ScaleX, double ScaleY, double ScaleZ);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_KeyDownEventHandler(int VirtKey, int Flags, int bCtrl, int bShift);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_CCmdExecuteEventHandler(int IdCommand);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_CEntMoveGripEventHandler([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt, int iGrip, double DX, double DY, double DZ);
    
    /// <summary>
    /// Six ref doubles, matching CEntGetExts. The caller reads the extents from its own variables
    /// after invoking the delegate.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_CEntGetExtsEventHandler([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt, ref double pXmin, ref double pYmin, ref double pZmin, ref double pXmax, ref double pYmax, ref double pZmax);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_MouseDblClkEventHandler(int Button, int Flags, int Xwin, int Ywin, double Xdwg, double Ydwg, double Zdwg);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_MouseMoveEventHandler(int Button, int Flags, int Xwin, int Ywin, double Xdwg, double Ydwg, double Zdwg);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_CEntRotateEventHandler([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt, double x0, double y0, double z0, double Angle, int Plane);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_CCmdMouseMoveEventHandler(int IdCommand, int nPoints, double X, double Y, double Z);
    
    /// <summary>
    /// pDX, pDY and pDZ are by reference, like the interface method. When several handlers are
    /// combined into one delegate, each runs in turn on the same variables, so a later handler sees
    /// values written by an earlier one.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_GripDragEventHandler([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt, int iGrip, ref double pDX, ref double pDY, ref double pDZ);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_CmdFinishEventHandler(int Command);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_CEntGetPropsEventHandler([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_GripMoveEventHandler([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt, int iGrip, ref double pDX, ref double pDY, ref double pDZ);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_EntMoveEventHandler([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt, ref double pDX, ref double pDY, ref double pDZ);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_CEntMoveEventHandler([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt, double DX, double DY, double DZ);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_CEntDisplayEventHandler([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_CmdStartEventHandler(int Command, int nSteps);
    
    /// <summary>
    /// pNum is by reference, so the caller's variable ends up holding whatever the last invoked
    /// handler wrote.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_CEntNumGripsEventHandler([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt, ref int pNum);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_MouseDownEventHandler(int Button, int Flags, int Xwin, int Ywin, double Xdwg, double Ydwg, double Zdwg);
    
    /// <summary>
    /// The point arguments are by reference, as in CmdLBDown, so a handler can replace the point
    /// before the caller reads it back.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_CmdLBDownEventHandler(int Command, int Step, ref double pX, ref double pY, ref double pZ);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_FontReplaceEventHandler([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string FontName, int bBigFont);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_DistanceEventHandler(int Step, double SumDist, double Dist, double x1, double y1, double z1, double x2, double y2, double z2);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_ExecuteEventHandler(int Command);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_LoadSaveEventHandler(int Mode, int Step, int Percent);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_EntCreateEventHandler([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_DrawImageEventHandler(int hDrawDC, int WinLeft, int WinTop, int WinRight, int WinBottom, int ImgID, int ImgLeft, int ImgBottom, int ImgWidth, int ImgHeight);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_CEntGetGripEventHandler([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt, int iGrip, ref double pX, ref double pY, ref double pZ);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_CEntGetNameEventHandler([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_EntEraseEventHandler([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_EntLoadEventHandler([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_MouseUpEventHandler(int Button, int Flags, int Xwin, int Ywin, double Xdwg, double Ydwg, double Zdwg);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_RegenEventHandler(int Step, int Percent, int Counter);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_BlockCreateEventHandler([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hBlock);
    
    /// <summary>
    /// The ref ints and the BStr-marked FileName mirror SaveDib exactly, so a method written for
    /// the interface member also fits this delegate.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_SaveDibEventHandler([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName, ref int pFileHdr, ref int pInfo, ref int pBits);
    
    /// <summary>
    /// Both handles are int, matching EntCopy rather than the long used by the other entity
    /// delegates.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_EntCopyEventHandler(int hEntNew, int hEntSrc);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_SelPageEventHandler([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string PageName);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_PaintEventHandler(int hDrawDC, int Mode, int WinWidth, int WinHeight, double DwgLeft, double DwgBottom, double DwgRight, double DwgTop, double Scale);
    
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_PromptEventHandler([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Text);
    
    /// <summary>
    /// Has no parameters, matching SelCodepage. A handler gets only the call itself.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_SelCodepageEventHandler();
    
    /// <summary>
    /// Keeps uint for hDrawDC and ref long for pPoints and pPolyCounts, so a handler bound here has
    /// the same signature as PolyFill.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_PolyFillEventHandler([global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] long hEnt, uint hDrawDC, [global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] ref long pPoints, [global::System.Runtime.InteropServices.ComAliasNameAttribute("VECAD_OCXLibx64.LONG_PTR")] ref long pPolyCounts, int nCount, int Color, int bSelect);
    
    /// <summary>
    /// Same parameters as the interface's View method: two ints, four doubles and a double Scale,
    /// all by value, so nothing flows back to the caller.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DVecadEvents_ViewEventHandler(int WinWidth, int WinHeight, double DwgLeft, double DwgBottom, double DwgRight, double DwgTop, double Scale);
}

#pragma warning disable 1591

namespace VECAD_OCXLibx86
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Dispatch interface for the _DVecadEvents event source.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [Guid("3DC7F2F7-A03E-48ED-98EA-00D1CA66549E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DVecadEvents
    {
        
        /// <summary>
        /// Support for the Regen event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        void Regen(int Step, int Percent, int Counter);
        
        /// <summary>
        /// Support for the LoadSave event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]
        void LoadSave(int Mode, int Step, int Percent);
        
        /// <summary>
        /// Support for the Paint event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3)]
        void Paint(int hDrawDC, int Mode, int WinWidth, int WinHeight, double DwgLeft, double DwgBottom, double DwgRight, double DwgTop, double Scale);
        
        /// <summary>
        /// Support for the Distance event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4)]
        void Distance(int Step, double SumDist, double Dist, double x1, double y1, double z1, double x2, double y2, double z2);
        
        /// <summary>
        /// Support for the Area event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(5)]
        void Area(int Step, double AreaLast, double AreaTotal);
        
        /// <summary>
        /// Support for the DrawImage event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(6)]
        void DrawImage(int hDrawDC, int WinLeft, int WinTop, int WinRight, int WinBottom, int ImgID, int ImgLeft, int ImgBottom, int ImgWidth, int ImgHeight);
        
        /// <summary>
        /// Support for the SaveDib event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(7)]
        void SaveDib([MarshalAs(UnmanagedType.BStr)] string FileName, ref int pFileHdr, ref int pInfo, ref int pBits);
        
        /// <summary>
        /// Support for the SelCodepage event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(8)]
        void SelCodepage();
        
        /// <summary>
        /// Support for the FontReplace event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(9)]
        void FontReplace([MarshalAs(UnmanagedType.BStr)] string FontName, int bBigFont);
        
        /// <summary>
        /// Support for the Prompt event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(10)]
        void Prompt([MarshalAs(UnmanagedType.BStr)] string Text);
        
        /// <summary>
        /// Support for the SelPage event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(11)]
        void SelPage([MarshalAs(UnmanagedType.BStr)] string PageName);
        
        /// <summary>
        /// Support for the MouseMove event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(12)]
        void MouseMove(int Button, int Flags, int Xwin, int Ywin, double Xdwg, double Ydwg, double Zdwg);
        
        /// <summary>
        /// Support for the MouseDown event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(13)]
        void MouseDown(int Button, int Flags, int Xwin, int Ywin, double Xdwg, double Ydwg, double Zdwg);
        
        /// <summary>
        /// Support for the MouseUp event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(14)]
        void MouseUp(int Button, int Flags, int Xwin, int Ywin, double Xdwg, double Ydwg, double Zdwg);
        
        /// <summary>
        /// Support for the KeyDown event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(15)]
        void KeyDown(int VirtKey, int Flags, int bCtrl, int bShift);
        
        /// <summary>
        /// Support for the EntChange event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(16)]
        void EntChange([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt);
        
        /// <summary>
        /// Support for the EntCreate event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(17)]
        void EntCreate([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt);
        
        /// <summary>
        /// Support for the Execute event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(18)]
        void Execute(int Command);
        
        /// <summary>
        /// Support for the GripDrag event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(19)]
        void GripDrag([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt, int iGrip, ref double pDX, ref double pDY, ref double pDZ);
        
        /// <summary>
        /// Support for the GripMove event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(20)]
        void GripMove([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt, int iGrip, ref double pDX, ref double pDY, ref double pDZ);
        
        /// <summary>
        /// Support for the CmdStart event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(21)]
        void CmdStart(int Command, int nSteps);
        
        /// <summary>
        /// Support for the CmdLBDown event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(22)]
        void CmdLBDown(int Command, int Step, ref double pX, ref double pY, ref double pZ);
        
        /// <summary>
        /// Support for the CmdFinish event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(23)]
        void CmdFinish(int Command);
        
        /// <summary>
        /// Support for the EntSelect event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(24)]
        void EntSelect([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt, int bSelect, int bFinal);
        
        /// <summary>
        /// Support for the MouseDblClk event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(25)]
        void MouseDblClk(int Button, int Flags, int Xwin, int Ywin, double Xdwg, double Ydwg, double Zdwg);
        
        /// <summary>
        /// Support for the View event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(26)]
        void View(int WinWidth, int WinHeight, double DwgLeft, double DwgBottom, double DwgRight, double DwgTop, double Scale);
        
        /// <summary>
        /// Support for the Engrave event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(27)]
        void Engrave(int Stage, double Percent, double x1, double y1, double x2, double y2);
        
        /// <summary>
        /// Support for the EntErase event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(28)]
        void EntErase([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt);
        
        /// <summary>
        /// Support for the EntMove event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(29)]
        void EntMove([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt, ref double pDX, ref double pDY, ref double pDZ);
        
        /// <summary>
        /// Support for the CEntGetName event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(30)]
        void CEntGetName([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt);
        
        /// <summary>
        /// Support for the CEntGetProps event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(31)]
        void CEntGetProps([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt);
        
        /// <summary>
        /// Support for the CEntPutProp event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(32)]
        void CEntPutProp([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt, int PropId, [MarshalAs(UnmanagedType.BStr)] string szValue);
        
        /// <summary>
        /// Support for the CEntGetExts event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(33)]
        void CEntGetExts([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt, ref double pXmin, ref double pYmin, ref double pZmin, ref double pXmax, ref double pYmax, ref double pZmax);
        
        /// <summary>
        /// Support for the CEntNumGrips event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(34)]
        void CEntNumGrips([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt, ref int pNum);
        
        /// <summary>
        /// Support for the CEntGetGrip event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(35)]
        void CEntGetGrip([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt, int iGrip, ref double pX, ref double pY, ref double pZ);
        
        /// <summary>
        /// Support for the CEntMoveGrip event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(36)]
        void CEntMoveGrip([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt, int iGrip, double DX, double DY, double DZ);
        
        /// <summary>
        /// Support for the CEntMove event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(37)]
        void CEntMove([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt, double DX, double DY, double DZ);
        
        /// <summary>
        /// Support for the CEntRotate event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(38)]
        void CEntRotate([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt, double x0, double y0, double z0, double Angle, int Plane);
        
        /// <summary>
        /// Support for the CEntScale event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(39)]
        void CEntScale([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt, double x0, double y0, double z0, double ScaleX, double ScaleY, double ScaleZ);
        
        /// <summary>
        /// Support for the CEntMirror event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(40)]
        void CEntMirror([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt, double A1, double B1, int Plane);
        
        /// <summary>
        /// Support for the CEntDisplay event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(41)]
        void CEntDisplay([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt);
        
        /// <summary>
        /// Support for the EntLoad event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(42)]
        void EntLoad([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt);
        
        /// <summary>
        /// Support for the EntCopy event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(43)]
        void EntCopy(int hEntNew, int hEntSrc);
        
        /// <summary>
        /// Support for the CCmdExecute event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(44)]
        void CCmdExecute(int IdCommand);
        
        /// <summary>
        /// Support for the CCmdMouseMove event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(45)]
        void CCmdMouseMove(int IdCommand, int nPoints, double X, double Y, double Z);
        
        /// <summary>
        /// Support for the LevelProgress event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(46)]
        void LevelProgress(int hRPlan, int Step, int Percent);
        
        /// <summary>
        /// Support for the MouseSnap event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(47)]
        void MouseSnap(double Delta, ref double pXdwg, ref double pYdwg, ref double pZdwg);
        
        /// <summary>
        /// Support for the PolyFill event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(48)]
        void PolyFill([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt, uint hDrawDC, [ComAliasName("VECAD_OCXLibx86.LONG_PTR")] ref int pPoints, [ComAliasName("VECAD_OCXLibx86.LONG_PTR")] ref int pPolyCounts, int nCount, int Color, int bSelect);
        
        /// <summary>
        /// Support for the EntRotate event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(49)]
        void EntRotate([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt, double Xcen, double Ycen, double Zcen, double Angle);
        
        /// <summary>
        /// Support for the EntScale event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(50)]
        void EntScale([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt, double Xcen, double Ycen, double Zcen, double ScaleX, double ScaleY, double ScaleZ);
        
        /// <summary>
        /// Support for the MouseWheel event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(51)]
        void MouseWheel(int Flags, int Delta);
        
        /// <summary>
        /// Support for the BlockCreate event
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(52)]
        void BlockCreate([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hBlock);
    }
    
    /// <summary>
    /// Has the same parameter list as LoadSave, DispId 2, which is three by-value ints.
    /// ComVisible(false) leaves this delegate out of any type library exported from the assembly,
    /// so COM clients see only the interface.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_LoadSaveEventHandler(int Mode, int Step, int Percent);
    
    /// <summary>
    /// Matches Distance, DispId 4. It carries a step counter, two doubles named SumDist and Dist,
    /// and the coordinates of two 3D points, all passed by value. A handler reads them but cannot
    /// hand anything back.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_DistanceEventHandler(int Step, double SumDist, double Dist, double x1, double y1, double z1, double x2, double y2, double z2);
    
    /// <summary>
    /// Matches Area, DispId 5. It carries an int step and two doubles, AreaLast and AreaTotal.
    /// Every argument is by value, so the handler only observes the event.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_AreaEventHandler(int Step, double AreaLast, double AreaTotal);
    
    /// <summary>
    /// Matches DrawImage, DispId 6. hDrawDC is a plain 32-bit int here, followed by four
    /// window-edge ints, an image id, and the image's left, bottom, width and height. The image
    /// rectangle is given as origin plus size, while the window rectangle is given as four edges.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_DrawImageEventHandler(int hDrawDC, int WinLeft, int WinTop, int WinRight, int WinBottom, int ImgID, int ImgLeft, int ImgBottom, int ImgWidth, int ImgHeight);
    
    /// <summary>
    /// Matches FontReplace, DispId 9. MarshalAs(BStr) converts the COM BSTR into a managed string.
    /// bBigFont comes through as an int rather than a bool, so any conversion to a flag is left to
    /// the handler.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_FontReplaceEventHandler([MarshalAs(UnmanagedType.BStr)] string FontName, int bBigFont);
    
    /// <summary>
    /// Matches EntChange, DispId 16. ComAliasName records that the type library declares hEnt as
    /// LONG_PTR, while the CLR type stays int. That only lines up because LONG_PTR is 32 bits wide
    /// in this x86 build.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_EntChangeEventHandler([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt);
    
    /// <summary>
    /// Matches EntCreate, DispId 17. Its single argument is an entity handle, declared LONG_PTR in
    /// the type library and held as a 32-bit int.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_EntCreateEventHandler([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt);
    
    /// <summary>
    /// Matches Execute, DispId 18. Its single by-value int is named Command.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_ExecuteEventHandler(int Command);
    
    /// <summary>
    /// Matches GripDrag, DispId 19. pDX, pDY and pDZ are ref, so the handler receives the current
    /// deltas and can overwrite them. For example, if the handler sets pDZ to 0, the invoker reads
    /// 0 after the call returns.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_GripDragEventHandler([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt, int iGrip, ref double pDX, ref double pDY, ref double pDZ);
    
    /// <summary>
    /// Matches GripMove, DispId 20. It has the same shape as GripDrag: an entity handle, a grip
    /// index, and three ref doubles that the handler may change before control returns.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_GripMoveEventHandler([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt, int iGrip, ref double pDX, ref double pDY, ref double pDZ);
    
    /// <summary>
    /// Matches CmdStart, DispId 21. It passes a command code and nSteps, both by value.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_CmdStartEventHandler(int Command, int nSteps);
    
    /// <summary>
    /// Matches CmdLBDown, DispId 22. After the command code and step, the point pX, pY, pZ is
    /// passed by ref, so whatever the handler writes into it is what the invoker sees once the call
    /// returns.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_CmdLBDownEventHandler(int Command, int Step, ref double pX, ref double pY, ref double pZ);
    
    /// <summary>
    /// Matches CmdFinish, DispId 23. Only the command code is passed.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_CmdFinishEventHandler(int Command);
    
    /// <summary>
    /// Matches EntSelect, DispId 24. An entity handle is followed by two int flags, bSelect and
    /// bFinal, which stay ints rather than bools.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_EntSelectEventHandler([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt, int bSelect, int bFinal);
    
    /// <summary>
    /// Matches Engrave, DispId 27. Unlike LoadSave and LevelProgress, its Percent is a double, so
    /// fractional values arrive unrounded. After it come two by-value 2D points.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_EngraveEventHandler(int Stage, double Percent, double x1, double y1, double x2, double y2);
    
    /// <summary>
    /// Matches EntErase, DispId 28. The only argument is the entity handle, with the LONG_PTR alias
    /// on a 32-bit int.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_EntEraseEventHandler([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt);
    
    /// <summary>
    /// Matches EntMove, DispId 29. The three delta components are ref, so a handler can change the
    /// displacement the invoker reads back. Setting all three to 0, for example, returns a zero
    /// offset.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_EntMoveEventHandler([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt, ref double pDX, ref double pDY, ref double pDZ);
    
    /// <summary>
    /// Matches CEntGetName, DispId 30. Only the handle is passed, and nothing in this signature is
    /// by ref, so no value comes back through the parameters.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_CEntGetNameEventHandler([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt);
    
    /// <summary>
    /// Matches CEntGetProps, DispId 31. It carries just the entity handle, passed by value.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_CEntGetPropsEventHandler([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt);
    
    /// <summary>
    /// Matches CEntPutProp, DispId 32. It passes a handle, an integer PropId, and szValue marshaled
    /// from a BSTR into a managed string.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_CEntPutPropEventHandler([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt, int PropId, [MarshalAs(UnmanagedType.BStr)] string szValue);
    
    /// <summary>
    /// Matches CEntGetExts, DispId 33. Six ref doubles form a min and max box in X, Y and Z. The
    /// handler writes the box into these slots, and the invoker reads them after return.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_CEntGetExtsEventHandler([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt, ref double pXmin, ref double pYmin, ref double pZmin, ref double pXmax, ref double pYmax, ref double pZmax);
    
    /// <summary>
    /// Matches CEntNumGrips, DispId 34. pNum is a ref int, so the count the handler stores in it is
    /// what the invoker receives.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_CEntNumGripsEventHandler([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt, ref int pNum);
    
    /// <summary>
    /// Matches CEntGetGrip, DispId 35. For the grip index iGrip, the handler fills pX, pY and pZ by
    /// ref.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_CEntGetGripEventHandler([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt, int iGrip, ref double pX, ref double pY, ref double pZ);
    
    /// <summary>
    /// Matches CEntMoveGrip, DispId 36. Unlike GripMove, its DX, DY and DZ are passed by value, so
    /// the handler receives the displacement but cannot change it for the invoker.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_CEntMoveGripEventHandler([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt, int iGrip, double DX, double DY, double DZ);
    
    /// <summary>
    /// Matches CEntMove, DispId 37. It passes a handle and three by-value deltas, so nothing flows
    /// back through the arguments.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_CEntMoveEventHandler([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt, double DX, double DY, double DZ);
    
    /// <summary>
    /// Matches CEntRotate, DispId 38. It passes a base point x0, y0, z0, a double Angle, and an int
    /// Plane, all by value.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_CEntRotateEventHandler([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt, double x0, double y0, double z0, double Angle, int Plane);
    
    /// <summary>
    /// Matches CEntScale, DispId 39. It passes a base point and a separate scale factor for each
    /// axis, so non-uniform scaling values arrive as given.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_CEntScaleEventHandler([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt, double x0, double y0, double z0, double ScaleX, double ScaleY, double ScaleZ);
    
    /// <summary>
    /// Matches CEntMirror, DispId 40. It passes the handle, two doubles A1 and B1, and an int
    /// Plane, all by value.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_CEntMirrorEventHandler([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt, double A1, double B1, int Plane);
    
    /// <summary>
    /// Matches CEntDisplay, DispId 41. Only the entity handle is passed.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_CEntDisplayEventHandler([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt);
    
    /// <summary>
    /// Matches EntLoad, DispId 42. Only the entity handle is passed, with the LONG_PTR alias on a
    /// 32-bit int.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_EntLoadEventHandler([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt);
    
    /// <summary>
    /// Matches EntCopy, DispId 43. Both handles here are plain ints with no ComAliasName, unlike
    /// the other handle parameters in this file.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_EntCopyEventHandler(int hEntNew, int hEntSrc);
    
    /// <summary>
    /// Matches CCmdExecute, DispId 44. Its single by-value int is named IdCommand.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_CCmdExecuteEventHandler(int IdCommand);
    
    /// <summary>
    /// Matches CCmdMouseMove, DispId 45. It passes the command id, an nPoints count, and a by-value
    /// point X, Y, Z.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_CCmdMouseMoveEventHandler(int IdCommand, int nPoints, double X, double Y, double Z);
    
    /// <summary>
    /// Matches LevelProgress, DispId 46. hRPlan is a plain int with no alias, followed by an int
    /// step and an int Percent.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_LevelProgressEventHandler(int hRPlan, int Step, int Percent);
    
    /// <summary>
    /// Matches MouseSnap, DispId 47. Delta is by value, while the drawing point is ref, so a
    /// handler can replace the coordinates the invoker continues with.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_MouseSnapEventHandler(double Delta, ref double pXdwg, ref double pYdwg, ref double pZdwg);
    
    /// <summary>
    /// Matches EntRotate, DispId 49. It passes a handle, a centre point, and one Angle, and has no
    /// Plane argument, unlike CEntRotate.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_EntRotateEventHandler([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt, double Xcen, double Ycen, double Zcen, double Angle);
    
    /// <summary>
    /// Matches EntScale, DispId 50. It has the same shape as CEntScale, with per-axis factors
    /// around Xcen, Ycen, Zcen, all by value.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_EntScaleEventHandler([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hEnt, double Xcen, double Ycen, double Zcen, double ScaleX, double ScaleY, double ScaleZ);
    
    /// <summary>
    /// Matches MouseWheel, DispId 51. It passes two by-value ints, Flags and Delta, and no
    /// coordinates, unlike the other mouse events.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_MouseWheelEventHandler(int Flags, int Delta);
    
    /// <summary>
    /// Matches BlockCreate, DispId 52, the highest DispId in the interface. It takes one
    /// LONG_PTR-aliased handle named hBlock.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_BlockCreateEventHandler([ComAliasName("VECAD_OCXLibx86.LONG_PTR")] int hBlock);
    
    /// <summary>
    /// Matches KeyDown, DispId 15. It passes VirtKey, Flags, and two int modifier flags, bCtrl and
    /// bShift, all by value.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_KeyDownEventHandler(int VirtKey, int Flags, int bCtrl, int bShift);
    
    /// <summary>
    /// Matches MouseMove, DispId 12. It passes the button, the flags, the window position as ints,
    /// and the drawing position as three doubles, so one event carries both coordinate systems.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_MouseMoveEventHandler(int Button, int Flags, int Xwin, int Ywin, double Xdwg, double Ydwg, double Zdwg);
    
    /// <summary>
    /// Matches MouseDown, DispId 13. Its parameter list is identical to MouseMove, so one handler
    /// method could be attached to both through separate delegates.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_MouseDownEventHandler(int Button, int Flags, int Xwin, int Ywin, double Xdwg, double Ydwg, double Zdwg);
    
    /// <summary>
    /// Matches MouseUp, DispId 14. It has the same seven by-value parameters as MouseMove and
    /// MouseDown.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_MouseUpEventHandler(int Button, int Flags, int Xwin, int Ywin, double Xdwg, double Ydwg, double Zdwg);
    
    /// <summary>
    /// Matches MouseDblClk, DispId 25. It has the same seven-parameter layout as the other button
    /// events, even though its DispId is not next to theirs.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DVecadEvents_MouseDblClkEventHandler(int Button, int Flags, int Xwin, int Ywin, double Xdwg, double Ydwg, double Zdwg);
}

#pragma warning restore 1591

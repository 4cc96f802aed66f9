/*
 * Turns callbacks on the _DVecadEvents interface into .NET events on an AxVecad control.
 * AxVecadEventMulticaster implements that interface. Each callback packs its arguments into a
 * matching argument object and passes it to one RaiseOn method of the parent AxVecad, with the
 * parent as sender; SelCodepage passes an empty EventArgs instead. For every callback that takes
 * ref parameters, the object's fields are read back after the raise call, so handlers can change
 * the values the caller receives. The small classes here hold those arguments as public fields,
 * and the delegates give handler signatures that pair a sender with one argument type.
 */
namespace AxVECAD_OCXLibx64
{
    using System.Runtime.InteropServices;
    using System;
    using System.Windows.Forms;
    
    
    /// <summary>
    /// Carries the arguments of the CEntRotate callback and, unlike _DVecadEvents_EntRotateEvent,
    /// also holds plane. CEntRotate takes its values by value, so a handler that changes these
    /// fields changes nothing the caller sees.
    /// </summary>
    public class _DVecadEvents_CEntRotateEvent
    {
        public long hEnt;

        public double x0;

        public double y0;

        public double z0;

        public double angle;

        /// <summary>
        /// Stored as the raw int from the callback with no range check, so a handler reads whatever
        /// the caller passed.
        /// </summary>
        public int plane;

        /// <summary>
        /// Copies each argument into the field of the same name with no validation, so NaN or
        /// infinite doubles pass through unchanged.
        /// </summary>
        public _DVecadEvents_CEntRotateEvent(long hEnt, double x0, double y0, double z0, double angle, int plane)
        {
            this.hEnt = hEnt;
            this.x0 = x0;
            this.y0 = y0;
            this.z0 = z0;
            this.angle = angle;
            this.plane = plane;
        }
    }

    /// <summary>
    /// Argument holder for CEntScale: hEnt, the x0, y0, z0 triple, and three per-axis scale
    /// factors.
    /// </summary>
    public class _DVecadEvents_CEntScaleEvent
    {
        public long hEnt;

        public double x0;

        public double y0;

        public double z0;

        /// <summary>
        /// Each axis keeps its own factor, so non-uniform values such as scaleX 2.0, scaleY 1.0,
        /// scaleZ 1.0 arrive intact. Zero or negative values are stored as given.
        /// </summary>
        public double scaleX;

        public double scaleY;

        public double scaleZ;

        /// <summary>
        /// Parameter order matches CEntScale in the multicaster, which passes its arguments
        /// straight through. Reordering either side would silently swap values, because they share
        /// the double type.
        /// </summary>
        public _DVecadEvents_CEntScaleEvent(long hEnt, double x0, double y0, double z0, double scaleX, double scaleY, double scaleZ)
        {
            this.hEnt = hEnt;
            this.x0 = x0;
            this.y0 = y0;
            this.z0 = z0;
            this.scaleX = scaleX;
            this.scaleY = scaleY;
            this.scaleZ = scaleZ;
        }
    }

    /// <summary>
    /// Argument holder for CEntMirror. hEnt, a1, b1 and plane are copied from the callback
    /// unchanged, and nothing is written back to the caller.
    /// </summary>
    public class _DVecadEvents_CEntMirrorEvent
    {
        public long hEnt;

        public double a1;

        public double b1;

        public int plane;

        public _DVecadEvents_CEntMirrorEvent(long hEnt, double a1, double b1, int plane)
        {
            this.hEnt = hEnt;
            this.a1 = a1;
            this.b1 = b1;
            this.plane = plane;
        }
    }

    /// <summary>
    /// Holds only hEnt. CEntDisplay builds one of these per call and passes it to
    /// RaiseOnCEntDisplay.
    /// </summary>
    public class _DVecadEvents_CEntDisplayEvent
    {
        public long hEnt;

        public _DVecadEvents_CEntDisplayEvent(long hEnt)
        {
            this.hEnt = hEnt;
        }
    }

    /// <summary>
    /// Same single-field shape as the display holder above, raised by EntLoad through
    /// RaiseOnEntLoad.
    /// </summary>
    public class _DVecadEvents_EntLoadEvent
    {
        public long hEnt;

        public _DVecadEvents_EntLoadEvent(long hEnt)
        {
            this.hEnt = hEnt;
        }
    }

    /// <summary>
    /// Pairs the two values from EntCopy. Both are int, matching the parameters EntCopy declares,
    /// while most other holders here carry hEnt as long.
    /// </summary>
    public class _DVecadEvents_EntCopyEvent
    {
        public int hEntNew;

        public int hEntSrc;

        /// <summary>
        /// Order is hEntNew first and hEntSrc second, the same order EntCopy receives them.
        /// Swapping the two int parameters would still compile.
        /// </summary>
        public _DVecadEvents_EntCopyEvent(int hEntNew, int hEntSrc)
        {
            this.hEntNew = hEntNew;
            this.hEntSrc = hEntSrc;
        }
    }

    /// <summary>
    /// Wraps the single idCommand from CCmdExecute. The multicaster reads nothing back from it, so
    /// handlers cannot return a value this way.
    /// </summary>
    public class _DVecadEvents_CCmdExecuteEvent
    {
        public int idCommand;

        public _DVecadEvents_CCmdExecuteEvent(int idCommand)
        {
            this.idCommand = idCommand;
        }
    }

    /// <summary>
    /// Holds the CCmdMouseMove arguments: idCommand, the count nPoints, and the x, y, z triple, all
    /// copied as received.
    /// </summary>
    public class _DVecadEvents_CCmdMouseMoveEvent
    {
        public int idCommand;

        public int nPoints;

        public double x;

        public double y;

        public double z;

        public _DVecadEvents_CCmdMouseMoveEvent(int idCommand, int nPoints, double x, double y, double z)
        {
            this.idCommand = idCommand;
            this.nPoints = nPoints;
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    /// <summary>
    /// Holds LevelProgress values. percent is stored as the raw int with no clamping, so this code
    /// alone does not keep it within 0 to 100.
    /// </summary>
    public class _DVecadEvents_LevelProgressEvent
    {
        public int hRPlan;

        public int step;

        public int percent;

        public _DVecadEvents_LevelProgressEvent(int hRPlan, int step, int percent)
        {
            this.hRPlan = hRPlan;
            this.step = step;
            this.percent = percent;
        }
    }

    /// <summary>
    /// One of two holders in this file whose fields flow back to the caller. After RaiseOnMouseSnap
    /// returns, MouseSnap copies pXdwg, pYdwg and pZdwg into its ref parameters, while delta is
    /// input only.
    /// </summary>
    public class _DVecadEvents_MouseSnapEvent
    {
        public double delta;

        /// <summary>
        /// Starts as the value the caller passed by ref. If a handler sets it from 10.4 to 10.0,
        /// MouseSnap hands 10.0 back to the caller.
        /// </summary>
        public double pXdwg;

        public double pYdwg;

        public double pZdwg;

        public _DVecadEvents_MouseSnapEvent(double delta, double pXdwg, double pYdwg, double pZdwg)
        {
            this.delta = delta;
            this.pXdwg = pXdwg;
            this.pYdwg = pYdwg;
            this.pZdwg = pZdwg;
        }
    }

    /// <summary>
    /// Argument holder for PolyFill. The multicaster reads back only pPoints and pPolyCounts, so
    /// changes to the other fields are dropped.
    /// </summary>
    public class _DVecadEvents_PolyFillEvent
    {
        public long hEnt;

        public uint hDrawDC;

        /// <summary>
        /// Stored as a plain long. Nothing in this class interprets the value, and PolyFill returns
        /// whatever the field holds after handlers run.
        /// </summary>
        public long pPoints;

        public long pPolyCounts;

        /// <summary>
        /// Input only: PolyFill does not copy nCount back, so a handler cannot change it for the
        /// caller.
        /// </summary>
        public int nCount;

        public int color;

        public int bSelect;

        public _DVecadEvents_PolyFillEvent(long hEnt, uint hDrawDC, long pPoints, long pPolyCounts, int nCount, int color, int bSelect)
        {
            this.hEnt = hEnt;
            this.hDrawDC = hDrawDC;
            this.pPoints = pPoints;
            this.pPolyCounts = pPolyCounts;
            this.nCount = nCount;
            this.color = color;
            this.bSelect = bSelect;
        }
    }

    /// <summary>
    /// Holds the EntRotate arguments: hEnt, the xcen, ycen, zcen triple and angle. It has no plane
    /// field, which sets it apart from the CEntRotate holder above.
    /// </summary>
    public class _DVecadEvents_EntRotateEvent
    {
        public long hEnt;

        public double xcen;

        public double ycen;

        public double zcen;

        public double angle;

        public _DVecadEvents_EntRotateEvent(long hEnt, double xcen, double ycen, double zcen, double angle)
        {
            this.hEnt = hEnt;
            this.xcen = xcen;
            this.ycen = ycen;
            this.zcen = zcen;
            this.angle = angle;
        }
    }

    /// <summary>
    /// Same field layout as the CEntScale holder, except the triple is named xcen, ycen, zcen.
    /// EntScale fills it, and nothing is copied back.
    /// </summary>
    public class _DVecadEvents_EntScaleEvent
    {
        public long hEnt;

        public double xcen;

        public double ycen;

        public double zcen;

        public double scaleX;

        public double scaleY;

        public double scaleZ;

        public _DVecadEvents_EntScaleEvent(long hEnt, double xcen, double ycen, double zcen, double scaleX, double scaleY, double scaleZ)
        {
            this.hEnt = hEnt;
            this.xcen = xcen;
            this.ycen = ycen;
            this.zcen = zcen;
            this.scaleX = scaleX;
            this.scaleY = scaleY;
            this.scaleZ = scaleZ;
        }
    }

    /// <summary>
    /// Wraps the two ints from MouseWheel. flags and delta are stored as received, including a
    /// negative delta.
    /// </summary>
    public class _DVecadEvents_MouseWheelEvent
    {
        public int flags;

        public int delta;

        public _DVecadEvents_MouseWheelEvent(int flags, int delta)
        {
            this.flags = flags;
            this.delta = delta;
        }
    }

    /// <summary>
    /// Holds the hBlock value from BlockCreate, which raises it through RaiseOnBlockCreate.
    /// </summary>
    public class _DVecadEvents_BlockCreateEvent
    {
        public long hBlock;

        public _DVecadEvents_BlockCreateEvent(long hBlock)
        {
            this.hBlock = hBlock;
        }
    }

    /// <summary>
    /// ClassInterfaceType.None stops COM interop from generating a class interface. COM callers
    /// therefore reach this object only through the _DVecadEvents interface it implements.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class AxVecadEventMulticaster : VECAD_OCXLibx64._DVecadEvents
    {
        /// <summary>
        /// Assigned once by the constructor and never changed in this class. Every callback raises
        /// on it and also passes it as sender, so a null parent makes each callback throw
        /// NullReferenceException at its raise call.
        /// </summary>
        private AxVecad parent;

        /// <summary>
        /// Only stores the owner. The object does nothing until its interface methods are called.
        /// </summary>
        public AxVecadEventMulticaster(AxVecad parent)
        {
            this.parent = parent;
        }
        
        /// <summary>
        /// Pattern for callbacks without ref parameters: build an argument object from the values,
        /// then call the parent's raiser. Nothing is read from the object afterwards, so handler
        /// edits to it are not returned to the caller.
        /// </summary>
        public virtual void Regen(int step, int percent, int counter)
        {
            _DVecadEvents_RegenEvent e = new _DVecadEvents_RegenEvent(step, percent, counter);
            this.parent.RaiseOnRegenEvent(this.parent, e);
        }
        
        /// <summary>
        /// Forwards mode, step and percent in that order to the holder's constructor, which must
        /// accept them in the same order.
        /// </summary>
        public virtual void LoadSave(int mode, int step, int percent)
        {
            _DVecadEvents_LoadSaveEvent e = new _DVecadEvents_LoadSaveEvent(mode, step, percent);
            this.parent.RaiseOnLoadSave(this.parent, e);
        }
        
        /// <summary>
        /// Passes all nine values unchanged, including hDrawDC, the dwgLeft, dwgBottom, dwgRight,
        /// dwgTop values and scale, to RaiseOnPaintEvent.
        /// </summary>
        public virtual void Paint(int hDrawDC, int mode, int winWidth, int winHeight, double dwgLeft, double dwgBottom, double dwgRight, double dwgTop, double scale)
        {
            _DVecadEvents_PaintEvent e = new _DVecadEvents_PaintEvent(hDrawDC, mode, winWidth, winHeight, dwgLeft, dwgBottom, dwgRight, dwgTop, scale);
            this.parent.RaiseOnPaintEvent(this.parent, e);
        }

        /// <summary>
        /// Passes step, both distances and the two coordinate triples straight through. No ref
        /// values are involved, so no copy-back follows.
        /// </summary>
        public virtual void Distance(int step, double sumDist, double dist, double x1, double y1, double z1, double x2, double y2, double z2)
        {
            _DVecadEvents_DistanceEvent e = new _DVecadEvents_DistanceEvent(step, sumDist, dist, x1, y1, z1, x2, y2, z2);
            this.parent.RaiseOnDistance(this.parent, e);
        }

        public virtual void Area(int step, double areaLast, double areaTotal)
        {
            _DVecadEvents_AreaEvent e = new _DVecadEvents_AreaEvent(step, areaLast, areaTotal);
            this.parent.RaiseOnArea(this.parent, e);
        }

        public virtual void DrawImage(int hDrawDC, int winLeft, int winTop, int winRight
                                            , int winBottom, int imgID, int imgLeft, int imgBottom
                                            , int imgWidth, int imgHeight)
        {
            _DVecadEvents_DrawImageEvent e = new _DVecadEvents_DrawImageEvent(hDrawDC, winLeft, winTop, winRight, winBottom, imgID, imgLeft, imgBottom, imgWidth, imgHeight);
            this.parent.RaiseOnDrawImage(this.parent, e);
        }

        /// <summary>
        /// Reads the three ref ints into the holder, raises, then writes the holder's values back.
        /// A handler that sets e.pBits to another value hands that value to the caller, while
        /// fileName goes one way only.
        /// </summary>
        public virtual void SaveDib(string fileName, ref int pFileHdr, ref int pInfo, ref int pBits)
        {
            _DVecadEvents_SaveDibEvent e = new _DVecadEvents_SaveDibEvent(fileName, pFileHdr, pInfo, pBits);
            this.parent.RaiseOnSaveDib(this.parent, e);
            pFileHdr = e.pFileHdr;
            pInfo = e.pInfo;
            pBits = e.pBits;
        }

        /// <summary>
        /// There are no arguments to carry, so a new empty EventArgs is passed instead of a
        /// dedicated holder.
        /// </summary>
        public virtual void SelCodepage()
        {
            System.EventArgs e = new System.EventArgs();
            this.parent.RaiseOnSelCodepage(this.parent, e);
        }

        public virtual void FontReplace(string fontName, int bBigFont)
        {
            _DVecadEvents_FontReplaceEvent e = new _DVecadEvents_FontReplaceEvent(fontName, bBigFont);
            this.parent.RaiseOnFontReplace(this.parent, e);
        }

        public virtual void Prompt(string text)
        {
            _DVecadEvents_PromptEvent e = new _DVecadEvents_PromptEvent(text);
            this.parent.RaiseOnPrompt(this.parent, e);
        }

        public virtual void SelPage(string pageName)
        {
            _DVecadEvents_SelPageEvent e = new _DVecadEvents_SelPageEvent(pageName);
            this.parent.RaiseOnSelPage(this.parent, e);
        }

        /// <summary>
        /// MouseMove, MouseDown, MouseUp and MouseDblClk share one seven-argument shape: button,
        /// flags, the ints xwin and ywin, and the doubles xdwg, ydwg, zdwg.
        /// </summary>
        public virtual void MouseMove(int button, int flags, int xwin, int ywin, double xdwg, double ydwg, double zdwg)
        {
            _DVecadEvents_MouseMoveEvent e = new _DVecadEvents_MouseMoveEvent(button, flags, xwin, ywin, xdwg, ydwg, zdwg);
            this.parent.RaiseOnMouseMoveEvent(this.parent, e);
        }

        public virtual void MouseDown(int button, int flags, int xwin, int ywin, double xdwg, double ydwg, double zdwg)
        {
            _DVecadEvents_MouseDownEvent e = new _DVecadEvents_MouseDownEvent(button, flags, xwin, ywin, xdwg, ydwg, zdwg);
            this.parent.RaiseOnMouseDownEvent(this.parent, e);
        }

        public virtual void MouseUp(int button, int flags, int xwin, int ywin, double xdwg, double ydwg, double zdwg)
        {
            _DVecadEvents_MouseUpEvent e = new _DVecadEvents_MouseUpEvent(button, flags, xwin, ywin, xdwg, ydwg, zdwg);
            this.parent.RaiseOnMouseUpEvent(this.parent, e);
        }

        public virtual void KeyDown(int virtKey, int flags, int bCtrl, int bShift)
        {
            _DVecadEvents_KeyDownEvent e = new _DVecadEvents_KeyDownEvent(virtKey, flags, bCtrl, bShift);
            this.parent.RaiseOnKeyDownEvent(this.parent, e);
        }

        public virtual void EntChange(long hEnt)
        {
            _DVecadEvents_EntChangeEvent e = new _DVecadEvents_EntChangeEvent(hEnt);
            this.parent.RaiseOnEntChange(this.parent, e);
        }

        public virtual void EntCreate(long hEnt)
        {
            _DVecadEvents_EntCreateEvent e = new _DVecadEvents_EntCreateEvent(hEnt);
            this.parent.RaiseOnEntCreate(this.parent, e);
        }

        public virtual void Execute(int command)
        {
            _DVecadEvents_ExecuteEvent e = new _DVecadEvents_ExecuteEvent(command);
            this.parent.RaiseOnExecuteEvent(this.parent, e);
        }

        /// <summary>
        /// Ref round trip: the three pD values go into the holder, handlers may change them, and
        /// the final values are copied back. A handler that zeroes e.pDZ returns 0 in pDZ, while
        /// pDX and pDY come back as the holder then holds them.
        /// </summary>
        public virtual void GripDrag(long hEnt, int iGrip, ref double pDX, ref double pDY, ref double pDZ)
        {
            _DVecadEvents_GripDragEvent e = new _DVecadEvents_GripDragEvent(hEnt, iGrip, pDX, pDY, pDZ);
            this.parent.RaiseOnGripDrag(this.parent, e);
            pDX = e.pDX;
            pDY = e.pDY;
            pDZ = e.pDZ;
        }

        /// <summary>
        /// Same round trip as GripDrag, but raised through RaiseOnGripMove. The copy-back lines
        /// must stay after the raise call, or the caller would get back only the values it sent.
        /// </summary>
        public virtual void GripMove(long hEnt, int iGrip, ref double pDX, ref double pDY, ref double pDZ)
        {
            _DVecadEvents_GripMoveEvent e = new _DVecadEvents_GripMoveEvent(hEnt, iGrip, pDX, pDY, pDZ);
            this.parent.RaiseOnGripMove(this.parent, e);
            pDX = e.pDX;
            pDY = e.pDY;
            pDZ = e.pDZ;
        }

        public virtual void CmdStart(int command, int nSteps)
        {
            _DVecadEvents_CmdStartEvent e = new _DVecadEvents_CmdStartEvent(command, nSteps);
            this.parent.RaiseOnCmdStart(this.parent, e);
        }

        /// <summary>
        /// pX, pY and pZ are written back after RaiseOnCmdLBDown returns. command and step go one
        /// way only.
        /// </summary>
        public virtual void CmdLBDown(int command, int step, ref double pX, ref double pY, ref double pZ)
        {
            _DVecadEvents_CmdLBDownEvent e = new _DVecadEvents_CmdLBDownEvent(command, step, pX, pY, pZ);
            this.parent.RaiseOnCmdLBDown(this.parent, e);
            pX = e.pX;
            pY = e.pY;
            pZ = e.pZ;
        }

        public virtual void CmdFinish(int command)
        {
            _DVecadEvents_CmdFinishEvent e = new _DVecadEvents_CmdFinishEvent(command);
            this.parent.RaiseOnCmdFinish(this.parent, e);
        }

        /// <summary>
        /// bSelect and bFinal are passed as raw ints, and no value returns to the caller.
        /// </summary>
        public virtual void EntSelect(long hEnt, int bSelect, int bFinal)
        {
            _DVecadEvents_EntSelectEvent e = new _DVecadEvents_EntSelectEvent(hEnt, bSelect, bFinal);
            this.parent.RaiseOnEntSelect(this.parent, e);
        }

        public virtual void MouseDblClk(int button, int flags, int xwin, int ywin, double xdwg, double ydwg, double zdwg)
        {
            _DVecadEvents_MouseDblClkEvent e = new _DVecadEvents_MouseDblClkEvent(button, flags, xwin, ywin, xdwg, ydwg, zdwg);
            this.parent.RaiseOnMouseDblClk(this.parent, e);
        }

        public virtual void View(int winWidth, int winHeight, double dwgLeft
                                            , double dwgBottom, double dwgRight, double dwgTop, double scale)
        {
            _DVecadEvents_ViewEvent e = new _DVecadEvents_ViewEvent(winWidth, winHeight, dwgLeft, dwgBottom, dwgRight, dwgTop, scale);
            this.parent.RaiseOnView(this.parent, e);
        }

        public virtual void Engrave(int stage, double percent, double x1, double y1, double x2, double y2)
        {
            _DVecadEvents_EngraveEvent e = new _DVecadEvents_EngraveEvent(stage, percent, x1, y1, x2, y2);
            this.parent.RaiseOnEngraveEvent(this.parent, e);
        }

        public virtual void EntErase(long hEnt)
        {
            _DVecadEvents_EntEraseEvent e = new _DVecadEvents_EntEraseEvent(hEnt);
            this.parent.RaiseOnEntErase(this.parent, e);
        }

        /// <summary>
        /// Same copy-back rule as the grip callbacks: the caller receives the holder's pDX, pDY and
        /// pDZ as they stand after the handlers run.
        /// </summary>
        public virtual void EntMove(long hEnt, ref double pDX, ref double pDY, ref double pDZ)
        {
            _DVecadEvents_EntMoveEvent e = new _DVecadEvents_EntMoveEvent(hEnt, pDX, pDY, pDZ);
            this.parent.RaiseOnEntMove(this.parent, e);
            pDX = e.pDX;
            pDY = e.pDY;
            pDZ = e.pDZ;
        }

        public virtual void CEntGetName(long hEnt)
        {
            _DVecadEvents_CEntGetNameEvent e = new _DVecadEvents_CEntGetNameEvent(hEnt);
            this.parent.RaiseOnCEntGetName(this.parent, e);
        }

        public virtual void CEntGetProps(long hEnt)
        {
            _DVecadEvents_CEntGetPropsEvent e = new _DVecadEvents_CEntGetPropsEvent(hEnt);
            this.parent.RaiseOnCEntGetProps(this.parent, e);
        }

        public virtual void CEntPutProp(long hEnt, int propId, string szValue)
        {
            _DVecadEvents_CEntPutPropEvent e = new _DVecadEvents_CEntPutPropEvent(hEnt, propId, szValue);
            this.parent.RaiseOnCEntPutProp(this.parent, e);
        }

        /// <summary>
        /// Six ref values go out and come back, so handlers can supply the min and max values for
        /// hEnt. If no handler assigns them, the caller gets back whatever the holder then holds.
        /// </summary>
        public virtual void CEntGetExts(long hEnt, ref double pXmin, ref double pYmin, ref double pZmin, ref double pXmax, ref double pYmax, ref double pZmax)
        {
            _DVecadEvents_CEntGetExtsEvent e = 
            new _DVecadEvents_CEntGetExtsEvent(hEnt, pXmin, pYmin, pZmin, pXmax, pYmax, pZmax);
            this.parent.RaiseOnCEntGetExts(this.parent, e);
            pXmin = e.pXmin;
            pYmin = e.pYmin;
            pZmin = e.pZmin;
            pXmax = e.pXmax;
            pYmax = e.pYmax;
            pZmax = e.pZmax;
        }

        /// <summary>
        /// pNum is copied into the holder, exposed to handlers, then copied back. A handler that
        /// sets e.pNum = 4 gives the caller 4.
        /// </summary>
        public virtual void CEntNumGrips(long hEnt, ref int pNum)
        {
            _DVecadEvents_CEntNumGripsEvent e = new _DVecadEvents_CEntNumGripsEvent(hEnt, pNum);
            this.parent.RaiseOnCEntNumGrips(this.parent, e);
            pNum = e.pNum;
        }

        /// <summary>
        /// Passes iGrip along with the ref triple. pX, pY and pZ come back from the holder after
        /// handlers run.
        /// </summary>
        public virtual void CEntGetGrip(long hEnt, int iGrip, ref double pX, ref double pY, ref double pZ)
        {
            _DVecadEvents_CEntGetGripEvent e = new _DVecadEvents_CEntGetGripEvent(hEnt, iGrip, pX, pY, pZ);
            this.parent.RaiseOnCEntGetGrip(this.parent, e);
            pX = e.pX;
            pY = e.pY;
            pZ = e.pZ;
        }

        /// <summary>
        /// Unlike CEntGetGrip, dX, dY and dZ are passed by value here and are not written back.
        /// </summary>
        public virtual void CEntMoveGrip(long hEnt, int iGrip, double dX, double dY, double dZ)
        {
            _DVecadEvents_CEntMoveGripEvent e = new _DVecadEvents_CEntMoveGripEvent(hEnt, iGrip, dX, dY, dZ);
            this.parent.RaiseOnCEntMoveGrip(this.parent, e);
        }

        public virtual void CEntMove(long hEnt, double dX, double dY, double dZ)
        {
            _DVecadEvents_CEntMoveEvent e = new _DVecadEvents_CEntMoveEvent(hEnt, dX, dY, dZ);
            this.parent.RaiseOnCEntMove(this.parent, e);
        }

        /// <summary>
        /// Passes plane along with the other values. Compare EntRotate below, which has no plane
        /// argument.
        /// </summary>
        public virtual void CEntRotate(long hEnt, double x0, double y0, double z0, double angle, int plane)
        {
            _DVecadEvents_CEntRotateEvent e = new _DVecadEvents_CEntRotateEvent(hEnt, x0, y0, z0, angle, plane);
            this.parent.RaiseOnCEntRotate(this.parent, e);
        }

        public virtual void CEntScale(long hEnt, double x0, double y0, double z0, double scaleX, double scaleY, double scaleZ)
        {
            _DVecadEvents_CEntScaleEvent e = new _DVecadEvents_CEntScaleEvent(hEnt, x0, y0, z0, scaleX, scaleY, scaleZ);
            this.parent.RaiseOnCEntScale(this.parent, e);
        }

        public virtual void CEntMirror(long hEnt, double a1, double b1, int plane)
        {
            _DVecadEvents_CEntMirrorEvent e = new _DVecadEvents_CEntMirrorEvent(hEnt, a1, b1, plane);
            this.parent.RaiseOnCEntMirror(this.parent, e);
        }

        public virtual void CEntDisplay(long hEnt)
        {
            _DVecadEvents_CEntDisplayEvent e = new _DVecadEvents_CEntDisplayEvent(hEnt);
            this.parent.RaiseOnCEntDisplay(this.parent, e);
        }

        public virtual void EntLoad(long hEnt)
        {
            _DVecadEvents_EntLoadEvent e = new _DVecadEvents_EntLoadEvent(hEnt);
            this.parent.RaiseOnEntLoad(this.parent, e);
        }

        /// <summary>
        /// Both ids are int here, matching the holder's fields, so no conversion happens on the way
        /// through.
        /// </summary>
        public virtual void EntCopy(int hEntNew, int hEntSrc)
        {
            _DVecadEvents_EntCopyEvent e = new _DVecadEvents_EntCopyEvent(hEntNew, hEntSrc);
            this.parent.RaiseOnEntCopy(this.parent, e);
        }

        public virtual void CCmdExecute(int idCommand)
        {
            _DVecadEvents_CCmdExecuteEvent e = new _DVecadEvents_CCmdExecuteEvent(idCommand);
            this.parent.RaiseOnCCmdExecute(this.parent, e);
        }

        /// <summary>
        /// nPoints and the x, y, z triple are forwarded unchanged. This callback returns nothing to
        /// the caller.
        /// </summary>
        public virtual void CCmdMouseMove(int idCommand, int nPoints, double x, double y, double z)
        {
            _DVecadEvents_CCmdMouseMoveEvent e = new _DVecadEvents_CCmdMouseMoveEvent(idCommand, nPoints, x, y, z);
            this.parent.RaiseOnCCmdMouseMove(this.parent, e);
        }

        /// <summary>
        /// The three ints go straight into the holder, and progress values are not range-checked
        /// anywhere in this class.
        /// </summary>
        public virtual void LevelProgress(int hRPlan, int step, int percent)
        {
            _DVecadEvents_LevelProgressEvent e = new _DVecadEvents_LevelProgressEvent(hRPlan, step, percent);
            this.parent.RaiseOnLevelProgress(this.parent, e);
        }

        /// <summary>
        /// delta goes in only. The three ref values come back from the holder, so a handler can
        /// replace them before the caller continues.
        /// </summary>
        public virtual void MouseSnap(double delta, ref double pXdwg, ref double pYdwg, ref double pZdwg)
        {
            _DVecadEvents_MouseSnapEvent e = new _DVecadEvents_MouseSnapEvent(delta, pXdwg, pYdwg, pZdwg);
            this.parent.RaiseOnMouseSnap(this.parent, e);
            pXdwg = e.pXdwg;
            pYdwg = e.pYdwg;
            pZdwg = e.pZdwg;
        }

        /// <summary>
        /// Only pPoints and pPolyCounts are ref. hEnt, hDrawDC, nCount, color and bSelect are
        /// copied into the holder but not read back.
        /// </summary>
        public virtual void PolyFill(long hEnt, uint hDrawDC, ref long pPoints, ref long pPolyCounts, int nCount, int color, int bSelect)
        {
            _DVecadEvents_PolyFillEvent e = new _DVecadEvents_PolyFillEvent(hEnt, hDrawDC, pPoints, pPolyCounts, nCount, color, bSelect);
            this.parent.RaiseOnPolyFill(this.parent, e);
            pPoints = e.pPoints;
            pPolyCounts = e.pPolyCounts;
        }

        /// <summary>
        /// Forwards the xcen, ycen, zcen triple and angle. There is no plane argument and no
        /// copy-back.
        /// </summary>
        public virtual void EntRotate(long hEnt, double xcen, double ycen, double zcen, double angle)
        {
            _DVecadEvents_EntRotateEvent e = new _DVecadEvents_EntRotateEvent(hEnt, xcen, ycen, zcen, angle);
            this.parent.RaiseOnEntRotate(this.parent, e);
        }

        public virtual void EntScale(long hEnt, double xcen, double ycen, double zcen, double scaleX, double scaleY, double scaleZ)
        {
            _DVecadEvents_EntScaleEvent e = new _DVecadEvents_EntScaleEvent(hEnt, xcen, ycen, zcen, scaleX, scaleY, scaleZ);
            this.parent.RaiseOnEntScale(this.parent, e);
        }

        /// <summary>
        /// Raised through RaiseOnMouseWheelEvent with flags and delta unchanged.
        /// </summary>
        public virtual void MouseWheel(int flags, int delta)
        {
            _DVecadEvents_MouseWheelEvent e = new _DVecadEvents_MouseWheelEvent(flags, delta);
            this.parent.RaiseOnMouseWheelEvent(this.parent, e);
        }

        /// <summary>
        /// Last callback in the class. It wraps hBlock and raises it without any copy-back.
        /// </summary>
        public virtual void BlockCreate(long hBlock)
        {
            _DVecadEvents_BlockCreateEvent e = new _DVecadEvents_BlockCreateEvent(hBlock);
            this.parent.RaiseOnBlockCreate(this.parent, e);
        }
    }

    /// <summary>
    /// Each delegate below pairs an object sender with one argument type. In this file the sender
    /// passed is the parent AxVecad.
    /// </summary>
    public delegate void _DVecadEvents_AreaEventHandler(object sender, _DVecadEvents_AreaEvent e);

    public delegate void _DVecadEvents_BlockCreateEventHandler(object sender, _DVecadEvents_BlockCreateEvent e);

    public delegate void _DVecadEvents_CCmdExecuteEventHandler(object sender, _DVecadEvents_CCmdExecuteEvent e);

    public delegate void _DVecadEvents_CCmdMouseMoveEventHandler(object sender, _DVecadEvents_CCmdMouseMoveEvent e);

    public delegate void _DVecadEvents_CEntDisplayEventHandler(object sender, _DVecadEvents_CEntDisplayEvent e);

    public delegate void _DVecadEvents_CEntGetExtsEventHandler(object sender, _DVecadEvents_CEntGetExtsEvent e);

    public delegate void _DVecadEvents_CEntGetGripEventHandler(object sender, _DVecadEvents_CEntGetGripEvent e);

    public delegate void _DVecadEvents_CEntGetNameEventHandler(object sender, _DVecadEvents_CEntGetNameEvent e);

    public delegate void _DVecadEvents_CEntGetPropsEventHandler(object sender, _DVecadEvents_CEntGetPropsEvent e);

    public delegate void _DVecadEvents_CEntMirrorEventHandler(object sender, _DVecadEvents_CEntMirrorEvent e);

    public delegate void _DVecadEvents_CEntMoveEventHandler(object sender, _DVecadEvents_CEntMoveEvent e);

    public delegate void _DVecadEvents_CEntMoveGripEventHandler(object sender, _DVecadEvents_CEntMoveGripEvent e);

    public delegate void _DVecadEvents_CEntNumGripsEventHandler(object sender, _DVecadEvents_CEntNumGripsEvent e);

    public delegate void _DVecadEvents_CEntPutPropEventHandler(object sender, _DVecadEvents_CEntPutPropEvent e);

    public delegate void _DVecadEvents_CEntRotateEventHandler(object sender, _DVecadEvents_CEntRotateEvent e);

    public delegate void _DVecadEvents_CEntScaleEventHandler(object sender, _DVecadEvents_CEntScaleEvent e);

    public delegate void _DVecadEvents_CmdFinishEventHandler(object sender, _DVecadEvents_CmdFinishEvent e);

    public delegate void _DVecadEvents_CmdLBDownEventHandler(object sender, _DVecadEvents_CmdLBDownEvent e);

    public delegate void _DVecadEvents_CmdStartEventHandler(object sender, _DVecadEvents_CmdStartEvent e);

    public delegate void _DVecadEvents_DistanceEventHandler(object sender, _DVecadEvents_DistanceEvent e);

    public delegate void _DVecadEvents_DrawImageEventHandler(object sender, _DVecadEvents_DrawImageEvent e);

    public delegate void _DVecadEvents_EngraveEventHandler(object sender, _DVecadEvents_EngraveEvent e);

    public delegate void _DVecadEvents_EntChangeEventHandler(object sender, _DVecadEvents_EntChangeEvent e);

    public delegate void _DVecadEvents_EntCopyEventHandler(object sender, _DVecadEvents_EntCopyEvent e);

    public delegate void _DVecadEvents_EntCreateEventHandler(object sender, _DVecadEvents_EntCreateEvent e);

    public delegate void _DVecadEvents_EntEraseEventHandler(object sender, _DVecadEvents_EntEraseEvent e);

    public delegate void _DVecadEvents_EntLoadEventHandler(object sender, _DVecadEvents_EntLoadEvent e);

    public delegate void _DVecadEvents_EntMoveEventHandler(object sender, _DVecadEvents_EntMoveEvent e);

    public delegate void _DVecadEvents_EntRotateEventHandler(object sender, _DVecadEvents_EntRotateEvent e);

    public delegate void _DVecadEvents_EntScaleEventHandler(object sender, _DVecadEvents_EntScaleEvent e);

    public delegate void _DVecadEvents_EntSelectEventHandler(object sender, _DVecadEvents_EntSelectEvent e);

    public delegate void _DVecadEvents_ExecuteEventHandler(object sender, _DVecadEvents_ExecuteEvent e);

    public delegate void _DVecadEvents_FontReplaceEventHandler(object sender, _DVecadEvents_FontReplaceEvent e);

    /// <summary>
    /// Handlers of this type can change e.pDX, e.pDY and e.pDZ, and GripDrag copies those values
    /// back to its ref parameters.
    /// </summary>
    public delegate void _DVecadEvents_GripDragEventHandler(object sender, _DVecadEvents_GripDragEvent e);

    public delegate void _DVecadEvents_GripMoveEventHandler(object sender, _DVecadEvents_GripMoveEvent e);

    public delegate void _DVecadEvents_KeyDownEventHandler(object sender, _DVecadEvents_KeyDownEvent e);

    public delegate void _DVecadEvents_LevelProgressEventHandler(object sender, _DVecadEvents_LevelProgressEvent e);

    public delegate void _DVecadEvents_LoadSaveEventHandler(object sender, _DVecadEvents_LoadSaveEvent e);

    public delegate void _DVecadEvents_MouseDblClkEventHandler(object sender, _DVecadEvents_MouseDblClkEvent e);

    public delegate void _DVecadEvents_MouseDownEventHandler(object sender, _DVecadEvents_MouseDownEvent e);

    public delegate void _DVecadEvents_MouseMoveEventHandler(object sender, _DVecadEvents_MouseMoveEvent e);

    public delegate void _DVecadEvents_MouseSnapEventHandler(object sender, _DVecadEvents_MouseSnapEvent e);

    public delegate void _DVecadEvents_MouseUpEventHandler(object sender, _DVecadEvents_MouseUpEvent e);

    public delegate void _DVecadEvents_MouseWheelEventHandler(object sender, _DVecadEvents_MouseWheelEvent e);

    public delegate void _DVecadEvents_PaintEventHandler(object sender, _DVecadEvents_PaintEvent e);

    public delegate void _DVecadEvents_PolyFillEventHandler(object sender, _DVecadEvents_PolyFillEvent e);

    public delegate void _DVecadEvents_PromptEventHandler(object sender, _DVecadEvents_PromptEvent e);

    public delegate void _DVecadEvents_RegenEventHandler(object sender, _DVecadEvents_RegenEvent e);

    /// <summary>
    /// Handlers of this type can set the holder's pFileHdr, pInfo and pBits, which SaveDib writes
    /// back to its ref parameters.
    /// </summary>
    public delegate void _DVecadEvents_SaveDibEventHandler(object sender, _DVecadEvents_SaveDibEvent e);

    public delegate void _DVecadEvents_SelPageEventHandler(object sender, _DVecadEvents_SelPageEvent e);

    /// <summary>
    /// The handler receives winWidth, winHeight, the four dwg values and scale exactly as View was
    /// given them.
    /// </summary>
    public delegate void _DVecadEvents_ViewEventHandler(object sender, _DVecadEvents_ViewEvent e);
}

/*
 * Forwards each callback of the _DVecadEvents interface to a matching public delegate field, so
 * managed code can handle these calls by assigning or combining delegates instead of implementing
 * the interface itself. Every interface method checks its own delegate field; if that field is
 * set, it invokes it with the same arguments in the same order, and otherwise it returns without
 * doing anything. The fields are the only state, and the constructor starts each of them at null.
 * For ref parameters the caller gets back whatever the handlers leave in them, or its own values
 * unchanged when no handler is set.
 */
namespace VECAD_OCXLibx64
{
    /// <summary>
    /// ClassInterfaceType.None stops COM interop from generating a class interface, so COM clients
    /// reach this object only through the interfaces it implements, here _DVecadEvents. FHidden
    /// marks the type as hidden in the exported type library, so browsers of that library normally
    /// do not list it.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class _DVecadEvents_SinkHelper : VECAD_OCXLibx64._DVecadEvents
    {
        /// <summary>
        /// Each delegate field pairs by name with one interface method below and is read only by
        /// that method. The fields are public, so any holder of the object can replace a handler
        /// with = or add one with +=. A combined delegate runs its targets in the order they were
        /// added, and an exception from any target stops the rest and propagates out of the
        /// interface method to its caller.
        /// </summary>
        public _DVecadEvents_RegenEventHandler m_RegenDelegate;
        public _DVecadEvents_LoadSaveEventHandler m_LoadSaveDelegate;
        public _DVecadEvents_PaintEventHandler m_PaintDelegate;
        public _DVecadEvents_DistanceEventHandler m_DistanceDelegate;
        public _DVecadEvents_AreaEventHandler m_AreaDelegate;
        public _DVecadEvents_DrawImageEventHandler m_DrawImageDelegate;
        public _DVecadEvents_SaveDibEventHandler m_SaveDibDelegate;
        public _DVecadEvents_SelCodepageEventHandler m_SelCodepageDelegate;
        public _DVecadEvents_FontReplaceEventHandler m_FontReplaceDelegate;
        public _DVecadEvents_PromptEventHandler m_PromptDelegate;
        public _DVecadEvents_SelPageEventHandler m_SelPageDelegate;
        public _DVecadEvents_MouseMoveEventHandler m_MouseMoveDelegate;
        public _DVecadEvents_MouseDownEventHandler m_MouseDownDelegate;
        public _DVecadEvents_MouseUpEventHandler m_MouseUpDelegate;
        public _DVecadEvents_KeyDownEventHandler m_KeyDownDelegate;
        public _DVecadEvents_EntChangeEventHandler m_EntChangeDelegate;
        public _DVecadEvents_EntCreateEventHandler m_EntCreateDelegate;
        public _DVecadEvents_ExecuteEventHandler m_ExecuteDelegate;
        public _DVecadEvents_GripDragEventHandler m_GripDragDelegate;
        public _DVecadEvents_GripMoveEventHandler m_GripMoveDelegate;
        public _DVecadEvents_CmdStartEventHandler m_CmdStartDelegate;
        public _DVecadEvents_CmdLBDownEventHandler m_CmdLBDownDelegate;
        public _DVecadEvents_CmdFinishEventHandler m_CmdFinishDelegate;
        public _DVecadEvents_EntSelectEventHandler m_EntSelectDelegate;
        public _DVecadEvents_MouseDblClkEventHandler m_MouseDblClkDelegate;
        public _DVecadEvents_ViewEventHandler m_ViewDelegate;
        public _DVecadEvents_EngraveEventHandler m_EngraveDelegate;
        public _DVecadEvents_EntEraseEventHandler m_EntEraseDelegate;
        public _DVecadEvents_EntMoveEventHandler m_EntMoveDelegate;
        public _DVecadEvents_CEntGetNameEventHandler m_CEntGetNameDelegate;
        public _DVecadEvents_CEntGetPropsEventHandler m_CEntGetPropsDelegate;
        public _DVecadEvents_CEntPutPropEventHandler m_CEntPutPropDelegate;
        public _DVecadEvents_CEntGetExtsEventHandler m_CEntGetExtsDelegate;
        public _DVecadEvents_CEntNumGripsEventHandler m_CEntNumGripsDelegate;
        public _DVecadEvents_CEntGetGripEventHandler m_CEntGetGripDelegate;
        public _DVecadEvents_CEntMoveGripEventHandler m_CEntMoveGripDelegate;
        public _DVecadEvents_CEntMoveEventHandler m_CEntMoveDelegate;
        public _DVecadEvents_CEntRotateEventHandler m_CEntRotateDelegate;
        public _DVecadEvents_CEntScaleEventHandler m_CEntScaleDelegate;
        public _DVecadEvents_CEntMirrorEventHandler m_CEntMirrorDelegate;
        public _DVecadEvents_CEntDisplayEventHandler m_CEntDisplayDelegate;
        public _DVecadEvents_EntLoadEventHandler m_EntLoadDelegate;
        public _DVecadEvents_EntCopyEventHandler m_EntCopyDelegate;
        public _DVecadEvents_CCmdExecuteEventHandler m_CCmdExecuteDelegate;
        public _DVecadEvents_CCmdMouseMoveEventHandler m_CCmdMouseMoveDelegate;
        public _DVecadEvents_LevelProgressEventHandler m_LevelProgressDelegate;
        public _DVecadEvents_MouseSnapEventHandler m_MouseSnapDelegate;
        public _DVecadEvents_PolyFillEventHandler m_PolyFillDelegate;
        public _DVecadEvents_EntRotateEventHandler m_EntRotateDelegate;
        public _DVecadEvents_EntScaleEventHandler m_EntScaleDelegate;
        public _DVecadEvents_MouseWheelEventHandler m_MouseWheelDelegate;
        public _DVecadEvents_BlockCreateEventHandler m_BlockCreateDelegate;
        /// <summary>
        /// Public int that the constructor sets to 0; none of the forwarding methods read or change
        /// it, so its value is whatever code holding this object stores there.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// Shows the pattern every method here follows: test the field, invoke it with the
        /// arguments unchanged, then return. The return ends a branch that has nothing after it, so
        /// calls with and without a handler both finish at the end of the method, the only
        /// difference being whether the handler ran.
        /// </summary>
        public void Regen(int a, int b, int c)
        {
            if ((m_RegenDelegate != null))
            {
                m_RegenDelegate(a, b, c);
                return;
            }
        }
        
        public void LoadSave(int a, int b, int c)
        {
            if ((m_LoadSaveDelegate != null))
            {
                m_LoadSaveDelegate(a, b, c);
                return;
            }
        }
        
        /// <summary>
        /// Passes four ints and five doubles through in order; the parameter names carry no meaning
        /// of their own, so a handler must rely on the delegate type's parameter order when reading
        /// them.
        /// </summary>
        public void Paint(int a, int b, int c, int d, double e, double f, double g, double h, double i)
        {
            if ((m_PaintDelegate != null))
            {
                m_PaintDelegate(a, b, c, d, e, f, g, h, i);
                return;
            }
        }
        
        public void Distance(int a, double b, double c, double d, double e, double f, double g, double h, double i)
        {
            if ((m_DistanceDelegate != null))
            {
                m_DistanceDelegate(a, b, c, d, e, f, g, h, i);
                return;
            }
        }
        
        public void Area(int a, double b, double c)
        {
            if ((m_AreaDelegate != null))
            {
                m_AreaDelegate(a, b, c);
                return;
            }
        }
        
        public void DrawImage(int a, int b, int c, int d, int e, int f, int g, int h, int i, int j)
        {
            if ((m_DrawImageDelegate != null))
            {
                m_DrawImageDelegate(a, b, c, d, e, f, g, h, i, j);
                return;
            }
        }
        
        /// <summary>
        /// The three ref ints are passed by reference straight through to the handler, so values it
        /// writes reach the caller of SaveDib. For example, if the caller passes b = 0 and the
        /// handler sets b = 640, the caller sees 640; with no handler set, b comes back as 0. The
        /// string is passed by value, so changes a handler makes to its own copy do not travel
        /// back.
        /// </summary>
        public void SaveDib(string a, ref int b, ref int c, ref int d)
        {
            if ((m_SaveDibDelegate != null))
            {
                m_SaveDibDelegate(a, ref b, ref c, ref d);
                return;
            }
        }
        
        /// <summary>
        /// Takes no arguments, so the handler gets no data from this call and can only act on state
        /// it reaches by other means.
        /// </summary>
        public void SelCodepage()
        {
            if ((m_SelCodepageDelegate != null))
            {
                m_SelCodepageDelegate();
                return;
            }
        }
        
        public void FontReplace(string a, int b)
        {
            if ((m_FontReplaceDelegate != null))
            {
                m_FontReplaceDelegate(a, b);
                return;
            }
        }
        
        public void Prompt(string a)
        {
            if ((m_PromptDelegate != null))
            {
                m_PromptDelegate(a);
                return;
            }
        }
        
        public void SelPage(string a)
        {
            if ((m_SelPageDelegate != null))
            {
                m_SelPageDelegate(a);
                return;
            }
        }
        
        public void MouseMove(int a, int b, int c, int d, double e, double f, double g)
        {
            if ((m_MouseMoveDelegate != null))
            {
                m_MouseMoveDelegate(a, b, c, d, e, f, g);
                return;
            }
        }
        
        public void MouseDown(int a, int b, int c, int d, double e, double f, double g)
        {
            if ((m_MouseDownDelegate != null))
            {
                m_MouseDownDelegate(a, b, c, d, e, f, g);
                return;
            }
        }
        
        public void MouseUp(int a, int b, int c, int d, double e, double f, double g)
        {
            if ((m_MouseUpDelegate != null))
            {
                m_MouseUpDelegate(a, b, c, d, e, f, g);
                return;
            }
        }
        
        public void KeyDown(int a, int b, int c, int d)
        {
            if ((m_KeyDownDelegate != null))
            {
                m_KeyDownDelegate(a, b, c, d);
                return;
            }
        }
        
        /// <summary>
        /// The long parameter is a 64-bit integer in C#; a delegate assigned here must take a long,
        /// not an int, or it will not match the field's type.
        /// </summary>
        public void EntChange(long a)
        {
            if ((m_EntChangeDelegate != null))
            {
                m_EntChangeDelegate(a);
                return;
            }
        }
        
        public void EntCreate(long a)
        {
            if ((m_EntCreateDelegate != null))
            {
                m_EntCreateDelegate(a);
                return;
            }
        }
        
        public void Execute(int a)
        {
            if ((m_ExecuteDelegate != null))
            {
                m_ExecuteDelegate(a);
                return;
            }
        }
        
        /// <summary>
        /// c, d and e travel by reference, so a handler can change all three before control returns
        /// to the caller. For example, with c = 1.0, d = 2.0, e = 0.0 and a handler that sets c to
        /// 5.0, the caller reads back 5.0, 2.0, 0.0. If several handlers are combined, each sees
        /// the values left by the one before, so the last writer wins.
        /// </summary>
        public void GripDrag(long a, int b, ref double c, ref double d, ref double e)
        {
            if ((m_GripDragDelegate != null))
            {
                m_GripDragDelegate(a, b, ref c, ref d, ref e);
                return;
            }
        }
        
        /// <summary>
        /// Same ref flow as GripDrag, through its own field, so handlers for the two calls are set
        /// and run independently of each other.
        /// </summary>
        public void GripMove(long a, int b, ref double c, ref double d, ref double e)
        {
            if ((m_GripMoveDelegate != null))
            {
                m_GripMoveDelegate(a, b, ref c, ref d, ref e);
                return;
            }
        }
        
        public void CmdStart(int a, int b)
        {
            if ((m_CmdStartDelegate != null))
            {
                m_CmdStartDelegate(a, b);
                return;
            }
        }
        
        /// <summary>
        /// Unlike the grip methods, the first two arguments are ints and are passed by value; only
        /// c, d and e can be changed by the handler and read back by the caller.
        /// </summary>
        public void CmdLBDown(int a, int b, ref double c, ref double d, ref double e)
        {
            if ((m_CmdLBDownDelegate != null))
            {
                m_CmdLBDownDelegate(a, b, ref c, ref d, ref e);
                return;
            }
        }
        
        public void CmdFinish(int a)
        {
            if ((m_CmdFinishDelegate != null))
            {
                m_CmdFinishDelegate(a);
                return;
            }
        }
        
        public void EntSelect(long a, int b, int c)
        {
            if ((m_EntSelectDelegate != null))
            {
                m_EntSelectDelegate(a, b, c);
                return;
            }
        }
        
        public void MouseDblClk(int a, int b, int c, int d, double e, double f, double g)
        {
            if ((m_MouseDblClkDelegate != null))
            {
                m_MouseDblClkDelegate(a, b, c, d, e, f, g);
                return;
            }
        }
        
        public void View(int a, int b, double c, double d, double e, double f, double g)
        {
            if ((m_ViewDelegate != null))
            {
                m_ViewDelegate(a, b, c, d, e, f, g);
                return;
            }
        }
        
        public void Engrave(int a, double b, double c, double d, double e, double f)
        {
            if ((m_EngraveDelegate != null))
            {
                m_EngraveDelegate(a, b, c, d, e, f);
                return;
            }
        }
        
        public void EntErase(long a)
        {
            if ((m_EntEraseDelegate != null))
            {
                m_EntEraseDelegate(a);
                return;
            }
        }
        
        /// <summary>
        /// Only b, c and d are by reference; the long a reaches the handler as a copy, so
        /// reassigning it inside the handler has no effect on the caller.
        /// </summary>
        public void EntMove(long a, ref double b, ref double c, ref double d)
        {
            if ((m_EntMoveDelegate != null))
            {
                m_EntMoveDelegate(a, ref b, ref c, ref d);
                return;
            }
        }
        
        public void CEntGetName(long a)
        {
            if ((m_CEntGetNameDelegate != null))
            {
                m_CEntGetNameDelegate(a);
                return;
            }
        }
        
        public void CEntGetProps(long a)
        {
            if ((m_CEntGetPropsDelegate != null))
            {
                m_CEntGetPropsDelegate(a);
                return;
            }
        }
        
        public void CEntPutProp(long a, int b, string c)
        {
            if ((m_CEntPutPropDelegate != null))
            {
                m_CEntPutPropDelegate(a, b, c);
                return;
            }
        }
        
        /// <summary>
        /// Six doubles pass by reference, so a single handler call can fill all of them for the
        /// caller. When no handler is set the caller's six values come back exactly as sent, so any
        /// defaults the caller put in them are what it reads afterwards.
        /// </summary>
        public void CEntGetExts(long a, ref double b, ref double c, ref double d, ref double e, ref double f, ref double g)
        {
            if ((m_CEntGetExtsDelegate != null))
            {
                m_CEntGetExtsDelegate(a, ref b, ref c, ref d, ref e, ref f, ref g);
                return;
            }
        }
        
        /// <summary>
        /// b is the only by-reference value; a caller that starts it at 0 and sees 0 afterwards
        /// cannot tell whether a handler ran and wrote 0 or no handler was set.
        /// </summary>
        public void CEntNumGrips(long a, ref int b)
        {
            if ((m_CEntNumGripsDelegate != null))
            {
                m_CEntNumGripsDelegate(a, ref b);
                return;
            }
        }
        
        /// <summary>
        /// b is passed by value and c, d, e by reference, so the handler receives b as input and
        /// may write all three doubles for the caller to read back.
        /// </summary>
        public void CEntGetGrip(long a, int b, ref double c, ref double d, ref double e)
        {
            if ((m_CEntGetGripDelegate != null))
            {
                m_CEntGetGripDelegate(a, b, ref c, ref d, ref e);
                return;
            }
        }
        
        /// <summary>
        /// All arguments here are by value, unlike CEntGetGrip's, so nothing the handler does to
        /// them reaches the caller.
        /// </summary>
        public void CEntMoveGrip(long a, int b, double c, double d, double e)
        {
            if ((m_CEntMoveGripDelegate != null))
            {
                m_CEntMoveGripDelegate(a, b, c, d, e);
                return;
            }
        }
        
        public void CEntMove(long a, double b, double c, double d)
        {
            if ((m_CEntMoveDelegate != null))
            {
                m_CEntMoveDelegate(a, b, c, d);
                return;
            }
        }
        
        /// <summary>
        /// The mix of five numeric values followed by an int is forwarded unchanged; getting the
        /// delegate signature's order wrong would fail to compile rather than misroute values.
        /// </summary>
        public void CEntRotate(long a, double b, double c, double d, double e, int f)
        {
            if ((m_CEntRotateDelegate != null))
            {
                m_CEntRotateDelegate(a, b, c, d, e, f);
                return;
            }
        }
        
        public void CEntScale(long a, double b, double c, double d, double e, double f, double g)
        {
            if ((m_CEntScaleDelegate != null))
            {
                m_CEntScaleDelegate(a, b, c, d, e, f, g);
                return;
            }
        }
        
        public void CEntMirror(long a, double b, double c, int d)
        {
            if ((m_CEntMirrorDelegate != null))
            {
                m_CEntMirrorDelegate(a, b, c, d);
                return;
            }
        }
        
        public void CEntDisplay(long a)
        {
            if ((m_CEntDisplayDelegate != null))
            {
                m_CEntDisplayDelegate(a);
                return;
            }
        }
        
        public void EntLoad(long a)
        {
            if ((m_EntLoadDelegate != null))
            {
                m_EntLoadDelegate(a);
                return;
            }
        }
        
        public void EntCopy(int a, int b)
        {
            if ((m_EntCopyDelegate != null))
            {
                m_EntCopyDelegate(a, b);
                return;
            }
        }
        
        public void CCmdExecute(int a)
        {
            if ((m_CCmdExecuteDelegate != null))
            {
                m_CCmdExecuteDelegate(a);
                return;
            }
        }
        
        public void CCmdMouseMove(int a, int b, double c, double d, double e)
        {
            if ((m_CCmdMouseMoveDelegate != null))
            {
                m_CCmdMouseMoveDelegate(a, b, c, d, e);
                return;
            }
        }
        
        public void LevelProgress(int a, int b, int c)
        {
            if ((m_LevelProgressDelegate != null))
            {
                m_LevelProgressDelegate(a, b, c);
                return;
            }
        }
        
        /// <summary>
        /// a is by value; b, c and d go by reference, so a handler may overwrite the three doubles
        /// the caller reads after the call, while its own copy of a stays local.
        /// </summary>
        public void MouseSnap(double a, ref double b, ref double c, ref double d)
        {
            if ((m_MouseSnapDelegate != null))
            {
                m_MouseSnapDelegate(a, ref b, ref c, ref d);
                return;
            }
        }
        
        /// <summary>
        /// b is a uint and c, d are ref longs; a handler must use these exact types, and any values
        /// it assigns to c and d are returned to the caller, while e, f and g are copies.
        /// </summary>
        public void PolyFill(long a, uint b, ref long c, ref long d, int e, int f, int g)
        {
            if ((m_PolyFillDelegate != null))
            {
                m_PolyFillDelegate(a, b, ref c, ref d, e, f, g);
                return;
            }
        }
        
        public void EntRotate(long a, double b, double c, double d, double e)
        {
            if ((m_EntRotateDelegate != null))
            {
                m_EntRotateDelegate(a, b, c, d, e);
                return;
            }
        }
        
        /// <summary>
        /// Seven values pass by value in the order received; this method has the same parameter
        /// list as CEntScale but reads its own field, so the two calls never share a handler unless
        /// the same delegate is assigned to both.
        /// </summary>
        public void EntScale(long a, double b, double c, double d, double e, double f, double g)
        {
            if ((m_EntScaleDelegate != null))
            {
                m_EntScaleDelegate(a, b, c, d, e, f, g);
                return;
            }
        }
        
        public void MouseWheel(int a, int b)
        {
            if ((m_MouseWheelDelegate != null))
            {
                m_MouseWheelDelegate(a, b);
                return;
            }
        }
        
        /// <summary>
        /// The last of the forwarding methods; like the rest, it does nothing when its field is
        /// null, so an unhandled call is silently ignored.
        /// </summary>
        public void BlockCreate(long a)
        {
            if ((m_BlockCreateDelegate != null))
            {
                m_BlockCreateDelegate(a);
                return;
            }
        }
        
        /// <summary>
        /// Internal, so only code in this assembly can create an instance. It sets the integer
        /// field and every delegate field explicitly, which leaves each method a no-op until a
        /// handler is assigned.
        /// </summary>
        internal _DVecadEvents_SinkHelper()
        {
            // Sets the integer field to 0, the same value a newly created object already holds.
            m_dwCookie = 0;
            // This null and the ones after it match the default every reference field gets, so
            // each forwarding method starts with nothing to invoke.
            m_RegenDelegate = null;
            m_LoadSaveDelegate = null;
            m_PaintDelegate = null;
            m_DistanceDelegate = null;
            m_AreaDelegate = null;
            m_DrawImageDelegate = null;
            m_SaveDibDelegate = null;
            m_SelCodepageDelegate = null;
            m_FontReplaceDelegate = null;
            m_PromptDelegate = null;
            m_SelPageDelegate = null;
            m_MouseMoveDelegate = null;
            m_MouseDownDelegate = null;
            m_MouseUpDelegate = null;
            m_KeyDownDelegate = null;
            m_EntChangeDelegate = null;
            m_EntCreateDelegate = null;
            m_ExecuteDelegate = null;
            m_GripDragDelegate = null;
            m_GripMoveDelegate = null;
            m_CmdStartDelegate = null;
            m_CmdLBDownDelegate = null;
            m_CmdFinishDelegate = null;
            m_EntSelectDelegate = null;
            m_MouseDblClkDelegate = null;
            m_ViewDelegate = null;
            m_EngraveDelegate = null;
            m_EntEraseDelegate = null;
            m_EntMoveDelegate = null;
            m_CEntGetNameDelegate = null;
            m_CEntGetPropsDelegate = null;
            m_CEntPutPropDelegate = null;
            m_CEntGetExtsDelegate = null;
            m_CEntNumGripsDelegate = null;
            m_CEntGetGripDelegate = null;
            m_CEntMoveGripDelegate = null;
            m_CEntMoveDelegate = null;
            m_CEntRotateDelegate = null;
            m_CEntScaleDelegate = null;
            m_CEntMirrorDelegate = null;
            m_CEntDisplayDelegate = null;
            m_EntLoadDelegate = null;
            m_EntCopyDelegate = null;
            m_CCmdExecuteDelegate = null;
            m_CCmdMouseMoveDelegate = null;
            m_LevelProgressDelegate = null;
            m_MouseSnapDelegate = null;
            m_PolyFillDelegate = null;
            m_EntRotateDelegate = null;
            m_EntScaleDelegate = null;
            m_MouseWheelDelegate = null;
            m_BlockCreateDelegate = null;
        }
    }
}

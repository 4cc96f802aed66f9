/*
 * Lets Windows Forms code call methods on a hosted ActiveX control and receive the control's
 * events as .NET events. AxHost calls AttachInterfaces, which stores the control's interface in
 * ocx, and CreateSink, which connects an event multicaster to the control's connection point;
 * DetachSink disconnects that connection again. Every public method checks that ocx is set,
 * forwards its arguments unchanged and returns whatever the control returns. The internal RaiseOn
 * methods hand an argument object to any subscribed handler, and the argument classes that follow
 * are plain holders whose constructors copy each parameter into a public field of the same name.
 */
namespace AxVECAD_OCXLibx64
{
    public partial class AxVecad : System.Windows.Forms.AxHost
    {
        /// <summary>
        /// Passes the name and base point straight to the control and returns the long it produces.
        /// That long is the same type the Block methods below take as hBlock, so a caller keeps it
        /// to address the block later.
        /// </summary>
        public virtual long AddBlock(string name, double baseX, double baseY, double baseZ)
        {
            // ocx is assigned only in AttachInterfaces, and that assignment is skipped when the
            // cast there throws, so null here means there is no usable interface yet; throwing
            // stops the call before a null dereference.
            if ((this.ocx == null))
            {
                // The exception carries this method's name and marks the access as a method call
                // rather than a property get or set, so the message points at the member that was
                // called too early.
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddBlock", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // No argument is checked here: an empty or null name, a name already in use and any
            // coordinate values are all handled or rejected by the control alone.
            long retVal = ocx.AddBlock(name, baseX, baseY, baseZ);
            return retVal;
        }

        /// <summary>
        /// The int the control returns is handed back unchanged. Nothing here treats any value as
        /// failure or throws on it, so a caller that cares about the outcome has to test the result
        /// itself.
        /// </summary>
        public virtual int DeleteBlock(long hBlock)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DeleteBlock", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = ocx.DeleteBlock(hBlock);
            return retVal;
        }

        /// <summary>
        /// Nothing is cached in this wrapper; each call asks the control again for its count.
        /// </summary>
        public virtual int CountBlocks()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CountBlocks", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = ocx.CountBlocks();
            return retVal;
        }

        /// <summary>
        /// Starts a walk over the blocks: pass the returned handle to GetNextBlock, then pass each
        /// result back in. The value that ends the walk is decided by the control, not by this
        /// wrapper.
        /// </summary>
        public virtual long GetFirstBlock()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetFirstBlock", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long retVal = ocx.GetFirstBlock();
            return retVal;
        }

        /// <summary>
        /// The walk position exists on this side only as the hBlock argument; the wrapper stores
        /// nothing between calls, so the caller must pass the handle from the previous
        /// GetFirstBlock or GetNextBlock call.
        /// </summary>
        public virtual long GetNextBlock(long hBlock)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetNextBlock", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long retVal = ocx.GetNextBlock(hBlock);
            return retVal;
        }

        /// <summary>
        /// Takes an int ID, the type BlockGetID returns, and gives back a long handle of the type
        /// the other Block methods take, so this call and BlockGetID move between the two kinds of
        /// reference.
        /// </summary>
        public virtual long GetBlockByID(int idBlock)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetBlockByID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long retVal = ocx.GetBlockByID(idBlock);
            return retVal;
        }

        /// <summary>
        /// The lookup is done entirely by the control; how names are compared and what comes back
        /// when nothing matches are not decided here.
        /// </summary>
        public virtual long GetBlockByName(string blockName)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetBlockByName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long retVal = ocx.GetBlockByName(blockName);
            return retVal;
        }

        /// <summary>
        /// Gives the int form of a block reference, which is what GetBlockByID and the idBlock
        /// parameter of AddPntStyle accept.
        /// </summary>
        public virtual int BlockGetID(long hBlock)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BlockGetID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = ocx.BlockGetID(hBlock);
            return retVal;
        }

        /// <summary>
        /// The string is returned as the control gives it, with no trimming or null check;
        /// BlockPutName is the matching setter.
        /// </summary>
        public virtual string BlockGetName(long hBlock)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BlockGetName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string retVal = ocx.BlockGetName(hBlock);
            return retVal;
        }

        /// <summary>
        /// There is no return value, so the caller gets no sign here of whether the control
        /// accepted the new name; read it back with BlockGetName if that matters.
        /// </summary>
        public virtual void BlockPutName(long hBlock, string name)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BlockPutName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.BlockPutName(hBlock, name);
        }

        /// <summary>
        /// Reads one coordinate of the base point per call. BlockGetBase fetches all three in a
        /// single call to the control by filling three ref variables.
        /// </summary>
        public virtual double BlockGetBaseX(long hBlock)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BlockGetBaseX", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The control's result is cast to double and returned with its value unchanged.
            double retVal = ((double)(ocx.BlockGetBaseX(hBlock)));
            return retVal;
        }

        /// <summary>
        /// Only X is sent in this call; Y and Z have their own setters, and BlockPutBase sends all
        /// three together.
        /// </summary>
        public virtual void BlockPutBaseX(long hBlock, double x)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BlockPutBaseX", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.BlockPutBaseX(hBlock, x);
        }

        /// <summary>
        /// Same pattern as BlockGetBaseX, for the Y coordinate.
        /// </summary>
        public virtual double BlockGetBaseY(long hBlock)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BlockGetBaseY", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal = ((double)(ocx.BlockGetBaseY(hBlock)));
            return retVal;
        }

        public virtual void BlockPutBaseY(long hBlock, double y)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BlockPutBaseY", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.BlockPutBaseY(hBlock, y);
        }

        /// <summary>
        /// Same pattern as BlockGetBaseX, for the Z coordinate.
        /// </summary>
        public virtual double BlockGetBaseZ(long hBlock)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BlockGetBaseZ", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal = ((double)(ocx.BlockGetBaseZ(hBlock)));
            return retVal;
        }

        public virtual void BlockPutBaseZ(long hBlock, double z)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BlockPutBaseZ", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.BlockPutBaseZ(hBlock, z);
        }

        /// <summary>
        /// Sends all three coordinates to the control in one call instead of three separate
        /// single-axis calls.
        /// </summary>
        public virtual void BlockPutBase(long hBlock, double x, double y, double z)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BlockPutBase", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.BlockPutBase(hBlock, x, y, z);
        }

        /// <summary>
        /// Because pX, pY and pZ are ref rather than out, C# requires the caller to assign them
        /// before the call. They are passed by reference to the control, which can overwrite them,
        /// so afterwards the caller's own variables hold the values the control wrote.
        /// </summary>
        public virtual void BlockGetBase(long hBlock, ref double pX, ref double pY, ref double pZ)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BlockGetBase", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.BlockGetBase(hBlock, ref pX, ref pY, ref pZ);
        }

        /// <summary>
        /// Both arguments are handles. The wrapper does not check that hEntity exists or where it
        /// already belongs; that is left to the control.
        /// </summary>
        public virtual void BlockAddEntity(long hBlock, long hEntity)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BlockAddEntity", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.BlockAddEntity(hBlock, hEntity);
        }

        /// <summary>
        /// Starts a walk over the contents of one block. Unlike GetNextBlock, every later step
        /// needs both the block handle and the current position.
        /// </summary>
        public virtual long BlockGetFirstPtr(long hBlock)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BlockGetFirstPtr", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long retVal = ocx.BlockGetFirstPtr(hBlock);
            return retVal;
        }

        /// <summary>
        /// hPtr is passed through unchecked, so nothing on this side ties a position to the block
        /// it came from; pass the value from BlockGetFirstPtr or the previous BlockGetNextPtr for
        /// the same hBlock.
        /// </summary>
        public virtual long BlockGetNextPtr(long hBlock, long hPtr)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BlockGetNextPtr", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long retVal = ocx.BlockGetNextPtr(hBlock, hPtr);
            return retVal;
        }

        /// <summary>
        /// Unlike the Block methods, this one takes the block as an int ID, so a handle from
        /// AddBlock has to go through BlockGetID first. All six arguments are forwarded unchanged,
        /// and the long result is returned as is.
        /// </summary>
        public virtual long AddPntStyle(string name, int idBlock, double blockSize, string fontName, double textHeight, double textWidth)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddPntStyle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long retVal = ocx.AddPntStyle(name, idBlock, blockSize, fontName, textHeight, textWidth);
            return retVal;
        }

        /// <summary>
        /// AxHost calls this to hook up events. The multicaster is the object registered with the
        /// control, and the cookie holds the connection so that DetachSink can undo it.
        /// </summary>
        protected override void CreateSink()
        {
            try
            {
                // The multicaster is given this host; because the RaiseOn methods are internal,
                // code in this assembly that holds the host can call them.
                this.eventMulticaster = new AxVecadEventMulticaster(this);
                // Registers the multicaster as a sink for the _DVecadEvents interface of ocx, so
                // AttachInterfaces has to have set ocx first. Any failure here, including a null
                // ocx, is caught and dropped: method calls still work, but no events reach the
                // handlers and cookie can stay unset.
                this.cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(VECAD_OCXLibx64._DVecadEvents));
            }
            catch (System.Exception )
            {
            }
        }

        /// <summary>
        /// Reverses CreateSink by disconnecting the cookie.
        /// </summary>
        protected override void DetachSink()
        {
            try
            {
                // If CreateSink failed, cookie can be null; the resulting exception is caught and
                // ignored along with any error from Disconnect, so detaching never throws to
                // AxHost.
                this.cookie.Disconnect();
            }
            catch (System.Exception )
            {
            }
        }

        /// <summary>
        /// Fetches the control's interface once the ActiveX object exists and stores it in ocx, the
        /// field every public method checks before use.
        /// </summary>
        protected override void AttachInterfaces()
        {
            try
            {
                // If GetOcx returns an object that does not implement _DVecad, the cast throws,
                // the catch discards the exception and ocx keeps its old value. The failure then
                // shows up later as InvalidActiveXStateException from the first method called.
                this.ocx = ((VECAD_OCXLibx64._DVecad)(this.GetOcx()));
            }
            catch (System.Exception )
            {
            }
        }

        /// <summary>
        /// Each RaiseOn method has this shape: do nothing when no handler is attached, otherwise
        /// invoke the event with the given sender and argument object.
        /// </summary>
        internal void RaiseOnRegenEvent(object sender, _DVecadEvents_RegenEvent e)
        {
            // With no subscribers the event field is null and invoking it would throw, so the
            // event is simply dropped.
            if ((this.OnRegenEvent != null))
            {
                // Every subscribed handler receives the same argument object. Its fields are
                // public and writable, so a change made by one handler is visible to the handlers
                // invoked after it and to the caller of this method once it returns. The cast is
                // to the type e already has and converts nothing.
                this.OnRegenEvent(sender, ((_DVecadEvents_RegenEvent)(e)));
            }
        }

        /// <summary>
        /// The argument object is passed on exactly as received; mode, step and percent are not
        /// checked here.
        /// </summary>
        internal void RaiseOnLoadSave(object sender, _DVecadEvents_LoadSaveEvent e)
        {
            if ((this.OnLoadSave != null))
            {
                this.OnLoadSave(sender, ((_DVecadEvents_LoadSaveEvent)(e)));
            }
        }

        /// <summary>
        /// The paint argument carries hDrawDC as a plain int, and this method passes it on without
        /// using it.
        /// </summary>
        internal void RaiseOnPaintEvent(object sender, _DVecadEvents_PaintEvent e)
        {
            if ((this.OnPaintEvent != null))
            {
                this.OnPaintEvent(sender, ((_DVecadEvents_PaintEvent)(e)));
            }
        }

        internal void RaiseOnDistance(object sender, _DVecadEvents_DistanceEvent e)
        {
            if ((this.OnDistance != null))
            {
                this.OnDistance(sender, ((_DVecadEvents_DistanceEvent)(e)));
            }
        }

        internal void RaiseOnArea(object sender, _DVecadEvents_AreaEvent e)
        {
            if ((this.OnArea != null))
            {
                this.OnArea(sender, ((_DVecadEvents_AreaEvent)(e)));
            }
        }

        internal void RaiseOnDrawImage(object sender, _DVecadEvents_DrawImageEvent e)
        {
            if ((this.OnDrawImage != null))
            {
                this.OnDrawImage(sender, ((_DVecadEvents_DrawImageEvent)(e)));
            }
        }

        internal void RaiseOnSaveDib(object sender, _DVecadEvents_SaveDibEvent e)
        {
            if ((this.OnSaveDib != null))
            {
                this.OnSaveDib(sender, ((_DVecadEvents_SaveDibEvent)(e)));
            }
        }

        /// <summary>
        /// This is the only RaiseOn method here that takes plain System.EventArgs, so its handlers
        /// get the notification with no payload class.
        /// </summary>
        internal void RaiseOnSelCodepage(object sender, System.EventArgs e)
        {
            if ((this.OnSelCodepage != null))
            {
                this.OnSelCodepage(sender, e);
            }
        }

        internal void RaiseOnFontReplace(object sender, _DVecadEvents_FontReplaceEvent e)
        {
            if ((this.OnFontReplace != null))
            {
                this.OnFontReplace(sender, ((_DVecadEvents_FontReplaceEvent)(e)));
            }
        }

        internal void RaiseOnPrompt(object sender, _DVecadEvents_PromptEvent e)
        {
            if ((this.OnPrompt != null))
            {
                this.OnPrompt(sender, ((_DVecadEvents_PromptEvent)(e)));
            }
        }

        internal void RaiseOnSelPage(object sender, _DVecadEvents_SelPageEvent e)
        {
            if ((this.OnSelPage != null))
            {
                this.OnSelPage(sender, ((_DVecadEvents_SelPageEvent)(e)));
            }
        }

        /// <summary>
        /// Mouse move, down, up and double-click each have their own argument class with the same
        /// seven fields, so their handlers take different types even though they read the same
        /// data.
        /// </summary>
        internal void RaiseOnMouseMoveEvent(object sender, _DVecadEvents_MouseMoveEvent e)
        {
            if ((this.OnMouseMoveEvent != null))
            {
                this.OnMouseMoveEvent(sender, ((_DVecadEvents_MouseMoveEvent)(e)));
            }
        }

        internal void RaiseOnMouseDownEvent(object sender, _DVecadEvents_MouseDownEvent e)
        {
            if ((this.OnMouseDownEvent != null))
            {
                this.OnMouseDownEvent(sender, ((_DVecadEvents_MouseDownEvent)(e)));
            }
        }

        internal void RaiseOnMouseUpEvent(object sender, _DVecadEvents_MouseUpEvent e)
        {
            if ((this.OnMouseUpEvent != null))
            {
                this.OnMouseUpEvent(sender, ((_DVecadEvents_MouseUpEvent)(e)));
            }
        }

        /// <summary>
        /// Key state arrives as ints, bCtrl and bShift included; nothing here converts them to bool
        /// or to System.Windows.Forms.Keys.
        /// </summary>
        internal void RaiseOnKeyDownEvent(object sender, _DVecadEvents_KeyDownEvent e)
        {
            if ((this.OnKeyDownEvent != null))
            {
                this.OnKeyDownEvent(sender, ((_DVecadEvents_KeyDownEvent)(e)));
            }
        }

        internal void RaiseOnEntChange(object sender, _DVecadEvents_EntChangeEvent e)
        {
            if ((this.OnEntChange != null))
            {
                this.OnEntChange(sender, ((_DVecadEvents_EntChangeEvent)(e)));
            }
        }

        internal void RaiseOnEntCreate(object sender, _DVecadEvents_EntCreateEvent e)
        {
            if ((this.OnEntCreate != null))
            {
                this.OnEntCreate(sender, ((_DVecadEvents_EntCreateEvent)(e)));
            }
        }

        internal void RaiseOnExecuteEvent(object sender, _DVecadEvents_ExecuteEvent e)
        {
            if ((this.OnExecuteEvent != null))
            {
                this.OnExecuteEvent(sender, ((_DVecadEvents_ExecuteEvent)(e)));
            }
        }

        internal void RaiseOnGripDrag(object sender, _DVecadEvents_GripDragEvent e)
        {
            if ((this.OnGripDrag != null))
            {
                this.OnGripDrag(sender, ((_DVecadEvents_GripDragEvent)(e)));
            }
        }

        internal void RaiseOnGripMove(object sender, _DVecadEvents_GripMoveEvent e)
        {
            if ((this.OnGripMove != null))
            {
                this.OnGripMove(sender, ((_DVecadEvents_GripMoveEvent)(e)));
            }
        }

        /// <summary>
        /// The Cmd start, left-button-down and finish argument classes all carry a command int, so
        /// a handler can match the three notifications for the same command by that value.
        /// </summary>
        internal void RaiseOnCmdStart(object sender, _DVecadEvents_CmdStartEvent e)
        {
            if ((this.OnCmdStart != null))
            {
                this.OnCmdStart(sender, ((_DVecadEvents_CmdStartEvent)(e)));
            }
        }

        internal void RaiseOnCmdLBDown(object sender, _DVecadEvents_CmdLBDownEvent e)
        {
            if ((this.OnCmdLBDown != null))
            {
                this.OnCmdLBDown(sender, ((_DVecadEvents_CmdLBDownEvent)(e)));
            }
        }

        internal void RaiseOnCmdFinish(object sender, _DVecadEvents_CmdFinishEvent e)
        {
            if ((this.OnCmdFinish != null))
            {
                this.OnCmdFinish(sender, ((_DVecadEvents_CmdFinishEvent)(e)));
            }
        }

        /// <summary>
        /// The selection argument carries its flags as ints; this method passes them through
        /// without turning them into bool.
        /// </summary>
        internal void RaiseOnEntSelect(object sender, _DVecadEvents_EntSelectEvent e)
        {
            if ((this.OnEntSelect != null))
            {
                this.OnEntSelect(sender, ((_DVecadEvents_EntSelectEvent)(e)));
            }
        }

        internal void RaiseOnMouseDblClk(object sender, _DVecadEvents_MouseDblClkEvent e)
        {
            if ((this.OnMouseDblClk != null))
            {
                this.OnMouseDblClk(sender, ((_DVecadEvents_MouseDblClkEvent)(e)));
            }
        }

        internal void RaiseOnView(object sender, _DVecadEvents_ViewEvent e)
        {
            if ((this.OnView != null))
            {
                this.OnView(sender, ((_DVecadEvents_ViewEvent)(e)));
            }
        }

        internal void RaiseOnEngraveEvent(object sender, _DVecadEvents_EngraveEvent e)
        {
            if ((this.OnEngraveEvent != null))
            {
                this.OnEngraveEvent(sender, ((_DVecadEvents_EngraveEvent)(e)));
            }
        }

        internal void RaiseOnEntErase(object sender, _DVecadEvents_EntEraseEvent e)
        {
            if ((this.OnEntErase != null))
            {
                this.OnEntErase(sender, ((_DVecadEvents_EntEraseEvent)(e)));
            }
        }

        internal void RaiseOnEntMove(object sender, _DVecadEvents_EntMoveEvent e)
        {
            if ((this.OnEntMove != null))
            {
                this.OnEntMove(sender, ((_DVecadEvents_EntMoveEvent)(e)));
            }
        }

        /// <summary>
        /// The CEnt argument classes hold public fields such as pNum, pX and pXmin that a handler
        /// may assign. Since the same object is passed in here and to the handlers, code that calls
        /// this method can read any such assignments back after it returns.
        /// </summary>
        internal void RaiseOnCEntGetName(object sender, _DVecadEvents_CEntGetNameEvent e)
        {
            if ((this.OnCEntGetName != null))
            {
                this.OnCEntGetName(sender, ((_DVecadEvents_CEntGetNameEvent)(e)));
            }
        }

        internal void RaiseOnCEntGetProps(object sender, _DVecadEvents_CEntGetPropsEvent e)
        {
            if ((this.OnCEntGetProps != null))
            {
                this.OnCEntGetProps(sender, ((_DVecadEvents_CEntGetPropsEvent)(e)));
            }
        }

        internal void RaiseOnCEntPutProp(object sender, _DVecadEvents_CEntPutPropEvent e)
        {
            if ((this.OnCEntPutProp != null))
            {
                this.OnCEntPutProp(sender, ((_DVecadEvents_CEntPutPropEvent)(e)));
            }
        }

        /// <summary>
        /// The extents object is handed to the handlers unchanged; any values they write stay in
        /// that same object.
        /// </summary>
        internal void RaiseOnCEntGetExts(object sender, _DVecadEvents_CEntGetExtsEvent e)
        {
            if ((this.OnCEntGetExts != null))
            {
                this.OnCEntGetExts(sender, ((_DVecadEvents_CEntGetExtsEvent)(e)));
            }
        }

        /// <summary>
        /// Same pattern; pNum in the argument object is the field a handler would change.
        /// </summary>
        internal void RaiseOnCEntNumGrips(object sender, _DVecadEvents_CEntNumGripsEvent e)
        {
            if ((this.OnCEntNumGrips != null))
            {
                this.OnCEntNumGrips(sender, ((_DVecadEvents_CEntNumGripsEvent)(e)));
            }
        }

        internal void RaiseOnCEntGetGrip(object sender, _DVecadEvents_CEntGetGripEvent e)
        {
            if ((this.OnCEntGetGrip != null))
            {
                this.OnCEntGetGrip(sender, ((_DVecadEvents_CEntGetGripEvent)(e)));
            }
        }

        internal void RaiseOnCEntMoveGrip(object sender, _DVecadEvents_CEntMoveGripEvent e)
        {
            if ((this.OnCEntMoveGrip != null))
            {
                this.OnCEntMoveGrip(sender, ((_DVecadEvents_CEntMoveGripEvent)(e)));
            }
        }

        internal void RaiseOnCEntMove(object sender, _DVecadEvents_CEntMoveEvent e)
        {
            if ((this.OnCEntMove != null))
            {
                this.OnCEntMove(sender, ((_DVecadEvents_CEntMoveEvent)(e)));
            }
        }

        internal void RaiseOnCEntRotate(object sender, _DVecadEvents_CEntRotateEvent e)
        {
            if ((this.OnCEntRotate != null))
            {
                this.OnCEntRotate(sender, ((_DVecadEvents_CEntRotateEvent)(e)));
            }
        }

        internal void RaiseOnCEntScale(object sender, _DVecadEvents_CEntScaleEvent e)
        {
            if ((this.OnCEntScale != null))
            {
                this.OnCEntScale(sender, ((_DVecadEvents_CEntScaleEvent)(e)));
            }
        }

        internal void RaiseOnCEntMirror(object sender, _DVecadEvents_CEntMirrorEvent e)
        {
            if ((this.OnCEntMirror != null))
            {
                this.OnCEntMirror(sender, ((_DVecadEvents_CEntMirrorEvent)(e)));
            }
        }

        internal void RaiseOnCEntDisplay(object sender, _DVecadEvents_CEntDisplayEvent e)
        {
            if ((this.OnCEntDisplay != null))
            {
                this.OnCEntDisplay(sender, ((_DVecadEvents_CEntDisplayEvent)(e)));
            }
        }

        internal void RaiseOnEntLoad(object sender, _DVecadEvents_EntLoadEvent e)
        {
            if ((this.OnEntLoad != null))
            {
                this.OnEntLoad(sender, ((_DVecadEvents_EntLoadEvent)(e)));
            }
        }

        internal void RaiseOnEntCopy(object sender, _DVecadEvents_EntCopyEvent e)
        {
            if ((this.OnEntCopy != null))
            {
                this.OnEntCopy(sender, ((_DVecadEvents_EntCopyEvent)(e)));
            }
        }

        /// <summary>
        /// The CCmd argument objects are passed on like every other; nothing here runs a command
        /// itself.
        /// </summary>
        internal void RaiseOnCCmdExecute(object sender, _DVecadEvents_CCmdExecuteEvent e)
        {
            if ((this.OnCCmdExecute != null))
            {
                this.OnCCmdExecute(sender, ((_DVecadEvents_CCmdExecuteEvent)(e)));
            }
        }

        internal void RaiseOnCCmdMouseMove(object sender, _DVecadEvents_CCmdMouseMoveEvent e)
        {
            if ((this.OnCCmdMouseMove != null))
            {
                this.OnCCmdMouseMove(sender, ((_DVecadEvents_CCmdMouseMoveEvent)(e)));
            }
        }

        /// <summary>
        /// Same null-check-then-invoke shape as the other RaiseOn methods.
        /// </summary>
        internal void RaiseOnLevelProgress(object sender, _DVecadEvents_LevelProgressEvent e)
        {
            if ((this.OnLevelProgress != null))
            {
                this.OnLevelProgress(sender, ((_DVecadEvents_LevelProgressEvent)(e)));
            }
        }

        internal void RaiseOnMouseSnap(object sender, _DVecadEvents_MouseSnapEvent e)
        {
            if ((this.OnMouseSnap != null))
            {
                this.OnMouseSnap(sender, ((_DVecadEvents_MouseSnapEvent)(e)));
            }
        }

        internal void RaiseOnPolyFill(object sender, _DVecadEvents_PolyFillEvent e)
        {
            if ((this.OnPolyFill != null))
            {
                this.OnPolyFill(sender, ((_DVecadEvents_PolyFillEvent)(e)));
            }
        }

        internal void RaiseOnEntRotate(object sender, _DVecadEvents_EntRotateEvent e)
        {
            if ((this.OnEntRotate != null))
            {
                this.OnEntRotate(sender, ((_DVecadEvents_EntRotateEvent)(e)));
            }
        }

        internal void RaiseOnEntScale(object sender, _DVecadEvents_EntScaleEvent e)
        {
            if ((this.OnEntScale != null))
            {
                this.OnEntScale(sender, ((_DVecadEvents_EntScaleEvent)(e)));
            }
        }

        /// <summary>
        /// Wheel input is forwarded like the other mouse events, with no scaling or accumulation
        /// here.
        /// </summary>
        internal void RaiseOnMouseWheelEvent(object sender, _DVecadEvents_MouseWheelEvent e)
        {
            if ((this.OnMouseWheelEvent != null))
            {
                this.OnMouseWheelEvent(sender, ((_DVecadEvents_MouseWheelEvent)(e)));
            }
        }

        /// <summary>
        /// Raised through this host like every other event; nothing in this class links it to calls
        /// made through AddBlock.
        /// </summary>
        internal void RaiseOnBlockCreate(object sender, _DVecadEvents_BlockCreateEvent e)
        {
            if ((this.OnBlockCreate != null))
            {
                this.OnBlockCreate(sender, ((_DVecadEvents_BlockCreateEvent)(e)));
            }
        }
    }

    /// <summary>
    /// Holds three ints copied from the constructor with no validation, so percent is not limited
    /// to 0 through 100 here. For example, new _DVecadEvents_RegenEvent(1, 40, 7) gives step 1,
    /// percent 40 and counter 7.
    /// </summary>
    public class _DVecadEvents_RegenEvent
    {
        public int step;
        public int percent;
        public int counter;

        public _DVecadEvents_RegenEvent(int step, int percent, int counter)
        {
            this.step = step;
            this.percent = percent;
            this.counter = counter;
        }
    }

    /// <summary>
    /// The constructor takes mode first, then step and percent, whereas RegenEvent starts with
    /// step, so positional arguments cannot be copied from one constructor call to the other
    /// unchanged.
    /// </summary>
    public class _DVecadEvents_LoadSaveEvent
    {
        public int mode;
        public int step;
        public int percent;

        public _DVecadEvents_LoadSaveEvent(int mode, int step, int percent)
        {
            this.mode = mode;
            this.step = step;
            this.percent = percent;
        }
    }

    /// <summary>
    /// The window size is stored as ints while the drawing bounds and scale are doubles; this class
    /// only stores them and does no conversion between window and drawing units.
    /// </summary>
    public class _DVecadEvents_PaintEvent
    {
        public int hDrawDC;
        public int mode;
        public int winWidth;
        public int winHeight;
        public double dwgLeft;
        public double dwgBottom;
        public double dwgRight;
        public double dwgTop;
        public double scale;

        public _DVecadEvents_PaintEvent(int hDrawDC, int mode, int winWidth, int winHeight, double dwgLeft, double dwgBottom, double dwgRight, double dwgTop, double scale)
        {
            this.hDrawDC = hDrawDC;
            this.mode = mode;
            this.winWidth = winWidth;
            this.winHeight = winHeight;
            this.dwgLeft = dwgLeft;
            this.dwgBottom = dwgBottom;
            this.dwgRight = dwgRight;
            this.dwgTop = dwgTop;
            this.scale = scale;
        }
    }

    /// <summary>
    /// Holds two 3D points plus dist and sumDist as given. Nothing here computes a distance, so for
    /// points (0,0,0) and (3,4,0) the value 5 is not derived by this class, and sumDist is not
    /// added up from dist.
    /// </summary>
    public class _DVecadEvents_DistanceEvent
    {
        public int step;
        public double sumDist;
        public double dist;
        public double x1;
        public double y1;
        public double z1;
        public double x2;
        public double y2;
        public double z2;

        public _DVecadEvents_DistanceEvent(int step, double sumDist, double dist, double x1, double y1, double z1, double x2, double y2, double z2)
        {
            this.step = step;
            this.sumDist = sumDist;
            this.dist = dist;
            this.x1 = x1;
            this.y1 = y1;
            this.z1 = z1;
            this.x2 = x2;
            this.y2 = y2;
            this.z2 = z2;
        }
    }

    /// <summary>
    /// areaLast and areaTotal are stored separately; this class never sums or compares them.
    /// </summary>
    public class _DVecadEvents_AreaEvent
    {
        public int step;
        public double areaLast;
        public double areaTotal;

        public _DVecadEvents_AreaEvent(int step, double areaLast, double areaTotal)
        {
            this.step = step;
            this.areaLast = areaLast;
            this.areaTotal = areaTotal;
        }
    }

    /// <summary>
    /// All ten values are ints. The window is given as left, top, right and bottom, but the image
    /// as left and bottom plus width and height, so matching the two needs width = right - left;
    /// for example winLeft 10 and winRight 110 give a width of 100.
    /// </summary>
    public class _DVecadEvents_DrawImageEvent
    {
        public int hDrawDC;
        public int winLeft;
        public int winTop;
        public int winRight;
        public int winBottom;
        public int imgID;
        public int imgLeft;
        public int imgBottom;
        public int imgWidth;
        public int imgHeight;

        public _DVecadEvents_DrawImageEvent(int hDrawDC, int winLeft, int winTop, int winRight, int winBottom, int imgID, int imgLeft, int imgBottom, int imgWidth, int imgHeight)
        {
            this.hDrawDC = hDrawDC;
            this.winLeft = winLeft;
            this.winTop = winTop;
            this.winRight = winRight;
            this.winBottom = winBottom;
            this.imgID = imgID;
            this.imgLeft = imgLeft;
            this.imgBottom = imgBottom;
            this.imgWidth = imgWidth;
            this.imgHeight = imgHeight;
        }
    }

    /// <summary>
    /// Stores a file name and three int values. The class only stores these ints and never
    /// dereferences them.
    /// </summary>
    public class _DVecadEvents_SaveDibEvent
    {
        public string fileName;
        public int pFileHdr;
        public int pInfo;
        public int pBits;

        public _DVecadEvents_SaveDibEvent(string fileName, int pFileHdr, int pInfo, int pBits)
        {
            this.fileName = fileName;
            this.pFileHdr = pFileHdr;
            this.pInfo = pInfo;
            this.pBits = pBits;
        }
    }

    /// <summary>
    /// bBigFont stays an int and is not converted to bool.
    /// </summary>
    public class _DVecadEvents_FontReplaceEvent
    {
        public string fontName;
        public int bBigFont;

        public _DVecadEvents_FontReplaceEvent(string fontName, int bBigFont)
        {
            this.fontName = fontName;
            this.bBigFont = bBigFont;
        }
    }

    /// <summary>
    /// Holds one string, possibly null; nothing here checks it.
    /// </summary>
    public class _DVecadEvents_PromptEvent
    {
        public string text;

        public _DVecadEvents_PromptEvent(string text)
        {
            this.text = text;
        }
    }

    /// <summary>
    /// Holds one string copied as given.
    /// </summary>
    public class _DVecadEvents_SelPageEvent
    {
        public string pageName;

        public _DVecadEvents_SelPageEvent(string pageName)
        {
            this.pageName = pageName;
        }
    }

    /// <summary>
    /// Window coordinates are ints and drawing coordinates are doubles, stored side by side in one
    /// object; no transform between them happens here.
    /// </summary>
    public class _DVecadEvents_MouseMoveEvent
    {
        public int button;
        public int flags;
        public int xwin;
        public int ywin;
        public double xdwg;
        public double ydwg;
        public double zdwg;

        public _DVecadEvents_MouseMoveEvent(int button, int flags, int xwin, int ywin, double xdwg, double ydwg, double zdwg)
        {
            this.button = button;
            this.flags = flags;
            this.xwin = xwin;
            this.ywin = ywin;
            this.xdwg = xdwg;
            this.ydwg = ydwg;
            this.zdwg = zdwg;
        }
    }

    /// <summary>
    /// Same seven fields as _DVecadEvents_MouseMoveEvent, as a separate type.
    /// </summary>
    public class _DVecadEvents_MouseDownEvent
    {
        public int button;
        public int flags;
        public int xwin;
        public int ywin;
        public double xdwg;
        public double ydwg;
        public double zdwg;

        public _DVecadEvents_MouseDownEvent(int button, int flags, int xwin, int ywin, double xdwg, double ydwg, double zdwg)
        {
            this.button = button;
            this.flags = flags;
            this.xwin = xwin;
            this.ywin = ywin;
            this.xdwg = xdwg;
            this.ydwg = ydwg;
            this.zdwg = zdwg;
        }
    }

    public class _DVecadEvents_MouseUpEvent
    {
        public int button;
        public int flags;
        public int xwin;
        public int ywin;
        public double xdwg;
        public double ydwg;
        public double zdwg;

        public _DVecadEvents_MouseUpEvent(int button, int flags, int xwin, int ywin, double xdwg, double ydwg, double zdwg)
        {
            this.button = button;
            this.flags = flags;
            this.xwin = xwin;
            this.ywin = ywin;
            this.xdwg = xdwg;
            this.ydwg = ydwg;
            this.zdwg = zdwg;
        }
    }

    /// <summary>
    /// virtKey and flags are stored as raw ints, with no mapping to System.Windows.Forms.Keys.
    /// </summary>
    public class _DVecadEvents_KeyDownEvent
    {
        public int virtKey;
        public int flags;
        public int bCtrl;
        public int bShift;

        public _DVecadEvents_KeyDownEvent(int virtKey, int flags, int bCtrl, int bShift)
        {
            this.virtKey = virtKey;
            this.flags = flags;
            this.bCtrl = bCtrl;
            this.bShift = bShift;
        }
    }

    /// <summary>
    /// Carries only a long entity handle, the same type as the block handles that AddBlock returns.
    /// </summary>
    public class _DVecadEvents_EntChangeEvent
    {
        public long hEnt;

        public _DVecadEvents_EntChangeEvent(long hEnt)
        {
            this.hEnt = hEnt;
        }
    }

    public class _DVecadEvents_EntCreateEvent
    {
        public long hEnt;

        public _DVecadEvents_EntCreateEvent(long hEnt)
        {
            this.hEnt = hEnt;
        }
    }

    /// <summary>
    /// The command is a bare int; its meaning is not defined here.
    /// </summary>
    public class _DVecadEvents_ExecuteEvent
    {
        public int command;

        public _DVecadEvents_ExecuteEvent(int command)
        {
            this.command = command;
        }
    }

    /// <summary>
    /// Holds an entity handle, a grip index and three doubles. _DVecadEvents_GripMoveEvent has the
    /// identical field list, but the two are distinct types.
    /// </summary>
    public class _DVecadEvents_GripDragEvent
    {
        public long hEnt;
        public int iGrip;
        public double pDX;
        public double pDY;
        public double pDZ;

        public _DVecadEvents_GripDragEvent(long hEnt, int iGrip, double pDX, double pDY, double pDZ)
        {
            this.hEnt = hEnt;
            this.iGrip = iGrip;
            this.pDX = pDX;
            this.pDY = pDY;
            this.pDZ = pDZ;
        }
    }

    public class _DVecadEvents_GripMoveEvent
    {
        public long hEnt;
        public int iGrip;
        public double pDX;
        public double pDY;
        public double pDZ;

        public _DVecadEvents_GripMoveEvent(long hEnt, int iGrip, double pDX, double pDY, double pDZ)
        {
            this.hEnt = hEnt;
            this.iGrip = iGrip;
            this.pDX = pDX;
            this.pDY = pDY;
            this.pDZ = pDZ;
        }
    }

    /// <summary>
    /// nSteps is stored next to command as given, with no check that it is positive.
    /// </summary>
    public class _DVecadEvents_CmdStartEvent
    {
        public int command;
        public int nSteps;

        public _DVecadEvents_CmdStartEvent(int command, int nSteps)
        {
            this.command = command;
            this.nSteps = nSteps;
        }
    }

    /// <summary>
    /// The step and point are copied from the constructor; this class does not track which step
    /// comes next.
    /// </summary>
    public class _DVecadEvents_CmdLBDownEvent
    {
        public int command;
        public int step;
        public double pX;
        public double pY;
        public double pZ;

        public _DVecadEvents_CmdLBDownEvent(int command, int step, double pX, double pY, double pZ)
        {
            this.command = command;
            this.step = step;
            this.pX = pX;
            this.pY = pY;
            this.pZ = pZ;
        }
    }

    public class _DVecadEvents_CmdFinishEvent
    {
        public int command;

        public _DVecadEvents_CmdFinishEvent(int command)
        {
            this.command = command;
        }
    }

    /// <summary>
    /// bSelect and bFinal are int flags, not bool, so a handler converts them itself.
    /// </summary>
    public class _DVecadEvents_EntSelectEvent
    {
        public long hEnt;
        public int bSelect;
        public int bFinal;

        public _DVecadEvents_EntSelectEvent(long hEnt, int bSelect, int bFinal)
        {
            this.hEnt = hEnt;
            this.bSelect = bSelect;
            this.bFinal = bFinal;
        }
    }

    /// <summary>
    /// The fourth mouse argument class with the same seven fields as the move, down and up classes.
    /// </summary>
    public class _DVecadEvents_MouseDblClkEvent
    {
        public int button;
        public int flags;
        public int xwin;
        public int ywin;
        public double xdwg;
        public double ydwg;
        public double zdwg;

        public _DVecadEvents_MouseDblClkEvent(int button, int flags, int xwin, int ywin, double xdwg, double ydwg, double zdwg)
        {
            this.button = button;
            this.flags = flags;
            this.xwin = xwin;
            this.ywin = ywin;
            this.xdwg = xdwg;
            this.ydwg = ydwg;
            this.zdwg = zdwg;
        }
    }

    /// <summary>
    /// Has the window and drawing fields of _DVecadEvents_PaintEvent without hDrawDC and mode.
    /// </summary>
    public class _DVecadEvents_ViewEvent
    {
        public int winWidth;
        public int winHeight;
        public double dwgLeft;
        public double dwgBottom;
        public double dwgRight;
        public double dwgTop;
        public double scale;

        public _DVecadEvents_ViewEvent(int winWidth, int winHeight, double dwgLeft, double dwgBottom, double dwgRight, double dwgTop, double scale)
        {
            this.winWidth = winWidth;
            this.winHeight = winHeight;
            this.dwgLeft = dwgLeft;
            this.dwgBottom = dwgBottom;
            this.dwgRight = dwgRight;
            this.dwgTop = dwgTop;
            this.scale = scale;
        }
    }

    /// <summary>
    /// percent is a double here, while RegenEvent and LoadSaveEvent store percent as an int.
    /// </summary>
    public class _DVecadEvents_EngraveEvent
    {
        public int stage;
        public double percent;
        public double x1;
        public double y1;
        public double x2;
        public double y2;

        public _DVecadEvents_EngraveEvent(int stage, double percent, double x1, double y1, double x2, double y2)
        {
            this.stage = stage;
            this.percent = percent;
            this.x1 = x1;
            this.y1 = y1;
            this.x2 = x2;
            this.y2 = y2;
        }
    }

    public class _DVecadEvents_EntEraseEvent
    {
        public long hEnt;

        public _DVecadEvents_EntEraseEvent(long hEnt)
        {
            this.hEnt = hEnt;
        }
    }

    /// <summary>
    /// Holds an entity handle and three double deltas, copied as given.
    /// </summary>
    public class _DVecadEvents_EntMoveEvent
    {
        public long hEnt;
        public double pDX;
        public double pDY;
        public double pDZ;

        public _DVecadEvents_EntMoveEvent(long hEnt, double pDX, double pDY, double pDZ)
        {
            this.hEnt = hEnt;
            this.pDX = pDX;
            this.pDY = pDY;
            this.pDZ = pDZ;
        }
    }

    /// <summary>
    /// Carries only the entity handle.
    /// </summary>
    public class _DVecadEvents_CEntGetNameEvent
    {
        public long hEnt;

        public _DVecadEvents_CEntGetNameEvent(long hEnt)
        {
            this.hEnt = hEnt;
        }
    }

    public class _DVecadEvents_CEntGetPropsEvent
    {
        public long hEnt;

        public _DVecadEvents_CEntGetPropsEvent(long hEnt)
        {
            this.hEnt = hEnt;
        }
    }

    /// <summary>
    /// szValue carries the new value as a string whatever property propId selects; parsing it for
    /// that property is left to the handler.
    /// </summary>
    public class _DVecadEvents_CEntPutPropEvent
    {
        public long hEnt;
        public int propId;
        public string szValue;

        public _DVecadEvents_CEntPutPropEvent(long hEnt, int propId, string szValue)
        {
            this.hEnt = hEnt;
            this.propId = propId;
            this.szValue = szValue;
        }
    }

    /// <summary>
    /// Extents are stored as a minimum and a maximum per axis; the constructor does not check that
    /// each minimum is at most its maximum.
    /// </summary>
    public class _DVecadEvents_CEntGetExtsEvent
    {
        public long hEnt;
        public double pXmin;
        public double pYmin;
        public double pZmin;
        public double pXmax;
        public double pYmax;
        public double pZmax;

        public _DVecadEvents_CEntGetExtsEvent(long hEnt, double pXmin, double pYmin, double pZmin, double pXmax, double pYmax, double pZmax)
        {
            this.hEnt = hEnt;
            this.pXmin = pXmin;
            this.pYmin = pYmin;
            this.pZmin = pZmin;
            this.pXmax = pXmax;
            this.pYmax = pYmax;
            this.pZmax = pZmax;
        }
    }

    /// <summary>
    /// pNum is a public int that starts with the constructor's value and can be reassigned by a
    /// handler.
    /// </summary>
    public class _DVecadEvents_CEntNumGripsEvent
    {
        public long hEnt;
        public int pNum;

        public _DVecadEvents_CEntNumGripsEvent(long hEnt, int pNum)
        {
            this.hEnt = hEnt;
            this.pNum = pNum;
        }
    }

    /// <summary>
    /// Holds the grip index and a point; the index is not range-checked against any grip count.
    /// </summary>
    public class _DVecadEvents_CEntGetGripEvent
    {
        public long hEnt;
        public int iGrip;
        public double pX;
        public double pY;
        public double pZ;

        public _DVecadEvents_CEntGetGripEvent(long hEnt, int iGrip, double pX, double pY, double pZ)
        {
            this.hEnt = hEnt;
            this.iGrip = iGrip;
            this.pX = pX;
            this.pY = pY;
            this.pZ = pZ;
        }
    }

    /// <summary>
    /// Uses dX, dY and dZ where the grip-drag class uses pDX, pDY and pDZ; the fields are otherwise
    /// laid out the same way after the handle and grip index.
    /// </summary>
    public class _DVecadEvents_CEntMoveGripEvent
    {
        public long hEnt;
        public int iGrip;
        public double dX;
        public double dY;
        public double dZ;

        public _DVecadEvents_CEntMoveGripEvent(long hEnt, int iGrip, double dX, double dY, double dZ)
        {
            this.hEnt = hEnt;
            this.iGrip = iGrip;
            this.dX = dX;
            this.dY = dY;
            this.dZ = dZ;
        }
    }

    /// <summary>
    /// Stores an entity handle and three double deltas.
    /// </summary>
    public class _DVecadEvents_CEntMoveEvent
    {
        public long hEnt;
        public double dX;
        public double dY;
        public double dZ;

        public _DVecadEvents_CEntMoveEvent(long hEnt, double dX, double dY, double dZ)
        {
            this.hEnt = hEnt;
            this.dX = dX;
            this.dY = dY;
            this.dZ = dZ;
        }
    }
}

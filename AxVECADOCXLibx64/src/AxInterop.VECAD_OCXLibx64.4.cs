/*
 * Exposes the layer, linetype, page and text-style calls of a hosted ActiveX control as virtual
 * methods on an AxHost subclass. Every method follows one pattern. If the ocx field is null, it
 * throws AxHost.InvalidActiveXStateException, naming itself and ActiveXInvokeKind.MethodInvoke.
 * Otherwise it passes its arguments unchanged to the same-named method on ocx and returns that
 * call's result unchanged, or nothing for void methods. Objects are passed around as long values
 * (hLayer, hLtype, hPage, hTStyle) that the First/Next, ByID, ByName and Add methods return and
 * the accessor methods take back in. These methods keep no state of their own beyond reading ocx.
 */
namespace AxVECAD_OCXLibx64
{
    public partial class AxVecad : System.Windows.Forms.AxHost
    {
        /// <summary>
        /// Asks the control for the current layer on every call; nothing is cached here, so the
        /// value always reflects the control at the moment of the call.
        /// </summary>
        public virtual long GetCurLayer()
        {
            // The null check comes before any use of ocx. Calling this before the control is
            // available therefore raises InvalidActiveXStateException instead of
            // NullReferenceException, and the string argument identifies which wrapper was called.
            if ((this.ocx == null))
            {
                // ActiveXInvokeKind.MethodInvoke marks the failure as a method call rather than a
                // property get or set. Every wrapper in this class uses that kind, including the
                // getter-style ones such as LayerGetName.
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCurLayer", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The control's result is stored in a local and returned as is. No test for zero or
            // any failure value is made here, so callers must check the value themselves.
            long returnvalue = this.ocx.GetCurLayer();
            return returnvalue;
        }
        
        /// <summary>
        /// hLayer is forwarded without validation, so zero, a stale value or a value from another
        /// kind of object reaches the control unchanged. The returned long is whatever the control
        /// reports.
        /// </summary>
        public virtual long SetCurLayer(long hLayer)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCurLayer", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.SetCurLayer(hLayer);
            return returnvalue;
        }
        
        /// <summary>
        /// This method takes an int ID, while SetCurLayer takes a long handle. LayerGetID takes a
        /// long and returns an int, and GetLayerByID takes an int and returns a long; those two
        /// calls map between the forms.
        /// </summary>
        public virtual long SetCurLayerByID(int idLayer)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCurLayerByID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.SetCurLayerByID(idLayer);
            return returnvalue;
        }
        
        /// <summary>
        /// layerName is marshalled as given. The wrapper does no trimming, no case folding and no
        /// null or empty check, so those cases are left entirely to the control.
        /// </summary>
        public virtual long SetCurLayerByName(string layerName)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCurLayerByName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.SetCurLayerByName(layerName);
            return returnvalue;
        }
        
        /// <summary>
        /// Starts a layer walk: pass this result to GetNextLayer, then feed each result back in.
        /// The wrapper has no end-of-list test, so the loop must stop on whatever value the control
        /// uses to mean no further layer.
        /// </summary>
        public virtual long GetFirstLayer()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetFirstLayer", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.GetFirstLayer();
            return returnvalue;
        }
        
        /// <summary>
        /// The walk's position exists only as the hLayer argument; this object stores nothing
        /// between calls. Restarting a walk means calling GetFirstLayer again.
        /// </summary>
        public virtual long GetNextLayer(long hLayer)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetNextLayer", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.GetNextLayer(hLayer);
            return returnvalue;
        }
        
        /// <summary>
        /// Forwards to the control's GetLayerByID and returns its long; a missing ID is not
        /// detected here.
        /// </summary>
        public virtual long GetLayerByID(int idLayer)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetLayerByID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.GetLayerByID(idLayer);
            return returnvalue;
        }
        
        /// <summary>
        /// Takes the same kind of argument as SetCurLayerByName but calls the control's
        /// GetLayerByName. The name is passed through with no null check.
        /// </summary>
        public virtual long GetLayerByName(string layerName)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetLayerByName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.GetLayerByName(layerName);
            return returnvalue;
        }
        
        /// <summary>
        /// A no-argument void call, so any reordering happens inside the control. There is no
        /// return value to check; a failure can only show up as an exception from the call.
        /// </summary>
        public virtual void SortLayers()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SortLayers", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SortLayers();
        }
        
        /// <summary>
        /// Takes a long handle and returns the int form that the ByID methods accept.
        /// </summary>
        public virtual int LayerGetID(long hLayer)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LayerGetID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnvalue = this.ocx.LayerGetID(hLayer);
            return returnvalue;
        }
        
        /// <summary>
        /// The string comes straight from the control and is returned without a null check, so
        /// callers that need a non-null string should test it.
        /// </summary>
        public virtual string LayerGetName(long hLayer)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LayerGetName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnvalue = this.ocx.LayerGetName(hLayer);
            return returnvalue;
        }
        
        /// <summary>
        /// Handle first and new value second is the argument order every Put method here uses.
        /// Nothing is returned, so to confirm the change, read it back with LayerGetName.
        /// </summary>
        public virtual void LayerPutName(long hLayer, string name)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LayerPutName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LayerPutName(hLayer, name);
        }
        
        /// <summary>
        /// The color is a plain int with no conversion to System.Drawing.Color. Its encoding is
        /// whatever the control uses, so copy it between layers as an int rather than converting
        /// it.
        /// </summary>
        public virtual int LayerGetColor(long hLayer)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LayerGetColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnvalue = this.ocx.LayerGetColor(hLayer);
            return returnvalue;
        }
        
        /// <summary>
        /// color is forwarded as an int without range checks; negative or large values reach the
        /// control unchanged.
        /// </summary>
        public virtual void LayerPutColor(long hLayer, int color)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LayerPutColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LayerPutColor(hLayer, color);
        }
        
        /// <summary>
        /// Returns the lineweight as an int exactly as the control reports it; no unit conversion
        /// happens here.
        /// </summary>
        public virtual int LayerGetLineweight(long hLayer)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LayerGetLineweight", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnvalue = this.ocx.LayerGetLineweight(hLayer);
            return returnvalue;
        }
        
        /// <summary>
        /// lweight is forwarded without validation.
        /// </summary>
        public virtual void LayerPutLineweight(long hLayer, int lweight)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LayerPutLineweight", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LayerPutLineweight(hLayer, lweight);
        }
        
        /// <summary>
        /// Returns an int, the same type LinetypeGetID returns and GetLinetypeByID and
        /// SetCurLinetypeByID accept. This is how a layer's linetype can be turned back into a
        /// linetype handle via GetLinetypeByID.
        /// </summary>
        public virtual int LayerGetLinetypeID(long hLayer)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LayerGetLinetypeID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnvalue = this.ocx.LayerGetLinetypeID(hLayer);
            return returnvalue;
        }
        
        /// <summary>
        /// Takes an int ID, not a long linetype handle. To assign a linetype held as hLtype, pass
        /// LinetypeGetID(hLtype); passing a long here would need an explicit cast, which does not
        /// convert the value into an ID.
        /// </summary>
        public virtual void LayerPutLinetypeID(long hLayer, int idLtype)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LayerPutLinetypeID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LayerPutLinetypeID(hLayer, idLtype);
        }
        
        /// <summary>
        /// Returns an int level unchanged from the control.
        /// </summary>
        public virtual int LayerGetLevel(long hLayer)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LayerGetLevel", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnvalue = this.ocx.LayerGetLevel(hLayer);
            return returnvalue;
        }
        
        /// <summary>
        /// level is passed as an int with no range check.
        /// </summary>
        public virtual void LayerPutLevel(long hLayer, int level)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LayerPutLevel", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LayerPutLevel(hLayer, level);
        }
        
        /// <summary>
        /// This wrapper stores no user data itself; the value is read from the control on each
        /// call.
        /// </summary>
        public virtual int LayerGetUserData(long hLayer)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LayerGetUserData", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnvalue = this.ocx.LayerGetUserData(hLayer);
            return returnvalue;
        }
        
        /// <summary>
        /// The int value is handed to the control as is; the wrapper neither reads nor interprets
        /// it.
        /// </summary>
        public virtual void LayerPutUserData(long hLayer, int value)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LayerPutUserData", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LayerPutUserData(hLayer, value);
        }
        
        /// <summary>
        /// Returns an int count. Since nothing is cached, a count taken before adding or removing
        /// entities may not match a later walk with LayerGetFirstEntity.
        /// </summary>
        public virtual int LayerCountEntities(long hLayer)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LayerCountEntities", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnvalue = this.ocx.LayerCountEntities(hLayer);
            return returnvalue;
        }
        
        /// <summary>
        /// Starts an entity walk within one layer; continue it with LayerGetNextEntity, passing the
        /// same hLayer.
        /// </summary>
        public virtual long LayerGetFirstEntity(long hLayer)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LayerGetFirstEntity", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.LayerGetFirstEntity(hLayer);
            return returnvalue;
        }
        
        /// <summary>
        /// Needs both the layer and the previous entity. Keep hLayer the same on every step of one
        /// walk, and stop on whatever value the control returns for no further entity, since the
        /// wrapper has no end test.
        /// </summary>
        public virtual long LayerGetNextEntity(long hLayer, long hEntity)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LayerGetNextEntity", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.LayerGetNextEntity(hLayer, hEntity);
            return returnvalue;
        }
        
        /// <summary>
        /// The lock flag comes back as an int, not a bool. No conversion is done here, so test it
        /// with != 0 or against the control's own values.
        /// </summary>
        public virtual int LayerGetLock(long hLayer)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LayerGetLock", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnvalue = this.ocx.LayerGetLock(hLayer);
            return returnvalue;
        }
        
        /// <summary>
        /// bLock is an int, so any int value is forwarded; the wrapper does not restrict it to two
        /// states.
        /// </summary>
        public virtual void LayerPutLock(long hLayer, int bLock)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LayerPutLock", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LayerPutLock(hLayer, bLock);
        }
        
        /// <summary>
        /// Same int-flag rule as LayerGetLock: the value is returned exactly as the control gives
        /// it.
        /// </summary>
        public virtual int LayerGetVisible(long hLayer)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LayerGetVisible", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnvalue = this.ocx.LayerGetVisible(hLayer);
            return returnvalue;
        }
        
        /// <summary>
        /// bVisible is forwarded unchanged; no repaint or refresh is requested by this wrapper.
        /// </summary>
        public virtual void LayerPutVisible(long hLayer, int bVisible)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LayerPutVisible", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LayerPutVisible(hLayer, bVisible);
        }
        
        /// <summary>
        /// Returns an int flag with no bool conversion.
        /// </summary>
        public virtual int LayerGetPrintable(long hLayer)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LayerGetPrintable", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnvalue = this.ocx.LayerGetPrintable(hLayer);
            return returnvalue;
        }
        
        /// <summary>
        /// bPrint is forwarded as an int without validation.
        /// </summary>
        public virtual void LayerPutPrintable(long hLayer, int bPrint)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LayerPutPrintable", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LayerPutPrintable(hLayer, bPrint);
        }
        
        /// <summary>
        /// Counts linetypes by asking the control on each call; the result is not cached here.
        /// </summary>
        public virtual int CountLinetypes()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CountLinetypes", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnvalue = this.ocx.CountLinetypes();
            return returnvalue;
        }
        
        /// <summary>
        /// All three strings go to the control unchanged and in this order. The returned long is
        /// not checked, so a failed add is only visible through the value the control returns.
        /// </summary>
        public virtual long AddLinetype(string name, string data, string picture)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddLinetype", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.AddLinetype(name, data, picture);
            return returnvalue;
        }
        
        /// <summary>
        /// Unlike the Put methods, this returns an int from the control, which is passed back
        /// unchecked. The caller decides what counts as success.
        /// </summary>
        public virtual int DeleteLinetype(long hLtype)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DeleteLinetype", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnvalue = this.ocx.DeleteLinetype(hLtype);
            return returnvalue;
        }
        
        /// <summary>
        /// Reads the current linetype from the control each time; compare it with a held hLtype
        /// rather than caching it.
        /// </summary>
        public virtual long GetCurLinetype()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCurLinetype", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.GetCurLinetype();
            return returnvalue;
        }
        
        /// <summary>
        /// hLtype is forwarded without checking that it came from a linetype call.
        /// </summary>
        public virtual long SetCurLinetype(long hLtype)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCurLinetype", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.SetCurLinetype(hLtype);
            return returnvalue;
        }
        
        /// <summary>
        /// Takes the int form produced by LinetypeGetID or LayerGetLinetypeID.
        /// </summary>
        public virtual long SetCurLinetypeByID(int idLtype)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCurLinetypeByID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.SetCurLinetypeByID(idLtype);
            return returnvalue;
        }
        
        /// <summary>
        /// ltypeName is passed through with no null, case or whitespace handling.
        /// </summary>
        public virtual long SetCurLinetypeByName(string ltypeName)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCurLinetypeByName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.SetCurLinetypeByName(ltypeName);
            return returnvalue;
        }
        
        /// <summary>
        /// Starts a linetype walk; pass each result to GetNextLinetype. No end test is done here.
        /// </summary>
        public virtual long GetFirstLinetype()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetFirstLinetype", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.GetFirstLinetype();
            return returnvalue;
        }
        
        /// <summary>
        /// The position lives only in hLtype; nothing is stored between calls.
        /// </summary>
        public virtual long GetNextLinetype(long hLtype)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetNextLinetype", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.GetNextLinetype(hLtype);
            return returnvalue;
        }
        
        /// <summary>
        /// Turns the int form back into a long; an unknown ID is not detected by the wrapper.
        /// </summary>
        public virtual long GetLinetypeByID(int idLtype)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetLinetypeByID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.GetLinetypeByID(idLtype);
            return returnvalue;
        }
        
        /// <summary>
        /// A lookup by name with the same pass-through handling as SetCurLinetypeByName.
        /// </summary>
        public virtual long GetLinetypeByName(string ltypeName)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetLinetypeByName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.GetLinetypeByName(ltypeName);
            return returnvalue;
        }
        
        /// <summary>
        /// The long-to-int counterpart of GetLinetypeByID.
        /// </summary>
        public virtual int LinetypeGetID(long hLtype)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LinetypeGetID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnvalue = this.ocx.LinetypeGetID(hLtype);
            return returnvalue;
        }
        
        /// <summary>
        /// The returned string is not null-checked.
        /// </summary>
        public virtual string LinetypeGetName(long hLtype)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LinetypeGetName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnvalue = this.ocx.LinetypeGetName(hLtype);
            return returnvalue;
        }
        
        /// <summary>
        /// A void Put; read the name back with LinetypeGetName to confirm it.
        /// </summary>
        public virtual void LinetypePutName(long hLtype, string name)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LinetypePutName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LinetypePutName(hLtype, name);
        }
        
        /// <summary>
        /// This and the two checks after it each return an int flag from the control for a single
        /// handle, with no bool conversion.
        /// </summary>
        public virtual int LinetypeIsByLayer(long hLtype)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LinetypeIsByLayer", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnvalue = this.ocx.LinetypeIsByLayer(hLtype);
            return returnvalue;
        }
        
        /// <summary>
        /// Same int-flag handling as LinetypeIsByLayer.
        /// </summary>
        public virtual int LinetypeIsByBlock(long hLtype)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LinetypeIsByBlock", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnvalue = this.ocx.LinetypeIsByBlock(hLtype);
            return returnvalue;
        }
        
        /// <summary>
        /// Same int-flag handling; the three checks are separate calls and are not combined here.
        /// </summary>
        public virtual int LinetypeIsContinuous(long hLtype)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LinetypeIsContinuous", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnvalue = this.ocx.LinetypeIsContinuous(hLtype);
            return returnvalue;
        }
        
        /// <summary>
        /// The five arguments go across in the order name, size, orient, width, height. The
        /// integers are forwarded without range checks, so a zero or negative width or height
        /// reaches the control as given.
        /// </summary>
        public virtual long AddPage(string name, int size, int orient, int width, int height)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddPage", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.AddPage(name, size, orient, width, height);
            return returnvalue;
        }
        
        /// <summary>
        /// Returns the control's int result unchanged, as DeleteLinetype does; the wrapper makes no
        /// check on it.
        /// </summary>
        public virtual int DeletePage(long hPage)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DeletePage", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnvalue = this.ocx.DeletePage(hPage);
            return returnvalue;
        }
        
        /// <summary>
        /// The page count is read from the control on each call.
        /// </summary>
        public virtual int CountPages()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CountPages", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnvalue = this.ocx.CountPages();
            return returnvalue;
        }
        
        /// <summary>
        /// The current page is not cached; each call asks the control.
        /// </summary>
        public virtual long GetCurPage()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCurPage", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.GetCurPage();
            return returnvalue;
        }
        
        /// <summary>
        /// hPage is forwarded unchanged.
        /// </summary>
        public virtual long SetCurPage(long hPage)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCurPage", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.SetCurPage(hPage);
            return returnvalue;
        }
        
        /// <summary>
        /// Takes the int form that PageGetID returns.
        /// </summary>
        public virtual long SetCurPageByID(int idPage)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCurPageByID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.SetCurPageByID(idPage);
            return returnvalue;
        }
        
        /// <summary>
        /// pageName is forwarded as is.
        /// </summary>
        public virtual long SetCurPageByName(string pageName)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCurPageByName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.SetCurPageByName(pageName);
            return returnvalue;
        }
        
        /// <summary>
        /// Starts a page walk: feed each result to GetNextPage, and stop on the control's end
        /// value, since there is no test here.
        /// </summary>
        public virtual long GetFirstPage()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetFirstPage", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.GetFirstPage();
            return returnvalue;
        }
        
        /// <summary>
        /// The walk position is carried only by hPage.
        /// </summary>
        public virtual long GetNextPage(long hPage)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetNextPage", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.GetNextPage(hPage);
            return returnvalue;
        }
        
        /// <summary>
        /// Converts the int form back to a long through the control.
        /// </summary>
        public virtual long GetPageByID(int idPage)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetPageByID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.GetPageByID(idPage);
            return returnvalue;
        }
        
        /// <summary>
        /// Looks up a page by name with no null or empty handling.
        /// </summary>
        public virtual long GetPageByName(string pageName)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetPageByName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.GetPageByName(pageName);
            return returnvalue;
        }
        
        /// <summary>
        /// The long-to-int counterpart of GetPageByID.
        /// </summary>
        public virtual int PageGetID(long hPage)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PageGetID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnvalue = this.ocx.PageGetID(hPage);
            return returnvalue;
        }
        
        /// <summary>
        /// Returned without a null check.
        /// </summary>
        public virtual string PageGetName(long hPage)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PageGetName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnvalue = this.ocx.PageGetName(hPage);
            return returnvalue;
        }
        
        /// <summary>
        /// A void Put; confirm the change with PageGetName if needed.
        /// </summary>
        public virtual void PagePutName(long hPage, string name)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PagePutName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PagePutName(hPage, name);
        }
        
        /// <summary>
        /// Width is an int, returned in whatever unit the control uses; no conversion is done.
        /// </summary>
        public virtual int PageGetWidth(long hPage)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PageGetWidth", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnvalue = this.ocx.PageGetWidth(hPage);
            return returnvalue;
        }
        
        /// <summary>
        /// width is not range-checked, so zero or negative values are forwarded.
        /// </summary>
        public virtual void PagePutWidth(long hPage, int width)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PagePutWidth", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PagePutWidth(hPage, width);
        }
        
        /// <summary>
        /// Height is returned unconverted, like PageGetWidth.
        /// </summary>
        public virtual int PageGetHeight(long hPage)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PageGetHeight", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnvalue = this.ocx.PageGetHeight(hPage);
            return returnvalue;
        }
        
        /// <summary>
        /// height is forwarded without validation.
        /// </summary>
        public virtual void PagePutHeight(long hPage, int height)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PagePutHeight", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PagePutHeight(hPage, height);
        }
        
        /// <summary>
        /// Both strings are passed unchanged; the returned long is not checked for failure.
        /// </summary>
        public virtual long AddTStyle(string name, string fontName)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddTStyle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.AddTStyle(name, fontName);
            return returnvalue;
        }
        
        /// <summary>
        /// Returns the control's int result, as the other Delete methods here do.
        /// </summary>
        public virtual int DeleteTStyle(long hTStyle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DeleteTStyle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnvalue = this.ocx.DeleteTStyle(hTStyle);
            return returnvalue;
        }
        
        /// <summary>
        /// The count is read fresh from the control on each call.
        /// </summary>
        public virtual int CountTStyles()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CountTStyles", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnvalue = this.ocx.CountTStyles();
            return returnvalue;
        }
        
        /// <summary>
        /// Each call asks the control for the current text style.
        /// </summary>
        public virtual long GetCurTStyle()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCurTStyle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.GetCurTStyle();
            return returnvalue;
        }
        
        /// <summary>
        /// hTStyle is forwarded without validation.
        /// </summary>
        public virtual long SetCurTStyle(long hTStyle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCurTStyle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.SetCurTStyle(hTStyle);
            return returnvalue;
        }
        
        /// <summary>
        /// Takes the int form that TStyleGetID returns.
        /// </summary>
        public virtual long SetCurTStyleByID(int idTStyle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCurTStyleByID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.SetCurTStyleByID(idTStyle);
            return returnvalue;
        }
        
        /// <summary>
        /// tStyleName is passed through as given.
        /// </summary>
        public virtual long SetCurTStyleByName(string tStyleName)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCurTStyleByName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.SetCurTStyleByName(tStyleName);
            return returnvalue;
        }
        
        /// <summary>
        /// Starts a text-style walk; continue it with GetNextTStyle until the control's end value.
        /// </summary>
        public virtual long GetFirstTStyle()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetFirstTStyle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.GetFirstTStyle();
            return returnvalue;
        }
        
        /// <summary>
        /// The walk position is carried only by hTStyle.
        /// </summary>
        public virtual long GetNextTStyle(long hTStyle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetNextTStyle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.GetNextTStyle(hTStyle);
            return returnvalue;
        }
        
        /// <summary>
        /// Converts an int ID back to a long through the control.
        /// </summary>
        public virtual long GetTStyleByID(int idTStyle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetTStyleByID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.GetTStyleByID(idTStyle);
            return returnvalue;
        }
        
        /// <summary>
        /// Lookup by name with no null handling here.
        /// </summary>
        public virtual long GetTStyleByName(string tStyleName)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetTStyleByName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnvalue = this.ocx.GetTStyleByName(tStyleName);
            return returnvalue;
        }
        
        /// <summary>
        /// The long-to-int counterpart of GetTStyleByID.
        /// </summary>
        public virtual int TStyleGetID(long hTStyle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TStyleGetID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnvalue = this.ocx.TStyleGetID(hTStyle);
            return returnvalue;
        }
        
        /// <summary>
        /// The returned string is not null-checked.
        /// </summary>
        public virtual string TStyleGetName(long hTStyle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TStyleGetName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnvalue = this.ocx.TStyleGetName(hTStyle);
            return returnvalue;
        }
        
        /// <summary>
        /// Unlike LayerPutName, LinetypePutName and PagePutName, which are void, this returns the
        /// control's int result. Callers can therefore check the rename's outcome directly.
        /// </summary>
        public virtual int TStylePutName(long hTStyle, string name)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TStylePutName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnvalue = this.ocx.TStylePutName(hTStyle, name);
            return returnvalue;
        }
        
        /// <summary>
        /// The oblique angle comes back as a double; no degree or radian conversion is done here.
        /// </summary>
        public virtual double TStyleGetOblique(long hTStyle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TStyleGetOblique", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double returnvalue = this.ocx.TStyleGetOblique(hTStyle);
            return returnvalue;
        }
        
        /// <summary>
        /// angle is forwarded as a double without normalizing or range checks.
        /// </summary>
        public virtual void TStylePutOblique(long hTStyle, double angle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TStylePutOblique", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.TStylePutOblique(hTStyle, angle);
        }
        
        /// <summary>
        /// The width is returned as a double exactly as the control reports it.
        /// </summary>
        public virtual double TStyleGetWidth(long hTStyle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TStyleGetWidth", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double returnvalue = this.ocx.TStyleGetWidth(hTStyle);
            return returnvalue;
        }
        
        /// <summary>
        /// width is forwarded without validation; zero or negative values reach the control.
        /// </summary>
        public virtual void TStylePutWidth(long hTStyle, double width)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TStylePutWidth", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.TStylePutWidth(hTStyle, width);
        }
        
        /// <summary>
        /// Returns an int flag with no bool conversion.
        /// </summary>
        public virtual int TStyleGetUpsideDown(long hTStyle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TStyleGetUpsideDown", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnvalue = this.ocx.TStyleGetUpsideDown(hTStyle);
            return returnvalue;
        }
        
        /// <summary>
        /// bUpDown is forwarded as any int value.
        /// </summary>
        public virtual void TStylePutUpsideDown(long hTStyle, int bUpDown)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TStylePutUpsideDown", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.TStylePutUpsideDown(hTStyle, bUpDown);
        }
        
        /// <summary>
        /// Same int-flag handling as TStyleGetUpsideDown.
        /// </summary>
        public virtual int TStyleGetBackward(long hTStyle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TStyleGetBackward", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnvalue = this.ocx.TStyleGetBackward(hTStyle);
            return returnvalue;
        }
        
        /// <summary>
        /// bBack is forwarded without restriction to two values.
        /// </summary>
        public virtual void TStylePutBackward(long hTStyle, int bBack)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TStylePutBackward", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.TStylePutBackward(hTStyle, bBack);
        }
        
        /// <summary>
        /// The font name comes back from the control without a null check.
        /// </summary>
        public virtual string TStyleGetFont(long hTStyle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TStyleGetFont", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnvalue = this.ocx.TStyleGetFont(hTStyle);
            return returnvalue;
        }
        
        /// <summary>
        /// fontName is passed as given; the wrapper does not check that the font exists.
        /// </summary>
        public virtual void TStylePutFont(long hTStyle, string fontName)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TStylePutFont", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.TStylePutFont(hTStyle, fontName);
        }
    }
}

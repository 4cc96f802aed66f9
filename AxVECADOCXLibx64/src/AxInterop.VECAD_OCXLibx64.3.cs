/*
 * Forwards calls made on the AxVecad Windows Forms host to its ocx object and hands back whatever
 * ocx returns. Each method follows one pattern. If ocx is null, it throws
 * AxHost.InvalidActiveXStateException with the method's own name and
 * ActiveXInvokeKind.MethodInvoke. Otherwise it passes its arguments through without checking or
 * changing them. The only state the methods share is the ocx reference, so no call order is
 * enforced here beyond ocx being set. Methods with ref parameters let ocx write results straight
 * into the caller's variables.
 */
namespace AxVECAD_OCXLibx64
{
    public partial class AxVecad : System.Windows.Forms.AxHost
    {
        /// <summary>
        /// The handle goes to ocx without validation. With no return value, this wrapper gives the
        /// caller no sign of whether ocx accepted the handle.
        /// </summary>
        public virtual void BlockClear(long hBlock)
        {
            // The check runs before any use of ocx. A call made while ocx is null then surfaces as
            // InvalidActiveXStateException naming this method, rather than as a
            // NullReferenceException from the dereference below.
            if ((this.ocx == null))
            {
                // The string identifies the member that failed. MethodInvoke marks it as a method
                // call rather than a property get or set, so the exception message points back at
                // this wrapper.
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BlockClear", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.BlockClear(hBlock);
        }
        
        /// <summary>
        /// Returns the count ocx reports for hBlock without change. Any special value ocx uses for
        /// a bad handle reaches the caller as it is.
        /// </summary>
        public virtual int BlockCountEntities(long hBlock)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BlockCountEntities", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // Holding the result in _retVal before returning changes nothing. Every
            // value-returning wrapper in this class uses the same two-step shape.
            int _retVal = this.ocx.BlockCountEntities(hBlock);
            return _retVal;
        }
        
        /// <summary>
        /// Takes seven ints and a uint parent and returns a uint from ocx. No argument is range- or
        /// sign-checked here, so a negative width or height reaches ocx unchanged.
        /// </summary>
        public virtual uint CboxCreate(int cbType, uint hwParent, int left, int top, int width, int height, int hdown)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CboxCreate", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // hwParent is declared uint, the same type GetWindow returns. A value read from
            // GetWindow can therefore be passed here without a cast.
            uint _retVal = this.ocx.CboxCreate(cbType, hwParent, left, top, width, height, hdown);
            return _retVal;
        }
        
        /// <summary>
        /// This is one of four per-entity edge getters, for bottom, left, right and top. Each makes
        /// its own call into ocx and none caches a result, so reading all four edges costs four
        /// calls.
        /// </summary>
        public virtual double EntityGetBottom(long hEnt)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityGetBottom", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The explicit conversion fixes the result type as double whatever numeric type ocx
            // declares. If ocx already returns double, the conversion has no effect.
            double _retVal = ((double)(this.ocx.EntityGetBottom(hEnt)));
            return _retVal;
        }
        
        /// <summary>
        /// Same null check and forwarding as EntityGetBottom, for the left edge.
        /// </summary>
        public virtual double EntityGetLeft(long hEnt)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityGetLeft", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double _retVal = ((double)(this.ocx.EntityGetLeft(hEnt)));
            return _retVal;
        }
        
        /// <summary>
        /// Returns the path count ocx gives for hEnt. EntityGetPathSize takes an iPath index that
        /// is never compared with this count, so keeping iPath in range is the caller's job.
        /// </summary>
        public virtual int EntityGetNumPaths(long hEnt)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityGetNumPaths", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retVal = this.ocx.EntityGetNumPaths(hEnt);
            return _retVal;
        }
        
        /// <summary>
        /// iPath is forwarded without a bounds check. For example, if EntityGetNumPaths returned 2,
        /// passing 2 or -1 still reaches ocx, and ocx alone decides the outcome.
        /// </summary>
        public virtual int EntityGetPathSize(long hEnt, int iPath)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityGetPathSize", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retVal = this.ocx.EntityGetPathSize(hEnt, iPath);
            return _retVal;
        }
        
        /// <summary>
        /// Right-edge counterpart of EntityGetLeft, with the same double conversion of the ocx
        /// result.
        /// </summary>
        public virtual double EntityGetRight(long hEnt)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityGetRight", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double _retVal = ((double)(this.ocx.EntityGetRight(hEnt)));
            return _retVal;
        }
        
        /// <summary>
        /// Top-edge counterpart of EntityGetBottom. Like the other edge getters, it does not check
        /// that hEnt refers to a live entity.
        /// </summary>
        public virtual double EntityGetTop(long hEnt)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityGetTop", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double _retVal = ((double)(this.ocx.EntityGetTop(hEnt)));
            return _retVal;
        }
        
        /// <summary>
        /// Results come back through pX and pY rather than a return value. If ocx is null, the
        /// exception is thrown before the call, so both caller variables keep whatever values they
        /// held.
        /// </summary>
        public virtual void EntityGetVer(long hEnt, int iVer, ref double pX, ref double pY)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityGetVer", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // Only two coordinates are returned here. MlineGetVer, by contrast, also fills a z
            // value, so the two vertex readers are not interchangeable.
            this.ocx.EntityGetVer(hEnt, iVer, ref pX, ref pY);
        }
        
        /// <summary>
        /// Although the name starts with Put, this wrapper returns the int ocx gives back. It gives
        /// that int no meaning of its own and passes it straight to the caller.
        /// </summary>
        public virtual int EntityPutLayerID(long hEnt, int layerID)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityPutLayerID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retVal = this.ocx.EntityPutLayerID(hEnt, layerID);
            return _retVal;
        }
        
        /// <summary>
        /// Takes no arguments and returns nothing. Nothing from this wrapper tells the caller
        /// whether ocx succeeded.
        /// </summary>
        public virtual void FileNew()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("FileNew", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.FileNew();
        }
        
        /// <summary>
        /// The signed byte from ocx is returned raw, not turned into a bool. Callers compare the
        /// value themselves.
        /// </summary>
        public virtual sbyte FileSave()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("FileSave", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte _retVal = this.ocx.FileSave();
            return _retVal;
        }
        
        /// <summary>
        /// fileName is forwarded with no null or empty check. Whatever ocx does with such input is
        /// what the caller gets, reported through the sbyte result.
        /// </summary>
        public virtual sbyte FileSaveAs(string fileName)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("FileSaveAs", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte _retVal = this.ocx.FileSaveAs(fileName);
            return _retVal;
        }
        
        /// <summary>
        /// A parameterless call with no result. Like FileNew, it only checks ocx and forwards.
        /// </summary>
        public virtual void FontsList()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("FontsList", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.FontsList();
        }
        
        /// <summary>
        /// Returns ocx's sbyte unchanged. The wrapper does not decide which values count as set.
        /// </summary>
        public virtual sbyte GetDirty()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetDirty", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte _retVal = this.ocx.GetDirty();
            return _retVal;
        }
        
        /// <summary>
        /// Another raw sbyte getter. No setter with the same name stem appears in this class.
        /// </summary>
        public virtual sbyte GetDrawOnlyCurLayer()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetDrawOnlyCurLayer", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte _retVal = this.ocx.GetDrawOnlyCurLayer();
            return _retVal;
        }
        
        /// <summary>
        /// The int is passed through, and the long returned has the same type as the hEnt
        /// parameters used throughout. The result can go straight into those entity methods without
        /// a cast.
        /// </summary>
        public virtual long GetEntityByUserData(int value)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetEntityByUserData", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long _retVal = this.ocx.GetEntityByUserData(value);
            return _retVal;
        }
        
        /// <summary>
        /// Returns an int, the same type as GetErrorStr's errCode parameter. The two compose
        /// directly, as in GetErrorStr(GetError()).
        /// </summary>
        public virtual int GetError()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetError", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retVal = this.ocx.GetError();
            return _retVal;
        }
        
        /// <summary>
        /// errCode is not checked against any known set. The string from ocx, null or empty
        /// included, is returned as it stands.
        /// </summary>
        public virtual string GetErrorStr(int errCode)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetErrorStr", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string _retVal = this.ocx.GetErrorStr(errCode);
            return _retVal;
        }
        
        /// <summary>
        /// Fills one long through a ref parameter. If ocx is null, the caller's variable is left
        /// untouched because the exception comes first.
        /// </summary>
        public virtual void GetExData(ref long pData)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetExData", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GetExData(ref pData);
        }
        
        /// <summary>
        /// A separate call from GetExData. Neither wrapper passes this size to the other, so any
        /// pairing of the two is up to the caller.
        /// </summary>
        public virtual int GetExDataSize()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetExDataSize", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retVal = this.ocx.GetExDataSize();
            return _retVal;
        }
        
        /// <summary>
        /// Each single-edge extent getter makes its own ocx call. GetExtentRect returns four edges
        /// in one call instead.
        /// </summary>
        public virtual double GetExtentBottom()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetExtentBottom", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double _retVal = ((double)(this.ocx.GetExtentBottom()));
            return _retVal;
        }
        
        /// <summary>
        /// Left-edge extent, converted to double the same way as the other extent getters.
        /// </summary>
        public virtual double GetExtentLeft()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetExtentLeft", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double _retVal = ((double)(this.ocx.GetExtentLeft()));
            return _retVal;
        }
        
        /// <summary>
        /// Argument order is left, bottom, right, top. All four are double refs, so a swapped pair
        /// compiles silently and mixes the edges.
        /// </summary>
        public virtual void GetExtentRect(ref double pLeft, ref double pBottom, ref double pRight, ref double pTop)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetExtentRect", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The caller's four variables are passed by reference, so ocx writes into them
            // directly and no copy is returned.
            this.ocx.GetExtentRect(ref pLeft, ref pBottom, ref pRight, ref pTop);
        }
        
        /// <summary>
        /// Right-edge extent with the same null check and double conversion.
        /// </summary>
        public virtual double GetExtentRight()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetExtentRight", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double _retVal = ((double)(this.ocx.GetExtentRight()));
            return _retVal;
        }
        
        /// <summary>
        /// Top-edge extent. It is read independently of GetExtentBottom, with no shared snapshot.
        /// </summary>
        public virtual double GetExtentTop()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetExtentTop", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double _retVal = ((double)(this.ocx.GetExtentTop()));
            return _retVal;
        }
        
        /// <summary>
        /// The six min/max getters for x, y and z each make one ocx call. Reading a full 3D box
        /// therefore takes six separate calls.
        /// </summary>
        public virtual double GetExtentXmax()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetExtentXmax", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double _retVal = ((double)(this.ocx.GetExtentXmax()));
            return _retVal;
        }
        
        /// <summary>
        /// Paired with GetExtentXmax. Nothing here checks or enforces that min is not above max.
        /// </summary>
        public virtual double GetExtentXmin()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetExtentXmin", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double _retVal = ((double)(this.ocx.GetExtentXmin()));
            return _retVal;
        }
        
        /// <summary>
        /// Same forwarding shape as GetExtentXmax, for the y axis.
        /// </summary>
        public virtual double GetExtentYmax()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetExtentYmax", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double _retVal = ((double)(this.ocx.GetExtentYmax()));
            return _retVal;
        }
        
        /// <summary>
        /// Same forwarding shape as GetExtentXmin, for the y axis.
        /// </summary>
        public virtual double GetExtentYmin()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetExtentYmin", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double _retVal = ((double)(this.ocx.GetExtentYmin()));
            return _retVal;
        }
        
        /// <summary>
        /// Upper z extent. The GetExtentRect-style edge getters have no z counterpart, so z comes
        /// only through these two calls.
        /// </summary>
        public virtual double GetExtentZmax()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetExtentZmax", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double _retVal = ((double)(this.ocx.GetExtentZmax()));
            return _retVal;
        }
        
        /// <summary>
        /// Lower z extent, forwarded and converted like the other extent values.
        /// </summary>
        public virtual double GetExtentZmin()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetExtentZmin", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double _retVal = ((double)(this.ocx.GetExtentZmin()));
            return _retVal;
        }
        
        /// <summary>
        /// The string from ocx is returned without a null or empty check or any substitution.
        /// </summary>
        public virtual string GetFileName()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetFileName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string _retVal = this.ocx.GetFileName();
            return _retVal;
        }
        
        /// <summary>
        /// Raw sbyte from ocx, with no conversion to bool.
        /// </summary>
        public virtual sbyte GetLayerWndVisible()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetLayerWndVisible", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte _retVal = this.ocx.GetLayerWndVisible();
            return _retVal;
        }
        
        /// <summary>
        /// Each of the three linetype getters takes no arguments. Its long result therefore depends
        /// only on the state of ocx when it is called.
        /// </summary>
        public virtual long GetLinetypeByBlock()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetLinetypeByBlock", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long _retVal = this.ocx.GetLinetypeByBlock();
            return _retVal;
        }
        
        /// <summary>
        /// Same parameterless long getter as GetLinetypeByBlock.
        /// </summary>
        public virtual long GetLinetypeByLayer()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetLinetypeByLayer", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long _retVal = this.ocx.GetLinetypeByLayer();
            return _retVal;
        }
        
        /// <summary>
        /// Same parameterless long getter as GetLinetypeByBlock.
        /// </summary>
        public virtual long GetLinetypeContinuous()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetLinetypeContinuous", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long _retVal = this.ocx.GetLinetypeContinuous();
            return _retVal;
        }
        
        /// <summary>
        /// Returns ocx's int unchanged. No setter in this class writes the value back.
        /// </summary>
        public virtual int GetLwDefault()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetLwDefault", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retVal = this.ocx.GetLwDefault();
            return _retVal;
        }
        
        /// <summary>
        /// Raw sbyte result, like the other flag-style getters here.
        /// </summary>
        public virtual sbyte GetLwDisplay()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetLwDisplay", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte _retVal = this.ocx.GetLwDisplay();
            return _retVal;
        }
        
        /// <summary>
        /// Returns an int from ocx without scaling or conversion in the wrapper.
        /// </summary>
        public virtual int GetLwScale()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetLwScale", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retVal = this.ocx.GetLwScale();
            return _retVal;
        }
        
        /// <summary>
        /// The count comes fresh from ocx on each call, so it reflects any entities added or
        /// removed since the last call.
        /// </summary>
        public virtual int GetNumEntities()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetNumEntities", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retVal = this.ocx.GetNumEntities();
            return _retVal;
        }
        
        /// <summary>
        /// Raw sbyte from ocx. The wrapper does not refuse FileSave or other calls based on this
        /// value.
        /// </summary>
        public virtual sbyte GetReadOnly()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetReadOnly", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte _retVal = this.ocx.GetReadOnly();
            return _retVal;
        }
        
        /// <summary>
        /// The string from ocx is returned as it is, with nothing parsed or checked here.
        /// </summary>
        public virtual string GetVersionStr()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetVersionStr", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string _retVal = this.ocx.GetVersionStr();
            return _retVal;
        }
        
        /// <summary>
        /// The uint returned has the same type as CboxCreate's hwParent, so it can be passed there
        /// directly.
        /// </summary>
        public virtual uint GetWindow()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetWindow", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            uint _retVal = this.ocx.GetWindow();
            return _retVal;
        }
        
        /// <summary>
        /// One of three single-edge window getters. GetWinRect gives the bottom edge together with
        /// the other three.
        /// </summary>
        public virtual double GetWinLeft()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetWinLeft", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double _retVal = ((double)(this.ocx.GetWinLeft()));
            return _retVal;
        }
        
        /// <summary>
        /// Same left, bottom, right, top ref order as GetExtentRect. The same silent-swap risk
        /// applies because every parameter is a double ref.
        /// </summary>
        public virtual void GetWinRect(ref double pLeft, ref double pBottom, ref double pRight, ref double pTop)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetWinRect", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GetWinRect(ref pLeft, ref pBottom, ref pRight, ref pTop);
        }
        
        /// <summary>
        /// Right edge of the window values, converted to double.
        /// </summary>
        public virtual double GetWinRight()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetWinRight", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double _retVal = ((double)(this.ocx.GetWinRight()));
            return _retVal;
        }
        
        /// <summary>
        /// Top edge of the window values, read with a separate ocx call.
        /// </summary>
        public virtual double GetWinTop()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetWinTop", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double _retVal = ((double)(this.ocx.GetWinTop()));
            return _retVal;
        }
        
        /// <summary>
        /// Three ints come back by reference, and GridPutBoldStep takes the same three by value.
        /// Changing one axis means reading all three, changing one, then writing all three.
        /// </summary>
        public virtual void GridGetBoldStep(ref int pX, ref int pY, ref int pZ)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GridGetBoldStep", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The caller's pX, pY and pZ are written by ocx. They are untouched if the null check
            // throws first.
            this.ocx.GridGetBoldStep(ref pX, ref pY, ref pZ);
        }
        
        /// <summary>
        /// Returns an sbyte, but GridPutShow takes an int. Feeding the getter's result to the
        /// setter relies on C#'s implicit sbyte-to-int widening.
        /// </summary>
        public virtual sbyte GridGetShow()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GridGetShow", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte _retVal = this.ocx.GridGetShow();
            return _retVal;
        }
        
        /// <summary>
        /// Doubles are returned by reference, matching the three by-value doubles of GridPutSize.
        /// </summary>
        public virtual void GridGetSize(ref double pSizeX, ref double pSizeY, ref double pSizeZ)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GridGetSize", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GridGetSize(ref pSizeX, ref pSizeY, ref pSizeZ);
        }
        
        /// <summary>
        /// Like GridGetShow, this returns an sbyte while its setter GridPutSnap takes an int.
        /// </summary>
        public virtual sbyte GridGetSnap()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GridGetSnap", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte _retVal = this.ocx.GridGetSnap();
            return _retVal;
        }
        
        /// <summary>
        /// The three steps go to ocx without checks. Zero or negative steps are not rejected here.
        /// </summary>
        public virtual void GridPutBoldStep(int stepX, int stepY, int stepZ)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GridPutBoldStep", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GridPutBoldStep(stepX, stepY, stepZ);
        }
        
        /// <summary>
        /// Any int reaches ocx. The wrapper does not limit bShow to 0 or 1.
        /// </summary>
        public virtual void GridPutShow(int bShow)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GridPutShow", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GridPutShow(bShow);
        }
        
        /// <summary>
        /// Sizes are forwarded as given. A zero or negative size is left for ocx to handle.
        /// </summary>
        public virtual void GridPutSize(double sizeX, double sizeY, double sizeZ)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GridPutSize", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GridPutSize(sizeX, sizeY, sizeZ);
        }
        
        /// <summary>
        /// As with GridPutShow, bSnap is not restricted to 0 or 1 here.
        /// </summary>
        public virtual void GridPutSnap(int bSnap)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GridPutSnap", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GridPutSnap(bSnap);
        }
        
        /// <summary>
        /// Hatch getters all take the same hEnt handle. None checks that the entity is actually a
        /// hatch, so that is left to ocx.
        /// </summary>
        public virtual double HatchGetAngle(long hEnt)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("HatchGetAngle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double _retVal = ((double)(this.ocx.HatchGetAngle(hEnt)));
            return _retVal;
        }
        
        /// <summary>
        /// The string from ocx is returned unchanged, null or empty included.
        /// </summary>
        public virtual string HatchGetName(long hEnt)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("HatchGetName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string _retVal = this.ocx.HatchGetName(hEnt);
            return _retVal;
        }
        
        /// <summary>
        /// Returned unchanged, like HatchGetName. The two strings come from separate ocx calls.
        /// </summary>
        public virtual string HatchGetPattern(long hEnt)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("HatchGetPattern", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string _retVal = this.ocx.HatchGetPattern(hEnt);
            return _retVal;
        }
        
        /// <summary>
        /// Scale as a double. HatchPutScale is its by-value setter.
        /// </summary>
        public virtual double HatchGetScale(long hEnt)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("HatchGetScale", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double _retVal = ((double)(this.ocx.HatchGetScale(hEnt)));
            return _retVal;
        }
        
        /// <summary>
        /// Size as a double from ocx, converted like the other double getters.
        /// </summary>
        public virtual double HatchGetSize(long hEnt)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("HatchGetSize", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double _retVal = ((double)(this.ocx.HatchGetSize(hEnt)));
            return _retVal;
        }
        
        /// <summary>
        /// angle goes through without unit conversion or normalisation. For example, 450 reaches
        /// ocx as 450, not 90.
        /// </summary>
        public virtual void HatchPutAngle(long hEnt, double angle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("HatchPutAngle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.HatchPutAngle(hEnt, angle);
        }
        
        /// <summary>
        /// Both string arguments are forwarded without checks. They are adjacent and of the same
        /// type, so swapping fileName and patName compiles.
        /// </summary>
        public virtual void HatchPutPattern(long hEnt, string fileName, string patName)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("HatchPutPattern", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.HatchPutPattern(hEnt, fileName, patName);
        }
        
        /// <summary>
        /// scale is forwarded as given. A zero or negative scale is not rejected here.
        /// </summary>
        public virtual void HatchPutScale(long hEnt, double scale)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("HatchPutScale", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.HatchPutScale(hEnt, scale);
        }
        
        /// <summary>
        /// The wrapper keeps no record of items it adds. MenuClear's effect therefore depends
        /// entirely on ocx.
        /// </summary>
        public virtual void MenuAdd(int menuId, string itemText, int itemCmd)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MenuAdd", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.MenuAdd(menuId, itemText, itemCmd);
        }
        
        /// <summary>
        /// Only menuId is passed. What counts as an unknown id is decided by ocx.
        /// </summary>
        public virtual void MenuClear(int menuId)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MenuClear", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.MenuClear(menuId);
        }
        
        /// <summary>
        /// Returns an sbyte, whereas PlineDeleteVer returns an int. Code handling both vertex
        /// editors cannot assume one result type.
        /// </summary>
        public virtual sbyte MlineDeleteVer(long hEnt, int iVer)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MlineDeleteVer", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte _retVal = this.ocx.MlineDeleteVer(hEnt, iVer);
            return _retVal;
        }
        
        /// <summary>
        /// Raw sbyte. MlinePutClosed takes an int, so values read here widen implicitly when
        /// written back.
        /// </summary>
        public virtual sbyte MlineGetClosed(long hEnt)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MlineGetClosed", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte _retVal = this.ocx.MlineGetClosed(hEnt);
            return _retVal;
        }
        
        /// <summary>
        /// sbyte getter paired with the int setter MlinePutJust. The widening applies on round
        /// trips.
        /// </summary>
        public virtual sbyte MlineGetJust(long hEnt)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MlineGetJust", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte _retVal = this.ocx.MlineGetJust(hEnt);
            return _retVal;
        }
        
        /// <summary>
        /// Length comes from ocx as a double. No computation from vertices happens in the wrapper.
        /// </summary>
        public virtual double MlineGetLength(long hEnt)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MlineGetLength", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double _retVal = ((double)(this.ocx.MlineGetLength(hEnt)));
            return _retVal;
        }
        
        /// <summary>
        /// This count is never used by the wrappers to check the iVer passed to MlineGetVer,
        /// MlineInsertVer or MlineDeleteVer.
        /// </summary>
        public virtual int MlineGetNumVers(long hEnt)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MlineGetNumVers", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retVal = this.ocx.MlineGetNumVers(hEnt);
            return _retVal;
        }
        
        /// <summary>
        /// Scale as a double, with no setter counterpart in this class.
        /// </summary>
        public virtual double MlineGetScale(long hEnt)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MlineGetScale", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double _retVal = ((double)(this.ocx.MlineGetScale(hEnt)));
            return _retVal;
        }
        
        /// <summary>
        /// Fills x, y and z by reference. iVer is not range-checked, so with 3 vertices an index of
        /// 3 still reaches ocx.
        /// </summary>
        public virtual void MlineGetVer(long hEnt, int iVer, ref double pX, ref double pY, ref double pZ)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MlineGetVer", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.MlineGetVer(hEnt, iVer, ref pX, ref pY, ref pZ);
        }
        
        /// <summary>
        /// Returns sbyte like MlineDeleteVer. PlineInsertVer, by contrast, returns an int.
        /// </summary>
        public virtual sbyte MlineInsertVer(long hEnt, int iVer)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MlineInsertVer", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte _retVal = this.ocx.MlineInsertVer(hEnt, iVer);
            return _retVal;
        }
        
        /// <summary>
        /// bClosed is an int passed without restriction to 0 or 1.
        /// </summary>
        public virtual void MlinePutClosed(long hEnt, int bClosed)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MlinePutClosed", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.MlinePutClosed(hEnt, bClosed);
        }
        
        /// <summary>
        /// just is forwarded without any range check.
        /// </summary>
        public virtual void MlinePutJust(long hEnt, int just)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MlinePutJust", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.MlinePutJust(hEnt, just);
        }
        
        /// <summary>
        /// nVers goes straight to ocx. A zero or negative count is not rejected here.
        /// </summary>
        public virtual void MlinePutNumVers(long hEnt, int nVers)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MlinePutNumVers", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.MlinePutNumVers(hEnt, nVers);
        }
        
        /// <summary>
        /// angle is forwarded without unit conversion or wrapping, so a value like 450 reaches ocx
        /// as 450.
        /// </summary>
        public virtual void ArcPutAngle(long hEnt, double angle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ArcPutAngle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ArcPutAngle(hEnt, angle);
        }
        
        /// <summary>
        /// Rotation angle as a double. It is read with its own ocx call, apart from any other arc
        /// value.
        /// </summary>
        public virtual double ArcGetRotAngle(long hEnt)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ArcGetRotAngle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double _retVal = ((double)(this.ocx.ArcGetRotAngle(hEnt)));
            return _retVal;
        }
        
        /// <summary>
        /// The same pass-through as ArcPutAngle, with no normalisation.
        /// </summary>
        public virtual void ArcPutRotAngle(long hEnt, double angle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ArcPutRotAngle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ArcPutRotAngle(hEnt, angle);
        }
        
        /// <summary>
        /// Returns an int, unlike the sbyte results of most flag-style getters in this class.
        /// </summary>
        public virtual int ArcGetSector(long hEnt)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ArcGetSector", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retVal = this.ocx.ArcGetSector(hEnt);
            return _retVal;
        }
        
        /// <summary>
        /// bSector is an int passed without restriction, matching ArcGetSector's int type.
        /// </summary>
        public virtual void ArcPutSector(long hEnt, int bSector)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ArcPutSector", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ArcPutSector(hEnt, bSector);
        }
        
        /// <summary>
        /// The wrapper keeps no vertex list of its own. Any building up of points between this,
        /// AddVertex and the AddPoly methods lives in ocx, so this class enforces no order among
        /// those calls.
        /// </summary>
        public virtual void ClearVertices()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ClearVertices", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ClearVertices();
        }
        
        /// <summary>
        /// Coordinates are forwarded one vertex per call, with no buffering or checks in the
        /// wrapper.
        /// </summary>
        public virtual void AddVertex(double x, double y, double z)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddVertex", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.AddVertex(x, y, z);
        }
        
        /// <summary>
        /// Returns a long, the same type as the hEnt parameters, so the result can be used directly
        /// with the entity methods.
        /// </summary>
        public virtual long AddPolyline(int smoothing, int bClosed)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddPolyline", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long _retVal = this.ocx.AddPolyline(smoothing, bClosed);
            return _retVal;
        }
        
        /// <summary>
        /// Same as AddPolyline plus a width. width is not checked for zero or negative values.
        /// </summary>
        public virtual long AddPolylineW(int smoothing, int bClosed, double width)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddPolylineW", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long _retVal = this.ocx.AddPolylineW(smoothing, bClosed, width);
            return _retVal;
        }
        
        /// <summary>
        /// color and bBorder are both ints forwarded without checks. The result is a long like the
        /// other Add methods.
        /// </summary>
        public virtual long AddPolygon(int color, int bBorder)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddPolygon", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long _retVal = this.ocx.AddPolygon(color, bBorder);
            return _retVal;
        }
        
        /// <summary>
        /// Returns an int, whereas MlineInsertVer returns an sbyte. iVer is not checked here.
        /// </summary>
        public virtual int PlineInsertVer(long hEnt, int iVer)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlineInsertVer", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retVal = this.ocx.PlineInsertVer(hEnt, iVer);
            return _retVal;
        }
        
        /// <summary>
        /// Returns an int like PlineInsertVer. iVer is forwarded without a bounds check against any
        /// vertex count.
        /// </summary>
        public virtual int PlineDeleteVer(long hEnt, int iVer)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlineDeleteVer", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retVal = this.ocx.PlineDeleteVer(hEnt, iVer);
            return _retVal;
        }
    }
}

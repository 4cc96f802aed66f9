/*
 * Forwards calls from .NET code to an ActiveX control hosted through System.Windows.Forms.AxHost,
 * covering entity vertices and tangents, pages, polar and snap settings, printing and stamps,
 * selection, text-style heights, descriptions and window queries. Each method follows one pattern:
 * it checks the this.ocx field, throws AxHost.InvalidActiveXStateException carrying its own name
 * when that field is null, and otherwise passes its arguments unchanged and in the same order to
 * the same-named member of this.ocx, returning whatever that call returns. The wrapper keeps no
 * state of its own, so any link between a Put method and its Get counterpart is held by the
 * control. Calls work only while this.ocx is set; before that, every method throws.
 */
namespace AxVECAD_OCXLibx64
{
    public partial class AxVecad : System.Windows.Forms.AxHost
    {
        /// <summary>
        /// Sends one vertex position for the entity handle hEnt at index iVer. Neither the index
        /// nor the coordinates are range-checked here, so an out-of-range iVer reaches the control
        /// as given. Because the method is virtual, a subclass can override it to intercept or
        /// adjust the call before it reaches the control.
        /// </summary>
        public virtual void MlinePutVer(long hEnt, int iVer, double x, double y, double z)
        {
            // Every method opens with this guard. A null this.ocx means there is no control to
            // call. The exception names the method and ActiveXInvokeKind.MethodInvoke, so a caller
            // can tell which call failed and that it was a method call rather than a property get
            // or set.
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MlinePutVer", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // x, y and z are all doubles, so swapping two of them here would still compile and
            // would silently send a different point.
            this.ocx.MlinePutVer(hEnt, iVer, x, y, z);
        }

        /// <summary>
        /// Unlike MlinePutVer, this call carries no vertex index, only the handle and a single z
        /// value.
        /// </summary>
        public virtual void MlinePutZ1(long hEnt, double z)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MlinePutZ1", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The handle and value pass straight through; nothing here checks that hEnt refers to
            // an existing entity.
            this.ocx.MlinePutZ1(hEnt, z);
        }

        /// <summary>
        /// Returns the control's int as is; the wrapper gives the values no meaning. The return
        /// type matches the orient parameter of PagePutOrient, so a value read here can be written
        /// back unchanged.
        /// </summary>
        public virtual int PageGetOrient(long hPage)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PageGetOrient", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // _retval only holds the result for the return; returning the call directly would
            // behave the same.
            int _retval = this.ocx.PageGetOrient(hPage);
            return _retval;
        }

        /// <summary>
        /// Same shape as PageGetOrient: one handle in, the control's int out. It uses the same int
        /// type that PagePutSize accepts.
        /// </summary>
        public virtual int PageGetSize(long hPage)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PageGetSize", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retval = this.ocx.PageGetSize(hPage);
            return _retval;
        }

        /// <summary>
        /// Write side of PageGetOrient. The orient value is not validated here, so any int reaches
        /// the control.
        /// </summary>
        public virtual void PagePutOrient(long hPage, int orient)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PagePutOrient", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PagePutOrient(hPage, orient);
        }

        /// <summary>
        /// Write side of PageGetSize. Like PagePutOrient, it sends the int unchecked.
        /// </summary>
        public virtual void PagePutSize(long hPage, int size)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PagePutSize", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PagePutSize(hPage, size);
        }

        /// <summary>
        /// Returns sbyte, while PlinePutClosed takes an int. The wrapper converts nothing between
        /// the two, so a caller reads back whatever sbyte the control reports, whatever int was
        /// written.
        /// </summary>
        public virtual sbyte PlineGetClosed(long hEnt)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlineGetClosed", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte _retval = this.ocx.PlineGetClosed(hEnt);
            return _retval;
        }

        /// <summary>
        /// The three ref arguments work both ways. C# requires them to be assigned before the call,
        /// and afterwards they hold what the control wrote. For example, with double x = 0, y = 0,
        /// z = 0, after PlineGetEndTan(h, ref x, ref y, ref z) all three carry the control's
        /// values.
        /// </summary>
        public virtual void PlineGetEndTan(long hEnt, ref double pX, ref double pY, ref double pZ)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlineGetEndTan", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // Passing by ref lets the control write into the caller's own variables; no copy is
            // returned separately.
            this.ocx.PlineGetEndTan(hEnt, ref pX, ref pY, ref pZ);
        }

        /// <summary>
        /// Same ref pattern as PlineGetEndTan, for the start tangent. PlinePutStartTan is the
        /// matching write, taking plain doubles.
        /// </summary>
        public virtual void PlineGetStartTan(long hEnt, ref double pX, ref double pY, ref double pZ)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlineGetStartTan", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PlineGetStartTan(hEnt, ref pX, ref pY, ref pZ);
        }

        /// <summary>
        /// bClosed is an int flag sent as is; the getter returns sbyte, so the two sides do not
        /// share a type.
        /// </summary>
        public virtual void PlinePutClosed(long hEnt, int bClosed)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlinePutClosed", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PlinePutClosed(hEnt, bClosed);
        }

        /// <summary>
        /// Takes values rather than refs, so the caller's variables are never changed by this call.
        /// </summary>
        public virtual void PlinePutEndTan(long hEnt, double x, double y, double z)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlinePutEndTan", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PlinePutEndTan(hEnt, x, y, z);
        }

        /// <summary>
        /// Mirror of PlinePutEndTan for the start. The arguments keep the x, y, z order used by
        /// PlineGetStartTan.
        /// </summary>
        public virtual void PlinePutStartTan(long hEnt, double x, double y, double z)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlinePutStartTan", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PlinePutStartTan(hEnt, x, y, z);
        }

        /// <summary>
        /// All four arguments go through unchanged. The sbyte result is the control's own report; a
        /// failing result is not turned into an exception here, so callers must inspect it
        /// themselves.
        /// </summary>
        public virtual sbyte PluginImageRead(string ext, string libName, string funcName, int mode)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PluginImageRead", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte _retval = this.ocx.PluginImageRead(ext, libName, funcName, mode);
            return _retval;
        }

        /// <summary>
        /// Reads the point's text offset into three ref doubles, following the same in-and-out rule
        /// as PlineGetEndTan.
        /// </summary>
        public virtual void PointGetTextOffset(long hEnt, ref double pDX, ref double pDY, ref double pDZ)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PointGetTextOffset", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PointGetTextOffset(hEnt, ref pDX, ref pDY, ref pDZ);
        }

        /// <summary>
        /// Write side of PointGetTextOffset. It takes deltas by value in the same X, Y, Z order.
        /// </summary>
        public virtual void PointPutTextOffset(long hEnt, double deltaX, double deltaY, double deltaZ)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PointPutTextOffset", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PointPutTextOffset(hEnt, deltaX, deltaY, deltaZ);
        }

        /// <summary>
        /// The sbyte result comes back from the control without interpretation; no exception marks
        /// a rejected angle.
        /// </summary>
        public virtual sbyte PolarAddAngle(double angle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PolarAddAngle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte _retval = this.ocx.PolarAddAngle(angle);
            return _retval;
        }

        /// <summary>
        /// iAngle is an index and is not checked here against PolarGetNumAng, so any int reaches
        /// the control.
        /// </summary>
        public virtual sbyte PolarDelAngle(int iAngle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PolarDelAngle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte _retval = this.ocx.PolarDelAngle(iAngle);
            return _retval;
        }

        /// <summary>
        /// Read side of PolarPutAbs. It returns sbyte, whereas the setter takes an int.
        /// </summary>
        public virtual sbyte PolarGetAbs()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PolarGetAbs", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte _retval = this.ocx.PolarGetAbs();
            return _retval;
        }

        /// <summary>
        /// Takes the same kind of index as PolarDelAngle, and the wrapper does no bounds check on
        /// it.
        /// </summary>
        public virtual double PolarGetAngle(int iAngle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PolarGetAngle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The explicit cast hands the caller a double; if the control already returns a
            // double, the cast changes nothing.
            double _retval = ((double)(this.ocx.PolarGetAngle(iAngle)));
            return _retval;
        }

        /// <summary>
        /// Read side of PolarPutDist, returned as a double through the same cast pattern.
        /// </summary>
        public virtual double PolarGetDist()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PolarGetDist", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double _retval = ((double)(this.ocx.PolarGetDist()));
            return _retval;
        }

        /// <summary>
        /// Read side of PolarPutDistOn. It returns sbyte, while the setter takes an int.
        /// </summary>
        public virtual sbyte PolarGetDistOn()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PolarGetDistOn", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte _retval = this.ocx.PolarGetDistOn();
            return _retval;
        }

        /// <summary>
        /// Returns an int. The setter PolarPutInc names its int parameter angle, so both sides use
        /// the same type.
        /// </summary>
        public virtual int PolarGetInc()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PolarGetInc", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retval = this.ocx.PolarGetInc();
            return _retval;
        }

        /// <summary>
        /// Reports a count from the control. It is the natural upper bound to keep in mind when
        /// passing indices to PolarGetAngle or PolarDelAngle, since the wrapper enforces none.
        /// </summary>
        public virtual int PolarGetNumAng()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PolarGetNumAng", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retval = this.ocx.PolarGetNumAng();
            return _retval;
        }

        /// <summary>
        /// sbyte read of the flag that PolarPutOn writes as an int.
        /// </summary>
        public virtual sbyte PolarGetOn()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PolarGetOn", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte _retval = this.ocx.PolarGetOn();
            return _retval;
        }

        /// <summary>
        /// bAbs is an int sent unchanged; the wrapper does not narrow it to the sbyte that
        /// PolarGetAbs returns.
        /// </summary>
        public virtual void PolarPutAbs(int bAbs)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PolarPutAbs", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PolarPutAbs(bAbs);
        }

        /// <summary>
        /// A double distance sent as is; zero or negative values are not filtered here.
        /// </summary>
        public virtual void PolarPutDist(double dist)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PolarPutDist", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PolarPutDist(dist);
        }

        /// <summary>
        /// Sets an int flag read back through PolarGetDistOn.
        /// </summary>
        public virtual void PolarPutDistOn(int bDist)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PolarPutDistOn", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PolarPutDistOn(bDist);
        }

        /// <summary>
        /// The int parameter is named angle. It is sent whole, so fractional angles cannot be
        /// expressed through this call.
        /// </summary>
        public virtual void PolarPutInc(int angle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PolarPutInc", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PolarPutInc(angle);
        }

        /// <summary>
        /// Sets an int flag whose read side, PolarGetOn, returns sbyte.
        /// </summary>
        public virtual void PolarPutOn(int bOn)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PolarPutOn", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PolarPutOn(bOn);
        }

        /// <summary>
        /// Returns sbyte, while PrintPutColor takes an int named bColor.
        /// </summary>
        public virtual sbyte PrintGetColor()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PrintGetColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte _retval = this.ocx.PrintGetColor();
            return _retval;
        }

        /// <summary>
        /// Returns the control's int unchanged, the same type that PrintPutCopies accepts.
        /// </summary>
        public virtual int PrintGetCopies()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PrintGetCopies", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retval = this.ocx.PrintGetCopies();
            return _retval;
        }

        /// <summary>
        /// Two ref doubles filled by the control. Both must be assigned before the call, as the ref
        /// rules require.
        /// </summary>
        public virtual void PrintGetOffset(ref double pDeltaX, ref double pDeltaY)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PrintGetOffset", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PrintGetOffset(ref pDeltaX, ref pDeltaY);
        }

        /// <summary>
        /// Read side of PrintPutOrient, with the same int type on both sides.
        /// </summary>
        public virtual int PrintGetOrient()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PrintGetOrient", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retval = this.ocx.PrintGetOrient();
            return _retval;
        }

        /// <summary>
        /// The ref order is left, bottom, right, top, the same order that PrintPutRect and
        /// Rasterize take. Values read here can therefore be passed straight to either without
        /// reordering.
        /// </summary>
        public virtual void PrintGetRect(ref double pLeft, ref double pBottom, ref double pRight, ref double pTop)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PrintGetRect", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PrintGetRect(ref pLeft, ref pBottom, ref pRight, ref pTop);
        }

        public virtual double PrintGetScale()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PrintGetScale", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The cast delivers a double, matching the type that PrintPutScale accepts.
            double _retval = ((double)(this.ocx.PrintGetScale()));
            return _retval;
        }

        /// <summary>
        /// sbyte read of the flag that PrintPutScaleLW writes as an int.
        /// </summary>
        public virtual sbyte PrintGetScaleLW()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PrintGetScaleLW", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte _retval = this.ocx.PrintGetScaleLW();
            return _retval;
        }

        /// <summary>
        /// The int color is returned raw; no color type is built from it here.
        /// </summary>
        public virtual int PrintGetStampColor()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PrintGetStampColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retval = this.ocx.PrintGetStampColor();
            return _retval;
        }

        /// <summary>
        /// Read side of PrintPutStampPos, with the same int type on both sides.
        /// </summary>
        public virtual int PrintGetStampPos()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PrintGetStampPos", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retval = this.ocx.PrintGetStampPos();
            return _retval;
        }

        /// <summary>
        /// The result is cast to double and pairs with PrintPutStampSize, whose parameter is named
        /// textHeight.
        /// </summary>
        public virtual double PrintGetStampSize()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PrintGetStampSize", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double _retval = ((double)(this.ocx.PrintGetStampSize()));
            return _retval;
        }

        /// <summary>
        /// The two stamp texts are read by separate calls but written together by
        /// PrintPutStampText.
        /// </summary>
        public virtual string PrintGetStampText1()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PrintGetStampText1", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string _retval = this.ocx.PrintGetStampText1();
            return _retval;
        }

        /// <summary>
        /// Second stamp text; it follows the same pattern as PrintGetStampText1.
        /// </summary>
        public virtual string PrintGetStampText2()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PrintGetStampText2", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string _retval = this.ocx.PrintGetStampText2();
            return _retval;
        }

        /// <summary>
        /// bColor is an int; the matching getter returns sbyte.
        /// </summary>
        public virtual void PrintPutColor(int bColor)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PrintPutColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PrintPutColor(bColor);
        }

        /// <summary>
        /// ncopy is sent unchecked, so zero or negative counts reach the control as given.
        /// </summary>
        public virtual void PrintPutCopies(int ncopy)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PrintPutCopies", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PrintPutCopies(ncopy);
        }

        /// <summary>
        /// Takes two doubles by value, in the order that PrintGetOffset returns them.
        /// </summary>
        public virtual void PrintPutOffset(double deltaX, double deltaY)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PrintPutOffset", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PrintPutOffset(deltaX, deltaY);
        }

        /// <summary>
        /// An int orientation, not validated here.
        /// </summary>
        public virtual void PrintPutOrient(int orient)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PrintPutOrient", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PrintPutOrient(orient);
        }

        /// <summary>
        /// The argument order is left, bottom, right, top. Since all four are doubles, a swapped
        /// pair compiles and sends a different rectangle.
        /// </summary>
        public virtual void PrintPutRect(double left, double bottom, double right, double top)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PrintPutRect", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PrintPutRect(left, bottom, right, top);
        }

        /// <summary>
        /// The scale is sent as given; a zero value is not rejected here.
        /// </summary>
        public virtual void PrintPutScale(double scale)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PrintPutScale", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PrintPutScale(scale);
        }

        /// <summary>
        /// An int flag whose getter, PrintGetScaleLW, returns sbyte.
        /// </summary>
        public virtual void PrintPutScaleLW(int bScaleLW)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PrintPutScaleLW", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PrintPutScaleLW(bScaleLW);
        }

        /// <summary>
        /// The color int goes through raw.
        /// </summary>
        public virtual void PrintPutStampColor(int color)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PrintPutStampColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PrintPutStampColor(color);
        }

        /// <summary>
        /// The position int is passed unchecked.
        /// </summary>
        public virtual void PrintPutStampPos(int pos)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PrintPutStampPos", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PrintPutStampPos(pos);
        }

        /// <summary>
        /// textHeight is sent as is; the getter PrintGetStampSize returns the control's value
        /// through a double cast.
        /// </summary>
        public virtual void PrintPutStampSize(double textHeight)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PrintPutStampSize", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PrintPutStampSize(textHeight);
        }

        /// <summary>
        /// Both stamp strings are set in one call, and no wrapper method sets only one. Changing
        /// one text therefore means passing a value for the other as well, for example the result
        /// of PrintGetStampText1 or PrintGetStampText2.
        /// </summary>
        public virtual void PrintPutStampText(string text1, string text2)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PrintPutStampText", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PrintPutStampText(text1, text2);
        }

        /// <summary>
        /// Returns the control's string directly, with no copying or trimming here.
        /// </summary>
        public virtual string ProfileGetName()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ProfileGetName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string _retval = this.ocx.ProfileGetName();
            return _retval;
        }

        /// <summary>
        /// Passes the name through and returns the control's sbyte result; the wrapper raises no
        /// exception when that result signals failure.
        /// </summary>
        public virtual sbyte ProfileSave(string name)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ProfileSave", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte _retval = this.ocx.ProfileSave(name);
            return _retval;
        }

        /// <summary>
        /// The mode int is sent unchanged; the wrapper attaches no meaning to its values.
        /// </summary>
        public virtual void Purge(int mode)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Purge", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Purge(mode);
        }

        /// <summary>
        /// An int flag sent as is.
        /// </summary>
        public virtual void PutDirty(int bDirty)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PutDirty", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PutDirty(bDirty);
        }

        /// <summary>
        /// The single-letter parameter is forwarded unchanged as an int.
        /// </summary>
        public virtual void PutDrawOnlyCurLayer(int b)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PutDrawOnlyCurLayer", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PutDrawOnlyCurLayer(b);
        }

        /// <summary>
        /// pData goes by ref alongside a separate byte count. The wrapper does not relate nBytes to
        /// pData, so both reach the control exactly as given.
        /// </summary>
        public virtual void PutExData(ref long pData, int nBytes)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PutExData", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PutExData(ref pData, nBytes);
        }

        /// <summary>
        /// fileName is not checked here for null, emptiness or existence before it is forwarded.
        /// </summary>
        public virtual void PutFileName(string fileName)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PutFileName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PutFileName(fileName);
        }

        /// <summary>
        /// An int line weight passed through.
        /// </summary>
        public virtual void PutLwDefault(int lweight)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PutLwDefault", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PutLwDefault(lweight);
        }

        /// <summary>
        /// An int flag passed through.
        /// </summary>
        public virtual void PutLwDisplay(int bDisplay)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PutLwDisplay", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PutLwDisplay(bDisplay);
        }

        /// <summary>
        /// Despite the name scale, the parameter is an int here, unlike the double PrintPutScale.
        /// </summary>
        public virtual void PutLwScale(int scale)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PutLwScale", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PutLwScale(scale);
        }

        /// <summary>
        /// An int flag forwarded unchanged.
        /// </summary>
        public virtual void PutPaintMark(int bShow)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PutPaintMark", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PutPaintMark(bShow);
        }

        /// <summary>
        /// An int flag forwarded unchanged.
        /// </summary>
        public virtual void PutReadOnly(int bReadOnly)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PutReadOnly", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PutReadOnly(bReadOnly);
        }

        /// <summary>
        /// The rectangle uses the same left, bottom, right, top order as PrintPutRect, followed by
        /// a resolution. The sbyte result is returned without being checked, so callers must
        /// inspect it to detect a failed write.
        /// </summary>
        public virtual sbyte Rasterize(string fileName, double left, double bottom, double right, double top, double resolution)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Rasterize", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte _retval = this.ocx.Rasterize(fileName, left, bottom, right, top, resolution);
            return _retval;
        }

        /// <summary>
        /// Forwards thirteen arguments. hDC travels as a 32-bit uint. The window values are ints
        /// and the view values are doubles, which matters for argument order.
        /// </summary>
        public virtual void SelDraw(uint hDC, int winLef, int winBot, int winW, int winH, double viewLef, double viewBot, double viewW, double viewH, int idPage, int fillColor, int bordColor, double lwScale)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SelDraw", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // An int placed where a view double is expected still compiles through implicit
            // widening. For example, passing winW 800 in the viewW slot would silently send 800.0,
            // so the order shown here must be kept exactly.
            this.ocx.SelDraw(hDC, winLef, winBot, winW, winH, viewLef, viewBot, viewW, viewH, idPage, fillColor, bordColor, lwScale);
        }

        /// <summary>
        /// Takes a point, a distance and two int flags, and returns the control's int unchanged.
        /// </summary>
        public virtual int SelectByDist(double x, double y, double z, double dist, int bCross, int bSelect)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SelectByDist", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retval = this.ocx.SelectByDist(x, y, z, dist, bCross, bSelect);
            return _retval;
        }

        /// <summary>
        /// hEnt names the polygon entity. The call returns an int from the control, the same as
        /// SelectByDist.
        /// </summary>
        public virtual int SelectByPolygon(long hEnt, int bCross, int bSelect)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SelectByPolygon", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retval = this.ocx.SelectByPolygon(hEnt, bCross, bSelect);
            return _retval;
        }

        /// <summary>
        /// Same as SelectByPolygon but without a bCross argument; only bSelect is passed with the
        /// handle.
        /// </summary>
        public virtual int SelectByPolyline(long hEnt, int bSelect)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SelectByPolyline", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retval = this.ocx.SelectByPolyline(hEnt, bSelect);
            return _retval;
        }

        /// <summary>
        /// Takes no arguments, so everything this call works on is state already held inside the
        /// control.
        /// </summary>
        public virtual void SelExplode()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SelExplode", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SelExplode();
        }

        /// <summary>
        /// The title string is forwarded without checks.
        /// </summary>
        public virtual void SetMsgTitle(string title)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetMsgTitle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetMsgTitle(title);
        }

        /// <summary>
        /// idStr and text are sent as a pair; the wrapper does not validate idStr.
        /// </summary>
        public virtual void SetString(int idStr, string text)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetString", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetString(idStr, text);
        }

        /// <summary>
        /// Takes no input and returns nothing, so any outcome is visible only through the control
        /// itself.
        /// </summary>
        public virtual void SHX2VCF()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SHX2VCF", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SHX2VCF();
        }

        /// <summary>
        /// Returns the int that SnapPutMode accepts, unchanged.
        /// </summary>
        public virtual int SnapGetMode()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SnapGetMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retval = this.ocx.SnapGetMode();
            return _retval;
        }

        /// <summary>
        /// sbyte read of the flag that SnapPutOn writes as an int.
        /// </summary>
        public virtual sbyte SnapGetOn()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SnapGetOn", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte _retval = this.ocx.SnapGetOn();
            return _retval;
        }

        /// <summary>
        /// The mode int is forwarded as is.
        /// </summary>
        public virtual void SnapPutMode(int mode)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SnapPutMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SnapPutMode(mode);
        }

        /// <summary>
        /// An int flag forwarded as is.
        /// </summary>
        public virtual void SnapPutOn(int bOn)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SnapPutOn", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SnapPutOn(bOn);
        }

        /// <summary>
        /// hTStyle is a long handle like hEnt; the height comes back through the usual double cast.
        /// </summary>
        public virtual double TStyleGetHeight(long hTStyle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TStyleGetHeight", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double _retval = ((double)(this.ocx.TStyleGetHeight(hTStyle)));
            return _retval;
        }

        /// <summary>
        /// The height is sent unchecked; zero or negative values are not filtered here.
        /// </summary>
        public virtual void TStylePutHeight(long hTStyle, double height)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TStylePutHeight", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.TStylePutHeight(hTStyle, height);
        }

        /// <summary>
        /// Like SHX2VCF, it has no parameters or result, so its effect is seen only inside the
        /// control.
        /// </summary>
        public virtual void TTF2VCF()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TTF2VCF", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.TTF2VCF();
        }

        /// <summary>
        /// Returns the control's uint unchanged; the wrapper does not interpret it.
        /// </summary>
        public virtual uint WndSetFocus()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WndSetFocus", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            uint _retval = this.ocx.WndSetFocus();
            return _retval;
        }

        /// <summary>
        ///<para>
        ///获取当前窗口下坐标
        ///</para>
        ///</summary>
        ///<returns>
        ///number当前窗口下坐标
        ///</returns>
        public virtual double GetWinBottom()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetWinBottom", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The cast gives the caller a double regardless of how the control returns it.
            double _retval = ((double)(this.ocx.GetWinBottom()));
            return _retval;
        }

        /// <summary>
        ///<para>
        ///获取内部标识
        ///</para>
        ///</summary>
        ///<returns>
        ///string获取内部标识
        ///</returns>
        public virtual string GetDescr()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetDescr", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The string is returned as the control gives it; its length is not computed here.
            string _retval = this.ocx.GetDescr();
            return _retval;
        }

        /// <summary>
        ///<para>
        ///获取内部标识长度
        ///</para>
        ///</summary>
        ///<returns>
        ///number获取内部标识长度
        ///</returns>
        public virtual int GetDescrLen()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetDescrLen", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The length comes from a separate call to the control, not from GetDescr's string, so
            // the two are read at different moments.
            int _retval = this.ocx.GetDescrLen();
            return _retval;
        }

        /// <summary>
        ///<para>
        ///更改内部标识
        ///</para>
        ///</summary>
        ///<param name="str" type="string" dir="in">
        ///<para>
        ///内部标识
        ///</para>
        ///</param>
        ///<param name="len" type="int" dir="in">
        ///<para>
        ///长度
        ///</para>
        ///</param>
        public virtual void PutDescr(string str, int len)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PutDescr", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // str and len are forwarded independently, and len is never derived from str. For
            // example, PutDescr("abc", 3) sends both values unchanged, and so does any mismatched
            // pair.
            this.ocx.PutDescr(str, len);
        }

        /// <summary>
        ///<para>
        ///获取层描述
        ///</para>
        ///</summary>
        ///<param name="hLayer" type="long" dir="in">
        ///<para>
        ///层句柄
        ///</para>
        ///</param>
        ///<returns>
        ///string获取层描述
        ///</returns>
        public virtual string LayerGetDescr(long hLayer)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LayerGetDescr", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // hLayer is passed through without checking that it names an existing layer.
            string _retval = this.ocx.LayerGetDescr(hLayer);
            return _retval;
        }

        /// <summary>
        ///<para>
        ///获取层描述长度
        ///</para>
        ///</summary>
        ///<param name="hLayer" type="long" dir="in">
        ///<para>
        ///层句柄
        ///</para>
        ///</param>
        ///<returns>
        ///number获取层描述长度
        ///</returns>
        public virtual int LayerGetDescrLen(long hLayer)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LayerGetDescrLen", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // Like GetDescrLen, this length comes from its own call rather than from
            // LayerGetDescr's string.
            int _retval = this.ocx.LayerGetDescrLen(hLayer);
            return _retval;
        }

        /// <summary>
        ///<para>
        ///更改层描述
        ///</para>
        ///</summary>
        ///<param name="hLayer" type="long" dir="in">
        ///<para>
        ///层句柄
        ///</para>
        ///</param>
        ///<param name="str" type="string" dir="in">
        ///<para>
        ///层描述
        ///</para>
        ///</param>
        ///<param name="len" type="int" dir="in">
        ///<para>
        ///长度
        ///</para>
        ///</param>
        public virtual void LayerPutDescr(long hLayer, string str, int len)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LayerPutDescr", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The handle, string and length go through unchanged, with no check that len matches
            // str.Length.
            this.ocx.LayerPutDescr(hLayer, str, len);
        }

        /// <summary>
        /// The width is read through its own call and cast to double.
        /// </summary>
        public virtual double PrintGetPaperW()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PrintGetPaperW", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double _retval = ((double)(this.ocx.PrintGetPaperW()));
            return _retval;
        }

        /// <summary>
        /// Read separately from PrintGetPaperW, so each value reflects the control at the moment of
        /// its own call.
        /// </summary>
        public virtual double PrintGetPaperH()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PrintGetPaperH", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double _retval = ((double)(this.ocx.PrintGetPaperH()));
            return _retval;
        }
    }
}

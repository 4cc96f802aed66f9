/*
 * Exposes operations of a hosted ActiveX control as virtual .NET methods on AxVecad, an AxHost
 * subclass, covering entity properties, points, lines, arcs, files, entity lookup and layers.
 * Every method follows one pattern: it checks the shared ocx field, throws
 * AxHost.InvalidActiveXStateException naming itself when ocx is null, and otherwise forwards its
 * arguments unchanged to the member of the same name on ocx, returning whatever comes back. None
 * of these methods keeps state of its own, so every read goes to the control. The long values
 * returned by the Add and GetEntityBy methods have the same type as the hEnt parameters the other
 * methods take, and each Get method's result has the type its Put partner accepts, where a partner
 * exists.
 */
namespace AxVECAD_OCXLibx64 {
    
    
    public partial class AxVecad : System.Windows.Forms.AxHost {
        
        /// <summary>
        /// Passes hEnt and idLtype straight through and, unlike most Put methods here, returns the
        /// control's int result instead of nothing, so a caller can inspect it; what that int means
        /// is decided by the control, not by this wrapper.
        /// </summary>
        public virtual int EntityPutLinetypeID(long hEnt, int idLtype) {
            // The null test on ocx runs before any use of it, so no call is attempted on a missing
            // object; without it the call below would fail with a NullReferenceException instead
            // of the AxHost-specific exception callers can catch.
            if ((this.ocx == null)) {
                // The exception carries this method's name and MethodInvoke, so a handler can tell
                // which wrapper was reached; for example EntityPutLinetypeID(5, 2) with ocx null
                // throws here and the control is never called.
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityPutLinetypeID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.EntityPutLinetypeID(hEnt, idLtype);
            return retVal;
        }
        
        /// <summary>
        /// Reads a double for hEnt; EntityPutLtScale below takes a double too, so a value read here
        /// can be written back unchanged.
        /// </summary>
        public virtual double EntityGetLtScale(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityGetLtScale", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The cast to double is applied to whatever ocx returns; the wrapper adds no range
            // check, rounding or default value.
            double retVal = ((double)(this.ocx.EntityGetLtScale(hEnt)));
            return retVal;
        }
        
        /// <summary>
        /// Returns nothing, so a caller gets no status value from this wrapper; the scale is
        /// forwarded exactly as given, including zero or negative values.
        /// </summary>
        public virtual void EntityPutLtScale(long hEnt, double scale) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityPutLtScale", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.EntityPutLtScale(hEnt, scale);
        }
        
        /// <summary>
        /// EntityGetColor and EntityPutColor form an int pair; the wrapper neither validates nor
        /// maps the color, so its accepted range is whatever the control allows.
        /// </summary>
        public virtual int EntityGetColor(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityGetColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.EntityGetColor(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// The color int goes to the control unchanged; AddLayer below takes a color parameter of
        /// the same int type.
        /// </summary>
        public virtual void EntityPutColor(long hEnt, int color) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityPutColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.EntityPutColor(hEnt, color);
        }
        
        /// <summary>
        /// Same int pass-through shape as the color pair; the lweight value read here has the type
        /// AddLayer's lweight parameter expects.
        /// </summary>
        public virtual int EntityGetLineweight(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityGetLineweight", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.EntityGetLineweight(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// Forwards lweight without any bounds check; an out-of-range int reaches the control as
        /// is.
        /// </summary>
        public virtual void EntityPutLineweight(long hEnt, int lweight) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityPutLineweight", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.EntityPutLineweight(hEnt, lweight);
        }
        
        /// <summary>
        /// EntityGetUserData returns the int the control holds for hEnt; the wrapper keeps no
        /// cached copy, so two reads always query the control twice.
        /// </summary>
        public virtual int EntityGetUserData(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityGetUserData", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.EntityGetUserData(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// Stores value for hEnt through the control; reading it back goes through
        /// EntityGetUserData above.
        /// </summary>
        public virtual void EntityPutUserData(long hEnt, int value) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityPutUserData", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.EntityPutUserData(hEnt, value);
        }
        
        /// <summary>
        /// The filled state comes back as int rather than bool, so callers compare the number
        /// themselves instead of relying on a .NET Boolean conversion.
        /// </summary>
        public virtual int EntityGetFilled(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityGetFilled", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.EntityGetFilled(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// bFill is typed int, not bool; whatever integer the caller passes reaches the control
        /// unchanged.
        /// </summary>
        public virtual void EntityPutFilled(long hEnt, int bFill) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityPutFilled", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.EntityPutFilled(hEnt, bFill);
        }
        
        /// <summary>
        /// Reads the border setting for hEnt as an int, paired with EntityPutBorder below.
        /// </summary>
        public virtual int EntityGetBorder(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityGetBorder", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.EntityGetBorder(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// Unlike the void setters around it, this one returns the control's int result, so callers
        /// that need confirmation should read it.
        /// </summary>
        public virtual int EntityPutBorder(long hEnt, int bBorder) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityPutBorder", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.EntityPutBorder(hEnt, bBorder);
            return retVal;
        }
        
        /// <summary>
        /// bErase is an int forwarded as given; the method returns nothing, so the outcome can only
        /// be observed through later reads on hEnt.
        /// </summary>
        public virtual void EntityErase(long hEnt, int bErase) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityErase", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.EntityErase(hEnt, bErase);
        }
        
        /// <summary>
        /// Forwards dX, dY and dZ in that order; because all three are double, swapping arguments
        /// at a call site still compiles, so argument order must be checked by eye.
        /// </summary>
        public virtual void EntityMove(long hEnt, double dX, double dY, double dZ) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityMove", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.EntityMove(hEnt, dX, dY, dZ);
        }
        
        /// <summary>
        /// After hEnt come the three coordinates x0, y0, z0 and then scale, five values forwarded
        /// in declared order with no check on scale.
        /// </summary>
        public virtual void EntityScale(long hEnt, double x0, double y0, double z0, double scale) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityScale", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.EntityScale(hEnt, x0, y0, z0, scale);
        }
        
        /// <summary>
        /// Same shape as EntityScale, except that the last double is angle; the wrapper does no
        /// unit conversion, so the control receives the number exactly as passed.
        /// </summary>
        public virtual void EntityRotate(long hEnt, double x0, double y0, double z0, double angle) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityRotate", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.EntityRotate(hEnt, x0, y0, z0, angle);
        }
        
        /// <summary>
        /// Takes two coordinate triples, x0..z0 then x1..z1, and forwards all six doubles in
        /// declared order.
        /// </summary>
        public virtual void EntityMirror(long hEnt, double x0, double y0, double z0, double x1, double y1, double z1) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityMirror", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.EntityMirror(hEnt, x0, y0, z0, x1, y1, z1);
        }
        
        /// <summary>
        /// Returns the long produced by the control; that value has the type the Point methods
        /// below take as hEnt.
        /// </summary>
        public virtual long AddPoint(double x, double y, double z) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddPoint", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The control's result is returned as is; the wrapper adds no check for a zero or
            // other special value.
            long retVal = this.ocx.AddPoint(x, y, z);
            return retVal;
        }
        
        /// <summary>
        /// PointGetStyleID and PointPutStyleID form an int pair, forwarded with no translation of
        /// the id.
        /// </summary>
        public virtual int PointGetStyleID(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PointGetStyleID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.PointGetStyleID(hEnt);
            return retVal;
        }
        
        public virtual void PointPutStyleID(long hEnt, int idStyle) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PointPutStyleID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PointPutStyleID(hEnt, idStyle);
        }
        
        /// <summary>
        /// Each of PointGetX, PointGetY and PointGetZ is one control call; reading all three this
        /// way costs three calls, while PointGetCoord below returns them in one.
        /// </summary>
        public virtual double PointGetX(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PointGetX", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal = ((double)(this.ocx.PointGetX(hEnt)));
            return retVal;
        }
        
        /// <summary>
        /// Sets only the x value; y and z are left to their own setters or to PointPutCoord.
        /// </summary>
        public virtual void PointPutX(long hEnt, double x) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PointPutX", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PointPutX(hEnt, x);
        }
        
        public virtual double PointGetY(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PointGetY", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal = ((double)(this.ocx.PointGetY(hEnt)));
            return retVal;
        }
        
        public virtual void PointPutY(long hEnt, double y) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PointPutY", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PointPutY(hEnt, y);
        }
        
        public virtual double PointGetZ(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PointGetZ", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal = ((double)(this.ocx.PointGetZ(hEnt)));
            return retVal;
        }
        
        public virtual void PointPutZ(long hEnt, double z) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PointPutZ", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PointPutZ(hEnt, z);
        }
        
        /// <summary>
        /// pX, pY and pZ are ref, so C# requires each to be assigned before the call, and the
        /// control's values are written back into the caller's variables; for example double x = 0,
        /// y = 0, z = 0; PointGetCoord(h, ref x, ref y, ref z) leaves the point's coordinates in x,
        /// y and z.
        /// </summary>
        public virtual void PointGetCoord(long hEnt, ref double pX, ref double pY, ref double pZ) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PointGetCoord", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The same ref variables are passed on to ocx, so the write-back happens directly into
            // the caller's storage through this call.
            this.ocx.PointGetCoord(hEnt, ref pX, ref pY, ref pZ);
        }
        
        /// <summary>
        /// Writes all three coordinates in one control call, which replaces three separate
        /// PointPutX, PointPutY and PointPutZ calls.
        /// </summary>
        public virtual void PointPutCoord(long hEnt, double x, double y, double z) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PointPutCoord", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PointPutCoord(hEnt, x, y, z);
        }
        
        /// <summary>
        /// Returns the string the control gives back for hEnt without any trimming or null
        /// replacement.
        /// </summary>
        public virtual string PointGetText(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PointGetText", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string retVal = this.ocx.PointGetText(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// No check on text is made here; any string reference, null included, reaches the control
        /// unchanged.
        /// </summary>
        public virtual void PointPutText(long hEnt, string text) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PointPutText", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PointPutText(hEnt, text);
        }
        
        /// <summary>
        /// PointGetTextAngle and PointGetBlockAngle are two separate doubles on the same hEnt;
        /// setting one through its Put method does not go through the other's.
        /// </summary>
        public virtual double PointGetTextAngle(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PointGetTextAngle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal = ((double)(this.ocx.PointGetTextAngle(hEnt)));
            return retVal;
        }
        
        /// <summary>
        /// rotAngle is forwarded as given; no normalisation into a fixed range happens in the
        /// wrapper.
        /// </summary>
        public virtual void PointPutTextAngle(long hEnt, double rotAngle) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PointPutTextAngle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PointPutTextAngle(hEnt, rotAngle);
        }
        
        /// <summary>
        /// Reads the block angle for hEnt as a double, paired with PointPutBlockAngle below.
        /// </summary>
        public virtual double PointGetBlockAngle(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PointGetBlockAngle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal = ((double)(this.ocx.PointGetBlockAngle(hEnt)));
            return retVal;
        }
        
        /// <summary>
        /// Forwards rotAngle unchanged, with the same pass-through rule as PointPutTextAngle.
        /// </summary>
        public virtual void PointPutBlockAngle(long hEnt, double rotAngle) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PointPutBlockAngle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PointPutBlockAngle(hEnt, rotAngle);
        }
        
        /// <summary>
        /// The six single-value getters and setters for X1, Y1, Z1, X2, Y2 and Z2 each cost one
        /// control call; LineGetPoint1 and LineGetPoint2 read a whole triple at once.
        /// </summary>
        public virtual double LineGetX1(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LineGetX1", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal = ((double)(this.ocx.LineGetX1(hEnt)));
            return retVal;
        }
        
        /// <summary>
        /// Changes only the x value of the first end; the other five values keep what the control
        /// held.
        /// </summary>
        public virtual void LinePutX1(long hEnt, double x) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LinePutX1", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LinePutX1(hEnt, x);
        }
        
        public virtual double LineGetY1(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LineGetY1", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal = ((double)(this.ocx.LineGetY1(hEnt)));
            return retVal;
        }
        
        public virtual void LinePutY1(long hEnt, double y) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LinePutY1", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LinePutY1(hEnt, y);
        }
        
        public virtual double LineGetZ1(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LineGetZ1", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal = ((double)(this.ocx.LineGetZ1(hEnt)));
            return retVal;
        }
        
        public virtual void LinePutZ1(long hEnt, double z) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LinePutZ1", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LinePutZ1(hEnt, z);
        }
        
        /// <summary>
        /// Second-end getters start here; they mirror the first-end ones with the suffix 2.
        /// </summary>
        public virtual double LineGetX2(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LineGetX2", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal = ((double)(this.ocx.LineGetX2(hEnt)));
            return retVal;
        }
        
        public virtual void LinePutX2(long hEnt, double x) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LinePutX2", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LinePutX2(hEnt, x);
        }
        
        public virtual double LineGetY2(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LineGetY2", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal = ((double)(this.ocx.LineGetY2(hEnt)));
            return retVal;
        }
        
        public virtual void LinePutY2(long hEnt, double y) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LinePutY2", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LinePutY2(hEnt, y);
        }
        
        public virtual double LineGetZ2(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LineGetZ2", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal = ((double)(this.ocx.LineGetZ2(hEnt)));
            return retVal;
        }
        
        public virtual void LinePutZ2(long hEnt, double z) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LinePutZ2", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LinePutZ2(hEnt, z);
        }
        
        /// <summary>
        /// Same ref contract as PointGetCoord: the caller's three variables must be assigned first
        /// and receive the first end's coordinates from the control.
        /// </summary>
        public virtual void LineGetPoint1(long hEnt, ref double pX, ref double pY, ref double pZ) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LineGetPoint1", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LineGetPoint1(hEnt, ref pX, ref pY, ref pZ);
        }
        
        /// <summary>
        /// Sets x, y and z of the first end in a single call; the argument order matches the first
        /// triple of AddLine.
        /// </summary>
        public virtual void LinePutPoint1(long hEnt, double x, double y, double z) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LinePutPoint1", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LinePutPoint1(hEnt, x, y, z);
        }
        
        /// <summary>
        /// Reads the second end's triple through ref parameters, as LineGetPoint1 does for the
        /// first end.
        /// </summary>
        public virtual void LineGetPoint2(long hEnt, ref double pX, ref double pY, ref double pZ) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LineGetPoint2", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LineGetPoint2(hEnt, ref pX, ref pY, ref pZ);
        }
        
        /// <summary>
        /// Sets the second end in one call; its arguments match the second triple of AddLine.
        /// </summary>
        public virtual void LinePutPoint2(long hEnt, double x, double y, double z) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LinePutPoint2", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LinePutPoint2(hEnt, x, y, z);
        }
        
        /// <summary>
        /// Four doubles, the three coordinates and then radius, are forwarded in order, and the
        /// control's long result is returned unchanged.
        /// </summary>
        public virtual long AddCircle(double x, double y, double z, double radius) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddCircle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long retVal = this.ocx.AddCircle(x, y, z, radius);
            return retVal;
        }
        
        /// <summary>
        /// Takes the three coordinates, radius, startAngle and arcAngle; the last two are also what
        /// ArcGetStartAngle and ArcGetAngle read back.
        /// </summary>
        public virtual long AddArc(double x, double y, double z, double radius, double startAngle, double arcAngle) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddArc", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long retVal = this.ocx.AddArc(x, y, z, radius, startAngle, arcAngle);
            return retVal;
        }
        
        /// <summary>
        /// radHor and radVer are passed separately, matching the ArcGetRadHor and ArcGetRadVer
        /// getters, with rotAngle last.
        /// </summary>
        public virtual long AddEllipse(double x, double y, double z, double radHor, double radVer, double rotAngle) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddEllipse", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long retVal = this.ocx.AddEllipse(x, y, z, radHor, radVer, rotAngle);
            return retVal;
        }
        
        /// <summary>
        /// Returns an int type code for hEnt; only a getter is declared for it, so the type is set
        /// by how the entity was created.
        /// </summary>
        public virtual int ArcGetType(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ArcGetType", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.ArcGetType(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// The ArcGetCenter and ArcPutCenter methods for X, Y and Z follow the same
        /// one-value-per-call pattern as the point and line coordinates.
        /// </summary>
        public virtual double ArcGetCenterX(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ArcGetCenterX", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal = ((double)(this.ocx.ArcGetCenterX(hEnt)));
            return retVal;
        }
        
        public virtual void ArcPutCenterX(long hEnt, double x) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ArcPutCenterX", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ArcPutCenterX(hEnt, x);
        }
        
        public virtual double ArcGetCenterY(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ArcGetCenterY", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal = ((double)(this.ocx.ArcGetCenterY(hEnt)));
            return retVal;
        }
        
        public virtual void ArcPutCenterY(long hEnt, double y) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ArcPutCenterY", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ArcPutCenterY(hEnt, y);
        }
        
        public virtual double ArcGetCenterZ(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ArcGetCenterZ", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal = ((double)(this.ocx.ArcGetCenterZ(hEnt)));
            return retVal;
        }
        
        public virtual void ArcPutCenterZ(long hEnt, double z) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ArcPutCenterZ", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ArcPutCenterZ(hEnt, z);
        }
        
        /// <summary>
        /// Fills the caller's three ref variables with the center in one call, under the same
        /// assign-before-call rule as PointGetCoord.
        /// </summary>
        public virtual void ArcGetCenter(long hEnt, ref double pX, ref double pY, ref double pZ) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ArcGetCenter", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ArcGetCenter(hEnt, ref pX, ref pY, ref pZ);
        }
        
        /// <summary>
        /// Moves the center in a single call instead of three separate ArcPutCenter calls.
        /// </summary>
        public virtual void ArcPutCenter(long hEnt, double x, double y, double z) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ArcPutCenter", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ArcPutCenter(hEnt, x, y, z);
        }
        
        /// <summary>
        /// Reads a single radius value; ArcGetRadHor and ArcGetRadVer below read the two values
        /// AddEllipse takes.
        /// </summary>
        public virtual double ArcGetRadius(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ArcGetRadius", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal = ((double)(this.ocx.ArcGetRadius(hEnt)));
            return retVal;
        }
        
        /// <summary>
        /// Forwards radius with no check for zero or negative input.
        /// </summary>
        public virtual void ArcPutRadius(long hEnt, double radius) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ArcPutRadius", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ArcPutRadius(hEnt, radius);
        }
        
        public virtual double ArcGetRadHor(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ArcGetRadHor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal = ((double)(this.ocx.ArcGetRadHor(hEnt)));
            return retVal;
        }
        
        /// <summary>
        /// Sets only radHor; radVer is changed through ArcPutRadVer.
        /// </summary>
        public virtual void ArcPutRadHor(long hEnt, double radHor) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ArcPutRadHor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ArcPutRadHor(hEnt, radHor);
        }
        
        public virtual double ArcGetRadVer(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ArcGetRadVer", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal = ((double)(this.ocx.ArcGetRadVer(hEnt)));
            return retVal;
        }
        
        public virtual void ArcPutRadVer(long hEnt, double radVer) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ArcPutRadVer", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ArcPutRadVer(hEnt, radVer);
        }
        
        /// <summary>
        /// Reads the start angle, the value AddArc receives as startAngle.
        /// </summary>
        public virtual double ArcGetStartAngle(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ArcGetStartAngle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal = ((double)(this.ocx.ArcGetStartAngle(hEnt)));
            return retVal;
        }
        
        /// <summary>
        /// Forwards angle as given, with no unit conversion or wrap-around.
        /// </summary>
        public virtual void ArcPutStartAngle(long hEnt, double angle) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ArcPutStartAngle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ArcPutStartAngle(hEnt, angle);
        }
        
        /// <summary>
        /// Only a getter is declared for this angle; the value is set when the entity is created
        /// through AddArc's arcAngle.
        /// </summary>
        public virtual double ArcGetAngle(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ArcGetAngle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal = ((double)(this.ocx.ArcGetAngle(hEnt)));
            return retVal;
        }
        
        /// <summary>
        /// Returns the control's sbyte result unchanged; the wrapper neither turns it into a bool
        /// nor throws on any particular value, so callers must check it themselves.
        /// </summary>
        public virtual sbyte FileOpen(string fileName) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("FileOpen", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte retVal = this.ocx.FileOpen(fileName);
            return retVal;
        }
        
        /// <summary>
        /// Same shape as FileOpen: fileName goes through unchanged and the sbyte outcome is
        /// returned to the caller.
        /// </summary>
        public virtual sbyte ProfileLoad(string fileName) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ProfileLoad", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte retVal = this.ocx.ProfileLoad(fileName);
            return retVal;
        }
        
        /// <summary>
        /// command is an int forwarded as given; the wrapper defines no names for its values and
        /// returns the control's sbyte result.
        /// </summary>
        public virtual sbyte Execute(int command) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Execute", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte retVal = this.ocx.Execute(command);
            return retVal;
        }
        
        /// <summary>
        /// hWnd is typed uint, so a caller holding an IntPtr must convert it explicitly; left, top,
        /// width and height are forwarded as ints.
        /// </summary>
        public virtual sbyte CWCreate(uint hWnd, int left, int top, int width, int height) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CWCreate", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte retVal = this.ocx.CWCreate(hWnd, left, top, width, height);
            return retVal;
        }
        
        /// <summary>
        /// xwin and ywin are ints forwarded to the control; the long result has the same type as
        /// hEnt.
        /// </summary>
        public virtual long GetEntityByPoint(int xwin, int ywin) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetEntityByPoint", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long retVal = this.ocx.GetEntityByPoint(xwin, ywin);
            return retVal;
        }
        
        /// <summary>
        /// Takes no arguments; the control itself decides which position to use and returns a long
        /// of the hEnt type.
        /// </summary>
        public virtual long GetEntityByCursor() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetEntityByCursor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long retVal = this.ocx.GetEntityByCursor();
            return retVal;
        }
        
        /// <summary>
        /// Maps an int iD to a long; EntityGetID below goes the other way, from a long hEnt to an
        /// int.
        /// </summary>
        public virtual long GetEntityByID(int iD) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetEntityByID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long retVal = this.ocx.GetEntityByID(iD);
            return retVal;
        }
        
        public virtual int EntityGetID(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityGetID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.EntityGetID(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// Returns the control's int code for hEnt with no mapping to a .NET enum.
        /// </summary>
        public virtual int EntityGetType(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityGetType", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.EntityGetType(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// Forwards the first triple and then the second, in the same order LinePutPoint1 and
        /// LinePutPoint2 take them.
        /// </summary>
        public virtual long AddLine(double x1, double y1, double z1, double x2, double y2, double z2) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddLine", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long retVal = this.ocx.AddLine(x1, y1, z1, x2, y2, z2);
            return retVal;
        }
        
        /// <summary>
        /// code is passed through as an int and the sbyte result is returned without
        /// interpretation.
        /// </summary>
        public virtual sbyte Registration(int code) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Registration", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte retVal = this.ocx.Registration(code);
            return retVal;
        }
        
        /// <summary>
        /// Takes and returns nothing; it only forwards the call once ocx is present.
        /// </summary>
        public virtual void Regen() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Regen", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Regen();
        }
        
        /// <summary>
        /// Control already has a public non-virtual Update(), and this method hides it: through an
        /// AxVecad reference this forwards to the control, while through a Control reference the
        /// base repaint runs instead.
        /// </summary>
        public virtual void Update() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Update", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Update();
        }
        
        /// <summary>
        /// color, idLtype and lweight have the same int types as the EntityPutColor,
        /// EntityPutLinetypeID and EntityPutLineweight arguments; name is passed unchanged, null
        /// included.
        /// </summary>
        public virtual long AddLayer(string name, int color, int idLtype, int lweight) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddLayer", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long retVal = this.ocx.AddLayer(name, color, idLtype, lweight);
            return retVal;
        }
        
        /// <summary>
        /// hLayer is a long, the type AddLayer returns; the sbyte outcome is returned to the caller
        /// without translation.
        /// </summary>
        public virtual sbyte DeleteLayer(long hLayer) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DeleteLayer", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte retVal = this.ocx.DeleteLayer(hLayer);
            return retVal;
        }
        
        /// <summary>
        /// Returns the control's count as an int; the wrapper caches nothing, so each call queries
        /// the control again.
        /// </summary>
        public virtual int CountLayers() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CountLayers", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.CountLayers();
            return retVal;
        }
    }
}

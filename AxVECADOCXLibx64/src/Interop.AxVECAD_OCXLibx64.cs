/*
 * Exposes the polyline, text and block-insert operations of a hosted ActiveX object as ordinary
 * .NET methods on a Windows Forms AxHost control. Every method here follows the same path: it
 * checks the shared `ocx` reference, throws InvalidActiveXStateException carrying its own name and
 * the MethodInvoke kind if that reference is null, and otherwise forwards its arguments in the
 * same order to the same-named member of `ocx`. The value that member returns is handed back
 * unchanged. Entities are addressed by a `long` handle, hEnt, the same type that AddText,
 * AddText2, AddInsBlock and AddInsBlockM return. Nothing is cached or validated between calls, so
 * the only state the methods share is the `ocx` reference itself.
 */
namespace AxVECAD_OCXLibx64 {
    
    
    /// <summary>
    /// AxHost-Klasse zur Bereitstellung der Methoden der ActiveX-Komponente VECAD
    /// </summary>
    public partial class AxVecad : System.Windows.Forms.AxHost {
        
        /// <summary>
        /// Returns the count the component reports for the entity handle hEnt. No range check or
        /// caching happens in this wrapper, so each call reaches into the ActiveX object again, and
        /// a stale or invalid handle is not detected here.
        /// </summary>
        public virtual int PlineGetNumVers(long hEnt) {
            // This null test is the only guard in each wrapper method. It runs before any argument
            // is used, so when no ActiveX object is attached nothing is forwarded, and ref
            // arguments in the caller keep their previous values.
            if ((this.ocx == null)) {
                // The exception names this method and the MethodInvoke kind, so a handler can tell
                // which call failed. The string literal is not tied to the method name by the
                // compiler and must be edited by hand if the method is renamed.
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlineGetNumVers", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The handle is forwarded as a 64-bit long. No try/catch surrounds the call, so any
            // exception raised during the component call reaches the caller unchanged.
            int retVal =  this.ocx.PlineGetNumVers(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// Forwards the new count without validating it, so zero or negative values reach the
        /// component exactly as given. The method returns nothing, so the wrapper itself cannot
        /// report whether the change was accepted.
        /// </summary>
        public virtual void PlinePutNumVers(long hEnt, int nVers) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlinePutNumVers", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PlinePutNumVers(hEnt, nVers);
        }
        
        /// <summary>
        /// Reads the X value for the vertex selected by iVer. iVer is forwarded unchecked, so how
        /// an out-of-range index behaves is decided by the component, not here.
        /// </summary>
        public virtual double PlineGetX(long hEnt, int iVer) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlineGetX", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal =  this.ocx.PlineGetX(hEnt, iVer);
            return retVal;
        }
        
        /// <summary>
        /// Writes only X. Updating a whole vertex through PlinePutX, PlinePutY and PlinePutZ takes
        /// three separate component calls, whereas PlinePutVer passes all three values in one call.
        /// </summary>
        public virtual void PlinePutX(long hEnt, int iVer, double x) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlinePutX", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PlinePutX(hEnt, iVer, x);
        }
        
        /// <summary>
        /// Same pattern as PlineGetX for Y. Each single-coordinate getter is its own round trip
        /// into the ActiveX object, so reading X, Y and Z this way costs three calls instead of one
        /// PlineGetVer call.
        /// </summary>
        public virtual double PlineGetY(long hEnt, int iVer) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlineGetY", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal =  this.ocx.PlineGetY(hEnt, iVer);
            return retVal;
        }
        
        public virtual void PlinePutY(long hEnt, int iVer, double y) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlinePutY", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PlinePutY(hEnt, iVer, y);
        }
        
        /// <summary>
        /// Reads Z for one vertex. Compare PlinePutZ1, which takes no iVer and sets a z value
        /// against the entity handle alone.
        /// </summary>
        public virtual double PlineGetZ(long hEnt, int iVer) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlineGetZ", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal =  this.ocx.PlineGetZ(hEnt, iVer);
            return retVal;
        }
        
        /// <summary>
        /// Writes Z for the single vertex iVer. The value is forwarded as a double without rounding
        /// or conversion.
        /// </summary>
        public virtual void PlinePutZ(long hEnt, int iVer, double z) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlinePutZ", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PlinePutZ(hEnt, iVer, z);
        }
        
        /// <summary>
        /// Returns the vertex through three ref parameters, which C# requires the caller to
        /// initialise before the call. If `ocx` is null, the exception is thrown before the
        /// component is touched and the three variables are left as they were.
        /// </summary>
        public virtual void PlineGetVer(long hEnt, int iVer, ref double pX, ref double pY, ref double pZ) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlineGetVer", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The component call fills pX, pY and pZ. This method adds no post-processing, so the
            // caller sees exactly what the component wrote.
            this.ocx.PlineGetVer(hEnt, iVer, ref pX, ref pY, ref pZ);
        }
        
        /// <summary>
        /// Sets X, Y and Z of one vertex in a single forwarded call. The arguments keep the order
        /// x, y, z, matching the order of the ref parameters in PlineGetVer.
        /// </summary>
        public virtual void PlinePutVer(long hEnt, int iVer, double x, double y, double z) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlinePutVer", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PlinePutVer(hEnt, iVer, x, y, z);
        }
        
        /// <summary>
        /// Returns a per-vertex double selected by iVer. The wrapper gives the value no meaning and
        /// applies no conversion.
        /// </summary>
        public virtual double PlineGetPrm(long hEnt, int iVer) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlineGetPrm", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal =  this.ocx.PlineGetPrm(hEnt, iVer);
            return retVal;
        }
        
        /// <summary>
        /// Forwards prm for vertex iVer unchanged. It pairs with PlineGetPrm, which reads the value
        /// back with the same handle and index.
        /// </summary>
        public virtual void PlinePutPrm(long hEnt, int iVer, double prm) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlinePutPrm", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PlinePutPrm(hEnt, iVer, prm);
        }
        
        /// <summary>
        /// StartW is read per vertex through iVer, unlike PlineGetWidth, which takes only the
        /// entity handle.
        /// </summary>
        public virtual double PlineGetStartW(long hEnt, int iVer) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlineGetStartW", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal =  this.ocx.PlineGetStartW(hEnt, iVer);
            return retVal;
        }
        
        /// <summary>
        /// Negative or zero widths are not rejected in this method. The value reaches the component
        /// as passed.
        /// </summary>
        public virtual void PlinePutStartW(long hEnt, int iVer, double width) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlinePutStartW", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PlinePutStartW(hEnt, iVer, width);
        }
        
        /// <summary>
        /// This is the per-vertex counterpart of PlineGetStartW. The two values come from separate
        /// component calls for the same iVer.
        /// </summary>
        public virtual double PlineGetEndW(long hEnt, int iVer) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlineGetEndW", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal =  this.ocx.PlineGetEndW(hEnt, iVer);
            return retVal;
        }
        
        /// <summary>
        /// Pairs with PlinePutStartW. Setting both widths for one vertex takes two separate calls,
        /// and the wrapper does nothing to keep them consistent.
        /// </summary>
        public virtual void PlinePutEndW(long hEnt, int iVer, double width) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlinePutEndW", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PlinePutEndW(hEnt, iVer, width);
        }
        
        /// <summary>
        /// Takes one z for the whole entity rather than a vertex index, unlike PlinePutZ. The value
        /// is forwarded as given.
        /// </summary>
        public virtual void PlinePutZ1(long hEnt, double z) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlinePutZ1", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PlinePutZ1(hEnt, z);
        }
        
        /// <summary>
        /// Returns an entity-level double for hEnt. The signature has no vertex index.
        /// </summary>
        public virtual double PlineGetRadius(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlineGetRadius", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal =  this.ocx.PlineGetRadius(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// Forwards the radius without a sign or range check. Zero or negative values reach the
        /// component unchanged.
        /// </summary>
        public virtual void PlinePutRadius(long hEnt, double radius) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlinePutRadius", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PlinePutRadius(hEnt, radius);
        }
        
        /// <summary>
        /// Entity-level width, with no iVer. Per-vertex widths go through PlineGetStartW and
        /// PlineGetEndW instead.
        /// </summary>
        public virtual double PlineGetWidth(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlineGetWidth", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal =  this.ocx.PlineGetWidth(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// Forwards one width for the whole entity. Zero or negative values reach the component as
        /// passed.
        /// </summary>
        public virtual void PlinePutWidth(long hEnt, double width) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlinePutWidth", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PlinePutWidth(hEnt, width);
        }
        
        /// <summary>
        /// Returns the component's int unchanged. It is not mapped to a bool or an enum here, so
        /// callers must interpret the raw number themselves.
        /// </summary>
        public virtual int PlineGetFit(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlineGetFit", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal =  this.ocx.PlineGetFit(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// smooth is forwarded as an int, so values other than 0 and 1 are not normalised by this
        /// wrapper.
        /// </summary>
        public virtual void PlinePutFit(long hEnt, int smooth) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlinePutFit", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PlinePutFit(hEnt, smooth);
        }
        
        /// <summary>
        /// Length is read from the component on every call. Nothing is cached, so a call made after
        /// vertices are changed through the Put methods reads fresh from the component.
        /// </summary>
        public virtual double PlineGetLength(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlineGetLength", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal =  this.ocx.PlineGetLength(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// Like PlineGetLength, this takes only the handle, and the component is asked anew each
        /// time it is called.
        /// </summary>
        public virtual double PlineGetArea(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlineGetArea", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal =  this.ocx.PlineGetArea(hEnt);
            return retVal;
        }
        
        // Text-Ops
        public virtual int SetTextAlign(int align) {
            // Takes no entity handle, unlike TextPutAlign. The int it returns comes from the
            // component unchanged, and the wrapper gives it no meaning.
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetTextAlign", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal =  this.ocx.SetTextAlign(align);
            return retVal;
        }
        
        /// <summary>
        /// Returns the component's double as received. The height argument is forwarded without a
        /// positivity check.
        /// </summary>
        public virtual double SetTextHeight(double height) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetTextHeight", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal =  this.ocx.SetTextHeight(height);
            return retVal;
        }
        
        /// <summary>
        /// The argument is named widthFactor and goes to the component unscaled. The double result
        /// is returned as received.
        /// </summary>
        public virtual double SetTextWidth(double widthFactor) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetTextWidth", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal =  this.ocx.SetTextWidth(widthFactor);
            return retVal;
        }
        
        /// <summary>
        /// The angle is forwarded unconverted. Any unit conversion has to be done by the caller to
        /// match what the component expects.
        /// </summary>
        public virtual double SetTextRotAngle(double angle) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetTextRotAngle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal =  this.ocx.SetTextRotAngle(angle);
            return retVal;
        }
        
        /// <summary>
        /// Same forwarding as SetTextRotAngle. The oblique angle is passed as a raw double.
        /// </summary>
        public virtual double SetTextOblique(double angle) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetTextOblique", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal =  this.ocx.SetTextOblique(angle);
            return retVal;
        }
        
        /// <summary>
        /// The flag is an int, not a bool, so a value such as 2 is forwarded as 2 rather than being
        /// turned into 1.
        /// </summary>
        public virtual int SetTextUpsideDown(int bUpDown) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetTextUpsideDown", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal =  this.ocx.SetTextUpsideDown(bUpDown);
            return retVal;
        }
        
        /// <summary>
        /// Same int-flag handling as SetTextUpsideDown. The returned int is passed back untouched.
        /// </summary>
        public virtual int SetTextBackward(int bBack) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetTextBackward", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal =  this.ocx.SetTextBackward(bBack);
            return retVal;
        }
        
        /// <summary>
        /// Forwards only the string and a point. Its long result has the type used for hEnt in the
        /// Text methods below, and it is returned without any check for a failure value. A null
        /// text reaches the component as null.
        /// </summary>
        public virtual long AddText(string text, double x, double y, double z) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddText", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long retVal =  this.ocx.AddText(text, x, y, z);
            return retVal;
        }
        
        /// <summary>
        /// Passes alignment, height, width, rotation and oblique angle directly with each call. For
        /// example, AddText2("A", 1, 2, 0, 5, 2.5, 1, 90, 0) forwards 5 as align, 2.5 as height, 1
        /// as width, 90 as rotAngle and 0 as oblique, in that order.
        /// </summary>
        public virtual long AddText2(string text, double x, double y, double z, int align, double height, double width, double rotAngle, double oblique) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddText2", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long retVal =  this.ocx.AddText2(text, x, y, z, align, height, width, rotAngle, oblique);
            return retVal;
        }
        
        /// <summary>
        /// Returns the style id of the text entity as an int straight from the component.
        /// </summary>
        public virtual int TextGetStyleID(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TextGetStyleID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal =  this.ocx.TextGetStyleID(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// idStyle is forwarded unchecked, so an id the component does not know is not caught here.
        /// </summary>
        public virtual void TextPutStyleID(long hEnt, int idStyle) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TextPutStyleID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.TextPutStyleID(hEnt, idStyle);
        }
        
        /// <summary>
        /// TextGetX, TextGetY and TextGetZ each make their own component call. TextGetPoint returns
        /// all three values in a single call.
        /// </summary>
        public virtual double TextGetX(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TextGetX", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal =  this.ocx.TextGetX(hEnt);
            return retVal;
        }
        
        public virtual double TextGetY(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TextGetY", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal =  this.ocx.TextGetY(hEnt);
            return retVal;
        }
        
        public virtual double TextGetZ(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TextGetZ", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal =  this.ocx.TextGetZ(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// The ref parameters must be initialised before the call. If `ocx` is null, they are left
        /// untouched because the exception fires first.
        /// </summary>
        public virtual void TextGetPoint(long hEnt, ref double pX, ref double pY, ref double pZ) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TextGetPoint", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.TextGetPoint(hEnt, ref pX, ref pY, ref pZ);
        }
        
        /// <summary>
        /// The length comes from its own component call. The wrapper does not derive it from the
        /// string that TextGetText returns.
        /// </summary>
        public virtual int TextGetLen(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TextGetLen", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal =  this.ocx.TextGetLen(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// The string is returned exactly as received, with no substitution for null or an empty
        /// value.
        /// </summary>
        public virtual string TextGetText(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TextGetText", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string retVal =  this.ocx.TextGetText(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// Returns the rotation angle unconverted. Its value pairs with TextPutAngle's rotAngle
        /// argument.
        /// </summary>
        public virtual double TextGetAngle(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TextGetAngle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal =  this.ocx.TextGetAngle(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// Reads the height of one existing entity. SetTextHeight, by contrast, takes no handle.
        /// </summary>
        public virtual double TextGetHeight(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TextGetHeight", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal =  this.ocx.TextGetHeight(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// The value is returned as the component reports it. Its setter, TextPutWidth, names the
        /// argument widthFactor.
        /// </summary>
        public virtual double TextGetWidth(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TextGetWidth", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal =  this.ocx.TextGetWidth(hEnt);
            return retVal;
        }
        
        public virtual double TextGetOblique(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TextGetOblique", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal =  this.ocx.TextGetOblique(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// Returns the raw int alignment. No mapping to named values happens in this wrapper.
        /// </summary>
        public virtual int TextGetAlign(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TextGetAlign", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal =  this.ocx.TextGetAlign(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// Returns an int flag as received. Any non-zero value is passed on unchanged.
        /// </summary>
        public virtual int TextGetBackward(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TextGetBackward", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal =  this.ocx.TextGetBackward(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// Same int-flag pass-through as TextGetBackward, for the upside-down setting.
        /// </summary>
        public virtual int TextGetUpsideDown(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TextGetUpsideDown", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal =  this.ocx.TextGetUpsideDown(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// Moves only X. Setting a full position through TextPutX, TextPutY and TextPutZ takes
        /// three calls, while TextPutPoint takes one.
        /// </summary>
        public virtual void TextPutX(long hEnt, double x) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TextPutX", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.TextPutX(hEnt, x);
        }
        
        public virtual void TextPutY(long hEnt, double y) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TextPutY", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.TextPutY(hEnt, y);
        }
        
        public virtual void TextPutZ(long hEnt, double z) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TextPutZ", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.TextPutZ(hEnt, z);
        }
        
        /// <summary>
        /// Forwards x, y and z in one call, in the same order that TextGetPoint uses to return
        /// them.
        /// </summary>
        public virtual void TextPutPoint(long hEnt, double x, double y, double z) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TextPutPoint", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.TextPutPoint(hEnt, x, y, z);
        }
        
        /// <summary>
        /// text is forwarded without a null or length check. TextGetLen reports the length through
        /// its own separate call.
        /// </summary>
        public virtual void TextPutText(long hEnt, string text) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TextPutText", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.TextPutText(hEnt, text);
        }
        
        /// <summary>
        /// The argument is named rotAngle and is forwarded unconverted. TextGetAngle reads it back.
        /// </summary>
        public virtual void TextPutAngle(long hEnt, double rotAngle) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TextPutAngle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.TextPutAngle(hEnt, rotAngle);
        }
        
        public virtual void TextPutHeight(long hEnt, double height) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TextPutHeight", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.TextPutHeight(hEnt, height);
        }
        
        /// <summary>
        /// widthFactor is forwarded as a raw double, with no check against zero or negative values.
        /// </summary>
        public virtual void TextPutWidth(long hEnt, double widthFactor) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TextPutWidth", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.TextPutWidth(hEnt, widthFactor);
        }
        
        public virtual void TextPutOblique(long hEnt, double angle) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TextPutOblique", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.TextPutOblique(hEnt, angle);
        }
        
        /// <summary>
        /// The int is passed through unchanged, so an unsupported alignment value is handled, if at
        /// all, by the component.
        /// </summary>
        public virtual void TextPutAlign(long hEnt, int align) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TextPutAlign", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.TextPutAlign(hEnt, align);
        }
        
        /// <summary>
        /// bBack is an int flag forwarded without normalisation.
        /// </summary>
        public virtual void TextPutBackward(long hEnt, int bBack) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TextPutBackward", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.TextPutBackward(hEnt, bBack);
        }
        
        /// <summary>
        /// bUpDown is an int flag forwarded without normalisation, mirroring TextPutBackward.
        /// </summary>
        public virtual void TextPutUpsideDown(long hEnt, int bUpDown) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TextPutUpsideDown", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.TextPutUpsideDown(hEnt, bUpDown);
        }
        
        /// <summary>
        /// Takes one uniform scale and an angle. The long result has the handle type used by the
        /// InsBlock methods and is returned without checks. idBlock is not validated here.
        /// </summary>
        public virtual long AddInsBlock(int idBlock, double x, double y, double z, double scale, double angle) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddInsBlock", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long retVal =  this.ocx.AddInsBlock(idBlock, x, y, z, scale, angle);
            return retVal;
        }
        
        /// <summary>
        /// The argument order is columns before rows for both counts and distances. For example,
        /// AddInsBlockM(7, 0, 0, 0, 1, 0, 3, 2, 10, 5) forwards numCols=3, numRows=2, colDist=10
        /// and rowDist=5.
        /// </summary>
        public virtual long AddInsBlockM(int idBlock, double x, double y, double z, double scale, double angle, int numCols, int numRows, double colDist, double rowDist) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddInsBlockM", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long retVal =  this.ocx.AddInsBlockM(idBlock, x, y, z, scale, angle, numCols, numRows, colDist, rowDist);
            return retVal;
        }
        
        /// <summary>
        /// Returns the block id used by the insert as an int. It can be changed later with
        /// InsBlockPutBlockID.
        /// </summary>
        public virtual int InsBlockGetBlockID(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsBlockGetBlockID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal =  this.ocx.InsBlockGetBlockID(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// Each single-coordinate getter is its own component call. InsBlockGetPoint fetches all
        /// three values at once.
        /// </summary>
        public virtual double InsBlockGetX(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsBlockGetX", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal =  this.ocx.InsBlockGetX(hEnt);
            return retVal;
        }
        
        public virtual double InsBlockGetY(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsBlockGetY", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal =  this.ocx.InsBlockGetY(hEnt);
            return retVal;
        }
        
        public virtual double InsBlockGetZ(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsBlockGetZ", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal =  this.ocx.InsBlockGetZ(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// The ref variables must be initialised by the caller. The component call writes the three
        /// coordinates into them.
        /// </summary>
        public virtual void InsBlockGetPoint(long hEnt, ref double pX, ref double pY, ref double pZ) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsBlockGetPoint", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.InsBlockGetPoint(hEnt, ref pX, ref pY, ref pZ);
        }
        
        /// <summary>
        /// A single scale value, read separately from the per-axis getters that follow. The wrapper
        /// does not combine or compare them.
        /// </summary>
        public virtual double InsBlockGetScale(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsBlockGetScale", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal =  this.ocx.InsBlockGetScale(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// Per-axis scale for X, returned as the component reports it.
        /// </summary>
        public virtual double InsBlockGetScaleX(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsBlockGetScaleX", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal =  this.ocx.InsBlockGetScaleX(hEnt);
            return retVal;
        }
        
        public virtual double InsBlockGetScaleY(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsBlockGetScaleY", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal =  this.ocx.InsBlockGetScaleY(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// Per-axis scale for Z. Together with InsBlockGetScaleX and InsBlockGetScaleY, reading all
        /// three takes three calls.
        /// </summary>
        public virtual double InsBlockGetScaleZ(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsBlockGetScaleZ", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal =  this.ocx.InsBlockGetScaleZ(hEnt);
            return retVal;
        }
        
        public virtual double InsBlockGetAngle(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsBlockGetAngle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal =  this.ocx.InsBlockGetAngle(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// Returns the row count as an int. AddInsBlockM receives this count after numCols in its
        /// argument list.
        /// </summary>
        public virtual int InsBlockGetNumRows(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsBlockGetNumRows", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal =  this.ocx.InsBlockGetNumRows(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// Returns the column count. This is the value passed as numCols to AddInsBlockM.
        /// </summary>
        public virtual int InsBlockGetNumCols(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsBlockGetNumCols", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal =  this.ocx.InsBlockGetNumCols(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// Row spacing as a double. It corresponds to the rowDist argument of AddInsBlockM.
        /// </summary>
        public virtual double InsBlockGetRowDist(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsBlockGetRowDist", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal =  this.ocx.InsBlockGetRowDist(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// Column spacing. It corresponds to colDist, which AddInsBlockM takes before rowDist.
        /// </summary>
        public virtual double InsBlockGetColDist(long hEnt) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsBlockGetColDist", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal =  this.ocx.InsBlockGetColDist(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// Swaps the referenced block id without checking that the id exists. Any validation is
        /// left to the component.
        /// </summary>
        public virtual void InsBlockPutBlockID(long hEnt, int idBlock) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsBlockPutBlockID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.InsBlockPutBlockID(hEnt, idBlock);
        }
        
        /// <summary>
        /// Sets only X of the insertion point. InsBlockPutPoint sets all three coordinates in one
        /// call.
        /// </summary>
        public virtual void InsBlockPutX(long hEnt, double x) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsBlockPutX", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.InsBlockPutX(hEnt, x);
        }
        
        public virtual void InsBlockPutY(long hEnt, double y) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsBlockPutY", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.InsBlockPutY(hEnt, y);
        }
        
        public virtual void InsBlockPutZ(long hEnt, double z) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsBlockPutZ", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.InsBlockPutZ(hEnt, z);
        }
        
        /// <summary>
        /// Forwards the point in x, y, z order, matching the order InsBlockGetPoint returns it.
        /// </summary>
        public virtual void InsBlockPutPoint(long hEnt, double x, double y, double z) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsBlockPutPoint", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.InsBlockPutPoint(hEnt, x, y, z);
        }
        
        /// <summary>
        /// Forwards one uniform scale, with no check for zero or negative values.
        /// </summary>
        public virtual void InsBlockPutScale(long hEnt, double scale) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsBlockPutScale", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.InsBlockPutScale(hEnt, scale);
        }
        
        /// <summary>
        /// The argument is named sx here, while the Y and Z setters use scaleY and scaleZ. All
        /// three are forwarded unchanged.
        /// </summary>
        public virtual void InsBlockPutScaleX(long hEnt, double sx) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsBlockPutScaleX", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.InsBlockPutScaleX(hEnt, sx);
        }
        
        public virtual void InsBlockPutScaleY(long hEnt, double scaleY) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsBlockPutScaleY", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.InsBlockPutScaleY(hEnt, scaleY);
        }
        
        /// <summary>
        /// Last per-axis setter. Like every method here, it is virtual, so a subclass can override
        /// it, but an override that skips the base call also skips the `ocx` null check.
        /// </summary>
        public virtual void InsBlockPutScaleZ(long hEnt, double scaleZ) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsBlockPutScaleZ", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.InsBlockPutScaleZ(hEnt, scaleZ);
        }
    }
}

/*
 * Forwards calls from .NET code to an ActiveX control hosted through System.Windows.Forms.AxHost,
 * covering drawing entities, arcs, blocks, command input, linetypes and dimension styles. Every
 * method has the same shape. It reads the single shared ocx field. If that field is null, it
 * throws AxHost.InvalidActiveXStateException carrying its own name and
 * ActiveXInvokeKind.MethodInvoke. Otherwise it passes its arguments, unchanged and in order, to
 * the same-named member of ocx and returns whatever that member returns. The wrapper holds no
 * state beyond ocx, so the only ordering rule visible here is that ocx must be set before any of
 * these methods is called.
 */
namespace AxVECAD_OCXLibx64
{
    public  partial  class AxVecad : System.Windows.Forms.AxHost
    {
        /// <summary>
        /// Sends hEnt and the point x, y to the control and returns the control's sbyte as given.
        /// The wrapper neither checks hEnt nor interprets the result, so the meaning of each sbyte
        /// value is defined entirely by the control. Because the method is virtual, a subclass can
        /// override it to add checks, and every caller going through this type will then see them.
        /// </summary>
        public virtual sbyte EntityTrim(long hEnt, double x, double y)
        {
            // This guard is repeated in every method of the class. ocx is read afresh on each
            // call, so a wrapper whose ocx is null fails here with a named AxHost exception.
            // Without the guard, the forwarding line below would fail with a bare
            // NullReferenceException.
            if ((this.ocx == null))
            {
                // For example, calling EntityTrim(h, 1.0, 2.0) while ocx is null throws this
                // exception with the text EntityTrim and MethodInvoke, and the control is never
                // reached. The string literal is the only link between the method and the error,
                // so renaming a method means editing its literal too.
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityTrim", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The arguments go through with their declared types and no conversion. Any range,
            // sign or unit rule for hEnt, x and y is therefore applied only by the control.
            sbyte returnValue = this.ocx.EntityTrim( hEnt,  x,  y);
            return returnValue;
        }
        /// <summary>
        /// Takes exactly the same parameter list as EntityTrim and returns an sbyte the same way.
        /// Code can therefore switch between the two calls without changing its arguments.
        /// </summary>
        public virtual sbyte EntityExtend(long hEnt, double x, double y)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityExtend", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte returnValue = this.ocx.EntityExtend( hEnt,  x,  y);
            return returnValue;
        }
        /// <summary>
        /// Has no return value, so the caller gets no signal from this wrapper about whether color
        /// was accepted. The int is passed as it is, with no range or format check here.
        /// </summary>
        public virtual void SelColor(int color)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SelColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SelColor(color);
        }
        /// <summary>
        /// Takes an existing hEnt plus an end point xe, ye and a z value, and returns a long
        /// straight from the control. The returned long has the same type as the hEnt parameters
        /// accepted by other methods in this class, and the wrapper does not alter it.
        /// </summary>
        public virtual long AddArcContinue(long hEnt, double xe, double ye, double z)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddArcContinue", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnValue = this.ocx.AddArcContinue( hEnt,  xe,  ye,  z);
            return returnValue;
        }
        /// <summary>
        /// bCCW is declared as int, not bool, so any int value reaches the control; the wrapper
        /// does not reduce it to 0 or 1. All eight arguments keep their declared order. Because
        /// seven of them are doubles, swapping two coordinates still compiles and silently sends
        /// the values to the wrong slots.
        /// </summary>
        public virtual long AddArcCSE(double xc, double yc, double z, double xs, double ys, double xe, double ye, int bCCW)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddArcCSE", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnValue = this.ocx.AddArcCSE( xc,  yc,  z,  xs,  ys,  xe,  ye,  bCCW);
            return returnValue;
        }
        /// <summary>
        /// dirAngle is forwarded as a raw double with no unit conversion or normalisation in the
        /// wrapper. A value such as 90 or 1.5708 reaches the control exactly as written, so the
        /// caller must use whatever angle unit the control expects.
        /// </summary>
        public virtual long AddArcSED(double xs, double ys, double z, double xe, double ye, double dirAngle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddArcSED", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnValue = this.ocx.AddArcSED( xs,  ys,  z,  xe,  ye,  dirAngle);
            return returnValue;
        }
        /// <summary>
        /// Returns nothing directly; all seven results come back through the ref parameters.
        /// Because they are ref rather than out, C# requires each variable to be assigned before
        /// the call. If ocx is null, the exception is thrown first and all seven variables keep
        /// their prior values, so they should not be read after a failed call.
        /// </summary>
        public virtual void ArcGet3Pt(long hEnt, ref double pXs, ref double pYs, ref double pZ, ref double pXm, ref double pYm, ref double pXe, ref double pYe)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ArcGet3Pt", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // Each ref parameter is forwarded by ref. Whatever ocx.ArcGet3Pt writes into them is
            // what the caller's variables hold once this method returns.
            this.ocx.ArcGet3Pt( hEnt, ref  pXs, ref  pYs, ref  pZ, ref  pXm, ref  pYm, ref  pXe, ref  pYe);
        }
        /// <summary>
        /// Takes the same seven coordinates as ArcGet3Pt, passed by value in the same order, and
        /// adds an sbyte result. Values read with ArcGet3Pt can therefore be handed straight back
        /// here in that order.
        /// </summary>
        public virtual sbyte ArcPut3Pt(long hEnt, double xs, double ys, double z, double xm, double ym, double xe, double ye)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ArcPut3Pt", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte returnValue = this.ocx.ArcPut3Pt( hEnt,  xs,  ys,  z,  xm,  ym,  xe,  ye);
            return returnValue;
        }
        /// <summary>
        /// Takes no arguments, so the value depends only on state held inside the control.
        /// GetReturnX, GetReturnY and GetReturnZ are three separate calls, each with its own null
        /// check. Nothing in the wrapper ties the three reads together or keeps them consistent
        /// with one another.
        /// </summary>
        public virtual double GetReturnX()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetReturnX", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double returnValue = this.ocx.GetReturnX();
            return returnValue;
        }
        public virtual double GetReturnY()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetReturnY", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double returnValue = this.ocx.GetReturnY();
            return returnValue;
        }
        /// <summary>
        /// Like its two siblings, this returns the control's double unchanged. A null ocx makes it
        /// throw under its own name, so an error identifies which of the three reads failed.
        /// </summary>
        public virtual double GetReturnZ()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetReturnZ", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double returnValue = this.ocx.GetReturnZ();
            return returnValue;
        }
        /// <summary>
        /// Both strings pass through unchanged. The wrapper does not check that szFileName exists
        /// or that szBlockName is non-empty or non-null, so those cases are left entirely to the
        /// control and to the long it returns.
        /// </summary>
        public virtual long AddBlockFromFile(string szFileName, string szBlockName)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddBlockFromFile", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnValue = this.ocx.AddBlockFromFile( szFileName,  szBlockName);
            return returnValue;
        }
        /// <summary>
        /// hFromDwg is a long chosen by the caller. The wrapper cannot verify what it refers to and
        /// sends it on as given, together with szBlockName.
        /// </summary>
        public virtual long AddBlockFromDrw(long hFromDwg, string szBlockName)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddBlockFromDrw", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnValue = this.ocx.AddBlockFromDrw( hFromDwg,  szBlockName);
            return returnValue;
        }
        /// <summary>
        /// Takes only a file name. Unlike AddBlockFromFile, no block name is passed, so any naming
        /// of the result is done inside the control.
        /// </summary>
        public virtual long AddBlockFile(string szFileName)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddBlockFile", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnValue = this.ocx.AddBlockFile( szFileName);
            return returnValue;
        }
        /// <summary>
        /// Has the same single-string shape as AddBlockFile and also returns a long unchanged. The
        /// two differ here only in which control member they reach.
        /// </summary>
        public virtual long AddBlockXref(string szFileName)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddBlockXref", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnValue = this.ocx.AddBlockXref( szFileName);
            return returnValue;
        }
        /// <summary>
        /// Returns the control's sbyte without converting it to bool. Callers must compare the
        /// value themselves, and any value other than the ones they test for passes through
        /// unchanged.
        /// </summary>
        public virtual sbyte BlockIsXref(long hBlock)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BlockIsXref", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte returnValue = this.ocx.BlockIsXref( hBlock);
            return returnValue;
        }
        /// <summary>
        /// The returned string is exactly what the control produces. The wrapper does not check it
        /// for null or empty before handing it back.
        /// </summary>
        public virtual string XrefGetPath(long hBlock)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("XrefGetPath", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.XrefGetPath( hBlock);
            return returnValue;
        }
        /// <summary>
        /// Passes szPathName for hBlock to the control and returns its sbyte. XrefReload is a
        /// separate call, and nothing in this wrapper makes one trigger the other, so a caller that
        /// needs both must make both calls.
        /// </summary>
        public virtual sbyte XrefPutPath(long hBlock, string szPathName)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("XrefPutPath", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte returnValue = this.ocx.XrefPutPath( hBlock,  szPathName);
            return returnValue;
        }
        public virtual sbyte XrefReload(long hBlock)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("XrefReload", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte returnValue = this.ocx.XrefReload( hBlock);
            return returnValue;
        }
        /// <summary>
        /// Returns the control's int as given. The wrapper maps no status values, so their meaning
        /// comes only from the control.
        /// </summary>
        public virtual int XrefGetStatus(long hBlock)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("XrefGetStatus", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.XrefGetStatus( hBlock);
            return returnValue;
        }
        /// <summary>
        /// CmdUserSelect, CmdUserGetEntity and CmdUserInput take no arguments and return int, long
        /// and int respectively. The wrapper adds nothing around the call, so any waiting for user
        /// action happens inside the control, and this method returns only when that call does.
        /// </summary>
        public virtual int CmdUserSelect()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CmdUserSelect", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.CmdUserSelect();
            return returnValue;
        }
        /// <summary>
        /// Neither string is tested before forwarding. A null or empty szText or szDefaultValue
        /// reaches the control exactly as the caller passed it.
        /// </summary>
        public virtual void CmdPrompt(string szText, string szDefaultValue)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CmdPrompt", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.CmdPrompt( szText,  szDefaultValue);
        }
        public virtual long CmdUserGetEntity()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CmdUserGetEntity", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnValue = this.ocx.CmdUserGetEntity();
            return returnValue;
        }
        public virtual int CmdUserInput()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CmdUserInput", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.CmdUserInput();
            return returnValue;
        }
        /// <summary>
        /// The point comes back only through the three ref parameters, which must be assigned
        /// before the call. As with ArcGet3Pt, a null ocx throws before anything is written to
        /// them.
        /// </summary>
        public virtual void CmdGetInputPoint(ref double pX, ref double pY, ref double pZ)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CmdGetInputPoint", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.CmdGetInputPoint( ref  pX, ref  pY, ref  pZ);
        }
        /// <summary>
        /// Returns the control's string unchanged, with no trimming or null check in the wrapper.
        /// </summary>
        public virtual string CmdGetInputStr()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CmdGetInputStr", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.CmdGetInputStr();
            return returnValue;
        }
        /// <summary>
        /// Takes an input string, writes three coordinates back through ref parameters and returns
        /// an sbyte. The coordinates are set only if the control writes them. A caller that ignores
        /// the sbyte, or hits the null-ocx exception, may be left holding the values it passed in.
        /// </summary>
        public virtual sbyte CmdStrToPoint(string szValue, ref double pX, ref double pY, ref double pZ)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CmdStrToPoint", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte returnValue = this.ocx.CmdStrToPoint( szValue, ref  pX, ref  pY, ref  pZ);
            return returnValue;
        }
        /// <summary>
        /// Sends x, y and z to the control and returns nothing. The wrapper keeps no copy, so the
        /// point it set cannot be read back through this wrapper.
        /// </summary>
        public virtual void CmdSetBasePoint(double x, double y, double z)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CmdSetBasePoint", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.CmdSetBasePoint( x,  y,  z);
        }
        /// <summary>
        /// Each call forwards one point and returns the control's sbyte. The wrapper keeps no list
        /// of its own, so CmdCountPoints and CmdGetPoint reflect only what the control holds.
        /// </summary>
        public virtual sbyte CmdAddPoint(double x, double y, double z)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CmdAddPoint", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte returnValue = this.ocx.CmdAddPoint( x,  y,  z);
            return returnValue;
        }
        /// <summary>
        /// iPoint passes through unchecked; the wrapper never compares it with CmdCountPoints.
        /// Whether indexes start at 0 or 1, and what happens past the end, is decided by the
        /// control and reported through the sbyte and the ref outputs.
        /// </summary>
        public virtual sbyte CmdGetPoint(int iPoint, ref double pX, ref double pY, ref double pZ)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CmdGetPoint", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte returnValue = this.ocx.CmdGetPoint( iPoint, ref  pX, ref  pY, ref  pZ);
            return returnValue;
        }
        /// <summary>
        /// Reads the count from the control on every call, with no caching. A value taken before
        /// later CmdAddPoint calls can be out of date.
        /// </summary>
        public virtual int CmdCountPoints()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CmdCountPoints", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.CmdCountPoints();
            return returnValue;
        }
        /// <summary>
        /// All six arguments are copied into the call unchanged. hCursor, pFunc1 and pFunc2 are
        /// plain long values: the wrapper creates nothing for them and keeps no reference to them,
        /// so anything they stand for must be managed by the caller.
        /// </summary>
        public virtual sbyte AddCommand(int iD, string szCmdName, string szCmdAlias, long hCursor, long pFunc1, long pFunc2)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddCommand", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte returnValue = this.ocx.AddCommand( iD,  szCmdName,  szCmdAlias,  hCursor,  pFunc1,  pFunc2);
            return returnValue;
        }
        /// <summary>
        /// Asks the control on every call. The wrapper does not remember what was passed to
        /// SetCurBlock.
        /// </summary>
        public virtual long GetCurBlock()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCurBlock", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnValue = this.ocx.GetCurBlock();
            return returnValue;
        }
        /// <summary>
        /// Both takes a long and returns one from the control. The wrapper returns that value
        /// unchanged and does not record hBlock, which is why GetCurBlock always goes back to the
        /// control.
        /// </summary>
        public virtual long SetCurBlock(long hBlock)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCurBlock", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long returnValue = this.ocx.SetCurBlock( hBlock);
            return returnValue;
        }
        /// <summary>
        /// Returns the control's string as given. LinetypePutData takes a string of the same type,
        /// so a value read here can be written back without conversion.
        /// </summary>
        public virtual string LinetypeGetData(long hLtype)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LinetypeGetData", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.LinetypeGetData( hLtype);
            return returnValue;
        }
        /// <summary>
        /// Has no result, so the caller gets no status from this wrapper when it writes szData for
        /// hLtype.
        /// </summary>
        public virtual void LinetypePutData(long hLtype, string szData)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LinetypePutData", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LinetypePutData( hLtype,  szData);
        }
        /// <summary>
        /// Unlike LinetypePutData, which returns nothing, this variant takes a file name instead of
        /// the data itself and reports an sbyte from the control.
        /// </summary>
        public virtual sbyte LinetypePutDataF(long hLtype, string szFileName)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LinetypePutDataF", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte returnValue = this.ocx.LinetypePutDataF( hLtype,  szFileName);
            return returnValue;
        }
        public virtual string LinetypeGetDescr(long hLtype)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LinetypeGetDescr", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.LinetypeGetDescr( hLtype);
            return returnValue;
        }
        public virtual void LinetypePutDescr(long hLtype, string szDescr)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LinetypePutDescr", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LinetypePutDescr( hLtype,  szDescr);
        }
        /// <summary>
        /// Read and write of a double for hLtype. The getter and setter are separate calls with no
        /// check or rounding in the wrapper, so a value written is sent to the control exactly as
        /// given.
        /// </summary>
        public virtual double LinetypeGetScale(long hLtype)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LinetypeGetScale", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double returnValue = this.ocx.LinetypeGetScale( hLtype);
            return returnValue;
        }
        public virtual void LinetypePutScale(long hLtype, double scale)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LinetypePutScale", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LinetypePutScale( hLtype,  scale);
        }
        /// <summary>
        /// Takes hCursor as uint, whereas AddCommand takes its hCursor as long. A long held by the
        /// caller must be cast explicitly to pass here; in an unchecked context a value above
        /// uint.MaxValue keeps only its low 32 bits, so 4294967296 becomes 0.
        /// </summary>
        public virtual void SetSystemCursor(uint hCursor)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetSystemCursor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetSystemCursor( hCursor);
        }
        /// <summary>
        /// Takes no arguments and returns the control's double unchanged, so like GetReturnX the
        /// value depends only on state inside the control.
        /// </summary>
        public virtual double GetReturnVar()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetReturnVar", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double returnValue = this.ocx.GetReturnVar();
            return returnValue;
        }
        /// <summary>
        /// Forwards szText unchanged and returns nothing. The wrapper does not check for null or
        /// empty text.
        /// </summary>
        public virtual void CWPutText(string szText)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CWPutText", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.CWPutText( szText);
        }
        /// <summary>
        /// From here to the end the methods read and write dimension style properties for a given
        /// hStyle. Each getter asks the control on every call, and each putter returns nothing, so
        /// a write can be confirmed only by a later read.
        /// </summary>
        public virtual int DimStyleGetID(long hStyle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStyleGetID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.DimStyleGetID( hStyle);
            return returnValue;
        }
        public virtual string DimStyleGetName(long hStyle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStyleGetName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.DimStyleGetName( hStyle);
            return returnValue;
        }
        public virtual void DimStylePutName(long hStyle, string szName)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStylePutName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DimStylePutName( hStyle,  szName);
        }
        /// <summary>
        /// DimStyleGetColor and DimStylePutColor both take part right after hStyle, and the putter
        /// then adds color. Both are ints, so swapping part and color still compiles but puts each
        /// value in the other's slot.
        /// </summary>
        public virtual int DimStyleGetColor(long hStyle, int part)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStyleGetColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.DimStyleGetColor( hStyle,  part);
            return returnValue;
        }
        public virtual void DimStylePutColor(long hStyle, int part, int color)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStylePutColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DimStylePutColor( hStyle,  part,  color);
        }
        /// <summary>
        /// Follows the same part-then-value layout as the colour pair. Here too, part and lweight
        /// are both ints, so a swapped pair compiles without warning.
        /// </summary>
        public virtual int DimStyleGetLweight(long hStyle, int part)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStyleGetLweight", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.DimStyleGetLweight( hStyle,  part);
            return returnValue;
        }
        public virtual void DimStylePutLweight(long hStyle, int part, int lweight)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStylePutLweight", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DimStylePutLweight( hStyle,  part,  lweight);
        }
        /// <summary>
        /// The ExtBeyond and ExtOffset pairs each read and write a single double for hStyle. Values
        /// pass straight through with no bounds check in the wrapper.
        /// </summary>
        public virtual double DimStyleGetExtBeyond(long hStyle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStyleGetExtBeyond", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double returnValue = this.ocx.DimStyleGetExtBeyond( hStyle);
            return returnValue;
        }
        public virtual void DimStylePutExtBeyond(long hStyle, double value)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStylePutExtBeyond", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DimStylePutExtBeyond( hStyle,  value);
        }
        public virtual double DimStyleGetExtOffset(long hStyle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStyleGetExtOffset", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double returnValue = this.ocx.DimStyleGetExtOffset( hStyle);
            return returnValue;
        }
        public virtual void DimStylePutExtOffset(long hStyle, double value)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStylePutExtOffset", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DimStylePutExtOffset( hStyle,  value);
        }
        /// <summary>
        /// place selects what is read, and DimStylePutArrow takes place before arrType. Since both
        /// are ints, keep them in this order, because the compiler will not catch a swap.
        /// </summary>
        public virtual int DimStyleGetArrow(long hStyle, int place)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStyleGetArrow", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.DimStyleGetArrow( hStyle,  place);
            return returnValue;
        }
        public virtual void DimStylePutArrow(long hStyle, int place, int arrType)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStylePutArrow", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DimStylePutArrow( hStyle,  place,  arrType);
        }
        /// <summary>
        /// The ArrowSize, CenMark, TextHeight and TextGap pairs each move one double per call. Zero
        /// and negative values are forwarded like any other, because the wrapper applies no limits.
        /// </summary>
        public virtual double DimStyleGetArrowSize(long hStyle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStyleGetArrowSize", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double returnValue = this.ocx.DimStyleGetArrowSize( hStyle);
            return returnValue;
        }
        public virtual void DimStylePutArrowSize(long hStyle, double size)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStylePutArrowSize", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DimStylePutArrowSize( hStyle,  size);
        }
        public virtual double DimStyleGetCenMark(long hStyle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStyleGetCenMark", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double returnValue = this.ocx.DimStyleGetCenMark( hStyle);
            return returnValue;
        }
        public virtual void DimStylePutCenMark(long hStyle, double size)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStylePutCenMark", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DimStylePutCenMark( hStyle,  size);
        }
        public virtual double DimStyleGetTextHeight(long hStyle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStyleGetTextHeight", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double returnValue = this.ocx.DimStyleGetTextHeight( hStyle);
            return returnValue;
        }
        public virtual void DimStylePutTextHeight(long hStyle, double height)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStylePutTextHeight", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DimStylePutTextHeight( hStyle,  height);
        }
        public virtual double DimStyleGetTextGap(long hStyle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStyleGetTextGap", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double returnValue = this.ocx.DimStyleGetTextGap( hStyle);
            return returnValue;
        }
        public virtual void DimStylePutTextGap(long hStyle, double gap)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStylePutTextGap", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DimStylePutTextGap( hStyle,  gap);
        }
        /// <summary>
        /// Returns the style's text style value as an int. DimStylePutTextStyleID takes the same
        /// int type as iD, so a value read here can be written back as is.
        /// </summary>
        public virtual int DimStyleGetTextStyleID(long hStyle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStyleGetTextStyleID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.DimStyleGetTextStyleID( hStyle);
            return returnValue;
        }
        public virtual void DimStylePutTextStyleID(long hStyle, int iD)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStylePutTextStyleID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DimStylePutTextStyleID( hStyle,  iD);
        }
        public virtual int DimStyleGetTextPlace(long hStyle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStyleGetTextPlace", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.DimStyleGetTextPlace( hStyle);
            return returnValue;
        }
        public virtual void DimStylePutTextPlace(long hStyle, int placement)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStylePutTextPlace", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DimStylePutTextPlace( hStyle,  placement);
        }
        /// <summary>
        /// Scale and Round are doubles forwarded without conversion. A roundOff of 0 or a negative
        /// scale reaches the control unchanged.
        /// </summary>
        public virtual double DimStyleGetScale(long hStyle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStyleGetScale", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double returnValue = this.ocx.DimStyleGetScale( hStyle);
            return returnValue;
        }
        public virtual void DimStylePutScale(long hStyle, double scale)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStylePutScale", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DimStylePutScale( hStyle,  scale);
        }
        public virtual double DimStyleGetRound(long hStyle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStyleGetRound", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double returnValue = this.ocx.DimStyleGetRound( hStyle);
            return returnValue;
        }
        public virtual void DimStylePutRound(long hStyle, double roundOff)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStylePutRound", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DimStylePutRound( hStyle,  roundOff);
        }
        /// <summary>
        /// bAngular is an int, not a bool, and it is the first argument after hStyle in the Units,
        /// Precision and ZeroSup getters and setters. Each setter then adds its own int value after
        /// it, so with three ints in a row the argument order must be kept exactly.
        /// </summary>
        public virtual int DimStyleGetUnits(long hStyle, int bAngular)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStyleGetUnits", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.DimStyleGetUnits( hStyle,  bAngular);
            return returnValue;
        }
        public virtual void DimStylePutUnits(long hStyle, int bAngular, int units)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStylePutUnits", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DimStylePutUnits( hStyle,  bAngular,  units);
        }
        public virtual int DimStyleGetPrecision(long hStyle, int bAngular)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStyleGetPrecision", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.DimStyleGetPrecision( hStyle,  bAngular);
            return returnValue;
        }
        public virtual void DimStylePutPrecision(long hStyle, int bAngular, int prec)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStylePutPrecision", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DimStylePutPrecision( hStyle,  bAngular,  prec);
        }
        /// <summary>
        /// Returns an sbyte, while DimStylePutZeroSup takes bSuppress as an int. A value read here
        /// can be passed straight to the setter, because sbyte widens to int implicitly.
        /// </summary>
        public virtual sbyte DimStyleGetZeroSup(long hStyle, int bAngular)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStyleGetZeroSup", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte returnValue = this.ocx.DimStyleGetZeroSup( hStyle,  bAngular);
            return returnValue;
        }
        public virtual void DimStylePutZeroSup(long hStyle, int bAngular, int bSuppress)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStylePutZeroSup", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DimStylePutZeroSup( hStyle,  bAngular,  bSuppress);
        }
        /// <summary>
        /// Separator is read and written as a plain int, with no character conversion in the
        /// wrapper.
        /// </summary>
        public virtual int DimStyleGetSeparator(long hStyle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStyleGetSeparator", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.DimStyleGetSeparator( hStyle);
            return returnValue;
        }
        public virtual void DimStylePutSeparator(long hStyle, int separator)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStylePutSeparator", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DimStylePutSeparator( hStyle,  separator);
        }
        /// <summary>
        /// Prefix and suffix are returned as the control's strings, with no null or empty check.
        /// DimStylePutPrefix forwards szPrefix unchanged in the same way.
        /// </summary>
        public virtual string DimStyleGetPrefix(long hStyle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStyleGetPrefix", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.DimStyleGetPrefix( hStyle);
            return returnValue;
        }
        public virtual void DimStylePutPrefix(long hStyle, string szPrefix)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStylePutPrefix", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DimStylePutPrefix( hStyle,  szPrefix);
        }
        public virtual string DimStyleGetSuffix(long hStyle)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStyleGetSuffix", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.DimStyleGetSuffix( hStyle);
            return returnValue;
        }
    }
}

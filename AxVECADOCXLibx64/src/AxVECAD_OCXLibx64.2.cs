/*
 * Forwards calls from a Windows Forms host control to the ActiveX object held in the ocx field.
 * The calls cover leaders, attributes, single-line and multiline text, rectangles, arcs, points,
 * pages, extended entity data, the clipboard and a few immediate drawing and navigation helpers.
 * Every method follows one pattern: it checks that ocx is set, throws InvalidActiveXStateException
 * with its own name and the MethodInvoke kind if it is not, and otherwise hands its arguments to
 * the same-named member of ocx. No state is kept here beyond ocx, and no handle, flag, count or
 * range is validated, so the control alone decides what each input means. Any exception raised by
 * the control is not caught here and reaches the caller.
 */
namespace AxVECAD_OCXLibx64
{
    using System.Windows.Forms;
    using VECAD_OCXLibx64;

    public partial class AxVecad : AxHost
    {
        /// <summary>
        /// Shows the guard that every wrapper below repeats. The string given to
        /// InvalidActiveXStateException is the method's own name, so renaming a wrapper means
        /// changing that string too, or the exception will report the old name. The entity handle
        /// and style id are forwarded without any check that either exists.
        /// </summary>
        public virtual void LeaderPutDimStyleID(long hEnt, int idDimStyle)
        {
            if (this.ocx == null)
            {
                // Throwing here, before anything is forwarded, means a call made while no ActiveX
                // instance is attached fails with a host-level exception naming the method, rather
                // than a NullReferenceException on ocx.
                throw new InvalidActiveXStateException("LeaderPutDimStyleID", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LeaderPutDimStyleID(hEnt, idDimStyle);
        }

        /// <summary>
        /// Like every other wrapper returning double, the result goes through an explicit cast, so
        /// the public signature stays double whatever floating type the interface member declares.
        /// </summary>
        public virtual double LeaderGetTextAngleForToolShop(long hEnt)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("LeaderGetTextAngleForToolShop", ActiveXInvokeKind.MethodInvoke);
            }
            return (double) this.ocx.LeaderGetTextAngleForToolShop(hEnt);
        }

        /// <summary>
        /// Getter of an oblique pair with AttPutOblique. The angle travels as a plain double in
        /// both directions, so its units and any clamping are entirely up to the control.
        /// </summary>
        public virtual double AttGetOblique(long hEnt)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("AttGetOblique", ActiveXInvokeKind.MethodInvoke);
            }
            return (double) this.ocx.AttGetOblique(hEnt);
        }

        public virtual void AttPutOblique(long hEnt, double angle)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("AttPutOblique", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.AttPutOblique(hEnt, angle);
        }

        /// <summary>
        /// Alignment, like the mode in AttGetMode, is an int whose codes belong to the control; the
        /// wrapper neither checks nor translates them, so an unknown code is passed along as is.
        /// </summary>
        public virtual int AttGetAlign(long hEnt)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("AttGetAlign", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.AttGetAlign(hEnt);
        }

        public virtual void AttPutAlign(long hEnt, int align)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("AttPutAlign", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.AttPutAlign(hEnt, align);
        }

        /// <summary>
        /// The getter returns sbyte while AttPutBackward takes int, so a value read here must be
        /// widened before it can be written back: a read of 1 is sent back as (int)1.
        /// </summary>
        public virtual sbyte AttGetBackward(long hEnt)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("AttGetBackward", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.AttGetBackward(hEnt);
        }

        /// <summary>
        /// bBackward is an int forwarded as given; nothing maps it to 0 or 1, so any nonzero value,
        /// such as 5, reaches the control unchanged.
        /// </summary>
        public virtual void AttPutBackward(long hEnt, int bBackward)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("AttPutBackward", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.AttPutBackward(hEnt, bBackward);
        }

        /// <summary>
        /// Same sbyte-out, int-in pairing as the backward flag, with AttPutUpsideDown as the
        /// matching setter.
        /// </summary>
        public virtual sbyte AttGetUpsideDown(long hEnt)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("AttGetUpsideDown", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.AttGetUpsideDown(hEnt);
        }

        public virtual void AttPutUpsideDown(long hEnt, int bUpsideDown)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("AttPutUpsideDown", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.AttPutUpsideDown(hEnt, bUpsideDown);
        }

        /// <summary>
        /// Mode is read and written as int through AttGetMode and AttPutMode with no translation,
        /// so the same integer read here can be handed straight back.
        /// </summary>
        public virtual int AttGetMode(long hEnt)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("AttGetMode", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.AttGetMode(hEnt);
        }

        public virtual void AttPutMode(long hEnt, int mode)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("AttPutMode", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.AttPutMode(hEnt, mode);
        }

        /// <summary>
        /// Both ref arguments are passed to the control by reference, so anything it writes into
        /// phEnt and pnEnts appears in the caller's variables after the call. nMax is forwarded
        /// untouched, and the wrapper does no bounds checking of its own. The window coordinates
        /// xwin and ywin are ints, unlike the double world coordinates used by most other members
        /// here.
        /// </summary>
        public virtual void GetEntitiesByPoint(int xwin, int ywin, ref long phEnt, ref long pnEnts, int nMax)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("GetEntitiesByPoint", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GetEntitiesByPoint(xwin, ywin, ref phEnt, ref pnEnts, nMax);
        }

        /// <summary>
        /// Floating result cast to double like the other getters; the entity handle is not checked
        /// to be a text entity before the call.
        /// </summary>
        public virtual double TextGetBoxWidth(long hEnt)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("TextGetBoxWidth", ActiveXInvokeKind.MethodInvoke);
            }
            return (double) this.ocx.TextGetBoxWidth(hEnt);
        }

        /// <summary>
        /// Uses the output-by-reference pattern shared with RectGetCenter, MTextGetPoint and the
        /// Arc point getters: the caller supplies three variables and reads the coordinates from
        /// them once the call returns.
        /// </summary>
        public virtual void TextGetPoint0(long hEnt, ref double pX, ref double pY, ref double pZ)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("TextGetPoint0", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.TextGetPoint0(hEnt, ref pX, ref pY, ref pZ);
        }

        /// <summary>
        /// The offsets are short, so each must fit in -32768..32767. A caller holding an int such
        /// as 40000 must cast it explicitly, and an unchecked cast wraps it to -25536 (40000 -
        /// 65536) before it reaches the control. The sbyte result is returned unconverted.
        /// </summary>
        public virtual sbyte CbPaste(short dX, short dY, short dZ)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("CbPaste", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.CbPaste(dX, dY, dZ);
        }

        /// <summary>
        /// Point mode takes no entity handle, so it is a setting of the control as a whole rather
        /// than of one entity; GetPointMode reads it back.
        /// </summary>
        public virtual void PutPointMode(int mode)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("PutPointMode", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PutPointMode(mode);
        }

        public virtual int GetPointMode()
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("GetPointMode", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.GetPointMode();
        }

        /// <summary>
        /// Point size is likewise a control-wide value with no handle, read back through
        /// GetPointSize as a double.
        /// </summary>
        public virtual void PutPointSize(double size)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("PutPointSize", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PutPointSize(size);
        }

        public virtual double GetPointSize()
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("GetPointSize", ActiveXInvokeKind.MethodInvoke);
            }
            return (double) this.ocx.GetPointSize();
        }

        /// <summary>
        /// The sbyte result is returned as is, not converted to bool, so the caller decides how to
        /// test it. The point is given only as x and y, with no z, unlike most coordinate members
        /// here.
        /// </summary>
        public virtual sbyte PlineContainPoint(long hEnt, double x, double y)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("PlineContainPoint", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.PlineContainPoint(hEnt, x, y);
        }

        /// <summary>
        /// Takes no arguments and returns the control's int unchanged; any meaning of the code is
        /// defined by the control.
        /// </summary>
        public virtual int SnapGetIndMode()
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("SnapGetIndMode", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.SnapGetIndMode();
        }

        /// <summary>
        /// Page id pair with EntityPutPageID; the int id is not checked against any list of pages
        /// before being forwarded.
        /// </summary>
        public virtual int EntityGetPageID(long hEnt)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("EntityGetPageID", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.EntityGetPageID(hEnt);
        }

        public virtual void EntityPutPageID(long hEnt, int pageID)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("EntityPutPageID", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.EntityPutPageID(hEnt, pageID);
        }

        /// <summary>
        /// Both window-handle parameters here and in NavSetLink are uint, so a handle held as
        /// IntPtr has to be narrowed to 32 bits by the caller before it can be passed. bReturn is
        /// an int flag forwarded without normalisation.
        /// </summary>
        public virtual void NavReturnFocus(int bReturn, uint hWnd)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("NavReturnFocus", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.NavReturnFocus(bReturn, hWnd);
        }

        /// <summary>
        /// delta is forwarded as given and the long result is returned unchanged; the wrapper
        /// attaches no meaning to either.
        /// </summary>
        public virtual long SelJoin(double delta)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("SelJoin", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.SelJoin(delta);
        }

        public virtual void NavSetLink(uint hVecWnd)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("NavSetLink", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.NavSetLink(hVecWnd);
        }

        /// <summary>
        /// Takes no arguments and returns nothing, so whatever it works on is state held inside the
        /// control.
        /// </summary>
        public virtual void SelMakeGrips()
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("SelMakeGrips", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SelMakeGrips();
        }

        /// <summary>
        /// The device context comes back as uint, the same 32-bit type used for the window handles
        /// in NavReturnFocus and NavSetLink.
        /// </summary>
        public virtual uint DrawGetDC()
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("DrawGetDC", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.DrawGetDC();
        }

        /// <summary>
        /// Centre, radius, start angle, arc angle and nVers are forwarded in this fixed order;
        /// since all but the last are double, swapping two of them at a call site still compiles.
        /// The int result comes back unchanged, as in DrawGenCircle.
        /// </summary>
        public virtual int DrawGenArc(double xcen, double ycen, double zcen, double radius, double angStart, double angArc, int nVers)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("DrawGenArc", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.DrawGenArc(xcen, ycen, zcen, radius, angStart, angArc, nVers);
        }

        public virtual int DrawGenCircle(double xcen, double ycen, double zcen, double radius, int nVers)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("DrawGenCircle", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.DrawGenCircle(xcen, ycen, zcen, radius, nVers);
        }

        /// <summary>
        /// pdMode and pdSize are supplied on each call, unlike the values stored by PutPointMode
        /// and PutPointSize, which take effect without being passed per point.
        /// </summary>
        public virtual void DrawPoint(double x, double y, double z, int pdMode, double pdSize)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("DrawPoint", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DrawPoint(x, y, z, pdMode, pdSize);
        }

        /// <summary>
        /// szText is forwarded with no null or empty check, so how such a string is drawn is
        /// decided by the control.
        /// </summary>
        public virtual void DrawText(string szText, double x, double y, double z)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("DrawText", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DrawText(szText, x, y, z);
        }

        /// <summary>
        /// hBlock is a long handle like hEnt. The three scale factors and the rotation angle follow
        /// the insertion point in a fixed order, and because all are double an argument mix-up is
        /// not caught by the compiler.
        /// </summary>
        public virtual void DrawBlock(long hBlock, double x, double y, double z, double scaleX, double scaleY, double scaleZ, double rotAngle)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("DrawBlock", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DrawBlock(hBlock, x, y, z, scaleX, scaleY, scaleZ, rotAngle);
        }

        /// <summary>
        /// start and length are doubles forwarded as given; the long result is passed back
        /// unchanged.
        /// </summary>
        public virtual long AddPlineMark(long hEnt, double start, double length)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("AddPlineMark", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.AddPlineMark(hEnt, start, length);
        }

        /// <summary>
        /// Each Rect getter has a matching setter taking the same quantity, so read-modify-write
        /// works directly: to widen a rectangle from 10 to 20, read 10 with RectGetWidth and pass
        /// 20 to RectPutWidth.
        /// </summary>
        public virtual void RectGetCenter(long hEnt, ref double pX, ref double pY, ref double pZ)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("RectGetCenter", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.RectGetCenter(hEnt, ref pX, ref pY, ref pZ);
        }

        public virtual void RectPutCenter(long hEnt, double x, double y, double z)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("RectPutCenter", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.RectPutCenter(hEnt, x, y, z);
        }

        public virtual double RectGetWidth(long hEnt)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("RectGetWidth", ActiveXInvokeKind.MethodInvoke);
            }
            return (double) this.ocx.RectGetWidth(hEnt);
        }

        public virtual void RectPutWidth(long hEnt, double width)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("RectPutWidth", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.RectPutWidth(hEnt, width);
        }

        public virtual double RectGetHeight(long hEnt)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("RectGetHeight", ActiveXInvokeKind.MethodInvoke);
            }
            return (double) this.ocx.RectGetHeight(hEnt);
        }

        public virtual void RectPutHeight(long hEnt, double height)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("RectPutHeight", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.RectPutHeight(hEnt, height);
        }

        public virtual double RectGetAngle(long hEnt)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("RectGetAngle", ActiveXInvokeKind.MethodInvoke);
            }
            return (double) this.ocx.RectGetAngle(hEnt);
        }

        /// <summary>
        /// The angle is forwarded as a raw double; any conversion of units is left to the caller
        /// and the control.
        /// </summary>
        public virtual void RectPutAngle(long hEnt, double angle)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("RectPutAngle", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.RectPutAngle(hEnt, angle);
        }

        public virtual double RectGetRadius(long hEnt)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("RectGetRadius", ActiveXInvokeKind.MethodInvoke);
            }
            return (double) this.ocx.RectGetRadius(hEnt);
        }

        public virtual void RectPutRadius(long hEnt, double radius)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("RectPutRadius", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.RectPutRadius(hEnt, radius);
        }

        /// <summary>
        /// Seven arguments are forwarded positionally: text, rectWidth, the x, y, z insertion
        /// point, align and rotAngle. Four of the doubles sit next to each other, so an ordering
        /// mistake compiles silently. The long result is returned unchanged.
        /// </summary>
        public virtual long AddMText(string szText, double rectWidth, double x, double y, double z, int align, double rotAngle)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("AddMText", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.AddMText(szText, rectWidth, x, y, z, align, rotAngle);
        }

        public virtual int MTextGetStyleID(long hEnt)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("MTextGetStyleID", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.MTextGetStyleID(hEnt);
        }

        /// <summary>
        /// iD is forwarded exactly as given, mirroring MTextGetStyleID, which returns the same int
        /// type.
        /// </summary>
        public virtual void MTextPutStyleID(long hEnt, int iD)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("MTextPutStyleID", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.MTextPutStyleID(hEnt, iD);
        }

        public virtual void MTextGetPoint(long hEnt, ref double pX, ref double pY, ref double pZ)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("MTextGetPoint", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.MTextGetPoint(hEnt, ref pX, ref pY, ref pZ);
        }

        public virtual void MTextPutPoint(long hEnt, double x, double y, double z)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("MTextPutPoint", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.MTextPutPoint(hEnt, x, y, z);
        }

        /// <summary>
        /// The string is returned as the control gives it; no null check is made, so a null result
        /// reaches the caller as null.
        /// </summary>
        public virtual string MTextGetText(long hEnt)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("MTextGetText", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.MTextGetText(hEnt);
        }

        public virtual void MTextPutText(long hEnt, string szText)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("MTextPutText", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.MTextPutText(hEnt, szText);
        }

        /// <summary>
        /// The length comes from its own call to the control rather than from the string returned
        /// by MTextGetText, so the two are not tied together by this wrapper.
        /// </summary>
        public virtual int MTextGetLen(long hEnt)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("MTextGetLen", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.MTextGetLen(hEnt);
        }

        public virtual double MTextGetRectWidth(long hEnt)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("MTextGetRectWidth", ActiveXInvokeKind.MethodInvoke);
            }
            return (double) this.ocx.MTextGetRectWidth(hEnt);
        }

        /// <summary>
        /// rectWidth here is the same quantity passed as the second argument of AddMText, allowing
        /// it to be changed after creation.
        /// </summary>
        public virtual void MTextPutRectWidth(long hEnt, double rectWidth)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("MTextPutRectWidth", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.MTextPutRectWidth(hEnt, rectWidth);
        }

        public virtual int MTextGetAlign(long hEnt)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("MTextGetAlign", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.MTextGetAlign(hEnt);
        }

        public virtual void MTextPutAlign(long hEnt, int align)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("MTextPutAlign", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.MTextPutAlign(hEnt, align);
        }

        public virtual double MTextGetHeight(long hEnt)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("MTextGetHeight", ActiveXInvokeKind.MethodInvoke);
            }
            return (double) this.ocx.MTextGetHeight(hEnt);
        }

        public virtual void MTextPutHeight(long hEnt, double height)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("MTextPutHeight", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.MTextPutHeight(hEnt, height);
        }

        /// <summary>
        /// Angle getter cast to double like the other floating getters; MTextPutAngle is its
        /// setter.
        /// </summary>
        public virtual double MTextGetAngle(long hEnt)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("MTextGetAngle", ActiveXInvokeKind.MethodInvoke);
            }
            return (double) this.ocx.MTextGetAngle(hEnt);
        }

        public virtual void MTextPutAngle(long hEnt, double angle)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("MTextPutAngle", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.MTextPutAngle(hEnt, angle);
        }

        public virtual double MTextGetWidth(long hEnt)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("MTextGetWidth", ActiveXInvokeKind.MethodInvoke);
            }
            return (double) this.ocx.MTextGetWidth(hEnt);
        }

        public virtual void MTextPutWidth(long hEnt, double width)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("MTextPutWidth", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.MTextPutWidth(hEnt, width);
        }

        public virtual double MTextGetLineSpace(long hEnt)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("MTextGetLineSpace", ActiveXInvokeKind.MethodInvoke);
            }
            return (double) this.ocx.MTextGetLineSpace(hEnt);
        }

        public virtual void MTextPutLineSpace(long hEnt, double lineSpace)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("MTextPutLineSpace", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.MTextPutLineSpace(hEnt, lineSpace);
        }

        /// <summary>
        /// MTextGetAW and MTextGetAH take only a handle and return doubles through the same
        /// explicit cast as the other floating getters.
        /// </summary>
        public virtual double MTextGetAW(long hEnt)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("MTextGetAW", ActiveXInvokeKind.MethodInvoke);
            }
            return (double) this.ocx.MTextGetAW(hEnt);
        }

        public virtual double MTextGetAH(long hEnt)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("MTextGetAH", ActiveXInvokeKind.MethodInvoke);
            }
            return (double) this.ocx.MTextGetAH(hEnt);
        }

        /// <summary>
        /// The distance scale takes no handle, so it is a control-wide value like point mode and
        /// point size; GetDistScale reads it back.
        /// </summary>
        public virtual void PutDistScale(double scale)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("PutDistScale", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PutDistScale(scale);
        }

        public virtual double GetDistScale()
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("GetDistScale", ActiveXInvokeKind.MethodInvoke);
            }
            return (double) this.ocx.GetDistScale();
        }

        /// <summary>
        /// Start and end points of an arc come back through three ref variables each, in the same
        /// way as ArcGetMidPt.
        /// </summary>
        public virtual void ArcGetStartPt(long hEnt, ref double pX, ref double pY, ref double pZ)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("ArcGetStartPt", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ArcGetStartPt(hEnt, ref pX, ref pY, ref pZ);
        }

        public virtual void ArcGetEndPt(long hEnt, ref double pX, ref double pY, ref double pZ)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("ArcGetEndPt", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ArcGetEndPt(hEnt, ref pX, ref pY, ref pZ);
        }

        /// <summary>
        /// pData is a ref long and nBytes an int count, both forwarded as given; nothing checks
        /// that nBytes agrees with what pData refers to.
        /// </summary>
        public virtual void EntityPutExData(long hEnt, ref long pData, int nBytes)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("EntityPutExData", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.EntityPutExData(hEnt, ref pData, nBytes);
        }

        /// <summary>
        /// The size and the data come from two separate calls, EntityGetExDataSize and
        /// EntityGetExData; the wrapper keeps nothing between them, so the caller must pair them
        /// itself.
        /// </summary>
        public virtual int EntityGetExDataSize(long hEnt)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("EntityGetExDataSize", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.EntityGetExDataSize(hEnt);
        }

        /// <summary>
        /// pData is passed by reference, so any value the control writes into it is seen by the
        /// caller after the call.
        /// </summary>
        public virtual void EntityGetExData(long hEnt, ref long pData)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("EntityGetExData", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.EntityGetExData(hEnt, ref pData);
        }

        /// <summary>
        /// Width and height are ints here, unlike the double sizes used for rectangles and text.
        /// </summary>
        public virtual void ImagePutSize(long hEnt, int width, int height)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("ImagePutSize", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ImagePutSize(hEnt, width, height);
        }

        /// <summary>
        /// buffer is passed by reference and the int result returned unchanged; szFileName is
        /// forwarded with no check that the file exists.
        /// </summary>
        public virtual int ExtractImage(string szFileName, ref long buffer)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("ExtractImage", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.ExtractImage(szFileName, ref buffer);
        }

        /// <summary>
        /// The sbyte result is returned unconverted; the font path is forwarded as given.
        /// </summary>
        public virtual sbyte SetDefaultFont(string szFontFile)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("SetDefaultFont", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.SetDefaultFont(szFontFile);
        }

        /// <summary>
        /// The long result from the control is returned unchanged; the source handle is not checked
        /// first.
        /// </summary>
        public virtual long EntityCopy(long hEnt)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("EntityCopy", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.EntityCopy(hEnt);
        }

        public virtual void ArcGetMidPt(long hEnt, ref double pX, ref double pY, ref double pZ)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("ArcGetMidPt", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ArcGetMidPt(hEnt, ref pX, ref pY, ref pZ);
        }

        /// <summary>
        /// ArcPutMidPt, ArcPutStartPt and ArcPutEndPt each take one point as x, y, z doubles,
        /// matching the three values returned by the corresponding getters.
        /// </summary>
        public virtual void ArcPutMidPt(long hEnt, double x, double y, double z)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("ArcPutMidPt", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ArcPutMidPt(hEnt, x, y, z);
        }

        public virtual void ArcPutStartPt(long hEnt, double x, double y, double z)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("ArcPutStartPt", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ArcPutStartPt(hEnt, x, y, z);
        }

        public virtual void ArcPutEndPt(long hEnt, double x, double y, double z)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("ArcPutEndPt", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ArcPutEndPt(hEnt, x, y, z);
        }

        /// <summary>
        /// bSelect is an int flag forwarded without normalisation, and the int result is returned
        /// as is.
        /// </summary>
        public virtual int SelectByPage(int bSelect)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("SelectByPage", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.SelectByPage(bSelect);
        }

        /// <summary>
        /// Lock flag follows the same sbyte-out, int-in pairing as the attribute flags: a value
        /// read here must be widened to int before it is passed to EntityPutLocked.
        /// </summary>
        public virtual sbyte EntityGetLocked(long hEnt)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("EntityGetLocked", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.EntityGetLocked(hEnt);
        }

        public virtual void EntityPutLocked(long hEnt, int bLock)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("EntityPutLocked", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.EntityPutLocked(hEnt, bLock);
        }

        /// <summary>
        /// Last wrapper in the class; like the others it forwards the handle and returns the
        /// control's sbyte result without conversion.
        /// </summary>
        public virtual sbyte AddEdge(long hEnt)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("AddEdge", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.AddEdge(hEnt);
        }
    }
}

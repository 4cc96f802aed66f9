/*
 * Wraps one ActiveX control in a Windows Forms AxHost subclass and exposes its calls as ordinary
 * .NET methods. Every method follows the same two steps. It first checks the ocx reference and
 * throws InvalidActiveXStateException with the method's name when ocx is null. Otherwise it
 * forwards its arguments unchanged to the same-named call on ocx and returns that call's result.
 * The wrapper keeps no state of its own, so handles, flags, colours and coordinates only pass
 * through here, and any order between calls is set by the control rather than by these methods.
 */
namespace AxVECAD_OCXLibx64
{
    #pragma warning disable 1591

    public partial class AxVecad :System.Windows.Forms.AxHost
    {
        #region Exposed ActiveX Methods
        
        /// <summary>
        /// Sets the pattern repeated by every method below: a null ocx raises
        /// InvalidActiveXStateException tagged with the method name and MethodInvoke, and otherwise
        /// the arguments reach the control exactly as given, with no validation, trimming or null
        /// check on szSuffix here.
        /// </summary>
        public virtual void DimStylePutSuffix(long hStyle, string szSuffix)
        {
            // The guard runs before ocx is touched, so a call in the wrong state fails with a
            // named AxHost exception rather than a NullReferenceException on the forwarding line.
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimStylePutSuffix", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            ocx.DimStylePutSuffix(hStyle, szSuffix);
        }
        
        /// <summary>
        /// The blink flag goes in as an int but EntityGetBlink hands it back as an sbyte; no
        /// mapping happens in this wrapper, so the control decides which values count as set.
        /// </summary>
        public virtual void EntityPutBlink(long hEnt, int bBlink)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityPutBlink", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            ocx.EntityPutBlink(hEnt, bBlink);
        }
        
        /// <summary>
        /// The sbyte result is stored in _retval and returned unchanged, so any sentinel the
        /// control uses for an unknown hEnt reaches the caller as is.
        /// </summary>
        public virtual sbyte EntityGetBlink(long hEnt)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityGetBlink", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            sbyte _retval = ocx.EntityGetBlink(hEnt);
            return _retval;
        }
        
        /// <summary>
        /// Reads the same hEnt state that EntityPutVisible writes, with the same int-in, sbyte-out
        /// asymmetry as the blink pair above.
        /// </summary>
        public virtual sbyte EntityGetVisible(long hEnt)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityGetVisible", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            sbyte _retval = ocx.EntityGetVisible(hEnt);
            return _retval;
        }
        
        /// <summary>
        /// bVisible is forwarded untouched; values other than zero or one are not normalised here.
        /// </summary>
        public virtual void EntityPutVisible(long hEnt, int bVisible)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityPutVisible", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            ocx.EntityPutVisible(hEnt, bVisible);
        }
        
        /// <summary>
        /// The Mag calls form Put/Get pairs for show, size, scale and position. The setters return
        /// nothing, so a caller that needs to confirm a change must read it back through the
        /// matching getter.
        /// </summary>
        public virtual void MagPutShow(int bShow)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MagPutShow", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            ocx.MagPutShow(bShow);
        }
        
        /// <summary>
        /// Returns sbyte like the other flag getters, although MagPutShow takes an int.
        /// </summary>
        public virtual sbyte MagGetShow()
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MagGetShow", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            sbyte _retval = ocx.MagGetShow();
            return _retval;
        }
        
        /// <summary>
        /// No range check is made on size, so zero or negative values reach the control as given.
        /// </summary>
        public virtual void MagPutSize(int size)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MagPutSize", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            ocx.MagPutSize(size);
        }
        
        /// <summary>
        /// Returns the control's current value as an int, with no caching in this wrapper, so each
        /// call crosses into the control again.
        /// </summary>
        public virtual int MagGetSize()
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MagGetSize", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            int _retval = ocx.MagGetSize();
            return _retval;
        }
        
        /// <summary>
        /// scal is an int, so any fractional scale cannot be expressed through this call.
        /// </summary>
        public virtual void MagPutScale(int scal)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MagPutScale", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            ocx.MagPutScale(scal);
        }
        
        /// <summary>
        /// Pairs with MagPutScale. Nothing here ties the two together beyond passing the same int
        /// type in and out.
        /// </summary>
        public virtual int MagGetScale()
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MagGetScale", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            int _retval = ocx.MagGetScale();
            return _retval;
        }
        
        /// <summary>
        /// pos is forwarded unchanged, with no check against the size or scale set through the
        /// other Mag calls.
        /// </summary>
        public virtual void MagPutPos(int pos)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MagPutPos", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            ocx.MagPutPos(pos);
        }
        
        /// <summary>
        /// Reads back the position value as an int directly from the control.
        /// </summary>
        public virtual int MagGetPos()
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MagGetPos", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            int _retval = ocx.MagGetPos();
            return _retval;
        }
        
        /// <summary>
        /// The setter and GridGetColor both take bBold as their first argument, so to read back a
        /// colour set here a caller passes the same bBold value to the getter.
        /// </summary>
        public virtual void GridPutColor(int bBold, int color)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GridPutColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            ocx.GridPutColor(bBold, color);
        }
        
        /// <summary>
        /// color comes back as a plain int, with no conversion to a System.Drawing colour.
        /// </summary>
        public virtual int GridGetColor(int bBold)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GridGetColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            int _retval = ocx.GridGetColor(bBold);
            return _retval;
        }
        
        /// <summary>
        /// Same two-argument shape as GridPutColor: bBold comes first and typ is forwarded as
        /// given.
        /// </summary>
        public virtual void GridPutType(int bBold, int typ)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GridPutType", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            ocx.GridPutType(bBold, typ);
        }
        
        /// <summary>
        /// Mirrors GridPutType and returns the int exactly as the control reports it.
        /// </summary>
        public virtual int GridGetType(int bBold)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GridGetType", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            int _retval = ocx.GridGetType(bBold);
            return _retval;
        }
        
        /// <summary>
        /// A single-argument setter; unlike the colour and type calls, it takes no bBold selector.
        /// </summary>
        public virtual void GridPutLevel(int level)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GridPutLevel", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            ocx.GridPutLevel(level);
        }
        
        /// <summary>
        /// Returns the level value with no conversion.
        /// </summary>
        public virtual int GridGetLevel()
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GridGetLevel", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            int _retval = ocx.GridGetLevel();
            return _retval;
        }
        
        /// <summary>
        /// Sets a single int colour with no index argument, unlike SetColor below, which takes both
        /// an index and an RGB value.
        /// </summary>
        public virtual void SetCurColor(int color)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCurColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            ocx.SetCurColor(color);
        }
        
        /// <summary>
        /// Returns the int colour from the control without translating it.
        /// </summary>
        public virtual int GetCurColor()
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCurColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            int _retval = ocx.GetCurColor();
            return _retval;
        }
        
        /// <summary>
        /// lweight is forwarded as an int and is not range-checked here.
        /// </summary>
        public virtual void SetCurLweight(int lweight)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCurLweight", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            ocx.SetCurLweight(lweight);
        }
        
        /// <summary>
        /// Reads back the value stored by SetCurLweight.
        /// </summary>
        public virtual int GetCurLweight()
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCurLweight", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            int _retval = ocx.GetCurLweight();
            return _retval;
        }
        
        /// <summary>
        /// Unlike most setters in this file, SetColor returns an int, which the wrapper passes back
        /// without interpreting it.
        /// </summary>
        public virtual int SetColor(int iColor, int colorRGB)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            int _retval = ocx.SetColor(iColor, colorRGB);
            return _retval;
        }
        
        /// <summary>
        /// iColor is the same index type SetColor takes, so a value written with SetColor(i, rgb)
        /// is read back with GetColor(i).
        /// </summary>
        public virtual int GetColor(int iColor)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            int _retval = ocx.GetColor(iColor);
            return _retval;
        }
        
        /// <summary>
        /// Maps an RGB int to an int. That result has the same type as the iColor index used by
        /// GetColor and SetColor, so it can be passed straight to them.
        /// </summary>
        public virtual int SeekColor(int colorRGB)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SeekColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            int _retval = ocx.SeekColor(colorRGB);
            return _retval;
        }
        
        /// <summary>
        /// szFileName reaches the control unmodified, with no path resolution or existence check
        /// here. The outcome is reported only through the sbyte result, not through a .NET
        /// exception.
        /// </summary>
        public virtual sbyte LoadColors(string szFileName)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LoadColors", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            sbyte _retval = ocx.LoadColors(szFileName);
            return _retval;
        }
        
        /// <summary>
        /// Same contract as LoadColors: the string is forwarded as given and the control's sbyte
        /// status is returned.
        /// </summary>
        public virtual sbyte SaveColors(string szFileName)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SaveColors", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            sbyte _retval = ocx.SaveColors(szFileName);
            return _retval;
        }
        
        /// <summary>
        /// The long returned here has the same type GetNextEntity accepts, so a caller can pass
        /// each returned handle back in to step to the next one.
        /// </summary>
        public virtual long GetFirstEntity()
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetFirstEntity", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            long _retval = ocx.GetFirstEntity();
            return _retval;
        }
        
        /// <summary>
        /// The wrapper keeps no iteration cursor, so the position of a walk lives entirely in the
        /// hEnt the caller passes in.
        /// </summary>
        public virtual long GetNextEntity(long hEnt)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetNextEntity", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            long _retval = ocx.GetNextEntity(hEnt);
            return _retval;
        }
        
        /// <summary>
        /// pnOutEnts and pFirstID are passed by ref, so values the control writes into them show up
        /// in the caller's variables after the call, next to the sbyte result. Because C# requires
        /// ref arguments to be definitely assigned, callers must initialise both before calling.
        /// </summary>
        public virtual sbyte EntityExplode(long hEnt, ref int pnOutEnts, ref int pFirstID)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityExplode", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            sbyte _retval = ocx.EntityExplode(hEnt, ref pnOutEnts, ref pFirstID);
            return _retval;
        }
        
        /// <summary>
        /// The grip index and the new coordinates are forwarded as given. No bounds check on iGrip
        /// happens here.
        /// </summary>
        public virtual void EntityMoveGrip(long hEnt, int iGrip, double dX, double dY, double dZ)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityMoveGrip", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            ocx.EntityMoveGrip(hEnt, iGrip, dX, dY, dZ);
        }
        
        /// <summary>
        /// Returns the grip position through three ref doubles plus an sbyte result. A caller can
        /// read the coordinates for the same iGrip that EntityMoveGrip moved, using the same hEnt.
        /// </summary>
        public virtual sbyte EntityGetGrip(long hEnt, int iGrip, ref double pDX, ref double pDY, 
                ref double pDZ)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityGetGrip", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            sbyte _retval = ocx.EntityGetGrip(hEnt, iGrip, ref pDX, ref pDY, ref pDZ);
            return _retval;
        }
        
        /// <summary>
        /// hwParent and the result are both uint. The four layout ints and flags go through
        /// unchanged, and NavResize later takes the same four layout values but no parent or flags.
        /// </summary>
        public virtual uint NavCreate(uint hwParent, int left, int top, int width, int 
                height, int flags)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("NavCreate", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            uint _retval = ocx.NavCreate(hwParent, left, top, width, height, flags);
            return _retval;
        }
        
        /// <summary>
        /// Takes only the rectangle; the parent and flags given to NavCreate are not passed again.
        /// </summary>
        public virtual void NavResize(int left, int top, int width, int height)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("NavResize", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            ocx.NavResize(left, top, width, height);
        }
        
        /// <summary>
        /// NavGetParam is separate from GetParam below, so the same int parameter id sent to each
        /// call is handled by a different call on the control.
        /// </summary>
        public virtual int NavGetParam(int iParam)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("NavGetParam", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            int _retval = ocx.NavGetParam(iParam);
            return _retval;
        }
        
        /// <summary>
        /// Returns an int from the control rather than void, and this wrapper passes it through
        /// uninterpreted.
        /// </summary>
        public virtual int SetParam(int param, int value)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetParam", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            int _retval = ocx.SetParam(param, value);
            return _retval;
        }
        
        /// <summary>
        /// Reads the value for the same param id used with SetParam.
        /// </summary>
        public virtual int GetParam(int param)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetParam", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            int _retval = ocx.GetParam(param);
            return _retval;
        }
        
        /// <summary>
        /// bSelected is an int flag. szBlockName, step and angle are forwarded unchanged, and step
        /// is not checked for zero or sign here.
        /// </summary>
        public virtual int Engrave(int bSelected, string szBlockName, double step, double 
                angle)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Engrave", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            int _retval = ocx.Engrave(bSelected, szBlockName, step, angle);
            return _retval;
        }
        
        /// <summary>
        /// Returns an sbyte flag for hEnt, like the other Entity getters.
        /// </summary>
        public virtual sbyte EntityGetSelected(long hEnt)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityGetSelected", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            sbyte _retval = ocx.EntityGetSelected(hEnt);
            return _retval;
        }
        
        /// <summary>
        /// Returns the int colour for hEnt without conversion.
        /// </summary>
        public virtual int EntityGetBordColor(long hEnt)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityGetBordColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            int _retval = ocx.EntityGetBordColor(hEnt);
            return _retval;
        }
        
        /// <summary>
        /// Writes the value EntityGetBordColor reads back for the same hEnt.
        /// </summary>
        public virtual void EntityPutBordColor(long hEnt, int color)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityPutBordColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            ocx.EntityPutBordColor(hEnt, color);
        }
        
        /// <summary>
        /// Takes an int command and returns the control's int result; no command values are checked
        /// or mapped here.
        /// </summary>
        public virtual int Execute2(int command)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Execute2", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            int _retval = ocx.Execute2(command);
            return _retval;
        }
        
        /// <summary>
        /// xdisp and ydisp are doubles passed straight through. The long result is an entity handle
        /// of the same type the Entity calls take.
        /// </summary>
        public virtual long GetEntityByPointIn(double xdisp, double ydisp)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetEntityByPointIn", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            long _retval = ocx.GetEntityByPointIn(xdisp, ydisp);
            return _retval;
        }
        
        /// <summary>
        /// Seven arguments go through in the same order. start and len are doubles, and color,
        /// width and bBlink are ints, none of them range-checked.
        /// </summary>
        public virtual sbyte SetPlineMark(int iD, long hEnt, double start, double len, 
                int color, int width, int bBlink)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetPlineMark", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            sbyte _retval = ocx.SetPlineMark(iD, hEnt, start, len, color, width, bBlink);
            return _retval;
        }
        
        /// <summary>
        /// pData is a single ref int, so the control receives a reference to the caller's variable
        /// together with nBytes. This wrapper neither checks nBytes against anything nor copies
        /// data itself.
        /// </summary>
        public virtual long AddCustom(int custType, ref int pData, int nBytes)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddCustom", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            long _retval = ocx.AddCustom(custType, ref pData, nBytes);
            return _retval;
        }
        
        /// <summary>
        /// Returns the int type for a handle; the value is the same kind of number that AddCustom
        /// takes as custType.
        /// </summary>
        public virtual int CustomGetType(long hEnt)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CustomGetType", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            int _retval = ocx.CustomGetType(hEnt);
            return _retval;
        }
        
        /// <summary>
        /// Same pData and nBytes shape as AddCustom, but it writes to an existing hEnt and returns
        /// nothing.
        /// </summary>
        public virtual void CustomPutData(long hEnt, ref int pData, int nBytes)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CustomPutData", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            ocx.CustomPutData(hEnt, ref pData, nBytes);
        }
        
        /// <summary>
        /// No byte count is passed, unlike CustomPutData. CustomGetSize is the call in this wrapper
        /// that returns a size for the same hEnt.
        /// </summary>
        public virtual void CustomGetData(long hEnt, ref int pData)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CustomGetData", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            ocx.CustomGetData(hEnt, ref pData);
        }
        
        /// <summary>
        /// Returns the int size reported for hEnt, read fresh from the control on each call.
        /// </summary>
        public virtual int CustomGetSize(long hEnt)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CustomGetSize", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            int _retval = ocx.CustomGetSize(hEnt);
            return _retval;
        }
        
        /// <summary>
        /// Registers a property under the caller-chosen int idProp. SetCustProp and SetCustPropMode
        /// later address it by that same id.
        /// </summary>
        public virtual sbyte AddCustProp(int idProp, string szName, string szValue, int 
                valType)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddCustProp", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            sbyte _retval = ocx.AddCustProp(idProp, szName, szValue, valType);
            return _retval;
        }
        
        /// <summary>
        /// Only the id and the new string value are passed; the name and valType given to
        /// AddCustProp are not repeated.
        /// </summary>
        public virtual sbyte SetCustProp(int idProp, string szValue)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCustProp", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            sbyte _retval = ocx.SetCustProp(idProp, szValue);
            return _retval;
        }
        
        /// <summary>
        /// bReadOnly is an int flag forwarded unchanged; the sbyte result is returned as is.
        /// </summary>
        public virtual sbyte SetCustPropMode(int idProp, int bReadOnly)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCustPropMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            sbyte _retval = ocx.SetCustPropMode(idProp, bReadOnly);
            return _retval;
        }
        
        /// <summary>
        /// Returns nothing, unlike SetParam, so a DrawSet value cannot be checked through this
        /// call.
        /// </summary>
        public virtual void DrawSet(int param, int value)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DrawSet", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            ocx.DrawSet(param, value);
        }
        
        /// <summary>
        /// Each call sends one vertex. This wrapper keeps no list of vertices, so anything
        /// accumulated is held by the control.
        /// </summary>
        public virtual void DrawAddVertex(double x, double y, double z)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DrawAddVertex", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            ocx.DrawAddVertex(x, y, z);
        }
        
        /// <summary>
        /// DrawPolyline and DrawPolygon take no arguments, so the vertices and settings they use
        /// can only reach the control through earlier calls such as DrawAddVertex and DrawSet.
        /// </summary>
        public virtual void DrawPolyline()
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DrawPolyline", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            ocx.DrawPolyline();
        }
        
        /// <summary>
        /// Same parameterless form as DrawPolyline.
        /// </summary>
        public virtual void DrawPolygon()
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DrawPolygon", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            ocx.DrawPolygon();
        }
        
        /// <summary>
        /// pgonSize goes by ref as a single int together with the count nPgons; this wrapper adds
        /// no check that the two agree.
        /// </summary>
        public virtual void DrawPolyPolygon(ref int pgonSize, int nPgons)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DrawPolyPolygon", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            ocx.DrawPolyPolygon(ref pgonSize, nPgons);
        }
        
        /// <summary>
        /// Both endpoints are passed as six doubles in x1, y1, z1, x2, y2, z2 order, with no vertex
        /// list involved.
        /// </summary>
        public virtual void DrawLine(double x1, double y1, double z1, double x2, double 
                y2, double z2)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DrawLine", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            ocx.DrawLine(x1, y1, z1, x2, y2, z2);
        }
        
        /// <summary>
        /// Forwards the string unchanged; no return value reports whether it was accepted.
        /// </summary>
        public virtual void CmdPromptAdd(string szValue)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CmdPromptAdd", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            ocx.CmdPromptAdd(szValue);
        }
        
        /// <summary>
        /// Converts nothing itself. The long goes to the control and its string result is returned,
        /// which may be null if the control returns null.
        /// </summary>
        public virtual string GetVBString(long value)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetVBString", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            string _retval = ocx.GetVBString(value);
            return _retval;
        }
        
        /// <summary>
        /// szDir is forwarded as given, with no normalisation or existence check. GetDefaultDir
        /// reads back what the control holds.
        /// </summary>
        public virtual void SetDefaultDir(string szDir)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetDefaultDir", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            ocx.SetDefaultDir(szDir);
        }
        
        /// <summary>
        /// Returns the directory string from the control on every call; no copy is cached here.
        /// </summary>
        public virtual string GetDefaultDir()
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetDefaultDir", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            string _retval = ocx.GetDefaultDir();
            return _retval;
        }
        
        /// <summary>
        /// hwCbox is a uint and cbType an int, both forwarded unchanged.
        /// </summary>
        public virtual void CboxSetActive(int cbType, uint hwCbox)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CboxSetActive", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            ocx.CboxSetActive(cbType, hwCbox);
        }
        
        /// <summary>
        /// Creates an attribute from a tag, a default value and a point, and returns its long
        /// handle for the Att calls below.
        /// </summary>
        public virtual long AddAttrib(string szTag, string szDefValue, double x, double 
                y, double z)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddAttrib", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            long _retval = ocx.AddAttrib(szTag, szDefValue, x, y, z);
            return _retval;
        }
        
        /// <summary>
        /// The sbyte flag comes from the control for hBlock; the wrapper does not walk attributes
        /// itself.
        /// </summary>
        public virtual sbyte BlockHasAttribs(long hBlock)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BlockHasAttribs", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            sbyte _retval = ocx.BlockHasAttribs(hBlock);
            return _retval;
        }
        
        /// <summary>
        /// Looks up by the string tag and returns a long handle; szTag is not trimmed or
        /// case-folded here.
        /// </summary>
        public virtual long BlockGetAttrib(long hBlock, string szTag)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BlockGetAttrib", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            long _retval = ocx.BlockGetAttrib(hBlock, szTag);
            return _retval;
        }
        
        /// <summary>
        /// Same shape as BlockHasAttribs but takes an entity handle instead of a block handle.
        /// </summary>
        public virtual sbyte InsBlockHasAttribs(long hEnt)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsBlockHasAttribs", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            sbyte _retval = ocx.InsBlockHasAttribs(hEnt);
            return _retval;
        }
        
        /// <summary>
        /// Returns the start handle that InsBlockGetNextAtt continues from.
        /// </summary>
        public virtual long InsBlockGetFirstAtt(long hEnt)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsBlockGetFirstAtt", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            long _retval = ocx.InsBlockGetFirstAtt(hEnt);
            return _retval;
        }
        
        /// <summary>
        /// Needs both the entity and the current attribute handle; the caller carries both through
        /// a walk, since no cursor is stored here.
        /// </summary>
        public virtual long InsBlockGetNextAtt(long hEnt, long hAtt)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsBlockGetNextAtt", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            long _retval = ocx.InsBlockGetNextAtt(hEnt, hAtt);
            return _retval;
        }
        
        /// <summary>
        /// The Att getters and putters below all take the attribute handle hEnt, so handles from
        /// AddAttrib, BlockGetAttrib or the InsBlock walk can be used with them.
        /// </summary>
        public virtual int AttGetStyleID(long hEnt)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AttGetStyleID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            int _retval = ocx.AttGetStyleID(hEnt);
            return _retval;
        }
        
        /// <summary>
        /// iD is an int forwarded unchanged to the style setting that AttGetStyleID reads.
        /// </summary>
        public virtual void AttPutStyleID(long hEnt, int iD)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AttPutStyleID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            ocx.AttPutStyleID(hEnt, iD);
        }
        
        /// <summary>
        /// Returns the point through three ref doubles, so callers must supply assigned variables.
        /// </summary>
        public virtual void AttGetPoint(long hEnt, ref double pX, ref double pY, ref double 
                pZ)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AttGetPoint", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            ocx.AttGetPoint(hEnt, ref pX, ref pY, ref pZ);
        }
        
        /// <summary>
        /// Takes plain doubles, unlike AttGetPoint, which writes through refs.
        /// </summary>
        public virtual void AttPutPoint(long hEnt, double x, double y, double z)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AttPutPoint", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            ocx.AttPutPoint(hEnt, x, y, z);
        }
        
        /// <summary>
        /// Returns the tag string as reported by the control.
        /// </summary>
        public virtual string AttGetTag(long hEnt)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AttGetTag", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            string _retval = ocx.AttGetTag(hEnt);
            return _retval;
        }
        
        /// <summary>
        /// szTag is forwarded as given.
        /// </summary>
        public virtual void AttPutTag(long hEnt, string szTag)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AttPutTag", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            ocx.AttPutTag(hEnt, szTag);
        }
        
        /// <summary>
        /// Reads the prompt string for the handle.
        /// </summary>
        public virtual string AttGetPrompt(long hEnt)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AttGetPrompt", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            string _retval = ocx.AttGetPrompt(hEnt);
            return _retval;
        }
        
        /// <summary>
        /// szPrompt is forwarded unchanged.
        /// </summary>
        public virtual void AttPutPrompt(long hEnt, string szPrompt)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AttPutPrompt", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            ocx.AttPutPrompt(hEnt, szPrompt);
        }
        
        /// <summary>
        /// Reads the default value, kept apart from the value returned by AttGetValue.
        /// </summary>
        public virtual string AttGetDefValue(long hEnt)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AttGetDefValue", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            string _retval = ocx.AttGetDefValue(hEnt);
            return _retval;
        }
        
        /// <summary>
        /// Writes the default value; AttGetValue is a separate getter and is not touched by this
        /// call.
        /// </summary>
        public virtual void AttPutDefValue(long hEnt, string szDefValue)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AttPutDefValue", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            ocx.AttPutDefValue(hEnt, szDefValue);
        }
        
        /// <summary>
        /// Reads the current value string.
        /// </summary>
        public virtual string AttGetValue(long hEnt)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AttGetValue", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            string _retval = ocx.AttGetValue(hEnt);
            return _retval;
        }
        
        /// <summary>
        /// Writes the value that AttGetValue returns for the same handle.
        /// </summary>
        public virtual void AttPutValue(long hEnt, string szValue)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AttPutValue", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            ocx.AttPutValue(hEnt, szValue);
        }
        
        public virtual double AttGetAngle(long hEnt)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AttGetAngle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            // The explicit cast fixes this wrapper's return type as double, whatever numeric type
            // the control call yields. The same cast appears in AttGetHeight and AttGetWidth.
            double _retval = ((double)(ocx.AttGetAngle(hEnt)));
            return _retval;
        }
        
        public virtual void AttPutAngle(long hEnt, double angle)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AttPutAngle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            // angle is forwarded as a double without normalisation to any range.
            ocx.AttPutAngle(hEnt, angle);
        }
        
        public virtual double AttGetHeight(long hEnt)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AttGetHeight", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            // Cast to double like AttGetAngle before being returned.
            double _retval = ((double)(ocx.AttGetHeight(hEnt)));
            return _retval;
        }
        
        public virtual void AttPutHeight(long hEnt, double height)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AttPutHeight", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            // height is not checked for zero or sign here.
            ocx.AttPutHeight(hEnt, height);
        }
        
        public virtual double AttGetWidth(long hEnt)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AttGetWidth", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            // Uses the same cast-to-double step as the angle and height getters.
            double _retval = ((double)(ocx.AttGetWidth(hEnt)));
            return _retval;
        }
        
        public virtual void AttPutWidth(long hEnt, double width)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AttPutWidth", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            // width is forwarded unchanged to the value AttGetWidth reads back.
            ocx.AttPutWidth(hEnt, width);
        }
        
        /// <summary>
        /// Sets a double scale on hEnt with no matching getter among these methods, so the value
        /// cannot be read back through this wrapper.
        /// </summary>
        public virtual void MlinePutScale(long hEnt, double scale)
        {
            if (ocx == null) 
            { 
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MlinePutScale", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke); 
            }
            ocx.MlinePutScale(hEnt, scale);
        }
        #endregion
    }
    #pragma warning restore 1591
}

/*
 * Exposes methods of the hosted ActiveX control on the AxVecad Windows Forms wrapper, each one a
 * guarded pass-through. Every method first tests the ocx field. When it is null, the method throws
 * InvalidActiveXStateException carrying its own name and ActiveXInvokeKind.MethodInvoke, so no
 * call reaches the control without an interface to it. Otherwise the arguments go to the
 * same-named member on ocx, ref arguments are handed through by reference so the control's writes
 * land in the caller's variables, and any result comes straight back. The methods share no state
 * but ocx, and this wrapper enforces no call order; any order the control needs is the control's
 * own.
 */
using System.Windows.Forms;

namespace AxVECAD_OCXLibx64
{
    public partial class AxVecad : AxHost
    {
        /// <summary>
        /// The sbyte for the entity handle comes back as the control produced it. This wrapper
        /// neither validates hEnt nor maps the value to a bool, so callers compare the raw number
        /// themselves.
        /// </summary>
        public virtual sbyte EntityGetDeleted(long hEnt)
        {
            // The null test has to come before any use of ocx. Without it, a missing interface
            // would surface as a NullReferenceException instead of the
            // InvalidActiveXStateException that every other member here raises.
            if ((ocx == null))
            {
                // The first argument is a literal member name, not nameof. Renaming this method
                // leaves the message naming the old one unless the string is edited as well; the
                // same holds for every method below.
                throw new InvalidActiveXStateException("EntityGetDeleted", ActiveXInvokeKind.MethodInvoke);
            }
            sbyte returnValue = this.ocx.EntityGetDeleted(hEnt);
            return returnValue;
        }

        /// <summary>
        /// Same shape as EntityGetDeleted, but it takes a layer handle.
        /// </summary>
        public virtual sbyte LayerGetDeleted(long hLayer)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("LayerGetDeleted", ActiveXInvokeKind.MethodInvoke);
            }
            sbyte returnValue = this.ocx.LayerGetDeleted(hLayer);
            return returnValue;
        }

        /// <summary>
        /// scale is a double while the center is given as two ints. C# will not implicitly narrow
        /// double to int, so a caller holding a center of 120.6 must cast it, for example
        /// (int)120.6 giving 120, before calling.
        /// </summary>
        public virtual void ViewScale(double scale, int xcen, int ycen)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("ViewScale", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ViewScale(scale, xcen, ycen);
        }

        /// <summary>
        /// Sends the three values in one call. GetViewCoefs reads the same three names back by
        /// reference.
        /// </summary>
        public virtual void SetViewCoefs(double zoomVal, double panHor, double panVer)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("SetViewCoefs", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetViewCoefs(zoomVal, panHor, panVer);
        }

        /// <summary>
        /// Results arrive through ref, so callers must pass assigned variables. For example, with
        /// double z = 0, h = 0, v = 0, after GetViewCoefs(ref z, ref h, ref v) the three hold
        /// whatever the control wrote. If ocx is null, the throw happens before the variables are
        /// touched.
        /// </summary>
        public virtual void GetViewCoefs(ref double pZoomVal, ref double pPanHor, ref double pPanVer)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("GetViewCoefs", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GetViewCoefs(ref pZoomVal, ref pPanHor, ref pPanVer);
        }

        /// <summary>
        /// Both paths go to the control exactly as given. No existence test, path combination or
        /// normalization happens in this wrapper.
        /// </summary>
        public virtual sbyte ConvertAcadFile(string szInFile, string szOutFile)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("ConvertAcadFile", ActiveXInvokeKind.MethodInvoke);
            }
            sbyte returnValue = this.ocx.ConvertAcadFile(szInFile, szOutFile);
            return returnValue;
        }

        /// <summary>
        /// index is forwarded as an int with no range check here, so any bounds on it are enforced
        /// only inside the control.
        /// </summary>
        public virtual sbyte AddDimPoint(int index, double x, double y, double z)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("AddDimPoint", ActiveXInvokeKind.MethodInvoke);
            }
            sbyte returnValue = this.ocx.AddDimPoint(index, x, y, z);
            return returnValue;
        }

        /// <summary>
        /// The long returned is the same type that the Dim methods below take as hDim, so a caller
        /// keeps it to pass to DimGetType, DimPutText and the rest.
        /// </summary>
        public virtual long AddDim(int dimType)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("AddDim", ActiveXInvokeKind.MethodInvoke);
            }
            long returnValue = this.ocx.AddDim(dimType);
            return returnValue;
        }

        /// <summary>
        /// The int type code is read from the control; no mapping to an enum is done here.
        /// </summary>
        public virtual int DimGetType(long hDim)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("DimGetType", ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.DimGetType(hDim);
            return returnValue;
        }

        /// <summary>
        /// Pairs with DimPutStyleID. The int read here is the same type that DimPutStyleID,
        /// SetCurDimStyleByID and GetDimStyleByID take as a style ID.
        /// </summary>
        public virtual int DimGetStyleID(long hDim)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("DimGetStyleID", ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.DimGetStyleID(hDim);
            return returnValue;
        }

        /// <summary>
        /// Sends the ID as an int; nothing here checks that a style with that ID exists.
        /// </summary>
        public virtual void DimPutStyleID(long hDim, int idStyle)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("DimPutStyleID", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DimPutStyleID(hDim, idStyle);
        }

        /// <summary>
        /// String marshaling is done by the interop layer. A null or empty result is handed on as
        /// it came.
        /// </summary>
        public virtual string DimGetText(long hDim)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("DimGetText", ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.DimGetText(hDim);
            return returnValue;
        }

        /// <summary>
        /// szText goes straight to the control; nothing here trims it or rejects null.
        /// </summary>
        public virtual void DimPutText(long hDim, string szText)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("DimPutText", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DimPutText(hDim, szText);
        }

        /// <summary>
        /// Three coordinates come back through ref for the point chosen by index. DimPutPoint takes
        /// the same index with the values by value.
        /// </summary>
        public virtual void DimGetPoint(long hDim, int index, ref double pX, ref double pY, ref double pZ)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("DimGetPoint", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DimGetPoint(hDim, index, ref pX, ref pY, ref pZ);
        }

        /// <summary>
        /// Writes one point by index. Like DimGetPoint, it passes index without a bounds check.
        /// </summary>
        public virtual void DimPutPoint(long hDim, int index, double x, double y, double z)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("DimPutPoint", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DimPutPoint(hDim, index, x, y, z);
        }

        /// <summary>
        /// No unit conversion or rounding is applied to the double on its way back.
        /// </summary>
        public virtual double DimGetValue(long hDim)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("DimGetValue", ActiveXInvokeKind.MethodInvoke);
            }
            double returnValue = this.ocx.DimGetValue(hDim);
            return returnValue;
        }

        /// <summary>
        /// Unlike AddDim, the text is supplied at creation. The long returned is the type that
        /// LeaderGetText, LeaderPutVer and the other Leader methods accept as hEnt.
        /// </summary>
        public virtual long AddLeader(string szText)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("AddLeader", ActiveXInvokeKind.MethodInvoke);
            }
            long returnValue = this.ocx.AddLeader(szText);
            return returnValue;
        }

        /// <summary>
        /// Pairs with LeaderPutNumVers; the count read here is a plain int from the control.
        /// </summary>
        public virtual int LeaderGetNumVers(long hEnt)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("LeaderGetNumVers", ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.LeaderGetNumVers(hEnt);
            return returnValue;
        }

        /// <summary>
        /// nVers is not checked for zero or negative values here; whatever the caller sends reaches
        /// the control.
        /// </summary>
        public virtual void LeaderPutNumVers(long hEnt, int nVers)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("LeaderPutNumVers", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LeaderPutNumVers(hEnt, nVers);
        }

        /// <summary>
        /// iVer is not compared with LeaderGetNumVers here, so an index past the count still
        /// reaches the control.
        /// </summary>
        public virtual void LeaderGetVer(long hEnt, int iVer, ref double pX, ref double pY, ref double pZ)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("LeaderGetVer", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LeaderGetVer(hEnt, iVer, ref pX, ref pY, ref pZ);
        }

        /// <summary>
        /// Same index rule as LeaderGetVer, with the coordinates passed by value instead of by
        /// reference.
        /// </summary>
        public virtual void LeaderPutVer(long hEnt, int iVer, double x, double y, double z)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("LeaderPutVer", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LeaderPutVer(hEnt, iVer, x, y, z);
        }

        /// <summary>
        /// Returns sbyte, while LeaderPutSpline takes an int. A value read here widens implicitly
        /// when passed back, for example sbyte 1 becomes int 1.
        /// </summary>
        public virtual sbyte LeaderGetSpline(long hEnt)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("LeaderGetSpline", ActiveXInvokeKind.MethodInvoke);
            }
            sbyte returnValue = this.ocx.LeaderGetSpline(hEnt);
            return returnValue;
        }

        /// <summary>
        /// bSpline is an int rather than a bool, so any integer the caller picks is forwarded.
        /// </summary>
        public virtual void LeaderPutSpline(long hEnt, int bSpline)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("LeaderPutSpline", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LeaderPutSpline(hEnt, bSpline);
        }

        /// <summary>
        /// The length is computed by the control. It is not taken from LeaderGetText here, so it
        /// need not match the .NET string Length.
        /// </summary>
        public virtual int LeaderGetTextLen(long hEnt)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("LeaderGetTextLen", ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.LeaderGetTextLen(hEnt);
            return returnValue;
        }

        /// <summary>
        /// The text comes back through interop marshaling as a .NET string.
        /// </summary>
        public virtual string LeaderGetText(long hEnt)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("LeaderGetText", ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.LeaderGetText(hEnt);
            return returnValue;
        }

        public virtual void LeaderPutText(long hEnt, string szText)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("LeaderPutText", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LeaderPutText(hEnt, szText);
        }

        /// <summary>
        /// The long returned is the handle type that DeleteDimStyle, SetCurDimStyle and
        /// GetNextDimStyle take as hStyle.
        /// </summary>
        public virtual long AddDimStyle(string szName)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("AddDimStyle", ActiveXInvokeKind.MethodInvoke);
            }
            long returnValue = this.ocx.AddDimStyle(szName);
            return returnValue;
        }

        /// <summary>
        /// Deleting goes through the control alone. Handles a caller still holds are not cleared
        /// here.
        /// </summary>
        public virtual sbyte DeleteDimStyle(long hStyle)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("DeleteDimStyle", ActiveXInvokeKind.MethodInvoke);
            }
            sbyte returnValue = this.ocx.DeleteDimStyle(hStyle);
            return returnValue;
        }

        /// <summary>
        /// Gives a total count. GetFirstDimStyle and GetNextDimStyle offer a handle walk instead.
        /// </summary>
        public virtual int CountDimStyles()
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("CountDimStyles", ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.CountDimStyles();
            return returnValue;
        }

        /// <summary>
        /// Reads the current style handle from the control. This class caches none, so each call
        /// goes to the control.
        /// </summary>
        public virtual long GetCurDimStyle()
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("GetCurDimStyle", ActiveXInvokeKind.MethodInvoke);
            }
            long returnValue = this.ocx.GetCurDimStyle();
            return returnValue;
        }

        /// <summary>
        /// Returns a long rather than void; the value is whatever the control reports.
        /// </summary>
        public virtual long SetCurDimStyle(long hStyle)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("SetCurDimStyle", ActiveXInvokeKind.MethodInvoke);
            }
            long returnValue = this.ocx.SetCurDimStyle(hStyle);
            return returnValue;
        }

        /// <summary>
        /// One of three ways to set the current style: by handle, by int ID, or by name. All three
        /// return a long.
        /// </summary>
        public virtual long SetCurDimStyleByID(int iD)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("SetCurDimStyleByID", ActiveXInvokeKind.MethodInvoke);
            }
            long returnValue = this.ocx.SetCurDimStyleByID(iD);
            return returnValue;
        }

        /// <summary>
        /// The name is passed as given; no case folding or trimming is done here.
        /// </summary>
        public virtual long SetCurDimStyleByName(string szName)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("SetCurDimStyleByName", ActiveXInvokeKind.MethodInvoke);
            }
            long returnValue = this.ocx.SetCurDimStyleByName(szName);
            return returnValue;
        }

        /// <summary>
        /// Starts a walk: each handle returned is fed back as hStyle to GetNextDimStyle for the
        /// next step. How the end is signalled is defined by the control and is not checked here.
        /// </summary>
        public virtual long GetFirstDimStyle()
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("GetFirstDimStyle", ActiveXInvokeKind.MethodInvoke);
            }
            long returnValue = this.ocx.GetFirstDimStyle();
            return returnValue;
        }

        /// <summary>
        /// Takes the previous handle and returns the following one, so the walk's position lives
        /// only in the caller's variable.
        /// </summary>
        public virtual long GetNextDimStyle(long hStyle)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("GetNextDimStyle", ActiveXInvokeKind.MethodInvoke);
            }
            long returnValue = this.ocx.GetNextDimStyle(hStyle);
            return returnValue;
        }

        /// <summary>
        /// Lookup by int ID. The ID comes from the same space as DimGetStyleID.
        /// </summary>
        public virtual long GetDimStyleByID(int iD)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("GetDimStyleByID", ActiveXInvokeKind.MethodInvoke);
            }
            long returnValue = this.ocx.GetDimStyleByID(iD);
            return returnValue;
        }

        /// <summary>
        /// Lookup by name. The name is forwarded as given.
        /// </summary>
        public virtual long GetDimStyleByName(string szName)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("GetDimStyleByName", ActiveXInvokeKind.MethodInvoke);
            }
            long returnValue = this.ocx.GetDimStyleByName(szName);
            return returnValue;
        }

        /// <summary>
        /// The Sel methods take no entity handle. Whatever set they act on is held by the control,
        /// since this class keeps no state besides ocx.
        /// </summary>
        public virtual void SelMove(double dX, double dY, double dZ)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("SelMove", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SelMove(dX, dY, dZ);
        }

        /// <summary>
        /// The base point and the factor go over in the order x0, y0, z0, scale.
        /// </summary>
        public virtual void SelScale(double x0, double y0, double z0, double scale)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("SelScale", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SelScale(x0, y0, z0, scale);
        }

        /// <summary>
        /// The angle is passed as a raw double; no degree-to-radian conversion happens in this
        /// wrapper.
        /// </summary>
        public virtual void SelRotate(double x0, double y0, double z0, double angle)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("SelRotate", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SelRotate(x0, y0, z0, angle);
        }

        /// <summary>
        /// Takes two 3D points as six doubles, in the order x1, y1, z1, x2, y2, z2.
        /// </summary>
        public virtual void SelMirror(double x1, double y1, double z1, double x2, double y2, double z2)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("SelMirror", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SelMirror(x1, y1, z1, x2, y2, z2);
        }

        /// <summary>
        /// The count is computed by the control on each call; nothing here caches it.
        /// </summary>
        public virtual int CountEntities()
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("CountEntities", ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.CountEntities();
            return returnValue;
        }

        /// <summary>
        /// Sets three coordinates in one call. ViewGetPoint reads all three back in one call, while
        /// the ViewGetPointX, Y and Z methods read one each.
        /// </summary>
        public virtual void ViewSetPoint(double x, double y, double z)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("ViewSetPoint", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ViewSetPoint(x, y, z);
        }

        /// <summary>
        /// Uses ref outputs. Reading the point here costs one call into the control, against three
        /// for the single-axis getters.
        /// </summary>
        public virtual void ViewGetPoint(ref double pX, ref double pY, ref double pZ)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("ViewGetPoint", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ViewGetPoint(ref pX, ref pY, ref pZ);
        }

        /// <summary>
        /// Returns only x. Combining it with ViewGetPointY and ViewGetPointZ gives the same values
        /// as ViewGetPoint, but in three separate calls.
        /// </summary>
        public virtual double ViewGetPointX()
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("ViewGetPointX", ActiveXInvokeKind.MethodInvoke);
            }
            double returnValue = this.ocx.ViewGetPointX();
            return returnValue;
        }

        public virtual double ViewGetPointY()
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("ViewGetPointY", ActiveXInvokeKind.MethodInvoke);
            }
            double returnValue = this.ocx.ViewGetPointY();
            return returnValue;
        }

        public virtual double ViewGetPointZ()
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("ViewGetPointZ", ActiveXInvokeKind.MethodInvoke);
            }
            double returnValue = this.ocx.ViewGetPointZ();
            return returnValue;
        }

        /// <summary>
        /// Both angles are set together, while they are read back one at a time by ViewGetAngleHor
        /// and ViewGetAngleVer.
        /// </summary>
        public virtual void ViewPutAngles(double angHor, double angVer)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("ViewPutAngles", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ViewPutAngles(angHor, angVer);
        }

        /// <summary>
        /// Reads only the horizontal angle as a double.
        /// </summary>
        public virtual double ViewGetAngleHor()
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("ViewGetAngleHor", ActiveXInvokeKind.MethodInvoke);
            }
            double returnValue = this.ocx.ViewGetAngleHor();
            return returnValue;
        }

        /// <summary>
        /// Reads only the vertical angle as a double.
        /// </summary>
        public virtual double ViewGetAngleVer()
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("ViewGetAngleVer", ActiveXInvokeKind.MethodInvoke);
            }
            double returnValue = this.ocx.ViewGetAngleVer();
            return returnValue;
        }

        /// <summary>
        /// The order is left, bottom, right, top, not left, top, right, bottom. For example, a
        /// rectangle from (0,0) to (100,50) is ViewRect(0, 0, 100, 50). Nothing here checks that
        /// left is less than right.
        /// </summary>
        public virtual void ViewRect(double left, double bottom, double right, double top)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("ViewRect", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ViewRect(left, bottom, right, top);
        }

        /// <summary>
        /// Three model doubles go in and two display doubles come out by ref, so z has no
        /// counterpart in the result.
        /// </summary>
        public virtual void CoordModelToDisp(double xm, double ym, double zm, ref double pXd, ref double pYd)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("CoordModelToDisp", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.CoordModelToDisp(xm, ym, zm, ref pXd, ref pYd);
        }

        /// <summary>
        /// Same inputs as CoordModelToDisp, but the outputs are ints. Any rounding to whole values
        /// happens in the control, not here.
        /// </summary>
        public virtual void CoordModelToWin(double xm, double ym, double zm, ref int pXw, ref int pYw)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("CoordModelToWin", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.CoordModelToWin(xm, ym, zm, ref pXw, ref pYw);
        }

        /// <summary>
        /// The reverse of CoordModelToDisp: two doubles in, three doubles out by ref.
        /// </summary>
        public virtual void CoordDispToModel(double xd, double yd, ref double pXm, ref double pYm, ref double pZm)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("CoordDispToModel", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.CoordDispToModel(xd, yd, ref pXm, ref pYm, ref pZm);
        }

        /// <summary>
        /// Display doubles go in and window ints come out. As with CoordModelToWin, no rounding is
        /// done in this wrapper.
        /// </summary>
        public virtual void CoordDispToWin(double xd, double yd, ref int pXw, ref int pYw)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("CoordDispToWin", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.CoordDispToWin(xd, yd, ref pXw, ref pYw);
        }

        /// <summary>
        /// Window ints go in and three model doubles come out by ref.
        /// </summary>
        public virtual void CoordWinToModel(int xw, int yw, ref double pXm, ref double pYm, ref double pZm)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("CoordWinToModel", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.CoordWinToModel(xw, yw, ref pXm, ref pYm, ref pZm);
        }

        /// <summary>
        /// Window ints go in and two display doubles come out by ref.
        /// </summary>
        public virtual void CoordWinToDisp(int xw, int yw, ref double pXd, ref double pYd)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("CoordWinToDisp", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.CoordWinToDisp(xw, yw, ref pXd, ref pYd);
        }

        /// <summary>
        /// An int distance goes in and a double comes out.
        /// </summary>
        public virtual double DistWinToModel(int dwin)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("DistWinToModel", ActiveXInvokeKind.MethodInvoke);
            }
            double returnValue = this.ocx.DistWinToModel(dwin);
            return returnValue;
        }

        /// <summary>
        /// The mirror of DistWinToModel: a double goes in and an int comes out. Any rounding of,
        /// say, 2.7 happens in the control.
        /// </summary>
        public virtual int DistModelToWin(double dmod)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("DistModelToWin", ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.DistModelToWin(dmod);
            return returnValue;
        }

        /// <summary>
        /// bPrintStamp is an int and hPrinterDC is a uint. A caller holding the device context in
        /// another type must convert it to uint before calling.
        /// </summary>
        public virtual int Print2(int bPrintStamp, uint hPrinterDC)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("Print2", ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.Print2(bPrintStamp, hPrinterDC);
            return returnValue;
        }

        /// <summary>
        /// The int is returned as the control reports it; no parsing into parts happens here.
        /// </summary>
        public virtual int GetVersion()
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("GetVersion", ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.GetVersion();
            return returnValue;
        }

        /// <summary>
        /// One of three setters of the same form that differ only in value type: int here, double
        /// in SetReturnDbl and string in SetReturnStr.
        /// </summary>
        public virtual void SetReturnInt(int val)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("SetReturnInt", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetReturnInt(val);
        }

        /// <summary>
        /// The string is produced by the control; nothing here builds it from a path.
        /// </summary>
        public virtual string GetShortFileName()
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("GetShortFileName", ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.GetShortFileName();
            return returnValue;
        }

        /// <summary>
        /// Takes no arguments and returns nothing, so the caller gets no result from the redraw.
        /// </summary>
        public virtual void WndRedraw()
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("WndRedraw", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.WndRedraw();
        }

        /// <summary>
        /// The file name is forwarded as given, and the sbyte result comes from the control.
        /// </summary>
        public virtual sbyte RecentAdd(string fileName)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("RecentAdd", ActiveXInvokeKind.MethodInvoke);
            }
            sbyte returnValue = this.ocx.RecentAdd(fileName);
            return returnValue;
        }

        /// <summary>
        /// Same form as RecentAdd: one string in and an sbyte back.
        /// </summary>
        public virtual sbyte RecentLoad(string fileName)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("RecentLoad", ActiveXInvokeKind.MethodInvoke);
            }
            sbyte returnValue = this.ocx.RecentLoad(fileName);
            return returnValue;
        }

        /// <summary>
        /// Takes no file name, so anything it writes is chosen by the control.
        /// </summary>
        public virtual sbyte RecentSave()
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("RecentSave", ActiveXInvokeKind.MethodInvoke);
            }
            sbyte returnValue = this.ocx.RecentSave();
            return returnValue;
        }

        /// <summary>
        /// showAtStartup is passed by ref, so the control can read the caller's value and write a
        /// new one into the same variable. hWnd is a uint.
        /// </summary>
        public virtual sbyte RecentDialog(uint hWnd, ref int showAtStartup)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("RecentDialog", ActiveXInvokeKind.MethodInvoke);
            }
            sbyte returnValue = this.ocx.RecentDialog(hWnd, ref showAtStartup);
            return returnValue;
        }

        /// <summary>
        /// Returns a string from the control with no arguments; the wrapper adds no selection
        /// logic.
        /// </summary>
        public virtual string RecentGetFileName()
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("RecentGetFileName", ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.RecentGetFileName();
            return returnValue;
        }

        /// <summary>
        /// Takes four ints in the order left, top, width and height. CWResize takes the same four.
        /// </summary>
        public virtual sbyte WndResize(int left, int top, int width, int height)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("WndResize", ActiveXInvokeKind.MethodInvoke);
            }
            sbyte returnValue = this.ocx.WndResize(left, top, width, height);
            return returnValue;
        }

        /// <summary>
        /// pWidth and pHeight are 64-bit longs by ref, while WndResize takes int sizes. A width w
        /// read here needs (int)w before being passed on; for w = 800 that gives 800.
        /// </summary>
        public virtual sbyte GetWindowSize(uint hWnd, ref long pWidth, ref long pHeight)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("GetWindowSize", ActiveXInvokeKind.MethodInvoke);
            }
            sbyte returnValue = this.ocx.GetWindowSize(hWnd, ref pWidth, ref pHeight);
            return returnValue;
        }

        /// <summary>
        /// Returns an sbyte and takes no arguments; any dialog or settings it shows are the
        /// control's own.
        /// </summary>
        public virtual sbyte PrintSetup()
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("PrintSetup", ActiveXInvokeKind.MethodInvoke);
            }
            sbyte returnValue = this.ocx.PrintSetup();
            return returnValue;
        }

        /// <summary>
        /// Takes six doubles in the order x, y, z, prm, startWidth, endWidth, and returns nothing,
        /// so no handle comes back.
        /// </summary>
        public virtual void AddVertex2(double x, double y, double z, double prm, double startWidth, double endWidth)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("AddVertex2", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.AddVertex2(x, y, z, prm, startWidth, endWidth);
        }

        /// <summary>
        /// Takes the same parameter list and order as WndResize, but forwards to a different member
        /// on the control.
        /// </summary>
        public virtual sbyte CWResize(int left, int top, int width, int height)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("CWResize", ActiveXInvokeKind.MethodInvoke);
            }
            sbyte returnValue = this.ocx.CWResize(left, top, width, height);
            return returnValue;
        }

        /// <summary>
        /// Takes no handle and returns nothing; which window it affects is up to the control.
        /// </summary>
        public virtual void CWDelete()
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("CWDelete", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.CWDelete();
        }

        /// <summary>
        /// The double counterpart of SetReturnInt.
        /// </summary>
        public virtual void SetReturnDbl(double val)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("SetReturnDbl", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetReturnDbl(val);
        }

        /// <summary>
        /// The string counterpart of SetReturnInt. The value is forwarded without a null check.
        /// </summary>
        public virtual void SetReturnStr(string val)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("SetReturnStr", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetReturnStr(val);
        }

        /// <summary>
        /// Takes no arguments. AccelSetKey sets one binding at a time.
        /// </summary>
        public virtual void AccelSetDefault()
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("AccelSetDefault", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.AccelSetDefault();
        }

        /// <summary>
        /// Passes command, virtKey and flags as three ints. Duplicate or conflicting bindings are
        /// not detected here.
        /// </summary>
        public virtual void AccelSetKey(int command, int virtKey, int flags)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("AccelSetKey", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.AccelSetKey(command, virtKey, flags);
        }

        /// <summary>
        /// Three 2D points share one z, and z sits third in the parameter list, not last. For
        /// example, points (0,0), (1,1) and (2,0) at height 5 are AddArc3P(0, 0, 5, 1, 1, 2, 0).
        /// </summary>
        public virtual long AddArc3P(double x1, double y1, double z, double x2, double y2, double x3, double y3)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("AddArc3P", ActiveXInvokeKind.MethodInvoke);
            }
            long returnValue = this.ocx.AddArc3P(x1, y1, z, x2, y2, x3, y3);
            return returnValue;
        }

        /// <summary>
        /// Uses the same parameter layout as AddArc3P, with z third and shared by all three points.
        /// </summary>
        public virtual long AddCircle3P(double x1, double y1, double z, double x2, double y2, double x3, double y3)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("AddCircle3P", ActiveXInvokeKind.MethodInvoke);
            }
            long returnValue = this.ocx.AddCircle3P(x1, y1, z, x2, y2, x3, y3);
            return returnValue;
        }

        /// <summary>
        /// Both names are strings passed as given, followed by scale and angle as doubles. The
        /// returned long is the hatch value the control hands back.
        /// </summary>
        public virtual long AddHatch(string fileName, string patName, double scale, double angle)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("AddHatch", ActiveXInvokeKind.MethodInvoke);
            }
            long returnValue = this.ocx.AddHatch(fileName, patName, scale, angle);
            return returnValue;
        }

        /// <summary>
        /// Takes an entity handle as a long. The int result is returned as the control reports it.
        /// </summary>
        public virtual int AddHatchPath(long hEnt)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("AddHatchPath", ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.AddHatchPath(hEnt);
            return returnValue;
        }

        /// <summary>
        /// Takes only x and y, with no z and no hatch handle; any association with a hatch is kept
        /// by the control.
        /// </summary>
        public virtual int AddHatchPoint(double x, double y)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("AddHatchPoint", ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.AddHatchPoint(x, y);
            return returnValue;
        }

        /// <summary>
        /// The parameter order is iD, width, height, then x, y, z, then scale. The sizes are ints
        /// and the rest are doubles.
        /// </summary>
        public virtual long AddImagePlace(int iD, int width, int height, double x, double y, double z, double scale)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("AddImagePlace", ActiveXInvokeKind.MethodInvoke);
            }
            long returnValue = this.ocx.AddImagePlace(iD, width, height, x, y, z, scale);
            return returnValue;
        }

        /// <summary>
        /// bClosed is an int rather than a bool, so any integer is forwarded.
        /// </summary>
        public virtual long AddMline(int bClosed)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("AddMline", ActiveXInvokeKind.MethodInvoke);
            }
            long returnValue = this.ocx.AddMline(bClosed);
            return returnValue;
        }

        /// <summary>
        /// The parameter order is x, y, z, width, height, angle. Nothing here checks the sign of
        /// width or height.
        /// </summary>
        public virtual long AddRect(double x, double y, double z, double width, double height, double angle)
        {
            if ((ocx == null))
            {
                throw new InvalidActiveXStateException("AddRect", ActiveXInvokeKind.MethodInvoke);
            }
            long returnValue = this.ocx.AddRect(x, y, z, width, height, angle);
            return returnValue;
        }
    }
}

/*
 * Exposes the drawing control's automation methods to Windows Forms code as members of the
 * AxHost-derived AxVecad class. Each method forwards its arguments unchanged to the control
 * interface held in the ocx field and hands back the control's result as is. Every method first
 * checks that ocx is non-null and otherwise throws AxHost.InvalidActiveXStateException tagged with
 * its own name and ActiveXInvokeKind.MethodInvoke, so no call reaches the control before it is
 * attached. Entities, pages, linetypes, text styles and display lists are named by long handles
 * that some calls return and others take back, and none of these methods stores state of its own.
 */
namespace AxVECAD_OCXLibx64
{
    using System.Windows.Forms;
    using VECAD_OCXLibx64;
    
    /// <summary>
    /// Represents the AxHost instance that hosts the ActiveX control.
    /// </summary>
    public partial class AxVecad : System.Windows.Forms.AxHost
    {
        
        /// <summary>
        /// Returns the control's sbyte answer for the entity handle untouched. The wrapper does not
        /// map it to bool, and C# cannot test an sbyte directly in an if, so callers compare it to
        /// a number such as 0.
        /// </summary>
        public virtual sbyte LineIsRay(long hEnt) {
            // The guard runs before any use of ocx because calling a member through a null
            // reference would raise NullReferenceException instead of the AxHost state error that
            // hosting code can catch and recognise.
            if ((this.ocx == null)) {
                // The exception carries the method name and the MethodInvoke kind, so a caught
                // error shows which wrapper was called before the control was available; every
                // method below repeats this pattern with its own name.
                throw new AxHost.InvalidActiveXStateException("LineIsRay", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The handle is passed as a 64-bit long exactly as given; the wrapper checks neither
            // zero nor stale handles and leaves that to the control.
            sbyte retVal = this.ocx.LineIsRay(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// Same shape as LineIsRay: guard, forward hEnt, return the sbyte as received.
        /// </summary>
        public virtual sbyte LineIsX(long hEnt) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("LineIsX", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte retVal = this.ocx.LineIsX(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// EntityToTop returns nothing, so no outcome comes back to the caller through this
        /// wrapper; EntityToBottom below works the same way.
        /// </summary>
        public virtual void EntityToTop(long hEnt) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("EntityToTop", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.EntityToTop(hEnt);
        }
        
        public virtual void EntityToBottom(long hEnt) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("EntityToBottom", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.EntityToBottom(hEnt);
        }
        
        /// <summary>
        /// Both handles reach the control in the order given; the wrapper does not compare them, so
        /// passing the same handle twice is left to the control.
        /// </summary>
        public virtual void EntitySwap(long hEnt1, long hEnt2) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("EntitySwap", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.EntitySwap(hEnt1, hEnt2);
        }
        
        /// <summary>
        /// bTransp is an int here while ImageGetTransparent returns an sbyte, so code that reads
        /// the flag and writes it back must convert between the two types.
        /// </summary>
        public virtual void ImagePutTransparent(long hEnt, int bTransp) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("ImagePutTransparent", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ImagePutTransparent(hEnt, bTransp);
        }
        
        /// <summary>
        /// Returns the sbyte from the control unchanged, with no mapping to bool.
        /// </summary>
        public virtual sbyte ImageGetTransparent(long hEnt) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("ImageGetTransparent", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte retVal = this.ocx.ImageGetTransparent(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// colorRGB is forwarded as one int; ImageGetTColor returns the same int type, so a value
        /// read there can be passed straight back here without conversion.
        /// </summary>
        public virtual void ImagePutTColor(long hEnt, int colorRGB) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("ImagePutTColor", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ImagePutTColor(hEnt, colorRGB);
        }
        
        public virtual int ImageGetTColor(long hEnt) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("ImageGetTColor", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.ImageGetTColor(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// Both strings go to the control in one call; the two getters below each take only the
        /// handle and return one string apiece.
        /// </summary>
        public virtual void EntityPutParkData(long hEnt, string szPark, string szWay) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("EntityPutParkData", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.EntityPutParkData(hEnt, szPark, szWay);
        }
        
        /// <summary>
        /// The string is returned exactly as the control gives it; the wrapper does not turn a null
        /// result into an empty string, so callers handle both.
        /// </summary>
        public virtual string EntityGetParkName(long hEnt) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("EntityGetParkName", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string retVal = this.ocx.EntityGetParkName(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// Same pattern as EntityGetParkName, returning the control's string unchanged.
        /// </summary>
        public virtual string EntityGetWayName(long hEnt) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("EntityGetWayName", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string retVal = this.ocx.EntityGetWayName(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// Both ints are passed by reference, so the control can overwrite the caller's variables.
        /// Example: if pTipIndex holds 3 before the call, afterwards it holds whatever the control
        /// wrote, or still 3 if the control left it alone.
        /// </summary>
        public virtual void TipOfTheDay(uint hWnd, string szFileName, ref int pbShowOnStartup, ref int pTipIndex) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("TipOfTheDay", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.TipOfTheDay(hWnd, szFileName, ref pbShowOnStartup, ref pTipIndex);
        }
        
        /// <summary>
        /// Forwards the name and file path without checking either, and returns the control's long
        /// result unchanged.
        /// </summary>
        public virtual long AddLinetypeF(string szName, string szFileName) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("AddLinetypeF", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long retVal = this.ocx.AddLinetypeF(szName, szFileName);
            return retVal;
        }
        
        /// <summary>
        /// command is forwarded as an unchecked int, and data goes by reference, so the control may
        /// read it and also write a value back into the caller's variable.
        /// </summary>
        public virtual void SetCmdParam(int command, ref int data) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("SetCmdParam", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetCmdParam(command, ref data);
        }
        
        /// <summary>
        /// Same signature as SetCmdParam; the caller reads data after the call to see what the
        /// control left in it.
        /// </summary>
        public virtual void GetCmdParam(int command, ref int data) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("GetCmdParam", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GetCmdParam(command, ref data);
        }
        
        /// <summary>
        /// The three handles reach the control in the order given: page, destination drawing,
        /// destination page. Swapping any two still compiles because all three are long.
        /// </summary>
        public virtual sbyte PageCopy(long hPage, long hDestDwg, long hDestPage) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("PageCopy", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte retVal = this.ocx.PageCopy(hPage, hDestDwg, hDestPage);
            return retVal;
        }
        
        /// <summary>
        /// The file name goes through without any path check, and the control's sbyte result is
        /// returned unchanged.
        /// </summary>
        public virtual sbyte PageSave(long hPage, string szFileName) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("PageSave", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte retVal = this.ocx.PageSave(hPage, szFileName);
            return retVal;
        }
        
        /// <summary>
        /// The text and three double coordinates are forwarded as given; the long result is
        /// returned unchanged.
        /// </summary>
        public virtual long AddWText(string szText, double x, double y, double z) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("AddWText", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long retVal = this.ocx.AddWText(szText, x, y, z);
            return retVal;
        }
        
        /// <summary>
        /// Returns the control's double for the leader handle with no rounding or unit conversion.
        /// </summary>
        public virtual double LeaderGetTextH(long hEnt) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("LeaderGetTextH", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal = this.ocx.LeaderGetTextH(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// height is forwarded as a double with no range check, so zero or negative values reach
        /// the control as they are.
        /// </summary>
        public virtual void LeaderPutTextH(long hEnt, double height) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("LeaderPutTextH", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LeaderPutTextH(hEnt, height);
        }
        
        /// <summary>
        /// Arrow-size getter for a leader handle, returning the control's double unchanged.
        /// </summary>
        public virtual double LeaderGetArrSize(long hEnt) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("LeaderGetArrSize", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal = this.ocx.LeaderGetArrSize(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// size is forwarded without validation, like the height setter above.
        /// </summary>
        public virtual void LeaderPutArrSize(long hEnt, double size) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("LeaderPutArrSize", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LeaderPutArrSize(hEnt, size);
        }
        
        /// <summary>
        /// Takes no arguments, yet still performs the null guard, so it fails the same way as the
        /// handle-based calls when the control is absent.
        /// </summary>
        public virtual void AboutBox() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("AboutBox", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.AboutBox();
        }
        
        /// <summary>
        /// Parameterless like AboutBox; any result of the call inside the control is not returned
        /// here.
        /// </summary>
        public virtual void PlugInsDlg() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("PlugInsDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PlugInsDlg();
        }
        
        /// <summary>
        /// Unlike the Linetype getters below, this one takes no handle and returns a single double
        /// from the control.
        /// </summary>
        public virtual double GetLinetypeScale() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("GetLinetypeScale", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal = this.ocx.GetLinetypeScale();
            return retVal;
        }
        
        /// <summary>
        /// hLtype is a linetype handle, not an entity handle; both are long, so the compiler cannot
        /// catch one passed in place of the other.
        /// </summary>
        public virtual double LinetypeGetPatternLength(long hLtype) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("LinetypeGetPatternLength", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal = this.ocx.LinetypeGetPatternLength(hLtype);
            return retVal;
        }
        
        /// <summary>
        /// Same shape as LinetypeGetPatternLength, returning the control's double for the linetype
        /// handle.
        /// </summary>
        public virtual double LinetypeGetLinesLength(long hLtype) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("LinetypeGetLinesLength", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal = this.ocx.LinetypeGetLinesLength(hLtype);
            return retVal;
        }
        
        /// <summary>
        /// Returns int rather than the sbyte used by the other flag getters such as LineIsRay, so
        /// comparisons against its result use int.
        /// </summary>
        public virtual int LinetypeIsEmpty(long hLtype) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("LinetypeIsEmpty", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.LinetypeIsEmpty(hLtype);
            return retVal;
        }
        
        /// <summary>
        /// Takes no arguments and returns the control's long result; the Display methods below each
        /// take a long hDisp, and DisplayDelete takes one as its only argument.
        /// </summary>
        public virtual long DisplayCreate() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("DisplayCreate", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long retVal = this.ocx.DisplayCreate();
            return retVal;
        }
        
        /// <summary>
        /// Forwards hDisp without checking whether it was already passed here before.
        /// </summary>
        public virtual void DisplayDelete(long hDisp) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("DisplayDelete", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DisplayDelete(hDisp);
        }
        
        /// <summary>
        /// zcamera is the only value besides the handle and is forwarded as a double without
        /// checks.
        /// </summary>
        public virtual void DisplaySetProjectionTop(long hDisp, double zcamera) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("DisplaySetProjectionTop", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DisplaySetProjectionTop(hDisp, zcamera);
        }
        
        /// <summary>
        /// DisplayEraseLayers, DisplayErasePages and DisplayEraseLtypes each take only hDisp and
        /// return nothing.
        /// </summary>
        public virtual void DisplayEraseLayers(long hDisp) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("DisplayEraseLayers", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DisplayEraseLayers(hDisp);
        }
        
        public virtual void DisplayErasePages(long hDisp) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("DisplayErasePages", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DisplayErasePages(hDisp);
        }
        
        public virtual void DisplayEraseLtypes(long hDisp) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("DisplayEraseLtypes", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DisplayEraseLtypes(hDisp);
        }
        
        /// <summary>
        /// Seven arguments go to the control in this exact order; the four b-prefixed ints are not
        /// normalised, so a value of 2 reaches the control as 2. The int result is returned
        /// unchanged.
        /// </summary>
        public virtual int DisplayAddLayer(long hDisp, int idLayer, int color, int bOff, int bLocked, int bPrintable, int bMakeActive) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("DisplayAddLayer", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.DisplayAddLayer(hDisp, idLayer, color, bOff, bLocked, bPrintable, bMakeActive);
            return retVal;
        }
        
        /// <summary>
        /// width and height are uint, so a negative int needs an explicit cast; an unchecked cast
        /// of -1 arrives at the control as 4294967295.
        /// </summary>
        public virtual int DisplayAddPage(long hDisp, int idPage, string szName, uint width, uint height) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("DisplayAddPage", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.DisplayAddPage(hDisp, idPage, szName, width, height);
            return retVal;
        }
        
        /// <summary>
        /// Forwards hDisp and the int argument and returns the control's int result unchanged.
        /// </summary>
        public virtual int DisplaySetActivePage(long hDisp, int idLayer) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("DisplaySetActivePage", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.DisplaySetActivePage(hDisp, idLayer);
            return retVal;
        }
        
        /// <summary>
        /// lineWeight is a 16-bit short, so an int caller must narrow it, and only values from
        /// -32768 to 32767 can be passed. Nothing is returned.
        /// </summary>
        public virtual void DisplayAddEntry(long hDisp, int idPage, long handle, int color, short lineWeight, int bSelected) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("DisplayAddEntry", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DisplayAddEntry(hDisp, idPage, handle, color, lineWeight, bSelected);
        }
        
        /// <summary>
        /// ltData is a long, the same type that DisplayMakeLtypeData returns; the int result comes
        /// back unchanged.
        /// </summary>
        public virtual int DisplayAddLtype(long hDisp, int idLtype, long ltData) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("DisplayAddLtype", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.DisplayAddLtype(hDisp, idLtype, ltData);
            return retVal;
        }
        
        /// <summary>
        /// Takes a linetype handle and returns the control's long result as is.
        /// </summary>
        public virtual long DisplayMakeLtypeData(long hLtype) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("DisplayMakeLtypeData", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long retVal = this.ocx.DisplayMakeLtypeData(hLtype);
            return retVal;
        }
        
        /// <summary>
        /// Each call goes to the control at once; the wrapper keeps no vertex buffer, so the order
        /// of calls is the order the control receives the points.
        /// </summary>
        public virtual void DisplayVertex(long hDisp, double x, double y, double z) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("DisplayVertex", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DisplayVertex(hDisp, x, y, z);
        }
        
        /// <summary>
        /// Takes only hDisp, so any vertices it acts on were supplied by earlier DisplayVertex
        /// calls on the same handle.
        /// </summary>
        public virtual void DisplayAddLine(long hDisp) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("DisplayAddLine", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DisplayAddLine(hDisp);
        }
        
        /// <summary>
        /// The int result is returned unchanged, like the other Display setters that return a
        /// value.
        /// </summary>
        public virtual int DisplaySetActiveColor(long hDisp, int color) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("DisplaySetActiveColor", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.DisplaySetActiveColor(hDisp, color);
            return retVal;
        }
        
        /// <summary>
        /// Takes only hDisp and returns nothing.
        /// </summary>
        public virtual void DisplayUpdateExtents(long hDisp) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("DisplayUpdateExtents", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DisplayUpdateExtents(hDisp);
        }
        
        /// <summary>
        /// Unlike its neighbours, this takes no display handle, only the int size.
        /// </summary>
        public virtual void DisplaySetMinCharSize(int sz) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("DisplaySetMinCharSize", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DisplaySetMinCharSize(sz);
        }
        
        /// <summary>
        /// hDC is a uint and the four doubles are forwarded in the order x, y, width, height; none
        /// are checked, so zero or negative sizes reach the control.
        /// </summary>
        public virtual void DisplayDrawDispList(long hDisp, uint hDC, double x, double y, double width, double height) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("DisplayDrawDispList", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DisplayDrawDispList(hDisp, hDC, x, y, width, height);
        }
        
        /// <summary>
        /// Takes no display handle; both ints are forwarded and the control's int result is
        /// returned unchanged.
        /// </summary>
        public virtual int DisplaySetColor(int iColor, int colorRGB) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("DisplaySetColor", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.DisplaySetColor(iColor, colorRGB);
            return retVal;
        }
        
        /// <summary>
        /// Pairs a display handle with a uint device-context value and returns nothing.
        /// </summary>
        public virtual void DisplaySetDrawDC(long hDisp, uint hDC) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("DisplaySetDrawDC", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DisplaySetDrawDC(hDisp, hDC);
        }
        
        /// <summary>
        /// The WText setters take int flags and the matching getters return int, so values
        /// round-trip without type conversion, unlike the image transparency pair.
        /// </summary>
        public virtual void WTextPutUnderline(long hEnt, int bUnderline) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("WTextPutUnderline", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.WTextPutUnderline(hEnt, bUnderline);
        }
        
        /// <summary>
        /// Returns the control's int for the text handle unchanged.
        /// </summary>
        public virtual int WTextGetUnderline(long hEnt) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("WTextGetUnderline", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.WTextGetUnderline(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// Same shape as WTextPutUnderline.
        /// </summary>
        public virtual void WTextPutStrikeout(long hEnt, int bStrikeout) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("WTextPutStrikeout", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.WTextPutStrikeout(hEnt, bStrikeout);
        }
        
        /// <summary>
        /// Same shape as WTextGetUnderline.
        /// </summary>
        public virtual int WTextGetStrikeout(long hEnt) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("WTextGetStrikeout", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.WTextGetStrikeout(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// Same shape as WTextPutUnderline.
        /// </summary>
        public virtual void WTextPutItalic(long hEnt, int bItalic) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("WTextPutItalic", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.WTextPutItalic(hEnt, bItalic);
        }
        
        /// <summary>
        /// Same shape as WTextGetUnderline.
        /// </summary>
        public virtual int WTextGetItalic(long hEnt) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("WTextGetItalic", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.WTextGetItalic(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// align is forwarded as a raw int; the wrapper defines no named values for it.
        /// </summary>
        public virtual void WTextPutAlign(long hEnt, int align) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("WTextPutAlign", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.WTextPutAlign(hEnt, align);
        }
        
        public virtual int WTextGetAlign(long hEnt) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("WTextGetAlign", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.WTextGetAlign(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// height is forwarded as a double without checks.
        /// </summary>
        public virtual void WTextPutHeight(long hEnt, double height) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("WTextPutHeight", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.WTextPutHeight(hEnt, height);
        }
        
        public virtual double WTextGetHeight(long hEnt) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("WTextGetHeight", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal = this.ocx.WTextGetHeight(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// angle is forwarded as a double; the wrapper applies no unit conversion or normalisation.
        /// </summary>
        public virtual void WTextPutAngle(long hEnt, double angle) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("WTextPutAngle", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.WTextPutAngle(hEnt, angle);
        }
        
        public virtual double WTextGetAngle(long hEnt) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("WTextGetAngle", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal = this.ocx.WTextGetAngle(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// The string is forwarded as given, including null or empty.
        /// </summary>
        public virtual void WTextPutText(long hEnt, string szText) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("WTextPutText", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.WTextPutText(hEnt, szText);
        }
        
        /// <summary>
        /// Returns the control's string unchanged, like EntityGetParkName.
        /// </summary>
        public virtual string WTextGetText(long hEnt) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("WTextGetText", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string retVal = this.ocx.WTextGetText(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// Returns a uint, so the result cannot be negative and needs a cast to compare against an
        /// int length.
        /// </summary>
        public virtual uint WTextGetLen(long hEnt) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("WTextGetLen", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            uint retVal = this.ocx.WTextGetLen(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// The three coordinates are forwarded as doubles in x, y, z order.
        /// </summary>
        public virtual void WTextPutPoint(long hEnt, double x, double y, double z) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("WTextPutPoint", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.WTextPutPoint(hEnt, x, y, z);
        }
        
        /// <summary>
        /// The three doubles are passed by reference and filled in by the control. Example: with x,
        /// y and z set to 0 before the call, afterwards they hold the coordinates the control
        /// wrote.
        /// </summary>
        public virtual void WTextGetPoint(long hEnt, ref double pX, ref double pY, ref double pZ) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("WTextGetPoint", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.WTextGetPoint(hEnt, ref pX, ref pY, ref pZ);
        }
        
        /// <summary>
        /// The setter takes a uint while WTextGetStyleID returns an int, so reading an ID and
        /// writing it back needs a cast; a value such as 3000000000 fits a uint but not an int.
        /// </summary>
        public virtual void WTextPutStyleID(long hEnt, uint iD) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("WTextPutStyleID", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.WTextPutStyleID(hEnt, iD);
        }
        
        /// <summary>
        /// Returns the control's int unchanged; see WTextPutStyleID for the type mismatch on round
        /// trips.
        /// </summary>
        public virtual int WTextGetStyleID(long hEnt) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("WTextGetStyleID", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.WTextGetStyleID(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// Eleven positional arguments go through in this order; several neighbouring doubles and
        /// ints share a type, so swapping h and rotAngle or two flags still compiles.
        /// </summary>
        public virtual long AddWText2(long hDwg, string szText, double x, double y, double z, int align, double h, double rotAngle, int bItalic, int bUnderline, int bStrikeout) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("AddWText2", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long retVal = this.ocx.AddWText2(hDwg, szText, x, y, z, align, h, rotAngle, bItalic, bUnderline, bStrikeout);
            return retVal;
        }
        
        /// <summary>
        /// The three style flags here are sbyte, unlike the int flags of the WText and TStyle
        /// setters, and the sbyte result is returned unchanged.
        /// </summary>
        public virtual sbyte SaveTTF2VCF(string szFontName, sbyte bBold, sbyte bItalic, sbyte bUnderline, string szFileName) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("SaveTTF2VCF", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            sbyte retVal = this.ocx.SaveTTF2VCF(szFontName, bBold, bItalic, bUnderline, szFileName);
            return retVal;
        }
        
        /// <summary>
        /// Forwards the style handle and the string as given.
        /// </summary>
        public virtual void TStylePutTTFName(long hTStyle, string tTFName) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("TStylePutTTFName", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.TStylePutTTFName(hTStyle, tTFName);
        }
        
        /// <summary>
        /// The TStyle getters return int and the setters take int, so flags round-trip without
        /// conversion.
        /// </summary>
        public virtual int TStyleGetBold(long hTStyle) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("TStyleGetBold", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.TStyleGetBold(hTStyle);
            return retVal;
        }
        
        /// <summary>
        /// bBold is forwarded as a raw int with no normalisation.
        /// </summary>
        public virtual void TStylePutBold(long hTStyle, int bBold) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("TStylePutBold", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.TStylePutBold(hTStyle, bBold);
        }
        
        /// <summary>
        /// Same shape as TStyleGetBold.
        /// </summary>
        public virtual int TStyleGetItalic(long hTStyle) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("TStyleGetItalic", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.TStyleGetItalic(hTStyle);
            return retVal;
        }
        
        /// <summary>
        /// Same shape as TStylePutBold.
        /// </summary>
        public virtual void TStylePutItalic(long hTStyle, int bItalic) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("TStylePutItalic", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.TStylePutItalic(hTStyle, bItalic);
        }
        
        /// <summary>
        /// Same shape as TStyleGetBold.
        /// </summary>
        public virtual int TStyleGetUnderline(long hTStyle) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("TStyleGetUnderline", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.TStyleGetUnderline(hTStyle);
            return retVal;
        }
        
        /// <summary>
        /// Same shape as TStylePutBold.
        /// </summary>
        public virtual void TStylePutUnderline(long hTStyle, int bUnderline) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("TStylePutUnderline", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.TStylePutUnderline(hTStyle, bUnderline);
        }
        
        /// <summary>
        /// Forwards menuId as an int and returns nothing.
        /// </summary>
        public virtual void MenuDestroy(int menuId) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("MenuDestroy", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.MenuDestroy(menuId);
        }
        
        /// <summary>
        /// Forwards param and returns the control's int result exactly as received.
        /// </summary>
        public virtual int GetParamDouble(int param) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("GetParamDouble", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.GetParamDouble(param);
            return retVal;
        }
        
        /// <summary>
        /// Both ints are forwarded, and the int result is returned unchanged.
        /// </summary>
        public virtual int SetParamDouble(int param, int value) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("SetParamDouble", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.SetParamDouble(param, value);
            return retVal;
        }
        
        /// <summary>
        /// The coordinates go through as doubles in x, y, z order.
        /// </summary>
        public virtual void LeaderPutTextPoint(long hEnt, double x, double y, double z) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("LeaderPutTextPoint", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LeaderPutTextPoint(hEnt, x, y, z);
        }
        
        /// <summary>
        /// Like WTextGetPoint, the three ref doubles are overwritten with the values the control
        /// writes.
        /// </summary>
        public virtual void LeaderGetTextPoint(long hEnt, ref double pX, ref double pY, ref double pZ) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("LeaderGetTextPoint", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LeaderGetTextPoint(hEnt, ref pX, ref pY, ref pZ);
        }
        
        /// <summary>
        /// Returns the control's double for the leader handle unchanged.
        /// </summary>
        public virtual double LeaderGetTextAngle(long hEnt) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("LeaderGetTextAngle", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal = this.ocx.LeaderGetTextAngle(hEnt);
            return retVal;
        }
        
        /// <summary>
        /// Takes no arguments and returns nothing; the guard still throws if the control is absent.
        /// </summary>
        public virtual void LoadFontList() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("LoadFontList", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LoadFontList();
        }
        
        /// <summary>
        /// Returns an int for the leader handle unchanged, matching the int type that
        /// WTextGetStyleID uses.
        /// </summary>
        public virtual int LeaderGetDimStyleID(long hEnt) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("LeaderGetDimStyleID", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.LeaderGetDimStyleID(hEnt);
            return retVal;
        }
    }
}

/*
 * Forwards drawing commands from .NET code to a hosted ActiveX control. The commands cover
 * inserted-block grid settings, image entities, the selection, point styles, multiline styles and
 * entity attributes. Every method here does two things in order. First it checks the ocx field and
 * throws AxHost.InvalidActiveXStateException, naming itself and the MethodInvoke kind, when ocx is
 * null. Otherwise it passes its arguments unchanged to the same-named member of ocx and returns
 * that member's result, if there is one. Objects are exchanged as long handles or int IDs that one
 * call returns and later calls take back, and the wrapper itself keeps no copy of them.
 */
namespace AxVECAD_OCXLibx64
{


public partial class AxVecad : System.Windows.Forms.AxHost
{
    /// <summary>
    /// Every wrapper is public virtual, so a subclass can override any single call, for example to
    /// log or check arguments before the base call forwards them. This one hands hEnt and rotAngle
    /// to the control exactly as given. No unit conversion or range check happens here, so the
    /// angle must already be in whatever form the control's own InsBlockPutAngle accepts.
    /// </summary>
    public virtual void InsBlockPutAngle(long hEnt, double rotAngle)
    {
        // This null guard is repeated in every method of the class. Without it, the following
        // this.ocx call would fail with a NullReferenceException that says nothing about which
        // call failed. With it, calling any wrapper while ocx is null raises
        // InvalidActiveXStateException carrying the method name, for example "InsBlockPutAngle",
        // and ActiveXInvokeKind.MethodInvoke.
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsBlockPutAngle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        this.ocx.InsBlockPutAngle(hEnt, rotAngle);
    }

    /// <summary>
    /// The row count, column count, row distance and column distance of an inserted block are each
    /// set through their own wrapper. Setting a whole grid on one hEnt therefore takes four
    /// separate forwards to the control. Nothing here checks that the four values agree with each
    /// other, or that numRows is positive.
    /// </summary>
    public virtual void InsBlockPutNumRows(long hEnt, int numRows)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsBlockPutNumRows", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        this.ocx.InsBlockPutNumRows(hEnt, numRows);
    }

    /// <summary>
    /// The column count goes to the control as an int, with no lower bound enforced in this
    /// wrapper. A zero or negative numCols reaches the control unchanged, and any rejection of it
    /// would come from the control itself.
    /// </summary>
    public virtual void InsBlockPutNumCols(long hEnt, int numCols)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsBlockPutNumCols", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        this.ocx.InsBlockPutNumCols(hEnt, numCols);
    }

    /// <summary>
    /// The distance is forwarded as a double without any scaling. Its units are those of the
    /// drawing held by the control, not anything defined in this class.
    /// </summary>
    public virtual void InsBlockPutRowDist(long hEnt, double dist)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsBlockPutRowDist", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        this.ocx.InsBlockPutRowDist(hEnt, dist);
    }

    public virtual void InsBlockPutColDist(long hEnt, double dist)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsBlockPutColDist", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        this.ocx.InsBlockPutColDist(hEnt, dist);
    }
    
    /// <summary>
    /// Passes the file name, the insertion point (x, y, z) and a single scale value to the control,
    /// then returns the control's long result unchanged. The Image* getters and setters below all
    /// take a long hEnt. The file name is not checked for existence or format here, so a bad path
    /// is handled, or not, by the control.
    /// </summary>
    public virtual long AddImage(string fileName, double x, double y, double z, double scale)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddImage", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        long ret = this.ocx.AddImage(fileName, x, y, z, scale);
        return ret;
    }
    
    /// <summary>
    /// Returns the string that the control reports for hEnt without copying or trimming it. Whether
    /// an unknown handle yields an empty string, null or an error depends on the control, not on
    /// this wrapper.
    /// </summary>
    public virtual string ImageGetFile(long hEnt)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ImageGetFile", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        string ret = this.ocx.ImageGetFile(hEnt);
        return ret;
    }
    
    /// <summary>
    /// The X, Y and Z getters each make one round trip to the control. Reading a full position
    /// through them takes three calls, and the coordinates come from three separate reads.
    /// </summary>
    public virtual double ImageGetX(long hEnt)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ImageGetX", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        // The explicit cast fixes the wrapper's return type at double, whatever numeric type the
        // interop member is declared with. The same cast appears on every double-returning wrapper
        // in this class.
        double ret = ((double)(this.ocx.ImageGetX(hEnt)));
        return ret;
    }
    
    public virtual double ImageGetY(long hEnt)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ImageGetY", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        double ret = ((double)(this.ocx.ImageGetY(hEnt)));
        return ret;
    }
    
    public virtual double ImageGetZ(long hEnt)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ImageGetZ", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        double ret = ((double)(this.ocx.ImageGetZ(hEnt)));
        return ret;
    }
    
    public virtual void ImageGetPoint(long hEnt, double pX, double pY, double pZ)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ImageGetPoint", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        this.ocx.ImageGetPoint(hEnt, pX, pY, pZ);
    }
    
    /// <summary>
    /// There are three scale readers for an image: one overall value here, plus per-axis values
    /// from ImageGetScaleX and ImageGetScaleY. How the single value relates to the two axis values
    /// is decided inside the control. This wrapper only relays whichever one is asked for.
    /// </summary>
    public virtual double ImageGetScale(long hEnt)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ImageGetScale", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        double ret = ((double)(this.ocx.ImageGetScale(hEnt)));
        return ret;
    }
    
    /// <summary>
    /// This reads the X-axis scale on its own. Pair it with ImageGetScaleY when a non-uniform scale
    /// matters, because the single ImageGetScale result may not describe both axes.
    /// </summary>
    public virtual double ImageGetScaleX(long hEnt)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ImageGetScaleX", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        double ret = ((double)(this.ocx.ImageGetScaleX(hEnt)));
        return ret;
    }
    
    public virtual double ImageGetScaleY(long hEnt)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ImageGetScaleY", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        double ret = ((double)(this.ocx.ImageGetScaleY(hEnt)));
        return ret;
    }
    
    /// <summary>
    /// Changes only the file reference of an existing image handle. Position and scale are left to
    /// their own setters, so no single call in this class replaces the file and the placement
    /// together.
    /// </summary>
    public virtual void ImagePutFile(long hEnt, string fileName)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ImagePutFile", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        this.ocx.ImagePutFile(hEnt, fileName);
    }
    
    /// <summary>
    /// The X, Y and Z setters each change one coordinate per forward. Moving an image by coordinate
    /// therefore takes up to three calls, while ImagePutPoint below sends all three in one.
    /// </summary>
    public virtual void ImagePutX(long hEnt, double x)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ImagePutX", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        this.ocx.ImagePutX(hEnt, x);
    }
    
    public virtual void ImagePutY(long hEnt, double y)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ImagePutY", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        this.ocx.ImagePutY(hEnt, y);
    }
    
    public virtual void ImagePutZ(long hEnt, double z)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ImagePutZ", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        this.ocx.ImagePutZ(hEnt, z);
    }
    
    /// <summary>
    /// Sends x, y and z in a single forward instead of three separate ImagePutX, ImagePutY and
    /// ImagePutZ calls. Use it when the coordinates should reach the control together.
    /// </summary>
    public virtual void ImagePutPoint(long hEnt, double x, double y, double z)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ImagePutPoint", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        this.ocx.ImagePutPoint(hEnt, x, y, z);
    }
    
    /// <summary>
    /// Forwards one scale value for the image. Whether this overrides earlier ImagePutScaleX or
    /// ImagePutScaleY values is determined by the control, so the order of scale setter calls can
    /// matter to the result.
    /// </summary>
    public virtual void ImagePutScale(long hEnt, double scale)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ImagePutScale", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        this.ocx.ImagePutScale(hEnt, scale);
    }
    
    /// <summary>
    /// Per-axis scale setter, forwarded as a plain double. A zero or negative scaleX is not
    /// rejected here.
    /// </summary>
    public virtual void ImagePutScaleX(long hEnt, double scaleX)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ImagePutScaleX", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        this.ocx.ImagePutScaleX(hEnt, scaleX);
    }
    
    public virtual void ImagePutScaleY(long hEnt, double scaleY)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ImagePutScaleY", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        this.ocx.ImagePutScaleY(hEnt, scaleY);
    }
    
    /// <summary>
    /// Takes no arguments, so its effect depends only on state kept inside the control. Selection
    /// wrappers such as SelectEntity and SelectByLayer change that same control-side state.
    /// </summary>
    public virtual void SelClear()
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SelClear", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        this.ocx.SelClear();
    }
    
    /// <summary>
    /// bSelect is an int rather than a bool, matching the control's signature, and it is passed
    /// through without conversion. A caller holding a bool must turn it into the numeric flag
    /// itself.
    /// </summary>
    public virtual void SelectEntity(long hEnt, int bSelect)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SelectEntity", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        this.ocx.SelectEntity(hEnt, bSelect);
    }
    
    /// <summary>
    /// Returns the control's int result as is. This wrapper gives the number no meaning of its own,
    /// so callers must interpret it according to the control's conventions.
    /// </summary>
    public virtual int SelectByLayer(int bSelect)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SelectByLayer", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        int ret = this.ocx.SelectByLayer(bSelect);
        return ret;
    }
    
    /// <summary>
    /// Reports a count held by the control at the moment of the call. Selection calls made
    /// afterwards can change it, so an earlier result should not be reused as a loop bound after
    /// the selection changes.
    /// </summary>
    public virtual int SelCount()
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SelCount", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        int ret = this.ocx.SelCount();
        return ret;
    }
    
    /// <summary>
    /// SelGetFirstPtr and SelGetNextPtr form a cursor. The long returned by one call is passed back
    /// as ptr to get the following one, and GetEntityByPtr turns such a value into an entity
    /// handle. The wrapper stores no position of its own, so the whole iteration state is the value
    /// the caller holds. How the end of the sequence is signalled is defined by the control.
    /// </summary>
    public virtual long SelGetFirstPtr()
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SelGetFirstPtr", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        long ret = this.ocx.SelGetFirstPtr();
        return ret;
    }
    
    /// <summary>
    /// Forwards ptr exactly as given. Passing a value that did not come from SelGetFirstPtr or an
    /// earlier SelGetNextPtr breaks the cursor chain, and nothing here detects that.
    /// </summary>
    public virtual long SelGetNextPtr(long ptr)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SelGetNextPtr", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        long ret = this.ocx.SelGetNextPtr(ptr);
        return ret;
    }
    
    /// <summary>
    /// Has no arguments, so what it acts on comes from state held in the control, such as the
    /// selection built by SelectEntity or SelectByLayer. Calls that change that state before this
    /// one change its effect.
    /// </summary>
    public virtual void SelErase()
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SelErase", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        this.ocx.SelErase();
    }
    
    /// <summary>
    /// Like SelErase, this takes no input and relies on control-side state. The order of calls
    /// relative to the selection wrappers determines what it operates on.
    /// </summary>
    public virtual void SelCopy()
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SelCopy", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        this.ocx.SelCopy();
    }
    
    /// <summary>
    /// Returns the control's int result for the delete request unchanged. Whether a nonzero value
    /// means success is not decided here. A handle used after a successful delete is not
    /// invalidated by this class.
    /// </summary>
    public virtual int DeletePntStyle(long hPntStyle)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DeletePntStyle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        int ret = this.ocx.DeletePntStyle(hPntStyle);
        return ret;
    }
    
    /// <summary>
    /// Counts point styles as the control reports them at the moment of the call. Adding or
    /// deleting styles afterwards changes the number.
    /// </summary>
    public virtual int CountPntStyles()
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CountPntStyles", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        int ret = this.ocx.CountPntStyles();
        return ret;
    }
    
    /// <summary>
    /// Returns a long handle for the control's current point style. That handle can be passed to
    /// the PntStyleGet and PntStylePut methods below.
    /// </summary>
    public virtual long GetCurPntStyle()
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCurPntStyle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        long ret = this.ocx.GetCurPntStyle();
        return ret;
    }
    
    /// <summary>
    /// Returns a long instead of void. The wrapper passes it through untouched, so any meaning it
    /// has, such as which style was current before, comes only from the control.
    /// </summary>
    public virtual long SetCurPntStyle(long hPntStyle)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCurPntStyle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        long ret = this.ocx.SetCurPntStyle(hPntStyle);
        return ret;
    }
    
    /// <summary>
    /// There are three ways to choose the current point style: by long handle, by int ID or by
    /// string name. Each is a separate forward, and each returns the control's long result
    /// unchanged.
    /// </summary>
    public virtual long SetCurPntStyleByID(int idPntStyle)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCurPntStyleByID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        long ret = this.ocx.SetCurPntStyleByID(idPntStyle);
        return ret;
    }
    
    /// <summary>
    /// The name goes to the control exactly as given, with no trimming or case folding. Any
    /// matching rule, including case sensitivity, is the control's.
    /// </summary>
    public virtual long SetCurPntStyleByName(string pntStyleName)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCurPntStyleByName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        long ret = this.ocx.SetCurPntStyleByName(pntStyleName);
        return ret;
    }
    
    /// <summary>
    /// GetFirstPntStyle and GetNextPntStyle enumerate point styles the same way the selection
    /// cursor works. Each returned handle is fed back into GetNextPntStyle, and no iteration state
    /// is kept in this class.
    /// </summary>
    public virtual long GetFirstPntStyle()
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetFirstPntStyle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        long ret = this.ocx.GetFirstPntStyle();
        return ret;
    }
    
    public virtual long GetNextPntStyle(long hPntStyle)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetNextPntStyle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        long ret = this.ocx.GetNextPntStyle(hPntStyle);
        return ret;
    }
    
    /// <summary>
    /// IDs are ints and handles are longs. GetPntStyleByID and GetPntStyleByName turn an ID or a
    /// name into a handle, and PntStyleGetID and PntStyleGetName go back the other way. Mixing the
    /// two kinds of value up compiles only where an int widens to long, so an ID passed as
    /// hPntStyle is accepted by the compiler but reaches the control as a wrong handle.
    /// </summary>
    public virtual long GetPntStyleByID(int idPntStyle)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetPntStyleByID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        long ret = this.ocx.GetPntStyleByID(idPntStyle);
        return ret;
    }
    
    public virtual long GetPntStyleByName(string pntStyleName)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetPntStyleByName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        long ret = this.ocx.GetPntStyleByName(pntStyleName);
        return ret;
    }
    
    /// <summary>
    /// Converts a point-style handle back to its int ID. The ID, not the handle, is the form other
    /// calls here take when they refer to a style by number.
    /// </summary>
    public virtual int PntStyleGetID(long hPntStyle)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PntStyleGetID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        int ret = this.ocx.PntStyleGetID(hPntStyle);
        return ret;
    }
    
    public virtual string PntStyleGetName(long hPntStyle)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PntStyleGetName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        string ret = this.ocx.PntStyleGetName(hPntStyle);
        return ret;
    }
    
    /// <summary>
    /// Renames the style behind hPntStyle. No duplicate-name check happens here, so a clash with
    /// another style is left to the control.
    /// </summary>
    public virtual void PntStylePutName(long hPntStyle, string name)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PntStylePutName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        this.ocx.PntStylePutName(hPntStyle, name);
    }
    
    /// <summary>
    /// The block is referred to by an int ID, not a long handle. This is unlike the point style
    /// itself, which is addressed by hPntStyle.
    /// </summary>
    public virtual int PntStyleGetBlockID(long hPntStyle)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PntStyleGetBlockID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        int ret = this.ocx.PntStyleGetBlockID(hPntStyle);
        return ret;
    }
    
    /// <summary>
    /// idBlock is forwarded without checking that such a block exists. An unknown ID reaches the
    /// control unchanged.
    /// </summary>
    public virtual void PntStylePutBlockID(long hPntStyle, int idBlock)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PntStylePutBlockID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        this.ocx.PntStylePutBlockID(hPntStyle, idBlock);
    }
    
    public virtual double PntStyleGetBlockScale(long hPntStyle)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PntStyleGetBlockScale", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        double ret = ((double)(this.ocx.PntStyleGetBlockScale(hPntStyle)));
        return ret;
    }
    
    /// <summary>
    /// The scale is applied to the style's block as the control defines it. Zero or negative values
    /// are not filtered out here.
    /// </summary>
    public virtual void PntStylePutBlockScale(long hPntStyle, double scale)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PntStylePutBlockScale", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        this.ocx.PntStylePutBlockScale(hPntStyle, scale);
    }
    
    public virtual string PntStyleGetFont(long hPntStyle)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PntStyleGetFont", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        string ret = this.ocx.PntStyleGetFont(hPntStyle);
        return ret;
    }
    
    /// <summary>
    /// The font name is passed as a plain string. Whether an unknown font is substituted or
    /// rejected depends on the control.
    /// </summary>
    public virtual void PntStylePutFont(long hPntStyle, string fontName)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PntStylePutFont", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        this.ocx.PntStylePutFont(hPntStyle, fontName);
    }
    
    public virtual double PntStyleGetTextHeight(long hPntStyle)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PntStyleGetTextHeight", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        double ret = ((double)(this.ocx.PntStyleGetTextHeight(hPntStyle)));
        return ret;
    }
    
    /// <summary>
    /// Text height and text width for a point style are separate settings, each with its own getter
    /// and setter. Changing one does not update the other through this class.
    /// </summary>
    public virtual void PntStylePutTextHeight(long hPntStyle, double height)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PntStylePutTextHeight", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        this.ocx.PntStylePutTextHeight(hPntStyle, height);
    }
    
    public virtual double PntStyleGetTextWidth(long hPntStyle)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PntStyleGetTextWidth", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        double ret = ((double)(this.ocx.PntStyleGetTextWidth(hPntStyle)));
        return ret;
    }
    
    public virtual void PntStylePutTextWidth(long hPntStyle, double width)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PntStylePutTextWidth", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        this.ocx.PntStylePutTextWidth(hPntStyle, width);
    }
    
    /// <summary>
    /// The draw mode is an int whose values are defined by the control. This wrapper neither maps
    /// it to an enum nor checks its range.
    /// </summary>
    public virtual int PntStyleGetDrawMode(long hPntStyle)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PntStyleGetDrawMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        int ret = this.ocx.PntStyleGetDrawMode(hPntStyle);
        return ret;
    }
    
    public virtual void PntStylePutDrawMode(long hPntStyle, int mode)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PntStylePutDrawMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        this.ocx.PntStylePutDrawMode(hPntStyle, mode);
    }
    
    /// <summary>
    /// bSnap and bFixed are int flags, like bSelect, forwarded without turning bool values into
    /// numbers. The getters return the control's int unchanged.
    /// </summary>
    public virtual int PntStyleGetSnap(long hPntStyle)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PntStyleGetSnap", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        int ret = this.ocx.PntStyleGetSnap(hPntStyle);
        return ret;
    }
    
    public virtual void PntStylePutSnap(long hPntStyle, int bSnap)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PntStylePutSnap", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        this.ocx.PntStylePutSnap(hPntStyle, bSnap);
    }
    
    public virtual int PntStyleGetFixed(long hPntStyle)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PntStyleGetFixed", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        int ret = this.ocx.PntStyleGetFixed(hPntStyle);
        return ret;
    }
    
    public virtual void PntStylePutFixed(long hPntStyle, int bFixed)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PntStylePutFixed", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        this.ocx.PntStylePutFixed(hPntStyle, bFixed);
    }
    
    /// <summary>
    /// Multiline styles mirror the point-style family: a long handle, an int ID and a string name
    /// for each style. The same Count, GetCur, SetCur, First/Next and ByID/ByName calls apply. This
    /// call returns the control's long result for the new name, which is the form the MlineStyle
    /// methods take as hMStyle.
    /// </summary>
    public virtual long AddMlineStyle(string name)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddMlineStyle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        long ret = this.ocx.AddMlineStyle(name);
        return ret;
    }
    
    /// <summary>
    /// Returns the control's int result unchanged. As with DeletePntStyle, handles held elsewhere
    /// are not cleared by this class.
    /// </summary>
    public virtual int DeleteMlineStyle(long hMStyle)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DeleteMlineStyle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        int ret = this.ocx.DeleteMlineStyle(hMStyle);
        return ret;
    }
    
    public virtual int CountMlineStyles()
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CountMlineStyles", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        int ret = this.ocx.CountMlineStyles();
        return ret;
    }
    
    public virtual long GetCurMlineStyle()
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCurMlineStyle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        long ret = this.ocx.GetCurMlineStyle();
        return ret;
    }
    
    /// <summary>
    /// Returns a long from the control, passed through without interpretation, the same as
    /// SetCurPntStyle.
    /// </summary>
    public virtual long SetCurMlineStyle(long hMStyle)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCurMlineStyle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        long ret = this.ocx.SetCurMlineStyle(hMStyle);
        return ret;
    }
    
    public virtual long SetCurMlineStyleByID(int idMStyle)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCurMlineStyleByID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        long ret = this.ocx.SetCurMlineStyleByID(idMStyle);
        return ret;
    }
    
    public virtual long SetCurMlineStyleByName(string mStyleName)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCurMlineStyleByName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        long ret = this.ocx.SetCurMlineStyleByName(mStyleName);
        return ret;
    }
    
    public virtual long GetFirstMlineStyle()
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetFirstMlineStyle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        long ret = this.ocx.GetFirstMlineStyle();
        return ret;
    }
    
    /// <summary>
    /// Each handle returned by GetFirstMlineStyle or a previous GetNextMlineStyle is fed back in
    /// here. The wrapper keeps no cursor of its own.
    /// </summary>
    public virtual long GetNextMlineStyle(long hMStyle)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetNextMlineStyle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        long ret = this.ocx.GetNextMlineStyle(hMStyle);
        return ret;
    }
    
    public virtual long GetMlineStyleByID(int idMStyle)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetMlineStyleByID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        long ret = this.ocx.GetMlineStyleByID(idMStyle);
        return ret;
    }
    
    public virtual long GetMlineStyleByName(string mStyleName)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetMlineStyleByName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        long ret = this.ocx.GetMlineStyleByName(mStyleName);
        return ret;
    }
    
    public virtual int MlineStyleGetID(long hMStyle)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MlineStyleGetID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        int ret = this.ocx.MlineStyleGetID(hMStyle);
        return ret;
    }
    
    public virtual string MlineStyleGetName(long hMStyle)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MlineStyleGetName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        string ret = this.ocx.MlineStyleGetName(hMStyle);
        return ret;
    }
    
    public virtual void MlineStylePutName(long hMStyle, string name)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MlineStylePutName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        this.ocx.MlineStylePutName(hMStyle, name);
    }
    
    public virtual int MlineStyleGetDrawMode(long hMStyle)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MlineStyleGetDrawMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        int ret = this.ocx.MlineStyleGetDrawMode(hMStyle);
        return ret;
    }
    
    public virtual void MlineStylePutDrawMode(long hMStyle, int mode)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MlineStylePutDrawMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        this.ocx.MlineStylePutDrawMode(hMStyle, mode);
    }
    
    /// <summary>
    /// Reports how many lines the style holds. The per-line getters and setters below take an iLine
    /// index that this class never checks against this count.
    /// </summary>
    public virtual int MlineStyleGetNumLines(long hMStyle)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MlineStyleGetNumLines", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        int ret = this.ocx.MlineStyleGetNumLines(hMStyle);
        return ret;
    }
    
    /// <summary>
    /// Changes the line count of a style. Per-line settings already made through iLine are not
    /// adjusted here, so what happens to lines beyond a reduced count is up to the control.
    /// </summary>
    public virtual void MlineStylePutNumLines(long hMStyle, int nLines)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MlineStylePutNumLines", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        this.ocx.MlineStylePutNumLines(hMStyle, nLines);
    }
    
    /// <summary>
    /// iLine picks one line inside the style and is forwarded without a bounds check. With a style
    /// of three lines, an iLine of 5 still reaches the control unchanged. The color comes back as
    /// the control's raw int.
    /// </summary>
    public virtual int MlineStyleGetColor(long hMStyle, int iLine)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MlineStyleGetColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        int ret = this.ocx.MlineStyleGetColor(hMStyle, iLine);
        return ret;
    }
    
    /// <summary>
    /// Sets one line's color as an int in the control's own color encoding. No conversion from
    /// System.Drawing.Color is done here.
    /// </summary>
    public virtual void MlineStylePutColor(long hMStyle, int iLine, int color)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MlineStylePutColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        this.ocx.MlineStylePutColor(hMStyle, iLine, color);
    }
    
    /// <summary>
    /// The linetype is referred to by int ID, per line. An ID from EntityGetLinetypeID has the same
    /// int form, so the two can be used together.
    /// </summary>
    public virtual int MlineStyleGetLtypeID(long hMStyle, int iLine)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MlineStyleGetLtypeID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        int ret = this.ocx.MlineStyleGetLtypeID(hMStyle, iLine);
        return ret;
    }
    
    public virtual void MlineStylePutLtypeID(long hMStyle, int iLine, int idLtype)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MlineStylePutLtypeID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        this.ocx.MlineStylePutLtypeID(hMStyle, iLine, idLtype);
    }
    
    /// <summary>
    /// The offset is returned as a double for one line of the style. Its sign convention and units
    /// are the control's.
    /// </summary>
    public virtual double MlineStyleGetOffset(long hMStyle, int iLine)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MlineStyleGetOffset", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        double ret = ((double)(this.ocx.MlineStyleGetOffset(hMStyle, iLine)));
        return ret;
    }
    
    /// <summary>
    /// Sets one line's offset. Like the other per-line setters, it does no check on iLine, and it
    /// does not reorder the lines by offset.
    /// </summary>
    public virtual void MlineStylePutOffset(long hMStyle, int iLine, double offset)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MlineStylePutOffset", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        this.ocx.MlineStylePutOffset(hMStyle, iLine, offset);
    }
    
    /// <summary>
    /// Turns a value from the SelGetFirstPtr or SelGetNextPtr cursor into an entity handle. Entity
    /// methods such as EntityGetLayerID take that handle, not the raw ptr.
    /// </summary>
    public virtual long GetEntityByPtr(long ptr)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetEntityByPtr", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        long ret = this.ocx.GetEntityByPtr(ptr);
        return ret;
    }
    
    /// <summary>
    /// Returns the layer as an int ID, not a handle. It can be compared with other int IDs from the
    /// control but cannot be passed where a long handle is expected.
    /// </summary>
    public virtual int EntityGetLayerID(long hEnt)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityGetLayerID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        int ret = this.ocx.EntityGetLayerID(hEnt);
        return ret;
    }
    
    /// <summary>
    /// Returns the entity's linetype as an int ID. This is the same form MlineStylePutLtypeID takes
    /// for one line of a multiline style.
    /// </summary>
    public virtual int EntityGetLinetypeID(long hEnt)
    {
        if ((this.ocx == null))
        {
            throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EntityGetLinetypeID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
        }
        int ret = this.ocx.EntityGetLinetypeID(hEnt);
        return ret;
    }
}

}

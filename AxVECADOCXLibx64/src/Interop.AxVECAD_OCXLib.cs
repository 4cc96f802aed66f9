/*
 * Hosts an ActiveX control in Windows Forms by deriving from AxHost, which binds to the control's
 * COM class through the class ID attribute. The class exposes the control's events as .NET events
 * and two of its methods as wrappers. Each wrapper first checks that the control reference is set,
 * then passes its arguments through unchanged and returns the control's result. Calls made before
 * that reference is set fail with an exception instead of reaching the control.
 */
namespace AxVECAD_OCXLibx64
{
    [System.Windows.Forms.AxHost.ClsidAttribute("{2de52d6e-fbd2-43bd-82c7-11c099216131}")]
    [System.ComponentModel.DesignTimeVisible(true)]
    [System.ComponentModel.DefaultEvent("RegenEvent")]
    public partial class AxVecad : System.Windows.Forms.AxHost
    {

        /// <summary>
        /// Each event takes its matching delegate type from the VECAD_OCXLibx64 event library, so
        /// handlers receive arguments in the form that library defines.
        /// </summary>
        public event VECAD_OCXLibx64._DVecadEvents_ViewEventHandler View;

        public event VECAD_OCXLibx64._DVecadEvents_EngraveEventHandler EngraveEvent;

        public event VECAD_OCXLibx64._DVecadEvents_EntEraseEventHandler EntErase;

        public event VECAD_OCXLibx64._DVecadEvents_EntMoveEventHandler EntMove;

        public event VECAD_OCXLibx64._DVecadEvents_CEntGetNameEventHandler CEntGetName;

        public event VECAD_OCXLibx64._DVecadEvents_CEntGetPropsEventHandler CEntGetProps;

        public event VECAD_OCXLibx64._DVecadEvents_CEntPutPropEventHandler CEntPutProp;

        public event VECAD_OCXLibx64._DVecadEvents_CEntGetExtsEventHandler CEntGetExts;

        public event VECAD_OCXLibx64._DVecadEvents_CEntNumGripsEventHandler CEntNumGrips;

        public event VECAD_OCXLibx64._DVecadEvents_CEntGetGripEventHandler CEntGetGrip;

        public event VECAD_OCXLibx64._DVecadEvents_CEntMoveGripEventHandler CEntMoveGrip;

        public event VECAD_OCXLibx64._DVecadEvents_CEntMoveEventHandler CEntMove;

        public event VECAD_OCXLibx64._DVecadEvents_CEntRotateEventHandler CEntRotate;

        public event VECAD_OCXLibx64._DVecadEvents_CEntScaleEventHandler CEntScale;

        public event VECAD_OCXLibx64._DVecadEvents_CEntMirrorEventHandler CEntMirror;

        public event VECAD_OCXLibx64._DVecadEvents_CEntDisplayEventHandler CEntDisplay;

        public event VECAD_OCXLibx64._DVecadEvents_EntLoadEventHandler EntLoad;

        public event VECAD_OCXLibx64._DVecadEvents_EntCopyEventHandler EntCopy;

        public event VECAD_OCXLibx64._DVecadEvents_CCmdExecuteEventHandler CCmdExecute;

        public event VECAD_OCXLibx64._DVecadEvents_CCmdMouseMoveEventHandler CCmdMouseMove;

        public event VECAD_OCXLibx64._DVecadEvents_LevelProgressEventHandler LevelProgress;

        public event VECAD_OCXLibx64._DVecadEvents_MouseSnapEventHandler MouseSnap;

        public event VECAD_OCXLibx64._DVecadEvents_PolyFillEventHandler PolyFill;

        public event VECAD_OCXLibx64._DVecadEvents_EntRotateEventHandler EntRotate;

        public event VECAD_OCXLibx64._DVecadEvents_EntScaleEventHandler EntScale;

        public event VECAD_OCXLibx64._DVecadEvents_MouseWheelEventHandler MouseWheelEvent;

        public event VECAD_OCXLibx64._DVecadEvents_BlockCreateEventHandler BlockCreate;
        /// <summary>
        /// Sends six doubles to the control's AddXLine in the order received and returns the long
        /// the control gives back.
        /// </summary>
        public virtual long AddXLine(double x, double y, double z, double dX, double dY, double dZ)
        {
            // A null ocx means the control cannot be called yet, so this throws AxHost's
            // invalid-state exception, naming the method and marking the call as a method invoke
            // rather than a property access.
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddXLine", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // Nothing is checked or converted here, so any rules on the values belong to the
            // control.
            long retVal = ocx.AddXLine(x, y, z, dX, dY, dZ);

            return retVal;
        }

        /// <summary>
        /// Works like AddXLine, differing only in the control method it calls and the name reported
        /// in the exception.
        /// </summary>
        public virtual long AddRay(double x, double y, double z, double dX, double dY, double dZ)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddRay", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            long retVal = ocx.AddRay(x, y, z, dX, dY, dZ);

            return retVal;
        }
    }
}
